/*
 * Shows the wing growth tip: the growth item with its bag count, a growth bar against a cap, and
 * per-property base and bonus values. OpenView stores the item id and cap and looks up the item
 * records before the view opens. HandleAfterOpenView then draws the view from WingNewMode.winginfo
 * when WingNewMode.grow is null, and otherwise hands over to Update, which draws the same layout
 * from that grow message. OnUseClick reads the bag count and the growth state that were last
 * loaded to choose between a request, a message or the obtain guide.
 */
using UnityEngine;
using Proto;
using Com.Game.Module.Manager;
using Assets.Scripts.com.game.consts;
using Assets.Scripts.com.game.module.Alchemy.Wing;
using Assets.Scripts.com.game.module.Role.Goods;
using Com.Game.Module.Role;
using Assets.Scripts.com.game.module.Alchemy;
using com.game.data;
using com.game.module.test;
using com.game.Public.Message;
using com.game.consts;
using com.game.utils;
using com.game.manager;

[XLua.Hotfix(XLua.HotfixFlag.Stateless)]
public class GrowuptipsView : BaseView<GrowuptipsView>
{
	private Button btn_close;
	private Button btn_use;
	/// <summary>
	/// Count of goodsId in the bag, refreshed in OpenView and Update; zero sends OnUseClick to the
	/// obtain guide instead of a request.
	/// </summary>
	private int goodsnum;
	private SysItemVo goodsitem;
	private UILabel name;
	private UILabel slidernum;
	private UISprite touxiang;
	private uint goodsId;
	/// <summary>
	/// Growth cap from nums[1]; it divides the slider value, and growth equal to it blocks further
	/// use.
	/// </summary>
	private uint goodscanuse;
	private UISlider slider;
	private UIGrid grid;
	/// <summary>
	/// Its attr string parses into pairs of [property id, base value], one pair per grid row.
	/// </summary>
	private SysItemVo gzizhi;
	/// <summary>
	/// When this is null the growth value is read from winginfo; when set, from this message.
	/// </summary>
	private WingGrowUpMsg_51_4 grow;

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
			return "UI/Tips/WingTips/growuptip.assetbundle";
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
	/// Expects at least two entries; all fields set here must be ready before OpenView, because
	/// HandleAfterOpenView and Update read them.
	/// </summary>
	public void OpenView(int[] nums, int goodszizhi)
	{
		goodsId = (uint)nums[0];
		goodscanuse = (uint)nums[1];
		goodsnum = Singleton<Com.Game.Module.Role.GoodsMode>.Instance.getGoodsCountInBag(goodsId);
		goodsitem = BaseDataMgr.instance.GetDataById<SysItemVo>(goodsId);
		gzizhi = BaseDataMgr.instance.GetDataById<SysItemVo>((uint)goodszizhi);
		this.OpenView();
	}

	protected override void Init()
	{
		FindInChild<UIWidgetContainer>("mask").onClick = delegate
		{
			this.CloseView();
		};
		btn_close = FindInChild<Button>("close");
		(btn_close as UIWidgetContainer).onClick = OnCloseClick;
		name = FindInChild<UILabel>("touxiang/name");
		touxiang = FindInChild<UISprite>("touxiang");
		btn_use = FindInChild<Button>("use");
		(btn_use as UIWidgetContainer).onClick = OnUseClick;
		slider = FindInChild<UISlider>("touxiang/zhi");
		grid = FindInChild<UIGrid>("attr/Grid");
		slidernum = FindInChild<UILabel>("touxiang/zhi/txt");
	}

