/*
 * An IView that also takes a BattleView in TryOpen and returns a bool.
 */
using com.game.module.battle;
using com.game.module.test;

public interface BattleViewNode : IView
{
	bool TryOpen(BattleView battle);
}
