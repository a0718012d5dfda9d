/*
 * Routes the server messages of module 65 for a contest with a qualifying phase and a finals
 * phase. NetListener binds each command to a handler. Each handler reads its message from the
 * packet's memory stream and usually passes it to the KingWarMode singleton. The requestN methods
 * write the matching request and send it on the game connection. Requests and replies are linked
 * only by command, so request4 sends a page number and Fun_65_4 stores the reply when it arrives
 * later. Some handlers do more than store data: they show match errors, start and end the duel,
 * and put the stored top role on the map.
 */
using com.game.module.test;
using com.net;
using com.net.interfaces;
using System.IO;
using Com.Game.Module.Copy;
using Proto;
using com.game;
using com.game.Public.Message;
using com.game.vo;
using com.game.utils;
using com.game.data;
using com.game.consts;
using com.u3d.bases.display.character;
namespace Assets.Scripts.com.game.module.KingWar
{
    class KingWarControl : BaseControl<KingWarControl>
    {
        /// <summary>
        /// Each handler is registered once, by command id; 65_8 has no handler registered here.
        /// </summary>
        protected override void NetListener()
        {
            AppNet.main.addCMD(Module_65.QUALIFY_LEFT_TIME_65_1, Fun_65_1);
            AppNet.main.addCMD(Module_65.QUALIFY_INFO_65_2, Fun_65_2);
            AppNet.main.addCMD(Module_65.QUALIFY_RANK_65_3, Fun_65_3);
            AppNet.main.addCMD(Module_65.QUALIFY_CROSS_RANK_65_4, Fun_65_4);
            AppNet.main.addCMD(Module_65.QUALIFY_MATCH_65_5, Fun_65_5);
            AppNet.main.addCMD(Module_65.QUALIFY_MATCH_CANCEL_65_6, Fun_65_6);
            AppNet.main.addCMD(Module_65.QUALIFY_VS_INFO_65_7, Fun_65_7);
            AppNet.main.addCMD(Module_65.QUALIFY_COUNT_DOWN_65_9, Fun_65_9);
            AppNet.main.addCMD(Module_65.QUALIFY_BATTLE_RESULT_65_10, Fun_65_10);
            AppNet.main.addCMD(Module_65.PHASE_CHANGE_65_11, Fun_65_11);
            AppNet.main.addCMD(Module_65.FINAL_INFO_65_12, Fun_65_12);
            AppNet.main.addCMD(Module_65.FINAL_RANK_65_13, Fun_65_13);
            AppNet.main.addCMD(Module_65.FINAL_RECORD_65_14, Fun_65_14);
            AppNet.main.addCMD(Module_65.FINAL_RECORD_UPDATE_65_15, Fun_65_15);
            AppNet.main.addCMD(Module_65.FINAL_MATCH_65_16, Fun_65_16);
            AppNet.main.addCMD(Module_65.ENCOURAGE_GET_65_17, Fun_65_17);
            AppNet.main.addCMD(Module_65.ENCOURAGE_OPEN_65_18, Fun_65_18);
            AppNet.main.addCMD(Module_65.FINAL_RESULT_65_19, Fun_65_19);
            AppNet.main.addCMD(Module_65.FINAL_TOP_65_20, Fun_65_20);

            AppNet.main.addCMD(Module_65.WINNER_65_21, Fun_65_21);
        }

        /// <summary>
        /// Pushed phase state: only the state field of the message reaches the mode, and the rest
        /// is dropped.
        /// </summary>
        private void Fun_65_1(INetData data)
        {
            KingWarRaceStateMsg_65_1 msg = new KingWarRaceStateMsg_65_1();
            msg.read(data.GetMemoryStream());
            Singleton<KingWarMode>.Instance.UpdateState(msg.state);
        }

        public void request2()
        {
            MemoryStream ms = Module_65.write_65_2();
            AppNet.gameNet.send(ms);
        }

        private void Fun_65_2(INetData data)
        {
            KingWarQualifyInfoMsg_65_2 msg = new KingWarQualifyInfoMsg_65_2();
            msg.read(data.GetMemoryStream());
            Singleton<KingWarMode>.Instance.UpdatePrimaryInfo(msg);
        }

        /// <summary>
        /// The page defaults to 1, the first page; views ask for later pages by passing page + 1.
        /// </summary>
        public void request3(byte page = 1)
        {
            MemoryStream ms = Module_65.write_65_3(page);
            AppNet.gameNet.send(ms);
        }

        private void Fun_65_3(INetData data)
        {
            KingWarQualifyRankMsg_65_3 msg = new KingWarQualifyRankMsg_65_3();
            msg.read(data.GetMemoryStream());
            // This passes the local qualifying rank to the same mode method as Fun_65_4, so the
            // argument's message type picks the mode overload and decides what is updated.
            Singleton<KingWarMode>.Instance.UpdateCrossRankInfo(msg);
        }

