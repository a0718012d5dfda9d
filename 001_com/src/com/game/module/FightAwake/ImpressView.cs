/*
 * Drives a screen for viewing and upgrading the imprint items held in eight numbered slots of each
 * fight-spirit entry. Init looks up the child widgets once. HandleAfterOpenView then builds the
 * slot list, the catalogue popup, the slot locks, the left toggle rows and their arrow indicators.
 * Selecting a row sets CurFsId and ImpressMode.CurPFightSpirit, fills the slots through
 * UpdateLeftItem, and swaps the 3D model. UpdateLeftItem picks CurrentPGoods and hands it to
 * UpdateRightItem for the detail and upgrade panel. State is shared through the ImpressMode
 * singleton (FightIdList, BagList, EssenceNum, currentPos, CurPFightSpirit), and DataUpdated
 * reruns the refreshes while the view is visible.
 */
using System;
using System.Collections.Generic;
using Com.Game.Module.Manager;
using com.game;
using com.game.cmd;
using com.game.consts;
using com.game.data;
using com.game.Public.Message;
using com.game.Public.UICommon;
using com.game.utils;
using Assets.Scripts.com.game.module.Role.Goods;

using com.u3d.bases.consts;
using com.u3d.bases.display;
using com.u3d.bases.display.character;
using Com.Game.Module.Role;

using com.game.module.test;

using UnityEngine;
using com.game.manager;
using com.game.ui;

/// <summary>
/// Des:器灵界面
/// </summary>

namespace com.game.module.FightAwake
{
	/// <summary>
	/// Closing only hides the game object, and each row-building method reuses existing grid
	/// children before instantiating new ones. Repeated opens therefore refresh the same widgets
	/// instead of growing the grids.
	/// </summary>
	public class ImpressView : BaseView<ImpressView>
	{
        private Button btn_ShowAll;
        private Button btn_close_AllImpressView;
        private GameObject AllImpressView;
        private UIScrollView AllScrollView;
        private UIGrid AllGrid;
        private GameObject AllGo;
        private UISprite btnAllIcon;

        /// <summary>
        /// Holds one wrapper per slot, where index i is slot position i + 1. UpdateLeftItem indexes
        /// it with pos - 1, so imprint positions must fall in 1 to 8.
        /// </summary>
        private List<ImpressItemLeft> ImpressItemLeftList = new List<ImpressItemLeft>();

        private UILabel FightAwakeLvl;

        /// <summary>
        /// The imprint shown in the right panel. UpdateLeftItem chooses the imprint whose pos
        /// equals ImpressMode.currentPos, or else the lowest-position one.
        /// </summary>
        public PCustomDataType.PImprint CurrentPGoods;

        /// <summary>
        /// The model of the selected entry. DestoryModel disposes it before a new one is created,
        /// and again on Destroy.
        /// </summary>
        private BaseDisplay PetModel;

        private GameObject showRight;

        //右侧进度条
        private UISprite rightItem;
        private ItemContainer rightIcon;
        private UISprite needIcon;
        private UISprite rightEffect;
        private UILabel rightLv;
        private UILabel rightProperty;
        private UILabel rightPropertyAdd;
        private UILabel Curproperty;
        private UILabel Nextproperty;
        private UILabel needExpLabel;
        private UILabel needExp;
        private GameObject bg2;
        private Button btn_Up;
        private Button btn_Replace;
        private GameObject none;

        //左侧列表
        private UIScrollView leftScrollView;
        private UIGrid leftGrid;
        private GameObject leftGo;

        /// <summary>
        /// The fsLvl of the selected entry's data, sent with the slot position in the upgrade
        /// request. It keeps its initial value until a row that has data is selected.
        /// </summary>
        public uint CurFsId = 10000;

        public PCustomDataType.PImprint CurPImprint;

        private GameObject modelContianer;

        /// <summary>
        /// Keyed by row name, which UpdateFsView sets to the entry id as a string, so the first
        /// sorted entry can be looked up and switched on.
        /// </summary>
        private Dictionary<string, UIToggle> togList = new Dictionary<string, UIToggle>();
        /// <summary>
        /// Arrow sprites of the left rows, in the same sorted order as the config entries.
        /// UpdateFsView appends to this list, and UpdateUpByFsView clears and refills it before
        /// reading it.
        /// </summary>
        private List<UISprite> spList = new List<UISprite>();

