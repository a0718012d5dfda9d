namespace Com.Game.Module.Trump
{
    using Com.Game.Manager;
    using Com.Game.Vo;
    using com.game.data;
    using System.Runtime.CompilerServices;
    using UnityEngine;

    internal class TrumpUseExpItemView
    {

    }
}
