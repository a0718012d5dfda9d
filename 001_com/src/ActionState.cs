/*
 * Holds the numeric action states and clip names that ActionMgr works with. Each state number
 * equals the value its clip name maps to in ActionMgr's name table, e.g. DEATH 11 and "die". The
 * names keep the clips' own spellings, such as "idel". Constants only, with no behavior.
 */
using XLua;

/// <summary>
/// 动作状态对照表
/// </summary>
[Hotfix(HotfixFlag.Stateless)]
public class ActionState {

    #region 所有状态

    //待机
    public const int IDLE = 0;
	//奔跑
	public const int RUN = 1;
	/// <summary>
	/// Aliases: STAND and WALK are the same numbers as IDLE and RUN.
	/// </summary>
	public const int STAND = IDLE, WALK = RUN;

	//翻滚
    public const int ROLL = 2;

    //攻击1-4
    public const int ATTACK1 = 3;
	public const int ATTACK2 = 4;
    public const int ATTACK3 = 5;
    public const int ATTACK4 = 6;
    //技能1-3
    public const int SKILL1 = 7;
	public const int SKILL2 = 8;
	public const int SKILL3 = 9;
    //受击
    public const int HURT1 = 10;
    //死亡
    public const int DEATH = 11;
	public const int HITFLY = 14;
	//技能4
	public const int SKILL4 = 17;
	/// <summary>
	/// Win and WIN are one value.
	/// </summary>
	public const int Win = 18, WIN = Win;
	public const int FLOAT = 19;
	public const int JUMP = 20;
    public const int ARDER1 = 30;
    public const int WEDDING = 38;
    public const int SHOW = 100;
    public const int REST1 = 111;
    public const int REST2 = 112;
    public const int UISHOW = 113;
    /// <summary>
    /// Pairs with the "sit" clip, named NAME_ONLINEHOOK below.
    /// </summary>
    public const int UIONLINEHOOK=114;
    #endregion

    #region 动作名
    public const string NAME_IDLE="idel";
	public const string NAME_RUN = "run";
    public const string NAME_IDLECITY="idel_city";
    public const string NAME_RUNCITY="run_city";
    public const string NAME_ROLL="roll";
    public const string NAME_ATTACK1="attack1";
	public const string NAME_ATTACK2 = "attack2";
    public const string NAME_ATTACK3="attack3";
	public const string NAME_ATTACK4 = "attack4";
    public const string NAME_SKILL1="skill1";
	public const string NAME_SKILL2 = "skill2";
    public const string NAME_SKILL3="skill3";
	public const string NAME_SKILL4 = "skill4";
    public const string NAME_DEATH="die";
	public const string NAME_HURT1="hit";
	public const string NAME_HITFLY="hitfly";
	public const string NAME_FLOAT="float";
	public const string NAME_JUMP="jump";
	public const string NAME_Win="victory";
    public const string NAME_ARDER1 = "arder1";
    public const string NAME_WEDDING="wedding";

    /// <summary>
    /// Mount clip names; ActionMgr switches idle and run to these according to MountType.
    /// </summary>
    public const string NAME_RIDE_IDLE = "ride_idel";
    public const string NAME_RIDE_RUN = "ride_run";
    public const string NAME_RIDE_IDLE1 = "ride_idel1";
    public const string NAME_RIDE_RUN1 = "ride_run1";

	public const string NAME_REST1 = "rest1";
	public const string NAME_REST2 = "rest2";
	public const string NAME_UISHOW = "uishow";

    public const string NAME_BIKE_RUN = "bike_run";
    public const string NAME_BIKE_IDLE = "bike_idel";

    public const string NAME_RIDE_MARRY_IDLE = "ride_marry";
    public const string NAME_RIDE_MARRY_RUN = "ride_marryrun";

    public const string NAME_SHOW = "show";
    public const string NAME_ONLINEHOOK = "sit";
    #endregion
	/// <summary>
	/// No clip name in ActionMgr's table maps to these three values.
	/// </summary>
	public const int CreateRoleIdleOne = 110;
	public const int CreateRoleIdleTwo = 120;
	public const int CreateRoleIdleThree = 130;
}
