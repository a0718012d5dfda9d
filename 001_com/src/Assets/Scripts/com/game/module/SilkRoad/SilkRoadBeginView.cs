/*
 * Shows a role's silk road crates before loading starts and lets the player begin. Open stores the
 * role id and opens the view through the base class. After opening, and on each info update from
 * SilkRoadMode, updateInfo reads that role's record and fills five crate slots. It also sets the
 * description and the OK button by status. OK closes the view and sends the begin request through
 * SilkRoadControl.
 */
using com.game.module.test;
using com.game.Public.Rules;
using com.game.vo;
using System.Collections.Generic;
using UnityEngine;
namespace Assets.Scripts.com.game.module.SilkRoad
{
	internal class SilkRoadBeginView : BaseView<SilkRoadBeginView>
	{
		public SilkRoadBeginView()
		{
			this.listItems = new List<ItemContainer>();
		}

		public override string url
		{
			get
			{
				return "UI/SilkRoad/SilkRoadBeginView.assetbundle";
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

		protected override void Init()
		{
			this.FindInChild<Button>("btnClose").onClick = delegate (GameObject o)
			{
				this.CloseView();
			};
			this.btn = this.FindInChild<Button>("btnOK");
			this.btn.onClick = delegate (GameObject o)
			{
				this.CloseView();
				Singleton<SilkRoadControl>.Instance.BeginLoad();
			};
			this.labelDesc = this.FindInChild<UILabel>("info1/Label");
			this.labelDesc.text = string.Empty;
			// Slots are the children items/0 to items/4, and this count fixes how many boxes
			// setItem later reads.
			for (int i = 0; i < 5; i++)
			{
				ItemContainer itemContainer = NGUITools.AddMissingComponent<ItemContainer>(this.FindChild("items/" + i));
				itemContainer.initContainer();
				this.listItems.Add(itemContainer);
			}
			UIWidgetContainer widget = this.FindInChild<UIWidgetContainer>("rule");
			widget.onClick = delegate (GameObject o)
			{
				RulesView.instance.ShowWindow(141, null);
			};
		}

		public override void RegisterUpdateHandler()
		{
			Singleton<SilkRoadMode>.Instance.dataUpdatedWithParam += this.DataUpdatedWithParam;
		}

		public override void CancelUpdateHandler()
		{
			Singleton<SilkRoadMode>.Instance.dataUpdatedWithParam -= this.DataUpdatedWithParam;
		}

		/// <summary>
		/// Only UPDATE_INFO from SilkRoadMode is handled, and param must be a boxed ulong role id
		/// or the cast throws.
		/// </summary>
		private void DataUpdatedWithParam(object sender, int code, object param)
		{
			if (sender == Singleton<SilkRoadMode>.Instance && code == SilkRoadMode.UPDATE_INFO)
			{
				this.updateInfo((ulong)param);
			}
		}

		public override void Clear()
		{
			base.Clear();
			this.listItems.Clear();
			this.vo = null;
		}

		private void setCD(bool isCD = true)
		{
			this.labelDesc.text = ((!isCD) ? LanguageManager.GetWord("SilkRoadBeginView_200") : LanguageManager.GetWord("SilkRoadBeginView_100"));
			this.btn.isEnabled = !isCD;
		}

		private void updateInfo(ulong roleId)
		{
			this.vo = Singleton<SilkRoadMode>.Instance.GetInfo(roleId);
			// With no record for the role, the slots and text keep their previous contents.
			if (this.vo == null)
			{
				return;
			}
			// Status 3 disables OK and shows the _100 text; any other status enables OK with the
			// _200 text.
			this.setCD(this.vo.status == 3);
			this.setItem();
		}

		private void setItem()
		{
			for (int i = 0; i < this.listItems.Count; i++)
			{
				// vo.boxes must hold at least as many entries as there are slots (five), or this
				// index throws.
				PCustomDataType.PSilkRoadsBox psilkRoadsBox = this.vo.boxes[i];
				ItemContainer itemContainer = this.listItems[i];
				itemContainer.setGoods(psilkRoadsBox.goodsId, 0u, true, 0);
				itemContainer.setItemCount(psilkRoadsBox.num, true, false);
				itemContainer.updateGoodsSprite(true);
			}
		}

		protected override void HandleAfterOpenView()
		{
			this.updateInfo(this.roleId);
		}

		public void Open(ulong roleId)
		{
			this.roleId = roleId;
			base.OpenView();
		}

		/// <summary>
		/// Left empty so a plain OpenView does nothing; callers must use Open, which sets roleId
		/// before opening.
		/// </summary>
		public override void OpenView()
		{
		}

		private List<ItemContainer> listItems;

		private PCustomDataType.PSilkRoads vo;

		private Button btn;

		private ulong roleId;

		private UILabel labelDesc;
	}
}
