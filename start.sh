#!/usr/bin/env bash
# Starts the program: builds it when needed and opens the client (under Xvfb when there is no display).
set -euo pipefail
cd "$(dirname "$0")"
[ -f Client/bin/Debug/net48/Client.exe ] || dotnet build Client/Client.csproj
if [ -n "${DISPLAY:-}" ]; then
  exec mono Client/bin/Debug/net48/Client.exe "$@"
else
  exec xvfb-run -a mono Client/bin/Debug/net48/Client.exe "$@"
fi
