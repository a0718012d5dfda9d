/*
 * Shows a top-layer city popup with the summed wardrobe attribute bonuses. Init wires the close
 * button and caches the two labels. Each time the view opens, HandleAfterOpenView reads
 * ClosetMode's total attribute dictionary and lights one background row per entry. It then fills
 * the name and value labels with lines that match one to one.
 */
using XLua;
using com.game.module.test;
using UnityEngine;

namespace Com.Game.Module.Closet
{
    internal class ClosetPropertyTips : BaseView<ClosetPropertyTips>
    {
        private UILabel name;
        private UILabel arr;
        public override ViewLayer layerType { get { return ViewLayer.TopLayer; } }
        public override ViewType viewType { get { return ViewType.CityView; } }

        public override bool isDestroy
        {
            get { return false; }
        }

        [Hotfix]
        public ClosetPropertyTips()
        {
        }

        [Hotfix]
        protected override void Init()
        {
            FindInChild<Button>("window/btn_close").onClick = (go) =>
            {
                CloseView();
            };

            name = FindInChild<UILabel>("window/attrs/name");
            arr = FindInChild<UILabel>("window/attrs/attr");
        }

        [Hotfix]
        protected override void HandleAfterOpenView()
        {
            // Background rows are named 1 to 10. With 4 entries, rows 1-4 show and rows 5-10 hide.
            // More than ten entries still get text lines, but without a background.
            for (var i = 1; i <= 10; i++)
            {
                if (i <= Singleton<ClosetMode>.Instance.GetTotalAttrDic().Count)
                {
                    FindChild("window/attrs/bg/" + i).SetActive(true);
                }
                else
                {
                    FindChild("window/attrs/bg/" + i).SetActive(false);
                }
            }

            var str = "";
            var strValue = "";
            // Both strings grow one line per entry in the same order, so each attribute name sits
            // beside its value.
            foreach (var cot in Singleton<ClosetMode>.Instance.GetTotalAttrDic())
            {
                str += VoUtils.GetRoleAttr((int) cot.Key)+"：\n";
                strValue += cot.Value + "\n";
            }

            name.text = str;
            arr.text = strValue;
        }
    }
}
