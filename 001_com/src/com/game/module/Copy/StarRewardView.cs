/*
 * Shows a popup of three star-count rewards for one copy point and lets the player claim those
 * whose status is Enough. OpenView stores the point id. HandleAfterOpenView and CopyMode's
 * UPDATE_ALLSTARS_REWARD notification both call ShowRewardInfo, which reads stars, statuses and
 * reward lists from CopyPointMode and draws each of the three slots found in Init through
 * ShowRewardItem. A claim click sends ApplyGetAllstarsReward to CopyMode, and a matching update
 * from CopyMode redraws the slots. Each method and accessor first checks its static XLua
 * DelegateBridge field; when one is set, the call goes to it and the C# body below is skipped.
 */
namespace Com.Game.Module.Copy
{
    using Com.Game.Module.Waiting;
    using com.game.module.test;
    using com.game.utils;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using UnityEngine;
    using XLua;

    public class StarRewardView : BaseView<StarRewardView>
    {
        private Button btn_close;
        /// <summary>
        /// Holds the slot objects rewards/0 to rewards/2 in index order; Init fills it and
        /// ShowRewardInfo reads it by phase 0 to 2.
        /// </summary>
        private List<GameObject> rewards;
        private UILabel labStar;
        /// <summary>
        /// Copy point whose stars and rewards are shown; set by OpenView and read by every refresh
        /// and by each claim request.
        /// </summary>
        private uint copyPointId;
        public const int ALL_STAR_REWARD_NUM = 3;
        private static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_get_waiting;
        private static DelegateBridge __Hotfix0_set_waiting;
        private static DelegateBridge __Hotfix0_Init;
        private static DelegateBridge __Hotfix0_RegisterUpdateHandler;
        private static DelegateBridge __Hotfix0_CancelUpdateHandler;
        private static DelegateBridge __Hotfix0_DataUpdated;
        private static DelegateBridge __Hotfix0_HandleAfterOpenView;
        private static DelegateBridge __Hotfix0_OpenView;
        private static DelegateBridge __Hotfix0_HandleBeforeCloseView;
        private static DelegateBridge __Hotfix0_ShowRewardInfo;
        private static DelegateBridge __Hotfix0_ShowRewardItem;
        private static DelegateBridge __Hotfix0_onGetClick;
        private static DelegateBridge __Hotfix0_CloseView;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public StarRewardView()
        {
            // Created before the bridge check so the list exists on either path.
            this.rewards = new List<GameObject>();
            DelegateBridge bridge = _c__Hotfix0_ctor;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp16(this);
            }
        }

        /// <summary>
        /// Shared by the close button and the background mask; it closes only while btn_close is
        /// active, so hiding that button also stops closing by tapping the mask.
        /// </summary>
        private void CloseView(GameObject go)
        {
            DelegateBridge bridge = __Hotfix0_CloseView;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp29(this, go);
            }
            else if (this.btn_close.gameObject.activeSelf)
            {
                base.CloseView();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void CancelUpdateHandler()
        {
            DelegateBridge bridge = __Hotfix0_CancelUpdateHandler;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp16(this);
            }
            else
            {
                // Removing a new delegate built from this instance and DataUpdated removes the one
                // added in RegisterUpdateHandler, because delegates compare by target and method.
                Singleton<CopyMode>.Instance.dataUpdated -= new DataUpateHandler(this.DataUpdated);
            }
        }

