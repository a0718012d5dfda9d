/*
 * Shows one pet skill button. UpdateCD reads the pet's skill controller to set a cooldown shade
 * and a seconds label, and a click passes the pet id stored by the latest UpdateCD to the OnClick
 * callback. Every cooldown read uses index 3 of the controller's arrays.
 */
using UnityEngine;
using com.u3d.bases.display.character;
using com.game.module.test;
using com.game;
using System;
using com.game.vo;
using com.game.ui;

namespace com.game.module.battle
{
    public class PetSkillItem: SimpleView
    {
        public Action<uint> OnClick;
        public uint petID;
        public Button btn;
        private GameObject _skillTrumpCd;
        private UILabel _skillTrumpCdTimeLabel;
        public UISprite _skillTrumpIcon;

        protected override void Init()
        {
            // A null path takes the Button on this view's own root object.
            btn = FindInChild<Button>(null);
            btn.NotNotifyClickStatic = true;
            btn.onClick = OnClickHandler;

            _skillTrumpCd = FindChild("CD/CD_shade");
            _skillTrumpCdTimeLabel = FindInChild<UILabel>("CD/txt");
            _skillTrumpIcon = FindInChild<UISprite>("icon");
        }

        void OnClickHandler(GameObject go)
        {
            // petID is set only by UpdateCD, so a click before the first update passes 0.
            OnClick(petID);
        }

        /// <summary>
        /// 更新CD时间
        /// </summary>
        public void UpdateCD(PetDisplay petDisplay)
        {
            petID = (uint)petDisplay.GetVo().Id;
            float leftTimeRate = 0;
            if (petDisplay.Controller != null && petDisplay.Controller.SkillController.LeftCdTimes != null)
            {
                float[] leftTimes = petDisplay.Controller.SkillController.LeftCdTimes;
                float[] totalTimes = petDisplay.Controller.SkillController.TotalCdTimes;
                int[] costMp = petDisplay.Controller.SkillController.SkillMpCost;
                // The fraction of cooldown left drives the shade fill; for example, 4 s left of 10
                // gives 0.4.
                leftTimeRate = leftTimes[3] / totalTimes[3];
                // A ready skill still shows a full shade when its MP cost is higher than the
                // player's current MP.
                if (leftTimeRate == 0 && costMp[3] > (long)MeVo.instance.CurMp)
                {
                    leftTimeRate = 1;
                }
                if (leftTimes[3] >0)
                {
                    NGUITools.SetActive(_skillTrumpCdTimeLabel, true);
                    // Rounds up for display by adding one before truncating, so 2.3 s left shows
                    // 3.
                    _skillTrumpCdTimeLabel.text = ((int)(leftTimes[3] + 1)) + "";
                }
                else
                {
                    NGUITools.SetActive(_skillTrumpCdTimeLabel, false);
                }

            }
            else
            {
                // With no controller or no cooldown data, the label is hidden and the fill stays
                // 0.
                NGUITools.SetActive(_skillTrumpCdTimeLabel, false);
            }
            _skillTrumpCd.GetComponent<UISprite>().fillAmount = leftTimeRate;
        }

        /// <summary>
        /// 更新图标
        /// </summary>
        public void UpdateIcon(PetDisplay petDisplay, UIAtlas _skillAtlas)
        {
            if (petDisplay.Controller != null)
            {
                // Sets the controller's total cooldown times, which UpdateCD divides by.
                petDisplay.Controller.SkillController.InitTotalCdTime();
            }
        }

    }
}
