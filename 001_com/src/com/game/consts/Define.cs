using System;
using System.Runtime;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace com.game.consts
{

    /// <summary>
    /// Values are explicit and may be sent by the server or stored in config, so existing numbers
    /// must not change.
    /// </summary>
    public enum ItemType
    {
        BaseGoods = 0,// 基础物品
        Equip = 1,// 基础装备
        Trump = 2,//  拥有强化属性的装备（如器灵）
        PowerGoods = 3,// 拥有强化属性（如wing）
        Wardrobe = 4,// 大装备
        Medal = 5,// 奖牌
    }

    public enum SkillType
    {
        RoleSkill = 1,
        PetSkill = 2,
        MonsterSkill = 3,
        SPE_Skill = 4,
        GUILD_SKILL = 5,
        EQUIPT_SKILL = 6,
    }
}
