/*
 * Runs an NGUI panel that pairs a row of face-down cards with a paged ranking list, both fed by
 * TwelveHolyWarMode events. Init caches the card objects, the rank-row template and the buttons.
 * HandleAfterOpenView asks TwelveHolyWarControl for draw info, personal info and rank page 1, and
 * the replies arrive as update codes 2 to 5. Clicking a card marks it pending in openCardDic and
 * sends a draw request. The code-5 reply flips the pending cards and sends each prize icon flying
 * to the bag button. The begin button runs a coroutine chain that shuffles the cards, and closing
 * the view stops those coroutines.
 */
using System.Collections;
using UnityEngine;
using Object = UnityEngine.Object;

namespace com.game.module.TwelveHolyWar
{
	using System;
	using Object = UnityEngine.Object;
	using System.Collections.Generic;
	using Public;
	using Public.Rules;
	using data;
	using manager;
	using map;
	using main;
	using module.test;
	using Public.Message;
	using PCustomDataType;
	using Proto;
	using SystemData;
	using sound;
	using utils;
	public class TwelveHolyWarView : BaseView<TwelveHolyWarView>
	{
		/// <summary>
		/// Card roots in child order: index i holds the child named i + 1, which matches the
		/// 1-based pos used by the server messages and openCardDic.
		/// </summary>
		private List<GameObject> cards = new List<GameObject>();
		public List<Button> cardButtons = new List<Button>();
		/// <summary>
		/// Keyed by 1-based card position: false means a draw request was sent and no result has
		/// arrived, true means the card has been flipped and further clicks are ignored.
		/// </summary>
		private Dictionary<int, bool> openCardDic = new Dictionary<int, bool>();
		/// <summary>
		/// Element 0 is the hidden row template from the prefab; later rows are clones of it and
		/// are reused across refreshes.
		/// </summary>
		private List<GameObject> rankInfoList = new List<GameObject>();
		private UIGrid rankGrid;
		private UIScrollView rankScrollView;
		//加载更多
		private GameObject addMore;
		private Button btn_begin;
		private Button btn_go;
		private GameObject hhhd;
		/// <summary>
		/// Holds the merged rank list: page 1 replaces it, and later pages are appended to its
		/// list.
		/// </summary>
		private HolyWarRankMsg_129_3 HolyWarRankMsg = null;
		private UILabel lab_selfLayer;
		private UILabel lab_selfRank;
		private UILabel lab_selfCards;
		private UILabel lab_selfCount;
		private GameObject none;
		private HolyWarDrawInfoMsg_129_4 HolyWarDrawInfoMsg = null;
		//是否是刚打开界面
		private bool init = false;
		// 记录初始化位置
		private List<Vector3> list_cardItemPos = new List<Vector3>();
		// 是否正在播放动画(开始动画)
		private bool isPlayStartAnima = false;
		public override string url
		{
			get { return "UI/TwelveHolyWar/TwelveHolyWarView.assetbundle"; }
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
			get { return false; }
		}

		public override bool IsFullUI
		{
			get { return false; }
		}

		public override int panelID
		{
			get { return (int) PanelType.NewHolyWarView; }
		}

