/*
 * Holds one elixir row. id is a byte, so it ranges from 0 to 255, and the text fields stay as
 * strings.
 */
using UnityEngine;
using XLua;

namespace com.game.data
{
    [Hotfix]
    public class SysElixir
	{
		
        public uint unikey;
        public byte id;
        public uint task_id;  // 任务id
        public uint icon;
        public string name;  // 神丹名称
        public string text;  // 神丹说明
        public string bottle;  // 神丹动画
        public string get_text;  // &兑换界面显示
	}
}
