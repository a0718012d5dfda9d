/*
 * Side panel shown on main-copy maps. It displays the map's name and description when opened. Its
 * left button collapses or expands the inner container through FunctionMenuSwitch. The battle view
 * asks it to open through TryOpen and slides it in or out through SetActive.
 */
using com.game;
using com.game.data;
using com.game.manager;
using com.game.module.battle;
using com.game.module.test;
using UnityEngine;
using XLua;

[Hotfix]
public class MainCopyBattleView : BaseView<MainCopyBattleView>, BattleViewNode
{
    private GameObject container;
    private GameObject mainContainer;

    private UILabel name;
    private UILabel desc;
    private Button btnLeft;
    /// <summary>
    /// Passed by ref so FunctionMenuSwitch can flip the open state on each click.
    /// </summary>
    private bool isOpen = true;


    protected override void Init()
    {
        mainContainer = FindChild("container");
        container = FindChild("container/container");

        name = this.FindInChild<UILabel>("container/container/name");
        desc = this.FindInChild<UILabel>("container/container/info");

        btnLeft = this.FindInChild<Button>("container/btnLeft");
        btnLeft.onClick = delegate(GameObject o)
        {
            FunctionMenuSwitch(container, ref isOpen, btnLeft);
        };
    }

    protected override void HandleAfterOpenView()
    {
        name.text = MapParser.Instance.MapVo.name;
        desc.text = MapParser.Instance.MapVo.desc;

    }
    /// <summary>
    /// Opens only on main-copy maps, closing the battle's current top view first. It returns false
    /// and does nothing otherwise.
    /// </summary>
    public bool TryOpen(BattleView battle)
    {
        if (MapParser.Instance.isMainCopy)
        {
            battle.CloseTopView(false);
            OpenView();
            return true;
        }
        return false;
    }

    /// <summary>
    /// Tweens only x, between -250 and 0, over 0.5 seconds, keeping the current y and z.
    /// </summary>
    public void SetActive(bool active)
    {
        if (active)
        {
            var localPos = mainContainer.transform.localPosition;
            TweenUtils.AddTweenPositionComponent(mainContainer, new Vector3(-250, localPos.y, localPos.z),new Vector3(0, localPos.y, localPos.z), 0.5f, true);
        }
        else
        {
            var localPos = mainContainer.transform.localPosition;
            TweenUtils.AddTweenPositionComponent(mainContainer, new Vector3(0, localPos.y, localPos.z), new Vector3(-250, localPos.y, localPos.z), 0.5f, true);
        }
    }
}
