/*
 * Shows a timed challenge panel with two parts: a scrolling list of the stages in the player's
 * current group on the left, and on the right a countdown, the last stage's name and reward, a
 * progress slider and an effect. Init finds the widgets and reads the price table once. Each open,
 * and each data update with UPDATE_CODE_1, runs UpdateLeft and then UpdateRight, because
 * UpdateRight reads challengeTypeList, which UpdateLeft fills. A one-second vp_Timer with the id
 * "SetTimeValue" redraws the countdown. Closing the view cancels that timer and destroys the
 * loaded effect.
 */
using System;
using System.Collections.Generic;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.map;
using com.game.module.SystemData;
using com.game.module.test;
using com.game.Public;
using com.game.Public.Confirm;
using com.game.utils;
using com.game.vo;
using Proto;
using PCustomDataType;
using UnityEngine;

namespace Com.Game.Module.LimitTimeChallenge
{
	public class LimitTimeChallengeView : BaseView<LimitTimeChallengeView>
	{
		private UIScrollView scrollview;

		private UIGrid grid;

		private GameObject item;

		private GameObject modelContainer;

		private UILabel lab_time;

		private UILabel lab_rewardname;

		private UILabel lab_levelname;

		private UILabel lab_slidertxt;

		private Button btn_c;

		private Button btn_addTime;

		/// <summary>
		/// Pool of row objects. Index 0 is the template row from the prefab, hidden in Init.
		/// UpdateLeft clones more rows as a group needs them and never removes any.
		/// </summary>
		private List<GameObject> items;

		private UISlider slider;

		private UIArrowScrollMove ScrollArrow;

		private ItemAsynCreater itemCreat;

		/// <summary>
		/// Diamond cost for each purchase of extra time, indexed by the count of purchases so far.
		/// </summary>
		private uint[] prices;

		private List<SysUnlimitedChallenge> challengeTypeList;

		/// <summary>
		/// Map of the row that is switched on, parsed from that row's name. btn_c changes scene to
		/// this map.
		/// </summary>
		private uint mapID;

		/// <summary>
		/// Effect instance parented under modelContainer. A new load replaces it, and
		/// HandleBeforeCloseView destroys it.
		/// </summary>
		private GameObject model;

		public override string url
		{
			get
			{
				return "UI/LimitTimeChallenge/LimitTimeChallengeView.assetbundle";
			}
		}

		public override ViewLayer layerType
		{
			get
			{
				return ViewLayer.MiddleLayer;
			}
		}

