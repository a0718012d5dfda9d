/*
 * Side panel for limit-time challenge battles. BattleView calls TryOpen, which closes the battle's
 * top view and opens this panel only when the current map is flagged as a limit-time challenge.
 * Init binds the widgets and the collapse button once. HandleAfterOpenView fills in the map name,
 * its fight capacity text and one reward slot from the SysUnlimitedChallenge record for the
 * current map. SetActive slides the main container in from x = -250, or back out to it, over 0.5
 * seconds.
 */
using com.game;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.battle;
using com.game.module.test;
using Com.Game.Module.ClimbTower;
using com.game.vo;
using UnityEngine;
using XLua;

[Hotfix(HotfixFlag.Stateless)]
public class LimitTimeChallengeBattleView : BaseView<LimitTimeChallengeBattleView>, BattleViewNode, IView
{
    private UILabel lab_tier;

    private UILabel lab_point;

    private Button btnLeft;

    private UIScrollView items;

    private UIGrid grid;

    private ItemContainer item;

    private GameObject mainContainer;

    private GameObject container;

    private bool isOpen = true;

    public override ViewLayer layerType
    {
        get
        {
            return ViewLayer.NoneLayer;
        }
    }
    public bool TryOpen(BattleView battle)
    {
        if (com.game.MapParser.Instance.isLimitTimeChallenge)
        {
            battle.CloseTopView(false);
            base.OpenView();
            return true;
        }
        return false;
    }

    public void SetActive(bool active)
    {
        if (active)
        {
            Vector3 localPosition = this.mainContainer.transform.localPosition;
            TweenUtils.AddTweenPositionComponent(this.mainContainer, new Vector3(-250f, localPosition.y, localPosition.z), new Vector3(0f, localPosition.y, localPosition.z), 0.5f, true);
        }
        else
        {
            Vector3 localPosition = this.mainContainer.transform.localPosition;
            TweenUtils.AddTweenPositionComponent(this.mainContainer, new Vector3(0f, localPosition.y, localPosition.z), new Vector3(-250f, localPosition.y, localPosition.z), 0.5f, true);
        }
    }

    protected override void Init()
    {
        this.mainContainer = base.FindChild("container");
        this.container = base.FindChild("container/container");
        this.btnLeft = base.FindInChild<Button>("container/btnLeft");
        // isOpen is passed by ref so FunctionMenuSwitch can update this view's expanded state when
        // the button toggles the inner container.
        this.btnLeft.onClick = delegate (GameObject o)
        {
            FunctionMenuSwitch(this.container, ref this.isOpen, this.btnLeft);
        };
        this.lab_tier = base.FindInChild<UILabel>("container/container/tier");
        this.lab_tier.text = string.Empty;
        this.lab_point = base.FindInChild<UILabel>("container/container/point");
        this.lab_point.text = string.Empty;
        this.items = base.FindInChild<UIScrollView>("container/container/items");
        this.grid = base.FindInChild<UIGrid>("container/container/items/Grid");
        // Resets the scroll view whenever the grid lays out again, so the content returns to its
        // start position.
        this.grid.onReposition = new UIGrid.OnReposition(this.items.ResetPosition);
        // Grid child 0 becomes the single reward slot, and it stays hidden until
        // HandleAfterOpenView fills it.
        this.item = base.FindChild("container/container/items/Grid/0").AddComponent<ItemContainer>().initContainer();
        this.item.SetActive(false);
    }

    protected override void HandleAfterOpenView()
    {
        this.lab_tier.text = com.game.MapParser.Instance.MapVo.name;
        this.lab_point.text = string.Format(LanguageManager.GetWord("ClimbTowerBattleView_100"), com.game.MapParser.Instance.MapVo.fight_capacity);
        SysThroughVo tower = BaseDataMgr.instance.GetTower(Singleton<ClimbTowerMode>.Instance.MapId);
        // Hides every grid child, including the reward slot, so only the slot shown again below is
        // visible.
        for (int i = 0; i < this.grid.transform.childCount; i++)
        {
            this.grid.transform.GetChild(i).gameObject.SetActive(false);
        }
        SysUnlimitedChallenge sysUnlimitedChallenge = BaseDataMgr.instance.GetDataListByType<SysUnlimitedChallenge>().Find((SysUnlimitedChallenge o) => o.map == com.game.MapParser.Instance.MapId);
        // With more than one reward row, the row is chosen by job: job 1 reads reward[0] and job 2
        // reads reward[1]. Each row is read as goods id, then count. With a single row, every job
        // gets reward[0].
        if (sysUnlimitedChallenge.reward.Length > 1)
        {
            this.item.setGoods(sysUnlimitedChallenge.reward[MeVo.instance.job - 1][0], 0u, true, 0);
            this.item.setItemCount((uint)sysUnlimitedChallenge.reward[MeVo.instance.job - 1][1], true, false);
        }
        else
        {
            this.item.setGoods(sysUnlimitedChallenge.reward[0][0], 0u, true, 0);
            this.item.setItemCount(sysUnlimitedChallenge.reward[0][1], true, false);
        }
        this.item.updateGoodsSprite(true);
        this.item.SetActive(true);
    }
}
