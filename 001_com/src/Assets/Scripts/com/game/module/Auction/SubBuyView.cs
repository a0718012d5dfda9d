/*
 * Drives the buy page of an auction screen: it builds the type, subtype, filter and job pickers
 * from lists held by AuctionMode, sends each choice to AuctionControl, and fills item slots when
 * AuctionMode reports new data. Results are shown on three page containers named "0", "1" and "2",
 * which stand for the previous, current and next page; the user scrolls between them and they are
 * renamed and moved so the centered one always holds the current page. Data comes either from
 * server pages (opr Normal) or from a local search result cut into pages of 8 (opr Search).
 * RegisterUpdateHandler must be active for any reply to reach the view, and Init must have run
 * before the page containers and item views exist.
 */
using UnityEngine;
using System.Collections.Generic;
using com.net;
using com.game;
using com.game.utils;
using com.game.module.test;
using com.game.module.Team;
using com.game.Public.Message;
using Com.Game.Module.Role;
using com.game.Public.Confirm;
using com.game.vo;
using com.game.module.effect;
using Com.Game.Utils;
using com.game.module.Mall;
using Com.Game.Module.Waiting;
using com.game.Public.Rules;

namespace Assets.Scripts.com.game.module.Auction
{
    /// <summary>
    /// A view with no layer that owns the auction list, its pickers and its paging; most state
    /// lives in the cur* fields and is resent in full with every list request.
    /// </summary>
    class SubBuyView : BaseView<SubBuyView>
    {
        public override ViewLayer layerType { get { return ViewLayer.NoneLayer; } }

        private UILabel labelMoney;
        private UILabel labelPage;
        private UILabel labelScreening, labelBuyLimit;
        private UILabel labelprofession;


        private UIGrid m_grid;

        private GameObject goScreeningTips, goScreeningItem, goPrice, goScreening;
        private GameObject goNoItem, goBtnBuy, goNotBuy;

        private GameObject goprofession, professionTips;
        private GameObject goprofessionItem;

        private UIGrid gridScreening;
        private UIGrid gridSubType;
        private UIGrid gridprofession;
        private const string SUBTYPE_NAME = "subType";

        /// <summary>
        /// Set as a 1-based index by OpenView, then replaced by the type value taken from
        /// listTypeInfo once a type is chosen, so it holds an index before the first selection and
        /// a type value after it.
        /// </summary>
        public byte curType = 1;
        private byte curTag;
        private byte curScreening;
        /// <summary>
        /// The sort order sent to the server; onChangeOrder flips it between two codes.
        /// </summary>
        private byte curOrder = (byte)PCustomDataType.AuctionOrderType.AOT_Asce;
        /// <summary>
        /// curPage and sumPage are 1-based; setPage and the arrow buttons keep curPage within
        /// 1..sumPage.
        /// </summary>
        private byte curPage = 1, sumPage;
        /// <summary>
        /// Starts at -2 before any type is selected; selecting a type sets it to NO_SUBTYPE, and
        /// choosing a subtype sets it to that subtype's value.
        /// </summary>
        private sbyte curSubType = -2;

        /// <summary>
        /// Maps each of the three page containers to the AuctionItemView slots under it; updateInfo
        /// and the timer only touch the list of the centered container.
        /// </summary>
        private Dictionary<Transform, List<AuctionItemView>> dicList = new Dictionary<Transform, List<AuctionItemView>>();

        private Button btnAttention, btnBuy;

        /// <summary>
        /// The item whose toggle was last switched on; onBuy reads it and updateInfo clears it
        /// whenever the list is refilled.
        /// </summary>
        private AuctionItemView curSelectAuction;

        private UISprite arrow;
        /// <summary>
        /// The whole search result; updateSearchInfo copies slices of it when opr is Search.
        /// </summary>
        private List<PCustomDataType.PAuctionHouse> listSearch;
        private Transform tfTypes, tfSubTypes;

        private const sbyte NO_SUBTYPE = 0;
        /// <summary>
        /// NO_FILTER, NO_TYPE and NO_JOB are not assigned here, so they hold the byte default 0 and
        /// act as the "nothing chosen" value in requests.
        /// </summary>
        private byte NO_FILTER;
        private byte NO_TYPE;
        private byte NO_JOB;

        /// <summary>
        /// True until the first open after Init or Clear, when the type, filter and job lists are
        /// built once from AuctionMode.
        /// </summary>
        private bool isFirst = true;
        /// <summary>
        /// Set by updateInfo when the list shown is AuctionMode.listAttention, so later refreshes
        /// ask for the attention list instead of a normal page.
        /// </summary>
        private bool isAttentionGoods;
        // 当前筛选条件数据
        private List<PCustomDataType.PAuctionHouseFilter> curListFilter = new List<PCustomDataType.PAuctionHouseFilter>();
        // 中心控制
        private UICenterOnChild centerChild;
        //三个列表
        private List<Transform> listTfs = new List<Transform>();

        private UIGrid gridItem;

        /// <summary>
        /// Search means the pages come from listSearch in memory; Normal means every page change is
        /// a server request.
        /// </summary>
        public Opr opr;
        public enum Opr 
        {
            Search,
            Normal
        }

