using com.game.module.test;

namespace com.game.module.login
{
	public partial class SelectServerView
	{
		/// <summary>
		/// Fills the server slots with the servers of the chosen area (curAreaId), in list order;
		/// slots left over are hidden, servers beyond the slots are not shown.
		/// </summary>
		private void InitCurPath()
		{
			SelectServerMode mode = Singleton<SelectServerMode>.Instance;
			int slot = 0;
			foreach (int id in mode.serverIdList)
			{
				ServerInfo info = mode.serverList[id];
				if (info.areaId != curAreaId || slot >= severList.Count)
				{
					continue;
				}
				SetServerInfo(severList[slot], info);
				severList[slot].SetActive(true);
				slot++;
			}
			for (; slot < severList.Count; slot++)
			{
				severList[slot].SetActive(false);
			}
			serverGrid.Reposition();
		}
	}
}
