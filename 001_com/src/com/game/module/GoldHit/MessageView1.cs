using com.game;
using Com.Proto;
using Proto;
using UnityEngine;
using com.game.module.test;
using com.game.minigame;
using com.game.module.fight.vo;
using com.game.module.fight.vo.fightOver;
using com.game.module.map;
using com.game.module.redDot;
using Com.Game.Module;
using com.game.utils;
using Com.Game.Module.Friend;
using com.game.sound;
using com.game.vo;
using com.u3d.bases.display;
using com.u3d.bases.display.controler;
using com.game.Public.Confirm;
using com.net.interfaces;
using Com.Game.module.Pentagram;
using com.game.module.drop;
using com.game.module.topDialog;
using Com.Game.Module.Army;
using Com.Game.Module.BaifuStar;
using Com.Game.Module.Reconnect;
using com.game.module.user;
using Com.Game.Module.PropTimeLimit;
using com.game.module.OpenLimit;
using com.game.module.task;
using com.game.module.vip;
using com.game.Public.BtnCool;
using com.game.vo.Effect_Table;
using com.game.scenetest.loading;
using com.game.Public.Message;
using com.game.module.Mall;
using Com.Game.Module.Invest;

namespace Com.Game.Module.GoldHit
{
    /// <summary>
    /// View class whose Init does nothing; any setup it needs must come from
    /// BaseView&lt;MessageView1&gt;, since no state is prepared here.
    /// </summary>
    public class MessageView1: BaseView<MessageView1>
    {
        public void Init()
        {
        }
    }
}
