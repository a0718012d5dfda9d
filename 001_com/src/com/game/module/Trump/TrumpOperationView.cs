/*
 * Hosts the pet operation window, a high-layer view with three tabs (info, mark, equip) that
 * switch which child panel is shown inside it. Init binds the buttons and toggles and hands child
 * objects of the loaded asset to the skill, rebirth, evolve, tips, info, mark and equip sub-views.
 * Either OpenView, for one of the player's own pets, or ShowOtherPet, for a supplied TrumpVo, sets
 * the id and flags before base.OpenView, and HandleAfterOpenView and OpenChild then read them.
 * Events from four data models refresh the red-dot markers and the prev/next buttons, and closing
 * or destroying the view closes or clears the child views.
 */
using com.game.module.test;
using com.game.vo;
using UnityEngine;
using Com.Game.Module.Role;

namespace Com.Game.Module.Trump
{
    class TrumpOperationView : BaseView<TrumpOperationView>
    {
        public override string url
        {
            get { return "UI/Trump/TrumpOperationView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.HighLayer;
            }
        }

        public override bool IsShowMoney
        {
            get
            {
                return true;
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Id of the pet being shown. OpenView or ShowOtherPet sets it before the base open, and
        /// OpenChild, the red-dot checks and prev/next navigation all read it.
        /// </summary>
        private uint trumpId;
        /// <summary>
        /// Refreshed by OpenChild through getTrumpVo, so it holds ShowPetVo while another player's
        /// pet is shown.
        /// </summary>
        public TrumpVo currentTrumpVo;
        //visible variables
        private UILabel lab_title;

        private Button btn_prev;
        private Button btn_next;
        public Button CloseButton;

        public UIToggle tog_info;
        public UIToggle tog_mark;
        public UIToggle tog_equip;

        /// <summary>
        /// Tab whose panel is on screen. OnStateChange compares against it, so choosing the tab
        /// that is already selected does not open its panel again.
        /// </summary>
        private UIToggle curTog;
        /// <summary>
        /// Red-dot markers on the mark and equip tabs. Both are kept hidden while IsOtherPet is
        /// true.
        /// </summary>
        private GameObject hhhd_Mark;
        private GameObject hhhd_Equip;
        /// <summary>
        /// Controls whether prev/next may appear. HandleBeforeCloseView resets it to true, so a
        /// hidden setting lasts for one opening only.
        /// </summary>
        private bool isShowSwitchButtons = true;

        /// <summary>
        /// True while showing a pet passed in through ShowOtherPet instead of one looked up in
        /// TrumpMode.
        /// </summary>
        public bool IsOtherPet = false;
        public TrumpVo ShowPetVo = null;
        public GameObject propertyTipsGo;

        protected override void Init()
        {
            lab_title = FindInChild<UILabel>("trumpOperation/title/txt");
            CloseButton = FindInChild<Button>("trumpOperation/btn_close");
            CloseButton.onClick = OnCloseClick;

            btn_prev = FindInChild<Button>("trumpOperation/switchButtons/btn_prev");
            btn_prev.onClick = onBtnPrevClick;
            btn_next = FindInChild<Button>("trumpOperation/switchButtons/btn_next");
            btn_next.onClick = onBtnNextClick;

            tog_info = FindInChild<UIToggle>("trumpOperation/function/info");
            tog_info.onStateChange = OnStateChange;

            tog_mark = FindInChild<UIToggle>("trumpOperation/function/mark");
            tog_mark.onStateChange = OnStateChange;

            tog_equip = FindInChild<UIToggle>("trumpOperation/function/equip");
            tog_equip.onStateChange = OnStateChange;

            hhhd_Mark = FindChild("trumpOperation/function/mark/hhhd");
            // Later changes to this marker come from DataUpdated when TrumpMarkMode reports
            // UPDATE_RED.
            hhhd_Mark.SetActive(TrumpMarkMode.Instance.isMarkFree && !IsOtherPet);

            hhhd_Equip = FindChild("trumpOperation/function/equip/hhhd");

            // 原技能界面
            TrumpSkillView.Instance.gameObject = NGUITools.FindChild(gameObject, "skill");
            TrumpSkillView.Instance.gameObject.SetActive(false);
            TrumpRebirthView.Instance.gameObject = NGUITools.FindChild(gameObject, "trans");
            TrumpRebirthView.Instance.gameObject.SetActive(false);
            TrumpEvloveUpView.Instance.gameObject = NGUITools.FindChild(gameObject, "trumpEvloveUp");
            NGUITools.SetLayer(TrumpEvloveUpView.Instance.gameObject, LayerMask.NameToLayer("TopUI"));
            TrumpEvloveUpView.Instance.gameObject.SetActive(false);

            TrumpSkillTips.Instance.init(NGUITools.FindChild(gameObject, "tips/skillTips"));
            NGUITools.FindChild(gameObject, "tips").SetActive(true);
            NGUITools.SetLayer(FindChild("tips"), LayerMask.NameToLayer("TopUI"));

            propertyTipsGo = FindChild("tips/property");
            propertyTipsGo.SetActive(false);

            //新宠物界面
            TrumpInfoView.Instance.gameObject = NGUITools.FindChild(gameObject, "trumpOperation/trumpinfo");
            TrumpInfoView.Instance.gameObject.SetActive(false);
            TrumpMarkView.Instance.gameObject = NGUITools.FindChild(gameObject, "trumpOperation/Mark");
            TrumpMarkView.Instance.gameObject.SetActive(false);
            TrumpEquipView.Instance.gameObject = NGUITools.FindChild(gameObject, "trumpOperation/equip");
            TrumpEquipView.Instance.gameObject.SetActive(false);

            // Makes the info tab the starting selection. Its state change then reaches
            // OnStateChange and OpenChild.
            tog_info.startsActive = true;
        }

        private void OnStateChange(bool state)
        {
            // Only the toggle turning on is handled, and the one turning off is ignored.
            // UIToggle.current tells which toggle raised the event.
            if (state && UIToggle.current != curTog)
            {
                curTog = UIToggle.current;
                OpenChild();            
            }
                     
        }

        private void OpenChild()
        {
            // Tab events that come before the view is open are dropped. HandleAfterOpenView calls
            // OpenChild again once the view is open.
            if (!IsOpened)
                return;
            currentTrumpVo = getTrumpVo(trumpId);
            // When the equip tab is hidden but the mark tab is shown, mark moves into equip's slot
            // so no gap is left.
            if (!tog_equip.gameObject.activeSelf && tog_mark.gameObject.activeSelf)
            {
                tog_mark.transform.localPosition = tog_equip.transform.localPosition;
            }
            updateSwitchButtons();

            // The mark and equip panels may stay closed for this pet. If IsOpened is still false,
            // the info tab is switched on instead, which re-enters OpenChild through OnStateChange
            // and shows the info panel.
            if (curTog == tog_mark)
            {
                lab_title.text = LanguageManager.GetWord("TrumpOperationView_300");
                TrumpMarkView.Instance.OpenView(currentTrumpVo);
                if (TrumpMarkView.Instance.IsOpened)
                {
                    TrumpInfoView.Instance.CloseView();
                    TrumpEquipView.Instance.CloseView();
                }
                else
                {
                    tog_info.value = true;
                }
            }
            else if (curTog == tog_info)
            {
                lab_title.text = LanguageManager.GetWord("TrumpOperationView_400");
                // The info panel is given the id, while the mark and equip panels get the resolved
                // VO.
                TrumpInfoView.Instance.OpenView(trumpId);
                TrumpMarkView.Instance.CloseView();
                TrumpEquipView.Instance.CloseView();
            }
            else if (curTog == tog_equip)
            {
                lab_title.text = LanguageManager.GetWord("TrumpOperationView_500");
                TrumpEquipView.Instance.OpenView(currentTrumpVo);
                if (TrumpEquipView.Instance.IsOpened)
                {
                    TrumpInfoView.Instance.CloseView();
                    TrumpMarkView.Instance.CloseView();
                }
                else
                {
                    tog_info.value = true;
                }
            }
        }

        protected override void HandleAfterOpenView()
        {
            // The equip marker depends on the pet's current data, so it is recomputed every time
            // the view opens.
            hhhd_Equip.SetActive(!IsOtherPet && TrumpEquipMode.Instance.CheckEquipTips(TrumpMode.Instance.GetTrumpByTrumpId(trumpId)));
            OpenChild();
        }

        /// <summary>
        /// Opens the view for one of the player's own pets, and passing false hides prev/next. The
        /// prev/next handlers also call this, so moving to another pet runs the whole open flow
        /// again with the new id and with the buttons shown.
        /// </summary>
        public void OpenView(uint _trumpId, bool isShowSwitchButtons = true)
        {
            trumpId = _trumpId;
            this.isShowSwitchButtons = isShowSwitchButtons;
            IsOtherPet = false;
            base.OpenView();
        }

        /// <summary>
        /// Shows a pet that was passed in rather than looked up. The switch buttons are hidden, and
        /// getTrumpVo returns ShowPetVo.
        /// </summary>
        public void ShowOtherPet(TrumpVo trumpVo)
        {
            ShowPetVo = trumpVo;
            trumpId = trumpVo.trumpId;
            isShowSwitchButtons = false;
            IsOtherPet = true;
            base.OpenView();
        }

        public override void RegisterUpdateHandler()
        {
            // All four models report through DataUpdated, which tells them apart by sender.
            // CancelUpdateHandler must remove the same four.
            TrumpMode.Instance.dataUpdated += DataUpdated;
            GoodsMode.Instance.dataUpdated += DataUpdated;
            TrumpMarkMode.Instance.dataUpdated += DataUpdated;
            TrumpEquipMode.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            TrumpMode.Instance.dataUpdated -= DataUpdated;
            GoodsMode.Instance.dataUpdated -= DataUpdated;
            TrumpMarkMode.Instance.dataUpdated -= DataUpdated;
            TrumpEquipMode.Instance.dataUpdated -= DataUpdated;
        }

        public override void Destroy()
        {
            base.Destroy();
            TrumpSkillTips.Instance.clear();
            TrumpSkillView.Instance.Clear();
            TrumpEvloveUpView.Instance.Clear();
            TrumpInfoView.Instance.Clear();
            TrumpMarkView.Instance.Clear();
            TrumpEquipView.Instance.Clear();
        }

        protected override void HandleBeforeCloseView()
        {
            TrumpSkillTips.Instance.clear();
            TrumpSkillView.Instance.CloseView();
            TrumpEvloveUpView.Instance.CloseView();
            isShowSwitchButtons = true;
            TrumpInfoView.Instance.CloseView();
            TrumpMarkView.Instance.CloseView();
            TrumpEquipView.Instance.CloseView();
        }

        private void updateSwitchButtons()
        {
            // Prev/next appear only when the list holds two or more pets. With one pet or none,
            // both are hidden.
            btn_prev.SetActive(TrumpListView.Instance.ShowTrumpIdList.Count > 1 && isShowSwitchButtons);
            btn_next.SetActive(TrumpListView.Instance.ShowTrumpIdList.Count > 1 && isShowSwitchButtons);
        }

        public override void DataUpdated(object sender, int code)
        {
            if (sender == TrumpMode.Instance)
            {
                if (code == 3)
                {
                    // The equip marker always reads TrumpMode's current copy of the pet, so
                    // updates from either TrumpMode or TrumpEquipMode give the same result.
                    hhhd_Equip.SetActive(!IsOtherPet && TrumpEquipMode.Instance.CheckEquipTips(TrumpMode.Instance.GetTrumpByTrumpId(trumpId)));

                    updateSwitchButtons();
                }
            }
            else if (sender == GoodsMode.Instance)
            {
                if (code == GoodsMode.Instance.UPDATE_PET_GOODS)
                {
                    updateSwitchButtons();
                }
            }
            else if (sender == TrumpMarkMode.Instance)
            {
                if (code == TrumpMarkMode.Instance.UPDATE_RED)
                {
                    hhhd_Mark.SetActive(TrumpMarkMode.Instance.isMarkFree && !IsOtherPet);
                }
            }
            else if (sender == TrumpEquipMode.Instance)
            {
                if (code == 11)
                {
                    hhhd_Equip.SetActive(!IsOtherPet && TrumpEquipMode.Instance.CheckEquipTips(TrumpMode.Instance.GetTrumpByTrumpId(trumpId)));
                }
            }

        }

        private void OnCloseClick(GameObject obj)
        {
            // Switches back to the info tab so the next opening starts there.
            tog_info.value = true;
            CloseView();
        }

        private void onBtnPrevClick(GameObject go)
        {
            // Wraps around: from index 0 it goes to the last pet. An id missing from the list
            // gives -1, then -2, which also wraps to Count - 1.
            int index = TrumpListView.Instance.ShowTrumpIdList.IndexOf(trumpId);
            index--;
            if (index < 0)
            {
                index = TrumpListView.Instance.ShowTrumpIdList.Count - 1;
            }

            OpenView(TrumpListView.Instance.ShowTrumpIdList[index]);
        }

        private void onBtnNextClick(GameObject go)
        {
            // Wraps around: from index Count - 1 it goes to 0. An id missing from the list gives
            // -1 + 1 = 0, the first pet.
            int index = TrumpListView.Instance.ShowTrumpIdList.IndexOf(trumpId);
            index++;
            if (index >= TrumpListView.Instance.ShowTrumpIdList.Count)
            {
                index = 0;
            }
            OpenView(TrumpListView.Instance.ShowTrumpIdList[index]);
        }

        /// <summary>
        /// Steps through TrumpMode.AllTrumps by value and wraps at both ends. For example, with 5
        /// pets, index 4 plus 1 gives 0, and index 0 minus 1 gives 4. When isPet is true it returns
        /// that entry.
        /// </summary>
        private TrumpVo getNearTrumpOrPet(int curIndex, int value, bool isPet)
        {
            curIndex = curIndex + value;
            if (curIndex >= TrumpMode.Instance.AllTrumps.Count)
            {
                curIndex = 0;
            }
            if (curIndex < 0)
            {
                curIndex = TrumpMode.Instance.AllTrumps.Count - 1;
            }
            TrumpVo vo = TrumpMode.Instance.AllTrumps[curIndex];
            if (isPet)
            {
                return vo;
            }
            else
            {
                return getNearTrumpOrPet(curIndex, value, isPet);
            }
        }

        /// <summary>
        /// The one place that picks the data source: ShowPetVo while another player's pet is shown,
        /// otherwise TrumpMode's lookup by id.
        /// </summary>
        public TrumpVo getTrumpVo(uint trumpId)
        {
            if (IsOtherPet)
            {
                return ShowPetVo;
            }
            return TrumpMode.Instance.GetTrumpByTrumpId(trumpId);
        }
    }

}
