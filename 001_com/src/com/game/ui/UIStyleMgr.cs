/*
 * Gives UI buttons and toggles a shared sound and look. Init creates one instance, and its
 * constructor subscribes to static click events on UIWidgetContainer and UIToggle and to
 * Button.OnInitView, so these handlers run whenever those events are raised after Init. A click
 * plays a UI sound chosen by the button's background sprite. When a button's view is set up, its
 * label is styled by its sprite name.
 */
using System;
using UnityEngine;
using com.game.consts;
using com.game;
using Random = UnityEngine.Random;
using com.game.sound;

namespace com.game.ui
{
	public class UIStyleMgr
    {
        /// <summary>
        /// Set by the first Init; the null check there keeps the constructor, and so the event
        /// subscriptions, from running more than once.
        /// </summary>
        private static UIStyleMgr Instance = null;

        /// <summary>
        /// Channels are written as 0–255 values divided by 255 to fit Unity's 0–1 range, e.g.
        /// 179/255 ≈ 0.702; the three-argument constructor leaves alpha at 1.
        /// </summary>
        public static readonly Color BUTTON_A_OUTLINE_COLOR = new Color(((179.0f / 255.0f)), ((93.0f / 255.0f)), (16.0f / 255.0f));
        public static readonly Color BUTTON_A1_OUTLINE_COLOR = new Color(((70.0f / 255.0f)), ((110.0f / 255.0f)), ((34.0f / 255.0f)));
        /// <summary>
        /// The green channel is written 96 / 255.0f; dividing an int by a float still gives the
        /// fraction, ≈ 0.376.
        /// </summary>
        public static readonly Color BUTTON_B_OUTLINE_COLOR = new Color(((143.0f / 255.0f)), ((96 / 255.0f)), (47.0f / 255.0f));
        public static readonly Color BUTTON_C_TEXT_COLOR = new Color(((200.0f / 255.0f)), ((200.0f / 255.0f)), (200.0f / 255.0f));
        public static readonly Color BUTTON_C_OUTLINE_COLOR = new Color(((136.0f / 255.0f)), ((136.0f / 255.0f)), ((136.0f / 255.0f)));
        public static readonly Color BUTTON_TEXT_HIGHLIGHT_COLOR = new Color(((67.0f / 255.0f)), ((54.0f / 255.0f)), ((46.0f / 255.0f)));

        /// <summary>
        /// 初始化
        /// </summary>
        public static void Init()
        {
            if (Instance == null)
            {
                Instance = new UIStyleMgr();
            }
        }

        /// <summary>
        /// Private, so instances come only from Init; the subscriptions are never removed.
        /// </summary>
        private UIStyleMgr()
        {
            UIWidgetContainer.OnClickStatic += onUIButtonClick;
            UIToggle.OnClickStatic += onUIToggleClick;
            Button.OnInitView += OnButtonInitView;
        }

        public void onUIButtonClick(GameObject go)
        {
            // Clicked objects without a Button component play no sound.
            Button button = go.GetComponent<Button>();

            if (button != null)
            {
                if(button.background != null)
                {
                    // Close and return sprites get their own sound, and the early return keeps the
                    // general click sound from also playing.
                    if (button.background.spriteName == "btn_Close_1" || button.background.spriteName == "btn_return_1")
                    {
                        SoundMgr.Instance.PlayUIAudio("3003");
                        return;
                    }
                }

                SoundMgr.Instance.PlayUIAudio("3004");
            }
        }
        
        public void onUIToggleClick(GameObject go)
        {
            SoundMgr.Instance.PlayUIAudio("3004");
        }
        
        public void OnButtonInitView(Button btn)
        {
            // Buttons without a label are skipped entirely, including the disabled colors set at
            // the end.
            if (btn == null || btn.label == null) return;

            // Each listed sprite gets size 18, white text and an outline, and only the outline
            // color differs; anniu1 and anniu14 share one. Other sprites keep their label
            // unchanged.
            if (btn.background != null && btn.background.spriteName == "anniu1")
            {
                btn.label.fontSize = 18;
                btn.label.color = ColorConst.WHITE_COLOR;
                btn.label.effectStyle = UILabel.Effect.Outline;
                btn.label.effectColor = BUTTON_A_OUTLINE_COLOR;
            }
            else if (btn.background != null && btn.background.spriteName == "anniu4")
            {
                btn.label.fontSize = 18;
                btn.label.color = ColorConst.WHITE_COLOR;
                btn.label.effectStyle = UILabel.Effect.Outline;
                btn.label.effectColor = BUTTON_A1_OUTLINE_COLOR;
            }
            else if (btn.background != null && btn.background.spriteName == "anniu7")
            {
                btn.label.fontSize = 18;
                btn.label.color = ColorConst.WHITE_COLOR;
                btn.label.effectStyle = UILabel.Effect.Outline;
                btn.label.effectColor = BUTTON_B_OUTLINE_COLOR;
            }
            else if (btn.background != null && btn.background.spriteName == "anniu14")
            {
                btn.label.fontSize = 18;
                btn.label.color = ColorConst.WHITE_COLOR;
                btn.label.effectStyle = UILabel.Effect.Outline;
                btn.label.effectColor = BUTTON_A_OUTLINE_COLOR;
            }
           

            // Runs for every labelled button, whatever its sprite, setting its disabled look to
            // light grey text with a darker grey outline.
            btn.SetDisableLabelColor(BUTTON_C_TEXT_COLOR, BUTTON_C_OUTLINE_COLOR);
        }
    }
}
