/*
 * Plain data for the selected chapter: its id and name.
 */
using com.game.vo;

namespace Com.Game.Module.Copy
{
    /// <summary>
    /// 当前选择的章
    /// </summary>
    public class SelectedWorldInfo
    {
        public uint worldId;
        public string name;
    }
}
