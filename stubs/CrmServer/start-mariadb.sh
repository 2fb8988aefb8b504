#!/usr/bin/env bash
# Starts MariaDB (Debian's mariadb-server, the database of the server stand-in) when it is not
# running, and waits until it answers. Used by start.sh and .ci/run.
set -euo pipefail
if ! mariadb-admin ping >/dev/null 2>&1; then
  service mariadb start >/dev/null 2>&1 || (mysqld_safe >/dev/null 2>&1 &)
  for _ in $(seq 60); do
    mariadb-admin ping >/dev/null 2>&1 && break
    sleep 1
  done
fi
mariadb-admin ping >/dev/null
