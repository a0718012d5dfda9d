/*
 * Declares TrumpUseExpItemView, an internal class with no fields or methods.
 */
namespace Com.Game.Module.Trump
{
    using com.game.manager;
    using com.game.vo;
    using com.game.data;
    using System.Runtime.CompilerServices;
    using UnityEngine;

    internal class TrumpUseExpItemView
    {

    }
}
