/*
 * Shows one reborn mask level at a time, from 1 up to the number of rebirth table rows. Each level
 * shows either a soul-collection panel, where the required chips stay grey until collected and an
 * activate button unlocks the level, or a cultivation panel with attribute bars, fight power and
 * feed buttons. MaskLvl is the shared cursor: the arrow buttons, the side list and the feed and
 * activate requests all read or change it, and then call UpdateNowLvlInfo, which redraws the
 * panels and asks Model for the level's 3D model. Requests go out through RebornMaskControl.
 * Updates from RebornMaskMode and GoodsMode come back through DataUpdated, which redraws the view
 * or sends the next auto-feed request.
 */
using Assets.Scripts.com.game.consts;
using Assets.Scripts.com.game.module.Role.Goods;
using Com.Game.Module.Manager;
using Com.Game.Module.Role;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.Task;
using com.game.module.test;
using com.game.Public.Message;
using com.game.vo;
using com.u3d.bases.display.character;
using System.Collections.Generic;
using UnityEngine;

namespace com.game.module.RebornMask
{
    internal class RebornMaskSoulView : BaseView<RebornMaskSoulView>
    {
        private UILabel lab_name;
        private UILabel lab_zhanli;

        private SpinWithMouse spinWithMouse;
        private GameObject modelContainer;

        private Button btn_left;
        private Button btn_right;

        private GameObject liebiao;
        private UIGrid liebiaoGrid;
        private UIScrollView liebiaoscrollview;
        private GameObject liebiaoItem;

        private GameObject maskPeiYang;
        private Button btn_feed;
        private Button btn_allfeed;
        private List<UILabel> attrsname;
        private List<UISlider> attrsSlider;
        private List<UILabel> attrsSliderTxt;
        private UISprite icon;
        private UILabel lab_num;

        private GameObject soulCollect;
        private Button btn_juhun;
        private List<UISprite> soulList;

        /// <summary>
        /// The displayed mask level, starting at 1. It is used both as a table id for
        /// SysRoleRebirthVo and as the lvl key in RebirthMaskInfoList.
        /// </summary>
        private byte MaskLvl = 1;
        private GameObject modelDisplay;

        /// <summary>
        /// Count of rebirth table rows whose id is non-zero, worked out once in Init. It is the
        /// highest level the right arrow can reach.
        /// </summary>
        private byte SysRoleRebirthNum;
        /// <summary>
        /// True while auto-feed is running. Each feed result with UPDATE_CODE_3 then sends another
        /// feed request from DataUpdated.
        /// </summary>
        private bool autojj = false;
        /// <summary>
        /// Set when Updateliebiao rebuilds the list. The next time the list is opened, the grid and
        /// scroll view are laid out again once and the flag is cleared.
        /// </summary>
        private bool resect = true;

        private UILabel lab_introduce;

        private UILabel lab_task;
        private Button btn_task;

