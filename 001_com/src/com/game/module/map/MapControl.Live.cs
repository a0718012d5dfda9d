using System.Collections.Generic;
using com.game.module.battle;
using com.game.module.main;
using com.game.module.test;
using com.game.Public.Message;
using com.game.vo;
using com.net;
using com.net.interfaces;
using com.u3d.bases.display;
using com.u3d.bases.display.character;
using com.u3d.bases.display.controler;
using PCustomDataType;
using Proto;
using UnityEngine;

namespace com.game.module.map
{
    /// <summary>
    /// What the server puts on the map besides the roles of 4_4: monsters entering (4_7), leaving
    /// (4_8), moving (4_9), dead (4_12) and their hp (4_41); other roles leaving (4_5), walking
    /// (4_18) and dead (4_13); the server's NPCs entering (4_36) and leaving (4_37). A message
    /// naming a display not on the map changes nothing. Places are tiles, as in 4_4.
    /// </summary>
    public partial class MapControl
    {
        // The monsters of a wave the guide holds back (their ids in MapMode.waitMonList).
        private readonly Dictionary<uint, PMapMon> waitMons = new Dictionary<uint, PMapMon>();

        private void ListenLive()
        {
            AppNet.main.addCMD(1031, new NetMsgCallback(ReceiveMonEnter));
            AppNet.main.addCMD(1032, new NetMsgCallback(ReceiveMonLeave));
            AppNet.main.addCMD(1033, new NetMsgCallback(ReceiveMonMove));
            AppNet.main.addCMD(1036, new NetMsgCallback(ReceiveMonDead));
            AppNet.main.addCMD(1065, new NetMsgCallback(ReceiveMonHpChange));
            AppNet.main.addCMD(1029, new NetMsgCallback(ReceiveRoleLeave));
            AppNet.main.addCMD(1042, new NetMsgCallback(ReceiveRolePath));
            AppNet.main.addCMD(1037, new NetMsgCallback(ReceiveRoleDead));
            AppNet.main.addCMD(1060, new NetMsgCallback(ReceiveNpcEnter));
            AppNet.main.addCMD(1061, new NetMsgCallback(ReceiveNpcLeave));
            AppNet.main.addCMD(1062, new NetMsgCallback(ReceiveNpcEnterNum));
            AppNet.main.addCMD(1067, new NetMsgCallback(ReceiveFairyEnter));
            AppNet.main.addCMD(1068, new NetMsgCallback(ReceiveFairyLeave));
            AppNet.main.addCMD(1070, new NetMsgCallback(ReceiveFairyPath));
        }

        // 4_7: a wave of monsters; on the first guide map the guide may hold it back until
        // RefreshMonster brings it out.
        private void ReceiveMonEnter(INetData data)
        {
            MapMonEnterMsg_4_7 msg = new MapMonEnterMsg_4_7();
            msg.read(data.GetMemoryStream());
            BattleSkillsView skillView = Singleton<MainView>.Instance.skillView;
            bool wait = msg.mons.Count > 0 && skillView != null && !skillView.CanRefreshMonster();
            foreach (PMapMon mon in msg.mons)
            {
                if (wait)
                {
                    waitMons[mon.id] = mon;
                    Singleton<MapMode>.Instance.waitMonList.Add(mon.id);
                }
                else
                {
                    CreateMonster(mon);
                }
            }
        }

        // A monster as the server has it: its table row, level, hp, place and facing; its AI starts
        // once its controllers are in (MonsterDisplay adds them a frame apart), after its birth story if one plays.
        private void CreateMonster(PMapMon mon)
        {
            MonsterVo vo = new MonsterVo();
            vo.Id = mon.id;
            vo.monsterId = mon.monid;
            vo.Name = vo.MonsterVO.name;
            vo.lvl = mon.lvl;
            vo.Level = mon.lvl;
            vo.Hp = mon.hpFull;
            vo.CurHp = mon.hp;
            vo.guildId = mon.guildId;
            vo.CurSheldDef = (int) mon.shield;
            vo.MaxShielDef = (int) mon.shieldFull;
            vo.X = mon.x * 0.62225395f;
            vo.Y = mon.y * 0.62225395f;
            vo.ModelLoadCallBack = delegate(BaseDisplay display)
            {
                display.ChangeDire(mon.dir);
                Singleton<BattleView>.Instance.PlayMonsterBornStory((int) mon.monid, () => (display as MonsterDisplay).ReadyToUseAi(1f));
            };
            MonsterVo baseVo = new MonsterVo();
            baseVo.setAttr(vo, true);
            Singleton<MapMode>.Instance.BaseMonsterAttrs[vo.Id] = baseVo;
            AppMap.Instance.AddMonster(DisplayCreater.CreateMonster(vo));
        }

