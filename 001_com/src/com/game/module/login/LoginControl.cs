using System.Collections;
using System.Collections.Generic;
using System.Text;
using com.game.module.rolecreate;
using com.game.module.SystemData;
using com.game.module.test;
using com.game.Public.Message;
using com.net;
using com.net.interfaces;
using Proto;
using UnityEngine;

namespace com.game.module.login
{
    /// <summary>
    /// Module 1, the login: sends the account once the socket is connected, then follows the
    /// server's replies (1_x) to the role list, role creation and the entry into the game. The
    /// requests it sends are laid out in Proto/Module_1.cs.
    /// </summary>
    public class LoginControl : BaseControl<LoginControl>
    {
        public delegate void RequestCommonAuthCallback(string result);

        // Read by PlayerDisplay's meditation effect; nothing in this client sets it.
        public bool NeedRandomRun;

        private float heartSendTime = -1f;
        private float lastDelayTime;

        protected override void NetListener()
        {
            AppNet.main.addCMD(256, new NetMsgCallback(ReceiveHeart));
            AppNet.main.addCMD(257, new NetMsgCallback(ReceiveLogin));
            AppNet.main.addCMD(258, new NetMsgCallback(ReceiveRoleList));
            AppNet.main.addCMD(259, new NetMsgCallback(ReceiveCreateRole));
            AppNet.main.addCMD(260, new NetMsgCallback(ReceiveReject));
            AppNet.main.addCMD(265, new NetMsgCallback(ReceiveKeyIndex));
            AppNet.main.addCMD(276, new NetMsgCallback(ReceiveQueueLen));
            AppNet.main.addCMD(277, new NetMsgCallback(ReceiveQueueOk));
            AppNet.main.addCMD(286, new NetMsgCallback(ReceiveLoginConfig));
        }

        /// <summary>
        /// Sent once the socket to the chosen server is connected: the account typed in the login
        /// view (or the SDK's) and the server id.
        /// </summary>
        public void SendLogin()
        {
            LoginMode mode = Singleton<LoginMode>.Instance;
            string account = mode.Suid.Length > 0 ? mode.Suid : mode.userName;
            AppNet.gameNet.send(Module_1.write_1_2(account, (uint)mode.serverId, mode.commonAuthKey));
        }

        public void SendHeart()
        {
            heartSendTime = Time.realtimeSinceStartup;
            AppNet.gameNet.send(Module_1.write_1_0());
        }

        // Seconds between the last heartbeat sent and its answer.
        public float getLastDelayTime()
        {
            return lastDelayTime;
        }

        public void SendNewbieStep(ushort step)
        {
            AppNet.gameNet.send(Module_1.write_1_9(step));
        }

        public void CreateRole(string name, byte job, byte sex)
        {
            AppNet.gameNet.send(Module_1.write_1_14(name, job, sex));
        }

        public void EnterGame(ulong roleId)
        {
            AppNet.gameNet.send(Module_1.write_1_15(roleId));
        }

        private void ReceiveHeart(INetData data)
        {
            LoginHeartMsg_1_0 msg = new LoginHeartMsg_1_0();
            msg.read(data.GetMemoryStream());
            ServerTime.Instance.Timestamp = (int)msg.serverTime;
            if (heartSendTime >= 0f)
            {
                lastDelayTime = Time.realtimeSinceStartup - heartSendTime;
                heartSendTime = -1f;
            }
        }

        /// <summary>
        /// A code other than 0 refuses the login: its text is shown and the socket is closed.
        /// </summary>
        private void ReceiveLogin(INetData data)
        {
            LoginLoginMsg_1_1 msg = new LoginLoginMsg_1_1();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                AppNet.gameNet.close();
                return;
            }
            LoginMode mode = Singleton<LoginMode>.Instance;
            mode.PaymentOpened = msg.paymentOpened;
            mode.HeartCheck = msg.heartCheck;
            mode.LogInNum++;
        }

        /// <summary>
        /// With no role the role creation starts; otherwise the game is entered with the first
        /// role of the list.
        /// </summary>
        private void ReceiveRoleList(INetData data)
        {
            LoginSelectRoleMsg_1_2 msg = new LoginSelectRoleMsg_1_2();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<LoginView>.Instance.CloseView();
            if (msg.role.Count == 0)
            {
                Singleton<CartoonView>.Instance.OpenView();
                return;
            }
            EnterGame(msg.role[0].id);
        }

        private void ReceiveCreateRole(INetData data)
        {
            LoginCreateRoleMsg_1_3 msg = new LoginCreateRoleMsg_1_3();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<RoleCreateView>.Instance.CloseView();
            EnterGame(msg.id);
        }

        private void ReceiveReject(INetData data)
        {
            LoginRejectMsg_1_4 msg = new LoginRejectMsg_1_4();
            msg.read(data.GetMemoryStream());
            ErrorCodeManager.ShowError(msg.code);
            AppNet.gameNet.close();
        }

        private void ReceiveKeyIndex(INetData data)
        {
            LoginKeyIndexMsg_1_9 msg = new LoginKeyIndexMsg_1_9();
            msg.read(data.GetMemoryStream());
            if (msg.needQueue)
            {
                Singleton<LoginView>.Instance.DoQueue();
            }
        }

        private void ReceiveQueueLen(INetData data)
        {
            LoginQueueLenMsg_1_20 msg = new LoginQueueLenMsg_1_20();
            msg.read(data.GetMemoryStream());
            Singleton<LoginView>.Instance.DoQueueInfo(msg.n, msg.pos, msg.time, msg.max);
        }

        private void ReceiveQueueOk(INetData data)
        {
            Singleton<LoginView>.Instance.getQueueRoot().SetActive(false);
        }

        private void ReceiveLoginConfig(INetData data)
        {
            LoginConfigMsg_1_30 msg = new LoginConfigMsg_1_30();
            msg.read(data.GetMemoryStream());
            GameConfig.setKeyStringDic(msg.item);
            GameConfig.SetDisplayClose(msg.displayClose);
            GameConfig.SetCloseFunctions(msg.closeFunctions);
        }

        /// <summary>
        /// GETs url and hands the reply text to callback; a failed request gives an empty text.
        /// </summary>
        public static IEnumerator RequestCommonAuth(string url, RequestCommonAuthCallback callback)
        {
            WWW www = new WWW(url);
            yield return www;
            if (callback != null)
            {
                callback(www.error == null ? www.text : string.Empty);
            }
        }

        /// <summary>
        /// POSTs the keys with their values as a form (url-encoded). An answer later than timeout
        /// seconds (0: no limit), like a failed request, gives an empty text.
        /// </summary>
        public static IEnumerator HttpRequestPost(string url, List<string> keys, List<string> values, RequestCommonAuthCallback callback = null, float timeout = 0f)
        {
            StringBuilder form = new StringBuilder();
            for (int i = 0; i < keys.Count; i++)
            {
                form.Append(i == 0 ? string.Empty : "&").Append(WWW.EscapeURL(keys[i])).Append('=').Append(WWW.EscapeURL(values[i]));
            }
            WWW www = new WWW(url, Encoding.UTF8.GetBytes(form.ToString()));
            float start = Time.realtimeSinceStartup;
            while (!www.isDone && (timeout <= 0f || Time.realtimeSinceStartup - start < timeout))
            {
                yield return null;
            }
            if (callback != null)
            {
                callback(www.isDone && www.error == null ? www.text : string.Empty);
            }
        }
    }
}
