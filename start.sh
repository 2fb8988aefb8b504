#!/usr/bin/env bash
# Starts the program: MariaDB when it is not running, the server stand-in (stubs/CrmServer) on
# http://127.0.0.1:5080 in the background unless it already runs (log: $TMPDIR/crmserver.log),
# the first operator's key container, then the client (under Xvfb when there is no display).
# Builds what is missing.
set -euo pipefail
cd "$(dirname "$0")"
bash stubs/CrmServer/start-mariadb.sh
server_up() { (exec 3<>/dev/tcp/127.0.0.1/5080) 2>/dev/null; }
if ! server_up; then
  [ -f stubs/CrmServer/bin/Debug/net10.0/CrmServer.dll ] || dotnet build stubs/CrmServer/CrmServer.csproj
  log="${TMPDIR:-/tmp}/crmserver.log"
  nohup dotnet stubs/CrmServer/bin/Debug/net10.0/CrmServer.dll >"$log" 2>&1 &
  for _ in $(seq 60); do
    server_up && break
    sleep 1
  done
  server_up || { echo "The server stand-in did not start; see $log" >&2; exit 1; }
fi
# The first operator's key container and the CA database of the vendor PKI stand-in (stubs/VendorPki),
# made once by its setup command in $FLEXICRM_PKI (default ~/.local/share/flexicrm-standin); the
# container's certificate is (re)registered for the operator admin on the server at every start.
pki="${FLEXICRM_PKI:-$HOME/.local/share/flexicrm-standin}"
if [ ! -f "$pki/admin.p12" ]; then
  [ -f stubs/VendorPki.Setup/bin/Debug/net48/VendorPki.Setup.exe ] || dotnet build stubs/VendorPki.Setup/VendorPki.Setup.csproj
  mono stubs/VendorPki.Setup/bin/Debug/net48/VendorPki.Setup.exe --db "$pki/ca" --container "$pki/admin.p12" \
    --password admin-key --name "Admin Operator" --email admin@example.org
fi
(cd stubs/CrmServer/bin/Debug/net10.0 && dotnet CrmServer.dll register-certificate --login admin \
  --container "$pki/admin.p12" --password admin-key)
[ -f Client/bin/Debug/net48/Client.exe ] || dotnet build Client/Client.csproj
if [ -n "${DISPLAY:-}" ]; then
  exec mono Client/bin/Debug/net48/Client.exe "$@"
else
  exec xvfb-run -a mono Client/bin/Debug/net48/Client.exe "$@"
fi