        private byte job;
        /// <summary>
        /// Extra gap added above the subtype panel in resetTypePos so it does not touch the
        /// selected type row.
        /// </summary>
        private float lerpy = 16f;
        /// <summary>
        /// Finds every widget and wires the handlers; it runs before any data is shown, and the
        /// three page containers with their item slots must exist under itemView/items as children
        /// named 0, 1 and 2.
        /// </summary>
        protected override void Init()
        {
            FindInChild<UIWidgetContainer>("search").onClick =
                (GameObject o) => { Singleton<AuctionSearchView>.Instance.OpenView(); };

            labelMoney = FindInChild<UILabel>("money");
            labelPage = FindInChild<UILabel>("page/page");

            goScreeningTips = FindChild("screeningTips");
            professionTips = FindChild("professionTips");

            tfTypes = FindInChild<Transform>("itemKindView");
            tfSubTypes = FindInChild<Transform>("itemKindView/subType");

            (tfSubTypes as Transform).gameObject.SetActive(false);

            gridSubType = (tfSubTypes as Transform).GetComponent<UIGrid>();
            gridScreening = FindInChild<UIGrid>("screeningTips/items");

            gridprofession = FindInChild<UIGrid>("professionTips/items");

            m_grid = FindInChild<UIGrid>("grid");
            goPrice = NGUITools.FindChild(m_grid.gameObject, "price");

            goprofession = NGUITools.FindChild(m_grid.gameObject, "profession");

            goNoItem = FindChild("noItem");
            arrow = NGUITools.FindInChild<UISprite>(goPrice.gameObject, "Sprite");

            goPrice.GetComponent<UIWidgetContainer>().onClick = onChangeOrder;

            goprofession.GetComponent<UIWidgetContainer>().onClick = onProfession;

            goScreening = NGUITools.FindChild(m_grid.gameObject, "itemName");
            goScreeningItem = FindChild("screeningTips/items/0");
            goprofessionItem = FindChild("professionTips/items/0");

            labelScreening = NGUITools.FindInChild<UILabel>(goScreening.gameObject, "Label");
            labelprofession = NGUITools.FindInChild<UILabel>(goprofession.gameObject, "Label");

            btnAttention = FindInChild<Button>("btnAttention");
            goBtnBuy = FindChild("btnBuy");
            goNotBuy = FindChild("notBuy");

            btnAttention.onClick = onAttention;

            btnBuy = FindInChild<Button>("btnBuy");
            btnBuy.onClick = onBuy;

            FindInChild<UIWidgetContainer>("screeningTips/mask").onClick =
                (GameObject o) => { goScreeningTips.SetActive(false); };

            FindInChild<UIWidgetContainer>("professionTips/mask").onClick =
                (GameObject o) => { professionTips.SetActive(false); };

            FindInChild<Button>("btnRecharge").onClick =
                (GameObject o) => 
                {
                    ViewManager.CloseAllView();
                    Singleton<MallMainView>.Instance.OpenView();
                };

            labelBuyLimit = FindInChild<UILabel>("buyLimit");
            FindInChild<UIWidgetContainer>("rule").onClick = (GameObject o) => { RulesView.instance.ShowWindow(182); };
            gridItem = FindInChild<UIGrid>("itemView/items");
            FindInChild<Button>("page/btnLeft").onClick = onBtnLeft;
            FindInChild<Button>("page/btnRight").onClick = onBtnRight;

            NGUITools.FindInChild<UIWidgetContainer>(goScreening.gameObject).onClick = (GameObject o) =>
            {
                goScreeningTips.SetActive(true);
                updateScreening();
            };

            centerChild = FindInChild<UICenterOnChild>("itemView/items");
            centerChild.onCenterFinish = onCenterFinish;

            // Each of the three page containers gets its own list of item slots, one per child, so
            // a page can be filled without touching the others.
            for (int i = 0; i < 3; i++)
            {
                Transform tf = FindChild("itemView/items/" + i).transform;
                listTfs.Add(tf);
                dicList[tf] = new List<AuctionItemView>();
                foreach (Transform childTf in tf)
                {
                    // AddMissingComponent reuses an AuctionItemView already on the slot, so
                    // running Init again does not stack components.
                    var auctionItem = NGUITools.AddMissingComponent<AuctionItemView>(childTf.gameObject);
                    auctionItem.initItem();
                    auctionItem.toggle = NGUITools.FindInChild<UIToggle>(childTf.gameObject, "item");
                    // Allowing none lets the toggle group have no item selected after a refill,
                    // when updateInfo switches every toggle off.
                    auctionItem.toggle.optionCanBeNone = true;
                    // The attention icon sits two levels under the slot, which is why
                    // attentionGoods climbs parent.parent to reach the AuctionItemView.
                    NGUITools.FindInChild<Button>(childTf.gameObject, "item/iconAttention").onClick = attentionGoods;
                    // onChange fires for both switching on and off; onAuctionItem ignores the off
                    // case.
                    EventDelegate.Add(auctionItem.toggle.onChange, onAuctionItem);
                    dicList[tf].Add(auctionItem);
                }
            }
        }

        //中心格变化，刷新位置
        private void onCenterFinish()
        {
            // Runs when the scroll stops on a container. Stopping on "0" or "2" means the user
            // dragged to the previous or next page: the names are swapped so the centered one
            // becomes "1", the page number moves one step, and resetPos puts the other two back
            // above and below it.
            GameObject go = centerChild.centeredObject;
            if (go == null) return;
            if (go.name == "0")
            {
                changeName("0");
                onBtnLeft();
            }
            else if (go.name == "2")
            {
                changeName("2");
                onBtnRight();
            }
            resetPos();
        }

        // 重置位置
        private void resetPos()
        {
            // Finds the three containers by their current role names rather than by list order,
            // because changeName reassigns those names after every page turn.
            Transform tfTop = null, tfBottom = null, tfCenter = null;
            foreach (Transform tf in listTfs)
            {
                if (tf.name == "0")
                {
                    tfTop = tf;
                }
                else if (tf.name == "2")
                {
                    tfBottom = tf;
                }
                else if (tf.name == "1")
                {
                    tfCenter = tf;
                }
            }
            // The neighbours are placed one cell height above and below the center; for example
            // with the center at y = 0 and cellHeight 400, "0" goes to 400 and "2" to -400.
            float x = tfCenter.localPosition.x;
            float y = tfCenter.localPosition.y;
            // Vector3 built from two values leaves z at 0.
            tfTop.localPosition = new Vector3(x, y + gridItem.cellHeight);
            tfBottom.localPosition = new Vector3(x, y - gridItem.cellHeight);
            setPage(Singleton<AuctionMode>.Instance.pageCur, Singleton<AuctionMode>.Instance.pageSum);
        }

        // 交换父物体位置
        private void changeName(string name)
        {
            foreach (Transform tf in listTfs)
            {
                if (tf.gameObject.name == "1")
                {
                    tf.gameObject.name = name;
                    break;
                }
            }
            // Together with the loop this swaps two names: if the user centered "2", the old
            // center "1" becomes "2" and the newly centered container becomes "1", so the old page
            // is reused as the next page.
            centerChild.centeredObject.name = "1";
        }

