/*
 * Holds a string id and a name, so id is text rather than a number.
 */
using System;
using XLua;

namespace com.game.data
{
    [Hotfix]
    [Serializable]
    public class SysFunVo
    {
        public string id;  // ID
        public string name;  // 名称
    }
}
