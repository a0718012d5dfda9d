/*
 * Declares a view class in the GoldHit namespace, derived from BaseView<MessageView1>; its only
 * member of its own, Init, has an empty body.
 */
using com.game;
using Proto;
using UnityEngine;
using com.game.module.test;
using com.game.module.fight.vo;
using com.game.module.map;
using Com.Game.Module;
using com.game.utils;
using Com.Game.Module.Friend;
using com.game.sound;
using com.game.vo;
using com.u3d.bases.display;
using com.u3d.bases.display.controler;
using com.game.Public.Confirm;
using com.net.interfaces;
using com.game.Public.Message;
using com.game.module.Mall;

namespace Com.Game.Module.GoldHit
{
    public class MessageView1: BaseView<MessageView1>
    {
        public void Init()
        {
        }
    }
}
