/*
 * Shows a tip with the player's medal and the next one, their attribute lists, and a button to
 * jump to another panel. Init builds nine star sprites in StarList and looks up the medal in
 * MeVo.instance.medalID. When that id is above zero, Init fills the title, stars and item icon,
 * then calls SetTargetAtts for the current medal and for the record's next id. When the id is
 * zero, Init hides the icon and stars. It then fills the current label from id 0, which shows the
 * fallback word when no SysMedal has that id, and fills the next label from the first SysMedal in
 * the data list. The OK button sends panel id 19 to openOtherView, which opens that panel after
 * closing all views, or closes this tip if the open check fails.
 */
using System.Collections.Generic;
using UnityEngine;
using com.game.module.test;
using com.game.consts;
using com.game.utils;
using com.game.vo;
using Assets.Scripts.com.game.consts;
using com.game.manager;
using Com.Game.Module.ClimbTower;
using com.game.data;

namespace com.game.module.Role.Tips
{
	internal class GotoTips_MedalView : BaseView<GotoTips_MedalView>
	{
		/// <summary>
		/// Holds the nine star sprites; SetStar indexes its itemList directly, so it must be filled
		/// in Init before SetStar runs.
		/// </summary>
		private ItemAsynCreater StarList;
		private UILabel lab_name;
		/// <summary>
		/// Shows the current medal's goods icon; it is hidden when the player has no medal.
		/// </summary>
		private ItemContainer item;
		
		public GotoTips_MedalView()
		{
		}
		
		public override string url
		{
			get
			{
				return "UI/Role/GotoTips_MedalView.assetbundle";
			}
		}
		