        protected override void Init()
        {
            MaskLvl = 1;
            // For example, rows with ids 0, 1, 2, 3 give 3, so levels 1 to 3 can be shown.
            SysRoleRebirthNum = (byte)(BaseDataMgr.instance.GetDataListByType<SysRoleRebirthVo>().
                FindAll(o => o.id != 0).Count);

            Button btn_shensuo = FindInChild<Button>("btn_shensuo");
            // Switches between the level list and the model. Only one of the two is visible at a
            // time.
            btn_shensuo.onClick = o =>
            {
                if(liebiao.activeSelf == true)
                {
                    liebiao.SetActive(false);
                    modelDisplay.SetActive(true);
                }
                else
                {
                    liebiao.SetActive(true);
                    modelDisplay.SetActive(false);
                    // Layout is redone only on the first opening after a rebuild, not on every
                    // toggle.
                    if(resect == true)
                    {
                        resect = false;
                        liebiaoGrid.Reposition();
                        liebiaoscrollview.ResetPosition();
                    }
                }
            };

            lab_name = FindInChild<UILabel>("name/jieshu");
            lab_zhanli = FindInChild<UILabel>("zhanlisprite/zhanli");

            spinWithMouse = FindInChild<SpinWithMouse>("modelContainer/roleBg");
            BoxCollider collider = FindInChild<BoxCollider>("modelContainer/roleBg");
            // The collider on the same object as SpinWithMouse is switched off here, so that
            // background does not take clicks or drags.
            collider.enabled = false;
            modelContainer = FindChild("modelContainer");

            btn_left = FindInChild<Button>("btn_leftthing");
            // Stops auto-feed and hides the list before it changes level. Otherwise an auto-feed
            // loop would go on sending requests for the new MaskLvl.
            btn_left.onClick = o =>
            {
                autojj = false;
                btn_allfeed.label.text = LanguageManager.GetWord("RebornMaskView_400");
                liebiao.SetActive(false);
                // modelDisplay is null until the first model load finishes.
                if (modelDisplay)
                {
                    modelDisplay.SetActive(true);
                }
                if (MaskLvl > 1)
                {
                    MaskLvl--;
                }
                else
                {
                    MaskLvl++;
                }
                UpdateNowLvlInfo();
            };
            btn_right = FindInChild<Button>("btn_rightthing");
            btn_right.onClick = o =>
            {
                autojj = false;
                btn_allfeed.label.text = LanguageManager.GetWord("RebornMaskView_400");
                liebiao.SetActive(false);
                if (modelDisplay)
                {
                    modelDisplay.SetActive(true);
                }
                // Clamps at SysRoleRebirthNum. Pressing again at the top level keeps MaskLvl where
                // it is.
                if (MaskLvl < SysRoleRebirthNum)
                {
                    MaskLvl++;
                }
                else
                {
                    MaskLvl = SysRoleRebirthNum;
                }
                UpdateNowLvlInfo();
            };

            liebiao = FindChild("liebiao");
            liebiaoscrollview = FindInChild<UIScrollView>("liebiao/skillScrollView");
            liebiaoGrid = FindInChild<UIGrid>("liebiao/skillScrollView/Grid");
            // The grid child named "1" is the template for list entries and is also reused as the
            // entry for level 1.
            liebiaoItem = FindChild("liebiao/skillScrollView/Grid/1");


            soulCollect = FindChild("soulCollect");
            GameObject soulGrid = FindChild("soulCollect/SoulGrid");
            soulList = new List<UISprite>();
            // Each soul slot sprite is kept in order, so slot i shows the chip NowLvlVo.need[i].
            for (int i = 0; i < soulGrid.transform.childCount; i++)
            {
                soulList.Add(soulGrid.transform.GetChild(i).GetComponent<UISprite>());
                soulGrid.transform.GetChild(i).GetComponent<UIWidgetContainer>().onClick = o =>
                {
                    // UpdateNowLvlInfo renames each slot to the id of its chip, so the object name
                    // parses back to that item id.
                    uint goodsId = uint.Parse(o.name);
                    PCustomDataType.PRebirthMask PRebirthMask = Singleton<RebornMaskMode>.Instance.RebirthMaskInfoList.Find(r => r.lvl == MaskLvl);
                    // A chip already collected for this level gets a plain item tip.
                    if (PRebirthMask != null && PRebirthMask.chipList.Contains(goodsId))
                    {
                        Singleton<Assets.Scripts.com.game.module.Tips.GoodsTipsView>.Instance.openViewByGoodsId(goodsId, Com.Game.Module.Tips.PopupRule.B_ManualRule);
                    }
                    else
                    {
                        // For a missing chip, if a task of type RebornMask is in progress, the tip
                        // gets an extra button. That button runs the task and closes both the tip
                        // and RoleView.
                        TaskVo taskVo = Singleton<TaskModel>.Instance.GetDoingTaskList().Find(t => t.type == TaskType.RebornMask);
                        if (taskVo != null)
                        {
                            Singleton<Assets.Scripts.com.game.module.Tips.GoodsTipsView>.Instance.openViewByGoodsId(goodsId, Com.Game.Module.Tips.PopupRule.B_ManualRule, 0, 0, (go2) =>
                            {
                                TaskUtil.DoTask(taskVo);
                                Singleton<Assets.Scripts.com.game.module.Tips.GoodsTipsView>.Instance.CloseView();
                                Singleton<Com.Game.Module.Role.RoleView>.Instance.CloseView();
                            }, LanguageManager.GetWord("RebornMaskView_700"), false);
                        }
                        else
                        {
                            Singleton<Assets.Scripts.com.game.module.Tips.GoodsTipsView>.Instance.openViewByGoodsId(goodsId, Com.Game.Module.Tips.PopupRule.B_ManualRule);
                        }
                    }
                };
            }

            btn_juhun = FindInChild<Button>("soulCollect/btn_juhun");
            btn_juhun.onClick = o =>
            {
                // Asks the server to activate MaskLvl. The result arrives later through
                // DataUpdated.
                Singleton<RebornMaskControl>.Instance.RequestRebirthMaskActiveMsg(MaskLvl);
            };

            maskPeiYang = FindChild("maskPeiYang");
            btn_feed = FindInChild<Button>("maskPeiYang/btn_feed");
            btn_feed.onClick = OnBtnFeedClick;
            btn_allfeed = FindInChild<Button>("maskPeiYang/btn_allfeed");
            btn_allfeed.onClick = OnBtnAllFeedClick;
            GameObject attr = FindChild("maskPeiYang/attrGrid");
            attrsname = new List<UILabel>();
            attrsSlider = new List<UISlider>();
            attrsSliderTxt = new List<UILabel>();
            // Each child of attrGrid gives a name label, a slider "zhi" and its text "zhi/txt".
            // The three lists stay index-aligned.
            for (int i = 0; i < attr.transform.childCount; i++)
            {
                attrsname.Add(attr.transform.GetChild(i).GetComponent<UILabel>());
                attrsSlider.Add(attr.transform.GetChild(i).gameObject.FindInChild<UISlider>("zhi"));
                attrsSliderTxt.Add(attr.transform.GetChild(i).gameObject.FindInChild<UILabel>("zhi/txt"));
            }
            icon = FindInChild<UISprite>("maskPeiYang/itemicon");
            lab_num = FindInChild<UILabel>("maskPeiYang/itemicon/Label");

            lab_introduce = FindInChild<UILabel>("soulCollect/introduce");
            // The chip description and the task hint start hidden.
            lab_introduce.SetActive(false);
            lab_task = FindInChild<UILabel>("soulCollect/task");
            lab_task.SetActive(false);
            btn_task = FindInChild<Button>("soulCollect/task/btn_task");
        }

