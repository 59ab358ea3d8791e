#!/usr/bin/env bash
# Builds everything, starts the services and the web app on their own ports (base 56000, see scripts/services.sh)
# and runs the tests under Mono; prints "N passed, N failed".
set -euo pipefail
cd "$(dirname "$0")/.."
bash scripts/setup.sh
run=/tmp/velnovo-test
trap 'bash scripts/services.sh stop $run' EXIT
bash scripts/services.sh start $run 56000
packages=$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')
result=$(mktemp -d)/result.xml
status=0
mono "$packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" \
  tests/PriraTia.Tests/bin/Debug/net48/PriraTia.Tests.dll -noshadow -xml "$result" || status=$?
passed=$(grep -o '<assembly [^>]*' "$result" | grep -o ' passed="[0-9]*"' | grep -o '[0-9]*' || echo 0)
failed=$(grep -o '<assembly [^>]*' "$result" | grep -o ' failed="[0-9]*"' | grep -o '[0-9]*' || echo 0)
echo "${passed:-0} passed, ${failed:-0} failed"
exit $status
