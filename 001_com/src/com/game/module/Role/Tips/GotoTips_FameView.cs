/*
 * Builds a tip panel that compares the player's current fame title with the next one and offers a
 * button to jump to another panel. Init wires the close and OK buttons, then calls SetTargetAtts
 * twice, for MeVo.instance.FameTitleId and for that id plus one. Each call fills a label and an
 * icon sprite from the matching SysfameVo record. Init then restyles each label's text and
 * repositions the table once both are filled. The OK button passes panel id 180 to openOtherView,
 * which either closes all views and opens that panel through UIGuideConst or, when the open check
 * fails, just closes this tip.
 */
using System.Collections.Generic;
using UnityEngine;
using com.game.module.test;
using Com.Game.Module.Manager;
using com.game.consts;
using com.game.vo;
using Assets.Scripts.com.game.consts;
using Assets.Scripts.com.game.module.Role.Fame;
using com.game.manager;
using com.game.data;

namespace com.game.module.Role.Tips
{
	internal class GotoTips_FameView : BaseView<GotoTips_FameView>
	{
		public GotoTips_FameView()
		{
		}
		
		public override string url
		{
			get
			{
				return "UI/Role/GotoTips_FameView.assetbundle";
			}
		}
		
		public override ViewLayer layerType
		{
			get
			{
				return ViewLayer.TopLayer;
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
			UITable uitable = this.FindInChild<UITable>("panel/Table");
			this.SetTargetAtts(MeVo.instance.FameTitleId, NGUITools.FindInChild<UILabel>(uitable.gameObject, "attnow"), NGUITools.FindInChild<UISprite>(uitable.gameObject, "now/sp"));
			// Colour the current title's stats with ColorConst.Color4Text after SetTargetAtts has
			// written the plain text.
			NGUITools.FindInChild<UILabel>(uitable.gameObject, "attnow").text = ColorConst.Color4Text(NGUITools.FindInChild<UILabel>(uitable.gameObject, "attnow").text);
			// If no SysfameVo exists for the next id, SetTargetAtts shows the
			// GotoTips_FameView_100 word and hides the star arrows instead.
			this.SetTargetAtts(MeVo.instance.FameTitleId + 1u, NGUITools.FindInChild<UILabel>(uitable.gameObject, "attnext"), NGUITools.FindInChild<UISprite>(uitable.gameObject, "next/sp"));
			// The next title's text is wrapped in a grey colour tag so it reads as not yet
			// reached.
			NGUITools.FindInChild<UILabel>(uitable.gameObject, "attnext").text = string.Format("[a0a0a0]{0}[-]", NGUITools.FindInChild<UILabel>(uitable.gameObject, "attnext").text);
			// Repositioning runs only after both labels hold their final text, so the table lays
			// them out at their real heights.
			uitable.Reposition();
		}
		
		private void OnOk(GameObject go)
		{
			this.openOtherView(180);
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
		/// Fills the label with a fame requirement line, at most one damage range line and one line
		/// per other attribute, and the sprite with the title icon and star arrows; each att row is
		/// read as a property id followed by its value.
		/// </summary>
		private void SetTargetAtts(uint id, UILabel label, UISprite sprite)
		{
			SysfameVo dataById = BaseDataMgr.instance.GetDataById<SysfameVo>(id);
			UIGrid gridArrow = NGUITools.FindInChild<UIGrid>(sprite.gameObject, "grid");
			if (dataById == null)
			{
				label.text = LanguageManager.GetWord("GotoTips_FameView_100");
				sprite.spriteName = null;
				gridArrow.gameObject.SetActive(false);
			}
			else
			{
				uint[][] attr = dataById.att;
				Dictionary<PropertyConst, uint> dictionary = new Dictionary<PropertyConst, uint>();
				dictionary[PropertyConst.att_p_min] = 0u;
				dictionary[PropertyConst.att_p_max] = 0u;
				dictionary[PropertyConst.att_m_min] = 0u;
				dictionary[PropertyConst.att_m_max] = 0u;
				dictionary[PropertyConst.att_min] = 0u;
				dictionary[PropertyConst.att_max] = 0u;
				string str = string.Format(LanguageManager.GetWord("GotoTips_FameView_200"), dataById.fame);
				uint myPoint = FameModel.Instance.MyPoint;
				// With 350 points against a requirement of 500, the line gets "(350/500)" with 350
				// in red; once points reach the requirement, the whole line turns blue instead.
				if (myPoint < dataById.fame)
				{
					str += string.Format("({0}/{1})", string.Format("[FF0001]{0}[-]", myPoint), dataById.fame) + "\n";
				}
				else
				{
					str = string.Format("[009CED]{0}[-]", str) + "\n";
				}
				string str2 = string.Empty;
				foreach (uint[] array in attr)
				{
					PropertyConst id2 = (PropertyConst)array[0];
					// Rows whose value is zero add nothing to the text.
					if (array[1] != 0u)
					{
						// The six min/max ids are held back so each pair can be shown as one range
						// line rather than two separate lines.
						if (id2 == PropertyConst.att_p_max || id2 == PropertyConst.att_p_min || id2 == PropertyConst.att_m_max || id2 == PropertyConst.att_m_min || id2 == PropertyConst.att_max || id2 == PropertyConst.att_min)
						{
							dictionary[id2] = array[1];
						}
						else
						{
							str2 = str2 + VoUtils.RoleAttrFormat(id2, (ulong)array[1], false, true, true, ":", string.Empty, string.Empty, false) + "\n";
						}
					}
				}
				// Only the first non-zero pair is shown, checked in the order physical, magic,
				// generic; att_p_min 100 and att_p_max 150 give "name:100-150", with the name
				// taken from the max id.
				if (dictionary[PropertyConst.att_p_max] != 0u || dictionary[PropertyConst.att_p_min] != 0u)
				{
					str = str + PlayerConst.getPropertyNameById(PropertyConst.att_p_max, true) + ":" + dictionary[PropertyConst.att_p_min] + "-" + dictionary[PropertyConst.att_p_max] + "\n";
				}
				else if (dictionary[PropertyConst.att_m_max] != 0u || dictionary[PropertyConst.att_m_min] != 0u)
				{
					str = str + PlayerConst.getPropertyNameById(PropertyConst.att_m_max, true) + ":" + dictionary[PropertyConst.att_m_min] + "-" + dictionary[PropertyConst.att_m_max] + "\n";
				}
				else if (dictionary[PropertyConst.att_max] != 0u || dictionary[PropertyConst.att_min] != 0u)
				{
					str = str + PlayerConst.getPropertyNameById(PropertyConst.att_max, true) + ":" + dictionary[PropertyConst.att_min] + "-" + dictionary[PropertyConst.att_max] + "\n";
				}
				label.text = str + str2;
				sprite.atlas = Singleton<AtlasManager>.Instance.GetAtlas("TitleIcon");
				sprite.spriteName = dataById.res_id.ToString();
				sprite.MakePixelPerfect();
				gridArrow.gameObject.SetActive(true);
				// Exactly three star items, item0 to item2, are toggled; star 2 shows item0 and
				// item1, and any star of 3 or more shows all three.
				for (int j = 0; j < 3; j++)
				{
					NGUITools.FindChild(gridArrow.gameObject, "item" + j).SetActive(j < dataById.star);
				}
				// star_height from the record sets the grid's vertical offset before it is laid
				// out.
				gridArrow.transform.localPosition = new Vector3(0f, (float)dataById.star_height, 0f);
				gridArrow.Reposition();
			}
		}
	}
}
