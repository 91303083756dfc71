#!/usr/bin/env bash
# Builds, starts the update-server stand-in (stubs/UpdateServer on 127.0.0.1:8321, the address
# of the UpgradeUrl setting) and starts the program from its folder, under xvfb-run when there
# is no display.
set -u
cd "$(dirname "$0")"
bash test.sh build || exit 1

python3 -m http.server 8321 --bind 127.0.0.1 --directory stubs/UpdateServer >/dev/null 2>&1 &
server=$!
trap 'kill $server 2>/dev/null' EXIT

# The serial-line shim lets Mono open the device stand-in's pseudo-terminals.
export LD_PRELOAD="$PWD/stubs/Devices/bin/libptyserial.so"
cd src/QuanoDex/bin/Release/net48
export MONO_IOMAP=all
if [ -n "${DISPLAY:-}" ]; then
    mono QuanoDex.exe
else
    xvfb-run -a mono QuanoDex.exe
fi
