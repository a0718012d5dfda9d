/*
 * Shows three material-return entries, indexes 1 to 3 cast to BackMaterialsType (wing, fashion,
 * mount). Each entry shows a reward item, the remaining time, a rotatable preview model of a fixed
 * target and a button whose action depends on the entry's state. HandleAfterOpenView draws all
 * three entries from GoodsSendMode. A data update with code 21 redraws only the entry whose index
 * arrives as the parameter. Preview models are cached per index in dicRoleMode, created once per
 * opening and disposed before the view closes. Init chooses the fashion target from the player's
 * job.
 */
using System.Collections.Generic;
using UnityEngine;
using com.game.manager;
using com.game.vo;
using PCustomDataType;
using com.game.utils;
using com.game.module.test;
using com.game.module.SystemData;
using Com.Game.Module.Role;
using Com.Game.Module.Closet;
using Assets.Scripts.com.game.module.Alchemy.Wing;
using Assets.Scripts.com.game.consts;
using com.game.Public.Message;
using com.game.data;

namespace Com.Game.Module.GoodsSend
{
    public class BackMaterialsView : BaseView<BackMaterialsView>
    {
        /// <summary>
        /// Indexed by job - 1, so job 1 maps to 1007 and job 3 maps to 1009.
        /// </summary>
        private static List<uint> ClosetIdList = new List<uint>() { 1007, 1008, 1009 };

        /// <summary>
        /// Wing growth level used both to pick the previewed wing and to list its attributes.
        /// </summary>
        private static uint WingLv = 20;

        /// <summary>
        /// Static, so it holds whatever the last Init set from the player's job.
        /// </summary>
        private static uint ClosetId = 0;

        /// <summary>
        /// Strength level passed to the base-attribute lookup for the previewed fashion.
        /// </summary>
        private static byte ClosetStren = 7;

        private static uint MountId = 10001;

        /// <summary>
        /// Star count converted to a mount grade for the preview, and also shown in the attribute
        /// text.
        /// </summary>
        private static byte MountStar = 5;

        /// <value>The url.</value>
        public override string url
        {
            get
            {
                return "UI/GoodsSend/BackMaterialsView.assetbundle";
            }
        }

        /// <summary>
        /// 界面层次
        /// </summary>
        /// <value>The type of the layer.</value>
        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }

        public override ViewType viewType
        {
            get
            {
                return ViewType.CityView;
            }
        }

        /// <summary>
        /// 界面是否缓存
        /// </summary>
        /// <value><c>true</c> if this instance is destroy; otherwise, <c>false</c>.</value>
        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        private Button btnClose;

        public bool waitingData = false;

        /// <summary>
        /// Marks the view as waiting and asks GoodsSendControl for data through request3.
        /// </summary>
        public void RequestDataAfterOpenView()
        {
            waitingData = true;

            Singleton<GoodsSendControl>.Instance.request3();
        }

        public override void OpenView()
        {
            // Opening clears any waiting flag left from an earlier request.
            waitingData = false;
            base.OpenView();
        }

        /// <summary>
        /// 数据请求完毕后，初始化界面
        /// </summary>
        protected override void Init()
        {
            btnClose = FindInChild<Button>("btn_close");
            btnClose.onClick = delegate (GameObject e)
            {
                this.CloseView();
            };

            // A job outside 1 to 3 would index past the three-entry list.
            ClosetId = ClosetIdList[MeVo.instance.job - 1];
        }

