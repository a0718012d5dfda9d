/*
 * Shows the end-of-dungeon reward screen: stars for the grade, the clear time, first-pass and drop
 * items, and an optional round of face-down cards the player flips to draw extra rewards. Opening
 * the view runs InitAwardUI, which loads the award data that every later step reads, then fills
 * the card faces and starts a chain of timers and tween callbacks: stars, then the item strip
 * sliding in, then the card shuffle, then the draw. Countdown timers share one handle, so each new
 * countdown or click can cancel the one before. Closing claims the reward through AwardMode, or
 * claims a doubled one for diamonds.
 */
namespace Com.Game.Module.Copy
{
	using Assets.Scripts.com.game.module.copy;
	using Assets.Scripts.com.game.module.DungeonEnter;
	using com.game;
	using com.game.consts;
	using com.game.data;
	using com.game.manager;
	using com.game.module.effect;
	using com.game.module.Guide;
	using com.game.module.Mall;
	using com.game.module.SurviveDungeon;
	using com.game.module.test;
	using com.game.Public.Confirm;
	using com.game.Public.Message;
	using com.game.sound;
	using com.game.utils;
	using com.game.vo;
	using com.net.debug;
	using Com.Game.Module.Exploration;
	using Com.Game.Module.TeamCopy;
	using PCustomDataType;
	using System;
	using System.Collections.Generic;
	using UnityEngine;

	public class CopyAwardView : BaseView<CopyAwardView>
	{
		/// <summary>
		/// Number of card slots; the Init loop, showDrawItem's shuffle and playCardsAnim all assume
		/// five cards named "1" to "5".
		/// </summary>
		private const byte cardsCount = 5;
		private GameObject topMask;
		private GameObject star1;
		private GameObject star2;
		private GameObject star3;
		private GameObject baseItemObj;
		private GameObject cardsObj;
		private GameObject topGo;
		private GameObject bottomGo;
		private GameObject bottomLabelsGo1;
		private GameObject bottomLabelsGo2;
		/// <summary>
		/// Incremented once for each card actually flipped in openOneCards.
		/// </summary>
		public int curGuideIndex;
		public int curGuideMax;
		private UILabel ok_autoLabel;
		private UILabel fan_autoLabel;
		private UILabel quitLabel;
		private UILabel noneLabel;
		public Button btn_ok;
		public Button btnDouble;
		private List<Transform> cards = new List<Transform>();
        public List<Button> cardButtons = new List<Button>();
		private UIScrollView scrollView;
		private UIGrid grid;
		private UILabel txtTile;
		private UILabel txtTime;
		private UILabel txtShuchupinji;
		private GameObject teamCopyRate;
		private GameObject firstPassItem1;
		private GameObject firstPassItem2;
		private GameObject firstPassTag1;
		private GameObject firstPassTag2;
		private TweenPlay tweenStar1;
		private TweenPlay tweenStar2;
		private TweenPlay tweenStar3;
		private TweenScale tweenScaleTop;
		/// <summary>
		/// Zero-based slot indices of the flipped cards, in click order; its Count is also the
		/// index of the next cardList reward to reveal.
		/// </summary>
		private List<int> openCardList;
		/// <summary>
		/// Set once the player has used every allowed draw; CardsOnClick ignores clicks after that.
		/// </summary>
		private bool hadDraw;
		/// <summary>
		/// Set only after the shuffle tweens finish in playCardsAnim; until then CardsOnClick
		/// ignores clicks.
		/// </summary>
		private bool hadShuffle;
		private AwardVo awards;
		private GameObject starts;
		private UILabel exp;
		private UILabel gold;
		private UILabel labelDoubleCost;
		/// <summary>
		/// Seconds in the auto-close countdown used when there are no cards to draw.
		/// </summary>
		public int times = 10;
		/// <summary>
		/// One handle shared by every countdown, so a single Cancel stops whichever countdown is
		/// running.
		/// </summary>
		private vp_Timer.Handle autoStepHandler = new vp_Timer.Handle();
		private static ClickCallback alertCallback;

		public CopyAwardView()
			: base()
		{
		}

		public override string url
		{
			get
			{
				return "UI/Copy/CopyAwardView.assetbundle";
			}
		}

		public override ViewLayer layerType
		{
			get
			{
				return ViewLayer.MiddleLayer;
			}
		}

		public override bool IsShowMoney
		{
			get
			{
				return true;
			}
		}

		public override bool IsFullUI
		{
			get
			{
				return false;
			}
		}

		public override bool isDestroy
		{
			get
			{
				return true;
			}
		}

		public override bool waiting
		{
			get
			{
				return false;
			}
		}

