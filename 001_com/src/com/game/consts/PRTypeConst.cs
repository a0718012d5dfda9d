namespace com.game.consts
{
    /// <summary>
    /// 预加载的类型
    /// </summary>
    public class PRTypeConst
    {
        /// <summary>
        /// 场景模块
        /// </summary>
        public const int MT_SCENE = 1;
        /// <summary>
        /// 任务模块
        /// </summary>
        public const int MT_TASK = 2;
        /// <summary>
        /// 模块使用预加载
        /// </summary>
        public const int MT_MODULE = 3;

        /// <summary>
        /// 技能资源预加载
        /// </summary>
        public const int ST_SKILL = 1;
        /// <summary>
        /// 模块资源预加载
        /// </summary>
        public const int ST_MODULE = 2;
        /// <summary>
        /// 混合资源预加载
        /// </summary>
        public const int ST_MUL = 3;
        /// <summary>
        /// 图标资源预加载
        /// </summary>
        public const int ST_ICON = 4;
        /// <summary>
        /// 音效资源预加载
        /// </summary>
        public const int ST_SOUND = 5;

    }
}
