/*
 * Drives the consignment dialog for one auction item in three modes: selling, withdrawing or
 * relisting. Open stores the item, mode and listed price, then opens the view. Once open, the view
 * asks AuctionControl for sell info, and the GETSELLINFO event from AuctionMode fills the count,
 * the min, max and average price labels, and the price field. Typing a price recomputes the stall
 * fee. The OK button checks the price against the floor price, then calls Sell, OffStall or
 * OnAgain on AuctionControl and closes.
 */
using com.game.module.test;
using UnityEngine;
using System;
using com.game.Public.Confirm;

/// <summary>
/// 拍卖行系统
/// </summary>
namespace Assets.Scripts.com.game.module.Auction
{
	/// <summary>
	///  出售面板
	/// </summary>
	class AuctionSellView : BaseView<AuctionSellView>
	{
        /// <summary> 物品数量  </summary>
        private UILabel labelCount;
        /// <summary> 最低出价  </summary>
        private UILabel labelPMin;
        /// <summary> 最高出价  </summary>
        private UILabel labelPMax;
        /// <summary> 平均出价  </summary>
        private UILabel labelPAverage;
        /// <summary> 摊位费Label  </summary>
        private UILabel labelPStall;
        /// <summary> 寄售Label  </summary>
        private UILabel labelPSell;
        /// <summary> 寄售金额UIInput  </summary>
        private UIInput inputPSell;
		/// <summary> 物品ID  </summary>
		private uint goodsId;
		/// <summary> 唯一ID  </summary>
		private uint id;
		/// <summary> 价格  </summary>
		private uint price;
		/// <summary> 操作类型  </summary>
		private AuctionMode.Opr opr;
		/// <summary> 确定按钮  </summary>
		private Button btnOK;
		/// <summary> 取消按钮  </summary>
		private Button btnCancel;
		/// <summary> 出价显示金额 </summary>
		private uint priceLimit;
	
		/// <summary> 构造函数 </summary>
		public AuctionSellView ()
		{

		}
		
		/// <summary> 面板层级 </summary>
		public override ViewLayer layerType
		{
			get
			{
				return ViewLayer.TopUILabyer;
			}
		}

		/// <summary> Prefab路径 </summary>
		public override string url
		{
			get
			{
				return "UI/Auction/AuctionSellView.assetbundle";
			}
		}
		
		/// <summary> 是否关闭时摧毁View </summary>
		public override bool isDestroy
		{
			get
			{
				return true;
			}
		}

		/// <summary> 子控件初始化 </summary>
		protected override void Init()
		{
			FindInChild<Button>("btnClose").onClick = (o)=>{ CloseView(); };
			labelCount = FindInChild<UILabel>("count");
			labelPMin = FindInChild<UILabel>("priceMin");
			labelPMax = FindInChild<UILabel>("priceMax");
			labelPAverage = FindInChild<UILabel>("priceAverage");
			labelPStall = FindInChild<UILabel>("priceStall");
			inputPSell = FindInChild<UIInput>("priceSell");
			// Every edit of the price field goes through onInput, which shows a fee of 0 for an
			// empty field and otherwise recomputes the fee.
			EventDelegate.Add(inputPSell.onChange, onInput);

			btnCancel = FindInChild<Button>("btnCancel");
			btnCancel.onClick = onBtnCancel;
			btnOK = FindInChild<Button>("btnOK");
			btnOK.onClick = onBtnOK;

			FindInChild<UIWidgetContainer> ("rule").onClick = (go) => {
				ConfirmMgr.Instance.ShowOkAlert(LanguageManager.GetWord("AuctionSellView_100"),"OK",null,string.Empty);
			};
		}

		/// <summary> 取消按钮 </summary>
		private void onBtnCancel(GameObject go)
		{
			// In relist mode, cancelling is not neutral: it takes the listing off the stall, using
			// the same unique id that OK would relist.
			if(opr == AuctionMode.Opr.OnAgain)
			{
				Singleton<AuctionControl>.Instance.OffStall(id);
			}
			CloseView();
		}

		/// <summary> 更新摊位费 </summary>
		private void updatePriceStall()
		{
			// The fee is 990 plus ten times the price, capped at 100000. A price of 500 gives 990
			// + 5000 = 5990, and any price from 9901 up reaches the cap.
			uint pSell = Convert.ToUInt32(inputPSell.value);
			//摊位费 990+寄售金额*10（上限10万）
			labelPStall.text = Math.Min(990 + (pSell * 10), 100000).ToString();
		}

		/// <summary> 寄售金额输入 </summary>
		private void onInput()
        {
            if(string.IsNullOrEmpty(inputPSell.value))
            {
                labelPStall.text = "0";
                return;
            }

            //如果不是数字
            int minPrice = Convert.ToInt32(inputPSell.value);

            updatePriceStall();
        }
		
		/// <summary> 注册相应监听事件 </summary>
		public override void RegisterUpdateHandler()
		{
			Singleton<AuctionMode>.Instance.dataUpdatedWithParam += DataUpdatedWithParam;
		}
		
		/// <summary> 取消相应监听事件 </summary>
		public override void CancelUpdateHandler()
		{
			Singleton<AuctionMode>.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;
		}

