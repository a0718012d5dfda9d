/*
 * Holds the chat state and drives chat traffic both ways: outgoing messages, roll, report and
 * block requests are written with Module_10 and sent over AppNet.gameNet, while incoming ChatVo
 * lines are filed by AddChatMsg into per-channel lists and one combined list, each capped at 100
 * entries. Voice clips are fetched one at a time: GetSound queues a key in GettingSoundList,
 * doGetSound downloads the head of that queue through a coroutine, and ReceiveSound caches the
 * bytes in CachSoundDic and plays them through ChatView. The setChatItem methods fill NGUI rows,
 * sizing bubble backgrounds from the printed text and placing the voice button through
 * setSountItem. Blocking takes two steps: SendBlockPlayer remembers the pending role, and
 * AddRoleToBlockList later adds it only when the same id comes back.
 */
using Com.Game.Module.Role;
using System.Collections.Generic;
using Proto;
using System;
using UnityEngine;
using com.game.module.test;
using System.Collections;
using LitJson;
using Assets.Scripts.com.game.utils;
using XLua;
using Com.Game.Module.Manager;
using com.game.Public.UICommon;
using com.game.Public.Message;
using com.game.manager;
using com.game.utils;
using com.game.data;
using com.game.module.main;
using com.game.module.login;
using com.game.vo;
using com.game;

namespace Com.Game.Module.Chat
{
    /// <summary>
    /// Per-player chat model reached through Singleton&lt;ChatMode&gt;.Instance elsewhere in the
    /// game; members marked DoNotToLua are left out of the Lua bindings.
    /// </summary>
    [Hotfix]
    public class ChatMode : BaseMode<ChatMode>
    {
        public static int ChatCD = 5;
        #region Data

        public byte openChatType = 0;
        public string[] FilterString;
        public string[] FilterStringName;
        /// <summary>
        /// Two slots; GetChatContent reads slot 0, and ClearCache replaces the array with a fresh
        /// one whose slots are null.
        /// </summary>
        private string[] _mainChatContent=new string[2];



        /// <summary>
        /// Received lines keyed by the channel they are shown under; horn and nation-war lines are
        /// filed under World by AddChatMsg, and each list keeps at most 100 entries.
        /// </summary>
        private Dictionary<ChatType, List<ChatVo>> _recMsgDic=new Dictionary<ChatType, List<ChatVo>>();
        /// <summary>
        /// Every received line in arrival order across all channels, also capped at 100 with the
        /// oldest dropped first.
        /// </summary>
        private List<ChatVo> _recMsgList=new List<ChatVo>();

        /// <summary>
        /// Latest line handed to UpdateMainChatContent; ClearCache sets it to null, so readers must
        /// allow for that.
        /// </summary>
        public ChatVo smallChatVo = new ChatVo();

        #endregion

        #region get/set
        [DoNotToLua]
        public string[] mainChatContent
        {
            // Returns the live array rather than a copy, so writes through it change this model
            // directly.
            get { return _mainChatContent; }
        }
        [DoNotToLua]
        public Dictionary<ChatType, List<ChatVo>> recMsgDic
        {
            // Returns the live dictionary; after ClearCache a reference taken earlier still points
            // at the old, discarded dictionary.
            get { return _recMsgDic; }
        }
        [DoNotToLua]
        public List<ChatVo> recMsgList
        {
            // Same as recMsgDic: the live list, replaced rather than emptied by ClearCache.
            get { return _recMsgList; }
        }

        #endregion

        public int prevRollGuildTime = 0;
        public int prevRollWorldTime = 0;
        public int prevTalkTime = 0;

        public int prveTalkTimeWorld = 0;
        public string prveWorldTalkContent = string.Empty;

        /// <summary>
        /// Codes handed to DataUpdate or DataUpdateWithParam so listeners can tell which part
        /// changed; only some of them are raised in this class.
        /// </summary>
        public readonly int UPDATE_MAIN_CHAT_CONTENT = 1;
        public readonly int UPDATE_CHAT_MSG = 2;
        public readonly int UPDATE_NOTICE = 3;
        public readonly int UPDATE_MAIN_CHAT_LABA = 4;
        public readonly int UPDATE_UPARROW = 5;
        public readonly int UPDATE_DOWNARROW = 6;
        public readonly int UPDATE_OTHER_INFO = 7;
        public readonly int UPDATE_PRAISE = 1221;
        public readonly int UPDATE_PRAISE2 = 1222;

        /// <summary>
        /// Goods attached to every public and private message sent from here; ClearCache resets it
        /// to an empty list.
        /// </summary>
        public List<PCustomDataType.PChatGoods> goods = new List<PCustomDataType.PChatGoods>();

        /// <summary>
        /// Filled by AddMsg; a later message from the same name overwrites the stored id.
        /// </summary>
        public Dictionary<string, ulong> nameToIdDic = new Dictionary<string, ulong>();
        public Dictionary<string, bool> emoDic = new Dictionary<string, bool>();

        public Dictionary<string, int> emotionFrameDic = new Dictionary<string, int>();

        public bool TeamTip;
        public ulong ShowRoleId;
        /// <summary>
        /// When a setChatItem2 line contains this text and ActivityMode reports isGetHundred, the
        /// ChatMode_1100 word is removed from the shown line.
        /// </summary>
        public string Shieldingwords1 = "[url=openview#311]";


        [DoNotToLua]
        public string GetChatContent()
        {
            // Expects slot 0 to be filled; a freshly created or cleared array holds null there.
            string rel = mainChatContent[0];
            if (rel.StartsWith(LanguageManager.GetWord("ChatMode_100")))
            {
                // Drops the first two characters whenever the line starts with the ChatMode_100
                // word, whatever that word's length is.
                rel = rel.Substring(2);
            }
            return rel;
        }

        /// <summary>
        /// 更新输入框左边的聊天信息
        /// </summary>
        /// <param name="msg"></param>
        [DoNotToLua]
        public void UpdateMainChatContent(ChatVo msg)
        {
            // Stores the line before raising the event so listeners reading smallChatVo see the
            // new one.
            smallChatVo = msg;
            DataUpdate(UPDATE_MAIN_CHAT_CONTENT);
        }
        [DoNotToLua]
        public void UpdateMainChatSys(string msg)
        {
            // An empty string raises nothing; any other text is passed on unchanged with the
            // UPDATE_MAIN_CHAT_LABA code.
            if (msg.Length <= 0)
            {
                return;
            }
            string content = msg;
            DataUpdateWithParam(UPDATE_MAIN_CHAT_LABA, content); 
        }
        [DoNotToLua]
        public void UpdateOtherInfo(ChatBasicInfoReqMsg_10_10 msg)
        {
            // The friend view opens only when no other view is open; the UPDATE_OTHER_INFO event
            // is raised either way.
            if(!ViewManager.hasOpen)
            {
                Singleton<Com.Game.Module.Friend.FriendView>.Instance.OpenView(msg);
            }

            DataUpdateWithParam(UPDATE_OTHER_INFO, msg);
        }

