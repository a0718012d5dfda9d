/*
 * Shows a tip that compares the strengthening bonus the player has now with the next bonus tier,
 * based on the lowest strengthen level among the equipment slots. Init wires the buttons, builds
 * both texts through GetAtt, and lays out the table. GetAtt searches the SysStrenthVo table down
 * and then up for rows that have attributes, and GetTargetAtts formats either row. The go button
 * opens panel 2 when it is open; otherwise it closes the tip.
 */
using UnityEngine;
using com.game.consts;
using UnityEngine.UI;
using Com.Game.Module.Role;
using System;
using PCustomDataType;
using com.u3d.bases.display.character;
using System.Collections.Generic;
using com.game.module.test;
using com.game.manager;
using com.game.data;
using Assets.Scripts.com.game.consts;
using com.game.utils;
namespace com.game.module.Role.Tips
{
    class GotoTips_StrengView : BaseView<GotoTips_StrengView> {

		public GotoTips_StrengView () {

		}

        override public string url
        {
            get
            {
                return "UI/Role/GotoTips_StrengView.assetbundle";
            }
        }
        override public ViewLayer layerType
        {
            get
            {
                return ViewLayer.TopUILabyer;
            }
        }
        override public bool isDestroy
        {
            get
            {
                return true;
            }
        }

        protected override void Init ()
        {
            this.FindInChild<Button>("btn_close").onClick = (o) => {
                CloseView ();
            };
            this.FindInChild<Button>("btn").onClick = OnOk;
            string nowAtt = null;
            string nextAtt = null;
            // Both texts are built before the labels are filled, and Reposition then re-lays the
            // table for the new label sizes.
            this.GetAtt(out nowAtt, out nextAtt);
            UITable Table = this.FindInChild<UITable>("panel/Table");
            NGUITools.FindInChild<UILabel>(Table.gameObject,"attnow").text = ColorConst.Color4Text(nowAtt);
            NGUITools.FindInChild<UILabel>(Table.gameObject,"attnext").text = string.Format("[a0a0a0]{0}[-]", nextAtt);
            Table.Reposition();
        }
        void OnOk (GameObject go)
        {
            this.openOtherView(2);
        }
	
		private void openOtherView(int panelId)
		{
			// If the panel is open, every view closes before the target opens; otherwise only this
			// tip closes.
			if (OpenLevelLimitManager.CheckOpenState(panelId, true))
            {
                ViewManager.CloseAllView();
                Assets.Scripts.com.game.consts.UIGuideConst.openByUIGuideID(panelId);
            }
			else
			{
				this.CloseView();
			}

		}

        void GetAtt (out string nowAtt,out string nextAtt)
        {
            List<PEquipPos> equipsPos = Singleton<RoleMode>.Instance.equipPos;
            // Starting at uint.MaxValue leaves the smallest strengthen level among the slots,
            // which is the tier every slot has reached.
            uint maxStrengthlv = uint.MaxValue;
            foreach (PEquipPos pequip in equipsPos)
            {
                if (pequip.stren < maxStrengthlv) maxStrengthlv = pequip.stren;
            }
            SysStrenthVo vo = null;
            // Walks down to the nearest row with attributes; a missing row also stops the loop,
            // leaving vo null. The counter drops after each lookup, so it ends one below the row
            // found. For example, a minimum of 7 with an empty row 7 and a filled row 6 gives vo 6
            // and a counter of 5.
            do
            {
                vo = BaseDataMgr.instance.GetDataById<SysStrenthVo>(maxStrengthlv);
                maxStrengthlv--;
            }
            while (vo != null && vo.att.Length == 0);

            nowAtt = GetTargetAtts(vo);
            
            // Returns the counter to the found row's level. The loop below increments before each
            // lookup, so from row 6, an empty row 7 and a filled row 8 give row 8.
            uint nextStrengthlv = maxStrengthlv + 1;
            do
            {
                nextStrengthlv++;
                vo = BaseDataMgr.instance.GetDataById<SysStrenthVo>(nextStrengthlv);
            }
            while (vo != null && vo.att.Length == 0);
            int num = 0;
            // Counts the slots already at or above the next tier for the progress figure.
            foreach (PEquipPos pequip in equipsPos)
            {
                if (pequip.stren >= nextStrengthlv) num++;
            }
            nextAtt = GetTargetAtts(vo,num);           
        }
        private string GetTargetAtts(SysStrenthVo vo, int num = -1)
        {
            if (vo == null || vo.att.Length == 0) return LanguageManager.GetWord("GotoTips_StrengView_100");
            int[][] att = vo.att;
            string str = string.Format(LanguageManager.GetWord("GotoTips_StrengView_200"), vo.strenlvl);
            // A count marks the next tier and shows red progress over the slot total; the default
            // of -1 marks the current tier, colored blue.
            if (num >= 0)
            {
                str += string.Format("({0}/{1})", string.Format("[FF0001]{0}[-]", num), Singleton<RoleMode>.Instance.equipPos.Count) + "\n";
            }
            else
            {
                str = string.Format("[009CED]{0}[-]", str) + "\n";
            }
            //第一个判断条件
            Dictionary<PropertyConst, int> dic = new Dictionary<PropertyConst, int>();
            // Range keys start at zero so the checks below can read them. Other properties go one
            // per line, and zero values are skipped.
            dic[PropertyConst.att_p_min] = 0;
            dic[PropertyConst.att_p_max] = 0;
            dic[PropertyConst.att_m_min] = 0;
            dic[PropertyConst.att_m_max] = 0;
            dic[PropertyConst.att_min] = 0;
            dic[PropertyConst.att_max] = 0;
            string rstStr = string.Empty;
            foreach (int[] atts in att)
            {
                PropertyConst key=(PropertyConst)atts[0];
                if (atts[1] == 0) continue;
                if (key == PropertyConst.att_p_max || key == PropertyConst.att_p_min || key == PropertyConst.att_m_max
                    || key == PropertyConst.att_m_min || key == PropertyConst.att_max || key == PropertyConst.att_min)
                {
                    dic[key]=atts[1];
                }
                else
                {
                    rstStr += VoUtils.RoleAttrFormat(key, (uint)atts[1], false) + "\n";
                }

            }
            string rst=string.Empty;
            // Shows only one range line, picked in order: physical, then magic, then generic. It
            // uses the max property's name and prints min-max.
            if (dic[PropertyConst.att_p_max] != 0 || dic[PropertyConst.att_p_min] != 0)
            {
                rst = PlayerConst.getPropertyNameById(PropertyConst.att_p_max) + ":" + dic[PropertyConst.att_p_min] + "-" + dic[PropertyConst.att_p_max] + "\n";
            }
            else if (dic[PropertyConst.att_m_max] != 0 || dic[PropertyConst.att_m_min] != 0)
            {
                rst = PlayerConst.getPropertyNameById(PropertyConst.att_m_max) + ":" + dic[PropertyConst.att_m_min] + "-" + dic[PropertyConst.att_m_max] + "\n";
            }
            else if (dic[PropertyConst.att_max] != 0 || dic[PropertyConst.att_min] != 0)
            {
                rst = PlayerConst.getPropertyNameById(PropertyConst.att_max) + ":" + dic[PropertyConst.att_min] + "-" + dic[PropertyConst.att_max] + "\n";
            }
            return str + rst + rstStr;
        }
        
    }
}
