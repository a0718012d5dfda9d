/*
 * Declares SoulMonsterItem in the Soul module namespace. As shown, the class has no members, so it
 * holds no state and does no work.
 */
using com.game.core;
using com.game.module.fight.vo;
using Com.Game.Module;
using UnityEngine;
using com.game.vo;
using com.game.sound;
using com.game.consts;
using com.game.manager;
using com.game.module.test;
using com.game.data;
using com.game.module.fight.arpg;
using com.game.Public.Message;
using com.game.module.fight;
using com.game.Public.Confirm;
using com.game.utils;
using Com.Game.Module.Role;
using Proto;

namespace Com.Game.Module.Soul
{
	internal class SoulMonsterItem
	{
	}
}
