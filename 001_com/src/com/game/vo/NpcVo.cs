/*
 * Holds an NPC's table id and a view-entry count capped at five, and rotates a loaded NPC display
 * to the facing angle from its table row.
 */
using System;
using com.game.data;
using com.game.module.map;
using com.game.module.test;
using com.game.manager;
using com.game.module.fight.arpg;
using com.game.module.fight.vo;
using com.game.Public.Message;
using com.u3d.bases.display;
using com.u3d.bases.display.vo;
using UnityEngine;

namespace com.game.vo
{
    public class NpcVo : DisplayVo
    {
        public uint NpcId; // 怪物类型(DB表id)
        public uint currEnterNum; //已进入视野的个数
        public uint enterNumMax; //显示最大个数 5

        public NpcVo()
            : base()
        {
            enterNumMax = 5;
        }

        private void NpcLoadCallback(BaseDisplay npcDisplay)
        {
            SysNpcVo data = BaseDataMgr.instance.GetNpcVoById(npcDisplay.GetVo().Id);
            // NpcPerson displays are looked up by their NpcVo.NpcId instead of the display's Id.
            if (npcDisplay.Type == DisplayType.NpcPerson)
                data = BaseDataMgr.instance.GetNpcVoById(npcDisplay.GetMeVoByType<NpcVo>().NpcId);
            // With no matching row the rotation is left unchanged.
            if (data != null)
            {
                npcDisplay.GoBase.transform.rotation = Quaternion.AngleAxis((float) data.towards, Vector3.up);
            }
        }
    }
}