        /// <summary>
        /// Sends a cancel request if the item is already followed and a follow request otherwise;
        /// the view changes only when AuctionMode later raises UPDATE_ATTENTION.
        /// </summary>
        private void attentionGoods(GameObject go)
        {
            var item = go.transform.parent.parent.GetComponent<AuctionItemView>();
            AuctionMode.AttentionType type;
            if (item.Data.isAttention)
            {
                type = AuctionMode.AttentionType.Cancel;
            }
            else
            {
                type = AuctionMode.AttentionType.Attention;
            }
            Singleton<AuctionControl>.Instance.Attention(item.Data.id, (byte)type);
        }

        /// <summary>
        /// Opens the job picker; the choice is handled in onClickprofessionItem.
        /// </summary>
        private void onProfession(GameObject go)
        {
            professionTips.SetActive(true);
        }

        /// <summary>
        /// Sorting is disabled while showing search results, because those pages are sliced locally
        /// and not re-sorted.
        /// </summary>
        private void onChangeOrder(GameObject go)
        {
            if (opr == Opr.Search) return;
            // -curOrder + 3 maps 1 to 2 and 2 to 1, so each click swaps the two order codes, and
            // the arrow is turned 180 degrees to match.
            curOrder = (byte)(-1 * curOrder + 3);
            arrow.transform.Rotate(180 * Vector3.forward);
            getAuctionInfo();
        }

        /// <summary>
        /// Does nothing without a selected item that has data. The goodsId is stored on AuctionMode
        /// before the request, and a waiting view is opened against btnBuy while the buy request is
        /// pending.
        /// </summary>
        private void onBuy(GameObject go)
        {
            if (curSelectAuction == null || curSelectAuction.Data == null) return;
            Singleton<AuctionMode>.Instance.buyGoodsId = curSelectAuction.Data.goodsId;
            Singleton<WaitingView>.Instance.DelayOpenView(btnBuy);
            Singleton<AuctionControl>.Instance.Buy(curSelectAuction.Data.id);
        }

        /// <summary>
        /// Asks for the followed items and hides the price, job and filter headers; the list itself
        /// arrives later through DataUpdated code 3.
        /// </summary>
        private void onAttention(GameObject go)
        {
            Singleton<AuctionControl>.Instance.GetAttentionInfo();
            goPrice.SetActive(false);
            goprofession.SetActive(false);
            goScreening.SetActive(false);
        }

        /// <summary>
        /// Only reacts when a toggle turns on; the toggle is the "item" child, so its parent holds
        /// the AuctionItemView.
        /// </summary>
        private void onAuctionItem()
        {
            UIToggle tg = UIToggle.current;
            if (!tg.value) return;
            var go = tg.gameObject;
            AuctionItemView item = go.transform.parent.GetComponent<AuctionItemView>();
            setSelectAuctionItem(item);
        }

        /// <summary>
        /// Called without an argument to clear the selection.
        /// </summary>
        private void setSelectAuctionItem(AuctionItemView item = null)
        {
            curSelectAuction = item;
        }

        // 子页面变化
        private void onPosItem(GameObject go)
        {
            // Reads the subtype from the slot's AuctionItemView and requests the list for it.
            var item = go.transform.parent.GetComponent<AuctionItemView>();
            curSubType = (sbyte)item.SubType;
            getAuctionInfo();
        }

        /// <summary>
        /// Every normal request resends all current choices (tag, type, subtype, filter, order,
        /// job, page) and switches back to server paging.
        /// </summary>
        private void getAuctionInfo()
        {
            opr = Opr.Normal;
            Singleton<AuctionControl>.Instance.GetAuctionInfo(curTag, curType, (byte)curSubType, curScreening, curOrder, job, curPage);
        }

        /// <summary>
        /// Listens to RoleMode for money changes and to AuctionMode for list and attention changes;
        /// CancelUpdateHandler must remove the same three handlers.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            Singleton<RoleMode>.Instance.dataUpdated += DataUpdated;
            Singleton<AuctionMode>.Instance.dataUpdated += DataUpdated;
            Singleton<AuctionMode>.Instance.dataUpdatedWithParam += DataUpdatedWithParam;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<RoleMode>.Instance.dataUpdated -= DataUpdated;
            Singleton<AuctionMode>.Instance.dataUpdated -= DataUpdated;
            Singleton<AuctionMode>.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;
        }

        /// <summary>
        /// On an attention change, the attention list is fetched again while it is shown; otherwise
        /// only the matching item on the current page is patched in place.
        /// </summary>
        private void DataUpdatedWithParam(object sender, int code, object param)
        {
            if (sender == Singleton<AuctionMode>.Instance && code == AuctionMode.UPDATE_ATTENTION)
            {
                if (isAttentionGoods)
                {
                    Singleton<AuctionControl>.Instance.GetAttentionInfo();
                }
                else
                {
                    updateAttention(param as AttentionVo);
                }
            }
        }

        #region DataChange
        /// <summary>
        /// Dispatches AuctionMode codes: 3 shows the attention list, 0 shows a page of auction
        /// items, 8 refreshes whichever list is showing, 12 updates the buy limit, and 5 is
        /// ignored.
        /// </summary>
        public override void DataUpdated(object sender, int code)
        {
            if (sender == Singleton<RoleMode>.Instance)
            {
                if (code == Singleton<RoleMode>.Instance.UPDATE_FORTUNE)
                {
                    updateMoney();
                }
            }
            else if (sender == Singleton<AuctionMode>.Instance)
            {
                // Code 5 is matched only so that it does nothing.
                if (code == 5) { }
                else if (code == 3)
                {
                    // The attention list is shown as a single page, so paging is reset to 1/1 and
                    // both neighbour containers are hidden.
                    setPage(1, 1);
                    // On the first open HandleAfterOpenView shows the attention list itself, so
                    // the reply is only used for later opens.
                    if (!isFirst)
                    {
                        updateInfo(Singleton<AuctionMode>.Instance.listAttention);
                    }
                }
                else if (code == 0)
                {
                    setPage(Singleton<AuctionMode>.Instance.pageCur, Singleton<AuctionMode>.Instance.pageSum);
                    updateInfo(Singleton<AuctionMode>.Instance.listAuction);
                }
                else if (code == 8)
                {
                    // Refetches whichever list is showing so it matches the latest server state.
                    if (isAttentionGoods)
                    {
                        Singleton<AuctionControl>.Instance.GetAttentionInfo();
                    }
                    else
                    {
                        getAuctionInfo();
                    }
                }
                else if (code == 12)
                {
                    updateBuyLimit();
                }
            }
        }
        #endregion

