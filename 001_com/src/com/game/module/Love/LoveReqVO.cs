/*
 * Pairs a player's role id with a name in a plain value object.
 */
namespace com.game.module.Love
{
    public class LoveReqVO
    {
        public ulong roleId;
        public string name;
        /// <summary>
        ///     构造函数
        /// </summary>
        public LoveReqVO(ulong roleId, string name)
        {
            this.roleId = roleId;
            this.name = name;
        }
    }
}
