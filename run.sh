#!/usr/bin/env bash
# ./run.sh       installs what is missing, starts MariaDB, builds the site and serves it on http://127.0.0.1:8080 until stopped
# ./run.sh test  the same, then runs tests/ against it, stops what it started and exits with the tests' status
set -eu
cd "$(dirname "$0")"
ROOT=$PWD STATE=$PWD/.run SOCK=$PWD/.run/mysqld.sock
missing=$(for p in mono-complete mono-fastcgi-server4 nginx-light mariadb-server curl; do dpkg -s $p >/dev/null 2>&1 || echo $p; done)
if [ -n "$missing" ]; then apt-get update && DEBIAN_FRONTEND=noninteractive apt-get install -y $missing; fi

mkdir -p "$STATE"
pids=()
trap 'kill ${pids[@]} 2>/dev/null; wait' EXIT
[ -d "$STATE/mysql/mysql" ] || mariadb-install-db --user=root --datadir="$STATE/mysql" >"$STATE/mariadb-install.log"
mariadbd --user=root --datadir="$STATE/mysql" --socket="$SOCK" --bind-address=127.0.0.1 --port=3306 \
    --pid-file="$STATE/mariadb.pid" --log-error="$STATE/mariadb.log" &
pids+=($!)
for i in $(seq 60); do mariadb-admin --socket="$SOCK" ping >/dev/null 2>&1 && break; sleep 1; done
mariadb --socket="$SOCK" -e "CREATE DATABASE IF NOT EXISTS hcdb;
    CREATE USER IF NOT EXISTS 'hcapp'@'127.0.0.1' IDENTIFIED BY 'hcapp';
    GRANT ALL ON hcdb.* TO 'hcapp'@'127.0.0.1';"
mariadb --socket="$SOCK" hcdb <src/TestMVCMySqlProject/App_Data/hcdb.sql

dotnet build src/TestMVCMySqlProject -nologo -v q -clp:ErrorsOnly
fastcgi-mono-server4 /applications=/:"$ROOT/src/TestMVCMySqlProject" /socket=tcp:127.0.0.1:9000 \
    /logfile="$STATE/fastcgi.log" /loglevels=Standard >"$STATE/fastcgi.out" 2>&1 &
pids+=($!)
nginx -p "$ROOT/" -c "$ROOT/nginx.conf" -g "pid $STATE/nginx.pid; error_log $STATE/nginx.log;" &
pids+=($!)
for i in $(seq 120); do curl -sf -o /dev/null http://127.0.0.1:8080/ && break; sleep 1; done
echo "Serving http://127.0.0.1:8080/"

if [ "${1:-}" = test ]; then
    dotnet test tests/
    exit
fi
wait
