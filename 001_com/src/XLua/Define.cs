/*
 * Declares shared numeric codes and callback shapes for the xLua bridge and for many game modules.
 * Nothing here runs: other code switches on these enum values and passes methods through these
 * delegates. C# merges repeated namespace blocks, such as XLua and com.net.interfaces, into one
 * namespace. Members without an explicit number count up from the previous member, so inserting or
 * reordering one shifts every later value. Any stored or sent value would then change its meaning.
 */
using System;
using System.Runtime;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace XLua
{
    public enum LuaThreadStatus
    {
        /// <summary>
        /// Set to -1 so it stays apart from the counted statuses, which begin at LUA_OK = 0.
        /// </summary>
        LUA_RESUME_ERROR = -1,

        LUA_OK = 0,
        /// <summary>
        /// Implicit numbering gives LUA_YIELD 1, LUA_ERRRUN 2, LUA_ERRSYNTAX 3, LUA_ERRMEM 4 and
        /// LUA_ERRERR 5.
        /// </summary>
        LUA_YIELD,
        LUA_ERRRUN,
        LUA_ERRSYNTAX,
        LUA_ERRMEM,
        LUA_ERRERR,
    }

    /// <summary>
    /// Members are listed out of numeric order. By value they run nil 0, boolean 1, light userdata
    /// 2, number 3, string 4, table 5, function 6, userdata 7, thread 8, following the Lua C API
    /// type tags, so none of these numbers can change.
    /// </summary>
    public enum LuaTypes
    {
        /// <summary>
        /// As in the Lua C API, -1 stands for a stack index that holds no value at all, which is
        /// distinct from an explicit nil (0).
        /// </summary>
        LUA_TNONE = -1,

        LUA_TNIL = 0,
        LUA_TNUMBER = 3,
        LUA_TSTRING = 4,
        LUA_TBOOLEAN = 1,
        LUA_TTABLE = 5,
        LUA_TFUNCTION = 6,
        LUA_TUSERDATA = 7,
        LUA_TTHREAD = 8,

        LUA_TLIGHTUSERDATA = 2,
    }
}

namespace XLua.LuaDLL
{
    /// <summary>
    /// Follows the Lua C function convention: it receives the state pointer and returns the count
    /// of results it pushed onto the Lua stack.
    /// </summary>
    public delegate int lua_CSFunction(IntPtr L);
}

namespace XLua
{
    /// <summary>
    /// Gets the Lua state, a stack index and a target object, and returns an object.
    /// </summary>
    public delegate object ObjectCast(IntPtr L, int idx, object target);

    /// <summary>
    /// Answers yes or no for the value at stack index idx in state L.
    /// </summary>
    public delegate bool ObjectCheck(IntPtr L, int idx);

    /// <summary>
    /// Any implementer exposes one read-only Target object.
    /// </summary>
    public interface RawObject { object Target { get; } }

    /// <summary>
    /// With [Flags] the members combine bitwise. Default (0) sets no bit, so a test like (flag
    /// &amp; PackAsTable) != 0 is the reliable check, and Default | PackAsTable equals PackAsTable.
    /// </summary>
    [Flags]
    public enum OptimizeFlag 
    {
        Default = 0,
        PackAsTable = 1,
    }
}

namespace XLua.TemplateEngine
{
    /// <summary>
    /// Implicit values are Code 0, Eval 1 and Text 2.
    /// </summary>
    public enum TokenType
    {
        Code,
        Eval,
        Text
    }
}
namespace com.game
{
    /// <summary>
    /// The map is identified by an unsigned 32-bit id.
    /// </summary>
    public delegate void MapCallback(uint mapId);
}
namespace com.game.Public.Confirm
{

    /// <summary>
    /// This type and ClosedCallback below have the same parameterless shape but are distinct
    /// delegate types, and neither is assignable to the other.
    /// </summary>
    public delegate void ClickCallback();
    public delegate void ClosedCallback();
}
namespace com.game.Public.Hud
{