		public override ViewLayer layerType
		{
			get
			{
				return ViewLayer.TopUILabyer;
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
			this.FindInChild<Button>("btn_close").onClick = delegate(GameObject o)
			{
				this.CloseView();
			};
			this.FindInChild<Button>("btn").onClick = new UIWidgetContainer.VoidDelegate(this.OnOk);
			this.item = NGUITools.AddMissingComponent<ItemContainer>(base.FindChild("item")).initContainer();
			this.lab_name = this.FindInChild<UILabel>("title");
			this.StarList = NGUITools.AddMissingComponent<ItemAsynCreater>(base.FindChild("StarList"));
			this.StarList.itemTemplete = NGUITools.FindChild(this.StarList.gameObject, "star");
			// Nine stars are created here, matching the nine indices SetStar walks over; changing
			// one count without the other breaks the star row.
			for (int i = 0; i < 9; i++)
			{
				this.StarList.Add<UISprite>();
			}
			this.StarList.Reposition();
			UITable uitable = this.FindInChild<UITable>("panel/Table");
			if (MeVo.instance.medalID > 0u)
			{
				SysMedal dataById = BaseDataMgr.instance.GetDataById<SysMedal>(MeVo.instance.medalID);
				// The title text is coloured by the medal's colour value through
				// ColorUtils.GetEquipColor.
				this.lab_name.text = ColorUtils.GetEquipColor(dataById.color, dataById.name);
				this.SetStar(dataById.star);
				this.item.setTipsActive(false);
				this.item.setGoods(MeVo.instance.medalID, 0u, true, 0);
				this.item.updateGoodsSprite(true);
				// Passing null as labName marks this as the current medal, so SetTargetAtts
				// colours its requirement line blue.
				this.SetTargetAtts(MeVo.instance.medalID, NGUITools.FindInChild<UILabel>(uitable.gameObject, "attnow"), null);
				NGUITools.FindInChild<UILabel>(uitable.gameObject, "attnow").text = ColorConst.Color4Text(NGUITools.FindInChild<UILabel>(uitable.gameObject, "attnow").text);
				// The "next/sp" label is passed as labName, so the next medal's name is written
				// there and its requirement line keeps no blue tag.
				this.SetTargetAtts((uint)dataById.next, NGUITools.FindInChild<UILabel>(uitable.gameObject, "attnext"), NGUITools.FindInChild<UILabel>(uitable.gameObject, "next/sp"));
				NGUITools.FindInChild<UILabel>(uitable.gameObject, "attnext").text = string.Format("[a0a0a0]{0}[-]", NGUITools.FindInChild<UILabel>(uitable.gameObject, "attnext").text);
			}
			else
			{
				this.item.SetActive(false);
				this.StarList.gameObject.SetActive(false);
				// Players without a medal are shown the first SysMedal in the data list as their
				// next target.
				uint unikey = BaseDataMgr.instance.GetDataListByType<SysMedal>()[0].unikey;
				this.SetTargetAtts(0u, NGUITools.FindInChild<UILabel>(uitable.gameObject, "attnow"), null);
				NGUITools.FindInChild<UILabel>(uitable.gameObject, "attnow").text = ColorConst.Color4Text(NGUITools.FindInChild<UILabel>(uitable.gameObject, "attnow").text);
				this.SetTargetAtts(unikey, NGUITools.FindInChild<UILabel>(uitable.gameObject, "attnext"), NGUITools.FindInChild<UILabel>(uitable.gameObject, "next/sp"));
				NGUITools.FindInChild<UILabel>(uitable.gameObject, "attnext").text = string.Format("[a0a0a0]{0}[-]", NGUITools.FindInChild<UILabel>(uitable.gameObject, "attnext").text);
			}
			uitable.Reposition();
		}
		
		/// <summary>
		/// Lights the first star sprites and dims the rest; with star 4, indices 0 to 3 get star02
		/// and indices 4 to 8 get star01.
		/// </summary>
		private void SetStar(int star)
		{
			int i = 0;
			int num = 9;
			while (i < num)
			{
				UISprite component = this.StarList.itemList[i].GetComponent<UISprite>();
				if (i < star)
				{
					component.spriteName = "star02";
				}
				else
				{
					component.spriteName = "star01";
				}
				i++;
			}
		}
		
		private void OnOk(GameObject go)
		{
			this.openOtherView(19);
		}
		
		private void openOtherView(int panelId)
		{
			if (OpenLevelLimitManager.CheckOpenState(panelId, true))
			{
				ViewManager.CloseAllView(false, null);
				UIGuideConst.openByUIGuideID(panelId, null);
			}
			else
			{
				this.CloseView();
			}
		}
		
		/// <summary>
		/// Writes the medal's requirement, built from its SysThroughVo record and ClimbTowerMode's
		/// full name, followed by its attributes; labName tells the current medal (null) from the
		/// next one.
		/// </summary>
		private void SetTargetAtts(uint id, UILabel label, UILabel labName = null)
		{
			SysMedal dataById = BaseDataMgr.instance.GetDataById<SysMedal>(id);
			if (dataById == null)
			{
				label.text = LanguageManager.GetWord("GotoTips_MedalView_100");
			}
			else
			{
				uint[][] attr = dataById.attr;
				SysThroughVo dataById2 = BaseDataMgr.instance.GetDataById<SysThroughVo>((uint)dataById.through);
				string str = string.Format(LanguageManager.GetWord("GotoTips_MedalView_200"), ClimbTowerMode.Instance.GetFullName(dataById2));
				if (labName != null)
				{
					labName.text = dataById.name;
				}
				else
				{
					str = string.Format("[009CED]{0}[-]", str);
				}
				Dictionary<PropertyConst, uint> dictionary = new Dictionary<PropertyConst, uint>();
				dictionary[PropertyConst.att_p_min] = 0u;
				dictionary[PropertyConst.att_p_max] = 0u;
				dictionary[PropertyConst.att_m_min] = 0u;
				dictionary[PropertyConst.att_m_max] = 0u;
				dictionary[PropertyConst.att_min] = 0u;
				dictionary[PropertyConst.att_max] = 0u;
				string str2 = string.Empty;
				uint[][] array = attr;
				for (int i = 0; i < array.Length; i++)
				{
					uint[] array2 = array[i];
					PropertyConst id2 = (PropertyConst)array2[0];
					// Zero values are skipped, so they never appear in the range or in the
					// attribute lines.
					if (array2[1] != 0u)
					{
						// The six min/max ids are collected so that each pair prints as one range
						// line.
						if (id2 == PropertyConst.att_p_max || id2 == PropertyConst.att_p_min || id2 == PropertyConst.att_m_max || id2 == PropertyConst.att_m_min || id2 == PropertyConst.att_max || id2 == PropertyConst.att_min)
						{
							dictionary[id2] = array2[1];
						}
						else
						{
							str2 = str2 + VoUtils.RoleAttrFormat(id2, (ulong)array2[1], false, true, true, ":", string.Empty, string.Empty, false) + "\n";
						}
					}
				}
				string str3 = string.Empty;
				// Only the first non-zero pair is written, checked in the order physical, magic,
				// generic; the label uses the max id's name, with the values shown as min-max.
				if (dictionary[PropertyConst.att_p_max] != 0u || dictionary[PropertyConst.att_p_min] != 0u)
				{
					str3 = PlayerConst.getPropertyNameById(PropertyConst.att_p_max, true) + ":" + dictionary[PropertyConst.att_p_min] + "-" + dictionary[PropertyConst.att_p_max] + "\n";
				}
				else if (dictionary[PropertyConst.att_m_max] != 0u || dictionary[PropertyConst.att_m_min] != 0u)
				{
					str3 = PlayerConst.getPropertyNameById(PropertyConst.att_m_max, true) + ":" + dictionary[PropertyConst.att_m_min] + "-" + dictionary[PropertyConst.att_m_max] + "\n";
				}
				else if (dictionary[PropertyConst.att_max] != 0u || dictionary[PropertyConst.att_min] != 0u)
				{
					str3 = PlayerConst.getPropertyNameById(PropertyConst.att_max, true) + ":" + dictionary[PropertyConst.att_min] + "-" + dictionary[PropertyConst.att_max] + "\n";
				}
				// Text order is requirement, then range, then the other attributes.
				label.text = str + str3 + str2;
			}
		}
	}
}
