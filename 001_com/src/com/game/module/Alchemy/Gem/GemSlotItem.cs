/*
 * Shows one gem slot as an item icon with a lock state and a selection highlight. Init builds the
 * icon with an empty image, stores the slot index and then calls UpdateLock, which locks the slot
 * either by player level read from RuneMode.slotUnLockLvl, or for slot 5 by a VIP requirement from
 * the VIP privilege table. SetSelectState toggles the highlight sprite found during Init.
 */
using Assets.Scripts.com.game.module.Alchemy.Polish;
using Com.Game.Module.Manager;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.utils;
using com.game.vo;
using UnityEngine;

namespace com.game.module.Alchemy.Gem
{
    public class GemSlotItem : MonoBehaviour
    {
        public int index;
        public ItemContainer item;
        public bool isLock;
        public GameObject go_lock;
        private UISprite selectBG;

        public void Init(int index)
        {
            selectBG = NGUITools.FindInChild<UISprite>(gameObject, "selectBG");
            item = gameObject.AddComponent<ItemContainer>().initContainer();
            item.setTipsActive(false);
            item.setGoods(Singleton<ItemManager>.Instance.EMPTY_ICON, 0, true, 0);
            item.updateGoodsSprite(true);
            // The index must be stored before UpdateLock, which reads it to pick the unlock rule.
            this.index = index;
            UpdateLock();
        }

        public void UpdateLock()
        {
            UILabel ui_lvl = NGUITools.FindInChild<UILabel>(item.gameObject, "lab_lv");
            go_lock = NGUITools.FindChild(item.gameObject, "lock");
            // Slot 5 is the only index whose lock comes from VIP level rather than from
            // slotUnLockLvl.
            if (index != 5)
            {
                // Locked while the required level is above the player's: a requirement of 30 at
                // level 29 shows "Lv.30", and at level 30 the slot unlocks and the label hides.
                if (RuneMode.slotUnLockLvl[index] > MeVo.instance.Level)
                {
                    ui_lvl.text = "Lv." + RuneMode.slotUnLockLvl[index];
                    NGUITools.SetActive(ui_lvl, true);
                    isLock = true;
                }
                else
                {
                    NGUITools.SetActive(ui_lvl, false);
                    isLock = false;
                }
            }
            else
            {
                var list = BaseDataMgr.instance.GetDataListByType<SysVipDroitVo>().FindAll(o => o.type==42);
                // With no entry of type 42, the label and isLock keep their previous values;
                // unlike the level branch, the VIP label stays visible after unlocking.
                if (list.Count>0)
                {
                    ui_lvl.text = "VIP" + list[0].vip;
                    NGUITools.SetActive(ui_lvl, true);
                    if (MeVo.instance.vip>= list[0].vip)
                    {
                        isLock = false;
                    }
                    else
                    {
                        isLock = true;
                    }
                }
            }
        }

        public void SetSelectState(bool val)
        {
            if (selectBG != null)
            {
                NGUITools.SetActive(selectBG, val);
            }
        }
    }
}
