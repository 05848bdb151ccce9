#!/usr/bin/env python3
"""Stand-in for the VX-80 tone processor (a serial device these machines lack).

It keeps the device's settings in memory (the current settings, the stored profile and the
factory values) and answers the AT commands VX80App sends, one command line at a time, on
stdin/stdout. Joined to a pseudo-terminal with socat (see stubs/vx80.sh), its path is typed into
the program's port box. With VX80_LOG set, it appends each command line it gets to that file.
Each result goes out as "\\r\\n" + text + "\\r\\n"; anything it does not
know, or a value out of range, gets ERROR.
"""
import copy
import os
import re
import sys

VERSION = "1.23"
RATES = 8          # ATS41 = rate list index * 16 (115,200 bps is the last, index 7)
DTMF = re.compile(r"[0-9A-D*#]{0,28}$")

# register: the values it takes
S_REGS = {n: range(256) for n in (2, 3, 4, 5, 9, 10, 12, 14, 21, 25, 30, 39, 40)}
S_REGS[38] = set(range(0, 6)) | set(range(8, 14)) | {16}
S_REGS[41] = range(0, RATES * 16, 16)
NUMS = {"!P0": (0, 65535), "!P1": (0, 65535), "!T0": (0, 255), "!T1": (0, 255), "#CLS": (0, 9),
        "#SPK0": (0, 255), "#SPK1": (0, 255), "#TC0": (0, 255), "#TC1": (0, 255),
        "#TG0": (0, 255), "#TG1": (0, 255), "#TL": (0, 65535)}
TABLES = "EFILO"                       # !En .. !On, 16 each, 16-bit
V_RANGE = {"C": 1, "D": 1, "F": 15, "M": 1, "P": 1, "Q": 1, "R": 1}
DIP_TABLES = {"SA": 255, "SB": 255, "SE": 15, "SF": 15, "SS": 1, "ST": 1, "X": 255, "Y": 255, "Z": 255}


def factory():
    return {
        "S": {2: 43, 3: 13, 4: 10, 5: 8, 9: 6, 10: 14, 12: 50, 14: 0, 21: 40, 25: 5, 30: 0,
              38: 0, 39: 0x11, 40: 48, 41: (RATES - 1) * 16},
        "N": {"!P0": 300, "!P1": 600, "!T0": 10, "!T1": 20, "#CLS": 0, "#SPK0": 8, "#SPK1": 8,
              "#TC0": 5, "#TC1": 5, "#TG0": 3, "#TG1": 3, "#TL": 100},
        "Z": ["123#"] + [""] * 79,
        "T": {"E": [100 + i for i in range(16)], "F": [1000 + 50 * i for i in range(16)],
              "I": [100 + i for i in range(16)], "L": list(range(16)), "O": [100 + i for i in range(16)]},
        "DIP": [{"V": {"C": 0, "D": 1, "F": n % 16, "M": 0, "P": 1, "Q": 0, "R": 0},
                 "SA": list(range(32)), "SB": [2 * j for j in range(32)], "SE": [j % 16 for j in range(32)],
                 "SF": [(j + 1) % 16 for j in range(32)], "SS": [j % 2 for j in range(32)],
                 "ST": [(j + 1) % 2 for j in range(32)], "X": [50] * 32, "Y": [60] * 32, "Z": [0] * 32}
                for n in range(16)],
    }


