/*
 * Parses a binary map package into two lookup tables: tile grids keyed by a uint link id, and
 * MapDataVo records keyed by map id, each with its elements, transfers and barriers. Read copies
 * the bytes into a MemoryStream and pulls every value through Proto.proto_util in one fixed
 * sequence. The layout is defined purely by read order, with no tags, so any change to a read
 * shifts every value after it. MapTransferVo is one of the record types Read fills.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace Assets.Scripts.com.game.utils.Tile
{
    public class MapRead
    {
        /// <summary>
        /// Returns a dictionary where "map" holds a Dictionary&lt;uint, MapDataVo&gt; and "tile"
        /// holds a Dictionary&lt;uint, byte[,]&gt;; callers must cast the object values back to
        /// those types.
        /// </summary>
        public static Dictionary<string, object> Read(byte[] data)
        {
            MemoryStream stream = new MemoryStream();
            stream.Write(data, 0, data.Length);
            // Writing leaves the position at the end, so it is rewound to zero before the first
            // read.
            stream.Position = 0;
            Dictionary<string, object> ret = new Dictionary<string, object>();
            Dictionary<uint, byte[,]> tile = new Dictionary<uint, byte[,]>();
            Dictionary<uint, MapDataVo> map = new Dictionary<uint, MapDataVo>();
            // The inner dictionaries are registered before they are filled, and the loops below
            // add into these same instances.
            ret.Add("map", map);
            ret.Add("tile", tile);
            // The tile section starts with a 16-bit count, so it holds at most 65535 grids.
            int tilelength = Proto.proto_util.readUShort(stream);
            for (int z = 0; z < tilelength; z++)
            {
                uint linkId = Proto.proto_util.readUInt(stream);
                ushort xLen = Proto.proto_util.readUShort(stream);
                ushort zLen = Proto.proto_util.readUShort(stream);
                // Cells are read x-major: with xLen 2 and zLen 3 the six bytes land in
                // [0,0],[0,1],[0,2],[1,0],[1,1],[1,2].
                byte[,] arr = new byte[xLen, zLen];
                for (int x = 0; x < xLen; x++)
                {
                    for (int y = 0; y < zLen; y++)
                    {
                        arr[x, y] = Proto.proto_util.readUByte(stream);
                    }
                }
                // A repeated linkId makes Dictionary.Add throw, which aborts the whole parse.
                tile.Add(linkId, arr);
            }
            tilelength = Proto.proto_util.readUShort(stream);
            for (int z = 0; z < tilelength; z++)
            {
                MapDataVo g = new MapDataVo();
                g.map_id = Proto.proto_util.readInt(stream);
                g.name = Proto.proto_util.readString(stream);
                g.imageLinkId = Proto.proto_util.readUInt(stream);
                g.tileRow = Proto.proto_util.readInt(stream);
                g.tileCol = Proto.proto_util.readInt(stream);
                g.offsetX = Proto.proto_util.readInt(stream);
                g.offsetY = Proto.proto_util.readInt(stream);
                g.width = Proto.proto_util.readInt(stream);
                g.height = Proto.proto_util.readInt(stream);
                ushort childLength = Proto.proto_util.readUShort(stream);
                g.elements = new MapElementVo[childLength];
                for (int i = 0; i < childLength; i++)
                {
                    MapElementVo mapElVo = new MapElementVo();
                    g.elements[i] = mapElVo;
                    mapElVo.id = Proto.proto_util.readInt(stream);
                    mapElVo.tx = Proto.proto_util.readInt(stream);
                    mapElVo.ty = Proto.proto_util.readInt(stream);
                    // Positions are stored as integers in thousandths, so a stored 12345 becomes
                    // 12.345f.
                    mapElVo.x = Proto.proto_util.readInt(stream) * 0.001f;
                    mapElVo.z = Proto.proto_util.readInt(stream) * 0.001f;
                    mapElVo.itemType = Proto.proto_util.readInt(stream);
                    mapElVo.avatarId = Proto.proto_util.readString(stream);
                    mapElVo.monsterGroup = Proto.proto_util.readInt(stream);
                }
                childLength = Proto.proto_util.readUShort(stream);
                g.transfers = new MapTransferVo[childLength];
                for (int i = 0; i < childLength; i++)
                {
                    MapTransferVo trans = new MapTransferVo();
                    g.transfers[i] = trans;
                    trans.id = Proto.proto_util.readInt(stream);
                    trans.tx = Proto.proto_util.readInt(stream);
                    trans.ty = Proto.proto_util.readInt(stream);
                    trans.x = Proto.proto_util.readInt(stream) * 0.001f;
                    trans.z = Proto.proto_util.readInt(stream) * 0.001f;
                    // The tar_ fields follow the same pattern as id through z, with tar_x and
                    // tar_z also scaled by 0.001.
                    trans.tar_Map = Proto.proto_util.readInt(stream);
                    trans.tar_tx = Proto.proto_util.readInt(stream);
                    trans.tar_ty = Proto.proto_util.readInt(stream);
                    trans.tar_x = Proto.proto_util.readInt(stream) * 0.001f;
                    trans.tar_z = Proto.proto_util.readInt(stream) * 0.001f;
                    trans.hw = Proto.proto_util.readInt(stream);
                    trans.yl = Proto.proto_util.readInt(stream);
                    trans.wl = Proto.proto_util.readInt(stream);
                    trans.minLevel = Proto.proto_util.readInt(stream);
                    trans.maxLevel = Proto.proto_util.readInt(stream);
                    trans.avatarId = Proto.proto_util.readString(stream);
                }
                childLength = Proto.proto_util.readUShort(stream);
                // With a zero count no barrier array is created, so g.barriers keeps whatever
                // MapDataVo gives it by default rather than an empty array.
                if (childLength > 0)
                {
                    g.barriers = new MapElementVo[childLength];
                    for (int i = 0; i < childLength; i++)
                    {
                        g.barriers[i] = new MapElementVo();
                        g.barriers[i].monsterBarrierGroup = Proto.proto_util.readInt(stream);
                        // Barrier points arrive as tile indices and become the world position of
                        // the tile centre: index 2 gives 2.5 * TILE_SIZE, about 1.556.
                        g.barriers[i].openPtX = (Proto.proto_util.readInt(stream) + 0.5f) * TileConstant.TILE_SIZE;
                        g.barriers[i].openPtZ = (Proto.proto_util.readInt(stream) + 0.5f) * TileConstant.TILE_SIZE;
                        g.barriers[i].openEndPtX = (Proto.proto_util.readInt(stream) + 0.5f) * TileConstant.TILE_SIZE;
                        g.barriers[i].openEndPtZ = (Proto.proto_util.readInt(stream) + 0.5f) * TileConstant.TILE_SIZE;
                        // The distance between the open start and end points is measured on the XZ
                        // plane, with y fixed at 0.
                        g.barriers[i].openPtDistance = Vector3.Distance(new Vector3(g.barriers[i].openPtX, 0, g.barriers[i].openPtZ),
                            new Vector3(g.barriers[i].openEndPtX, 0, g.barriers[i].openEndPtZ));

                        g.barriers[i].barrierPt1X = (Proto.proto_util.readInt(stream) + 0.5f) * TileConstant.TILE_SIZE;
                        g.barriers[i].barrierPt1Z = (Proto.proto_util.readInt(stream) + 0.5f) * TileConstant.TILE_SIZE;
                        g.barriers[i].barrierPt2X = (Proto.proto_util.readInt(stream) + 0.5f) * TileConstant.TILE_SIZE;
                        g.barriers[i].barrierPt2Z = (Proto.proto_util.readInt(stream) + 0.5f) * TileConstant.TILE_SIZE;

                        // Unlike the other counts this one is a 32-bit int, and the X and Z values
                        // that follow come as interleaved pairs, not two separate runs.
                        int len = Proto.proto_util.readInt(stream);
                        g.barriers[i].barriersX = new int[len];
                        g.barriers[i].barriersZ = new int[len];
                        for (int j = 0; j < len; j++)
                        {
                            g.barriers[i].barriersX[j] = Proto.proto_util.readInt(stream);
                            g.barriers[i].barriersZ[j] = Proto.proto_util.readInt(stream);
                        }
                    }
                }
                // The map id is cast to uint, so -1 would be stored under 4294967295; a duplicate
                // id throws on Add.
                map.Add((uint)g.map_id, g);
            }

            return ret;        }
    }

    /// <summary>
    /// Serializable so Unity's serializer can handle instances; Read fills every field in
    /// declaration order.
    /// </summary>
    [System.Serializable]
    public class MapTransferVo
    {
        public int id;
        public int tx;
        public int ty;
        /** 创建的世界坐标点 */
        public float x;
        public float z;

        public int tar_Map;
        public int tar_tx;
        public int tar_ty;
        public float tar_x;
        public float tar_z;
        /** 而外属性 */
        public int hw; // 黄钻
        public int yl;   //月卡
        public int wl; //周卡
        public int minLevel;
        public int maxLevel;
        public string avatarId;
    }
}
