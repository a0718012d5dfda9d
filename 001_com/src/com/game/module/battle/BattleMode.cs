using System.Collections.Generic;
using com.game.module.test;
using com.game.vo;
using UnityEngine;

namespace com.game.module.battle
{
    /// <summary>
    /// The fight state the battle view shows. It tells its listeners: 1 the auto-play switch
    /// changed, 6 the half-auto switch changed, 5 goods dropped (their keys wait in GoodsQueue).
    /// The target monster (SetTarget: its kind, name, level, bars and shield) is told on code 2,
    /// its death on 4 and its shield on 7.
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

        /// <summary>
        /// The monster the hero hits, after a hit that took it from previousHp: its row's kind (3 a boss), its name
        /// and level, and its hp as the bars of its row (hp_count): the bars left, the rate of the one it is on
        /// after and before the hit, the numbers.
        /// </summary>
        public void SetTarget(MonsterVo monster, ulong previousHp)
        {
            curMonster = monster;
            MonsterType = monster.MonsterVO.type;
            MonsterName = monster.Name;
            MonsterLvl = monster.Level;
            CurShielDef = monster.CurSheldDef;
            MaxShielDef = monster.MaxShielDef;
            ulong perBar = (ulong) Mathf.Max(1, Mathf.CeilToInt((float) monster.Hp / Mathf.Max(1, monster.MonsterVO.hp_count)));
            LeftCount = (int) ((monster.CurHp + perBar - 1) / perBar);
            CurrentHpRate = BarRate(monster.CurHp, perBar);
            PreviousHpRate = BarRate(previousHp, perBar);
            HpString = monster.CurHp + "/" + monster.Hp;
            DataUpdate(monster.CurHp == 0 ? 4 : 2);
        }

        // How full the bar that hp is on is: a bar's worth left shows it full.
        private static float BarRate(ulong hp, ulong perBar)
        {
            ulong rest = hp % perBar;
            return hp != 0 && rest == 0 ? 1f : (float) rest / perBar;
        }

        /// <summary>A monster's shield changed (4_51): the target's is shown.</summary>
        public void UpdateShield(MonsterVo monster)
        {
            if (monster != curMonster)
            {
                return;
            }
            CurShielDef = monster.CurSheldDef;
            MaxShielDef = monster.MaxShielDef;
            DataUpdate(7);
        }

        public void AddDropKey(string key)
        {
            GoodsQueue.Enqueue(key);
            DataUpdate(5);
        }
    }
}
