/*
 * Plain record for one queued download: url, priority, id and retry count.
 */
namespace com.game.manager
{
	public class DownLoadItem
	{

		public string url;

		public string rePlaceUrl;

		public uint level;

		public uint id;

		public bool popTip = false;
		
		public int times = 0;
		/// <summary>
		/// After this many timeouts the item goes to the error list.
		/// </summary>
		public const int MAX_TIMES = 3;
	}
}
