/*
 * Routes item, monster, trump, power, activity and text tips to their views. The register methods
 * bind a press or click handler to a UI container, replacing any handler it already had. On press
 * they open the matching view at the container's world position. On release they close it, mostly
 * only under A_AutoRule. ShowGoodsTips and the equip click handler send equipment with
 * EquipVo.type 7 to 13 to WingEquipView and other equipment to EquiptTipsView. Other goods go, by
 * GoodsConst category, to the trump, medal or generic goods view. Registering again on the same
 * container overwrites the handler, because onPress and onClick are assigned with = and not added
 * with +=.
 */
using com.u3d.bases.debug;
using UnityEngine;
using com.game.data;
using com.game.consts;
using com.game.module.test;
using Com.Game.Module.Trump;
using com.game.vo;
using PCustomDataType;
using Assets.Scripts.com.game.module.Alchemy;
using Assets.Scripts.com.game.module.Alchemy.Wing;

namespace Com.Game.Module.Tips
{
    public class TipsManager : Singleton<TipsManager>
    {
        public void CloseAllTips()
        {
        }

        /// <summary>
        /// A null container is logged and skipped. Otherwise, press opens the monster view at the
        /// container's position and layer, and release closes it only under A_AutoRule.
        /// </summary>
        public void openTipsByMonsterId(uint monsterId, MonsterContainer monsterContainer, PopupRule popupRule, ViewLayer layerType = ViewLayer.TopUILabyer)
        {
            if (monsterContainer == null)
            {
                Log.error(monsterContainer, "can not be null");
                return;
            }
            monsterContainer.onPress = ((GameObject go, bool state) =>
            {
                if (state)
                {
                    Assets.Scripts.com.game.module.Tips.MonsterTipsView.Instance.openViewByMonsterVo(monsterId, popupRule, monsterContainer.transform.position.x, monsterContainer.transform.position.y, layerType);
                }
                else
                {
                    if (popupRule == PopupRule.A_AutoRule)
                    {
                        Assets.Scripts.com.game.module.Tips.MonsterTipsView.Instance.CloseView();
                    }
                }
            });
        }
        /// <summary>
        /// Click handler used when equipment tips work in click mode. It returns quietly if the
        /// clicked object has no ItemContainer or no goods info.
        /// </summary>
        private void OnEquiptTipsBtnClick(GameObject e)
        {
            ItemContainer e_ic = e.GetComponent<ItemContainer>();
            if (e_ic == null || e_ic.GoodsInfo == null)
                return;
            if (e_ic.EquipVo.type == 7 ||
                e_ic.EquipVo.type == 8 ||
                e_ic.EquipVo.type == 9 ||
                e_ic.EquipVo.type == 10 ||
                e_ic.EquipVo.type == 11 ||
                e_ic.EquipVo.type == 12 ||
                e_ic.EquipVo.type == 13)
            {
                EquiptTipsCompareView.Instance.CloseView();
                WingEquipView.Instance.CloseView();
                // The second argument is false when the tips state is NoBtns or FuncBtns, and true
                // for any other state.
                WingEquipView.Instance.OpenView(e_ic.GoodsInfo, (e_ic.equiptTipsState == EquiptTipsState.NoBtns || e_ic.equiptTipsState == EquiptTipsState.FuncBtns) ? false : true);
            }
            else
            {
                EquiptTipsView.Instance.CloseView();
                // The view is closed first and then reopened, so a second click on an item
                // rebuilds the tip rather than leaving the old one.
                EquiptTipsView.Instance.OpenViewByVo(e_ic.GoodsInfo, e_ic.equiptTipsState, PopupRule.A_AutoRule, e, 0, false, e_ic.equipPos);
            }
        }

