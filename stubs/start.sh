#!/bin/bash
# Starts ImageAcquisition with its stand-ins: builds it if needed, starts stubs/stand_in.py (the
# licence server and Google Images) in the background and stops it when the program exits, links
# ChromeDriver beside the exe, prepares a home whose NSS database trusts the stand-in's CA, and
# runs the program on $DISPLAY with https_proxy pointing at the stand-in. Run as root, it runs the
# program as the user nobody, since Chromium refuses root. With arguments, it runs them instead
# of the program, in the same environment. STAND_IN_LOG, if set, takes the server's output.
set -euo pipefail
ROOT=$(cd "$(dirname "${BASH_SOURCE[0]}")/.." && pwd)
EXE_DIR=${EXE_DIR:-$ROOT/src/bin/Release/net48}
RUN_HOME=${RUN_HOME:-$ROOT/.run/home}
export STAND_IN_PORT=${STAND_IN_PORT:-8765}

[ -f "$EXE_DIR/ImageAcquisition.exe" ] || dotnet build -c Release "$ROOT/src/ImageAcquisition.csproj"
ln -sf /usr/bin/chromedriver "$EXE_DIR/chromedriver"

python3 "$ROOT/stubs/stand_in.py" >> "${STAND_IN_LOG:-/dev/stdout}" &
SERVER=$!
trap 'kill $SERVER 2>/dev/null || true' EXIT
until (exec 3<>"/dev/tcp/127.0.0.1/$STAND_IN_PORT") 2>/dev/null; do
    kill -0 $SERVER
    sleep 0.2
done

NSS_DB=sql:$RUN_HOME/.pki/nssdb
mkdir -p "$RUN_HOME/.pki/nssdb"
[ -f "$RUN_HOME/.pki/nssdb/cert9.db" ] || certutil -d "$NSS_DB" -N --empty-password
certutil -d "$NSS_DB" -D -n imageacquisition-stand-in 2>/dev/null || true
certutil -d "$NSS_DB" -A -t "C,," -n imageacquisition-stand-in -i "$ROOT/stubs/certs/ca.pem"

[ $# -gt 0 ] || set -- mono "$EXE_DIR/ImageAcquisition.exe"
RUN=(env HOME="$RUN_HOME" https_proxy="http://127.0.0.1:$STAND_IN_PORT" MONO_IOMAP=all "$@")
if [ "$(id -u)" = 0 ]; then
    chown -R nobody: "$RUN_HOME"
    runuser -u nobody -- "${RUN[@]}"
else
    "${RUN[@]}"
fi
