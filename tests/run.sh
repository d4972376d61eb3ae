#!/bin/bash
# Installs what the build and the tests need (Debian packages), builds, and runs the NUnit tests
# under Mono on an Xvfb display, with the stand-ins of stubs/ started by stubs/start.sh and a
# second stand-in whose search limit is 1. Ends with "N passed, N failed".
set -euo pipefail
ROOT=$(cd "$(dirname "${BASH_SOURCE[0]}")/.." && pwd)
PACKAGES="mono-complete xvfb chromium chromium-driver libnss3-tools xdg-utils openssl"
if ! dpkg -s $PACKAGES > /dev/null 2>&1; then
    apt-get update -qq
    DEBIAN_FRONTEND=noninteractive apt-get install -y -qq $PACKAGES > /dev/null
fi

dotnet build -c Release "$ROOT/tests/ImageAcquisition.Tests.csproj" -nologo -v q

# The runner runs as nobody when this runs as root, so it works on a copy that nobody owns.
RUN=$(mktemp -d /tmp/imageacquisition-tests.XXXXXX)
PIDS=()
trap 'kill "${PIDS[@]}" 2>/dev/null || true' EXIT
cp -r "$ROOT/tests/bin/Release/net48" "$RUN/bin"
# MainForm starts chromedriver from the entry assembly's folder. The runner runs the tests in its
# own process and domain, so it is the entry assembly: it stands beside the tests, and start.sh
# links chromedriver there.
cp -r "${NUGET_PACKAGES:-$HOME/.nuget/packages}/nunit.consolerunner/3.16.3/tools/." "$RUN/bin"
# The settings read the runner's config: it becomes the program's own, with the runner's runtime.
python3 - "$RUN/bin" <<'PY'
import sys, xml.etree.ElementTree as ET
program = ET.parse(sys.argv[1] + "/ImageAcquisition.Tests.dll.config")
program.getroot().append(ET.parse(sys.argv[1] + "/nunit3-console.exe.config").find("runtime"))
program.write(sys.argv[1] + "/nunit3-console.exe.config", "utf-8", True)
PY

if [ -z "${DISPLAY:-}" ]; then
    export DISPLAY=:87
    Xvfb "$DISPLAY" -screen 0 1280x1024x24 > /dev/null 2>&1 &
    PIDS+=($!)
    until [ -S /tmp/.X11-unix/X87 ]; do kill -0 "${PIDS[-1]}"; sleep 0.2; done
fi

STAND_IN_PORT=8766 STAND_IN_SEARCH_LIMIT=1 python3 "$ROOT/stubs/stand_in.py" > "$RUN/limited.log" &
PIDS+=($!)
until (exec 3<> /dev/tcp/127.0.0.1/8766) 2> /dev/null; do kill -0 "${PIDS[-1]}"; sleep 0.2; done

mkdir -p "$RUN/home"
[ "$(id -u)" != 0 ] || chown -R nobody: "$RUN"
set +e
STAND_IN_LOG=$RUN/stand-in.log RUN_HOME=$RUN/home EXE_DIR=$RUN/bin "$ROOT/stubs/start.sh" \
    env STAND_IN_LOG="$RUN/stand-in.log" STAND_IN_LIMITED_PROXY=http://127.0.0.1:8766 \
    mono "$RUN/bin/nunit3-console.exe" "$RUN/bin/ImageAcquisition.Tests.dll" --inprocess --domain=None --noheader \
    --work="$RUN" --result="$RUN/TestResult.xml" "$@"
set -e

python3 - "$RUN/TestResult.xml" <<'PY'
import sys, xml.etree.ElementTree as ET
try:
    run = ET.parse(sys.argv[1]).getroot()
    passed, failed = int(run.get("passed")), int(run.get("failed"))
except (OSError, ET.ParseError, TypeError):
    passed, failed = 0, 1
print("%d passed, %d failed" % (passed, failed))
sys.exit(1 if failed or not passed else 0)
PY
