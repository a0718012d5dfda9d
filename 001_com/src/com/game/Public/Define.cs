using System;
using System.Runtime;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace com.game.Public.Confirm
{

    public delegate void ClickCallback();
    public delegate void ClosedCallback();
}
namespace com.game.Public.Hud
{

    public enum HeadInfoItemType
    {
        TypeNormal,             // 普通类型:只显示一个字符串
        TypePetTalentHp,        // 宠物生命特性
        TypePetTalentMp,        // 宠物魔法特性
        TypePetTalentUnbeatable,// 宠物攻击特性
        MonsterAddAttr,         // 怪物增益属性
        MonsterReduAttr,        // 怪物减益属性
        MonsterCrit,            // 怪物会心属性
        Attr,                   // 增减属性 根据value增减真实颜色值
        /// <summary>
        /// Members from here on are read as fixed colour kinds, so their order matters to anything
        /// that stores the integer value.
        /// </summary>
        HP,                     // （OXFF0527）
        Crit,                   // 会心 （0X520FEB）
        Fatal,                  // 致命 （0XFC2BFF）
        ElemFire,               // 火（0XFC5700）
        ElemIce,                // 冰（0XCB550FF)
        ElemThunder,            // 雷（0XFFC400)
        Shield,                 // 护盾（0X79ED17)
        Miss,                   // miss（0XFFB8D7）
        MP,                     // 魔法值 （0X4b7fF2)
        Exp,                    // 经验值 (0x1e6fd9)
        Gold,                   // 金贝 （0xFF9900）
        /// <summary>
        /// Set far above the other members so new kinds can be appended without ever colliding with
        /// the sentinel.
        /// </summary>
        None = 9999
    }
}
namespace com.game.Public.Rules
{

    public delegate void ClosedCallback();
}
namespace com.game.Public.core
{

    public delegate void CDHandler(CDAction cdAction);
}
