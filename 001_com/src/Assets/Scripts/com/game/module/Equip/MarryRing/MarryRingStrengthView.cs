/*
 * Main view class for the wedding ring strengthening screen; it declares only an empty
 * hotfix-marked constructor, so all of its behaviour comes from the BaseView base.
 */
using XLua;
using com.game.module.test;
using UnityEngine;
 using com.game;
using com.game.module.Role;
using com.game.Public.Message;
using Proto;
using com.game.data;
using com.game.vo;

namespace Assets.Scripts.com.game.module.Equip.MarryRing
{
    /// <summary>
    /// 婚戒强化主界面
    /// </summary>
    public class MarryRingStrengthView : BaseView<MarryRingStrengthView>
    {
        [Hotfix]
        public MarryRingStrengthView()
        {

        }
    }

}
