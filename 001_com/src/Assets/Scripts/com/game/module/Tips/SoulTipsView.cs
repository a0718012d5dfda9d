/*
 * Declares a SoulTipsView on the shared BaseView whose openView takes an object, a soul, a popup
 * rule, two bytes and click coordinates, and does nothing with them.
 */
using com.game.module.test;
using com.game.data;
using com.game.manager;
using Com.Game.Module.Soul;
using Com.Game.Module.Tips;
using PCustomDataType;
using Assets.Scripts.com.game.consts;
using UnityEngine;

namespace Assets.Scripts.com.game.module.Tips
{
    class SoulTipsView : BaseView<SoulTipsView>
    {
        public void openView(GameObject Mine, PCustomDataType.PSoul data, PopupRule rule, byte repos, byte SysType, float clickX = 0, float clickY = 0)
        {
        }
    }
}
