/*
 * Shows a pop-up for an advancement described by an AdvancetipsMode: its name, a fight value, up
 * to two reward item slots and a model the user can spin. OpenView stores the mode and creates the
 * slot list. Init then wires the controls and adds the two slots. HandleAfterOpenView fills the
 * labels and rewards, starts the asynchronous model load and arms a 15-second timer. Every
 * dismissal goes through OnUseClick, which claims the reward before closing. Closing disposes any
 * loaded model.
 */
using System.Collections.Generic;
using UnityEngine;
using XLua;
using com.game.module.test;
using com.u3d.bases.display;

[Hotfix(HotfixFlag.Stateless)]
public class AdvancetipsView : BaseView<AdvancetipsView>
{
    /// <summary>
    /// The kind of advancement a tip refers to; AdvancewishvaluetipsView uses it to pick which view
    /// its use button opens.
    /// </summary>
    public enum Tipstype
    {
        Wing = 0,
        Mount = 1,
        Trump = 2,
        Guard = 3,
        ShenBing = 4,
        Dancer = 5,
        Spellbook = 6,
    }

    Button btn_use;
    UILabel zhanlizhi;
    UILabel name;
    GameObject jl1;
    GameObject jl2;
    SpinWithMouse modelSpin;
    GameObject modelContainer;
    uint m_DataId;
    /// <summary>
    /// Reward slots in display order, jl1 then jl2; reward row i is drawn into slot i.
    /// </summary>
    private List<GameObject> adjianglis;
    int nowwingid;
    AdvancetipsMode advancetipsMode;
    private BaseDisplay display;
    private GameObject objJiangli;
    /// <summary>
    /// Set once the reward has been claimed through OnUseClick, so the 15-second timer does not
    /// claim it a second time.
    /// </summary>
    private bool IsOK;

    public override bool isDestroy
    {
        get { return true; }
    }

    public override string url
    {
        get
        {
            return "UI/Tips/WingTips/AdvancetipsView.assetbundle"; ;
        }
    }

    public override ViewLayer layerType
    {
        get { return ViewLayer.TopLayer; }
    }

    /// <summary>
    /// 显示很多信息的界面
    /// </summary>
    public void OpenView(AdvancetipsMode advancetipsMode)
    {
        this.advancetipsMode = advancetipsMode;
        // The list must exist before Init runs, because Init adds the two reward slots to it.
        adjianglis = new List<GameObject>();
        // If the equipment choice view is already showing, it is refreshed before this pop-up
        // opens on top of it.
        if (Singleton<ChoiceequipView>.Instance.IsOpened)
        {
            Singleton<ChoiceequipView>.Instance.Update();
        }
        base.OpenView();
    }

    protected override void Init()
    {
        FindInChild<UIWidgetContainer>("mask").onClick = OnUseClick;
        btn_use = FindInChild<Button>("use");
        btn_use.onClick = OnUseClick;
        zhanlizhi = FindInChild<UILabel>("fightvalue");

        objJiangli = FindChild("jiangli");
        jl1 = FindChild("jiangli/1");
        jl2 = FindChild("jiangli/2");
        adjianglis.Add(jl1);
        adjianglis.Add(jl2);

        name = FindInChild<UILabel>("touxiang/name");
        modelSpin = FindInChild<SpinWithMouse>("touxiang");
        modelContainer = FindChild("modelContainer");
    }

    protected override void HandleAfterOpenView()
    {
        //名字
        name.text = advancetipsMode.AdvanceName();
        //战力
        zhanlizhi.text = advancetipsMode.GetZhanli().ToString();
        //奖励
        int[][] rewards = advancetipsMode.Rewards();
        // The reward area is hidden when the mode returns no reward rows.
        objJiangli.SetActive(rewards.Length > 0);
        for (int i = 0; i < rewards.Length; i++)
        {
            // Each reward row holds the item id at [0] and the count at [1], which is written
            // straight into the slot's number label.
            int[] reward = rewards[i];
            ItemContainer item = NGUITools.AddMissingComponent<ItemContainer>(adjianglis[i]);
            item.initContainer();
            item.setGoods((uint)reward[0], 0, true, 0);
            item.labelNumber.text = reward[1].ToString();
            item.SetBind(0);
            item.updateGoodsSprite(true);
        }
        //模型 <BaseDisplay>
        if (display != null)
        {
            display.Dispose();
            display = null;
        }

        advancetipsMode.LoadMode(LoadModelComplete);
        // After 15 seconds, if nothing has claimed the reward yet, the view claims it and closes
        // itself as if the use button had been pressed.
        vp_Timer.In(15.0f, () =>
        {
            if (IsOK == false)
            {
                this.OnUseClick(null);
            }
        }, null);
    }

    void LoadModelComplete(BaseDisplay go)
    {
        // The load can finish after the view has closed; the new model is disposed at once so it
        // is not left unparented.
        if (!IsOpened)
        {
            go.Dispose();
            return;
        }

        this.display = go;
        modelSpin.target = display.GoBase.transform;
        modelSpin.speed = 3f;
        // This second assignment replaces the first, so the spin acts on the model's first child
        // rather than on its root.
        modelSpin.target = display.GoBase.transform.GetChild(0);
        modelSpin.speed = 3f;

        display.GoBase.transform.parent = modelContainer.transform;
        NGUITools.SetLayer(display.GoBase, LayerMask.NameToLayer("TopUI"));
        Animation aa = display.GoBase.GetComponentInChildren<Animation>();

        // Default placement; a spellbook model that has an Animation sits higher and plays its
        // "show" clip if it has one.
        modelContainer.transform.localPosition = new Vector3(-113, -120, 0);
        //法宝位置不一样
        if (aa != null && display is SpellbookDisplay)
        {
            modelContainer.transform.localPosition = new Vector3(-113, -70, 0);
            foreach (AnimationState state in aa)
            {
                if (state.name == "show")
                {
                    aa.Play("show");
                }
            }
        }
    }

    void OnUseClick(GameObject obj)
    {
        // Both the mask and the use button route here, so any manual dismissal claims the reward.
        advancetipsMode.GetReward();
        IsOK = true;
        CloseView();
    }

    protected override void HandleBeforeCloseView()
    {
        if (display != null)
        {
            display.Dispose();
            display = null;
        }
    }

}