    /// <summary>
    /// Implicit numbering runs from TypeNormal 0 through Gold 18. The hex notes in the comments are
    /// kept as written.
    /// </summary>
    public enum HeadInfoItemType
    {
        TypeNormal,             // 普通类型:只显示一个字符串
        TypePetTalentHp,        // 宠物生命特性
        TypePetTalentMp,        // 宠物魔法特性
        TypePetTalentUnbeatable,// 宠物攻击特性
        MonsterAddAttr,         // 怪物增益属性
        MonsterReduAttr,        // 怪物减益属性
        MonsterCrit,            // 怪物会心属性
        Attr,                   // 增减属性 根据value增减真实颜色值
        HP,                     // （OXFF0527）
        Crit,                   // 会心 （0X520FEB）
        Fatal,                  // 致命 （0XFC2BFF）
        ElemFire,               // 火（0XFC5700）
        ElemIce,                // 冰（0XCB550FF)
        ElemThunder,            // 雷（0XFFC400)
        Shield,                 // 护盾（0X79ED17)
        Miss,                   // miss（0XFFB8D7）
        MP,                     // 魔法值 （0X4b7fF2)
        Exp,                    // 经验值 (0x1e6fd9)
        Gold,                   // 金贝 （0xFF9900）
        /// <summary>
        /// None is placed at 9999, far past the counted run, so adding members after Gold keeps it
        /// distinct.
        /// </summary>
        None = 9999
    }
}
namespace com.game.Public.Rules
{

    /// <summary>
    /// This is a separate type from the ClosedCallback in com.game.Public.Confirm, even though both
    /// share the name and signature.
    /// </summary>
    public delegate void ClosedCallback();
}
namespace com.game.Public.core
{

    /// <summary>
    /// A handler receives the CDAction it concerns.
    /// </summary>
    public delegate void CDHandler(CDAction cdAction);
}
namespace com.game.consts
{

    /// <summary>
    /// Values are explicit, from 0 to 5.
    /// </summary>
    public enum ItemType
    {
        BaseGoods = 0,// 基础物品
        Equip = 1,// 基础装备
        Trump = 2,//  拥有强化属性的装备（如器灵）
        PowerGoods = 3,// 拥有强化属性（如wing）
        Wardrobe = 4,// 大装备
        Medal = 5,// 奖牌
    }

    /// <summary>
    /// Numbering starts at 1, so default(SkillType), which is 0, matches no named member.
    /// </summary>
    public enum SkillType
    {
        RoleSkill = 1,
        PetSkill = 2,
        MonsterSkill = 3,
        SPE_Skill = 4,
        GUILD_SKILL = 5,
        EQUIPT_SKILL = 6,
    }
}
namespace com.game.dialog
{

    /// <summary>
    /// The callback receives the GameObject it concerns.
    /// </summary>
    public delegate void CloseCallback(UnityEngine.GameObject go);
}
namespace com.game.manager
{

    /// <summary>
    /// Implicit values are Init 0, Loading 1, Loaded 2, Stored 3, LoadFailure 4, StoreFailure 5 and
    /// Cached 6.
    /// </summary>
    public enum DownLoadState
    {
        Init = 0,
        Loading,
        Loaded,
        Stored,
        LoadFailure,
        StoreFailure,
        Cached
    }


    /// <summary>
    /// 批量加载完成回掉.
    /// </summary>
    public delegate void BatchLoadCallback();

    /// <summary>
    /// 加载Object，LoadAsset 完成回调
    /// </summary>
    /// <param name="obj">加载后的object.</param>
    [XLua.CSharpCallLua]
    public delegate void LoadAssetFinish<T>(T obj) where T : UnityEngine.Object;

    /// <summary>
    /// LoadAssetBundle完成回调,AssetBundleLoader中FinshCall回调
    /// </summary>
    /// <param name="obj">加载后的object.</param>
    [XLua.CSharpCallLua]
    public delegate void LoadAssetBundleFinish(AssetBundleLoader obj);

    /// <summary>
    /// 加载Object，LoadAssets 完成回调
    /// </summary>
    /// <param name="objList">加载后的object.</param>
    [XLua.CSharpCallLua]
    public delegate void LoadAssetsFinish<T>(List<T> objList) where T : UnityEngine.Object;

