/*
 * Decides whether a system function may be used on the current map by passing the current map's
 * type to the map-type overload.
 */
using System.Runtime.CompilerServices;
using XLua;

namespace com.game.manager
{
    [Hotfix]
    public class SysFunMgr
    {
        public static SysFunMgr instance = new SysFunMgr();

        public bool operable(string sysFunId)
        {
            uint mapId = MapParser.Instance.MapId;
            int type = BaseDataMgr.instance.GetMapVo(mapId).type;
            return this.operable(type, sysFunId);
        }

        public bool operable(int mapType, string sysFunId)
        {
            // Every call is allowed, whatever mapType or sysFunId holds.
            return true;
        }
    }
}
