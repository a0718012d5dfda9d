using Com.Game.Core;
using Com.Game.Module;
using UnityEngine;
using com.game.vo;
using com.game.sound;
using com.game.consts;
using com.game.manager;
using com.game.module.test;
using com.game.data;
using com.game.module.fight.arpg;
using com.game.module.fight.vo;
using com.game.Public.Message;
using com.game.module.core.room;
using com.game.module.fight;
using com.game.module.core.map;
using com.game.module.fight.sound;
using com.game.module.FightPointModule;
using FastBuf;
using com.game.Public.Confirm;
using com.game.cfg;
using com.game.module.general;
using com.game.utils;
using Com.Game.Module.DynamicActivity;
using Com.Game.Module.Role;
using com.game.module.gm;
using com.game.Public.Tag;
using Proto;

namespace Com.Game.Module.Soul
{
	/// <summary>
	/// No members; it holds nothing and does nothing.
	/// </summary>
	internal class SoulMonsterItem
	{
	}
}
