/*
 * Decodes message 2101 by reading a ulong into inviteId and then a string into inviteName.
 */
using System.IO;
using System.Net.Sockets;

namespace Proto
{
	// ID 8_53
	public class DungeonHangInviteMsg_8_53:BaseProto{
		public ulong inviteId;
		public string inviteName;
		public static int getCode(){
			return 2101;
		}

		public DungeonHangInviteMsg_8_53():base(){
			// Until read runs, inviteName is empty rather than null.
			inviteName=string.Empty;
		}


		public void read(MemoryStream msdata){
			inviteId = proto_util.readULong(msdata);
			inviteName = proto_util.readString(msdata);
		}

	}

}
