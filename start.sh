#!/usr/bin/env bash
# Starts the admin site: builds it when needed, creates the SQLite database from the shipped
# schema when it is missing, and serves Heart/src with fastcgi-mono-server4 behind nginx on
# 127.0.0.1. Stays in the foreground; stopping it stops both servers.
#   ./start.sh [port]   port: the argument, else $PORT, else 8080
#   SHOP_DATA           the folder that holds ShopDb.db (default: Heart/src/App_Data)
set -eu
root=$(cd "$(dirname "$0")" && pwd)
web=$root/Heart/src
port=${1:-${PORT:-8080}}
data=${SHOP_DATA:-$web/App_Data}
run=$root/.run/$port

if [ ! -f "$web/bin/Heart.dll" ] || [ -n "$(cd "$root" && find EntityModel Common Services Heart stubs \( -name bin -o -name obj \) -prune -o \
        \( -name '*.cs' -o -name '*.csproj' -o -name 'ShopDb.*' \) -newer "$web/bin/Heart.dll" -print -quit)" ]; then
    dotnet build "$root/Heart/Heart.csproj" -nologo -v q
fi
mkdir -p "$data" "$run"
[ -f "$data/ShopDb.db" ] || sqlite3 "$data/ShopDb.db" < "$root/EntityModel/src/ShopDb.sql"

rm -f "$run/fcgi.sock"
cat > "$run/nginx.conf" <<CONF
daemon off;
pid $run/nginx.pid;
error_log $run/error.log;
$( [ "$(id -u)" = 0 ] && echo "user root;" )
events {}
http {
    access_log off;
    client_max_body_size 10m;
    client_body_temp_path $run/body;
    fastcgi_temp_path $run/fastcgi;
    proxy_temp_path $run/proxy;
    uwsgi_temp_path $run/uwsgi;
    scgi_temp_path $run/scgi;
    server {
        listen 127.0.0.1:$port;
        root $web;
        location / {
            include /etc/nginx/fastcgi_params;
            fastcgi_param PATH_INFO "";
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
            fastcgi_pass unix:$run/fcgi.sock;
        }
    }
}
CONF

MONO_IOMAP=all LD_LIBRARY_PATH="$web/bin" SHOP_DATA="$data" \
    fastcgi-mono-server4 /applications=/:"$web"/ /socket=unix:"$run/fcgi.sock" &
fcgi=$!
nginx -p "$run" -c "$run/nginx.conf" &
nginx=$!
trap 'kill $fcgi $nginx 2>/dev/null; wait' EXIT
trap 'exit 0' INT TERM
echo "Serving http://127.0.0.1:$port/Home/Index"
wait -n $fcgi $nginx
