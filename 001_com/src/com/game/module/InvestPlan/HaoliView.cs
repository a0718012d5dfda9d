/*
 * Shows one special gift activity picked by id. OpenView(id) stores the id before opening, and
 * HandleAfterOpenView looks that id up in InvestPlanMode.HaoliInfo, fills the description and time
 * labels, and builds one row per gift entry. Rows form a pool started from the template child
 * "items/grid/0". The pool only grows, and rows beyond the current data count are hidden. While
 * handlers are registered, DataUpdated refreshes the single row whose reward result the mode
 * reports.
 */
using System.Collections.Generic;
using com.game.module.test;
using com.game.Public.Message;
using com.game.utils;
using Proto;
using UnityEngine;
using com.game.vo;
using Com.Game.Module.Manager;
using com.game.Public.Confirm;

namespace com.game.module.InvestPlan
{
    public class HaoliView : BaseView<HaoliView>
    {
        /// <summary>
        /// Set only by OpenView(ushort) and used both to select the activity and to filter reward
        /// updates; stays 0 until then.
        /// </summary>
        private ushort activitiesId = 0;
        public PCustomDataType.PSuperGift activityInfo;
        /// <summary>
        /// Filled from subdesc split on '|' with empty pieces dropped, e.g. "a||b" gives ["a",
        /// "b"].
        /// </summary>
        public string[] activityNames;
        private UILabel labDesc;
        private UILabel labTime;
        private UIGrid grid;
        private GameObject itemMode;
        private List<HaoliItem> haoliItems;

        private char[] spl = new char[] { '|' };

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }
        }

        public override bool isDestroy
        {
            get
            {
                return false;
            }
        }

        protected override void Init()
        {
            labDesc = FindInChild<UILabel>("info");
            labTime = FindInChild<UILabel>("time");
            grid = FindInChild<UIGrid>("items/grid");
            itemMode = FindChild("items/grid/0");
            // Every grid layout pass also resets the scroll view, so the list returns to its start
            // after rows are added or hidden.
            grid.onReposition = FindInChild<UIScrollView>("items").ResetPosition;
        }

        protected override void HandleAfterOpenView()
        {
            // First matching id wins. If none matches, activityInfo is left unchanged, and when it
            // is still null the method returns before touching any label.
            foreach (var gift in Singleton<InvestPlanMode>.Instance.HaoliInfo)
            {
                if (gift.id == activitiesId)
                {
                    activityInfo = gift;
                    activityNames = activityInfo.subdesc.Split(spl, System.StringSplitOptions.RemoveEmptyEntries);
                    break;
                }
            }
            if (activityInfo == null)
            {
                return;
            }

            // In TW_CHECK mode the description is hidden whenever its text contains "VIP". In
            // other modes it is always shown.
            if (GameConfig.FuncMode == FUNCTION_MODE.TW_CHECK)
            {
                this.labDesc.text = activityInfo.desc;
                if (activityInfo.desc.IndexOf("VIP") != -1)
                {
                    NGUITools.SetActive(labDesc, false);
                }
                else
                {
                    NGUITools.SetActive(labDesc, true);
                }
            }
            else
            {
                NGUITools.SetActive(labDesc, true);
                this.labDesc.text = activityInfo.desc;
            }

            // Time text is the localized prefix, then start and end each formatted by
            // TimeUtil.GetTimemmddHhmm, joined by a dash.
            this.labTime.text = LanguageManager.GetWord("HaoliView_100") + TimeUtil.GetTimemmddHhmm(activityInfo.startTime) + "—" + TimeUtil.GetTimemmddHhmm(activityInfo.endTime);
            UpdateHaoliItems();
        }

        private void UpdateHaoliItems()
        {
            // On first use the template object itself becomes row 0, so it serves as a visible row
            // and not only as a prototype.
            if (haoliItems == null)
            {
                haoliItems = new List<HaoliItem>();
                var haoliItem = new HaoliItem(itemMode);
                haoliItems.Add(haoliItem);
            }

            // Clones are made only for the shortfall. Example: 1 row and 4 entries gives 3 clones;
            // 5 rows and 2 entries gives none, and rows 2 to 4 are hidden below.
            var now = haoliItems.Count;
            var max = activityInfo.data.Count;

            for (int i = 0; i < max - now; i++)
            {
                // Each clone goes under the template's parent with a reset local transform and the
                // NGUI layer, so the grid lays it out like the template.
                var item = UnityEngine.Object.Instantiate(itemMode);
                var newHaoliItem = new HaoliItem(item);
                item.gameObject.name = itemMode.gameObject.name;
                item.transform.parent = itemMode.transform.parent;
                item.transform.localPosition = Vector3.zero;
                item.transform.localRotation = Quaternion.identity;
                item.transform.localScale = Vector3.one;
                NGUITools.SetLayer(item, LayerMask.NameToLayer("NGUI"));
                haoliItems.Add(newHaoliItem);
            }

            for (int i = 0; i < haoliItems.Count; i++)
            {
                if (i < max)
                {
                    haoliItems[i].SetData(activityInfo.data[i]);
                }
                else
                {
                    haoliItems[i].item.SetActive(false);
                }
            }

            // Repositioning also fires onReposition, which resets the scroll view set up in Init.
            grid.Reposition();
        }

        public override void RegisterUpdateHandler()
        {
            // Subscribes to the shared InvestPlanMode event; CancelUpdateHandler must remove the
            // same delegate.
            Singleton<InvestPlanMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<InvestPlanMode>.Instance.dataUpdated -= DataUpdated;
        }

        public override void DataUpdated(object sender, int code)
        {
            // Acts only on a reward update whose type and id both match the activity this view
            // shows.
            if (code == Singleton<InvestPlanMode>.Instance.UPDATE_HAOLI_REWARD && activityInfo.type == Singleton<InvestPlanMode>.Instance.RewardHaoliType
                    && activitiesId == Singleton<InvestPlanMode>.Instance.RewardHaoliId)
            {
                for (int i = 0; i < haoliItems.Count; i++)
                {
                    // Only active rows are checked, so hidden pooled rows holding old giftData are
                    // skipped. The loop stops at the first row whose index matches.
                    if (haoliItems[i].item.activeSelf && haoliItems[i].giftData.index == Singleton<InvestPlanMode>.Instance.RewardHaoliIndex)
                    {
                        // Re-applies the row's own data to refresh it. The reward effect plays
                        // only when the mode is in reward mode.
                        haoliItems[i].SetData(haoliItems[i].giftData);

                        if (Singleton<InvestPlanMode>.Instance.IsRewardMode)
                        {
                            haoliItems[i].RewardOk();
                        }
                        break;
                        
                    }
                }
            }
        }

        /// <summary>
        /// The id must be stored before OpenView so HandleAfterOpenView looks up the right
        /// activity.
        /// </summary>
        public void OpenView(ushort id)
        {
            this.activitiesId = id;
            OpenView();
        }
    }
}
