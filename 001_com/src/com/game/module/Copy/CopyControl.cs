/*
 * Registers the copy handlers on the network and passes each decoded reply into CopyPointMode, or
 * into MapMode and CopyMode where shown. Handlers read their message from the packet stream. Those
 * with a code field show the error and return on a non-zero code, so the state changes only on
 * success. The public methods send the copy info request and open the copy views.
 */
using com.game;
using com.game.module.test;
using com.game.Public.Message;
using com.net.interfaces;
using Proto;

namespace Com.Game.Module.Copy
{
    /// <summary>
    /// Copy (dungeon) messages of module 8 that no other controller reads: the copies open, each
    /// copy's entries, the day's attempts, sweeps, resets and star boxes, into CopyPointMode; and
    /// the ways into a copy's views.
    /// </summary>
    public class CopyControl : BaseControl<CopyControl>
    {
        /// <summary>
        /// Each command is 8 × 256 + n for message 8_n: 2049 = 2048 + 1 for 8_1, and 2111 = 2048 +
        /// 63 for 8_63.
        /// </summary>
        protected override void NetListener()
        {
            AppNet.main.addCMD(2049u, Fun_8_1);
            AppNet.main.addCMD(2050u, Fun_8_2);
            AppNet.main.addCMD(2051u, Fun_8_3);
            AppNet.main.addCMD(2054u, Fun_8_6);
            AppNet.main.addCMD(2055u, Fun_8_7);
            AppNet.main.addCMD(2056u, Fun_8_8);
            AppNet.main.addCMD(2061u, Fun_8_13);
            AppNet.main.addCMD(2063u, Fun_8_15);
            AppNet.main.addCMD(2064u, Fun_8_16);
            AppNet.main.addCMD(2073u, Fun_8_25);
            AppNet.main.addCMD(2074u, Fun_8_26);
            AppNet.main.addCMD(2076u, Fun_8_28);
            AppNet.main.addCMD(2111u, Fun_8_63);
        }

        /// <summary>Asks which copies are open, and the star boxes taken.</summary>
        public void GetCopyInfo()
        {
            // The list of open copies comes back as 8_1 in Fun_8_1; the star information is
            // requested through CopyPointMode.
            AppNet.gameNet.send(Module_8.write_8_1());
            Singleton<CopyPointMode>.Instance.GetAllstarsInfo();
        }

        public bool IsCopyOpened(uint mapId)
        {
            return Singleton<CopyPointMode>.Instance.IsOpendCopy(mapId);
        }

        public void RunAndOpenCopy(CopyType copyType)
        {
            Singleton<CopyView>.Instance.OpenCopyPointView(copyType);
        }

        public void RunAndOpenCopy(uint copyId, bool showArrow = true, bool isGuide = false)
        {
            // The arrow is shown unless the caller says otherwise.
            Singleton<CopyView>.Instance.OpenCopyPointView(copyId, showArrow);
        }

        public void OpenCopyDetailsView(uint copyId)
        {
            Singleton<CopyView>.Instance.OpenCopyDetailsView(copyId);
        }

        /// <summary>The copy is lost (reason: CopyFailReason).</summary>
        public void OpenCopyFailView(int reason, int param)
        {
            // The int is cast straight to CopyFailReason, without a check.
            Singleton<CopyFailView>.Instance.OpenView((CopyFailReason)reason);
        }

        /// <summary>The copy is over and its reward taken: the player leaves it.</summary>
        public void CopyEnd(bool success, bool isFirstPass)
        {
            // Whatever the outcome, CopyMode is asked to quit the copy.
            Singleton<CopyMode>.Instance.ApplyQuitCopy();
        }

        private void Fun_8_1(INetData data)
        {
            DungeonWorldInfoMsg_8_1 msg = new DungeonWorldInfoMsg_8_1();
            msg.read(data.GetMemoryStream());
            Singleton<CopyPointMode>.Instance.UpdateOpenedCopies(msg.ids);
        }

