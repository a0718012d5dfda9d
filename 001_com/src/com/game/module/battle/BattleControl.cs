using com.game.Listening;
using Com.Game.Module.Role;
using Com.Game.Module.Skill;
using Com.Game.Module.Arean;
using Com.Game.Module.FightNote;
using Com.Game.Module.Pvp.arean;
using Com.Game.Module.Role.vo;
using Com.Game.Module.Trump;
using com.game.msg;
using com.game.protocol.Battle;
using com.game.sound;
using com.game.vo;
using Com.Game.Module.RealmBattle.data;
using UnityEngine;
using com.game.protocol;
using com.game.module.ZiFu;
using com.game.data;
using Com.Game.Module.Copy;
using Com.Game.Module.Guild;
using Com.Game.Module.UI;
using com.game.module.test;
using com.game.module.battle;

namespace com.game.module.battle
{
	/// <summary>
	/// Declares no members here; all behaviour comes from BaseControl, which is parameterised with
	/// this class itself.
	/// </summary>
	public class BattleControl : BaseControl<BattleControl>
	{
	}
}
