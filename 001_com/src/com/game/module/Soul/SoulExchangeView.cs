/*
 * Declares the soul exchange view, a BaseView singleton with no members of its own.
 */
using UnityEngine;
using com.game.module.test;

namespace Com.Game.Module.Soul
{
    public class SoulExchangeView : BaseView<SoulExchangeView>
    {

    }
}
