using System.Text;
using System.Text.RegularExpressions;
using Assets.Scripts.com.game.consts;
using com.game.module.test;
using UnityEngine;

namespace Com.Game.Module.Chat
{
    /// <summary>
    /// The chat window: the messages of the chosen channel (ChatMode's lists), the input line and
    /// the send button; also the sending, voice recording, word filter, emotion and link helpers
    /// the other views call.
    /// </summary>
    public class ChatView : BaseView<ChatView>
    {
        /// <summary>Dragging a recording button up this far cancels the recording.</summary>
        private const float CancelDragDistance = 100f;

        public SendMesVo sendMessage = new SendMesVo();
        public ChatType curChatType = ChatType.World;

        private UILabel msgList;
        private UIInput input;
        private Button btnSend;
        private GameObject gnView;

        private ChatType recordChatType;
        private bool cancelRecord;
        private float recordStartTime;
        private float recordDrag;

        public override string url
        {
            get { return "UI/Chat/ChatView.assetbundle"; }
        }

        protected override void Init()
        {
            msgList = FindInChild<UILabel>("msgList");
            input = FindInChild<UIInput>("input");
            btnSend = FindInChild<Button>("btn_send");
            gnView = FindChild("gnView");
            if (btnSend != null)
            {
                btnSend.onClick = go => SendInput();
            }
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<ChatMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<ChatMode>.Instance.dataUpdated -= DataUpdated;
        }

        protected override void HandleAfterOpenView()
        {
            Refresh();
        }

        public override void DataUpdated(object sender, int code)
        {
            if (code == Singleton<ChatMode>.Instance.UPDATE_CHAT_MSG)
            {
                Refresh();
            }
        }

        /// <summary>Lists the chosen channel's messages, one line each: channel, sender, text.</summary>
        private void Refresh()
        {
            if (msgList == null)
            {
                return;
            }
            ChatMode mode = Singleton<ChatMode>.Instance;
            StringBuilder text = new StringBuilder();
            if (mode.recMsgDic.ContainsKey(curChatType))
            {
                foreach (ChatVo vo in mode.recMsgDic[curChatType])
                {
                    text.Append(mode.GetChannalLangue(vo.senderId == 1ul, (ChatType)vo.chatType)).Append(vo.senderName)
                        .Append(": ").Append(vo.content).Append('\n');
                }
            }
            msgList.text = text.ToString();
        }

        public void OpenTeamChatView()
        {
            curChatType = ChatType.Team;
            OpenView();
        }

        /// <summary>The horn: a message sent to every player of the server.</summary>
        public void OpenLabaChatView()
        {
            curChatType = ChatType.LaBa;
            OpenView();
        }

        private void SendInput()
        {
            if (input == null || string.IsNullOrEmpty(input.value))
            {
                return;
            }
            sendMessage.sendChatType = (byte)curChatType;
            DoSend(FilterContent(input.value));
            input.value = string.Empty;
        }

        /// <summary>
        /// Sends on the channel set in sendMessage: a private message (channel SiLiao) to the partner
        /// set by SetPrivateChatObject, else a public one.
        /// </summary>
        public void DoSend(string content, string soundKey = null, byte soundLen = 0)
        {
            sendMessage.content = content;
            sendMessage.soundKey = soundKey;
            sendMessage.soundLen = soundLen;
            if (sendMessage.sendChatType == (byte)ChatType.SiLiao)
            {
                Singleton<PrivateChatMode>.Instance.SetPendingSend(sendMessage.privateChatRoleId, content);
                Singleton<ChatMode>.Instance.SendPrivateMsg(sendMessage);
            }
            else
            {
                Singleton<ChatMode>.Instance.SendPublicMsg(sendMessage);
            }
        }

        public void SetPrivateChatObject(string roleName, ulong roleId)
        {
            sendMessage.privateChatName = roleName;
            sendMessage.privateChatRoleId = roleId;
        }

        /// <summary>A marriage-seeking notice goes to the world channel.</summary>
        public void sendMarrySeek(string note)
        {
            sendMessage.sendChatType = (byte)ChatType.World;
            DoSend(note);
        }

        public void SetLastSendMsg()
        {
            if (input != null)
            {
                input.value = PlayerPrefs.GetString("lastchat");
            }
        }

        public void RemoveBlock(ulong roleId)
        {
            Singleton<ChatMode>.Instance.SendRemoveBlockPlayer(roleId);
        }

        /// <summary>Shows or hides the function panel (emotions, goods) under the input line.</summary>
        public void setGNViewVisible(bool visible, bool keepInput)
        {
            if (gnView != null)
            {
                gnView.SetActive(visible);
            }
        }

        public void PlaySound(byte[] data, bool cover, TweenAlpha progress)
        {
            ChatSpeakSender.Instance.PlaySound(data, cover, progress);
        }

