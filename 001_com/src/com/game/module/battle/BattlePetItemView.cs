/*
 * Drives one pet slot in the battle pet panel. setInfo binds a TrumpVo or clears the slot,
 * UpdateHp tweens the health bar, and the dead and relive methods toggle a cooldown shade, a
 * countdown label and a gray icon. The select property and the death overlays both set the icon's
 * gray state, so whichever runs last decides it. Clicking the slot sends the bound pet back to its
 * master.
 */
using UnityEngine;
using com.game.vo;
using com.game.module.test;
using com.u3d.bases.display.character;
using com.game;
using com.game.ui;
using Com.Game.Module.Manager;

namespace com.game.module.battle
{
    public class BattlePetItemView : SimpleView
    {
        private UISlider hp_bar;//战斗信息View血条
        private UISprite spriteIcon;//图标
        private Button trumpGO;
        private UISprite cd_shade;//阴影
        private UILabel cd_txt;//冷却时间文本
        public TrumpVo vo;
        /// <summary>
        /// Backing value only; the select setter below is what applies the gray icon and collider
        /// changes.
        /// </summary>
        public bool _select = false;
        public bool select
        {
            get
            {
                return _select;
            }
            set
            {
                _select = value;
                // Gray when the slot is unselected, or when a bound pet has zero HP; && binds
                // before ||, so an empty slot that is selected stays in color.
                SetPetIconGray(!_select || vo != null && vo.CurHp == 0);
                // Only a selected slot takes clicks, so ChangePetMode cannot fire for pets of the
                // group that is not active.
                trumpGO.GetComponent<BoxCollider>().enabled = _select;
            }
        }

        protected override void Init()
        {
            hp_bar = FindInChild<UISlider>("sld_hp");
            trumpGO = FindInChild<Button>("trump");
            trumpGO.onClick = ChangePetMode;
            spriteIcon = FindInChild<UISprite>("trump/icon");

            cd_shade = FindInChild<UISprite>("CD/CD_shade");
            // Both overlay parts start hidden and appear only through ShowPetDead or
            // UpdatePetRelive.
            NGUITools.SetActive(cd_shade, false);

            cd_txt = FindInChild<UILabel>("CD/txt");
            NGUITools.SetActive(cd_txt, false);
        }
        private void ChangePetMode(GameObject go)
        {
            if (vo == null)
            {
                return;
            }
            // Looks up the live pet by the slot's id; if that pet is not on the field, the click
            // does nothing.
            PetDisplay pet = AppMap.Instance.me.GetPetDisplay((uint)vo.Id);
            if (pet != null)
            {
                pet.ReturnToMaster();
            }
        }
        public void setInfo(TrumpVo trump)
        {
            vo = trump;
            trumpGO.SetActive(vo != null);
            if (vo != null)
            {
                NGUITools.SetActive(spriteIcon, true);
                Singleton<ItemManager>.Instance.InitItemToObj(trumpGO.gameObject, trump.trumpId, 2, trump.pTrump);
                hp_bar.SetActive(true);
                UpdateHp(vo);
            }
            else
            {
                // Deselects first, disabling the collider; HidePetDead below then resets the gray
                // flag on the now hidden icon.
                select = false;
                hp_bar.SetActive(false);
                NGUITools.SetActive(spriteIcon, false);
                HidePetDead();
            }
        }

        public void UpdateHp(TrumpVo trumpVo)
        {
            // Tweens over 0.5 s to CurHp/Hp; for example 30 of 120 HP moves the bar to 0.25.
            // Multiplying by 1f avoids integer division.
            TweenSlider.Begin(hp_bar.gameObject, 0.5f, (float)(trumpVo.CurHp * 1f / trumpVo.Hp), UITweener.Style.Once);
            if (trumpVo.CurHp > 0)
            {
                HidePetDead();
            }
        }

        public void ShowPetDead(int count)
        {
            // The fill starts full, and the shade and number show only when count is above zero,
            // while the icon grays in every case.
            cd_shade.GetComponent<UISprite>().fillAmount = 1f;
            NGUITools.SetActive(cd_shade, count > 0);
            NGUITools.SetActive(cd_txt, count > 0);
            SetPetIconGray(true);
        }

        public void UpdatePetRelive(float percent, int count)
        {
            NGUITools.SetActive(cd_shade, true);
            cd_shade.GetComponent<UISprite>().fillAmount = percent;
            cd_txt.text = count.ToString();
            // A relive tick that arrives after HP is back above zero closes the overlay instead.
            if (vo != null && vo.CurHp > 0)
            {
                HidePetDead();
            }
        }

        public void HidePetDead()
        {
            NGUITools.SetActive(cd_shade, false);
            NGUITools.SetActive(cd_txt, false);
            // Restores full color whatever select holds; setting select afterwards applies its
            // rule again.
            SetPetIconGray(false);
        }

        public void SetPetIconGray(bool value)
        {
            NGUITools.SetSpriteGray(spriteIcon, value);
        }
    }
}
