#!/bin/bash
# Builds the site, starts MariaDB with the PGWB schema, fastcgi-mono-server4 and nginx on http://127.0.0.1:8080/
set -e
cd "$(dirname "$0")"
mkdir -p Logs
dotnet build stubs > Logs/build.log
service mariadb start > Logs/mariadb.log 2>&1
mariadb < src/OdinWebCommon/App_Data/PGWB.sql
fastcgi-mono-server4 /applications=/:src/OdinWebCommon /socket=tcp:127.0.0.1:9000 > Logs/fastcgi.log 2>&1 &
nginx -p "$PWD" -c nginx.conf
for i in $(seq 60); do
    curl -sfo /dev/null http://127.0.0.1:8080/PaymentGateway/Error.aspx && exit
    sleep 1
done
exit 1
