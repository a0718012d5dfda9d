/*
 * Fills a holiday login-gift panel from holiday record 1 and the matching login activity in
 * ActivityMode. The record supplies the period and description text, and the activity supplies one
 * row per day with a claim button and reward slots. Init caches the widgets and hides the row
 * template. Show, and every data update with code 100 or 200, rebuild the rows through
 * SetLoginLimitTimeData, while OnRegiest and OnRemove pair the subscription. Rows and reward slots
 * are reused by child name ("0", "1", ...), cloned only when missing and hidden when surplus, so
 * repeated refreshes do not grow the grids.
 */
namespace com.game.module.HolidayCelebrations
{
    using com.game.data;
    using com.game.manager;
    using com.game.module.test;
    using com.game.utils;
    using Com.Game.Module.Activity;
    using PCustomDataType;
    using System;
    using System.Collections.Generic;
    using UnityEngine;
    using XLua;

    [Hotfix, LuaCallCSharp]
    public class LandingView : SimpleView
    {
        /// <summary>
        /// Row template found under the grid in Init; it stays inactive and is the clone source for
        /// every day row.
        /// </summary>
        private GameObject itemobj;
        private UIGrid grid;
        private UILabel time;
        private UILabel info;

        /// <summary>
        /// Rebuilds after base.Show on each opening, so data left from the previous showing is
        /// replaced.
        /// </summary>
        public override void Show()
        {
            base.Show();
            this.SetLoginLimitTimeData();
        }

