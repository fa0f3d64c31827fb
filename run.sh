#!/bin/bash
# bash run.sh test  : install, start MariaDB, create the database, build, start the site and run the tests
# bash run.sh start : the same, then keep the site running at http://127.0.0.1:8080/RedeemManagement.aspx
set -e
cd "$(dirname "$0")"
SITE=$PWD/src/project/DalroVan

apt-get update
DEBIAN_FRONTEND=noninteractive apt-get install -y --no-install-recommends \
    mono-devel libmono-system-web-extensions4.0-cil mono-fastcgi-server4 nginx-light mariadb-server curl

service mariadb start
if ! mysql -e 'USE dalrovan' 2>/dev/null; then
    mysql -e "CREATE DATABASE dalrovan CHARACTER SET utf8mb4;
              CREATE USER IF NOT EXISTS dalrovan@localhost IDENTIFIED BY 'dalrovan';
              GRANT ALL ON dalrovan.* TO dalrovan@localhost;"
    mysql dalrovan < src/project/db/schema.sql
fi

dotnet build "$SITE/DalroVan.csproj"

pkill -f fastcgi-mono-server4 || true
nginx -c "$PWD/src/project/nginx.conf" -s stop 2>/dev/null || true
sleep 1
fastcgi-mono-server4 /applications=/:"$SITE" /socket=tcp:127.0.0.1:9000 > /tmp/dalrovan-site.log 2>&1 &
nginx -p "$SITE/" -c "$PWD/src/project/nginx.conf"
for i in $(seq 60); do
    curl -sf http://127.0.0.1:8080/RedeemManagement.aspx > /dev/null && break
    sleep 2
done

if [ "$1" = start ]; then
    echo "Site: http://127.0.0.1:8080/RedeemManagement.aspx"
    wait
else
    status=0
    python3 -m pytest -v tests || status=$?
    nginx -c "$PWD/src/project/nginx.conf" -s stop
    pkill -f fastcgi-mono-server4
    exit $status
fi
