/*
 * Acts as the network side of the soul feature. NetListener prepares SoulMode's config and binds
 * each server command id to its reply handler. Each public request method serialises its arguments
 * through Module_81 and sends them on AppNet.gameNet. Handlers parse the reply into a message
 * object. On a nonzero code they show the error through ErrorCodeManager and stop; otherwise they
 * pass data on to SoulMode, a view or a notice. Handlers 2, 8, 9, 10 and 13 have no matching
 * request method in this class.
 */
using Assets.Scripts.com.game.consts;
using com.game;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.Public.Message;
using com.game.vo;
using com.net.interfaces;
using Com.Game.Module.Waiting;
using Proto;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace Com.Game.Module.Soul
{
    /// <summary>
    /// A singleton controller obtained through BaseControl&lt;SoulControl&gt;. Its request/reply
    /// pairs share only the fromRepos and fromRepos1 fields.
    /// </summary>
    class SoulControl : BaseControl<SoulControl>
    {
        /// <summary>
        /// 注册服务器侦听事件
        /// </summary>
        protected override void NetListener()
        {
            // Runs before any command is registered, so SoulMode's config is initialised before
            // the first reply can reach it.
            Singleton<SoulMode>.Instance.InitConfig();

            // Each consecutive command id is paired with the Fun_81_N handler of the same order. A
            // reply whose id is not registered here is not routed to this class.
            AppNet.main.addCMD(20737, Fun_81_1);
            AppNet.main.addCMD(20738, Fun_81_2);

            AppNet.main.addCMD(20739, Fun_81_3);
            AppNet.main.addCMD(20740, Fun_81_4);
            AppNet.main.addCMD(20741, Fun_81_5);
            AppNet.main.addCMD(20742, Fun_81_6);
            AppNet.main.addCMD(20743, Fun_81_7);
            AppNet.main.addCMD(20744, Fun_81_8);
            AppNet.main.addCMD(20745, Fun_81_9);
            AppNet.main.addCMD(20746, Fun_81_10);
            AppNet.main.addCMD(20747, Fun_81_11);
            AppNet.main.addCMD(20748, Fun_81_12);
            AppNet.main.addCMD(20749, Fun_81_13);
            AppNet.main.addCMD(20750, Fun_81_14);
            AppNet.main.addCMD(20751, Fun_81_15);

            AppNet.main.addCMD(20752, Fun_81_16);
        }

        #region 通讯
        /// <summary>
        /// Sends a soul upgrade request for the soul id in repository repos. The reply comes to
        /// Fun_81_16.
        /// </summary>
        public void requestSoulUp(byte repos, uint id)
        {
            MemoryStream stream = Module_81.write_81_16(repos, id);
            AppNet.gameNet.send(stream);
        }

        private void Fun_81_16(INetData data)
        {
            SoulUpgradeMsg_81_16 soulUpgradeMsg = new SoulUpgradeMsg_81_16();
            soulUpgradeMsg.read(data.GetMemoryStream());

            // A nonzero code means failure. Success only triggers UpdateSoulUpMsg, and none of the
            // message's fields are passed on.
            if (soulUpgradeMsg.code != 0)
            {
                ErrorCodeManager.ShowError(soulUpgradeMsg.code);
                return;
            }
            Singleton<SoulMode>.Instance.UpdateSoulUpMsg();
        }

        /// <summary>
        /// Sends a batch eat request that carries the repository, the target soul id and the list
        /// of ids.
        /// </summary>
        public void request15(byte repos, uint id, List<uint> list)
        {
            Debug.Log(repos);
            MemoryStream stream = Module_81.write_81_15(repos, id, list);
            AppNet.gameNet.send(stream);
        }

        private void Fun_81_15(INetData data)
        {
            SoulBatchEatMsg_81_15 soulBatchEatMsg = new SoulBatchEatMsg_81_15();
            soulBatchEatMsg.read(data.GetMemoryStream());
            // The eat view is notified before the code is checked, so it gets the callback on both
            // success and failure.
            Singleton<SoulEatView>.Instance.OnEatCallBack();
            if (soulBatchEatMsg.code != 0)
            {
                ErrorCodeManager.ShowError(soulBatchEatMsg.code);
                return;
            }
        }

        /// <summary>
        /// 请求魂魄全部信息
        /// </summary>
        /// <param name="repos"></param>
        public void request1(byte repos)
        {
            MemoryStream stream = Module_81.write_81_1(repos);
            AppNet.gameNet.send(stream);
        }

        private void Fun_81_1(INetData data)
        {
            SoulInfoMsg_81_1 soulInfoMsg = new SoulInfoMsg_81_1();
            soulInfoMsg.read(data.GetMemoryStream());

            // The full info message updates the soul list first and then the main soul info.
            Singleton<SoulMode>.Instance.UpdateSoulList(soulInfoMsg);
            Singleton<SoulMode>.Instance.UpdateMainSoulInfo(soulInfoMsg);
        }

        private void Fun_81_2(INetData data)
        {
            SoulDeleteMsg_81_2 soulDeleteMsg = new SoulDeleteMsg_81_2();
            soulDeleteMsg.read(data.GetMemoryStream());

            // The whole deletion message is passed to RemoveSoul, which decides what to remove.
            Singleton<SoulMode>.Instance.RemoveSoul(soulDeleteMsg);
        }

        /// <summary>
        /// Holds the source repository of the most recent request3. Fun_81_3 reads it only on
        /// failure, so overlapping move requests share this single value.
        /// </summary>
        private byte fromRepos;

        /// <summary>
        /// 魂魄位置调换
        /// </summary>
        /// <param name="fromRepos"></param>
        /// <param name="id"></param>
        /// <param name="toRepos"></param>
        /// <param name="pos"></param>
        public void request3(byte fromRepos, uint id, byte toRepos, ushort pos)
        {
            // Stored before sending so the value is in place before any reply can be handled.
            this.fromRepos = fromRepos;
            MemoryStream stream = Module_81.write_81_3(fromRepos, id, toRepos, pos);
            AppNet.gameNet.send(stream);
        }

        private void Fun_81_3(INetData data)
        {
            SoulMoveMsg_81_3 soulMoveMsg = new SoulMoveMsg_81_3();
            soulMoveMsg.read(data.GetMemoryStream());

            if (soulMoveMsg.code != 0)
            {
                // On a failed move, SoulMode is asked to raise UPDATE_1 for the stored source
                // repository, and then the error is shown. A successful move does nothing here.
                Singleton<SoulMode>.Instance.DataUpdateWithParam(Singleton<SoulMode>.Instance.UPDATE_1, fromRepos);
                ErrorCodeManager.ShowError(soulMoveMsg.code);
                return;
            }
        }

        private byte fromRepos1;

        //注魂

        /// <summary>
        /// 魂魄合并
        /// </summary>
        /// <param name="ida"></param>
        /// <param name="idb"></param>
        public void request4(byte reposA, uint ida, byte reposB, uint idb)
        {
            fromRepos1 = reposB;

            MemoryStream stream = Module_81.write_81_4(reposA, ida, reposB, idb);
            AppNet.gameNet.send(stream);
        }

        private void Fun_81_4(INetData data)
        {
            SoulEateMsg_81_4 soulEateMsg = new SoulEateMsg_81_4();
            soulEateMsg.read(data.GetMemoryStream());

            if (soulEateMsg.code != 0)
            {
                // A failed merge refreshes UPDATE_1 with repository 0, whatever repositories the
                // request named.
                Singleton<SoulMode>.Instance.DataUpdateWithParam(Singleton<SoulMode>.Instance.UPDATE_1, (byte)0);
                ErrorCodeManager.ShowError(soulEateMsg.code);
                return;
            }
        }

        /// <summary>
        /// 一键注魂
        /// </summary>
        public void request5(uint id, byte autoEatType)
        {
            // The repository argument is fixed at 0 for the one-key eat.
            MemoryStream stream = Module_81.write_81_5(0, id, autoEatType);
            AppNet.gameNet.send(stream);
        }

        private void Fun_81_5(INetData data)
        {
            SoulOneKeyEateMsg_81_5 soulOneKeyEateMsg = new SoulOneKeyEateMsg_81_5();
            soulOneKeyEateMsg.read(data.GetMemoryStream());

            if (soulOneKeyEateMsg.code != 0)
            {
                ErrorCodeManager.ShowError(soulOneKeyEateMsg.code);
                return;
            }
        }

        /// <summary>
        /// 魂魄探索
        /// </summary>
        public void request6()
        {
            MemoryStream stream = Module_81.write_81_6();
            AppNet.gameNet.send(stream);
        }

        private void Fun_81_6(INetData data)
        {
            SoulHuntMsg_81_6 soulHuntMsg = new SoulHuntMsg_81_6();
            soulHuntMsg.read(data.GetMemoryStream());
            // The waiting view is closed before the code check, so it closes on failure as well.
            Singleton<WaitingView>.Instance.CloseView();

            if (soulHuntMsg.code != 0)
            {
                ErrorCodeManager.ShowError(soulHuntMsg.code);
                return;
            }
        }


        /// <summary>
        /// 兑换
        /// </summary>
        public void request7(uint soulId)
        {
            MemoryStream stream = Module_81.write_81_7(soulId);
            AppNet.gameNet.send(stream);
        }

        private void Fun_81_7(INetData data)
        {
            SoulExchangeMsg_81_7 soulExchangeMsg = new SoulExchangeMsg_81_7();
            soulExchangeMsg.read(data.GetMemoryStream());

            if (soulExchangeMsg.code != 0)
            {
                ErrorCodeManager.ShowError(soulExchangeMsg.code);
                return;
            }

            // Only a successful exchange shows the localized "SoulControl_100" notice.
            MessageManager.Show(LanguageManager.GetWord("SoulControl_100"), MessageManager.ShowType.NORMAL);
        }

        /// <summary>
        /// 兑换晶石
        /// </summary>
        private void Fun_81_8(INetData data)
        {
            SoulCrystalInfoMsg_81_8 soulCrystalInfoMsg = new SoulCrystalInfoMsg_81_8();
            soulCrystalInfoMsg.read(data.GetMemoryStream());

            // Passes only the count from the message to SoulMode.
            Singleton<SoulMode>.Instance.UpdateSoulCrystal(soulCrystalInfoMsg.num);
        }

        /// <summary>
        /// 兑换碎片
        /// </summary>
        private void Fun_81_9(INetData data)
        {
            SoulChipInfoMsg_81_9 soulChipInfoMsg = new SoulChipInfoMsg_81_9();
            soulChipInfoMsg.read(data.GetMemoryStream());

            // Passes only the count from the message to SoulMode.
            Singleton<SoulMode>.Instance.UpdateSoulChip(soulChipInfoMsg.num);
        }

        /// <summary>
        /// 魂魄探索出怪
        /// </summary>
        private void Fun_81_10(INetData data)
        {
            SoulMonsterMsg_81_10 soulMonsterMsg = new SoulMonsterMsg_81_10();
            soulMonsterMsg.read(data.GetMemoryStream());

            // Passes only the monster id from the message to SoulMode.
            Singleton<SoulMode>.Instance.UpdateSoulMonsterId(soulMonsterMsg.id);
        }

        /// <summary>
        /// 一键魂魄探索
        /// </summary>
        public void request11(byte autoEatType)
        {
            MemoryStream stream = Module_81.write_81_11(autoEatType);
            AppNet.gameNet.send(stream);
        }

        private void Fun_81_11(INetData data)
        {
            SoulOneKeyHuntMsg_81_11 soulOneKeyHuntMsg = new SoulOneKeyHuntMsg_81_11();
            soulOneKeyHuntMsg.read(data.GetMemoryStream());
            // The waiting view closes whatever the result code is.
            Singleton<WaitingView>.Instance.CloseView();

            if (soulOneKeyHuntMsg.code != 0)
            {
                ErrorCodeManager.ShowError(soulOneKeyHuntMsg.code);
                return;
            }

            // The notice needs both a known soul config and a positive eatExp. For example, eatExp
            // 0 shows nothing even when the hunt succeeds.
            SysSoul soul = BaseDataMgr.instance.GetDataById<SysSoul>(soulOneKeyHuntMsg.soulId);
            if (soul != null && soulOneKeyHuntMsg.eatExp > 0)
            {
                MessageManager.Show(string.Format(LanguageManager.GetWord("SoulControl_200"), soul.name, soulOneKeyHuntMsg.eatExp), MessageManager.ShowType.NORMAL);
            }

        }

        /// <summary>
        /// 魂魄捕获
        /// </summary>
        public void request12()
        {
            MemoryStream stream = Module_81.write_81_12();
            AppNet.gameNet.send(stream);
        }

        private void Fun_81_12(INetData data)
        {
            SoulCatchMsg_81_12 soulCatchMsg = new SoulCatchMsg_81_12();
            soulCatchMsg.read(data.GetMemoryStream());
            // The waiting view closes whatever the result code is.
            Singleton<WaitingView>.Instance.CloseView();

            if (soulCatchMsg.code != 0)
            {
                ErrorCodeManager.ShowError(soulCatchMsg.code);
                return;
            }
        }

        /// <summary>
        /// 剩余捕获次数
        /// </summary>
        private void Fun_81_13(INetData data)
        {
            SoulCatchTimesMsg_81_13 soulCatchTimesMsg = new SoulCatchTimesMsg_81_13();
            soulCatchTimesMsg.read(data.GetMemoryStream());

            // The whole message goes to UpdateCatchTimes.
            Singleton<SoulMode>.Instance.UpdateCatchTimes(soulCatchTimesMsg);
        }

        /// <summary>
        /// 魂魄合成
        /// </summary>
        /// <param name="ida"></param>
        /// <param name="idb"></param>

        public void request14(byte reposA, uint ida, byte reposB, uint idb)
        {
            fromRepos1 = reposB;

            MemoryStream stream = Module_81.write_81_14(reposA, ida, reposB, idb);
            AppNet.gameNet.send(stream);
        }

        private void Fun_81_14(INetData data)
        {
            SoulCombineMsg_81_14 soulEateMsg = new SoulCombineMsg_81_14();
            soulEateMsg.read(data.GetMemoryStream());

            if (soulEateMsg.code != 0)
            {

                // The failure path matches Fun_81_4: it refreshes repository 0 and then shows the
                // error.
                Singleton<SoulMode>.Instance.DataUpdateWithParam(Singleton<SoulMode>.Instance.UPDATE_1, (byte)0);
                ErrorCodeManager.ShowError(soulEateMsg.code);
                return;
            }
        }
        #endregion
    }
}
