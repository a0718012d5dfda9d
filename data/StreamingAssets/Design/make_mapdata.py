#!/usr/bin/env python3
"""Writes the map file (MapData.bytes) that MapRead.Read parses, from its plain source.

Usage: python3 make_mapdata.py [SOURCE.txt] [OUT.bytes]   (default MapData.txt -> MapData.bytes, beside this script)

The file, in MapRead.Read's order, big-endian as proto_util reads it (a string: u16 length + UTF-8):
  u16 grid count, each: u32 link id, u16 rows, u16 columns, then rows x columns tile bytes, row by row
  u16 map count, each: i32 map_id, string name, u32 imageLinkId, i32 tileRow, tileCol, offsetX, offsetY,
    width, height; u16 element count, each: i32 id, tx, ty, x, z (thousandths), itemType, string avatarId,
    i32 monsterGroup; u16 transfer count, each: i32 id, tx, ty, x, z, tar_Map, tar_tx, tar_ty, tar_x,
    tar_z, hw, yl, wl, minLevel, maxLevel, string avatarId; u16 barrier count, each: i32 monsterBarrierGroup,
    openPt x, z, openEndPt x, z, barrierPt1 x, z, barrierPt2 x, z (tiles), i32 point count, then x, z each.
The source: "[Tile LINKID]" starts a grid, one line a row (z), one hex digit a tile (bit 1 walkable, 2
half-transparent, 8 safe: TileConstant); "[Map]" starts the maps, one JSON object a line with the fields
above. A map's tileRow, tileCol, width and height default to its grid's; an element's or a transfer's x
and z (and tar_x, tar_z) default to the centre of its tile; a barrier is
{"group", "openPt": [x, z], "openEndPt", "barrierPt1", "barrierPt2", "points": [[x, z], ...]}.
"#" starts a comment line.
"""
import json
import os
import struct
import sys

HERE = os.path.dirname(os.path.abspath(__file__))
TILE_SIZE = 0.62225395  # TileConstant.TILE_SIZE: world units a tile


def string(out, text):
    data = (text or "").encode("utf-8")
    out += struct.pack(">H", len(data)) + data


def ints(out, *values):
    out += struct.pack(">%di" % len(values), *[int(v) for v in values])


def centre(tile):
    return round((tile + 0.5) * TILE_SIZE * 1000)


def source(path):
    grids, maps, at = {}, [], None
    for line in open(path, encoding="utf-8"):
        line = line.strip()
        if not line or line.startswith("#"):
            continue
        if line.startswith("[Tile"):
            at = grids.setdefault(int(line.strip("[]").split()[1]), [])
        elif line == "[Map]":
            at = maps
        elif at is maps:
            maps.append(json.loads(line))
        else:
            at.append([int(c, 16) for c in line])
    return grids, maps


def write(src, dst):
    grids, maps = source(src)
    out = bytearray()
    out += struct.pack(">H", len(grids))
    for link, rows in grids.items():
        out += struct.pack(">IHH", link, len(rows), len(rows[0]))
        for row in rows:
            out += bytes(row)
    out += struct.pack(">H", len(maps))
    for m in maps:
        rows = grids[m["imageLinkId"]]
        tile_row, tile_col = m.get("tileRow", len(rows)), m.get("tileCol", len(rows[0]))
        ints(out, m["map_id"])
        string(out, m["name"])
        out += struct.pack(">I", m["imageLinkId"])
        ints(out, tile_row, tile_col, m.get("offsetX", 0), m.get("offsetY", 0),
             m.get("width", round(tile_col * TILE_SIZE * 100)), m.get("height", round(tile_row * TILE_SIZE * 100)))
        out += struct.pack(">H", len(m.get("elements", [])))
        for e in m.get("elements", []):
            ints(out, e["id"], e["tx"], e["ty"], e.get("x", centre(e["tx"])), e.get("z", centre(e["ty"])), e["itemType"])
            string(out, e.get("avatarId"))
            ints(out, e.get("monsterGroup", 0))
        out += struct.pack(">H", len(m.get("transfers", [])))
        for t in m.get("transfers", []):
            ints(out, t["id"], t["tx"], t["ty"], t.get("x", centre(t["tx"])), t.get("z", centre(t["ty"])),
                 t["tar_Map"], t["tar_tx"], t["tar_ty"], t.get("tar_x", centre(t["tar_tx"])), t.get("tar_z", centre(t["tar_ty"])),
                 t.get("hw", 0), t.get("yl", 0), t.get("wl", 0), t.get("minLevel", 0), t.get("maxLevel", 0))
            string(out, t.get("avatarId"))
        out += struct.pack(">H", len(m.get("barriers", [])))
        for b in m.get("barriers", []):
            ints(out, b["group"], *(b["openPt"] + b["openEndPt"] + b["barrierPt1"] + b["barrierPt2"]))
            ints(out, len(b["points"]), *[v for p in b["points"] for v in p])
    open(dst, "wb").write(out)


if __name__ == "__main__":
    args = sys.argv[1:] + [None, None]
    write(args[0] or os.path.join(HERE, "MapData.txt"), args[1] or os.path.join(HERE, "MapData.bytes"))
