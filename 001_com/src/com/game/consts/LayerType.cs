/*
 * Names the Default and Mode layers as string constants.
 */
using System;

namespace com.game.consts
{
    public class LayerType
    {
        public const String Default = "Default";
        //Unity会自动创建主摄像机，Mode用于绘制全屏模式（遮罩)
        public const String Mode = "Mode";
    }
}
