/*
 * Shows a timed popup for a newly obtained better equipment item, with a button that leads to the
 * identify screen. Callers pass the goods to OpenView, which stores them before the base class
 * opens the view; ShowBetterEquip then reads them to fill the icon, element and coloured name.
 * Update closes the popup ten seconds after it is filled, and the checkbox state is copied to a
 * static field on close.
 */
using UnityEngine;
using com.game.manager;
using com.game.vo;
using com.game.utils;
using Assets.Scripts.com.game.module.Identify;
using com.game.module.Bag;
using com.game.data;
using com.game.module.map;
using com.game.Public.Message;
using com.game.sound;
using Com.Game.Module.Equip;
using com.game.module.Role;
using com.game.module.Task;
using com.game.module.Task;
using Com.Game.Module.Activity;
using Com.Game.Module.Friend;
using PCustomDataType;
using com.game.module.test;
using com.game.module.main;


namespace com.game.module.Role.Equip
{
    /// <summary>
    /// 获得更好装备的鉴定提示界面
    /// </summary>
    public class EquipIdentifyView : BaseView<EquipIdentifyView>
    {
        private ItemContainer ic;
        private Button btnEquip;
        private UILabel txtEquipName;
        private PGoods tipsEquip;
        private UIToggle checkBox;
        /// <summary>
        /// Holds the checkbox value past the view's destruction; HandleBeforeCloseView writes it
        /// each time the popup closes.
        /// </summary>
        public static bool defultCkbValue = false;

        /// <summary>
        /// Deadline in Time.time seconds, set to the fill time plus 10 by ShowBetterEquip.
        /// </summary>
        private float closeTime = 0;

        public override bool IsCloseCantrol
        {
            get { return false; }
        }
        
        public override string url
        {
            get { return "UI/Equip/EquipIdentifyView.assetbundle"; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.TopUILabyer; }
        }

        public override ViewType viewType
        {
            get { return ViewType.CityView; }
        }

        protected override void Init()
        {
            FindInChild<Button>("anchor/btn_close").onClick = delegate { CloseView(); };
            ic = FindChild("anchor/item").AddMissingComponent<ItemContainer>().initContainer();
            btnEquip = FindInChild<Button>("anchor/btn_equip");
            txtEquipName = FindInChild<UILabel>("anchor/name");
            checkBox = gameObject.FindInChild<UIToggle>("anchor/notTips/ckb_danxuan_gou");

            btnEquip.onClick = this.OnEquipClick;

            ShowBetterEquip();
        }

        protected override void HandleBeforeCloseView()
        {
            defultCkbValue = checkBox.value;
        }

        public override void Update()
        {
            // For example, filled at Time.time 50 means the first frame past 60 closes the view.
            if (Time.time > closeTime)
                CloseView();
        }

        public void OpenView(PGoods pgoods)
        {
            // Must be set before base.OpenView, since ShowBetterEquip reads goodsId, id and
            // equip[0] from it.
            tipsEquip = pgoods;
            base.OpenView();
        }

        /// <summary>
        /// 显示获得的更高等级装备
        /// </summary>
        private void ShowBetterEquip()
        {
            closeTime = Time.time + 10f;
            SysEquipVo vo = BaseDataMgr.instance.GetDataById<SysEquipVo>(tipsEquip.goodsId);
            ic.setGoods(tipsEquip.goodsId, tipsEquip.id, true, 0);
            // Expects the goods to carry at least one equip entry.
            ic.SetElement(tipsEquip.equip[0].elemType);
            ic.updateGoodsSprite(true);
            txtEquipName.text = ColorUtils.GetEquipColor(vo.color, vo.name);
        }

        /// <summary>
        /// 装备按钮
        /// </summary>
        private void OnEquipClick(GameObject go)
        {
            CloseView();
            // The popup is already closed, so a failed gate check just ends here with nothing else
            // opened.
            if (!OpenLevelLimitManager.CheckOpenState(127, true))
                return;

            // Clears every open view first so the identify view and main view open on a clean
            // stack.
            ViewManager.CloseAllView(false, null);
            Singleton<IdentifyMainView>.Instance.OpenIdentifyView(Assets.Scripts.com.game.module.Identify.IdentifyView.IdentifyViewType.first,tipsEquip.id);
            Singleton<MainView>.Instance.OpenView();
        }
    }
}
