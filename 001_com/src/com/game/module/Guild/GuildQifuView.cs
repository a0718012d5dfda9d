/*
 * Shows a guild prayer panel with three prayer tiers and the player's guild rank reward. Init
 * builds each tier once from price table entries and wires its button. Tier 1 prays at once, while
 * tiers 2 and 3 first open a confirmation dialog whose OK callback is ConfirmPray. The prayType
 * and btnPray fields carry the clicked tier from the click handler to that callback. UpdateInfo
 * reads GuildMode state after the view opens and again whenever GuildMode raises its prayer
 * update.
 */
using System;
using UnityEngine;
using Com.Game.Module.Guild;
using Com.Game.Module.Manager;
using Com.Game.Module.Waiting;
using System.Collections.Generic;
using com.game.data;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.manager;
using com.game.module.test;
using com.game.module.effect;
using com.game.module.Guide;
using com.game.utils;
using com.u3d.bases.debug;
using Com.Game.Module.Boss;
using Random = UnityEngine.Random;

namespace Com.Game.Module.Guild
{
    public class GuildQifuView : BaseView<GuildQifuView>
    {
        UILabel labLevel;
        UILabel labGold;
        UILabel labFund;

        Button btnUpgrade;
        Button btnClose;

        GameObject qifuObj;

        GameObject qifuNone;
        GameObject qifuReward;
        UILabel qifuNum; // 排名信息
        UILabel qifuTip; // 祈福次数

        ItemContainer[] qifuRewardItems;

        /// <summary>
        /// Loaded once in Init; UpdateInfo indexes it by Pos - 1, so list order stands for rank
        /// order (rank 1 reads element 0).
        /// </summary>
        List<SysGuildRankRewardVo> rankRewardVos;
        /// <summary>
        /// Written by the click handler and read later by ConfirmPray, which may run only after the
        /// confirmation dialog is accepted.
        /// </summary>
        private byte prayType;
        private Button btnPray;
        private List<Button> prayButtons;

