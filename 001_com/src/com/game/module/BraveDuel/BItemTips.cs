/*
 * Shows a tooltip panel for a duel item. The constructor caches the panel's widgets and starts the
 * panel hidden. Show fills in the item's details and the cost for the given count. The use button
 * passes the item to BraveDuelMode and closes the panel.
 */
namespace com.game.module.BraveDuel
{
	using com.game.data;
	using com.game.module.test;
	using UnityEngine;

	internal class BItemTips
	{
		private GameObject gameObject;
		private UILabel labV0;
		private UILabel labV1;
		private UILabel labNum;
		private UILabel labDesc;
		private UILabel labName;
		private UISprite spIcon;
		private Button wc;
		public BItemTips(GameObject obj)
		{
			GameObject parent = obj;
			this.gameObject = parent;
			// The panel starts hidden; only Show makes it visible, and the close button hides it
			// again.
			parent.SetActive(false);
			NGUITools.FindInChild<Button>(parent, "btn_close").onClick = delegate (GameObject o) {
			    parent.SetActive(false);
			};
			this.labV0 = NGUITools.FindInChild<UILabel>(parent, "need/v0");
			this.labV1 = NGUITools.FindInChild<UILabel>(parent, "need/v1");
			this.labNum = NGUITools.FindInChild<UILabel>(parent, "item/num");
			this.labDesc = NGUITools.FindInChild<UILabel>(parent, "desc");
			this.labName = NGUITools.FindInChild<UILabel>(parent, "name");
			this.spIcon = NGUITools.FindInChild<UISprite>(parent, "item/icon");
			this.wc = NGUITools.FindInChild<Button>(parent, "btn_use");
		}

		public void Show(SysBraveDuelItemVo vo, int num)
		{
			this.labDesc.text = vo.use;
			this.spIcon.SetItemIcon(vo.icon);
			this.labNum.text = num.ToString();
			this.labName.text = vo.name;
			// The cost arrays are read from the end. With three entries, a count of 1 reads index
			// 2 and a count of 3 reads index 0. A count of 0 or less reads the last entry, the
			// same as a count of 1.
			if (num <= 0)
			{
			this.labV0.text = vo.honor[vo.honor.Length - 1].ToString();
			this.labV1.text = vo.diam[vo.diam.Length - 1].ToString();
			}
			else
			{
				this.labV0.text = vo.honor[vo.honor.Length - num].ToString();
				this.labV1.text = vo.diam[vo.diam.Length - num].ToString();
			}
		    this.wc.isEnabled = (num > 0);
			// This handler is reassigned on every Show, so a click always uses the item shown
			// last.
			this.wc.onClick = delegate(GameObject o) {
				this.OnClick((byte)vo.id);	
			};
			this.gameObject.SetActive(true);
		}

		private void OnClick(byte id)
		{
		    Singleton<BraveDuelMode>.Instance.UseItem(id, false);
			this.gameObject.SetActive(false);
		}
	}
}