        /// <summary>Pressing starts a voice recording for the channel; releasing stops it.</summary>
        public void RecordOnPress(GameObject go, bool state, GameObject soundView, UILabel label, ChatType chatType)
        {
            if (state)
            {
                recordChatType = chatType;
                cancelRecord = false;
                recordDrag = 0f;
                recordStartTime = Time.time;
            }
            if (soundView != null)
            {
                soundView.SetActive(state);
            }
            ChatSpeakSender.Instance.DoRecording(state);
        }

        public void RecordOnDrag(GameObject go, Vector2 delta, UILabel label)
        {
            recordDrag += delta.y;
            cancelRecord = recordDrag > CancelDragDistance;
        }

        /// <summary>While recording, the label shows the seconds recorded.</summary>
        public void SoundUpdate(GameObject soundView, UILabel label)
        {
            if (ChatSpeakSender.Instance.GetRecording() && label != null)
            {
                label.text = (int)(Time.time - recordStartTime) + "\"";
            }
        }

        public void Update(GameObject soundView, UILabel label)
        {
            SoundUpdate(soundView, label);
        }

        /// <summary>
        /// The recognizer's result for the last recording: uploaded, then sent on the recording's
        /// channel with the recognized words as text. A cancelled recording is dropped.
        /// </summary>
        public void SetSoundData(byte[] data, string word)
        {
            if (cancelRecord)
            {
                return;
            }
            byte soundLen = (byte)Mathf.Clamp(Time.time - recordStartTime, 1f, 255f);
            byte chatType = (byte)recordChatType;
            Singleton<ChatMode>.Instance.PostSound(chatType, data, sendMessage.privateChatName, (result, bytes, key) =>
            {
                if (result == ChatMode.SOUND_RESULT_OK)
                {
                    sendMessage.sendChatType = chatType;
                    DoSend(word, key, soundLen);
                }
            });
        }

        /// <summary>Each word of the filter list in the text becomes as many '*'.</summary>
        public string FilterContent(string content)
        {
            string[] words = Singleton<ChatMode>.Instance.FilterString;
            if (words == null || content == null)
            {
                return content;
            }
            foreach (string word in words)
            {
                if (!string.IsNullOrEmpty(word))
                {
                    content = content.Replace(word, new string('*', word.Length));
                }
            }
            return content;
        }

        public bool ContainsFilter(string content)
        {
            return Contains(Singleton<ChatMode>.Instance.FilterString, content);
        }

        public bool ContainsFilterName(string name)
        {
            return Contains(Singleton<ChatMode>.Instance.FilterStringName, name);
        }

        private static bool Contains(string[] words, string text)
        {
            if (words == null || text == null)
            {
                return false;
            }
            foreach (string word in words)
            {
                if (!string.IsNullOrEmpty(word) && text.Contains(word))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Puts an emotion sprite (a child of the label, named emo0, emo1 ...) on each emotion code
        /// (#NN, known to ChatMode.emoDic) of the text, after the printed width of the text before it.
        /// </summary>
        public void ShowEmotion(UILabel label, string text, bool isStory, int size)
        {
            if (label == null || text == null)
            {
                return;
            }
            int index = 0;
            foreach (Match match in Regex.Matches(text, "#[0-9]{2}"))
            {
                if (!Singleton<ChatMode>.Instance.emoDic.ContainsKey(match.Value))
                {
                    continue;
                }
                Transform child = label.transform.Find("emo" + index);
                UISprite sprite = child != null ? child.GetComponent<UISprite>() : null;
                if (sprite == null)
                {
                    sprite = NGUITools.AddChild<UISprite>(label.gameObject);
                    sprite.gameObject.name = "emo" + index;
                }
                sprite.spriteName = match.Value.Substring(1);
                sprite.width = size;
                sprite.height = size;
                Vector2 before = NGUIText.CalculatePrintedSize(text.Substring(0, match.Index));
                sprite.transform.localPosition = new Vector3(before.x, 0f, 0f);
                sprite.gameObject.SetActive(true);
                index++;
            }
        }

        /// <summary>
        /// A click on a chat line follows the link under it ([url=tag#arg]): a role's name asks for
        /// that role's card, openview opens the view of that guide id.
        /// </summary>
        public void ContentOnClick(GameObject go)
        {
            UILabel label = go.GetComponent<UILabel>();
            string link = label != null ? label.GetUrlAtPosition(UICamera.lastHit.point) : null;
            if (string.IsNullOrEmpty(link))
            {
                return;
            }
            string[] parts = link.Split('#');
            if (parts.Length < 2)
            {
                return;
            }
            if (parts[0] == ChatConstant.LINK_TAG_ROLE)
            {
                ulong roleId;
                if (ulong.TryParse(parts[1], out roleId) || Singleton<ChatMode>.Instance.nameToIdDic.TryGetValue(parts[1], out roleId))
                {
                    Singleton<ChatMode>.Instance.requestChatRoleInfo(roleId);
                }
            }
            else if (parts[0] == ChatConstant.LINK_TAG_OPENVIEW)
            {
                int id;
                if (int.TryParse(parts[1], out id))
                {
                    UIGuideConst.openByUIGuideID(id);
                }
            }
        }
    }
}