        public List<PCustomDataType.PUint64String> blockList = new List<PCustomDataType.PUint64String>();

        [DoNotToLua]
        public void UpdateBlockList(List<PCustomDataType.PUint64String> list)
        {
            // Keeps the given list itself, so later adds and removes here change the caller's list
            // too.
            blockList = list;
        }
        [DoNotToLua]
        public void AddRoleToBlockList(ulong roleId, string roleName)
        {
            // Skips ids already listed, then adds only the entry stored by the last
            // SendBlockPlayer call and only when its key equals roleId; the roleName argument is
            // not read, the name comes from that stored entry.
            if (FindBlockListById(roleId) == null)
            {
                if (blockTemp != null)
                {
                    if (roleId == blockTemp.key)
                    {
                        blockList.Add(blockTemp);
                    }
                }
            }
        }
        [DoNotToLua]
        public void RemoveRoleFromBlockList(ulong roleId)
        {
            // Removes only the first entry with this key and stops; nothing happens when the id is
            // absent.
            for (int i = 0; i < blockList.Count; i++)
            {
                if (blockList[i].key == roleId)
                {
                    blockList.RemoveAt(i);
                    break;
                }
            }
        }
        [DoNotToLua]
        public PCustomDataType.PUint64String FindBlockListById(ulong id)
        {
            // Linear search over blockList; returns null when the id is absent.
            foreach (var item in blockList)
            {
                if (item.key == id)
                {
                    return item;
                }
            }
            return null;
        }
        [DoNotToLua]
        public void AddChatMsg(ChatVo addMsg)
        {
            // Horn lines go to LabaView for scrolling and are still stored below like any other
            // line.
            if (addMsg.chatType == (byte)ChatType.LaBa)
            {
                LabaView.INSTANCE.AddLabaMsg(addMsg);
            }
            else if (addMsg.chatType == (byte)ChatType.GuildBrocast)
            {
                addMsg.chatType = (byte)ChatType.GuildBrocast;
            }
            else if (addMsg.chatType == (byte)ChatType.GuildNationWar)  //国战聊天
            {
                // Nation-war lines are rewritten to World and keep that type from here on.
                addMsg.chatType = (byte)ChatType.World;
            }


            // The storage key is derived after the rewrites above; for a horn line the key becomes
            // World while the message keeps chatType LaBa, so setChatItem can still color it as a
            // horn line.
            ChatType type = (ChatType)addMsg.chatType;

            if (type == ChatType.LaBa)
            {
                type = ChatType.World;
                addMsg.chatType = (byte)ChatType.LaBa;
            }

            // The first line of a channel creates its list; later lines append until the list
            // holds 100.
            if (!_recMsgDic.ContainsKey(type))
            {
                _recMsgDic.Add(type, new List<ChatVo> { addMsg });
            }
            else
            {
                if (_recMsgDic[type].Count < 100)
                {
                    _recMsgDic[type].Add(addMsg);
                }
                else
                {
                    // At 100 entries the oldest line's voice clip is dropped from the cache and
                    // pending queue before the line itself, so the 101st line leaves the list at
                    // 100.
                    deleteSound(_recMsgDic[type][0]);
                    _recMsgDic[type].Remove(_recMsgDic[type][0]);
                    _recMsgDic[type].Add(addMsg);
                }
            }

            // The combined list evicts its oldest line without touching voice data; only evictions
            // from the per-channel lists call deleteSound.
            if (_recMsgList.Count >= 100)
            {
                _recMsgList.Remove(_recMsgList[0]);
            }
            _recMsgList.Add(addMsg);
            // Auto-play may start a download before listeners hear about the new line through
            // UPDATE_CHAT_MSG.
            CheckPlayMsg(addMsg);
            DataUpdate(UPDATE_CHAT_MSG);
        }
        private void deleteSound(ChatVo temp)
        {
            // Lines without a voice clip have a null key and need no cleanup.
            var key = temp.sound;
            if (key == null)
            {
                return;
            }
            //若当前正在请求该key，则取消掉这个请求（当一条消息被remove掉的时候）
            for (var i = GettingSoundList.Count - 1; i >= 0; i--)
            {
                if (GettingSoundList[i].key == key)
                {
                    GettingSoundList.RemoveAt(i);
                }
            }
            //清除本地缓存
            if (CachSoundDic.ContainsKey(key))
            {
                CachSoundDic.Remove(key);
            }
        }

        /// <summary>
        /// Removes every pending request for this key, stores or overwrites the cached bytes, and
        /// plays them at once.
        /// </summary>
        public void ReceiveSound(string key, byte[] data, bool cover, TweenAlpha progress)
        {
            for (var i = GettingSoundList.Count - 1; i >= 0; i--)
            {
                if (GettingSoundList[i].key == key)
                {
                    GettingSoundList.RemoveAt(i);
                }
            }
            CachSoundDic[key] = data;
            Singleton<ChatView>.Instance.PlaySound(data, cover, progress);
        }
        private void CheckPlayMsg(ChatVo vo)
        {
            // Auto-fetches only voice lines from other players, and only when the system setting
            // turns on auto voice for this chat type.
            if ((vo.sound != null) && (vo.sound != string.Empty) && (vo.senderId != MeVo.instance.Id) && Singleton<SystemSetting.SystemSettingMode>.Instance.IsAutoVoice(vo.chatType))
            {
                // No button or progress tween is passed, and cover is false, so auto-played clips
                // are fetched without UI feedback.
                GetSound(null, vo.sound, false, null);
            }
        }

        //存储已经缓存过了的语音
        private Dictionary<string, byte[]> CachSoundDic = new Dictionary<string, byte[]>();
        //正在请求的语音，防止同一时间重复请求
        private List<ChatSoundGetVo> GettingSoundList = new List<ChatSoundGetVo>();


        public void GetSound(Button btnSound, string sound, bool cover, TweenAlpha progress)
        {
            // A null key means no clip; an empty key is not filtered here.
            if (sound == null)
            {
                return;
            }
            // A cached clip plays at once without touching the queue.
            if (CachSoundDic.ContainsKey(sound))
            {
                Singleton<ChatView>.Instance.PlaySound(CachSoundDic[sound], cover, progress);
                return;
            }
            //若正在请求
            for (var i = 0; i < GettingSoundList.Count; i++)
            {
                if (GettingSoundList[i].key == sound)
                {
                    Debug.LogError("正在请求语音数据");
                    return;
                }
            }
            GettingSoundList.Add(new ChatSoundGetVo { key = sound, playCover = cover, progress = progress, btnSound = btnSound });
            // With a single entry the queue was idle and must be started; with more, the running
            // chain in doGetSound reaches this entry on its own.
            if (GettingSoundList.Count == 1)
            {
                //单次返回，开始队列轮询
                doGetSound();
            }
        }

