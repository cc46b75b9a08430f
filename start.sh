#!/usr/bin/env bash
# Builds src and serves it through fastcgi-mono-server4 behind nginx, in the foreground until stopped.
# Settings: PORT (default 8080), FCGI_PORT (default 9080).
set -euo pipefail
cd "$(dirname "$0")"
PORT=${PORT:-8080}
FCGI_PORT=${FCGI_PORT:-9080}
dotnet build src/DienChanV1.csproj -nologo -v q
run=$(mktemp -d)
sed -e "s#PID_FILE#$run/nginx.pid#; s#TEMP_DIR#$run#g; s#HTTP_PORT#$PORT#; s#FCGI_PORT#$FCGI_PORT#; s#WEB_ROOT#$PWD/src#" nginx.conf > "$run/nginx.conf"
fastcgi-mono-server4 /applications=/:"$PWD/src" /socket=tcp:127.0.0.1:"$FCGI_PORT" &
fcgi=$!
trap 'kill $fcgi 2>/dev/null; rm -rf "$run"' EXIT
trap 'exit 0' INT TERM
echo "DienChanV1 on http://127.0.0.1:$PORT/"
nginx -c "$run/nginx.conf" -g 'daemon off;' &
wait $!