        public override string url
        {
            get { return "UI/Guild/GuildQifu.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        protected override void Init()
        {
            rankRewardVos = BaseDataMgr.instance.GetDataListByType<SysGuildRankRewardVo>();

            qifuNone = FindChild("down/none");
            qifuReward = FindChild("down/Reward");
            qifuNum = FindInChild<UILabel>("down/Reward/num");
            qifuTip = FindInChild<UILabel>("info/tip");

            // Three reward slots, objects "items/0" to "items/2"; UpdateInfo fills slot i/2 for
            // each id/count pair of the rank reward.
            qifuRewardItems = new ItemContainer[3];
            for (int i = 0; i < 3; i++)
            {
                qifuRewardItems[i] = FindChild("down/Reward/items/" + i).AddComponent<ItemContainer>().initContainer();
            }

            prayButtons = new List<Button>();
            // Runs 1..3 because the tier objects are named "info/1" to "info/3", and the click
            // handler parses that name back into prayType; i - 1 indexes the price arrays.
            for (int i = 1; i <= 3; i++)
                {
                    var child = FindChild("info/" + i);
                    var labName = child.FindInChild<UILabel>("name");
                    UILabel labDiam = child.FindInChild<UILabel>("num");
                    UILabel labContribute = child.FindInChild<UILabel>("contribute");
                    Button btnOk = child.FindInChild<Button>("btn_ok");
                    UISprite iconMoneyType = child.FindInChild<UISprite>("icon1");
                    var icon = child.FindChild("item");
                    var itemContainer = icon.AddMissingComponent<ItemContainer>();
                    itemContainer.initContainer();

                    Singleton<ItemManager>.Instance.InitItem(itemContainer, 900013, 0);
                    itemContainer.setGoods(900013, 0, true);

                    SysPriceVo sysPrice1 = BaseDataMgr.instance.GetDataById<SysPriceVo>(4605); // 获得的物资
                    SysPriceVo sysPrice2 = BaseDataMgr.instance.GetDataById<SysPriceVo>(4606); // 花费的钻石
                    labDiam.text = sysPrice2.diam[i - 1].ToString();
                    // The button label shows the gold value, and that label text is later
                    // formatted into the tier 2 and 3 confirmation messages.
                    btnOk.label.text = sysPrice1.gold[i - 1].ToString();

                    if (i == 1)
                    {
                        labName.text = LanguageManager.GetWord("GuildView_200"); // 初级祈福
                        // "[4e321e]...[-]" is NGUI colour markup around the caption, followed by
                        // the diamond cost; tier 1 keeps the prefab's default money icon.
                        labContribute.text = "[4e321e]" + LanguageManager.GetWord("GuildView_300") + "[-]" + sysPrice2.diam[i-1];
                    }
                    else if (i == 2)
                    {
                        labName.text = LanguageManager.GetWord("GuildView_400"); // 高级祈福
                        labContribute.text = "[4e321e]" + LanguageManager.GetWord("GuildView_500") +"[-]"+ sysPrice2.diam[i-1];
                        iconMoneyType.spriteName = "icon_bz_1";
                    }
                    else
                    {
                        labName.text = LanguageManager.GetWord("GuildView_600"); // 超级祈福
                        labContribute.text = "[4e321e]" + LanguageManager.GetWord("GuildView_700") + "[-]" + sysPrice2.diam[i - 1];
                        iconMoneyType.spriteName = "icon_ls_1";
                    }

                    prayButtons.Add(btnOk);
                    btnOk.onClick = (btnObj) =>
                    {
                        // Reads the tier from the button's parent name, e.g. a button under
                        // "info/2" gives prayType 2 and takes the confirmation path.
                        prayType = Byte.Parse(btnObj.transform.parent.gameObject.name);
                        btnPray = btnObj.GetComponent<Button>();
                        if (prayType == 2)
                        {
                            // ConfirmPray is the OK callback and the cancel callback is null, so
                            // cancelling sends nothing.
                            ConfirmMgr.Instance.ShowCommonAlert2(string.Format(LanguageManager.GetWord("GuildQifuView_100"), btnPray.label.text), "SHENSHOU_QIFU",
                                ConfirmPray, LanguageManager.GetWord("ConfirmView.Ok"), null, LanguageManager.GetWord("ConfirmView.Cancel"));
                        }
                        else if (prayType == 3)
                        {
                            ConfirmMgr.Instance.ShowCommonAlert2(string.Format(LanguageManager.GetWord("GuildQifuView_300"), btnPray.label.text), "SHENSHOU_QIFU_3",
                               ConfirmPray, LanguageManager.GetWord("ConfirmView.Ok"), null, LanguageManager.GetWord("ConfirmView.Cancel"));
                        }
                        else
                        {
                            ConfirmPray();
                        }
                    };
                }
            btnClose = this.FindInChild<Button>("info/btn_close");
            btnClose.onClick = (go) =>
            {
                CloseView();
            };
        }

        private void ConfirmPray()
        {
            // Sends the prayer request for the stored tier, then opens the waiting view with the
            // clicked button.
            Singleton<GuildMode>.Instance.Pray(prayType);
            Singleton<WaitingView>.Instance.DelayOpenView(btnPray);
        }

        protected override void HandleAfterOpenView()
        {
            UpdateInfo();
        }

        public override void RegisterUpdateHandler()
        {
            // Must be paired with the removal in CancelUpdateHandler so the handler does not stay
            // attached to the GuildMode singleton.
            Singleton<GuildMode>.Instance.dataUpdated += UpdateQifuInfoHandle;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<GuildMode>.Instance.dataUpdated -= UpdateQifuInfoHandle;
        }

        private void UpdateQifuInfoHandle(object sender, int type)
        {
            // dataUpdated carries many update types; only the prayer update refreshes this panel.
            if (Singleton<GuildMode>.Instance.UPDATE_QIFU == type)
                UpdateInfo();
        }

        private void UpdateInfo()
        {
            for (int i = 0; i < prayButtons.Count; i++)
            {
                // All three buttons are enabled or disabled together, only while prayTimes <
                // maxPrayTimes; e.g. 1 of 1 used disables every tier.
                prayButtons[i].SetButtonEnabled(Singleton<GuildMode>.Instance.prayTimes < Singleton<GuildMode>.Instance.maxPrayTimes);
            }
            // Pos <= 0 means no rank: the empty panel shows, and exactly one of the two panels is
            // active.
            qifuNone.SetActive(Singleton<GuildMode>.Instance.Pos <= 0);
            qifuReward.SetActive(Singleton<GuildMode>.Instance.Pos > 0);

            // 祈福剩余次数
            byte surplus = (byte)(Singleton<GuildMode>.Instance.maxPrayTimes - Singleton<GuildMode>.Instance.prayTimes);
            // Shows remaining over maximum, e.g. max 3 with 1 used gives "2/3".
            qifuTip.text = string.Format("[4e321e]" + LanguageManager.GetWord("GuildQifuView_200") + "[-]{0}/{1}",surplus, Singleton<GuildMode>.Instance.maxPrayTimes); // 今日祈福次数:1/1

            // 联盟排名奖励
            if (Singleton<GuildMode>.Instance.Pos > 0)
            {
                qifuNum.text = LanguageManager.GetWord("GuildView_3800") + (Singleton<GuildMode>.Instance.Pos) + LanguageManager.GetWord("GuildView_3900");

                // Pos is 1-based, so it is shifted by one to index the list.
                var rankRewardVo = rankRewardVos[Singleton<GuildMode>.Instance.Pos - 1];
                // goods parses into a flat id,count sequence; e.g. [101,5,202,1] sets slot 0 to
                // item 101 ×5 and slot 1 to item 202 ×1.
                int[] rewards = StringUtils.GetArrayStringToInt(rankRewardVo.goods);
                for (int i = 0; i < rewards.Length; i += 2)
                {
                    var itemContainer = qifuRewardItems[i / 2];
                    itemContainer.setGoods((uint)rewards[i]);
                    itemContainer.setItemCount((uint) rewards[i + 1]);

                    itemContainer.updateGoodsSprite(true);
                }
            }
        }
    }
}
