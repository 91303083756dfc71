#!/usr/bin/env bash
# Builds the solution and runs the xunit tests under Mono; ends with "N passed, N failed".
set -u
cd "$(dirname "$0")"

need=()
command -v mono >/dev/null || need+=(mono-complete)
command -v xvfb-run >/dev/null || need+=(xvfb)
command -v xauth >/dev/null || need+=(xauth)
command -v socat >/dev/null || need+=(socat)
command -v gcc >/dev/null || need+=(gcc)
if [ ${#need[@]} -gt 0 ]; then
    apt-get update -qq && DEBIAN_FRONTEND=noninteractive apt-get install -y -qq "${need[@]}" >/dev/null || exit 1
fi

dotnet build QuanoDex.sln -c Release -nologo -v q || exit 1
mkdir -p stubs/Devices/bin
gcc -shared -fPIC -O2 -o stubs/Devices/bin/libptyserial.so stubs/Devices/ptyserial.c -ldl || exit 1
gcc -shared -fPIC -O2 -o tests/QuanoDex.Tests/bin/Release/net48/libkernel32.so stubs/kernel32/kernel32.c || exit 1

packages=$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')
runner="$packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
results=$(mktemp)
LD_PRELOAD="$PWD/stubs/Devices/bin/libptyserial.so" xvfb-run -a mono "$runner" tests/QuanoDex.Tests/bin/Release/net48/QuanoDex.Tests.dll -xml "$results" -noappdomain
status=$?

python3 - "$results" <<'PY'
import sys, xml.etree.ElementTree as ET
try:
    runs = ET.parse(sys.argv[1]).getroot().findall("assembly")
except Exception:
    runs = []
passed = sum(int(a.get("passed", 0)) for a in runs)
failed = sum(int(a.get("failed", 0)) + int(a.get("errors", 0)) for a in runs)
print(f"{passed} passed, {failed} failed")
PY
rm -f "$results"
exit $status