    /// <summary>
    /// CSharpCallLua marks the delegate for xLua, so a Lua function can be converted to this type
    /// and handed to C# code that expects it.
    /// </summary>
    [XLua.CSharpCallLua]
    public delegate void LoadSceneCallBack(string param);


}
namespace com.game.module.ChangeName
{

    /// <summary>
    /// Values are role 0 and pet 1.
    /// </summary>
    public enum ChangeNameType
    {
        role,
        pet,
    }

    /// <summary>
    /// Another ChangeNameCallBack is declared in com.game.module.Prison. The two have the same
    /// signature but are separate types.
    /// </summary>
    public delegate void ChangeNameCallBack(string name);
}
namespace com.game.module.Experience
{

    /// <summary>
    /// The callback gets a panel id and returns a bool.
    /// </summary>
    public delegate bool ExperineceViewIsShowOrHide(int panelId);
}
namespace com.game.module.Fortunecat
{

    /**
       * 招财猫类型
       */
    public enum SubType
    {
        /// <summary>
        /// Values are explicit: Gold 0 and Diamon 1.
        /// </summary>
        Gold = 0,
        Diamon = 1
    }
}
namespace com.game.module.GameSetting
{

    /**
     * 切换出场景("城镇"和"打斗场景")需要执行回调.
     * 如：非战斗状态调戏指定目标，需要先回到城镇，然后才能开始进行调戏
     */
    public delegate void ChangePhaseSceneCallback();
}
namespace com.game.module.Guide
{

    /// <summary>
    /// 开服活动控制界面出现的类型
    /// </summary>
    public enum FunctionOpenType
    {
        /// <summary>
        /// Numbering starts at 1 and counts up, so BottomRight is 5 and 0 has no name.
        /// </summary>
        DownLow = 1,
        DownHight,
        Up,
        Normal,
        BottomRight,
    }

    /// <summary>
    /// 剧本执行类型，脱离类名区分
    /// </summary>
    enum GuideScriptActionType
    {
        /// <summary>
        /// The enum has no access modifier, so it is internal to its assembly. Its values run BTN
        /// 0, FUNCTION 1, WAIT 2, SAY 3, ISFORCE 4, STORY 5.
        /// </summary>
        BTN = 0,
        FUNCTION,
        WAIT,
        SAY,
        ISFORCE,
        STORY
    }
}
namespace com.game.module.JobDuel
{

    /// <summary>
    /// 门派切磋状态
    /// </summary>
    public enum JobDuelState : byte
    {
        /// <summary>
        /// The byte base type limits values to 0 through 255. The named phases use 0 to 7.
        /// </summary>
        none = 0,
        ranking = 1,
        rankingEnd = 2,
        finalsShow = 3,
        finalsBet = 4,
        finalsCallIn = 5,
        finalsing = 6,
        finalsEnd = 7,
        // The phases JobDuelMode's bet window lies between: the ranking (sign-up) phase and the end.
        signUp = ranking,
        /// <summary>
        /// over shares 7 with finalsEnd, and signUp shares 1 with ranking, so code cannot tell each
        /// pair apart at run time. A switch that lists both names of one pair does not compile, and
        /// ToString on such a value may return either name.
        /// </summary>
        over = finalsEnd,
    }
}
namespace com.game.module.Love
{

    public enum LoveViewType
    {
        /// <summary>
        /// None is 0, which is also default(LoveViewType).
        /// </summary>
        None = 0,
        PersonalZone = 1,//个人空间
        LoveTask = 2,//情缘任务
        PersonalZoneRecord = 3,
        Marry = 4,
        IntimateReward = 5//亲密度领奖
    }
}
namespace com.game.module.Mail
{

    /// <summary>
    /// 邮件类型
    /// </summary>
    public enum MailType
    {
        /// <summary>
        /// Numbering starts at 1, so 0 names no mail type.
        /// </summary>
        mail = 1,
        flower = 2,
        guild = 3,
        gongGao = 4
    }
}
namespace com.game.module.Mall
{

