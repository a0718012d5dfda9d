/*
 * Drives one reward row in the activity list. SetInfo stores the ItemInfo, takes its gift and
 * index, names the GameObject and runs InitItems. InitItems writes the description, binds the
 * claim button and fills up to four reward slots. The status property then switches the row
 * between locked, claimable and claimed, and for info.type 2 Update overrides the button every
 * frame with a countdown toward restTime. Clicking the button calls GetAward, which picks the
 * ActivityMode request from gift.id. SetInfo must run before Update or status is used, because
 * both read info, desc, btn_get and ok, which it sets up.
 */
using System;
using System.Collections.Generic;
using com.game;
using com.game.data;
using com.game.module.test;
using com.game.utils;
using com.game.vo;
using Com.Game.Module.Waiting;
using PCustomDataType;
using UnityEngine;

namespace Com.Game.Module.Activity
{
    public class ActivityItem : MonoBehaviour
    {
        public SysGiftVo gift;
        /// <summary>
        /// Absolute deadline on the Time.time clock, in seconds, read only for info.type 2 rows;
        /// the row stays locked while Time.time is below it.
        /// </summary>
        public float restTime = 0;

        private ItemInfo info;
        private UILabel desc;
        public Button btn_get;
        private UISprite ok;
        private byte index;
        /// <summary>
        /// Collects every container filled by SetItemContainer; entries are only appended, so
        /// calling InitItems twice on one row adds the slots again.
        /// </summary>
        public List<ItemContainer> itemContainerList = new List<ItemContainer>();

        /// <summary>
        /// 设置传入参数
        /// </summary>
        public void SetInfo(ItemInfo info)
        {
            this.info = info;
            gift = info.giftVO;
            index = info.index;

            // The object name is the gift type offset by 10000000, e.g. type 5 gives "10000005".
            gameObject.name = (10000000 + gift.type).ToString();
            InitItems();
        }

        private float temptime = 0;

        public void Update()
        {
            // Only rows with info.type 2 run the timer; on them the button text and enabled state
            // set here replace whatever the status property set, every frame.
            if (info.type == 2)
            {
                if (restTime > Time.time)
                {
                    // Remaining seconds, e.g. restTime = Time.time + 125 gives 125;
                    // Convert.ToInt32 below rounds the fraction to the nearest whole second before
                    // formatting.
                    temptime = restTime - Time.time;
                    btn_get.label.text = LanguageManager.GetWord("ActivityItem_900");
                    btn_get.isEnabled = false;
                }
                else
                {
                    temptime = 0;
                    btn_get.label.text = LanguageManager.GetWord("ActivityItem_1000");
                    btn_get.isEnabled = true;
                }
                desc.text = TimeUtil.GetTimeHhmmss((Convert.ToInt32(temptime)));
            }
        }

        /// <summary>
        /// 初始化物品列表
        /// </summary>
        public void InitItems()
        {
            desc = NGUITools.FindInChild<UILabel>(gameObject, "desc");
            // The branch order decides the text: four-digit ids share the 1000001 wording,
            // five-digit ids are checked only after all the fixed ids, and an id matching no
            // branch, such as 1000006, keeps the label text from the prefab.
            if (gift.id == 1000001 || gift.id.ToString().Length == 4)
            {
                desc.text = LanguageManager.GetWord("ActivityItem_100") + gift.type + LanguageManager.GetWord("ActivityItem_200");
            }
            else if (gift.id == 1000003)
            {
                desc.text = LanguageManager.GetWord("ActivityItem_300") + gift.type + LanguageManager.GetWord("ActivityItem_400");
            }
            else if (gift.id == 1000005)
            {
                desc.text = LanguageManager.GetWord("ActivityItem_1100") + gift.type;
            }
            else if (gift.id == 1000010)
            {
                desc.text = LanguageManager.GetWord("ActivityItem_1200") + gift.type + LanguageManager.GetWord("ActivityItem_1300");
            }
            else if (gift.id == 1000004)//在线时长
            {
                // gift.type is split by 60: below 60 it is shown whole with the ActivityItem_600
                // word, an exact multiple such as 120 shows 2 with ActivityItem_700, and any other
                // value such as 90 passes 1 and 30 into the ActivityItem_800 format.
                desc.text = LanguageManager.GetWord("ActivityItem_500") +
                    ((gift.type < 60) ? "" + gift.type + LanguageManager.GetWord("ActivityItem_600") :
                    ((gift.type % 60 == 0) ? "" + gift.type / 60 + LanguageManager.GetWord("ActivityItem_700") : string.Format(LanguageManager.GetWord("ActivityItem_800"),
                        gift.type / 60, gift.type % 60)));
            }
            else if (gift.id.ToString().Length == 5)
            {
                if (info.type == 3)
                {
                    desc.text = string.Format(LanguageManager.GetWord("ActivityItem_1500"), gift.type);
                }
                else
                {
                    // The [00FFFF] prefix is an NGUI colour tag that tints the text for rows whose
                    // info.type is not 3.
                    desc.text = "[00FFFF]" + string.Format(LanguageManager.GetWord("ActivityItem_1600"), gift.type);
                }
            }

            // The button and the Ok sprite are looked up here rather than in SetInfo, so the
            // status setter depends on InitItems having run.
            btn_get = NGUITools.FindInChild<Button>(gameObject, "btn_get");
            btn_get.InitView();
            btn_get.onClick = GetAward;
            ok = NGUITools.FindInChild<UISprite>(gameObject, "Ok");

            if (gift != null && gift.goods != null)
            {
                // goods is indexed by the player's job minus one; when the job has no entry, e.g.
                // job 3 with only two lists, the first list is used.
                int job = MeVo.instance.job - 1;

                uint[][] reward = null;

                if (gift.goods.Length > job)
                {
                    reward = gift.goods[job];
                }
                else
                {
                    reward = gift.goods[0];
                }
                if (reward != null)
                {
                    // Exactly four slots named items/0 to items/3 are used; with two rewards,
                    // slots 0 and 1 are filled and 2 and 3 are hidden, and rewards past the fourth
                    // are not shown. Gift goods come as id and count pairs and are always marked
                    // bind 1.
                    for (int j = 0; j < 4; j++)
                    {
                        GameObject go = NGUITools.FindChild(gameObject, "items/" + j);
                        if (j < reward.Length)
                        {
                            SetItemContainer(go, reward[j][0], reward[j][1], 1);
                        }
                        else
                        {
                            go.SetActive(false);
                        }
                    }
                }
            }
            else if (info.reward != null)
            {
                for (int j = 0; j < 4; j++)
                {
                    GameObject go = NGUITools.FindChild(gameObject, "items/" + j);
                    if (j < info.reward.Count)
                    {
                        SetItemContainer(go, info.reward[j].id, info.reward[j].count, info.reward[j].bind);
                    }
                    else
                    {
                        go.SetActive(false);
                    }
                }
            }
        }