		public override int panelID
		{
			get
			{
				return 0x152;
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
			base.FindInChild<Button>("btn_close").onClick = delegate(GameObject o)
			{
				this.CloseView();
			};
			this.items = new List<GameObject>();
			this.scrollview = base.FindInChild<UIScrollView>("left/ScrollView");
			this.grid = base.FindInChild<UIGrid>("left/ScrollView/Grid");
			this.item = base.FindChild("left/ScrollView/Grid/item");
			this.item.SetActive(false);
			this.items.Add(this.item);
			this.lab_time = base.FindInChild<UILabel>("right/time");
			this.lab_rewardname = base.FindInChild<UILabel>("right/goodsname");
			this.lab_levelname = base.FindInChild<UILabel>("right/levelname");
			this.lab_slidertxt = base.FindInChild<UILabel>("right/slider/txt");
			UILabel lab_rewardname = this.lab_rewardname;
			UILabel lab_levelname = this.lab_levelname;
			UILabel lab_slidertxt = this.lab_slidertxt;
			// The chained assignment blanks all four labels, so no prefab text shows before
			// UpdateRight fills them.
			string text = this.lab_time.text = string.Empty;
			lab_slidertxt.text = text;
			lab_levelname.text = text;
			lab_rewardname.text = text;
			this.btn_c = base.FindInChild<Button>("right/btn_c");
			this.btn_c.onClick = delegate(GameObject o)
			{
				Singleton<MapMode>.Instance.changeScene(this.mapID, false, 0f, 0f, 0u, null);
			};
			this.btn_addTime = base.FindInChild<Button>("right/btn_addTime");
			this.btn_addTime.onClick = new UIWidgetContainer.VoidDelegate(this.onAddTime);
			this.modelContainer = base.FindChild("right/modelContainer");
			this.slider = base.FindInChild<UISlider>("right/slider");
			// itemCreat.itemList is kept in step with items, because the scroll arrow is built
			// from itemCreat.
			this.itemCreat = this.grid.gameObject.AddMissingComponent<ItemAsynCreater>();
			this.itemCreat.itemList.Add(this.item);
			this.ScrollArrow = base.FindChild("left/scrollmove").AddMissingComponent<UIArrowScrollMove>().Init(this.scrollview.gameObject, this.itemCreat);
			this.ScrollArrow.autoHideBtn = false;
			this.prices = BaseDataMgr.instance.GetDataById<SysPriceVo>(0x133du).diam;
		}

		protected override void HandleAfterOpenView()
		{
			this.UpdateLeft();
			this.UpdateRight();
		}

		private void onAddTime(GameObject go)
		{
            byte count = Singleton<LimitTimeChallengeMode>.Instance.DungeonUnlimitChallengeMsg.count;
			// Clamps the index to the last price once the count runs past the table. For example,
			// with 3 prices and count 5, index 2 is used.
			uint cost = this.prices[count >= this.prices.Length ? this.prices.Length - 1 : count];
			ConfirmMgr.Instance.ShowCommonAlert2(string.Format(LanguageManager.GetWord("LimitTimeChallengeView_700"), cost), "LTC_BUY_TIME", new ClickCallback(Singleton<LimitTimeChallengeControl>.Instance.BuyTime), string.Empty, null, string.Empty);
		}

		protected override void HandleBeforeCloseView()
		{
			// Stops the repeating countdown, so it never writes to labels of a view that isDestroy
			// marks for destruction.
			vp_Timer.CancelAll("SetTimeValue");
			UnityEngine.Object.Destroy(this.model);
		}

		public override void RegisterUpdateHandler()
		{
			Singleton<LimitTimeChallengeMode>.Instance.dataUpdated += new DataUpateHandler(this.DataUpdated);
		}

		public override void CancelUpdateHandler()
		{
			Singleton<LimitTimeChallengeMode>.Instance.dataUpdated -= new DataUpateHandler(this.DataUpdated);
		}

		public void DataUpdated(object sender, int code)
		{
			if (code == Singleton<LimitTimeChallengeMode>.Instance.UPDATE_CODE_1)
			{
				this.UpdateLeft();
				this.UpdateRight();
			}
		}

		private void UpdateLeft()
		{
			DungeonUnlimitChallengeMsg_8_64 DungeonUnlimitChallengeMsg = Singleton<LimitTimeChallengeMode>.Instance.DungeonUnlimitChallengeMsg;
			if (DungeonUnlimitChallengeMsg.group == 0)
			{
				return;
			}
			// Keeps only the stage records whose group matches the server message; their order
			// sets the row order.
			this.challengeTypeList = BaseDataMgr.instance.GetDataListByType<SysUnlimitedChallenge>().FindAll((SysUnlimitedChallenge o) => o.group == DungeonUnlimitChallengeMsg.group);
			for (int i = 0; i < this.challengeTypeList.Count; i++)
			{
				GameObject gameObject = null;
				// Reuses an existing row where there is one, and otherwise clones the template and
				// records the clone in both lists.
				if (this.items.Count > i)
				{
					gameObject = this.items[i];
				}
				else
				{
					gameObject = NGUITools.AddChild(this.grid.gameObject, this.item);
					this.items.Add(gameObject);
					this.itemCreat.itemList.Add(gameObject);
				}
				this.SetItemVo(gameObject, this.challengeTypeList[i], DungeonUnlimitChallengeMsg.id);
				gameObject.SetActive(true);
			}
			// The last two decimal digits of the current id pick the row. For example, id 1203
			// selects row 3, and the arrow scrolls to position 4, which counts from 1.
			int num = Singleton<LimitTimeChallengeMode>.Instance.DungeonUnlimitChallengeMsg.id % 100;
			// Switching this toggle on fires OnStateChange, which sets mapID and whether btn_c is
			// enabled.
			this.items[num].GetComponent<UIToggle>().value = true;
			this.grid.Reposition();
			this.ScrollArrow.AutoMoveAppointedPosionY(num + 1);
		}

		private void OnStateChange(bool state)
		{
			if (state)
			{
				// SetItemVo writes the map id into the row's name.
				this.mapID = uint.Parse(UIToggle.current.name);
				SysUnlimitedChallenge sysUnlimitedChallenge = this.challengeTypeList.Find((SysUnlimitedChallenge o) => o.map == this.mapID);
				// The challenge button is only enabled when the selected row is the stage the
				// server reports as current.
				this.btn_c.isEnabled = (sysUnlimitedChallenge != null && Singleton<LimitTimeChallengeMode>.Instance.DungeonUnlimitChallengeMsg.id == sysUnlimitedChallenge.id);
			}
		}

		private void SetItemVo(GameObject obj, SysUnlimitedChallenge limit, ushort id)
		{
			UIToggle component = obj.GetComponent<UIToggle>();
			component.onStateChange = new UIToggle.OnStateChange(this.OnStateChange);
			obj.name = limit.map.ToString();
			// optionCanBeNone is allowed briefly so the toggle can be forced off; it is then
			// restored so the group always keeps one row selected.
			component.optionCanBeNone = true;
			component.value = false;
			component.optionCanBeNone = false;
			SysMapVo dataById = BaseDataMgr.instance.GetDataById<SysMapVo>(limit.map);
			SysMonsterVo dataById2 = BaseDataMgr.instance.GetDataById<SysMonsterVo>(limit.monster);
			NGUITools.FindInChild<UILabel>(obj, "grade").text = dataById.name;
			NGUITools.FindInChild<UILabel>(obj, "monstername").text = dataById2.name;
			NGUITools.FindInChild<UILabel>(obj, "monsterpoint").text = LanguageManager.GetWord("LimitTimeChallengeView_300") + dataById.fight_capacity;
			NGUITools.AddMissingComponent<MonsterContainer>(NGUITools.FindChild(obj, "monster")).Init(false).setMonster((uint)dataById2.id, ViewLayer.TopUILabyer, false, false);
			// With current id 1203, row 1204 shows the lock, row 1202 shows the finished mark, and
			// row 1203 shows neither. An id of 0 marks every row finished.
			NGUITools.SetActive(NGUITools.FindInChild<UISprite>(obj, "lock"), id != 0 && limit.id > id);
			NGUITools.SetActive(NGUITools.FindInChild<UISprite>(obj, "over"), id == 0 || limit.id < id);
			ItemContainer itemContainer = NGUITools.AddMissingComponent<ItemContainer>(NGUITools.FindChild(obj, "itemC")).initContainer();
			// More than one reward entry means one entry per job, indexed by job - 1. In each
			// entry, [0] is the goods id and [1] is the count.
			if (limit.reward.Length > 1)
			{
				itemContainer.setGoods(limit.reward[MeVo.instance.job - 1][0], 0u, true, 0);
				itemContainer.setItemCount(limit.reward[MeVo.instance.job - 1][1], true, false);
			}
			else
			{
				itemContainer.setGoods(limit.reward[0][0], 0u, true, 0);
				itemContainer.setItemCount(limit.reward[0][1], true, false);
			}
			itemContainer.updateGoodsSprite(true);
		}

		private void UpdateRight()
		{
			this.SetTimeValue();
			vp_Timer.CancelAll("SetTimeValue");
			// Redraws first at once, then after 1 s, repeating every second. The repeat count
			// equals the seconds left.
			vp_Timer.In(1f, new vp_Timer.Callback(this.SetTimeValue), Singleton<LimitTimeChallengeMode>.Instance.time - ServerTime.Instance.Timestamp, 1f, null);
			// The last record of the group drives the level name, the reward name and the effect.
			SysUnlimitedChallenge sysUnlimitedChallenge = this.challengeTypeList[this.challengeTypeList.Count - 1];
			SysMapVo dataById = BaseDataMgr.instance.GetDataById<SysMapVo>(sysUnlimitedChallenge.map);
			this.lab_levelname.text = dataById.name + LanguageManager.GetWord("LimitTimeChallengeView_200");
			if (sysUnlimitedChallenge.reward.Length > 1)
			{
				string text = string.Empty;
				if (GoodsConst.IsEquip(sysUnlimitedChallenge.reward[MeVo.instance.job - 1][0]))
				{
					text = BaseDataMgr.instance.GetDataById<SysEquipVo>(sysUnlimitedChallenge.reward[MeVo.instance.job - 1][0]).name;
				}
				else if (GoodsConst.IsBaseGoods(sysUnlimitedChallenge.reward[MeVo.instance.job - 1][0]))
				{
					text = BaseDataMgr.instance.GetDataById<SysItemVo>(sysUnlimitedChallenge.reward[MeVo.instance.job - 1][0]).name;
				}
				this.lab_rewardname.text = text;
			}
			else
			{
				string text = string.Empty;
				if (GoodsConst.IsEquip(sysUnlimitedChallenge.reward[0][0]))
				{
					text = BaseDataMgr.instance.GetDataById<SysEquipVo>(sysUnlimitedChallenge.reward[0][0]).name;
				}
				else if (GoodsConst.IsBaseGoods(sysUnlimitedChallenge.reward[0][0]))
				{
					text = BaseDataMgr.instance.GetDataById<SysItemVo>(sysUnlimitedChallenge.reward[0][0]).name;
				}
				this.lab_rewardname.text = text;
			}
			// An id of 0 is shown as full progress, count/count.
			if (Singleton<LimitTimeChallengeMode>.Instance.DungeonUnlimitChallengeMsg.id == 0)
			{
				this.slider.value = 1f;
				this.lab_slidertxt.text = this.challengeTypeList.Count + "/" + this.challengeTypeList.Count;
			}
			else
			{
				// For example, id 1203 in a group of 10 gives slider 0.3 and text "3/10".
				this.slider.value = (float)(Singleton<LimitTimeChallengeMode>.Instance.DungeonUnlimitChallengeMsg.id % 100) / (float)this.challengeTypeList.Count;
				this.lab_slidertxt.text = Singleton<LimitTimeChallengeMode>.Instance.DungeonUnlimitChallengeMsg.id % 100 + "/" + this.challengeTypeList.Count;
			}
			// The buy-time button stays visible only while purchases so far are fewer than the
			// number of prices.
			this.btn_addTime.SetActive(this.prices.Length > (int)Singleton<LimitTimeChallengeMode>.Instance.DungeonUnlimitChallengeMsg.count);
			if (sysUnlimitedChallenge.show_effect.Length > 1)
			{
				BatchLoader.LoadUnit("Effect/UI/" + sysUnlimitedChallenge.show_effect[MeVo.instance.job - 1] + ".assetbundle", null, new LoadAssetFinish<GameObject>(this.OpenEffectCreatedCallback));
				return;
			}
			BatchLoader.LoadUnit("Effect/UI/" + sysUnlimitedChallenge.show_effect[0] + ".assetbundle", null, new LoadAssetFinish<GameObject>(this.OpenEffectCreatedCallback));
		}

		private void SetTimeValue()
		{
			int num = Singleton<LimitTimeChallengeMode>.Instance.time - ServerTime.Instance.Timestamp;
			// Clamps to zero, so the label shows 00:00:00-style time instead of a negative value
			// once the deadline passes.
			if (num < 0)
			{
				num = 0;
			}
			string timeHhmmss = TimeUtil.GetTimeHhmmss2(num);
			this.lab_time.text = LanguageManager.GetWord("LimitTimeChallengeView_100") + timeHhmmss;
		}

		private void OpenEffectCreatedCallback(GameObject go)
		{
			// The load is asynchronous, so the view may already be gone. Unity's null check on the
			// destroyed object is false, and the new effect is discarded.
			if (!this.gameObject)
			{
				UnityEngine.Object.Destroy(go);
				return;
			}
			// Only one effect is kept, so a load from an earlier update is destroyed before the
			// new one replaces it.
			if (this.model != null)
			{
				UnityEngine.Object.Destroy(this.model);
			}
			this.model = go;
			NGUITools.SetLayer(go, LayerMask.NameToLayer("TopUI"));
			go.transform.parent = this.modelContainer.transform;
			go.transform.localPosition = Vector3.zero;
			go.transform.localScale = new Vector3(150f, 150f, 150f);
			go.SetActive(true);
		}
	}
}
