/*
 * Plain data for one copy point: its id, icon and name.
 */
namespace Com.Game.Module.Copy
{
    public class CopyPointVo
    {
        public uint id;
        //图片
        public string icon;
        //名称
        public string name;
    }
}
