#!/usr/bin/env bash
# Builds the program and starts it from the folder that holds the .exe (so language/ is found),
# with the stand-ins of stubs/ in place: the serial cable (a pty pair, see stubs/cable.sh).
# Needs a display: set DISPLAY, or run it as `xvfb-run -a ./start.sh`.
set -euo pipefail
cd "$(dirname "$0")"
source stubs/env.sh
dotnet build src/RENRIREN_NAV_Simulator.csproj -v q -nologo
stubs/cable.sh & cable=$!
trap 'kill $cable 2>/dev/null' EXIT
sleep 1
cd src/bin/Debug/net48
mono RENRIREN_NAV_Simulator.exe