		protected override void Init()
		{
			FindInChild<Button>("rules").onClick = (GameObject r) =>{ RulesView.instance.ShowWindow(panelID);};
			init = true;
			FindInChild<Button>("btn_close").onClick = o =>{CloseView();};
            GameObject cloneObj = FindChild("left/Grid");
            // Children are found by the names "1".."N", so the loop runs 1-based up to childCount;
            // each card's clickable part is its "Beimian" child.
            for (int i = 1; i <= cloneObj.transform.childCount; i++)
            {
                cards.Add(NGUITools.FindChild(cloneObj, i.ToString()));
                Button temp = NGUITools.FindInChild<Transform>(cloneObj, i + "/Beimian").GetComponent<Button>();
                temp.onClick = CardsOnClick;
                cardButtons.Add(temp);
            }
            cardsItemCount = cloneObj.transform.childCount;
            rankGrid = FindInChild<UIGrid>("right/container/oncenter");
			rankScrollView = FindInChild<UIScrollView>("right/container");
			rankInfoList.Add(FindChild("right/container/oncenter/0"));
			rankInfoList[0].SetActive(false);
			addMore = FindChild("right/container/oncenter/z");
			addMore.GetComponent<UIWidgetContainer>().onClick = AddMore;
			addMore.SetActive(false);

		    hhhd = FindChild("left/btn_begin/hhhd");
			btn_begin =FindInChild<Button>("left/btn_begin");
			// Hides itself so the start animation can run once per opening; the positions are
			// captured before the cards move so the return step can restore them.
			btn_begin.onClick = o=>{
                btn_begin.SetActive(false);

                // 记录初始化位置
                for (int i = 0; i < cardsItemCount; i++)
                {
                    // playCardsAnimation(false) reads these by index, so this must be filled
                    // before task2 starts.
                    list_cardItemPos.Add(cards[i].transform.localPosition);
                }
                // 开始手牌动画
                isPlayStartAnima = true;
                NGUITools.SetActive(lab_selfCount, true);
                playTask = CoroutineManager.StartCoroutine(playStartAnimation(),true);
            };
			btn_go = FindInChild<Button>("right/btn_go");
			btn_go.onClick = o=>{
			                    	// Going in is refused when the activity is not showing, or
			                    	// when ActivityTime minus the server timestamp is below 300,
			                    	// e.g. 1000 − 800 = 200 blocks it.
			                    	if (!TwelveHolyWarMode.Instance.ShowActivity)
			                    	{
			                    		Public.Message.MessageManager.Show(LanguageManager.GetWord("TwelveHolyWarView_400"));
			                    		return;
			                    	}
			                    	if (TwelveHolyWarMode.Instance.ShowActivity && (TwelveHolyWarMode.Instance.ActivityTime - ServerTime.Instance.Timestamp) < 300)
			                    	{
			                    		Public.Message.MessageManager.Show(LanguageManager.GetWord("TwelveHolyWarView_300"));
			                    		return;
			                    	}
			                    	// Looks up the config for the next layer, e.g. layer 3 reads
			                    	// id 4 and changes to its map; with no row for the next layer,
			                    	// only layer 12 shows a message.
			                    	SysHolyWarVo vo = BaseDataMgr.instance.GetDataById<SysHolyWarVo>(TwelveHolyWarMode.Instance.HolyWarInfoMsg.layer + 1);
			                    	if (vo != null)
			                    	{
			                    		CloseView();
			                    		MapMode.Instance.changeScene(vo.map);
			                    	}
			                    	else 
			                    		if (TwelveHolyWarMode.Instance.HolyWarInfoMsg.layer == 12)
				                    	{
				                    		Public.Message.MessageManager.Show(LanguageManager.GetWord("TwelveHolyWarView_100"));
				                    	}
			                    };

			lab_selfLayer = FindInChild<UILabel>("right/self/layer");
			lab_selfRank = FindInChild<UILabel>("right/self/paiming");
			lab_selfCards = FindInChild<UILabel>("right/self/cardsnum");
			lab_selfCount = FindInChild<UILabel>("left/count");
			NGUITools.SetActive(lab_selfCount, false);

			none = FindChild("right/none");
			none.SetActive(false);

            this.cloneParent = FindChild("cloneParent");
		}

		protected override void HandleAfterOpenView()
		{
			// The three replies come back through DataUpdated and DataUpdatedWithParam, not as
			// return values, so the order of arrival is not fixed here.
			TwelveHolyWarControl.Instance.RequestHolyWarDrawInfoMsg();
			TwelveHolyWarControl.Instance.RequestHolyWarInfoMsg();
			TwelveHolyWarControl.Instance. RequestHolyWarRankMsg(1);
		}

