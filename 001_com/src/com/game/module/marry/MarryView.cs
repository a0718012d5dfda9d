/*
 * Two NGUI panels for the partner relationship feature. LoveCourseView shows both partners, the
 * number of days since the relationship began and the intimacy value. It also builds a list of
 * intimacy rewards from the SysLoveRewardVo table, and it rebuilds that list whenever LoveMode
 * raises code 13. LoveFaithView asks the server for faith data when it is shown. It then redraws
 * levels, tier bonus, attribute values, progress and donation cost whenever LoveMode raises code
 * 30 (info) or 31 (donate reply). Auto-donate works by sending a new donate request from the code
 * 31 handler for as long as the player's level stays the same.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PCustomDataType;
using Proto;
using com.game.data;
using com.game.manager;
using com.game.consts;
using com.game.utils;
using com.game.vo;
using com.game.module.test;
using com.game.module.Love;
using com.game.Public.Message;
using Com.Game.Module.Friend;
using Com.Game.Module.Role;
using Com.Game.Module.Manager;
using Com.Game.Module.CommonNewItemsAlert;
using Assets.Scripts.com.game.consts;
using Assets.Scripts.com.game.module.Love;
using Assets.Scripts.com.game.module.Role.Goods;

///////////////////loveCourseView/////////////////////////
namespace com.game.module.marry
{
    /// <summary>
    /// Init looks up the widgets once, and HandleAfterOpenView refills all content on every open.
    /// UpdateJiangli also runs again when LoveMode raises code 13.
    /// </summary>
    public class LoveCourseView : BaseView<LoveCourseView>
    {
        #region UI constructor
        UISprite icon1, icon2;
        UILabel name1, name2;
        UILabel qinmidu;
        UILabel time;
        UIGrid grid;
        /// <summary>
        /// Reward rows are reused across refreshes, and index i holds the row for the i-th reward
        /// in table order. The list starts with the prefab's row "0", so the first reward fills
        /// that row instead of a clone.
        /// </summary>
        private List<GameObject> jianglis;
        Button btn_ordermarry, btn_propose, btn_seek;
        #endregion

        private string marryName;
        private ulong marryId;

        /// <summary>
        /// Template row. UpdateJiangli clones it under the grid when there are more rewards than
        /// rows.
        /// </summary>
        GameObject item;
        /// <summary>
        /// Intimacy with the partner, copied from the partner's friend record, or 0 when no record
        /// is found. UpdateJiangli reads it to decide each reward's status, so it must be set
        /// before that call.
        /// </summary>
        uint intimate;
        float[] stepRates = new float[] { 0.194f, 0.403f, 0.586f, 0.79f, 1.0f };

        protected override void Init()
        {
            btn_propose = this.FindInChild<Button>("btn_propose");
            ((UIWidgetContainer)btn_propose).onClick = Propose;
            jianglis = new List<GameObject>();
            icon1 = FindInChild<UISprite>("left/head1/icon");
            icon2 = FindInChild<UISprite>("left/head2/icon");
            name1 = FindInChild<UILabel>("left/head1/name");
            name2 = FindInChild<UILabel>("left/head2/name");
            qinmidu = FindInChild<UILabel>("left/qinmidu");
            time = FindInChild<UILabel>("left/time");
            grid = FindInChild<UIGrid>("right/scrollView/jiangli");
            item = FindChild("right/scrollView/jiangli/0");
            jianglis.Add(item);
            FindInChild<UIWidgetContainer>("left/head1/icon").onClick = delegate (GameObject o)
            {
                Singleton<RoleView>.Instance.OpenProView();
            };
            // With a partner (loveId > 0) this opens the partner's info view; without one it goes
            // to the proposal view, as the propose button does.
            FindInChild<UIWidgetContainer>("left/head2/icon").onClick = delegate (GameObject o)
            {
                if (MeVo.instance.loveId > 0)
                {
                    Singleton<OtherInfoView>.Instance.OpenView(MeVo.instance.loveId);
                }
                else
                {
                    Propose(null);
                }
            };
            btn_ordermarry = this.FindInChild<Button>("btn_ordermarry");
            ((UIWidgetContainer)btn_ordermarry).onClick = delegate (GameObject o)
            {
                Singleton<OrderMarryView>.Instance.OpenView();
            };
            btn_seek = this.FindInChild<Button>("btn_seek");
            ((UIWidgetContainer)btn_seek).onClick = delegate (GameObject o)
            {
                Singleton<com.game.module.MarrySeek.MarrySeekView>.Instance.OpenView();
            };
        }
        protected override void HandleAfterOpenView()
        {

            // Both times are rebuilt from year, month and day alone, so the count is in calendar
            // days. For example, a start at 23:00 on day 1 and a current time of 01:00 on day 2
            // give 1 + 1 = 2 days, where the raw difference would give 0 + 1 = 1.
            DateTime curTime = Convert.ToDateTime(TimeUtil.GetTime(SystemData.ServerTime.Instance.Timestamp));
            DateTime loveTime = Convert.ToDateTime(TimeUtil.GetTime(MeVo.instance.loveTime));
            DateTime curDate = Convert.ToDateTime(curTime.Year + "-" + curTime.Month + "-" + curTime.Day);
            DateTime loveDate = Convert.ToDateTime(loveTime.Year + "-" + loveTime.Month + "-" + loveTime.Day);
            time.text = string.Format(LanguageManager.GetWord("LoveCourseView_200"), loveTime.Year, loveTime.Month, loveTime.Day, (curDate - loveDate).Days + 1);
            // This is null when the partner is not in the friend list. In that case the partner
            // icon's sprite name is not set, and intimacy falls back to 0 below.
            PRelationInfo friend = Singleton<FriendMode>.Instance.findFriend(MeVo.instance.loveId);
            UIAtlas atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            icon1.atlas = atlas; icon1.spriteName = Singleton<RoleMode>.Instance.GetPlayerHeadSpriteName(MeVo.instance.job);
            name1.text = MeVo.instance.Name;

            // The coupled layout shows intimacy, date and the order-marriage button. The single
            // layout shows the propose button, plus the seek button when function 334 is open.
            if (!MeVo.instance.IsSingleDog)
            {
                icon2.atlas = atlas; if (friend != null) icon2.spriteName = Singleton<RoleMode>.Instance.GetPlayerHeadSpriteName(friend.job);
                name2.text = MeVo.instance.loveName;

                NGUITools.SetActive(qinmidu, true);
                NGUITools.SetActive(time, true);

                btn_ordermarry.SetActive(true);
                btn_propose.SetActive(false);
                btn_seek.SetActive(false);
            }
            else
            {
                name2.text = string.Empty;

                NGUITools.SetActive(qinmidu, false);
                NGUITools.SetActive(time, false);

                btn_ordermarry.SetActive(false);
                btn_propose.SetActive(true);
                btn_seek.SetActive(GameConfig.isFuncOpen(334));
            }



            //faith
            if (friend == null)
            {
                intimate = 0;
            }
            else
            {
                intimate = friend.intimate;


                // 亲密度等级
                List<SysLoveRewardVo> loveList = BaseDataMgr.instance.GetDataListByType<SysLoveRewardVo>();
                var intimateArray = new int[loveList.Count];
                for (int i = 0; i < loveList.Count; i++)
                {
                    intimateArray[i] = (int)loveList[i].intimate;
                }

                float num = (float)loveList[loveList.Count - 1].intimate;
            }
            // NGUI color tags give the caption the light color and the number the dark color. The
            // text is set even when the label is hidden.
            qinmidu.text = string.Format("[675446]" + LanguageManager.GetWord("LoveIntimateRewardView_100") + "[-]", "[4e321e]" + intimate + "[-]");
            // This runs after intimate is assigned because reward status depends on it.
            UpdateJiangli();
        }

        void Propose(GameObject obj)
        {
            Singleton<LoveView>.Instance.OpenView();
        }

        public void SetMarryName(string marryName, ulong marryId)
        {
            this.marryName = marryName;
            this.marryId = marryId;

        }

        /// <summary>
        /// Each registration must be paired with CancelUpdateHandler. Otherwise DataUpdate keeps
        /// running for a closed view or runs twice per event.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            Singleton<LoveMode>.Instance.dataUpdated += DataUpdate;
        }
        public override void CancelUpdateHandler()
        {
            Singleton<LoveMode>.Instance.dataUpdated -= DataUpdate;
        }

        /// <summary>
        /// Only code 13 is handled here; all other LoveMode codes are ignored.
        /// </summary>
        private void DataUpdate(object send, int code)
        {
            switch (code)
            {
                case 13:
                    UpdateJiangli();
                    break;
            }
        }

        /// <summary>
        /// Walks the reward table in order, fills one row per reward and flags the first cannotGet
        /// reward as the current next one. For example, with statuses hasGet, canGet, cannotGet,
        /// cannotGet, the third reward is passed isCurNext = true; nid only records that a row was
        /// already flagged. Rows are added as needed and never removed.
        /// </summary>
        private void UpdateJiangli()
        {
            int nid = -1;
            int index = 0;
            foreach (SysLoveRewardVo vo in BaseDataMgr.instance.GetDataListByType<SysLoveRewardVo>())
            {
                LoveMode.GetStatus status = Singleton<LoveMode>.Instance.getRewardGetStatus(vo, intimate);
                if (jianglis.Count <= index)
                {
                    // The clone is parented under the grid and appended, so jianglis[index] exists
                    // before SetRewardItem reads it.
                    jianglis.Add(NGUITools.AddChild(grid.gameObject, item));
                }
                if (nid == -1 && status == LoveMode.GetStatus.cannotGet)
                {
                    SetRewardItem(vo.id, jianglis[index], vo, status, true);
                    nid = (int)vo.id;
                }
                else
                {
                    SetRewardItem(vo.id, jianglis[index], vo, status);
                }
                index++;
            }
        }

        /// <summary>
        /// Fills one row with the intimacy threshold and the first reward entry, where reward[0][0]
        /// is the goods id and reward[0][1] is the count. The effect, click handler and markers are
        /// then set by status.
        /// </summary>
        private void SetRewardItem(uint id, GameObject go, SysLoveRewardVo sysData, LoveMode.GetStatus status, bool isCurNext = false)
        {
            if (go == null)
            {
                return;
            }
            UILabel num = NGUITools.FindInChild<UILabel>(go, "value");
            num.text = string.Format(LanguageManager.GetWord("LoveCourseView_300"), sysData.intimate);
            ItemContainer ic = NGUITools.AddMissingComponent<ItemContainer>(NGUITools.FindChild(go, "item")).initContainer();
            ic.setGoods(sysData.reward[0][0], 0, true);
            ic.setItemCount(sysData.reward[0][1]);
            ic.SetBind(0);
            ic.updateGoodsSprite();
            UIWidgetContainer c = go.GetComponent<UIWidgetContainer>();

            // These two children are reset first so that a reused row does not keep the claimed
            // look from an earlier hasGet state.
            NGUITools.FindChild(go, "Sprite/Label").SetActive(true);
            NGUITools.FindChild(go, "get").SetActive(false);
            switch (status)
            {
                case LoveMode.GetStatus.canGet:
                    // Loads UI effect 30054 asynchronously. The callback reuses an "r_effect"
                    // child under the item if one exists, otherwise it creates one, so repeated
                    // refreshes do not stack effects.
                    string url = UrlUtils.GetUIEffectUrl(30054 + "");
                    AssetManager.Instance.LoadAsset<GameObject>(url, (obj1) =>
                    {

                        GameObject effect = NGUITools.FindChild(ic.gameObject, "r_effect");
                        if (effect != null)
                        {
                            effect.SetActive(true);

                        }
                        else if (obj1 != null)
                        {
                            effect = UnityEngine.GameObject.Instantiate(obj1) as GameObject;


                            com.game.module.effect.CommonEffectControler.DoGameObject(effect, url);

                            // The instance stays inactive while it is reparented under the item
                            // and its layer, position, 0.75 scale and rotation are reset, and it
                            // is shown only afterwards.
                            effect.SetActive(false);
                            Vector3 scale = effect.transform.localScale;
                            NGUITools.SetLayer(effect, LayerMask.NameToLayer("UIEffect"));
                            effect.transform.parent = ic.transform;
                            effect.transform.localPosition = Vector3.zero;
                            effect.transform.localScale = new Vector3(0.75f, 0.75f, 1f);
                            effect.transform.localEulerAngles = Vector3.zero;
                            effect.SetActive(true);
                            // This name is what later refreshes search for to reuse or hide the
                            // effect.
                            effect.name = "r_effect";
                        }
                    }); ic.onClick = delegate (GameObject e)
                    {
                        // Sends the claim request with the reward id narrowed to a byte. The
                        // reward goods are queued in the new-items alert at click time, before any
                        // server reply.
                        Singleton<LoveControl>.Instance.RequestGetLoveReward((byte)sysData.id);
                        Singleton<CommonNewItemsAlertView>.Instance.addAllGoods(sysData.reward);
                        Singleton<CommonNewItemsAlertView>.Instance.addComplete(3);
                    }; break;//可领取
                // A locked reward hides any effect left on the reused row and leaves the click
                // handler as it is.
                case LoveMode.GetStatus.cannotGet:

                    {
                        GameObject effect = NGUITools.FindChild(ic.gameObject, "r_effect");
                        if (effect != null)
                        {
                            effect.SetActive(false);
                        }
                    }
                    break;
                // A claimed reward hides the effect, grays the item, drops its click handler,
                // shows the "get" marker and hides the label.
                case LoveMode.GetStatus.hasGet:
                    {
                        GameObject effect = NGUITools.FindChild(ic.gameObject, "r_effect");
                        if (effect != null)
                        {
                            effect.SetActive(false);
                        }
                    }
                    ic.IsGray = true;
                    ic.onClick = null;
                    NGUITools.FindChild(go, "get").SetActive(true);
                    NGUITools.FindChild(go, "Sprite/Label").SetActive(false);//已领取删除'领取'图片
                    break;
            }
        }
    }
}

///////////////////loveFaithView///////////////////
namespace com.game.module.marry
{
    /// <summary>
    /// Init wires the widgets and loads both tables. Show requests data, and DataUpdate redraws the
    /// panel through OpenViewmsg when the reply arrives.
    /// </summary>
    public class LoveFaithView : SimpleView
    {
        #region UI constructor
        UILabel xinyang, xinyangadd, xinyanggrade, othergrade;
        UIGrid attrGrid;
        UILabel template;
        UILabel slidertxt, cost;
        UISlider slider;
        Button btn_donate, btn_autodonate, btn_stop;
        UISprite hhhd_up;
        #endregion

        /// <summary>
        /// Tier table: the sum of both partners' levels selects a row, and lvl_add gives the bonus
        /// in hundredths of a percent.
        /// </summary>
        List<SysLoveBeliefLvl> lovelvl;
        /// <summary>
        /// These hold the bonus of the current tier and the next tier. Division by 100 gives a
        /// percent and division by 10000 gives a factor.
        /// </summary>
        int addlvl, nextaddlvl;
        /// <summary>
        /// Per-level faith table. Row myLvl-1 holds the current attributes and donation cost, and
        /// row myLvl holds the faith needed for the next level.
        /// </summary>
        List<SysLoveBelief> lovebelief;
        List<UILabel> attrnames;

        /// <summary>
        /// Row whose goods cost the donate handlers check. It is assigned in OpenViewmsg, so those
        /// handlers depend on data having arrived first.
        /// </summary>
        SysLoveBelief itemlb;
        /// <summary>
        /// Auto-donate flag. It is read when a code 31 reply arrives to decide whether to donate
        /// again.
        /// </summary>
        bool autojj;
        /// <summary>
        /// Player level from the last reply. Auto-donate compares it with the next reply to detect
        /// a level-up.
        /// </summary>
        int isadvance;

        Button btn_rule;
        GameObject advance, none;
        UILabel remindertxt;

        protected override void Init()
        {
            remindertxt = FindInChild<UILabel>("left/reminder");
            attrnames = new List<UILabel>();
            advance = FindChild("right/advance");
            none = FindChild("right/none");
            xinyang = FindInChild<UILabel>("left/xinyang");
            xinyangadd = FindInChild<UILabel>("left/xinyangadd");
            xinyanggrade = FindInChild<UILabel>("left/xinyanggrade");
            othergrade = FindInChild<UILabel>("left/othergrade");
            attrGrid = FindInChild<UIGrid>("right/attr/Grid");
            template = FindInChild<UILabel>("right/attr/Grid/1");
            slidertxt = FindInChild<UILabel>("right/advance/zhi/txt");
            slider = FindInChild<UISlider>("right/advance/zhi");
            cost = FindInChild<UILabel>("right/advance/use/Label");
            btn_donate = FindInChild<Button>("right/advance/btn_up");
            hhhd_up = NGUITools.FindInChild<UISprite>(btn_donate.gameObject, "hhhd");
            btn_autodonate = FindInChild<Button>("right/advance/btn_upauto");
            btn_stop = FindInChild<Button>("right/advance/btn_stop");
            btn_rule = FindInChild<Button>("left/rule");
            btn_rule.onClick = delegate (GameObject r)
            {
                com.game.Public.Rules.RulesView.instance.ShowWindow(288, null);
            };
            lovelvl = BaseDataMgr.instance.GetDataListByType<SysLoveBeliefLvl>();
            lovebelief = BaseDataMgr.instance.GetDataListByType<SysLoveBelief>();
            // Attribute labels are collected in grid child order. OpenViewmsg writes them by
            // index, so the grid needs as many children as a level row has attributes, and at
            // least 8.
            for (int i = 0; i < attrGrid.transform.childCount; i++)
            {
                attrnames.Add(attrGrid.transform.GetChild(i).GetComponent<UILabel>());
            }

            autojj = false;
            btn_donate.onClick = OnJJClick;
            btn_autodonate.onClick = OnATJJClick;
            btn_stop.onClick = OnStopClick;
        }

        public void UpdateHHHD(bool show)
        {
            if (hhhd_up != null)
            {
                NGUITools.SetActive(hhhd_up, show);
            }
        }

        /// <summary>
        /// The reply comes back through DataUpdate as code 30.
        /// </summary>
        public override void Show()
        {
            base.Show();
            LoveControl.Instance.LoveFaithRequest();
        }

        protected override void OnRegiest()
        {
            base.OnRegiest();
            LoveMode.Instance.dataUpdated += DataUpdate;
        }
        protected override void OnRemove()
        {
            base.OnRemove();
            LoveMode.Instance.dataUpdated -= DataUpdate;
        }

        /// <summary>
        /// Code 31 is a donate reply. In auto mode an unchanged level sends another donate; a
        /// changed level shows a message, records the new level and stops. Code 30 is the info
        /// reply and only records the level. Both codes redraw the panel afterwards.
        /// </summary>
        private void DataUpdate(object send, int code)
        {
            if (code == 31)
            {
                LoveDonateMsg_77_31 ldmsg = LoveMode.Instance.ldmsg;
                if (autojj)
                {
                    if (isadvance == ldmsg.myLvl)
                    {
                        OnATJJClick(null);
                    }
                    else
                    {
                        MessageManager.Show(LanguageManager.GetWord("LoveFaithView_100"));
                        isadvance = ldmsg.myLvl;
                        OnStopClick(null);
                    }
                }

                OpenViewmsg(ldmsg.myLvl, ldmsg.loveLvl, ldmsg.myFaith);
            }
            else if (code == 30)
            {
                LoveFaithInfoMsg_77_30 lf = LoveMode.Instance.lfmsg;
                isadvance = lf.myLvl;
                OpenViewmsg(lf.myLvl, lf.loveLvl, lf.myFaith);
            }
        }

        private void OpenViewmsg(ushort myLvl, ushort loveLvl, uint myFaith)
        {
            // At the maximum level there is no next row to fill, so the progress section is
            // swapped for the "none" panel.
            if (myLvl == lovebelief.Count)
            {
                advance.SetActive(false);
                none.SetActive(true);
            }
            // Donating needs a partner, so both donate buttons are disabled for single players.
            if (MeVo.instance.IsSingleDog)
            {
                btn_autodonate.isEnabled = false;
                btn_donate.isEnabled = false;
            }
            else
            {
                btn_autodonate.isEnabled = true;
                btn_donate.isEnabled = true;
            }

            xinyanggrade.text = ColorQText(LanguageManager.GetWord("LoveFaithView_200")) + ColorSText(myLvl + "");
            othergrade.text = ColorQText(LanguageManager.GetWord("LoveFaithView_300")) + ColorSText(loveLvl + "");

            // The tier comes from the sum of both partners' levels. The last row whose lvl is at
            // or below the sum wins, and the following row is shown as the next tier.
            SysLoveBeliefLvl nextlvl = lovelvl[0];
            // With thresholds 10/20/30 and a level sum of 25, row 30 fails and row 20 matches, so
            // the next row is 30. A sum of 35 matches the last row, so the next bonus is 0 and
            // nextlvl is that same row. A sum of 5 matches nothing, so the bonus is 0 and the next
            // row is row 0. An empty table throws at lovelvl[0].
            for (int i = lovelvl.Count - 1; i >= 0; i--)
            {
                if (myLvl + loveLvl >= lovelvl[i].lvl)
                {
                    addlvl = lovelvl[i].lvl_add;
                    if (i == lovelvl.Count - 1)
                    {
                        nextaddlvl = 0;
                        nextlvl = lovelvl[i];
                    }
                    else
                    {
                        nextaddlvl = lovelvl[i + 1].lvl_add;
                        nextlvl = lovelvl[i + 1];
                    }
                    break;
                }
                else
                {
                    addlvl = 0;
                    nextaddlvl = lovelvl[0].lvl_add;
                    nextlvl = lovelvl[0];
                }
            }
            // Integer division truncates the percent, so 1550 shows as "15%".
            xinyang.text = ColorQText(LanguageManager.GetWord("LoveFaithView_400")) + ColorSText(addlvl / 100 + "%");
            xinyangadd.text = ColorConst.GreenText(nextaddlvl / 100 + "%");
            remindertxt.text = string.Format(LanguageManager.GetWord("LoveFaithView_500"), nextlvl.lvl);
            // At the top tier nextaddlvl is 0, so the next-bonus label is hidden.
            if (nextaddlvl == 0)
            {
                NGUITools.SetActive(xinyangadd, false);
            }
            else
            {
                NGUITools.SetActive(xinyangadd, true);
            }
            // Level 0 shows the attribute names from the first row with value 0. The loop is fixed
            // at 8, so row 0 needs 8 attribute entries.
            if (myLvl == 0)
            {
                itemlb = lovebelief[0];
                for (int i = 0; i < 8; i++)
                {
                    attrnames[i].text = ColorQText(PlayerConst.getPropertyNameById((PropertyConst)itemlb.add[i][0], false) + "：") + ColorConst.GreenText(0 + "");
                }
            }
            else
            {
                itemlb = lovebelief[myLvl - 1];
                for (int i = 0; i < itemlb.add.Length; i++)
                {
                    // Value is base plus base times bonus over 10000. For example, a base of 200
                    // and addlvl 1500 give 200 + 30 = 230.
                    attrnames[i].text = ColorQText(PlayerConst.getPropertyNameById((PropertyConst)itemlb.add[i][0], false) + "：") + ColorConst.GreenText((itemlb.add[i][1] + itemlb.add[i][1] * addlvl / 10000f) + "");
                }
            }
            // Progress is measured against the requirement of the next level's row, for example
            // 30/120 → 0.25. It is skipped at the maximum level because that row does not exist.
            if (myLvl < lovebelief.Count)
            {
                slider.value = (float)myFaith / lovebelief[myLvl].believe;
                slidertxt.text = myFaith + "/" + lovebelief[myLvl].believe;
            }
            // goods[0] is the item id and goods[1] the required count. The cost text picks one of
            // two wordings depending on whether the bag holds enough.
            SysItemVo tem1 = BaseDataMgr.instance.GetDataById<SysItemVo>((uint)itemlb.goods[0]);
            string colorFormat = GoodsConst.ConvertColorFormat(tem1.color);
            int needcount = GoodsMode.Instance.getGoodsCountInBag((uint)itemlb.goods[0]);
            if (needcount < itemlb.goods[1])
            {
                cost.text = string.Format(colorFormat, tem1.name + "x" + (uint)itemlb.goods[1]) + string.Format(LanguageManager.GetWord("LoveFaithView_600"), needcount);
            }
            else
            {
                cost.text = string.Format(colorFormat, tem1.name + "x" + (uint)itemlb.goods[1]) + string.Format(LanguageManager.GetWord("LoveFaithView_700"), needcount);
            }
        }

        /// <summary>
        /// A single donate also turns off auto mode. When items are short it opens the how-to-get
        /// guide instead of sending a request; otherwise the reply arrives as code 31.
        /// </summary>
        void OnJJClick(GameObject obj)
        {
            int count = 0;
            autojj = false;

            count = GoodsMode.Instance.getGoodsCountInBag((uint)itemlb.goods[0]);
            if (count < itemlb.goods[1])
            {
                Singleton<GoodsGuideToGetView>.Instance.OpenTheView(100801);
            }
            else
            {
                LoveControl.Instance.LoveDonateRequest();
            }
        }

        /// <summary>
        /// Shows only the stop button, then checks items. DataUpdate calls this again after each
        /// code 31 reply with an unchanged level. The loop ends when items run short, the level
        /// changes or stop is pressed.
        /// </summary>
        void OnATJJClick(GameObject obj)
        {
            int count = 0;
            autojj = true;
            btn_stop.SetActive(true);
            btn_donate.SetActive(false);
            btn_autodonate.SetActive(false);

            count = GoodsMode.Instance.getGoodsCountInBag((uint)itemlb.goods[0]);
            if (count < itemlb.goods[1])
            {
                OnStopClick(null);
                MessageManager.Show(LanguageManager.GetWord("LoveFaithView_900"));
            }
            else
            {
                LoveControl.Instance.LoveDonateRequest();
            }
        }

        /// <summary>
        /// Clearing the flag makes the next code 31 reply redraw the panel without sending another
        /// donate.
        /// </summary>
        void OnStopClick(GameObject obj)
        {
            autojj = false;
            btn_stop.SetActive(false);
            btn_donate.SetActive(true);
            btn_autodonate.SetActive(true);
        }


        /// <summary>
        /// NGUI color tag formats; {0} is replaced by the text to color.
        /// </summary>
        string Color_qian = "[675446]{0}[-]";   //浅文字颜色
        string Color_shen = "[4e321e]{0}[-]";   //深文字颜色

        /// <summary>
        /// 浅颜色文字格式化
        /// </summary>
        string ColorQText(string str)
        {
            return string.Format(Color_qian, str);
        }

        /// <summary>
        /// 深颜色文字格式化
        /// </summary>
        string ColorSText(string str)
        {
            return string.Format(Color_shen, str);
        }

    }
}
