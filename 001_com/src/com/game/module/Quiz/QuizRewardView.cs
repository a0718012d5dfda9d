/*
 * Shows the final quiz reward popup. OpenView(msg) stores the result message and then opens the
 * view. After opening, the item slot is filled with goods 900003 and the gold amount, and the
 * score label shows right answers out of 30. Clicking the mask closes it, and widget references
 * are dropped on destroy.
 */
using com.game.manager;
using com.game.module.test;
using Proto;
using UnityEngine;

namespace com.game.module.Quiz
{
    public class QuizRewardView : BaseView<QuizRewardView>
    {
        QuizQuizResultMsg_46_3 rewardMsg;
        UILabel labTime;
        UILabel labItemName;
        ItemContainer item;

        public override string url
        {
            get { return "UI/Quiz/QuizRewardView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        public override void Destroy()
        {
            base.Destroy();
            item = null;
            labItemName = null;
            labTime = null;
        }

        protected override void Init()
        {
            FindInChild<Button>("mask").onClick = delegate
            {
                CloseView();
            };
            item = FindChild("window/body/Award/item").AddMissingComponent<ItemContainer>().initContainer();
            labItemName = FindInChild<UILabel>("window/body/Award/itemName");
            labTime = FindInChild<UILabel>("window/body/RemainTime/Value");
        }

        protected override void HandleAfterOpenView()
        {
            // The same goods id supplies the icon, the count and the displayed name.
            var index = 900003u;
            item.setGoods(index, 0, true);
            item.setItemCount(rewardMsg.gold, true);
            item.updateGoodsSprite();
            labItemName.text = BaseDataMgr.instance.getGoodsVo(index).name;
            // The percent uses integer division and truncates: 21 right gives 2100 / 30 = 70,
            // shown as "21/30 (70%)", while 20 right shows 66%.
            labTime.text = rewardMsg.bingoNum + "/30" + (" (" + rewardMsg.bingoNum * 100 / 30 + "%)");
        }

        /// <summary>
        /// rewardMsg must be set before opening, because HandleAfterOpenView reads its gold and
        /// bingoNum.
        /// </summary>
        public void OpenView(QuizQuizResultMsg_46_3 msg)
        {
            rewardMsg = msg;
            OpenView();
        }
    }
}
