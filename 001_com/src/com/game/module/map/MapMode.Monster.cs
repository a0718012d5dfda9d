using System.Collections.Generic;
using com.game.vo;
using Proto;
using com.u3d.bases.controller;
using UnityEngine;

namespace com.game.module.map
{
    public partial class MapMode
    {
        // The monsters' attributes before any buff, by id, as they entered the map.
        public Dictionary<ulong, MonsterVo> BaseMonsterAttrs = new Dictionary<ulong, MonsterVo>();

        /// <summary>
        /// Puts the monster's saved attributes back into vo (before the buffs are counted again);
        /// false, and vo unchanged, when none were saved for its id.
        /// </summary>
        public bool GetMonsterBaseAttr(MonsterVo vo)
        {
            MonsterVo baseVo;
            if (vo == null || !BaseMonsterAttrs.TryGetValue(vo.Id, out baseVo))
            {
                return false;
            }
            vo.setAttr(baseVo, false);
            return true;
        }

        // The tile the monsters of a guard map run for: the hero's.
        public Vector2 GetMonsterTargetPos()
        {
            Vector3 pos = AppMap.Instance.me.Controller.transform.position;
            return new Vector2(pos.x * CoordModifyConst.scenePositionModifyWight, pos.z * CoordModifyConst.scenePositionModifyWight);
        }

        // A task's fight with its npc: help asks the others for help with it (6_23), otherwise
        // roleId enters the task's fight (6_22).
        public void FightNpc(ulong roleId, uint taskId, bool help)
        {
            AppNet.gameNet.send(help ? Module_6.write_6_23(taskId) : Module_6.write_6_22(roleId, taskId));
        }
    }
}
