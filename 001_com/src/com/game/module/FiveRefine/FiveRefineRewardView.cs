/*
 * Shows the post-trial reward popup: up to three reward items, two text lines, a free-claim button
 * and a double-claim button that costs diamonds. Each OpenView overload fills the fields and then
 * calls the base OpenView. HandleAfterOpenView draws the popup from those fields, so they must be
 * set before the view opens. The button callbacks are the only link back to the caller, and
 * closing clears them. Closing can also quit the current copy and open a guide panel.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.com.game.consts;
using com.game;
using com.game.consts;
using com.game.data;
using com.game.Public.Confirm;
using com.game.module.test;
using com.game.module.Mall;
using com.game.module.DamageInfo;
using com.game.manager;
using com.game.sound;
using com.game.vo;
using Proto;
using UnityEngine;
using Com.Game.Module.Copy;

namespace Com.Game.Module.FiveRefine
{
	public class FiveRefineRewardView : BaseView<FiveRefineRewardView>
	{
		private List<ItemContainer> items;

		private Button btnFree;

		private Button btnDouble;

		private UIWidgetContainer btnClose;

		private GameObject none;

		private GameObject headGO;

		private GameObject winHeadGo;

		private GameObject star1;

		private GameObject star2;

		private GameObject star3;

		private TweenPlay tweenStar1;

		private TweenPlay tweenStar2;

		private TweenPlay tweenStar3;

		private TweenScale tweenScaleTop;

		private UIGrid grid;

		private UILabel txt1;

		private UILabel txt2;

		private string txt1Str;

		private string txt2Str;

		private List<PCustomDataType.PGoodsSimple> rewardList;

		private bool isShowBtnDamage = true;

		/// <summary>
		/// The diamond price of the double claim. DoubleOnClick compares it with the player's
		/// diamonds, and it is shown on the double button.
		/// </summary>
		private ulong doubleDiam;

		/// <summary>
		/// When above zero, HandleBeforeCloseView opens the UI guide with this id on close.
		/// </summary>
		private int panelId;

		private Action btnFreeCallBack;

		private Action btnDoubleCallback;

		public override string url
		{
			get
			{
				return "UI/FiveRefine/FiveRefineRewardView.assetbundle";
			}
		}

		public override ViewLayer layerType
		{
			get
			{
				return ViewLayer.MiddleLayer;
			}
		}

		public override ViewType viewType
		{
			get
			{
				return ViewType.NormalView;
			}
		}

		public override bool IsShowMoney
		{
			get
			{
				// The money bar is shown only while there are rewards to claim.
				if (rewardList != null && rewardList.Count > 0)
				{
					return true;
				}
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

		protected override void Init()
		{
			txt1 = FindInChild<UILabel>("top/txt1");
			txt2 = FindInChild<UILabel>("top/txt2");
			grid = FindInChild<UIGrid>("top/rank_up/body");
			items = new List<ItemContainer>();
			// Exactly three slots are bound, item1 to item3, so at most three rewards can ever be
			// displayed.
			for (int i = 1; i <= 3; i++)
			{
				ItemContainer itemContainer = NGUITools.AddMissingComponent<ItemContainer>(FindChild("top/rank_up/body/item" + i)).initContainer();
				items.Add(itemContainer);
			}
			btnClose = FindInChild<UIWidgetContainer>("mask");
			btnFree = FindInChild<Button>("top/rank_up/btn_danbei");
			btnDouble = FindInChild<Button>("top/rank_up/btn_duobei");
			headGO = FindChild("head");
			winHeadGo = FindChild("winHead");
			tweenScaleTop = FindInChild<TweenScale>("winHead");
			star1 = FindChild("winHead/stars/1");
			star2 = FindChild("winHead/stars/2");
			star3 = FindChild("winHead/stars/3");
			tweenStar1 = star1.GetComponent<TweenPlay>();
			tweenStar2 = star2.GetComponent<TweenPlay>();
			tweenStar3 = star3.GetComponent<TweenPlay>();
			headGO.SetActive(true);
			winHeadGo.SetActive(false);
			none = FindChild("top/none");
			none.SetActive(false);
			btnFree.onClick = FreeOnClick;
			btnDouble.onClick = DoubleOnClick;
		}

		private void FreeOnClick(GameObject go)
		{
			// The free callback runs only when there are rewards, but the view closes in every
			// case.
			if (rewardList != null && rewardList.Count > 0 && btnFreeCallBack != null)
			{
				btnFreeCallBack();
			}
			CloseView();
		}

		private void DoubleOnClick(GameObject go)
		{
			// When the player is short of diamonds, an alert offers the mall. The view stays open
			// and the double callback does not run.
			if (MeVo.instance.GetMoneyByType(StoreShopConst.MoneyType.Diamond) < doubleDiam)
			{
				ConfirmMgr.Instance.ShowCommonAlert(LanguageManager.GetWord("CopyAwardView_1600"), "OK_CANCEL", delegate
				{
					Singleton<MallMainView>.Instance.OpenView();
				}, LanguageManager.GetWord("CopyAwardView_3000"), null, LanguageManager.GetWord("ConfirmView.Cancel"));
			}
			else
			{
				if (btnDoubleCallback != null)
				{
					btnDoubleCallback();
				}
				CloseView();
			}
		}

		private void CloseOnClick(GameObject go)
		{
			if (btnFreeCallBack != null)
			{
				btnFreeCallBack();
			}
			CloseView();
		}

		protected override void HandleBeforeCloseView()
		{
			// Callbacks are dropped on close so each open has to supply its own.
			btnFreeCallBack = null;
			btnDoubleCallback = null;
			DamageInfoView.ClearCacheDamage();
			// The copy is left only when the map type is neither 1 nor SCENE; closing on an
			// ordinary scene map quits nothing.
			if (MapParser.Instance.MapVo.type != 1 && MapParser.Instance.MapVo.type != MapType.SCENE)
			{
				Singleton<CopyMode>.Instance.ApplyQuitCopy();
			}
			if (panelId > 0)
			{
				UIGuideConst.openByUIGuideID(panelId, null);
			}
		}

		protected override void HandleAfterOpenView()
		{
			// A null or empty string hides its label instead of showing a blank one.
			NGUITools.SetActive(txt1, !string.IsNullOrEmpty(txt1Str));
			NGUITools.SetActive(txt2, !string.IsNullOrEmpty(txt2Str));
			txt1.text = txt1Str;
			txt2.text = txt2Str;
			for (int i = 0; i < items.Count; i++)
			{
				// Slot i shows reward i. With two rewards, the third slot is hidden.
				if (i < rewardList.Count)
				{
					items[i].SetActive(true);
					uint id = rewardList[i].id;
					items[i].setGoods(id, 0u, true);
					items[i].setItemCount(rewardList[i].count);
					items[i].SetBind(rewardList[i].bind);
					items[i].updateGoodsSprite();
					NGUITools.FindInChild<UILabel>(items[i].gameObject, "name").text = BaseDataMgr.instance.getGoodsVo(id).name;
				}
				else
				{
					items[i].SetActive(false);
				}
			}
			grid.Reposition();
			btnFree.SetActive(true);
			// With no rewards, the double button is hidden and the "none" placeholder is shown;
			// the free button stays visible either way.
			if (rewardList.Count > 0)
			{
				btnDouble.SetActive(true);
				none.SetActive(false);
				FindInChild<UILabel>("top/rank_up/btn_duobei/reward/num").text = doubleDiam.ToString();
			}
			else
			{
				btnDouble.SetActive(false);
				none.SetActive(true);
			}
		}

		public void OpenView(DungeonTrialRewardMsg_8_42 msg)
		{
			rewardList = msg.goods;
			// [09C600] ... [-] is an NGUI colour tag that wraps the energy cost in green.
			txt1Str = LanguageManager.GetWord("FiveRefineRewardView_500") + "[09C600]" + msg.info.energyCost + "[-]";
			// The wave count turns green once wave reaches waveSum and red before that; for
			// example 2/3 is red and 3/3 is green.
			string text = ((msg.info.wave >= msg.info.waveSum) ? "[09C600]" : "[FF0001]");
			txt2Str = LanguageManager.GetWord("FiveRefineRewardView_600") + text + msg.info.wave + "/" + msg.info.waveSum + "[-]";
			uint num = 0u;
			for (int i = 0; i < rewardList.Count; i++)
			{
				num += rewardList[i].count;
			}
			SysPriceVo dataById = BaseDataMgr.instance.GetDataById<SysPriceVo>(4702u);
			// The price is the summed item counts divided by diam[0], rounded half away from zero;
			// for example counts 30 + 20 = 50 with diam[0] = 20 give 2.5, which becomes 3
			// diamonds.
			doubleDiam = (ulong)Math.Round(num / (float)dataById.diam[0], MidpointRounding.AwayFromZero);
			btnFreeCallBack = delegate
			{
				// Free claim sends reward type 0 and double claim sends type 1, both through
				// FiveRefineMode.GetReward.
				Singleton<FiveRefineMode>.Instance.GetReward(0);
			};
			btnDoubleCallback = delegate
			{
				Singleton<FiveRefineMode>.Instance.GetReward(1);
			};
			OpenView();
		}

		/// <summary>
		/// Callers from other modes supply their own texts, price and callbacks; nothing is derived
		/// from a server message here.
		/// </summary>
		public void OpenView(List<PCustomDataType.PGoodsSimple> rewardList, string txt1, string txt2, ulong doubleDiam, Action btnFreeCallBack, Action btnDoubleCallback, bool isShowBtnDamage = true)
		{
			this.rewardList = rewardList;
			this.btnFreeCallBack = btnFreeCallBack;
			this.btnDoubleCallback = btnDoubleCallback;
			txt1Str = txt1;
			txt2Str = txt2;
			this.isShowBtnDamage = isShowBtnDamage;
			this.doubleDiam = doubleDiam;
			OpenView();
		}

		/// <summary>
		/// Star 1 plays at once, star 2 after 0.3 s and star 3 after 0.6 s; a grade of 0 only plays
		/// the header scale. When a star's tween finishes, it activates the effect object under its
		/// gray slot.
		/// </summary>
		private void ShowStars(int grade)
		{
			tweenScaleTop.PlayForward();
			if (grade >= 1)
			{
				EventDelegate.Add(tweenStar1.onFinished, delegate
				{
					FindChild("winHead/stars/gray1/30042").SetActive(true);
				});
				star1.SetActive(true);
				tweenStar1.PlayForward();
				SoundMgr.Instance.PlayUIAudio("3013");
			}
			if (grade >= 2)
			{
				vp_Timer.In(0.3f, delegate
				{
					EventDelegate.Add(tweenStar2.onFinished, delegate
					{
						FindChild("winHead/stars/gray2/30042").SetActive(true);
					});
					star2.SetActive(true);
					tweenStar2.PlayForward();
					SoundMgr.Instance.PlayUIAudio("3013", 0f, true);
				});
			}
			if (grade >= 3)
			{
				vp_Timer.In(0.6f, delegate
				{
					EventDelegate.Add(tweenStar3.onFinished, delegate
					{
						FindChild("winHead/stars/gray3/30042").SetActive(true);
					});
					star3.SetActive(true);
					tweenStar3.PlayForward();
					SoundMgr.Instance.PlayUIAudio("3013", 0f, true);
				});
			}
		}
	}
}
