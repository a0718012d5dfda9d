/*
 * Binds one row of the duel item list to its SysBraveDuelItemVo row. The constructor finds the
 * row's labels and icon and makes a click open the shared BItemTips with that row and the current
 * remaining count. SetUseNum takes how many the player has already used. From that it derives the
 * remaining count and the honor and diam prices for the next use, which it reads from parallel
 * arrays indexed by the used count.
 */
namespace com.game.module.BraveDuel
{
    using com.game.data;
    using com.game.vo;
    using System.Runtime.CompilerServices;
    using UnityEngine;

    internal class BraveDuelItem
    {
        private UILabel labV0;
        private UILabel labV1;
        private UILabel labNum;
        private UISprite spIcon;
        private Button wc;
        private SysBraveDuelItemVo vo;
        private BItemTips tips;
        private int itemNum;

        /// <summary>
        /// The tips panel is shared by every row, so each click shows it with this row's data. The
        /// click handler captures the local copy of the row and passes its id, but OnClick only
        /// uses the fields.
        /// </summary>
        public BraveDuelItem(GameObject obj, SysBraveDuelItemVo vo, BItemTips tips)
        {
            SysBraveDuelItemVo info = vo;
            this.vo = info;
            this.tips = tips;
            this.labV0 = NGUITools.FindInChild<UILabel>(obj, "v0");
            this.labV1 = NGUITools.FindInChild<UILabel>(obj, "v1");
            this.labNum = NGUITools.FindInChild<UILabel>(obj, "num");
            this.spIcon = NGUITools.FindInChild<UISprite>(obj, "icon");
            this.spIcon.SetItemIcon(info.icon);
            this.wc = obj.GetComponent<Button>();
            this.wc.onClick = delegate (GameObject o) {
                this.OnClick((byte) info.id);
            };
        }

        private void OnClick(byte id)
        {
            this.tips.Show(this.vo, this.itemNum);
        }

        public void SetUseNum(uint num)
        {
            // The remaining count is the price table length minus the used count, so each price
            // entry stands for one allowed use. Example: with honor {10,20,30} and num 1, the
            // count shows 2 and the labels show 20 and diam[1].
            this.itemNum = (int) (this.vo.honor.Length - num);
            this.labNum.text = this.itemNum.ToString();
            // Once the used count reaches the table length, the labels stay on the last price
            // instead of indexing past the arrays.
            if (num >= this.vo.honor.Length)
            {
                this.labV0.text = this.vo.honor[this.vo.honor.Length - 1].ToString();
                this.labV1.text = this.vo.diam[this.vo.diam.Length - 1].ToString();
            }
            else
            {
                this.labV0.text = this.vo.honor[num].ToString();
                this.labV1.text = this.vo.diam[num].ToString();
            }
        }
    }
}
