/*
 * Runs the reborn (转生) screen for one mount. OpenView(mountId) stores the id and opens the view.
 * HandleAfterOpenView then calls update, which reads the static SysMount row and the player's
 * PMount. It fills each talent row with the current and next reborn level's values, plus the
 * reborn level text and the soul item cost. The reborn button sends a request through
 * MountControl, and when MountMode reports UPDATE_REBORN the view closes itself.
 */
using System;
using System.Collections.Generic;
using com.game.data;
using com.game.manager;
using com.game.consts;
using com.game.module.test;
using Com.Game.Module.Role;
using PCustomDataType;
using UnityEngine;


namespace com.game.module.Mount
{
    class MountRebornView : BaseView<MountRebornView>
    {
        private ItemContainer item;
        private List<UILabel[]> listTalent;
        private UILabel labelReborn;
        private uint mountId;
        private PMount pMount;
        /// <summary>
        /// hhhd sits under the reborn button and is shown only while MountMode.IsReborn is true for
        /// this mount.
        /// </summary>
        private GameObject hhhd;

        public override string url
        {
            get { return "UI/Mount/MountRebornView.assetbundle"; }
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

        public override bool IsShowMoney
        {
            get
            {
                return true;
            }
        }
        #region 对应事件

        protected override void Init()
        {
            base.Init();
            FindInChild<Button>("btn_close").onClick = delegate { CloseView();};
            item = FindChild("item").AddMissingComponent<ItemContainer>().initContainer();
            listTalent = new List<UILabel[]>();
            // Each child of "talent" becomes one row of name, now, reborn and next labels, and row
            // i later shows attribute row i.
            foreach (Transform trans in FindInChild<Transform>("talent"))
            {
                UILabel[] labels = new UILabel[]
                {
                    trans.Find("name").GetComponent<UILabel>(),
                    trans.Find("now").GetComponent<UILabel>(),
                    trans.Find("reborn").GetComponent<UILabel>(),
                    trans.Find("next").GetComponent<UILabel>()
                };
                listTalent.Add(labels);
            }
            labelReborn = FindInChild<UILabel>("reborn");
            FindInChild<Button>("btnReborn").onClick = onReborn;
            hhhd = FindChild("btnReborn/hhhd");
        }

        private void onReborn(GameObject go)
        {
            // pMount is set only by update, so the button does nothing before update finds the
            // player's copy of this mount.
            if (pMount != null)
            {
                Singleton<MountControl>.Instance.Reborn(pMount.mountId);
            }
        }

        public override void RegisterUpdateHandler()
        {
            base.RegisterUpdateHandler();
            Singleton<MountMode>.Instance.dataUpdatedWithParam += DataUpdatedWithParam;
        }

        public override void CancelUpdateHandler()
        {
            base.CancelUpdateHandler();
            Singleton<MountMode>.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;
        }
        /// <summary>
        /// 收到转生坐骑通知，关闭界面
        /// </summary>
        private void DataUpdatedWithParam(object sender, int code, object param)
        {
            // Both the sender and the code must match, so other notifications on the same event
            // are ignored.
            if (sender == Singleton<MountMode>.Instance && code == MountMode.UPDATE_REBORN)
            {
                CloseView();
            }
        }

        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();
            // Runs after opening so that the mountId stored by OpenView is in place.
            update();
        }
        #endregion

        private void update()
        {
            try
            {
                SysMount sysData = BaseDataMgr.instance.GetDataById<SysMount>(mountId);
                var pMounts = Singleton<MountMode>.Instance.MountList;
                if (sysData == null || null == pMounts)
                {
                    return;
                }
                pMount = pMounts.Find((o) => { return o.mountId == mountId; });
                hhhd.SetActive(Singleton<MountMode>.Instance.IsReborn(mountId));
                // The current reborn level, treated as 0 when the player does not own the mount.
                byte t = (pMount == null ? (byte)0 : pMount.transLvl);
                uint[][] arrAtt = Singleton<MountMode>.Instance.GetAtt(mountId, t);
                // A null next-level table marks the final reborn level and switches every row, the
                // level text and the cost to their "max" forms.
                uint[][] arrAttNext = Singleton<MountMode>.Instance.GetAtt(mountId, (byte)(t + 1));
                for (int i = 0; i < listTalent.Count; i++)
                {
                    // Column 0 of an attribute row supplies the attribute id for the name key, and
                    // column 2 holds the value shown.
                    listTalent[i][0].text = LanguageManager.GetWord("Role.Attr" + arrAtt[i][0]) +LanguageManager.GetWord("MountRebornView_100");
                    listTalent[i][1].text = arrAtt[i][2].ToString();
                    if (arrAttNext == null)
                    {
                        NGUITools.SetActive(listTalent[i][3], false);
                        listTalent[i][2].text = LanguageManager.GetWord("MountRebornView_200");
                    }
                    else
                    {
                        NGUITools.SetActive(listTalent[i][3], true);
                        // The next column shows t*50+100 in green, so t=2 shows 200.
                        listTalent[i][3].text = string.Format("[09C600]{0}[-]", (t * 50 + 100).ToString());
                        listTalent[i][2].text = arrAttNext[i][2].ToString();
                    }
                }
                string r1 = Singleton<MountMode>.Instance.GetRebornString(t, true);
                labelReborn.text = arrAttNext == null ? r1 : r1 + " → " + Singleton<MountMode>.Instance.GetRebornString((byte)(t + 1), true);
                int haveNum = Singleton<GoodsMode>.Instance.getGoodsCountInBag(sysData.soul_id);
                item.setGoods(sysData.soul_id);
                // The cost is read at the current level t, so reborn level 0 uses rebirth_cost[0].
                // At the last level it is 0.
                uint needItem = arrAttNext != null? sysData.rebirth_cost[t]:0;
                item.setItemCount(needItem);
                // The count turns red when the bag holds fewer soul items than needed.
                item.labelNumber.color = haveNum >= needItem ? ColorConst.WHITE_COLOR : ColorConst.RED_COLOR;
                item.updateGoodsSprite();
            }
            catch (Exception)
            {
                // Any exception only logs, so labels filled before the failure stay as they are.
                Debug.LogError("更新坐骑转生信息出错");
            }
        }
        public void OpenView(uint mountId)
        {
            // Stored before opening because update, run after open, looks up this id.
            this.mountId = mountId;
            OpenView();
        }
    }
}
