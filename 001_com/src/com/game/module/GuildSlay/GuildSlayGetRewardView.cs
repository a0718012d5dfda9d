/*
 * Shows the outcome of one guild slay battle. OpenView(msg) keeps the reply, and only once the
 * view is open does HandleAfterOpenView fill the damage and star labels and up to three reward
 * slots from it.
 */
using com.game.module.test;
using Proto;
using UnityEngine;

namespace com.game.module.GuildSlay
{
    /// <summary>
    /// The result of one guild slay battle (98_8): total damage, stars and the goods won.
    /// </summary>
    internal class GuildSlayGetRewardView : BaseView<GuildSlayGetRewardView>
    {
        /// <summary>
        /// Set by OpenView(msg) before the base OpenView runs, because HandleAfterOpenView reads it
        /// and has nothing else to draw from.
        /// </summary>
        private GuildSlayBattleResultMsg_98_8 result;

        public override string url
        {
            get { return "UI/GuildSlay/GuildSlayGetRewardView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.TopUILabyer; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        public void OpenView(GuildSlayBattleResultMsg_98_8 msg)
        {
            result = msg;
            OpenView();
        }

        protected override void Init()
        {
            FindInChild<Button>("btn_close").onClick = o => CloseView();
        }

        protected override void HandleAfterOpenView()
        {
            FindInChild<UILabel>("damage").text = result.damage.ToString();
            FindInChild<UILabel>("star").text = result.star.ToString();
            // Slots Head1 to Head3 are fixed: with two rewards Head3 is hidden, and rewards past
            // the third are not shown.
            for (int j = 0; j < 3; j++)
            {
                GameObject head = FindChild("reward/Head" + (j + 1));
                head.SetActive(j < result.reward.Count);
                if (j >= result.reward.Count) continue;
                // On a later opening the slot's existing ItemContainer is reused; one is added
                // only the first time.
                ItemContainer item = head.GetComponent<ItemContainer>() ?? head.AddComponent<ItemContainer>();
                item.initContainer();
                item.setGoods(result.reward[j].key, 0, true);
                item.setItemCount(result.reward[j].val, true);
                item.updateGoodsSprite();
            }
        }
    }
}
