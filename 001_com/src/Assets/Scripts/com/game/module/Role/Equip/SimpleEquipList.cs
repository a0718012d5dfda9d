/*
 * Shows the ten equipped slots of the current equipment set inside another UI panel and reports
 * which slot the player picks. Init caches each slot's widgets into equipList and leaves index 0
 * null, so a list index equals slot number 1 to 10. OpenView must get the parent panel and offset
 * first, because HandleAfterOpenView reparents to that panel and then runs updateEquip.
 * updateEquip fills the slots from RoleMode, sets per-parent badges through UpdateUpTip, and picks
 * a slot through selectEquip. Clicks must pass the parent's checkSelectFunc before selectEquip
 * raises EquipSelectHandler, and RoleMode's UPDATE_EQUIP notices repeat the refresh.
 */
using System.Collections.Generic;
using com.game.Public.Message;
using com.game.module.test;
using com.game.vo;
using PCustomDataType;
using UnityEngine;
using com.game.manager;
using com.game.data;
using com.game.module.Bag;
using Com.Game.Module.Manager;
using Com.Game.Module.Role;
using com.game.Public.UICommon;
using Assets.Scripts.com.game.module.Alchemy;
using Assets.Scripts.com.game.module.Alchemy.Polish;
using System;

// 显示装备列表的视角 (UI界面名称是“部位预览中的左侧那部分内容”)
namespace Assets.Scripts.com.game.module.Role.Equip
{
    // 参照的其他界面：EquipListView.cs
    // OpenView(UIPanel panel, Vector3 pos)
    // 两个参数不能少，panel是父节点，pos是相对于panel的坐标
    // 每个父节点进来，都需要指定checkSelectFunc
    // 返回true才可以点其他部件，点后再进行跳转
    // checkSelectFunc根据调用者传进来的类型确定

    // 功能
    // 1、选中部件的时候会返回选中部件的位置信息和物品数据，以便父节点获取相应部件信息
    // 2、提升按钮仅展示提升箭头
    // 3、兼容特殊的部件图标，部件颜色，提升箭头，品阶
    // 4、进入此界面不重新进行数据请求
    // 5、提升箭头的显示逻辑根据父节点界面的不同而不同

    public class SimpleEquipList : BaseView<SimpleEquipList>
    {
        /// <summary>
        /// pos is the clicked slot number, 1 to 10. pGoods is null when that slot has no equipment,
        /// so the parent can react to empty slots too.
        /// </summary>
        public delegate bool CheckSelectDelegate(int pos, PGoods pGoods);      // 若检测不通过则返回false

        public override string url { get { return "UI/Role/SimpleEquipList.assetbundle"; } }
        public override ViewLayer layerType { get { return ViewLayer.NoneLayer; } }
        public override ViewType viewType { get { return ViewType.CityView; } }
        public override bool isDestroy { get { return true; } }
        /// <summary>
        /// Slot count; Init expects child objects named "1" to "10".
        /// </summary>
        private const int ITEM_NUM_MAX = 10;

        public delegate void EquipNotification(PEquipPos equipPos, PGoods pGoods);
        /// <summary>
        /// Raised by selectEquip with the chosen slot's position record and goods, both on a click
        /// and after each refresh that ends in a selection.
        /// </summary>
        public event EquipNotification EquipSelectHandler;
        private List<EquipItem> equipList = new List<EquipItem>();
        /// <summary>
        /// Selected slot number, where 0 means none; updateEquip replaces 0 with the first filled
        /// slot.
        /// </summary>
        public int curSelectPos;
        /// <summary>
        /// Goods id of the slot last chosen by selectEquip.
        /// </summary>
        public uint curSelectId;
        private UIPanel pPanel;
        private Vector3 pos;
        /// <summary>
        /// Slot to restore when the view opens. updateEquip(true) copies it into curSelectPos and
        /// resets it to 0, so it applies to one opening only.
        /// </summary>
        public int preSelectPos;

        /// <summary>
        /// Cleared in Clear, so each parent sets its own before it opens the view.
        /// </summary>
        public CheckSelectDelegate checkSelectFunc;
        /// <summary>
        /// Decides which badge, arrow and lock rules updateEquip and UpdateUpTip apply; set only
        /// through OpenView.
        /// </summary>
        private SimpleEquipParentType parentType;
        private uint[] PolishPosArr = new uint[] { 1, 3, 5, 7, 9, 2, 4, 6, 8, 10 };

