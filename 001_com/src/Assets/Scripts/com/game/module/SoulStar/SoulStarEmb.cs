/*
 * Shows the soul-star state of one equipment slot and lets the player switch between slots with
 * ten toggles. Init looks up the labels, grids and buttons and wires their handlers. When a toggle
 * turns on, onChangePos parses the toggle's name as the slot index and calls updateView.
 * updateView reloads the slot list from SoulStarMode, fills the labels, and resizes two background
 * grids to match the counts the model reports. Both updateView and onChangePos call
 * parentView.changeEquip, so parentView must be assigned before the first update. The embed button
 * sends a one-key put-on request for the shown slot through SoulStarControl.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using com.game.data;
using com.game.consts;
using com.game.manager;
using com.game.module.test;
using com.game.module.SoulStar;
using com.game.Public.Rules;
using Assets.Scripts.com.game.module.Role.Goods;
using Assets.Scripts.com.game.module.Tips;

namespace Assets.Scripts.com.game.module.SoulStar
{
    public class SoulStarEmb : SimpleView, ISoulStarSubView
    {
        /// <summary>
        /// Index into equipPos; it is also compared against toggle names parsed as integers, so
        /// toggle "3" selects entry 3.
        /// </summary>
        private int curIndex;
        /// <summary>
        /// The entry picked by updateView from equipPos[curIndex]; onEmb sends its pos.
        /// </summary>
        private PCustomDataType.PEquipPos curEquipPos;

        private Button left;
        private Button right;
        private Button btn_emb;
        private Button btn_get;

        private UILabel posName;

    
        private UILabel attr1;
        private UILabel attr2;
        private UILabel attr3;

        private UILabel grade;
        private UILabel addition;
        private GameObject attr1Bg;
        private GameObject attr3Bg;

        private UIGrid attr1Grid;
        private UIGrid attr3Grid;

        private List<UIToggle> toggleList;

        public SoulStarView parentView;

        private List<PCustomDataType.PEquipPos> equipPos;
        public SoulStarEmb()
        {
        }

        protected override void Init()
        {
            int num;
            UIToggle toggle;
            this.posName = base.FindInChild<UILabel>("posName");
            this.grade = base.FindInChild<UILabel>("grade");
            this.btn_get = base.FindInChild<Button>("btn_get");
            this.btn_emb = base.FindInChild<Button>("btn_emb");
            // Toggles sit at "funtion/0" through "funtion/9", and their names must parse as
            // integers in onChangePos, because int.Parse throws otherwise. equipPos must also hold
            // an entry for every toggle index, or updateView's indexing fails.
            for (num = 0; num < 10; num++)
            {
                toggle = base.FindInChild<UIToggle>("funtion/" + num);
                toggle.onStateChange = new UIToggle.OnStateChange(this.onChangePos);
            }
            this.btn_emb.onClick = new UIWidgetContainer.VoidDelegate(this.onEmb);
            this.btn_get.onClick = new UIWidgetContainer.VoidDelegate(this.onGet);
            this.attr1 = base.FindInChild<UILabel>("attrsPanel1/attr1");
            this.attr1Bg = base.FindChild("attrsPanel1/attr1/Grid/bg");
            this.attr1Grid = base.FindInChild<UIGrid>("attrsPanel1/attr1/Grid");
            this.attr2 = base.FindInChild<UILabel>("attrsPanel1/attr2");
            this.attr3 = base.FindInChild<UILabel>("attrsPanel2/attr3");
            this.attr3Bg = base.FindChild("attrsPanel2/attr3/Grid/bg");
            this.attr3Grid = base.FindInChild<UIGrid>("attrsPanel2/attr3/Grid");
            this.addition = base.FindInChild<UILabel>("labl1/labl2");
            base.FindInChild<Button>("rules").onClick = new UIWidgetContainer.VoidDelegate(this.OpenDescView);
        }

        private void OpenDescView(GameObject go)
        {
            RulesView.instance.ShowWindow(LanguageManager.GetWord("RulesView_100"), 0x16f, null);
        }

        private void onEmb(GameObject go)
        {
            Singleton<SoulStarControl>.Instance.requestOneKeyPutOn(this.curEquipPos.pos);
        }

        private void onGet(GameObject go)
        {
            Singleton<GoodsGuideToGetView>.Instance.OpenTheView(0x33450);
        }

        /// <summary>
        /// onStateChange also fires when a toggle turns off, so only the turn-on event acts.
        /// Choosing the slot that is already shown does nothing.
        /// </summary>
        private void onChangePos(bool stare)
        {
            string name;
            int num;
            if (stare)
            {
                Singleton<SoulStarTipsView>.Instance.CloseView();
                name = UIToggle.current.name;
                num = int.Parse(name);
                if (num != this.curIndex)
                {
                    this.curIndex = num;
                    this.updateView(null);
                    // updateView has already passed this same slot to changeEquip, so the parent
                    // receives it twice on each switch.
                    this.parentView.changeEquip(this.curEquipPos);
                }
            }
        }

        public void updateView(object data = null)
        {
            string[] strArray;
            int num;
            int num2;
            int num3;
            int num4;
            uint num5;
            SysStarSoulExpVo vo;
            // The slot list is fetched again on every update, so model changes show up, but
            // curIndex must still fall inside the new list.
            this.equipPos = Singleton<SoulStarMode>.Instance.getEquipPos();
            this.curEquipPos = this.equipPos[this.curIndex];
            this.parentView.changeEquip(this.curEquipPos);
            this.posName.text = GoodsConst.GetEquipPosName(this.curEquipPos.pos);
            // At least three strings are read from the result. PropDescCount[0] and
            // PropDescCount[2] give the number of background rows for the first and third
            // sections.
            strArray = Singleton<SoulStarMode>.Instance.getPropDesc(this.curEquipPos);
            this.attr1.text = strArray[0];
            // Existing children are reused and clones of the bg template are added only when the
            // grid is short. For example, with a count of 3 and only the template present, child 0
            // is activated and two clones are added.
            for (num = 0; num < Singleton<SoulStarMode>.Instance.PropDescCount[0]; num++)
            {
                if (this.attr1Grid.transform.childCount > num)
                {
                    this.attr1Grid.transform.GetChild(num).gameObject.SetActive(true);
                }
                else
                {
                    NGUITools.AddChild(this.attr1Grid.gameObject, this.attr1Bg);
                }
            }
            // Any children beyond the count stay in the grid but are hidden, so they can be reused
            // on a later update.
            for (num2 = Singleton<SoulStarMode>.Instance.PropDescCount[0]; num2 < this.attr1Grid.transform.childCount; num2++)
            {
                this.attr1Grid.transform.GetChild(num2).gameObject.SetActive(false);
            }
            // NGUI colour tags: [rrggbb] starts a colour and [-] ends it.
            this.attr2.text = "[279800]" + strArray[1] + "[-]";
            this.attr3.text = strArray[2];
            for (num3 = 0; num3 < Singleton<SoulStarMode>.Instance.PropDescCount[2]; num3++)
            {
                if (this.attr3Grid.transform.childCount > num3)
                {
                    this.attr3Grid.transform.GetChild(num3).gameObject.SetActive(true);
                }
                else
                {
                    NGUITools.AddChild(this.attr3Grid.gameObject, this.attr3Bg);
                }
            }
            for (num4 = Singleton<SoulStarMode>.Instance.PropDescCount[2]; num4 < this.attr3Grid.transform.childCount; num4++)
            {
                this.attr3Grid.transform.GetChild(num4).gameObject.SetActive(false);
            }
            // Repositioning runs after the active states change, so the grid lays out the rows as
            // they now stand.
            this.attr1Grid.Reposition();
            this.attr3Grid.Reposition();
            num5 = this.curEquipPos.starSoulLvl;
            // The slot's star-soul level is the lookup key. percent is shown divided by 100, so a
            // stored 500 displays as 5%.
            vo = BaseDataMgr.instance.GetDataById<SysStarSoulExpVo>(num5);
            this.grade.text = "[4e321e]Lv." + num5 + "([-][279800]+" + (vo.percent / 100) + "%[-][4e321e])[-]";
            this.addition.text = "[5b3818]" + LanguageManager.GetWord("SoulStarEmb_100") + (vo.percent / 100) + "%[-])";
        }

        /// <summary>
        /// Moves one slot back for the left button and forward for any other button. When the step
        /// goes out of range the index is clamped and the view is not refreshed; only in-range
        /// steps call updateView.
        /// </summary>
        private void onClickPageButton(GameObject go)
        {
            if (go == this.left)
            {
                this.curIndex -= 1;
            }
            else
            {
                this.curIndex += 1;
            }
            if (this.curIndex < 0)
            {
                this.curIndex = 0;
            }
            else if (this.curIndex >= this.equipPos.Count)
            {
                this.curIndex = this.equipPos.Count - 1;
            }
            else
            {
                this.updateView(null);
            }
        }
    }
}
