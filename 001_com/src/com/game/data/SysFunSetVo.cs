/*
 * Pairs a mapType with a funs string, and has no unikey field.
 */
using System;
using XLua;

namespace com.game.data
{
    [Hotfix]
    [Serializable]
    public class SysFunSetVo
    {
        public int mapType;
        public string funs;
    }
}
