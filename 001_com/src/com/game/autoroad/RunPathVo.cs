/*
 * Describes one auto-pathing target: a map id, a grid point, an optional target id with its type,
 * the cut mode passed to A* and the showFly flag. GetDisplay uses the type to turn the id into a
 * live display through AppMap.
 */
using com.game.data;
using com.game.vo;
using com.game.utils;
using com.u3d.bases.display;

namespace com.game.autoroad
{
    public class RunPathVo
    {
        public const string TYPE_NPC = "n";
        public const string TYPE_T = "t";
        public const string TYPE_TZ_NPC = "tznpc";

        public uint MapId;
        public float x;
        public float y;
        public string targetID;
        public string type;
        public int cut;
        public bool showFly;
        
        /// <summary>
        /// The defaults give cut 1 and no target, so GetDisplay returns null and walking uses x and
        /// y.
        /// </summary>
        public RunPathVo(uint mapId, float x, float y, string targetID = "", string type = "", int cut = 1, bool showFly = false)
        {
            MapId = mapId;
            this.x = x;
            this.y = y;
            this.targetID = targetID;
            this.type = type;
            this.cut = cut;
            this.showFly = showFly;
        }

        public BaseDisplay GetDisplay()
        {
            // An empty id means a plain point target.
            if (string.IsNullOrEmpty(targetID))
            {
                return null;
            }

            if (type == RunPathVo.TYPE_NPC)
            {
                return AppMap.Instance.GetNpc(targetID);
            }
            else if (type == RunPathVo.TYPE_T)
            {
                // Trap ids must be numeric, because ulong.Parse throws on any other text.
                return AppMap.Instance.GetTrapDisplay(ulong.Parse(targetID));
            }
            else if (type == TYPE_TZ_NPC)
            {
                return AppMap.Instance.GetServerNpc(targetID);
            }
            // An unknown type resolves to no display.
            return null;
        }
        
        public bool IsTZNpc()
        {
            return type == TYPE_TZ_NPC;
        }

    }
}
