/*
 * Plays a full-screen pairing scene for two role models. Once both SetTargetA and SetTargetB have
 * been called, in either order, it hides the game's cameras and views, adds its own camera that
 * renders only the Mode layer, and places the two models face to face far from the map. A
 * coroutine then orbits the camera around them. Afterwards it spawns an effect, shows and fades
 * LoverNoticeView, destroys both models, restores the game, raises EffectFinish and destroys its
 * own object, so the passed transforms are consumed.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using com.game.utils;
using com.game.vo;
using com.game.module.test;
using com.game.module.map;
using com.game.module.effect;

namespace com.game.module.Love
{
    public class LoverSuccEffect : MonoBehaviour
    {

        /// <summary>
        /// Orbit radius, final orbit angle in degrees, and the height above A that the camera looks
        /// at.
        /// </summary>
        public float CameraDis = 5;
        public float EndRotation = 165;
        public float RoleY = 1.5f;
        float turnRotation = 0;
        float lastTurnTime;
        Transform objA;
        Transform objB;
        Camera effectCamera;
        public Action EffectFinish;


        public void SetTargetA(Transform A)
        {
            objA = A;
            checkStart();
        }

        public void SetTargetB(Transform B)
        {
            objB = B;
            checkStart();
        }

        void checkStart()
        {
            // Does nothing until both targets are set, so whichever setter is called second starts
            // the scene.
            if (objA == null || objB == null)
            {
                return;
            }
            HideGame();
            InitCamera();
            InitRolePos();
            StartCoroutine(ShowCameraArround());
        }

        void HideGame()
        {
            ViewManager.CloseAllView();
            ShowGame(false);
        }

        void ShowGame(bool val = true)
        {
            Singleton<MapControl>.Instance.MyCamera.gameObject.SetActive(val);
            ViewTree.uiCamera.gameObject.SetActive(val);
            ViewTree.modelCamera.gameObject.SetActive(val);
            Viewport.go.SetActive(val);
        }

        void InitCamera()
        {
            effectCamera = NGUITools.AddMissingComponent<Camera>(gameObject);
            effectCamera.orthographic = false;
            effectCamera.backgroundColor = new Color(0, 0, 0);
            effectCamera.clearFlags = CameraClearFlags.SolidColor;
            // Only objects on the Mode layer are drawn, which is why the models and the effect are
            // moved onto it.
            effectCamera.cullingMask = 1 << LayerMask.NameToLayer("Mode");
        }

        void InitRolePos()
        {
            SetModeLayer(objA.gameObject);
            SetModeLayer(objB.gameObject);
            // Moves A far from the map and B two units ahead of it on z (sin 0 = 0, cos 0 = 1),
            // then parents B to A turned 180 degrees so the two face each other.
            objA.position = new Vector3(10000, 0, 10000);
            objA.eulerAngles = Vector3.zero;
            objB.position = objA.position + new Vector3(Mathf.Sin(0), 0, Mathf.Cos(0)) * 2;
            objB.parent = objA;
            objB.localScale = Vector3.one;
            objB.localRotation = Quaternion.AngleAxis(180, Vector3.up);
        }

        IEnumerator ShowCameraArround()
        {
            effectCamera.fieldOfView = 70;
            while (true)
            {
                objA.eulerAngles = Vector3.zero;
                Vector3 pos = transform.position;
                Vector3 look = objA.position + objA.forward;
                look.y += RoleY;
                // Each frame puts the camera at turnRotation degrees on a circle of radius
                // CameraDis around A at height 2, looking at a point one unit ahead of A raised by
                // RoleY; with EndRotation 165 this takes 166 frames.
                float angle = turnRotation / 180 * (float)Math.PI;
                float cosa = Mathf.Cos(angle);
                float sina = Mathf.Sin(angle);
                pos.x = objA.position.x + cosa * CameraDis;
                pos.z = objA.position.z + sina * CameraDis;
                pos.y = 2;
                transform.position = pos;
                transform.LookAt(look);
                // Blends from the previous frame's field of view: at turnRotation 1 it becomes 70
                // + (40 - 70) * 1/165, about 69.8.
                effectCamera.fieldOfView = 70 + (40 - effectCamera.fieldOfView) * (turnRotation / EndRotation);
                turnRotation += 1f;
                if (turnRotation > EndRotation)
                {
                    break;
                }
                yield return 0;
            }

            var vec = objA.position;
            vec.x += 2;
            // The callback puts the spawned effect on the Mode layer so the effect camera can see
            // it.
            EffectMgr.Instance.CreateMainEffect("20055", vec, true, null, true, 0f, 0f, e => SetModeLayer(e, "Mode"), false, true);
            TweenFOV.Begin(gameObject, 3f, 40);
            Singleton<LoverNoticeView>.Instance.OpenView();
            // The notice shows for 3 seconds, its fade then starts, and the models are removed 1.5
            // seconds later.
            yield return new WaitForSeconds(3f);
            Singleton<LoverNoticeView>.Instance.Hide();
            yield return new WaitForSeconds(1.5f);
            OnRecover();
            yield return new WaitForSeconds(1f);
            if (EffectFinish != null)
            {
                EffectFinish();
            }
            Destroy(gameObject);
        }

        void OnRecover()
        {
            // Each model is unparented before it is destroyed, and its field is cleared
            // afterwards.
            objB.parent = null;
            Destroy(objB.gameObject);
            objB = null;
            objA.parent = null;
            Destroy(objA.gameObject);
            objA = null;
            ShowGame(true);
        }

        void SetModeLayer(GameObject go,string layer="Mode")
        {
            NGUITools.SetLayer(go, LayerMask.NameToLayer(layer));
        }

        [ContextMenu("OnReset")]
        public void OnReset()
        {
            // The orbit loop leaves turnRotation past EndRotation, so it must be reset before the
            // coroutine restarts.
            turnRotation = 0;
            StartCoroutine(ShowCameraArround());
        }

    }
}
