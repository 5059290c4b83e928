#!/usr/bin/env bash
# Builds the program and starts it from the folder that holds the .exe (so language/ is found).
# Needs a display: set DISPLAY, or run it as `xvfb-run -a ./start.sh`.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build src/RENRIREN_NAV_Simulator.csproj -v q -nologo
cd src/bin/Debug/net48
MONO_IOMAP=all exec mono RENRIREN_NAV_Simulator.exe
