#!/bin/bash
# Installs what is missing, builds ValteMex.sln and runs every tests/*.Tests assembly under Mono.
set -u
cd "$(dirname "$0")"

PACKAGES="mono-devel xvfb xauth libgdiplus sqlite3 snmp snmpd x11-utils xdg-utils"
missing=$(for p in $PACKAGES; do dpkg -s "$p" >/dev/null 2>&1 || echo "$p"; done)
if [ -n "$missing" ]; then
    apt-get update -q >/dev/null && DEBIAN_FRONTEND=noninteractive apt-get install -y -q $missing >/dev/null || exit 1
fi

dotnet build ValteMex.sln -c Release -nologo -v q || { echo "build failed"; exit 1; }

STARTED=()
cleanup() { for pid in "${STARTED[@]}"; do kill "$pid" 2>/dev/null; done; }
trap cleanup EXIT

if [ -z "${DISPLAY:-}" ]; then
    # Xvfb takes a free display, writes its number once it accepts clients and never resets between them.
    XVFB_DISPLAY=$(mktemp)
    Xvfb -displayfd 3 -noreset -screen 0 1280x1024x24 -nolisten tcp 3>"$XVFB_DISPLAY" >/dev/null 2>&1 &
    STARTED+=($!)
    for i in $(seq 40); do [ -s "$XVFB_DISPLAY" ] && xdpyinfo -display ":$(cat "$XVFB_DISPLAY")" >/dev/null 2>&1 && break; sleep 0.25; done
    export DISPLAY=:$(cat "$XVFB_DISPLAY")
fi
export MONO_IOMAP=all

# The SNMP device: snmpd on 127.0.0.1:161 with stubs/snmpd/snmpd.conf. A system snmpd there is stopped first.
snmpd_ours() { snmpget -v3 -l authPriv -u shaaes -a SHA -A shaaesAuthPass -x AES -X shaaesPrivPass -t 1 -r 0 127.0.0.1 1.3.6.1.2.1.1.5.0 >/dev/null 2>&1; }
if ! snmpd_ours; then
    systemctl is-active --quiet snmpd 2>/dev/null && systemctl stop snmpd
    pid=$(cat /run/snmpd.pid 2>/dev/null)
    [ -n "$pid" ] && [ "$(cat /proc/$pid/comm 2>/dev/null)" = snmpd ] && kill "$pid" && sleep 1
    SNMPD_DIR=$(mktemp -d)
    SNMP_PERSISTENT_DIR="$SNMPD_DIR" /usr/sbin/snmpd -f -Lf "$SNMPD_DIR/snmpd.log" -C -c "$PWD/stubs/snmpd/snmpd.conf" -p "$SNMPD_DIR/snmpd.pid" >/dev/null 2>&1 &
    STARTED+=($!)
    for i in 1 2 3 4 5 6 7 8 9 10; do snmpd_ours && break; sleep 0.5; done
    snmpd_ours || echo "snmpd does not answer on 127.0.0.1:161, see $SNMPD_DIR/snmpd.log"
fi

RUNNER="$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
passed=0
failed=0
for dll in tests/*.Tests/bin/Release/*.Tests.dll; do
    log=$(mktemp)
    # Into a file, not a pipe, and bounded: a runner that does not end after its summary dumps its threads
    # (SIGQUIT) and is stopped, and nothing it leaves behind holds this script's output open.
    timeout -s QUIT -k 20 600 mono "$RUNNER" "$dll" -noshadow -nologo >"$log" 2>&1
    case $? in 124|137) echo "$dll: the runner did not end within 600 s" >>"$log" ;; esac
    cat "$log"
    summary=$(grep -E "Total: [0-9]+, Errors: [0-9]+, Failed: [0-9]+" "$log" | tail -1)
    if [ -z "$summary" ]; then
        failed=$((failed + 1))
    else
        total=$(sed -E 's/.*Total: ([0-9]+).*/\1/' <<<"$summary")
        errors=$(sed -E 's/.*Errors: ([0-9]+).*/\1/' <<<"$summary")
        fails=$(sed -E 's/.*Failed: ([0-9]+).*/\1/' <<<"$summary")
        skipped=$(sed -E 's/.*Skipped: ([0-9]+).*/\1/' <<<"$summary")
        passed=$((passed + total - fails - skipped))
        failed=$((failed + fails + errors))
    fi
    rm -f "$log"
done

echo "$passed passed, $failed failed"
[ "$failed" -eq 0 ]
