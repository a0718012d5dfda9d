/*
 * Shows a seven-day login reward panel: a strip of seven day slots, each with that day's first
 * reward, plus a detail area for the selected day with its four rewards, a rotatable 3D preview or
 * title sprite, and a claim button, countdown or claimed mark. Init builds the strip once from the
 * SysGiftVo table, indexing each gift's goods by the player's job minus one. Switching a day
 * toggle on calls UpdateInfo, which records selectId and starts a model load whose callback places
 * the result. Progress is read from ActivityMode.Day and ActivityMode.Status. When the view opens,
 * or ActivityMode raises dataUpdated with code 2, a toggle is switched on after 0.04 s, and that
 * toggle then drives UpdateInfo.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using com.game.data;
using com.game.module.test;
using com.game.manager;
using com.game.vo;
using com.game.Public.UICommon;
using com.game.utils;
using com.game.module.effect;
using Com.Game.Module.Manager;
using Com.Game.Module.Role;
using Com.Game.Module.CommonNewItemsAlert;

namespace Com.Game.Module.Activity
{
    public class LoginSevenDayView : BaseView<LoginSevenDayView>
    {
        private UILabel lab_day;//赠送第几天物品
        private UILabel lab_name;//物品名称
        private UILabel lab_desc;//赠送物品描述
        private UILabel lab_btn;
        private UILabel lab_time;

        private UILabel lab_fight;//战力值
        
        private Button btn_get;
        private Button btn_close;
        private GameObject model;
        
        private GameObject grid_day;//星期
        private GameObject grid_reward;
        private UISprite have;
        private UISprite spr_title;

        /// <summary>
        /// Gift rows in table order, indexed 0 to 6 for days 1 to 7; Init and UpdateInfo index it
        /// directly, so the table needs at least seven rows.
        /// </summary>
        private List<SysGiftVo> giftList;

        private SpinWithMouse spin;

        private DateTime nowTime;

        /// <summary>
        /// One-based day number of the selected slot, compared with ActivityMode.Day and Status and
        /// sent in ApplyAward.
        /// </summary>
        private byte selectId = 1;//请求的id
        /// <summary>
        /// The four reward containers last filled by UpdateInfo, handed to the new-items alert when
        /// code is 2.
        /// </summary>
        private List<ItemContainer> GetList = new List<ItemContainer>();

        #region 加载模型

        protected override void Init()
        {
            lab_fight = this.FindInChild<UILabel>("fight");
            grid_day = FindChild("top/grid");
            grid_reward = FindChild("grid");
            lab_day = this.FindInChild<UILabel>("desc/day");
            lab_desc = this.FindInChild<UILabel>("desc/desc");
            btn_get = this.FindInChild<Button>("btn_get");
            lab_btn = btn_get.FindInChild<UILabel>("label");
            btn_get.onClick = GetOnClick;
            btn_close = this.FindInChild<Button>("btn_close");
            btn_close.onClick = go => { bok(); };
            model = FindChild("model");
            spin = this.FindInChild<SpinWithMouse>("model");
            have = this.FindInChild<UISprite>("have");
            lab_time = this.FindInChild<UILabel>("time");
            spr_title = this.FindInChild<UISprite>("title");
            NGUITools.SetActive(spr_title, false);
            //创建物品
            giftList = BaseDataMgr.instance.GetDataListByType<SysGiftVo>();
            // Strip children are named "0" to "6", so the loop index is both the gift index and
            // the child name; the day number is i + 1.
            for (byte i = 0; i < 7; i++)
            {
                ItemContainer gridItem = NGUITools.AddMissingComponent<ItemContainer>(NGUITools.FindChild(grid_day, i.ToString()));
                gridItem.initContainer();
                // goods[job - 1] holds this job's reward list, and each entry is [goods id,
                // count]; the strip shows only the first entry.
                gridItem.setGoods(giftList[i].goods[MeVo.instance.job - 1][0][0], 0, true);
                gridItem.setItemCount(giftList[i].goods[MeVo.instance.job - 1][0][1]);
                gridItem.GetComponent<BoxCollider>().enabled = false;
                gridItem.updateGoodsSprite();
                // Every day toggle shares OnStateChange, which finds the day from the toggle's
                // parent name.
                NGUITools.FindInChild<UIToggle>(grid_day, i + "/select").onStateChange = OnStateChange;
                NGUITools.FindInChild<UILabel>(grid_day, i + "/day").text = LanguageManager.GetWord("LoginSevenDayView_100") + giftList[i].words[0][0] + LanguageManager.GetWord("LoginSevenDayView_200");
                lab_name = NGUITools.FindInChild<UILabel>(grid_day, i + "/name");
                // The name colour index is the goods colour minus one, so colour 1 uses
                // ColorUtils.colors[0].
                if (gridItem.IsEquip)
                {
                    lab_name.text = gridItem.EquipVo.name;
                    lab_name.color = ColorUtils.colors[gridItem.EquipVo.color - 1];
                }
                else
                {

                    lab_name.text = gridItem.ItemVo.name;
                    lab_name.color = ColorUtils.colors[gridItem.ItemVo.color - 1];
                }
                // A claimed day (its number in Status) hides the name and shows the "have" mark
                // instead.
                NGUITools.SetActive(lab_name, !Singleton<ActivityMode>.Instance.Status.Contains((byte)(i + 1)));
                NGUITools.SetActive(NGUITools.FindInChild<UISprite>(grid_day, i + "/have"), Singleton<ActivityMode>.Instance.Status.Contains((byte)(i + 1)));
            }
        }

        private void GetOnClick(GameObject go)
        {
            // Only a day that has been reached (selectId <= Day) and is not yet in Status is sent
            // to ActivityMode as a claim.
            if (selectId > Singleton<ActivityMode>.Instance.Day || Singleton<ActivityMode>.Instance.Status.Contains(selectId)) return;
            Singleton<ActivityMode>.Instance.ApplyAward(selectId);
        }

        private void OnStateChange(bool bo)
        {
            // Toggles also fire when switched off; only the one being switched on updates the
            // detail area, and its parent name is parsed as the zero-based index.
            if (bo)
                UpdateInfo(int.Parse(UIToggle.current.gameObject.transform.parent.name));
        }

        SysItemVo itemVo;
        SysEquipVo equipVo;
        private void UpdateInfo(int currentId, int code = 0)
        {
            // currentId is zero-based and selectId one-based, so index 2 stores day 3.
            selectId = (byte)(currentId + 1);
            lab_day.text = "[i]" + giftList[currentId].words[0][0] + "[/i]";
            lab_desc.text = "[i]" + giftList[currentId].words[1][0] + "![/i]";

            // The first goods id is looked up as an item first; if that lookup returns null, it is
            // read as equipment.
            itemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(giftList[currentId].goods[MeVo.instance.job - 1][0][0]);
            if (itemVo != null)
            {
                NGUITools.FindInChild<UILabel>(model, "day").text = itemVo.name;
                NGUITools.FindInChild<UILabel>(model, "day").color = ColorUtils.colors[itemVo.color - 1];
            }
            else
            {
                equipVo = BaseDataMgr.instance.GetDataById<SysEquipVo>(giftList[currentId].goods[MeVo.instance.job - 1][0][0]);
                NGUITools.FindInChild<UILabel>(model, "day").text = equipVo.name;
                NGUITools.FindInChild<UILabel>(model, "day").color = ColorUtils.colors[equipVo.color - 1];
            }
            btn_get.InitView();
            // Three states: reached and unclaimed shows the button; a later day shows a countdown
            // or nothing; otherwise the day is claimed and the "have" mark shows.
            if (selectId <= Singleton<ActivityMode>.Instance.Day && !Singleton<ActivityMode>.Instance.Status.Contains(selectId))
            {
                btn_get.SetActive(true);
                NGUITools.SetActive(have, false);
                NGUITools.SetActive(lab_time, false);
            }
            else if (selectId > Singleton<ActivityMode>.Instance.Day)
            {
                // Only the day right after the current one gets a countdown; days further ahead
                // show nothing.
                if (selectId - Singleton<ActivityMode>.Instance.Day == 1)//仅仅次天开放
                {
                    // Moves the time forward to the next midnight, keeping seconds: at 14:35,
                    // adding 23 - 14 = 9 hours gives 23:35, then 60 - 35 = 25 minutes gives 00:00.
                    nowTime = DateTime.Now.AddHours(23 - DateTime.Now.Hour);

                    nowTime = nowTime.AddMinutes(60 - DateTime.Now.Minute);
                    NGUITools.SetActive(have, false);
                    btn_get.SetActive(false);
                    NGUITools.SetActive(lab_time, true);
                    // The remaining seconds are the midnight timestamp minus the current
                    // timestamp, formatted by TimeUtil.GetTimeHhmm2.
                    lab_time.text = TimeUtil.GetTimeHhmm2(Convert.ToUInt32(TimeUtil.ConvertDateTimeInt(nowTime) - TimeUtil.GetTimeStamp())).ToString();
                }
                else
                {  //其他时间开放
                    NGUITools.SetActive(lab_time, false);
                    btn_get.SetActive(false);
                    NGUITools.SetActive(lab_time, false);
                    NGUITools.SetActive(have, false);
                }

            }
            else
            {
                NGUITools.SetActive(lab_time, false);
                btn_get.SetActive(false);
                NGUITools.SetActive(have, true);
                // The claimed mark is resized to 127 by 57 in this state.
                have.SetDimensions(127, 57);
            }
            // Refreshes name and claimed marks for all seven slots, because Status may have
            // changed since Init.
            for (var i = 0; i < 7; i++)
            {

                NGUITools.SetActive(NGUITools.FindInChild<UILabel>(grid_day, i + "/name"), !Singleton<ActivityMode>.Instance.Status.Contains((byte)(i + 1)));
                NGUITools.SetActive(NGUITools.FindInChild<UISprite>(grid_day, i + "/have"), Singleton<ActivityMode>.Instance.Status.Contains((byte)(i + 1)));
            }
            GetList.Clear();
            // Fills the four reward slots from goods[job - 1][0] to [3], so each job's list needs
            // at least four entries.
            for (var i = 0; i < 4; i++)
            {
                ItemContainer gridItem = NGUITools.AddMissingComponent<ItemContainer>(NGUITools.FindChild(grid_reward, i.ToString()));
                gridItem.initContainer();
                gridItem.setGoods(giftList[currentId].goods[MeVo.instance.job - 1][i][0], 0, true);
                gridItem.setItemCount(giftList[currentId].goods[MeVo.instance.job - 1][i][1]);
                gridItem.updateGoodsSprite();

                GetList.Add(gridItem);
            }
            // With code 2, the just-filled rewards are shown in the new-items alert and the next
            // day is selected; child selectId is the next day because children are zero-based. Any
            // other code shows the power value and the preview.
            if (code == 2)
            {
                Singleton<CommonNewItemsAlertView>.Instance.setGoodsList(GetList);
                Singleton<CommonNewItemsAlertView>.Instance.addComplete(3);
                if (selectId < 7)
                    this.FindInChild<UIToggle>("top/grid/" + selectId + "/select").value = true;
            }
            else
            {

                if (giftList[currentId].power_num == 0)
                    NGUITools.SetActive(lab_fight, false);
                else
                {
                    NGUITools.SetActive(lab_fight, true);
                    lab_fight.text = giftList[currentId].power_num.ToString();
                }
                // mode_type picks the preview kind, and model[job - 1] gives the id for the
                // player's job.
                CreatModel(giftList[currentId].mode_type, giftList[currentId].model[MeVo.instance.job - 1]);
            }
        }

        SysGiftVo vo;
        GameObject modelDisplay;
        RoleDisplay roleModel;
        string mappingUrl;
        void CreatModel(uint modelType, uint modelId)
        {
            NGUITools.SetActive(spr_title, false);
            // The previous preview is destroyed first, so only one loaded object sits under the
            // model node.
            if (modelDisplay != null)
            {
                UnityEngine.GameObject.Destroy(modelDisplay);
                modelDisplay = null;
            }
            if (roleModel != null)
                roleModel = null;
            // Types 1, 2, 4, 3 and 8 load bundles through BatchLoader, type 5 builds a role
            // wearing the clothing id, and type 9 shows a title sprite with no load; any other
            // type shows nothing.
            switch (modelType)
            {
                case 1://宠物
                case 2://坐骑
                case 4://伙伴
                    mappingUrl = "Model/Monster/" + modelId + "/FBX/Materials/" + modelId + "00.assetbundle";
                    BatchLoader.LoadUnit("Model/Monster/" + modelId + "/Model/" + modelId + ".assetbundle", mappingUrl, LoadModelCallBack);
                    break;
                case 3://翅膀
                    SysWardrobeVo wadrobeVo = BaseDataMgr.instance.GetDataById<SysWardrobeVo>(modelId);
                    // A wing uses a separate material bundle only when its wardrobe print is above
                    // zero; otherwise a null mapping is passed.
                    if (wadrobeVo.print > 0)
                        mappingUrl = "Model/wing/" + modelId + "/FBX/Materials/" + wadrobeVo.print + ".assetbundle";
                    else
                        mappingUrl = null;
                    BatchLoader.LoadUnit("Model/wing/" + modelId + "/Model/" + modelId + ".assetbundle", mappingUrl, LoadModelCallBack);
                    break;
                case 5://衣服
                    roleModel = new RoleDisplay();
                    roleModel.CreateRole(MeVo.instance.job, 0, 0, modelId, 0, 0, 0, LoadModelCallBack, 2, true);
                    break;
                case 8://特效
                    BatchLoader.LoadUnit("Effect/UI/" + modelId + ".assetbundle", null, LoadModelCallBack);
                    break;
                case 9://标题
                    NGUITools.SetActive(spr_title, true);
                    spr_title.atlas = Singleton<AtlasManager>.Instance.GetAtlas("TitleIcon");
                    spr_title.spriteName = modelId.ToString();
                    break;
            }
        }

        void LoadModelCallBack(GameObject obj)
        {
            // A load that ends after the view closed, or while a title sprite is showing, is
            // destroyed instead of displayed.
            if (!IsOpened || spr_title.gameObject.activeSelf)
            {
                GameObject.Destroy(obj);
                return;
            }
            // Placement comes from the gift of the currently selected day, not the one that
            // started the load.
            vo = giftList[selectId - 1];
            if (modelDisplay != null)
                UnityEngine.GameObject.Destroy(modelDisplay);
            modelDisplay = obj;
            spin.target = modelDisplay.transform;
            obj.transform.parent = model.transform;
            // model_hight lifts the object, show_angle holds Euler angles in degrees, and
            // model_ratio scales all three axes.
            obj.transform.localPosition = new Vector3(0, vo.model_hight);
            obj.transform.localRotation = Quaternion.Euler(vo.show_angle[0], vo.show_angle[1], vo.show_angle[2]);
            obj.transform.localScale = new Vector3(vo.model_ratio, vo.model_ratio, vo.model_ratio);
            if (obj.GetComponent<BoxCollider>() != null)
                obj.GetComponent<BoxCollider>().enabled = false;
            if (roleModel != null && roleModel.GoCloth != null && roleModel.GoCloth.GetComponent<BoxCollider>() != null)
                roleModel.GoCloth.GetComponent<BoxCollider>().enabled = false;
            // Effect previews get a 1.5 by 1.5 collider added; colliders on other previews, and on
            // role clothing, are disabled.
            if (giftList[selectId - 1].mode_type == 8)
            {
                BoxCollider col = NGUITools.AddMissingComponent<BoxCollider>(obj);
                col.size = new UnityEngine.Vector3(1.5f, 1.5f, 0);
            }
            // Moves the object and its children onto the "Mode" layer.
            NGUITools.SetLayer(obj, LayerMask.NameToLayer("Mode"));
        }

        #endregion

        #region 更新及注册消息
        public override void RegisterUpdateHandler()
        {
            Singleton<ActivityMode>.Instance.dataUpdated += UpdateHandler;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<ActivityMode>.Instance.dataUpdated -= UpdateHandler;
        }

        void UpdateHandler(object sender, int code)
        {
            // Only code 2 changes the selection; other codes are ignored.
            if (code == 2)
            {
                byte day = Singleton<ActivityMode>.Instance.GetOpenDay();
                // When GetOpenDay returns 10, selection follows Day: child index Day is the day
                // after it, and once Day reaches 7 the last gift is shown directly with
                // UpdateInfo(6).
                if (day == 10)
                {
                    if (Singleton<ActivityMode>.Instance.Day < 7)
                    {
                        // Setting the toggle is delayed by 0.04 s, and its state change then calls
                        // UpdateInfo.
                        vp_Timer.In(0.04f, () =>
                        {
                            NGUITools.FindInChild<UIToggle>(grid_day, Singleton<ActivityMode>.Instance.Day + "/select").value = true;
                        });
                    }
                    else
                        UpdateInfo(6);
                }
                else
                {
                    vp_Timer.In(0.04f, () =>
                    {
                        NGUITools.FindInChild<UIToggle>(grid_day, day + "/select").value = true;
                    });
                }

            }
        }
        #endregion


        protected override void HandleBeforeCloseView()
        {
            // Resets the selection to the current day and drops the preview, so a reopened view
            // starts with no leftover model.
            selectId = Singleton<ActivityMode>.Instance.Day;
            GameObject.Destroy(modelDisplay);
            modelDisplay = null;
        }


        protected override void HandleAfterOpenView()
        {
            // Uses the same selection rule as UpdateHandler, so opening the panel lands on the
            // relevant day.
            byte day = Singleton<ActivityMode>.Instance.GetOpenDay();
            if (day == 10)
            {
                if (Singleton<ActivityMode>.Instance.Day < 7)
                    vp_Timer.In(0.04f, () =>
                    {
                        NGUITools.FindInChild<UIToggle>(grid_day, Singleton<ActivityMode>.Instance.Day + "/select").value = true;
                    });
                else
                    UpdateInfo(6);
            }
            else
                vp_Timer.In(0.04f, () =>
                {
                    NGUITools.FindInChild<UIToggle>(grid_day, day + "/select").value = true;
                });
        }

        public override string url
        {
            get
            {
                return "UI/Activity/LoginSevenDayView.assetbundle";
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        void bok()
        {
            CloseView();
        }
    }
}
