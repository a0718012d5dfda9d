/*
 * Drives a pet picture panel. initView binds it to a GameObject, SetView fills in the name, stars
 * and skill icons from a TrumpVo, and PlayForward and PlayReverse slide it in and out with a
 * tween. The 3D pet model loads asynchronously through the VO's ModelLoadCallBack and is placed
 * under the model container. The model is shown only when the panel sits at its tween end
 * position. clear disposes the model and drops the VO, so a later SetView starts a fresh load.
 */
using com.u3d.bases.display.character;
using com.game.vo;
using UnityEngine;
using System.Collections.Generic;
using Com.Game.Module.Manager;
using com.game.data;
using com.game.manager;
using com.game.module.test;

/// <summary>
/// 宠物图鉴
/// </summary>
namespace Com.Game.Module.Trump
{
    class TrumpPicView
    {
        public GameObject gameObject;
        public TrumpVo currentTrumpVo;
        private PetDisplay petDisplay;
        private TweenPlay tweenPlay;
        private UIWidgetContainer modelContianer;

        public void initView(GameObject go)
        {
            gameObject = go;
            tweenPlay = NGUITools.FindInChild<TweenPlay>(gameObject, string.Empty);
            modelContianer = NGUITools.FindInChild<UIWidgetContainer>(gameObject, "modelContianer");
            // Clicking the model area sets the action state of the loaded pet display.
            modelContianer.onClick = onModelTouch;
        }

        public void SetView(TrumpVo trump)
        {
            this.currentTrumpVo = trump;

            //重置布局信息
            UILabel uilabel = NGUITools.FindInChild<UILabel>(gameObject, "txtname");
            uilabel.text = TrumpLogic.GetPetName(trump.pTrump.trumpId);

            List<GameObject> starList = new List<GameObject>();
            starList.Add(NGUITools.FindChild(gameObject, "stars/1"));
            starList.Add(NGUITools.FindChild(gameObject, "stars/2"));
            starList.Add(NGUITools.FindChild(gameObject, "stars/3"));
            starList.Add(NGUITools.FindChild(gameObject, "stars/4"));
            starList.Add(NGUITools.FindChild(gameObject, "stars/5"));
            starList.Add(NGUITools.FindChild(gameObject, "stars/6"));
            starList.Add(NGUITools.FindChild(gameObject, "stars/7"));

            for (int i = 0; i < starList.Count; i++)
            {
                starList[i].SetActive(i < 0);
            }

            List<GameObject> skillList = new List<GameObject>();
            skillList.Add(NGUITools.FindChild(gameObject, "jineng/1"));
            skillList.Add(NGUITools.FindChild(gameObject, "jineng/2"));
            skillList.Add(NGUITools.FindChild(gameObject, "jineng/3"));
            skillList.Add(NGUITools.FindChild(gameObject, "jineng/4"));

            // Slot 0 shows the talent skill icon from the skill table. Slots 1 to 3 show
            // normalSkillList entries 0 to 2, so that list needs at least three entries.
            for (int i = 0; i < skillList.Count; i++)
            {
                UISprite uiSprite = NGUITools.FindInChild<UISprite>(skillList[i], "icon");
                uiSprite.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
                if (i == 0)
                {
                    SysSkillBaseVo vo = BaseDataMgr.instance.GetSysSkillBaseVo(currentTrumpVo.talentSkill);
                    uiSprite.spriteName = vo.icon.ToString();
                }
                else
                {
                    uiSprite.spriteName = trump.normalSkillList[i - 1].skillInfo.icon.ToString();
                }
            }
            // The model is shown at once only if the panel already rests at its TweenPosition
            // target. Otherwise tweenPlayForwardEnd loads and shows it when the slide-in finishes.
            modelContianer.SetActive(false);
            if (gameObject.transform.localPosition == gameObject.GetComponent<TweenPosition>().to)
            {
                loadTrumpModel();
                modelContianer.SetActive(true);
            }
        }

        private void loadTrumpModel()
        {
            // A new load starts only when there is no display yet or its GoBase is gone.
            if (petDisplay == null || petDisplay.GoBase == null)
            {
                currentTrumpVo.ModelLoadCallBack += onTrumpModelLoadBack;
                PetDisplay.CreatePet(currentTrumpVo);
            }
        }

        private void onTrumpModelLoadBack(com.u3d.bases.display.BaseDisplay go)
        {
            // Unsubscribes first so the handler runs once per load. If a display already exists,
            // the newly loaded one is not used.
            currentTrumpVo.ModelLoadCallBack -= onTrumpModelLoadBack;
            if (petDisplay == null)
            {
                petDisplay = (PetDisplay)go;
                setModel();
            }
        }

        private void setModel()
        {
            // A fixed offset, a scale of 200 and the Mode layer fit the model into the UI
            // container. Its collider is switched off.
            petDisplay.GoBase.transform.parent = modelContianer.transform;
            petDisplay.GoBase.transform.localPosition = new Vector3(25f, -120f, 0);
            petDisplay.GoBase.transform.localScale = new Vector3(200, 200, 200);
            NGUITools.SetLayer(petDisplay.GoBase, LayerMask.NameToLayer("Mode"));
            petDisplay.BoxCollider.enabled = false;
        }

        private void onModelTouch(GameObject go)
        {
            petDisplay.Controller.ACTControler.SetState(30);
        }

        public void PlayForward()
        {
            tweenPlay.PlayForward();
            // The final true makes the callback one-shot, so each PlayForward gets a single end
            // notification.
            EventDelegate.Add(tweenPlay.OnEnd, tweenPlayForwardEnd, true);
        }

        public void PlayReverse()
        {
            // Hidden before the slide-out so the model does not stay on screen while the panel
            // moves away.
            modelContianer.SetActive(false);
            tweenPlay.PlayReverse();
        }

        private void tweenPlayForwardEnd()
        {
            // An existing display is just shown again. Without one, loadTrumpModel starts the
            // load, and setModel places the model once it arrives.
            if (petDisplay != null)
            {
                modelContianer.SetActive(true);
            }
            else
            {
                loadTrumpModel();
                modelContianer.SetActive(true);
            }
        }

        public void clear()
        {
            if (petDisplay != null)
            {
                petDisplay.Dispose();
                petDisplay = null;
            }
            currentTrumpVo = null;
        }
    }
}
