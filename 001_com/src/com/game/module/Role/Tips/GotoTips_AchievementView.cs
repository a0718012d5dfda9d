/*
 * Shows a tip panel that compares the player's current achievement title with the next one and
 * offers a button to jump to another panel. Init wires the close and OK buttons, then calls
 * SetTargetAtts twice: once for the current level and once for level plus one. Each call fills a
 * text label and a title label inside a UITable. Each column is then wrapped in its own color
 * markup, and the table is repositioned so rows of differing height stack correctly. The OK button
 * checks an open-level rule before closing every view and opening the target panel; if the check
 * fails, only this view closes.
 */
using Assets.Scripts.com.game.consts;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.Achievement;
using com.game.module.test;
using com.game.utils;
using com.game.vo;
using System.Collections.Generic;
using UnityEngine;

namespace com.game.module.Role.Tips
{
    internal class GotoTips_AchievementView : BaseView<GotoTips_AchievementView>
    {
        // Methods
        public GotoTips_AchievementView()
        {
        }

        protected override void Init()
        {
            UIWidgetContainer container = (UIWidgetContainer) base.FindInChild<Button>("btn_close");
            container.onClick = (UIWidgetContainer.VoidDelegate) (o => this.CloseView());
            UIWidgetContainer container2 = (UIWidgetContainer) base.FindInChild<Button>("btn");
            container2.onClick = new UIWidgetContainer.VoidDelegate(this.OnOk);
            UITable component = base.FindInChild<UITable>("panel/Table");
            // The current level column is colored by ColorConst after filling, and the next level
            // column by an inline tag.
            this.SetTargetAtts(MeVo.instance.AchieveLvl, NGUITools.FindInChild<UILabel>(component.gameObject, "attnow"), NGUITools.FindInChild<UILabel>(component.gameObject, "now/sp"));
            NGUITools.FindInChild<UILabel>(component.gameObject, "attnow").text = ColorConst.Color4Text(NGUITools.FindInChild<UILabel>(component.gameObject, "attnow").text);
            this.SetTargetAtts((uint)(MeVo.instance.AchieveLvl + 1), NGUITools.FindInChild<UILabel>(component.gameObject, "attnext"), NGUITools.FindInChild<UILabel>(component.gameObject, "next/sp"));
            NGUITools.FindInChild<UILabel>(component.gameObject, "attnext").text = string.Format("[a0a0a0]{0}[-]", NGUITools.FindInChild<UILabel>(component.gameObject, "attnext").text);
            // Reposition runs after both columns are filled, because label heights depend on the
            // final text.
            component.Reposition();
        }

        private void OnOk(GameObject go)
        {
            // The panel id is passed unchanged to both the open-state check and the guide opener.
            this.openOtherView(0xe2);
        }

        private void openOtherView(int panelId)
        {
            if (OpenLevelLimitManager.CheckOpenState(panelId, true))
            {
                // Every view is closed before the target panel opens, and this one goes with them.
                ViewManager.CloseAllView(false, null);
                UIGuideConst.openByUIGuideID(panelId, null);
            }
            else
            {
                this.CloseView();
            }
        }

