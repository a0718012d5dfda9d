/*
 * Shows an exchange screen with two parts: a left column of exchange types built from
 * ExchangeMode's type list, and a right grid of entries for the selected type. Opening records the
 * type and, optionally, a scroll offset. Selecting a type reads ExchangeMode's cached list, or
 * asks ExchangeControl for it when none is cached. Later ExchangeMode notifications refresh the
 * whole grid (code 1) or one entry (code 2), and RoleMode fortune updates refresh the crystal
 * count. When opened from the bag, the goods view is hidden and then restored on close.
 */
using System.Collections.Generic;
using UnityEngine;
using com.game.module.test;
using com.game.module.main;
using com.game.Public.Message;
using Com.Game.Module.Manager;
using com.game.data;
using com.game.vo;
using Com.Game.Module.Role;

namespace Assets.Scripts.com.game.module.MagicCrystalExchange
{
    class ExchangeView:BaseView<ExchangeView>
    {
        private UILabel magicCrystalNum;
        private UIScrollView scrollView;
        private UIScrollBar scrollBar;
        /// <summary>
        /// Scroll offset in entry steps, set by OpenView from a goodsId and applied to the scroll
        /// bar shortly after the left column is built; CloseView resets it to 0.
        /// </summary>
        private float scrollValue = 0f;
        private UIGrid grid;
        private UISprite magicCrystalIcon;
        /// <summary>
        /// Currently selected exchange type; defaults to 1 and is overwritten by OpenView and by
        /// each toggle selection.
        /// </summary>
        private uint type = 1;
        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }

        }

        public override int panelID
        {
            get
            {
                return 309;
            }
        }

        public override string url
        {
            get
            {
                return "UI/MagicCrystalExchange/ExchangeView.assetbundle";
            }
        }

        public override bool IsShowMoney
        {
            get
            {
                return true;
            }
        }

        protected override void Init()
        {
            FindInChild<Button>("btn_close").onClick = (GameObject e) =>
            {
                CloseView();
            };
            grid = this.FindInChild<UIGrid>("right/ScrollView/Grid");
            scrollView = this.FindInChild<UIScrollView>("right/ScrollView");
            scrollBar = this.FindInChild<UIScrollBar>("right/ScrollView");

            magicCrystalNum = this.FindInChild<UILabel>("right/label");
            magicCrystalIcon = this.FindInChild<UISprite>("right/magicCrystal");
            magicCrystalIcon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            // The crystal label's icon is the configured icon of item 900004, looked up in the
            // CommonIcon atlas.
            var ID = global::com.game.manager.BaseDataMgr.instance.GetDataById<SysItemVo>(900004).icon;
            string name = ID.ToString();
            magicCrystalIcon.spriteName = name;
            // The left column is built here during Init, and building it selects the toggle that
            // matches type.
            UpdateLeft();
        }
        /// <summary>
        /// Set by OpenViewFromBag and cleared in HandleBeforeCloseView, which uses it to bring the
        /// bag view back.
        /// </summary>
        bool fromBag = false;
        /// <summary>
        /// Opens on the first type returned by GetExchangeTypes, so it expects at least one entry;
        /// the goods view stays hidden while this view is up.
        /// </summary>
        public void OpenViewFromBag(uint type = 3)
        {
            var types = Singleton<ExchangeMode>.Instance.GetExchangeTypes();
            type = types[0].type;
            this.OpenView(type);
            if (Singleton<GoodsView>.Instance.gameObject != null)
            {
                Singleton<GoodsView>.Instance.gameObject.SetActive(false);
            }
            fromBag = true;
        }
        public void OpenView(uint type = 1,uint goodsId = 0)  //灵晶兑换
        {
            this.type = type;
            // Only ids below 100000 move the scroll: the last decimal digit minus one becomes the
            // offset, and 0 maps to 1; for example, goodsId 1234 gives 3 and 1230 gives 1.
            if (goodsId != 0&&goodsId<100000)
            {
                this.scrollValue = goodsId % 10==0?1: (goodsId % 10) - 1;
            }
            base.OpenView();
        }

        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();
            // The crystal count is refreshed on every open, not only on fortune updates.
            UpdateNum();
        }
        protected override void HandleBeforeCloseView()
        {
            base.HandleBeforeCloseView();
            // Restores the bag only when this view was opened from it; the flag is cleared first
            // so a second close does nothing.
            if (fromBag)
            {
                fromBag = false;
                if (Singleton<GoodsView>.Instance.gameObject != null)
                {
                    Singleton<GoodsView>.Instance.gameObject.SetActive(true);
                    Singleton<GoodsView>.Instance.UpdateComposeTips();
                    Singleton<MoneyView>.Instance.OpenView();
                }

            }

            Singleton<ExchangeMode>.Instance.ClearCache();
        }


        public override void RegisterUpdateHandler()
        {
            // Both modes feed the same DataUpdated, which tells them apart by sender.
            Singleton<ExchangeMode>.Instance.dataUpdated += DataUpdated;
            Singleton<RoleMode>.Instance.dataUpdated += DataUpdated;
            Singleton<ExchangeMode>.Instance.dataUpdatedWithParam += DataUpdateWithParam;
        }
        public override void CancelUpdateHandler()
        {
            Singleton<ExchangeMode>.Instance.dataUpdated -= DataUpdated;
            Singleton<RoleMode>.Instance.dataUpdated -= DataUpdated;
            Singleton<ExchangeMode>.Instance.dataUpdatedWithParam -= DataUpdateWithParam;
        }
        void DataUpdateWithParam(object sender, int code, object param)
        {
            // Code 2 carries one changed entry; other codes on this event are ignored.
            if (code == 2)
            {
                var data = (PCustomDataType.PDailyExchange)param;
                UpdateItem(data);
            }

        }

        void UpdateItem(PCustomDataType.PDailyExchange data) {
            // UpdateRight activates children from index 0 and hides the rest, so the first
            // inactive child ends the live entries; matches by id are refreshed in place.
            GameObject grid = FindChild("right/ScrollView/Grid");
            for (int i = 0; i < grid.transform.childCount; i++) {
                GameObject go = grid.transform.GetChild(i).gameObject;
                if (!go.activeSelf) {
                    break;
                }
                ExchangeItem item = go.GetComponent<ExchangeItem>();
                if (item.vo.id == data.id) {
                    item.SetData(data);  
                }
            }
        }

        public override void DataUpdated(object sender, int code)
        {
            if (sender == Singleton<ExchangeMode>.Instance)
            {
                if (code == 1)
                {
                    UpdateByType();
                }
            }
            else if (sender == Singleton<RoleMode>.Instance)
            {
                if(code== Singleton<RoleMode>.Instance.UPDATE_FORTUNE)
                {
                    UpdateNum();
                }
            }
        }
        
        void UpdateNum()
        {
            // Large balances go through the ExchangeView_900 format: above 100000, the value
            // divided by 10000 is passed, so 250000 passes 25; smaller values print as they are.
            if(MeVo.instance.magicCrystal>100000)
                this.magicCrystalNum.text = string.Format(LanguageManager.GetWord("ExchangeView_900"),MeVo.instance.magicCrystal/10000);
            else
                this.magicCrystalNum.text = MeVo.instance.magicCrystal.ToString();
        }
        void UpdateLeft()
        {
            // Existing children of left/grid are reused in order, and child 0 is the template
            // cloned for any extra type; children beyond the type count are hidden.
            var types = Singleton<ExchangeMode>.Instance.GetExchangeTypes();
            GameObject item0 = FindChild("left/grid/0");
            NGUITools.AddMissingComponent<TypeItem>(item0);
            GameObject grid = FindChild("left/grid");
            int count = grid.transform.childCount;
          
            int i = 0;
            for (i = 0; i < types.Count; i++)
            {
                GameObject item = null;
                if (i < count)
                {
                    item = grid.transform.GetChild(i).gameObject;
                }
                else
                {
                    item = NGUITools.AddChild(grid, item0);
                    item.name = i.ToString();
                }
                UIToggle toggle = NGUITools.FindInChild<UIToggle>(item);
                // Each toggle reports through OnSelectType, which reads the type from the toggle's
                // TypeItem.
                toggle.onStateChange = OnSelectType;
                item.SetActive(true);
                item.GetComponent<TypeItem>().SetData(types[i]);
                // Switches on the toggle for the type given to OpenView, so that type starts
                // selected.
                if (type == types[i].type)
                {
                   
                    toggle.value = true;

                }
                // Keeps the toggle at index 2 in equipTog, only the first time one is seen.
                if (i == 2)
                    if (equipTog == null)
                        equipTog = toggle;
            }

            for (; i < count; i++)
            {
                grid.transform.GetChild(i).gameObject.SetActive(false);
            }
            UIGrid pGrid = this.FindInChild<UIGrid>("left/grid");
            UIScrollView pScrollView = this.FindInChild<UIScrollView>("left");
            // After layout, the scroll view resets its position to fit the repositioned items.
            pGrid.onReposition = pScrollView.ResetPosition;
            pGrid.Reposition();


            // Applied 0.3 seconds later, with each offset step worth 0.145 of the bar, so offset 2
            // gives 0.29; skipped if the view has closed in the meantime.
            vp_Timer.In(0.3f, () =>
            {
                if(IsOpened)
                    scrollBar.value = scrollValue * 0.145f;
            });


        }
        public UIToggle equipTog;
        public void OnSelectType(bool state)
        {
            // Toggles also report turning off; only the one turned on acts.
            if (state)
            {

                TypeItem typeItem = UIToggle.current.gameObject.GetComponent<TypeItem>();
                this.type = typeItem.vo.type;

                List<PCustomDataType.PDailyExchange> l = Singleton<ExchangeMode>.Instance.GetExchangeInfo(type);
                // With no cached list, the grid is emptied and the list requested; it appears when
                // ExchangeMode later raises code 1, which UpdateByType handles.
                if (l == null)
                {
                    UpdateRight(null);
                    Singleton<ExchangeControl>.Instance.request1((ushort)type);
                }
                else
                {
                    UpdateRight(l);
                }
            }
        }
        void UpdateByType()
        {
            List<PCustomDataType.PDailyExchange> l = Singleton<ExchangeMode>.Instance.GetExchangeInfo(type);
            // A null list means the current type still has no data, so the grid is left unchanged.
            if (l != null)
            {
                UpdateRight(l);
            }
        }
        public ExchangeItem item0;
        void UpdateRight(List<PCustomDataType.PDailyExchange> list)
        {
            if (list != null)
            {
                // Only type 3 lists are reordered, in place, by ascending goodsId.
                if (type == 3)
                {
                    list.Sort(Sort);
                }
            }
            GameObject item0 = FindChild("right/ScrollView/Grid/0");
            // Stores the template's ExchangeItem in the public item0 field; the local GameObject
            // of the same name is the clone source.
            this.item0=NGUITools.AddMissingComponent<ExchangeItem>(item0);
            GameObject grid = FindChild("right/ScrollView/Grid");
            int count = grid.transform.childCount;
          
            int i = 0;
            // A null list counts as empty, so every child gets hidden.
            int count2 = list != null ? list.Count : 0;
            for (i = 0; i < count2; i++)
            {
                GameObject item = null;
                if (i < count)
                {
                    item = grid.transform.GetChild(i).gameObject;
                }
                else
                {
                    item = NGUITools.AddChild(grid, item0);
                    item.name = i.ToString();
                }
                item.SetActive(true);
                item.GetComponent<ExchangeItem>().SetData(list[i]);
            }

            for (; i < count; i++)
            {
                grid.transform.GetChild(i).gameObject.SetActive(false);
            }

            this.grid.onReposition = scrollView.ResetPosition;
            this.grid.Reposition();
        }
        int Sort(PCustomDataType.PDailyExchange p1,PCustomDataType.PDailyExchange p2)
        {
            // Negative when p1 has the smaller goodsId, which puts lower ids first.
            return (int)(p1.goodsId-p2.goodsId);
            
        }

        public override void CloseView()
        {
            base.CloseView();

            // Cleared so that a later OpenView without a goodsId starts at the top.
            scrollValue = 0f;


        }
        void fcu()
        {
            // Same scroll bar assignment as the delayed callback in UpdateLeft, applied only while
            // open.
            if (IsOpened)
                scrollBar.value = scrollValue * 0.145f;
        }
    }
}
