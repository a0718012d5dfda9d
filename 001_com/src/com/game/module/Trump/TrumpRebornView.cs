/*
 * Shows the rebirth preview for one trump and sends the rebirth request. `OpenView(uint)` stores
 * the trump id before opening, and the open hook then runs `update()`, which reads static data
 * from `BaseDataMgr` and live state from `TrumpMode`. `update()` fills the attribute rows, the
 * rebirth caption, the material slot and the marker on the rebirth button. The reborn button sends
 * the cached trump id through `TrumpControl`. A `TrumpMode` update with code `UPDATE_REBORN`
 * closes the view.
 */
using UnityEngine;
using System;
using Assets.Scripts.com.game.consts;
using System.Collections.Generic;
using com.game.module.test;
using com.game.data;
using com.game.vo;
using com.game.manager;
using com.game.consts;
namespace Com.Game.Module.Trump
{
    public class TrumpRebornView : BaseView<TrumpRebornView>
    {
        private ItemContainer item;//材料
        /// <summary>
        /// One entry per child of "talent"; each array holds the name, now, reborn and next labels
        /// in that order, and `update()` addresses them by index 0 to 3.
        /// </summary>
        private List<UILabel[]> listTalent;//属性
        private UILabel labelReborn;//几转
        private uint trumpId;
        /// <summary>
        /// Set only by `update()` from `TrumpMode.AllTrumps`, so it stays null until a refresh gets
        /// past the static-data check.
        /// </summary>
        private PCustomDataType.PTrump pTrump;
        private GameObject hhhd;

        public TrumpRebornView()
        {
        }

        // Public properties
        public override string url
        {
            get { return "UI/Trump/TrumpRebornView.assetbundle"; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.TopUILabyer; }
        }

        public override bool IsShowMoney
        {
            get { return true; }
        }

        // Methods
        protected override void Init()
        {
            base.Init();
            FindInChild<Button>("btn_close").onClick = (go) => CloseView();
            item = FindChild("item").AddMissingComponent<ItemContainer>().initContainer();
            listTalent = new List<UILabel[]>();
            // The number of rows built here sets how many attribute rows `update()` fills from the
            // `GetAtt` arrays.
            foreach (Transform trans in this.FindInChild<Transform>("talent"))
            {
                UILabel[] info = new UILabel[]{
                    trans.Find("name").GetComponent<UILabel>(), 
                    trans.Find("now").GetComponent<UILabel>(), 
                    trans.Find("reborn").GetComponent<UILabel>(), 
                    trans.Find("next").GetComponent<UILabel>()};
                listTalent.Add(info);
            }
            labelReborn = this.FindInChild<UILabel>("reborn");
            FindInChild<Button>("btnReborn").onClick = this.onReborn;
            // Child marker under the rebirth button, shown or hidden in `update()` from
            // `TrumpLogic.CanReborn`.
            hhhd = FindChild("btnReborn/hhhd");
        }

        private void onReborn(GameObject go)
        {
            // Without a successful refresh there is no cached trump, so the click does nothing.
            if (pTrump != null)
            {
                Singleton<TrumpControl>.Instance.Send_38_7(pTrump.trumpId);
            }
        }

        public override void RegisterUpdateHandler()
        {
            base.RegisterUpdateHandler();
            Singleton<TrumpMode>.Instance.dataUpdated += new DataUpateHandler(this.DataUpdated);
        }

        public override void CancelUpdateHandler()
        {
            base.CancelUpdateHandler();
            Singleton<TrumpMode>.Instance.dataUpdated -= new DataUpateHandler(this.DataUpdated);
        }

        private void DataUpdated(System.Object sender, int code)
        {
            // Any other sender or code is ignored; a finished rebirth closes the panel instead of
            // refreshing it.
            if (sender == Singleton<TrumpMode>.Instance && code == TrumpMode.UPDATE_REBORN)
            {
                this.CloseView();
            }
        }

        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();
            this.update();
        }

        private void update()
        {
            // Any exception during the refresh is caught and logged, so the view keeps whatever
            // labels were already set.
            try
            {
                SysTrumpVo trumpVo = BaseDataMgr.instance.GetDataById<SysTrumpVo>(this.trumpId);
                List<TrumpVo> lisTrumpVo = Singleton<TrumpMode>.Instance.AllTrumps;
                if (trumpVo == null || lisTrumpVo == null)
                {
                    return;
                }

                pTrump = lisTrumpVo.Find(o => o.pTrump.trumpId == trumpId).pTrump;

                hhhd.SetActive(TrumpLogic.CanReborn(pTrump));

                byte level = pTrump == null ? (byte)0 : pTrump.transLvl;
                // Attributes are fetched for the current rebirth level and the one after it; a
                // null `next` is taken to mean no further rebirth, and the rows, caption and cost
                // below all branch on that.
                uint[][] now = Singleton<TrumpMode>.Instance.GetAtt(this.trumpId, level);
                uint[][] next = Singleton<TrumpMode>.Instance.GetAtt(this.trumpId, (byte)(level + 1));
                for (int i = 0; i < listTalent.Count; i++)
                {
                    // Column 0 of each attribute entry is used as the attribute id in the
                    // `"Role.Attr"` key, and column 2 is used as the displayed value.
                    listTalent[i][0].text = LanguageManager.GetWord("Role.Attr" + now[i][0]) + LanguageManager.GetWord("MountRebornView_100");
                    listTalent[i][1].text = now[i][2].ToString();
                    if (next == null)
                    {
                        listTalent[i][3].SetActive(false);
                        listTalent[i][2].text = LanguageManager.GetWord("MountRebornView_200");
                    }
                    else
                    {
                        listTalent[i][3].SetActive(true);
                        // The fourth label gets `level * 50 + 100` wrapped in an NGUI colour tag;
                        // at level 2 it shows 200.
                        listTalent[i][3].text = string.Format("[09C600]{0}[-]", ((int)level * 50 + 100).ToString());
                        listTalent[i][2].text = next[i][2].ToString();
                    }
                }
                string str = Singleton<MountMode>.Instance.GetRebornString(level, true);
                // Reads "current" alone at the last level, otherwise "current → next", using the
                // rebirth strings from `MountMode`.
                labelReborn.text = next == null ? str : str + " → " + Singleton<MountMode>.Instance.GetRebornString((byte)(level + 1), true);

                int have = Singleton<Com.Game.Module.Role.GoodsMode>.Instance.getGoodsCountInBag(trumpVo.soul_id, -1);
                item.setGoods(trumpVo.soul_id, 0, true);

                // The cost is read from `rebirth_cost` using the current level as the index; for
                // example, at level 1 it reads `rebirth_cost[1]`. At the last level the cost is 0.
                uint price = next == null ? 0 : trumpVo.rebirth_cost[level];
                item.setItemCount(price, true);
                // The count turns red when the bag holds fewer souls than the cost, for example 3
                // held against 5 needed.
                item.labelNumber.color = have >= price ? ColorConst.WHITE_COLOR : ColorConst.RED_COLOR;

                item.updateGoodsSprite();
            }
            catch (Exception)
            {
                Debug.LogError("更新宠物转生信息出错");
            }
        }

        public void OpenView(uint trumpId)
        {
            // The id must be stored before opening, because the open hook calls `update()`, which
            // reads it.
            this.trumpId = trumpId;
            this.OpenView();
        }

    }
}