        /// <summary>
        /// Redraws only for CopyMode's own UPDATE_ALLSTARS_REWARD notification; any other sender or
        /// code is ignored.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void DataUpdated(object sender, int code)
        {
            DelegateBridge bridge = __Hotfix0_DataUpdated;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp44(this, sender, code);
            }
            else if ((sender == ((object) Singleton<CopyMode>.Instance)) && (code == Singleton<CopyMode>.Instance.UPDATE_ALLSTARS_REWARD))
            {
                this.ShowRewardInfo();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void HandleAfterOpenView()
        {
            DelegateBridge bridge = __Hotfix0_HandleAfterOpenView;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp16(this);
            }
            else
            {
                // Slots are refilled on every open, after the base open handling, using the
                // copyPointId set by OpenView.
                base.HandleAfterOpenView();
                this.ShowRewardInfo();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void HandleBeforeCloseView()
        {
            DelegateBridge bridge = __Hotfix0_HandleBeforeCloseView;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp16(this);
            }
            else
            {
                base.HandleBeforeCloseView();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Init()
        {
            DelegateBridge bridge = __Hotfix0_Init;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp16(this);
            }
            else
            {
                // Must run before ShowRewardInfo, since btn_close, labStar and the reward slots
                // are only looked up here.
                this.btn_close = base.FindInChild<Button>("btn_close");
                this.labStar = base.FindInChild<UILabel>("star/Label");
                UIWidgetContainer container = base.FindInChild<UIWidgetContainer>("bg/mask");
                container.onClick = new UIWidgetContainer.VoidDelegate(this.CloseView);
                this.btn_close.onClick = new UIWidgetContainer.VoidDelegate(this.CloseView);
                // Cleared first so a repeated Init still leaves exactly three entries rather than
                // six.
                this.rewards.Clear();
                for (int i = 0; i < 3; i++)
                {
                    GameObject item = base.FindChild("rewards/" + i);
                    this.rewards.Add(item);
                }
            }
        }

        public void OpenView(uint pointId)
        {
            DelegateBridge bridge = __Hotfix0_OpenView;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp99(this, pointId);
            }
            else
            {
                // Stored before base.OpenView so anything the open triggers reads this point and
                // not the previous one.
                this.copyPointId = pointId;
                base.OpenView();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void RegisterUpdateHandler()
        {
            DelegateBridge bridge = __Hotfix0_RegisterUpdateHandler;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp16(this);
            }
            else
            {
                // Pairs with CancelUpdateHandler; a subscription left in place would keep
                // redrawing this view on later updates.
                Singleton<CopyMode>.Instance.dataUpdated += new DataUpateHandler(this.DataUpdated);
            }
        }

        private void ShowRewardInfo()
        {
            DelegateBridge bridge = __Hotfix0_ShowRewardInfo;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp16(this);
            }
            else
            {
                // Star total with an X prefix, e.g. 7 stars gives "X7".
                this.labStar.text = "X" + Singleton<CopyPointMode>.Instance.getSectionTotalStars(this.copyPointId);
                // The status list needs at least three entries, since indices 0 to 2 are read
                // below; fewer throws ArgumentOutOfRangeException.
                List<CopyBoxAwardStatus> list = Singleton<CopyPointMode>.Instance.getStarAwardStatusList(this.copyPointId);
                for (int i = 0; i < 3; i++)
                {
                    StringUtils.SingleKeyAndKeyPairArrayData kArrData = Singleton<CopyPointMode>.Instance.getStarRewradInfo(this.copyPointId, i);
                    // Phase i is the 0-based slot index; onGetClick adds 1 when claiming.
                    this.ShowRewardItem(this.rewards[i], list[i], kArrData, i);
                }
            }
        }

        private void ShowRewardItem(GameObject go, CopyBoxAwardStatus status, StringUtils.SingleKeyAndKeyPairArrayData rewardData, int phase)
        {
            DelegateBridge bridge = __Hotfix0_ShowRewardItem;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp1367(this, go, status, rewardData, phase);
            }
            else
            {
                UILabel component = NGUITools.FindInChild<UILabel>(go, "name");
                UISprite sprite = NGUITools.FindInChild<UISprite>(go, "geted");
                Button button = NGUITools.FindInChild<Button>(go, "btn_get");
                // Fills the localized StarRewardView_100 format with the reward's key.
                component.text = string.Format(LanguageManager.GetWord("StarRewardView_100"), rewardData.key);
                // Get shows the got sprite and hides the button; Enough shows an enabled button;
                // any other status shows a disabled one.
                NGUITools.SetActive(sprite, status == CopyBoxAwardStatus.Get);
                button.SetActive(status != CopyBoxAwardStatus.Get);
                button.isEnabled = status == CopyBoxAwardStatus.Enough;
                button.label.text = (status == CopyBoxAwardStatus.Get) ? LanguageManager.GetWord("StarRewardView_200") : LanguageManager.GetWord("StarRewardView_300");
                // Assignment replaces the handler on each refresh, so redraws don't stack
                // handlers.
                button.onClick = new UIWidgetContainer.VoidDelegate(this.onGetClick);
                // Each kvList pair is a goods id string and a count string.
                StringUtils.SingleKeyAndKeyPairArrayData data2 = Singleton<CopyPointMode>.Instance.getStarRewradInfo(this.copyPointId, phase);
                List<KeyValuePair<string, string>> kvList = data2.kvList;
                // Item slots items/1 to items/3 are 1-based; slot i is used while i <=
                // kvList.Count, e.g. two pairs fill slots 1 and 2 and hide slot 3, and pairs past
                // the third are not shown.
                for (int i = 1; i <= 3; i++)
                {
                    // AddMissingComponent reuses an existing ItemContainer, so refreshes don't add
                    // components.
                    ItemContainer container = NGUITools.AddMissingComponent<ItemContainer>(NGUITools.FindChild(go, "items/" + i)).initContainer();
                    if (i < (kvList.Count + 1))
                    {
                        container.SetActive(true);
                        KeyValuePair<string, string> pair = kvList[i - 1];
                        // uint.Parse throws FormatException if the id or count is not a plain
                        // unsigned number.
                        container.setGoods(uint.Parse(pair.Key), 0, true, 0);
                        KeyValuePair<string, string> pair2 = kvList[i - 1];
                        container.setItemCount(uint.Parse(pair2.Value), true, false);
                        container.updateGoodsSprite(true);
                    }
                    else
                    {
                        container.SetActive(false);
                    }
                }
            }
        }

        private void onGetClick(GameObject go)
        {
            DelegateBridge bridge = __Hotfix0_onGetClick;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp29(this, go);
            }
            else
            {
                // The reward index is the parent's name, the 0-based slot name from Init, plus
                // one; e.g. a parent named "1" claims reward 2. A parent name that isn't a number
                // makes int.Parse throw.
                int num = int.Parse(go.transform.parent.name) + 1;
                Singleton<CopyMode>.Instance.ApplyGetAllstarsReward(this.copyPointId, (byte) num);
                Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.DelayOpenView(new Button[] { go.GetComponent<Button>() });
            }
        }

        public override bool waiting
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                DelegateBridge bridge = __Hotfix0_get_waiting;
                // Without a bridge the getter always returns false, whatever the setter stored in
                // base.waiting.
                return ((bridge == null) ? false : bridge.__Gen_Delegate_Imp34(this));
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                DelegateBridge bridge = __Hotfix0_set_waiting;
                if (bridge != null)
                {
                    bridge.__Gen_Delegate_Imp42(this, value);
                }
                else
                {
                    base.waiting = value;
                }
            }
        }
    }
}
