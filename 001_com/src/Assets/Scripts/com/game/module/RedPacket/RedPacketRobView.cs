/*
 * Shows one red packet in a popup: who sent it, its blessing words, the grab button or the grab
 * result, and a sliding right panel that lists who received how much. The packet is either a
 * PRecvRedPacket or a PRecvPayRedPacket, and the Get* helpers read whichever one is set.
 * IsPayRedPacket decides whether grab, luck-list paging and luck data go through
 * GuildRedPacketMode or through RedPacketControl and RedPacketMode. Luck-list replies come back
 * through the mode events or the public ShowEveryOneLucky overloads, which slide the panels and
 * rebuild the list.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using com.game.vo;
using com.game.module.test;
using com.game.manager;
using Assets.Scripts.com.game.module.Flower;
using Proto;
using Com.Game.Module.Role;
using com.game.utils;
using Com.Game.Module.Guild;
using Com.Game.Module.Manager;
using com.game.consts;
using DataUpateHandlerWithParam = com.game.module.test.DataUpateHandlerWithParam;

namespace Assets.Scripts.com.game.module.RedPacket
{
    class RedPacketRobView : BaseView<RedPacketRobView>
    {
        UISprite headSp;
        GameObject leftGo;
        GameObject robGo;
        UILabel txtName;
        UILabel txtDesc;
        UILabel txtContent;
        UIWidgetContainer seeOther1;
        Button btnRob;
        GameObject alertGo;
        UILabel txtTitle;
        UILabel txtContent2;
        UILabel txtMoney;
        UILabel txtOver;
        UIWidgetContainer seeOther2;
        Button btnFlower;
        Button btnOnekey;
        UISprite diam_icon;
        GameObject rightGo;
        GameObject gridItemTemplate;
        UILabel txtTotalMoney;
        UILabel txtLeftCount;
        UIScrollView scrollView;
        UIGrid grid;
        GameObject addMore;
        TweenPosition twR;
        TweenPosition twL;
        TweenScale tws;

        /// <summary>
        /// Set by the PRecvRedPacket overload of OpenView. Both overloads null the other field, so
        /// at most one of data and PayData is non-null, and every getter tests data first.
        /// </summary>
        private PCustomDataType.PRecvRedPacket data;
        /// <summary>
        /// Read by the helpers only when data is null; the PRecvPayRedPacket overload of OpenView
        /// sets it and clears data.
        /// </summary>
        private PCustomDataType.PRecvPayRedPacket PayData;
        public override string url
        {
            get
            {
                return "UI/RedPacket/RedPacketRobView.assetbundle";
            }
        }

        public override ViewType viewType
        {
            get
            {
                return ViewType.CityView;
            }
        }
        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }//层级

        /// <summary>
        /// The view is destroyed on close, so Init runs again with fresh child lookups on the next
        /// open.
        /// </summary>
        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

     

        /// <summary>
        /// Caches child widgets by path and wires the click handlers once per load; both "see
        /// others" widgets share one handler.
        /// </summary>
        protected override void Init()
        {
            FindInChild<Button>("left/btn_close").onClick = delegate(GameObject go)
            {
                CloseView();
            };
            robGo = FindChild("left/rob");
            alertGo = FindChild("left/alert");
            rightGo = FindChild("right");
            leftGo = FindChild("left");
            headSp = FindInChild<UISprite>("left/head");
            txtName = FindInChild<UILabel>("left/rob/name");
            txtDesc = FindInChild<UILabel>("left/rob/desc");
            txtContent = FindInChild<UILabel>("left/rob/content");
            seeOther1 = FindInChild<UIWidgetContainer>("left/rob/seeOther");
            btnRob = FindInChild<Button>("left/rob/btn_action");
            txtTitle = FindInChild<UILabel>("left/alert/title");
            seeOther2 = FindInChild<UIWidgetContainer>("left/alert/seeOther");
            txtContent2 = FindInChild<UILabel>("left/alert/content");
            txtMoney = FindInChild<UILabel>("left/alert/num");
            txtOver = FindInChild<UILabel>("left/alert/over");
            NGUITools.SetActive(txtOver, false);
            diam_icon = FindInChild<UISprite>("left/alert/icon");

            btnFlower = FindInChild<Button>("left/alert/btn_flower");
            btnOnekey = FindInChild<Button>("left/alert/btn_onekey");

            txtTotalMoney = FindInChild<UILabel>("right/money");
            txtLeftCount = FindInChild<UILabel>("right/num");
            scrollView = FindInChild<UIScrollView>("right/ScrollView");
            grid = FindInChild<UIGrid>("right/ScrollView/Grid");
            // The grid sorts its children by name. Rows are renamed to four-digit indices and the
            // load-more child is named "z", so "z" sorts after every numbered row, e.g. "0000",
            // "0001", …, "z".
            grid.sorted = true;
            // The template row "0" is itself a grid child. showEveryOneLucky reuses it as the
            // first row and clones it when it runs out of existing children.
            gridItemTemplate = FindChild("right/ScrollView/Grid/0");
            addMore = FindChild("right/ScrollView/Grid/z");
            addMore.GetComponent<UIWidgetContainer>().onClick = AddMore;
            twL = leftGo.GetComponent<TweenPosition>();
            twR = rightGo.GetComponent<TweenPosition>();
            tws = leftGo.GetComponent<TweenScale>();
            btnRob.onClick = onRobClick;
            btnFlower.onClick = onFlowerClick;
            btnOnekey.onClick = onOneKey;
            seeOther1.onClick = seeOther2.onClick = onSeeOtherClick;
        }

        /// <summary>
        /// Closes this popup first. If the red packet list view is open with its record toggle on,
        /// it starts automatic collection; otherwise it opens that view on the record tab.
        /// </summary>
        void onOneKey(GameObject go)
        {
            CloseView();
            if (Singleton<RedPacketView>.Instance.gameObject && Singleton<RedPacketView>.Instance.IsOpened && Singleton<RedPacketView>.Instance.togRecord && Singleton<RedPacketView>.Instance.togRecord.value)
                Singleton<RedPacketControl>.Instance.AutoGetRedPacket();
            else
                Singleton<RedPacketView>.Instance.OpenView(RedPacketSubViewType.record, false);
        }

        /// <summary>
        /// Every open snaps both panels to their tween start positions and hides the right list, so
        /// a reopened view never keeps a slid-out list. This method is also replayed by
        /// ShowTweenScale.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            leftGo.transform.localPosition = twL.from;
            rightGo.transform.localPosition = twR.from;
            leftGo.SetActive(true);
            rightGo.SetActive(false);
            // showRedPacketInfo ends in showRobResult, which shows the alert panel. The recvState
            // check below runs afterwards and decides which panel is finally shown.
            showRedPacketInfo();
            headSp.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            headSp.spriteName = Singleton<RoleMode>.Instance.GetPlayerHeadSpriteName(data != null ? data.job : PayData.job);
            headSp.GetComponent<UIWidgetContainer>().onClick = onNameClick;
            // recvState 1 shows the rob panel with its grab button. Any other value keeps the
            // alert panel that shows the amount received or the "over" label.
            bool isAlert = data != null ? data.recvState == 1 : PayData.recvState == 1;
            robGo.SetActive(isAlert);
            alertGo.SetActive(!isAlert);
        }

        protected override void HandleBeforeCloseView()
        {
           
        }

        public override void RegisterUpdateHandler()
        {
            // Removal in CancelUpdateHandler uses new delegate instances. This still works because
            // delegates compare equal by target and method.
            Singleton<RedPacketMode>.Instance.dataUpdated += new DataUpateHandler(DataUpdated);
            Singleton<GuildRedPacketMode>.Instance.dataUpdatedWithParam += new DataUpateHandlerWithParam(DataUpdatedWithParam); 
        }
        public override void CancelUpdateHandler()
        {
            Singleton<RedPacketMode>.Instance.dataUpdated -= new DataUpateHandler(DataUpdated);
            Singleton<GuildRedPacketMode>.Instance.dataUpdatedWithParam -= new DataUpateHandlerWithParam(DataUpdatedWithParam);
        }

        /// <summary>
        /// Only RedPacketMode's UPDATE_CODE_5 is handled, and it just refreshes the blessing text;
        /// other codes are ignored.
        /// </summary>
        public override void DataUpdated(object sender, int code)
        {
            if (sender == (object)Singleton<RedPacketMode>.Instance && code == Singleton<RedPacketMode>.Instance.UPDATE_CODE_5)
                showBlessWords();
        }

        /// <summary>
        /// The data parameter hides the field of the same name. Here it is the luck-list message,
        /// which is forwarded to the singleton's ShowEveryOneLucky for pay packets.
        /// </summary>
        public void DataUpdatedWithParam(object sender, int code, object data)
        {            
            if (sender == (object)Singleton<GuildRedPacketMode>.Instance && code == GuildRedPacketMode.UPDATE_GUILD_RED_PACKET_LUCK_LIST)
            {
                PayRedPacketShowRoleLuckMsg_113_6 w = data as PayRedPacketShowRoleLuckMsg_113_6;
                Singleton<RedPacketRobView>.Instance.ShowEveryOneLucky(w);
            }
        }
        /// <summary>
        /// Uses the same split as IsPayRedPacket. A PRecvRedPacket of type up to GUILD_DIAM is
        /// grabbed through RedPacketControl; anything else goes through GuildRedPacketMode with the
        /// packet id.
        /// </summary>
        void onRobClick(GameObject go)
        {
            if (data != null && data.type <= (byte)RedPacketType.GUILD_DIAM)
                Singleton<RedPacketControl>.Instance.request9(data.packetId);
            else
                Singleton<GuildRedPacketMode>.Instance.SendRedPacketGrab(GetRedPacketID());
        }

        /// <summary>
        /// The popup closes only when FlowerView reports that it opened for the sender's role id.
        /// </summary>
        void onFlowerClick(GameObject go)
        {
            if (Singleton<FlowerView>.Instance.OpenView(data != null ? data.roleId : PayData.roleId))
                CloseView();
        }

        public void OpenView(PCustomDataType.PRecvRedPacket _data)
        {
            this.data = _data;
            this.PayData = null;
            OpenView();
        }

        public void OpenView(PCustomDataType.PRecvPayRedPacket _data)
        {
            this.PayData = _data;
            this.data = null;
            OpenView();
        }

        string GetRedPacketName()
        {
            return data != null ? data.name : PayData.name;
        }

        RedPacketType GetRedPacketType()
        {
            // A PRecvRedPacket carries its own type byte. For a pay packet, channel 0 maps to DIAM
            // and any other channel maps to GUILD_DIAM.
            return (RedPacketType)(data != null ? data.type : PayData.channel == 0 ? (byte)RedPacketType.DIAM : (byte)RedPacketType.GUILD_DIAM);
        }

        uint GetRedPacketID()
        {
            return data != null ? data.packetId : PayData.packetId;
        }

        uint GetRedPacketDiam()
        {
            return data != null ? data.diam : PayData.diam;
        }

        uint GetRedPacketMoney()
        {
            return data != null ? data.money : PayData.money;
        }

        ulong GetRedPacketRoleID()
        {
            return data != null ? data.roleId : PayData.roleId;
        }

        /// <summary>
        /// True for every PayData packet and also for a PRecvRedPacket whose type is above
        /// GUILD_DIAM. Grab, the luck list and paging all branch on this.
        /// </summary>
        bool IsPayRedPacket()
        {
            return data == null || data.type > (byte)RedPacketType.GUILD_DIAM;
        }

        /// <summary>
        /// 显示tween动画
        /// </summary>
        public void ShowTweenScale()
        {
            // Guards against a call before the view's object exists. Otherwise it enables the
            // scale tween and reruns the open-time layout.
            if (gameObject == null)
                return;

            tws.enabled = true;
            HandleAfterOpenView();
        }

        /// <summary>
        /// 显示红包名称以及上面附属的东西
        /// </summary>
        void showRedPacketInfo()
        {            
            // The name and title labels resize their colliders to the text and open the sender's
            // player menu on click, like the head sprite.
            txtName.text = string.Format("{0}", GetRedPacketName());
            txtName.autoResizeBoxCollider = true;
            txtName.GetComponent<UIWidgetContainer>().onClick = onNameClick;
            txtDesc.text = string.Format(LanguageManager.GetWord("RedPacketRobView_100"), Singleton<RedPacketMode>.Instance.GetTypeDesc(GetRedPacketType()));
            txtTitle.text = string.Format(LanguageManager.GetWord("RedPacketRobView_200"), GetRedPacketName(), Singleton<RedPacketMode>.Instance.GetTypeDesc(GetRedPacketType()));
            txtTitle.autoResizeBoxCollider = true;
            txtTitle.GetComponent<UIWidgetContainer>().onClick = onNameClick;
            showBlessWords();
            // Passes the packet's diam as the amount shown in the result panel.
            showRobResult(GetRedPacketID(), GetRedPacketDiam());
        }

        /// <summary>
        /// 显示祝福语
        /// </summary>
        void showBlessWords()
        {
            string blessWords = data != null ? data.blessWords : PayData.blessWords;
            // An empty blessing string shows the default text from RedPacketRobView_500. Both rob
            // and alert content labels always show the same text.
            if (blessWords == string.Empty)
            {
                txtContent.text = txtContent2.text = LanguageManager.GetWord("RedPacketRobView_500");
                return;
            }
            txtContent.text = txtContent2.text = blessWords;
        }

        uint GetLuckRedPacketID()
        {            
            // These luck getters read the last luck-list reply kept by GuildRedPacketMode for pay
            // packets and by RedPacketMode otherwise, matching the source that was asked for the
            // list.
            return IsPayRedPacket() ? Singleton<GuildRedPacketMode>.Instance.EveryOneLuckyData.packetId : Singleton<RedPacketMode>.Instance.EveryOneLuckyData.packetId;
        }

        List<PCustomDataType.PRecvPacketRole> GetLuckRedPacketList()
        {
            return IsPayRedPacket() ? Singleton<GuildRedPacketMode>.Instance.EveryOneLuckyData.list : Singleton<RedPacketMode>.Instance.EveryOneLuckyData.list;
        }

        byte GetLuckRedPacketRecvNum()
        {
            return IsPayRedPacket() ? Singleton<GuildRedPacketMode>.Instance.EveryOneLuckyData.recvNum : Singleton<RedPacketMode>.Instance.EveryOneLuckyData.recvNum;
        }

        byte GetLuckRedPacketTotalNum()
        {
            return IsPayRedPacket() ? Singleton<GuildRedPacketMode>.Instance.EveryOneLuckyData.totalNum : Singleton<RedPacketMode>.Instance.EveryOneLuckyData.totalNum;
        }

        ulong GetLuckRedPacketBestId()
        {
            return IsPayRedPacket() ? Singleton<GuildRedPacketMode>.Instance.EveryOneLuckyData.bestId : Singleton<RedPacketMode>.Instance.EveryOneLuckyData.bestId;
        }

        byte GetLuckRedPacketTotalPage()
        {
            return IsPayRedPacket() ? Singleton<GuildRedPacketMode>.Instance.EveryOneLuckyData.totalPage : Singleton<RedPacketMode>.Instance.EveryOneLuckyData.totalPage;
        }

        byte GetLuckRedPacketPage()
        {
            return IsPayRedPacket() ? Singleton<GuildRedPacketMode>.Instance.EveryOneLuckyData.page : Singleton<RedPacketMode>.Instance.EveryOneLuckyData.page;
        }

        /// <summary>
        /// 显示所有人手气
        /// </summary>   
        void showEveryOneLucky(bool Reposition = true)
        {
            // The panel is made visible before the id check. A reply for a different packet id
            // leaves the rows as they were and returns.
            rightGo.SetActive(true);
            if (GetLuckRedPacketID() != GetRedPacketID())
                return;
            List<PCustomDataType.PRecvPacketRole> list = GetLuckRedPacketList();
            txtTotalMoney.text = string.Format(LanguageManager.GetWord("RedPacketRobView_300"), ColorConst.Color1Text(GetRedPacketMoney().ToString()));
            txtLeftCount.text = string.Format(LanguageManager.GetWord("RedPacketRobView_400"), GetLuckRedPacketRecvNum(), GetLuckRedPacketTotalNum());

            //先隐藏
            int i = 0;
            // Every child is hidden first, including the template and the load-more entry, so rows
            // left over from a longer earlier list stay hidden.
            for (i = 0; i < this.grid.transform.childCount; i++)
                this.grid.transform.GetChild(i).gameObject.SetActive(false);
            GameObject item;
            i = 0;
            int childIndex = 0;
            // i indexes the list and childIndex walks the grid's children in order. The load-more
            // child is skipped without using up a list entry. Once the existing children run out,
            // the template is cloned.
            while (i < list.Count)
            {
                if (childIndex < this.grid.transform.childCount)
                {
                    item = this.grid.transform.GetChild(childIndex).gameObject;
                    if (item == addMore)
                    {
                        childIndex++;
                        continue;
                    }
                }
                else
                {
                    item = NGUITools.AddChild(this.grid.gameObject, gridItemTemplate);
                }
                // The row name holds the list index in four digits, e.g. 12 becomes "0012". This
                // keeps the name sort in index order and lets onRoleNameClick parse it back with
                // int.Parse to 12.
                item.name = string.Format("{0:d4}", i);
                setGridItem(item, list[i]);
                // setGridItem has just hidden "best", so only the row whose role id equals bestId
                // shows it.
                NGUITools.SetActive(NGUITools.FindInChild<UILabel>(item, "best"), list[i].roleId == GetLuckRedPacketBestId());
                childIndex++;
                i++;
            }

            // Load more is shown while the reply's page is below totalPage; the hide loop above
            // had switched it off.
            this.addMore.SetActive(GetLuckRedPacketPage() < GetLuckRedPacketTotalPage());

            // Only page 1 resets the scroll view to the top. Later pages keep the scroll position
            // and only reposition the grid.
            if (Reposition)
            {
                this.scrollView.ResetPosition();
            }
            this.grid.Reposition();
        }

        /// <summary>
        /// 设置griditem
        /// </summary>        
        void setGridItem(GameObject item, PCustomDataType.PRecvPacketRole data)
        {
            item.SetActive(true);
            UILabel lblTime = NGUITools.FindInChild<UILabel>(item, "time");
            UILabel lblname = NGUITools.FindInChild<UILabel>(item, "name");
            lblname.text = string.Format("{0}", data.name);
            lblname.autoResizeBoxCollider = true;
            lblname.GetComponent<UIWidgetContainer>().onClick = onRoleNameClick;
            UILabel lblNum = NGUITools.FindInChild<UILabel>(item, "num");
            UILabel lblBest = NGUITools.FindInChild<UILabel>(item, "best");
            lblNum.text = data.diam.ToString();
            // The time label is formatted by TimeUtil.GetTimeYyyymmddHhmmss2 and the amount label
            // shows the entry's diam.
            lblTime.text = TimeUtil.GetTimeYyyymmddHhmmss2(data.time);
            NGUITools.SetActive(lblBest, false);
        }

        /// <summary>
        /// Clicking the sender opens the player menu unless the sender is the local player.
        /// </summary>
        void onNameClick(GameObject go)
        {
            if (GetRedPacketRoleID() == MeVo.instance.Id)
                return;
            Singleton<PlayerMenuView>.Instance.OpenView(GetRedPacketRoleID(), GetRedPacketName());
        }

        /// <summary>
        /// go is the name label, so its parent is the row. The row's name is the four-digit index
        /// set in showEveryOneLucky, which selects the entry in the current luck list.
        /// </summary>
        void onRoleNameClick(GameObject go)
        {
            int index = int.Parse(go.transform.parent.name);
            ulong RoleId = GetLuckRedPacketList()[index].roleId;
            string RoleName = GetLuckRedPacketList()[index].name;
            Singleton<PlayerMenuView>.Instance.OpenView(RoleId, RoleName);
        }

        /// <summary>
        /// If the right panel is not at its open position, page 1 of the luck list is requested and
        /// the reply opens it. Otherwise the left panel tweens back and the right panel snaps to
        /// its start and hides.
        /// </summary>
        void onSeeOtherClick(GameObject go)
        {
            if (rightGo.transform.localPosition != twR.to)
            {
                if (IsPayRedPacket())
                    Singleton<GuildRedPacketMode>.Instance.SendRedPacketLuckList(GetRedPacketID(), 1);
                else
                    Singleton<RedPacketControl>.Instance.request6(GetRedPacketID(),1);
            }
            else
            {
                this.twL.PlayReverse();              
                rightGo.transform.localPosition = twR.from;
                rightGo.SetActive(false);
            }
        }

        /// <summary>
        /// 大家的手气显示
        /// </summary>
        public void ShowEveryOneLucky(RedPacketShowRoleLuckMsg_54_6 luckyData)
        {
            rightGo.SetActive(true);
            // The slide animation starts only when the panel is not already open. A later page
            // received while open therefore refills the list without moving the panels.
            if (rightGo.transform.localPosition != twR.to)
            {
                this.twL.ResetToBeginning();
                this.twL.PlayForward();             
                twR.Begin();
            }
            // A page of 1 means a fresh list, so the scroll position is reset; higher pages keep
            // the current scroll.
            showEveryOneLucky(luckyData.page == 1);            
        }

        /// <summary>
        /// Same flow as the overload above, for luck lists carried by the pay-packet message type.
        /// </summary>
        public void ShowEveryOneLucky(PayRedPacketShowRoleLuckMsg_113_6 luckyData)
        {
            rightGo.SetActive(true);
            if (rightGo.transform.localPosition != twR.to)
            {
                this.twL.ResetToBeginning();
                this.twL.PlayForward();
                twR.Begin();
            }
            showEveryOneLucky(luckyData.page == 1);
        }

        /// <summary>
        /// 显示抢了以及抢到红包之后的界面 
        /// </summary>
        public void showRobResult(uint id, uint money)
        {
            robGo.SetActive(false);
            alertGo.SetActive(true);
            if (money > 0)
            {
                NGUITools.SetActive(txtOver, false);
                NGUITools.SetActive(txtMoney, true);
                txtMoney.text = money.ToString();
                NGUITools.SetActive(diam_icon, true);
            }
            else
            {
                NGUITools.SetActive(txtOver, true);
                NGUITools.SetActive(txtMoney, false);
                NGUITools.SetActive(diam_icon, false);
            }
        }

        /// <summary>
        /// Asks for the page after the current luck-list page. The button is shown only while page
        /// is below totalPage, both bytes, so page + 1 is at most 255 and the byte cast cannot
        /// wrap.
        /// </summary>
        void AddMore(GameObject obj)
        {
            if (IsPayRedPacket())
                Singleton<GuildRedPacketMode>.Instance.SendRedPacketLuckList(GetLuckRedPacketID(), (byte)(GetLuckRedPacketPage() + 1));
            else
                Singleton<RedPacketControl>.Instance.request6(Singleton<RedPacketMode>.Instance.EveryOneLuckyData.packetId, (byte)(Singleton<RedPacketMode>.Instance.EveryOneLuckyData.page + 1));
        }
    }
}
