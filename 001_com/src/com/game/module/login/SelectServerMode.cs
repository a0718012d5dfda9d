using System.Collections.Generic;
using com.game.module.test;

namespace com.game.module.login
{
    /// <summary>
    /// The server list as the list file gives it (ServerListInfo fills it), and the ids of the
    /// servers this account has played on.
    /// </summary>
    public class SelectServerMode : BaseMode<SelectServerMode>
    {
        // Keyed by server id; serverIdList keeps the list file's order.
        public Dictionary<int, ServerInfo> serverList = new Dictionary<int, ServerInfo>();
        public List<int> serverIdList = new List<int>();
        // Null until the played-on servers have been asked for.
        public List<ServerInfo> loginServerList;

        public void SetServerList(List<ServerInfo> infos)
        {
            serverList.Clear();
            serverIdList.Clear();
            foreach (ServerInfo info in infos)
            {
                serverList[info.Id] = info;
                serverIdList.Add(info.Id);
            }
            DataUpdate(Singleton<LoginMode>.Instance.UPDATE_SERVER);
        }

        /// <summary>
        /// Ids that are not in the server list are left out.
        /// </summary>
        public void SetLoginServers(List<int> ids)
        {
            loginServerList = new List<ServerInfo>();
            foreach (int id in ids)
            {
                ServerInfo info = GetServerInfoByServerId(id);
                if (info != null)
                {
                    loginServerList.Add(info);
                }
            }
        }

        public ServerInfo GetServerInfoByServerId(int id)
        {
            ServerInfo info;
            serverList.TryGetValue(id, out info);
            return info;
        }

        public ServerInfo GetServerInfoByShowId(int showId)
        {
            foreach (int id in serverIdList)
            {
                if (serverList[id].ShowId == showId)
                {
                    return serverList[id];
                }
            }
            return null;
        }

        /// <summary>
        /// The last server marked new in list order.
        /// </summary>
        public ServerInfo GetNewServer()
        {
            ServerInfo found = null;
            foreach (int id in serverIdList)
            {
                if (serverList[id].State == ServerInfo.SERVER_STATE_NEW)
                {
                    found = serverList[id];
                }
            }
            return found;
        }

        /// <summary>
        /// The first server marked recommended in list order.
        /// </summary>
        public ServerInfo GetRecomServer()
        {
            foreach (int id in serverIdList)
            {
                if (serverList[id].State == ServerInfo.SERVER_STATE_REC)
                {
                    return serverList[id];
                }
            }
            return null;
        }

        /// <summary>
        /// The recommended server, else the newest, else the first listed; null for an empty list.
        /// </summary>
        public ServerInfo GetDefaultServer()
        {
            ServerInfo info = GetRecomServer() ?? GetNewServer();
            if (info == null && serverIdList.Count > 0)
            {
                info = serverList[serverIdList[0]];
            }
            return info;
        }
    }
}
