using System.Collections.Generic;
using com.game.vo;
using PCustomDataType;
using Proto;
using com.game;
using com.game.module.map;
using com.game.module.test;
using UnityEngine;

namespace Com.Game.Module.Role
{
    /// <summary>
    /// The lookups of RoleMode that read the player's MeVo: the worn pieces by set, position and
    /// id, and the world-level experience bonus.
    /// </summary>
    public partial class RoleMode
    {
        // The worn store of a goods message (5_1, repos 2): a piece takes the place of the one of
        // its id, a count of 0 takes it off.
        public void UpdateEquipList(List<PGoods> list)
        {
            foreach (PGoods goods in list)
            {
                equipList.RemoveAll(delegate(PGoods g) { return g.id == goods.id; });
                if (goods.count > 0) equipList.Add(goods);
            }
            DataUpdate(UPDATE_EQUIP);
        }

        // The worn pieces of an equipment set; 0 is the set worn now.
        public List<PGoods> GetCurEquipSetList(int set = 0)
        {
            byte cur = set == 0 ? MeVo.instance.EquipSet : (byte)set;
            return equipList.FindAll(delegate(PGoods g) { return g.set == cur; });
        }

        public List<PGoods> getCommonEquipList()
        {
            return GetCurEquipSetList();
        }

        public PGoods getEquipByPos(uint pos, int set)
        {
            return equipList.Find(delegate(PGoods g) { return g.pos == pos && g.set == set; });
        }

        public PGoods getEquipById(ulong id)
        {
            return equipList.Find(delegate(PGoods g) { return g.id == id; });
        }

        // Experience with the world-level bonus of a role below the world level.
        public uint GetWorldExpAdd(uint exp)
        {
            if (MeVo.instance.Level >= WorldLv)
            {
                return exp;
            }
            return (uint)(exp * (10000UL + WorldLvExpAddPercent) / 10000);
        }

        // The hero's mana as it changed in the fight (13_18, the charge the server keeps).
        public void SyncMpChange()
        {
            AppNet.gameNet.send(Module_13.write_13_18((ushort)MeVo.instance.CurMp));
        }

        // The hero turned: the server has no facing in its messages, so the hero's place is sent
        // again (4_6, in the cells MeControler sends them in).
        public void SendStatuChange()
        {
            Vector3 pos = AppMap.Instance.me.Controller.transform.position;
            Singleton<MapMode>.Instance.SendRolePoint((ushort)(pos.x * 1.6070609f), (ushort)(pos.z * 1.6070609f));
        }
    }
}