        protected override void Init()
        {
            // Each slot gets a clone of this arrow template, so the template itself stays hidden.
            GameObject uptip = FindChild("uptipsTemplate");
            uptip.SetActive(false);

            equipList.Clear();
            // Placeholder at index 0 so that slot n is equipList[n]; the loops start at 1 or skip
            // null entries.
            equipList.Add(null);

            for (int index = 0; index < ITEM_NUM_MAX; index++)
            {
                EquipItem equipItem = new EquipItem();
                int icon = index + 1;
                var go = FindChild(icon.ToString());
                equipItem.sprite = go.FindInChild<UISprite>("icon");
                equipItem.select = go.FindInChild<UISprite>("select");
                equipItem.pzk = go.FindInChild<UISprite>("pzk");
                equipItem.bindTips = go.FindChild("bind");
                equipItem.effectBackground = go.FindInChild<UISprite>("effect_background");

                equipItem.bindTips.SetActive(false);

                // Each slot gets its own arrow copy, shrunk and turned 180 degrees, and it stays
                // hidden until UpdateUpTip decides.
                equipItem.upTips = go.AddChild(uptip);
                equipItem.upTips.transform.localScale = new Vector3(0.3f, 0.5f);
                equipItem.upTips.transform.localEulerAngles = new Vector3(0, 0, 180);
                equipItem.upTips.SetActive(false);

                equipItem.refineGo = go.FindChild("refine");
                equipItem.refine = equipItem.refineGo.FindInChild<UILabel>();
                equipItem.stren = go.FindInChild<UILabel>("stren");
                equipItem.element = go.FindInChild<UISprite>("element");
                equipItem.gem = go.FindInChild<UILabel>("gemgrade");
                equipItem.polishGo = go.FindChild("polish");
                equipItem.polishlvl = go.FindInChild<UILabel>("polish/lvl");
                equipItem.stars = go.FindChild("stars");
                equipItem.go = go;
                equipList.Add(equipItem);
                // onEquipClick reads the slot number back from this object's name.
                go.GetComponent<UIWidgetContainer>().onClick = onEquipClick;
            }
            global::com.game.module.test.ViewManager.UnRegister(this);
        }

        private void onEquipClick(GameObject go)
        {
            // Object names are "1" to "10", so this yields the slot index.
            var pos = Convert.ToInt32(go.name);
            if (checkSelectFunc != null)
            {
                // The parent's check runs even for empty slots, and a false result leaves the
                // selection unchanged.
                if (checkSelectFunc(pos, equipList[pos].data) == false)
                {
                    return;
                }
            }

            // An empty slot can pass the check but is never selected.
            if (equipList[pos].data != null)
            {
                curSelectPos = pos;
                selectEquip();
            }
        }

        private void selectEquip()
        {
            // When curSelectPos is 0 it lands on the null placeholder, so nothing is highlighted
            // or raised.
            if (equipList[curSelectPos] == null)
            {
                return;
            }

            PGoods pGoods = null;
            PEquipPos equipPos = null;

            // If the chosen slot is empty, the first filled slot in order 1 to 10 is used instead.
            // For example, with slot 4 empty and slots 2 and 6 filled, slot 2 is selected.
            if (equipList[curSelectPos].data == null)
            {
                for (int i = 1; i < equipList.Count; i++)
                {
                    if (equipList[i].data != null)
                    {
                        pGoods = equipList[i].data;
                        equipPos = equipList[i].equipPos;

                        curSelectPos = equipPos.pos;
                        break;
                    }
                }
            }
            else
            {
                pGoods = equipList[curSelectPos].data;
                equipPos = equipList[curSelectPos].equipPos;
            }

            curSelectId = pGoods.id;
            // Only the selected slot shows its highlight.
            for (int i = 1; i < equipList.Count; i++)
            {
                if (curSelectPos == i)
                {
                    NGUITools.SetActive(equipList[i].select, true);
                }
                else
                {
                    NGUITools.SetActive(equipList[i].select, false);
                }
            }

            if (EquipSelectHandler != null)
            {
                //打开装备详情面板
                EquipSelectHandler(equipPos, pGoods);
            }
        }

