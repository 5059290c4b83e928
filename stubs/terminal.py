#!/usr/bin/env python3
"""Stand-in for the truck's order terminal on the serial line (the other end of stubs/cable.sh).

Each line typed on its input goes out as one telegram, without a line ending; escapes such as
\\x02 (STX), \\x03 (ETX) are taken as bytes. Each telegram that arrives is printed on a line,
with STX, ETX, ACK and NAK shown as <STX>, <ETX>, <ACK>, <NAK>.
Usage: terminal.py [device]   (default: $NAV_TERMINAL or /tmp/terminal)
"""
import os, sys, threading

NAMES = {2: "<STX>", 3: "<ETX>", 6: "<ACK>", 21: "<NAK>"}


def receive(fd):
    line = ""
    while True:
        data = os.read(fd, 256)
        if not data:
            return
        for b in data:
            line += NAMES.get(b, chr(b))
            if b in (ord(">"), 3):
                print("received: " + line, flush=True)
                line = ""


def main():
    device = sys.argv[1] if len(sys.argv) > 1 else os.environ.get("NAV_TERMINAL", "/tmp/terminal")
    fd = os.open(device, os.O_RDWR | os.O_NOCTTY)
    threading.Thread(target=receive, args=(fd,), daemon=True).start()
    for line in sys.stdin:
        telegram = line.rstrip("\r\n").encode("latin-1").decode("unicode_escape").encode("latin-1")
        os.write(fd, telegram)


if __name__ == "__main__":
    main()
