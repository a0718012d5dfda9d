/*
 * Declares a BaseControl subclass with an empty NetListener override and an empty PetFollow method
 * that takes a pet id.
 */
using com.game.module.test;
using Com.Game.Module.Lottery;
using Com.Game.Module.Manager;
using Proto;
using UnityEngine;

namespace Com.Game.Module.Trump
{
    class TrumpChoiceControl : BaseControl<TrumpChoiceControl>
    {
        protected override void NetListener()
        {

        }

        public void PetFollow(uint petId)
        {

        }
    }

}
