/*
 * Shows queued broadcast chat lines one at a time on a label moved by a position tween. Two
 * ChatMode events feed the queue. One is a chat-content update, which takes the current chat item
 * of type 5 and formats it with the sender's name. The other is a parameterized update that
 * carries a ready string. Update starts the next line only when no tween is running. The tween's
 * finish callback clears isPlaying, and the next Update call shows the following line, or hides
 * the background once the queue is empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Com.Game.Module.Chat;
using Com.Game.Module.Activity;
using com.game.module.test;

namespace com.game.module.main
{
    public class ChatLaBaView : BaseView<ChatLaBaView>
    {
        private List<string> m_texts;
        private bool isPlaying;
        private GameObject background;
        private UILabel lab_Text;

        public override bool IsCloseCantrol { get { return false; } }

        public override bool waiting { get { return false; } }

        public override string url { get { return "UI/Main/ChatLaBaView.assetbundle"; } }

        public override ViewLayer layerType { get { return ViewLayer.TopUILabyer; } }

        public override bool isDestroy
        {
            get
            {
                return false;
            }
        }

        protected override void Init()
        {
            m_texts = new List<string>();
            background = FindChild("anchor/content");
            background.SetActive(false);
            this.lab_Text = FindInChild<UILabel>("anchor/content/lab_txt");
            // This finish callback is the only place isPlaying is cleared, so lines stay queued
            // until the current tween ends.
            lab_Text.GetComponent<TweenPosition>().AddOnFinished(new EventDelegate(() =>
            {
                isPlaying = false;
            }));
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<ChatMode>.Instance.dataUpdated += DataUpdated;
            Singleton<ChatMode>.Instance.dataUpdatedWithParam += DataUpdatedParam;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<ChatMode>.Instance.dataUpdated -= DataUpdated;
            Singleton<ChatMode>.Instance.dataUpdatedWithParam -= DataUpdatedParam;
        }

        public override void DataUpdated(object sender, int code)
        {
            if (sender == Singleton<ChatMode>.Instance && code == Singleton<ChatMode>.Instance.UPDATE_MAIN_CHAT_CONTENT)
            {
                var vo = Singleton<ChatMode>.Instance.smallChatVo;
                if (vo != null && vo.chatType == 5 && vo.content.Length > 0)
                {
                    // The sender's name is wrapped in color markup and followed by a colon and the
                    // message.
                    m_texts.Add(string.Format("[6CD000]{0}[-]：{1}", vo.senderName, vo.content));
                    // Calling Update here starts playback at once if nothing is showing; otherwise
                    // the line waits in the queue.
                    Update();
                }
            }
        }

        public void DataUpdatedParam(object sender, int code, object o)
        {
            if (sender == Singleton<ChatMode>.Instance && code == Singleton<ChatMode>.Instance.UPDATE_MAIN_CHAT_LABA)
            {
                var vo = o as string;
                if (vo != null && vo.Length > 0)
                {
                    m_texts.Add(vo);
                    Update();
                }
            }
        }

        public override void Update()
        {
            if (isPlaying) { return; }
            if (m_texts.Count <= 0)
            {
                background.SetActive(false);
                return;
            }
            background.SetActive(true);
            string sr = m_texts.First();

            // When the line contains the first shielding word and the activity flag is set, a
            // localized word is stripped before display.
            if (sr.Contains(Singleton<ChatMode>.Instance.Shieldingwords1) && Singleton<ActivityMode>.Instance.isGetHundred)
                sr = sr.Replace(LanguageManager.GetWord("ChatMode_1100"), string.Empty);
           
            lab_Text.text = sr;
            // A line is removed only once it is displayed, so lines show in arrival order.
            m_texts.RemoveAt(0);
            lab_Text.GetComponent<TweenPosition>().Begin();
            isPlaying = true;
        }
    }
}
