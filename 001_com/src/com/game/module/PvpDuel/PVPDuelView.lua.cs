/*
 * Drives the PvP duel screen: the player's score, rank and dragon-card count, a paged leaderboard,
 * four equipped trump slots, the player's 3D model and the matchmaking overlays. Init looks up
 * widgets, wires buttons to PVPDuelMode, PVPDuelControl and other views, and asks PVPDuelMode for
 * the player's info. Replies come back as numbered codes through the dataUpdated events hooked in
 * RegisterUpdateHandler and are routed to the matching refresh. The leaderboard shows four rows at
 * first and ten more per "more" click, with currShowRankIndex counting filled rows across
 * updateInfo, GetMoreRankItem and setRankItem. Update animates the matching text and reloads info
 * when needUpdateInfo is raised.
 */
using System.Collections.Generic;
using UnityEngine;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.vo;
using Com.Game.Module.Role;
using Com.Game.Module.Trump;

namespace Com.Game.Module.PvpDuel
{
    public class PVPDuelView : BaseView<PVPDuelView>
    {
        /// <summary>
        /// Public flag set from outside this class; Update consumes it on the next frame the view
        /// is active, requesting fresh info and resetting the model to idle, then clears it.
        /// </summary>
        public bool needUpdateInfo;
        private List<TrumpContainer> FightTrumpObjs = new List<TrumpContainer>();
        private RoleDisplay RoleModel;
        private GameObject matching;
        private GameObject matchOk;
        private UIGrid rankGrid;
        private GameObject itemTemplate;
        private UIWidgetContainer moreLab;
        private UIScrollView scrollView;
        private GameObject noneObj;
        private UILabel matchTime;
        private UISprite enemyHead;
        private UILabel enemyName;
        private UILabel myjf;
        private UILabel mypm;
        private UILabel longhuNum;
        private Button btn_st;
        private Button btnMopUp;
        private GameObject goMopupCost;
        private UILabel labelMopup;
        /// <summary>
        /// Time.time after which the matching text may change again, which limits that label to one
        /// change per second.
        /// </summary>
        private float nextTime;
        /// <summary>
        /// Count of leaderboard rows filled with a rank entry since updateInfo last reset it; it is
        /// both the rank printed on the next row and the number of rows the next refresh must
        /// revisit.
        /// </summary>
        private int currShowRankIndex;
        private uint trumpTotalfight;

        public override bool IsCloseCantrol
        {
            get { return false; }
        }

