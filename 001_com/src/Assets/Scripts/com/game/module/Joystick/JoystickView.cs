/*
 * Turns touches on an on-screen area into a movement direction for the local player. Init finds
 * the "range" press area and the joystick button and records where the joystick rests. Pressing
 * the range area moves the joystick under the finger and forwards press and drag events to the
 * NGUIJoystick; releasing puts it back. Update reads the joystick every frame and writes its
 * position into the player controller's MoveDirAngle. The view opens through OpenView(Transform,
 * Vector3), which stores the parent and offset that HandleAfterOpenView applies.
 */
using com.game;
using com.game.module.map;
using com.game.module.test;
using Proto;
using System.Runtime.CompilerServices;
using UnityEngine;
using XLua;

namespace Assets.Scripts.com.game.module.Joystick
{
    [XLua.Hotfix]
    internal class JoystickView : BaseView<JoystickView>
    {
        private Button btnRange;
        private Button btnJoystick;
        private NGUIJoystick joystick;
        /// <summary>
        /// Local position of the joystick's parent, captured once in Init and restored each time a
        /// press on the range area ends.
        /// </summary>
        private Vector3 lastPos;
        private Transform tfParent;
        private Transform parent;
        private Vector3 pos;

        public JoystickView()
        {
        }

        public override string url
        {
            get
            {
                return "UI/Joystick/Joystick.assetbundle";
            }
        }

        public override global::com.game.module.test.ViewLayer layerType
        {
            get
            {
                return global::com.game.module.test.ViewLayer.NoneLayer;
            }
        }

        public override bool waiting
        {
            get
            {
                return false;
            }
        }

        protected override void Init()
        {
            this.btnRange = this.FindInChild<Button>("range");
            this.joystick = NGUITools.AddMissingComponent<NGUIJoystick>(this.FindChild("joystick/button"));
            this.btnJoystick = this.FindInChild<Button>("joystick/button");
            // The parent, not the button itself, is moved under the touch, so the button and
            // everything else under that parent travel together.
            this.tfParent = joystick.transform.parent;
            this.lastPos = this.tfParent.localPosition;
            this.btnRange.onPress = onRangeClick;
            this.btnRange.onDrag = onRangeDrag;
        }

        public override void Update()
        {
            // With no local player yet, the controller is left untouched.
            if (AppMap.Instance.me == null)
            {
                return;
            }
            Vector2 pos = this.joystick.position;
            var ctrl = AppMap.Instance.me.Controller as global::com.u3d.bases.display.controler.MeControler;
            if (ctrl != null)
            {
                // The four comparisons amount to "pos is not zero". A released stick, or one
                // pressed but still centred, writes Vector2.zero so the player stops instead of
                // keeping its last direction.
                if (NGUIJoystick.IsPressed && (pos.x > 0f || pos.y > 0f || pos.x < 0f || pos.y < 0f))
                {
                    ctrl.MoveDirAngle = pos;
                }
                else
                {
                    ctrl.MoveDirAngle = Vector2.zero;
                }
            }
        }

        public void SetRangeActive(bool value)
        {
            this.btnRange.SetActive(value);
        }

        private void onRangeClick(GameObject obj, bool state)
        {
            if (state && UICamera.currentTouch != null)
            {
                // The touch's screen point goes through the UI camera into world space and then
                // into this view's local space, so the parent lands under the finger.
                var pos = new Vector3(UICamera.currentTouch.pos.x, UICamera.currentTouch.pos.y, 0);

                pos = Singleton<MapControl>.Instance.MyCamera.UiCamera.ScreenToWorldPoint(pos);
                pos = this.gameObject.transform.InverseTransformPoint(pos);
                this.tfParent.localPosition = pos;
                joystick.OnPress(true);
                btnJoystick.SetHighLightState(true);
            }
            else
            {
                // This branch also runs on a press whose currentTouch is null, so the stick is
                // reset rather than left at an unknown spot.
                joystick.OnPress(false);
                this.tfParent.localPosition = this.lastPos;
                btnJoystick.SetHighLightState(false);
            }
        }

        private void onRangeDrag(GameObject obj, Vector2 distance)
        {
            joystick.OnDrag(distance);
        }

        /// <summary>
        /// The parameterless override does nothing, so calling it does not open the view; only the
        /// overload below reaches base.OpenView.
        /// </summary>
        public override void OpenView()
        {
        }

        public void OpenView(Transform parent, Vector3 pos)
        {
            this.parent = parent;
            this.pos = pos;
            base.OpenView();
        }

        protected override void HandleAfterOpenView()
        {
            // Applies the parent and local offset stored by OpenView(Transform, Vector3).
            this.gameObject.transform.parent = this.parent;
            this.gameObject.transform.localPosition = this.pos;
        }
    }
}