        /// <summary>
        /// Defaults to 0, which doGetSound treats as success.
        /// </summary>
        public static int SOUND_RESULT_OK;
        public static int SOUND_RESULT_ERR = 1;

        /// <summary>
        /// The key argument carries different things by caller: the sound key for downloads, and
        /// either the error text or the returned sound_id for uploads in PostSound.
        /// </summary>
        public delegate void OperationSoundCallback(int result, byte[] data, string key);

        private void doGetSound()
        {
            // An empty queue ends the chain started by GetSound.
            if (GettingSoundList.Count == 0)
            {
                return;
            }
            // The head entry stays in the queue while downloading, which is how GetSound and
            // setSountItem see it as pending.
            ChatSoundGetVo csg = GettingSoundList[0];
            // Uses Unity's object truth test, so a destroyed button counts as absent and is
            // skipped.
            if (csg.btnSound)
            {
                csg.btnSound.isEnabled = false;
                // Disables the button and shows its waiting child until the download answers.
                NGUITools.FindChild(csg.btnSound.gameObject, "waiting").SetActive(true);
            }
            RealGetSound(csg.key, (int result, byte[] data, string key) =>
            {
                if (csg.btnSound)
                {
                    csg.btnSound.isEnabled = true;
                    NGUITools.FindChild(csg.btnSound.gameObject, "waiting").SetActive(false);
                }

                // Each branch removes the head before recursing, the error path directly and the
                // success path inside ReceiveSound; without that the same key would be downloaded
                // again and again.
                if (result == SOUND_RESULT_ERR)
                {
                    MessageManager.ShowError(LanguageManager.GetWord("ChatMode_300"));
                    GettingSoundList.Remove(csg);
                    doGetSound();
                }
                else
                {
                    ReceiveSound(key, data, csg.playCover, csg.progress);
                    doGetSound();
                }
            });
        }

        [DoNotToLua]
        public void RealGetSound(string key,OperationSoundCallback callback)
        {
            // Runs the download as a coroutine so the request does not block the frame.
            CoroutineManager.StartCoroutine(IEnumeratorGetSound(key,callback), true);
        }


        private IEnumerator IEnumeratorGetSound(string key, OperationSoundCallback callback)
        {
            // Waits one frame before building the request.
            yield return 0;
            var url = Singleton<LoginMode>.Instance.GetSoundGetUrl(SoundUrl, Token, key);
            Debug.LogError("GetSound url:" + url);
            var request = new WWW(url);
            // Yielding the WWW resumes the coroutine once the request has finished or failed.
            yield return request;

            Debug.LogError("GetSound url callback:" + url);
            // Any non-null error reports failure with no data; otherwise the raw response bytes
            // are handed on.
            if (request.error != null)
            {
                callback(SOUND_RESULT_ERR, null, key);
            }
            else
            {
                callback(SOUND_RESULT_OK, request.bytes, key);
            }
        }

        public string SoundUrl = "http://sound-server.example:8000/sound";
        /// <summary>
        /// Passed with SoundUrl to LoginMode when building both download and upload addresses; it
        /// starts empty.
        /// </summary>
        public string Token = string.Empty;

        [DoNotToLua]
        public void PostSound(byte chatType, byte[] data, string privateName, OperationSoundCallback callback)
        {
            // The upload address carries the channel, the player's guild id, the current team id
            // and the private target name, so one builder covers every channel.
            var accessUrl = Singleton<LoginMode>.Instance.GetSoundPostUrl(SoundUrl, Token, chatType, MeVo.instance.guildId,
                Singleton<TeamCopy.TeamCopyMode>.Instance.TeamInfo.teamId, privateName);

            Singleton<SoundUploadProgressView>.Instance.OpenView(accessUrl, data,
                (WWW request) =>
                {
                    // On failure the callback gets the error text in its key slot; on success it
                    // gets the sound_id read from the JSON reply.
                    if (request.error != null)
                    {
                        callback(SOUND_RESULT_ERR, data, request.error);
                    }
                    else
                    {
                        var json = JsonMapper.ToObject(request.text);
                        callback(SOUND_RESULT_OK, data, (string)json["sound_id"]);
                    }
                });
        }
        [DoNotToLua]
        public void SendPublicMsg(byte sendChatType, string content)
        {
            // Wraps a text-only message; soundKey stays null and soundLen keeps its default.
            SendMesVo vo = new SendMesVo();
            vo.sendChatType = sendChatType;
            vo.content = content;
            SendPublicMsg(vo);
        }
        [DoNotToLua]
        public void SendPublicMsg(SendMesVo sendMes)
        {
            // A null sound key is sent as an empty string, and the shared goods list goes with
            // every message.
            var stream = Module_10.write_10_1(sendMes.sendChatType, sendMes.content,
                sendMes.soundKey == null ? string.Empty : sendMes.soundKey, sendMes.soundLen, goods);
            AppNet.gameNet.send(stream);
            // The sent text is saved under lastchat and flushed to storage at once.
            PlayerPrefs.SetString("lastchat", sendMes.content);
            PlayerPrefs.Save();
        }

        public void SendPrivateMsg(SendMesVo sendMes)
        {
            // A missing target name shows the ChatMode_400 notice and sends nothing; the request
            // itself is addressed by privateChatRoleId, not by the name.
            if (sendMes.privateChatName != null)
            {
                var stream = Module_10.write_10_2(sendMes.privateChatRoleId, sendMes.content,
                    sendMes.soundKey == null ? string.Empty : sendMes.soundKey, sendMes.soundLen, goods);
                AppNet.gameNet.send(stream);
            }
            else
            {
                MessageManager.Show(LanguageManager.GetWord("ChatMode_400"), MessageManager.ShowType.NORMAL);
            }
        }

        public void requestChatRoleInfo(ulong roleId)
        {
            // Asks the server about one role; UpdateOtherInfo takes a request message of this
            // protocol's type.
            var stream = Module_10.write_10_10(roleId);
            AppNet.gameNet.send(stream);
        }
        [DoNotToLua]
        public void SendRoll(byte chatType)
        {
            var stream = Module_10.write_10_21(chatType);
            AppNet.gameNet.send(stream);
        }

        public void SendStrangerInfo()
        {
            var stream = Module_10.write_10_22();
            AppNet.gameNet.send(stream);
        }

        [DoNotToLua]
        public void SendReportPlayer(ulong roleId, string text)
        {
            var stream = Module_10.write_10_31(roleId, text);
            AppNet.gameNet.send(stream);
        }

        [DoNotToLua]
        public void RequestBlockList()
        {
            var stream = Module_10.write_10_35();
            AppNet.gameNet.send(stream);
        }

