using System;
using System.Runtime;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace com.u3d.bases.controller
{

    public delegate void DropCallBack(com.u3d.bases.display.BaseDisplay display);

    /// <summary>
    /// 动画播放完毕
    /// </summary>
    /// <param name="param"></param>
    public delegate void FloatEndCallback(float param);
}
namespace com.u3d.bases.display
{

    /// <summary>
    /// 武器挂载点枚举
    /// </summary>
    public enum WeaponParentPos
    {
        /// <summary>
        /// 配置自动判断挂载点
        /// </summary>
        AutoJudgeByMap = 0, 
        /// <summary>
        /// 手上挂载点
        /// </summary>
        onHand = 1,
        /// <summary>
        /// 背后挂载点
        /// </summary>
        OnBack = 2
    }
}
namespace com.u3d.bases.display.controler
{

    /// <summary>
    /// control 动画播放完毕
    /// </summary>
    /// <param name="controler"></param>
    [XLua.CSharpCallLua]
	[XLua.LuaCallCSharp(XLua.GenFlag.No)]
    public delegate void PlayEndCallback(BaseControler controler);
	
	
	/// <summary>
    /// control 移动完成
    /// </summary>
    /// <param name="controler"></param>
    [XLua.CSharpCallLua]
	[XLua.LuaCallCSharp(XLua.GenFlag.No)]
    public delegate void MoveEndCallback(BaseControler controler);
}
namespace com.u3d.bases.interfaces
{

    /// <summary>
    /// 可缓存对象规则
    /// </summary>
    public interface IPoolable
    {
        /// <summary>
        /// Called when the object is taken out of the pool, before it is used again; Dispose is
        /// what removes it for good.
        /// </summary>
        void getBefore();

        /// <summary>
        /// 移除
        /// </summary>
        void Dispose();
    }
}
namespace com.u3d.bases.task
{

    /// <summary>
    /// task回调
    /// </summary>
    public delegate void TaskCallback(Task task);
}