        public override string url
        {
            get { return "UI/PvpDuel/PVPDuelView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        public override bool IsFullUI
        {
            get { return false; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        public override ViewType viewType
        {
            get { return ViewType.CityView; }
        }

        public override int panelID
        {
            get { return 61; }
        }

        protected override void Init()
        {
            FindInChild<Button>("rule").onPress = (go, state) =>
            {
                com.game.Public.Rules.RulesView.instance.ShowWindow(panelID, null);
            };
            ((UIWidgetContainer)FindInChild<Button>("btn_close")).onClick = obj => CloseView();

            btn_st = FindInChild<Button>("btn_start");
            // Start is clickable only while PVPDuelMode.ShowTips is true; code 8 in
            // UpdatePVPDuelView keeps it in step afterwards.
            btn_st.isEnabled = Singleton<PVPDuelMode>.Instance.ShowTips;
            ((UIWidgetContainer)btn_st).onClick = obj => Singleton<PVPDuelMode>.Instance.ApplyMatch(true);

            btnMopUp = FindInChild<Button>("btn_mopup");
            ((UIWidgetContainer)btnMopUp).onClick = onBtnMopup;
            // The mop-up diamond price is read once from the price table here and is not refreshed
            // later.
            FindInChild<UILabel>("btn_mopup/cost/cost").text = BaseDataMgr.instance.GetDataById<SysPriceVo>(4712u).diam[0].ToString();
            goMopupCost = FindChild("btn_mopup/cost");
            labelMopup = FindInChild<UILabel>("btn_mopup/label");

            ((UIWidgetContainer)FindInChild<Button>("matching/btn_cel")).onClick = obj => Singleton<PVPDuelMode>.Instance.ApplyMatch(false);
            ((UIWidgetContainer)FindInChild<Button>("right/btn_setpet")).onClick = onBtnSetPet;
            ((UIWidgetContainer)FindInChild<Button>("longhu/btn_go")).onClick = obj =>
            {
                Singleton<com.game.module.Mall.MallShopView>.Instance.OpenView(com.game.module.Mall.MallShopView.OpenType.Conversion, com.game.consts.StoreShopConst.StoreType.DragonCard);
            };
            ((UIWidgetContainer)FindInChild<Button>("longhu/btn_jl")).onClick = obj => Singleton<PVPDuelRankView>.Instance.OpenView();
            ((UIWidgetContainer)FindInChild<Button>("longhu/btn_kfph")).onClick = obj =>
            {
                Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.OpenView(true, null);
                Singleton<PVPDuelMode>.Instance.GetCrossRank(1);
            };

            matching = FindChild("matching");
            matchOk = FindChild("matchOk");
            rankGrid = FindInChild<UIGrid>("longhu/panel/list");
            // The template row and the "more" entry live inside the grid, so rows added by
            // GetMoreRankItem sit beside them and Reposition lays them all out together.
            itemTemplate = ((UIWidgetContainer)rankGrid).FindChild("itemTemplate");
            moreLab = ((UIWidgetContainer)rankGrid).FindInChild<UIWidgetContainer>("more");
            moreLab.onClick = GetMoreRankItem;
            scrollView = FindInChild<UIScrollView>("longhu/panel");
            noneObj = FindChild("longhu/none");
            longhuNum = FindInChild<UILabel>("longhu/num");
            matchTime = FindInChild<UILabel>("matching/time");
            myjf = FindInChild<UILabel>("longhu/myjf");
            mypm = FindInChild<UILabel>("longhu/mypm");

            UISprite myHead = FindInChild<UISprite>("matchOk/headMy");
            enemyHead = FindInChild<UISprite>("matchOk/headEnemy");
            UIAtlas atlas = Singleton<Com.Game.Module.Manager.AtlasManager>.Instance.GetAtlas("CommonIcon");
            myHead.atlas = atlas;
            enemyHead.atlas = atlas;
            myHead.spriteName = Singleton<RoleMode>.Instance.GetPlayerHeadSpriteName(MeVo.instance.job);
            enemyName = FindInChild<UILabel>("matchOk/headEnemy/name");
            FindInChild<UILabel>("matchOk/headMy/name").text = MeVo.instance.Name;

            // Both match overlays start hidden and are moved to the Viewport layer together with
            // their children.
            matching.SetActive(false);
            matchOk.SetActive(false);
            NGUITools.SetLayer(matching, LayerMask.NameToLayer("Viewport"));
            NGUITools.SetLayer(matchOk, LayerMask.NameToLayer("Viewport"));

            // The four slots named right/group/1 to 4 each get a TrumpContainer, added if missing,
            // and start empty; ShowTrumpInfo fills them later in this same order.
            for (int i = 0; i < 4; i++)
            {
                GameObject slot = NGUITools.FindChild(gameObject, "right/group/" + (i + 1));
                TrumpContainer container = NGUITools.AddMissingComponent<TrumpContainer>(slot).initContainer(0f);
                container.setTrumpVO(null, false);
                FightTrumpObjs.Add(container);
            }

            // The reply arrives as code 1 on PVPDuelMode.dataUpdated and is drawn by updateInfo.
            Singleton<PVPDuelMode>.Instance.ApplyMyPVPInfo();
        }

        private void onBtnSetPet(GameObject go)
        {
            Singleton<TrumpListView>.Instance.SetOpenViewNav(TrumpListViewNav.group);
            Singleton<TrumpView>.Instance.OpenView(true, 1, 1, false);
        }

        private void onBtnMopup(GameObject go)
        {
            // When CheckShowQuitTips returns true the handler stops here, and StartMatchingTos is
            // left to the callback handed to the check; otherwise the request is sent at once.
            if (com.game.module.Experience.ExperienceMode.CheckShowQuitTips(() => Singleton<PVPDuelControl>.Instance.StartMatchingTos()))
            {
                return;
            }
            Singleton<PVPDuelControl>.Instance.StartMatchingTos();
        }

        public override void RegisterUpdateHandler()
        {
            // Each handler added here is removed in CancelUpdateHandler; the three pairs have to
            // stay matched so no event reaches the view after cancelling.
            Singleton<PVPDuelMode>.Instance.dataUpdated += UpdatePVPDuelView;
            Singleton<LingBaoGroupMode>.Instance.dataUpdated += UpdateLingBaoGroup;
            Singleton<com.game.module.map.MapMode>.Instance.dataUpdated += UpdateMapMode;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<PVPDuelMode>.Instance.dataUpdated -= UpdatePVPDuelView;
            Singleton<LingBaoGroupMode>.Instance.dataUpdated -= UpdateLingBaoGroup;
            Singleton<com.game.module.map.MapMode>.Instance.dataUpdated -= UpdateMapMode;
        }

        protected override void HandleAfterOpenView()
        {
            // The model is built only once per view instance; it is placed in the scene later, in
            // LoadRoleCallBack.
            if (RoleModel == null)
            {
                RoleModel = new RoleDisplay();
                MeVo me = MeVo.instance;
                RoleModel.CreateRole(me.job, me.WeaponId, me.WeaponStar, me.fashionId, me.FashionStar, me.WingId, me.WingStar, LoadRoleCallBack, 1, true, 0u, false);
            }
            updateInfo();
            updateBtnMopUp();
        }

        protected override void HandleBeforeCloseView()
        {
            // Closing the view withdraws any pending match request.
            Singleton<PVPDuelMode>.Instance.ApplyMatch(false);
        }

        public void LoadRoleCallBack(GameObject go)
        {
            if (RoleModel == null || RoleModel.GoBase == null || RoleModel.GoCloth == null)
            {
                return;
            }
            // If the view was closed before the model finished loading, the model is disposed and
            // cleared so the next open builds a new one.
            if (!IsOpened)
            {
                RoleModel.Dispose();
                RoleModel = null;
                return;
            }
            Transform roleTransform = RoleModel.GoBase.transform;
            roleTransform.parent = FindChild("model").transform;
            NGUITools.SetActive(RoleModel.GoBase, true);
            roleTransform.localPosition = Vector3.zero;
            // The model sits at the origin of the "model" node, turned half a turn about the
            // vertical axis, and its collider is switched off below.
            roleTransform.localRotation = Quaternion.AngleAxis(180f, Vector3.up);
            RoleModel.GoCloth.GetComponent<ActionMgr>().CheckIsShowCityState(100, 1, true, 0);
            RoleModel.GoCloth.GetComponent<BoxCollider>().enabled = false;
        }

        public override void Destroy()
        {
            base.Destroy();
            if (RoleModel != null)
            {
                RoleModel.Dispose();
                RoleModel = null;
            }
        }

        public override void Update()
        {
            // Runs at most once a second while the matching overlay is visible; the dot count is
            // whole seconds modulo 4, so at Time.time 6.3 the text gets two dots, cycling through
            // 0 to 3.
            if (matching != null && matching.activeInHierarchy && Time.time > nextTime)
            {
                nextTime = Time.time + 1f;
                string text = LanguageManager.GetWord("PVPDuelView_100");
                int dots = (int)Time.time % 4;
                for (int i = 0; i < dots; i++)
                {
                    text += ".";
                }
                matchTime.text = text;
            }

            // Acted on only while the view's object is active, so the flag survives hidden periods
            // until the view is shown again.
            if (needUpdateInfo && gameObject.activeInHierarchy)
            {
                Singleton<PVPDuelMode>.Instance.ApplyMyPVPInfo();
                if (RoleModel != null && RoleModel.Controller != null && RoleModel.Controller.ACTControler != null)
                {
                    RoleModel.Controller.ACTControler.SetImmediately("idel");
                }
                needUpdateInfo = false;
            }
        }

        private void UpdateMapMode(object sender, int code)
        {
            // Code 40000 from MapMode hides the match-found overlay and rewinds its tweens so they
            // play from the start the next time it is shown.
            if (code == 40000)
            {
                matchOk.SetActive(false);
                foreach (UITweener tweener in matchOk.GetComponentsInChildren<UITweener>(true))
                {
                    tweener.ResetToBeginning();
                    tweener.enabled = true;
                }
            }
        }

        private void UpdatePVPDuelView(object sender, int code)
        {
            PVPDuelMode mode = Singleton<PVPDuelMode>.Instance;
            // Codes: 1 full refresh, 2 and 3 show and hide the matching overlay, 4 match found
            // with the opponent's head and name, 5 dragon-card count, 8 start-button availability,
            // 10 mop-up button; any other code is ignored.
            switch (code)
            {
                case 1:
                    updateInfo();
                    break;
                case 2:
                    matching.SetActive(true);
                    break;
                case 3:
                    matching.SetActive(false);
                    break;
                case 4:
                    matching.SetActive(false);
                    matchOk.SetActive(true);
                    enemyHead.spriteName = Singleton<RoleMode>.Instance.GetPlayerHeadSpriteName(mode.EnemyJob);
                    enemyName.text = mode.EnemyName;
                    break;
                case 5:
                    longhuNum.text = mode.DragonCard.ToString();
                    break;
                case 8:
                    btn_st.isEnabled = mode.ShowTips;
                    // When matching is no longer allowed, both overlays are closed so neither
                    // stays on screen.
                    if (!btn_st.isEnabled)
                    {
                        matching.SetActive(false);
                        matchOk.SetActive(false);
                    }
                    break;
                case 10:
                    updateBtnMopUp();
                    break;
            }
        }

        private void updateBtnMopUp()
        {
        }

        private void UpdateLingBaoGroup(object sender, int code)
        {
            // Code 7 from LingBaoGroupMode refreshes the four trump slots.
            if (code == 7)
            {
                ShowTrumpInfo();
            }
        }

        /// <summary>
        /// Each click adds up to ten rows starting at currShowRankIndex. With 25 entries after
        /// updateInfo (index 4), the first click fills rows 5 to 14, the second 15 to 24, and the
        /// third finds only one left, so it fills row 25 and hides the "more" entry.
        /// </summary>
        private void GetMoreRankItem(GameObject go)
        {
            List<PCustomDataType.PPvpDuelRank> list = Singleton<PVPDuelMode>.Instance.MyInfo.list;
            int start = currShowRankIndex;
            int end;
            if (list.Count - start >= 10)
            {
                end = start + 10;
            }
            else
            {
                end = list.Count;
                moreLab.SetActive(false);
            }

            for (int i = start; i < end; i++)
            {
                // A row hidden by an earlier refresh is reused, so names stay unique for updateInfo.
                string childName = i + 1 >= 10 ? (i + 1).ToString() : "0" + (i + 1);
                // Row names are 1-based and zero-padded to two digits ("07", "10"), the same form
                // setRankItem writes; a row not found is cloned from the template.
                GameObject item = ((UIWidgetContainer)rankGrid).FindChild(childName);
                if (item == null)
                {
                    item = NGUITools.AddChild(rankGrid.gameObject, itemTemplate);
                }
                // Rows alternate between two background sprites by even or odd index.
                NGUITools.FindInChild<UISprite>(item, "Sprite").spriteName = i % 2 == 0 ? "liebiaodi1" : "liebiaodi2";
                setRankItem(item, list[i]);
            }
            rankGrid.Reposition();
        }

        private void updateInfo()
        {
            PVPDuelMode mode = Singleton<PVPDuelMode>.Instance;
            longhuNum.text = mode.DragonCard.ToString();
            // Without info the grid is hidden and only the dragon-card count is updated.
            if (mode.MyInfo == null)
            {
                ((UIWidgetContainer)rankGrid).SetActive(false);
                return;
            }

            int count = mode.MyInfo.list.Count;
            if (count > 0)
            {
                noneObj.SetActive(false);
                ((UIWidgetContainer)rankGrid).SetActive(true);
            }
            // The "more" entry appears only when there are more than four entries.
            moreLab.SetActive(count > 4);

            // shown is how many rows the last display filled, at least 4, so every row from
            // earlier paging is visited. With 24 filled rows and 25 entries, rows 01 to 04 are
            // refilled, 05 to 24 are hidden, and currShowRankIndex ends at 4 because setRankItem
            // counts it up again.
            int shown = currShowRankIndex <= 4 ? 4 : currShowRankIndex;
            currShowRankIndex = 0;
            myjf.text = mode.MyInfo.score.ToString();
            // A rank of 0 is shown as the localized PVPDuelView_200 text instead of a number.
            mypm.text = mode.MyInfo.myRank == 0 ? LanguageManager.GetWord("PVPDuelView_200") : mode.MyInfo.myRank.ToString();

            int visible = count > 4 ? 4 : count;
            for (int i = 0; i < shown; i++)
            {
                string childName = i + 1 >= 10 ? (i + 1).ToString() : "0" + (i + 1);
                GameObject item = ((UIWidgetContainer)rankGrid).FindChild(childName);
                if (i < visible)
                {
                    setRankItem(item, mode.MyInfo.list[i]);
                }
                else
                {
                    item.SetActive(false);
                }
            }
            scrollView.ResetPosition();
        }

        /// <summary>
        /// Fills one row and counts it in currShowRankIndex; with a null entry the labels are
        /// blanked and the counter is left unchanged.
        /// </summary>
        private void setRankItem(GameObject item, PCustomDataType.PPvpDuelRank vo)
        {
            item.SetActive(true);
            string playerName = string.Empty;
            string winText = string.Empty;
            string scoreText = string.Empty;
            string rankText = string.Empty;
            if (vo != null)
            {
                playerName = vo.name;
                winText = vo.winTimes + LanguageManager.GetWord("PVPDuelView_400");
                scoreText = vo.score.ToString();
                currShowRankIndex++;
                rankText = currShowRankIndex + ".";
            }
            NGUITools.FindInChild<UILabel>(item, "top").text = rankText;
            NGUITools.FindInChild<UILabel>(item, "time").text = winText;
            NGUITools.FindInChild<UILabel>(item, "fen").text = scoreText;
            NGUITools.FindInChild<UILabel>(item, "name").text = playerName;
            // The row is renamed with the same padding the lookups use, so later FindChild calls
            // find it by its rank position.
            item.name = currShowRankIndex >= 10 ? currShowRankIndex.ToString() : "0" + currShowRankIndex;
        }

        private void ShowTrumpInfo()
        {
            trumpTotalfight = 0u;
            LingBaoGroupVO groupVo = Singleton<LingBaoGroupMode>.Instance.groupDic[TRUMP_GROUP_TYPE.NORMAL];
            List<LingBaoGroupItemVO> items = groupVo.GetLingBaoVOList();
            // Slot i takes the i-th group entry, so the group list needs at least as many entries
            // as there are slots; a slot whose trump is not found shows empty with its tips
            // cleared.
            for (int i = 0; i < FightTrumpObjs.Count; i++)
            {
                com.game.vo.TrumpVo trump = Singleton<TrumpChoiceMode>.Instance.getTrumpVoById(items[i].lingbaoID, TRUMP_GROUP_TYPE.NORMAL);
                TrumpContainer container = FightTrumpObjs[i];
                container.setTrumpVO(trump, true);
                container.setTipsData(items[i]);
                if (trump == null)
                {
                    container.setTipsData(null);
                }
            }
        }

        public override void OnReConnect()
        {
            // A reconnect closes the view rather than refreshing it.
            CloseView();
        }
    }
}
