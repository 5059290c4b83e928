#!/usr/bin/env bash
# Builds the program and its tests and runs every test under a virtual display.
set -euo pipefail
cd "$(dirname "$0")"
xvfb-run -a dotnet test tests/RENRIREN_NAV_Simulator.Tests "$@"