		protected override void Init()
		{
			GameObject gameObject = null;
			// The star row is hidden in gold copies, and HandleAfterOpenView also skips ShowStars
			// there.
			this.starts = base.FindChild("win/top/stars");
			if (MapParser.Instance.IsGoldCopy)
			{
				this.starts.SetActive(false);
			}
			else
			{
				this.starts.SetActive(true);
				ModelEffectManager.ReloadShader(this.starts);
			}

			this.exp = FindInChild<UILabel>("win/awardItems/exp/Label");
			this.gold = FindInChild<UILabel>("win/awardItems/gold/Label");
			// The lists are rebuilt on every Init, because HandleBeforeCloseView clears them and
			// the view is destroyed on close.
			this.openCardList = new List<int>();
			this.cards = new List<Transform>();
			this.cardButtons.Clear();
			this.topMask = base.FindChild("toppanel");
			this.topGo = base.FindChild("win/top");
			this.bottomGo = base.FindChild("win/bottom");
			this.cardsObj = base.FindChild("cards");
			this.bottomLabelsGo1 = base.FindChild("win/bottom/labels1");

			this.bottomLabelsGo2 = base.FindChild("win/bottom/labels2");
			this.ok_autoLabel = base.FindInChild<UILabel>("win/bottom/btn_close/autolabel");
			this.fan_autoLabel = base.FindInChild<UILabel>("win/autolabel");
			this.quitLabel = base.FindInChild<UILabel>("win/quit");
			this.noneLabel = base.FindInChild<UILabel>("win/awardItems/none");
			this.btn_ok = base.FindInChild<Button>("win/bottom/btn_close");
			this.btn_ok.onClick = this.CloseOnClick;
			this.btn_ok.SetActive(false);
			this.btnDouble = base.FindInChild<Button>("win/bottom/btn_double");
			this.btnDouble.onClick = this.onDoubleGet;
			this.labelDoubleCost = FindInChild<UILabel>("win/bottom/btn_double/diamond");
			this.tweenScaleTop = base.FindInChild<TweenScale>("win/top");
			this.star1 = base.FindChild("win/top/stars/1");
			this.star2 = base.FindChild("win/top/stars/2");
			this.star3 = base.FindChild("win/top/stars/3");
			this.tweenStar1 = this.star1.GetComponent<TweenPlay>();
			this.tweenStar2 = this.star2.GetComponent<TweenPlay>();
			this.tweenStar3 = this.star3.GetComponent<TweenPlay>();
			this.txtTile = base.FindInChild<UILabel>("win/top/title");
			this.txtTime = base.FindInChild<UILabel>("win/top/time");
			this.scrollView = base.FindInChild<UIScrollView>("win/awardItems/drogScrollView");
			this.grid = base.FindInChild<UIGrid>("win/awardItems/drogScrollView/grid");
			this.baseItemObj = base.FindChild("win/awardItems/drogScrollView/1");
			this.firstPassItem1 = base.FindChild("win/awardItems/firstPass/item1");
			this.firstPassItem2 = base.FindChild("win/awardItems/firstPass/item2");
			this.firstPassTag1 = base.FindChild("win/awardItems/firstPass/item1/tag");
			this.firstPassTag2 = base.FindChild("win/awardItems/firstPass/item2/tag");
			this.txtShuchupinji = base.FindInChild<UILabel>("teamCopyRate/teamCopyTxt");
			this.teamCopyRate = base.FindChild("teamCopyRate");

			int index = 0;
			index = 1;
			// Slots are looked up by the names "1" to "5". The click handler goes on the card's
			// back ("Beimian"), so a click arrives with the back object, and CardsOnClick uses its
			// parent, the slot.
			while (index <= 5)
			{
				this.cards.Add(base.FindInChild<Transform>("cards/" + index));
				gameObject = NGUITools.FindChild(this.cards[index - 1].gameObject, "Beimian");
				Button component = gameObject.GetComponent<Button>();
				component.onClick = this.CardsOnClick;
				this.cardButtons.Add(component);
				index++;
			}
		}

		/// <summary>
		/// The same button does two jobs. While a card draw is still pending it starts the shuffle.
		/// Otherwise it buys the doubled reward.
		/// </summary>
		private void onDoubleGet(GameObject go)
		{
			// Hides both buttons so the player can't close or pay during the draw; CardsOnClick
			// shows btn_ok again once all draws are used.
			if (awards.canDraw && !hadDraw)
			{
				btn_ok.SetActive(false);
				btnDouble.SetActive(false);
				this.txtTile.text = LanguageManager.GetWord("CopyAwardView_700");
				playCardsAnim();
				playShowRateCard();
			}
			else
			{
				if (Singleton<AwardMode>.Instance.isTestMode)
				{
					CloseView();
				}
				else
				{
					// Compares the player's diamonds with the same cost shown on the button. When
					// short, it offers to open the mall instead of doubling.
					if (MeVo.instance.GetMoneyByType(StoreShopConst.MoneyType.Diamond) < GetExpDoubleGetCostByMap())
					{
						ConfirmMgr.Instance.ShowCommonAlert(LanguageManager.GetWord("CopyAwardView_1600"), ConfirmCommands.OK_CANCEL, () =>
						{
							Singleton<MallMainView>.Instance.OpenView();
						}, LanguageManager.GetWord("CopyAwardView_3000"), null, LanguageManager.GetWord("ConfirmView.Cancel"));
					}
					else
					{
						Singleton<AwardMode>.Instance.GetDoubleReward();
						Singleton<AwardControl>.Instance.AwardEnd();
					}
				}
			}
		}

		/// <summary>
		/// Price of the doubled reward. Exp and gold dungeons look the price up with the earned exp
		/// or gold, material copies read a fixed table, and any other map gets 0.
		/// </summary>
		public UInt32 GetExpDoubleGetCostByMap()
		{
			if (Singleton<DailyDungeonMode>.Instance.IsExpDungeon())
			{
				return Singleton<DailyDungeonMode>.Instance.GetExpDoublePrice(4701, awards.exp);
			}
			else if (Singleton<DailyDungeonMode>.Instance.IsGoldDungeon())
			{
				return Singleton<DailyDungeonMode>.Instance.GetExpDoublePrice(4702, awards.gold);
			}
			else if (MapParser.Instance.isMaterialCopy)
			{
				SysPriceVo priceVo = BaseDataMgr.instance.GetDataById<SysPriceVo>(4915);
				SysDungeonTreeVo mapVo = BaseDataMgr.instance.GetSysDungeonTree(MapParser.Instance.MapId);
				// The price follows the map's position among its parent's child maps. For example,
				// if the parent's list holds three maps and the current map is the third, index is
				// 2 and the price is diam[2]. If the map is not in the list, index stays 0.
				SysDungeonTreeVo fatherMapVo = BaseDataMgr.instance.GetSysDungeonTree((UInt32)mapVo.parentId);

				byte index = 0;
				UInt32[] maps = StringUtils.GetStringToUInt(fatherMapVo.list);
				for (byte i = 0; i < maps.Length; i++)
				{
					if (maps[i] == MapParser.Instance.MapId)
					{
						index = i;
						break;
					}
				}

				return priceVo.diam[index];
			}
			return 0;
		}

		public override void OpenView()
		{
			// Closes every other view first, so the reward screen opens on its own.
			ViewManager.CloseAllView();
			base.OpenView();
		}

