/*
 * Hosts the auction window, which has a buy tab and a sell tab whose panels are separate singleton
 * views bound to child objects. On opening, it requests filter config, sellable ids, watched
 * items, the buy limit and password state, then shows a waiting overlay. It tracks the replies
 * with four flags set in DataUpdated. When all four are set, it shows itself, closes the overlay,
 * stops listening to plain data updates and starts the first-time guide. Search results that
 * arrive with a parameter are forwarded to the buy panel, and Clear resets the flags for the next
 * opening.
 */
using com.game.module.test;
using UnityEngine;
using com.game.Public.Confirm;
using com.game.Public.Message;
using Com.Game.Module.Waiting;

/// <summary>
/// 拍卖行系统
/// </summary>
namespace Assets.Scripts.com.game.module.Auction
{
	/// <summary>
	///  界面
	/// </summary>
	class AuctionView : BaseView<AuctionView>
	{
        private UIToggle toggleBuy;
        private Button psw;
        /// <summary> 获取筛选配置表 </summary>
        private bool isGetScreening;
        /// <summary> 获取出售配置表 </summary>
        private bool isGetSellId;
        /// <summary> 获取关注数据 </summary>
        private bool isGetAttention;
        /// <summary> 获取拍卖行信息 </summary>
        private bool isGetAuctionInfo;
        /// <summary> 过滤类别 </summary>
        private byte typeIndex = 1;

		
		/// <summary> 构造函数 </summary>
		public AuctionView ()
		{

		}

