#!/usr/bin/env bash
# Builds the program, its tests and the stand-ins of stubs/ and runs every test under a virtual
# display.
set -euo pipefail
cd "$(dirname "$0")"
source stubs/env.sh
# A bus of the tests' own, apart from a program started by start.sh.
export CANAPI2_BUS="$(mktemp -d)"
xvfb-run -a dotnet test tests/RENRIREN_NAV_Simulator.Tests "$@"
