/*
 * Splits a press on its GameObject into a short click or a long hold. Update times the press, and
 * once the press lasts holdTime seconds it fires onRepeatPress once and drops the press, so the
 * later release fires nothing. Releasing earlier fires onRelease instead. Both callbacks receive
 * the object set by SetData.
 */
using UnityEngine;

namespace Com.Game.Module.Elf
{
    public class SimpleElfEquipButton : MonoBehaviour
    {
        /// <summary>
        /// Defaults to 0.5 s: a 0.3 s tap triggers onRelease, while a 0.6 s hold triggers
        /// onRepeatPress at about 0.5 s.
        /// </summary>
        public float holdTime;
        public SimpleElfEquipButton.RepeatPressDelegate onRepeatPress;
        public SimpleElfEquipButton.ReleaseDelegate onRelease;
        private bool isPress;
        private object data;
        private Button button;
        private float time;

        public SimpleElfEquipButton()
        {
            this.holdTime = 0.5f;
        }

        private void Awake()
        {
            this.InfoButton();
        }

        public void InfoButton()
        {
            if (this.button == null)
            {
                // Adds a Button if the object lacks one and replaces that button's onPress with
                // this handler.
                this.button = NGUITools.AddMissingComponent<Button>(base.gameObject);
            }
            if (this.button != null)
            {
                this.button.onPress = new UIWidgetContainer.BoolDelegate(this.OnButtonPress);
            }
        }

        private void OnButtonPress(GameObject go, bool state)
        {
            if (!state)
            {
                // After a hold has already fired, isPress is false, which stops a second callback
                // on release.
                if (this.onRelease != null && this.isPress)
                {
                    this.onRelease(base.gameObject, this.data);
                }
            }
            this.isPress = state;
        }

        private void OnDestroy()
        {
            if (this.button != null)
            {
                this.button.onPress = null;
            }
            this.data = null;
            this.onRelease = null;
            this.onRepeatPress = null;
            this.button = null;
        }

        public void SetData(object obj)
        {
            this.data = obj;
            this.InfoButton();
        }

        private void Start()
        {
        }

        private void Update()
        {
            if (this.isPress)
            {
                this.time += Time.deltaTime;
                if (this.time >= this.holdTime)
                {
                    if (this.onRepeatPress != null)
                    {
                        this.onRepeatPress(base.gameObject, this.data);
                    }
                    this.isPress = false;
                }
            }
            else
            {
                // Reset on every frame without a press, so each new press is timed from zero.
                this.time = 0f;
            }
        }

        public delegate void ReleaseDelegate(GameObject go, object data = null);

        public delegate void RepeatPressDelegate(GameObject go, object data = null);
    }
}