        public void request4(byte page = 1)
        {
            MemoryStream ms = Module_65.write_65_4(page);
            AppNet.gameNet.send(ms);
        }

        private void Fun_65_4(INetData data)
        {
            KingWarCrossQualifyRankMsg_65_4 msg = new KingWarCrossQualifyRankMsg_65_4();
            msg.read(data.GetMemoryStream());
            Singleton<KingWarMode>.Instance.UpdateCrossRankInfo(msg);
        }

        public void request5()
        {
            MemoryStream ms = Module_65.write_65_5();
            AppNet.gameNet.send(ms);
        }

        private void Fun_65_5(INetData data)
        {
            KingWarQualifyMatchMsg_65_5 msg = new KingWarQualifyMatchMsg_65_5();
            msg.read(data.GetMemoryStream());
            // A nonzero code means the match request failed: the error is shown and the mode is
            // left unchanged.
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // The mode is told only that matching began; the opponent arrives later through 65_7.
            Singleton<KingWarMode>.Instance.UpdateMatch();
        }

        public void request6()
        {
            MemoryStream ms = Module_65.write_65_6();
            AppNet.gameNet.send(ms);
        }

        private void Fun_65_6(INetData data)
        {
            KingWarCancelMatchMsg_65_6 msg = new KingWarCancelMatchMsg_65_6();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<KingWarMode>.Instance.UpdateCancelMatch();
        }

        private void Fun_65_7(INetData data)
        {
            KingWarQualifyVsInfoMsg_65_7 msg = new KingWarQualifyVsInfoMsg_65_7();
            msg.read(data.GetMemoryStream());
            // Only the opponent's job and name are taken from the message.
            Singleton<KingWarMode>.Instance.UpdateMathOk(msg.job, msg.name);
        }

        private void Fun_65_9(INetData data)
        {
            KingWarFightCountdownMsg_65_9 msg = new KingWarFightCountdownMsg_65_9();
            msg.read(data.GetMemoryStream());

            // A countdown of 0 means the fight begins: waiting is cleared and game control is
            // switched on. Any other value starts the on-screen countdown from that value.
            if (msg.countdown == 0)
            {
                Singleton<KingWarMode>.Instance.NeedWaiting = false;
                PkStartCountdownControl.SetGameControl(true);
            }
            else
            {
                PkStartCountdownControl.StartCountdown(msg.countdown, null);
            }
        }

        private void Fun_65_10(INetData data)
        {
            KingWarQualifyBattleResultMsg_65_10 msg = new KingWarQualifyBattleResultMsg_65_10();
            msg.read(data.GetMemoryStream());
            // The result is handled in this order: clear the countdown effect, set the mode to
            // match again automatically, stop AI on the players, then open the result view with
            // the message.
            PkStartCountdownControl.ClearTimeEffect();
            Singleton<KingWarMode>.Instance.AutoMatchNext = true;
            Singleton<KingWarMode>.Instance.NeedWaiting = false;
            foreach (PlayerDisplay item in AppMap.Instance.playerList)
            {
                // These checks skip null players and players without a controller or an AI
                // controller. The pet AI of a skipped player is also left as it was, because
                // SetPetAIEnabled comes after the checks.
                if (item == null) continue;
                if (item.Controller == null) continue;
                if (item.Controller.AiController == null) continue;
                item.Controller.AiController.SetAi(false);
                item.SetPetAIEnabled(false);
            }
            Singleton<KingWarResultView>.Instance.OpenView(msg);
        }
        private void Fun_65_11(INetData data)
        {
            KingWarPhaseChangeMsg_65_11 msg = new KingWarPhaseChangeMsg_65_11();
            msg.read(data.GetMemoryStream());

            Singleton<KingWarMode>.Instance.UpdateKingWarUpInfo(msg);
        }

        public void request12()
        {
            MemoryStream ms = Module_65.write_65_12();
            AppNet.gameNet.send(ms);
        }

        private void Fun_65_12(INetData data)
        {
            KingWarFinalInfoMsg_65_12 msg = new KingWarFinalInfoMsg_65_12();
            msg.read(data.GetMemoryStream());
            Singleton<KingWarMode>.Instance.UpdateFinalsInfo(msg);
        }

        public void request13(byte page = 1)
        {
            MemoryStream ms = Module_65.write_65_13(page);
            AppNet.gameNet.send(ms);
        }

        private void Fun_65_13(INetData data)
        {
            KingWarFinalRankMsg_65_13 msg = new KingWarFinalRankMsg_65_13();
            msg.read(data.GetMemoryStream());
            Singleton<KingWarMode>.Instance.UpdateFinalsRankInfo(msg);
        }

