/*
 * Shows the cross-server PVP duel ranking as a list that grows one page at a time. On open, the
 * view takes the cross-rank message held by the PVPDuelMode singleton and builds one row per
 * ranked player. The "more" label asks PVPDuelMode for the next page. When PVPDuelMode raises data
 * update type 9, RankDataUpdated accepts the new message only if it is exactly the next page, then
 * SetRank appends the rows not already shown. Every member first checks its static XLua
 * DelegateBridge field and, when one is assigned, runs the Lua replacement instead of the C# body.
 */
using XLua;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Com.Game.Module.PvpDuel;
using Com.Game.Module.Role;
using UnityEngine;
using com.game.module.test;
using com.game.consts;
using com.game.vo;
using com.game.Public.UICommon;
using com.u3d.bases.display.character;
using Proto;
using Object = UnityEngine.Object;

namespace Com.Game.Module.PvpDuel
{
    public class PVPDuelRankCrossView : BaseView<PVPDuelRankCrossView>
    {
        private UILabel lab_myRank;
        private UILabel lab_timeDesc;
        private UIScrollView scrollView;
        private UIGrid itemGrid;
        private GameObject rankItemTemplate;
        private List<GameObject> rankItemList;
        private UIWidgetContainer moreLab;
        /// <summary>
        /// Last page message accepted. Its page number decides which update is accepted next and
        /// which page AddMoreRequest asks for. It is null between close and the next open.
        /// </summary>
        private PvpDuelCrossRankMsg_36_13 RankMsg;
        /// <summary>
        /// Becomes true after the first non-empty batch resets the scroll view to the top. Later
        /// pages then append without jumping the list back.
        /// </summary>
        private bool init;
        /// <summary>
        /// Each of these static bridges stays null unless XLua assigns a Lua implementation. While
        /// one is set, the matching member runs it and skips its C# body.
        /// </summary>
        private static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_get_url;
        private static DelegateBridge __Hotfix0_get_isDestroy;
        private static DelegateBridge __Hotfix0_get_layerType;
        private static DelegateBridge __Hotfix0_CloseView;
        private static DelegateBridge __Hotfix0_Init;
        private static DelegateBridge __Hotfix0_HandleAfterOpenView;
        private static DelegateBridge __Hotfix0_HandleBeforeCloseView;
        private static DelegateBridge __Hotfix0_Destroy;
        private static DelegateBridge __Hotfix0_RegisterUpdateHandler;
        private static DelegateBridge __Hotfix0_CancelUpdateHandler;
        private static DelegateBridge __Hotfix0_RankDataUpdated;
        private static DelegateBridge __Hotfix0_SetRank;
        private static DelegateBridge __Hotfix0_setItemInfo;
        private static DelegateBridge __Hotfix0_GetMoreRankItem;
        private static DelegateBridge __Hotfix0_AddMoreRequest;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PVPDuelRankCrossView()
        {
            DelegateBridge hotfix = _c__Hotfix0_ctor;
            if (_c__Hotfix0_ctor != null)
            {
                _c__Hotfix0_ctor.__Gen_Delegate_Imp16(this);
            }
        }