    /// <summary>
    /// 打开相应商店界面回调
    /// </summary>
    public delegate void OpenShopViewCallBack();
}
namespace com.game.module.PVPLd
{

    /// <summary>
    /// Values are explicit, from 0 to 3.
    /// </summary>
    public enum CDType
    {
        Normal = 0,
        DIE = 1,
        QUIT = 2,
        ActOver = 3
    }
}
namespace com.game.module.PowerStar
{

    /// <summary>
    /// 提示类型
    /// </summary>
    public enum PowerStarTipsType
    {
        /// <summary>
        /// Implicit values are STAR 0 and ORDER 1.
        /// </summary>
        STAR,//子元素点亮
        ORDER//子元素祭练
    }
}
namespace com.game.module.PrimordialSpirit
{

    /// <summary>
    /// 灵修
    /// </summary>
    public enum PracticeViewType
    {
        /// <summary>
        /// 炼丹。
        /// </summary>
        Medicine = 1,
        /// <summary>
        /// 神兽契约界面。
        /// </summary>
        Contract,
        /// <summary>
        /// 周转洗灵
        /// </summary>
        MagicLoop,
    }
}
namespace com.game.module.Prison
{

    public delegate void ChangeNameCallBack(string name);
}
namespace com.game.module.ResourceDomain
{

    /// <summary>
    /// 占领玩法：占位状态
    /// </summary>
    public enum ResourceState
    {
        /// <summary>
        /// Implicit values are Free 0, Working 1 and Finish 2.
        /// </summary>
        Free = 0,
        Working,
        Finish
    }
}
namespace com.game.module.SkillViewNew
{

    public enum SkillViewType
    {
        /// <summary>
        /// Values are explicit, from 1 to 3.
        /// </summary>
        Normal = 1,//角色
        Pet = 2,//宠物
        Refine = 3 //精炼
    }
}
namespace com.game.module.StateLevel
{

    public enum ViewTypeMenu
    {
        /// <summary>
        /// Values are StateLevelView 0 and GuardView 1.
        /// </summary>
        StateLevelView = 0,
        GuardView = 1

    }
}
namespace com.game.module.Task
{

    /// <summary>
    /// 任务状态
    /// </summary>
    public enum TaskStatu
    {
        /// <summary>
        /// Numbering starts at 1, so an uninitialized TaskStatu (0) matches none of the three
        /// states.
        /// </summary>
        StatuUnAccept = 1,//未接
        StatuAccepted = 2,//已经接
        StatuFinished = 3 //完成没领奖
    }

    public enum TaskSubType
    {
        /// <summary>
        /// Values are explicit and leave gaps, from 14 to 20 and from 23 to 109. jjc (109) is
        /// declared after stren (117), so declaration order is not numeric order.
        /// </summary>
        zs = 1,// 寻路任务
        sd = 2,// 寻路任务
        gm = 3,// 寻路任务
        hd = 4,// 打开界面任务
        npc = 5,// 跟NPC对话
        pfb = 6,// 挑战副本
        jfb = 7,// 挑战经验副本
        kfb = 8,// 挑战材料副本
        cj = 9,// 使用炒鸡技能
        sh = 10,// 使用技能
        t = 11,// 挑战竞技场
        sr = 12,// 挑战修仙台
        tznpc = 13,// 通知NPC
        kill = 14,// 杀怪
        killCollect = 20, //杀怪掉落
        convoy = 21,// 护镖
        tmon = 22,// 跳起来杀怪
        pose = 23,// 比POSE
        stren = 117,
        jjc = 109, //竞技场
        through = 116, //通天塔
        huoyue = 134,
        hjBoss = 139,
        syBoss = 140,
        elf = 156,
        /// <summary>
        /// The two unnumbered members follow elf (156): CannotCommit gets 157 and OpenSceneTO gets
        /// 158. Renumbering elf moves both.
        /// </summary>
        CannotCommit,
        OpenSceneTO

    }

