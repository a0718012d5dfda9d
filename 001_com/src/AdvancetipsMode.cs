/*
 * XLua-hotfixable contract for a reward table, a name, model loading through a callback, reward
 * claiming and a GetZhanli value.
 */
using XLua;
using com.u3d.bases.display;
using System;

[Hotfix(HotfixFlag.Stateless)]
public interface AdvancetipsMode
{
	 int[][] Rewards();

	string AdvanceName();

	 void LoadMode(Action<BaseDisplay> modelLoadCallBack);

	void GetReward();

	uint GetZhanli();
}
