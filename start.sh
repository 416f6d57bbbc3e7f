#!/usr/bin/env bash
# Starts the site on 127.0.0.1: the SQL Server stand-in on :1433 (data in $SQLDATA, default .run/sqldata),
# the mail stand-ins (SMTP sink on :2525, EWS on :8081; data in $MAILDATA, default .run/maildata),
# slapd with the Active Directory stand-in on :3890 (when Debian's slapd is installed; fresh data each start),
# fastcgi-mono-server4 on :9000 and nginx on :8080 in front of it.
# ./start.sh        start (builds first if something is not built yet)
# ./start.sh stop   stop what it started
set -eu
top=$(cd "$(dirname "$0")" && pwd)
root=$top/001_Helpdesk/src/Helpdesk
run=$top/.run
stop() {
    for f in nginx fastcgi sqlserver mail slapd; do
        [ -f "$run/$f.pid" ] || continue
        pid=$(cat "$run/$f.pid"); kill "$pid" 2>/dev/null || true
        for i in $(seq 1 50); do kill -0 "$pid" 2>/dev/null || break; sleep 0.2; done
    done
    rm -f "$run"/*.pid
}
if [ "${1:-}" = stop ]; then stop; exit 0; fi
stop
mkdir -p "$run" "$root/temp" "$root/uploads" "$root/dbback"
sql=$top/stubs/SqlServer/bin/Debug/net10.0/SqlServer.dll
mail=$top/stubs/Mail/bin/Debug/net10.0/Mail.dll
[ -f "$root/bin/Helpdesk.dll" ] && [ -f "$sql" ] && [ -f "$mail" ] || dotnet build "$top/Helpdesk.slnx" -v q
nohup dotnet "$sql" "${SQLDATA:-$run/sqldata}" >"$run/sqlserver.log" 2>&1 &
echo $! > "$run/sqlserver.pid"
nohup dotnet "$mail" "${MAILDATA:-$run/maildata}" >"$run/mail.log" 2>&1 &
echo $! > "$run/mail.pid"
if [ -x /usr/sbin/slapd ]; then
    sed "s|@LDAP@|$top/stubs/ldap|g; s|@RUN@|$run|g" "$top/stubs/ldap/slapd.conf" > "$run/slapd.conf"
    rm -rf "$run/ldapdata" && mkdir -p "$run/ldapdata"
    /usr/sbin/slapadd -f "$run/slapd.conf" -l "$top/stubs/ldap/people.ldif"
    /usr/sbin/slapd -f "$run/slapd.conf" -h ldap://127.0.0.1:3890/
fi
sed "s|@ROOT@|$root|g; s|@RUN@|$run|g" "$top/host/nginx.conf" > "$run/nginx.conf"
MONO_IOMAP= nohup fastcgi-mono-server4 /applications=/:"$root" /socket=tcp:127.0.0.1:9000 /loglevels=Standard >"$run/fastcgi.log" 2>&1 &
echo $! > "$run/fastcgi.pid"
nginx -p "$run" -c "$run/nginx.conf"
for i in $(seq 1 60); do
    [ "$(curl -s -o /dev/null -w "%{http_code}" http://127.0.0.1:8080/login.aspx)" = 200 ] && break
    sleep 1
done
echo "helpdesk: http://127.0.0.1:8080/"
