/*
 * Confirmation popup for unbinding one piece of equipment. The caller passes the goods to
 * OpenView. After opening, the view shows a prompt with the equipment's coloured name and a count
 * of goods 100019 held against the one needed. Confirm sends the request through
 * SmeltUnbindControl only if at least one is in the bag; otherwise it opens the guide to getting
 * that goods. While registered, GoodsMode updates refresh the count, and the control closes the
 * view on a successful reply.
 */
using XLua;
using com.game.module.test;
 using com.game;
using com.game.Public.Message;
using UnityEngine;
using com.game.vo;
using com.game.data;
using com.game.consts;
using Assets.Scripts.com.game.module.Role.Goods;
using Com.Game.Module.Role;

namespace Assets.Scripts.com.game.module.Equip
{
public class SmeltUnbindView : BaseView<SmeltUnbindView>
{
    private UILabel lab_tip;
    private UILabel lab_count;
    private ItemContainer item;
    /// <summary>
    /// The equipment being unbound; it stays null until OpenView, and while it is null the confirm
    /// button does nothing.
    /// </summary>
    private PCustomDataType.PGoods pg;
    private int itemCount;
    /// <summary>
    /// Holds the last accepted click time plus 0.5 seconds, and is used to throttle repeat sends.
    /// </summary>
    private float buttonTime;

    [Hotfix]
    public SmeltUnbindView()
    {

    }
    [Hotfix]
    public override string url
    {
        get
        {
            return "UI/Equip/SmeltUnbindView.assetbundle";
        }
    }

    [Hotfix]
    public override bool isDestroy
    {
        get
        {
            return true;
        }
    }

    [Hotfix]
    public override ViewLayer layerType
    {
        get
        {
            return ViewLayer.MiddleLayer;
        }
    }

    [Hotfix]
    protected override void Init()
    {
        lab_tip = this.FindInChild<UILabel>("tanchuang1/tip");
        lab_count = this.FindInChild<UILabel>("item/count");

        item = NGUITools.AddMissingComponent<ItemContainer>(FindChild("item")).initContainer();
        this.FindInChild<Button>("tanchuang1/btn_queding").onClick = delegate
        {
            if (pg != null)
            {
                // The bag is checked again at click time, so a count shown earlier cannot let a
                // send through with none held.
                if (Singleton<GoodsMode>.Instance.getGoodsCountInBag(100019u, -1) >= 1)
                {
                    // Because half a second is added when a click is stored, the next click needs
                    // a full second. For example, a click at 10.0 stores 10.5, and the next send
                    // is allowed only once Time.time exceeds 11.0.
                    if(Time.time - buttonTime > 0.5f)
                    {
                        buttonTime = Time.time + 0.5f;
                        // GoodsConst.GetGoodsRepos supplies the storage location sent with the
                        // goods id.
                        Singleton<SmeltUnbindControl>.Instance.Send_14_50(GoodsConst.GetGoodsRepos(pg), pg.id);
                    }
                    
                }
                else
                {
                    Singleton<GoodsGuideToGetView>.Instance.OpenTheView(100019u);
                }
            }
        };
        this.FindInChild<Button>("tanchuang1/btn_quxiao").onClick = delegate
        {
            CloseView();
        };
        this.FindInChild<Button>("tanchuang1/btn_close").onClick = delegate
        {
            CloseView();
        };
    }
    [Hotfix]
    public void OpenView(PCustomDataType.PGoods goods)
    {
        // The goods are stored first because HandleAfterOpenView and the confirm button both read
        // pg.
        pg = goods;
        base.OpenView();
    }
    [Hotfix]
    protected override void HandleAfterOpenView()
    {
        itemCount = Singleton<GoodsMode>.Instance.getGoodsCountInBag(100019u, -1);
        // The inner format wraps the equipment name in its colour's format string, and the
        // localized prompt then takes that coloured name.
        lab_tip.text =string.Format( LanguageManager.GetWord("SmeltUnbindView_100") , string.Format(GoodsConst.ConvertColorFormat(VoUtils.GetEquiptVo(pg).color, true), VoUtils.GetEquipNameShow(pg)));
        // The colour tag depends on whether at least one is held; for example, holding 0 gives
        // "[FF0001]0/1" and holding 3 gives "[09C600]3/1".
        lab_count.text = (itemCount >= 1 ? "[09C600]" : "[FF0001]") + itemCount + "/" + 1;
        item.setGoods(100019u, 0);
        item.updateGoodsSprite(true);
    }
    [Hotfix]
    public override void RegisterUpdateHandler()
    {
        Singleton<GoodsMode>.Instance.dataUpdated += GoodsModeDataUpdated;
    }
    [Hotfix]
    public override void CancelUpdateHandler()
    {
        Singleton<GoodsMode>.Instance.dataUpdated -= GoodsModeDataUpdated;
    }
    [Hotfix]
    public void GoodsModeDataUpdated(object sender, int code)
    {
        // Only goods updates change the displayed count; other GoodsMode codes are ignored.
        if (code == Singleton<GoodsMode>.Instance.UPDATE_GOODS)
        {
            itemCount = Singleton<GoodsMode>.Instance.getGoodsCountInBag(100019u, -1);
            lab_count.text = (itemCount >= 1 ? "[09C600]" : "[FF0001]") + itemCount + "/" + 1;
        }
    }
}
}
