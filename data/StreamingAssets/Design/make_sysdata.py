#!/usr/bin/env python3
"""Writes the config table file (SysData.bytes) that SysDataRead.Read parses, from its plain source.

Usage: python3 make_sysdata.py [SOURCE.txt] [OUT.bytes]   (default SysData.txt -> SysData.bytes, beside this script)

The table order and each table's fields come from SysDataRead.Read.cs itself: one section a table in
Read's order, a name (u16 length + UTF-8), a u16 row count, then each row's fields in Read's order,
big-endian as proto_util reads them; an array is a u8 count then its items, nested per level.
The source: a line "[TableName]" starts a table; each following line is one row as a JSON object of
field: value (unikey defaults to id); fields left out are 0, "" or empty; "#" starts a comment line.
Tables with no section are written with 0 rows.
"""
import json
import os
import re
import struct
import sys

HERE = os.path.dirname(os.path.abspath(__file__))
READ = os.path.join(HERE, "../../../001_com/src/com/game/data/SysDataRead.Read.cs")
SCALAR = {"readUByte": ">B", "readByte": ">B", "readShort": ">h", "readUShort": ">H", "readUInt": ">I", "readInt": ">i", "readULong": ">Q", "readBool": ">?"}


def layout(path=READ):
    tables = []
    for line in open(path, encoding="utf-8-sig"):
        m = re.search(r"(\w+) sysVo = new \w+\(\);", line)
        if m:
            tables.append((m.group(1), []))
        m = re.search(r"sysVo\.(\w+) *= *(?:proto_util|DataRead_Ex)\.(\w+)\(ms\)", line)
        if m:
            tables[-1][1].append((m.group(1), m.group(2)))
    return tables


def put(out, reader, value):
    m = re.match(r"readLoop(\w+?)([23]?)$", reader)
    if m:
        inner = "read" + m.group(1) if not m.group(2) else "readLoop" + m.group(1) + ("" if m.group(2) == "2" else "2")
        value = value or []
        out += struct.pack(">B", len(value))
        for item in value:
            put(out, inner, item)
    elif reader == "readString":
        data = (value or "").encode("utf-8")
        out += struct.pack(">H", len(data)) + data
    else:
        out += struct.pack(SCALAR[reader], value or 0)


def source(path):
    rows, table = {}, None
    for n, line in enumerate(open(path, encoding="utf-8"), 1):
        line = line.strip()
        if not line or line.startswith("#"):
            continue
        if line.startswith("["):
            table = line.strip("[]")
            rows.setdefault(table, [])
        else:
            row = json.loads(line)
            row.setdefault("unikey", row.get("id"))
            rows[table].append((n, row))
    return rows


def write(src, dst):
    tables, rows = layout(), source(src)
    unknown = set(rows) - {name for name, _ in tables}
    if unknown:
        sys.exit("no such table in SysDataRead.Read: %s" % ", ".join(sorted(unknown)))
    out = bytearray()
    for name, fields in tables:
        put(out, "readString", name)
        out += struct.pack(">H", len(rows.get(name, [])))
        for n, row in rows.get(name, []):
            extra = set(row) - {f for f, _ in fields}
            if extra:
                sys.exit("%s line %d: %s has no field %s" % (src, n, name, ", ".join(sorted(extra))))
            for field, reader in fields:
                put(out, reader, row.get(field))
    open(dst, "wb").write(out)


if __name__ == "__main__":
    args = sys.argv[1:] + [None, None]
    write(args[0] or os.path.join(HERE, "SysData.txt"), args[1] or os.path.join(HERE, "SysData.bytes"))
