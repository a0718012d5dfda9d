/*
 * Declares a grid Node with integer coordinates, float fields f, g and h, a parent reference and a
 * neighbour list, plus TileConstant, whose TILE_SIZE MapRead uses to turn tile indices into world
 * positions.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Assets.Scripts.com.game.utils.Tile
{
    public class Node
    {
        public Node(int x, int y)
        {
            this.x = x;
            this.y = y;
            // pt is set only here, so later changes to x or y do not update it.
            pt = new Vector2(x, y);
        }

        public int x;
        public int y;

        public Vector2 pt;
        public float f;
        public float g;
        public float h;
        public bool walkable = true;
        public Node parent;
        public int version = 1;

        public List<Node> links = new List<Node>();
        public bool initLink;
    }

    public class TileConstant
    {
        public const int alpha = 2;
        public const int run = 4;
        public const int safe = 8;
        /// <summary>
        /// 15 is 1|2|4|8; 31, 47 and 79 each add one higher bit (16, 32, 64) to it.
        /// </summary>
        public const int allSafe = 15;
        public const int sell = 31;
        public const int arena = 47;
        public const int yuliu = 79;
        /** 阻挡层 */
        public const int BLOCK_TYPE = 0;
        /** 可行走层 */
        public const int ROAD_TYPE = 1;
        public const float TILE_SIZE = 0.62225395f;
        public const float TILE_SIZE3D = 1.6070609f; // 1/TILE_SIZE
    }
}