class VX80:
    def __init__(self):
        self.cur = factory()
        self.profile = factory()
        self.dip = 0
        self.last_vts = ""

    def bit(self, reg, bit, on):
        v = self.cur["S"][reg]
        self.cur["S"][reg] = (v | (1 << bit)) if on else (v & ~(1 << bit))

    def value(self, rest, get, put, low, high):
        """'?' answers get(); '=v' calls put(v) when low <= v <= high. Returns (output, rest)."""
        return self.value_in(rest, get, put, range(low, high + 1))

    def value_in(self, rest, get, put, allowed):
        m = re.match(r"\?|=(\d+)", rest)
        if not m:
            return None
        if m.group(0) == "?":
            return [str(get())], rest[1:]
        v = int(m.group(1))
        if v not in allowed:
            return None
        put(v)
        return [], rest[m.end():]

    def step(self, c):
        """Runs the first command of c. Returns (lines to answer, rest) or None for ERROR."""
        cur = self.cur
        dip = cur["DIP"][self.dip]
        m = re.match(r"S(\d+)", c)
        if m:
            n = int(m.group(1))
            if n not in S_REGS:
                return None
            return self.value_in(c[m.end():], lambda: cur["S"][n], lambda v: cur["S"].__setitem__(n, v), S_REGS[n])
        for name, (low, high) in NUMS.items():
            if c.startswith(name):
                return self.value(c[len(name):], lambda: cur["N"][name],
                                  lambda v: cur["N"].__setitem__(name, v), low, high)
        m = re.match(r"&ZN\?", c)
        if m:
            return [self.last_vts], c[m.end():]
        m = re.match(r"&Z(\d+)", c)
        if m:
            i = int(m.group(1))
            rest = c[m.end():]
            if i >= 80:
                return None
            if rest.startswith("?"):
                return [cur["Z"][i]], rest[1:]
            if rest.startswith("=") and DTMF.match(rest[1:]):
                cur["Z"][i] = rest[1:]
                return [], ""
            return None
        m = re.match(r"#VTS(12)?=([0-9A-D*#]+)$", c)
        if m:
            self.last_vts = m.group(2)
            return ["VCON"], ""
        m = re.match(r"!W=(\d+)", c)
        if m:
            if int(m.group(1)) > 15:
                return None
            self.dip = int(m.group(1))
            return [], c[m.end():]
        m = re.match(r"!V([CDFMPQR])", c)
        if m:
            k = m.group(1)
            return self.value(c[m.end():], lambda: dip["V"][k], lambda v: dip["V"].__setitem__(k, v), 0, V_RANGE[k])
        m = re.match(r"!(SA|SB|SE|SF|SS|ST|X|Y|Z|E|F|I|L|O)(\d+)", c)
        if m:
            k, j = m.group(1), int(m.group(2))
            ary, high = (cur["T"][k], 65535) if k in TABLES else (dip[k], DIP_TABLES[k])
            if j >= len(ary):
                return None
            return self.value(c[m.end():], lambda: ary[j], lambda v: ary.__setitem__(j, v), 0, high)
        simple = {"Z": lambda: self.__dict__.__setitem__("cur", copy.deepcopy(self.profile)),
                  "&F": lambda: self.__dict__.__setitem__("cur", factory()),
                  "&W": lambda: self.__dict__.__setitem__("profile", copy.deepcopy(self.cur)),
                  "E0": lambda: self.bit(14, 1, False), "E1": lambda: self.bit(14, 1, True),
                  "P": lambda: self.bit(14, 5, True), "T": lambda: self.bit(14, 5, False),
                  "&C0": lambda: self.bit(21, 5, False), "&C1": lambda: self.bit(21, 5, True),
                  "&D0": lambda: self.bit(21, 3, False), "&D1": lambda: self.bit(21, 3, True),
                  "&S0": lambda: self.bit(21, 6, False), "&S1": lambda: self.bit(21, 6, True)}
        if c.startswith("I3"):
            return ["ELRAVO Tone Processor Version " + VERSION], c[2:]
        for name, act in simple.items():
            if c.startswith(name):
                act()
                return [], c[len(name):]
        return None

    def line(self, raw):
        """Answers one command line; returns the bytes to send."""
        out = raw + "\r\n" if self.cur["S"][14] & 2 else ""
        c = raw.strip().upper()
        if not c.startswith("AT"):
            return out + "\r\nERROR\r\n"
        c, lines = c[2:], []
        while c:
            r = self.step(c)
            if r is None:
                return out + "\r\nERROR\r\n"
            lines += r[0]
            c = r[1]
        if lines[-1:] == ["VCON"]:
            return out + "\r\nVCON\r\n"
        return out + "".join("\r\n" + s + "\r\n" for s in lines) + "\r\nOK\r\n"


def main():
    dev = VX80()
    log = open(os.environ["VX80_LOG"], "a") if os.environ.get("VX80_LOG") else None
    buf = b""
    while True:
        data = sys.stdin.buffer.read1(4096)
        if not data:
            break
        buf += data
        parts = re.split(rb"[\r\n]", buf)
        buf = parts.pop()
        for p in parts:
            if p.strip():
                if log:
                    log.write(p.decode("ascii", "replace") + "\n")
                    log.flush()
                sys.stdout.buffer.write(dev.line(p.decode("ascii", "replace")).encode("ascii"))
                sys.stdout.buffer.flush()


if __name__ == "__main__":
    main()
