/*
 * Shows a top-layer tip for a guard talent item: its bag count, a talent slider measured against a
 * cap, and a per-attribute breakdown, with a talent request sent on use. OpenView stores the item
 * id, cap and bag count and opens the view, and Init binds the widgets. HandleAfterOpenView draws
 * from guardinfo when the guard-sprite mode holds no talent message; otherwise it calls Update,
 * which draws from that message. OnUseClick uses the stored count and whichever talent source was
 * chosen.
 */
using Assets.Scripts.com.game.consts;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.Public.Message;
using com.game.utils;
using Proto;
using UnityEngine;

[XLua.Hotfix(XLua.HotfixFlag.Stateless)]
public class GuardTalentTipsView : BaseView<GuardTalentTipsView>
{
	private Button btn_close;

	private Button btn_use;

	/// <summary>
	/// Bag count set in OpenView and Update. OnUseClick decides on this stored value.
	/// </summary>
	private int goodsnum;

	private SysItemVo goodsitem;

	private UILabel name;

	private UILabel slidernum;

	private UISprite touxiang;

	private uint goodsId;

	private uint goodscanuse;

	private UISlider slider;

	private UIGrid grid;

	/// <summary>
	/// Talent message copied from the guard-sprite mode. When null, talent is read from guardinfo
	/// for both drawing and the cap check.
	/// </summary>
	private GuardTalentUpMsg_63_3 Talent;

	public override bool isDestroy
	{
		get
		{
			return true;
		}
	}

	public override string url
	{
		get
		{
			return "UI/Tips/WingTips/zizhitip.assetbundle";
		}
	}

	public override ViewLayer layerType
	{
		get
		{
			return ViewLayer.TopLayer;
		}
	}

	/// <summary>
	/// nums must hold the item id at index 0 and the talent cap at index 1.
	/// </summary>
	public void OpenView(int[] nums)
	{
		goodsId = (uint)nums[0];
		goodscanuse = (uint)nums[1];
		goodsnum = Singleton<Com.Game.Module.Role.GoodsMode>.Instance.getGoodsCountInBag(goodsId, -1);
		goodsitem = BaseDataMgr.instance.GetDataById<SysItemVo>(goodsId);
		base.OpenView();
	}

	protected override void Init()
	{
		this.FindInChild<UIWidgetContainer>("mask").onClick = delegate(GameObject e)
		{
			CloseView();
			return;
		};
		btn_close = this.FindInChild<Button>("close");
		btn_close.onClick = OnCloseClick;
		name = this.FindInChild<UILabel>("touxiang/name");
		touxiang = this.FindInChild<UISprite>("touxiang");
		btn_use = this.FindInChild<Button>("use");
		btn_use.onClick = OnUseClick;
		slider = this.FindInChild<UISlider>("touxiang/zhi");
		grid = this.FindInChild<UIGrid>("attr/Grid");
		slidernum = this.FindInChild<UILabel>("touxiang/zhi/txt");
	}

	protected override void HandleAfterOpenView()
	{
		Talent = new GuardTalentUpMsg_63_3();
		Talent = Singleton<com.game.module.GuardSprite.GuardSpriteMode>.Instance.zizhi;
		if (Talent == null)
		{
			string text = GoodsConst.ConvertColorFormat(goodsitem.color, true);
			name.text = string.Format(text, goodsitem.name) + string.Format(LanguageManager.GetWord("GuardTalentTipsView_100"), goodsnum.ToString());
			ItemContainer itemContainer = touxiang.gameObject.AddMissingComponent<ItemContainer>().initContainer();
			itemContainer.setGoods((uint)goodsitem.icon, 0, true);
			itemContainer.SetBind(0);
			itemContainer.updateGoodsSprite(true);
			// Talent over cap, kept fractional by the float cast. Talent 4 with cap 10 gives 0.4
			// and the label 4/10.
			slider.value = (float)Singleton<com.game.module.GuardSprite.GuardSpriteMode>.Instance.guardinfo.talent / goodscanuse;
			slidernum.text = Singleton<com.game.module.GuardSprite.GuardSpriteMode>.Instance.guardinfo.talent + "/" + goodscanuse;
			// The item's attr gives attribute id and coefficient pairs. The grid needs at least
			// one child per pair.
			int[][] arrayStringToInt = StringUtils.GetArrayStringToInt2(goodsitem.attr);
			for (int i = 0; i < arrayStringToInt.Length; i++)
			{
				grid.transform.GetChild(i).GetComponent<UILabel>().text = PlayerConst.getPropertyNameById((PropertyConst)arrayStringToInt[i][0]) + "：";
			}
			for (int j = 0; j < arrayStringToInt.Length; j++)
			{
				GameObject gameObject = grid.transform.GetChild(j).gameObject;
				if (!(gameObject == null))
				{
					// basenum is talent times the coefficient, and addnum is the coefficient
					// alone, which is what one talent point adds to it. Talent 20 with coefficient
					// 10 shows 200 and 10.
					NGUITools.FindInChild<UILabel>(gameObject, "basenum").text = Singleton<com.game.module.GuardSprite.GuardSpriteMode>.Instance.guardinfo.talent * arrayStringToInt[j][1] + string.Empty;
					NGUITools.FindInChild<UILabel>(gameObject, "addnum").text = arrayStringToInt[j][1] + string.Empty;
				}
			}
		}
		else
		{
			Update();
		}
	}

