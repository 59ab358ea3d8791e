#!/usr/bin/env bash
# Installs what is missing, builds, and starts PostgreSQL (schema and seed), the stand-ins and the web app on
# http://127.0.0.1:55080 in the background. Stop them with: bash scripts/services.sh stop /tmp/velnovo
set -euo pipefail
cd "$(dirname "$0")/.."
bash scripts/setup.sh
bash scripts/services.sh start /tmp/velnovo 55000
echo "VelnoVo is running at http://127.0.0.1:55080/ (mobile API under /api, help pages at /Help)"
echo "Log in with protected.user@backoffice.example / Admin@123"