        protected override void HandleAfterOpenView()
        {
            btn_allfeed.label.text = LanguageManager.GetWord("RebornMaskView_400");
            // Each opening starts with the list closed and the feed label reset, then draws the
            // current level and rebuilds the list.
            liebiao.SetActive(false);
            UpdateNowLvlInfo();
            Updateliebiao();
        }
        private void Updateliebiao()
        {
            // Lists levels up to one past the player's rebirth level, capped at the table size.
            // For example, RebirthLevel 2 with 5 rows gives 3 entries.
            int length = Mathf.Min(MeVo.instance.RebirthLevel + 1, SysRoleRebirthNum);

            resect = true;
            for (int i = 1; i <= length; i++)
            {
                // Entries are found by name, so reopening the view reuses existing entries and
                // only adds new ones for newly reached levels.
                GameObject itemobj = liebiaoGrid.FindChild(i.ToString());
                // The loop variable i is shared by every pass of a for loop, so the toggle
                // callback captures this per-pass copy. Each entry then selects its own level.
                int MaskCount = i;
                if (itemobj == null)
                {
                    itemobj = NGUITools.AddChild(liebiaoGrid.gameObject, liebiaoItem);
                    itemobj.name = i.ToString();
                }
                SysRoleRebirthVo SunwukongVo = BaseDataMgr.instance.GetDataById<SysRoleRebirthVo>((uint)i);
                itemobj.FindInChild<UILabel>("select/Label").text = SunwukongVo.name;
                itemobj.FindInChild<UILabel>("bg/Label").text = SunwukongVo.name;
                itemobj.GetComponent<UIToggle>().onStateChange = o =>
                {
                    // The callback also fires when the toggle turns off. Only the selected state
                    // changes level.
                    if (o)
                    {
                        MaskLvl = (byte)MaskCount;
                        UpdateNowLvlInfo();
                        liebiao.SetActive(false);
                        modelDisplay.SetActive(true);
                    }
                };
            }
        }
        public override void RegisterUpdateHandler()
        {
            // Both models feed the same handler. RegisterUpdateHandler and CancelUpdateHandler
            // must stay symmetric so the subscriptions are not left behind or doubled.
            Singleton<RebornMaskMode>.Instance.dataUpdated += DataUpdated;
            Singleton<GoodsMode>.Instance.dataUpdated += DataUpdated;
        }
        public override void CancelUpdateHandler()
        {
            Singleton<RebornMaskMode>.Instance.dataUpdated -= DataUpdated;
            Singleton<GoodsMode>.Instance.dataUpdated -= DataUpdated;
        }
        public override void DataUpdated(object sender, int code)
        {
            if (sender == Singleton<RebornMaskMode>.Instance)
            {
                // UPDATE_CODE_1 and UPDATE_CODE_4 cause a full redraw of the current level.
                // UPDATE_CODE_3 only drives the auto-feed loop.
                if (code == Singleton<RebornMaskMode>.Instance.UPDATE_CODE_1 || code == Singleton<RebornMaskMode>.Instance.UPDATE_CODE_4)
                {
                    UpdateNowLvlInfo();
                }
                else if (code == Singleton<RebornMaskMode>.Instance.UPDATE_CODE_3)
                {
                    if (autojj == true)
                    {
                        // Auto-feed goes on only while the level's info exists, the bag holds at
                        // least cost[1] of item cost[0], and at least one attribute has not yet
                        // reached its max.
                        PCustomDataType.PRebirthMask currlvlinfo = Singleton<RebornMaskMode>.Instance.RebirthMaskInfoList.Find(b => b.lvl == MaskLvl);
                        SysRoleRebirthVo NowLvlVo = BaseDataMgr.instance.GetDataById<SysRoleRebirthVo>(MaskLvl);
                        int costCount = Singleton<GoodsMode>.Instance.getGoodsCountInBag(NowLvlVo.cost[0], -1);
                        if (currlvlinfo != null && costCount >= NowLvlVo.cost[1])
                        {
                            bool isExistNoLvlMaxZhi = false;
                            foreach (var item in currlvlinfo.attr)
                            {
                                if (item.value != item.max)
                                {
                                    isExistNoLvlMaxZhi = true;
                                    break;
                                }
                            }
                            // When every attribute equals its max, or materials run out, no
                            // further request is sent and the button label reverts.
                            if (isExistNoLvlMaxZhi == true)
                            {
                                Singleton<RebornMaskControl>.Instance.RequestRebirthMaskFeedMsg(MaskLvl, 0);
                            }
                            else
                            {
                                btn_allfeed.label.text = LanguageManager.GetWord("RebornMaskView_400");
                            }
                        }
                        else
                        {
                            btn_allfeed.label.text = LanguageManager.GetWord("RebornMaskView_400");
                        }
                    }
                }
            }
            else if (sender == Singleton<GoodsMode>.Instance)
            {
                // A bag change only refreshes the material counter. For example, 3 held with
                // cost[1] = 5 shows a red "3/" followed by "5", and 5 or more shows green.
                if (code == Singleton<GoodsMode>.Instance.UPDATE_GOODS)
                {
                    SysRoleRebirthVo NowLvlVo = BaseDataMgr.instance.GetDataById<SysRoleRebirthVo>(MaskLvl);
                    int costCount = Singleton<GoodsMode>.Instance.getGoodsCountInBag(NowLvlVo.cost[0], -1);
                    if (costCount >= NowLvlVo.cost[1])
                    {
                        lab_num.text = ColorConst.GreenText(costCount + "/") + ColorConst.Color1Text(NowLvlVo.cost[1] + "");
                    }
                    else
                    {
                        lab_num.text = ColorConst.Red2Text(costCount + "/") + ColorConst.Color1Text(NowLvlVo.cost[1] + "");
                    }
                }
            }
        }