	protected override void HandleAfterOpenView()
	{
		grow = new WingGrowUpMsg_51_4();
		grow = Singleton<WingNewMode>.Instance.grow;
		if (grow == null)
		{
			string str = GoodsConst.ConvertColorFormat(goodsitem.color);
			name.text = string.Format(str, goodsitem.name) + string.Format(LanguageManager.GetWord("GrowuptipsView_100"), goodsnum.ToString());
			ItemContainer itemContainer = NGUITools.AddMissingComponent<ItemContainer>(touxiang.gameObject).initContainer();
			itemContainer.setGoods((uint)goodsitem.icon);
			itemContainer.SetBind(0);
			itemContainer.updateGoodsSprite();
			// Growth 30 with cap 100 gives slider 0.3 and label "30/100".
			slider.value = (float)Singleton<WingNewMode>.Instance.winginfo.grow / (float)goodscanuse;
			slidernum.text = Singleton<WingNewMode>.Instance.winginfo.grow + "/" + goodscanuse;
			// Only the first value is used: per-item gain in ten-thousandths, so 500 means 5%.
			int[] array = StringUtils.GetStringToInt(goodsitem.attr);
			int[][] arrayStringToInt = StringUtils.GetArrayStringToInt2(gzizhi.attr);
			// Each pair indexes a grid child by position, so the grid needs at least as many
			// children as there are pairs.
			for (int i = 0; i < arrayStringToInt.Length; i++)
			{
				grid.transform.GetChild(i).GetComponent<UILabel>().text = PlayerConst.getPropertyNameById((PropertyConst)arrayStringToInt[i][0], false) + "：";
			}
			for (int j = 0; j < arrayStringToInt.Length; j++)
			{
				GameObject gameObject = grid.transform.GetChild(j).gameObject;
				if (!(gameObject == null))
				{
					// With gain 500, talent 2, base value 100 and growth 30: 2*100 = 200 and
					// 30*0.05*2*100 = 300, so the label reads "200+300".
					gameObject.FindInChild<UILabel>("basenum").text = Mathf.RoundToInt(Singleton<WingNewMode>.Instance.winginfo.talent * arrayStringToInt[j][1]) + "+" + Mathf.RoundToInt((float)Singleton<WingNewMode>.Instance.winginfo.grow * ((float)array[0] / 10000f) * Singleton<WingNewMode>.Instance.winginfo.talent * arrayStringToInt[j][1]);
					// With the same numbers this shows the gain of one more item, 0.05*2*100 = 10,
					// and its percent 500/100 = 5, so "10  (5%)".
					gameObject.FindInChild<UILabel>("addnum").text = "[9D7354]" + Mathf.RoundToInt((float)array[0] / 10000f * Singleton<WingNewMode>.Instance.winginfo.talent * arrayStringToInt[j][1]) + "  [09c600](" + Mathf.RoundToInt((float)array[0] / 100f) + "%)[-][-]";
				}
			}
		}
		else
		{
			// Update reads growth from the grow message set above.
			Update();
		}
	}

	private void OnCloseClick(GameObject obj)
	{
		CloseView();
	}

	private void OnUseClick(GameObject obj)
	{
		if (goodsnum > 0)
		{
			// The cap check reads whichever growth source HandleAfterOpenView used, winginfo or
			// the grow message.
			if (grow == null)
			{
				if (Singleton<WingNewMode>.Instance.winginfo.grow == goodscanuse)
				{
					MessageManager.Show(LanguageManager.GetWord("GrowuptipsView_200"));
				}
				else
				{
					Singleton<WingControl>.Instance.request4();
				}
			}
			else if (grow.grow == goodscanuse)
			{
				MessageManager.Show(LanguageManager.GetWord("GrowuptipsView_300"));
			}
			else
			{
				Singleton<WingControl>.Instance.request4();
			}
		}
		else
		{
			Singleton<GoodsGuideToGetView>.Instance.OpenTheView(goodsId);
		}
	}

	/// <summary>
	/// Reloads the bag count and grow message and redraws every label; it reads grow.grow, so
	/// WingNewMode.grow must be set before it is called.
	/// </summary>
	public void Update()
	{
		goodsnum = Singleton<Com.Game.Module.Role.GoodsMode>.Instance.getGoodsCountInBag(goodsId);
		grow = Singleton<WingNewMode>.Instance.grow;
		string str = GoodsConst.ConvertColorFormat(goodsitem.color);
		name.text = string.Format(str, goodsitem.name) + string.Format(LanguageManager.GetWord("GrowuptipsView_400"), goodsnum.ToString());
		ItemContainer itemContainer = NGUITools.AddMissingComponent<ItemContainer>(touxiang.gameObject).initContainer();
		itemContainer.setGoods((uint)goodsitem.icon);
		itemContainer.SetBind(0);
		itemContainer.updateGoodsSprite();
		slider.value = (float)grow.grow / (float)goodscanuse;
		slidernum.text = grow.grow + "/" + goodscanuse;
		int[] array = StringUtils.GetStringToInt(goodsitem.attr);
		int[][] arrayStringToInt = StringUtils.GetArrayStringToInt2(gzizhi.attr);
		for (int i = 0; i < arrayStringToInt.Length; i++)
		{
			grid.transform.GetChild(i).GetComponent<UILabel>().text = PlayerConst.getPropertyNameById((PropertyConst)arrayStringToInt[i][0], false) + "：";
		}
		for (int j = 0; j < arrayStringToInt.Length; j++)
		{
			GameObject gameObject = grid.transform.GetChild(j).gameObject;
			if (!(gameObject == null))
			{
				gameObject.FindInChild<UILabel>("basenum").text = Mathf.RoundToInt(Singleton<WingNewMode>.Instance.winginfo.talent * arrayStringToInt[j][1]) + "+" + Mathf.RoundToInt((float)grow.grow * ((float)array[0] / 10000f) * Singleton<WingNewMode>.Instance.winginfo.talent * arrayStringToInt[j][1]);
				gameObject.FindInChild<UILabel>("addnum").text = "[9D7354]" + Mathf.RoundToInt((float)array[0] / 10000f * Singleton<WingNewMode>.Instance.winginfo.talent * arrayStringToInt[j][1]) + "  [09c600](" + Mathf.RoundToInt((float)array[0] / 100f) + "%)[-][-]";
			}
		}
	}
}
