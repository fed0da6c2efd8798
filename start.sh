#!/usr/bin/env bash
# Builds screen UID02801A, creates its database when missing, and serves it on
# http://127.0.0.1:8080/UID02801A.aspx (fastcgi-mono-server4 on 127.0.0.1:9000 behind nginx).
set -e
cd "$(dirname "$0")"
dotnet build src/UID02801A.csproj -c Release -nologo -v quiet
mkdir -p web/App_Data run
[ -f web/App_Data/UID02801A.db ] || sqlite3 web/App_Data/UID02801A.db < src/UID02801A.sql > /dev/null
nohup fastcgi-mono-server4 /applications=/:"$PWD/web" /socket=tcp:127.0.0.1:9000 > run/fastcgi.log 2>&1 &
nginx -p "$PWD/" -c host/nginx.conf
echo "Open http://127.0.0.1:8080/UID02801A.aspx?ZZLiveBlock=LB-ADMIN"
