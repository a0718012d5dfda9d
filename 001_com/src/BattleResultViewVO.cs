/*
 * Carries what the battle result view shows: a result code for the title, description text,
 * label/value rows, optional rewards and a flag for title visibility.
 */
using System.Collections.Generic;

[XLua.Hotfix(XLua.HotfixFlag.Stateless)]
public class BattleResultViewVO
{
    //战斗结果类型
    public int result;
	public string desc;
	public List<string[]> valList = new List<string[]>();
	public List<PCustomDataType.PKeyValue> reward;
	public bool isShowResult = true;
	public BattleResultViewVO(int result, string desc)
	{
		this.result = result;
		this.desc = desc;
	}
	public void addVal(string label, string val)
	{
		// Each row is {label, value}, and the view reads rows 0 to 2.
		valList.Add(new string[] {label, val});
	}
}
