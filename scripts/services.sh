#!/usr/bin/env bash
# Starts or stops the services of one run in the folder RUN, on ports from BASE on (127.0.0.1 only):
#   BASE+432 PostgreSQL (a throwaway cluster with schema and seed), BASE+480 the Clube LG stand-in,
#   BASE+490 the S3 stand-in (objects in RUN/s3), BASE+80 the web app (nginx, in front of fastcgi-mono-server4 on BASE+93).
# The web root is src/PriraTia.VelnoVo, whose Web.config points at base 55000; another base serves a copy
# of it whose Web.config points at that base's services.
#   bash scripts/services.sh start RUN BASE  |  bash scripts/services.sh stop RUN
set -euo pipefail
cd "$(dirname "$0")/.."
pg=/usr/lib/postgresql/15/bin
case "$1" in
start)
  run=$2; base=$3
  bash scripts/services.sh stop "$run"
  rm -rf "$run"; mkdir -p "$run/db/data" "$run/db/socket" "$run/nginx"; chmod 755 "$run"; chown -R postgres:postgres "$run/db"
  runuser -u postgres -- $pg/initdb -D "$run/db/data" -U postgres --auth=trust -E UTF8 >/dev/null
  runuser -u postgres -- $pg/pg_ctl -D "$run/db/data" -l "$run/db/data/server.log" \
    -o "-c listen_addresses=127.0.0.1 -p $((base + 432)) -k $run/db/socket" -w start >/dev/null
  psql -q -h 127.0.0.1 -p $((base + 432)) -U postgres -c "CREATE DATABASE lorrinix"
  for sql in schema seed; do
    psql -q -v ON_ERROR_STOP=1 -h 127.0.0.1 -p $((base + 432)) -U postgres -d lorrinix \
      -f src/PriraTia.LorriNix/Configuration/Database/$sql.sql
  done

  nohup python3 stubs/clubelg_server.py $((base + 480)) stubs/clubelg-participants.json >"$run/clubelg.log" 2>&1 &
  echo $! >"$run/clubelg.pid"
  nohup python3 stubs/s3_server.py $((base + 490)) "$run/s3" >"$run/s3.log" 2>&1 &
  echo $! >"$run/s3.pid"

  web=$(pwd)/src/PriraTia.VelnoVo
  if [ "$base" != 55000 ]; then
    mkdir -p "$run/www" && cp -r "$web/." "$run/www/" && web=$run/www
    sed -i "s/55432/$((base + 432))/; s/55480/$((base + 480))/" "$web/Web.config"
  fi
  cat >"$run/nginx/nginx.conf" <<NGINX
daemon off;
pid $run/nginx/nginx.pid;
error_log $run/nginx/error.log;
events {}
http {
  access_log $run/nginx/access.log;
  client_body_temp_path $run/nginx/body;
  fastcgi_temp_path $run/nginx/fastcgi;
  proxy_temp_path $run/nginx/proxy;
  uwsgi_temp_path $run/nginx/uwsgi;
  scgi_temp_path $run/nginx/scgi;
  client_max_body_size 50m;
  server {
    listen 127.0.0.1:$((base + 80));
    root $web;
    location / {
      include /etc/nginx/fastcgi_params;
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
      fastcgi_param PATH_INFO "";
      fastcgi_pass 127.0.0.1:$((base + 93));
    }
  }
}
NGINX
  AWS_ENDPOINT_URL_S3=http://127.0.0.1:$((base + 490)) AWS_ACCESS_KEY_ID=stand-in AWS_SECRET_ACCESS_KEY=stand-in \
    nohup fastcgi-mono-server4 --applications=/:"$web" --socket=tcp:127.0.0.1:$((base + 93)) >"$run/fastcgi.log" 2>&1 &
  echo $! >"$run/fastcgi.pid"
  nohup nginx -c "$run/nginx/nginx.conf" -p "$run/nginx" >"$run/nginx/stdout.log" 2>&1 &
  echo $! >"$run/nginx.pid"
  for i in $(seq 600); do
    [ "$(curl -s -o /dev/null -w '%{http_code}' "http://127.0.0.1:$((base + 80))/robots.txt")" = 200 ] && break
    sleep 0.2
  done
  ;;
stop)
  run=$2
  for service in nginx fastcgi clubelg s3; do
    if [ -f "$run/$service.pid" ]; then kill "$(cat "$run/$service.pid")" 2>/dev/null || true; rm -f "$run/$service.pid"; fi
  done
  if [ -d "$run/db/data" ]; then runuser -u postgres -- $pg/pg_ctl -D "$run/db/data" -m fast stop >/dev/null 2>&1 || true; fi
  ;;
esac
