/*
 * Popup that lists one magic loop's milestone attribute rewards and its summed attributes.
 * OpenView stores the loop id before opening, and after opening update reads MagicLoopMode state
 * and loop list config to fill the labels. Milestones reached by the current count of maxed points
 * get one color, the rest another. Summed attributes are split alternately across two labels.
 */
using Assets.Scripts.com.game.consts;
using UnityEngine;

namespace Assets.Scripts.com.game.module.MagicLoop
{
    class MagicLoopRewardView : global::com.game.module.test.BaseView<MagicLoopRewardView>
    {
        UILabel labelTotal;
        UILabel labelAttrTotal;
        UILabel labelAttrTotal2;
        UILabel labelAttr;
        UIGrid grid;

        private ushort selectLoopId;

        public override string url { get { return "UI/PrimordialSpirit/MagicLoopRewardView.assetbundle"; } }

        public override bool isDestroy { get { return true; } }

        public override global::com.game.module.test.ViewLayer layerType { get { return global::com.game.module.test.ViewLayer.TopUILabyer; } }

        protected override void Init()
        {
            base.Init();
            labelAttrTotal = this.FindInChild<UILabel>("attrTotal");
            labelAttrTotal2 = this.FindInChild<UILabel>("attrTotal2");
            grid = this.FindInChild<UIGrid>("attr/grid");
            // All milestone rows are written as one multiline text into this first grid child.
            labelAttr = this.FindInChild<UILabel>("attr/grid/0");

            var btnClose = this.FindInChild<Button>("btn_close");
            btnClose.onClick = (GameObject o) => { CloseView();};
        }

        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();
            update();
        }

        private void update()
        {
            string txt = string.Empty;

            var totalD = MagicLoopMode.Instance.GetLoopTotalProperty(selectLoopId);

            var loopList = global::com.game.manager.BaseDataMgr.instance.GetDataById<global::com.game.data.SysMagicLoopListVo>((uint)selectLoopId);
            int numMax = MagicLoopMode.Instance.GetMaxLevelPointNum(selectLoopId);
            // Each attr row is [maxed-point threshold, property id, percent flag, value].
            for (int i = 0; i < loopList.attr.Length; i++)
            {
                var attrStr = VoUtils.GetRoleAttr((int)loopList.attr[i][1]);
                var sValue = loopList.attr[i][3] + string.Empty;
                // Shown as a percent when the row's flag is 1 or the property itself is a percent
                // type.
                if (loopList.attr[i][2] == 1 || VoUtils.isPercentAttr((PropertyConst)loopList.attr[i][1]))
                {
                    sValue = VoUtils.GetAttrPercent(loopList.attr[i][3]);
                }
                var s = string.Format(LanguageManager.GetWord("MagicLoopRewardView_100"), loopList.attr[i][0], attrStr, sValue);
                // A row is highlighted when its threshold is at most numMax; for example,
                // threshold 10 with 12 maxed points gets the first color.
                txt += global::com.game.utils.ColorUtils.GetColorText(loopList.attr[i][0] <= numMax ? "[09C600]" : "[5b3818]", s) + "\n";
            }
            labelAttr.text = txt;


            int num = 0;
            var s1 = string.Empty;
            var s2 = string.Empty;
            // Entries 0, 2, 4 go to the first label and 1, 3, 5 to the second, following the
            // dictionary's enumeration order.
            foreach (var item in totalD)
            {
                var att = VoUtils.RoleAttrFormat(item.Key, (ulong)(uint)item.Value, false, true, false, "：", string.Empty, string.Empty, false) + "\n";
                if (num % 2 == 0)
                {
                    s1 += att;
                }
                else
                {
                    s2 += att;
                }
                num++;
            }
            labelAttrTotal.text = s1;
            labelAttrTotal2.text = s2;

        }

        /// <summary>
        /// The id must be stored before base.OpenView, because update reads it once the view has
        /// opened.
        /// </summary>
        public void OpenView(ushort id)
        {
            selectLoopId = id;
            base.OpenView();
        }
    }
}