        private void SetTargetAtts(uint id, UILabel label, UILabel sprite)
        {
            SysAchievementTitleVo dataById = BaseDataMgr.instance.GetDataById<SysAchievementTitleVo>(id);
            // A missing record, such as a next level beyond the last title, shows a fixed
            // localized message and clears the title label.
            if (dataById == null)
            {
                label.text = LanguageManager.GetWord("GotoTips_AchievementView_100", new string[0]) + string.Empty;
                sprite.text = null;
            }
            else
            {
                uint[][] att = dataById.att;
                // The six attack ids start at zero so later code can read any of them without a
                // missing-key exception.
                Dictionary<PropertyConst, uint> dictionary = new Dictionary<PropertyConst, uint> {
                    { 
                        PropertyConst.att_p_min,
                        0
                    },
                    { 
                        PropertyConst.att_p_max,
                        0
                    },
                    { 
                        PropertyConst.att_m_min,
                        0
                    },
                    { 
                        PropertyConst.att_m_max,
                        0
                    },
                    { 
                        PropertyConst.att_min,
                        0
                    },
                    { 
                        PropertyConst.att_max,
                        0
                    }
                };
                string text = string.Format(LanguageManager.GetWord("GotoTips_AchievementView_200"), dataById.achievement);
                uint point = Singleton<AchievementMode>.Instance.MyPoint;
                // Below the required points, a progress suffix is added, e.g. 40 of 100 gives
                // "(40/100)" with 40 in red markup. Otherwise the whole requirement line is
                // recolored instead.
                if (point < dataById.achievement)
                {
                    text = text + string.Format("({0}/{1})", string.Format("[FF0001]{0}[-]", point), dataById.achievement) + "\n";
                }
                else
                {
                    text = string.Format("[009CED]{0}[-]", text) + "\n";
                }
                string str2 = string.Empty;
                // Each att entry is read as a pair: index 0 holds the property id and index 1
                // holds the value.
                for (int i = 0; i < att.Length; i++)
                {
                    uint[] numArray = att[i];
                    PropertyConst attrTypeId = (PropertyConst) ((int) numArray[0]);
                    // Entries with a zero value are skipped, so they add neither a range nor a
                    // line.
                    if (numArray[1] == 0)
                    {
                        continue;
                    }
                    // Min and max attack values are held back so each pair can print as one range.
                    // Every other property is formatted on its own line.
                    if ((attrTypeId == PropertyConst.att_p_max) || (attrTypeId == PropertyConst.att_p_min) || (attrTypeId == PropertyConst.att_m_max) || (attrTypeId == PropertyConst.att_m_min) || (attrTypeId == PropertyConst.att_max) || (attrTypeId == PropertyConst.att_min))
                    {
                        dictionary[attrTypeId] = numArray[1];
                    }
                    else
                    {
                        str2 = str2 + VoUtils.RoleAttrFormat(attrTypeId, (ulong) numArray[1], false, true, true, ":", string.Empty, string.Empty, false) + "\n";
                    }
                }
                // At most one range is printed, checked in order: physical, then magic, then
                // generic. For example, att_p_min 10 and att_p_max 20 print as "name:10-20". Magic
                // values are dropped whenever any physical value is set.
                if (dictionary[PropertyConst.att_p_max] != 0 || dictionary[PropertyConst.att_p_min] != 0)
                {
                    text = text + PlayerConst.getPropertyNameById(PropertyConst.att_p_max, true) + ":" + dictionary[PropertyConst.att_p_min] + "-" + dictionary[PropertyConst.att_p_max] + "\n";
                }
                else if (dictionary[PropertyConst.att_m_max] != 0 || dictionary[PropertyConst.att_m_min] != 0)
                {
                    text = text + PlayerConst.getPropertyNameById(PropertyConst.att_m_max, true) + ":" + dictionary[PropertyConst.att_m_min] + "-" + dictionary[PropertyConst.att_m_max] + "\n";
                }
                else if (dictionary[PropertyConst.att_max] != 0 || dictionary[PropertyConst.att_min] != 0)
                {
                    text = text + PlayerConst.getPropertyNameById(PropertyConst.att_max, true) + ":" + dictionary[PropertyConst.att_min] + "-" + dictionary[PropertyConst.att_max] + "\n";
                }
                // Range lines come before the other attribute lines.
                label.text = text + str2;
                // The title name is colored according to the record's color field.
                sprite.text = ColorUtils.GetEquipColor(dataById.color, dataById.title_name);
            }
        }

        // Properties
        public override string url
        {
            get
            {
                return "UI/Role/GotoTips_AchievementView.assetbundle";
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
                // Returning true marks the view for destruction rather than keeping it cached.
                return true;
            }
        }
    }
}