        /// <summary>
        /// 注册界面需要处理的 数据变化响应函数
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            Singleton<GoodsSendMode>.Instance.dataUpdatedWithParam += DataUpdateWithParam;
        }

        /// <summary>
        /// 取消界面需要处理的 数据变化响应函数
        /// </summary>
        public override void CancelUpdateHandler()
        {
            Singleton<GoodsSendMode>.Instance.dataUpdatedWithParam -= DataUpdateWithParam;
        }

        public void DataUpdateWithParam(object sender, int code, object param)
        {
            if (Singleton<GoodsSendMode>.Instance == sender)
            {
                if (code == 21)
                {
                    byte index = (byte)param;
                    // The entry's child object is found by the index as text, so the children must
                    // be named "1" to "3".
                    SetUI(FindChild(index + ""), index);
                }
            }
        }

        protected override void HandleAfterOpenView()
        {
            for (byte i = 1; i <= 3; ++i)
            {
                // Each index is cast to BackMaterialsType in SetUI, so these three values must
                // match that enum.
                SetUI(FindChild(i + ""), i);
            }
        }

        private void SetUI(GameObject go, byte index)
        {
            BackMaterialsType backType = (BackMaterialsType)index;
            PMaterialBack param = Singleton<GoodsSendMode>.Instance.GetBackInfoByType(backType);
            Button btnGet = NGUITools.FindInChild<Button>(go, "btn_get");
            UILabel desc = NGUITools.FindInChild<UILabel>(go, "desc");
            UILabel progress = NGUITools.FindInChild<UILabel>(go, "progress");
            UILabel attr = NGUITools.FindInChild<UILabel>(go, "attr");
            UILabel time = NGUITools.FindInChild<UILabel>(go, "time");
            ItemContainer reward = NGUITools.AddMissingComponent<ItemContainer>(NGUITools.FindChild(go, "reward")).initContainer();
            
            Transform modelContainer = NGUITools.FindInChild<Transform>(go, "modelContainer");
            SpinWithMouse roleSpin = NGUITools.FindInChild<SpinWithMouse>(go, "roleBg");


            bool hasTimeOut = false;


            // An endTime of 0 shows a fixed text with no countdown and never counts as expired.
            if (param.endTime == 0)
            {
                time.text = "[675446]" + LanguageManager.GetWord("BackMaterialsView_100") + "[-]";
            }
            else
            {
                // Remaining seconds against server time: endTime 1000 with Timestamp 400 shows 600
                // as days and time. Zero or less marks the entry as timed out, and that later
                // disables the button unless the state is 3.
                int endTime = (int)((long)param.endTime - ServerTime.Instance.Timestamp);

                if (endTime > 0)
                {

                    time.text = "[675446]" + string.Format(LanguageManager.GetWord("BackMaterialsView_200"), ("[-]" + TimeUtil.GetTimeDdHhmmss2(endTime)));
                }
                else
                {
                    time.text = "[675446]" + LanguageManager.GetWord("BackMaterialsView_300") + "[-]";

                    hasTimeOut = true;
                }
            }

            // Only the first material entry is shown as the reward.
            reward.setGoods(param.material[0].id);
            reward.SetBind(param.material[0].bind);
            reward.updateGoodsSprite();
            reward.setItemCount(param.material[0].count, false);

                // In state 2 the button sends request4 with this entry's index.
                if (param.state == 2)
                {
                    btnGet.onClick = delegate (GameObject e)
                    {
                        Singleton<GoodsSendControl>.Instance.request4(index);
                    };
                }

                attr.text = string.Empty;
                // Set per type below and captured by the click handlers at draw time, so a change
                // in ownership shows only after the entry is redrawn.
                bool isOwn = true;
                if (backType == BackMaterialsType.wing)
                {
                    SysWingGrowVo wingGrowVo = BaseDataMgr.instance.GetDataById<SysWingGrowVo>(WingLv);
                    // The previewed wing is the one the growth table gives for WingLv, not the
                    // player's current wing.
                    uint wingId = (uint)wingGrowVo.wing;

                    loadRoleMode(index, modelContainer, roleSpin, 0, MeVo.instance.fashionId, wingId);


                    desc.text = LanguageManager.GetWord("BackMaterialsView.100");

                    progress.text = string.Format("[ffffff]{0}[-]", string.Format(LanguageManager.GetWord("BackMaterialsView_400"), param.n));


                    List<PKeyValue> propertyList = Singleton<WingMode>.Instance.GetWingGrowAttrs(WingLv);
                    // One attribute per line, with the name in dark text and the value in white.
                    for (int i = 0; i < propertyList.Count; ++i)
                    {
                        attr.text += "[4e321e]" + VoUtils.RoleAttrFormat1((int)propertyList[i].key, "[-][ffffff]" + propertyList[i].val.ToString() + "[-]") + "\n";
                    }

                    //按钮事件
                    isOwn = Singleton<WingMode>.Instance.GetGrowWingCount() > 0;
                    // In state 1 an owner is sent to a UI guide and the view closes, and anyone
                    // else sees a message naming the wing.
                    if (param.state == 1)
                    {
                        btnGet.onClick = delegate (GameObject e)
                        {
                            if (isOwn)
                            {
                                UIGuideConst.openByUIGuideID(65, null);
                                this.CloseView();
                            }
                            else
                            {
                                MessageManager.Show(string.Format(LanguageManager.GetWord("BackMaterialsView_500"), BaseDataMgr.instance.GetDataById<SysEquipVo>(wingId).name), MessageManager.ShowType.NORMAL);
                            }
                        };
                    }
                }
                else if (backType == BackMaterialsType.fashion)
                {
                    // The job-specific fashion is passed as the fashion id so the model wears it.
                    loadRoleMode(index, modelContainer, roleSpin, 0, ClosetId, 0);
                    SysWardrobeVo sysClosetVo = BaseDataMgr.instance.GetDataById<SysWardrobeVo>(ClosetId);

                    desc.text = LanguageManager.GetWord("BackMaterialsView.101", sysClosetVo.name);

                    progress.text = string.Format("[ffffff]{0}[-]", string.Format(LanguageManager.GetWord("BackMaterialsView_600"), param.n));

                    int attrType = (int)sysClosetVo.att[0];
                    // The value shown comes from the fashion's base attribute at strength
                    // ClosetStren, and its type comes from att[0].
                    uint attrValue = Singleton<ClosetMode>.Instance.GetClosetBaseAttr(ClosetId, ClosetStren);

                    attr.text = "[4e321e]" + VoUtils.RoleAttrFormat1(attrType, "[-][ffffff]" + attrValue.ToString() + "[-]");
                    //按钮事件
                    isOwn = Singleton<ClosetMode>.Instance.IsOwn(ClosetId);
                    if (param.state == 1)
                    {
                        btnGet.onClick = delegate (GameObject e)
                        {
                            if (isOwn)
                            {
                                UIGuideConst.openByUIGuideID(134, null);
                                this.CloseView();
                            }
                            else
                            {
                                MessageManager.Show(string.Format(LanguageManager.GetWord("BackMaterialsView_700"), sysClosetVo.name), MessageManager.ShowType.NORMAL);
                            }
                        };
                    }
                }
                else if (backType == BackMaterialsType.mount)
                {

                    loadRoleMode(index, modelContainer, roleSpin, 0, 0, 0);
                    // The entry is already in dicRoleMode here because loadRoleMode adds it before
                    // the model finishes loading.
                    dicRoleMode[index].ChangeMount(MountId, MountMode.GetGradeFromStar(MountId, MountStar), 0, 0);


                    SysMount sysMount = BaseDataMgr.instance.GetDataById<SysMount>(MountId);

                    desc.text = LanguageManager.GetWord("BackMaterialsView.102", sysMount.name);

                    progress.text = string.Format("[ffffff]{0}[-]", string.Format(LanguageManager.GetWord("BackMaterialsView_800"), param.n));

                    // For the mount, the attribute text states only the star count.
                    attr.text = string.Format(LanguageManager.GetWord("BackMaterialsView_900"), MountStar);
                    //按钮事件
                    isOwn = Singleton<MountMode>.Instance.IsOwn(MountId);
                    if (param.state == 1)
                    {
                        btnGet.onClick = delegate (GameObject e)
                        {
                            if (isOwn)
                            {
                                UIGuideConst.openByUIGuideID(125, null);
                                this.CloseView();
                            }
                            else
                            {
                                MessageManager.Show(string.Format(LanguageManager.GetWord("BackMaterialsView_1000"), sysMount.name), MessageManager.ShowType.NORMAL);
                            }
                        };
                    }
                }
                btnGet.label.text = LanguageManager.GetWord("BackMaterialsView_1100");
                // Progress text is hidden unless the entry is in state 1, owned and not timed out,
                // which also relabels the button.
                NGUITools.SetActive(progress, false);
                // State 3 always disables the button with its own label, whatever the time left.
                if (param.state == 3)
                {
                    btnGet.isEnabled = false;
                    btnGet.label.text = LanguageManager.GetWord("BackMaterialsView_1200");
                }
                else
                {
                    btnGet.isEnabled = !hasTimeOut;
                    if (param.state == 1 && isOwn && !hasTimeOut)
                    {
                        NGUITools.SetActive(progress, true);
                        btnGet.label.text = LanguageManager.GetWord("BackMaterialsView_1300");
                    }
                }
        }

        private void loadRoleMode(uint rewardid, Transform parent, SpinWithMouse spin,
                                      uint WeaponId, uint fashionId, uint wingId, bool showWeapon = false)
        {
            // A model already cached for this index is kept, so redraws after code 21 do not
            // rebuild it.
            if (!dicRoleMode.ContainsKey(rewardid))
            {
                dicRoleMode[rewardid] = new RoleDisplay();
                RoleDisplay roleMode = dicRoleMode[rewardid];
                roleMode.CreateRole(MeVo.instance.job, WeaponId, 0, fashionId, 0, wingId, 0,
                (GameObject go) =>
                {
                    // The model loads after this call returns; if the view was closed or destroyed
                    // in the meantime, the result is not attached.
                    if (this.gameObject == null || !IsOpened)
                        return;

                    if (roleMode != null && roleMode.GoBase != null)
                    {
                        roleMode.GoBase.transform.parent = parent;
                        spin.target = roleMode.GoBase.transform;
                        NGUITools.SetLayer(roleMode.GoBase, LayerMask.NameToLayer("Mode"));
                        NGUITools.SetActive(roleMode.GoBase, true);
                        roleMode.GoBase.transform.localPosition = new Vector3(0, 0, 0);
                        roleMode.GoBase.transform.localRotation = Quaternion.AngleAxis(180, Vector3.up);
                        // Places the model at the container's origin, turned 180 degrees to face
                        // the camera and scaled by 120 in the "Mode" layer. The cloth collider is
                        // off so the model does not catch clicks.
                        roleMode.GoBase.transform.localScale = Vector3.one * 120f;
                        roleMode.GoCloth.GetComponent<BoxCollider>().enabled = false;

                        // In the mount entry, the cloth's child objects are hidden and the model
                        // turns to 230 degrees so the mount is in view.
                        if (rewardid == (byte)BackMaterialsType.mount)
                        {
                            for (int i = 0; i < roleMode.GoCloth.transform.childCount; i++)
                            {
                                roleMode.GoCloth.transform.GetChild(i).gameObject.SetActive(false);
                            }
                            roleMode.GoBase.transform.localRotation = Quaternion.AngleAxis(230, Vector3.up);
                        }
                    }
                }, showWeapon ? 1 : 2);
            }
        }
        protected override void HandleBeforeCloseView()
        {
            foreach (RoleDisplay role in dicRoleMode.Values)
            {
                if (role != null)
                {
                    role.Dispose();
                }

            }
            // Clearing is needed so the next opening builds new models, since loadRoleMode skips
            // indexes already present.
            dicRoleMode.Clear();
        }
        /// <summary>
        /// Keyed by entry index 1 to 3, with one preview model per entry.
        /// </summary>
        private Dictionary<uint, RoleDisplay> dicRoleMode = new Dictionary<uint, RoleDisplay>();
    }

}
