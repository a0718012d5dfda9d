/*
 * Shows a buff button that opens a popup listing the player's displayed buffs. The list is rebuilt
 * when the view opens and whenever BuffMode reports UPDATE_ME_BUFF. That same event also forwards
 * GlobalBuffMode.UPDATE_BUFF to GlobalBuffMode's listeners. Opening the popup fills pooled
 * GlobalBuffItem rows from the list and sizes the background for up to three rows.
 */
using Com.Game.Module.Buff;
using com.game.manager;
using com.game.module.test;
using System;
using System.Collections.Generic;
using UnityEngine;
using com.game.vo;
using Assets.Scripts.com.game.module;

namespace com.game.module.main
{
    public class GlobalBuffView : BaseView<GlobalBuffView>
    {
        GameObject buffListView;
        UISprite listBG;
        Button btn_close;
        ItemAsynCreater buffListCreater;
        private UIWidgetContainer sp_mask;
        private UIWidgetContainer btn_buff;

        List<BuffData> buffVOList;

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }
        }
        protected override void Init()
        {
            btn_buff = FindInChild<UIWidgetContainer>("buffIcon");
            btn_buff.onClick = OnOpenBuffList;
            btn_buff.SetActive(true);

            buffListView = this.FindChild("list");
            buffListView.SetActive(false);
            listBG = buffListView.GetComponent<UISprite>();
            sp_mask=this.FindInChild<UIWidgetContainer>("list/mask");
            sp_mask.onClick=OnHideBuffList;
            btn_close = buffListView.FindInChild<Button>("btn_close");
            btn_close.onClick = OnHideBuffList; ;
            // Rows come from the ItemAsynCreater on panel/grid, which uses its "item" child as the
            // template.
            buffListCreater = NGUITools.AddMissingComponent<ItemAsynCreater>(NGUITools.FindChild(buffListView, "panel/grid"));
            buffListCreater.itemTemplete = NGUITools.FindChild((buffListCreater as Component).gameObject, "item");
        }
        protected override void HandleAfterOpenView()
        {
            UpdateBuffList();
        }
        public override void RegisterUpdateHandler()
        {
            BuffMode.Instance.dataUpdated += DataUpdated;
        }
        public override void CancelUpdateHandler()
        {
            BuffMode.Instance.dataUpdated -= DataUpdated;
        }
        public override void DataUpdated(object sender, int code)
        {
            if (code == BuffMode.Instance.UPDATE_ME_BUFF)
            {
                UpdateBuffList();
                // Buff bonuses depend on the same buff list, so GlobalBuffMode listeners are told
                // to refresh too.
                GlobalBuffMode.Instance.DataUpdate(GlobalBuffMode.UPDATE_BUFF);
            }
        }

        public override void OpenView()
        {
            if (MainTopGongNengView.Instance.IsOpened) return;
            base.OpenView();
        }

        private void UpdateBuffList()
        {
            // Lists only buffs whose isDisplay is 1. The 999999 entry is appended last, and the
            // loop removes the first 999999 entry it finds and stops when function 20003 is not
            // open.
            buffVOList = MeVo.instance.FindtBuffAll(e => e.pBuff.isDisplay == 1);
            buffVOList.Add(new BuffData(new PCustomDataType.PBuff() { id = 999999 }));

            for(int i = 0; i < buffVOList.Count; i++)
            {
                BuffData data = buffVOList[i];
                if(data.id == 999999 && !GameConfig.isFuncOpen(20003))
                {
                    buffVOList.Remove(data);
                    break;
                }
            }

            // While the 999999 entry is kept, the button shows even with no displayed buffs. It
            // hides only when the list ends up empty.
            btn_buff.SetActive(buffVOList != null && buffVOList.Count > 0);
        }


        private void OnOpenBuffList(GameObject go)
        {
            buffListView.SetActive(true);
            // Hides every pooled row before the rows for this list are fetched by index and
            // filled.
            buffListCreater.SetItemListActive(false);
            for (int i = 0; i < buffVOList.Count; i++)
            {
                GlobalBuffItem buff = buffListCreater.GetPoolItem<GlobalBuffItem>(i);
                buff.SetInfo(buffVOList[i]);

            }
            int count = Mathf.Min(buffVOList.Count, 3);
            // The height is 136 for the first row, plus one cellHeight for each further row up to
            // three, plus 40 when there are more than three. For example, 5 rows with cellHeight
            // 100 give 136 + 200 + 40 = 376.
            listBG.height = 136 + (count - 1) * (int)buffListCreater.grid.cellHeight + (buffVOList.Count > 3 ? 40: 0);
            buffListCreater.Reposition();
        }

        private void OnHideBuffList(GameObject go)
        {
            buffListView.SetActive(false);
        }
    }
}
