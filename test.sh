#!/usr/bin/env bash
# Builds, starts the program on a fresh database, runs the HTTP tests against it, and stops what it started.
set -uo pipefail
cd "$(dirname "$0")"
export PORT=${PORT:-8080}
export DIENCHAN_URL="http://127.0.0.1:$PORT"
rm -f src/App_Data/DienChan.db
setsid bash start.sh > /tmp/dienchan-start.log 2>&1 &
server=$!
trap 'kill -- -$server 2>/dev/null; wait $server 2>/dev/null' EXIT
for _ in $(seq 120); do
    curl -s -o /dev/null "$DIENCHAN_URL/Home/Login" && break
    kill -0 $server 2>/dev/null || { cat /tmp/dienchan-start.log; exit 1; }
    sleep 1
done
dotnet test tests
