/*
 * Collects integer NPC ids as public constants so callers compare against named values rather than
 * literals; the class holds no state or methods.
 */
using UnityEngine;

namespace Assets.Scripts.com.game.consts
{
    public class NpcIdConst
    {
        public const int NpcWantedTask = 20000;
        public const int Identify_Npc = 100124; //摆摊NPC
        public const int SILK_ROAD = 200003; //商队寻宝NPC
        public const int SHOP = 100115;     //商店NPC
        public const int GOLD_TASK = 100113;//金币任务NPC
        public const int EXP_TASK = 100105; //经验任务NPC
        public const int Week_TASK = 100120; //悬赏任务NPC
        public const int SWORD_KAEN = 100116; //万剑之冢
        public const int MARRY = 100002;    //婚礼NPC
        public const int CONVOY = 103002;
    }
}
