/*
 * Shows the spend-and-get-back entries of the activity whose id is ActivityId, taken from
 * ActivityMode.ListGiftReturn. It refreshes on open and whenever ActivityMode raises
 * UPDATE_GIFT_RETURN. Grid children are reused by index: missing rows are cloned from the first
 * row, which is also the template, and surplus rows are hidden. Each row is named after its
 * entry's pos, and its claim button reads that name to tell ActivityMode which entry to claim.
 */
using com.game.consts;
using com.game.module.test;
using com.game.utils;
using PCustomDataType;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace com.game.module.Activity
{
	internal class GiftReturnView : BaseView<GiftReturnView>
	{
		/// <summary>
		/// Must be set before the view opens or refreshes. If no entry has this id, the rows stay
		/// unchanged.
		/// </summary>
		public uint ActivityId;

		private GameObject goTemplate;

		private UIGrid grid;

		public override ViewLayer layerType
		{
			get
			{
				return ViewLayer.NoneLayer;
			}
		}

		protected override void Init()
		{
			base.Init();
			this.goTemplate = base.FindChild("grid/0");
			this.grid = base.FindInChild<UIGrid>("grid");
		}

		protected override void HandleAfterOpenView()
		{
			base.HandleAfterOpenView();
			this.update(Singleton<Com.Game.Module.Activity.ActivityMode>.Instance.ListGiftReturn);
		}

		public override void RegisterUpdateHandler()
		{
			base.RegisterUpdateHandler();
			Singleton<Com.Game.Module.Activity.ActivityMode>.Instance.dataUpdated += new DataUpateHandler(this.DataUpdated);
		}

		public override void CancelUpdateHandler()
		{
			base.CancelUpdateHandler();
			// Removes the handler added in RegisterUpdateHandler. Delegates of the same method on
			// the same instance compare equal, so the removal matches.
			Singleton<Com.Game.Module.Activity.ActivityMode>.Instance.dataUpdated -= new DataUpateHandler(this.DataUpdated);
		}

		public override void DataUpdated(object sender, int code)
		{
			base.DataUpdated(sender, code);
			if (sender == Singleton<Com.Game.Module.Activity.ActivityMode>.Instance && code == Com.Game.Module.Activity.ActivityMode.UPDATE_GIFT_RETURN)
			{
				this.update(Singleton<Com.Game.Module.Activity.ActivityMode>.Instance.ListGiftReturn);
			}
		}

		private void update(List<PCostReturnGift> list)
		{
			if (list == null)
			{
				return;
			}
			PCostReturnGift pCostReturnGift = list.Find((PCostReturnGift o) => o.id == this.ActivityId);
			if (pCostReturnGift == null)
			{
				return;
			}
			// Loops to the larger of the entry and child counts. With 3 entries and 5 children,
			// children 3 and 4 are hidden. With 6 entries and 4 children, two rows are cloned.
			int num = Math.Max(pCostReturnGift.list.Count, this.grid.transform.childCount);
			for (int i = 0; i < num; i++)
			{
				if (i >= pCostReturnGift.list.Count)
				{
					this.grid.transform.GetChild(i).gameObject.SetActive(false);
				}
				else if (i >= this.grid.transform.childCount)
				{
					GameObject go = NGUITools.AddChild(this.grid.gameObject, this.goTemplate);
					this.setInfo(go, pCostReturnGift.list[i]);
				}
				else
				{
					this.setInfo(this.grid.transform.GetChild(i).gameObject, pCostReturnGift.list[i]);
				}
			}
		}

		private void setInfo(GameObject go, PCostReturnGoods vo)
		{
			go.SetActive(true);
			// The claim button parses this name as a byte, so pos must lie in 0 to 255.
			go.name = vo.pos.ToString();
			string text;
			string text2;
			string text3;
			// Only the names are used. The shared third out value is discarded.
			GoodsConst.GetNameColor(vo.costId, out text, out text3);
			GoodsConst.GetNameColor(vo.returnId, out text2, out text3);
			NGUITools.FindInChild<UILabel>(go, "desc").text = string.Format(ColorUtils.GetColorText("[ffffff]", LanguageManager.GetWord("GiftReturnView_100")), new object[]
			{
				vo.costNum,
				ColorUtils.GetColorText("[5b3818]", text),
				vo.returnNum,
				ColorUtils.GetColorText("[5b3818]", text2)
			});
			Transform transform = NGUITools.FindInChild<Transform>(go, "items");
			// Only the first item slot shows the reward, the returnId good with count rewardNum.
			// All other slots are hidden.
			for (int i = 0; i < transform.childCount; i++)
			{
				GameObject gameObject = transform.GetChild(i).gameObject;
				if (i == 0)
				{
					ItemContainer itemContainer = NGUITools.AddMissingComponent<ItemContainer>(gameObject).initContainer();
					itemContainer.setGoods(vo.returnId, 0u, true, 0);
					itemContainer.setItemCount(vo.rewardNum, true, false);
					itemContainer.updateGoodsSprite(true);
				}
				else
				{
					gameObject.SetActive(false);
				}
			}
			Button btn = NGUITools.FindInChild<Button>(go, "btn_get");
			// Claiming is disabled when rewardNum is zero.
			btn.isEnabled = (vo.rewardNum != 0u);
			btn.onClick = delegate (GameObject o)
			{
				// Gets the pos from the button's parent name, which relies on btn_get being a
				// direct child of the row.
				Singleton<Com.Game.Module.Activity.ActivityMode>.Instance.GetGiftReturn(this.ActivityId, byte.Parse(o.transform.parent.name));
			};
		}
	}
}