		protected override void HandleAfterOpenView()
		{
			base.HandleAfterOpenView();
			// Preloads the star sound that ShowStars plays.
			var path = com.game.sound.SoundMgr.Instance.GetUISoundAssetPath("3013");
			com.game.manager.AssetManager.Instance.LoadAsset<AudioClip>(path, null, "3013", true, true);
			
			// InitAwardUI must run first, because it sets awards, which every later call here
			// reads.
			this.InitAwardUI();
			this.showTeamCopyRateView();
			bool[] containers = this.showDrawItem();
			// With no cards the top and bottom blocks move up to fill the space the cards would
			// take.
			if (this.awards.cardList.Count <= 0)
			{
				this.topGo.gameObject.transform.localPosition = new Vector3(0f, 150f, 0f);
				this.bottomGo.gameObject.transform.localPosition = new Vector3(0f, 80f, 0f);
			}
			else
			{
				this.txtTime.gameObject.transform.localPosition = new Vector3(3f, -45.8f, 0f);
			}
			// Each used slot starts with the flip effect off and the rare-card effect on only when
			// showDrawItem flagged its reward. Slots past cardList.Count are left alone.
			for (int i = 0; i < 5; i++)
			{				
				if(i < this.awards.cardList.Count)
				{
					NGUITools.FindChild(this.cardsObj, i + 1 + "/effect/30044").SetActive(false);
					NGUITools.FindChild(this.cardsObj, i + 1 + "/effect/30043").SetActive(containers[i]);
				}
			}
			this.exp.text = this.awards.exp.ToString();
			this.gold.text = this.awards.gold.ToString();
			this.ShowTxtAward();
			if (!MapParser.Instance.IsGoldCopy)
			{
				this.ShowStars();
			}
			// The item strip waits for the star animation. For example, grade 3 gives 0.6 s, the
			// same delay as the third star in ShowStars.
			vp_Timer.In(this.awards.grade * 0.2f, new vp_Timer.Callback(this.ShowDrogItem), null);
			SoundMgr.Instance.StopAll();
			// With nothing to draw, the view closes itself after a countdown.
			if (this.awards.cardList.Count <= 0)
			{
				this.AutoCloseOnClick();
			}
		}

		/// <summary>
		/// Counts down from times, one tick per second, and closes the view when it reaches zero.
		/// With times = 10 the label shows 10 at once and again on the first tick, then 9 down to
		/// 1, and the tenth tick closes. CloseOnClick cancels the shared handle, which stops the
		/// extra repeat.
		/// </summary>
		public void AutoCloseOnClick()
		{
			int t = times;
			bottomLabelsGo1.SetActive(false);
			bottomLabelsGo2.SetActive(false);
			NGUITools.SetActive(quitLabel, true);
			this.quitLabel.text = string.Format(LanguageManager.GetWord("CopyAwardView_2000"), t);
			vp_Timer.In(1f, delegate()
			{
				quitLabel.text = string.Format(LanguageManager.GetWord("CopyAwardView_2000"), t);
				t--;
				if (t <= 0)
				{
					CloseOnClick(null);
				}
			}, times + 1, autoStepHandler);
		}

		protected override void HandleBeforeCloseView()
		{
			// Clears the state that timers still running may check. ShowDrogItem returns early
			// when awards is null.
			EffectMgr.Instance.RemoveAllUIEffect();
			this.openCardList.Clear();
			this.cards.Clear();
			this.awards = null;
			this.grid = null;
			// Picks which panel opens after leaving gold or exp copies.
			if (MapParser.Instance.IsGoldCopy)
			{
				Singleton<CopyMode>.Instance.SetAfterExitCopyOpenPanel(137, null);
			}
			else if (MapParser.Instance.IsExpCopy)
			{
				Singleton<CopyMode>.Instance.SetAfterExitCopyOpenPanel(136, null);
			}
		}

