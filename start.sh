#!/usr/bin/env bash
# Starts the program: MariaDB when it is not running, the server stand-in (stubs/CrmServer) on
# http://127.0.0.1:5080 and the crypto services' stand-in (stubs/CipherServices) on
# http://127.0.0.1:5090 in the background unless they already run (logs: $TMPDIR/crmserver.log,
# $TMPDIR/cipherservices.log), the first operator's key container, then the client (under Xvfb
# when there is no display).
# Builds what is missing.
set -euo pipefail
cd "$(dirname "$0")"
bash stubs/CrmServer/start-mariadb.sh
# CUPS with its PDF printer (cups-pdf), when installed: a print lands as a PDF file in ~/PDF.
if command -v cupsd >/dev/null; then
  pgrep -x cupsd >/dev/null || service cups start >/dev/null
  lpstat -v PDF >/dev/null 2>&1 || lpadmin -p PDF -E -v cups-pdf:/ -m lsb/usr/cups-pdf/CUPS-PDF_opt.ppd 2>/dev/null
fi
up() { (exec 3<>"/dev/tcp/127.0.0.1/$1") 2>/dev/null; }
# Starts stand-in $1 (a project under stubs/) unless port $2 answers; log: $TMPDIR/<name>.log.
start_standin() {
  up "$2" && return
  local dir="stubs/$1/bin/Debug/net10.0" log="${TMPDIR:-/tmp}/${1,,}.log"
  [ -f "$dir/$1.dll" ] || dotnet build "stubs/$1/$1.csproj"
  (cd "$dir" && nohup dotnet "$1.dll" >"$log" 2>&1 &)
  for _ in $(seq 60); do
    up "$2" && return
    sleep 1
  done
  echo "The stand-in $1 did not start; see $log" >&2
  exit 1
}
start_standin CrmServer 5080
# The vendor's crypto services, which sign and check the records the client saves.
start_standin CipherServices 5090
export CIPHER_CRYPTO_SERVICE_URL="${CIPHER_CRYPTO_SERVICE_URL:-http://127.0.0.1:5090/crypto}"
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
# The client's error log: Mono keeps the event log it writes to as files in this folder.
export MONO_EVENTLOG_TYPE="${MONO_EVENTLOG_TYPE:-local:$HOME/.local/share/flexicrm-eventlog}"
if [ -n "${DISPLAY:-}" ]; then
  exec mono Client/bin/Debug/net48/Client.exe "$@"
else
  exec xvfb-run -a mono Client/bin/Debug/net48/Client.exe "$@"
fi