    public enum TaskType
    {
        Main = 1,
        Week = 2,
        Guild = 3,
        Map = 4,
        Practice = 5,
        Exp = 6,
        Reward = 7,
        SilkRoad = 8,
        ZhiXian = 9,
        ZhiXian1 = 10,
        ZhiXian2 = 11,
        CampTask = 12,
        LvlUp = 13,//等级任务
        EquipUp = 14,//装备任务
        Medal = 15,//奖牌任务
        /// <summary>
        /// Counting on from Medal 15 gives ZhiXian3 16 through ZhiXian15 28, then RebornMask 29,
        /// NewPlayer 30 and Max 31.
        /// </summary>
        ZhiXian3,
        ZhiXian4,
        ZhiXian5,
        ZhiXian6,
        ZhiXian7,
        ZhiXian8,
        ZhiXian9,
        ZhiXian10,
        ZhiXian11,
        ZhiXian12,
        ZhiXian13,
        ZhiXian14,
        ZhiXian15,
        RebornMask,
        NewPlayer,
        Max,
        // Other names ShopView gives the daily loop (Week) and the guild's daily tasks (Guild).
        daily = Week,
        /// <summary>
        /// The aliases take the same numbers as their targets, 2 and 3, so ToString on those values
        /// may return either name.
        /// </summary>
        guildDaily = Guild
    }
}
namespace com.game.module.copy
{

    /// <summary>
    /// 副本结束页面各项数据类型
    /// </summary>
    public enum CopyClearDataType
    {
        /// <summary>
        /// 击杀怪物数量
        /// </summary>
        TYPE_KILL_MONSTER = 0,
        /// <summary>
        /// 最高连击数
        /// </summary>
        TYPE_CONTINUE_CUT = 1,
        /// <summary>
        /// 收集物品数量
        /// </summary>
        TYPE_COLLECT_ITEM = 2,
        /// <summary>
        /// 存活时间
        /// </summary>
        TYPE_LIVE_TIME = 3
    }
}
namespace com.game.module.effect
{

    /// <summary>
    /// Values are explicit, from 1 to 17, and 0 has no name.
    /// </summary>
    public enum BulletType
    {
        Normal = 1,
        Push = 2,
        Penetration = 3,//穿透子弹 打中击飞对方 并继续前进可继续打中对方 但只会造成一次伤害
        Penetration_OneDamage = 4, //只打在身体正常 但只会造成一次伤害
        Auto = 5, //自动追踪子弹
        Auto_Warning = 6, //自动追踪带预警 预警完毕自动追踪
        Use_Warning = 7,//主要技能穿越Boss 悟空腾云 伤害范围以处刑范围为准 事先显示预警
        Trace = 8, //对准位置发射 贴地面移动
        SinPath = 9, //太极飞天剑的行为
        FollowOwner = 10, //俯冲打击魔烟囱
        AutoWidth = 11, //记录角色左右面向方向 但不旋转
        Link = 12,
        Rotation = 13,
        Random_Warning = 14,
        Return = 15,
        Ray = 16, //雷电
        Ejection = 17 //弹射


    }
}
namespace com.game.module.main
{

    /// <summary>
    /// Values are explicit: Notice 1 and Rumor 2.
    /// </summary>
    public enum NoticeType
    {
        Notice = 1,     // 公告
        Rumor = 2       // 传闻
    }

    /// <summary>
    /// Values are explicit, from 0 to 2.
    /// </summary>
    public enum ShowType
    {
        showAll = 0,
        hideAll = 1,
        showFirstRowIcons = 2,
    }
}
namespace com.game.module.map
{

    /// <summary>
    /// Values are explicit, from 1 to 4.
    /// </summary>
    public enum MonsterBornType
    {
        BornFromUnderground = 1,// 从地底出来。
        BornFromSky = 2,//从天而降。
        BornFromTeleport = 3,//传送而来。
        BornFromSkyBoss = 4,//BOSS次元斩
    }
}
namespace com.game.module.test
{

    //数据相关
    public delegate void DataUpateHandler(object sender, int code);

    /// <summary>
    /// This has the same shape as DataUpateHandler plus one extra object argument. com.game.vo
    /// declares its own type with this name, and the two are distinct.
    /// </summary>
    public delegate void DataUpateHandlerWithParam(object sender, int code, System.Object param);