		public override void RegisterUpdateHandler()
		{
			// Must stay paired with CancelUpdateHandler, or the closed view would keep receiving
			// model events.
			TwelveHolyWarMode.Instance.dataUpdated += DataUpdated;
			TwelveHolyWarMode.Instance.dataUpdatedWithParam += DataUpdatedWithParam;
		}

		public override void CancelUpdateHandler()
		{
			TwelveHolyWarMode.Instance.dataUpdated -= DataUpdated;
			TwelveHolyWarMode.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;
		}

		public override void DataUpdated(object sender, int code)
		{
			if (code == TwelveHolyWarMode.Instance.UPDATE_CODE_2)
			{
				lab_selfLayer.text = TwelveHolyWarMode.Instance.HolyWarInfoMsg.layer.ToString();
				// A pos of 0 shows a localized word instead of a number.
				lab_selfRank.text = (TwelveHolyWarMode.Instance.HolyWarInfoMsg.pos == 0 ? LanguageManager.GetWord("TwelveHolyWarView_500") : TwelveHolyWarMode.Instance.HolyWarInfoMsg.pos + "");
				lab_selfCards.text = TwelveHolyWarMode.Instance.HolyWarInfoMsg.drawNum + "";
				lab_selfCount.text = string.Format(LanguageManager.GetWord("TwelveHolyWarView_200"),TwelveHolyWarMode.Instance.HolyWarInfoMsg.drawCount);
                // The hhhd object is visible only while drawCount is above zero.
                hhhd.SetActive(TwelveHolyWarMode.Instance.HolyWarInfoMsg.drawCount > 0);
			}
		}

