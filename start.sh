#!/usr/bin/env bash
# Starts the site on this machine and prints its URL: the SQL Server stand-in (stubs/SqlServer)
# first, creating the database from sql/schema.sql when none exists, then fastcgi-mono-server4
# behind nginx on 127.0.0.1. The event log is written as files under var/eventlog; the Windows
# logon stand-in (stubs/WindowsLogon) accepts the accounts of var/accounts, and the internet
# stand-in (stubs/InternetProxy) answers the internet search as its proxy.
# "./start.sh stop" stops all four.
set -e
cd "$(dirname "$0")"
ROOT=$PWD
VAR=${VAR_DIR:-$ROOT/var}
SITE_PORT=8080
FASTCGI_PORT=9000
SQL_PORT=14330
PROXY_PORT=8089

stop() {
    for pidfile in "$VAR"/run/*.pid; do
        [ -f "$pidfile" ] || continue
        kill "$(cat "$pidfile")" 2>/dev/null || true
        rm -f "$pidfile"
    done
}
wait_port() {
    for _ in $(seq 1 100); do
        (echo > "/dev/tcp/127.0.0.1/$1") 2>/dev/null && return 0
        sleep 0.2
    done
    echo "nothing answers on port $1" >&2
    return 1
}

stop
[ "$1" = stop ] && exit 0
for port in $SITE_PORT $FASTCGI_PORT $SQL_PORT $PROXY_PORT; do
    if (echo > "/dev/tcp/127.0.0.1/$port") 2>/dev/null; then
        echo "port $port is in use: stop what runs there first" >&2
        exit 1
    fi
done
mkdir -p "$VAR/run" "$VAR/eventlog" "$VAR/data" "$VAR/nginx"
dotnet build src/cyvatro.net.csproj -nologo -v q > "$VAR/build.log" || { cat "$VAR/build.log"; exit 1; }
dotnet build stubs/SqlServer -nologo -v q -o "$VAR/sqlserver" > "$VAR/build.log" || { cat "$VAR/build.log"; exit 1; }
dotnet build stubs/InternetProxy -nologo -v q -o "$VAR/internetproxy" > "$VAR/build.log" || { cat "$VAR/build.log"; exit 1; }
gcc -shared -fPIC -o web/bin/libwindowslogon.so stubs/WindowsLogon/logon.c stubs/WindowsLogon/sspi.c
cp stubs/WindowsLogon/cyvatro.net.dll.config web/bin/
touch "$VAR/accounts"

nohup dotnet "$VAR/sqlserver/SqlServer.dll" $SQL_PORT "$VAR/data" sql/schema.sql HitWaitBox Events_Monitor \
    > "$VAR/sqlserver.log" 2>&1 &
echo $! > "$VAR/run/sqlserver.pid"
wait_port $SQL_PORT

nohup dotnet "$VAR/internetproxy/InternetProxy.dll" $PROXY_PORT > "$VAR/internetproxy.log" 2>&1 &
echo $! > "$VAR/run/internetproxy.pid"
wait_port $PROXY_PORT

LD_LIBRARY_PATH="$ROOT/web/bin" WINDOWS_ACCOUNTS="$VAR/accounts" MONO_EVENTLOG_TYPE="local:$VAR/eventlog" MONO_IOMAP=all nohup fastcgi-mono-server4 \
    /applications=/:"$ROOT/web/" /socket=tcp:127.0.0.1:$FASTCGI_PORT > "$VAR/fastcgi.log" 2>&1 &
echo $! > "$VAR/run/fastcgi.pid"

cat > "$VAR/nginx/nginx.conf" <<CONF
daemon off;
pid $VAR/run/nginx.nginxpid;
error_log $VAR/nginx/error.log;
events {}
http {
    access_log off;
    client_body_temp_path $VAR/nginx;
    server {
        listen 127.0.0.1:$SITE_PORT;
        root $ROOT/web;
        # The start page that log off and the error page's restart send the browser to.
        location ~* ^/default\.aspx\$ {
            return 302 /login.aspx;
        }
        location / {
            fastcgi_index login.aspx;
            fastcgi_pass 127.0.0.1:$FASTCGI_PORT;
            # The real-time poll (HitRealTime.ashx) waits up to 90 seconds for a change.
            fastcgi_read_timeout 120s;
            include /etc/nginx/fastcgi_params;
            fastcgi_param PATH_INFO "";
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
        }
    }
}
CONF
nohup nginx -c "$VAR/nginx/nginx.conf" -p "$VAR/nginx" > "$VAR/nginx/nginx.log" 2>&1 &
echo $! > "$VAR/run/nginx.pid"
wait_port $SITE_PORT
wait_port $FASTCGI_PORT
echo "http://127.0.0.1:$SITE_PORT/"
