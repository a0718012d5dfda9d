using System.Collections;
using System.Collections.Generic;
using Assets.Plugins.SDKManager;
using com.game.module.test;
using com.game.start;
using com.net;
using com.net.interfaces;
using UnityEngine;

namespace com.game
{
    /// <summary>
    /// The game's main behaviour: AppStart.loadMain adds it to the start object. It starts the
    /// game (SDK, UI root, language, config tables, socket, controllers, login view), keeps the
    /// command callbacks the controllers register, and hands every packet the socket receives
    /// to all callbacks of its command, on the main thread, in Update.
    /// </summary>
    public class Main : MonoBehaviour
    {
        public static SDKManager MySDKManager;
        public static float FPS = 30f;
        public static bool CheckProgressNextFrame;
        public static string VersionStr = string.Empty;
        public static string SubPkgVer = string.Empty;

        /// <summary>Seconds without any packet from the server before the link counts as dead.</summary>
        public static float HeartBeatTimeout = 30f;

        public bool isHeartBeatError;
        public bool TecentLogined;

        private readonly Dictionary<uint, List<NetMsgCallback>> cmdCallbacks = new Dictionary<uint, List<NetMsgCallback>>();
        private float lastReceive;
        private float lastReceiveAt;
        private bool _connected;
        private float fpsTime;
        private int fpsFrames;

        public bool connected
        {
            get { return this._connected; }
        }

        private void Start()
        {
            AppNet.main = this;
            MySDKManager = SDKManager.InitSDKComponent(this.gameObject);
            this.InitLogAndMoney();
            if (AppStart.IsDebug())
            {
                // ClientUpdate.ClientStart does this on the other path.
                Object.DontDestroyOnLoad(this.gameObject);
                ClientUpdate.addChild(this.gameObject, (GameObject) Resources.Load("zh_CN/prefab/ui/UIRoot"), -30);
                com.game.module.ViewTree.go = this.gameObject.transform.Find("uiroot(Clone)/viewtree").gameObject;
            }
            this.StartCoroutine(this.StartGame());
        }

        private IEnumerator StartGame()
        {
            if (AppStart.IsDebug())
            {
                WWW language = new WWW(ClientUpdate.GetLocalAssetBundlePath(ClientUpdate.language, false));
                yield return language;
                if (language.error != null)
                {
                    Debug.LogError("language: " + language.error);
                    yield break;
                }
                LanguageManager.SetUp((language.assetBundle.mainAsset as TextAsset).text);
                language.assetBundle.Unload(true);
                language.Dispose();
            }
            IEnumerator config = this.LoadConfig();
            while (config.MoveNext())
            {
                yield return config.Current;
            }
            AppNet.gameNet = NetFactory.newSocket();
            AppNet.gameNet.statusListener(this.OnStatus);
            AppNet.gameNet.msgListenner(this.OnMessage);
            this.InitControls();
            this.OpenLoginView();
        }

        /// <summary>Reads the config tables (the table file beside the other start data), then the map file, the action table and the story file beside it.</summary>
        private IEnumerator LoadConfig()
        {
            WWW tables = new WWW(ClientUpdate.GetLocalAssetBundlePath("Design/SysData.bytes", false));
            yield return tables;
            if (tables.error != null)
            {
                Debug.LogError("config tables: " + tables.error);
                yield break;
            }
            com.game.manager.BaseDataMgr.instance.LoadData(tables.bytes);
            tables.Dispose();
            WWW maps = new WWW(ClientUpdate.GetLocalAssetBundlePath("Design/MapData.bytes", false));
            yield return maps;
            if (maps.error != null)
            {
                Debug.LogError("map file: " + maps.error);
                yield break;
            }
            com.game.manager.BaseDataMgr.instance.LoadMapData(maps.bytes);
            maps.Dispose();
            WWW actions = new WWW(ClientUpdate.GetLocalAssetBundlePath("Design/ActionData.bytes", false));
            yield return actions;
            if (actions.error != null)
            {
                Debug.LogError("action table: " + actions.error);
                yield break;
            }
            ActionMgr.initActData(actions.bytes);
            actions.Dispose();
            WWW stories = new WWW(ClientUpdate.GetLocalAssetBundlePath("Design/Story.xml", false));
            yield return stories;
            if (stories.error != null)
            {
                Debug.LogError("story file: " + stories.error);
                yield break;
            }
            Singleton<Com.Game.Module.Story.StoryControl>.Instance.LoadStory(stories.text);
            stories.Dispose();
        }

        private void InitLogAndMoney()
        {
            com.game.Public.core.DZLog.Init();
            GameConfig.initMoneyMode();
        }

        private void UploadLog()
        {
            com.game.Public.core.DZLog.UploadLog();
        }

        /// <summary>Creates the controllers, which register their commands.</summary>
        private void InitControls()
        {
            AppFacde.instance.Init();
        }

