/*
 * Data mode class for smelt unbinding; it declares only an empty hotfix-marked constructor and
 * holds no state of its own.
 */
using XLua;
using com.game.data;
using com.game.module.test;
using com.game.vo;
using UnityEngine;
using com.game.manager;
using com.game.Public.Message;
using Com.Game.Module.Role;

namespace Assets.Scripts.com.game.module.Equip
{
    public class SmeltUnbindMode : BaseMode<SmeltUnbindMode>
    {
        [Hotfix]
        public SmeltUnbindMode()
        {

        }
    }
}