        /// <summary>
        /// 展示物品tips
        /// </summary>
        public void ShowGoodsTips(uint goodsId, ItemContainer itemContainer, PopupRule popupRule, object data = null, int istyle = 0)
        {
            // Every branch except equipment uses this world position to place its view.
            float viewX = itemContainer.transform.position.x;
            float viewY = itemContainer.transform.position.y;
            if (GoodsConst.IsEquip(goodsId))
            {
                if (itemContainer.EquipVo.type == 7 ||
                    itemContainer.EquipVo.type == 8 ||
                    itemContainer.EquipVo.type == 9 ||
                    itemContainer.EquipVo.type == 10 ||
                    itemContainer.EquipVo.type == 11 ||
                    itemContainer.EquipVo.type == 12 ||
                    itemContainer.EquipVo.type == 13)
                {
                    EquiptTipsCompareView.Instance.CloseView();
                    WingEquipView.Instance.CloseView();
                    WingEquipView.Instance.OpenView(itemContainer.GoodsInfo, (itemContainer.equiptTipsState == EquiptTipsState.NoBtns || itemContainer.equiptTipsState == EquiptTipsState.FuncBtns) ? false : true);
                }
                else
                {
                    // For equipment the popupRule argument is ignored and A_AutoRule is always
                    // used. A PGoods in data opens the view from that object; any other data falls
                    // back to a lookup by id.
                    if (data != null && data is PGoods)
                    {
                        EquiptTipsView.Instance.OpenViewByVo(data as PCustomDataType.PGoods, EquiptTipsState.NoBtns, PopupRule.A_AutoRule, itemContainer.gameObject, 0, false, itemContainer.equipPos);
                    }
                    else
                    {
                        EquiptTipsView.Instance.OpenViewById(goodsId, EquiptTipsState.NoBtns, PopupRule.A_AutoRule, itemContainer.gameObject, itemContainer.equipPos, null);
                    }

                    EquiptTipsView.Instance.SetBind(itemContainer.isBind);
                }
            }
            else if (GoodsConst.IsTrump(goodsId))
            {
                openTrumpTips(goodsId,itemContainer,popupRule);
            }
            else if (GoodsConst.IsMedal(goodsId))
            {
                // istyle is passed on only here, to medal tips.
                com.game.module.Tips.MedalTips.Instance.openViewByID(goodsId, popupRule, viewX, viewY,true,istyle);
            }
            else
            {
                Assets.Scripts.com.game.module.Tips.GoodsTipsView.Instance.openViewByGoodsId(goodsId, popupRule, viewX, viewY, null, string.Empty, true);
                Assets.Scripts.com.game.module.Tips.GoodsTipsView.Instance.SetBind(itemContainer.isBind);
            }
        }
        public void openTipsByGoodsId(uint goodsId, ItemContainer itemContainer, PopupRule popupRule, PGoods pgoods = null)
        {
            if (itemContainer == null)
            {
                Log.error(itemContainer, "can not be null");
                return;
            }
            // Removing first keeps repeated registration from stacking OnEquiptTipsBtnClick.
            // Removing a handler that was never added does nothing.
            itemContainer.onClick -= OnEquiptTipsBtnClick;
            if (GoodsConst.IsEquip(goodsId) && itemContainer.equipTipsModeClick)
            {
                itemContainer.onClick += OnEquiptTipsBtnClick;
                // Clearing onPress stops a press from also opening tips, so equipment in click
                // mode opens only through OnEquiptTipsBtnClick.
                itemContainer.onPress = null;
                return;
            }

            // While the Alchemy view's gem tab is selected, the method returns before assigning
            // onPress, so whatever press handler the container already had stays.
            if (AlchemyView.Instance.currentClickNavID == AlchemyView.NAVIGATION_TYPE.NAV_Gem)
            {
                return;
            }

            itemContainer.onPress = ((GameObject go, bool state) =>
            {
                if (state)
                {
                    itemContainer.TryOpenTips();
                }
                else
                {
                    // Closing happens only if SetTipsClose returns true and the rule is
                    // A_AutoRule. The close branch checks soul-star goods, which the open paths
                    // here never single out.
                    if (itemContainer.SetTipsClose() && popupRule == PopupRule.A_AutoRule)
                    {
                        if (GoodsConst.IsEquip(goodsId))
                            EquiptTipsView.Instance.CloseView();
                        else if (GoodsConst.IsTrump(goodsId))
                            Assets.Scripts.com.game.module.Tips.TrumpTipsView.Instance.CloseView();
                        else if (GoodsConst.IsMedal(goodsId))
                            com.game.module.Tips.MedalTips.Instance.CloseView();
                        else if (GoodsConst.isSoulStar(goodsId))
                            Assets.Scripts.com.game.module.Tips.SoulStarTipsView.Instance.CloseView();
                        else
                            Assets.Scripts.com.game.module.Tips.GoodsTipsView.Instance.CloseView(); 
                    }
                }
            });
        }