        private void OpenLoginView()
        {
            Singleton<com.game.module.login.LoginView>.Instance.OpenView();
        }

        /// <summary>Sends the account once the socket is connected.</summary>
        private void LoginConnected()
        {
            Singleton<com.game.module.login.LoginControl>.Instance.SendLogin();
        }

        /// <summary>Keeps every callback: several controllers may listen to one command.</summary>
        public void addCMD(uint cmd, NetMsgCallback callback)
        {
            List<NetMsgCallback> list;
            if (!this.cmdCallbacks.TryGetValue(cmd, out list))
            {
                list = new List<NetMsgCallback>();
                this.cmdCallbacks[cmd] = list;
            }
            list.Add(callback);
        }

        // The socket's Update, called from ours, hands on the packets and the status changes.
        private void OnMessage(INetData data)
        {
            this.Dispatch(data);
        }

        private void OnStatus(string status)
        {
            Debug.Log("socket: " + status);
            this._connected = AppNet.gameNet.connected();
            this.lastReceiveAt = Time.time;
            if (status == "connected")
            {
                this.LoginConnected();
            }
        }

        private void Update()
        {
            if (AppNet.gameNet != null)
            {
                AppNet.gameNet.Update();
                this.WatchHeartBeat();
            }
            this.fpsFrames++;
            if (Time.time - this.fpsTime >= 1f)
            {
                FPS = this.fpsFrames / (Time.time - this.fpsTime);
                this.fpsTime = Time.time;
                this.fpsFrames = 0;
            }
            this.UploadLog();
            foreach (IView view in ViewManager.openViewList.ToArray())
            {
                if (view.gameObject != null) view.Update();
            }
            com.u3d.bases.display.controler.ClickEventHandler.Update();
            Com.Game.Module.Copy.TrapSpawnMgr.instance.execute();
            Singleton<com.game.module.map.NpcMgr>.Instance.execute();
            Singleton<com.game.module.map.ElfMgr>.Instance.execute();
        }

        /// <summary>Calls every callback registered for the packet's command.</summary>
        public void Dispatch(INetData data)
        {
            uint cmd = data.GetCMD();
            List<NetMsgCallback> list;
            if (!this.cmdCallbacks.TryGetValue(cmd, out list))
            {
                Debug.Log("no handler for command " + (cmd >> 8) + "_" + (cmd & 0xff));
                return;
            }
            foreach (NetMsgCallback callback in list.ToArray())
            {
                callback(data);
            }
        }

        /// <summary>A link with no packet for HeartBeatTimeout seconds is closed and marked broken.</summary>
        private void WatchHeartBeat()
        {
            float last = AppNet.gameNet.GetLastReceiveDataTime();
            if (last != this.lastReceive)
            {
                this.lastReceive = last;
                this.lastReceiveAt = Time.time;
            }
            this._connected = AppNet.gameNet.connected();
            if (this._connected && !this.isHeartBeatError && Time.time - this.lastReceiveAt > HeartBeatTimeout)
            {
                this.isHeartBeatError = true;
                AppNet.gameNet.close();
                this._connected = false;
            }
        }

        /// <summary>Leaves the login queue: the queued connection is closed.</summary>
        public void QueueStop()
        {
            AppNet.gameNet.close();
            this._connected = false;
        }

        /// <summary>Sends the error report to the update server's host (info.txt points it at this machine).</summary>
        public void DoCommitErrorLog(string query)
        {
            this.StartCoroutine(this.Commit(new WWW(ClientUpdate.domain + "/errorlog?" + query)));
        }

        private IEnumerator Commit(WWW www)
        {
            yield return www;
            www.Dispose();
        }

        /// <summary>The app-store partner's install report: no such service here.</summary>
        public void DoCommitTecentMidInfo()
        {
        }

        /// <summary>The host has no clipboard.</summary>
        public void CopyToClickboard(string text)
        {
        }

        /// <summary>The SDK login panel.</summary>
        public void ShowSDKLoginView(bool show)
        {
            if (!show)
            {
                SDKLoginView.Instance.closeView();
                return;
            }
            com.game.manager.AssetManager.Instance.LoadAsset<GameObject>(SDKLoginView.Instance.url, delegate (GameObject prefab)
            {
                SDKLoginView.Instance.openView(prefab, null);
            });
        }

        /// <summary>Voice capture: the host has no microphone.</summary>
        public void Recognizer()
        {
        }

        public void StopRecognizer(string path)
        {
        }

        /// <summary>Custom avatars come from a platform service that is not here.</summary>
        public void ReqDowloadAvatar(string roleId)
        {
        }

        public List<string> GetInstalledPackages()
        {
            return new List<string>();
        }

        public void GoQQInvite(string url)
        {
            Application.OpenURL(url);
        }
    }
}
