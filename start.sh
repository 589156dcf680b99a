#!/usr/bin/env bash
# Builds the screen into web/bin, creates web/App_Data/UID02812B.db from db/ when it is missing, and
# serves http://127.0.0.1:$PORT/UID02812B.aspx (PORT 8080 unless set) until stopped.
set -euo pipefail
cd "$(dirname "$0")"
PORT=${PORT:-8080}
FCGI_PORT=${FCGI_PORT:-9000}
missing=""
for pair in mono:mono-complete sqlite3:sqlite3 fastcgi-mono-server4:mono-fastcgi-server4 nginx:nginx; do
  command -v "${pair%%:*}" >/dev/null || missing="$missing ${pair#*:}"
done
if [ -n "$missing" ]; then
  apt-get update -q
  DEBIAN_FRONTEND=noninteractive apt-get install -y -q $missing
fi
dotnet build src/UID02812B.csproj -o web/bin
mkdir -p web/App_Data
if [ ! -f web/App_Data/UID02812B.db ]; then
  cat db/schema.sql db/data.sql | sqlite3 web/App_Data/UID02812B.db
fi
run=$(mktemp -d)
sed -e "s|@RUN@|$run|g" -e "s|@PORT@|$PORT|" -e "s|@FCGI_PORT@|$FCGI_PORT|" -e "s|@ROOT@|$PWD/web|" host/nginx.conf > "$run/nginx.conf"
fastcgi-mono-server4 /applications=/:"$PWD/web" /socket=tcp:127.0.0.1:"$FCGI_PORT" &
fcgi=$!
nginx -c "$run/nginx.conf" &
web=$!
trap 'kill $fcgi $web 2>/dev/null; wait; rm -rf "$run"' EXIT
trap 'exit 0' INT TERM
echo "Serving http://127.0.0.1:$PORT/UID02812B.aspx?ZZLiveBlock=LB0001&UID02812A.XMI_NO=<issue>"
wait
