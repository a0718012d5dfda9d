/*
 * Shows a guild-activity reward table with the guild's active value and a salary figure. Init
 * finds the widgets, keeps the grid's single "item" child as a hidden template that also serves as
 * the first pooled row, and wires the close button, the help tip and a scroll reset on grid
 * reposition. Each open calls UpdateReward, which reads every SysGuildActivityRewardVo from the
 * static data, clones the template until there is a row per reward, and fills or hides the rows.
 * The two labels are then filled from GuildMode data when that data is present.
 */
using System.Collections.Generic;
using Com.Game.Module.Role;
using com.game.Public.Message;
using Com.Game.Module.Chat;
using com.game.vo;
using UnityEngine;
using com.game.module.test;
using Proto;
using Assets.Scripts.com.game.module.Tips;
using com.game.data;
using com.game.module.effect;
using com.game;
using com.game.manager;
using com.game.sound;
using com.game.utils;

namespace Com.Game.Module.Guild
{
    public class GuildSalaryView : BaseView<GuildSalaryView>
    {
        private UILabel labActive;
        private UILabel labSalary;
        private Button btnClose;
        UIGrid grid;
        UIScrollView scrollView;
        /// <summary>
        /// Row pool: index 0 is the template from the prefab and later entries are its clones; the
        /// pool only grows.
        /// </summary>
        List<GameObject> itemList;
        GameObject itemObj;
        UIWidgetContainer help;

        public override string url
        {
            get { return "UI/Guild/GuildSalary.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.TopUILabyer; }
        }

        public override int panelID
        {
            get { return 131; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        protected override void Init()
        {
            labActive = FindInChild<UILabel>("info/active");
            labSalary = FindInChild<UILabel>("info/salary");
            btnClose = FindInChild<Button>("btn_close");
            btnClose.onClick = (GameObject go) =>
            {
                CloseView();
            };

            grid = FindInChild<UIGrid>("rewardlist/ScrolView/grid");
            scrollView = FindInChild<UIScrollView>("rewardlist/ScrolView");
            // After every grid reposition the scroll view resets its position, so a refreshed list
            // starts at its top.
            grid.onReposition = scrollView.ResetPosition;
            itemList = new List<GameObject>();
            itemObj = grid.transform.Find("item").gameObject;
            itemList.Add(itemObj);
            // The template stays in itemList so UpdateReward reuses it as the first row instead of
            // cloning it.
            itemObj.SetActive(false);

            help = FindInChild<UIWidgetContainer>("info/help");
            help.onClick = (GameObject obj) =>
            {
                // The tip is placed at the help widget's world position.
                TextTipsView.Instance.openView(LanguageManager.GetWord("GuildSalaryView_Help"), Com.Game.Module.Tips.PopupRule.B_ManualRule, help.transform.position.x, help.transform.position.y);
            };
        }

        protected override void HandleAfterOpenView()
        {
            // The reward list is rebuilt first; each label keeps its previous text when its guild
            // info or GiftInfo is null.
            UpdateReward();
            GuildBasicInfoMsg_31_6 guildInfo = GuildMode.Instance.GetGuildItem(MeVo.instance.guildId);
            if (guildInfo != null)
            {
                labActive.text = guildInfo.other.activeValue.ToString();
            }

            GuildWelfareMsg_31_45 giftMsg = GuildMode.Instance.GiftInfo;
            if (giftMsg != null)
            {
                labSalary.text = giftMsg.salary.ToString();
            }
        }

        private void UpdateReward()
        {
            Dictionary<uint, object>.ValueCollection values = BaseDataMgr.instance.GetDicByType<SysGuildActivityRewardVo>().Values;
            List<SysGuildActivityRewardVo> vos = new List<SysGuildActivityRewardVo>();
            // Inserting each value at index 0 reverses the dictionary's enumeration order, so the
            // rows appear in the reverse of that order.
            foreach (SysGuildActivityRewardVo vo in values)
            {
                vos.Insert(0, vo);
            }

            int itemCount = vos.Count;
            int btnOldCount = itemList.Count; //已经存在的按钮数量

            //add itemdetail
            //按钮不够则在克隆
            for (int i = 0; i < (itemCount - btnOldCount); i++)
            {
                // Clones only the shortfall: with 3 rewards and a pool of 1 this runs twice; when
                // the pool is already big enough the bound is zero or negative and nothing is
                // cloned.
                GameObject go = GameObject.Instantiate(itemObj) as GameObject;
                go.gameObject.name = itemObj.gameObject.name;
                go.transform.parent = itemObj.transform.parent;
                // Parenting comes first and the local transform is then reset, so each clone sits
                // with zero offset, no rotation and unit scale under the grid before Reposition
                // places it.
                go.transform.localPosition = Vector3.zero;
                go.transform.localRotation = Quaternion.identity;
                go.transform.localScale = Vector3.one;
                itemList.Add(go);
            }

            for (int i = 0; i < itemList.Count; i++)
            {
                // Rows beyond the reward count are hidden, not destroyed, so a later open with
                // more rewards can reuse them.
                if (i < itemCount)
                {
                    itemList[i].SetActive(true);
                    itemList[i].FindInChild<UILabel>("active").text = string.Format(
                        LanguageManager.GetWord("GuildSalaryView_100"), vos[i].id);
                    // Each row has five fixed slots named item1 to item5; slot j shows goods[j][0]
                    // as the goods id and goods[j][1] as its count, and slots past the end of the
                    // goods array are hidden.
                    for (int j = 0; j < 5; j++)
                    {
                        GameObject item = itemList[i].FindChild("item" + (j + 1));
                        if (j < vos[i].goods.Length)
                        {
                            ItemContainer icon = item.GetComponent<ItemContainer>();
                            // The ItemContainer is added and initialised only the first time a
                            // slot is used; later refreshes reuse it.
                            if (icon == null)
                            {
                                icon = item.AddComponent<ItemContainer>();
                                icon.initContainer();
                            }
                            icon.setGoods(vos[i].goods[j][0]);
                            icon.setItemCount(vos[i].goods[j][1]);
                            icon.updateGoodsSprite(true);
                        }
                        else
                        {
                            item.SetActive(false);
                        }
                    }
                }
                else
                {
                    itemList[i].SetActive(false);
                }
            }

            // Lays out the active rows, which also triggers the scroll reset wired in Init.
            grid.Reposition();
        }
    }
}