        /// <summary>
        /// Redraws everything for MaskLvl. A level with no info or state 0 shows soul collection;
        /// any other state shows cultivation. It ends by choosing which arrow buttons to show.
        /// </summary>
        private void UpdateNowLvlInfo()
        {
            // Model only starts a new load when MaskLvl differs from the last level it loaded.
            Model();
            PCustomDataType.PRebirthMask currlvlinfo = Singleton<RebornMaskMode>.Instance.RebirthMaskInfoList.Find(o => o.lvl == MaskLvl);
            SysRoleRebirthVo NowLvlVo = BaseDataMgr.instance.GetDataById<SysRoleRebirthVo>(MaskLvl);
            lab_name.text = ColorConst.Color1Text(NowLvlVo.name);
            if (currlvlinfo == null || currlvlinfo.state == 0)
            {
                NGUITools.SetActive(lab_zhanli, false);
                maskPeiYang.SetActive(false);
                soulCollect.SetActive(true);
                // Fills one slot per required chip. The soul grid therefore needs at least
                // need.Length children.
                for (int i = 0; i < NowLvlVo.need.Length; i++)
                {
                    soulList[i].atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon1");
                    // This name is what the slot click handler later parses as the item id.
                    soulList[i].name = NowLvlVo.need[i].ToString();
                    if (currlvlinfo != null && currlvlinfo.chipList.Contains(NowLvlVo.need[i]))
                    {
                        SysItemVo itemInfo = BaseDataMgr.instance.GetDataById<SysItemVo>(NowLvlVo.need[i]);
                        soulList[i].spriteName = itemInfo.icon.ToString();
                        soulList[i].IsGray = false;
                    }
                    else
                    {
                        SysItemVo itemInfo = BaseDataMgr.instance.GetDataById<SysItemVo>(NowLvlVo.need[i]);
                        soulList[i].spriteName = itemInfo.icon.ToString();
                        soulList[i].IsGray = true;
                    }
                }
                // Activation is allowed only when the number of collected chips equals the number
                // of required chips.
                btn_juhun.isEnabled = (currlvlinfo != null && currlvlinfo.chipList.Count == NowLvlVo.need.Length) ? true : false;
            }
            else
            {
                NGUITools.SetActive(lab_zhanli, true);
                maskPeiYang.SetActive(true);
                soulCollect.SetActive(false);
                List<PCustomDataType.PRebirthMaskAttr> attrlist = currlvlinfo.attr;
                Dictionary<PropertyConst, int> proList = new Dictionary<PropertyConst, int>();
                // Attribute rows past the end of the server list are hidden. Shown rows also feed
                // the fight-power calculation.
                for (int i = 0; i < attrsname.Count; i++)
                {
                    if (attrlist.Count > i)
                    {
                        attrsname[i].text = PlayerConst.getPropertyNameById((PropertyConst)attrlist[i].type) + "：";
                        // The cast to float avoids integer division. For example, value 30 with
                        // max 120 sets the slider to 0.25.
                        attrsSlider[i].value = (float)attrlist[i].value / attrlist[i].max;
                        attrsSliderTxt[i].text = attrlist[i].value + "/" + attrlist[i].max;
                        attrsname[i].gameObject.SetActive(true);
                        // Adding the same property type twice to proList would throw, so the list
                        // is assumed to hold each type once.
                        proList.Add((PropertyConst)(int)attrlist[i].type, (int)attrlist[i].value);
                    }
                    else
                    {
                        attrsname[i].gameObject.SetActive(false);
                    }
                }
                float fight = GoodsConst.CalcFightPoint(proList, VoUtils.getAttType(MeVo.instance.job), MeVo.instance.Level);
                lab_zhanli.text = LanguageManager.GetWord("RebornMaskView_600") + (int)fight;
                // The cost icon comes from item cost[0]. The counter compares its bag count
                // against cost[1].
                SysItemVo itemInfo = BaseDataMgr.instance.GetDataById<SysItemVo>(NowLvlVo.cost[0]);
                icon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
                icon.spriteName = itemInfo.icon.ToString();
                int costCount = Singleton<GoodsMode>.Instance.getGoodsCountInBag(NowLvlVo.cost[0], -1);
                if (costCount >= NowLvlVo.cost[1])
                {
                    lab_num.text = ColorConst.GreenText(costCount + "/") + ColorConst.Color1Text(NowLvlVo.cost[1] + "");
                }
                else
                {
                    lab_num.text = ColorConst.Red2Text(costCount + "/") + ColorConst.Color1Text(NowLvlVo.cost[1] + "");
                }
            }
            // The top level the arrows allow, using the same formula as the list length in
            // Updateliebiao.
            int MaxRebornIndex = Mathf.Min(MeVo.instance.RebirthLevel + 1, SysRoleRebirthNum);
            // At level 1 the left arrow is hidden. The right arrow appears only if the server has
            // info for level 1.
            if (MaskLvl == 1)
            {
                btn_left.SetActive(false);
                btn_right.SetActive(currlvlinfo != null);
            }
            else if (MaskLvl == MaxRebornIndex)
            {
                btn_left.SetActive(true);
                btn_right.SetActive(false);
            }
            else
            {
                btn_left.SetActive(true);
                btn_right.SetActive(true);
            }
        }
        /// <summary>
        /// A single feed also cancels auto-feed. With too few materials, it opens the guide for
        /// getting the cost item instead of sending a request.
        /// </summary>
        private void OnBtnFeedClick(GameObject obj)
        {
            autojj = false;
            btn_allfeed.label.text = LanguageManager.GetWord("RebornMaskView_400");
            PCustomDataType.PRebirthMask currlvlinfo = Singleton<RebornMaskMode>.Instance.RebirthMaskInfoList.Find(b => b.lvl == MaskLvl);
            SysRoleRebirthVo NowLvlVo = BaseDataMgr.instance.GetDataById<SysRoleRebirthVo>(MaskLvl);
            int costCount = Singleton<GoodsMode>.Instance.getGoodsCountInBag(NowLvlVo.cost[0], -1);
            if (costCount >= NowLvlVo.cost[1])
            {
                Singleton<RebornMaskControl>.Instance.RequestRebirthMaskFeedMsg(MaskLvl, 0);
            }
            else
            {
                Singleton<GoodsGuideToGetView>.Instance.OpenTheView(NowLvlVo.cost[0]);
            }
        }
        /// <summary>
        /// Toggles auto-feed when materials are enough. Turning it on sends the first request here;
        /// later requests are chained from DataUpdated on UPDATE_CODE_3.
        /// </summary>
        private void OnBtnAllFeedClick(GameObject obj)
        {
            PCustomDataType.PRebirthMask currlvlinfo = Singleton<RebornMaskMode>.Instance.RebirthMaskInfoList.Find(b => b.lvl == MaskLvl);
            SysRoleRebirthVo NowLvlVo = BaseDataMgr.instance.GetDataById<SysRoleRebirthVo>(MaskLvl);
            int costCount = Singleton<GoodsMode>.Instance.getGoodsCountInBag(NowLvlVo.cost[0], -1);
            if (costCount >= NowLvlVo.cost[1])
            {
                autojj = !autojj;
                if(autojj == true)
                {
                    Singleton<RebornMaskControl>.Instance.RequestRebirthMaskFeedMsg(MaskLvl, 0);
                    btn_allfeed.label.text = LanguageManager.GetWord("RebornMaskView_500");
                }
                else
                {
                    btn_allfeed.label.text = LanguageManager.GetWord("RebornMaskView_400");
                }
            }
            else
            {
                Singleton<GoodsGuideToGetView>.Instance.OpenTheView(NowLvlVo.cost[0]);
            }
        }
        /// <summary>
        /// The level whose model was last requested. 0 means none, and HandleBeforeCloseView resets
        /// it so the next opening loads again.
        /// </summary>
        private byte MaskIdIndex;
        /// <summary>
        /// Starts an async load of the model and its mapping for MaskLvl, skipping the load if that
        /// level was already requested.
        /// </summary>
        private void Model()
        {
            if (MaskIdIndex != MaskLvl)
            {
                MaskIdIndex = MaskLvl;
                var sampleUrl = DisplayCreater.getMaskModelUrl(MaskLvl);
                var mappingUrl = DisplayCreater.getMaskMappingUrl(MaskLvl);
                BatchLoader.LoadUnit(sampleUrl, mappingUrl, LoadModelCallBack);
            }
        }