        /// <summary>
        /// Null data removes the press handler instead of binding one. When the container is a
        /// Button, the handler is set through the Button type; otherwise on the container.
        /// </summary>
        public void regisetTipsByTrump(object data, UIWidgetContainer container, PopupRule popupRule)
        {
            var btn = container as Button;
            if (data == null)
            {
                if (btn != null)
                {
                    btn.onPress = null;
                }
                else
                {
                    container.onPress = null;
                }
                return;
            }
            UIWidgetContainer.BoolDelegate bd = ((GameObject go, bool state) =>
            {
                if (state)
                {
                    openTrumpTips(data, container, popupRule);
                }
                else
                {
                    if (popupRule == PopupRule.A_AutoRule)
                    {
                        Assets.Scripts.com.game.module.Tips.TrumpTipsView.Instance.CloseView();
                    }
                }
            });
            if (btn != null)
            {
                btn.onPress = bd;
            }
            else
            {
                container.onPress = bd;
            }
        }
        /// <summary>
        /// Unlike the other registrations, release always closes the text tip whatever the rule,
        /// and wc is not checked for null.
        /// </summary>
        public void registTextTips(UIWidgetContainer wc, string text, PopupRule rule)
        {
            wc.onPress = (go, state) =>
            {
                if (state)
                {
                    Vector3 pos = go.transform.position;
                    Assets.Scripts.com.game.module.Tips.TextTipsView.Instance.openView(text, rule, pos.x, pos.y);
                }
                else
                {
                    Assets.Scripts.com.game.module.Tips.TextTipsView.Instance.CloseView();
                }
            };
        }
        /// <summary>
        /// Accepts a trump id as int or uint, or one of four trump data objects; any other type,
        /// including null, opens nothing. An int id is cast straight to uint.
        /// </summary>
        public void openTrumpTips(object data, UIWidgetContainer container, PopupRule popupRule)
        {
            if (data is int || data is uint)
            {
                uint trumpId = data is int ? (uint)(int)data : (uint)data;
                Assets.Scripts.com.game.module.Tips.TrumpTipsView.Instance.openViewByTrumpId(trumpId, popupRule, container.transform.position.x, container.transform.position.y);
            }
            else if (data is PTrump)
            {
                Assets.Scripts.com.game.module.Tips.TrumpTipsView.Instance.openViewByTrumpVo((PTrump)data, popupRule, container.transform.position.x, container.transform.position.y);
            }
            else if (data is TrumpVo)
            {
                Assets.Scripts.com.game.module.Tips.TrumpTipsView.Instance.openViewByTrumpVo((TrumpVo)data, popupRule, container.transform.position.x, container.transform.position.y);
            }
            else if (data is LingBaoGroupItemVO)
            {
                Assets.Scripts.com.game.module.Tips.TrumpTipsView.Instance.openViewByTrumpVo((LingBaoGroupItemVO)data, popupRule, container.transform.position.x, container.transform.position.y);
            }
            else if (data is PCustomDataType.PTrumpSetSnapshot)
            {
                Assets.Scripts.com.game.module.Tips.TrumpTipsView.Instance.openViewByTrumpVo((PCustomDataType.PTrumpSetSnapshot)data, popupRule, container.transform.position.x, container.transform.position.y);
            }
        }
        /// <summary>
        /// Same pattern as the trump registration. The PowerTipsType is captured and handed to the
        /// power view on each press.
        /// </summary>
        public void regisetTipsByPPower(PPower data, UIWidgetContainer container, PopupRule popupRule, Assets.Scripts.com.game.module.Tips.PowerTipsType type)
        {
            var btn = container as Button;
            if (data == null)
            {
                if (btn != null)
                {
                    btn.onPress = null;
                }
                else
                {
                    container.onPress = null;
                }
                return;
            }
            UIWidgetContainer.BoolDelegate bd = ((GameObject go, bool state) =>
            {
                if (state)
                {
                    Assets.Scripts.com.game.module.Tips.PowerTipsView.Instance.openViewByPPower(data, popupRule, container.transform.position.x, container.transform.position.y, type);
                }
                else
                {
                    if (popupRule == PopupRule.A_AutoRule)
                    {
                        Assets.Scripts.com.game.module.Tips.PowerTipsView.Instance.CloseView();
                    }
                }
            });
            if (btn != null)
            {
                btn.onPress = bd;
            }
            else
            {
                container.onPress = bd;
            }
        }
        /// <summary>
        /// Binds a click, not a press, and nothing here closes the activity view; null data clears
        /// the click handler.
        /// </summary>
        public void regiestActivityTips(SysDailyActivityVo data, UIWidgetContainer container)
        {
            var btn = container as Button;
            if (data == null)
            {
                if (btn != null)
                {
                    btn.onClick = null;
                }
                else
                {
                    container.onClick = null;
                }
                return;
            }
            UIWidgetContainer.VoidDelegate vd = ((GameObject go) =>
            {
                com.game.module.Tips.ActivityTipsView.Instance.openViewByVO(data, container.transform.position.x, container.transform.position.y);
            });
            if (btn != null)
            {
                btn.onClick = vd;
            }
            else
            {
                container.onClick = vd;
            }
        }
    }

}
