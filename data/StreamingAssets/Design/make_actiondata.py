#!/usr/bin/env python3
"""Writes the action table (ActionData.bytes) that ActionMgr.initActData parses, from its plain source.

Usage: python3 make_actiondata.py [SOURCE.txt] [OUT.bytes]   (default ActionData.txt -> ActionData.bytes, beside this script)

The file, in initActData's order, big-endian as proto_util reads it (a string: u16 length + UTF-8; every
count a u16): the function names; the roles, each: its asset name, its states, each: its name, its events,
each: i32 time (percent of the clip x 1000: initActData keeps time * 0.001 as a byte, then / 100), i32
function index, i32 int parameter, string parameter, bool state check, then when set: u8 EqualsType, i32
value, string action; then the state's checks, each: u8 EqualsType, i32 value, string action.
The source's lines are explained at its top; "#" starts a comment line.
"""
import os
import struct
import sys

HERE = os.path.dirname(os.path.abspath(__file__))
EQUALS = ["Equals", "NotEqual", "Greater", "Less"]  # EqualsType


def string(out, text):
    data = (text or "").encode("utf-8")
    out += struct.pack(">H", len(data)) + data


def source(path):
    roles, functions, named = {}, [], []
    for line in open(path, encoding="utf-8"):
        words = line.split()
        if not words or words[0].startswith("#"):
            continue
        if words[0].startswith("[Role"):
            # A role named in several blocks holds the states of each.
            named = line.strip().strip("[]").split()[1:]
        elif words[0] == "state":
            state = (words[1], [], [])
            for name in named:
                roles.setdefault(name, []).append(state)
        elif words[0] == "check":
            state[2].append((EQUALS.index(words[1]), int(words[2]), words[3]))
        elif words[0] == "event" and words[2] == "check":
            state[1].append((int(words[1]), 0, 0, "", (EQUALS.index(words[3]), int(words[4]), words[5])))
        elif words[0] == "event":
            if words[2] not in functions:
                functions.append(words[2])
            state[1].append((int(words[1]), functions.index(words[2]), int(words[3]) if len(words) > 3 else 0,
                                  words[4] if len(words) > 4 else "", None))
        else:
            raise ValueError("unknown line: " + line)
    return functions, list(roles.items())


def write(functions, roles):
    out = bytearray(struct.pack(">H", len(functions)))
    for name in functions:
        string(out, name)
    out += struct.pack(">H", len(roles))
    for name, states in roles:
        string(out, name)
        out += struct.pack(">H", len(states))
        for state, events, checks in states:
            string(out, state)
            out += struct.pack(">H", len(events))
            for percent, function, number, text, check in events:
                out += struct.pack(">iii", percent * 1000, function, number)
                string(out, text)
                out += struct.pack(">?", check is not None)
                if check is not None:
                    out += struct.pack(">Bi", check[0], check[1])
                    string(out, check[2])
            out += struct.pack(">H", len(checks))
            for eq, value, action in checks:
                out += struct.pack(">Bi", eq, value)
                string(out, action)
    return bytes(out)


if __name__ == "__main__":
    src = sys.argv[1] if len(sys.argv) > 1 else os.path.join(HERE, "ActionData.txt")
    dst = sys.argv[2] if len(sys.argv) > 2 else os.path.join(HERE, "ActionData.bytes")
    with open(dst, "wb") as f:
        f.write(write(*source(src)))
