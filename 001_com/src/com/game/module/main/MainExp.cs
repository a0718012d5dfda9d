/*
 * Shows the player's experience as a slider fill and a "current/full" label, refreshed from MeVo
 * at most once per second. Init takes the slider from the view's own object and the label from a
 * child named Label, so both must exist before Update runs.
 */
using UnityEngine;
using com.game.module.test;
using com.game.vo;

namespace com.game.module.main
{
    public class MainExp : BaseView<MainExp>
    {
        private UISlider slExp;
        private UILabel labExp;
        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }
        }



        // Use this for initialization
        protected override void Init()
        {
            slExp = gameObject.GetComponent<UISlider>();

            labExp = FindInChild<UILabel>("Label");
        }

        float nextShowTipsTime;

        public override void Update()
        {
            // Throttles the refresh to one pass per second of game time.
            if (Time.time > nextShowTipsTime)
            {
                nextShowTipsTime = Time.time + 1;

                // 更新经验显示
                float vExp = (float)MeVo.instance.exp / MeVo.instance.expFull;
                if (slExp.value != vExp)
                {
                    slExp.value = (float)MeVo.instance.exp / MeVo.instance.expFull;
                }

                labExp.text = MeVo.instance.exp + "" + "/" + MeVo.instance.expFull;
            }
        }
    }
}
