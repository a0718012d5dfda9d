/*
 * Declares the battle controller as an empty subclass of BaseControl typed with itself, adding no
 * members of its own.
 */
using Com.Game.Module.Role;
using Com.Game.Module.Trump;
using com.game.sound;
using com.game.vo;
using UnityEngine;
using com.game.data;
using Com.Game.Module.Copy;
using Com.Game.Module.Guild;
using com.game.module.test;
using com.game.module.battle;

namespace com.game.module.battle
{
	public class BattleControl : BaseControl<BattleControl>
	{
	}
}