        /// <summary>
        /// Redraws the highlight for curSelectPos without raising EquipSelectHandler.
        /// </summary>
        public void UpdateCurSelectPos()
        {
            if (equipList != null)
            {
                for (int i = 1; i < equipList.Count; i++)
                {
                    if (curSelectPos == i)
                    {
                        NGUITools.SetActive(equipList[i].select, true);
                    }
                    else
                    {
                        NGUITools.SetActive(equipList[i].select, false);
                    }
                }
            }
        }

        /// <summary>
        /// Stores the parent and offset before the base OpenView, because HandleAfterOpenView reads
        /// them. type defaults to Alchemy, which UpdateUpTip gives no arrows.
        /// </summary>
        public void OpenView(UIPanel panel, Vector3 pos, SimpleEquipParentType type = SimpleEquipParentType.Alchemy)
        {
            parentType = type;
            pPanel = panel;
            this.pos = pos;
            OpenView();
        }

        public UIPanel GetParentPanel()
        {
            return pPanel;
        }


        /// <summary>
        /// Subscribes while open so that equipment changes refresh the slots.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            Singleton<RoleMode>.Instance.dataUpdated += updateInfoHandler;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<RoleMode>.Instance.dataUpdated -= updateInfoHandler;
        }

        protected override void HandleAfterOpenView()
        {
            transform.parent = pPanel.transform;
            transform.localPosition = pos;
            // One depth above the parent, so the list draws on top of it.
            gameObject.GetComponent<UIPanel>().depth = pPanel.depth + 1;
            // true makes this first refresh restore preSelectPos.
            updateEquip(true);
        }

        /// <summary>
        /// Only UPDATE_EQUIP codes refresh. The refresh is not the opening kind, so the current
        /// selection stays if its slot is still filled.
        /// </summary>
        private void updateInfoHandler(object sender, int code)
        {
            if (code == Singleton<RoleMode>.Instance.UPDATE_EQUIP)
            {
                updateEquip();
            }
        }

