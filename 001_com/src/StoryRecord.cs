/*
 * Plain data classes for scripted actions: an ActionDataVo holds a list of function names and
 * roles keyed by string, each role maps state names to states, and each state lists timed events
 * and state checks built from an EqualsType, an int value and an action id.
 */
using System.Collections.Generic;

[XLua.Hotfix(XLua.HotfixFlag.Stateless)]
public class ActionDataVo
{
    public List<string> functionList;

    public Dictionary<string, ARoleVo> roleList;
}


//role
[XLua.Hotfix(XLua.HotfixFlag.Stateless)]
public class ARoleVo
{
    public string assetName;

    public Dictionary<string, AStateVo> Astates;//创建的时候，把状态都放进dictionary提高查询速度
}

[XLua.Hotfix(XLua.HotfixFlag.Stateless)]
public class AStateVo
{
    public string name;

    public List<AEventVo> AEvents;

	public List<AEventStateCheckVo> AEventChanges;
}

[XLua.Hotfix(XLua.HotfixFlag.Stateless)]
public class AEventVo
{
    /// <summary>
    /// Stored as a byte, so the time of an event can only range from 0 to 255.
    /// </summary>
    public byte time;

    public int functionIndex;

    public int intParameter;

    public string stringParameter;

	public AEventStateCheckVo aEventChange;
}


//事件变化（状态改变）

[XLua.Hotfix(XLua.HotfixFlag.Stateless)]
public class AEventStateCheckVo
{
    public EqualsType eqType;

    public int value;

    public string actionId;
}
