/*
 * Declares the soul hunt view, a BaseView singleton with no members of its own.
 */
using UnityEngine;
using com.game.module.test;
using com.game.vo;
using PCustomDataType;

namespace Com.Game.Module.Soul
{
    public class SoulHuntView : BaseView<SoulHuntView>
    {

    }
}
