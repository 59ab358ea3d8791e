#!/usr/bin/env bash
# Installs what is missing (Debian packages of the Mono host) and builds the library, the web app and the tests.
set -euo pipefail
cd "$(dirname "$0")/.."
if ! command -v mcs >/dev/null || ! command -v fastcgi-mono-server4 >/dev/null || ! command -v nginx >/dev/null; then
  apt-get update -qq
  DEBIAN_FRONTEND=noninteractive apt-get install -y -qq --no-install-recommends \
    mono-devel libmono-microsoft-web-infrastructure1.0-cil mono-fastcgi-server4 nginx-light >/dev/null
fi
dotnet build -nologo -v q -clp:ErrorsOnly src/PriraTia.VelnoVo/PriraTia.VelnoVo.csproj
dotnet build -nologo -v q -clp:ErrorsOnly tests/PriraTia.Tests/PriraTia.Tests.csproj