        public override string url
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                DelegateBridge hotfix = __Hotfix0_get_url;
                if (hotfix != null)
                {
                    return hotfix.__Gen_Delegate_Imp31(this);
                }
                // Asset bundle path this view's UI is loaded from.
                return "UI/PvpDuel/PVPDuelRankCrossView.assetbundle";
            }
        }

        public override bool isDestroy
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                DelegateBridge hotfix = __Hotfix0_get_isDestroy;
                if (hotfix != null)
                {
                    return hotfix.__Gen_Delegate_Imp34(this);
                }
                return true;
            }
        }

        public override ViewLayer layerType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                DelegateBridge hotfix = __Hotfix0_get_layerType;
                if (hotfix != null)
                {
                    return hotfix.__Gen_Delegate_Imp33(this);
                }
                return ViewLayer.TopLayer;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void CloseView()
        {
            DelegateBridge hotfix = __Hotfix0_CloseView;
            if (hotfix == null)
            {
                base.CloseView();
            }
            else
            {
                hotfix.__Gen_Delegate_Imp16(this);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Init()
        {
            DelegateBridge hotfix = __Hotfix0_Init;
            if (hotfix != null)
            {
                hotfix.__Gen_Delegate_Imp16(this);
                return;
            }
            // Reset on every build, so the first batch of rows after building resets the scroll
            // position.
            this.init = false;
            ((Button)FindInChild<Button>("btn_close")).onClick = delegate (GameObject obj) {
                this.CloseView();
            };
            this.lab_myRank = (UILabel)FindInChild<UILabel>("desclbls/lab_myRank");
            this.lab_timeDesc = (UILabel)FindInChild<UILabel>("desclbls/lab_timeDesc");
            this.scrollView = (UIScrollView)FindInChild<UIScrollView>("panel");
            this.itemGrid = (UIGrid)FindInChild<UIGrid>("panel/grid");
            // The "more" label lives inside the grid, next to the rank rows, and clicking it
            // requests the next page.
            this.moreLab = (UIWidgetContainer)((UIWidgetContainer)this.itemGrid).FindInChild<UIWidgetContainer>("more");
            this.moreLab.onClick = new UIWidgetContainer.VoidDelegate(this.GetMoreRankItem);
            // Only when GameConst.IsFantiVer() returns true, title label lab4 gets its text from
            // the localized key shown here.
            if (GameConst.IsFantiVer())
            {
                ((UILabel)FindInChild<UILabel>("titlelbls/lab4")).text = LanguageManager.GetWord("PVPDuelRankCrossView_400");
            }
            this.rankItemTemplate = FindChild("panel/grid/rankItem");
            // The template stays hidden. Each clone is activated on its own in SetRank.
            this.rankItemTemplate.SetActive(false);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void HandleAfterOpenView()
        {
            DelegateBridge hotfix = __Hotfix0_HandleAfterOpenView;
            if (hotfix != null)
            {
                hotfix.__Gen_Delegate_Imp16(this);
            }
            else
            {
                // SetRank reads RankMsg without a null check, so PVPDuelMode must already hold a
                // cross-rank message when the view opens.
                this.RankMsg = Singleton<PVPDuelMode>.Instance.RankCross;
                this.SetRank();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void HandleBeforeCloseView()
        {
            DelegateBridge hotfix = __Hotfix0_HandleBeforeCloseView;
            if (hotfix != null)
            {
                hotfix.__Gen_Delegate_Imp16(this);
            }
            else
            {
                // Clearing this means the first type-9 update after reopening is accepted whatever
                // its page. It also makes AddMoreRequest ask for page 1.
                this.RankMsg = null;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Destroy()
        {
            // Without a Lua replacement, Destroy does nothing; base.Destroy is not called here.
            DelegateBridge hotfix = __Hotfix0_Destroy;
            if (hotfix != null)
            {
                hotfix.__Gen_Delegate_Imp16(this);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void RegisterUpdateHandler()
        {
            DelegateBridge hotfix = __Hotfix0_RegisterUpdateHandler;
            if (hotfix != null)
            {
                hotfix.__Gen_Delegate_Imp16(this);
            }
            else
            {
                // Subscribes to every PVPDuelMode data update. RankDataUpdated filters for type 9.
                Singleton<PVPDuelMode>.Instance.dataUpdated += new DataUpateHandler(this.RankDataUpdated);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void CancelUpdateHandler()
        {
            DelegateBridge hotfix = __Hotfix0_CancelUpdateHandler;
            if (hotfix != null)
            {
                hotfix.__Gen_Delegate_Imp16(this);
            }
            else
            {
                // Removal works because a new delegate for the same target and method compares
                // equal to the one added.
                Singleton<PVPDuelMode>.Instance.dataUpdated -= new DataUpateHandler(this.RankDataUpdated);
            }
        }

        [DoNotToLua]
        public void RankDataUpdated(object sender, int type)
        {
            DelegateBridge hotfix = __Hotfix0_RankDataUpdated;
            if (hotfix != null)
            {
                hotfix.__Gen_Delegate_Imp44(this, sender, type);
            }
            else if (type == 9)
            {
                // Example: with page 2 shown, a message for page 3 is accepted and appended. A
                // repeated page 2, or a jump to page 5, returns without changes.
                PvpDuelCrossRankMsg_36_13 rankCross = Singleton<PVPDuelMode>.Instance.RankCross;
                if (this.RankMsg == null)
                {
                    this.RankMsg = rankCross;
                }
                else
                {
                    if ((this.RankMsg.page + 1) != rankCross.page)
                    {
                        return;
                    }
                    this.RankMsg = Singleton<PVPDuelMode>.Instance.RankCross;
                }
                this.SetRank();
            }
        }

        [DoNotToLua]
        public void SetRank()
        {
            DelegateBridge hotfix = __Hotfix0_SetRank;
            if (hotfix != null)
            {
                hotfix.__Gen_Delegate_Imp16(this);
            }
            else
            {
                // Ranks outside 1..100 show a localized word instead of the number. For example, 0
                // or 150 gives the word, while 42 gives "42".
                string text2 = this.RankMsg.myRank.ToString();
                if ((this.RankMsg.myRank <= 0) || (this.RankMsg.myRank > 100))
                {
                    text2 = LanguageManager.GetWord("PVPDuelRankView_100");
                }
                this.lab_myRank.text = LanguageManager.GetWord("PVPDuelRankView_200") + text2;
                // "More" stays visible while the current page is below pageSum. At page 3 of 3 it
                // hides.
                this.moreLab.SetActive(this.RankMsg.page < this.RankMsg.pageSum);
                if (this.RankMsg.list.Count > 0)
                {
                    for (int j = 0; j < this.RankMsg.list.Count; j++)
                    {
                        // Rows are named by rank as three zero-padded digits, so rank 7 becomes
                        // "007". A rank whose row already exists is skipped, so a page delivered
                        // twice adds nothing.
                        if (((Component)this.itemGrid).transform.Find(string.Format("{0:D3}", this.RankMsg.list[j].rank)) == null)
                        {
                            GameObject gameObject = NGUITools.AddChild(((Component)this.itemGrid).gameObject, this.rankItemTemplate);
                            gameObject.name = string.Format("{0:D3}", this.RankMsg.list[j].rank);
                            gameObject.SetActive(true);
                            this.setItemInfo(gameObject, this.RankMsg.list[j]);
                        }
                    }
                    // Grid layout is redone after each batch. The scroll reset happens only once,
                    // so loading later pages keeps the user's position.
                    this.itemGrid.Reposition();
                    if (!this.init)
                    {
                        this.init = true;
                        this.scrollView.ResetPosition();
                    }
                }
            }
        }

        [DoNotToLua]
        private void setItemInfo(GameObject item, PCustomDataType.PCrossPvpDuelRank vo)
        {
            DelegateBridge hotfix = __Hotfix0_setItemInfo;
            if (hotfix != null)
            {
                hotfix.__Gen_Delegate_Imp15(this, item, vo);
            }
            else
            {
                UISprite sprite = NGUITools.FindInChild<UISprite>(item, "icon");
                UILabel label = NGUITools.FindInChild<UILabel>(item, "rank");
                UILabel name = NGUITools.FindInChild<UILabel>(item, "name");
                UILabel score = NGUITools.FindInChild<UILabel>(item, "jifen");
                UILabel serverId = NGUITools.FindInChild<UILabel>(item, "fwq");
                GameObject titleParent = NGUITools.FindChild(item, "titleParent");
                UISprite select = NGUITools.FindInChild<UISprite>(item, "select");
                // The highlight is shown only on the row whose roleId equals the local player's
                // id.
                NGUITools.SetActive(select, vo.roleId == MeVo.instance.Id);
                // Ranks 1 to 3 use the sprite chosen by UIUtils.GetRankSpriteName. Rank 0 and
                // ranks from 4 up show the number in a text label.
                if ((vo.rank != 0) && (vo.rank < 4))
                {
                    NGUITools.SetActive(label, false);
                    NGUITools.SetActive(sprite, true);
                    sprite.spriteName = UIUtils.GetRankSpriteName((byte)vo.rank);
                }
                else
                {
                    NGUITools.SetActive(label, true);
                    NGUITools.SetActive(sprite, false);
                    label.text = vo.rank.ToString();
                }
                name.text = vo.name;
                score.text = vo.score.ToString();
                serverId.text = vo.serverId.ToString();
                serverId.text = Singleton<RoleMode>.Instance.GetServerName(vo.serverId);
                // A title object is added under titleParent for each row. Because SetRank builds a
                // row once per rank, each row gets one title.
                GameObject titleUi = HudView.Instance.AddTitleUI(titleParent);
                titleUi.SetActive(true);
                // Rank 1 gets one title id and every other rank gets the other.
                PlayerDisplay.SetTitleInfo(titleUi, (uint)((vo.rank == 1) ? 20403 : 20404), 0);
            }
        }

        [DoNotToLua]
        private void GetMoreRankItem(GameObject go)
        {
            DelegateBridge hotfix = __Hotfix0_GetMoreRankItem;
            if (hotfix != null)
            {
                hotfix.__Gen_Delegate_Imp29(this, go);
            }
            else
            {
                this.AddMoreRequest();
            }
        }

        [DoNotToLua]
        public void AddMoreRequest()
        {
            DelegateBridge hotfix = __Hotfix0_AddMoreRequest;
            if (hotfix != null)
            {
                hotfix.__Gen_Delegate_Imp16(this);
            }
            else
            {
                // Asks for the page after the one shown, or page 1 when none is held; the number
                // is cast to byte. RankDataUpdated later accepts a message only if its page equals
                // this requested number.
                Singleton<PVPDuelMode>.Instance.GetCrossRank((byte)((this.RankMsg == null) ? 1 : (this.RankMsg.page + 1)));
            }
        }
    }
}
