/*
 * Holds the string keys under which LocalVarManager stores local values in PlayerPrefs. These
 * cover world ID, chat channel, guide, login, payment-order, pet and other flags. Most keys are
 * stored with the current player's Id prepended. NEWBIE_STEP_SEND is a prefix that
 * LocalVarManager.ResetData joins with each step value.
 */
namespace com.game.Public.LocalVar
{
    /// <summary>
    /// Only the string values reach storage, not the constant names. Renaming a constant is
    /// harmless, but changing its value makes earlier stored data unreachable.
    /// </summary>
    public class LocalVarConst
    {
        // 副本ID
        public const string COPY_WORLD_ID = "Copy_WorldId";
        // 综合
        public const string CHAT_REC_ZH_CHANNEL = "Chat_RecieveZongHeChannel";
        // 阵营
        public const string CHAT_REC_ZY_CHANNEL = "Chat_RecieveZhenYingChannel";
        // 私聊
        public const string CHAT_REC_SL_CHANNEL = "Chat_RecieveSiLiaoChannel";
        // 队伍
        public const string CHAT_REC_DW_CHANNEL = "Chat_RecieveTeamChannel";


        // 技能开启了吗?
        public const string GUIDE_SKILL_OPEN = "Guide_SkillOpen";

        // 登陆,那个游戏服
        public const string LOGIN_SERVER = "Login_Server";

        // 每日累计登陆
        public const string LOGIN_NUMONDATE = "LoginNumOnDate";

        //商城数据
        public const string MALLSHOP_LIST = "MallShopList";


        //陆地战区 和 北冥海域 强制界面 界面打开记录

        public const string GUILD_VIEW_HAS_OPEN = "Guild_View_Has_Open";
        /// <summary>
        /// Like the other keys, this text is concatenated directly after the player Id with no
        /// separator.
        /// </summary>
        public const string DAILY_GO_HAS_GUIDE = "Daily_Go_Has_Guide";

        //虚拟人物 需要升级弹框 是否打开过界面

        public const string NEED_LEVEL_UP_PANEL_OPEN = "NEED_LEVEL_UP_PANEL_OPEN";

        //新手统计
        public const string NEWBIE_STEP_SEND = "Newbie_Step_Send";

        //宠物 ----
        /// <summary>
        /// 宠物觉醒飞行旗
        /// </summary>
        public const string PET_WAKEUP_FLY_FLAG = "Pet_Wakeup_Fly_Flag";

        // 引导
        // 快速完成任务
        public const string GUIDE_QUIKE_FINISH_TASK = "GUIDE_QUIKE_FINISH_TASK";
        // 仓库
        public const string GUIDE_WAREHOUSE = "GUIDE_WAREHOUSE";
        // 拍卖行
        public const string GUIDE_AUTION = "GUIDE_AUTION";
        // 惊喜宝箱
        public const string GUIDE_SURPRISECHEST = "GUIDE_SURPRISECHEST";
        // 零食
        public const string GUIDE_SNACKS = "GUIDE_SNACKS";
        // 异界
        public const string GUIDE_EXCCOPY = "GUIDE_EXCCOPY";
        // 第一个推送的任务类型
        public const string FIRST_EXP_TASK = "FIRST_EXP_TASK";
        //首次进入游戏时的引导类型
        public const string GUIDE_FLAG = "Guide_Flag";
        
        //首次进入家园引导
        public const string GUIDE_LOVE_HOME = "Guide_Love_Home";
        //首次进入灵魂领域引导
        public const string GUIDE_SOUL = "Guide_Soul";
        //标记使用测试环境
        public const string IS_TEST_UPDATE_MODE = "Is_Test_Update_Mode";
        //标记是否需要在返回游戏时提示用户完成订单
        public const string TENCENT_PAY_NEED_CONFIRM = "Tencent_Pay_Need_Confirm";
        //当前正在支付的订单列表txt转成ucf8字符串
        public const string TENCENT_PAY_ORDER_LIST = "Tencent_Pay_Order_List";
        //订单列表对应的支付金额txt转成ucf8字符串
        public const string TENCENT_PAY_MONEY_LIST = "Tencent_Pay_Money_List";

        // 挖宝
        public const string WA_BAO = "wa_bao";

        // 标记可以跨地图无死亡惩罚
        public const string CROSS_MAP_QUICK_TRANSFER = "Cross_Map_Quick_Transfer";

        // 引导 是否 已经弹出
        public const string GUIDE_FIRST_OPEN = "GUIDE_FIRST_OPEN";

        /// <summary>
        /// These keys have no comment; their use is not visible from this class, so keep their
        /// values as they are.
        /// </summary>
        public const string AVATAR_ETAG = "AVATAR_ETAG";

        public const string AVATAR_LOAD_TIME = "AVATAR_LOAD_TIME";

        /// <summary>
        /// Some values are lower-case while others match their constant names; each must stay
        /// exactly as written, because lookups are case-sensitive.
        /// </summary>
        public const string FACEBOOK_INVITE_USER_LIST = "facebook_invite_user_list";
        public const string FACEBOOK_HAS_INVITE_USER_LIST = "facebook_has_invite_user_list";

        public const string LAST_AUTO_OPEN_GONGGAO_DAY = "last_auto_open_gonggao_day";

        public const string LAST_FIGHT_COPYID = "last_fight_copyid";
    }
}
