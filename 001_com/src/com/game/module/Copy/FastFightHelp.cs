/*
 * Checks whether a fast fight of a copy may start, then asks CopyPointMode to run it.
 * FastFightJudge stores the copy id, fight count, button and auto flag in fields that fastFight,
 * buyVigourFastFight and the confirm callbacks read later, so it must run before them. When the
 * bag holds too few of goods 0x1878e, a priced confirm is shown instead, and its callback fights
 * without checking again. ResetCopyCount shows its own priced confirm, whose callback resets the
 * copy it stored.
 */
using com.game.manager;
using com.game.module.test;
using com.game.Public.Confirm;
using com.game.vo;
using Com.Game.Module.Guild;
using Com.Game.Module.Role;
using UnityEngine;
using UnityEngine.UI;

namespace Com.Game.Module.Copy
{
    public class FastFightHelp : Singleton<FastFightHelp>
    {
        private int fightCountTemp;
        private Button curFastFightBtn;
        private uint copyId;
        public bool auto;

        public void FastFightJudge(uint copyId, int fightCount, Button btn = null, bool auto = false, uint fubennum = 0)
        {
            int withholdVigour;
            this.auto = auto;
            this.copyId = copyId;
            if (copyId != 0)
            {
                withholdVigour = BaseDataMgr.instance.GetMapVo(copyId).withhold_vigour;
            }
            this.fightCountTemp = fightCount;
            this.curFastFightBtn = btn;
            // Only a single fight needs a minimum VIP grade; a lower grade opens the VIP confirm
            // and stops here.
            if (fightCount == 1)
            {
                int requiredVipGrade = BaseDataMgr.instance.GetVIPLowestGrade((int) 0x11);
                if (MeVo.instance.vip < requiredVipGrade)
                {
                    Singleton<Assets.Scripts.com.game.module.VIP.VIPControl>.Instance.OpenVipConfirm(requiredVipGrade);
                    return;
                }
            }
            // This check runs only when fubennum is positive; the shortfall is passed on, e.g. 2
            // in the bag and a count of 5 gives 3.
            if ((Singleton<GoodsMode>.Instance.getGoodsCountInBag(0x1878e, -1) < this.fightCountTemp) && (fubennum > 0))
            {
                this.openDiamSD(this.fightCountTemp - Singleton<GoodsMode>.Instance.getGoodsCountInBag(0x1878e, -1));
                return;
            }
            this.fastFight();
        }

        public void buyVigourFastFight()
        {
            // Replays the check with the stored values, but auto is false and fubennum is 0, so
            // the bag check is skipped.
            this.FastFightJudge(this.copyId, this.fightCountTemp, this.curFastFightBtn, false, 0);
        }

        private void fastFight()
        {
            // For copies whose map subtype is 1, the current AnimalPrayCount is recorded on
            // FastFightView; other copies record 0.
            if ((this.copyId != 0) && (BaseDataMgr.instance.GetMapVo(this.copyId).subtype == 1))
            {
                Singleton<FastFightView>.Instance.oldPrayCount = (short) Singleton<GuildMode>.Instance.AnimalPrayCount;
            }
            else
            {
                Singleton<FastFightView>.Instance.oldPrayCount = 0;
            }
            Singleton<CopyPointMode>.Instance.fightNum = this.fightCountTemp;
            // The count is narrowed to a byte for the request.
            Singleton<CopyPointMode>.Instance.ApplyFastFight(this.copyId, (byte) this.fightCountTemp, this.auto);
        }

        private void openDiamSD(int count)
        {
            string name = BaseDataMgr.instance.getGoodsVo(0x1878e).name;
            uint diamAmount = BaseDataMgr.instance.GetSysPriceVos(0x44c).diam[0];
            // Cost is the first diam entry times the shortfall, e.g. a price of 10 and a shortfall
            // of 3 gives 30.
            int diamCost = ((int) diamAmount) * count;
            ConfirmMgr.Instance.ShowCommonAlert2(string.Format(LanguageManager.GetWord("FastFightView_700"), name, diamCost), "DAMIN_SD", new ClickCallback(this.diamSDCallBack), LanguageManager.GetWord("ConfirmView.Ok"), null, LanguageManager.GetWord("ConfirmView.Cancel"));
        }

        private void diamSDCallBack()
        {
            this.fastFight();
        }

        public void ResetCopyCount(PCustomDataType.PDungeonMapInfo copyPointData)
        {
            if (copyPointData != null)
            {
                this.copyId = copyPointData.mapid;
                int resetCount = copyPointData.resetCount;
                uint[] diam = BaseDataMgr.instance.GetSysPriceVos(0x44d).diam;
                // The current resetCount indexes the price array, so a first reset uses diam[0].
                uint resetPrice = diam[resetCount];
                string[] param = new string[] { MeVo.instance.DiamNeedForVigour.ToString(), 120.ToString() };
                ConfirmMgr.Instance.ShowCommonAlert(LanguageManager.GetWord("FastFightView_800") + resetPrice + LanguageManager.GetWord("FastFightView_900"), "RESET_COPY_COUNT", new ClickCallback(this.resetCopyCountCallback), LanguageManager.GetWord("ConfirmView.BuyVigourButton"), null, LanguageManager.GetWord("ConfirmView.Cancel"));
            }
        }

        private void resetCopyCountCallback()
        {
            // Uses the copyId stored by ResetCopyCount, which a later FastFightJudge call
            // overwrites.
            Singleton<CopyPointMode>.Instance.ResetCopyCount(this.copyId);
        }
    }
}