		/// <summary> Prefab路径 </summary>
		public override string url
		{
			get
			{
				return "UI/Auction/AuctionView.assetbundle";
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

        /// <summary> 面板层级 </summary>
        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }

		/// <summary> 需要显示货币 </summary>
		public override bool IsShowMoney
		{
			get 
			{
				return true;
			}
		}

		/// <summary> 子控件初始化 </summary>
		protected override void Init()
		{
			FindInChild<Button>("btn_close").onClick = (o)=>{ CloseView(); };
			psw = FindInChild<Button>("psw");
			psw.onClick = setPsw;

			toggleBuy = FindInChild<UIToggle>("toggles/buy");
			toggleBuy.onStateChange = onToggleBuy;
			FindInChild<UIToggle>("toggles/sell").onStateChange = onToggleSell;


			// The sub panels reuse child objects of this prefab, so they must be bound here before
			// the tab toggles open them.
			Singleton<SubBuyView>.Instance.gameObject = FindChild("buyView");
			Singleton<SubSellView>.Instance.gameObject = FindChild("sellView");

		}

		private void setPsw(GameObject go)
		{
			// The choice of password view waits for fresh password state from the server;
			// requestPswInfoCallBack then reads isSetPsw.
			Singleton<AuctionControl>.Instance.requestPswInfo(requestPswInfoCallBack);
		}

		private void requestPswInfoCallBack()
		{
			if(Singleton<AuctionMode>.Instance.isSetPsw)
			{
				//提示修改密码
				Singleton<AuctionPswChange>.Instance.OpenView();
			}
			else
			{
				Singleton<AuctionPasswordSetting>.Instance.OpenView();
			}
		}
		
		/// <summary> 注册相应监听事件 </summary>
		public override void RegisterUpdateHandler()
		{
			Singleton<AuctionMode>.Instance.dataUpdatedWithParam += DataUpdatedWithParam;
			Singleton<AuctionMode>.Instance.dataUpdated += DataUpdated;
		}
		
		/// <summary> 取消相应监听事件 </summary>
		public override void CancelUpdateHandler()
		{
			Singleton<AuctionMode>.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;
			Singleton<AuctionMode>.Instance.dataUpdated -= DataUpdated;
		}

		/// <summary> 关闭前处理逻辑 </summary>
		protected override void HandleBeforeCloseView()
		{
			// The sub panels are closed explicitly because they are singletons that live on this
			// view's children.
			Singleton<SubBuyView>.Instance.CloseView();
			Singleton<SubSellView>.Instance.CloseView();
		}

		/// <summary> 数据更新回调 </summary>
		public override void DataUpdated(object sender, int code)
		{
			if(sender == Singleton<AuctionMode>.Instance)
			{
				if(code == (int)AuctionMode.EventCode.MEPROPERTY) 
				{
					isGetSellId = true;
				}
				else if(code == (int)AuctionMode.EventCode.SCREENING)
				{
					//筛选配置信息
					isGetScreening = true;
				}
				else if(code == (int)AuctionMode.EventCode.ATTENTION)
				{
					//关注信息
					isGetAttention = true;
					// With no watched items, the buy panel fetches the default list for typeIndex,
					// and the auction-info flag waits for that SEARCH reply. Otherwise, the
					// watched items count as the auction info.
					if(Singleton<AuctionMode>.Instance.listAttention.Count <= 0)
					{
						Singleton<SubBuyView>.Instance.GetDefaultInfo(typeIndex);
					}
					else
					{
						isGetAuctionInfo = true;
					}
				}
				else if(code == (int)AuctionMode.EventCode.SEARCH)
				{
					isGetAuctionInfo = true;
				}
			}
			
			// Replies may arrive in any order, and the window is revealed only once all four have
			// arrived.
			if(isGetScreening && isGetSellId && isGetAttention && isGetAuctionInfo)
			{
				gameObject.SetActive(true);
                //主界面上有个遮罩窗,遮住了下面所有界面
                Singleton<WaitingView>.Instance.CloseView();
                // Unsubscribing here keeps later updates from running the reveal again; the later
                // removal in CancelUpdateHandler then leaves the delegate unchanged.
                Singleton<AuctionMode>.Instance.dataUpdated -= DataUpdated;
                //--------引导相关，请勿删除----------
                if (!global::com.game.Public.LocalVar.LocalVarManager.GetBool("GUIDE_AUTION"))
                {
                    global::com.game.Public.LocalVar.LocalVarManager.SetBool("GUIDE_AUTION", true);
                    global::com.game.module.Guide.GuideScriptManager.Instance.BeginScript(182);
                }
                    //--------引导相关，请勿删除----------
            
            }
		}

		/// <summary> 数据更新回调（带参数） </summary>
		private void DataUpdatedWithParam(object sender, int code, object param)
		{
			if(sender == Singleton<AuctionMode>.Instance)
			{
				if(code == (int)AuctionMode.EventCode.SEARCH_QUERY)
				{
					SearchVo searchVo = param as SearchVo;
					
					Singleton<SubBuyView>.Instance.updateSearch(searchVo);
					updateTag(searchVo);
				}
			}
		}

		/// <summary> 更新 </summary>
		private void updateTag(SearchVo searchVo)
		{
			// Only a Buy tag switches the buy tab on, but the buy panel is put into search mode
			// for any tag.
			AuctionMode.Tag tag = (AuctionMode.Tag)searchVo.tag;
			if(tag == AuctionMode.Tag.Buy)
			{
				toggleBuy.value = true;
			}
			Singleton<SubBuyView>.Instance.opr = SubBuyView.Opr.Search;
		}

		
		/// <summary> 打开面板后处理逻辑 </summary>
		protected override void HandleAfterOpenView()
		{
			toggleBuy.value = true;
			Singleton<AuctionControl>.Instance.GetScreening();
			Singleton<AuctionControl>.Instance.GetSellIds();
			Singleton<AuctionControl>.Instance.GetAttentionInfo();
			Singleton<AuctionControl>.Instance.GetBuyLimit();
			// The window stays hidden while neither sell ids nor filter config has arrived;
			// DataUpdated shows it again once all replies are in.
			if(!isGetSellId && !isGetScreening)
			{
				gameObject.SetActive(false);
			}
			Singleton<WaitingView>.Instance.OpenView(true, null);

			// Resets the window's vertical position to -20 on every opening.
			Vector3 pos = gameObject.transform.localPosition;
			pos.y = -20;
			gameObject.transform.localPosition = pos;

			// Passing null only refreshes the password state and opens no view.
			Singleton<AuctionControl>.Instance.requestPswInfo(null);
		}
		
		private void onToggleBuy(bool state)
		{
			if(state)
			{
				Singleton<SubBuyView>.Instance.SetTag(AuctionMode.Tag.Buy);
                // A type the player already picked in the buy panel takes priority over typeIndex.
                // NULL means no type was picked, so the type passed to OpenView is used instead.
                if (Singleton<SubBuyView>.Instance.curType != (byte)AuctionRoleGood.ItemType.NULL)
                {
                    typeIndex = Singleton<SubBuyView>.Instance.curType;
                }
                Singleton<SubBuyView>.Instance.OpenView(typeIndex);

				// The password button moves to a different spot for each tab.
				psw.transform.localPosition = new Vector3(55, -195, 0);
			}
			else
			{
				Singleton<SubBuyView>.Instance.CloseView();
			}
			
		}

		private void onToggleSell(bool state)
		{
			if(state)
			{
				Singleton<SubSellView>.Instance.OpenView();

				psw.transform.localPosition = new Vector3(248, -203, 0);
			}
			else
			{
				Singleton<SubSellView>.Instance.CloseView();
			}
		}

		/// <summary> 清除 </summary>
		public override void Clear()
		{
			base.Clear();
			Singleton<SubBuyView>.Instance.Clear();
			// Resetting the four flags makes the next opening wait for fresh replies again.
			isGetAuctionInfo = isGetAttention = isGetSellId = isGetScreening = false;
		}
		
		/// <summary> 打开面板 typeIndex:默认筛选类型</summary>
		public void OpenView(byte typeIndex = 1)
		{
			// typeIndex must be stored before base.OpenView, because the open path and the
			// watched-items reply both read it.
			this.typeIndex = typeIndex;
			
			//基础筛选条件
			base.OpenView();
		}
	}
}
