/*
 * Shows or removes a looping effect on the chapter button and lays out the spare activation
 * buttons in the top-right button grid. ShowElfEffect follows ChapterMode's tip flag: it loads the
 * effect asynchronously when tips turn on and destroys it when they turn off, with
 * LoadingEffectElf stopping a second load from starting while one is pending. SetButtonPosition
 * counts the opened top buttons that sit outside the first row and parks every inactive activation
 * button on the next free grid slot.
 */
using System;
using System.Linq;
using UnityEngine;
using com.game.module.test;
using Com.Game.Module;
using com.game.manager;
using com.game.vo;
using com.game.Public.Message;
using com.game.utils;
using com.game.module.Task;
using com.game.data;
using Com.Game;
using com.game.module.effect;
using com.game.module.fight.vo;
using com.game.module.Chapter;
using com.game.module.map;
using Com.Game.Module.Activity;

namespace com.game.module.main
{
    public partial class MainTopRightView : BaseView<MainTopRightView>
    {
        public void ShowElfEffect()
        {
            // The guide marker needs both the tip flag and a player level above 40, and it is
            // refreshed before the loading guard so it stays current even while a load is pending.
            chapterGuide.SetActive(Singleton<ChapterMode>.Instance.ShowTips && MeVo.instance.Level > 40);
            if (LoadingEffectElf) return;
            var effect = NGUITools.FindChild(chapterMode.gameObject, "effect");
            // When tips are off, any existing effect child is removed so the button goes back to
            // its plain state.
            if (!Singleton<ChapterMode>.Instance.ShowTips)
            {
                if (effect != null) { GameObject.Destroy(effect); effect = null; }
                return;
            }
            // An effect that is already present is kept, so repeated calls do not stack copies.
            if (effect != null) return;
            var url = UrlUtils.GetUIEffectUrl("30036");
            LoadingEffectElf = true;
            AssetManager.Instance.LoadAsset<GameObject>(url, (o) =>
            {
                LoadingEffectElf = false;
                if (o != null)
                {
                    // The child is looked up again inside the callback because the hierarchy may
                    // have changed during the load, and any old "effect" is destroyed so only one
                    // remains.
                    effect = NGUITools.FindChild(chapterMode.gameObject, "effect");
                    if (effect != null) { GameObject.Destroy(effect); effect = null; }
                    var effectObj = GameObject.Instantiate(o) as GameObject;
                    CommonEffectControler.DoGameObject(effectObj, url);
                    NGUITools.SetLayer(effectObj, LayerMask.NameToLayer("NGUI"));
                    // The object stays inactive while it is renamed, reparented and positioned, so
                    // it never shows in a wrong place.
                    effectObj.SetActive(false);
                    effectObj.name = "effect";
                    // Assigning transform.parent keeps the world transform and changes localScale,
                    // so the prefab's own scale is saved here and restored after reparenting.
                    var originalScale = effectObj.transform.localScale;
                    effectObj.transform.parent = chapterMode.transform;
                    effectObj.transform.localPosition = new Vector3(0, 110, -150);
                    effectObj.transform.localScale = originalScale;
                    effectObj.transform.localEulerAngles = Vector3.zero;
                    effectObj.SetActive(true);
                }
            });
        }

        /// <summary>
        /// Each row holds 7 slots spaced 60 units apart, filling leftward from rightX; for example,
        /// with 9 counted buttons x = rightX - 120 and y = -120.
        /// </summary>
        public void SetButtonPosition()
        {
            var deltaX = 60;
            float x_1 = 0;
            float x_2 = 0;
            float y = 0;
            int count = 0;
            for (int i = 0; i < _openedButtonsTop.Count; i++)
            {
                if (!firstRow.Contains(_openedButtonsTop[i]))
                    count++;
            }

            Vector3 pos = new Vector3();
            x_1 = -deltaX * (count % 7) + rightX;
            x_2 = x_1;
            y = (count / 7 + 1) * -60;

            pos.x = x_2;
            pos.y = y;
            pos.z = 0;

            // Only hidden buttons are moved, so a button that is already shown keeps its place in
            // the grid.
            if (!btn_halidomActive.gameObject.activeSelf)
                btn_halidomActive.transform.localPosition = pos;

            if (!btn_DancerActive.gameObject.activeSelf)
                btn_DancerActive.transform.localPosition = pos;

            if (!btn_ShenBingActive.gameObject.activeSelf)
                btn_ShenBingActive.transform.localPosition = pos;

            if (!btn_SpellbookActive.gameObject.activeSelf)
                btn_SpellbookActive.transform.localPosition = pos;
        }
    }
}
