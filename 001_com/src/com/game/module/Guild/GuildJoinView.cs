/*
 * Shows a paged list of other guilds so the player can select one, apply to join it, apply in one
 * click, search by numeric ID, contact its owner, or create a new guild after a confirm prompt.
 * Init binds child widgets and click handlers. After opening, a page request goes to GuildMode,
 * and GuildMode's dataUpdated event calls four handlers, each acting only on its own type code.
 * Paged replies build up in guildListData, search replies are read from GuildMode.FindGuildList,
 * and bSearching decides which of the two UpdateOtherGuildList draws. SetButtonState reads
 * selectItem, bSearching and guildListData, so it needs a page reply to have arrived before it
 * runs outside search mode.
 */
namespace Com.Game.Module.Guild
{
    using Com.Game.Module;
    using Com.Game.Module.Waiting;
    using com.game.module.test;
    using com.game.Public.Confirm;
    using com.game.Public.LocalVar;
    using com.game.Public.Message;
    using com.game.vo;
    using PCustomDataType;
    using Proto;
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    /// <summary>
    /// GuildJoinView 宗派加入界面
    /// </summary>
    public class GuildJoinView : BaseView<GuildJoinView>
    {
        /// <summary>
        /// 关闭按钮
        /// </summary>
        public Button btnClose;

        /// <summary>
        /// 创建工会名字输入框
        /// </summary>
        private UIInput inpGuildName;

        /// <summary>
        /// 打开创建宗派按钮
        /// </summary>
        private Button btnOpenCreate;

        /// <summary>
        /// 创建按钮
        /// </summary>
        private Button btnCreateGuild;

        /// <summary>
        /// 取消创建按钮
        /// </summary>
        private Button btnCancelCreate;

        /// <summary>
        /// 一键申请按钮
        /// </summary>
        private Button btnOnekeyApply;

        /// <summary>
        /// 创建宗派对象
        /// </summary>
        private GameObject createObj;

        /// <summary>
        /// 联系舵主按钮
        /// </summary>
        private Button btnContactOwner;

        /// <summary>
        /// 我要加入按钮
        /// </summary>
        private Button btnApplyEnter;

        /// <summary>
        /// 工会列表Grid
        /// </summary>
        private UIGrid guildListGrid;

        /// <summary>
        /// 工会列表ScrollView
        /// </summary>
        private UIScrollView guildListScrollView;

        /// <summary>
        /// 工会列表Item集合
        /// </summary>
        private List<GuildItem> guildItemList;

        /// <summary>
        /// 工会列表Item按钮
        /// </summary>
        private GameObject guildItemObj;

        /// <summary>
        /// 工会列表没有工会时提示对象
        /// </summary>
        private GameObject guildListNoneObj;

        /// <summary>
        /// 搜索工会输入ID框
        /// </summary>
        private UIInput inpGuildId;

        /// <summary>
        /// 搜索按钮
        /// </summary>
        private Button btnFind;

        /// <summary>
        /// 是否是搜索状态
        /// </summary>
        private bool bSearching;

        /// <summary>
        /// 门训内容Label
        /// </summary>
        private UILabel labMenxun;
        

        /// <summary>
        /// 再加载
        /// </summary>
        private GameObject addMore;

        /// <summary>
        /// 返回的工会列表
        /// </summary>
        private GuildOtherListMsg_31_8 guildListData;

        /// <summary>
        /// 选中的公会信息
        /// </summary>
        private PGuildBase selectItem;

        /// <summary>
        /// 没有工会时显示的字眼
        /// </summary>
        private GameObject none;

        /// <summary>
        /// 会长名字
        /// </summary>
        private UILabel presidentname;

        /// <summary>
        /// Asset bundle path returned to the base view for this layout.
        /// </summary>
        public override string url
        {
            get
            {
                return "UI/Guild/GuildJoinView.assetbundle";
            }
        }

        

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }


        public override int panelID
        {
            get { return 49; }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        public override bool IsShowMoney
        {
            get
            {
                return true;
            }
        }


       
        /// <summary>
        /// 初始化事件
        /// </summary>
        protected override void Init()
        {
            // Clearing the cached list here makes the first RequestMore ask for page 1, because it
            // computes the page from a null guildListData.
            guildListData = null;
            selectItem = null;
            btnClose = FindInChild<Button>("btn_close");
            createObj = FindChild("create");
            inpGuildName = FindInChild<UIInput>("create/inp_zongpaimingcheng");
            btnOpenCreate = FindInChild<Button>("btn_create");
            btnCreateGuild = FindInChild<Button>("create/btn_create");
            btnOnekeyApply = FindInChild<Button>("btn_onekey_apply");
            btnContactOwner = FindInChild<Button>("btn_contact_owner");
            btnApplyEnter = FindInChild<Button>("btn_apply_enter");
            btnCancelCreate = FindInChild<Button>("create/btn_cancel");
            createObj.SetActive(false);
            // GetCreateGuildLingShi must return at least two strings: index 0 becomes the cost
            // icon sprite name and index 1 the shown cost value.
            FindInChild<UISprite>("create/tili/icon").spriteName = DifferentManager.instance.GetCreateGuildLingShi()[0];
            FindInChild<UILabel>("create/tili/value").text = DifferentManager.instance.GetCreateGuildLingShi()[1];
            guildListGrid = FindInChild<UIGrid>("guildlist/ScrolView/grid");
            guildListScrollView = FindInChild<UIScrollView>("guildlist/ScrolView");
            guildItemList = new List<GuildItem>();
            // The "item" row in the grid is both the first list row and the template cloned in
            // UpdateOtherGuildList, so guildItemList starts with one entry.
            guildItemObj = guildListGrid.transform.Find("item").gameObject;
            var guilItem = new GuildItem();
            guilItem.Init(guildItemObj);
            guildItemList.Add(guilItem);
            guildListNoneObj = FindChild("guildlist/none");
            guildListNoneObj.SetActive(false);
            guildItemObj.SetActive(true);
            inpGuildId = FindInChild<UIInput>("search/inp_zongpaimingcheng");
            btnFind = FindInChild<Button>("search/btn_ss");
            labMenxun = FindInChild<UILabel>("menxun/content");
            none = FindChild("menxun/none");
            //再加载
            addMore = FindChild("guildlist/ScrolView/grid/z");
            addMore.GetComponent<UIWidgetContainer>().onClick = this.AddMoreOnClick;

            btnClose.onClick = CloseOnClick;
            btnOpenCreate.onClick = OpenCreateClick;
            btnCreateGuild.onClick = CreateGuildClick;
            btnOnekeyApply.onClick = OnekeyApplyClick;
            btnCancelCreate.onClick = CancelCreateClick;
            btnContactOwner.onClick = ContactOwnerOnClick;
            btnApplyEnter.onClick = ApplyEnterOnClick;
            btnFind.onClick = FindOnClick;
            presidentname = FindInChild<UILabel>("presidentname");
        }

        /// <summary>
        /// 关闭按钮事件
        /// </summary>
        /// <param name="go"></param>
        private void CloseOnClick(GameObject go)
        {
            this.CloseView();
        }

        /// <summary>
        /// 再加载列表
        /// </summary>
        /// <param name="go"></param>
        private void AddMoreOnClick(GameObject go)
        {
            this.RequestMore();
        }

        /// <summary>
        /// 打开创建工会界面按钮事件
        /// </summary>
        /// <param name="go"></param>
        private void OpenCreateClick(GameObject go)
        {
            createObj.SetActive(true);
        }

        //请求再加载
        public void RequestMore()
        {
            // The next page is 1 when nothing is loaded, otherwise the current page plus one; e.g.
            // holding page 2 requests page 3.
            Singleton<GuildMode>.Instance.GetOtherGuildInfo((ushort)(this.guildListData == null ? 1 : this.guildListData.page + 1), true);
            Singleton<WaitingView>.Instance.OpenView(true, null);
        }

        /// <summary>
        /// 创建工会按钮事件
        /// </summary>
        /// <param name="go"></param>
        private void CreateGuildClick(GameObject go)
        {
            // The trimmed name is checked for length: 3 to 15 characters in the English version, 2
            // to 7 otherwise, so an 8-character name fails outside English.
            string guildName = inpGuildName.label.text.Trim();
            int length = guildName.Length;
            int letter_least = com.game.consts.GameConst.IsEnglishVer() ? 3 : 2;
            int letter_max = com.game.consts.GameConst.IsEnglishVer() ? 15 : 7;

            if (length < letter_least || length > letter_max)
            {
                MessageManager.Show(LanguageManager.GetWord("Guild.NameLengthInvalid"), MessageManager.ShowType.NORMAL);
                return;
            }

            // A name matching the chat filter is rejected and the input is cleared, so the player
            // must retype it.
            if (Singleton<Com.Game.Module.Chat.ChatView>.Instance.ContainsFilterName(guildName))
            {
                MessageManager.Show(LanguageManager.GetWord("GuildView_1000"), MessageManager.ShowType.NORMAL);
                inpGuildName.label.text = string.Empty;
                return;
            }
            // CreateGuild runs only if the confirm alert is accepted, and it reads the input again
            // rather than this local guildName.
            ConfirmMgr.Instance.ShowOkCancelAlert(LanguageManager.GetWord("GuildView_1100"), "OK_CANCEL", CreateGuild);
        }

        /// <summary>
        /// 一键申请按钮事件
        /// </summary>
        /// <param name="go"></param>
        private void OnekeyApplyClick(GameObject go)
        {
            // No guild IDs are gathered here; the list reaches GuildMode empty.
            List<uint> guildIds = new List<uint>();
            Singleton<WaitingView>.Instance.DelayOpenView(btnOnekeyApply);
            Singleton<GuildMode>.Instance.OnekeyApply(guildIds);
        }

        /// <summary>
        /// 取消创建按钮事件
        /// </summary>
        /// <param name="go"></param>
        private void CancelCreateClick(GameObject go)
        {
            createObj.SetActive(false);
        }

        /// <summary>
        /// 创建工会
        /// </summary>
        private void CreateGuild()
        {
            Singleton<GuildMode>.Instance.CreateGuild(inpGuildName.label.text.Trim());
        }

        /// <summary>
        /// 我要加入工会按钮事件
        /// </summary>
        /// <param name="go"></param>
        private void ApplyEnterOnClick(GameObject go)
        {
            // Nothing happens with no selection, which is the state whenever the shown list is
            // empty.
            if (selectItem != null)
            {
                Singleton<GuildMode>.Instance.JoinGuild(selectItem.id);
            }
        }

        /// <summary>
        /// 打开界面
        /// </summary>
        public override void OpenView()
        {
            base.OpenView();
            // The local flag makes GuildMode.NeedReCheckTips get set only the first time this view
            // is opened while the flag is unset in local storage.
            if (!LocalVarManager.GetBool("Guild_View_Has_Open"))
            {
                LocalVarManager.SetBool("Guild_View_Has_Open", true);
                Singleton<GuildMode>.Instance.NeedReCheckTips = true;
            }
        }

        /// <summary>
        /// 界面打开后的事件
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();
            // Clearing the selection lets UpdateOtherGuildList pick the first row once the list
            // reply arrives; guildListData is reset only in Init, so the page requested depends on
            // whether it is still null here.
            selectItem = null;
            RequestMore();
        }