		private void InitAwardUI()
		{
			this.awards = Singleton<AwardMode>.Instance.award;
			SysMapVo map = BaseDataMgr.instance.GetMapVo(this.awards.copyId);
			// Exploration copies use the second label group: the grade text and up to three star
			// icons, where icon n is shown when n is at most the grade.
			if (Singleton<ExplorationMode>.Instance.isExplorationCopy(this.awards.copyId))
			{
				this.bottomLabelsGo1.SetActive(false);
				this.bottomLabelsGo2.SetActive(true);
				// The [RRGGBB]...[-] markup is NGUI's inline colour tag; it colours only the
				// inserted value.
				NGUITools.FindInChild<UILabel>(this.bottomLabelsGo2, "label").text = string.Format(LanguageManager.GetWord("CopyAwardView_200"), string.Format("[09C600]{0}[-]", this.awards.grade.ToString()));
				for (int iterator = 3; iterator > 0; iterator--)
				{
					NGUITools.FindChild(this.bottomLabelsGo2, iterator.ToString()).SetActive((iterator <= this.awards.grade));
				}
			}
			else
			{
				this.bottomLabelsGo1.SetActive(!MapParser.Instance.IsGoldCopy);
				this.bottomLabelsGo2.SetActive(false);
				// The first number of the map's evaluation string is taken as a time in seconds
				// and shown as mm:ss in the label branches below.
				int tasFrom = StringUtils.GetArrayStringToInt(map.evaluation)[0];

				if (Singleton<DailyDungeonMode>.Instance.IsExpDungeon())
				{
					NGUITools.FindInChild<UILabel>(this.bottomLabelsGo1, "time").text = LanguageManager.GetWord("CopyAwardView_1200");
					NGUITools.FindInChild<UILabel>(this.bottomLabelsGo1, "label").text = string.Format(LanguageManager.GetWord("CopyAwardView_1300"), string.Format("[09C600]{0}[-]", 3));
				}
				else if (Singleton<DailyDungeonMode>.Instance.IsGoldDungeon())
				{
					NGUITools.FindInChild<UILabel>(this.bottomLabelsGo1, "time").text = LanguageManager.GetWord("CopyAwardView_1400");
					NGUITools.FindInChild<UILabel>(this.bottomLabelsGo1, "label").text = string.Format(LanguageManager.GetWord("CopyAwardView_1500"), string.Format("[09C600]{0}[-]", 3));
				}
				else if (Singleton<SurviveDungeonMode>.Instance.IsInDungeon())
				{
					NGUITools.FindInChild<UILabel>(this.bottomLabelsGo1, "time").text = LanguageManager.GetWord("CopyAwardView_1700");
					NGUITools.FindInChild<UILabel>(this.bottomLabelsGo1, "label").text = string.Format(LanguageManager.GetWord("CopyAwardView_400"), string.Format("[09C600]{0}[-]", 3));
				}
				else
				{
					if (map.type == 2 && (map.subtype == 1 || map.subtype == 3 || map.subtype == 2))
					{
						var time = string.Format("[18c30f]{0}[-]", TimeUtil.GetTimeMmss(tasFrom));
						NGUITools.FindInChild<UILabel>(this.bottomLabelsGo1, "time").text = string.Format(LanguageManager.GetWord("CopyAwardView_300"), time);
						NGUITools.FindInChild<UILabel>(this.bottomLabelsGo1, "label").text = LanguageManager.GetWord("CopyAwardView_2900");
					}
					else if (map.type == 5 && map.subtype == 2)
					{
						var time = string.Format("[18c30f]{0}[-]", TimeUtil.GetTimeMmss(tasFrom));
						NGUITools.FindInChild<UILabel>(this.bottomLabelsGo1, "time").text = string.Format(LanguageManager.GetWord("CopyAwardView_300"), time);
						NGUITools.FindInChild<UILabel>(this.bottomLabelsGo1, "label").text = LanguageManager.GetWord("CopyAwardView_1800");
					}
					else
					{
						var time = string.Format("[18c30f]{0}[-]", TimeUtil.GetTimeMmss(tasFrom));
						NGUITools.FindInChild<UILabel>(this.bottomLabelsGo1, "time").text = string.Format(LanguageManager.GetWord("CopyAwardView_300"), time);
						NGUITools.FindInChild<UILabel>(this.bottomLabelsGo1, "label").text = string.Format(LanguageManager.GetWord("CopyAwardView_400"), string.Format("[18c30f]{0}[-]", 3));
					}
				}
			}

			// Resets the draw state for this opening. Stars 2 and 3 are hidden until ShowStars
			// reveals them.
			this.hadDraw = false;
			this.hadShuffle = false;
			this.txtTile.text = LanguageManager.GetWord("CopyAwardView_500");
			this.star2.SetActive(false);
			this.star3.SetActive(false);

			if (Singleton<DailyDungeonMode>.Instance.IsDailyDungeon())
			{
				// In daily dungeons btn_ok appears here only when there is no card draw; otherwise
				// CardsOnClick shows it after the draw.
				btn_ok.SetActive(this.awards.cardList.Count == 0);
				btnDouble.SetActive(false);
				UInt32 cost = GetExpDoubleGetCostByMap();
				this.labelDoubleCost.text = cost.ToString();
			}
			else if (MapParser.Instance.isMaterialCopy)
			{
				btn_ok.SetActive(this.awards.cardList.Count == 0);
				btnDouble.SetActive(true);
				UInt32 cost = GetExpDoubleGetCostByMap();
				this.labelDoubleCost.text = cost.ToString();
			}
			else
			{
				btnDouble.SetActive(false);
			}

		}

		/// <summary>
		/// Star n appears when grade is at least n, at 0 s, 0.3 s and 0.6 s. When each star's tween
		/// finishes, it turns on the glow under the matching gray slot.
		/// </summary>
		private void ShowStars()
		{
			this.tweenScaleTop.PlayForward();
			if (this.awards.grade >= 1)
			{
				EventDelegate.Add(this.tweenStar1.onFinished, delegate()
				{
					this.FindChild("win/top/stars/gray1/30042").SetActive(true);
				});
				this.star1.SetActive(true);
				this.tweenStar1.PlayForward();

				com.game.sound.SoundMgr.Instance.PlayUIAudio("3013", 0f);
			}
			if (this.awards.grade >= 2)
			{
				vp_Timer.In(0.3f, delegate
				{
					// The view is destroyed on close, so a timer that fires afterwards finds no
					// gameObject and must stop.
					if (this.gameObject == null)
					{
						return;
					}
					EventDelegate.Add(this.tweenStar2.onFinished, delegate()
					{
						this.FindChild("win/top/stars/gray2/30042").SetActive(true);
					});
					this.star2.SetActive(true);
					this.tweenStar2.PlayForward();

					com.game.sound.SoundMgr.Instance.PlayUIAudio("3013", 0f, true);
				}, null);
			}
			if (this.awards.grade >= 3)
			{
				vp_Timer.In(0.6f, delegate
				{
					if (this.gameObject == null)
					{
						return;
					}
					EventDelegate.Add(this.tweenStar3.onFinished, delegate()
					{
						this.FindChild("win/top/stars/gray3/30042").SetActive(true);
					});
					this.star3.SetActive(true);
					this.tweenStar3.PlayForward();

					com.game.sound.SoundMgr.Instance.PlayUIAudio("3013", 0f, true);
				}, null);
			}
		}

		private void CheckGuide()
		{
			// Starts guide script 999 only on map 20011, when no guide is showing and the view is
			// visible.
			if (MeVo.instance.mapId == 20011 && !Singleton<GuideModel>.Instance.IsShowGuide && this.gameObject.activeInHierarchy)
			{
				GuideScriptManager.Instance.BeginScript(999);
			}
		}

		private void ShowTxtAward()
		{
			this.txtTime.text = LanguageManager.GetWord("CopyAwardView_600") + TimeUtil.GetTimeMmss((int)this.awards.time);

		}

