/*
 * Gathers guild limits, member-operation codes, member-type codes, an NPC id and a map position as
 * constants. The three PRAY_TYPE fields differ: they are readonly instance fields assigned 1, 2
 * and 3 in the constructor, so they exist only on a GuildConst instance and cannot be read through
 * the class name like the const members.
 */
using UnityEngine;

namespace com.game.consts
{
    class GuildConst
    {
        public readonly byte PRAY_TYPE1;
        public readonly byte PRAY_TYPE2;
        public readonly byte PRAY_TYPE3;

        public const int MAX_TRAINEE_NUM = 20;  //学徒数量 
        public const int MAX_VICE_PRESIDENT_NUM = 3;         //副会长数量
        public const int MAX_HEALTH = 100;                  //最大安定度

        public const int PER_PAGE_NUM = 10;             //每个界面里的公会条目

        public const int MIN_AUTO_CHANGE_LEVEL = 48;

        public const byte MEMBER_OPER_ASSIGN = 0;
        public const byte MEMBER_OPER_PROMOTION = 1;
        public const byte MEMBER_OPER_REDUCE = 2;
        public const byte MEMBER_OPER_KICK = 3;

        public const int MAX_DEPOT_ITEM_NUM = 48;

        public const byte GUILD_MEMBER_TYPE_GIFT = 1;
        public const byte GUILD_MEMBER_TYPE_TEAMCOPY = 2;
        public const byte GUILD_MEMBER_TYPE_MARRY = 3;

        public const int STAR_MAZE_NPCID = 100134;

        public const float GUILD_ANIMAL_POS_X = 33f;
        public const float GUILD_ANIMAL_POS_Y = 29f;
        public GuildConst()
        {
            PRAY_TYPE1 = 1;
            PRAY_TYPE2 = 2;
            PRAY_TYPE3 = 3;
        }
    }
}
