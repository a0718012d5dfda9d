using System;
using UnityEngine;
using Com.Game.Module.Manager;
using com.game.data;

/// <summary>
/// Call SetData before any refresh, since Init and UpdateView read vo without a null check.
/// </summary>
class TypeItem : MonoBehaviour
{
    /// <summary>
    /// 数据
    /// </summary>
    public SysExchangeCrystalTypeVo vo;

    /// <summary>
    /// 图标
    /// </summary>
    private UISprite icon;
    /// <summary>
    /// 左文本
    /// </summary>
    UILabel label1;
    /// <summary>
    /// 右文本
    /// </summary>
    UILabel label2;

    /// <summary>
    /// 是否已经初始化
    /// </summary>
    bool isInited = false;

    /// <summary>
    /// 初始化
    /// </summary>
    void Init()
    {
        // Lookups run once; every later refresh reuses the cached widgets.
        if (isInited)
        {
            return;
        }
        isInited = true;

        icon = NGUITools.FindInChild<UISprite>(gameObject, "item/icon");
        label1 = NGUITools.FindInChild<UILabel>(gameObject, "select/label");
        label2 = NGUITools.FindInChild<UILabel>(gameObject, "bg/label");

        // The atlas is chosen only on the first call, from the vo present then; a later SetData
        // with an icon from a different atlas keeps the old atlas while the sprite name changes.
        icon.atlas = ItemManager.Instance.GetAtlasFromeIconId(vo.icon);
    }

    /// <summary>
    /// 刷新数据
    /// </summary>
    void UpdateView()
    {
        Init();
        icon.spriteName = vo.icon.ToString();

        String name = vo.name;

        // Both labels show the same name, one under "select" and one under "bg".
        label2.text = name;
        label1.text = name;
    }

    /// <summary>
    /// 设置数据
    /// </summary>
    /// <param name="vo"></param>
    public void SetData(SysExchangeCrystalTypeVo vo)
    {
        this.vo = vo;

        UpdateView();
    }
}