        // 4_8
        private void ReceiveMonLeave(INetData data)
        {
            MapMonLeaveMsg_4_8 msg = new MapMonLeaveMsg_4_8();
            msg.read(data.GetMemoryStream());
            foreach (uint id in msg.ids)
            {
                Singleton<MonsterMgr>.Instance.RemoveMonster(id.ToString());
            }
        }

        // 4_9: the monster walks to x, y at its speed.
        private void ReceiveMonMove(INetData data)
        {
            MapMonMoveMsg_4_9 msg = new MapMonMoveMsg_4_9();
            msg.read(data.GetMemoryStream());
            MonsterDisplay display = AppMap.Instance.GetMonster(msg.id.ToString());
            ActionControler controller = display == null ? null : display.Controller as ActionControler;
            if (controller == null)
            {
                return;
            }
            controller.ChangeSpeed(msg.speed);
            controller.MoveTo(msg.x * 0.62225395f, msg.y * 0.62225395f);
        }

        // 4_12: the monster's death (its death controller plays it once its hp is gone), then it
        // fades out and leaves; its goods drop around where it died.
        private void ReceiveMonDead(INetData data)
        {
            MapMonDeadMsg_4_12 msg = new MapMonDeadMsg_4_12();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            MonsterDisplay display = AppMap.Instance.GetMonster(msg.id.ToString());
            if (display == null || display.Controller == null)
            {
                return;
            }
            display.Monster.CurHp = 0;
            display.Monster.DataUpdate(BaseRoleVo.DATA_HP_UPDATE);
            display.Controller.DoFadeOut();
            float x = msg.x * 0.62225395f;
            float z = msg.y * 0.62225395f;
            List<Vector3> points = GetDropHurtPoints(x, z, msg.goods.Count);
            for (int i = 0; i < msg.goods.Count && i < points.Count; i++)
            {
                CreateDrop(msg.goods[i].id, points[i].x, points[i].z, true, x, z, (int) msg.goods[i].count);
            }
        }

        // 4_41: type 1 heals the monster by value, any other takes value off; its bar shows it.
        private void ReceiveMonHpChange(INetData data)
        {
            MapMonHpChangeMsg_4_41 msg = new MapMonHpChangeMsg_4_41();
            msg.read(data.GetMemoryStream());
            MonsterDisplay display = AppMap.Instance.GetMonster(msg.id.ToString());
            if (display == null)
            {
                return;
            }
            MonsterVo vo = display.Monster;
            if (msg.type == 1)
            {
                vo.CurHp = System.Math.Min(vo.Hp, vo.CurHp + msg.value);
            }
            else
            {
                vo.CurHp = vo.CurHp > msg.value ? vo.CurHp - msg.value : 0;
            }
            vo.DataUpdate(BaseRoleVo.DATA_HP_UPDATE);
        }

        // 4_5
        private void ReceiveRoleLeave(INetData data)
        {
            MapRoleLeaveMsg_4_5 msg = new MapRoleLeaveMsg_4_5();
            msg.read(data.GetMemoryStream());
            foreach (ulong id in msg.roles)
            {
                PlayerMgr.instance.removePlayer(id, false, true);
            }
        }

        // 4_18: another role walks the path (hundredths, as the hero's own 4_18).
        private void ReceiveRolePath(INetData data)
        {
            MapSyncPathMsg_4_18 msg = new MapSyncPathMsg_4_18();
            msg.read(data.GetMemoryStream());
            PlayerDisplay display = AppMap.Instance.GetPlayer(msg.id.ToString());
            ActionControler controller = display == null ? null : display.Controller as ActionControler;
            if (controller == null || display == AppMap.Instance.me)
            {
                return;
            }
            controller.SetMovePath(msg.paths);
        }