		/// <summary> 数据更新回调（带参数） </summary>
		private void DataUpdatedWithParam(object sender, int code, object param)
		{
			// Only sell-info events raised by AuctionMode are handled, and their payload is read
			// as a SellVo.
			if(sender == Singleton<AuctionMode>.Instance)
			{
				if(code == (int)AuctionMode.EventCode.GETSELLINFO)
				{
					update(param as SellVo);
				}
			}
		}
		
		/// <summary> 更新 </summary>
		private void update(SellVo vo)
		{
			labelCount.text = vo.num.ToString();
			labelPMin.text = vo.minPrice.ToString();
			labelPMax.text = vo.maxPrice.ToString();
			labelPAverage.text = vo.avePrice.ToString();
			// priceLimit is the floor price that onBtnOK enforces, and it is also the fallback
			// value for an empty price field.
			priceLimit = vo.priceLimit;
			// Sell prefills the average price and lets it be edited. Withdraw shows the listed
			// price read-only. Relist starts from the listed price but lets it be changed.
			if(opr == AuctionMode.Opr.Sell)
			{
				inputPSell.value = labelPAverage.text;
				inputPSell.enabled = true;
			}
			else if(opr == AuctionMode.Opr.Off)
			{
				inputPSell.value = price.ToString();
				inputPSell.enabled = false;
			}
			else if(opr == AuctionMode.Opr.OnAgain)
			{
				inputPSell.value = price.ToString();
				inputPSell.enabled = true;
			}
			// If no mode branch filled the field, or the average text was empty, the floor price
			// is used so the fee calculation has a number to work with.
			if(string.IsNullOrEmpty(inputPSell.value))
				inputPSell.value = priceLimit.ToString();
			updatePriceStall();
		}
		
		/// <summary> 打开面板后处理逻辑 </summary>
		protected override void HandleAfterOpenView()
		{
			// goodsId and opr are already set by Open, so the sell-info request and the button
			// labels match the item being handled.
			Singleton<AuctionControl>.Instance.GetSellItemInfo(goodsId);
			setBtnLabel(opr);
		}

		/// <summary> 设置按钮文字 </summary>
		private void setBtnLabel(AuctionMode.Opr opr)
		{
			if (opr == AuctionMode.Opr.Sell) 
			{
				btnOK.label.text = LanguageManager.GetWord("AuctionSellView_200");
				btnCancel.label.text = LanguageManager.GetWord("AuctionSellView_300");
			}
			else if(opr == AuctionMode.Opr.Off)
			{
				btnOK.label.text = LanguageManager.GetWord("AuctionSellView_400");
				btnCancel.label.text = LanguageManager.GetWord("AuctionSellView_500");
			}
			else if(opr == AuctionMode.Opr.OnAgain)
			{
				btnOK.label.text = LanguageManager.GetWord("AuctionSellView_600");
				btnCancel.label.text = LanguageManager.GetWord("AuctionSellView_700");
			}
		}

		/// <summary> 确定按钮 </summary>
		private void onBtnOK(GameObject go)
		{
			if(opr == AuctionMode.Opr.Sell)
			{
				// Empty input or a price below priceLimit shows a message containing the floor
				// price and returns without closing, so the player can correct the price.
				if(string.IsNullOrEmpty(inputPSell.value) || Convert.ToUInt32(inputPSell.value) < priceLimit)
				{
					global::com.game.Public.Message.MessageManager.Show(string.Format(LanguageManager.GetWord("AuctionSellView_800"),priceLimit),global::com.game.Public.Message.MessageManager.ShowType.NORMAL);
					return;
				}
				Singleton<AuctionControl>.Instance.Sell(id, Convert.ToUInt32(inputPSell.value));
			}
			else if(opr == AuctionMode.Opr.Off)
			{
				// Withdrawing sends no price, so it needs no price check.
				Singleton<AuctionControl>.Instance.OffStall(id);
			}
			else if(opr == AuctionMode.Opr.OnAgain)
			{
				if(string.IsNullOrEmpty(inputPSell.value) || Convert.ToUInt32(inputPSell.value) < priceLimit)
				{
					global::com.game.Public.Message.MessageManager.Show(string.Format(LanguageManager.GetWord("AuctionSellView_800"),priceLimit),global::com.game.Public.Message.MessageManager.ShowType.NORMAL);
					return;
				}
				Singleton<AuctionControl>.Instance.OnAgain(id, Convert.ToUInt32(inputPSell.value));
			}
			// The dialog closes right after sending the request, without waiting for the server's
			// answer.
			CloseView();
		}
		
		/// <summary> 打开面板 </summary>
		public void Open(uint goodsId, uint id, AuctionMode.Opr opr, uint price = 0)
		{
			this.goodsId = goodsId;
			this.id = id;
			this.opr = opr;
			this.price = price;
			// base.OpenView is called directly because this class's parameterless OpenView
			// override is empty, so callers must go through Open to show the dialog.
			base.OpenView();
		}
		
		/// <summary> 打开面板 </summary>
		public override void OpenView()
		{
		}
	}
}
