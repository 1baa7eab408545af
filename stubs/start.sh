#!/bin/bash
# Usage: bash stubs/start.sh [extra devices.py args...]
# Builds DalviLia if needed, then runs it in a private network namespace (stubs/netns.sh,
# needs root) together with stubs/devices.py standing in for the devices and remote server.
# Extra arguments go to devices.py, e.g. --device mac=00:1A:2B:00:01:02,ip=127.0.0.5
set -u
cd "$(dirname "$0")/.." || exit 1
EXE=src/bin/Debug/net48/DalviLia.exe

if [ "${1:-}" != --inside ]; then
    if [ ! -f "$EXE" ]; then
        dotnet build src/DalviLia.csproj || exit 1   # outside: NuGet is unreachable inside
    fi
    exec bash stubs/netns.sh bash stubs/start.sh --inside "$@"
fi
shift

# Bundled firmware: product 1.00, hw 1.01, sw 1.02.
python3 stubs/devices.py \
    --device type=HEADEND,mac=00:1A:2B:00:00:02,ip=127.0.0.2,mask=255.0.0.0,gw=127.0.0.1,serial=SN100002,pcode=1.00,hw=1.01,sw=1.00 \
    --device type=HEADEND,mac=00:1A:2B:00:00:03,ip=127.0.0.3,mask=255.0.0.0,gw=127.0.0.1,serial=SN100003,pcode=1.00,hw=1.01,sw=1.02,pwen=1,pw=1234 \
    --device type=MODULATOR,mac=00:1A:2B:00:00:04,ip=127.0.0.4,mask=255.0.0.0,gw=127.0.0.1,serial=SN200004,pcode=2.00,hw=1.00,sw=1.00 \
    --device type=HEADEND,mac=00:1A:2B:00:00:09,ip=10.99.0.9,mask=255.255.255.0,gw=10.99.0.1,serial=SN100009,pcode=1.00,hw=1.01,sw=1.00 \
    --server manager:manager \
    --remote mac=00:1A:2B:00:01:01,serial=RM100101,pcode=1.00,hw=1.01,sw=1.00 \
    --remote mac=00:1A:2B:00:01:02,serial=RM100102,pcode=1.00,hw=1.01,sw=1.02 \
    "$@" &
DEVICES=$!
trap 'kill $DEVICES 2>/dev/null; wait $DEVICES 2>/dev/null' EXIT
sleep 1
kill -0 $DEVICES 2>/dev/null || { echo "devices.py did not start" >&2; exit 1; }

if [ -n "${DISPLAY:-}" ]; then
    mono "$EXE"
else
    xvfb-run -a mono "$EXE"
fi