        // 4_13: a role's death plays; the hero's also tells the revives left on this map.
        private void ReceiveRoleDead(INetData data)
        {
            MapRoleDeadMsg_4_13 msg = new MapRoleDeadMsg_4_13();
            msg.read(data.GetMemoryStream());
            PlayerDisplay display = AppMap.Instance.GetPlayer(msg.id.ToString());
            if (display == null)
            {
                return;
            }
            if (display == AppMap.Instance.me)
            {
                Singleton<MapMode>.Instance.reviveNum = msg.reviveCount;
            }
            display.GetMeVoByType<BaseRoleVo>().CurHp = 0;
            if (display.Controller != null && display.Controller.AttackController != null)
            {
                display.Controller.AttackController.AddAttackList(new com.game.module.fight.vo.ActionVo { ActionType = "death" }, true);
            }
        }

        // 4_36: the server's NPCs of the current map; NpcMgr places them one a tick.
        private void ReceiveNpcEnter(INetData data)
        {
            MapNpcEnterMsg_4_36 msg = new MapNpcEnterMsg_4_36();
            msg.read(data.GetMemoryStream());
            foreach (PMapNpc npc in msg.npcs)
            {
                Singleton<NpcMgr>.Instance.addServerNpc(MeVo.instance.mapId.ToString(), npc.id, npc.npcId, npc.x * 0.62225395f, npc.y * 0.62225395f, npc.enterNum);
            }
        }

        // 4_37
        private void ReceiveNpcLeave(INetData data)
        {
            MapNpcLeaveMsg_4_37 msg = new MapNpcLeaveMsg_4_37();
            msg.read(data.GetMemoryStream());
            foreach (uint id in msg.ids)
            {
                Singleton<NpcMgr>.Instance.RemoveNpc(id.ToString());
            }
        }

        // 4_38: how many have entered a server NPC (the mystic gate's count): its vo, and the open
        // MysticalFBView of that NPC (MapMode's 1213 with the id and the count).
        private void ReceiveNpcEnterNum(INetData data)
        {
            MapUpdateNpcEnterNumMsg_4_38 msg = new MapUpdateNpcEnterNumMsg_4_38();
            msg.read(data.GetMemoryStream());
            ServerNpcDisplay display = AppMap.Instance.GetServerNpc(msg.id.ToString());
            if (display == null)
            {
                return;
            }
            display.GetMeVoByType<NpcVo>().currEnterNum = msg.enterNum;
            Singleton<MapMode>.Instance.DataUpdateWithParam(1213, new uint[] { msg.id, msg.enterNum });
        }

        // 4_43: the escort fairies of the players (PMapFairy, its owner's id); ElfMgr places them one
        // a tick from the frame loop.
        private void ReceiveFairyEnter(INetData data)
        {
            MapFairyEnterMsg_4_43 msg = new MapFairyEnterMsg_4_43();
            msg.read(data.GetMemoryStream());
            foreach (PMapFairy fairy in msg.list)
            {
                ElfVo vo = new ElfVo { Id = fairy.roleId, Name = fairy.name, ElfId = fairy.fairyId, RobbedTimes = fairy.robbedTimes, robRoles = fairy.robRoles };
                vo.guildId = fairy.guildId;
                vo.X = fairy.x * 0.62225395f;
                vo.Y = fairy.y * 0.62225395f;
                vo.Hp = fairy.hpFull;
                vo.CurHp = fairy.hp;
                Singleton<ElfMgr>.Instance.AddDisplay(vo);
            }
        }

        // 4_44
        private void ReceiveFairyLeave(INetData data)
        {
            MapFairyLeaveMsg_4_44 msg = new MapFairyLeaveMsg_4_44();
            msg.read(data.GetMemoryStream());
            Singleton<ElfMgr>.Instance.RemoveDisplay(msg.ids);
        }

        // 4_46: a fairy walks the path (hundredths, as 4_18).
        private void ReceiveFairyPath(INetData data)
        {
            MapFairySyncPathMsg_4_46 msg = new MapFairySyncPathMsg_4_46();
            msg.read(data.GetMemoryStream());
            BaseDisplay display = AppMap.Instance.GetDisplay(msg.id.ToString(), EntityType.ET_ELF);
            ActionControler controller = display == null ? null : display.Controller as ActionControler;
            if (controller == null)
            {
                return;
            }
            controller.SetMovePath(msg.paths);
        }
    }
}