        private void Fun_65_14(INetData data)
        {
            KingWarRealRecordMsg_65_14 msg = new KingWarRealRecordMsg_65_14();
            msg.read(data.GetMemoryStream());
            // The full record (65_14) and incremental updates (65_15) both go to UpdateFightInfo;
            // the message type picks the overload.
            Singleton<KingWarMode>.Instance.UpdateFightInfo(msg);
        }
        private void Fun_65_15(INetData data)
        {
            KingWarRecordUpdateMsg_65_15 msg = new KingWarRecordUpdateMsg_65_15();
            msg.read(data.GetMemoryStream());
            Singleton<KingWarMode>.Instance.UpdateFightInfo(msg);
        }

        public void request16()
        {
            MemoryStream ms = Module_65.write_65_16();
            AppNet.gameNet.send(ms);
        }

        private void Fun_65_16(INetData data)
        {
            KingWarFinalMatchMsg_65_16 msg = new KingWarFinalMatchMsg_65_16();
            msg.read(data.GetMemoryStream());
            // On success this handler does nothing more; only a failure code has an effect.
            if (msg.code != 0)
            {

                ErrorCodeManager.ShowError(msg.code);
                return;
            }
        }

        public void request17()
        {
            MemoryStream ms = Module_65.write_65_17();
            AppNet.gameNet.send(ms);
        }

        private void Fun_65_17(INetData data)
        {
            KingWarEncourageInfoMsg_65_17 msg = new KingWarEncourageInfoMsg_65_17();
            msg.read(data.GetMemoryStream());
            // The full cheer info (65_17) and pushed updates (65_18) share UpdataCheerInfo, told
            // apart by message type.
            Singleton<KingWarMode>.Instance.UpdataCheerInfo(msg);
        }

        private void Fun_65_18(INetData data)
        {
            KingWarUpdateEncourageMsg_65_18 msg = new KingWarUpdateEncourageMsg_65_18();
            msg.read(data.GetMemoryStream());
            Singleton<KingWarMode>.Instance.UpdataCheerInfo(msg);
        }
        private void Fun_65_19(INetData data)
        {
            KingWarFinalResultMsg_65_19 msg = new KingWarFinalResultMsg_65_19();
            msg.read(data.GetMemoryStream());
            // The result must be stored before CreateTopRole runs, because CreateTopRole reads its
            // role from the mode.
            Singleton<KingWarMode>.Instance.UpdateFinalResult(msg);
            CreateTopRole();
        }

        public void request20()
        {
            MemoryStream ms = Module_65.write_65_20();
            AppNet.gameNet.send(ms);
        }

        private void Fun_65_20(INetData data)
        {
            KingWarFinalTopMsg_65_20 msg = new KingWarFinalTopMsg_65_20();
            msg.read(data.GetMemoryStream());
            Singleton<KingWarMode>.Instance.UpdateFinalsTop3(msg);
        }

        /// <summary>
        /// This request sends nothing. Winner data reaches this class only when the server pushes
        /// 65_21.
        /// </summary>
        public void request21()
        {
        }

        private void Fun_65_21(INetData data)
        {
            KingWarWinnerMsg_65_21 msg = new KingWarWinnerMsg_65_21();
            msg.read(data.GetMemoryStream());
            // The top role is stored first so that CreateTopRole can read it on the next line.
            Singleton<KingWarMode>.Instance.UpdateTopRole(msg.role.role);
            CreateTopRole();
        }

        /// <summary>
        /// Leaves the duel. A player with HP above 0 asks to quit the copy; otherwise the
        /// revive-and-return-to-city path runs. In both cases the fight and result views close
        /// afterwards.
        /// </summary>
        public void FightEnd()
        {
            if (MeVo.instance.CurHp > 0)
            {
                Singleton<CopyMode>.Instance.ApplyQuitCopy();
            }
            else
            {
                Singleton<CopyFailView>.Instance.ReviveReturnCity();
            }

            Singleton<KingWarFightView>.Instance.CloseView();
            Singleton<KingWarResultView>.Instance.CloseView();

           
        }

        public void CreateTopRole()
        {
            // The king is the role the mode keeps (TopRole): shown on the map as a player.
            PCustomDataType.PKwFinalRole ui = Singleton<KingWarMode>.Instance.TopRole;
            // With no top role stored, nothing is added to the map.
            if (ui == null) return;
            // Only identity, level, fight power and the appearance fields are copied; every other
            // PlayerVo field keeps its default.
            PlayerVo up = new PlayerVo { Id = ui.id, Name = ui.name, job = ui.job, sex = ui.sex, Level = ui.lvl, fightPoint = ui.fight, WeaponId = ui.weaponId, fashionId = ui.fashionId, WingId = ui.wing };
            global::com.game.module.map.PlayerMgr.instance.addPlayer(up);
        }
    }
}
