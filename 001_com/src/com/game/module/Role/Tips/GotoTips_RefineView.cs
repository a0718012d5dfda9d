/*
 * Shows the refine bonus that every equipment slot has already reached and the next bonus still
 * ahead. GetAtt takes the lowest refine level across RoleMode.Instance.equipPos and walks down
 * from it to the nearest SysPurify record that has target attributes. It then walks up past that
 * record to the next record that has targets, and counts how many slots already reach that level.
 * GetTargetAtts turns each record into text, which Init places in the attnow and attnext labels.
 * The OK button sends panel id 124 to openOtherView, which opens that panel after closing all
 * views, or closes this tip if the open check fails.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using com.game.module.test;
using com.game.consts;
using Assets.Scripts.com.game.consts;
using Com.Game.Module.Role;
using PCustomDataType;
using com.game.manager;
using com.game.data;

namespace com.game.module.Role.Tips
{
	internal class GotoTips_RefineView : BaseView<GotoTips_RefineView>
	{
		public GotoTips_RefineView()
		{
		}
		
		public override string url
		{
			get
			{
				return "UI/Role/GotoTips_RefineView.assetbundle";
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
			string text;
			string text2;
			this.GetAtt(out text, out text2);
			UITable uitable = this.FindInChild<UITable>("panel/Table");
			NGUITools.FindInChild<UILabel>(uitable.gameObject, "attnow").text = ColorConst.Color4Text(text);
			NGUITools.FindInChild<UILabel>(uitable.gameObject, "attnext").text = string.Format("[a0a0a0]{0}[-]", text2);
			uitable.Reposition();
		}
		
		private void OnOk(GameObject go)
		{
			this.openOtherView(124);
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
		
		private void GetAtt(out string nowAtt, out string nextAtt)
		{
			List<PEquipPos> equipPos = RoleMode.Instance.equipPos;
			// Starts at uint.MaxValue so any slot's refine level replaces it; with no slots it
			// stays at that value.
			uint num = 4294967295u;
			foreach (PEquipPos pequipPos in equipPos)
			{
				if (pequipPos.refine < num)
				{
					num = pequipPos.refine;
				}
			}
			SysPurify sysPurify = null;
			// Each pass fetches id num and then steps down. Take a lowest level of 7, where record
			// 7 has no targets and record 6 does: fetches 7, then 6, and leaves num at 5.
			do
			{
				sysPurify = BaseDataMgr.instance.GetDataById<SysPurify>(num);
				num -= 1u;
			}
			while (sysPurify != null && sysPurify.target.Length == 0);
			nowAtt = this.GetTargetAtts(sysPurify, -1);
			// num + 1 is the id of the record just used; the loop below increments before
			// fetching, so the search starts one above it. In the example it tries 7 and then 8.
			uint num2 = num + 1u;
			do
			{
				num2 += 1u;
				sysPurify = BaseDataMgr.instance.GetDataById<SysPurify>(num2);
			}
			while (sysPurify != null && sysPurify.target.Length == 0);
			int num3 = 0;
			// Counts slots whose refine level already reaches the next record's id, for the
			// progress figure.
			foreach (PEquipPos pequipPos2 in equipPos)
			{
				if (pequipPos2.refine >= num2)
				{
					num3++;
				}
			}
			nextAtt = this.GetTargetAtts(sysPurify, num3);
		}
		
		/// <summary>
		/// Formats a SysPurify record. A num of zero or more marks the next bonus and adds slot
		/// progress, while the default of -1 marks the current bonus and colours its header blue.
		/// </summary>
		private string GetTargetAtts(SysPurify vo, int num = -1)
		{
			// A null record or one with no targets yields the GotoTips_RefineView_100 word.
			if (vo == null || vo.target.Length == 0)
			{
				return LanguageManager.GetWord("GotoTips_RefineView_100");
			}
			uint[][] target = vo.target;
			string text = string.Format(LanguageManager.GetWord("GotoTips_RefineView_200"), vo.star);
			if (num >= 0)
			{
				// With 3 of 8 slots at the required level, "(3/8)" is added with 3 in red; the
				// total is equipPos.Count.
				text = text + string.Format("({0}/{1})", string.Format("[FF0001]{0}[-]", num), RoleMode.Instance.equipPos.Count) + "\n";
			}
			else
			{
				text = string.Format("[009CED]{0}[-]", text) + "\n";
			}
			Dictionary<PropertyConst, uint> dictionary = new Dictionary<PropertyConst, uint>();
			dictionary[PropertyConst.att_p_min] = 0u;
			dictionary[PropertyConst.att_p_max] = 0u;
			dictionary[PropertyConst.att_m_min] = 0u;
			dictionary[PropertyConst.att_m_max] = 0u;
			dictionary[PropertyConst.att_min] = 0u;
			dictionary[PropertyConst.att_max] = 0u;
			string str = string.Empty;
			foreach (uint[] array in target)
			{
				PropertyConst id = (PropertyConst)array[0];
				if (array[1] != 0u)
				{
					// The six min/max ids are held back so that each pair is shown as one range
					// line, not two.
					if (id == PropertyConst.att_p_max || id == PropertyConst.att_p_min || id == PropertyConst.att_m_max || id == PropertyConst.att_m_min || id == PropertyConst.att_max || id == PropertyConst.att_min)
					{
						dictionary[id] = array[1];
					}
					else
					{
						str = str + VoUtils.RoleAttrFormat(id, (ulong)array[1], false, true, true, ":", string.Empty, string.Empty, false) + "\n";
					}
				}
			}
			string str2 = string.Empty;
			// Only the first non-zero pair is shown, checked in the order physical, magic,
			// generic.
			if (dictionary[PropertyConst.att_p_max] != 0u || dictionary[PropertyConst.att_p_min] != 0u)
			{
				str2 = PlayerConst.getPropertyNameById(PropertyConst.att_p_max, true) + ":" + dictionary[PropertyConst.att_p_min] + "-" + dictionary[PropertyConst.att_p_max] + "\n";
			}
			else if (dictionary[PropertyConst.att_m_max] != 0u || dictionary[PropertyConst.att_m_min] != 0u)
			{
				str2 = PlayerConst.getPropertyNameById(PropertyConst.att_m_max, true) + ":" + dictionary[PropertyConst.att_m_min] + "-" + dictionary[PropertyConst.att_m_max] + "\n";
			}
			else if (dictionary[PropertyConst.att_max] != 0u || dictionary[PropertyConst.att_min] != 0u)
			{
				str2 = PlayerConst.getPropertyNameById(PropertyConst.att_max, true) + ":" + dictionary[PropertyConst.att_min] + "-" + dictionary[PropertyConst.att_max] + "\n";
			}
			// Returns the requirement line, then the range line, then the other attribute lines.
			return text + str2 + str;
		}
	}
}
