/*
 * Integer codes for monster kinds, with values 2 to 10, compared against a monster's type
 * elsewhere.
 */
using UnityEngine;

namespace com.u3d.bases.consts
{
    public class MonsterType
    {
        public const int NOAI_MONSTER = 2;
        public const int TRANSPARENT_MONSTER = 3;//副本中使用的隐形怪
        public const int TRANSPARENT_MONSTER_ATT = 4;//副本中使用的隐形攻击怪
        public const int RUN_MONSTER = 5;//飞行怪
        public const int RUN_TO_POINT_MONSTER = 6;//成长怪
        public const int RUN_SUPER_MONSTER = 7;
        public const int COLLECTION_MONSTER = 8;//采集怪物
        public const int CIRCLE_SHOOTER = 9;// 跟随旋转怪
        public const int COLLECTION_MONSTER_MISSION = 10;// 采集怪物({"dropid":1,"count":1,"monsterid":101})类型 这种怪物需要对应道具dropid  任务有采集要求时出现
    }

}