        private void updateEquip(bool isinit = false)
        {
            List<PGoods> curEquipSetList = Singleton<RoleMode>.Instance.GetCurEquipSetList();
            // Flags for slots 0 to 10 that received equipment in this pass.
            bool[] posArr = new bool[11];
            foreach (var pGoods in curEquipSetList)
            {
                var sysEquipVo = BaseDataMgr.instance.GetDataById<SysEquipVo>(pGoods.goodsId);
                if (sysEquipVo == null)
                {
                    continue;
                }
                // Skips goods whose config is missing or whose slot falls outside the flags array,
                // so they never index past equipList.
                if (sysEquipVo.pos >= posArr.Length)
                {
                    continue;
                }
                posArr[sysEquipVo.pos] = true;
                var equipItem = equipList[sysEquipVo.pos];
                NGUITools.SetActive(equipItem.sprite, true);
                NGUITools.SetActive(equipItem.pzk, true);
                NGUITools.SetActive(equipItem.effectBackground, true);
                NGUITools.SetActive(equipItem.element, true);
                equipItem.polishGo.gameObject.SetActive(false);
                equipItem.sprite.SetItemIcon(sysEquipVo.icon);

                equipItem.setStars((int)sysEquipVo.star);

                equipItem.bindTips.SetActive(pGoods.bind == 1);

                equipItem.pzk.atlas = Singleton<AtlasManager>.Instance.GetAtlas("common");
                equipItem.pzk.spriteName = UIUtils.getItemFrameNameByColor((BagItemColorType)sysEquipVo.color);

                equipItem.effectBackground.atlas = Singleton<AtlasManager>.Instance.GetAtlas("common");
                // The same colour frame name with a "1" suffix is used as the background sprite.
                equipItem.effectBackground.spriteName = UIUtils.getItemFrameNameByColor((BagItemColorType)sysEquipVo.color) + "1";

                // elemType 0 clears the icon, 1 uses sx_huo, 2 uses sx_lei and any other value
                // uses sx_bing. Only the first entry of pGoods.equip is read.
                equipItem.element.spriteName = pGoods.equip[0].elemType == 0 ? string.Empty :
                                         pGoods.equip[0].elemType == 1 ? "sx_huo" :
                                         pGoods.equip[0].elemType == 2 ? "sx_lei" : "sx_bing";
                // 保存一下该部件的信息
                equipItem.data = pGoods;
                // Kept on the slot so clicks, selectEquip and UpdateUpTip can use it without
                // asking RoleMode again.
                equipItem.equipPos = Singleton<RoleMode>.Instance.GetEquipPos(pGoods.pos);
            }
            // A selection on a slot that is now empty is dropped, so the loop below can pick the
            // first filled slot.
            if (!posArr[curSelectPos])
            {
                curSelectPos = 0;
            }

            // On opening, preSelectPos overrides this. For example, preSelectPos 7 targets slot 7,
            // and if slot 7 is empty selectEquip falls back to the first filled slot. A value of 0
            // lets the loop choose.
            if (isinit)
            {
                curSelectPos = preSelectPos;
                preSelectPos = 0;
            }
            for (int i = 1; i < equipList.Count; i++)
            {
                var equipItem = equipList[i];
                if (posArr[i])
                {
                    NGUITools.SetActive(equipItem.effectBackground, true);
                    equipItem.element.enabled = true;
                    equipItem.stars.SetActive(true);
                    equipItem.polishGo.SetActive(false);

                    // Picks the first filled slot when none is set. With slots 3 and 5 filled and
                    // curSelectPos 0, this picks 3.
                    if (curSelectPos == 0)
                    {
                        curSelectPos = i;
                    }
                }
                else
                {
                    // Empty slots are fully hidden and lose their data, which makes them
                    // unclickable and removes their badges in UpdateUpTip.
                    NGUITools.SetActive(equipItem.effectBackground, false);
                    NGUITools.SetActive(equipItem.sprite, false);
                    NGUITools.SetActive(equipItem.pzk, false);
                    equipItem.bindTips.SetActive(false);
                    equipItem.polishGo.SetActive(false);
                    equipItem.element.enabled = false;
                    equipItem.stars.SetActive(false);
                    equipItem.data = null;
                    equipItem.equipPos = null;
                }

                //Polish
                //比较等级判断是否开启;
                {
                    if (parentType == SimpleEquipParentType.Polish)
                    {
                        // Polish unlock levels come from guide-limit records 541 to 550, one per
                        // slot. If a record is missing, that slot stays open.
                        var lvlvo = BaseDataMgr.instance.GetDataById<SysGuideLimitVo>((uint)(540 + i));
                        // Below the unlock level the slot shows the required level as locked.
                        // Clearing data stops it from being clicked or selected.
                        if (lvlvo != null && MeVo.instance.Level < lvlvo.lvl)
                        {
                            var lvl = lvlvo.lvl;
                            equipItem.polishlvl.text = VoUtils.GetLevelString((uint)lvl,false)[0];
                            NGUITools.SetActive(equipItem.sprite, false);
                            equipItem.stars.SetActive(false);
                            equipItem.bindTips.gameObject.SetActive(false);
                            //dir 边框设置
                            NGUITools.SetActive(equipItem.pzk, false);
                            NGUITools.SetActive(equipItem.effectBackground, false);
                            equipItem.element.enabled = false;
                            equipItem.data = null;
                            equipItem.equipPos = null;
                            equipItem.polishGo.SetActive(true);
                        }
                    }           
                }
            }
            UpdateUpTip();
            // In Polish mode nothing is selected while the player's level is below record 541's
            // level.
            if (parentType == SimpleEquipParentType.Polish)
            {
                var lvlvo = BaseDataMgr.instance.GetDataById<SysGuideLimitVo>((uint)541);
                if (MeVo.instance.Level >= lvlvo.lvl)
                {
                    selectEquip();
                }
            }
            else
            {
                selectEquip();
            }
        }
        /// <summary>
        /// Returns the click container of slot pos, or null for pos 0.
        /// </summary>
        public UIWidgetContainer GetEquipByPos(int pos)
        {
            if (equipList[pos] == null)
            {
                return null;
            }

            return equipList[pos].go.GetComponent<UIWidgetContainer>();
        }


        public override void Update()
        {

        }

