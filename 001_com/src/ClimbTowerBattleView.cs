/*
 * Shows a battle-side panel for tower climbing with the map name, a formatted fight capacity and a
 * grid of reward icons. Init looks up the child widgets once and hides the template slot.
 * HandleAfterOpenView refills the grid each time the view opens, reusing slots by their names: "0"
 * for a medal and "1".."n" for the tower's show items. The battle view calls TryOpen to let this
 * panel take its place on climb tower maps. SetActive slides the whole panel in or out.
 */
using System.Collections.Generic;
using com.game;
using com.game.data;
using com.game.manager;
using com.game.module.battle;
using com.game.module.test;
using com.game.vo;
using Com.Game.Module.ClimbTower;
using UnityEngine;
using XLua;

[Hotfix(HotfixFlag.Stateless)]
public class ClimbTowerBattleView : BaseView<ClimbTowerBattleView>, BattleViewNode, IView
{
	private UILabel lab_tier;

	private UILabel lab_point;

	private Button btnLeft;

	private UIScrollView items;

	private UIGrid grid;

	private ItemContainer item;

	private GameObject mainContainer;

	private GameObject container;

	private List<SysThroughVo> towerList;

	private bool isOpen = true;

	public override ViewLayer layerType
	{
		get
		{
			return ViewLayer.NoneLayer;
		}
	}

	protected override void Init()
	{
		// mainContainer is the root that SetActive slides; container is the inner panel that the
		// left button folds open or shut.
		mainContainer = FindChild("container");
		container = FindChild("container/container");
		btnLeft = this.FindInChild<Button>("container/btnLeft");
		// isOpen is passed by ref so the open or shut state survives between clicks;
		// OnClickBtnLeft performs the same toggle.
		btnLeft.onClick = delegate
		{
			FunctionMenuSwitch(container, ref isOpen, btnLeft);
		};
		lab_tier = this.FindInChild<UILabel>("container/container/tier");
		lab_tier.text = string.Empty;
		lab_point = this.FindInChild<UILabel>("container/container/point");
		lab_point.text = string.Empty;
		items = this.FindInChild<UIScrollView>("container/container/items");
		grid = this.FindInChild<UIGrid>("container/container/items/Grid");
		// Each time the grid repositions, the scroll view resets so the rebuilt list starts at its
		// origin.
		grid.onReposition = items.ResetPosition;
		// Child "0" is both the template cloned for numbered slots and the medal slot, so it stays
		// hidden until a matching medal fills it.
		item = FindChild("container/container/items/Grid/0").AddComponent<ItemContainer>().initContainer();
		item.SetActive(false);
		towerList = BaseDataMgr.instance.GetTowerList();
	}

	protected override void HandleAfterOpenView()
	{
		lab_tier.text = MapParser.Instance.MapVo.name;
		lab_point.text = string.Format(LanguageManager.GetWord("ClimbTowerBattleView_100"), MapParser.Instance.MapVo.fight_capacity);
		SysThroughVo tower = BaseDataMgr.instance.GetTower(Singleton<ClimbTowerMode>.Instance.MapId);
		// Every slot is hidden first so that rewards from an earlier, longer list don't stay
		// visible; only the slots filled below are shown again.
		for (int j = 0; j < grid.transform.childCount; j++)
		{
			grid.transform.GetChild(j).gameObject.SetActive(false);
		}
		Dictionary<uint, object> dicByType = BaseDataMgr.instance.GetDicByType<SysMedal>();
		// The first medal whose through equals the current map id fills slot "0", and the break
		// stops the search. With no match, slot "0" stays hidden.
		foreach (KeyValuePair<uint, object> entry in dicByType)
		{
			SysMedal sysMedal = entry.Value as SysMedal;
			if (sysMedal.through == (long)Singleton<ClimbTowerMode>.Instance.MapId)
			{
				ItemContainer itemContainer2 = NGUITools.FindInChild<ItemContainer>(grid.gameObject, 0.ToString());
				itemContainer2.setGoods(sysMedal.unikey, 0u, true);
				itemContainer2.setItemCount((uint)sysMedal.star, false, true);
				itemContainer2.SetBind(0);
				itemContainer2.SetTipsStyle(1);
				itemContainer2.updateGoodsSprite(true);
				itemContainer2.labelNumber.transform.localPosition = new Vector3(21f, -5f, 0f);
				itemContainer2.labelNumber.effectColor = new Color(0.757f, 0.353f, 0.039f);
				itemContainer2.SetActive(true);
				break;
			}
		}
		// The row is chosen by job minus one, so job 1 reads row 0. Each entry is a goods id at
		// [0] and a count at [1]; for example, [[101,5],[102,1]] fills slots "1" and "2".
		for (int i = 0; i < tower.show_item[MeVo.instance.job - 1].Length; i++)
		{
			ItemContainer itemContainer = NGUITools.FindInChild<ItemContainer>(grid.gameObject, (i + 1).ToString());
			// A slot is cloned from the template only when no child has that name, so repeated
			// opens reuse earlier clones.
			if (itemContainer == null)
			{
				itemContainer = NGUITools.AddChild<ItemContainer>(grid.gameObject, item).initContainer();
				itemContainer.name = (i + 1).ToString();
			}
			itemContainer.setGoods(tower.show_item[MeVo.instance.job - 1][i][0], 0u, true);
			itemContainer.setItemCount(tower.show_item[MeVo.instance.job - 1][i][1]);
			itemContainer.labelNumber.transform.localPosition = new Vector3(30f, -17f, 0f);
			itemContainer.updateGoodsSprite(true);
			itemContainer.SetActive(true);
		}
		// Repositioning after every slot is set also fires onReposition, which resets the scroll.
		grid.Reposition();
	}

	public bool TryOpen(BattleView battle)
	{
		// The view takes over only on climb tower maps; false lets the caller try another node.
		if (MapParser.Instance.isClimbTower)
		{
			battle.CloseTopView();
			OpenView();
			return true;
		}
		return false;
	}

	public void SetActive(bool active)
	{
		// Only x is tweened, between -250 and 0, and y and z are kept. Showing slides from -250 to
		// 0, and hiding runs the reverse.
		if (active)
		{
			Vector3 localPosition = mainContainer.transform.localPosition;
			TweenUtils.AddTweenPositionComponent(mainContainer, new Vector3(-250f, localPosition.y, localPosition.z), new Vector3(0f, localPosition.y, localPosition.z));
		}
		else
		{
			Vector3 localPosition2 = mainContainer.transform.localPosition;
			TweenUtils.AddTweenPositionComponent(mainContainer, new Vector3(0f, localPosition2.y, localPosition2.z), new Vector3(-250f, localPosition2.y, localPosition2.z));
		}
	}

	private void OnClickBtnLeft(GameObject o)
	{
		FunctionMenuSwitch(container, ref isOpen, btnLeft);
	}
}