	private void OnCloseClick(GameObject obj)
	{
		CloseView();
	}

	/// <summary>
	/// With none of the item, the acquisition guide opens. At the cap, a message is shown.
	/// Otherwise the talent request is sent, comparing against guardinfo or the talent message to
	/// match how the view was drawn.
	/// </summary>
	private void OnUseClick(GameObject obj)
	{
		if (goodsnum > 0)
		{
			if (Talent == null)
			{
				if (Singleton<com.game.module.GuardSprite.GuardSpriteMode>.Instance.guardinfo.talent == goodscanuse)
				{
					MessageManager.Show(LanguageManager.GetWord("GuardTalentTipsView_200"));
				}
				else
				{
					Singleton<com.game.module.GuardSprite.GuardSpriteControl>.Instance.request3();
				}
			}
			else if (Talent.talent == goodscanuse)
			{
				MessageManager.Show(LanguageManager.GetWord("GuardTalentTipsView_300"));
			}
			else
			{
				Singleton<com.game.module.GuardSprite.GuardSpriteControl>.Instance.request3();
			}
		}
		else
		{
			Singleton<Assets.Scripts.com.game.module.Role.Goods.GoodsGuideToGetView>.Instance.OpenTheView(goodsId);
		}
	}

	/// <summary>
	/// Rereads the bag count and the mode's talent message, then redraws every widget from that
	/// message. It needs the message to be present, as it is when HandleAfterOpenView calls it.
	/// </summary>
	public void Update()
	{
		goodsnum = Singleton<Com.Game.Module.Role.GoodsMode>.Instance.getGoodsCountInBag(goodsId, -1);
		Talent = Singleton<com.game.module.GuardSprite.GuardSpriteMode>.Instance.zizhi;
		string text = GoodsConst.ConvertColorFormat(goodsitem.color, true);
		name.text = string.Format(text, goodsitem.name) + string.Format(LanguageManager.GetWord("GuardTalentTipsView_400"), goodsnum.ToString());
		ItemContainer itemContainer = touxiang.gameObject.AddMissingComponent<ItemContainer>().initContainer();
		itemContainer.setGoods((uint)goodsitem.icon, 0, true);
		itemContainer.SetBind(0);
		itemContainer.updateGoodsSprite(true);
		slider.value = (float)Talent.talent / goodscanuse;
		slidernum.text = Talent.talent + "/" + goodscanuse;
		int[][] arrayStringToInt = StringUtils.GetArrayStringToInt2(goodsitem.attr);
		for (int i = 0; i < arrayStringToInt.Length; i++)
		{
			grid.transform.GetChild(i).GetComponent<UILabel>().text = PlayerConst.getPropertyNameById((PropertyConst)arrayStringToInt[i][0]) + "：";
		}
		for (int j = 0; j < arrayStringToInt.Length; j++)
		{
			GameObject gameObject = grid.transform.GetChild(j).gameObject;
			if (!(gameObject == null))
			{
				// Same breakdown as above, with talent taken from the message.
				NGUITools.FindInChild<UILabel>(gameObject, "basenum").text = Talent.talent * arrayStringToInt[j][1] + string.Empty;
				NGUITools.FindInChild<UILabel>(gameObject, "addnum").text = arrayStringToInt[j][1] + string.Empty;
			}
		}
	}
}