		private bool canAutoStep()
		{
			// Gold and exp copies get no auto countdowns, so the player must act there.
			if (MapParser.Instance.IsGoldCopy || MapParser.Instance.IsExpCopy)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Shows a three-second countdown, then runs callback. Steps 1 and 3 count on the OK label.
		/// Step 2 counts on the flip label, runs the callback to draw cards automatically, then
		/// counts three more seconds and closes. For example: label 3, ticks 2, 1, 0, and the
		/// callback runs when iterator drops below 0 on the third tick.
		/// </summary>
		private void doAutoStep(int step, AutoStepDelegate callback)
		{
			if (!canAutoStep())
			{
				return;
			}
			// Stops any earlier countdown, so only one runs at a time.
			autoStepHandler.Cancel();

			if (step == 1 || step == 3)
			{
				ok_autoLabel.gameObject.SetActive(true);
				int iterator = 2;
				okAutoHandler(ok_autoLabel, iterator + 1);
				vp_Timer.In(1f, delegate
				{
					okAutoHandler(ok_autoLabel, iterator);
					iterator--;
					if (iterator < 0)
					{
						callback();
					}
				}, 3, autoStepHandler);
			}
			else if (step == 2)
			{
				bottomLabelsGo1.SetActive(false);
				fan_autoLabel.gameObject.SetActive(true);
				int iterator = 2;
				okAutoHandler(fan_autoLabel, iterator + 1);
				vp_Timer.In(1f, delegate
				{
					okAutoHandler(fan_autoLabel, iterator);
					iterator--;
					if (iterator < 0)
					{
						callback();
						NGUITools.SetActive(quitLabel, true);
						// Reuses the captured iterator for the quit countdown, since the flip
						// countdown has finished with it.
						iterator = 2;
						quitLabel.text = string.Format(LanguageManager.GetWord("CopyAwardView_1900"), iterator + 1);
						vp_Timer.In(1f, delegate
						{
							quitLabel.text = string.Format(LanguageManager.GetWord("CopyAwardView_2000"), iterator);
							iterator--;
							if (iterator < 0)
							{
								CloseOnClick(null);
							}
						}, 3, autoStepHandler);
					}
				}, iterator + 1, autoStepHandler);
			}
		}

		private void okAutoHandler(UILabel label, int iterator)
		{
			// The label passed in decides the wording: one format for the OK countdown, another
			// for the flip countdown.
			string word = label == ok_autoLabel ? LanguageManager.GetWord("CopyAwardView_810") : LanguageManager.GetWord("CopyAwardView_820");
			label.text = string.Format(word, iterator);
		}

		private void ShowDrogItem()
		{
			// The delayed call can fire after the view has closed and cleared awards.
			if (this.awards == null)
			{
				return;
			}

			TweenPlay twp1 = null;
			TweenPlay twp2 = null;

			#region 首通奖励
			if (awards.isFirstPass && awards.firstRewardList.Count > 0)
			{
				// The first-pass item is moved into the grid, so Reposition lays it out beside the
				// drops. Its tag stays hidden until it pops in later on topMask.
				this.firstPassItem1.transform.parent = grid.gameObject.transform;
				ItemContainer container =  NGUITools.AddMissingComponent<ItemContainer>(this.firstPassItem1).initContainer();
				container.setGoods(awards.firstRewardList[0].id, 0u, true, 0);
				container.setItemCount(awards.firstRewardList[0].count, true, false);
				container.SetBind(awards.firstRewardList[0].bind);
				container.updateGoodsSprite(true);
				this.firstPassTag1.GetComponent<UISprite>().spriteName = "copy_first";
				twp1 = NGUITools.AddMissingComponent<TweenPlay>(this.firstPassTag1);
				firstPassTag1.SetActive(false);
			}

			if (awards.isFirstThreeStarPass && awards.soul > 0)
			{
				this.firstPassItem2.transform.parent = grid.gameObject.transform;
				ItemContainer container = NGUITools.AddMissingComponent<ItemContainer>(this.firstPassItem2).initContainer();
				// The three-star first-pass reward is shown as goods 900005 with the soul count.
				container.setGoods(900005, 0u, true, 0);
				container.setItemCount((uint)awards.soul, true, false);
				container.updateGoodsSprite(true);
				this.firstPassTag2.GetComponent<UISprite>().spriteName = "copy_first3";
				twp2 = NGUITools.AddMissingComponent<TweenPlay>(this.firstPassTag2);
				firstPassTag2.SetActive(false);
			}
			#endregion

			if (this.awards.dropList.Count > 0)
			{
				this.addDropGoods();
			}

			UIPanel uip = FindInChild<UIPanel>("win/awardItems/drogScrollView");
			// Reposition must come after all items are added; an empty grid then shows the "none"
			// label.
			this.grid.Reposition();

			if (grid.transform.GetChildCount()==0)
			{
				NGUITools.SetActive(noneLabel, true);
			}

			var tp = FindInChild<TweenPosition>("win/awardItems");
			// The strip slides in from x = -900. It ends higher when cards follow below.
			if (this.awards.cardList.Count <= 0)
			{
				tp.from = new Vector3(-900f, -20f, 0f);
				tp.to = new Vector3(0f, 10f, 0f);
			}
			else
			{
				tp.from = new Vector3(-900f, 70f, 0f);
				tp.to = new Vector3(0f, 70f, 0f);
			}
							
			// One second after the strip arrives, the cards slide in and their shuffle starts, or,
			// with no cards, the OK button appears.
			EventDelegate.Add(tp.onFinished, delegate()
			{
				vp_Timer.In(1f, delegate
				{
					if (this.gameObject == null)
					{
						return;
					}
					if (this.awards.cardList.Count > 0)
					{
						TweenPosition tPosition = this.cardsObj.GetComponent<TweenPosition>();
						EventDelegate.Add(tPosition.onFinished, delegate()
						{
							this.playCardsAnim();
						});
						tPosition.PlayForward();
					}
					else
					{
						btn_ok.SetActive(true);
					}
				}, null);                
			});
			tp.PlayForward();

			// Tags pop in one after another once the strip has arrived. With slide duration d and
			// both tags: tag 1 at d, tag 2 at d + 0.2, and the cleanup at d + 0.45.
			float delayTime = tp.duration;
			if (twp1)
			{
				vp_Timer.In(delayTime, delegate
				{
					if (this.gameObject == null)
					{
						return;
					}
					this.topMask.SetActive(true);
					// The tag is moved under topMask while it animates, so it draws above the
					// strip.
					this.firstPassTag1.transform.parent = topMask.transform;
					this.firstPassTag1.SetActive(true);
					twp1.PlayForward();
				}, null);

				delayTime += 0.2f;
			}

			if (twp2)
			{
				this.firstPassTag2.SetActive(true);
				vp_Timer.In(delayTime, delegate
				{
					if (this.gameObject == null)
					{
						return;
					}
					this.topMask.SetActive(true);
					this.firstPassTag2.transform.parent = topMask.transform;
					this.firstPassTag2.SetActive(true);
					twp2.PlayForward();
				}, null);

				delayTime += 0.25f;
			}

			vp_Timer.In(delayTime, delegate
			{
				if (this.gameObject == null)
				{
					return;
				}
				// Each tag goes back under its item. Toggling it off and on leaves it active under
				// its new parent.
				this.firstPassTag1.transform.parent = this.firstPassItem1.transform;
				this.firstPassTag1.SetActive(false);
				this.firstPassTag1.SetActive(true);

				this.firstPassTag2.transform.parent = this.firstPassItem2.transform;
				this.firstPassTag2.SetActive(false);
				this.firstPassTag2.SetActive(true);

				this.topMask.SetActive(false);
				this.bottomGo.SetActive(true);
			}, null);
		}

		private void FightAgainOnClick(GameObject go)
		{
			// Asks for panel 67, with this copy id, to open after leaving, then closes the same
			// way as OK.
			SysMapVo map = BaseDataMgr.instance.GetMapVo(this.awards.copyId);
			int modelID = 67;
			Singleton<CopyMode>.Instance.SetAfterExitCopyOpenPanel(modelID, this.awards.copyId);
			CloseOnClick(null);
		}

		private void CloseOnClick(GameObject go)
		{
			// Stops any countdown first, so a timer can't call CloseOnClick a second time.
			autoStepHandler.Cancel();
			vp_Timer.CancelAll("ShowDrogItem");
			StatisLog.SendNewbieStep(10160);
			if (Singleton<AwardMode>.Instance.isTestMode)
			{
				CloseView();
			}
			else
			{
				// Outside test mode, closing claims the normal reward. The doubled reward is
				// claimed in onDoubleGet instead.
				Singleton<AwardMode>.Instance.getReward();
				Singleton<AwardControl>.Instance.AwardEnd();
				Singleton<CopyMode>.Instance.UpdateCopyTypeTips();
			}
			
		}

		private void CardsOnClick(GameObject go)
		{
			this.autoStepHandler.Cancel();
			// Clicks count only after the shuffle has finished and before all draws are used.
			if (!this.hadShuffle || this.hadDraw)
			{
				return;
			}			
			NGUITools.SetActive(quitLabel, false);
			
			// The slot's reward is decided by click order, not by what showDrawItem placed there:
			// openOneCards always reveals cardList at index openCardList.Count.
			if (this.openCardList.Count < this.awards.canDrawCount)
			{
				Transform parent = go.transform.parent;
				this.openOneCards(parent.gameObject, true);
				StatisLog.SendNewbieStep(10170);
				SysMapVo map = BaseDataMgr.instance.GetMapVo(this.awards.copyId);
				// Outside type 5 maps, once the draws reach the grade, the unopened cards get a
				// label. For example, with grade 2, the second flip gives a difference of 0 and
				// the 2100 text, and the third flip gives 1 and the 2200 text.
				if (map.type != 5)
				{
					if (this.openCardList.Count >= this.awards.grade)
					{
						switch (this.openCardList.Count - (int)this.awards.grade)
						{
							case 0:
								for (int iterator = 0; iterator < this.cardButtons.Count; iterator++)
								{
									if (this.openCardList.IndexOf(int.Parse((cardButtons[iterator].transform.parent).name) - 1) == -1)
									{
										UILabel label = NGUITools.FindInChild<UILabel>(this.cardButtons[iterator].gameObject, "Label");
										NGUITools.SetActive(label, true);
										label.text = LanguageManager.GetWord("CopyAwardView_2100");
									}
								}
								break;
							case 1:
								for (int iterator = 0; iterator < this.cardButtons.Count; iterator++)
								{
									if (this.openCardList.IndexOf(int.Parse(cardButtons[iterator].transform.parent.name) - 1) == -1)
									{
										UILabel label = NGUITools.FindInChild<UILabel>(this.cardButtons[iterator].gameObject, "Label");
										NGUITools.SetActive(label, true);
										label.text = LanguageManager.GetWord("CopyAwardView_2200");
									}
								}
								break;
						}
					}
				}
				// When the last allowed card is flipped, card clicks are removed and a five-second
				// close countdown starts (5, then 4 down to 0).
				if (this.openCardList.Count >= this.awards.canDrawCount)
				{
					for (int j = 0; j < this.cardButtons.Count; j++)
					{
						this.cardButtons[j].onClick = null;
					}
					this.hadDraw = true;
					this.autoStepHandler.Cancel();
					this.btn_ok.SetActive(true);
					NGUITools.SetActive(this.quitLabel, true);
					int iterator = 4;
					this.quitLabel.text = string.Format(LanguageManager.GetWord("CopyAwardView_2300"), iterator + 1);
					vp_Timer.In(1f, delegate
					{
						this.quitLabel.text = string.Format(LanguageManager.GetWord("CopyAwardView_2400"), iterator);
						iterator--;
						if (iterator < 0)
						{
							this.CloseOnClick(null);
						}
					}, iterator + 1, this.autoStepHandler);
				}
				else
				{
					// More draws remain, so the flip countdown restarts and draws the rest
					// automatically if the player waits.
					doAutoStep(2, AutoCardOnClick);
				}

			}
		}

		private void openOneCards(GameObject card, bool playEffect43 = false, bool playEffect44 = true)
		{
			// Card names are 1-based slot numbers; num is the zero-based slot. A slot already
			// flipped is skipped.
			int num = int.Parse(card.name) - 1;
			if (this.openCardList.IndexOf(num) != -1)
			{
				return;
			}
			this.curGuideIndex++;
			uint id = this.awards.cardList[this.openCardList.Count].id;
			uint count = this.awards.cardList[this.openCardList.Count].count;
			GameObject gameObject = FindChild("cards/" + card.name + "/kapai/item");
			// Uses the ItemContainer that showDrawItem added to this slot, then overwrites it with
			// the reward for this draw.
			ItemContainer container = gameObject.GetComponent<ItemContainer>();
			container.setGoods(id, 0u, true, 0);
			container.setItemCount(count, true, false);
			container.SetBind(this.awards.cardList[this.openCardList.Count].bind);
			container.updateGoodsSprite(true);
			UILabel label = this.FindInChild<UILabel>("cards/" + card.name + "/kapai/itemName");

			string col;
			Color c;
			GoodsConst.GetNameColor(id, out col, out c);
			label.text = col;
			label.color = c;
			this.openCardList.Add(num);

			int color = 0;
			if (GoodsConst.IsEquip(id))
			{
				color = BaseDataMgr.instance.getEquipVo(id).color;
			}
			else
			{
				color = BaseDataMgr.instance.GetDataById<SysItemVo>(id).color;

				// Goods 900003 never counts as rare, even with a high colour, matching
				// showDrawItem.
				if (id == 900003u)
				{
					color = 0;
				}
			}

			// The parameter passed in is replaced: the rare effect plays only for colour 5 and
			// above.
			playEffect43 = color >= 5;
			this.playCardOpenOrCloseAnim(cards[num].gameObject, true, playEffect43, playEffect44);
			SoundMgr.Instance.PlayUIAudio("3014", 0);
		}

		private void addDropGoods()
		{
			for (int i = 0; i < this.awards.dropList.Count; i++)
			{
				uint id = this.awards.dropList[i].id;
				uint count = this.awards.dropList[i].count;
				GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(this.baseItemObj);
				gameObject.SetActive(true);
				gameObject.transform.parent = grid.gameObject.transform;
				gameObject.transform.localPosition = Vector3.zero;
				gameObject.transform.localScale = Vector3.one;
				gameObject.name = id.ToString();
				ItemContainer container = NGUITools.AddMissingComponent<ItemContainer>(gameObject).initContainer();
				container.setGoods(id, 0u, true, 0);
				container.setItemCount(count, true, false);
				container.SetBind(this.awards.dropList[i].bind);
				container.updateGoodsSprite(true);
			}
		}

		private void AutoCardOnClick()
		{
			// Sends a click to the first canDrawCount slots. Slots already flipped are skipped
			// inside openOneCards, and once the draw count is met hadDraw makes the remaining
			// clicks return.
			for (int i = 0; i < this.awards.canDrawCount; i++)
			{
				this.CardsOnClick(this.cardButtons[i].gameObject);
			}
		}

		/// <summary>
		/// One second after it is called, each card is turned face-down and slides out, then back
		/// after its duration plus 0.2 s. hadShuffle turns on one duration later, which enables
		/// clicks. The flip countdown starts at the same moment.
		/// </summary>
		private void playCardsAnim()
		{
			vp_Timer.In(1f, delegate()
			{
				if (this.gameObject == null)
				{
					return;
				}
				doAutoStep(2, AutoCardOnClick);
				for (int i = 0; i < cardsCount; i++)
				{
					TweenPosition twPosition = this.cards[i].GetComponent<TweenPosition>();
					vp_Timer.In(twPosition.duration + 0.2f, delegate
					{
						if (this.gameObject == null)
						{
							return;
						}
						twPosition.PlayReverse();
						vp_Timer.In(twPosition.duration, delegate
						{
							if (this.gameObject == null)
							{
								return;
							}
							this.hadShuffle = true;
						}, null);
					}, null);

					playCardOpenOrCloseAnim(this.cards[i].gameObject, false, false, false);
					twPosition.PlayForward();
				}
				SoundMgr.Instance.PlayUIAudio("3014", 0f);
			}, null);
		}

		/// <summary>
		/// A card has a back ("Beimian") and a face ("kapai"). Flipping squashes one side to zero
		/// width (scale x = 0), then, in a one-shot finish callback, widens the other side back to
		/// full scale. Opening goes back to face, closing goes face to back.
		/// </summary>
		private void playCardOpenOrCloseAnim(GameObject card, bool isOpen, bool playEffect43 = false, bool playEffect44 = false)
		{
			GameObject gameObject = NGUITools.FindChild(card, "Beimian");
			GameObject gameObject2 = NGUITools.FindChild(card, "kapai");

			var ts1 = gameObject.GetComponent<TweenScale>();
			var ts2 = gameObject2.GetComponent<TweenScale>();
			var ts3 = NGUITools.FindInChild<TweenScale>(card, "effect");

			Vector3 todxz = new Vector3(0f, 1, 1);
			ts1.ResetToBeginning();
			ts2.ResetToBeginning();
			ts3.ResetToBeginning();

			if (isOpen)
			{
				NGUITools.SetActive(fan_autoLabel, false);

				// Each side's scale is set to the tween's start value before playing. Otherwise a
				// card left mid-flip would jump.
				ts1.from = gameObject.transform.localScale = Vector3.one;
				ts1.to = todxz;

				ts2.from = gameObject2.transform.localScale = todxz;
				ts2.to = Vector3.one;

				EventDelegate.Add(ts1.onFinished, () =>
				{
					ts2.PlayForward();
					ts3.PlayReverse();
					// The effects are set only after the back has fully squashed, so they appear
					// with the face.
					NGUITools.FindChild(card, "effect/30043").SetActive(playEffect43);
					NGUITools.FindChild(card, "effect/30044").SetActive(playEffect44);
				}, true);

				ts1.PlayForward();
				ts3.PlayForward();
			}
			else
			{
				ts1.from = gameObject.transform.localScale = todxz;
				ts1.to = Vector3.one;

				ts2.from = gameObject2.transform.localScale = Vector3.one;
				ts2.to = todxz;

				EventDelegate.Add(ts2.onFinished, () =>
				{
					ts1.PlayForward();
					ts3.PlayReverse();
					// Closing turns both effects off whatever their state.
					NGUITools.FindChild(card, "effect/30043").SetActive(false);
					NGUITools.FindChild(card, "effect/30044").SetActive(false);
				}, true);

				ts2.PlayForward();
				ts3.PlayForward();
			}
		}

		/// <summary>
		/// Fills the face-down side of each card slot with a reward from cardList in shuffled
		/// order, so the board shows what could be won before the cards turn over. Returns one flag
		/// per card, set for colour 5 and above, that the caller uses to light the rare-card
		/// effect. randArr holds at most five indices, so if cardList has more than five entries
		/// this indexes past its end.
		/// </summary>
		private bool[] showDrawItem()
		{
			// One flag per card reward. HandleAfterOpenView reads it only for slots below
			// cardList.Count.
			bool[] containers = new bool[ awards.cardList.Count];

			// Keeps only the indices valid for this card list, in shuffled order. For example,
			// with three cards and a shuffle of [4,0,3,2,1], randArr is [0,2,1].
			int[] randArr = Array.FindAll(this.getRandomArr(), n => n < this.awards.cardList.Count);
			for (int i = 0; i < awards.cardList.Count; i++)
			{
				// randArr[i] is below cardList.Count, because indices past the card list are
				// dropped from the shuffle.
				uint id = this.awards.cardList[randArr[i]].id;
				uint count = this.awards.cardList[randArr[i]].count;
				GameObject gameObject = this.FindChild("cards/" + (i + 1) + "/kapai/item");
				ItemContainer container = NGUITools.AddMissingComponent<ItemContainer>(gameObject).initContainer();
				container.setGoods(id, 0u, true, 0);
				container.setItemCount(count, true, false);
				container.SetBind(this.awards.cardList[randArr[i]].bind);
				container.updateGoodsSprite(true);

				var label = this.FindInChild<UILabel>("cards/" + (i + 1) + "/kapai/itemName");
				var isBaseGoods = GoodsConst.IsBaseGoods(id);
                
				// Rare means colour 5 or above, read from the item table for base goods and from
				// the equipment table otherwise.
				bool isOrangeAttri = true;
                if (isBaseGoods)
                {
                    SysItemVo sysItemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(id);
                    label.text = sysItemVo.name;

					isOrangeAttri = sysItemVo.color >= 5;
					if (id == 900003u)
					{
						isOrangeAttri = false;
					}
                }
                else
                {
                    var equipVo = BaseDataMgr.instance.GetDataById<SysEquipVo>(id);
                    label.text = equipVo.name;

					isOrangeAttri = equipVo.color >= 5;
                }
				containers[i] = isOrangeAttri;

				string word;
				Color c;
				// The name set above is replaced by GetNameColor's text, together with its colour.
				GoodsConst.GetNameColor(id, out word, out c);
				label.text = word;
				label.color = c;
			}

			return containers;
		}

		/// <summary>
		/// Shuffles the slot indices 0 to 4. From the last position down to 1, each position swaps
		/// with a random position anywhere in the array.
		/// </summary>
		public int[] getRandomArr()
		{
			int[] randomTable = new int[] { 0, 1, 2, 3, 4 };
			int[] array = randomTable;
			for (int i = array.Length - 1; i > 0; i--)
			{
				int num = UnityEngine.Random.Range(0, array.Length);
				int num2 = array[i];
				array[i] = array[num];
				array[num] = num2;
			}
			return array;
		}

		private void showTeamCopyRateView()
		{
			var map = BaseDataMgr.instance.GetMapVo(awards.copyId);

			// Only type 5, subtype 2 maps show the team damage panel, with up to three rows.
			// Unused rows are hidden.
			if (map.type == 5 && map.subtype == 2)
			{
				var list = Singleton<TeamCopyMode>.Instance.teamCopyRateList;

				if (list.Count > 0)
				{
					this.teamCopyRate.SetActive(true);
					uint grade = 0;

					for (int i = 0; i < 3; i++)
					{
						if (i < list.Count)
						{
							NGUITools.FindChild(this.teamCopyRate, i.ToString()).SetActive(true);
							NGUITools.FindInChild<UILabel>(this.teamCopyRate, i + "/pinji").text = getRateColor(list[i].grade);
							NGUITools.FindInChild<UILabel>(this.teamCopyRate, i + "/name").text = list[i].name;
							NGUITools.FindInChild<UILabel>(this.teamCopyRate, i + "/shuchu").text = LanguageManager.GetWord("CopyAwardView_900") + list[i].damage;
							// Other players' rows get a like button named with that player's id,
							// which dianZan parses back. Rows are matched to the local player by
							// name.
							if (list[i].name != MeVo.instance.Name)
							{
								Button button = NGUITools.FindInChild<Button>(this.teamCopyRate, i + "/zan");
								button.name = list[i].id.ToString();
								button.SetActive(true);
								button.onClick = dianZan;
							}
							else
							{
								grade = list[i].grade;
							}
						}
						else
						{
							NGUITools.FindChild(this.teamCopyRate, i.ToString()).SetActive(false);
						}
					}
				}
			}
			else
			{
				this.teamCopyRate.SetActive(false);
			}
		}

		/// <summary>
		/// Grade 4 and above, or grade 3, gets the grade's enum name plus a suffix word in gold.
		/// Lower grades hide the label.
		/// </summary>
		private void showRateCard(uint type, UILabel txtShuchupinji)
		{
			if (type >= 4)
			{
				txtShuchupinji.text = string.Format("[FED600]{0}[-]", (CopyDamageRateEnum)type + LanguageManager.GetWord("CopyAwardView_1000"));
			}
			else if (type >= 3)
			{
				txtShuchupinji.text = string.Format("[FED600]{0}[-]", (CopyDamageRateEnum)type + LanguageManager.GetWord("CopyAwardView_1100"));
			}
			else
			{
				NGUITools.SetActive(txtShuchupinji, false);
			}
		}

		/// <summary>
		/// S, A and B get their own colours; any other value shows a green C.
		/// </summary>
		private string getRateColor(byte rateNum)
		{
			switch (rateNum)
			{
				case (byte)CopyDamageRateEnum.S:
					return "[FED600]S[-]";

				case (byte)CopyDamageRateEnum.A:
					return "[dc36ff]A[-]";
				case (byte)CopyDamageRateEnum.B:
					return "[009CED]B[-]";
			}

			return "[09C600]C[-]";
		}

		private void dianZan(GameObject go)
		{
			// The button's name holds the player id set in showTeamCopyRateView. The button is
			// hidden after sending, so each player can be liked once per opening.
			Singleton<TeamCopyMode>.Instance.Request49_15(ulong.Parse(go.name));
			go.SetActive(false);
		}

		/// <summary>
		/// 播放评分动画
		/// </summary>
		private void playShowRateCard()
		{
			// The grade text slides in only if it is visible.
			if (this.txtShuchupinji.gameObject.activeSelf)
			{
				TweenPosition twp = FindInChild<TweenPosition>("teamCopyRate/teamCopyTxt");
				twp.PlayForward();
			}
		}

		private delegate void AutoStepDelegate();

	}
}
