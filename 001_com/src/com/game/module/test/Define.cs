using System;
using System.Runtime;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace com.game.module.test
{

    //数据相关
    public delegate void DataUpateHandler(object sender, int code);

    /// <summary>
    /// Carries an extra payload alongside the sender and the update code.
    /// </summary>
    public delegate void DataUpateHandlerWithParam(object sender, int code, System.Object param);

    public interface IClear
    {
        void Clear();
    }

    /// <summary>
    /// Listener registration for data objects; a handler removed with the wrong method stays
    /// registered, because the plain and the with-param lists are kept apart.
    /// </summary>
    public interface IMode
    {
        void AddListener(DataUpateHandler handler);
        void AddListenerWithParam(DataUpateHandlerWithParam handler);
        void RemoveListener(DataUpateHandler handler);
        void RemoveListenerWithParam(DataUpateHandlerWithParam handler);
    }

    public delegate void OpenViewDelegate();

    public delegate void OpenViewGuideDelegate();
    public interface IView
    {
        UnityEngine.GameObject gameObject { get; set; }
        UnityEngine.Transform transform { get; }
        ViewLayer layerType { get; }
        int panelID { get; }

        bool IsFullUI { get; }
        bool IsOpened { get; }
        bool IsCloseCantrol { get; }
        string url { get; }
        void CloseView();
        void OpenView();

        void Update();
        void RegisterUpdateHandler();
        void DataUpdated(object sender, int code);
        void CancelUpdateHandler();
        void OnReConnect();
        void Clear();
        void Destroy();
        void DestoryHelp();
    }

    /// <summary>
    /// Value 2 is skipped, so code that maps these to array indices cannot assume the values are
    /// contiguous.
    /// </summary>
    public enum ViewType
    {
        NormalView = 0,
        BattleView = 1,
        CityView = 3,
    }

    /// <summary>
    /// 界面层级
    /// </summary>
    public enum ViewLayer
    {
        /// <summary>
        /// 基础层。
        /// 说明：战斗状态、非战斗状态、全屏UI都显示出来. 
        /// 用途：主城界面、3D界面等。
        /// </summary>
        BaseLayer = 0,
        /// <summary>
        /// 低层。
        /// 说明：战斗状态、非战斗状态下都显示出来, 全屏UI不显示。
        /// 用途：主城显示的界面，如任务界面
        /// </summary> 
        LowLayer = 1,
        /// <summary>
        /// 中层。
        /// 说明：战斗状态不显示，非战斗状态、全屏UI显示出来
        /// 用途：功能界面
        /// </summary>
        MiddleLayer = 2,
        /// <summary>
        /// 高层。
        /// 说明：战斗状态显示，非战斗状态、全屏UI显示出来
        /// 用途：功能界面
        /// </summary>
        HighLayer = 3,
        /// <summary>
        /// 顶层。
        /// 说明：战斗状态显示，非战斗状态、全屏UI显示出来
        /// 用途：功能界面
        /// </summary>
        TopLayer = 4,


        /// <summary>
        /// Above TopLayer so it draws over every normal layer; the numeric order of these members
        /// is the draw order.
        /// </summary>
        TopUILabyer = 5,

        /// <summary>
        /// Highest value, used for a view that belongs to no layer; keep it after every real layer.
        /// </summary>
        NoneLayer = 6
    }
}
