/*
 * Drives one dungeon card inside the exploration panel, and the constructor binds its child
 * widgets and buttons at once. Fight and sweep clicks consult the ExplorationMode singleton for
 * the entry count, the entry limit and the cooldown end, and show a localized error when entry is
 * not allowed. A sweep goes through a confirmation and then a check of how many of goods 100238
 * the bag holds, with a further prompt that prices any shortfall in diamonds from the price table.
 */
using System.Collections.Generic;
using UnityEngine;
using com.game.data;
using Com.Game.Module.Role;
using com.game.module.test;
using com.game.module.SystemData;
using com.game.manager;
using com.game.vo;
using com.game.Public.Message;
using com.game.Public.Confirm;

namespace Com.Game.Module.Exploration
{
    class ExplorationItemView
    {
        public GameObject gameObject;
        private GameObject starsParetObj;
        private GameObject itemsParetObj;
        public Button btnFight;
        public Button btnSweep;
        private UILabel txtTitle;
        private UILabel txtDesc;
        private UISprite pic;
        private Button btnQuestion;
        private List<UISprite> stars = new List<UISprite>();
        private List<ItemContainer> items = new List<ItemContainer>();

        public GameObject tips;

        public ExplorationItemView(GameObject go)
        {
            gameObject = go;
            init();
        }

        public void init()
        {
            btnFight = NGUITools.FindInChild<Button>(gameObject, "btn_fight");
            btnQuestion = NGUITools.FindInChild<Button>(gameObject, "question");
            txtTitle = NGUITools.FindInChild<UILabel>(gameObject, "title");
            txtDesc = NGUITools.FindInChild<UILabel>(gameObject, "desc");
            pic = NGUITools.FindInChild<UISprite>(gameObject, "pic");
            tips = NGUITools.FindChild(gameObject, "tips");
            tips.SetActive(false);

            btnSweep = NGUITools.FindInChild<Button>(gameObject, "btn_sd");
            // The player level is read once, here; sweeping is offered from level 42 up.
            if (MeVo.instance.Level >= 42)
            {
                btnSweep.SetActive(true);
            }
            else
            {
                btnSweep.SetActive(false);
                // Zeroes x and z while keeping y, which moves the lone fight button to the card's
                // horizontal centre.
                btnFight.transform.localPosition = new Vector3(0 , btnFight.transform.localPosition.y , 0);
            }

            starsParetObj = NGUITools.FindChild(gameObject, "stars");
            itemsParetObj = NGUITools.FindChild(gameObject, "items");

            // The children named 1 to 3 under stars and items give three stars and three reward
            // slots, in that order.
            for(int i=1; i<=3; i++)
            {
                stars.Add(NGUITools.FindInChild<UISprite>(starsParetObj, i.ToString()));
                ItemContainer item = NGUITools.FindChild(itemsParetObj, i.ToString()).AddComponent<ItemContainer>().initContainer();
                items.Add(item);
            }
            
            btnQuestion.onPress = onBtnQuestinPress;
            btnFight.onClick = onFightClick;
            btnSweep.onClick = SweepOnClick;
        }

        public void updateView(uint id)
        {
        }

        private void onBtnQuestinPress(GameObject go, bool state)
        {
        }

        private void onFightClick(GameObject go)
        {
            // Positive while the mode's cooldown end, an absolute server timestamp, is still
            // ahead.
            int timespan = Singleton<ExplorationMode>.Instance.endTimestamp - ServerTime.Instance.Timestamp;
            // The entry limit is checked before the cooldown, so a player with no entries left
            // sees that error even during the cooldown.
            if(Singleton<ExplorationMode>.Instance.data.enterCounter >= Singleton<ExplorationMode>.Instance.enterCountMax)
            {
                MessageManager.ShowError(LanguageManager.GetWord("ExplorationItemView_100"));
            }else if(timespan > 0)
            {
                MessageManager.ShowError(LanguageManager.GetWord ("ExplorationItemView_200"));
            }else
            {
                choiceTrumpBack ();
            }
        }

		private void choiceTrumpBack(){
		}

        private void SweepOnClick(GameObject go)
        {
            // sweepBefor is passed as the callback paired with the Ok label.
            ConfirmMgr.Instance.ShowCommonAlert2(LanguageManager.GetWord("ExplorationItemView_300"), string.Empty, sweepBefor, LanguageManager.GetWord("ConfirmView.Ok"), null, LanguageManager.GetWord("ConfirmView.Cancel"));
        }

        private void sweepBefor()
        {
            // A sweep is priced against five of goods 100238; when fewer are held, a second prompt
            // states the diamond cost of the shortfall.
            int count = Singleton<GoodsMode>.Instance.getGoodsCountInBag(100238, -1);
            if (count < 5)
            {
                string nameStr = BaseDataMgr.instance.getGoodsVo(100238).name;
                int diamFloat = (int)BaseDataMgr.instance.GetSysPriceVos(1100).diam[0];
                // Example: with a first diam entry of 20 and 3 held, the prompt shows 20 × 2 = 40;
                // the cast to int truncates any fraction in the price.
                int price = diamFloat * (5 - count);

                ConfirmMgr.Instance.ShowCommonAlert2(string.Format(LanguageManager.GetWord("FastFightView_700"), nameStr, price), "DAMIN_SD", sweepFB, LanguageManager.GetWord("ConfirmView.Ok"), null, LanguageManager.GetWord("ConfirmView.Cancel"));
            }
            else
            {
                sweepFB();
            }
        }

        private void sweepFB()
        {
        }

        public void destroy()
        {
            // Only drops the list references; the card's GameObject is not destroyed here.
            stars = null;
            items = null;
        }
    }
}
