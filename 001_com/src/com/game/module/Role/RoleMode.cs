using com.game;
using System.Collections.Generic;
using com.game.module.test;
using PCustomDataType;
using Proto;

namespace Com.Game.Module.Role
{
    /// <summary>
    /// The player's role data beside MeVo: the equipment slots, the online-hook state, the last
    /// level-up, and the last other role looked at. RoleControl fills it from the server's replies.
    /// </summary>
    public partial class RoleMode : BaseMode<RoleMode>
    {
        public readonly int UPDATE_ROLE_ATTR = 1;
        public readonly int UPDATE_EQUIP = 2;
        public readonly int UPDATE_OTHER_INFO = 3;
        public readonly int UPDATE_ONLINE_HOOK = 4;
        public readonly int PLAYER_UPGRADE_INFO = 5;

        // The levels before and after the last level-up (3_11).
        public int oldLevel;
        public int newLevel;

        public List<PEquipPos> equipPos = new List<PEquipPos>();

        // The pieces worn (goods of repos 2).
        public List<PGoods> equipList = new List<PGoods>();

        // The other role of the last 3_3 answer, its goods and its equipment slots.
        public List<PRoleAttr> otherAttr = new List<PRoleAttr>();
        public List<PGoods> otherList = new List<PGoods>();
        public List<PEquipPos> otherEquipPos = new List<PEquipPos>();

        // The last online-hook state asked for: 1 on, 0 off.
        public byte onLineHookState;

        /// <summary>
        /// Asks for the equipment slots of every position (position 0).
        /// </summary>
        public void SGetEquipPosList()
        {
            AppNet.gameNet.send(Module_14.write_14_2(0));
        }

        public void SetEquipPos(List<PEquipPos> list)
        {
            equipPos = list;
            DataUpdate(UPDATE_EQUIP);
        }

        public PEquipPos GetEquipPos(int pos)
        {
            return equipPos.Find(delegate(PEquipPos p) { return p.pos == pos; });
        }

        public void SetOtherInfo(List<PRoleAttr> attr, List<PGoods> goods, List<PEquipPos> equip)
        {
            otherAttr = attr;
            otherList = goods;
            otherEquipPos = equip;
            DataUpdate(UPDATE_OTHER_INFO);
        }

        /// <summary>
        /// state 1 starts the online hook, 0 stops it.
        /// </summary>
        public void UpdateOnLineHookState(int state)
        {
            onLineHookState = (byte)state;
            AppNet.gameNet.send(Module_3.write_3_65(onLineHookState));
        }
    }
}