		private void DataUpdatedWithParam(object sender, int code, object param)
		{
			if (code == TwelveHolyWarMode.Instance.UPDATE_CODE_3)
			{
				HolyWarRankMsg_129_3 msg = param as HolyWarRankMsg_129_3;
				// Page 1, or the first message received, replaces the stored list. Any other page
				// is appended: after page 1 with 10 rows, page 2 with 10 rows leaves 20 rows and
				// page = 2.
				if (HolyWarRankMsg == null || msg.page == 1)
				{
					HolyWarRankMsg = msg;
				}
				else
				{
					HolyWarRankMsg.page = msg.page;
					HolyWarRankMsg.pageSum = msg.pageSum;
					HolyWarRankMsg.list.AddRange(msg.list);
				}
				UpdateRankList();
			}
			else if (code == TwelveHolyWarMode.Instance.UPDATE_CODE_4)
			{
				HolyWarDrawInfoMsg = param as HolyWarDrawInfoMsg_129_4;
				// A non-empty log means draws were already made: logged positions show their prize
				// face up, and the others are forced face down by squashing the front to zero
				// width and restoring the back.
				if (HolyWarDrawInfoMsg.log.Count > 0)
				{
					NGUITools.SetActive(lab_selfCount, true);
					btn_begin.SetActive(false);

					for (int i = 0; i < cards.Count; i++)
					{
						// Log entries carry 1-based pos, so card i is matched against i + 1.
						PHolyWarDraw kV = HolyWarDrawInfoMsg.log.Find(o => o.pos == i + 1);
						if (kV != null)
						{
							GameObject item = NGUITools.FindChild(cards[i], "kapai/item");
							ItemContainer itemContainer = NGUITools.AddMissingComponent<ItemContainer>(item).initContainer();
							itemContainer.setGoods(kV.goodsId, 0, true, 0);
							itemContainer.setItemCount(kV.num);
							itemContainer.SetBind(0);
							itemContainer.updateGoodsSprite(true);
						}
						else
						{
							NGUITools.FindChild(cards[i], "kapai").transform.localScale = new Vector3(0, 1, 1);
							NGUITools.FindChild(cards[i], "Beimian").transform.localScale = new Vector3(1, 1, 1);
						}
					}
				}
				else
				{
					// With no draws yet, the begin button returns and the list entries preview
					// prizes on the card fronts in order; list entry m goes to cards[m], so the
					// list must not be longer than cards.
					NGUITools.SetActive(lab_selfCount, false);
					btn_begin.SetActive(true);
					hhhd.SetActive(TwelveHolyWarMode.Instance.HolyWarInfoMsg.drawCount > 0);

					for (int m = 0; m < HolyWarDrawInfoMsg.list.Count; m++)
					{
						GameObject item = NGUITools.FindChild(cards[m], "kapai/item");
						ItemContainer itemContainer = NGUITools.AddMissingComponent<ItemContainer>(item).initContainer();
						itemContainer.setGoods(HolyWarDrawInfoMsg.list[m].key, 0, true, 0);
						itemContainer.setItemCount(HolyWarDrawInfoMsg.list[m].val);
						itemContainer.SetBind(0);
						itemContainer.updateGoodsSprite(true);
					}
				}
			}
			else if (code == TwelveHolyWarMode.Instance.UPDATE_CODE_5)
			{
				// 手牌数量
				lab_selfCount.text = string.Format(LanguageManager.GetWord("TwelveHolyWarView_200"), TwelveHolyWarMode.Instance.HolyWarInfoMsg.drawCount);
				// 翻牌
				List<PHolyWarDraw> msg = param as List<PHolyWarDraw>;
				List<int> changeValues = new List<int>();
				// Only pending cards that appear in the reply are flipped. Their keys are marked
				// afterwards because assigning into a Dictionary during its foreach throws
				// InvalidOperationException.
				foreach (var item in openCardDic)
				{
					if (!item.Value)
					{
						for (int i = 0; i < msg.Count; i++)
						{
							if (msg[i].pos == item.Key)
							{
								// Keys are 1-based, hence item.Key - 1 into cards.
								playCardOpenOrCloseAnim(cards[item.Key - 1], true, msg[i]);
								changeValues.Add(item.Key);
								SoundMgr.Instance.PlayUIAudio("3014");
							}
						}
					}
				}
				for (int i = 0; i < changeValues.Count; i++)
				{
					if (openCardDic.ContainsKey(changeValues[i]))
					{
						openCardDic[changeValues[i]] = true;
					}
				}
			}
		}

		private void UpdateRankList()
		{
			// The load-more row stays visible while pages remain, e.g. page 2 of 5.
			addMore.SetActive(HolyWarRankMsg.page < HolyWarRankMsg.pageSum);
			List<PHolyWarRank> dataList = HolyWarRankMsg.list;
			int currCount = dataList.Count;
			for (int i = 0; i < currCount; i++)
			{
				if (i >= rankInfoList.Count)
				{
					// Rows are created only when the merged list outgrows the existing ones.
					// Zero-padded names keep alphabetical order equal to index order, e.g. 7
					// becomes "0007" and sorts before "0010".
					rankInfoList.Add(NGUITools.AddChild(rankGrid.gameObject, rankInfoList[0]));
					rankInfoList[i].name = string.Format("{0:d4}", i);
				}
				rankInfoList[i].SetActive(true);
				NGUITools.FindInChild<UILabel>(rankInfoList[i], "name").text = dataList[i].name;
				// Layer 12 shows a localized word in place of the number.
				if (dataList[i].layer==12)
				{
					NGUITools.FindInChild<UILabel>(rankInfoList[i], "layer").text = LanguageManager.GetWord("TwelveHolyWarView_100");
				}
				else
				{
					NGUITools.FindInChild<UILabel>(rankInfoList[i], "layer").text = dataList[i].layer.ToString();
				}
				NGUITools.FindInChild<UILabel>(rankInfoList[i], "time").text = TimeUtil.GetTimeMmssStr(dataList[i].time);
				NGUITools.FindInChild<UILabel>(rankInfoList[i], "cardsnum").text = dataList[i].drawNum.ToString();
			}
			rankGrid.Reposition();
            // init is set by Init, so the scroll view snaps back only on the first fill after
            // opening; loading more pages keeps the user's scroll position.
            if (init)
            {
                init = false;
            	rankScrollView.ResetPosition();
            }
		    none.SetActive(dataList.Count == 0);
		}

