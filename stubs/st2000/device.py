#!/usr/bin/env python3
"""device.py: a stand-in for the ST2000 guard clock device (stubs/st2000), not part of the product.

Opens a pseudo-terminal, links its name to PATH, and answers ClockCommand's one-byte commands
(decimal values, as that class writes them) in ASCII, at once:
  01 status: how many records are not yet passed      03 the current record (its text, CR LF)
  05 its clock, as HHmmMMdd yy (GuardRecord's form)  07 OK; the next text sent sets its clock
  09 pass to the next record; answers the new status 20 set its clock to this computer's; answers it
  22 its name                                        23 OK; the next text sent sets its name
  25 its version
Its records come from RECORDS, one record text a line, in the form GuardRecord.GetString writes.
Its clock runs from when it was set; passing records, clock and name last while it runs.
Mono opens the pseudo-terminal with serialpty.c's shim loaded (LD_PRELOAD).

Usage: python3 device.py PATH RECORDS [--name NAME]      (stops on SIGTERM or Ctrl-C)
"""
import argparse
import datetime
import os
import pty
import select
import signal
import sys
import time
import tty

VERSION = "ST2000 stand-in 1.0"
DAYS = [31, 28, 31, 30, 31, 30, 31, 31, 30, 31, 30, 31]


class Clock:
    """A clock like the device's chip: two-digit year, leap every fourth year; no calendar checks."""

    def __init__(self):
        self.sync()

    def sync(self):
        now = datetime.datetime.now()
        self.fields = [now.year % 100, now.month, now.day, now.hour, now.minute, now.second]
        self.since = time.monotonic()

    def set(self, text):
        """Takes HHmmMMdd yy; keeps the old time where the text is not that."""
        digits = text.replace(" ", "")
        if len(digits) != 10 or not digits.isdigit():
            return
        hh, mi, mo, dd, yy = (int(digits[i:i + 2]) for i in range(0, 10, 2))
        self.fields = [yy, mo, dd, hh, mi, 0]
        self.since = time.monotonic()

    def text(self):
        yy, mo, dd, hh, mi, ss = self.fields
        seconds = hh * 3600 + mi * 60 + ss + int(time.monotonic() - self.since)
        days, seconds = divmod(seconds, 86400)
        for _ in range(days):
            dd += 1
            if dd > DAYS[(mo - 1) % 12] + (mo == 2 and yy % 4 == 0):
                dd, mo = 1, mo + 1
                if mo > 12:
                    mo, yy = 1, (yy + 1) % 100
        return "%02d%02d%02d%02d %02d" % (seconds // 3600, seconds // 60 % 60, mo, dd, yy)


class Device:
    def __init__(self, records, name):
        self.records = records
        self.pointer = 0
        self.name = name
        self.clock = Clock()
        self.pending = None  # "clock" or "name": what the next text sets
        self.text = b""

    def status(self):
        return str(len(self.records) - self.pointer)

    def command(self, code):
        if code == 1:
            return self.status()
        if code == 3:
            return self.records[self.pointer] + "\r\n" if self.pointer < len(self.records) else ""
        if code == 5:
            return self.clock.text()
        if code == 7:
            self.pending = "clock"
            return "OK"
        if code == 9:
            self.pointer = min(self.pointer + 1, len(self.records))
            return self.status()
        if code == 20:
            self.clock.sync()
            return self.clock.text()
        if code == 22:
            return self.name
        if code == 23:
            self.pending = "name"
            return "OK"
        if code == 25:
            return VERSION
        return ""

    def end_text(self):
        text = self.text.decode("ascii", "replace").strip("\r\n")
        if self.pending == "clock":
            self.clock.set(text)
        elif self.pending == "name" and text:
            self.name = text
        self.pending, self.text = None, b""

    def receive(self, data):
        """Bytes from the caller; returns the answer to send."""
        answer = ""
        for byte in data:
            if self.pending and byte >= 0x20:
                self.text += bytes([byte])
                continue
            if self.pending and self.text:
                self.end_text()
            if byte in (0x0D, 0x0A):
                continue
            self.pending = None
            answer += self.command(byte)
        return answer


def main():
    parser = argparse.ArgumentParser(description="ST2000 clock device stand-in on a pseudo-terminal")
    parser.add_argument("path", help="where to link the pseudo-terminal's name (the port the caller opens)")
    parser.add_argument("records", help="records file: one record text a line")
    parser.add_argument("--name", default="ST2000", help="the device's name at start")
    args = parser.parse_args()

    with open(args.records, encoding="ascii", newline="") as f:
        records = [line.rstrip("\r\n") for line in f if line.strip("\x01\r\n ")]
    device = Device(records, args.name)

    master, slave = pty.openpty()
    tty.setraw(slave)  # no echo, no line editing until the caller sets its own
    if os.path.lexists(args.path):
        os.remove(args.path)
    os.symlink(os.ttyname(slave), args.path)

    def stop(*_):
        raise SystemExit(0)

    signal.signal(signal.SIGTERM, stop)
    print("ST2000 stand-in on %s (%d records)" % (args.path, len(records)), flush=True)
    try:
        while True:
            ready, _, _ = select.select([master], [], [], 0.05)
            if not ready:
                if device.pending and device.text:
                    device.end_text()  # the text is the bytes sent at once; a pause ends it
                continue
            answer = device.receive(os.read(master, 1024))
            if answer:
                os.write(master, answer.encode("ascii", "replace"))
    except KeyboardInterrupt:
        pass
    finally:
        if os.path.islink(args.path) and os.readlink(args.path) == os.ttyname(slave):
            os.remove(args.path)


if __name__ == "__main__":
    main()
