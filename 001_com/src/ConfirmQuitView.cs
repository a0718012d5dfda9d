/*
 * Shows a top-layer popup that asks the player to confirm quitting, with a message from the
 * caller, the current liveness value and an off-hook count. Callers go through OpenView, which
 * stores the text and callback before the base class opens the view. HandleAfterOpenView then
 * fills the labels. Confirming spends goods 100242 and then runs the callback, while cancel and
 * close just close the view.
 */
using Com.Game.Module.OffHook;
using Com.Game.Module.Role;
using com.game.module.Experience;
using com.game.module.test;
using PCustomDataType;
using UnityEngine;
using XLua;

[Hotfix(HotfixFlag.Stateless)]
public class ConfirmQuitView : BaseView<ConfirmQuitView>
{
    public override string url
    {
        get
        {
            return "UI/Confirm/ConfirmQuitView.assetbundle";
        }
    }

    public override ViewLayer layerType
    {
        get
        {
            return ViewLayer.TopUILabyer;
        }
    }

    protected override void Init()
    {
        this.lab_desc = this.FindInChild<UILabel>("tanchuang1/tip");
        this.lab_live = this.FindInChild<UILabel>("tanchuang1/tip1");
        this.lab_onHook = this.FindInChild<UILabel>("tanchuang1/tip2");
        this.btn_quit = this.FindInChild<Button>("tanchuang1/btn_queding");
        this.btn_quit.onClick = delegate (GameObject o)
        {
            // useItem is the off-hook max use count set on open, so zero skips spending any goods.
            if (this.useItem != 0)
            {
                // The bag record supplies the item's id, which UseGoodsMany takes along with the
                // count.
                PGoods pgoodsByGoodsId = Singleton<GoodsMode>.Instance.GetPGoodsByGoodsId(100242U);
                Singleton<GoodsControl>.Instance.UseGoodsMany(pgoodsByGoodsId.id, (ushort)this.useItem);
            }
            // The callback runs after the use request, and this handler does not close the view
            // itself.
            this.callback();
        };
        this.btn_cancel = this.FindInChild<Button>("tanchuang1/btn_quxiao");
        this.btn_close = this.FindInChild<Button>("tanchuang1/btn_close");
        // The chained assignment gives cancel and close the same handler.
        this.btn_cancel.onClick = (this.btn_close.onClick = delegate (GameObject o)
        {
            this.CloseView();
        });
    }

    protected override void HandleAfterOpenView()
    {
        uint goodsCountInBag = (uint)Singleton<GoodsMode>.Instance.getGoodsCountInBag(100242U, -1);
        this.maxUse = (int)Singleton<OffHookMode>.Instance.GetMaxUseCount();
        // Both numbers come from maxUse, so a max of 3 shows as "3/3".
        this.useItem = this.maxUse;
        this.lab_desc.text = this.desc;
        this.lab_live.text = LanguageManager.GetWord("ConfirmQuit_100") + Singleton<ExperienceMode>.Instance.CurLivenessValue;
        this.lab_onHook.text = string.Concat(new object[]
        {
            LanguageManager.GetWord("ConfirmQuit_200"),
            this.maxUse,
            "/",
            this.useItem
        });
    }

    public void OpenView(string desc, Callback callback)
    {
        // These must be set before base.OpenView, because HandleAfterOpenView reads desc.
        this.callback = callback;
        this.desc = desc;
        base.OpenView();
    }

    private UILabel lab_desc;
    private UILabel lab_live;
    private UILabel lab_onHook;
    private string desc;
    private int maxUse;
    private int useItem;
    private Button btn_quit;
    private Button btn_cancel;
    private Button btn_close;
    private Callback callback;
}
