/*
 * Popup that shows the last item in EquipPutOnMode's queue, with its colored name, the fight power
 * it would add, and a per-second countdown on the equip button. Clicking the equip button hands
 * off to the mode's EquipPutOn. The close button empties the queue and cancels the timer. A
 * GoodsMode fight-update event redraws the popup, and each redraw restarts the mode's auto-equip
 * timer.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using com.game.module.test;
using com.game.data;
using com.game.consts;
using Com.Game.Module.Role;
using com.game.manager;
using com.game.module.Role.Equip;
using com.game.module.map;
using com.game.vo;
using com.game.utils;
using Com.Game.Module.Equip;
using PCustomDataType;

namespace com.game.module.Role.Equip
{
	public class EquipPutOnView : BaseView<EquipPutOnView>
	{
        /// <summary>
        /// 物品容器
        /// </summary>
        private ItemContainer ic;

        /// <summary>
        /// 装备按钮
        /// </summary>
        private Button btnEquip;

        /// <summary>
        /// 装备名
        /// </summary>
        private UILabel txtEquipName;

        /// <summary>
        /// 装备属性
        /// </summary>
        private UILabel txtAtt;
        
		/// <summary>
		/// Projected fight power with the shown item equipped. It is 0 when it does not apply.
		/// </summary>
		public uint FightPoint;
		
        public override string url
        {
            get
            {
                return "UI/Equip/EquipPutOnView.assetbundle";
            }
        }
        
        public override bool IsCloseCantrol
        {
            get
            {
                return false;
            }
        }
        
        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.TopUILabyer; }
        }

        /// <summary>
        /// 所有池子
        /// </summary>
        public override ViewType viewType
        {
            get { return ViewType.CityView; }
        }

		/// <summary>
		/// The queue belongs to EquipPutOnMode; the view only reads it.
		/// </summary>
		List<PGoods> tipsEquipList
		{
			get
			{
				return Singleton<EquipPutOnMode>.Instance.tipsEquipList;
			}
		}

        protected override void Init()
        {
			ic = FindChild("anchor/item").AddMissingComponent<ItemContainer>().initContainer();
			btnEquip = FindInChild<Button>("anchor/btn_equip");
			txtEquipName = FindInChild<UILabel>("anchor/name");
			txtAtt = FindInChild<UILabel>("anchor/att");

            btnEquip.onClick = OnEquipClick;
			btnEquip.label.text = LanguageManager.GetWord("EquipPutOnView_100");

            // Closing discards every pending tip and stops auto-equip, so nothing gets put on
            // afterwards.
            FindInChild<Button>("anchor/btn_close").onClick = delegate(GameObject o) {
                Singleton<EquipPutOnMode>.Instance.tipsEquipList.Clear();
                Singleton<EquipPutOnMode>.Instance.RemoveAutoEquip();
                CloseView();
            };

			// The first redraw happens here, because ShowBetterEquip does nothing until the item
			// container exists.
			ShowBetterEquip();
        }

		public void OpenView()
        {
			// While the bag view is open, the queue is dropped instead of showing the popup.
			if (Singleton<GoodsView>.Instance.IsOpened)
            {
                Singleton<EquipPutOnMode>.Instance.tipsEquipList.Clear();
                Singleton<EquipPutOnMode>.Instance.RemoveAutoEquip();
                return;
            }

            if (tipsEquipList.Count > 0)
            {
                var pgoods = tipsEquipList[tipsEquipList.Count - 1];
                SysEquipVo equip = BaseDataMgr.instance.GetDataById<SysEquipVo>((uint)pgoods.goodsId);
				// A newest item with zero durability neither opens nor refreshes the popup.
				if(pgoods.durability == 0)
				{
					return ;
				}
               
            }

			// An already open popup is redrawn in place rather than opened again.
			if(IsOpened)
			{
				ShowBetterEquip();
			}
			else
			{
				base.OpenView();
			}
        }
		
		void ShowBetterEquip()
		{
			// This guard covers calls made before Init has built the item container.
			if(gameObject == null || ic == null)
			{
				return ;
			}
			
			if(tipsEquipList.Count > 0)
			{
	            var pgoods = tipsEquipList[tipsEquipList.Count - 1];
                SysEquipVo equip = BaseDataMgr.instance.GetDataById<SysEquipVo>((uint)pgoods.goodsId);
				ic.setGoods(pgoods.goodsId, pgoods.id, true, 0);
                if (GoodsConst.IsEquip(pgoods.goodsId))
                {
                    // The element shown comes from the first entry of the item's equip data.
                    ic.SetElement(pgoods.equip[0].elemType);
                }
				ic.updateGoodsSprite(true);

	            txtEquipName.text =  ColorUtils.GetEquipColor(equip.color, equip.name);

				var oldpower = MeVo.instance.FightPoint;
                PGoods olditem = Singleton<RoleMode>.Instance.getEquipById((uint)pgoods.id);
				// If the item is already worn or is for another job, FightPoint is 0. Otherwise it
				// is the fight power GoodsMode computes with the item on.
				FightPoint = (olditem != null || equip.job != MeVo.instance.job) 
					? 0u : (uint)Singleton<GoodsMode>.Instance.GetUpdateEquipFight((uint)pgoods.id);

				// The label shows only a gain. For example, 5200 against a current 5000 shows
				// "200"; no gain leaves it empty.
				if (FightPoint != 0 && FightPoint > oldpower)
				{
					txtAtt.text =  (FightPoint - oldpower).ToString();
				}
				else
				{
					txtAtt.text = string.Empty;
				}

				// Each redraw restarts the auto-equip timer, and closeTime is set to match it for
				// the countdown label.
				Singleton<EquipPutOnMode>.Instance.DelayAutoEquip();
                closeTime = Singleton<EquipPutOnMode>.Instance.AutoEquipTime + Time.time;
			}
			else
			{
				// With the queue empty, the popup clears itself, closes and cancels auto-equip.
				ic.Clear();
				CloseView();
                Singleton<EquipPutOnMode>.Instance.RemoveAutoEquip();
			}
		}
        private float nextTime = 0;
        private float closeTime = 0;

		/// <summary>
		/// The label is refreshed once a second with the remaining whole seconds, never less than
		/// 1. For example, closeTime 10.0 at time 7.4 shows 2.
		/// </summary>
		public override void Update()
        {
            if (Time.time > nextTime)
            {
                nextTime = Time.time + 1;
                int time = (int)Math.Max(closeTime - Time.time,1);
                this.btnEquip.label.text = String.Format(LanguageManager.GetWord("EquipPutOnView_200"), time);
            } 
        }


        #region 事件回调

        private void OnEquipClick(GameObject go)
        {
            Singleton<EquipPutOnMode>.Instance.EquipPutOn();
        }

		private void GoodsUpdate(object sender, int code)
        {
			// Only fight-power updates trigger a redraw.
			if (code == Singleton<GoodsMode>.Instance.UPDATE_EQUIP_FIGHT)
            {
                ShowBetterEquip();
            }
        }

        #endregion

        #region override
        public override void CancelUpdateHandler()
        {
			Singleton<GoodsMode>.Instance.dataUpdated -= this.GoodsUpdate;
        }

        public override void RegisterUpdateHandler()
        {
			Singleton<GoodsMode>.Instance.dataUpdated += this.GoodsUpdate;
        }
        #endregion

    }
}