		private void CardsOnClick(GameObject card)
		{
			// The clicked object is the card's "Beimian" child, so the card index comes from the
			// parent's numeric name.
			int index = int.Parse(card.transform.parent.name);
			if (openCardDic.ContainsKey(index) && openCardDic[index])
			{
				return;
			}
            // A card that is already pending stays false, so clicking it again before the reply
            // re-sends the request without adding a duplicate key.
            if (!openCardDic.ContainsKey(index))
            {
                openCardDic.Add(index, false);
            }
		    TwelveHolyWarControl.Instance.RequestHolyWarDrawMsg((byte)index);
		}

        /// <summary>
        /// Fakes a flip with two x-scale tweens: the showing side shrinks to zero width, then its
        /// finish callback grows the other side. Opening goes from back to front and also launches
        /// the icon toward the bag; closing goes from front to back.
        /// </summary>
        private void playCardOpenOrCloseAnim(GameObject card, bool isOpen, PHolyWarDraw kV = null)
        {
            GameObject Beimian = NGUITools.FindChild(card, "Beimian");
            GameObject zhengmian = NGUITools.FindChild(card, "kapai");
            TweenScale ts1 = Beimian.GetComponent<TweenScale>();
            TweenScale ts2 = zhengmian.GetComponent<TweenScale>();
            if (kV != null)
            {
                GameObject item = NGUITools.FindChild(card, "kapai/item");
                // When a prize is given, the front is filled before the tween so the icon is
                // already correct when it grows into view.
                ItemContainer itemContainer = item.AddComponent<ItemContainer>().initContainer();
                itemContainer.setGoods(kV.goodsId, 0, true, 0);
                itemContainer.setItemCount(kV.num);
                itemContainer.SetBind(0);
                itemContainer.updateGoodsSprite(true);
            }
            Vector3 endSize = new Vector3(0f, 1f, 1f);
            // Both tweens are rewound before from, to and value are set, so replaying on the same
            // card starts from the new values.
            ts1.ResetToBeginning();
            ts2.ResetToBeginning();
            if (isOpen)
            {
                // 翻牌动画播放
                ts1.value = Vector3.one;
                ts1.from = Vector3.one;
                ts1.to = endSize;

                ts2.value = endSize;
                ts2.from = endSize;
                ts2.to = Vector3.one;
                // The final true registers the callback as one-shot, so repeated flips of the same
                // card do not stack callbacks.
                EventDelegate.Add(ts1.onFinished, () =>
                {
                    ts2.PlayForward();
                    //播放向背包移动的动画
                    moveItemToBag(NGUITools.FindInChild<UISprite>(zhengmian, "item/icon"), int.Parse(card.name));
                }, true);
                ts1.PlayForward();
            }
            else
            {


                // 翻牌动画播放
                ts1.value = endSize;
                ts1.from = endSize;
                ts1.to = Vector3.one;

                ts2.value = Vector3.one;
                ts2.from = Vector3.one;
                ts2.to = endSize;
                EventDelegate.Add(ts2.onFinished, () =>
                {
                    ts1.PlayForward();
                }, true);
                ts2.PlayForward();
            }
        }

        
		public void AddMore(GameObject obj)
		{
			// Asks for the page after the last merged one; the reply is appended by
			// DataUpdatedWithParam.
			TwelveHolyWarControl.Instance.RequestHolyWarRankMsg((byte) (HolyWarRankMsg.page + 1));
		}