    /// <summary>
    /// Implementers expose one parameterless Clear.
    /// </summary>
    public interface IClear
    {
        void Clear();
    }

    /// <summary>
    /// Each handler shape has a matching add and remove pair. Removing requires a handler of the
    /// same delegate type as the one that was added.
    /// </summary>
    public interface IMode
    {
        void AddListener(DataUpateHandler handler);
        void AddListenerWithParam(DataUpateHandlerWithParam handler);
        void RemoveListener(DataUpateHandler handler);
        void RemoveListenerWithParam(DataUpateHandlerWithParam handler);
    }

    /// <summary>
    /// Both delegates here take nothing and return nothing, but they are distinct types.
    /// </summary>
    public delegate void OpenViewDelegate();

    public delegate void OpenViewGuideDelegate();
    /// <summary>
    /// DataUpdated has the DataUpateHandler signature (object, int), so a view can pass it as a
    /// method group to IMode.AddListener and RemoveListener. gameObject is settable, while
    /// transform is read-only.
    /// </summary>
    public interface IView
    {
        UnityEngine.GameObject gameObject { get; set; }
        UnityEngine.Transform transform { get; }
        ViewLayer layerType { get; }
        int panelID { get; }

        bool IsFullUI { get; }
        bool IsOpened { get; }
        bool IsCloseCantrol { get; }
        string url { get; }
        void CloseView();
        void OpenView();

        void Update();
        void RegisterUpdateHandler();
        void DataUpdated(object sender, int code);
        void CancelUpdateHandler();
        void OnReConnect();
        void Clear();
        void Destroy();
        void DestoryHelp();
    }

    /// <summary>
    /// Values are 0, 1 and 3. Nothing is named 2, so casting 2 to ViewType gives an unnamed value.
    /// </summary>
    public enum ViewType
    {
        NormalView = 0,
        BattleView = 1,
        CityView = 3,
    }

    /// <summary>
    /// 界面层级
    /// </summary>
    public enum ViewLayer
    {
        /// <summary>
        /// 基础层。
        /// 说明：战斗状态、非战斗状态、全屏UI都显示出来. 
        /// 用途：主城界面、3D界面等。
        /// </summary>
        BaseLayer = 0,
        /// <summary>
        /// 低层。
        /// 说明：战斗状态、非战斗状态下都显示出来, 全屏UI不显示。
        /// 用途：主城显示的界面，如任务界面
        /// </summary> 
        LowLayer = 1,
        /// <summary>
        /// 中层。
        /// 说明：战斗状态不显示，非战斗状态、全屏UI显示出来
        /// 用途：功能界面
        /// </summary>
        MiddleLayer = 2,
        /// <summary>
        /// 高层。
        /// 说明：战斗状态显示，非战斗状态、全屏UI显示出来
        /// 用途：功能界面
        /// </summary>
        HighLayer = 3,
        /// <summary>
        /// 顶层。
        /// 说明：战斗状态显示，非战斗状态、全屏UI显示出来
        /// 用途：功能界面
        /// </summary>
        TopLayer = 4,


        /// <summary>
        /// TopUILabyer is 5, one above TopLayer.
        /// </summary>
        TopUILabyer = 5,

        /// <summary>
        /// NoneLayer is 6, the highest value.
        /// </summary>
        NoneLayer = 6
    }
}
namespace com.game.preloader
{

    /// <summary>
    /// PreloadResource returns an IEnumerator, so a caller steps it one move at a time, for example
    /// as a Unity coroutine, and receives the AssetBundleLoader.
    /// </summary>
    public interface IPreloader
    {
        System.Collections.IEnumerator PreloadResource(com.game.manager.AssetBundleLoader loader);
        bool HasResource(string url);
    }
}
namespace com.game.vo
{

    /// <summary>
    /// This is a separate type from com.game.module.test.DataUpateHandlerWithParam, even though the
    /// names and signatures match.
    /// </summary>
    public delegate void DataUpateHandlerWithParam(object sender, int code, System.Object param);

