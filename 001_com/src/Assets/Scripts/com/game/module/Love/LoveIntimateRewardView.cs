/*
 * Shows the reward ladder for the player's intimacy with their partner. It takes the intimacy
 * value from the partner's friend record, walks the reward configuration list and, for each entry,
 * fills in the item slot (icon or 3D preview, status text, click action) and the progress segment
 * that leads to it. The view opens on its own, or inside a host UIPanel through OpenView(UIPanel),
 * and Init re-parents and re-depths it in that case. It redraws when friend data updates, and a
 * successful claim from LoveMode pops up the goods and marks that entry as claimed. Preview models
 * are cached per reward id and disposed when the view closes.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using com.u3d.bases.display;
using com.u3d.bases.display.character;
using com.game.vo;
using com.game.data;
using com.game.manager;
using com.game.utils;
using com.game.autoroad;
using com.game.Public.core;
using Com.Game.Module.Role;
using Com.Game.Module.Trump;
using Com.Game.Module.Friend;
using Com.Game.Module.Lottery;
using com.game.module.fight.arpg;
using com.game.module.fight.vo;
using com.game.module.fight;
using com.game.consts;
using Com.Game.Module.Tips;
using Com.Game.Module.CommonNewItemsAlert;
using Com.Game.Module.Closet;
using com.game.module.test;

namespace Assets.Scripts.com.game.module.Love
{
    class LoveIntimateRewardView : BaseView<LoveIntimateRewardView>
    {
        private UILabel txtCurIntimate;
        /// <summary>
        /// Intimacy last read by updateIntimate; SetProgress reads it too, so it must be set before
        /// any progress segment is drawn.
        /// </summary>
        private uint intimate = 0;
        /// <summary>
        /// Set to true when RequestDataAndOpenView sends the reward-info request, and set back to
        /// false once the view has opened.
        /// </summary>
        public bool isRequestDataAndOpenView = false;
        /// <summary>
        /// Preview models keyed by reward id. An entry is added before its asynchronous load
        /// finishes (a pet entry holds null until then), so a repeated refresh of the same slot
        /// does not start a second load.
        /// </summary>
        Dictionary<uint, PetDisplay> dicPetMode = new Dictionary<uint,PetDisplay>();
        Dictionary<uint, RoleDisplay> dicRoleMode = new Dictionary<uint,RoleDisplay>();
        /// <summary>
        /// Non-null means embedded mode. OpenView(UIPanel) sets it before the view opens, Init
        /// reads it, and HandleBeforeCloseView clears it so the next plain open is standalone.
        /// </summary>
        private UIPanel parent = null;
        
        public override string url
        {
            get { return "UI/Love/LoveIntimateRewardView.assetbundle"; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }

        public override ViewType viewType
        {
            get { return ViewType.CityView; }
        }

        #region 界面初始化
        protected override void Init()
        {
            Button btnClose = FindInChild<Button>("btn_close");
            btnClose.onClick = delegate(GameObject go)
            {
                this.CloseView();
            };
            
            txtCurIntimate = FindInChild<UILabel>("flower/Label");
            

            // Embedded mode. Child panels are sorted by their own depth and then renumbered just
            // above the host, keeping their relative order. For example, a host at depth 10 with
            // panels at depths 2, 5 and 3 gets 11, 13 and 12. The close button and mask are hidden
            // here.
            if (parent != null)
            {
                
                //overlay模式下用：
                gameObject.transform.parent = parent.transform;
                gameObject.transform.localEulerAngles = Vector3.zero;
                gameObject.transform.localPosition = Vector3.zero;
                gameObject.transform.localScale = Vector3.one;
                
                //设置层级
                UIPanel[] panels = gameObject.GetComponentsInChildren<UIPanel>(true);
                Array.Sort(panels, (UIPanel a, UIPanel b) => { return a.depth.CompareTo(b.depth); });
                for (int i = 0; i < panels.Length; i++)
                {
                    panels[i].depth = parent.depth + i + 1;
                }

                btnClose.SetActive(false);
                FindChild("mask").SetActive(false);
            }

            // The add button closes LoveView and opens FlowerView for the partner id held in MeVo.
            FindInChild<UIWidgetContainer>("flower/add").onClick = delegate(GameObject o)
            {
                Singleton<global::com.game.module.Love.LoveView>.Instance.CloseView();
                Singleton<Assets.Scripts.com.game.module.Flower.FlowerView>.Instance.OpenView(MeVo.instance.loveId);
            };
        }

        #region 界面刷新
        /// <summary>
        /// This only sends the reward-info request and raises the flag; it does not open the view
        /// itself.
        /// </summary>
        public void RequestDataAndOpenView()
        {
            Singleton<LoveControl>.Instance.RequestLoveRewardInfo();
            isRequestDataAndOpenView = true;
        }

        protected override void HandleAfterOpenView()
        {
            isRequestDataAndOpenView = false;
            updateIntimate();
        }

        /// <summary>
        /// 非界面方式打开，嵌入当前界面
        /// </summary>
        /// <param name="parent"></param>
        public void OpenView(UIPanel parent)
        {
            this.parent = parent;
            OpenView();
        }

        /// <summary>
        /// Rebuilds every slot and segment from the current intimacy. curProgress stays -1 until
        /// the first entry whose status is cannotGet, and that entry is drawn with isCurNext. For
        /// example, with statuses geted, canGet, cannotGet and cannotGet for ids 1 to 4, id 3
        /// becomes current: segments before it are full, segment 2 (leading to id 3) is partial and
        /// segment 3 is empty.
        /// </summary>
        private void updateIntimate()
        {
            PCustomDataType.PRelationInfo data = Singleton<FriendMode>.Instance.findFriend(MeVo.instance.loveId);
            // If the partner is not found, intimacy falls back to 0 and a log is uploaded that
            // tells apart "not a friend" from "friend list not loaded yet". A later FriendMode
            // update calls this method again.
            if (data == null)
            {
                if (Singleton<FriendMode>.Instance.IsFriendListInit)
                {
                    DZLog.PushUploadLog(string.Format("恋人({0})不是自己{1}的好友", MeVo.instance.loveId, MeVo.instance.Id));
                }
                else
                {
                    DZLog.PushUploadLog("打开亲密度界面的时候好友列表没返回");
                }
                //游戏启动时有好友列表还没返回呢。先初始化为0，等好友列表返回了再刷新亲密度界面
                intimate = 0;
            }
            else 
            {
                intimate = data.intimate;
            }

            txtCurIntimate.text = string.Format(LanguageManager.GetWord("LoveIntimateRewardView_100"), intimate);

            // The segment name is the entry id minus 1, so entry 1 looks up "progress/0".
            // SetProgress ignores a missing object.
            List<SysLoveRewardVo> listdata = BaseDataMgr.instance.GetDataListByType<SysLoveRewardVo>();

            int curProgress = -1; //当前正在领取的进度ID
            foreach (SysLoveRewardVo vo in listdata)
            {
                LoveMode.GetStatus status = Singleton<LoveMode>.Instance.getRewardGetStatus(vo, intimate);

                if(curProgress == -1 && status == LoveMode.GetStatus.cannotGet)
                {
                    SetRewardItem(vo.id, FindChild("info/" + vo.id), vo, status, true);
                    curProgress = (int)vo.id;
                }
                else
                {
                    SetRewardItem(vo.id, FindChild("info/" + vo.id), vo, status);
                }

                SetProgress(FindChild("progress/" + (vo.id - 1)), vo, curProgress);
            }
        }
        #endregion

        #region 注销界面
        /// <summary>
        /// Disposes every cached model. Null pet entries, whose load is still pending, are skipped.
        /// Clearing both dictionaries lets the next open start fresh loads instead of reusing
        /// disposed displays.
        /// </summary>
        protected override void HandleBeforeCloseView()
        {
            foreach (RoleDisplay mode in dicRoleMode.Values)
            {
                if (mode != null)
                {
                    mode.Dispose();
                }
            }
            dicRoleMode.Clear();
            foreach (PetDisplay pet in dicPetMode.Values)
            {
                if (pet != null)
                {
                    pet.Dispose();
                }
            }
            dicPetMode.Clear();
            parent = null;
        }
        #endregion

        #region 回调函数
        /// <summary>
        /// 注册一些事件监听
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            Singleton<LoveMode>.Instance.dataUpdatedWithParam += DataUpdatedWithParam;
            Singleton<FriendMode>.Instance.dataUpdated += DataUpdated;
        }

        /// <summary>
        /// 反注册一些事件监听
        /// </summary>
        public override void CancelUpdateHandler()
        {
            Singleton<LoveMode>.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;
            Singleton<FriendMode>.Instance.dataUpdated -= DataUpdated;
        }

        /// <summary>
        /// FriendMode codes 12 and 11 both cause a full intimacy refresh. Other senders and codes
        /// only reach the base handler.
        /// </summary>
        public override void DataUpdated(object sender, int code)
        {
            base.DataUpdated(sender, code);
            if (sender == Singleton<FriendMode>.Instance)
            {
                if (code == 12)
                {
                    updateIntimate();
                }
                else if (code == 11)
                {
                    updateIntimate();
                }
            }
        }

        /// <summary>
        /// Handles a successful claim. The parameter is unboxed as a byte reward id, so it must
        /// arrive as a boxed byte. Only the claimed slot is redrawn, as geted; progress segments
        /// are not recomputed.
        /// </summary>
        private void DataUpdatedWithParam(object sender, int code, object param)
        {
            if (sender == Singleton<LoveMode>.Instance && code == LoveMode.UPDATE_INTIMATE_REWARD_SUCCED)
            {
                byte rewardId = (byte)param;
                SysLoveRewardVo sysData = BaseDataMgr.instance.GetDataById<SysLoveRewardVo>(rewardId);

                if (sysData.type == 1)
                {
                    // The reward row is chosen by job when there is more than one row: job 2 with
                    // three rows reads reward[1]. With a single row, reward[0] is used for every
                    // job.
                    uint gid = sysData.reward.Length > 1 ? sysData.reward[MeVo.instance.job-1][0] : sysData.reward[0][0];
                    uint gnum = sysData.reward.Length > 1 ? sysData.reward[MeVo.instance.job-1][1] : sysData.reward[0][1];
                    Singleton<CommonNewItemsAlertView>.Instance.addOneGoods(gid, gnum);
                    Singleton<CommonNewItemsAlertView>.Instance.addComplete(3);
                }

                SetRewardItem(sysData.id, FindChild("info/" + sysData.id), sysData, LoveMode.GetStatus.geted);
            }
        }
        #endregion

        #region 界面内容设置
        /// <summary>
        /// 设置进度条
        /// </summary>
        private void SetProgress(GameObject go, SysLoveRewardVo i,int curProgress)
        {
            if (go == null)
            {
                return;
            }

            if (curProgress == -1 )
            {
                for (int j = 1; j <= 3; j++)
                {
                    NGUITools.FindChild(go, j + "/full").SetActive(true);
                }
            }
            else if (i.id > curProgress)
            {
                for (int j = 1; j <= 3; j++)
                {
                    NGUITools.FindChild(go, j + "/full").SetActive(false);
                }
            }
            else
            {
                SysLoveRewardVo lastData = BaseDataMgr.instance.GetDataById<SysLoveRewardVo>(i.id - 1);
                // With no previous entry in the configuration, the segment is left exactly as it
                // was.
                if(lastData == null)
                {
                    return;
                }
                float progress = (intimate - lastData.intimate) / ((i.intimate - lastData.intimate) * 1.0f);
                progress = Mathf.Max(progress, 0);

                for (int j = 1; j <= 3; j++)
                {
                    NGUITools.FindChild(go, j + "/full").SetActive(progress >= (j/3.0f));
                }
            }
        }

        //设置选项
        private void SetRewardItem(uint id, GameObject go, SysLoveRewardVo sysData, LoveMode.GetStatus status, bool isCurNext = false)
        {
            if (go == null)
            {
                return;
            }

            ItemContainer cicon = NGUITools.AddMissingComponent<ItemContainer>(NGUITools.FindChild(go, "icon/ItemContainer")).initContainer();
            UISprite icon = NGUITools.FindInChild<UISprite>(go, "icon");   //选项图标
            UILabel txt = (UILabel)NGUITools.FindInChild<UILabel>(go, "txt");      //进度文字
            // The claimed tag is looked up from the view root under "tags/" plus the id, not under
            // the slot object.
            UISprite tag = this.FindInChild<UISprite>("tags/" + id);    //领取状态标记
            TweenRotation bg = NGUITools.FindInChild<TweenRotation>(go, "bg");  //背景框

            bg.enabled = status == LoveMode.GetStatus.canGet;
            NGUITools.SetActive(tag, false);
            cicon.SetActive(false);

            // Assigning rather than adding clears any handler left over from a previous status.
            // Only a claimable slot sends the claim request.
            UIWidgetContainer btn = go.GetComponent<UIWidgetContainer>();
            if (status == LoveMode.GetStatus.canGet)
            {
                btn.onClick = delegate { Singleton<LoveControl>.Instance.RequestGetLoveReward((byte)sysData.id); };
            }
            else
            {
                btn.onClick = null;
            }

            if (status == LoveMode.GetStatus.canGet)
            {
                txt.text = string.Format("[09C600]{0}[-]", LanguageManager.GetWord("LoveIntimateRewardView_200"));
            }
            else
            {
                // Color of the locked or claimed text: the current next entry gets its own color,
                // a status equal to 0 gets another, and every other status keeps the default.
                string color = "[ee456d]";
                if (isCurNext)
                {
                    color = "[ff00f0]";
                }
                else if (status == 0)
                {
                    color = "[976969]";
                }

                txt.text = color + string.Format(LanguageManager.GetWord("LoveIntimateRewardView_300"), sysData.intimate, sysData.desc);
            }

            // The sprite is cleared so that a preview model or the item container shows in its
            // place. Types 3, 4 and others set it again below.
            icon.spriteName = string.Empty;
            if (sysData.type == 1)//装备道具
            {
                NGUITools.SetActive(tag, status == LoveMode.GetStatus.geted);

                uint petId = sysData.reward.Length > 1 ? sysData.reward[MeVo.instance.job - 1][0] : sysData.reward[0][0];
                SysItemVo godvo = BaseDataMgr.instance.getGoodsVo(petId);
                if (GoodsConst.isClosetItem(petId))
                {
                    // Closet items are previewed on a role model, with the closet id passed as the
                    // fashion.
                    uint closetId = Singleton<ClosetMode>.Instance.getClosetIdFromItemOhter(BaseDataMgr.instance.GetDataById<SysItemVo>(petId));
                    loadRoleMode(sysData.id, icon.transform, 0, closetId, 0);
                }
                else
                    if (godvo != null && godvo.type == 20 && godvo.subtype == 2)//法宝
                    {
                        // The trump id is the first integer parsed from the item's "other" field.
                        uint trumpid = (uint)StringUtils.GetStringToInt(BaseDataMgr.instance.GetDataById<SysItemVo>(petId).other)[0];
                        loadTrumpModel(sysData.id, icon.transform, trumpid);
                    }
                    else
                    {
                        // Plain goods show in the item container. The container's own tips and
                        // collider are turned off, and a tip handler is added to the slot with +=
                        // only when the reward is not claimable, so the claim click set above is
                        // left alone.
                        cicon.SetActive(true);
                        cicon.setTipsActive(false);
                        cicon.setGoods(petId);
                        cicon.updateGoodsSprite();
                        if (status != LoveMode.GetStatus.canGet)
                        {
                            btn.onClick += delegate(GameObject o)
                            {
                                Singleton<EquiptTipsView>.Instance.OpenViewByVo(cicon.GoodsInfo, EquiptTipsState.NoBtns, PopupRule.B_ManualRule, cicon.gameObject);
                            };
                        }

                        BoxCollider collider = cicon.GetComponent<BoxCollider>();
                        if (collider != null)
                        {
                            collider.enabled = false;
                        }
                    }
            }
            else if (sysData.type == 2)//坐骑
            {
                // Indexing the dictionary right after loadRoleMode works because that method adds
                // the entry before its asynchronous load starts. The mount is changed on the
                // display straight away.
                loadRoleMode(sysData.id, icon.transform, 0, 0, 0, false, true);
                dicRoleMode[sysData.id].ChangeMount(20001, 1);
            }
            else if (sysData.type == 3)//金币
            {
                icon.spriteName = "icon_zh";
                icon.width = icon.height = 60;
            }
            else if (sysData.type == 4) //潜能
            {
                // Once the potential entry is no longer cannotGet, its text is replaced and its
                // click is overwritten: the claim request set above is dropped, and the click
                // instead walks to an NPC and closes LoveView.
                if (status != LoveMode.GetStatus.cannotGet)
                {
                    txt.text = string.Format("[09C600]{0}[-]", LanguageManager.GetWord("LoveIntimateRewardView_400"));
                    btn.onClick = delegate(GameObject o)
                    {
                        AutoRoad.intance.MoveToNpc(100002, false);
                        Singleton<global::com.game.module.Love.LoveView>.Instance.CloseView();
                    };
                }

                icon.spriteName = "icon_hunyan_1";
            }
            else
            {
                icon.spriteName = "icon_hunyan_1";
            }
        }

        /// <summary>
        /// 加载法宝模型
        /// </summary>
        /// <param name="rewardid">配置的一条领取爱情奖励数据的id</param>
        /// <param name="parent"></param>
        /// <param name="petId">法宝Id</param>
        private void loadTrumpModel(uint rewardid, Transform parent,uint petId)
        {
            // Loads a trump preview once per reward id. The callback disposes the display if the
            // view was closed or destroyed in the meantime. Otherwise it stores the display and
            // places it under the slot on the "Mode" layer. The scale is the TrumpView display
            // scale times 0.66666 times model_ratio for the trump's resource grade.
            if(!dicPetMode.ContainsKey(rewardid))
            {
                var trumpVo = TrumpLogic.CreateTrumpVo(petId, 1);
                dicPetMode[rewardid] = null;
                trumpVo.ModelLoadCallBack = delegate(BaseDisplay go)
                {
                    if (gameObject == null || !IsOpened)
                    {
                        go.Dispose();
                        go = null;
                        return;
                    }
                    PetDisplay pet = go as PetDisplay;
                    dicPetMode[rewardid] = pet;
                    float baseScale = TrumpView.ModelDisplayScale(trumpVo.trumpId) * 0.66666f;
                    pet.GoBase.transform.parent = parent;
                    pet.GoBase.transform.localPosition = new Vector3(0, -45, -200);
                    pet.GoBase.transform.localRotation = Quaternion.Euler(pet.GoBase.transform.localRotation.x, (float)trumpVo.SysTrump.show_angle, pet.GoBase.transform.localRotation.z);
                    float scale = trumpVo.SysTrump.model_ratio[trumpVo.resGrade] * baseScale;
                    pet.GoBase.transform.localScale = new Vector3(scale, scale, scale);
                    NGUITools.SetLayer(pet.GoBase, LayerMask.NameToLayer("Mode"));
                    pet.BoxCollider.enabled = false;
                };
                PetDisplay.CreatePet(trumpVo);
            }
        }
        /// <summary>
        /// 加载人物模型
        /// </summary>
        /// <param name="rewardid">配置的一条领取爱情奖励数据的id</param>
        /// <param name="parent"></param>
        /// <param name="WeaponId"></param>
        /// <param name="fashionId"></param>
        /// <param name="wingId"></param>
        /// <param name="showWeapon"></param>
        /// <param name="isMount"></param>
        private void loadRoleMode(uint rewardid,Transform parent, uint WeaponId, uint fashionId, uint wingId, bool showWeapon = false, bool isMount = false)
        {
            // Loads a role preview for the player's job once per reward id. The RoleDisplay is
            // stored before loading, so a close before the callback still disposes it. The mount
            // variant halves the scale from 100 to 50, raises the model, hides every child of the
            // cloth object and turns it to 230 degrees instead of 180. The last argument is 1 when
            // showWeapon is true, otherwise 2.
            if (!dicRoleMode.ContainsKey(rewardid))
            {
                dicRoleMode[rewardid] = new RoleDisplay();
                RoleDisplay roleMode = dicRoleMode[rewardid];
                roleMode.CreateRole(MeVo.instance.job, WeaponId, 0, fashionId, 0, wingId, 0, delegate(GameObject go)
                {
                    if (gameObject == null || !IsOpened)
                    {
                        return;
                    }

                    if (roleMode != null && roleMode.GoBase != null)
                    {
                        roleMode.GoBase.transform.parent = parent;
                        NGUITools.SetLayer(roleMode.GoBase, LayerMask.NameToLayer("Mode"));
                        NGUITools.SetActive(roleMode.GoBase, true);
                        roleMode.GoBase.transform.localPosition = new Vector3(0, 10, -200);
                        roleMode.GoBase.transform.localRotation = Quaternion.AngleAxis(180.0f, Vector3.up);
                        roleMode.GoBase.transform.localScale = Vector3.one * 100;
                        roleMode.GoCloth.GetComponent<BoxCollider>().enabled = false;


                        if (isMount)
                        {
                            roleMode.GoBase.transform.localScale = Vector3.one * 50;
                            roleMode.GoBase.transform.localPosition = new Vector3(0, 25, -200);

                            for (int i = 0; i < roleMode.GoCloth.transform.childCount; i++)
                            {
                                roleMode.GoCloth.transform.GetChild(i).gameObject.SetActive(false);
                            }

                            roleMode.GoBase.transform.localRotation = Quaternion.AngleAxis(230.0f, Vector3.up);
                        }
                    }
                }, showWeapon ? 1 : 2);
            }
        }

        #endregion

        #endregion
    }
}
