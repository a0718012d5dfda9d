/*
 * Fires one callback when a press has been held for holdTime seconds and another when the press
 * ends. Start adds a Button to the same GameObject and routes its onPress to OnButtonPress, which
 * stores the press state in isPress. While isPress is set, Update adds frame time and, once the
 * total reaches holdTime, invokes onRepeatPress and clears isPress, so each hold triggers it at
 * most once. SetData supplies the object passed to both callbacks.
 */
using com.game.module.test;
using com.game.Public.Message;
using com.game.utils;
using UnityEngine;

namespace Com.Game.Module.Trump
{
    public class SimpleRepeatButton : MonoBehaviour
    {
        public delegate void RepeatPressDelegate(GameObject go, object data = null);
        public delegate void ReleaseDelegate(GameObject go, object data = null);

        //长按时间
        public float holdTime = 0.5f;
        //判断是否长按的bool
        private bool isPress;
        private Button button;
        //计时时间
        private float time = 0;

        public RepeatPressDelegate onRepeatPress;
        public ReleaseDelegate onRelease;

        private object data;

        private void Awake()
        {

        }

        private void Start()
        {
            // Reuses a Button already on the GameObject or adds one; its onPress is then replaced,
            // so any handler set on it earlier is dropped.
            button = NGUITools.AddMissingComponent<Button>(gameObject);
            button.onPress = OnButtonPress;
        }

        private void OnDestroy()
        {
            if (button != null)
            {
                button.onPress = null;
            }

            data = null;
            onRelease = null;
            onRepeatPress = null;
            button = null;
        }

        void Update()
        {
            if (isPress)
            {
                time += Time.deltaTime;

                // With holdTime 0.5 and 60 frames per second, about 30 frames of holding pass
                // before the callback fires.
                if (time >= this.holdTime)
                {
                    if (onRepeatPress != null)
                    {
                        onRepeatPress(gameObject, data);
                    }

                    // Clearing the flag stops further calls for this press; a new press must set
                    // it again through OnButtonPress.
                    isPress = false;
                    time = 0;
                }
            }
        }

        private void OnButtonPress(GameObject go, bool state)
        {
            this.isPress = state;

            if (state)
            {

            }
            else
            {
                // Release is reported whether or not the hold callback already fired during this
                // press.
                if (onRelease != null)
                {
                    onRelease(gameObject, data);
                }
            }
        }
        public void SetData(object obj)
        {
            data = obj;
        }
    }
}
