/*
 * Lets the player choose how many units of one owned item to give to a muse, using a slider that
 * moves in whole units plus add and subtract buttons. MyOpenView must be given the item id,
 * because the opened view reads the owned count by that id, sets the slider steps and picks the
 * recipient. Update turns the slider position into the chosen count each frame and keeps it within
 * what is owned. The go button sends that count through MuseMode, and a MuseMode data update with
 * code 1 closes the view.
 */
using System.Collections.Generic;
using UnityEngine;
using com.game.vo;
using com.game.Public.Confirm;
using com.game.data;
using com.game.manager;
using Com.Game.Module.Role;
using PCustomDataType;
using com.game.module.test;

namespace com.game.module.muse
{
    public class MuseGivingView : BaseView<MuseGivingView>
    {
        private UILabel lab_tips;
        private UILabel lab_addNum;
        private UILabel lab_useNum;
        private UISlider sli_zhi;
        private Button btn_sub;
        private Button btn_add;
        private Button btn_go;
        private Button btn_close;
        private SysItemVo item;
        private ItemContainer icon;

        /// <summary>
        /// Chosen count, derived from the slider in Update.
        /// </summary>
        private uint SubNum;
        private int havNum;

        public uint id;

        private ulong museId;

        public MuseGivingView()
        {
            
        }

        protected override void Init()
        {
            icon = FindChild("icon").AddMissingComponent<ItemContainer>().initContainer();
            lab_tips = this.FindInChild<UILabel>("tips");
            lab_addNum = this.FindInChild<UILabel>("subNum");
            lab_useNum = this.FindInChild<UILabel>("useNum");
            sli_zhi = this.FindInChild<UISlider>("zhi");
            btn_close = this.FindInChild<Button>("btn_close");
            btn_close.onClick = delegate(GameObject o)
            {
                CloseView();
            };
            btn_add = this.FindInChild<Button>("add");
            btn_add.onClick = AddOnClick;

            btn_sub = this.FindInChild<Button>("sub");
            btn_sub.onClick = SubOnClick;

            btn_go = this.FindInChild<Button>("btn");
            btn_go.onClick = GoOnClick;
        }

        private void AddOnClick(GameObject go)
        {
            // Each click moves one step of 1/havNum: with havNum 4, the slider goes from 0.5 to
            // 0.75, so the count goes from 2 to 3.
            if(SubNum < havNum)
                sli_zhi.value = sli_zhi.value + (1.0f / havNum);
        }

        private void SubOnClick(GameObject go)
        {
            if(sli_zhi.value > 0f)
                sli_zhi.value = sli_zhi.value - (1.0f / havNum);
        }

        public override void Update()
        {
            // If the owned count drops below the chosen amount, the slider falls one step each
            // frame until the count fits.
            if(SubNum > GoodsMode.Instance.CountDic[id])
            {
                sli_zhi.value = sli_zhi.value - (1.0f / havNum);
            }
            // The labels are written before SubNum is recomputed, so they show the value from the
            // previous frame.
            lab_useNum.text = SubNum + "/" + havNum;
            // The second label shows the count times the item's value field read as an integer.
            lab_addNum.text = (SubNum * int.Parse(item.value)).ToString();
            // Rounding snaps the slider to whole units: with havNum 5, a value of 0.4 gives 2.
            SubNum = (uint)Mathf.RoundToInt(sli_zhi.value * havNum);
        }

        private void GoOnClick(GameObject go)
        {
            if (SubNum == 0)
                return;

            PKeyValue key = new PKeyValue();
            key.key = id;
            key.val = SubNum;
            List<PKeyValue> resourceList = new List<PKeyValue>();
            resourceList.Add(key);
            // The request carries a single entry that pairs the item id with the chosen count.
            MuseMode.Instance.SendGift(museId, resourceList);
        }

        /// <summary>
        /// The id and item are set before OpenView because HandleAfterOpenView reads the owned
        /// count by id. The slider starts full, which selects every owned unit.
        /// </summary>
        public void MyOpenView(uint id = 0)
        {
            this.id = id;
            item = BaseDataMgr.instance.GetDataById<global::com.game.data.SysItemVo>(id);
            sli_zhi.value = 1;
            OpenView();
        }

        protected override void HandleAfterOpenView()
        {
            havNum = GoodsMode.Instance.CountDic[id];
            // havNum + 1 steps allow every count from 0 to havNum inclusive.
            sli_zhi.numberOfSteps = havNum + 1;
            icon.setGoods(id);
            icon.updateGoodsSprite(true);
            // The recipient is the muse being viewed if one is set, otherwise the player when
            // museID is 0, otherwise the current muse.
            if(MuseMode.Instance.checkMuseID != 0)
            {
                museId = MuseMode.Instance.checkMuseID;
                lab_tips.text = string.Format(LanguageManager.GetWord("MuseGivingView_100"), MuseMode.Instance.checkMuse.name);
            }
            else if (MuseMode.Instance.museID == 0)
            {
                museId = MeVo.instance.Id;
                lab_tips.text = string.Format(LanguageManager.GetWord("MuseGivingView_100"), MeVo.instance.Name);
            }
            else
            {
                museId = MuseMode.Instance.museID;
                lab_tips.text = string.Format(LanguageManager.GetWord("MuseGivingView_100"), MuseMode.Instance.museName);
            }
        }

        protected override void HandleBeforeCloseView()
        {
            // The viewed muse is kept while the success view is still open.
            if (!MuseSuccessView.Instance.IsOpened)
            {
                MuseMode.Instance.checkMuseID = 0;
            }
            SubNum = 0;
        }

        public override void RegisterUpdateHandler()
        {
            MuseMode.Instance.dataUpdated += UpdateHander;
        }

        public override void CancelUpdateHandler()
        {
            MuseMode.Instance.dataUpdated -= UpdateHander;
        }

        private void UpdateHander(object sender, int code)
        {
            // Code 1 closes the view; other codes are ignored.
            if(code == 1)
            {
                CloseView();
            }
        }
    }
}