        /// <summary>
        /// Stores the page numbers, writes the label as "cur/sum" and shows a neighbour container
        /// only if the user can scroll to it.
        /// </summary>
        private void setPage(byte cur, byte sum)
        {
            curPage = cur;
            sumPage = sum;
            labelPage.text = cur + "/" + sum;
            foreach (Transform tf in listTfs)
            {
                if (tf.gameObject.name == "0")
                {
                    // For example at 1/3 the previous container is hidden and the next one shown;
                    // at 3/3 it is the other way round, so the scroll view cannot go past either
                    // end.
                    tf.gameObject.SetActive(curPage != 1);
                }
                if (tf.gameObject.name == "2")
                {
                    tf.gameObject.SetActive(curPage < sumPage);
                }
            }
        }

        /// <summary>
        /// Applies a search result: it selects the matching type, filter and subtype in the
        /// pickers, then shows the results from memory in pages of 8.
        /// </summary>
        public void updateSearch(SearchVo vo)
        {
            int c = tfTypes.childCount;
            // Starts at child 1, because child 0 is not a type row, and skips the subtype panel;
            // every other child's name is its index in listTypeInfo.
            for (int i = 1; i < c; i++)
            {
                GameObject go = tfTypes.GetChild(i).gameObject;
                if (go.name == SUBTYPE_NAME) continue;

                // byte.Parse throws if a child name is not a number, so only the panel named
                // subType may have a non-numeric name among these children.
                byte index = byte.Parse(go.name);
                PCustomDataType.PAuctionHouseType type = Singleton<AuctionMode>.Instance.listTypeInfo[index];

                if (type.type == vo.type)
                {
                    go.GetComponent<UIToggle>().value = true;

                    // updateSubType rebuilds the subtype panel for this type before the loop below
                    // looks for the searched subtype in it.
                    curSubType = NO_SUBTYPE;
                    curType = type.type;
                    updateSubType(type.subtypes);

                    goPrice.SetActive(true);
                    goprofession.SetActive(true);
                    goScreening.SetActive(true);
                    break;
                }
            }

            // Only the label and curScreening are set; no request is sent, since the search
            // already supplied the items.
            List<PCustomDataType.PAuctionHouseFilter> listFilter = Singleton<AuctionMode>.Instance.listScreeningInfo;
            for (int i = 0; i < listFilter.Count; i++)
            {
                var filter = listFilter[i];
                if (filter.filter == vo.filter)
                {
                    setScreeningData(vo.filter, filter.name);
                }
            }

            // Subtype children are named by subtype value in setSubTypeInfo, so the name is
            // compared with vo.subType directly.
            c = tfSubTypes.childCount;
            for (int i = 0; i < c; i++)
            {
                GameObject go = tfSubTypes.GetChild(i).gameObject;
                byte subType = byte.Parse(go.name);
                if (subType == vo.subType)
                {
                    go.GetComponent<UIToggle>().value = true;
                    break;
                }
            }

            // Setting Search makes the arrows and scrolling page through listSearch instead of
            // asking the server.
            opr = Opr.Search;
            // The page count rounds up; for example 17 results give Ceiling(2.125) = 3 pages, and
            // 0 results give 0.
            setPage(1, (byte)System.Math.Ceiling(vo.items.Count / 8.0));
            listSearch = vo.items;
            updateSearchInfo();
        }

        private void updateMoney()
        {
            labelMoney.text = MeVo.instance.diamond.ToString();
        }

        //处理关注信息
        private void updateAttention(AttentionVo vo)
        {
            // Only the centered page is searched, since it is the only one holding current data;
            // the count and flag are changed locally and AttentionChange redraws the slot.
            var list = dicList[centerChild.centeredObject.transform];
            for (int i = 0; i < list.Count; i++)
            {
                var item = list[i];
                if (item.Data.id == vo.itemId)
                {
                    if (vo.type == (byte)AuctionMode.AttentionType.Attention)
                    {
                        item.Data.attentionNum++;
                        item.Data.isAttention = true;
                    }
                    else
                    {
                        item.Data.attentionNum--;
                        item.Data.isAttention = false;
                    }
                    item.AttentionChange();
                    break;
                }
            }
        }

        /// <summary>
        /// curType here is a 1-based position in listTypeInfo, used on the first open to pick the
        /// starting type.
        /// </summary>
        public void OpenView(byte curType = 1)
        {
            this.curType = curType;
            base.OpenView();
        }

        /// <summary>
        /// Search opens skip all of this because updateSearch has already filled the view. The
        /// first open builds the pickers and shows either the attention list, if it has entries, or
        /// the auction list for the chosen type; later opens just refetch whichever list was
        /// showing.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            if (opr == Opr.Search)
            {
                //搜索进来 不走下面的逻辑
                return;
            }
            // Every non-search open starts again from page 1.
            curPage = 1;

            updateMoney();

            updateBuyLimit();

