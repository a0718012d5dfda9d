/*
 * Connects the wild boss feature to the network. NetListener registers handlers for nine server
 * commands, 14849 to 14857. Each handler reads its message from the packet stream, writes the
 * result into the WildBossMode singleton and usually raises an update code there for listening
 * views. The Request methods build outgoing packets through Module_58 and send them on gameNet;
 * the replies come back through these same handlers.
 */
using UnityEngine;
using com.game.module.test;
using com.game.module.map;
using com.game.vo;
using com.game.data;
using com.game.module.WildBoss;
using System;
using com.net.interfaces;
using PCustomDataType;
using Assets.Scripts.com.game.utils.Tile;
using System.IO;
using com.game.utils;
using Proto;
using com.game.manager;
using com.game.Public.Message;
using com.u3d.bases.display.effect;

namespace com.game.module.WildBoss
{
    public class WildBossControl : BaseControl<WildBossControl>
    {
        protected override void NetListener()
        {
            AppNet.main.addCMD(14849u, (INetData data) =>
            {
                FieldBossInfoMsg_58_1 msg = new FieldBossInfoMsg_58_1();
                msg.read(data.GetMemoryStream());

                // Sorted by the configured hard value before it is stored, so infoList and every
                // view reading it see bosses in ascending difficulty.
                msg.info.Sort(InfoListSort);

                // The message's list instance itself is kept, not a copy.
                Singleton<WildBossMode>.Instance.infoList = msg.info;

                Singleton<WildBossMode>.Instance.DataUpdate(WildBossMode.UPDATE_INFO_LIST);

                // For each boss, finds the map transfer point for its map id and shows player and
                // guild counts on that map point. Bosses whose map has no transfer point, or whose
                // point display is not found, are skipped.
                foreach (PFieldBoss p in msg.info)
                {
                    Assets.Scripts.com.game.utils.Tile.MapTransferVo m = AppMap.Instance.GetMapPointByMapid(p.mapId);

                    if (m == null)
                        continue;

                    MapPointDisplay _mdp = AppMap.Instance.GetMapPoint(m.id.ToString());

                    if (_mdp != null)
                        _mdp.ShowRoleNum(string.Format(LanguageManager.GetWord("WildBossControl_100"), p.curNum, p.maxNum, p.curGuildNum, p.maxGuildNum));
                }
            });
            AppNet.main.addCMD(14850u, (INetData data) =>
            {
                FieldBossEnemyNumMsg_58_2 msg = new FieldBossEnemyNumMsg_58_2();
                msg.read(data.GetMemoryStream());

                // Only forwards the count as an int event parameter; WildBossMode stores nothing
                // for it.
                Singleton<WildBossMode>.Instance.DataUpdateWithParam(WildBossMode.UPDATE_ROLE_NUM, (int)msg.num);

            });

            AppNet.main.addCMD(14851u, (INetData data) =>
            {
                FieldBossHurtRatioMsg_58_3 msg = new FieldBossHurtRatioMsg_58_3();
                msg.read(data.GetMemoryStream());

                Singleton<WildBossMode>.Instance.DataUpdateWithParam(WildBossMode.UPDATE_HURT_RATE, (int)msg.ratio);
            });

            AppNet.main.addCMD(14852u, (INetData data) =>
            {
                FieldBossStatusMsg_58_4 msg = new FieldBossStatusMsg_58_4();
                msg.read(data.GetMemoryStream());

                // Rebuilt from scratch, so bosses missing from the latest message lose their
                // state. A duplicate key inside one message would make Dictionary.Add throw.
                Singleton<WildBossMode>.Instance.bossStateDic.Clear();
                foreach (PKeyValue p in msg.list)
                {
                    Singleton<WildBossMode>.Instance.bossStateDic.Add(p.key, p.val);
                }

                Singleton<WildBossMode>.Instance.DataUpdate(WildBossMode.UPDATE_BOSS_STATE);
            });

            AppNet.main.addCMD(14853u, (INetData data) =>
            {
                FieldBossShowIconMsg_58_5 msg = new FieldBossShowIconMsg_58_5();
                msg.read(data.GetMemoryStream());

                // The flag is stored in WildBossMode and also pushed to ExperienceMode's activity
                // button with id 117.
                Singleton<WildBossMode>.Instance.isShowIcon = msg.show;
                Singleton<Experience.ExperienceMode>.Instance.UpdateActBtn(117, msg.show);
            });

            AppNet.main.addCMD(14854u, (INetData data) =>
            {
                FieldBossTargetMsg_58_6 msg = new FieldBossTargetMsg_58_6();
                msg.read(data.GetMemoryStream());

                Singleton<WildBossMode>.Instance.updateBossTargetName(msg.name);
            });

            AppNet.main.addCMD(14855u, (INetData data) =>
            {
                FieldBossFollowListMsg_58_7 msg = new FieldBossFollowListMsg_58_7();
                msg.read(data.GetMemoryStream());
                Singleton<WildBossMode>.Instance.UpdateFieldBossFollowListMsg(msg.list);
            });

            AppNet.main.addCMD(14856u, (INetData data) =>
            {
                FieldBossFollowMsg_58_8 msg = new FieldBossFollowMsg_58_8();
                msg.read(data.GetMemoryStream());
                Singleton<WildBossMode>.Instance.UpdateFieldBossFollowMsg(msg);
            });

            AppNet.main.addCMD(14857u, (INetData data) =>
            {
                FieldBossBornNotifyMsg_58_9 msg = new FieldBossBornNotifyMsg_58_9();
                msg.read(data.GetMemoryStream());
                Singleton<WildBossMode>.Instance.UpdateFieldBossBornNotifyMsg(msg.list);
            });
        }

        /// <summary>
        /// Ascending comparator on the configured hard value: hard 3 vs 5 returns -2, so p1 sorts
        /// first. Each id must have a SysWildBossVo entry, or the lookup result is dereferenced as
        /// null.
        /// </summary>
        private int InfoListSort(PCustomDataType.PFieldBoss p1, PCustomDataType.PFieldBoss p2)
        {
            return BaseDataMgr.instance.GetDataById<SysWildBossVo>((uint)p1.id).hard - BaseDataMgr.instance.GetDataById<SysWildBossVo>((uint)p2.id).hard;
        }

        public void RequestBossList(uint mapid)
        {
            MemoryStream stream = Module_58.write_58_1(mapid);

            AppNet.gameNet.send(stream);
        }

        public void RequestBossStates()
        {
            MemoryStream stream = Module_58.write_58_4();

            AppNet.gameNet.send(stream);
        }

        public void RequestFieldBossFollowListMsg()
        {
            MemoryStream stream = Module_58.write_58_7();
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// The server reply arrives as command 14856 and is applied by
        /// WildBossMode.UpdateFieldBossFollowMsg. There, type 1 adds the id to the follow list and
        /// any other type removes it.
        /// </summary>
        public void RequestFieldBossFollowMsg(ushort id, byte type)
        {
            MemoryStream stream = Module_58.write_58_8(id, type);
            AppNet.gameNet.send(stream);
        }
    }
}
