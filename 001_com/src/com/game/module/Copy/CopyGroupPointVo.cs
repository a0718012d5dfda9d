/*
 * Plain data for one map point in a group; the reward goods id list starts empty rather than null,
 * so callers can add to it directly.
 */
#region using

using com.game.module.test;
using Com.Game.Utils;
using com.game.vo;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine;


#endregion

namespace Com.Game.Module.Copy
{
    public class CopyGroupPointVo
    {
        public uint MapId;

        public string icon;

        public int needVigour;

        public bool hasBox;

        public bool unLock;

        public List<uint> rewardGoodsIdList = new List<uint>();
    }
}
