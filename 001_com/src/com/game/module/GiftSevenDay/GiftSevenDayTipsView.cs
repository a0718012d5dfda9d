/*
 * A pop-up that lists the items of one seven-day reward record for the player's job. OpenView
 * stores the record and title, anchors the pop-up beside the clicked object when one is given, and
 * then opens the view. Init wires both the mask and the close button to CloseView.
 * HandleAfterOpenView rebuilds the item grid on each showing. It reuses children named by index
 * under get/items and clones child 0 as the template for any extra items.
 */
using System.Collections.Generic;
using UnityEngine;
using com.game.data;
using com.game.module.test;
using com.game.vo;

namespace com.game.module.GiftSevenDay
{
	internal class GiftSevenDayTipsView : BaseView<GiftSevenDayTipsView>
	{
		public override bool isDestroy
		{
			get
			{
				return true;
			}
		}

		public override string url
		{
			get
			{
				return "UI/GiftSevenDay/GiftSevenDayTipsView.assetbundle";
			}
		}

		public override ViewLayer layerType
		{
			get
			{
				return ViewLayer.TopUILabyer;
			}
		}

		public override bool IsAdaptive
		{
			get
			{
				return true;
			}
		}

		public void OpenView(SysSevenDayRewardVo vo, GameObject container, string title)
		{
			if (container != null)
			{
				// Places the pop-up half a unit left of the container. When the container is null,
				// no position is set here.
				base.SetClickWorldPos(container.transform.position.x - 0.5f, container.transform.position.y);
			}
			this.vo = vo;
			this.title = title;
			base.OpenView();
		}

		protected override void Init()
		{
			this.FindInChild<UIWidgetContainer>("mask").onClick = delegate(GameObject e)
			{
				base.CloseView();
			};
			this.btn_close = this.FindInChild<Button>("btn_close");
			this.grid = this.FindInChild<UIGrid>("get/items");
			((UIWidgetContainer)this.btn_close).onClick = new UIWidgetContainer.VoidDelegate(this.OnCloseClick);
		}

		protected override void HandleAfterOpenView()
		{
			this.FindInChild<UILabel>("huoyue").text = this.title;
			// Hides every item from the previous showing first, so a shorter reward list leaves no
			// stale entries visible.
			using (List<GameObject>.Enumerator enumerator = this.games.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					GameObject oldItem = enumerator.Current;
					oldItem.SetActive(false);
				}
			}
			this.games.Clear();
			GameObject template = NGUITools.FindChild(this.gameObject, "get/items/0");
			NGUITools.AddMissingComponent<ItemContainer>(template);
			// The reward table is indexed by job minus one, so job 1 reads reward[0]. Each inner
			// array gives the value passed to setGoods at [0] and the amount shown at [1].
			uint[][] rewards = this.vo.reward[MeVo.instance.job - 1];
			for (int i = 0; i < rewards.Length; i++)
			{
				uint[] reward = rewards[i];
				GameObject existing;
				GameObject item;
				ItemContainer itemContainer;
				// Reuses the child named by this index when it exists, otherwise clones the
				// template under the same parent. Renaming the clone to the index lets the next
				// showing find it again.
				if ((existing = NGUITools.FindChild(this.gameObject, "get/items/" + i)) != null)
				{
					item = existing;
					itemContainer = existing.GetComponent<ItemContainer>();
				}
				else
				{
					item = NGUITools.AddChild(template.transform.parent.gameObject, template);
					itemContainer = NGUITools.AddMissingComponent<ItemContainer>(item);
				}
				item.name = i.ToString();
				itemContainer.initContainer();
				itemContainer.setGoods(reward[0], 0u, true, 0);
				NGUITools.FindInChild<UILabel>(item, "num").text = reward[1].ToString();
				itemContainer.updateGoodsSprite(true);
				item.SetActive(true);
				this.games.Add(item);
			}
			// Runs after all items are active, so the grid lays out the final set of items.
			this.grid.Reposition();
		}

		private void OnCloseClick(GameObject obj)
		{
			base.CloseView();
		}

		public Button btn_close;

		public UIGrid grid;

		private SysSevenDayRewardVo vo;

		private List<GameObject> games = new List<GameObject>();

		private string title;
	}
}