        /// <summary>
        /// 界面关闭前的事件
        /// </summary>
        protected override void HandleBeforeCloseView()
        {
        }

        /// <summary>
        /// 注册更新消息
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            // Every handler receives every dataUpdated event and filters on its own type constant;
            // CancelUpdateHandler must remove these same four.
            Singleton<GuildMode>.Instance.dataUpdated += UpdateOtherGuildListHandle;
            Singleton<GuildMode>.Instance.dataUpdated += UpdateGuildIdChangedHandle;
            Singleton<GuildMode>.Instance.dataUpdated += UpdateFindGuildHandle;
            Singleton<GuildMode>.Instance.dataUpdated += UpdateOnekeyApplyHandle;
        }

        /// <summary>
        /// 注销更新消息
        /// </summary>
        public override void CancelUpdateHandler()
        {
            Singleton<GuildMode>.Instance.dataUpdated -= UpdateOtherGuildListHandle;
            Singleton<GuildMode>.Instance.dataUpdated -= UpdateGuildIdChangedHandle;
            Singleton<GuildMode>.Instance.dataUpdated -= UpdateFindGuildHandle;
            Singleton<GuildMode>.Instance.dataUpdated -= UpdateOnekeyApplyHandle;
        }
        
        /// <summary>
        /// 一键申请后的更新信息
        /// </summary>
        private void UpdateOnekeyApplyHandle(object sender, int type)
        {
            if (Singleton<GuildMode>.Instance.UPDATE_ONEKEY_APPLY == type)
            {
                // When GuildMode reports any applied IDs, every loaded guild in guildListData is
                // marked applied, not only those IDs; guildListData must already be set here.
                if (Singleton<GuildMode>.Instance.ApplyGuidIds != null && Singleton<GuildMode>.Instance.ApplyGuidIds.Count > 0)
                {
                    for (int i = 0; i < guildListData.list.Count; i++)
                    {
                        guildListData.list[i].isApply = true;
                    }
                    UpdateOtherGuildList();
                }
            }
        }

        /// <summary>
        /// 刷新工会ID后更新信息
        /// </summary>
        private void UpdateGuildIdChangedHandle(object sender, int type)
        {
            if (Singleton<GuildMode>.Instance.UPDATE_GUILD_ID_CHANGED == type)
            {
                // As soon as the player has a guild ID, this view closes and the main guild view
                // opens instead.
                if (MeVo.instance.guildId > 0)
                {
                    CloseView();
                    Singleton<GuildView>.Instance.OpenView();
                }
            }
        }

        /// <summary>
        /// 搜索工会后的更新信息
        /// </summary>
        private void UpdateFindGuildHandle(object sender, int type)
        {
            var mode = Singleton<GuildMode>.Instance;
            if (mode.UPDATE_FIND_GUILD == type)
            {
                // A search reply switches the list source to FindGuildList and drops the selection
                // so the first result is selected.
                bSearching = true;
                selectItem = null;
                this.gameObject.SetActive(true);
                UpdateOtherGuildList();
            }
        }

        /// <summary>
        /// 更新其他工会列表信息
        /// </summary>
        private void UpdateOtherGuildListHandle(object sender, int type)
        {
            if (Singleton<GuildMode>.Instance.UPDATE_OTHERGUILD_LIST == type)
            {
                var mode = Singleton<GuildMode>.Instance;
                GuildOtherListMsg_31_8 list = mode.GuildOtherList;
                // The first reply is kept by reference; later ones are appended only when their
                // page is exactly one past the current page, e.g. holding page 2, a page 3 reply
                // is appended while a repeated page 2 or a page 4 is ignored.
                if (this.guildListData == null)
                {
                    this.guildListData = list; 
                }
                else
                {
                    if (this.guildListData.page + 1 != list.page)
                    {
                        return;
                    }
                    this.guildListData.page = list.page;
                    this.guildListData.sum = list.sum;
                    this.guildListData.list.AddRange(list.list);
                }
                // Any page reply leaves search mode, so the accumulated paged list is drawn again.
                bSearching = false;
                UpdateOtherGuildList();
            }
        }

        /// <summary>
        /// 更新工会列表信息
        /// </summary>
        private void UpdateOtherGuildList()
        {
            List<PGuildBase> guildList;
            if (bSearching)
            {
                guildList = Singleton<GuildMode>.Instance.FindGuildList;
            }
            else
            {
                guildList = this.guildListData.list;
            }
            if (guildList == null)
            {
                return;
            }

            // Rows only grow: with 1 row and 5 guilds, 4 clones are made; with fewer guilds than
            // rows the extra rows are hidden below, never destroyed.
            int curItemCount = guildItemList.Count;
            int listCount = guildList.Count;

            for (int i = 0; i < listCount - curItemCount; i++)
            {
                // Each clone gets the template's name and parent, a reset local transform and the
                // NGUI layer so it lays out and renders like the template.
                var itemGo = UnityEngine.Object.Instantiate(guildItemObj) as GameObject;
                itemGo.gameObject.name = guildItemObj.gameObject.name;
                itemGo.transform.parent = guildItemObj.transform.parent;
                itemGo.transform.localPosition = Vector3.zero;
                itemGo.transform.localRotation = Quaternion.identity;
                itemGo.transform.localScale = Vector3.one;
                NGUITools.SetLayer(itemGo, LayerMask.NameToLayer("NGUI"));
                var guilItem = new GuildItem();
                guilItem.Init(itemGo);
                guildItemList.Add(guilItem);
            }

            for (int i = 0; i < guildItemList.Count; i++)
            {
                if (i < listCount)
                {
                    guildItemList[i].SetGuildInfo(guildList[i], i);
                }
                else
                {
                    guildItemList[i].guildGameObejct.SetActive(false);
                }
            }
            if (listCount == 0)
            {
                guildListNoneObj.SetActive(true);
                selectItem = null; 
            }
            else
            {
                guildListNoneObj.SetActive(false);
                // A selection made earlier is kept across page loads; only an empty selection
                // falls back to the first row's guild.
                if (selectItem == null)
                {
                    selectItem = guildItemList[0].guildInfo;
                }
            }

            SetButtonState();
            // The grid is repositioned last so shown and hidden rows are laid out again.
            guildListGrid.Reposition();
        }

        /// <summary>
        /// 设置按钮状态
        /// </summary>
        private void SetButtonState()
        {
            // A player already in a guild cannot apply or create; otherwise one-click apply is
            // disabled only while a search result is shown.
            if (MeVo.instance.guildId > 0)
            {
                btnOnekeyApply.isEnabled = false;
                btnApplyEnter.isEnabled = false;
                btnOpenCreate.isEnabled = false;
            }
            else
            {
                btnOnekeyApply.isEnabled = !bSearching;
                btnApplyEnter.isEnabled = true;
                btnOpenCreate.isEnabled = true;
            }
            this.btnContactOwner.SetActive(true);
            // Contacting is allowed only when a guild is selected and its owner is not the player.
            btnContactOwner.isEnabled = selectItem != null && selectItem.ownerId != MeVo.instance.Id;

            presidentname.text = string.Format(LanguageManager.GetWord("GuildJoinView_100"), selectItem != null ? selectItem.ownerName : string.Empty);

            none.SetActive(false);
            if (selectItem != null)
            {
                // For the guild with id 10000 the contact button is hidden and a fixed text
                // replaces the guild notice.
                if (selectItem.id == 10000u)
                {
                    this.btnContactOwner.SetActive(false);
                    labMenxun.text = LanguageManager.GetWord("GuildInfoView_700");
                }
                else
                {
                    labMenxun.text = selectItem.notice;
                }
                
                // The empty-notice placeholder depends on the guild's own notice, so it can show
                // for id 10000 too.
                if (selectItem.notice.Length == 0)
                {
                    none.SetActive(true);
                }
                // Every row is given the selected id so it can mark its own selection state.
                for (int i = 0; i < guildItemList.Count; i++)
                {
                    guildItemList[i].SetSelectItem(selectItem.id);
                }
            }
            else
            {
                labMenxun.text = string.Empty;
                none.SetActive(true);
            }
            if (bSearching)
            {
                addMore.SetActive(false);
            }
            else
            {
                // The load-more row stays while page is below sum; e.g. page 2 of sum 5 shows it,
                // page 5 of 5 hides it.
                addMore.SetActive(this.guildListData.page < this.guildListData.sum);
            }
        }

        /// <summary>
        /// 联系舵主按钮事件
        /// </summary>
        /// <param name="go"></param>
        private void ContactOwnerOnClick(GameObject go)
        {
            if (selectItem != null)
            {
                // Both this view and the main guild view are closed before the owner's chat role
                // info is requested.
                this.CloseView();
                Singleton<GuildView>.Instance.CloseView();
                Singleton<Com.Game.Module.Chat.ChatMode>.Instance.requestChatRoleInfo(selectItem.ownerId);
            }
        }

        /// <summary>
        /// 选择工会列表中的工会
        /// </summary>
        /// <param name="guildItem"></param>
        public void SelectGuildItem(PGuildBase guildItem)
        {
            // Changes the selection and redraws buttons, owner name and notice without reloading
            // the list.
            selectItem = guildItem;
            SetButtonState();
        }

        /// <summary>
        /// 搜索按钮事件
        /// </summary>
        /// <param name="go"></param>
        private void FindOnClick(GameObject go)
        {
            int id;
            // Input that is not an integer, or lies outside the int range, is rejected with a
            // message and no search is sent.
            if (!int.TryParse(inpGuildId.value, out id))
            {
                MessageManager.Show(LanguageManager.GetWord("GuildView_1300"), MessageManager.ShowType.NORMAL);
                return;
            }
            Singleton<GuildMode>.Instance.FindGuildByGuildId((uint)id);
        }

        /// <summary>
        /// 打开界面并搜索
        /// </summary>
        /// <param name="id"></param>
        public void OpenViewById(uint id)
        {
            OpenView();
            // The search reply sets bSearching, but any later page reply clears it, so the reply
            // handled last decides which list is drawn.
            Singleton<GuildMode>.Instance.FindGuildByGuildId(id);
        }
    }
}
