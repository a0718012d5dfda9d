/*
 * Role data holding a guard's numeric id and its master's player display.
 */
using com.game.data;
using com.game.manager;
using com.u3d.bases.display.character;

namespace com.game.vo
{
    public class GuardVo : BaseRoleVo
    {
        public int guardID;
        public PlayerDisplay MasterDisplay;
    }
}
