/*
 * The same three-field day record, declared separately in the module namespace.
 */
using com.game;

namespace com.game.module
{
    //这里有个坑是:类和结构体在直接赋值运算过程,要考虑值类型和引用类型的区别。
    public struct DateUtil
    {
        public uint dayIndex;
        public uint dayMin;
        public uint dayMax;

    }
}
