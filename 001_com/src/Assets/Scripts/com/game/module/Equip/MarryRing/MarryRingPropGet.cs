using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.vo;
using Com.Game.Utils;
using PCustomDataType;
using UnityEngine;

namespace Assets.Scripts.com.game.module.Equip.MarryRing
{
    /// <summary>
    /// 侠侣装备属性提取面板
    /// </summary>
    public class MarryRingPropGet : BaseView<MarryRingPropGet>
    {
    }
}
