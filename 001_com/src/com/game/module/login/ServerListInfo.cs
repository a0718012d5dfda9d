using System.Collections;
using System.Collections.Generic;
using com.game.module.test;
using UnityEngine;

namespace com.game.module.login
{
    /// <summary>
    /// Fetches the server list for the login view. The list is an XML file:
    /// &lt;root&gt;&lt;area id="1" name="..."&gt;&lt;server id="1" show_id="1" name="..." ip="127.0.0.1" port="9001"
    /// state="5" state_desc="" open_time="" to_last="0"/&gt;...&lt;/area&gt;...&lt;/root&gt;
    /// No URL for it is named anywhere: URL is the setting, by default serverlist.xml in the
    /// streaming assets of this machine.
    /// </summary>
    public class ServerListInfo : MonoBehaviour
    {
        public static string URL;

        // In test mode closed and not-yet-open servers can be entered.
        public static bool IsTest;

        // Area id to area name, one tab an area.
        public static Dictionary<int, string> TabNames = new Dictionary<int, string>();

        private static string ListUrl
        {
            get { return URL ?? ("file://" + Application.streamingAssetsPath + "/serverlist.xml"); }
        }

        /// <summary>
        /// refresh false shows a list already held again; otherwise the list is fetched.
        /// </summary>
        public void GetServerInfo(bool refresh)
        {
            SelectServerMode mode = Singleton<SelectServerMode>.Instance;
            if (!refresh && mode.serverList.Count > 0)
            {
                mode.SetServerList(new List<ServerInfo>(mode.serverList.Values));
                return;
            }
            StartCoroutine(LoadServerList());
        }

        // States change on the list's side: fetch it again.
        public void GetServerStateInfo()
        {
            StartCoroutine(LoadServerList());
        }

        private IEnumerator LoadServerList()
        {
            WWW www = new WWW(ListUrl);
            yield return www;
            if (www.error != null)
            {
                Debug.LogError("server list " + ListUrl + ": " + www.error);
                yield break;
            }
            List<ServerInfo> infos = new List<ServerInfo>();
            TabNames.Clear();
            XMLNodeList areas = XMLParser.Parse(www.text).GetNodeList("root>0>area");
            for (int i = 0; areas != null && i < areas.Count; i++)
            {
                XMLNode area = areas[i] as XMLNode;
                int areaId = int.Parse(area["@id"].ToString());
                TabNames[areaId] = area["@name"].ToString();
                XMLNodeList servers = area.GetNodeList("server");
                for (int j = 0; servers != null && j < servers.Count; j++)
                {
                    ServerInfo info = new ServerInfo(servers[j] as XMLNode);
                    info.areaId = areaId;
                    infos.Add(info);
                }
            }
            Singleton<SelectServerMode>.Instance.SetServerList(infos);
        }
    }
}
