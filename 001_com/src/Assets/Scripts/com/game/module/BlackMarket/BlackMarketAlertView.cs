/*
 * Shows a purchase popup for one black market slot. Init builds it once from a scene object, and
 * setCurrentGoods refills it each time a slot is chosen. setCurrentGoods copies the slot, looks it
 * up in the equipment table and takes a snapshot of the coin count from BlackMarketMode, which
 * sets the price color. All three quantity buttons go through the BuyNum setter, which clamps the
 * value and rewrites the quantity and total-cost labels. Confirming hides the popup and sends a
 * buy request for the slot position through BlackMarketControl.
 */
using UnityEngine;
using com.game.data;
using com.game.Public.Confirm;
using com.game.module.test;
using com.game.manager;
using Com.Game.Module.Manager;
using Com.Game.Module.Role;
using PCustomDataType;
using com.game.consts;

namespace Assets.Scripts.com.game.module.BlackMarket
{
	public class BlackMarketAlertView : Singleton<BlackMarketAlertView>
	{
		private GameObject gameObject;
		private GameObject item;

		private Button btn_close;
		private Button btn_comfirm;

		private UISprite currencryPriceIcon;
		private UILabel nameLabel;
		private UILabel countLabel;
		private UILabel descriptionLabel;
		private UILabel priceValueLabel;
		private UILabel labInput;
		private UILabel labNeed;

		private SysEquipVo sysEquip;
		private bool isEquip;
		private PBlackMarket shopItemVo;
		private long myMoney;

		private bool isOpen;

		private byte pos;
		private int _buyNum;

		/// <summary>
		/// Must run before setCurrentGoods, which relies on the widgets found here; the popup
		/// starts hidden.
		/// </summary>
		public void Init(GameObject obj)
		{
			gameObject = obj;
			gameObject.SetActive(false);
			initView();
			initClick();
			initLanguage();
		}

		private void initView()
		{
			btn_close = NGUITools.FindInChild<Button>(gameObject, "window/btn_close");
			btn_comfirm = NGUITools.FindInChild<Button>(gameObject, "window/btn_buy");
			item = NGUITools.FindChild(gameObject, "window/item");
			NGUITools.AddMissingComponent<ItemContainer>(item).initContainer();
			nameLabel = NGUITools.FindInChild<UILabel>(gameObject, "window/name");
			countLabel = NGUITools.FindInChild<UILabel>(gameObject, "window/hav");
			descriptionLabel = NGUITools.FindInChild<UILabel>(gameObject, "window/desc");
			priceValueLabel = NGUITools.FindInChild<UILabel>(gameObject, "window/price/value");
			labInput = NGUITools.FindInChild<UILabel>(gameObject, "window/num/input");
			labNeed = NGUITools.FindInChild<UILabel>(gameObject, "window/need/value");
			// Button wiring: btn_a calls ReductionNum (adds one), btn_d calls AddNum (subtracts
			// one), and btn_m adds ten.
			NGUITools.FindInChild<Button>(gameObject, "window/num/btn_a").onClick = ReductionNum;
			NGUITools.FindInChild<Button>(gameObject, "window/num/btn_d").onClick = AddNum;
			NGUITools.FindInChild<Button>(gameObject, "window/num/btn_m").onClick = RideNum;
			// Both coin icons, the total-need icon and the unit-price icon, get their sprite from
			// BlackMarketView.
			Singleton<BlackMarketView>.Instance.SetBlackCoinIcon(NGUITools.FindInChild<UISprite>(gameObject, "window/need/icon"));
			Singleton<BlackMarketView>.Instance.SetBlackCoinIcon(NGUITools.FindInChild<UISprite>(gameObject, "window/price/icon"));
		}

		private void initClick()
		{
			btn_close.onClick = closeOnClick;
			btn_comfirm.onClick = comfirmOnClick;
		}

		private void initLanguage()
		{
			btn_comfirm.label.text = LanguageManager.GetWord("StoreShopAlertView.confirmBuy");
		}

		private void closeOnClick(GameObject go)
		{
			closeView();
		}

		private void comfirmOnClick(GameObject go)
		{
			// Only the slot position is sent; the result arrives in BlackMarketControl's buy
			// response handler.
			closeView();
			Singleton<BlackMarketControl>.Instance.request3(shopItemVo.pos);
		}

		private void closeView()
		{
			isOpen = false;
			gameObject.SetActive(false);
		}

		private void setCurrentGoodsInfo()
		{
			// Only goods with an equipment table entry refresh the icon, name and description; for
			// other goods these widgets keep whatever they showed before.
			if (isEquip)
			{
				Singleton<ItemManager>.Instance.InitItemToObj(item, (uint)sysEquip.id, 1);
				nameLabel.text = sysEquip.name;
				nameLabel.color = GoodsConst.ConvertColor(sysEquip.color);
				descriptionLabel.text = sysEquip.desc;
			}
			priceValueLabel.text = "" + shopItemVo.price;
			// Green when the coin snapshot taken in setCurrentGoods covers one unit's price,
			// otherwise red.
			priceValueLabel.color = myMoney >= shopItemVo.price ? ColorConst.GREEN_COLOR : ColorConst.RED_COLOR;
			int count = Singleton<GoodsMode>.Instance.getGoodsCountInBag(shopItemVo.goodsId);
			countLabel.text = LanguageManager.GetWord("StoreShopAlertView.own") + count + LanguageManager.GetWord("StoreShopAlertView.piece");
		}

		public void setCurrentGoods(PBlackMarket shopVo)
		{
			shopItemVo = shopVo;
			sysEquip = BaseDataMgr.instance.GetDataById<SysEquipVo>(shopVo.goodsId);
			isEquip = sysEquip != null;
			myMoney = Singleton<BlackMarketMode>.Instance.coin;
			isOpen = true;
			gameObject.SetActive(true);
			// Moves the whole popup onto the TopUI layer so it draws above other UI.
			NGUITools.SetLayer(gameObject, LayerMask.NameToLayer("TopUI"));
			setCurrentGoodsInfo();
		}

		private int BuyNum
		{
			get
			{
				return _buyNum;
			}
			// Clamps the value to at least 1. When the slot's num is nonzero, it also caps the
			// value at num; when num is 0 there is no cap and only the count is shown. Example
			// with num 5, price 20 and a current value of 3: adding ten gives 13, which is capped
			// to 5, so the labels read 5/5 and 100.
			set
			{
				_buyNum = value;
				if (_buyNum <= 0)
				{
					_buyNum = 1;
				}
				if (shopItemVo.num == 0)
				{
					labInput.text = _buyNum.ToString();
				}
				else
				{
					if (_buyNum > shopItemVo.num)
					{
						_buyNum = shopItemVo.num;
					}
					labInput.text = _buyNum + "/" + shopItemVo.num;
				}
				labNeed.text = (_buyNum * shopItemVo.price) + "";
			}
		}

		// 减少数量
		private void AddNum(GameObject obj)
		{
			// A result below 1 is raised back by the setter, so decreasing from 1 stays at 1.
			BuyNum--;
		}

		// 增加数量
		private void ReductionNum(GameObject obj)
		{
			BuyNum++;
		}

		private void RideNum(GameObject obj)
		{
			BuyNum += 10;
		}

		public void closeAlertAndInputView()
		{
			gameObject.SetActive(false);
		}

	}
}
