/*
 * Repair dialog for one equipment item, offering two repair options with costs derived from the
 * item's grade and colour. OpenView stores the item, its config and repos before opening.
 * HandleAfterOpenView detects a timed repair in progress and fills the cost labels. While that
 * repair runs, Update counts the remaining time down on screen and closes the view when it reaches
 * zero. The diamond button always sends a repair request with mode 1, and the bind button sends
 * mode 2 unless a timed repair is in progress.
 */
using System;
using Com.Game.Module.Role;
using Com.Game.Module.Tips;
using com.game.consts;
using com.game.data;
using com.game.module.SystemData;
using com.game.module.test;
using com.game.Public.Message;
using com.game.utils;
using PCustomDataType;
using UnityEngine;
using XLua;

namespace Com.Game.Module.Tips
{
    [Hotfix(HotfixFlag.Stateless)]
    public class EquiptRepairTipsView : BaseView<EquiptRepairTipsView>
    {
        private Button btn_close;

        private Button btn_bind;

        private Button btn_diam;

        private UILabel tips;

        private UILabel time;

        private PGoods equiptgoods;

        private SysEquipVo equipvo;

        private bool IsRepairing;

        private byte repos;

        private UILabel cost1time;

        private UILabel cost1bind;

        private UILabel cost2time;

        private UILabel cost2diam;

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        public override string url
        {
            get
            {
                return "UI/Tips/EquiptRepairTips/EquiptRepairTips.assetbundle";
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.TopLayer;
            }
        }

        public void OpenView(PGoods equiptpgoods, SysEquipVo equipvo, byte repos)
        {
            this.repos = repos;
            equiptgoods = equiptpgoods;
            this.equipvo = equipvo;
            OpenView();
        }

        protected override void Init()
        {
            cost1time = FindInChild<UILabel>("view/cost/1/time");
            cost1bind = FindInChild<UILabel>("view/cost/1/getCount");
            cost2time = FindInChild<UILabel>("view/cost/2/time");
            cost2diam = FindInChild<UILabel>("view/cost/2/getCount");
            btn_close = FindInChild<Button>("view/btn_close");
            btn_close.onClick = delegate
            {
                CloseView();
            };
            btn_diam = FindInChild<Button>("view/btn_diam");
            btn_diam.onClick = delegate
            {
                // Sends the item id, repos and mode 1, then closes at once without waiting for any
                // reply.
                Singleton<GoodsControl>.Instance.FixEquipNew(equiptgoods.id, repos, 1);
                CloseView();
            };
            btn_bind = FindInChild<Button>("view/btn_bind");
            btn_bind.onClick = delegate
            {
                // While a timed repair is still running, the bind option is refused and a message
                // is shown instead of a request.
                if (IsRepairing)
                {
                    MessageManager.Show(LanguageManager.GetWord("EquiptRepairTipsView_600"), MessageManager.ShowType.NORMAL);
                }
                else
                {
                    Singleton<GoodsControl>.Instance.FixEquipNew(equiptgoods.id, repos, 2);
                    CloseView();
                }
            };
            tips = FindInChild<UILabel>("view/tip");
            time = FindInChild<UILabel>("view/time");
            tips.text = (time.text = string.Empty);
            GameObject gameObject = FindChild("view/cost");
            // Reset on creation; only HandleAfterOpenView sets it to true.
            IsRepairing = false;
        }

        protected override void HandleAfterOpenView()
        {
            // A repair counts as running when durability is zero and durabilityTime is still later
            // than the current server timestamp.
            if (equiptgoods.durability == 0 && equiptgoods.durabilityTime != 0 && (long)equiptgoods.durabilityTime - ServerTime.Instance.Timestamp > 0)
            {
                IsRepairing = true;
            }
            // Cost is grade × 5, doubled when colour is above 4. For example, grade 6 with colour
            // 5 gives 30, then 60.
            int num = equipvo.grade * 5;
            if (equipvo.color > 4)
            {
                num *= 2;
            }
            tips.text = string.Format(LanguageManager.GetWord("EquiptRepairTipsView_100"), num);
            // The time is left empty when durabilityTime is nonzero. Otherwise it shows grade × 5
            // minutes converted to seconds; for grade 6 that is 6 × 5 × 60 = 1800 seconds.
            cost1time.text = string.Format(LanguageManager.GetWord("EquiptRepairTipsView_300"), (equiptgoods.durabilityTime != 0) ? string.Empty : TimeUtil.GetTimeMmss(equipvo.grade * 5 * 60));
            cost1bind.text = num.ToString();
            cost2time.text = string.Format(LanguageManager.GetWord("EquiptRepairTipsView_400"), num);
            cost2diam.text = num.ToString();
        }

        public override void Update()
        {
            if (IsRepairing)
            {
                // Remaining seconds are clamped at zero, so a repair that has already finished
                // gives 0 and goes to the closing branch.
                int num = (int)Math.Max(0L, (long)equiptgoods.durabilityTime - ServerTime.Instance.Timestamp);
                if (num > 0)
                {
                    cost1time.text = string.Format(LanguageManager.GetWord("EquiptRepairTipsView_300"), TimeUtil.GetTimeMmss(num));
                }
                else
                {
                    cost1time.text = string.Empty;
                    // When the countdown ends, the dialog closes itself.
                    CloseView();
                }
            }
        }
    }
}
