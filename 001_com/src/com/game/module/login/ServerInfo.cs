/*
 * Holds one game server's details, set through properties or parsed from an XML node's attributes,
 * and turns the numeric State into display values. ServerStateStr looks up a localized label for
 * the state and wraps it in the format string from GetStateColor, whose bracketed hex code and
 * closing "[-]" are NGUI label colour markup. GetIconName maps the same state to a sprite name.
 */
namespace com.game.module.login
{
    public class ServerInfo
    {
        /// <summary>
        /// These are the state codes that State is compared against throughout the class.
        /// </summary>
        public static int SERVER_STATE_NEW = 1;
        public static int SERVER_STATE_REC = 2;
        public static int SERVER_STATE_BUSY = 3;
        public static int SERVER_STATE_CLOSE = 4;
        public static int SERVER_STATE_NORMAL = 5;
		public static int SERVER_STATE_PREPARE_OPEN = 6; // 未开启（维护）

        public int Id { get; set; }
        public int ShowId { get; set; }
        public string Name { get; set; }
        public string IP { get; set; }
        public int Port { get; set; }
        public int State { get; set; }
        public string StateDesc { get; set; }
        public string OpenTime { get; set; }
        public int ToLast { get; set; }
        /// <summary>
        /// Unlike the properties, areaId is a plain field, and the XML constructor leaves it at 0.
        /// </summary>
        public int areaId;

        public ServerInfo() { }
        public ServerInfo(XMLNode server)
        {
            // Attributes are read by "@"-prefixed keys, and int.Parse throws FormatException on
            // any non-integer numeric attribute, so a bad entry fails construction instead of
            // defaulting.
            Id = int.Parse(server["@id"].ToString());
            ShowId = int.Parse(server["@show_id"].ToString());
            Name =server["@name"].ToString();
            IP = server["@ip"].ToString();
            Port = int.Parse(server["@port"].ToString());
            State = int.Parse(server["@state"].ToString());
            StateDesc = server["@state_desc"].ToString();
            OpenTime = server["@open_time"].ToString();
            ToLast = int.Parse(server["@to_last"].ToString());
        }

        public string ServerStateStr(string color = "", bool needHigh = false)
        {
            // An unknown State leaves str empty, so only the colour markup is returned, wrapped
            // around nothing.
            string str = string.Empty;
            if (State == SERVER_STATE_NEW) str = LanguageManager.GetWord("ServerInfo_100");
            else if (State == SERVER_STATE_REC) str = LanguageManager.GetWord("ServerInfo_200");
            else if (State == SERVER_STATE_BUSY) str = LanguageManager.GetWord("ServerInfo_300");
            else if (State == SERVER_STATE_CLOSE) str = LanguageManager.GetWord("ServerInfo_400");
            else if (State == SERVER_STATE_NORMAL) str = LanguageManager.GetWord("ServerInfo_500");
			else if (State == SERVER_STATE_PREPARE_OPEN) str = LanguageManager.GetWord("ServerInfo_600");
            // A caller-supplied color is used directly as the format string and must contain {0}.
            // With no color and State 3, the result is "[FF0001]", then the busy label, then
            // "[-]".
            if (color == string.Empty)
                color = GetStateColor(needHigh);
            return string.Format(color, str);
        }
        /// <summary>
        /// 获取服务器状态颜色
        /// </summary>
        public string GetStateColor(bool needHigh = false)
        {
            // This default also covers any State with no branch below, such as 0 or 7.
            string str = "[FF6600]{0}[-]";
            if (State == SERVER_STATE_NEW)
            {
                // needHigh only changes the shade for new, recommended and normal servers; busy,
                // closed and prepare-open states ignore it.
                if (needHigh)
                    str = "[FF49BD]{0}[-]";
                else
                    str = "[FF6600]{0}[-]";
            }
            else if (State == SERVER_STATE_REC || State == SERVER_STATE_NORMAL)
            {
                if (needHigh)
                    str = "[00d124]{0}[-]";
                else
                    str = "[09C600]{0}[-]";
            }
            else if (State == SERVER_STATE_BUSY)
                str = "[FF0001]{0}[-]";
            else if (State == SERVER_STATE_CLOSE)
                str = "[7c7c7c]{0}[-]";
			else if (State == SERVER_STATE_PREPARE_OPEN)
				str = "[7c7c7c]{0}[-]";
            return str;
        }
        /// <summary>
        /// 获取服务器状态Icon
        /// </summary>
        public string GetIconName()
        {
            // SERVER_STATE_PREPARE_OPEN has no case, so it falls through with unknown states to
            // "icon_page_2", the same icon as new servers.
            if (State == SERVER_STATE_NEW) return "icon_page_2";
            if (State == SERVER_STATE_NORMAL) return "frame_icon_page_3";
            if (State == SERVER_STATE_BUSY) return "frame_icon_page_4";
            if (State == SERVER_STATE_CLOSE) return "icon_page_4";
            if (State == SERVER_STATE_REC) return "frame_icon_page_3";
            return "icon_page_2";
        }

    }
}
