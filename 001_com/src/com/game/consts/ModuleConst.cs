namespace com.game.consts
{
    /// <summary>
    /// Module codes are strings and some contain letters (B00, H00, T00, M00), so compare them as
    /// strings rather than parsing them as numbers.
    /// </summary>
    public class ModuleConst
    {
        /// <summary>
        /// 游戏启动中
        /// </summary>
        public const string M_100 = "100";
        /// <summary>
        /// 基础包下载
        /// </summary>
        public const string M_600 = "600";
        /// <summary>
        /// 选服
        /// </summary>
        public const string M_B00 = "B00";
        /// <summary>
        /// 登录
        /// </summary>
        public const string M_700 = "700";
        /// <summary>
        /// 创角界面
        /// </summary>
        public const string M_H00 = "H00";
        /// <summary>
        /// 主场景模块
        /// </summary>
        public const string M_T00 = "T00";
        /// <summary>
        /// 音乐管理
        /// </summary>
        public const string M_M00 = "M00";
    }
}
