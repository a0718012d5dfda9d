/*
 * Shows three ranked King War players in the slots "top3/1" to "top3/3". Each slot has a name, a
 * fight value, a description label, an action button and a 3D role model. The view uses either a
 * cheer layout or a finals layout, chosen by the type passed to OpenView. Opening the view clears
 * the slots, places them for the layout and sends one of two KingWarControl requests. KingWarMode
 * update codes 17 and 20 redraw every slot, and code 18 refreshes only the cheer text. Models are
 * kept in roleModelArray by rank and disposed when the view closes.
 */
using com.game;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.vo;
using Com.Game.Module.Chat;
using Com.Game.Module.Role;
using com.u3d.bases.display.character;
using PCustomDataType;
using Proto;
using System.Collections.Generic;
using UnityEngine;
using Assets.Scripts.com.game.module.Flower;

namespace Assets.Scripts.com.game.module.KingWar
{
    /// <summary>
    /// 决战天下前三
    /// </summary>
    class KingWarTop3View : BaseView<KingWarTop3View>
    {
        // 说明
        private UILabel txtDesc;

        // 角色容器
        private List<Transform> parentList;

        // 角色模型
        private RoleDisplay[] roleModelArray;

        //是否是决赛
        private KingWarTop3Type type;

        public KingWarTop3View() : base() { }

        #region 重载

        /// <summary>
        /// 界面prefab url
        /// </summary>
        public override string url
        {
            get { return "UI/KingWar/KingWarTop3View.assetbundle"; }
        }

        /// <summary>
        /// 界面显示类型
        /// </summary>
        public override ViewType viewType
        {
            get { return ViewType.CityView; }
        }

        /// <summary>
        /// 界面层次
        /// </summary>
        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        /// <summary>
        /// 界面销毁模式
        /// true 界面关闭后销毁
        /// false 界面关闭后显示
        /// </summary>
        public override bool isDestroy
        {
            get { return true; }
        }

        /// <summary>
        /// 组件初始化
        /// </summary>
        protected override void Init()
        {
            // 注册关闭事件
            FindInChild<Button>("btn_close").onClick = (e) =>
            {
                CloseView();
            };

            // 说明
            txtDesc = FindInChild<UILabel>("label");

            // One model per rank, indexed by rank minus 1, so ranks 1 to 3 map to entries 0 to 2.
            roleModelArray = new RoleDisplay[3];
            parentList = new List<Transform>();
            // parentList follows rank order, with entry 0 being "top3/1". onCheerClick depends on
            // this when it turns a slot's name back into an index.
            Transform parent1 = FindChild("top3/1").GetComponent<Transform>();
            Transform parent2 = FindChild("top3/2").GetComponent<Transform>();
            Transform parent3 = FindChild("top3/3").GetComponent<Transform>();
            parentList.Add(parent1);
            parentList.Add(parent2);
            parentList.Add(parent3);
        }

        /// <summary>
        /// 执行在界面打开之后
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            // Turns the model containers back on in case SetModeVisible(false) hid them.
            SetModeVisible(true);
            bool isFinal = type == KingWarTop3Type.finals;
            for (int i = 1; i <= 3; i++)
            {
                Transform modeContainer = FindChild("top3/" + i + "/modeContainer").transform;
                // The finals layout lowers the background and the model to y = -180, and the cheer
                // layout uses -86. Both get the same position so the model stays on its
                // background.
                Vector3 pos = new Vector3(0, isFinal ? -180 : -86, 0);
                FindChild("top3/" + i + "/role_bg").transform.localPosition = pos;
                modeContainer.localPosition = pos;
                // Clears each slot until server data arrives: the labels are emptied and the
                // button is hidden.
                showRole1(parentList[i - 1].gameObject);
            }
            txtDesc.text = isFinal ? string.Empty : "向本服决战选手送花可收获双倍魅力！";
            // Cheer mode calls request17 and finals calls request20. DataUpdated redraws the slots
            // when codes 17 or 20 arrive.
            if (!isFinal)
            {
                Singleton<KingWarControl>.Instance.request17();
            }
            else
            {
                Singleton<KingWarControl>.Instance.request20();
            }
        }

        /// <summary>
        /// 执行在界面关闭之前
        /// </summary>
        protected override void HandleBeforeCloseView()
        {
            // Disposes every model made by showRole and nulls its entry. A model whose load
            // callback fires after this finds the null entry and is not attached.
            for (int i = 0; i < roleModelArray.Length; i++)
            {
                if (roleModelArray[i] != null)
                {
                    roleModelArray[i].Dispose();
                    roleModelArray[i] = null;
                }
            }
        }

