#!/usr/bin/env bash
# Starts a private MariaDB server (Debian's mariadb-server, never the system service) with its own data
# folder, listening on 127.0.0.1:<port>; user root, no password. Used by the tests, the examples and the
# SQL Server stand-in. Usage: stubs/mariadb/start.sh <folder> <port>
# It returns once the server answers; stop it with: kill $(cat <folder>/mariadbd.pid)
set -euo pipefail
export PATH="$PATH:/usr/sbin:/sbin"
dir=$(mkdir -p "$1" && cd "$1" && pwd); port=$2
if [ -f "$dir/mariadbd.pid" ] && kill -0 "$(cat "$dir/mariadbd.pid")" 2>/dev/null; then exit 0; fi
if [ ! -d "$dir/data/mysql" ]; then
  mariadb-install-db --no-defaults --user="$(id -un)" --datadir="$dir/data" \
    --auth-root-authentication-method=normal --skip-test-db >"$dir/install.log" 2>&1
fi
nohup mariadbd --no-defaults --user="$(id -un)" --datadir="$dir/data" --bind-address=127.0.0.1 --port="$port" \
  --socket="$dir/mariadbd.sock" --pid-file="$dir/mariadbd.pid" --log-error="$dir/mariadbd.log" \
  --character-set-server=utf8mb4 --collation-server=utf8mb4_general_ci </dev/null >/dev/null 2>&1 &
for _ in $(seq 1 60); do
  if mariadb-admin --no-defaults -h127.0.0.1 -P"$port" -uroot ping >/dev/null 2>&1; then exit 0; fi
  sleep 0.5
done
echo "MariaDB did not start; see $dir/mariadbd.log" >&2; exit 1
