/*
 * Shows a scrollable list of teammates that can fill one guard slot and returns the chosen one to
 * GuardMainView. OpenView(int) stores the slot before opening. Each refresh takes the list from
 * GuardMode.GetCanFights for that slot, on open and whenever GuardMode raises the teammate-info
 * update code. Row objects are pooled in memberItemList: they are created on demand and hidden
 * rather than removed. When a drag ends far enough down and more pages exist, the next page is
 * requested, and the saved scroll offset and position are reapplied after the refresh so the list
 * does not jump back.
 */
using System.Collections.Generic;
using com.game.module.test;
using UnityEngine;
using com.game.module.fight;
using Com.Game.Utils;

namespace Com.Game.Module.GuardShengZong
{
    public class GuardSelectView : BaseView<GuardSelectView>
    {
        /// <summary>
        /// The slot being filled. It must be set through OpenView(int), because GetCanFights,
        /// CheckFighting and SelectRole all index by it.
        /// </summary>
        int index;

        Button btnClose;
        UIGrid playerListGrid;
        UIPanel scollPanel;

        UIScrollView playerListScrollView;
        List<GuardSelectItem> memberItemList;
        GameObject playerItemObj;

        GameObject noneObj;

        GameObject moreObj;
        UILabel moreText;

        /// <summary>
        /// The panel's vertical clip offset at the first drag. It is captured only once and is the
        /// reference point for the load-more threshold.
        /// </summary>
        float initClipOffsetY;
        bool isInitClip = false;
        /// <summary>
        /// Drives the animated dots on the "more" row in Update.
        /// </summary>
        int showIndex = 0;
        float nextShowTime = 0f;
        int targetCount = 0;

        /// <summary>
        /// Scroll state saved just before a page request. A zero pos means there is nothing to
        /// restore.
        /// </summary>
        Vector2 pos = Vector2.zero;
        Vector3 ScrollPos = Vector3.zero;

