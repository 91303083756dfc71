#!/usr/bin/env bash
# Builds the solution and runs the xunit tests under Mono; ends with "N passed, N failed".
# "bash test.sh build" installs and builds only.
set -u
cd "$(dirname "$0")"

need=()
command -v mono >/dev/null || need+=(mono-complete)
command -v xvfb-run >/dev/null || need+=(xvfb)
command -v xauth >/dev/null || need+=(xauth)
command -v socat >/dev/null || need+=(socat)
command -v gcc >/dev/null || need+=(gcc)
/usr/bin/python3 -c "import pyftpdlib" 2>/dev/null || need+=(python3-pyftpdlib)
if [ ${#need[@]} -gt 0 ]; then
    apt-get update -qq && DEBIAN_FRONTEND=noninteractive apt-get install -y -qq "${need[@]}" >/dev/null || exit 1
fi

dotnet build QuanoDex.sln -c Release -nologo -v q || exit 1
mkdir -p stubs/Devices/bin
gcc -shared -fPIC -O2 -o stubs/Devices/bin/libptyserial.so stubs/Devices/ptyserial.c -ldl || exit 1
for out in src/QuanoDex/bin/Release/net48 tests/QuanoDex.Tests/bin/Release/net48; do
    gcc -shared -fPIC -O2 -o $out/libkernel32.so stubs/kernel32/kernel32.c || exit 1
done
[ "${1:-}" = build ] && exit 0

packages=$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')
# The runner runs from the tests' folder, which is then the program's start folder and working
# directory (projects, logs and default files go there, as beside the program).
tests=tests/QuanoDex.Tests/bin/Release/net48
cp "$packages"/xunit.runner.console/2.9.3/tools/net48/* $tests/
results=$(mktemp)
(cd $tests && MONO_IOMAP=all LD_PRELOAD="$OLDPWD/stubs/Devices/bin/libptyserial.so" xvfb-run -a mono xunit.console.exe QuanoDex.Tests.dll -xml "$results" -noappdomain)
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
