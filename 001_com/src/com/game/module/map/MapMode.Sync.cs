using System.Collections.Generic;
using PCustomDataType;
using Proto;

namespace com.game.module.map
{
    /// <summary>
    /// What the client tells the server of the scene it plays: the moves of the hero, his pets, elf
    /// and followers, and deaths (module 4).
    /// </summary>
    public partial class MapMode
    {
        public void SendRoleMovePath(IList<PPath> paths)
        {
            AppNet.gameNet.send(Module_4.write_4_18(new List<PPath>(paths)));
        }

        public void SendRolePoint(ushort x, ushort y)
        {
            AppNet.gameNet.send(Module_4.write_4_6(x, y));
        }

        public void SendPetPosition(ulong id, ushort x, ushort y, bool isMoment)
        {
            AppNet.gameNet.send(Module_4.write_4_23(id, isMoment, x, y));
        }

        public void SendElfPoint(ushort x, ushort y)
        {
            AppNet.gameNet.send(Module_4.write_4_45(x, y));
        }

        public void SendElfPath(List<PPath> paths)
        {
            AppNet.gameNet.send(Module_4.write_4_46(paths));
        }

        /// <summary>The hero's follower (his one fight spirit) walks these tiles.</summary>
        public void SendFollowPath(List<PPath> paths)
        {
            AppNet.gameNet.send(Module_4.write_4_52(paths));
        }

        public void RoleDeath(ulong id)
        {
            AppNet.gameNet.send(Module_4.write_4_13(id));
        }

        public void MonsterDeath(uint id, byte dieType, uint x, uint y, List<PGoodsSimple> goods, List<PKeyValue64> pets)
        {
            AppNet.gameNet.send(Module_4.write_4_12(id, dieType, (ushort) x, (ushort) y, goods, pets));
        }
    }
}