        /// <summary>
        /// Sets the period and description labels first, then builds one row per status entry of
        /// the matching activity; the labels update even when the method later returns early.
        /// </summary>
        public void SetLoginLimitTimeData()
        {
            SysHoliday dataById = BaseDataMgr.instance.GetDataById<SysHoliday>((uint) 1);
            // time[0] and time[1] each hold year, month, day, hour, minute and second in DateTime
            // constructor order; an entry with fewer than six values throws.
            uint num = TimeUtil.ConvertDateTimeInt(new DateTime(dataById.time[0][0], dataById.time[0][1], dataById.time[0][2], dataById.time[0][3], dataById.time[0][4], dataById.time[0][5]));
            uint num2 = TimeUtil.ConvertDateTimeInt(new DateTime(dataById.time[1][0], dataById.time[1][1], dataById.time[1][2], dataById.time[1][3], dataById.time[1][4], dataById.time[1][5]));
            this.time.text = TimeUtil.GetTimemmddHhmm(num) + "—" + TimeUtil.GetTimemmddHhmm(num2);
            this.info.text = dataById.desc;
            PLoginActivity loginActivity = null;
            // The activity shown must carry this type_id as its id.
            uint typeId = BaseDataMgr.instance.GetDataById<SysHoliday>((uint) 1).type_id;
            // The first activity whose id has exactly four decimal digits (1000 to 9999), that
            // CheckLoginActInTimeSpan accepts, and whose id equals type_id is taken.
            foreach (KeyValuePair<uint, PLoginActivity> pair in Singleton<ActivityMode>.Instance.loginActivityList)
            {
                if (((pair.Value.id.ToString().Length == 4) && Singleton<ActivityMode>.Instance.CheckLoginActInTimeSpan(pair.Key)) && (pair.Value.id == typeId))
                {
                    loginActivity = pair.Value;
                    break;
                }
            }
            // Without a matching activity, the rows keep whatever the last refresh built.
            if (loginActivity == null)
            {
                return;
            }
            // Sorts the activity's own status list in place: claimable entries (state 1, mapped to
            // -1) come first, then the rest by state ascending, then by day. Example: (2, day 1),
            // (1, day 3), (0, day 2) becomes (1, day 3), (0, day 2), (2, day 1).
            loginActivity.status.Sort(delegate (PLoginActivityState l, PLoginActivityState r) {
                int item = l.state;
                int num2 = r.state;
                if (l.state == 1)
                {
                    item = -1;
                }
                if (r.state == 1)
                {
                    num2 = -1;
                }
                int num3 = item.CompareTo(num2);
                if (num3 != 0)
                {
                    return num3;
                }
                return l.day.CompareTo(r.day);
            });
            // Runs to the larger of the status count and the number of cloned rows. The grid's
            // child count includes the hidden template, hence the minus one, so rows left over
            // from a longer earlier list get hidden.
            for (int i = 0; (i < loginActivity.status.Count) || (i < (this.grid.transform.childCount - 1)); i++)
            {
                // Rows are looked up by index name; a missing one is cloned from the template and
                // named so that the next refresh finds it.
                GameObject obj2 = NGUITools.FindChild(this.grid.gameObject, i.ToString());
                if (obj2 == null)
                {
                    obj2 = NGUITools.AddChild(this.grid.gameObject, this.itemobj);
                    obj2.name = i.ToString();
                }
                // Rows past the status count stay in the grid, hidden and ready for reuse.
                if (i < loginActivity.status.Count)
                {
                    obj2.SetActive(true);
                    PLoginActivityState state = loginActivity.status[i];
                    UILabel label = NGUITools.FindInChild<UILabel>(obj2, "desc");
                    // The day number sits between two localized words.
                    label.text = LanguageManager.GetWord("ActivityItem_100") + state.day + LanguageManager.GetWord("ActivityItem_200");
                    Button obj3 = NGUITools.FindInChild<Button>(obj2, "btn_get");
                    // Assigning rather than adding replaces the handler from an earlier refresh,
                    // and the closure captures this iteration's state, so each button claims its
                    // own day.
                    obj3.onClick = delegate (GameObject o) {
                        Singleton<ActivityMode>.Instance.ApplyGetLoginLimitTimeGift(loginActivity.id, state.day);
                    };
                    GameObject go = NGUITools.FindChild(obj2, "Ok");
                    // State 0 shows a disabled button, 1 an enabled one, and 2 hides the button
                    // and shows the Ok mark; any other value leaves the row as it looked before.
                    switch (state.state)
                    {
                        case 0:
                            obj3.SetActive(true);
                            obj3.isEnabled = false;
                            go.SetActive(false);
                            break;

                        case 1:
                            obj3.SetActive(true);
                            obj3.isEnabled = true;
                            go.SetActive(false);
                            break;

                        case 2:
                            obj3.SetActive(false);
                            go.SetActive(true);
                            break;
                    }
                    UIGrid grid = NGUITools.FindInChild<UIGrid>(obj2, "items");
                    // Slot "items/0" is both the clone source and child 0, so the loop bound below
                    // uses the full child count, with no minus one.
                    GameObject obj4 = NGUITools.FindChild(obj2, "items/0");
                    List<PGoodsSimple> reward = loginActivity.status[i].reward;
                    for (int j = 0; (j < reward.Count) || (j < grid.transform.childCount); j++)
                    {
                        GameObject obj5 = NGUITools.FindChild(grid.gameObject, j.ToString());
                        if (obj5 == null)
                        {
                            obj5 = NGUITools.AddChild(grid.gameObject, obj4);
                            obj5.name = j.ToString();
                        }
                        if (j < reward.Count)
                        {
                            // AddMissingComponent reuses the container already on a reused slot
                            // instead of adding a second one.
                            ItemContainer container = NGUITools.AddMissingComponent<ItemContainer>(obj5).initContainer();
                            container.setGoods(reward[j].id, (uint) 0, true, 0);
                            container.setItemCount(reward[j].count, true, false);
                            container.SetBind(reward[j].bind);
                            container.updateGoodsSprite(true);
                            obj5.SetActive(true);
                        }
                        else
                        {
                            obj5.SetActive(false);
                        }
                    }
                    grid.Reposition();
                }
                else
                {
                    obj2.SetActive(false);
                }
            }
            // Triggers the onReposition hook set in Init.
            this.grid.Reposition();
        }

        protected override void Init()
        {
            this.time = base.FindInChild<UILabel>("time");
            this.info = base.FindInChild<UILabel>("tips");
            this.grid = base.FindInChild<UIGrid>("scrollView/grid");
            // Every reposition of the row grid resets the scroll view's position.
            this.grid.onReposition = new UIGrid.OnReposition(base.FindInChild<UIScrollView>("scrollView").ResetPosition);
            this.itemobj = base.FindChild("scrollView/grid/item");
            // Hidden so the template itself never shows as a row; clones are activated one by one.
            this.itemobj.SetActive(false);
        }

        protected override void OnRegiest()
        {
            // Each registration must be matched by the removal in OnRemove, or UpdateHandler stays
            // subscribed after the view is removed.
            Singleton<ActivityMode>.Instance.dataUpdated += new DataUpateHandler(this.UpdateHandler);
        }

        protected override void OnRemove()
        {
            // A new delegate instance still unsubscribes, because delegates compare equal by
            // target and method.
            Singleton<ActivityMode>.Instance.dataUpdated -= new DataUpateHandler(this.UpdateHandler);
        }

        private void UpdateHandler(object sender, int code)
        {
            // Codes 100 and 200 both rebuild the panel; any other code is ignored.
            switch (code)
            {
                case 100:
                    this.SetLoginLimitTimeData();
                    break;

                case 200:
                    this.SetLoginLimitTimeData();
                    break;
            }
        }
    }
}
