#!/usr/bin/env python3
"""Stand-in for the truck's order terminal on the CAN bus (the virtual bus of libcanapi2.so).

Each line typed on its input goes as one telegram to the simulator's SDO server, node 0x76
(requests on 0x676, answers on 0x5F6), as a segmented SDO download to object 0x5300 sub 0; it
prints "sent: <telegram>" once the server took it, or "refused: <telegram>".
It is the SDO server of node 0x75 (requests on 0x675, answers on 0x5F5): each telegram the
simulator writes there is answered and printed as "received: <telegram>".
Usage: terminal.py [net]   (default TestNet; libcanapi2.so is found through LD_LIBRARY_PATH)
"""
import ctypes, queue, sys, threading, time

SERVER, CLIENT, INDEX = 0x76, 0x75, 0x5300


class TCANMsg(ctypes.Structure):
    _pack_ = 2
    _fields_ = [("ID", ctypes.c_uint32), ("MsgType", ctypes.c_uint8), ("Len", ctypes.c_uint8),
                ("Data", ctypes.c_uint8 * 8)]


class TCANTimestamp(ctypes.Structure):
    _pack_ = 2
    _fields_ = [("millis", ctypes.c_uint32), ("millis_overflow", ctypes.c_uint16), ("micros", ctypes.c_uint16)]


can = ctypes.CDLL("libcanapi2.so")
client, net = ctypes.c_uint8(), ctypes.c_uint8()
answers = queue.Queue()


def write(ident, data):
    msg = TCANMsg(ident, 0, 8, (ctypes.c_uint8 * 8)(*(list(data) + [0] * 8)[:8]))
    can.CAN_Write(client, net, ctypes.byref(msg), ctypes.byref(TCANTimestamp()))


def serve():
    """The SDO server of node 0x75: takes segmented downloads and prints each telegram."""
    msg, hnet, stamp = TCANMsg(), ctypes.c_uint8(), TCANTimestamp()
    buffer = bytearray()
    while True:
        if can.CAN_Read(client, ctypes.byref(msg), ctypes.byref(hnet), ctypes.byref(stamp)) != 0:
            time.sleep(0.001)
            continue
        data = bytes(msg.Data)
        if msg.ID == 0x580 + SERVER:
            answers.put(data)
        elif msg.ID == 0x600 + CLIENT:
            command = data[0]
            if command & 0xE0 == 0x20:  # initiate download
                buffer = bytearray()
                write(0x580 + CLIENT, bytes([0x60]) + data[1:4])
            elif command & 0xE0 == 0x00:  # download segment
                buffer += data[1:8 - ((command >> 1) & 7)]
                write(0x580 + CLIENT, [0x20 | (command & 0x10)])
                if command & 1:
                    print("received: " + buffer.decode("latin-1"), flush=True)
            else:
                write(0x580 + CLIENT, bytes([0x80]) + data[1:4])


def answer():
    try:
        return answers.get(timeout=1)
    except queue.Empty:
        return b"\x80"


def download(text):
    """Writes text to object 0x5300 sub 0 of node 0x76 as a segmented SDO download."""
    while not answers.empty():
        answers.get()
    data = text.encode("latin-1")
    write(0x600 + SERVER, [0x21, INDEX & 0xFF, INDEX >> 8, 0, len(data) & 0xFF, len(data) >> 8])
    if answer()[0] != 0x60:
        return False
    toggle = 0
    for start in range(0, len(data), 7):
        part = data[start:start + 7]
        last = start + 7 >= len(data)
        write(0x600 + SERVER, [toggle | ((7 - len(part)) << 1 if last else 0) | last] + list(part))
        if answer()[0] != 0x20 | toggle:
            return False
        toggle ^= 0x10
    return True


def main():
    name = sys.argv[1] if len(sys.argv) > 1 else "TestNet"
    if can.CAN_RegisterClient(b"Terminal", 0, ctypes.byref(client)) or \
            can.CAN_ConnectToNet(client, name.encode(), ctypes.byref(net)):
        sys.exit("no CAN net " + name)
    can.CAN_SetClientFilter(client, net, 1, 0, 0x1FFFFFFF)
    threading.Thread(target=serve, daemon=True).start()
    for line in sys.stdin:
        text = line.rstrip("\r\n")
        print(("sent: " if download(text) else "refused: ") + text, flush=True)
    can.CAN_DisconnectFromNet(client, net)


if __name__ == "__main__":
    main()