        /// <summary>
        /// Sets each slot's arrow and the label that belongs to the parent type. A slot without
        /// data shows no arrow, and each label stays hidden unless the parent type matches and the
        /// value is positive.
        /// </summary>
        public void UpdateUpTip()
        {
            for (int i = 0; i < equipList.Count; i++)
            {
                var equip = equipList[i];
                if (equip == null)
                {
                    continue;
                }

                bool show = false;
                if (equip.data == null)
                {
                    show = false;
                }
                else
                {
                    // Polish asks PolishMode with only the position record. Strength, Gem, Refine
                    // and Soul share AlchemyMode's check, and any other type shows no arrow.
                    switch (parentType)
                    {
                        case SimpleEquipParentType.Strength:
                            show = Singleton<AlchemyMode>.Instance.GetPartsUpTipShow(equip.data, equip.equipPos);                      
                            break;
                        case SimpleEquipParentType.Gem:
                            show = Singleton<AlchemyMode>.Instance.GetPartsUpTipShow(equip.data, equip.equipPos);
                            break;
                        case SimpleEquipParentType.Polish:
                            show = Singleton<PolishMode>.Instance.GetPartsUpTipShow(equip.equipPos);
                            break;
                        case SimpleEquipParentType.Refine:
                            show = Singleton<AlchemyMode>.Instance.GetPartsUpTipShow(equip.data, equip.equipPos);
                            break;
                        case SimpleEquipParentType.Soul:
                            show = Singleton<AlchemyMode>.Instance.GetPartsUpTipShow(equip.data, equip.equipPos);
                            break;
                        default:
                            break;
                    }
                }

                equip.upTips.SetActive(show);

                if (parentType == SimpleEquipParentType.Refine && equip.equipPos != null && equip.equipPos.refine > 0)
                {
                    equip.refineGo.SetActive(true);
                    // For example, refine level 3 shows " 3".
                    equip.refine.text = " "+equip.equipPos.refine;
                }
                else
                {
                    equip.refineGo.SetActive(false);
                }

                if (parentType == SimpleEquipParentType.Strength && equip.equipPos != null && equip.equipPos.stren > 0)
                {
                    NGUITools.SetActive(equip.stren, true);
                    // For example, strength level 5 shows "+5".
                    equip.stren.text = "+" + equip.equipPos.stren;
                }
                else
                {
                    NGUITools.SetActive(equip.stren, false);
                }

                // Shown only when the position holds gems; the text is the total rune level from
                // RuneMode.
                if (parentType == SimpleEquipParentType.Gem && equip.equipPos != null && equip.equipPos.gemList.Count > 0)
                {
                    NGUITools.SetActive(equip.gem, true);
                    equip.gem.text = " " + Singleton<RuneMode>.Instance.getEquipTotalRuneLv(equip.equipPos);
                }
                else
                {
                    NGUITools.SetActive(equip.gem, false);
                }
            }
        }
        /// <summary>
        /// Drops the parent's check, so clicks are not filtered until the next parent assigns one.
        /// </summary>
        public override void Clear()
        {
            checkSelectFunc = null;
            base.Clear();
        }
    }

    /// <summary>
    /// Cached widgets and current data for one slot. data and equipPos are null when the slot is
    /// empty or locked.
    /// </summary>
    class EquipItem
    {
        public UISprite sprite;
        public UISprite select;
        public UISprite pzk;
        public UISprite effectBackground;                 // 选中后的背景
        public UISprite element;                          // 属性
        public GameObject go;
        public PGoods data;
        //提升箭头
        public GameObject upTips;
        //绑定
        public GameObject bindTips;
        //提示网痕
        public GameObject refineGo;
        public PEquipPos equipPos;

        //提示网痕
        public UILabel refine;
        // 强化等级
        public UILabel stren;
        // 宝石完成度
        public UILabel gem;
        // 洗练提示
        public GameObject polishGo;
        public UILabel polishlvl;
        // 星星
        public GameObject stars;

        /// <summary>
        /// Shows the children named "1" to count and hides the rest; for example, count 3 with five
        /// children shows 1 to 3. The container itself is switched on only when count is above 0.
        /// </summary>
        public void setStars(int count)
        {
            for (int i = 0; i < stars.transform.childCount; ++i)
            {
                if(i < count)
                {
                    stars.SetActive(true);
                    stars.FindChild((i + 1).ToString()).SetActive(true);
                }
                else
                {
                    stars.FindChild((i + 1).ToString()).SetActive(false);
                }
            }

        }
    }
}
