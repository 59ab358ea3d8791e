#!/usr/bin/env bash
# Starts or stops the services of one run in the folder RUN, on ports from BASE on (127.0.0.1 only):
#   BASE+432 PostgreSQL (a throwaway cluster with schema and seed), BASE+480 the Clube LG stand-in.
#   bash scripts/services.sh start RUN BASE  |  bash scripts/services.sh stop RUN
set -euo pipefail
cd "$(dirname "$0")/.."
pg=/usr/lib/postgresql/15/bin
case "$1" in
start)
  run=$2; base=$3
  bash scripts/services.sh stop "$run" 2>/dev/null || true
  rm -rf "$run"; mkdir -p "$run/db/data" "$run/db/socket"; chmod 755 "$run"; chown -R postgres:postgres "$run/db"
  runuser -u postgres -- $pg/initdb -D "$run/db/data" -U postgres --auth=trust -E UTF8 >/dev/null
  runuser -u postgres -- $pg/pg_ctl -D "$run/db/data" -l "$run/db/data/server.log" \
    -o "-c listen_addresses=127.0.0.1 -p $((base + 432)) -k $run/db/socket" -w start >/dev/null
  psql -q -h 127.0.0.1 -p $((base + 432)) -U postgres -c "CREATE DATABASE lorrinix"
  for sql in schema seed; do
    psql -q -v ON_ERROR_STOP=1 -h 127.0.0.1 -p $((base + 432)) -U postgres -d lorrinix \
      -f 002_LorriNix/src/PriraTia.LorriNix/Configuration/Database/$sql.sql
  done
  nohup python3 stubs/clubelg_server.py $((base + 480)) stubs/clubelg-participants.json >"$run/clubelg.log" 2>&1 &
  echo $! >"$run/clubelg.pid"
  for i in $(seq 100); do curl -s -o /dev/null "http://127.0.0.1:$((base + 480))/" && break; sleep 0.1; done
  ;;
stop)
  run=$2
  [ -f "$run/clubelg.pid" ] && kill "$(cat "$run/clubelg.pid")" 2>/dev/null; rm -f "$run/clubelg.pid"
  [ -d "$run/db/data" ] && runuser -u postgres -- $pg/pg_ctl -D "$run/db/data" -m fast stop >/dev/null 2>&1
  true
  ;;
esac