    //数据相关
    public delegate void MeDataUpateHandler(object sender, int code);
}
namespace  com.net
{

    /// <summary>
    /// 接收数据回调
    /// </summary>
    /// <param name="receiveData">接收的最新数据</param>
    public delegate void NetMsgCallback(net.interfaces.INetData receiveData);//接收消息



    /// <summary>
    ///socket连接状态回调
    /// </summary>
    /// <param name="status">连接状态</param>
    public delegate void NetStatusCallback(string status);//连接状态
}
namespace com.net.interfaces
{

    /// <summary>
    /// Each received message supplies a command id and its payload as a MemoryStream.
    /// </summary>
    public interface INetData
    {
        uint GetCMD();

        MemoryStream GetMemoryStream();
    }
}
namespace com.net.interfaces
{

    /// <summary>
    /// The ip and port properties sit alongside connect(ip, port). Outgoing data goes through send,
    /// and incoming data comes back through the callbacks registered below.
    /// </summary>
    public interface ISocket
    {
        string ip { get; set; }
        int port { get; set; }
        void connect(string ip, int port);

        void retryConnect();

        //发送消息   
        void send(MemoryStream msdata);

        //设置重试连接次数
        void setTryableNum(int num);

        //获取重试连接次数
        int getTryableNum();

        /// <summary>
        /// Registers a NetStatusCallback, which receives the connection status as a string.
        /// </summary>
        void statusListener(NetStatusCallback listener);

        /// <summary>
        /// Registers a NetMsgCallback, which receives each INetData.
        /// </summary>
        void msgListenner(NetMsgCallback callback);

        //连接状态
        bool connected();

        //关闭连接
        void close();

        /// <summary>
        /// An Update method is part of the contract, so the socket can be driven by a caller's
        /// regular update calls.
        /// </summary>
        void Update();

        /// <summary>
        /// Returns the last receive time as a float. ResetLastReceiveDataTime sets that value
        /// again.
        /// </summary>
        float GetLastReceiveDataTime();

        void ResetLastReceiveDataTime();
    }
}
namespace com.u3d.bases.controller
{

    /// <summary>
    /// The callback receives the BaseDisplay it concerns.
    /// </summary>
    public delegate void DropCallBack(com.u3d.bases.display.BaseDisplay display);

    /// <summary>
    /// 动画播放完毕
    /// </summary>
    /// <param name="param"></param>
    public delegate void FloatEndCallback(float param);
}
namespace com.u3d.bases.display
{

    /// <summary>
    /// 武器挂载点枚举
    /// </summary>
    public enum WeaponParentPos
    {
        /// <summary>
        /// 配置自动判断挂载点
        /// </summary>
        AutoJudgeByMap = 0, 
        /// <summary>
        /// 手上挂载点
        /// </summary>
        onHand = 1,
        /// <summary>
        /// 背后挂载点
        /// </summary>
        OnBack = 2
    }
}
namespace com.u3d.bases.display.controler
{

    /// <summary>
    /// control 动画播放完毕
    /// </summary>
    /// <param name="controler"></param>
    [XLua.CSharpCallLua]
	[XLua.LuaCallCSharp(XLua.GenFlag.No)]
    public delegate void PlayEndCallback(BaseControler controler);
	
	
	/// <summary>
    /// control 移动完成
    /// </summary>
    /// <param name="controler"></param>
    [XLua.CSharpCallLua]
	[XLua.LuaCallCSharp(XLua.GenFlag.No)]
    public delegate void MoveEndCallback(BaseControler controler);
}
namespace com.u3d.bases.interfaces
{

    /// <summary>
    /// 可缓存对象规则
    /// </summary>
    public interface IPoolable
    {
        /// <summary>
        /// Alongside Dispose, getBefore is the second member that every poolable type must
        /// implement.
        /// </summary>
        void getBefore();

        /// <summary>
        /// 移除
        /// </summary>
        void Dispose();
    }
}
namespace com.u3d.bases.task
{

    /// <summary>
    /// task回调
    /// </summary>
    public delegate void TaskCallback(Task task);
}
