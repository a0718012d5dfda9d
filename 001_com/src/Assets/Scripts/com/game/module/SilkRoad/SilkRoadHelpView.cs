/*
 * Lets the player ask an online friend for help with one unfinished crate. Open stores the silk
 * road record and opens the view. After opening, setItems lists up to three eligible crates and
 * setFreinds fills the friend grid. Toggles on crates and friends set posSelect and friendSelect.
 * onHelp sends ForHelp only when both are set, then closes the view. Clear resets both selections,
 * so a reopened view starts with none chosen.
 */
using com.game.consts;
using Com.Game.Module.Friend;
using com.game.module.test;
using com.game.Public.Message;
using com.game.utils;
using com.game.vo;
using System.Collections.Generic;
using UnityEngine;
namespace Assets.Scripts.com.game.module.SilkRoad
{
	internal class SilkRoadHelpView : BaseView<SilkRoadHelpView>
	{
		public SilkRoadHelpView()
		{
			// -1 means no crate is chosen yet; onHelp checks for it.
			this.posSelect = -1;
		}

		public override string url
		{
			get
			{
				return "UI/SilkRoad/SilkRoadHelpView.assetbundle";
			}
		}

		public override bool isDestroy
		{
			get
			{
				return true;
			}
		}

		public override ViewLayer layerType
		{
			get
			{
				return ViewLayer.MiddleLayer;
			}
		}

		public override void Clear()
		{
			base.Clear();
			this.vo = null;
			this.friendSelect = 0UL;
			this.posSelect = -1;
		}

		protected override void Init()
		{
			this.FindInChild<Button>("btnHelp").onClick = new UIWidgetContainer.VoidDelegate(this.onHelp);
			this.gridFriends = this.FindInChild<UIGrid>("friends");
			this.goFriendsTemplate = this.FindChild("friends/0");
			this.items = this.FindChild("items");
			this.FindInChild<Button>("btnClose").onClick = delegate (GameObject o)
			{
				this.CloseView();
			};
		}

		private void onHelp(GameObject go)
		{
			// Role id 0 and pos -1 are the unset values that Clear writes back.
			if (this.friendSelect == 0UL || this.posSelect == -1)
			{
				MessageManager.Show(LanguageManager.GetWord("SilkRoadHelpView_100"), MessageManager.ShowType.NORMAL);
				return;
			}
			Singleton<SilkRoadControl>.Instance.ForHelp(this.friendSelect, (byte)this.posSelect);
			this.CloseView();
		}

		protected override void HandleAfterOpenView()
		{
			this.setItems();
			this.setFreinds();
		}

		private void setFreinds()
		{
			List<PCustomDataType.PRelationInfo> friendsList = Singleton<FriendMode>.Instance.friendsList;
			List<PCustomDataType.PRelationInfo> list = new List<PCustomDataType.PRelationInfo>();
			foreach (PCustomDataType.PRelationInfo pRelationInfo in friendsList)
			{
				if (pRelationInfo.isOnline != 0)
				{
					list.Add(pRelationInfo);
				}
			}
			int count = list.Count;
			int childCount = this.gridFriends.transform.childCount;
			// num is the larger of online friends and existing rows. With 2 online and 4 rows,
			// rows 2 and 3 are hidden. With 5 online and 3 rows, rows 0-2 are refilled and rows 3
			// and 4 are cloned from the template.
			int num = (count <= childCount) ? childCount : count;
			for (int i = 0; i < num; i++)
			{
				if (i + 1 > count)
				{
					this.gridFriends.transform.GetChild(i).gameObject.SetActive(false);
				}
				else if (i + 1 > childCount)
				{
					// New rows copy the first grid child, which Init saved as the template.
					GameObject go = NGUITools.AddChild(this.gridFriends.gameObject, this.goFriendsTemplate);
					this.setFriendInfo(go, list[i]);
				}
				else
				{
					this.setFriendInfo(this.gridFriends.transform.GetChild(i).gameObject, list[i]);
				}
			}
		}

		private void setFriendInfo(GameObject go, PCustomDataType.PRelationInfo info)
		{
			Friend friend = NGUITools.AddMissingComponent<Friend>(go);
			friend.init();
			friend.setInfo(info);
			go.GetComponent<UIToggle>().onStateChange = new UIToggle.OnStateChange(this.onFriend);
		}

		/// <summary>
		/// Only a toggle turning on changes the choice, so turning one off leaves the last friend
		/// selected.
		/// </summary>
		private void onFriend(bool state)
		{
			if (state)
			{
				this.friendSelect = UIToggle.current.gameObject.GetComponent<Friend>().info.roleId;
			}
		}

		private void setItems()
		{
			int num = 0;
			// vo must be set by Open before the view opens, or this throws.
			for (int i = 0; i < this.vo.boxes.Count; i++)
			{
				PCustomDataType.PSilkRoadsBox pbox = this.vo.boxes[i];
				// A crate is eligible when nowNum is still below num and isHelp is 0.
				if (pbox.nowNum < pbox.num && pbox.isHelp == 0 && num < 3)
				{
					this.setItemInfo(this.items.transform.GetChild(num).gameObject, pbox);
					num++;
				}
			}
			// At most three crate slots exist; unused ones are hidden. When more than three crates
			// are eligible, only the first three are listed.
			for (int j = num; j < 3; j++)
			{
				this.items.transform.GetChild(j).gameObject.SetActive(false);
			}
		}

		private void setItemInfo(GameObject go, PCustomDataType.PSilkRoadsBox box)
		{
			go.SetActive(true);
			// The pos is stored as the object name so onItem can read it back, and it must parse
			// as an sbyte.
			go.name = box.pos.ToString();
			go.GetComponent<UIToggle>().onStateChange = new UIToggle.OnStateChange(this.onItem);
			ItemContainer itemContainer = NGUITools.AddMissingComponent<ItemContainer>(NGUITools.FindChild(go, "icon"));
			itemContainer.initContainer();
			itemContainer.setGoods(box.goodsId, 0u, true, 0);
			itemContainer.setItemCount(box.num, true, false);
			itemContainer.updateGoodsSprite(true);
			string text;
			string colorName;
			GoodsConst.GetNameColor(box.goodsId, out text, out colorName);
			NGUITools.FindInChild<UILabel>(go, "name").text = ColorUtils.GetColorText(colorName, text);
			// Only the name text is used for the reward; its colour is dropped.
			GoodsConst.GetNameColor(box.reward.id, out text, out colorName);
			NGUITools.FindInChild<UILabel>(go, "reward").text = text + "×" + box.reward.count;
		}

		private void onItem(bool state)
		{
			if (state)
			{
				this.posSelect = sbyte.Parse(UIToggle.current.gameObject.name);
			}
		}

		internal void Open(PCustomDataType.PSilkRoads vo)
		{
			this.vo = vo;
			base.OpenView();
		}

		public override void OpenView()
		{
		}

		private PCustomDataType.PSilkRoads vo;

		private UIGrid gridFriends;

		private GameObject goFriendsTemplate;

		private GameObject items;

		private ulong friendSelect;

		private sbyte posSelect;
	}
}
