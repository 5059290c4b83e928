#!/usr/bin/env bash
# Stand-in for the serial cable between the NAV and the order terminal: a pty pair. The program
# opens NAV_PORT (default /dev/ttyUSB9, where Mono's SerialPort.GetPortNames() finds it); the
# terminal stand-in (stubs/terminal.py) reads and writes NAV_TERMINAL (default /tmp/terminal).
# Runs until it is killed.
exec socat pty,raw,echo=0,link="${NAV_PORT:-/dev/ttyUSB9}" pty,raw,echo=0,link="${NAV_TERMINAL:-/tmp/terminal}"