        private void SetItemContainer(GameObject go, uint id, uint count, byte bind)
        {
            // Activates the slot first because the else branches in InitItems deactivate unused
            // slots, then sets goods, count, bind flag and sprite on a container created on first
            // use.
            go.SetActive(true);
            ItemContainer itemContainer = NGUITools.AddMissingComponent<ItemContainer>(go);
            itemContainer.initContainer();
            itemContainer.setGoods(id, 0, true);
            itemContainer.setItemCount(count, true);
            itemContainer.SetBind(bind);
            itemContainer.updateGoodsSprite(true);
            itemContainer.SetActive(true);
            itemContainerList.Add(itemContainer);
        }

        /// <summary>
        /// 领取奖励
        /// </summary>
        private void GetAward(GameObject obj)
        {
            // Each branch sends one claim request and, except for the 1000006 branch, shows the
            // waiting overlay until a reply arrives; ids matching no branch do nothing on click.
            if (gift.id == 1000001)
            {
                ActivityMode.Instance.ApplyAward((byte)gift.type);
                WaitingView.Instance.OpenView(true);
            }
            else if (gift.id == 1000003)
            {
                ActivityMode.Instance.ApplyGetLevelGift((byte)(index + 1));//1~3
                WaitingView.Instance.OpenView(true);
            }
            else if (gift.id == 1000004)
            {
                ActivityMode.Instance.ApplyGetOnlineGift((byte)(index + 1));
                WaitingView.Instance.OpenView(true);
            }
            else if (gift.id == 1000005)
            {
                ActivityMode.Instance.ApplyGetZhanliGift((uint)(index + 1));
                WaitingView.Instance.OpenView(true);
            }
            else if (gift.id.ToString().Length == 4)
            {
                // Four-digit ids send the gift id with its type narrowed to a byte, so a type
                // above 255 wraps.
                ActivityMode.Instance.ApplyGetLoginLimitTimeGift((uint)gift.id, (byte)gift.type);
                WaitingView.Instance.OpenView(true);
            }
            else if (gift.id.ToString().Length == 5)
            {
                // Five-digit ids send 1 as the last argument when info.type is 3 and 2 otherwise,
                // matching the two description texts in InitItems.
                if (info.type == 3)
                {
                    ActivityMode.Instance.ApplyGetReturnLandingGift((uint)gift.id, (byte)gift.type, 1);
                }
                else
                {
                    ActivityMode.Instance.ApplyGetReturnLandingGift((uint)gift.id, (byte)gift.type, 2);
                }
                WaitingView.Instance.OpenView(true);
            }
            else if (gift.id == 1000010)
            {
                ActivityMode.Instance.GetFbInviteReward((ushort)gift.type);
                WaitingView.Instance.OpenView(true);
            }
            else if (gift.id == 1000006)
            {
                // The button either opens the binding prompt when TwCheckNeedBind reports it is
                // needed, or requests the bind award directly, with no waiting overlay in either
                // path.
                if (Role.RoleMode.Instance.TwCheckNeedBind())
                {
                    Role.RoleMode.Instance.TwBindUser(LanguageManager.GetWord("ActivityItem_1400"));
                }
                else
                {
                    ActivityMode.Instance.ApplySDKBindAcountAward(1000006);
                }
            }
        }

        private StatusReward _status;
        public StatusReward status
        {
            get { return _status; }
            set
            {
                _status = value;
                // Fail and Get share the layout and differ only in text and whether the button
                // accepts clicks; Fail uses the same text as the countdown in Update.
                if (value == StatusReward.Fail)
                {
                    NGUITools.SetActive(ok, false);
                    btn_get.SetActive(true);
                    btn_get.label.text = LanguageManager.GetWord("ActivityItem_900");
                    btn_get.isEnabled = false;
                    NGUITools.SetActive(desc, true);
                }
                else if (value == StatusReward.Get)
                {
                    NGUITools.SetActive(ok, false);
                    btn_get.SetActive(true);
                    btn_get.label.text = LanguageManager.GetWord("ActivityItem_1000");
                    btn_get.isEnabled = true;
                    NGUITools.SetActive(desc, true);
                }
                else if (value == StatusReward.hadGet)
                {
                    // hadGet deactivates the whole row at the end, so the Ok sprite turned on here
                    // is only seen if the row is shown again; other values leave the view as it
                    // is.
                    NGUITools.SetActive(ok, true);
                    btn_get.SetActive(false);
                    NGUITools.SetActive(desc, false);

                    gameObject.SetActive(false);
                }
            }
        }
    }
}
