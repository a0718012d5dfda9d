/*
 * Declares the ZiFu view as an empty subclass of BaseView typed with itself, so all of its
 * behavior comes from that base.
 */
using com.game.module.test;
using Com.Game.Module.Guild;
using Com.Game.Module.Manager;
using Com.Game.Module.Role;
using Com.Game.Module.Trump;
using com.game.Public.Confirm;
using Com.Game.Utils;
using com.game.vo;
using UnityEngine;
using com.game.module.RoleReborn;

namespace Assets.Scripts.com.game.module.ZiFu
{
    class ZiFuView : BaseView<ZiFuView>
    {
    }
}
