/*
 * Keeps the latest leveling ground message and an end timestamp derived from it, then notifies
 * listeners with code 1.
 */
using com.game.module.SystemData;
using Proto;
using UnityEngine;

namespace Com.Game.Module.LevelingPlace
{
    public class LevelingPlaceMode : com.game.module.test.BaseMode<LevelingPlaceMode>
    {
        public readonly int UPDATE_CODE_LEVEL = 1;

        public DungeonTrainDungeonMsg_8_62 Levelmsg;

        public static int EndTimestamp;

        public void UpdateLevelmsg(DungeonTrainDungeonMsg_8_62 msg)
        {
            Levelmsg = msg;
            // msg.time is added to the current server timestamp, so time 600 at timestamp 1000
            // gives 1600. The field is static, so it can be read without the instance.
            EndTimestamp = msg.time + ServerTime.Instance.Timestamp;
            Debug.Log("练级场数据更新");
            DataUpdate(UPDATE_CODE_LEVEL);
        }
    }
}