        private void LoadModelCallBack(GameObject obj)
        {
            // The load may finish after the view has closed. In that case the new object is
            // destroyed rather than left in the scene.
            if (!IsOpened)
            {
                GameObject.Destroy(obj);
                return;
            }
            // Replaces any previous model, so at most one model sits under modelContainer.
            if (modelDisplay != null)
            {
                GameObject.Destroy(modelDisplay);
            }
            SysRoleRebirthVo SunwukongVo = BaseDataMgr.instance.GetDataById<SysRoleRebirthVo>(MaskLvl);
            modelDisplay = obj;
            obj.transform.parent = modelContainer.transform;
            // Height, rotation angles and uniform scale all come from the rebirth table row for
            // the current MaskLvl.
            obj.transform.localPosition = new Vector3(0f, SunwukongVo.model_hight, 0f);
            obj.transform.localRotation = Quaternion.Euler(SunwukongVo.show_angle[0], SunwukongVo.show_angle[1], SunwukongVo.show_angle[2]);
            obj.transform.localScale = new Vector3(SunwukongVo.model_ratio, SunwukongVo.model_ratio, SunwukongVo.model_ratio);
            if (obj.GetComponent<BoxCollider>() != null)
            {
                obj.GetComponent<BoxCollider>().enabled = false;
            }
            // Moves the whole model hierarchy onto the "Mode" layer.
            NGUITools.SetLayer(obj, LayerMask.NameToLayer("Mode"));
        }

