#!/usr/bin/env bash
# Builds NorleRio and runs it on 127.0.0.1: the SQL Server stand-in, Mono's FastCGI server with a
# copy of the web root, and nginx in front.
#   ./norlerio.sh build   builds the site (into its web root's bin/) and the SQL Server stand-in
#   ./norlerio.sh start   serves the site until Ctrl-C; data and uploads stay in .run/site
#   ./norlerio.sh test    runs the tests against a fresh site on free ports, then stops it
# Ports: NORLERIO_HTTP_PORT (8080), NORLERIO_FASTCGI_PORT (9000), NORLERIO_SQL_PORT (14330).
set -euo pipefail
cd "$(dirname "$0")"
root=$PWD
pids=()
scratch=

stop() {
    for pid in "${pids[@]}"; do kill "$pid" 2>/dev/null || true; done
    wait 2>/dev/null || true
    if [ -n "$scratch" ]; then rm -rf "$scratch"; fi
}
trap stop EXIT

free_port() {
    python3 -c 'import socket; s = socket.socket(); s.bind(("127.0.0.1", 0)); print(s.getsockname()[1])'
}

build() {
    dotnet build NorleRio/NorleRio.csproj -nologo -v q
    dotnet build stubs/SqlServer/SqlServer.csproj -nologo -v q -o .run/sqlserver
}

# serve DIR HTTP_PORT FASTCGI_PORT SQL_PORT
serve() {
    local dir=$1 http=$2 fastcgi=$3 sql=$4
    mkdir -p "$dir/www" "$dir/tmp"
    cp -a NorleRio/. "$dir/www/"
    rm -rf "$dir/www/obj"
    sed -i "s/127\.0\.0\.1,14330/127.0.0.1,$sql/" "$dir/www/web.config"
    dotnet .run/sqlserver/SqlServer.dll "$sql" "$dir/norlerio.db" "$dir/www/App_Data/NorleRio.sql" > "$dir/sqlserver.log" 2>&1 &
    pids+=($!)
    (cd "$dir/tmp" && exec fastcgi-mono-server4 /applications=/:"$dir/www/" /socket=tcp:127.0.0.1:"$fastcgi") > "$dir/fastcgi.log" 2>&1 &
    pids+=($!)
    cat > "$dir/nginx.conf" <<CONF
user root;
worker_processes 1;
pid $dir/nginx.pid;
error_log $dir/nginx-error.log;
events { worker_connections 256; }
http {
    access_log off;
    client_max_body_size 10m;
    client_body_temp_path $dir/tmp/body;
    fastcgi_temp_path $dir/tmp/fastcgi;
    proxy_temp_path $dir/tmp/proxy;
    uwsgi_temp_path $dir/tmp/uwsgi;
    scgi_temp_path $dir/tmp/scgi;
    server {
        listen 127.0.0.1:$http;
        root $dir/www;
        location / {
            fastcgi_pass 127.0.0.1:$fastcgi;
            include /etc/nginx/fastcgi_params;
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
            fastcgi_param PATH_INFO "";
        }
    }
}
CONF
    nginx -c "$dir/nginx.conf" -g "daemon off;" &
    pids+=($!)
    for _ in $(seq 120); do
        if curl -s -o /dev/null -m 60 "http://127.0.0.1:$http/Default.aspx"; then return 0; fi
        sleep 1
    done
    echo "the site did not start; see $dir" >&2
    return 1
}

case "${1:-}" in
    build)
        build
        ;;
    start)
        build
        http=${NORLERIO_HTTP_PORT:-8080}
        serve "$root/.run/site" "$http" "${NORLERIO_FASTCGI_PORT:-9000}" "${NORLERIO_SQL_PORT:-14330}"
        echo "NorleRio runs at http://127.0.0.1:$http/ (Ctrl-C stops it)"
        wait
        ;;
    test)
        build
        dotnet build tests/NorleRio.Tests -nologo -v q
        scratch=$(mktemp -d)
        http=$(free_port)
        serve "$scratch" "$http" "$(free_port)" "$(free_port)"
        NORLERIO_URL="http://127.0.0.1:$http/" dotnet test tests/NorleRio.Tests --no-build -nologo
        ;;
    *)
        echo "usage: $0 build|start|test" >&2
        exit 2
        ;;
esac