        public override string url
        {
            get
            {
                return "UI/GuardShengZong/GuardSelectView.assetbundle";
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }

        public override ViewType viewType
        {
            get
            {
                return ViewType.CityView;
            }
        }

        /// <summary>
        /// Keeps the view loaded while GuardMainView's object exists and is active in the
        /// hierarchy. Otherwise the view may be destroyed.
        /// </summary>
        public override bool isDestroy
        {
            get
            {
                if (Singleton<GuardMainView>.Instance.gameObject != null && Singleton<GuardMainView>.Instance.gameObject.activeInHierarchy)
                {
                    return false;
                }
                return true;
            }
        }

        protected override void Init()
        {
            btnClose = FindInChild<Button>("all/btn_close");

            btnClose.onClick = CloseOnClick;
            playerListGrid = FindInChild<UIGrid>("all/scrollView/grid");
            playerListScrollView = FindInChild<UIScrollView>("all/scrollView");
            scollPanel = playerListScrollView.GetComponent<UIPanel>();
            // After the grid lays its rows out again, the scroll view resets its position to match
            // the new content.
            playerListGrid.onReposition += playerListScrollView.ResetPosition;
            playerListScrollView.onDragProcess = InitClipOffset;
            playerListScrollView.onDragFinished = CheckRequest;
            memberItemList = new List<GuardSelectItem>();
            playerItemObj = NGUITools.FindChild(gameObject, "all/scrollView/part1");
            moreObj = NGUITools.FindChild(gameObject, "all/scrollView/grid/zmore");
            moreText = FindInChild<UILabel>("all/scrollView/grid/zmore/summoned");
            moreObj.SetActive(false);
            playerItemObj.SetActive(false);
            noneObj = NGUITools.FindChild(gameObject, "all/none");
            noneObj.SetActive(false);
        }

        void InitClipOffset(Vector3 delta)
        {
            if (isInitClip)
            {
                return;
            }
            isInitClip = true;
            initClipOffsetY = scollPanel.clipOffset.y;
        }

        void CheckRequest()
        {
            // Does nothing before the first refresh or when no further page exists, which is when
            // the "more" row is hidden.
            if (targetCount == 0 || !moreObj.activeSelf)
            {
                return;
            }
            // Requests more when the offset has moved at least (targetCount − 4) cell heights
            // below the start. With cellHeight 100 and 10 rows, y must be at most init − 600. With
            // 3 rows the bound is init + 100, so almost any drag qualifies.
            if (scollPanel.clipOffset.y <= initClipOffsetY - playerListGrid.cellHeight * (targetCount - 4))
            {
                // The scroll state is saved before the request so that UpdatePlayerInfo can
                // restore it when the new page arrives.
                pos = scollPanel.clipOffset;
                ScrollPos = playerListScrollView.gameObject.transform.position;
                Singleton<GuardMode>.Instance.ApplyTeammateInfo();
            }
        }
        protected override void HandleAfterOpenView()
        {
            // A fresh open starts at the default scroll position instead of one saved in an
            // earlier session.
            pos = Vector2.zero;
            UpdatePlayerInfo();
            Singleton<GuardMainView>.Instance.ShowModel(false);
        }

        protected override void HandleBeforeCloseView()
        {
            Singleton<GuardMainView>.Instance.ShowModel(true);
            // Resets paging to the first page and hides every row, so the next open rebuilds from
            // page 1.
            Singleton<GuardMode>.Instance.curPageShow = 1;
            for (int i = 0; i < memberItemList.Count; i++)
            {
                memberItemList[i].SetItemInfo(null);
            }
        }
        void CloseOnClick(GameObject go)
        {
            CloseView();
        }

        public override void Update()
        {
            // While the "more" row shows, the text is rebuilt every 0.3 s with showIndex dots. The
            // post-increment resets showIndex to 1 after a 6-dot frame, so after the first frame
            // the dots cycle from 1 to 6.
            if (moreObj.activeSelf && Time.time > nextShowTime)
            {
                nextShowTime = Time.time + 0.3f;
                moreText.text = LanguageManager.GetWord("GuardSelectView_100");
                for (var i = 0; i < showIndex; i++)
                {
                    moreText.text += ".";
                }
                if ((showIndex++) > 5)
                {
                    showIndex = 1;
                }
            }
        }
        public override void RegisterUpdateHandler()
        {
            Singleton<GuardMode>.Instance.dataUpdated += UpdatePlayerHandler;
        }
        /// <summary>
        /// Must pair with RegisterUpdateHandler so that a closed view stops reacting to GuardMode
        /// updates.
        /// </summary>
        public override void CancelUpdateHandler()
        {
            Singleton<GuardMode>.Instance.dataUpdated -= UpdatePlayerHandler;
        }
        private void UpdatePlayerHandler(object sender, int code)
        {
            if (code == Singleton<GuardMode>.Instance.UPDATE_GUARD_TEAMMATE_INFO)
            {
                UpdatePlayerInfo();
            }
        }
        /// <summary>
        /// Zero-pads to three digits: 7 gives "007", 42 gives "042", and 123 gives "123".
        /// </summary>
        string GetName(int i)
        {
            if (i < 10)
            {
                return "00" + i;
            }
            else if (i < 100)
            {
                return "0" + i;
            }
            else
            {
                return i + "";
            }
        }
        /// <summary>
        /// Creates only the missing rows. The loop runs zero times when the pool is already big
        /// enough. For example, with 3 rows and 5 teammates it adds item003 and item004. It then
        /// fills the first targetCount rows and hides the rest.
        /// </summary>
        void UpdatePlayerInfo()
        {
            int memCount = memberItemList.Count;
            var playerInfos = Singleton<GuardMode>.Instance.GetCanFights(index);
            targetCount = playerInfos.Count;
            // 多余的成员项实例化
            for (int i = 0; i < targetCount - memCount; i++)
            {
                GameObject obj = GameObject.Instantiate(playerItemObj) as GameObject;
                obj.name = "item" + GetName(memCount + i);
                obj.transform.parent = playerListGrid.transform;
                // The row is placed at the grid origin. Reposition below sets its real place.
                obj.transform.localPosition = Vector3.zero;
                obj.transform.localScale = Vector3.one;
                obj.SetActive(false);

                GuardSelectItem item = new GuardSelectItem();
                item.Init(obj);

                memberItemList.Add(item);
            }

            for (int i = 0; i < memberItemList.Count; i++)
            {
                if (i < targetCount)
                {
                    memberItemList[i].SetItemInfo(playerInfos[i]);
                }
                else
                {
                    memberItemList[i].SetItemInfo(null);
                }

            }
            noneObj.SetActive(targetCount == 0);
            // The "more" row stays visible while pages remain. That visibility also gates
            // CheckRequest and the dot animation.
            moreObj.SetActive(Singleton<GuardMode>.Instance.curPageShow < Singleton<GuardMode>.Instance.sumPage);
            playerListGrid.Reposition();
            if (pos != Vector2.zero)
            {
                scollPanel.clipOffset = pos;
                playerListScrollView.transform.position = ScrollPos;
            }
        }


        public void OpenView(int i)
        {
            index = i;
            OpenView();
        }

        public void SelectRole(PCustomDataType.PDefendTeammate playerInfo)
        {
            // Closing clears every row. The teammate has already been captured in playerInfo, so
            // it survives that clearing and is passed on with the slot index.
            CloseView();
            Singleton<GuardMainView>.Instance.SelectRole(index, playerInfo);
        }

        public bool CheckFighting(ulong roleId)
        {
            // An empty slot means no teammate counts as currently chosen.
            if (Singleton<GuardMode>.Instance.selectTeammates[index] == null)
            {
                return false;
            }
            return Singleton<GuardMode>.Instance.selectTeammates[index].roleId == roleId;
        }
        public override void Destroy()
        {
            base.Destroy();
            btnClose = null;
            playerListGrid = null;
            playerListScrollView = null;
            memberItemList = null;
            playerItemObj = null;
        }
    }
}