        public bool showBlockBackTips = false;
        /// <summary>
        /// Pending block request; AddRoleToBlockList adds it only when its key comes back, and each
        /// new SendBlockPlayer call replaces it.
        /// </summary>
        PCustomDataType.PUint64String blockTemp = null;
        /// <param name="roleId">ID</param>
        /// <param name="roleName">名</param>
        /// <param name="showBlockBackTips">屏蔽后是否显示提示 (区分挑战成果界面屏蔽-2016/7/1 16:08:21)</param>
        [DoNotToLua]
        public void SendBlockPlayer(ulong roleId, string roleName, bool showBlockBackTips = true)
        {
            // The stored flag is overwritten by every block or unblock call, so it reflects only
            // the most recent one.
            this.showBlockBackTips = showBlockBackTips;
            // Builds the entry before sending so it is ready when the block is confirmed.
            blockTemp = new PCustomDataType.PUint64String();
            blockTemp.key = roleId;
            blockTemp.val = roleName;
            var stream = Module_10.write_10_36(roleId, roleName);
            AppNet.gameNet.send(stream);
        }

        [DoNotToLua]
        public void SendRemoveBlockPlayer(ulong roleId, bool showBlockBackTips = true)
        {
            this.showBlockBackTips = showBlockBackTips;
            // Unlike blocking, nothing is kept locally; blockList changes only through
            // RemoveRoleFromBlockList.
            var stream = Module_10.write_10_37(roleId);
            AppNet.gameNet.send(stream);
        }

        [DoNotToLua]
        public void AddMsg(ulong sendId, string sendName, byte sex, byte job, ushort lvl, byte vip, string content, byte chatType = (byte)ChatType.World, string senderCustomIcon = null, bool isSpecial = false, byte chatBeautify = 0, ushort photoFrame = 0, ushort chatBubble = 0)
        {
            // Builds a local line from loose fields; the server id and nation come from the
            // current player, not from the sender.
            var cvo = ChatVoFactory.GetChatVo();
            cvo.chatType = chatType;
            cvo.senderId = sendId;
            cvo.serverId = (ushort)MeVo.instance.serverId;
            cvo.senderName = sendName;
            cvo.senderSex = sex;
            cvo.senderJob = job;
            cvo.senderLvl = lvl;
            cvo.senderVip = vip;
            cvo.content = content;
            cvo.nationId = MeVo.instance.nation;
            cvo.isSpecial = isSpecial;
            cvo.senderCustomIcon = senderCustomIcon;
            cvo.chatBeautifyTime = chatBeautify;
            cvo.photoFrame = photoFrame;
            cvo.chatBubble = chatBubble;
            if (senderCustomIcon != null)
            {
                cvo.senderCustomIcon = senderCustomIcon;
            }
            // Records the name before adding the line so listeners that react to the new message
            // can already resolve the sender id.
            Singleton<ChatMode>.Instance.nameToIdDic[sendName] = sendId;
            Singleton<ChatMode>.Instance.AddChatMsg(cvo);
            // Every line added here also replaces the small-view line.
            Singleton<ChatMode>.Instance.UpdateMainChatContent(cvo);
        }

        [DoNotToLua]
        public void ClearCache()
        {
            // Clears the small view and replaces the message stores with new empty ones;
            // blockList, nameToIdDic and the voice cache and queue are left as they are.
            smallChatVo = null;
            Singleton<ChatSmallView>.Instance.ClearMsgList();

            _mainChatContent = new string[2];
            _recMsgList = new System.Collections.Generic.List<ChatVo>();
            _recMsgDic = new Dictionary<ChatType, System.Collections.Generic.List<ChatVo>>();
            goods = new List<PCustomDataType.PChatGoods>();
        }