        /// <summary>
        /// 注册更新处理进程
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            // Pairs with CancelUpdateHandler. Removal there works because delegates for the same
            // method and target compare equal.
            Singleton<KingWarMode>.Instance.dataUpdated += new DataUpateHandler(DataUpdated);
        }

        /// <summary>
        /// 注销更新处理进程
        /// </summary>
        public override void CancelUpdateHandler()
        {
            Singleton<KingWarMode>.Instance.dataUpdated -= new DataUpateHandler(DataUpdated);
        }

        /// <summary>
        /// 更新处理进程
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="code"></param>
        public override void DataUpdated(object sender, int code)
        {
            // Ignores events from any sender other than the KingWarMode singleton.
            if (Singleton<KingWarMode>.Instance == sender)
            {
                switch (code)
                {
                    // Codes 17 and 20 both redraw all slots through ShowView, which reads the list
                    // that matches type.
                    case 17:
                        ShowView();
                        break;
                    // Code 18 updates only the flower and bonus text. It expects CheerInfo.list to
                    // have no more entries than the three slots.
                    case 18:
                        if (type == KingWarTop3Type.cheer)
                        {
                            List<PKwFinalActor> list = Singleton<KingWarMode>.Instance.CheerInfo.list;
                            for (int i = 0; i < list.Count; i++)
                            {
                                showCheerDesc(parentList[i].gameObject, list[i]);
                            }
                        }
                        break;
                    case 20:
                        ShowView();
                        break;
                }
            }
        }
        #endregion

        public void OpenView(KingWarTop3Type _type)
        {
            // type has to be set before base.OpenView, because HandleAfterOpenView reads it to
            // choose the layout and the request.
            type = _type;
            base.OpenView();
        }

        private void ShowView()
        {
            // Cheer reads CheerInfo and any other type reads FinalsTop3Info. Slots past the end of
            // the list are cleared, so a list of two leaves slot 3 blank.
            if (type == KingWarTop3Type.cheer)
            {
                List<PKwFinalActor> list = Singleton<KingWarMode>.Instance.CheerInfo.list;
                for (int i = 0; i < parentList.Count; i++)
                {
                    if (i < list.Count)
                    {
                        // The rank is the list position plus one, so list order is taken as rank
                        // order.
                        showRole1(parentList[i].gameObject, list[i], (byte)(i + 1));
                    }
                    else
                    {
                        showRole1(parentList[i].gameObject);
                    }
                }
            }
            else
            {
                List<PKwWinner> list = Singleton<KingWarMode>.Instance.FinalsTop3Info.list;
                for (int i = 0; i < parentList.Count; i++)
                {
                    if (i < list.Count)
                    {
                        showRole2(parentList[i].gameObject, list[i], (byte)(i + 1));
                    }
                    else
                    {
                        showRole2(parentList[i].gameObject);
                    }
                }
            }
        }

        /// <summary>
        /// Cheer slot renderer. It draws the role without finals extras and then adds the flower
        /// and bonus text when data is given.
        /// </summary>
        private void showRole1(GameObject parent, PKwFinalActor data = null, byte rank = 1)
        {
            if (data == null)
            {
                showRole(parent, null, false, rank);
            }
            else
            {
                showRole(parent, data.role, false, rank);
            }
            showCheerDesc(parent, data);
        }

        private void showCheerDesc(GameObject parent, PKwFinalActor data = null)
        {
            if (data != null)
            {
                UILabel desc = NGUITools.FindInChild<UILabel>(parent, "desc");
                // hurtAdd is divided by 10000 before formatting, so 2500 becomes 0.25.
                desc.text = string.Format(LanguageManager.GetWord("KingWarTop3View_100"), data.flower, data.hurtAdd / 10000f);
            }
        }

        /// <summary>
        /// Finals slot renderer. It hides the action button, adds a rank title and writes no cheer
        /// text.
        /// </summary>
        private void showRole2(GameObject parent, PKwWinner data = null, byte rank = 1)
        {
            if (data == null)
            {
                showRole(parent, null, true, rank);
            }
            else
            {
                showRole(parent, data.role, true, rank);
            }
        }

        /// <summary>
        /// Shared slot renderer. It clears the description first, so a slot redrawn without cheer
        /// data loses its old text. With null data it only blanks the name and fight labels and
        /// hides the button.
        /// </summary>
        private void showRole(GameObject parent, PKwFinalRole data = null, bool isFinals = false, byte rank = 1)
        {
            // 名称
            UILabel txtName = NGUITools.FindInChild<UILabel>(parent, "top/name");
            // 战力
            UILabel txtFight = NGUITools.FindInChild<UILabel>(parent, "top/fightValue");
            // 内容
            UILabel txtDesc = NGUITools.FindInChild<UILabel>(parent, "desc");

            GameObject titleParent = NGUITools.FindChild(parent, "title");

            GameObject modeParent = NGUITools.FindChild(parent, "modeContainer");
            // 按钮
            Button buttonAction = NGUITools.FindInChild<Button>(parent, "btn");
            txtDesc.text = string.Empty;
            if (data == null)
            {
                txtName.text = string.Empty;
                txtFight.text = string.Empty;
                buttonAction.SetActive(false);
            }
            else
            {
                txtName.text = data.name;
                txtFight.text = LanguageManager.GetWord("KingWarTop3View_200") + data.fight.ToString();
                // The button appears only outside finals. Its label depends on whether the slot
                // shows the local player.
                buttonAction.SetActive(!isFinals);
                if (buttonAction.gameObject.activeSelf)
                {
                    if (data.id == MeVo.instance.Id)
                    {
                        buttonAction.label.text = LanguageManager.GetWord("KingWarTop3View_300");
                    }
                    else
                    {
                        buttonAction.label.text = LanguageManager.GetWord("KingWarTop3View_400");
                    }
                }

                // 按钮点击事件
                if (isFinals)
                {
                    // Finals removes the click handler. The local player's slot gets the help
                    // action and any other player's slot gets the flower action.
                    buttonAction.onClick = null;
                }
                else if (data.id == MeVo.instance.Id)
                {
                    buttonAction.onClick = onHelpClick;
                }
                else
                {
                    buttonAction.onClick = onCheerClick;
                }

                // 名次称号
                if (isFinals)
                {
                    // The title id is 20501 plus rank minus 1, so rank 1 gives 20501 and rank 3
                    // gives 20503.
                    SysTitleVo titleVO = BaseDataMgr.instance.GetDataById<SysTitleVo>((uint)(20501 + (rank - 1)));
                    GameObject titleItemCtrl = HudView.Instance.AddTitleUI(titleParent.transform);
                    titleItemCtrl.transform.localPosition = new Vector3(0, 0, 0);
                    PlayerDisplay.SetTitleInfo(titleItemCtrl, (uint)titleVO.id, 0);
                }

                // 如果有人物数据
                RoleDisplay RoleModel = new RoleDisplay();
                // The model is stored before CreateRole so both the load callback and
                // HandleBeforeCloseView can find it.
                roleModelArray[rank - 1] = RoleModel;
                RoleModel.CreateRole(
                    data.job, data.weaponId, data.weaponStar,
                    data.fashionId, data.fashionStar, data.wing, data.wingAwakeLevel,
                    (GameObject go) =>
                    {
                        // Attaches the model only if its entry was not cleared by closing and both
                        // the base and cloth objects exist.
                        if (roleModelArray[rank - 1] != null && RoleModel.GoBase != null && RoleModel.GoCloth != null)
                        {
                            // Scales the model to 80%, puts it under modeContainer, centres it and
                            // turns it 180 degrees around the vertical axis.
                            RoleModel.GoBase.transform.localScale *= 0.8f;
                            RoleModel.GoBase.transform.parent = modeParent.transform;
                            NGUITools.SetActive(RoleModel.GoBase, true);
                            RoleModel.GoBase.transform.localPosition = Vector3.zero;
                            RoleModel.GoBase.transform.localRotation = Quaternion.AngleAxis(180, Vector3.up);
                            RoleModel.GoCloth.GetComponent<ActionMgr>().CheckIsShowCityState(100, 1, true, 0);
                            // With its BoxCollider off, the model no longer receives
                            // collider-based input such as raycast clicks.
                            RoleModel.GoCloth.GetComponent<BoxCollider>().enabled = false;
                        }
                    });
            }
        }

        private void onHelpClick(GameObject go)
        {
            // The chat type is set to 1 before DoSend so the help message is sent with that type.
            Singleton<ChatView>.Instance.sendMessage.sendChatType = 1;
            Singleton<ChatView>.Instance.DoSend(LanguageManager.GetWord("KingWarTop3View_500"));
        }

        private void onCheerClick(GameObject go)
        {
            // The index comes from the button's parent name: "2" gives index 1. That name has to
            // parse as an integer, or int.Parse throws.
            int index = int.Parse(go.transform.parent.name) - 1;
            ulong id = 0;
            if (type == KingWarTop3Type.cheer)
            {
                List<PKwFinalActor> list = Singleton<KingWarMode>.Instance.CheerInfo.list;
                if (index < list.Count)
                {
                    id = list[index].role.id;
                }
            }
            else
            {
                List<PKwWinner> list = Singleton<KingWarMode>.Instance.FinalsTop3Info.list;
                if (index < list.Count)
                {
                    id = list[index].role.id;
                }
            }
            // id stays 0 when the slot has no player behind it, and then no flower view opens.
            if (id != 0)
            {
                Singleton<FlowerView>.Instance.OpenView(id);
            }
        }

        public void SetModeVisible(bool boo)
        {
            // Does nothing until the view is built and opened, so callers may invoke it at any
            // time.
            if (gameObject == null || !IsOpened)
            {
                return;
            }
            foreach (Transform t in parentList)
            {
                NGUITools.FindChild(t.gameObject, "modeContainer").SetActive(boo);
            }
        }
    }
}