        /// <summary>
        /// Lets other code stop auto-feed. btn_allfeed is null until Init has run, hence the check.
        /// </summary>
        public void CloseSomeThing()
        {
            autojj = false;
            if(btn_allfeed != null)
            {
                btn_allfeed.label.text = LanguageManager.GetWord("RebornMaskView_400");
            }
        }

        /// <summary>
        /// Destroys the model and resets the load marker and auto-feed, so a later opening starts
        /// clean.
        /// </summary>
        protected override void HandleBeforeCloseView()
        {
            if (modelDisplay != null)
            {
                GameObject.Destroy(modelDisplay);
            }
            MaskIdIndex = 0;
            autojj = false;
            btn_allfeed.label.text = LanguageManager.GetWord("RebornMaskView_400");
        }

        public override bool IsShowMoney { get { return true; } }
        public override ViewLayer layerType { get { return ViewLayer.NoneLayer; } }

        /// <summary>
        /// Shows the description of a chip collected at the current level. widgetindex becomes the
        /// chip's last position in chipList plus one.
        /// </summary>
        private void OnWidgetClick(GameObject obj)
        {
            uint goodsId = uint.Parse(obj.name);
            PCustomDataType.PRebirthMask PRebirthMask = Singleton<RebornMaskMode>.Instance.RebirthMaskInfoList.Find(r => r.lvl == MaskLvl);
            SysRoleRebirthVo NowLvlVo = BaseDataMgr.instance.GetDataById<SysRoleRebirthVo>(MaskLvl);
            SysItemVo itemInfo = BaseDataMgr.instance.GetDataById<SysItemVo>(goodsId);

            if (PRebirthMask != null && PRebirthMask.chipList.Contains(goodsId))
            {
                int widgetindex = 0;
                for (int i = 0; i < PRebirthMask.chipList.Count; i++)
                {
                    if(PRebirthMask.chipList[i] == goodsId)
                    {
                        widgetindex = i + 1;
                    }
                }
                lab_introduce.text = itemInfo.desc;

                // For example, a chip at chipList index 6 gives widgetindex 7, so the background
                // is mirrored on x. Positions 1 to 5 keep the normal orientation.
                if(widgetindex > 5)
                {
                    lab_introduce.gameObject.FindChild("bg").transform.localScale = new Vector3(-1f, 1f, 1f);
                }
                else
                {
                    lab_introduce.gameObject.FindChild("bg").transform.localScale = new Vector3(1f, 1f, 1f);
                }
                lab_introduce.SetActive(true);
                lab_task.SetActive(false);
            }
            else
            {
                TaskVo taskVo = Singleton<TaskModel>.Instance.GetDoingTaskList().Find(t => t.type == TaskType.RebornMask);
            }
        }
    }
}
