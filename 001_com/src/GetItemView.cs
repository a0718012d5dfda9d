/*
 * Shows picked-up goods as short floating rows. SetPGoods queues goods, and Update moves one
 * queued good every 0.4 seconds into a pooled GetItemit row, which then drifts up and hides
 * itself. Rows are reused, and a new one is cloned from a hidden template only when none is free.
 * The view closes itself once the queue is empty and no row is visible. OpenView does not open the
 * view while certain other views are open, a scene is changing or CanNotOpen is set, and in those
 * cases it discards the queue.
 */
using com.game;
using com.game.consts;
using com.game.manager;
using com.game.module.map;
using com.game.module.test;
using com.game.vo;
using System.Collections.Generic;
using Com.Game.Module.Role;
using UnityEngine;
using XLua;

[Hotfix(HotfixFlag.Stateless)]
internal class GetItemView : BaseView<GetItemView>
{
    private ItemContainer item;
    private UILabel labName;

    private GameObject itemMode;
    private Queue<PCustomDataType.PGoods> items = new Queue<PCustomDataType.PGoods>();
    private List<GetItemit> itemObjs = new List<GetItemit>();

    /// <summary>
    /// Checked only by OpenView; while it is true, each open attempt discards the queued goods.
    /// </summary>
    public static bool CanNotOpen = false;

    public override string url
    {
        get
        {
            return "UI/GetItem/GetItemView.assetbundle";
        }
    }
    public override ViewLayer layerType
    {
        get
        {
            return ViewLayer.TopLayer;
        }
    }
    public override ViewType viewType
    {
        get
        {
            return ViewType.CityView;
        }
    }

    public override bool isDestroy
    {
        get
        {
            return false;
        }
    }
    protected override void Init()
    {
        // This hidden template row is what Update clones with NGUITools.AddChild, and each clone
        // starts at the template's local position.
        itemMode = FindChild("obj");
        itemMode.SetActive(false);
    }

    private float nextTime;

    public override void Update()
    {
        // During a scene change nothing is shown and the view does not close, so the queue waits
        // until the change ends.
        if (Singleton<MapMode>.Instance.IsChangingScene)
        {
            return;
        }

        bool isOpend = items.Count > 0;
        if (isOpend && Time.time > nextTime)
        {
            nextTime = Time.time + 0.4f;

            // An inactive row has finished its rise and can be reused; a new clone is made only
            // when every row is busy.
            var obj = itemObjs.Find(it => !it.gameObject.activeSelf);
            if (obj == null)
            {
                var tobj = NGUITools.AddChild(gameObject, itemMode);
                tobj.transform.localPosition = itemMode.transform.localPosition;
                obj = tobj.AddMissingComponent<GetItemit>();
                itemObjs.Add(obj);
            }
            obj.SetPGood(items.Dequeue(), itemMode.transform.localPosition);
        }

        // Keeps the view open while any row is still rising, even after the queue has emptied.
        foreach (var it in itemObjs)
        {
            if (it && it.gameObject.activeSelf)
            {
                isOpend = true;
                break;
            }
        }
        if (!isOpend)
        {
            this.CloseView();
        }
    }

    public void SetPGoods(PCustomDataType.PGoods pGood)
    {
        if (Singleton<GoodsControl>.Instance.isFirstUpdateGoodsInfo)
        {
            return;
        }
        // Drops the oldest entry before adding, so the queue never exceeds 11 goods: at 11, one is
        // removed and the new one brings it back to 11.
        if (items.Count > 10)
        {
            items.Dequeue();
        }
        items.Enqueue(pGood);

    }

    public void ClearPGoods()
    {
        items.Clear();
        foreach (var it in itemObjs)
        {
            it.gameObject.SetActive(false);
        }
    }

    public override void OpenView()
    {
        if (Singleton<com.game.module.Warehouse.WarehouseView>.Instance.IsOpened
            || Singleton<com.game.module.TurnPlate.GiftLuckyRouletteView>.Instance.IsOpened
            || Singleton<Com.Game.Module.LuckDraw.LuckDrawView>.Instance.IsOpened
            || Singleton<com.game.module.ResourceFight.ResourceFightView>.Instance.IsOpened
            || Singleton<com.game.module.loading.StartLoadingView>.Instance.IsOpened)
        {
            items.Clear();
            return;
        }

        if (CanNotOpen)
        {
            items.Clear();
            return;
        }

        if (Singleton<com.game.module.map.MapMode>.Instance.IsChangingScene)
        {
            items.Clear();
            return;
        }

        // Unlike the checks above, this one leaves the queue intact, so goods queued earlier can
        // still show on a later open.
        if (Singleton<GoodsControl>.Instance.isFirstUpdateGoodsInfo)
        {
            return;
        }

        if (IsOpened == false)
        {
            base.OpenView();
        }
    }
}
