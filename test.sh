#!/usr/bin/env bash
# Installs what is missing, builds, starts what the tests need, runs all tests, stops what it started.
set -u
top=$(cd "$(dirname "$0")" && pwd)
cd "$top"
need=""
for p in mono-devel mono-fastcgi-server4 nginx-light xvfb slapd; do
    dpkg -s "$p" >/dev/null 2>&1 || need="$need $p"
done
if [ -n "$need" ]; then
    apt-get update -qq && DEBIAN_FRONTEND=noninteractive apt-get install -y -qq $need >/dev/null || exit 1
fi
dotnet build Helpdesk.slnx -v q -nologo || exit 1
out=tests/bin/Debug/net48
cp $out/Helpdesk.Tests.dll $out/xunit.assert.dll $out/xunit.abstractions.dll $out/xunit.core.dll 001_Helpdesk/src/Helpdesk/bin/
# the tests install the site into a database of their own; the install rewrites web.config and writes install/lock.txt
web=001_Helpdesk/src/Helpdesk
mkdir -p .run && cp $web/web.config .run/web.config.saved
lock=$([ -f $web/install/lock.txt ] && echo keep || echo remove)
cleanup() {
    ./start.sh stop
    kill "${xvfb:-}" 2>/dev/null
    cp .run/web.config.saved $web/web.config
    [ "$lock" = remove ] && rm -f $web/install/lock.txt
    rm -f $web/install/test_right.txt
}
trap cleanup EXIT
rm -rf .run/test-sqldata .run/test-maildata
SQLDATA=.run/test-sqldata MAILDATA=.run/test-maildata ./start.sh || exit 1
# the mailbox monitor's window needs a display
Xvfb :99 -screen 0 1024x768x24 >/dev/null 2>&1 &
xvfb=$!
export DISPLAY=:99
timeout 2400 mono "$(find ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net48 -name xunit.console.exe)" $out/Helpdesk.Tests.dll -noshadow | tee .run/tests.log
summary=$(grep -o "Total: [0-9]*, Errors: [0-9]*, Failed: [0-9]*, Skipped: [0-9]*" .run/tests.log | tail -1)
read -r total errors failed skipped <<<"$(echo "$summary" | tr -dc '0-9 ' | tr -s ' ')"
total=${total:-0}; errors=${errors:-1}; failed=${failed:-0}; skipped=${skipped:-0}
echo "$((total - errors - failed - skipped)) passed, $((failed + errors)) failed"
[ "$total" -gt 0 ] && [ $((failed + errors)) -eq 0 ]
