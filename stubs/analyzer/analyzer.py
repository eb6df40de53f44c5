#!/usr/bin/env python3
"""Stand-in for the refrigerant identifier (the analyzer), a serial device this machine lacks.

It opens a pseudo-terminal, links it at a port path and answers the one-character commands that
AnalyzerDevice sends, from what it is given: name, revision, serial, build, how long a calibration
or analysis takes, whether calibration fails, and the result lines, answered to analyses in turn.
It runs until it is stopped, then removes the link."""
import argparse
import os
import signal
import sys
import time
import tty

ACK, NAK = b"\x06", b"\x15"

parser = argparse.ArgumentParser(description=__doc__)
parser.add_argument("results", nargs="+", help="result lines answered to each analysis, in turn")
parser.add_argument("--port", default="/dev/ttyUSB0", help="path the pseudo-terminal is linked at")
parser.add_argument("--name", default="0490", help="4-char device name; 0490 and 0510 are VDA")
parser.add_argument("--revision", default="0147", help="4-char software revision")
parser.add_argument("--serial", default="1234567", help="7-char EEPROM serial number")
parser.add_argument("--build", default="1001-2002-3003", help="firmware build line")
parser.add_argument("--delay", type=float, default=1.0, help="seconds a calibration or analysis takes")
parser.add_argument("--fail-calibration", action="store_true", help="answer calibrations with NAK")
options = parser.parse_args()

master, slave = os.openpty()  # the slave stays open here, so the port outlives each client
tty.setraw(slave)
if os.path.lexists(options.port):
    os.remove(options.port)
os.symlink(os.ttyname(slave), options.port)
signal.signal(signal.SIGTERM, lambda *_: sys.exit(0))

answers = {
    b"D": b"d" + options.name.encode() + b"\r",
    b"G": b"g" + options.revision.encode() + b"\r",
    b"B": b"b" + options.serial.encode() + b"\r",
    b"!": options.build.encode() + b"\r",
    b"N": ACK,
    b"R": b"r",
}
given = []  # result lines answered so far

try:
    while True:
        command = os.read(master, 1)
        if command in answers:
            os.write(master, answers[command])
        elif command in (b"C", b"W"):
            os.write(master, b"c")
            time.sleep(options.delay)
            os.write(master, NAK if options.fail_calibration else ACK)
        elif command == b"U":
            os.write(master, b"u")
            time.sleep(options.delay)
            given.append(options.results[len(given) % len(options.results)])
            os.write(master, given[-1].encode() + b"\r")
        elif command == b"V":
            last = ([""] * 5 + given)[-5:]
            os.write(master, b"v" + b"".join(line.encode() + b"\r" for line in last))
except KeyboardInterrupt:
    pass
finally:
    os.remove(options.port)