        private void Fun_8_2(INetData data)
        {
            DungeonMapInfoMsg_8_2 msg = new DungeonMapInfoMsg_8_2();
            msg.read(data.GetMemoryStream());
            Singleton<CopyPointMode>.Instance.UpdatePointInfo(msg.info);
        }

        private void Fun_8_3(INetData data)
        {
            DungeonGroupInfoMsg_8_3 msg = new DungeonGroupInfoMsg_8_3();
            msg.read(data.GetMemoryStream());
            Singleton<CopyPointMode>.Instance.UpdateGroupInfo(msg.group);
        }

        private void Fun_8_6(INetData data)
        {
            DungeonPauseMsg_8_6 msg = new DungeonPauseMsg_8_6();
            msg.read(data.GetMemoryStream());
            // Pause and resume replies only report errors; a success changes nothing here.
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }

        private void Fun_8_7(INetData data)
        {
            DungeonResumeMsg_8_7 msg = new DungeonResumeMsg_8_7();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }

        /// <summary>
        /// The copy's time (8_8): its length in seconds (999999: no limit), and its end from now;
        /// the fight views count down to it (MapMode code 2).
        /// </summary>
        private void Fun_8_8(INetData data)
        {
            DungeonInfoMsg_8_8 msg = new DungeonInfoMsg_8_8();
            msg.read(data.GetMemoryStream());
            // The static expire is set before the timer call and the event, so listeners of code 2
            // read the new value.
            com.game.module.map.MapMode.expire = msg.expire;
            Singleton<com.game.module.map.MapControl>.Instance.ChangeDungeonLeftTime(msg.expire);
            Singleton<com.game.module.map.MapMode>.Instance.DataUpdate(2);
        }

        private void Fun_8_13(INetData data)
        {
            DungeonDungeonCountMsg_8_13 msg = new DungeonDungeonCountMsg_8_13();
            msg.read(data.GetMemoryStream());
            // The whole count message goes to CopyPointMode.
            Singleton<CopyPointMode>.Instance.UpdateDungeonCount(msg);
        }

        private void Fun_8_15(INetData data)
        {
            DungeonMopUpMsg_8_15 msg = new DungeonMopUpMsg_8_15();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // Sweep results and claimed sweep rewards both go to UpdateFastFightAwards.
            Singleton<CopyPointMode>.Instance.UpdateFastFightAwards(msg.reward);
        }

        private void Fun_8_16(INetData data)
        {
            DungeonGetMopUpRewardMsg_8_16 msg = new DungeonGetMopUpRewardMsg_8_16();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<CopyPointMode>.Instance.UpdateFastFightAwards(msg.reward);
        }

        private void Fun_8_25(INetData data)
        {
            DungeonResetDungeonCountMsg_8_25 msg = new DungeonResetDungeonCountMsg_8_25();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // The reply names no copy, so the reset is applied to selectedCopyPoint. It must still
            // be the copy the reset was asked for when the reply arrives.
            Singleton<CopyPointMode>.Instance.CopyCountReset(Singleton<CopyPointMode>.Instance.selectedCopyPoint);
        }

        private void Fun_8_26(INetData data)
        {
            DungeonGetAllstarsRewardMsg_8_26 msg = new DungeonGetAllstarsRewardMsg_8_26();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // The box is marked taken before CopyMode is told, so its listeners already see it.
            Singleton<CopyPointMode>.Instance.StarBoxTaken(msg.groupid, msg.type);
            Singleton<CopyMode>.Instance.AllstarsRewardUpdated();
        }

        private void Fun_8_28(INetData data)
        {
            DungeonAllstarsInfoMsg_8_28 msg = new DungeonAllstarsInfoMsg_8_28();
            msg.read(data.GetMemoryStream());
            Singleton<CopyPointMode>.Instance.UpdateAllstarsInfo(msg.info);
        }

        private void Fun_8_63(INetData data)
        {
            DungeonBuyEnterCountMsg_8_63 msg = new DungeonBuyEnterCountMsg_8_63();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // The type, remaining count and bought count are passed as received.
            Singleton<CopyPointMode>.Instance.UpdateBoughtCount(msg.type, msg.remain, msg.buy);
        }
    }
}
