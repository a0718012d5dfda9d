/*
 * Shows the cross-server qualifying ranking in a closable panel. Init finds the widgets, hides the
 * row template and requests page 1. While registered, the view listens to KingWarMode's
 * dataUpdated event and redraws on UPDATE_CODE_4. SetRank hides every grid child, then shows or
 * creates one row per entry of the current list. Rows are named by zero-padded rank, so an
 * existing row is reused and a new rank gets a clone. The "more" entry asks for the next page and
 * is shown while the page is below pageSum.
 */
using com.game.module.test;
using com.game.vo;
using com.game.consts;
using Proto;
using System;
using System.Collections.Generic;
using UnityEngine;
using com.game.Public.UICommon;
using Com.Game.Module.Role;

namespace Assets.Scripts.com.game.module.KingWar
{
    public class KingWarCrossRankView : BaseView<KingWarCrossRankView>
    {
        public override string url
        {
            get
            {
                return "UI/KingWar/KingWarCrossRankView.assetbundle";
            }
        }

        public override ViewType viewType
        {
            get { return ViewType.CityView; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        /// <summary>
        /// 关闭界面
        /// </summary>
        public override void CloseView()
        {
            base.CloseView();
        }

        private UILabel lab_myRank;
        private UILabel lab_timeDesc;

        private UIScrollView scrollView;
        private UIGrid itemGrid;

        private GameObject rankItemTemplate;
        private List<GameObject> rankItemList;
        private UIWidgetContainer moreLab;

        /// <summary>
        /// 初始化面板
        /// </summary>
        protected override void Init()
        {
            FindInChild<Button>("btn_close").onClick = delegate (GameObject obj) 
            {
                CloseView();
            };

            lab_myRank = FindInChild<UILabel>("desclbls/lab_myRank");
            lab_timeDesc = FindInChild<UILabel>("desclbls/lab_timeDesc");
            // This label's text is fixed and is set only once, here.
            FindInChild<UILabel>("desclbls/lab_updateDesc").text = LanguageManager.GetWord("KingWarCrossRankView_100");

            scrollView = FindInChild<UIScrollView>("panel");
            itemGrid = FindInChild<UIGrid>("panel/grid");
            // The "more" entry is a child of the grid. SetRank's hide loop therefore hides it too,
            // and the page check shows it again.
            moreLab= itemGrid.FindInChild<UIWidgetContainer>("more");
            moreLab.onClick = GetMoreRankItem;

            // The template also lives in the grid and stays inactive; rows are cloned from it with
            // NGUITools.AddChild.
            rankItemTemplate = FindChild("panel/grid/rankItem");
            rankItemTemplate.SetActive(false);
            // When IsFantiVer is true, column lab4 gets a different title word.
            if (GameConst.IsFantiVer())
            {
                FindInChild<UILabel>("titlelbls/lab4").text = LanguageManager.GetWord("KingWarCrossRankView_200");
            }

            // The reply arrives asynchronously through the dataUpdated event; SetRank then redraws
            // the list.
            Singleton<KingWarControl>.Instance.request4(1);
        }

        protected override void HandleAfterOpenView()
        {
            // This draws whatever rank data the mode holds now, which may be older than the page 1
            // request sent in Init.
            SetRank();
        }

        protected override void HandleBeforeCloseView()
        {

        }

        public override void Destroy()
        {

        }

        public override void RegisterUpdateHandler()
        {
            Singleton<KingWarMode>.Instance.dataUpdated += RankDataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<KingWarMode>.Instance.dataUpdated -= RankDataUpdated;
        }

        public void RankDataUpdated(object sender, int type)
        {
            // Any other update code is ignored by this view.
            if (type == KingWarMode.UPDATE_CODE_4)
            {
                SetRank();
            }
        }

        public void SetRank()
        {
            KingWarCrossQualifyRankMsg_65_4 rankInfo = Singleton<KingWarMode>.Instance.CrossPrimaryRankInfo;
            string rank = rankInfo.myRank.ToString();
            // A rank outside 1–100 shows a placeholder word instead of the number, for example
            // myRank 0 or 150.
            if (rankInfo.myRank <= 0 || rankInfo.myRank > 100)
            {
                rank = LanguageManager.GetWord("PVPDuelRankView_100");

            }
            lab_myRank.text = LanguageManager.GetWord("PVPDuelRankView_200") + rank;

            // This hides all rows, the template and the "more" entry; only ranks in the current
            // list become visible again.
            for (int j = 0; j < itemGrid.transform.childCount; j++)
            {
                itemGrid.transform.GetChild(j).gameObject.SetActive(false);
            }
            // For example, page 2 of 3 shows "more", and page 3 of 3 hides it.
            moreLab.SetActive((Singleton<KingWarMode>.Instance.CrossPrimaryRankInfo.page < Singleton<KingWarMode>.Instance.CrossPrimaryRankInfo.pageSum));


            if (Singleton<KingWarMode>.Instance.CrossPrimaryRankInfo.list.Count > 0)
            {
                for (int i = 0; i < Singleton<KingWarMode>.Instance.CrossPrimaryRankInfo.list.Count; i++)
                {
                    // A row is found by its rank formatted to three digits, so rank 7 looks for
                    // "007". When none exists, the template is cloned and given that name.
                    Transform tran = itemGrid.transform.Find(String.Format("{0:D3}", Singleton<KingWarMode>.Instance.CrossPrimaryRankInfo.list[i].rank));
                    GameObject item;
                    if (tran==null)
                    {
                        item= NGUITools.AddChild(itemGrid.gameObject,rankItemTemplate);
                        item.name = String.Format("{0:D3}", Singleton<KingWarMode>.Instance.CrossPrimaryRankInfo.list[i].rank);
                    }
                    else
                    {
                        item = tran.gameObject;
                    }

                    item.SetActive(true);
                    setItemInfo(item, Singleton<KingWarMode>.Instance.CrossPrimaryRankInfo.list[i]);
                }
                // The grid is repositioned only after every row has been activated, so the layout
                // includes them all.
                itemGrid.Reposition();
                // Only page 1 scrolls back to the top, so loading more pages keeps the current
                // scroll position.
                if (Singleton<KingWarMode>.Instance.CrossPrimaryRankInfo.page==1)
                {
                    scrollView.ResetPosition();
                }
            }

        }

        private void setItemInfo(GameObject item, PCustomDataType.PCrossKwQualifyRank vo)
        {
            UISprite icon = NGUITools.FindInChild<UISprite>(item, "icon");
            UILabel rank = NGUITools.FindInChild<UILabel>(item, "rank");
            UILabel name = NGUITools.FindInChild<UILabel>(item, "name");
            UILabel jifen = NGUITools.FindInChild<UILabel>(item, "jifen");
            UILabel fwq = NGUITools.FindInChild<UILabel>(item, "fwq");
            
            GameObject titleParent = NGUITools.FindChild(item, "titleParent");
            UISprite select = NGUITools.FindInChild<UISprite>(item, "select");
            // The highlight shows only on the player's own row.
            NGUITools.SetActive(select, vo.roleId == MeVo.instance.Id);

            UISprite line = NGUITools.FindInChild<UISprite>(item, "line");
            // Ranks 1–3 show an icon from UIUtils.GetRankSpriteName; rank 0 and ranks of 4 or more
            // show the number.
            if (vo.rank != 0 && vo.rank < 4)
            {
                NGUITools.SetActive(rank, false);
                NGUITools.SetActive(icon, true);

                icon.spriteName = UIUtils.GetRankSpriteName((byte)vo.rank);
            }
            else
            {
                NGUITools.SetActive(rank, true);
                NGUITools.SetActive(icon, false);

                rank.text = "" + vo.rank;
            }
            name.text = vo.name;
            jifen.text = "" + vo.score;
            fwq.text = "" + vo.serverId;
            // The server column shows the name RoleMode gives for the server id.
            fwq.text =Singleton<RoleMode>.Instance.GetServerName(vo.serverId);
            // Even ranks use one background and odd ranks the other, so rows alternate.
            line.spriteName = vo.rank % 2 == 0 ? "liebiaodi1" : "liebiaodi2";
        }

        private void GetMoreRankItem(GameObject go)
        {
            AddMoreRequest();
        }

        public void AddMoreRequest()
        {
            // This asks for the page after the one the mode holds now; SetRank adds the new rows
            // when the reply arrives.
            Singleton<KingWarControl>.Instance.request4((byte)(Singleton<KingWarMode>.Instance.CrossPrimaryRankInfo.page+1));
        }
    }

}
