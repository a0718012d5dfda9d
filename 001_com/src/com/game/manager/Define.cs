using System;
using System.Runtime;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace com.game.manager
{

    /// <summary>
    /// Init, Loading and Loaded are ordered from zero; appending new states at the end keeps stored
    /// values valid.
    /// </summary>
    public enum DownLoadState
    {
        Init = 0,
        Loading,
        Loaded,
        Stored,
        LoadFailure,
        StoreFailure,
        Cached
    }


    /// <summary>
    /// 批量加载完成回掉.
    /// </summary>
    public delegate void BatchLoadCallback();

    /// <summary>
    /// 加载Object，LoadAsset 完成回调
    /// </summary>
    /// <param name="obj">加载后的object.</param>
    [XLua.CSharpCallLua]
    public delegate void LoadAssetFinish<T>(T obj) where T : UnityEngine.Object;

    /// <summary>
    /// LoadAssetBundle完成回调,AssetBundleLoader中FinshCall回调
    /// </summary>
    /// <param name="obj">加载后的object.</param>
    [XLua.CSharpCallLua]
    public delegate void LoadAssetBundleFinish(AssetBundleLoader obj);

    /// <summary>
    /// 加载Object，LoadAssets 完成回调
    /// </summary>
    /// <param name="objList">加载后的object.</param>
    [XLua.CSharpCallLua]
    public delegate void LoadAssetsFinish<T>(List<T> objList) where T : UnityEngine.Object;

    [XLua.CSharpCallLua]
    public delegate void LoadSceneCallBack(string param);


}