            // isFirst is cleared here, before any reply arrives, so DataUpdated code 3 is handled
            // as a normal refresh from now on.
            if (isFirst)
            {
                updateScreeningInfo();

                isFirst = false;
                // Followed items take priority on the first open, and the type and subtype pickers
                // are left unselected.
                if (Singleton<AuctionMode>.Instance.listAttention.Count > 0)
                {
                    updateInfo(Singleton<AuctionMode>.Instance.listAttention);
                    goPrice.SetActive(false);
                    goprofession.SetActive(false);
                    goScreening.SetActive(false);
                    (tfSubTypes as Transform).gameObject.SetActive(false);
                }
                else
                {
                    // Type rows sit at child curType because child 0 is not a type row, while
                    // listTypeInfo is 0-based, hence curType - 1 on the next line.
                    GameObject type = tfTypes.GetChild(curType).gameObject;
                    type.GetComponent<UIToggle>().value = true;

                    // After this curType holds the type value rather than the position, which is
                    // what requests and UpdateTypeTable expect.
                    var vo = Singleton<AuctionMode>.Instance.listTypeInfo[curType - 1];
                    curSubType = NO_SUBTYPE;
                    curType = vo.type;
                    updateSubType(vo.subtypes);
                    setScreeningData(NO_FILTER, LanguageManager.GetWord("SubBuyView_800"));

                    updateInfo(Singleton<AuctionMode>.Instance.listAuction);
                    // The page numbers come straight from AuctionMode without setPage, so the
                    // neighbour containers keep their current visibility.
                    curPage = Singleton<AuctionMode>.Instance.pageCur;
                    sumPage = Singleton<AuctionMode>.Instance.pageSum;
                    labelPage.text = curPage + "/" + sumPage;
                    UpdateTypeTable();
                }
            }
            else
            {
                // Later opens keep the last type, filter and page choices and just ask again.
                if (isAttentionGoods)
                {
                    Singleton<AuctionControl>.Instance.GetAttentionInfo();
                }
                else
                {
                    getAuctionInfo();
                }
            }
            // Starts a timer that calls subBuyTimeChange every second while open; the third
            // argument is the repeat count passed to vp_Timer, and HandleBeforeCloseView cancels
            // the timer by name.
            vp_Timer.In(1f, subBuyTimeChange, 1000000000);
        }

        private void updateBuyLimit()
        {
            labelBuyLimit.text = Singleton<AuctionMode>.Instance.BuyLimit.ToString();
        }

        /// <summary>
        /// Stops the countdown timer and resets opr, so a search view is not kept across a close
        /// and reopen.
        /// </summary>
        protected override void HandleBeforeCloseView()
        {
            vp_Timer.CancelAll("subBuyTimeChange");
            opr = Opr.Normal;
        }

        /// <summary>
        /// Refreshes remaining-time displays on the centered page only, since the other two
        /// containers are off screen.
        /// </summary>
        private void subBuyTimeChange()
        {
            List<AuctionItemView> list = dicList[centerChild.centeredObject.transform];
            foreach (var item in list)
            {
                item.UpdateLeftTime();
            }
        }

        /// <summary>
        /// Turns every type row off, points its arrow back to the closed angle, and calls
        /// updateSubType with no list, which hides all subtype entries.
        /// </summary>
        private void resetTypeState()
        {
            int c = tfTypes.childCount;
            for (int i = 0; i < c; i++)
            {
                GameObject go = tfTypes.GetChild(i).gameObject;
                if (go.name == SUBTYPE_NAME) continue;
                UIToggle tg = go.GetComponent<UIToggle>();
                tg.value = false;
                NGUITools.FindChild(tg.gameObject, "arrow").gameObject.transform.localEulerAngles = new Vector3(0, 0, -90);
            }
            // With no list, updateSubType hides every subtype child and repositions the type rows
            // without a gap.
            updateSubType();
        }

        /// <summary>
        /// Fills the centered page from the list: each slot with a matching entry gets its data, is
        /// shown and is switched off, and the remaining slots are hidden. For example 5 entries and
        /// 8 slots show slots 0 to 4 and hide 5 to 7.
        /// </summary>
        private void updateInfo(List<PCustomDataType.PAuctionHouse> list)
        {
            var itemList = dicList[centerChild.centeredObject.transform];
            // The reference comparison decides the mode: only the list object owned by AuctionMode
            // counts as the attention list, and showing it also clears the type pickers.
            if (list == Singleton<AuctionMode>.Instance.listAttention)
            {
                isAttentionGoods = true;
                resetTypeState();
            }
            else
            {
                isAttentionGoods = false;
            }
            int typeCount = list.Count;
            if (typeCount == 0)
            {
                goNoItem.SetActive(true);
            }
            else
            {
                goNoItem.SetActive(false);
            }
            // Entries beyond the number of slots are not shown; search pages are sliced to 8
            // before they get here.
            for (int i = 0; i < itemList.Count; i++)
            {
                if (typeCount > i)
                {
                    itemList[i].Data = list[i];
                    itemList[i].gameObject.SetActive(true);
                    itemList[i].toggle.value = false;
                }
                else
                {
                    itemList[i].gameObject.SetActive(false);
                }
            }
            setSelectAuctionItem();
        }

        /// <summary>
        /// Builds all picker content once, on the first open: type rows, filter entries, job
        /// entries and the visible header columns.
        /// </summary>
        private void updateScreeningInfo()
        {
            updateType();
            updateScreening();
            UpdateJob();
            UpdateTypeTable();
        }

        /// <summary>
        /// Makes sure the job picker has four entries named 0 to 3, cloning the template entry when
        /// one is missing, and sets their text from LanguageManager.
        /// </summary>
        private void UpdateJob()
        {

            GameObject itemsGo = NGUITools.FindChild(professionTips, "items");

            for (byte i = 0; i < 4; i++)
            {
                // Entries are found by name, so an entry that already exists is relabelled instead
                // of being cloned again.
                GameObject itemGo = NGUITools.FindChild(itemsGo, "" + i);
                if (itemGo == null)
                {
                    itemGo = NGUITools.AddChild(itemsGo, goprofessionItem);
                }
                itemGo.name = "" + i;
                itemGo.GetComponent<UIWidgetContainer>().onClick = onClickprofessionItem;

                switch (i)
                {
                    case 0:
                        itemGo.transform.GetComponentInChildren<UILabel>().text = LanguageManager.GetWord("SubBuyView_900");
                        break;
                    case 1:
                        itemGo.transform.GetComponentInChildren<UILabel>().text = LanguageManager.GetWord("SubBuyView_1000");
                        break;
                    case 2:
                        itemGo.transform.GetComponentInChildren<UILabel>().text = LanguageManager.GetWord("SubBuyView_1100");
                        break;
                    case 3:
                        itemGo.transform.GetComponentInChildren<UILabel>().text = LanguageManager.GetWord("SubBuyView_1200");
                        break;
                }

            }

            gridprofession.Reposition();

        }

        //过滤职业
        void onClickprofessionItem(GameObject go)
        {
            // The entry name is the job value 0 to 3, set in UpdateJob; the request restarts at
            // page 1.
            job = byte.Parse(go.name); ;
            professionTips.SetActive(false);
            curPage = 1;

            switch (job)
            {
                case 0:
                    labelprofession.text = LanguageManager.GetWord("SubBuyView_1300");
                    break;
                case 1:
                    labelprofession.text = LanguageManager.GetWord("SubBuyView_1400");
                    break;
                case 2:
                    labelprofession.text = LanguageManager.GetWord("SubBuyView_1500");
                    break;
                case 3:
                    labelprofession.text = LanguageManager.GetWord("SubBuyView_1600");
                    break;
            }

            // Unlike getAuctionInfo, this sends the request without setting opr to Normal.
            Singleton<AuctionControl>.Instance.GetAuctionInfo(curTag, curType, (byte)curSubType, curScreening, curOrder, job, curPage);
        }

        /// <summary>
        /// Resizes the type rows to match listTypeInfo, using child 1 as the template for new rows
        /// and hiding extra rows from the end, then names and labels each row before laying them
        /// out.
        /// </summary>
        private void updateType()
        {
            var list = Singleton<AuctionMode>.Instance.listTypeInfo;
            int typeCount = list.Count;
            // One child of tfTypes is excluded from the count of type slots. For example, 5 slots
            // and 3 types gives count 2, and children 5 and 4 are then deactivated.
            int c = tfTypes.childCount - 1;
            int count = c - typeCount; // 如果为负数表示需要增加，为正数表示删除
            // Child 1 is the first type row; clones of it are added at the end of tfTypes.
            GameObject tmpGo = tfTypes.GetChild(1).gameObject;
            for (; count < 0; count++)
            {
                NGUITools.AddChild(tfTypes.gameObject, tmpGo);
            }
            for (; count > 0; count--)
            {
                // Counting down hides the highest surplus child first.
                tfTypes.GetChild(typeCount + count).gameObject.SetActive(false);
            }
            // Row i + 1 is bound to listTypeInfo[i], which is why the row name (i) and its child
            // index differ by one.
            for (int i = 0; i < typeCount; i++)
            {
                setTypeInfo(tfTypes.GetChild(i + 1), i);
            }
            resetTypePos();
        }

        // 重置一级类型位置
        private void resetTypePos()
        {
            // Stacks the active type rows downward from 0, 85 units each; when a toggled-on row is
            // met, the next step places the subtype panel under it. The extra pass in childCount
            // leaves room for that inserted step.
            int childCount = tfTypes.childCount + 1;
            float offset = 0;
            float tmpY = 0;
            bool isPos = false;
            Transform target = null;
            sbyte subIndex = 0;
            for (int i = 0; i < childCount; i++)
            {
                // This pass places the subtype panel: its height is two entries per row of 50
                // units plus 27, so 3 active entries give ceil(1.5) * 50 + 27 = 127, and lerpy is
                // added to the offset first as a gap.
                if (isPos)
                {
                    target = tfSubTypes;
                    tmpY = Mathf.CeilToInt(getSubTypeActiveNum() / 2f) * 50 + 27;
                    offset += lerpy;
                    subIndex = -1;
                    isPos = false;
                }
                else
                {
                    // subIndex becomes -1 after the panel is placed, so the loop index is moved
                    // back by one and no type row is skipped because of the extra pass.
                    sbyte index = (sbyte)(i + subIndex);
                    if (index >= childCount - 1) continue;
                    GameObject go = tfTypes.GetChild(index).gameObject;
                    if (!go.activeSelf || go.name == SUBTYPE_NAME) continue;
                    target = go.transform;
                    tmpY = 85;
                    UIToggle uiTg = go.GetComponent<UIToggle>();

                    // Compares curType with the loop position, so the panel opens under the
                    // toggled-on row only when its type value equals that position.
                    if (curType == i && uiTg != null && uiTg.value)
                    {
                        isPos = uiTg != null && uiTg.value;
                    }
                }

                // Skipped children do not move the offset, so hidden rows leave no gap.
                target.localPosition = Vector3.up * offset;
                offset -= tmpY;
            }
            tfTypes.GetComponent<UIScrollView>().ResetPosition();
        }

        // 二级类型可显示数
        private byte getSubTypeActiveNum()
        {
            // Counts subtype entries that are active themselves, regardless of whether the panel
            // is shown.
            byte count = 0;
            for (int j = 0; j < tfSubTypes.childCount; j++)
            {
                if (tfSubTypes.GetChild(j).gameObject.activeSelf)
                {
                    count++;
                }
            }
            return count;
        }
        //设置类型
        private void setTypeInfo(Transform transform, int index)
        {
            // The row name is set to its listTypeInfo index, which onTypeClick and updateSearch
            // parse back.
            GameObject go = transform.gameObject;
            go.name = index + "";
            go.GetComponent<Button>().onClick = onTypeClick;
            var toggle = go.GetComponent<UIToggle>();
            toggle.optionCanBeNone = true;
            toggle.onStateChange = onTypeChange;
            NGUITools.FindInChild<UILabel>(go, "Label").text = Singleton<AuctionMode>.Instance.listTypeInfo[index].name;
        }

        /// <summary>
        /// Chooses which header columns show for the current type value: type 1 shows all three, 2
        /// hides job, 3 shows only price, and any other value hides them all and skips the grid
        /// reposition.
        /// </summary>
        private void UpdateTypeTable()
        {
            if (curType == 2)
            {
                goprofession.SetActive(false);
                goScreening.SetActive(true);
                goPrice.SetActive(true);
            }
            else if (curType == 1)
            {
                goprofession.SetActive(true);
                goScreening.SetActive(true);
                goPrice.SetActive(true);
            }
            else if (curType == 3)
            {
                goprofession.SetActive(false);
                goScreening.SetActive(false);
                goPrice.SetActive(true);
            }
            else
            {
                goprofession.SetActive(false);
                goScreening.SetActive(false);
                goPrice.SetActive(false);
                // Returns before Reposition because nothing in the grid is visible.
                return;
            }
            m_grid.Reposition();
        }

        /// <summary>
        /// Points the row's arrow to 90 degrees when opened and -90 when closed; the state argument
        /// is unused and the value is read from UIToggle.current.
        /// </summary>
        private void onTypeChange(bool state)
        {
            UIToggle toggle = UIToggle.current;
            if (toggle.value)
            {
                NGUITools.FindChild(toggle.gameObject, "arrow").gameObject.transform.localEulerAngles = new Vector3(0, 0, 90);
            }
            else
            {
                NGUITools.FindChild(toggle.gameObject, "arrow").gameObject.transform.localEulerAngles = new Vector3(0, 0, -90);
            }
        }

        /// <summary>
        /// The toggle has already changed by the time this runs, so its value tells whether the row
        /// was just opened or closed. Opening selects the type and rebuilds its subtypes; closing
        /// clears type and job. In both cases the list is requested again from page 1.
        /// </summary>
        private void onTypeClick(GameObject go)
        {
            curPage = 1;
            // Opening a type clears subtype and job, so the new list is not narrowed by the
            // previous type's choices.
            if (go.GetComponent<UIToggle>().value)
            {
                int typeIndex = int.Parse(go.name);
                var vo = Singleton<AuctionMode>.Instance.listTypeInfo[typeIndex];
                curSubType = NO_SUBTYPE;
                curType = vo.type;
                job = NO_JOB;
                labelprofession.text = LanguageManager.GetWord("SubBuyView_1700");
                updateSubType(vo.subtypes);

                goPrice.SetActive(true);
                goprofession.SetActive(true);
                goScreening.SetActive(true);

                // Only the two types named here reset the filter label to a default; other types
                // keep the last filter choice.
                switch (curType)
                {
                    case (byte)PCustomDataType.AuctionHouseType.AHT_amount:
                        setScreeningData(NO_FILTER, LanguageManager.GetWord("SubBuyView_1800"));
                        break;
                    case (byte)PCustomDataType.AuctionHouseType.AHT_heroCard:
                        labelprofession.text = LanguageManager.GetWord("SubBuyView_1900");
                        setScreeningData(NO_FILTER, LanguageManager.GetWord("SubBuyView_2000"));
                        break;
                }
            }
            else
            {
                // Closing the open row leaves no type selected and hides all subtype entries
                // through resetTypeState.
                curType = NO_TYPE;
                job = NO_JOB;
                labelprofession.text = LanguageManager.GetWord("SubBuyView_2100");
                resetTypeState();
            }
            UpdateTypeTable();
            getAuctionInfo();
        }

        /// <summary>
        /// Sends a first-page request for a type by its 1-based position, ascending with no
        /// subtype, filter or job, without changing any of this view's own state.
        /// </summary>
        public void GetDefaultInfo(int typeInde)
        {
            Singleton<AuctionControl>.Instance.GetAuctionInfo(
                (byte)PCustomDataType.AuctionNavigationType.ANT_NewGoods,
                Singleton<AuctionMode>.Instance.listTypeInfo[typeInde - 1].type,
                (byte)NO_SUBTYPE,
                NO_FILTER,
                (byte)PCustomDataType.AuctionOrderType.AOT_Asce,
                NO_JOB,
                1);
        }

        /// <summary>
        /// Shows the subtype panel with one entry per element of the list, cloning child 0 when
        /// more entries are needed and hiding the rest; a null list gives 0 entries.
        /// </summary>
        private void updateSubType(List<PCustomDataType.PAuctionHouseSubtype> list = null)
        {
            (tfSubTypes as Transform).gameObject.SetActive(true);
            int typeCount = list == null ? 0 : list.Count;
            int subTypeCount = tfSubTypes.childCount;
            // The loop runs to the larger of the two counts, so it both adds missing entries and
            // hides surplus ones; for example 2 subtypes and 5 children show children 0 and 1 and
            // hide 2 to 4.
            int count = typeCount > subTypeCount ? typeCount : subTypeCount;
            var go = tfSubTypes.GetChild(0).gameObject;
            for (int i = 0; i < count; i++)
            {
                // Checked first, so any child beyond the list length is hidden even if it already
                // held data.
                if (i + 1 > typeCount)
                {
                    tfSubTypes.GetChild(i).gameObject.SetActive(false);
                }
                else if (i + 1 > subTypeCount)
                {
                    var newGo = NGUITools.AddChild(tfSubTypes.gameObject, go);
                    setSubTypeInfo(newGo, list[i]);
                }
                else
                {
                    setSubTypeInfo(tfSubTypes.GetChild(i).gameObject, list[i]);
                }
            }
            gridSubType.Reposition();
            resetTypePos();
        }

        /// <summary>
        /// The entry name is the subtype value, parsed back in onSubType; both labels get the name
        /// so the text matches in the selected and unselected looks.
        /// </summary>
        private void setSubTypeInfo(GameObject go, PCustomDataType.PAuctionHouseSubtype vo)
        {
            go.SetActive(true);
            go.name = vo.subtype + "";
            NGUITools.FindInChild<UILabel>(go, "name").text = vo.name;
            NGUITools.FindInChild<UILabel>(go, "select/name").text = vo.name;
            UIToggle uiToggle = go.GetComponent<UIToggle>();
            uiToggle.optionCanBeNone = true;
            uiToggle.value = false;
            go.GetComponent<Button>().onClick = onSubType;
        }

        /// <summary>
        /// Clicking a selected subtype again turns it off and goes back to NO_SUBTYPE; either way
        /// the list is requested from page 1.
        /// </summary>
        private void onSubType(GameObject go)
        {
            curPage = 1;
            UIToggle tg = go.GetComponent<UIToggle>();
            if (tg.value)
            {
                curSubType = sbyte.Parse(tg.gameObject.name);
            }
            else
            {
                curSubType = NO_SUBTYPE;
            }
            getAuctionInfo();
        }

        /// <summary>
        /// Rebuilds the filter picker with the filters whose type matches curType, preceded by one
        /// entry with filter 0, then reuses, adds or hides entries to fit the list.
        /// </summary>
        private void updateScreening()
        {
            List<PCustomDataType.PAuctionHouseFilter> list = Singleton<AuctionMode>.Instance.listScreeningInfo;
            curListFilter.Clear();
            foreach (var filter in list)
            {
                if (filter.type == curType)
                {
                    curListFilter.Add(filter);
                }
            }
            // The added entry uses filter 0, the same value as NO_FILTER, so it is the entry that
            // means no filter.
            PCustomDataType.PAuctionHouseFilter vo = new PCustomDataType.PAuctionHouseFilter();
            vo.name = LanguageManager.GetWord("SubBuyView_2200");
            vo.filter = 0;
            vo.type = curType;
            curListFilter.Insert(0, vo);
            int typeCount = curListFilter.Count;
            int itemCount = gridScreening.transform.childCount;
            // As in updateSubType, the larger count lets one loop both fill and hide entries.
            int count = System.Math.Max(typeCount, itemCount);
            GameObject itemContainer = gridScreening.gameObject;
            for (int i = 0; i < count; i++)
            {
                if (i + 1 > typeCount)
                {
                    NGUITools.GetChildren(itemContainer)[i].SetActive(false);
                }
                else if (i + 1 > itemCount)
                {
                    setScreeningInfo(NGUITools.AddChild(itemContainer, goScreeningItem), curListFilter[i]);
                }
                else
                {
                    setScreeningInfo(NGUITools.GetChildren(itemContainer)[i], curListFilter[i]);
                }
            }
            gridScreening.Reposition();
            // While the picker is closed, the filter choice is reset to the no-filter entry;
            // opening the picker by clicking keeps the current choice.
            if (!goScreeningTips.activeInHierarchy)
            {
                for (int i = 0; i < typeCount; i++)
                {
                    vo = curListFilter[i];
                    if (vo.filter == NO_FILTER)
                    {
                        setScreeningData(vo.filter, vo.name);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// The entry name is the filter value, parsed back in onClickScreeningItem.
        /// </summary>
        private void setScreeningInfo(GameObject go, PCustomDataType.PAuctionHouseFilter vo)
        {
            go.SetActive(true);
            go.GetComponent<UIWidgetContainer>().onClick = onClickScreeningItem;
            go.name = vo.filter + "";
            NGUITools.FindInChild<UILabel>(go, "name").text = vo.name;
        }

        /// <summary>
        /// Ignores a missing filter; otherwise stores it and requests the list.
        /// </summary>
        private void setScreening(PCustomDataType.PAuctionHouseFilter vo)
        {
            if (vo == null) return;
            setScreeningData(vo.filter, vo.name);
            getAuctionInfo();
        }

        /// <summary>
        /// Stores the value used in requests and sets the header label; it sends no request itself.
        /// </summary>
        private void setScreeningData(byte screening, string name)
        {
            curScreening = screening;
            labelScreening.text = name;
        }

        /// <summary>
        /// Closes the picker, parses the filter value from the entry name and looks it up in
        /// curListFilter; if none matches, setScreening does nothing.
        /// </summary>
        private void onClickScreeningItem(GameObject go)
        {
            goScreeningTips.SetActive(false);
            curPage = 1;
            byte param = byte.Parse(go.name);
            PCustomDataType.PAuctionHouseFilter vo = null;
            foreach (var filter in curListFilter)
            {
                if (filter.filter == param)
                {
                    vo = filter;
                    break;
                }
            }
            setScreening(vo);
        }

        /// <summary>
        /// Has a default argument so onCenterFinish can call it without a GameObject; on page 1 it
        /// does nothing.
        /// </summary>
        private void onBtnLeft(GameObject go = null)
        {
            if (curPage > 1)
            {
                curPage--;
                if (opr == Opr.Search)
                {
                    updateSearchInfo();
                }
                else
                {
                    getAuctionInfo();
                }
            }
        }

        /// <summary>
        /// Copies one page of up to 8 results from listSearch; for example page 3 of 17 results
        /// starts at index 16 and takes Min(8, 1) = 1 item.
        /// </summary>
        private void updateSearchInfo()
        {
            int start = (curPage - 1) * 8;
            int count = System.Math.Min(8, listSearch.Count - start);
            List<PCustomDataType.PAuctionHouse> list = new List<PCustomDataType.PAuctionHouse>();
            for (int i = start; i < start + count; i++)
            {
                list.Add(listSearch[i]);
            }
            updateInfo(list);
        }

        /// <summary>
        /// Moves forward only while curPage is below sumPage; search pages are cut from memory and
        /// normal pages are requested.
        /// </summary>
        private void onBtnRight(GameObject go = null)
        {
            if (curPage < sumPage)
            {
                curPage++;
                if (opr == Opr.Search)
                {
                    updateSearchInfo();
                }
                else
                {
                    getAuctionInfo();
                }
            }
        }

        /// <summary>
        /// Switching to a different tag leaves search mode, so the next open loads a normal list;
        /// the buy button shows only for the Buy tag.
        /// </summary>
        internal void SetTag(AuctionMode.Tag tag)
        {
            if (curTag != (byte)tag)
            {
                opr = Opr.Normal;
            }
            // AuctionView sets the tag before the view first opens (before Init finds the parts).
            goBtnBuy = FindChild("btnBuy");
            goNotBuy = FindChild("notBuy");
            if (tag == AuctionMode.Tag.Buy)
            {
                goBtnBuy.SetActive(true);
                goNotBuy.SetActive(false);
            }
            else
            {
                goBtnBuy.SetActive(false);
                goNotBuy.SetActive(true);
            }
            curTag = (byte)tag;
        }

        /// <summary>
        /// Resets the first-open flag and empties the page lookups, so the next Init fills them
        /// again from the new widgets.
        /// </summary>
        public override void Clear()
        {
            base.Clear();
            isFirst = true;
            dicList.Clear();
            listTfs.Clear();
        }
    }
}
