/*
 * Runs a three-card reward draw for a task: opening deals the cards face up with the rewards from
 * a TaskDrawRewardMsg_6_20, the turn-over button flips them face down and shuffles them, and the
 * player then flips cards by clicking their backs. The first canDrawCount flips are free; each
 * further flip checks the diamond balance against a price from SysPriceVo 4801 and asks for
 * confirmation. Every flip appends the slot index to openCardList, shows the reward at that flip's
 * position in the award list, and reports the new flip count to TaskModel. hadShuffle blocks
 * clicks until the shuffle tweens have fully played back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.com.game.consts;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.sound;
using com.game.vo;
using Proto;
using UnityEngine;

namespace com.game.module.Task
{
	internal class TaskDrawView : BaseView<TaskDrawView>
	{
	   

		private GameObject cardsObj;
		/// <summary>
		/// One transform per card slot, named "1" to "3" under "cards"; the list index is the slot
		/// name minus one.
		/// </summary>
		private List<Transform> cards = new List<Transform>();
		/// <summary>
		/// Back-face buttons in the same order as cards; each one routes to CardsOnClick.
		/// </summary>
		public List<Button> cardButtons = new List<Button>();
		public Button btn_ok;
		private Button btn_turnover;
	    /// <summary>
	    /// Zero-based slot indices of flipped cards, in flip order; its Count picks both the next
	    /// award and the next price.
	    /// </summary>
	    private List<int> openCardList;

		private bool hadDraw;        //已经抽过一张了
	    private bool hadShuffle;     //是否发过牌了

		private int canDrawCount = 1;     //允许翻牌的张数

		private const byte cardsCount = 3;
		private bool isTest = false;
		/// <summary>
		/// Rewards in the order they are handed out: the nth flip gets list entry n-1, whichever
		/// slot was clicked.
		/// </summary>
		private TaskDrawRewardMsg_6_20 awards;

		public override string url
		{
			get { 
				return "UI/Task/TaskDrawView.assetbundle"; }
		}

		public override ViewLayer layerType
		{
			get { return ViewLayer.MiddleLayer; }
		}

		public override bool isDestroy
		{
			get { return true; }
		}

		public override bool IsShowMoney
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// Looks up the buttons and card slots once. The back face "Beimian" of each card is the
		/// clickable part, so CardsOnClick receives the back and walks up to its card.
		/// </summary>
		protected override void Init()
		{
			openCardList = new List<int>();
			cards = new List<Transform>();
			btn_ok = FindInChild<Button>("win/bottom/btn_close");
			btn_ok.onClick = CloseOnClick;
			btn_turnover = FindInChild<Button>("win/bottom/btn_turnover");
			btn_turnover.onClick = TurnOverOnClick;
		    cardsObj = FindChild("cards");
		    for (var i = 0; i < cardsCount; i++)
		    {
				cards.Add(FindInChild<Transform>("cards/" + (i + 1)));
		        var cardButton = NGUITools.FindChild(cards[i].gameObject, "Beimian").GetComponent<Button>();
                cardButton.onClick = CardsOnClick;

		        cardButtons.Add(cardButton);
		    }
		}

        /// <summary>
        /// 打开界面
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="_isTest"></param>
        public void OpenView(TaskDrawRewardMsg_6_20 msg, bool _isTest = false)
        {
            // Closes every other view, keeps the message and test flag for the later steps, stops
            // the player's controller from walking when one exists, and then opens.
            ViewManager.CloseAllView(false, null);
            awards = msg;
            isTest = _isTest;
            if (MeVo.instance.Controller != null)
            {
                MeVo.instance.Controller.StopWalk(true);
            }
            base.OpenView();
        }

		protected override void HandleAfterOpenView()
		{
            // Each open starts with the OK button hidden and card clicks blocked; the deal
            // animation starts half a second later.
            btn_ok.SetActive(false);
            hadShuffle = false;
			vp_Timer.In(0.5f, playCardsAnim);

		} 

		/// <summary>
		/// 牌的点击事件
		/// </summary>
		/// <param name="go"></param>
		private void CardsOnClick(GameObject go)
		{
		    if (!hadShuffle || hadDraw)
		    {
		        return;
		    }

			// go is the back face; its parent is the card slot whose name openOneCards parses.
			Transform paret = go.transform.parent;
            // Once the free flips are used up, each extra flip costs diamonds. For example, with
            // canDrawCount 1 and one card open the price is diam[0], and the card opens only if
            // the balance covers it and the player confirms.
            if (openCardList.Count >= canDrawCount)
            {
				//显示提示框
				var price = GetPrice();
                if(MeVo.instance.GetMoneyByType(StoreShopConst.MoneyType.Diamond) < price)
                {
                    MessageManager.Show(LanguageManager.GetWord("TaskDrawView_100"), MessageManager.ShowType.NORMAL);
                    return;
                }
                ConfirmMgr.Instance.ShowSelectOneAlert2(string.Format(LanguageManager.GetWord("TaskDrawView_200"), price), "OK_CANCEL", () =>
                {
                    openOneCards(paret.gameObject, true);

                    //都翻牌了
                    if (openCardList.Count >= canDrawCount && openCardList.Count < cardsCount)
                    {
                        showCardsPrice();
                    }
                }, LanguageManager.GetWord("ConfirmView.Ok"), null, LanguageManager.GetWord("ConfirmView.Cancel"));
            }
            else
            {
				//可以直接翻牌
                openOneCards(paret.gameObject, true);
                
                //都翻牌了
                if(openCardList.Count >= canDrawCount && openCardList.Count < cardsCount)
                {
                    showCardsPrice();
                }
            }
	    }

        /// <summary>
        /// Shows the current price on every slot not in openCardList and reveals the OK button,
        /// which closes the view.
        /// </summary>
        private void showCardsPrice()
        {
            var price = GetPrice();
            for (var i = 0; i < cards.Count; ++i)
			{
				if(openCardList.IndexOf(i) == -1)
				{
					//显示铜币和价格
					NGUITools.FindChild(cards[i].gameObject, "price").SetActive(true);
					NGUITools.FindInChild<UILabel>(cards[i].gameObject, "price/txt").text = price.ToString();
				}
			}
            btn_ok.SetActive(true);
        }

        private uint GetPrice()
        {
            var svo = BaseDataMgr.instance.GetDataById<SysPriceVo>(4801u);
            // The price index is the open count minus one, clamped to the table: 0 or 1 open gives
            // diam[0], 2 open gives diam[1], and any count beyond the table reuses its last entry.
            var index = Mathf.Max(0, openCardList.Count - 1);
            index = Mathf.Min(index, svo.diam.Length - 1);
            return svo.diam[index];
        }

		/// <summary>
		/// 翻一张牌
		/// </summary>
		/// <param name="card"></param>
		///<param name="playEffect">是否播放翻牌特效</param>
		private void openOneCards(GameObject card, bool playEffect = false)
		{
			// Card names are "1" to "3", so index runs from 0 to 2; a card already in openCardList
			// is skipped, so a repeat flip does nothing.
			var index = int.Parse(card.name) - 1;
			if(openCardList.IndexOf(index) != -1)
			{
				//已经存在了
				return;
			}
			// Raises the flipped card by 20 units; the two-argument Vector3 sets z to 0.
			card.transform.localPosition = new Vector3(card.transform.localPosition.x, card.transform.localPosition.y + 20);

			// The award is read before index is added, so Count is the zero-based flip number: the
			// first flip shows list[0] and the second shows list[1], regardless of slot.
			uint id = awards.list[openCardList.Count].id;
            uint num = awards.list[openCardList.Count].count;

			//item
			FindChild("cards/" + card.name + "/price").SetActive(false);
			var itemPrefab = FindChild("cards/" + card.name + "/kapai/item");
			var itemCs = itemPrefab.GetComponent<ItemContainer>();
			itemCs.setGoods(id);
		    itemCs.SetBind(awards.list[openCardList.Count].bind);
            itemCs.setItemCount(num);
			itemCs.updateGoodsSprite();

			//name
			var nameLabel = FindInChild<UILabel>("cards/" + card.name + "/kapai/itemName");
            string name;
            Color color;
            GoodsConst.GetNameColor(id, out name, out color);
            nameLabel.text = name;
			nameLabel.color = color;


			// Adding here makes Count the one-based flip number that is sent to TaskModel after
			// the animation and sound start.
			openCardList.Add(index);
			playCardOpenOrCloseAnim(cards[index].gameObject, true, playEffect);
			SoundMgr.Instance.PlayUIAudio("3014", 0, false);

			//发送抽取结果
		    Singleton<TaskModel>.Instance.RequestGetDrawAward(awards.type, (byte)openCardList.Count);
		}
	    
		/// <summary>
		/// 播放发牌动画
		/// </summary>
	    private void playCardsAnim()
	    {
	        // Fills the faces with the shuffled preview before the cards slide in, hides the
	        // turn-over button until the slide tween finishes, and resets each card's effects so
	        // 30043 shows and 30044 is hidden.
	        showDrawItem();
            btn_turnover.SetActive(false);
            EventDelegate.Callback callBack = () =>
            {
                btn_turnover.SetActive(true);
            };
            for (var i = 0; i < cardsCount; ++i)
            {
                NGUITools.FindChild(cardsObj, (i + 1) + "/effect/" + 30044).SetActive(false);
                NGUITools.FindChild(cardsObj, (i + 1) + "/effect/" + 30043).SetActive(true);
            }
			cardsObj.SetActive(true);
	        var tween = cardsObj.GetComponent<TweenPosition>();
	        tween.AddOnFinished(new EventDelegate(callBack));
            tween.PlayForward();
	    }

		/// <summary>
		/// 播放洗牌动画
		/// </summary>
	    private void playShuffleCard()
	    {
			// Each card flips to its back and plays its position tween forward. After duration +
			// 0.2 s the tween plays back, and one duration later clicks are allowed; with a 0.5 s
			// duration, hadShuffle turns true at 1.2 s.
			for(int i = 0; i < cardsCount; ++i)
			{
				var twPosition = cards[i].GetComponent<TweenPosition>();
                vp_Timer.In(twPosition.duration + 0.2f, () =>
				{
					twPosition.PlayReverse();
					vp_Timer.In(twPosition.duration, () =>
					{
                        //允许玩家翻牌
						hadShuffle = true;
					});
				});
				playCardOpenOrCloseAnim(cards[i].gameObject, false, false);
				twPosition.PlayForward();
			}
			SoundMgr.Instance.PlayUIAudio("3014", 0, false);
	    }

		/// <summary>
		/// 播放载卡牌打开动画
		/// </summary>
		/// <param name="card"></param>
		/// <param name="isOpen"></param>
		/// <param name="playEffect">是否播放抽牌特效</param>
	    private void playCardOpenOrCloseAnim(GameObject card, bool isOpen, bool playEffect = false)
	    {
			// Flips in two halves on the x scale: the outgoing face shrinks from (1,1,1) to
			// (0,1,1), and its onFinished starts the incoming face growing back to (1,1,1). The
			// effect tween plays forward during the first half and backward during the second.
			var backAni = NGUITools.FindChild(card, "Beimian");
			var cardAni = NGUITools.FindChild(card, "kapai");
			var backScale = backAni.GetComponent<TweenScale>();
			var cardScale = cardAni.GetComponent<TweenScale>();
			var effectScale = NGUITools.FindInChild<TweenScale>(card, "effect");

			var sourceScale = new Vector3(0, 1, 1);
			// Resetting first lets each call replay the tweens from their start values.
			backScale.ResetToBeginning();
			cardScale.ResetToBeginning();
			effectScale.ResetToBeginning();
			if(isOpen)
			{
				//翻开
				backAni.transform.localScale = backScale.from = Vector3.one;
				backScale.to = sourceScale;
				cardAni.transform.localScale = cardScale.from = sourceScale;
				cardScale.to = Vector3.one;
				EventDelegate.Add(backScale.onFinished, () =>
				{
					cardScale.PlayForward();
					effectScale.PlayReverse();
					// On opening, effect 30043 is turned off only when playEffect is set, while
					// 30044 is always turned on.
					if (playEffect)
					{
						NGUITools.FindChild(card, "effect/" + 30043).SetActive(false);
					}
					
					NGUITools.FindChild(card, "effect/" + 30044).SetActive(true);
				});
				backScale.PlayForward();
				effectScale.PlayForward();
			}
			else
			{
				//合上
				backAni.transform.localScale = backScale.from = sourceScale;
				backScale.to = Vector3.one;
				cardAni.transform.localScale = cardScale.from = Vector3.one;
				cardScale.to = sourceScale;
				// The close callback is added as one-shot, so it runs for this flip only.
				EventDelegate.Add(cardScale.onFinished, () =>
				{
					backScale.PlayForward();
					effectScale.PlayReverse();
				}, true);
				cardScale.PlayForward();
				effectScale.PlayForward();
			}

	    }

        /// <summary>
        /// 展示掉落物品
        /// </summary>
		private void showDrawItem()
		{
		    // Previews the rewards on the card faces in shuffled slot order. arr holds three
		    // indices and there are three slots, so awards.list may hold at most three entries.
		    var arr = getRandomArr();
		    for (int i = 0; i < awards.list.Count; i++)
		    {
		        uint awardsId = awards.list[arr[i]].id;
		        uint awardsCount = awards.list[arr[i]].count;
		        var itemPrefab = FindChild("cards/" + (i + 1) + "/kapai/item");
		        FindChild("cards/" + (i + 1) + "/price").SetActive(false);
		        var itemCs = itemPrefab.AddMissingComponent<ItemContainer>().initContainer();
		        itemCs.setGoods(awardsId, 0, true, 0);
		        itemCs.setItemCount(awardsCount);
		        itemCs.updateGoodsSprite();
				//name
				var nameLabel = FindInChild<UILabel>("cards/" + (i + 1) + "/kapai/itemName");
		        if (GoodsConst.IsBaseGoods(awardsId))
		        {
		            var svo = BaseDataMgr.instance.GetDataById<SysItemVo>(awardsId);
		            nameLabel.text = svo.name;


		        }
		        else
		        {
		            var svo = BaseDataMgr.instance.GetDataById<SysEquipVo>(awardsId);
		            nameLabel.text = svo.name;
		        }
                string name;
                Color color;
                GoodsConst.GetNameColor(awardsId, out name, out color);
                nameLabel.text = name;
                nameLabel.color = color;
			}
		}

	    /// <summary>
	    /// Walks positions 2 and 1 and swaps each with a random index from 0 to 2; only swaps are
	    /// used, so the result is always an ordering of 0, 1 and 2.
	    /// </summary>
	    public int[] getRandomArr()
	    {
	        var temp = new int[3] {0, 1, 2};
	        
	        for (var i = temp.Length-1; i > 0; i--) 
	        {
	            var index = UnityEngine.Random.Range(0, temp.Length);
	            var tempValue = temp[i];
	            temp[i] = temp[index];
	            temp[index] = tempValue;
	        }
	        return temp;
	    }

		private void CloseOnClick(GameObject go)
		{
			CloseView();
		}

		/// <summary>
		/// The turn-over button stays hidden during the shuffle and is shown again only by the deal
		/// tween's callback in playCardsAnim.
		/// </summary>
		private void TurnOverOnClick(GameObject go)
		{
			btn_turnover.SetActive(false);
			playShuffleCard();
		}
	}

}