        //设置聊天面板私聊信息
        [DoNotToLua]
        public void setChatPrivateItem(GameObject msg, PrivChatRecord data)
        {
            // Fills one private-chat row; the label keeps one ChatEffect and the Panel one
            // PanelHide, added only when missing so reused rows are not stacked with components.
            UILabel txt = NGUITools.FindInChild<UILabel>(msg, "Panel/content");
            ChatEffect ce = NGUITools.AddMissingComponent<ChatEffect>(txt.gameObject);
            ce.label = txt;
            // Hides leftover children of the label, such as emotion sprites from an earlier use of
            // this row.
            for (int i = 0; i < txt.transform.childCount; i++)
            {
                txt.transform.GetChild(i).gameObject.SetActive(false);
            }

            PanelHide panelHide = NGUITools.AddMissingComponent<PanelHide>(msg.FindChild("Panel"));
            panelHide.UILabel = txt;
            // Bounds handed to PanelHide, which is enabled below only for the multi-line beautify
            // style.
            panelHide.minY = 0.21f;
            panelHide.maxY = 0.68f;

            //文本背景
            UISprite bg = NGUITools.FindInChild<UISprite>(msg, "bg");

            // A chat bubble or photo frame id with no SysWardrobeVo entry counts as none; the
            // frame then uses resource id 0.
            var chatBubbleVo = BaseDataMgr.instance.GetDataById<SysWardrobeVo>((uint)data.chatBubble);
            var photoFrame = NGUITools.FindInChild<UISprite>(msg, "head/background");
            var photoFrameVo = BaseDataMgr.instance.GetDataById<SysWardrobeVo>((uint)data.photoFrame);
            photoFrame.SetPhotoFrameIcon(photoFrameVo != null ? photoFrameVo.resource_id : 0);

            // chatBeautifyTime 1 selects the multi-line style and 2 the color style; any other
            // value is plain text.
            var isMutil = data.chatBeautifyTime == 1;
            var isColor = data.chatBeautifyTime == 2;
            var check = chatBubbleVo != null;
            // Without a bubble, the common atlas supplies one of two default sprites, chosen by
            // whether the line is the player's own.
            if (!check)
            {
                bg.atlas = Singleton<AtlasManager>.Instance.GetAtlas("common");
                if (data.isSelf)
                {
                    bg.spriteName = "liaotiandi2";
                }
                else
                {
                    bg.spriteName = "liaotiandi1";
                }
            }
            else
            {
                bg.atlas = Singleton<AtlasManager>.Instance.GetAtlas("Wardrobe");
                bg.spriteName = chatBubbleVo.resource_id.ToString();
            }
            // Label width: 500 for the multi-line style, else 250 with a bubble, else 300.
            if (isMutil)
            {
                txt.width = 500;
            }
            else if (check)
            {
                txt.width = 250;
            }
            else
            {
                txt.width = 300;
            }

            // Voice lines hide text and background and show only the voice button, placed by
            // setSountItem in private-chat mode.
            if (data.soundLen > 0)
            {
                NGUITools.SetActive(bg, false);
                NGUITools.SetActive(txt, false);
                setSountItem(msg, data, 0.0f, data.isSelf, true);
            }
            else
            {
                NGUITools.SetActive(bg, true);
                NGUITools.SetActive(txt, true);
                // The color style shows raw content so ChatEffect can recolor it; other lines are
                // wrapped in a fixed brown color tag.
                if (isColor)
                {
                    txt.text = data.content;
                }
                else
                {
                    txt.text = string.Format("[5b3818]{0}[-]", data.content);
                }

                // Printed size of the tagged text drives the background size; CalculatePrintedSize
                // uses the font state NGUIText holds at that moment.
                var size = NGUIText.CalculatePrintedSize(txt.text);

                if (check)
                {
                    if (!data.isSelf)
                    {
                        bg.transform.localRotation = new Quaternion(0, 0, 0, 0);
                        bg.pivot = UIWidget.Pivot.Left;
                        bg.transform.localPosition = new Vector3(45, -35, 0);
                        // With a bubble, multi-line text gets the label width plus 80 and the text
                        // height plus 16; single-line width is text plus 80 capped at 400, so 350
                        // wide text gives 430 and is held at 400.
                        if (isMutiline(txt))//多行
                        {
                            bg.SetDimensions(txt.width + 80, (int)size.y + 16);
                            txt.transform.parent.localPosition = new Vector3(63, -20, 0);
                        }
                        else
                        {
                            var sx = ((size.x + 80f) >= 400) ? 400 : (size.x + 80f);
                            bg.SetDimensions((int)sx, 50);
                            txt.transform.parent.localPosition = new Vector3(63, -25, 0);
                        }
                    }
                    else
                    {
                        if (isMutiline(txt))//多行
                        {
                            bg.SetDimensions(txt.width + 80, (int)size.y + 16);
                            txt.transform.parent.localPosition = new Vector3(-120, -20, 0);
                        }
                        else
                        {
                            var sx = ((size.x + 80f) >= 400) ? 400 : (size.x + 80f);
                            bg.SetDimensions((int)sx, 50);
                            txt.transform.parent.localPosition = new Vector3(-120, -25, 0);
                        }
                    }
                }
                else
                {
                    // Without a bubble the padding is 20 instead of 80, and for other players the
                    // default background gets a different rotation, right pivot and offset.
                    if (!data.isSelf)
                    {
                        bg.transform.localRotation = new Quaternion(0, 180, 0, 0);
                        bg.pivot = UIWidget.Pivot.Right;
                        bg.transform.localPosition = new Vector3(38, -35, 0);
                        if (isMutiline(txt))//多行
                        {
                            bg.SetDimensions(txt.width + 20, (int)size.y + 16);
                            txt.transform.parent.localPosition = new Vector3(53, -20, 0);
                        }
                        else
                        {
                            var sx = ((size.x + 20f) >= 400) ? 400 : (size.x + 20f);
                            bg.SetDimensions((int)sx, 50);
                            txt.transform.parent.localPosition = new Vector3(53, -25, 0);
                        }
                    }
                    else
                    {
                        if (isMutiline(txt))//多行
                        {
                            bg.SetDimensions(txt.width + 20, (int)size.y + 16);
                            txt.transform.parent.localPosition = new Vector3(-72.5f, -20, 0);
                        }
                        else
                        {
                            var sx = ((size.x + 20f) >= 400) ? 400 : (size.x + 20f);
                            bg.SetDimensions((int)sx, 50);
                            txt.transform.parent.localPosition = new Vector3(-72.5f, -25, 0);
                        }
                    }
                }

                // Emotion codes are laid out from processedText at size 30 after the label has its
                // final text and width.
                Singleton<ChatView>.Instance.ShowEmotion(txt, txt.processedText, false, 30);

            }

            if (data.soundLen > 0)
            {
                // Voice lines are left with an empty label.
                txt.text = string.Empty;
            }
            else
            {
                if (isMutil)
                {
                    ce.isColorChange = false;
                    // Multi-line style: the scrolling color helper is registered at 100 with the
                    // background size and PanelHide is turned on; the plain style below removes
                    // that registration so a reused row drops it.
                    Singleton<LabelColorAutoChangeUtils>.Instance.Add(txt, 100, bg.width, bg.height, data.isSelf,
                        check, string.Empty);
                    panelHide.enabled = true;
                }
                else if (isColor)
                {
                    ce.isColorChange = true;
                    // Color style: ChatEffect animates the text stored in s and the label is reset
                    // to the origin.
                    ce.s = txt.text;
                    txt.transform.localPosition = Vector3.zero;
                }
                else
                {
                    ce.isColorChange = false;
                    Singleton<LabelColorAutoChangeUtils>.Instance.Remove(txt, 100);
                    panelHide.enabled = false;
                    NGUITools.SetActive(txt, true);
                }
            }


        }

        [DoNotToLua]
        private bool isMutiline(UILabel txt)
        {
            // Counts as multi-line when the label is at least two font sizes tall; at fontSize 20
            // a height of 40 is multi-line and 22 is not.
            if (txt.height < (int)(txt.fontSize * 2))
                return false;

            return true;
        }

        [DoNotToLua]
        public void setChatItem(GameObject msg, ChatVo recChat)
        {
            // Fills one line of the plain chat list as a single label: channel tag, custom mark,
            // VIP, name, then content.
            UILabel tex = NGUITools.FindInChild<UILabel>(msg, "content");
            UISprite vip = NGUITools.FindInChild<UISprite>(msg, "vip");

            for (int i = 0; i < tex.transform.childCount; i++)
            {
                tex.transform.GetChild(i).gameObject.SetActive(false);
            }
            string text = string.Empty;

            // Sender id 1 marks a system notice and a positive roll marks a roll result; both hide
            // the VIP mark.
            var systemNotice = recChat.senderId == 1ul;
            var rollNotice = recChat.roll > 0;
            var isSelf = recChat.senderId == MeVo.instance.Id;
            //频道
            text += GetChannalLangue(systemNotice, (ChatType)recChat.chatType);
            //自定义标记
            if (Singleton<RoleMode>.Instance.isZdy(recChat.senderId))
            {
                text += ColorUtils.GetColorText("[dc36ff]", LanguageManager.GetWord("ChatMode_1000"));
            }
            // The VIP sprite is moved to just past the printed width of the tag text plus three
            // spaces, converted to world space through the label's transform.
            if (vip != null)
            {
                tex.text = text;
                var size = NGUIText.CalculatePrintedSize(text + "   ");
                var pos = tex.transform.TransformPoint(size);

                vip.transform.position = new Vector3(pos.x, vip.transform.position.y);
            }
            //重置vip等级
            if (vip != null) vip.spriteName = string.Empty;
            //vip
            if (!systemNotice && !rollNotice && recChat.senderVip > 0)
            {
                if (vip != null)
                {
                    vip.SetVipSprite(recChat.senderVip);
                    // Six spaces leave room in the text for the sprite placed above; without a
                    // sprite the VIP level is written into the text instead.
                    text += "      ";
                }
                else
                {
                    text += "" + recChat.senderVip.GetVipString() + "";
                }
            }
            //name
            string senderInfo = string.Empty;
            if (recChat.senderName != null && recChat.senderName != string.Empty)
            {
                // Names are cyan; other players' names get an extra bracket format, and a
                // full-width colon follows unless this is a roll line.
                senderInfo = string.Format("[29f2ff]{0}[-]", isSelf ? recChat.senderName : string.Format("[[/b]{0}]", recChat.senderName));
                senderInfo += rollNotice ? string.Empty : "：";
            }
            text += senderInfo;

            tex.text = text;
            // The voice button is placed from the printed width of the prefix built so far, before
            // the content is appended.
            setSountItem(msg, recChat, NGUIText.CalculatePrintedSize(tex.text).x, recChat.senderId == MeVo.instance.Id);

            if (rollNotice)
            {
                // A roll line shows the ChatMode_800 template with the roll in green in place of
                // the content.
                tex.text += string.Format(LanguageManager.GetWord("ChatMode_800"), string.Format("[09C600]{0}[-]", recChat.roll));
            }
            else
            {
                // Horn lines are yellow, others white; voice lines get three leading spaces so the
                // text clears the voice button.
                tex.text += string.Format(recChat.chatType == (byte)ChatType.LaBa ? "[FED600]{0}[-]" : "[FFFFFF]{0}[-]", (recChat.soundLen > 0)
                    ? ("   " + recChat.content)
                    : recChat.content);
                Singleton<ChatView>.Instance.ShowEmotion(tex, tex.processedText, false, 20);
            }
        }

