using System.Collections.Generic;
using com.game.module.test;
using com.game.vo;
using UnityEngine;

namespace com.game.module.battle
{
    /// <summary>
    /// The fight state the battle view shows. It tells its listeners: 1 the auto-play switch
    /// changed, 6 the half-auto switch changed, 5 goods dropped (their keys wait in GoodsQueue).
    /// The target monster's bar (MonsterType, curMonster, the rates and the shield) is read on
    /// codes 2, 4 and 7.
    /// </summary>
    public class BattleMode : BaseMode<BattleMode>
    {
        private bool isAutoSystem;

        private bool isHalfAutoSystem;

        public int MonsterType;

        public MonsterVo curMonster;

        public string MonsterName;

        public string HpString;

        public float CurrentHpRate;

        public float PreviousHpRate;

        public int LeftCount;

        public int MonsterLvl;

        public int CurShielDef;

        public int MaxShielDef;

        public Vector3 GoodsPos;

        public readonly Queue<string> GoodsQueue = new Queue<string>();

        public bool IsAutoSystem
        {
            get { return isAutoSystem; }
            set
            {
                isAutoSystem = value;
                DataUpdate(1);
            }
        }

        public bool IsHalfAutoSystem
        {
            get { return isHalfAutoSystem; }
            set
            {
                isHalfAutoSystem = value;
                DataUpdate(6);
            }
        }

        public void AddDropKey(string key)
        {
            GoodsQueue.Enqueue(key);
            DataUpdate(5);
        }
    }
}
