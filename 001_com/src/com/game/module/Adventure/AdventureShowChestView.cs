/*
 * Shows a reward popup with gold, expedition and one item, and moves the other two into the middle
 * when expedition is zero. Init binds the child objects and labels and must run before Show, which
 * opens the view and fills them in. Destroy drops these references.
 */
using System.Collections.Generic;
using com.game;
using com.game.module.test;
using UnityEngine;


namespace Com.Game.Module.Adventure
{
    public class AdventureShowChestView : BaseView<AdventureShowChestView>
    {
        private GameObject good;

        private GameObject gold;

        private GameObject expedition;

        private UILabel _labgoodNum;

        private UILabel _labgold;

        private UILabel _labexpedition;

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }
        }

        public override void Destroy()
        {
            base.Destroy();
            good = null;
            gold = null;
            expedition = null;
            _labgold = null;
            _labgoodNum = null;
            _labexpedition = null;
        }

        public void Init()
        {
            good = gameObject.FindChild("good");
            gold = gameObject.FindChild("gold");
            expedition = gameObject.FindChild("expedition");
            _labgold = gold.FindInChild<UILabel>("num");
            _labgoodNum = good.FindInChild<UILabel>("num");
            _labexpedition = expedition.FindInChild<UILabel>("num");
            // The close button only closes this view; the bound objects stay in place for the next
            // Show.
            FindInChild<Button>("btn_guanbi").onClick = delegate { CloseView(); };
        }

        public void Show(uint gold, uint expedition, List<PCustomDataType.PAdventureReward> bets)
        {
            OpenView();
            _labgold.text = gold.ToString();
            _labexpedition.text = expedition.ToString();
            // Only the first reward in bets is shown, so the list needs at least one entry.
            _labgoodNum.text = "x " + bets[0].num;
            // AddMissingComponent reuses the existing container on repeated calls rather than
            // adding another one.
            var itContainer = good.AddMissingComponent<ItemContainer>().initContainer();
            itContainer.setGoods(bets[0].goodsId, 0, true);
            itContainer.updateGoodsSprite(true);

            // 如果expedition为0，则把其他两个至于中间
            if (expedition <= 0)
            {
                // The "this." prefix selects the GameObject fields, since the uint parameters gold
                // and expedition hide them; because expedition is a uint, expedition <= 0 holds
                // only for 0.
                this.expedition.SetActive(false);
                this.gold.transform.localPosition = new Vector3(30.5f, 34.5f);
                good.transform.localPosition = new Vector3(-120.5f, 34.5f);
            }
            else
            {
                this.expedition.SetActive(true);
                this.gold.transform.localPosition = new Vector3(54.2f, 34.5f);
                good.transform.localPosition = new Vector3(-132.41f, 34.5f);
            }
        }
    }
}