        [DoNotToLua]
        public void setChatItem2(GameObject msg, ChatVo recChat, bool autoSize = true)
        {
            // Fills one bubble row; with autoSize false the row position and background are left
            // alone and the head icon is hidden at the end.
            var ltHeadbg = NGUITools.FindInChild<UISprite>(msg, "photo/bg/bg");
            var photoFrameVo = BaseDataMgr.instance.GetDataById<SysWardrobeVo>((uint)recChat.photoFrame);
            ltHeadbg.SetPhotoFrameIcon(photoFrameVo != null ? photoFrameVo.resource_id : 0);

            UILabel label = NGUITools.FindInChild<UILabel>(msg, "Panel/content");
            ChatEffect ce = NGUITools.AddMissingComponent<ChatEffect>(label.gameObject);
            ce.label = label;

            // Tighter PanelHide bounds than the private row; enabled only for the multi-line style
            // below.
            PanelHide panelHide = NGUITools.AddMissingComponent<PanelHide>(msg.FindChild("Panel"));
            panelHide.UILabel = label;
            panelHide.minY = 0.20f;
            panelHide.maxY = 0.85f;

            // Cleared early so the voice button below is placed from an empty label, which gives a
            // zero x offset.
            label.text = string.Empty;
            GameObject head = NGUITools.FindChild(msg, "head");
            head.SetActive(true);
            UILabel name = NGUITools.FindInChild<UILabel>(msg, "head/name");
            UISprite vip = NGUITools.FindInChild<UISprite>(msg, "head/vip");
            UILabel zdy = NGUITools.FindInChild<UILabel>(msg, "head/zdy");
            HeadSpriteIcon icon = NGUITools.AddMissingComponent<HeadSpriteIcon>(msg.FindChild("photo"));
            UISprite system = NGUITools.FindInChild<UISprite>(msg, "systemicon");
            UISprite laba = NGUITools.FindInChild<UISprite>(msg, "head/laba");
            UISprite camp = NGUITools.FindInChild<UISprite>(msg, "head/camp");
            GameObject muse = NGUITools.FindChild(msg, "head/muse");
            NGUITools.SetActive(laba, recChat.chatType == (byte)ChatType.LaBa);
            //清楚历史节点
            for (int i = 0; i < label.transform.childCount; i++)
            {
                label.transform.GetChild(i).gameObject.SetActive(false);
            }
            // Same flags as setChatItem; the color style is refused for special lines.
            bool systemNotice = recChat.senderId == 1ul;
            bool rollNotice = recChat.roll > 0;
            bool isSelf = recChat.senderId == MeVo.instance.Id;
            bool isMutil = recChat.chatBeautifyTime == 1;
            bool isColor = recChat.chatBeautifyTime == 2 && !recChat.isSpecial;
            NGUITools.SetActive(laba, recChat.chatType == (byte)ChatType.LaBa);
            // camp 2 and 1 pick one of two badges; any other value hides it.
            if (recChat.camp == 2)
            {
                camp.spriteName = "LT_yanpai";
                NGUITools.SetActive(camp, true);
            }
            else if (recChat.camp == 1)
            {
                camp.spriteName = "LT_tangpai";
                NGUITools.SetActive(camp, true);
            }
            else { NGUITools.SetActive(camp, false); }
            vip.SetVipSprite((int)recChat.senderVip);

            var isMuse = recChat.musetype == 1;
            if (isMuse) { muse.SetActive(true); } else { muse.SetActive(false); }

            name.text = recChat.senderName;

            // Player lines show the head icon and sit at x -270; system notices show the system
            // icon and sit at -320, or -330 when they are guild broadcasts.
            if (!systemNotice)
            {
                NGUITools.SetActive(system, false);
                icon.gameObject.SetActive(true);
                icon.SetInfo(recChat.senderId, recChat.senderJob, recChat.senderCustomIcon);

                if (autoSize)
                {
                    msg.transform.localPosition = new Vector3(-270, msg.transform.localPosition.y, 0);
                }
            }
            else
            {
                NGUITools.SetActive(system, true);

                if (autoSize)
                {
                    msg.transform.localPosition = new Vector3(-320, msg.transform.localPosition.y, 0);
                }

                icon.gameObject.SetActive(false);
            }


            if (systemNotice && recChat.chatType == (byte)ChatType.GuildBrocast && autoSize)
            {
                msg.transform.localPosition = new Vector3(-330, msg.transform.localPosition.y, 0);
            }

            // The name, and the muse mark when shown, move right to make room for the custom mark.
            if (Singleton<RoleMode>.Instance.isZdy(recChat.senderId))
            {
                NGUITools.SetActive(zdy, true);
                name.transform.SetLocalPos(isMuse ? 138 : 121);
                if (isMuse)
                {
                    muse.transform.SetLocalPos(121);
                }
            }
            else
            {
                NGUITools.SetActive(zdy, false);
                name.transform.SetLocalPos(isMuse ? 47 : 50);
                if (isMuse)
                {
                    muse.transform.SetLocalPos(20f);
                }
            }
            // The name is clickable only for other players' lines, never for system notices or the
            // player's own.
            var collider = name.GetComponent<BoxCollider>();
            if (collider != null)
            {
                collider.enabled = (!systemNotice && !isSelf);
            }

            if (!systemNotice)
            {
                label.fontSize = 16;
            }
            //voice
            setSountItem(msg, recChat, NGUIText.CalculatePrintedSize(label.text).x, recChat.senderId == MeVo.instance.Id);

            //设置label文本信息
            int offsetY = -36;
            var offsetX = 0;
            // System notices get a wider 370 label and no head row.
            if (systemNotice)
            {
                label.SetDimensions(370, 22);
                head.SetActive(false);
                offsetY = 0;
            }
            else
            {
                label.SetDimensions(300, 22);
            }

            //label文字
            string strTalk = string.Empty;
            // The color style shows raw content, or the ChatMode_1200 word with the roll number,
            // and only when the line is not a guild broadcast, not a system notice and holds no
            // link.
            if (isColor && recChat.chatType != (byte)ChatType.GuildBrocast && !systemNotice && !recChat.content.Contains("[url="))
            {
                if (rollNotice)
                {
                    strTalk = LanguageManager.GetWord("ChatMode_1200") + recChat.roll;
                }
                else
                {
                    strTalk = recChat.content;
                }
            }
            else if (rollNotice)
            {
                strTalk = string.Format("[9d7354]{0}[-]", string.Format(LanguageManager.GetWord("ChatMode_800"), string.Format("[09C600]{0}[-]", recChat.roll)));
            }
            else
            {
                strTalk = string.Format("[9d7354]{0}[-]", recChat.content);
                // Only the plain path wraps text in the brown tag and may strip the ChatMode_1100
                // word.
                if (strTalk.Contains(Shieldingwords1) && Singleton<Com.Game.Module.Activity.ActivityMode>.Instance.isGetHundred)
                {
                    strTalk = strTalk.Replace(LanguageManager.GetWord("ChatMode_1100"), string.Empty);
                }
            }
            label.text = strTalk;

            //背景聊天，vip
            var chatBubbleVo = BaseDataMgr.instance.GetDataById<SysWardrobeVo>((uint)recChat.chatBubble);
            var check = chatBubbleVo != null;
            // Label width: 1000 for the multi-line style, else 250 with a bubble, else 300.
            if (isMutil)
            {
                label.width = 1000;
            }
            else if (check)
            {
                label.width = 250;
            }
            else
            {
                label.width = 300;
            }
            // Roll lines skip emotion layout.
            if (!rollNotice)
            {
                Singleton<ChatView>.Instance.ShowEmotion(label, label.processedText, false, 30);
            }

            if (autoSize)
            {
                //背景
                UISprite Bg = NGUITools.FindInChild<UISprite>(msg, "bg");
                //向右显示
                NGUITools.SetActive(Bg, !systemNotice);
                // System notices hide the background; player lines use the wardrobe bubble or the
                // default when there is none.
                if (systemNotice)
                {
                    Bg.spriteName = string.Empty;
                }
                else
                {
                    Bg.SetBubblesIcon(check ? chatBubbleVo.resource_id : 0);
                }
                var withBg = 160;
                var size = NGUIText.CalculatePrintedSize(label.text);

                // With a bubble: multi-line sets width to label width plus 60; single-line uses
                // the larger of 160 and text plus 60, capped at 324, so 200 wide text gives 260
                // and 300 wide text gives 324.
                if (check)
                {
                    //如果换行了，则背景宽度=多行文本宽度+背景xy轴阀值，否则根据文本宽度-背景xy轴阀值
                    if (isMutiline(label))
                    {
                        withBg = label.width;
                        Bg.SetDimensions(withBg + 60, (int)size.y + 32 + offsetX);
                    }
                    else
                    {
                        withBg = System.Math.Max(withBg, (int)size.x + 60);
                        withBg = withBg > 324 ? 324 : withBg;
                        Bg.SetDimensions(withBg, 50 + offsetX);
                    }
                }
                else
                {
                    //如果换行了，则背景宽度=多行文本宽度+背景xy轴阀值，否则根据文本宽度-背景xy轴阀值
                    if (isMutiline(label))
                    {
                        withBg = label.width + 24;
                        withBg = withBg > 324 ? 324 : withBg;
                        Bg.SetDimensions(withBg, (int)size.y + 32 + offsetX);
                    }
                    else
                    {
                        withBg = System.Math.Max(withBg, (int)size.x) + 35;
                        withBg = withBg > 324 ? 324 : withBg;
                        Bg.SetDimensions(withBg, 50 + offsetX);
                    }
                }

                // Multi-line style on player lines registers the scrolling helper and enables
                // PanelHide; other lines remove helper keys 100 and 3 so a reused row stops
                // scrolling.
                if (isMutil && recChat.chatType != (byte)ChatType.GuildBrocast && !systemNotice)
                {
                    //开启区域滚动效果
                    ce.isColorChange = false;
                    Singleton<LabelColorAutoChangeUtils>.Instance.Add(label, 100, Bg.width, Bg.height, false, check, string.Empty, (recChat.soundLen > 0));
                    panelHide.enabled = true;
                }
                else
                {
                    ce.isColorChange = false;
                    Singleton<LabelColorAutoChangeUtils>.Instance.Remove(label, 100);
                    Singleton<LabelColorAutoChangeUtils>.Instance.Remove(label, 3);
                    panelHide.enabled = false;
                    NGUITools.SetActive(label, true);
                }

                // Runs after the block above, so the color style turns isColorChange back on after
                // it was reset there.
                if (isColor && recChat.chatType != (byte)ChatType.GuildBrocast && !systemNotice && !strTalk.Contains("[url="))
                {
                    ce.s = label.text;
                    ce.isColorChange = true;
                    label.transform.localPosition = Vector3.zero;
                }

                // Guild broadcasts and system notices use a different text panel offset than
                // player lines.
                if (recChat.chatType == (byte)ChatType.GuildBrocast || systemNotice)
                {
                    panelHide.transform.localPosition = new Vector3(30f, 0, 0); //系统、帮派标签
                }
                else
                {
                    panelHide.transform.localPosition = new Vector3(19.65f, -33.7f, 0);
                }

                // Voice lines move the text down 15 to sit below the voice button.
                if (recChat.soundLen > 0)
                {
                    label.transform.localPosition = new Vector3(0, -15f, 0);
                }
                else
                {
                    label.transform.localPosition = Vector3.zero;
                }
            }
            else
            {
                icon.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// 设置聊天内容的语音效果
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="data"></param>
        /// <param name="posX"></param>
        /// <param name="isSelf"></param>
        private void setSountItem(GameObject msg, object data, float posX, bool isSelf, bool isPrivChat = false)
        {
            // The data is either a ChatVo or a PrivChatRecord; for a private record the sound key
            // is read from its content field.
            string sound;
            byte soundLen;
            if (data is ChatVo)
            {
                var chatVo = (ChatVo)data;
                sound = chatVo.sound;
                soundLen = chatVo.soundLen;
            }
            else
            {
                var privateChatData = (PrivChatRecord)data;
                sound = privateChatData.content;
                soundLen = privateChatData.soundLen;
            }

            var btnSound = msg.transform.Find("btn_sound").GetComponent<Button>();
            if (btnSound != null)
            {
                // A zero length hides the button and drops its click handler so a reused row
                // cannot play an old clip.
                if (soundLen != 0)
                {
                    btnSound.gameObject.SetActive(true);

                    // Width -16 stays in use for buttons with fewer than four children.
                    var btnSoundWidth = -16;
                    // Buttons with four or more children get a length label, an unread mark and a
                    // background sized by clip length.
                    if (btnSound.transform.childCount >= 4) //新语音播放按钮（红点、语音长度）
                    {
                        var tips = btnSound.transform.Find("tips").GetComponent<UISprite>();
                        var tag_read = btnSound.transform.Find("tag_read").GetComponent<UISprite>();
                        tag_read.gameObject.SetActive(true);
                        var label_time = btnSound.transform.Find("label_time").GetComponent<UILabel>();

                        var background = btnSound.transform.Find("background").GetComponent<UISprite>();
                        label_time.text = soundLen + LanguageManager.GetWord("ChatMode_600");

                        // Three seconds or less gives 80 and nine or more gives 120; between them
                        // the width grows linearly, so six seconds gives 80 plus 3/6 of 40, which
                        // is 100.
                        if (soundLen <= 3)
                        {
                            btnSoundWidth = 80;
                        }
                        else if (soundLen >= 9)
                        {
                            btnSoundWidth = 120;
                        }
                        else
                        {
                            btnSoundWidth = 80 + (int)((((float)soundLen - 3) / 6f) * 40);
                        }
                        background.SetDimensions(btnSoundWidth, background.height);

                        // The tips sprite and unread mark are pinned near the left and right ends
                        // of the resized background.
                        tips.transform.localPosition = new Vector3(-btnSoundWidth / 2 + 5, tips.transform.localPosition.y, 0);
                        tag_read.transform.localPosition = new Vector3(btnSoundWidth / 2 - 7, tag_read.transform.localPosition.y, 0);


                        // The unread mark is hidden for the player's own clips, clips already
                        // cached, and clips queued or downloading.
                        if (CachSoundDic.ContainsKey(sound) || isSelf)
                        {//取消已读提示
                            tag_read.gameObject.SetActive(false);
                        }
                        else
                        {
                            for (var i = 0; i < this.GettingSoundList.Count; i++)
                            {
                                if (GettingSoundList[i].key == sound)
                                {
                                    tag_read.gameObject.SetActive(false);
                                    break;
                                }
                            }
                        }

                        var alpha = tips.GetComponent<TweenAlpha>();
                        // Clicking clears the unread mark and requests playback with cover on,
                        // passing the tips TweenAlpha as progress.
                        btnSound.onClick = (temp) =>
                        {
                            tag_read.gameObject.SetActive(false);
                            GetSound(btnSound, sound, true, alpha);
                        };
                    }
                    else
                    {
                        btnSound.onClick = (temp) =>
                        {
                            GetSound(btnSound, sound, true, null);
                        };
                    }

                    // Private rows sit a fixed 40 beyond half the width, to the left for own lines
                    // and the right for others, so a 100 wide button sits at -90 or 90; other rows
                    // start at posX plus half the width plus 16.
                    var buttomSoundPos = btnSound.gameObject.transform.localPosition;
                    if (isPrivChat)
                    {
                        buttomSoundPos.x = isSelf ? (-btnSoundWidth / 2 - 40) : (btnSoundWidth / 2 + 40);
                    }
                    else
                    {
                        buttomSoundPos.x = posX + btnSoundWidth / 2 + 16f;
                    }

                    btnSound.gameObject.transform.localPosition = buttomSoundPos;
                }
                else
                {
                    btnSound.gameObject.SetActive(false);
                    btnSound.onClick = null;
                }
            }
        }
        [DoNotToLua]
        public bool CheckCanInteractive(bool showTips = true)
        {
            return true;
        }
        [DoNotToLua]
        //获取频道语言
        public string GetChannalLangue(bool isSystemNotice, ChatType chatType, bool addBrackets = true)
        {
            // Returns a colored channel tag, with brackets unless addBrackets is false.
            string msg = string.Empty;
            string format = addBrackets ? "[{0}]" : "{0}";
            // TeamSiLiao always gets its own tag even on system lines; any other system line gets
            // the system notice tag.
            if (!isSystemNotice || chatType == ChatType.TeamSiLiao)
            {
                // Channels not listed here, GuildBrocast among them, give an empty string.
                if (chatType == ChatType.Guild)
                {
                    msg += string.Format("[9CFF00]{0}[-]", string.Format(format, LanguageManager.GetWord("ChatView.zhenying")));
                }
                else if (chatType == ChatType.World)
                {
                    msg += string.Format("[FCFF00]{0}[-]", string.Format(format, LanguageManager.GetWord("ChatView.zonghe")));
                }
                else if (chatType == ChatType.Team)
                {
                    msg += string.Format("[3140FF]{0}[-]", string.Format(format, LanguageManager.GetWord("ChatView.team")));
                }
                else if (chatType == ChatType.SiLiao)
                {
                    msg += string.Format("[BA00FF]{0}[-]", string.Format(format, LanguageManager.GetWord("ChatView.siliao")));
                }
                else if (chatType == ChatType.LaBa)
                {
                    msg += string.Format("[FCFF00]{0}[-]", string.Format(format, LanguageManager.GetWord("ChatMode_500")));
                }
                else if (chatType == ChatType.TeamSiLiao)
                {
                    msg += string.Format("[BA00FF]{0}[-]", string.Format(format, LanguageManager.GetWord("ChatMode_1300")));
                }
            }
            else
            {
                msg += string.Format("[FF9731]{0}[-]", string.Format(format, LanguageManager.GetWord("ChatView.SysNotice")));
            }
            return msg;
        }

        /// <summary>The kinds of chat line the small chat view leaves out: the horn line scrolls in LabaView.</summary>
        public enum EMessageType
        {
            SCROLL = (int)ChatType.LaBa,
        }

        /// <summary>
        /// One line of the small chat view: channel tag, sender and text, with the colliders that
        /// make its links clickable (none: a link is found under the click by the label).
        /// </summary>
        [DoNotToLua]
        public KeyValuePair<string, BoxCollider[]> convertMsgBack2(ChatVo recChat, UILabel label)
        {
            // Uses the same channel tag as setChatItem but no VIP or custom mark.
            string text = GetChannalLangue(recChat.senderId == 1ul, (ChatType)recChat.chatType);
            if (!string.IsNullOrEmpty(recChat.senderName))
            {
                text += string.Format("[29f2ff]{0}[-]：", recChat.senderName);
            }
            // Roll lines fill the ChatMode_800 template with the bare roll number, without the
            // green color tag setChatItem adds.
            text += recChat.roll > 0 ? string.Format(LanguageManager.GetWord("ChatMode_800"), recChat.roll) : recChat.content;
            // Always returns an empty collider array beside the built text.
            return new KeyValuePair<string, BoxCollider[]>(text, new BoxCollider[0]);
        }
    }
}