        /// <summary>
        /// The last toggle selected while it had player data.
        /// </summary>
        UIToggle curTab;

        /// <summary>
        /// The number of slot thresholds reached by the current fight-spirit level, set by
        /// UpdateLeftSuo. UpdateUpByFsView compares each entry's filled slot count against it.
        /// </summary>
        private int OpenNum;

		public ImpressView()
		{
			
		}

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }
        }

        public override bool isDestroy
        {
            get { return false; }
        }

        /// <summary>
        /// Resolves widgets by child path. The close button of the catalogue popup only hides the
        /// popup. UpdateShowAllView is called here as well as on open, so AllGrid and AllGo must be
        /// found before that call.
        /// </summary>
        protected override void Init()
        {
            btn_ShowAll = FindInChild<Button>("btn_ShowAll");
            btn_ShowAll.onClick = OnBtnShowAllOnClick;

            AllImpressView = FindChild("AllImpressView");
            AllImpressView.SetActive(false);
            btn_close_AllImpressView = FindInChild<Button>("AllImpressView/btn_close");
            btn_close_AllImpressView.onClick = (go) => { AllImpressView.SetActive(false); };

            AllScrollView = FindInChild<UIScrollView>("AllImpressView/ScrollView");
            AllGrid = FindInChild<UIGrid>("AllImpressView/ScrollView/Grid");
            AllGo = FindChild("AllImpressView/ScrollView/Grid/bagItem");

            btnAllIcon = FindInChild<UISprite>("btn_ShowAll/icon");
            btnAllIcon.atlas = AtlasManager.Instance.GetAtlas("CommonIcon");//图集
            btnAllIcon.spriteName = "620001";

            UpdateShowAllView();

            FightAwakeLvl = FindInChild<UILabel>("FightAwakeLvl");

            showRight = FindChild("showRight");

            rightItem = FindInChild<UISprite>("showRight/itemRight");
            // Adds an ItemContainer component to the icon object at runtime and keeps the
            // initialised container.
            rightIcon = FindChild("showRight/itemRight/icon").AddComponent<ItemContainer>().initContainer();
            rightEffect = FindInChild<UISprite>("showRight/itemRight/effect");
            rightLv = FindInChild<UILabel>("showRight/itemRight/lv");
            rightProperty = FindInChild<UILabel>("showRight/itemRight/property");
            rightPropertyAdd = FindInChild<UILabel>("showRight/itemRight/Add");
            Curproperty = FindInChild<UILabel>("showRight/bottom/Curproperty");
            Nextproperty = FindInChild<UILabel>("showRight/bottom/Nextproperty");
            needExp = FindInChild<UILabel>("showRight/bottom/needExp");
            needExpLabel = FindInChild<UILabel>("showRight/bottom/needExpLabel");
            bg2 = FindChild("showRight/bottom/bg2");
            btn_Up = FindInChild<Button>("btn_Up");
            btn_Replace = FindInChild<Button>("btn_Replace");
            needIcon = FindInChild<UISprite>("showRight/bottom/needIcon");
            none = FindChild("none");

            leftScrollView = FindInChild<UIScrollView>("left");
            leftGrid = FindInChild<UIGrid>("left/grid");
            leftGo = FindChild("left/grid/0");

            modelContianer = FindChild("modelContianer");
        }

        protected override void HandleAfterOpenView()
        {
            // Must run first, because UpdateLeftSuo and UpdateFsView index ImpressItemLeftList.
            initList();//右侧竖向列表

            UpdateShowAllView();
            // Sets OpenNum, which UpdateUpByFsView reads below, so this call must stay ahead of
            // it.
            UpdateLeftSuo();

            UpdateFsView();//运势列表
            UpdateUpByFsView();//运势红点显示
        }

        protected override void HandleBeforeCloseView()
        {
            base.HandleBeforeCloseView();
            // Once the object is hidden, DataUpdated skips its refreshes, because each branch
            // checks activeSelf.
            gameObject.SetActive(false);
        }

        private void OnBtnShowAllOnClick(GameObject go)
        {
            AllImpressView.SetActive(true);
        }

        /// <summary>
        /// Wraps the slot objects named "ItemAll/1" to "ItemAll/8". The list is cleared first so
        /// that reopening does not append a second set.
        /// </summary>
        private void initList()
        {
            ImpressItemLeftList.Clear();
            for (int i = 0; i < 8; i++)
            {
                GameObject o = FindChild("ItemAll/" + (i + 1));
                ImpressItemLeft i0 = new ImpressItemLeft(o);
                ImpressItemLeftList.Add(i0);
            }
            UpdateSelect();
        }

        /// <summary>
        /// Counts SysImprintingOpen rows whose lvl is not above fsLvl and shows "Select" only on
        /// the slot matching currentPos, and only when that count reaches the slot index. Example:
        /// currentPos 3 is index 2, so the marker shows when the count is 2 or more. Every other
        /// slot is always turned off.
        /// </summary>
        public void UpdateSelect()
        {
            int curNum = 0;
            int fsLvl = 0;
            for (int i = 0; i < Singleton<ImpressMode>.Instance.FightIdList.Count; i++)
            {
                fsLvl += Singleton<ImpressMode>.Instance.FightIdList[0].fsLvl;
            }
            List<SysImprintingOpen> imprintList = BaseDataMgr.instance.GetDataListByType<SysImprintingOpen>();
            for (int i = 0; i < imprintList.Count; i++)
            {
                if (fsLvl >= imprintList[i].lvl)
                {
                    curNum++;
                }
            }
            for (int i = 0; i < ImpressItemLeftList.Count; i++)
            {
                if (Singleton<ImpressMode>.Instance.currentPos == i + 1)
                {
                    if (curNum >= i)
                    {
                        NGUITools.FindChild(ImpressItemLeftList[i].obj, "Select").SetActive(true);
                    }
                    else
                    {
                        NGUITools.FindChild(ImpressItemLeftList[i].obj, "Select").SetActive(false);
                    }
                }
                else
                {
                    NGUITools.FindChild(ImpressItemLeftList[i].obj, "Select").SetActive(false);
                }
            }
        }

        /// <summary>
        /// Both click handlers are reassigned on every call, so they act on the goods passed in
        /// last. With null goods, the panel is swapped for the "none" object and the upgrade button
        /// only shows a message.
        /// </summary>
        public void UpdateRightItem(PCustomDataType.PImprint goods)
        {
            btn_Replace.onClick = (GameObject o) => 
            { 
                Singleton<ImpressBagView>.Instance.OpenView(); 
            };

            if (goods == null)
            {
                showRight.SetActive(false);
                none.SetActive(true);
                btn_Up.onClick = (GameObject e) => { MessageManager.Show(LanguageManager.GetWord("ImpressView_700"), MessageManager.ShowType.NORMAL); };
                return;
            }
            btn_Up.isEnabled = true;
      
            showRight.SetActive(true);
            none.SetActive(false);

            NGUITools.SetActive(needExpLabel, true);
            NGUITools.SetActive(needIcon, true);
            NGUITools.SetActive(needExp, true);

            SysItemVo sysItem = BaseDataMgr.instance.GetDataById<SysItemVo>(goods.goodsId);
            SysImprinting impressVo = BaseDataMgr.instance.GetDataById<SysImprinting>(goods.goodsId);
            // grow[0][0] is the attribute key appended to "Role.Attr", and grow[0][lvl] is the
            // value at the current level. The bracketed hex codes are NGUI colour tags and [-]
            // closes them.
            rightProperty.text = string.Format("[5b3818]{0}[-]", LanguageManager.GetWord("Role.Attr" + impressVo.grow[0][0])) + string.Format("[09C600]{0}[-]", "+" + impressVo.grow[0][goods.lvl]);
            Curproperty.text = LanguageManager.GetWord("Role.Attr" + impressVo.grow[0][0]) + " +" + impressVo.grow[0][goods.lvl];

            //当前为满级
            if (goods.lvl == impressVo.grow[0].Length - 1)
            {
                // The last index of grow[0] is the top level. Example: a row of length 6 has
                // levels 1 to 5, so at level 5 the button is disabled and the cost widgets are
                // hidden.
                btn_Up.isEnabled = false;
                Nextproperty.text = LanguageManager.GetWord("ImpressView_800");               
                bg2.SetActive(false);
                NGUITools.SetActive(needExpLabel, false);
                NGUITools.SetActive(needIcon, false);
                NGUITools.SetActive(needExp, false);
            }
            else
            {
                bg2.SetActive(true);
                // Shows the attribute value at the next level.
                Nextproperty.text = impressVo.grow[0][goods.lvl + 1].ToString();
                // The cost of leaving level lvl is exp[lvl - 1]. Example: lvl 2 uses exp[1]. If
                // EssenceNum is 50 and exp[1] is 80, the label reads "50/80" in red, and it turns
                // green once EssenceNum reaches 80.
                if (impressVo.exp[goods.lvl - 1] <= Singleton<ImpressMode>.Instance.EssenceNum)
                {
                    needExpLabel.text = string.Format("[09C600]{0}[-]", Singleton<ImpressMode>.Instance.EssenceNum + "/" + impressVo.exp[goods.lvl - 1]);

                }
                else
                {
                    needExpLabel.text = string.Format("[FF0001]{0}[-]", Singleton<ImpressMode>.Instance.EssenceNum + "/" + impressVo.exp[goods.lvl - 1]);
                }
            }

            rightLv.color = GoodsConst.GetColor((uint)sysItem.id);
            rightLv.text = LanguageManager.GetWord("Role.Attr" + impressVo.grow[0][0]) + "Lv" + goods.lvl;
            rightIcon.setGoods((uint)sysItem.id, 0, true);
            rightIcon.updateGoodsSprite();
            rightEffect.spriteName = UIUtils.getItemFrameNameByColor(sysItem.color) + "1";

            // The cost icon comes from item 900007, the same id the guide view opens with when
            // essence is short.
            SysItemVo sysItemNeed = BaseDataMgr.instance.GetDataById<SysItemVo>(900007);
            needIcon.atlas = GetAtlasFromeIconId((uint)sysItemNeed.icon);//图集
            needIcon.spriteName = sysItemNeed.icon + "";

            // CurFsId is read when the button is clicked, not when the handler is bound. When
            // essence covers exp[lvl - 1], the request goes out with this imprint's pos. Otherwise
            // the get-item guide opens.
            btn_Up.onClick = (GameObject e) => {
                if (goods.lvl - 1 < impressVo.exp.Length)
                {
                    if (Singleton<ImpressMode>.Instance.EssenceNum >= impressVo.exp[goods.lvl - 1])
                    {
                        Singleton<ImpressControl>.Instance.GetImprintUpgrade(CurFsId, goods.pos);
                    }
                    else
                    {
                        
                        Singleton<GoodsGuideToGetView>.Instance.OpenTheView(900007);
                    }
                }
            };
            if (!showRight.activeSelf) { btn_Up.isEnabled = false; }
        }

        public UIAtlas GetAtlasFromeIconId(uint iconId)//获取图集
        {
            UIAtlas atlas = AtlasManager.Instance.GetAtlas("CommonIcon");
            return atlas == null || atlas.GetSprite(iconId.ToString()) == null ? AtlasManager.Instance.GetAtlas("CommonIcon") : atlas;
        }

        /// <summary>
        /// Decides which left row shows its arrow indicator. A row lights up when an unlocked slot
        /// is free and the bag holds an imprint not already equipped, or when some equipped imprint
        /// below its top level can be paid for with the current essence. Entries whose slot count
        /// exceeds OpenNum keep the arrow hidden.
        /// </summary>
        private void UpdateUpByFsView()
        {
            spList.Clear();
            List<PCustomDataType.PImprintList> curList = Singleton<ImpressMode>.Instance.FightIdList;
            List<SysFightAwakeVo> infoList = BaseDataMgr.instance.GetDataListByType<SysFightAwakeVo>();
            // Uses the same ordering as UpdateFsView, so index i here refers to the same row as
            // there.
            infoList.Sort(delegate(SysFightAwakeVo x, SysFightAwakeVo y)
            {
                return comparison(x, y);
            });
            int count = infoList.Count;
            for (int i = 0; i < leftGrid.transform.childCount || i < count; i++)
            {
                GameObject o = leftGrid.transform.GetChild(i).gameObject;
                UISprite arrow = NGUITools.FindInChild<UISprite>(o, "Arrow");
                spList.Add(arrow);
            }

            for (int i = 0; i < count; i++)
            {
                spList[i].gameObject.SetActive(false);
                PCustomDataType.PImprintList pif = curList.Find((PCustomDataType.PImprintList o) => { return o.fsLvl == infoList[i].id; });
                if (pif == null)
                {
                    spList[i].gameObject.SetActive(false);
                    // comparison places owned entries before unowned ones, so the first entry
                    // without player data ends the owned block and the loop stops there.
                    break;
                }

                // Example: with OpenNum 3, two filled slots and an unequipped item left in the
                // bag, the arrow turns on. With all three slots filled, it depends on whether an
                // upgrade is affordable.
                if (pif.list.Count <= OpenNum)
                {
                    List<PCustomDataType.PGoods> list = new List<PCustomDataType.PGoods>();
                    list.AddRange(Singleton<ImpressMode>.Instance.BagList);
                    foreach (PCustomDataType.PImprint pt in pif.list)
                    {
                        // Drops every bag goods whose goodsId matches an equipped imprint, so
                        // extra copies of an equipped id do not count as available.
                        list.RemoveAll((PCustomDataType.PGoods p) => { return p.goodsId == pt.goodsId; });

                    }
                    if (list.Count > 0 && pif.list.Count < OpenNum)
                    {
                        spList[i].gameObject.SetActive(true);
                    }
                    else
                    {
                        for (int j = 0; j < pif.list.Count; j++)
                        {
                            SysImprinting impressVo = BaseDataMgr.instance.GetDataById<SysImprinting>(pif.list[j].goodsId);
                            // An imprint at its top level has no exp entry, so it cannot trigger
                            // the arrow.
                            if (pif.list[j].lvl - 1 >= impressVo.exp.Length)
                            {
                                continue;
                            }
                            else
                            {
                                if (Singleton<ImpressMode>.Instance.EssenceNum >= impressVo.exp[pif.list[j].lvl - 1])
                                {
                                    spList[i].gameObject.SetActive(true);
                                    break;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds one toggle row per SysFightAwakeVo in sorted order. It reuses existing children,
        /// clones the leftGo template for extra rows and hides surplus rows. Each row gets the
        /// entry's name and head icon plus a click handler bound to the player's data for that
        /// entry. Afterwards it selects the first row and fills the slots from it.
        /// </summary>
        private void UpdateFsView()
        {
            togList.Clear();

            List<PCustomDataType.PImprintList> curList = Singleton<ImpressMode>.Instance.FightIdList;
            List<SysFightAwakeVo> infoList = BaseDataMgr.instance.GetDataListByType<SysFightAwakeVo>();
            infoList.Sort(delegate(SysFightAwakeVo x, SysFightAwakeVo y)
            {
                return comparison(x, y);
            });

            int count = infoList.Count;

            for (int i = 0; i < leftGrid.transform.childCount || i < count; i++)
            {
                GameObject go = null;
                if (i < leftGrid.transform.childCount)
                {
                    go = leftGrid.transform.GetChild(i).gameObject;
                    go.SetActive(true);
                }
                else
                {
                    // After reparenting, the clone's local position and scale are reset so that
                    // Reposition below can lay it out like the existing rows.
                    go = GameObject.Instantiate(leftGo) as GameObject;
                    go.transform.parent = leftGrid.transform;
                    go.transform.localPosition = Vector3.zero;
                    go.transform.localScale = Vector3.one;
                }
                if (i < count)
                {
                    // Naming the row by entry id makes the togList lookup by id work.
                    go.name = infoList[i].id + "";
                    SysFightAwakeVo info = BaseDataMgr.instance.GetDataById<SysFightAwakeVo>(infoList[i].id);
                    UILabel label = NGUITools.FindInChild<UILabel>(go, "name");
                    UILabel label1 = NGUITools.FindInChild<UILabel>(go, "select/name");
                    label.text = info.name;
                    label1.text = info.name;

                    UISprite headIcon = NGUITools.FindInChild<UISprite>(go, "head/icon");
                    headIcon.atlas = AtlasManager.Instance.GetAtlas("MonsterHeadAtlas");//图集
                    headIcon.spriteName = info.icon + "";

                    // Null when the player does not hold this entry, in which case the click
                    // handler only shows a message.
                    PCustomDataType.PImprintList pif = curList.Find((PCustomDataType.PImprintList o) => { return o.fsLvl == infoList[i].id; });

                    UIToggle btn = go.GetComponent<UIToggle>();
                    if (!togList.ContainsKey(btn.name))
                    {
                        togList.Add(btn.name, btn);
                    }
                    AddClickEvent(btn, pif, info);
                }
                else
                {
                    go.SetActive(false);
                }
                UISprite arrow = NGUITools.FindInChild<UISprite>(go, "Arrow");
                spList.Add(arrow);
            }

            // After sorting, the first row is the owned entry with the lowest id whenever any
            // entry is owned, so it becomes the default selection.
            togList[(infoList[0].id + "")].value = true;
            Singleton<ImpressMode>.Instance.CurPFightSpirit = curList.Find((PCustomDataType.PImprintList o) => { return o.fsLvl == infoList[0].id; });
            // Passes null when the player holds no entries, which makes UpdateLeftItem show the
            // empty state.
            UpdateLeftItem(curList.Count > 0 ? curList.Find((PCustomDataType.PImprintList o) => { return o.fsLvl == infoList[0].id; }).list : null);

            // Lays out the rows after they have been activated or added, then scrolls the view
            // back to its start.
            leftGrid.Reposition();
            leftScrollView.ResetPosition();
        }

        /// <summary>
        /// Orders owned entries before unowned ones, and otherwise by ascending id. Example: x
        /// owned with id 5 and y unowned with id 2 gives false.CompareTo(true) = -1, so x comes
        /// first. Two owned entries with ids 3 and 7 also give -1 from the id comparison.
        /// </summary>
        private int comparison(SysFightAwakeVo x, SysFightAwakeVo y)//排序
        {
            bool isbool = Singleton<ImpressMode>.Instance.FightIdList.Find((PCustomDataType.PImprintList o) => { return o.fsLvl == y.id; }) != null;
            int result = isbool.CompareTo(Singleton<ImpressMode>.Instance.FightIdList.Find((PCustomDataType.PImprintList o) => { return o.fsLvl == x.id; }) != null);

            if (result == 0)//排序
            {
                result = x.id.CompareTo(y.id);
            }

            return result;
        }

        /// <summary>
        /// Each row's handler captures its own data and config. Selecting an owned entry updates
        /// CurFsId and CurPFightSpirit, refills the slots and replaces the model. An entry without
        /// data only shows a message.
        /// </summary>
        private void AddClickEvent(UIToggle btn, PCustomDataType.PImprintList data, SysFightAwakeVo vo)//UIToggle代替UIbutton
        {
            btn.onStateChange = (bool state) =>
            {//UIToggle监听
                if (state)
                {
                    if (data != null)
                    {
                        CurFsId = data.fsLvl;
                        Singleton<ImpressMode>.Instance.CurPFightSpirit = data;
                        UpdateLeftItem(data.list);
                        DestoryModel();//销毁当前模型
                        // PetModel is set from the return value here and again in
                        // LoadModeCallBack, which attaches the model once it has loaded.
                        PetModel = DisplayCreater.CreateFightSpiritObj(vo, LoadModeCallBack);
                        curTab = UIToggle.current;
                    }
                    else
                    {
                        MessageManager.Show(LanguageManager.GetWord("ImpressView_900"), MessageManager.ShowType.NORMAL);//该运势尚未激活
                        if (curTab != null)
                        {
                            curTab.value = UIToggle.current;
                        }
                    }
                }
            };
        }

        /// <summary>
        /// If the view has closed by the time loading finishes, the new model is disposed instead
        /// of attached.
        /// </summary>
        private void LoadModeCallBack(BaseDisplay go)
        {
            if (gameObject == null)
            {
                return;
            }
            PetModel = go;
            if (!IsOpened && go != null)
            {
                DestoryModel();
                return;
            }
            SetModel();
        }

        /// <summary>
        /// Parents the model under the container, scales it by 100, turns it 180 degrees about the
        /// vertical axis, disables the cloth collider, and moves the whole hierarchy onto the
        /// "Mode" layer before playing its UI show.
        /// </summary>
        private void SetModel()//设置模型
        {
            if (PetModel != null && PetModel.GoBase != null)
            {
                PetModel.GoBase.transform.parent = modelContianer.transform;
                PetModel.GoBase.transform.localPosition = Vector3.zero;
                PetModel.GoBase.transform.localScale = Vector3.one * 100;
                PetModel.GoBase.transform.localRotation = Quaternion.AngleAxis(180, Vector3.up);
                if (PetModel.GoCloth.GetComponent<Collider>() != null)
                {
                    PetModel.GoCloth.GetComponent<Collider>().enabled = false;
                }
                NGUITools.SetLayer(PetModel.GoBase, LayerMask.NameToLayer("Mode"));
                PetModel.PlayUIShow();
            }
        }

        /// <summary>
        /// Clearing the reference after Dispose makes any later call do nothing.
        /// </summary>
        public void DestoryModel()
        {
            if (PetModel != null)
            {
                PetModel.Dispose();
                PetModel = null;
            }
        }

        //左侧列表
        private void UpdateLeftItem(List<PCustomDataType.PImprint> imprint = null)
        {
            // An empty or null list leaves only the empty state. Otherwise the list is sorted by
            // position and each imprint is written into the slot at pos - 1. Then CurrentPGoods is
            // chosen and handed to UpdateRightItem.
            List<PCustomDataType.PImprint> list = imprint;
            if (list == null || list.Count == 0)
            {
                UpdateLeftSuo();
                showRight.SetActive(false);
                none.SetActive(true);
                return;
            }
            // UpdateLeftSuo resets every slot's contents and lock state first, so a slot emptied
            // since the last refresh does not keep its old item.
            UpdateLeftSuo();
            showRight.SetActive(true);
            none.SetActive(false);

            // The sort runs in place on the list passed in, which can be the one held by
            // ImpressMode.
            list.Sort(delegate(PCustomDataType.PImprint x, PCustomDataType.PImprint y)
            {
                return comparison1(x, y);
            });
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i] != null)
                {
                    SysItemVo sysItem = BaseDataMgr.instance.GetDataById<SysItemVo>(list[i].goodsId);

                    if (imprint != null)
                    {
                        SysItemVo info = BaseDataMgr.instance.GetDataById<SysItemVo>(list[i].goodsId);
                        ImpressItemLeftList[list[i].pos - 1].SetDate(info, list[i].pos, list[i]);
                    }
                    else
                    {
                        ImpressItemLeftList[i].SetDate(sysItem, i + 1, list[i]);
                    }
                }
                if (Singleton<ImpressMode>.Instance.currentPos == i + 1)
                {
                    CurrentPGoods = list.Find((PCustomDataType.PImprint o) => { return o.pos == i + 1; });
                }
            }
            // Example: with currentPos 4 and imprints only at positions 1 and 3 there is no match,
            // so the fallback takes position 1 and sets currentPos to 1.
            CurrentPGoods = list.Find((PCustomDataType.PImprint o) => { return o.pos == Singleton<ImpressMode>.Instance.currentPos; });
            if (CurrentPGoods == null)
            {
                CurrentPGoods = list[0];
                Singleton<ImpressMode>.Instance.currentPos = list[0].pos;
                UpdateSelect();
            }
            if (CurrentPGoods != null)
            {
                UpdateRightItem(CurrentPGoods);
            }
            else
            {
                UpdateRightItem(null);
            }
        }

        /// <summary>
        /// Orders imprints by ascending slot position.
        /// </summary>
        private int comparison1(PCustomDataType.PImprint x, PCustomDataType.PImprint y)//排序
        {
            return x.pos.CompareTo(y.pos);
        }

        /// <summary>
        /// Locks each slot whose SysImprintingOpen threshold is above the current fight-spirit
        /// level, and counts the unlocked slots into OpenNum. It returns early, leaving OpenNum
        /// unchanged, when no entry is selected. Example: thresholds 1, 5, 10 with level 6 unlock
        /// slots 1 and 2, lock slot 3, give OpenNum 2 and show 10 as the next level.
        /// </summary>
        private void UpdateLeftSuo()
        {
            int curNum = 0;
            int fsLvl = 0;
            int needLv = 0;
            if (Singleton<ImpressMode>.Instance.CurPFightSpirit == null)
            {
                return;
            }
            needLv = Singleton<FightAwakeMode>.Instance.m_CurFightSpiritInfo.lvl;
            List<SysImprintingOpen> imprintList = BaseDataMgr.instance.GetDataListByType<SysImprintingOpen>();
            fsLvl = imprintList[0].lvl;
            for (int i = 0; i < imprintList.Count; i++)
            {
                // Table row i controls slot i + 1, so the table's row count must not exceed the
                // eight slots.
                ImpressItemLeftList[i].SetSuo(needLv >= imprintList[i].lvl ? false : true);
                ImpressItemLeftList[i].SetDate(null, i + 1, null, needLv >= imprintList[i].lvl ? true : false);
                // Picks the first threshold above the current level, which is the level needed for
                // the next slot.
                if (i > 0 && imprintList[i].lvl > needLv && needLv >= imprintList[i - 1].lvl)
                {
                    fsLvl = imprintList[i].lvl;
                }
                if (needLv >= imprintList[i].lvl)
                {
                    curNum++;
                }
            }
            // The label is hidden when the computed level is 0.
            NGUITools.SetActive(FightAwakeLvl, fsLvl == 0 ? false : true);
            FightAwakeLvl.text = string.Format("[FF0001]{0}[-]", LanguageManager.GetWord("ImpressView_1000") + fsLvl + LanguageManager.GetWord("ImpressView_1100")) + string.Format("[5b3818]{0}[-]", LanguageManager.GetWord("ImpressView_1200"));
            OpenNum = curNum;
        }

        /// <summary>
        /// Lists every item of type 25 and subtype 1 in the catalogue popup. Grid children are
        /// reused or cloned from AllGo, and surplus children are hidden. A new ImpressItemAll
        /// wrapper fills each row on every refresh.
        /// </summary>
        private void UpdateShowAllView()
        {
            List<SysItemVo> list = BaseDataMgr.instance.GetDataListByType<SysItemVo>().FindAll((SysItemVo o) => { return o.type == 25 && o.subtype == 1; });
            int count = list.Count;
            for (int i = 0; i < AllGrid.transform.childCount || i < count; i++)
            {
                GameObject go = null;
                if (i < AllGrid.transform.childCount)
                {
                    go = AllGrid.transform.GetChild(i).gameObject;
                    go.SetActive(true);
                }
                else
                {
                    go = GameObject.Instantiate(AllGo) as GameObject;
                    go.transform.parent = AllGrid.transform;
                    go.transform.localPosition = Vector3.zero;
                    go.transform.localScale = Vector3.one;
                }
                if (i < count)
                {
                    ImpressItemAll i0 = new ImpressItemAll(go);
                    i0.SetDate(list[i]);
                }
                else
                {
                    go.SetActive(false);
                }
            }
            AllGrid.Reposition();
            AllScrollView.ResetPosition();
        }
      
        /// <summary>
        /// Also disposes the current model, so no model object outlives the view.
        /// </summary>
        public override void Destroy()
        {
            base.Destroy();
           DestoryModel();
        }
        /// <summary>
        /// Paired with CancelUpdateHandler, which removes the same handler.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            Singleton<ImpressMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<ImpressMode>.Instance.dataUpdated -= DataUpdated;
        }

        /// <summary>
        /// EnterList refills the slots from the selected entry and recomputes the arrows. The other
        /// three codes only recompute the arrows. Every branch does nothing while the view is
        /// hidden.
        /// </summary>
        public override void DataUpdated(object sender, int code)
        {
            if (code == (int)UpdateCode.EnterList)//刷新
            {
                if (gameObject != null && gameObject.activeSelf == true)
                {
                    UpdateLeftItem(Singleton<ImpressMode>.Instance.CurPFightSpirit != null ? Singleton<ImpressMode>.Instance.CurPFightSpirit.list : null);
                    if (spList != null)
                    {
                        UpdateUpByFsView();
                    }
                }
            }
            else if (code == (int)UpdateCode.GetImpList)//更新列表
            {
                if (gameObject != null)
                {
                    if (spList != null && gameObject.activeSelf == true)
                    {
                        UpdateUpByFsView();
                    }
                }
            }
            else if (code == (int)UpdateCode.UpImpUp)//红点
            {
                if (gameObject != null)
                {
                    if (spList != null && gameObject.activeSelf == true)
                    {
                        UpdateUpByFsView();
                    }
                }
            }
            else if (code == (int)UpdateCode.AllImerUP)
            {
                if (gameObject != null)
                {
                    if (spList != null && gameObject.activeSelf == true)
                    {
                        UpdateUpByFsView();
                    }
                }
            }
        }
	}
}
