/*
 * Fills a trump attribute panel. initView must run first: it binds the root object, the aptitude
 * tips object and the root's TweenPlay. SetPetProperty then writes the titles and the attribute
 * list, and PlayForward and PlayReverse drive the tween.
 */
using XLua;
using System.Reflection;
using UnityEngine;
using com.game.vo;
using Assets.Scripts.com.game.consts;

/// <summary>
/// 法宝属性界面
/// </summary>
namespace Com.Game.Module.Trump
{
    class TrumpPropertyView
    {
        public GameObject gameObject;
        public GameObject ziZhiGo;

        TweenPlay tweenPlay;
        public TrumpVo currentTrumpVo;

        public void initView(GameObject go, GameObject ziZhiTipsGo)
        {
            gameObject = go;
            ziZhiGo = ziZhiTipsGo;
            tweenPlay = NGUITools.FindInChild<TweenPlay>(gameObject, string.Empty);

            NGUITools.FindInChild<Button>(gameObject, "content/attr/zizhi/btn_tips").onPress = onBtnZiZhiPress;
        }

        public void SetPetProperty(TrumpVo trump)
        {
            NGUITools.FindInChild<UILabel>(gameObject, "content/title1").text = LanguageManager.GetWord("TrumpPropertyView_100");
            NGUITools.FindInChild<UILabel>(gameObject, "content/title2").text = LanguageManager.GetWord("TrumpPropertyView_200");
            string attrStr = string.Empty;

            // Each attribute becomes one "name：value" line ending in a newline. Revenge and combo
            // are skipped, and so are values of zero or below, so two positive attributes give
            // exactly two lines.
            foreach (var item in trump.AllAtts)
            {
                if (item.Key == PropertyConst.revenge || item.Key == PropertyConst.combo)
                    continue;

                if (item.Value.Value > 0)
                {
                    attrStr += string.Format("{0}：{1}", VoUtils.GetRoleAttr((int)item.Key), item.Value.Value);
                    attrStr += "\n";
                }
            }

            NGUITools.FindInChild<UILabel>(gameObject, "content/attr/txt").text = attrStr;
            UILabel lab = NGUITools.FindInChild<UILabel>(gameObject, "content/attr/zizhi");
            // The aptitude label is always cleared here.
            lab.text = string.Empty;
        }

        /// <summary>
        /// The press state is passed straight through, so the tips stay visible only while the
        /// button is held.
        /// </summary>
        private void onBtnZiZhiPress(GameObject go, bool state)
        {
            ziZhiGo.SetActive(state);
        }

        public void PlayForward()
        {
            tweenPlay.PlayForward();
        }

        public void PlayReverse()
        {
            tweenPlay.PlayReverse();
        }

        public void clear()
        {
            currentTrumpVo = null;
        }

    }
}
