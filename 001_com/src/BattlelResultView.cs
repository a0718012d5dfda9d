/*
 * Shows a battle result popup with three label/value rows, a title chosen by result code, a
 * description and a grid of reward items. Callers must open it through OpenViewByVO, which stores
 * the VO and an optional close callback before the base open; the plain OpenView throws. Init
 * attaches a countdown component to the AutoGoCity child. Both its timeout and its back button
 * lead to OnCloseBtnClick, which runs the close callback and then closes the view.
 */
using com.game.module.test;
using System;
using UnityEngine;

[XLua.Hotfix(XLua.HotfixFlag.Stateless)]
public class BattlelResultView : BaseView<BattlelResultView>
{
    public enum ResultViewType
    {
        GuildBattle,
    }

    public UILabel lab_1; 
    public UILabel lab_val1; 
    public UILabel lab_2;
    public UILabel lab_val2; 
    public UILabel lab_3; 
    public UILabel lab_val3; 
    public UILabel title; 
    public UILabel desc; 
    public BattleResultViewVO resultVO; 
    public Action closeCallBack;

    private UIGrid grid;
    private GameObject rewardTemp;
 
    private BattleResultAutoGoCity autoGoCity;

    public override string url
    {
        get
        {
            return "UI/GuildBattle/BattlelResultView.assetbundle";
        }
    }

    public override ViewType viewType
    {
        get { return ViewType.BattleView; }
    }

    public override ViewLayer layerType
    {
        get
        {
            return ViewLayer.MiddleLayer;
        }
    }

    public override bool IsFullUI
    {
        get { return false; }
    }

    public override bool isDestroy
    {
        get
        {
            return true;
        }
    }

    protected override void Init()
    {
        this.lab_1 = this.FindInChild<UILabel>("lab_1");
        this.lab_val1 = this.FindInChild<UILabel>("lab_val1");
        this.lab_2 = this.FindInChild<UILabel>("lab_2");
        this.lab_val2 = this.FindInChild<UILabel>("lab_val2");
        this.lab_3 = this.FindInChild<UILabel>("lab_3");
        this.lab_val3 = this.FindInChild<UILabel>("lab_val3");
        this.title = this.FindInChild<UILabel>("title");
        this.desc = this.FindInChild<UILabel>("desc");
        this.grid = this.FindInChild<UIGrid>("grid");
        this.rewardTemp = this.FindChild("grid/item");
        // The template stays hidden in the grid, and each reward gets an activated clone of it.
        this.rewardTemp.SetActive(false);

        autoGoCity = NGUITools.AddMissingComponent<BattleResultAutoGoCity>(FindChild("AutoGoCity"));
        autoGoCity.callBack = OnCloseBtnClick;
    }

    protected override void HandleAfterOpenView()
    {
        base.HandleAfterOpenView();
            // valList needs at least three rows, each with two strings, or the indexing here
            // throws.
            this.lab_1.text = resultVO.valList[0][0];
            this.lab_val1.text = resultVO.valList[0][1];
            this.lab_2.text = resultVO.valList[1][0];
            this.lab_val2.text = resultVO.valList[1][1];
            this.lab_3.text = resultVO.valList[2][0];
            this.lab_val3.text = resultVO.valList[2][1];
        this.desc.text = resultVO.desc;
		// Result codes 1, 2 and 3 set localized text in yellow, white, or an orange of RGB
		// 243,152,0 over 255. Any other code leaves the title text and colour as they were.
		switch (resultVO.result)
		{
			case 1:
				this.title.text = LanguageManager.GetWord("PvPDuelResultView_100");
				this.title.color = Color.yellow;
				break;
			case 2:
				this.title.text = LanguageManager.GetWord("PvPDuelResultView_200");
				this.title.color = Color.white;
				break;
			case 3:
				this.title.text = LanguageManager.GetWord("PvPDuelResultView_300");
				this.title.color = new Color(243f / 255, 152f / 255, 0);
				break;
		}
        NGUITools.SetActive(this.title, resultVO.isShowResult);
		if(null != resultVO.reward)
		{
            foreach (PCustomDataType.PKeyValue it in resultVO.reward)
			{
				GameObject item = NGUITools.AddChild(this.grid.gameObject, this.rewardTemp);
				item.SetActive(true);
				ItemContainer conrrainter = NGUITools.AddMissingComponent<ItemContainer>(item).initContainer();
				conrrainter.setGoods(it.key, 0, true, 0);
				conrrainter.setItemCount(it.val, true, false);
				conrrainter.updateGoodsSprite(true);
			}
		}
		this.grid.Reposition();
        if (resultVO.reward != null && resultVO.reward.Count > 0)
        {
            // Shifts the grid left by 45 units for each reward after the first, keeps y and sets z
            // to 0. Three rewards give x = -90, and one reward gives 0.
            this.grid.transform.localPosition = new Vector3((float)((resultVO.reward.Count - 1) * - 45), this.grid.transform.localPosition.y, 0);
        }
    }

    public override void OpenView()
    {
        throw new Exception(LanguageManager.GetWord("BattlelResultView_100"));
    }

    public void OpenViewByVO(BattleResultViewVO vo, Action closeCallBack = null)
	{
        resultVO = vo;
        this.closeCallBack = closeCallBack;
        // The VO and the callback must be set before opening, because HandleAfterOpenView reads
        // the VO.
        base.OpenView();
	}

	private void OnCloseBtnClick()
	{
        if (closeCallBack != null)
        {
            closeCallBack();
        }
        CloseView();
    }
}
