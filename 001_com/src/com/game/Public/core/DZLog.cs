/*
 * Captures Unity error and exception messages on devices into a small queue and periodically
 * uploads them through AppNet as one URL-escaped string, and separately keeps a rolling list of
 * debug lines. Init must run first: on devices it registers CaptureLog as the log callback, and in
 * the editor it sets IsEditor so UploadLog does nothing. CaptureLog stamps each message with
 * server time and runtime, PushUploadLog caps the queue at ten entries, and UploadLog, called
 * repeatedly, sends at most once every ten seconds and clears the queue after each send.
 */
using com.game.module.test;
    using UnityEngine;
using com.game.module.login;
using com.game.vo;
using System.Collections.Generic;

namespace com.game.Public.core
{
    public class DZLog
    {
        static List<string> mLines = new List<string>();
        static List<string> mWriteTxt = new List<string>();
        private static string outpath;
        static bool IsEditor = false;
        /// <summary>
        /// Game time of the last upload; starting at 0 means the first send can happen only once
        /// Time.time reaches ten seconds.
        /// </summary>
        static float lastUpdateTime = 0;

        public static void Init()
        {
            if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
            {
                IsEditor = true;
            }
            else
            {
                Application.RegisterLogCallback(CaptureLog);
            }
        }

        public static void UploadLog()
        {
            if (GameConfig.NoUploadError || IsEditor)
            {
                return;
            }

            if (mWriteTxt.Count > 0)
            {
                if ((Time.time - lastUpdateTime) >= 10)
                {
                    string head = GetLogHeadInfo();
                    // The first entry gets no separator and each later entry gets two newlines
                    // after it, so entries A and B become "AB\n\n".
                    string log = mWriteTxt[0];
                    for (int i = 1; i < mWriteTxt.Count; i++)
                    {
                        log += (mWriteTxt[i] + "\n\n");
                    }
                    mWriteTxt.Clear();

                    // Header fields come first and the batch goes in the msg parameter, escaped so
                    // it survives as one value.
                    AppNet.main.DoCommitErrorLog(head + "&msg=" + WWW.EscapeURL(log));

                    lastUpdateTime = Time.time;
                }
            }
        }

        private static void CaptureLog(string condition, string stacktrace, LogType type)
        {
            if (GameConfig.NoUploadError)
            {
                return;
            }

            string time = com.game.utils.TimeUtil.GetTimeYyyymmddHhmmss((uint)com.game.module.SystemData.ServerTime.Instance.Timestamp);
            string temp = string.Empty;
            temp = "\nTime:" + time + "\nRunTime:" + Time.realtimeSinceStartup + "\n" + condition + " \n" + stacktrace;
            // Only Error and Exception entries are queued; warnings and plain logs are formatted
            // but dropped.
            if (type == LogType.Error || type == LogType.Exception)
            {
                PushUploadLog(temp);
            }
        }

        public static void PushUploadLog(string str)
        {
            // Drops the oldest entry when full, so the queue holds at most ten messages.
            if (mWriteTxt.Count >= 10)
            {
                mWriteTxt.RemoveAt(0);
            }
            mWriteTxt.Add(str);
        }

        public static string GetLogHeadInfo()
        {
            string os = SystemInfo.operatingSystem;
            string device = SystemInfo.deviceModel;
            return "&server_id=" + Singleton<LoginMode>.Instance.serverId + "&role_id=" + MeVo.instance.Id + "&platform=" + Assets.Plugins.SDKManager.SDKType.GetValue() + "&os=" + WWW.EscapeURL(os) + "&device=" + WWW.EscapeURL(device);
        }

        public static void Log(params object[] objs)
        {
            string text = string.Empty;
            for (int i = 0; i < objs.Length; i++)
            {
                // Joins arguments with a comma and a space, so Log(1, "a") gives "1, a"; a null
                // argument throws on ToString.
                if (i == 0)
                {
                    text += objs[i].ToString();
                }
                else
                {
                    text += ", " + objs[i].ToString();
                }
            }

            if (Application.isPlaying)
            {
                // The oldest line is removed only once the count exceeds twenty, so after the add
                // the list holds up to twenty-one lines.
                if (mLines.Count > 20)
                {
                    mLines.RemoveAt(0);
                }
                mLines.Add(text);
            }
        }

        void OnGUI()
        {
            GUI.color = Color.red;

            int i = 0;
            for (int imax = mLines.Count; i < imax; ++i)
                GUILayout.Label(mLines[i]);
        }
    }
}