		/// <summary>
		/// Init appends to these lists, so they are emptied here to keep a later Init from adding
		/// duplicates. The running coroutines are stopped so none of them tweens cards after
		/// closing.
		/// </summary>
		protected override void HandleBeforeCloseView()
		{
			cards.Clear();
			cardButtons.Clear();
			openCardDic.Clear();
			rankInfoList.Clear();
			list_cardItemPos.Clear();
            if (playTask != null)
            {
                CoroutineManager.StopCoroutine(playTask);
            }
            if (task1 != null)
            {
                CoroutineManager.StopCoroutine(task1);
            }
            if (task2 != null)
            {
                CoroutineManager.StopCoroutine(task2);
            }
        }

        // 手牌动画播放
        private CoroutineTask playTask;
        /// <summary>
        /// task1 gathers the cards and task2 returns them; both are started by playStartAnimation.
        /// </summary>
        private CoroutineTask task1;
        private CoroutineTask task2;
        // 手牌数量
        private int cardsItemCount;
        // 动画父物体
        private GameObject cloneParent;

        //播放开始动画
        private IEnumerator playStartAnimation()
        {
            // First turns every card face down and waits 0.7 s for those flips. It then starts
            // gathering the cards and, 1.8 s later, starts sending them back.
            for (int i = 0; i < cardsItemCount; i++)
            {
                playCardOpenOrCloseAnim(cards[i], false);
            }
            yield return new WaitForSeconds(0.7f);
            task1 = CoroutineManager.StartCoroutine(playCardsAnimation(true),true);
            yield return new WaitForSeconds(1.8f);
            task2 = CoroutineManager.StartCoroutine(playCardsAnimation(false), true);
        }

        // 手牌动画
        // isSendCard 是否发牌动画 true:发牌动画; false:归位动画;
        private IEnumerator playCardsAnimation(bool isSendCard)
        {
            // The wait before each card shrinks by 0.01 s: the first card waits 0.12 s and the
            // second 0.11 s, so 12 cards take 0.78 s in total, each moving over 0.1 s.
            float AniTime = 0.13f;
            for (int i = 0; i < cardsItemCount; i++)
            {
                AniTime -= 0.01f;
                yield return new WaitForSeconds(AniTime);
                Vector3 target;
                if (isSendCard)
                {
                    // On the gather pass every card goes to the same local point; on the return
                    // pass card i goes back to the position recorded when begin was clicked.
                    target = new Vector3(0, -156, 0);
                }
                else
                {
                    target = list_cardItemPos[i];
                }
                TweenPosition.Begin(cards[i], 0.1f, target);
            }
        }

        // 物品移动到背包
        private void moveItemToBag(UISprite icon, int index)
        {
            // The copy is reparented under cloneParent and then placed at the icon's world
            // position, so it starts exactly over the card icon whatever the two parents'
            // transforms are.
            UISprite tempIcon = Object.Instantiate(icon, icon.transform.localPosition, icon.transform.localRotation) as UISprite;
            tempIcon.transform.parent = cloneParent.transform;
            tempIcon.transform.localScale = Vector3.one;
            tempIcon.transform.position = icon.transform.position;
            // 移动动画
            TweenPosition tp = tempIcon.gameObject.AddComponent<TweenPosition>();
            tp.from = tempIcon.transform.localPosition;
            // The bag button's world position is converted into cloneParent's local space because
            // TweenPosition animates localPosition.
            Vector3 target = cloneParent.transform.InverseTransformPoint(MainTopRightView.Instance.btnBeibao.transform.position);
            tp.to = target;
            // 缩放动画
            TweenScale ts = tempIcon.gameObject.AddComponent<TweenScale>();
            ts.from = Vector3.one;
            // The copy shrinks to 0.4 of its size while it moves.
            ts.to = new Vector3(0.4f, 0.4f, 0);
            // 播放动画
            tp.PlayForward();
            EventDelegate.Add(tp.onFinished, () =>
            {
                Object.Destroy(tempIcon);
            });
        }
    }
}
