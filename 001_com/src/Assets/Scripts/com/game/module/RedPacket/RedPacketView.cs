/*
 * Drives the red packet window: a left side for sending a world or guild red packet or browsing
 * records, and a right side showing the player's red packet account. Init looks up every widget
 * and wires the toggles and buttons. OpenView stores which tab to start on, and
 * HandleAfterOpenView selects that tab and requests the account and the first page of each record
 * list. Data comes back through DataUpdated, which redraws the account or the record grid from the
 * RedPacketMode, GuildRedPacketMode and RoleMode singletons. Send requests go through
 * RedPacketControl only after onBtnSendClick has checked the inputs and the player has confirmed.
 */
using System;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.utils;
using UnityEngine;
using com.game.module.test;
using Proto;
using Com.Game.Module.Guild;
using com.game.vo;
using Com.Game.Module.Role;
using Com.Game.Module.Chat;
using com.u3d.bases.display.character;

namespace Assets.Scripts.com.game.module.RedPacket
{
	/// <summary>
	/// Singleton view loaded from an asset bundle and shown on the middle layer with the money bar
	/// visible; isDestroy returning true means the widgets are rebuilt, and Init runs again, each
	/// time the view is loaded.
	/// </summary>
	internal class RedPacketView : BaseView<RedPacketView>
	{


        /// <summary>
        /// Total money bounds for one packet: 10 to 10000, starting at 100. moneyInputMinDef is
        /// also reused as the password length limit.
        /// </summary>
        private const int moneyInputMaxDef = 10000;
        private const int moneyInputMinDef = 10;
        private const int moneyDef = 100;

        /// <summary>
        /// Packet count bounds: at least 5, at most 50 in the world channel. countInputMaxDef (50)
        /// is also the step used by the money +/- buttons.
        /// </summary>
        private const int countInputMaxDef = 50;
        private const int countInputMinDef = 5;
        private const int countDef = 5;
		
		public UIToggle togWorld;
		public UIToggle togGuild;
		public UIToggle togRecord;

		private UILabel txtTitle;

		//发送一个红包
		private GameObject sendRedPacketGo;

		private UIInput iptTotalMoney;
		private UIInput iptCount;
		private UIInput iptWords;

		private UILabel txtTotalMoneyDesc;
		private UILabel txtCountDesc;
        private UILabel txt3;

		private Button btnIncreaseMoney;
		private Button btnDecreaseMoney;

		private Button btnIncreaseCount;
		private Button btnDecreaseCount;
		
		private Button btnSend;
        private Button autoget;

        /// <summary>
        /// Checked means a password (key) packet; its value is sent as the last byte of request2 (1
        /// or 0).
        /// </summary>
        private UIToggle togPackType;//口令类型
        private bool isKeyPack;

		//我的红包账户
		private GameObject myAccountGo;

		private UILabel txtMyNum;
		private UILabel txtSend;
		private UILabel txtReceive;
		private UILabel txtLimitNum;

		private GameObject recordGo;
		private GameObject gridItemTemplate;
		private GameObject addMore;
		private UIScrollView scrollView;
		private UIGrid grid;
		
		private UIToggle togSend;
        private UIToggle togReceive;
        private UIToggle togSystem;

        private GameObject tipsRecord;
        private GameObject tipsReceive;
        private GameObject tipsSend;
        private GameObject tipsAutoGet;
		/// <summary>
		/// Set by OpenView and read once in HandleAfterOpenView to pick the starting left tab.
		/// </summary>
		private RedPacketSubViewType subViewType = RedPacketSubViewType.world;
        /// <summary>
        /// When true and the record tab is opened, a bulk auto-get request is sent before the tab
        /// is selected.
        /// </summary>
        bool IsRecordAutoGet;
        /// <summary>
        /// Last left toggle that was accepted, so a rejected guild click can switch back to it.
        /// </summary>
        private UIToggle oldCurrent;
        /// <summary>
        /// Upper bound for the packet count in the current channel, recomputed by UpdateInputMax on
        /// every left tab change.
        /// </summary>
        private int countInputMax = countInputMaxDef;

		public override string url {
			get { return "UI/RedPacket/RedPacketView.assetbundle"; }
		}

		public override ViewType viewType {
			get { return ViewType.NormalView; }
		}

		public override ViewLayer layerType {
			get { return ViewLayer.MiddleLayer; }
		}

		public override bool IsShowMoney {
			get { return true; }
		}

		public override bool isDestroy {
			get { return true; }
		}

		protected override void Init() {
			this.FindInChild<Button>("right/btn_close").onClick = delegate(GameObject go) {
				this.CloseView();  ;
			};

			myAccountGo = FindChild("right");
			sendRedPacketGo = FindChild("left/sendRedPacket");
			recordGo = FindChild("left/record");

			togWorld = this.FindInChild<UIToggle>("left/function/world");
			togGuild = this.FindInChild<UIToggle>("left/function/guild");
			togRecord = this.FindInChild<UIToggle>("left/function/record");
			txtTitle = this.FindInChild<UILabel>("title");

            /////////////////////////红包口令
            txt3 = this.FindInChild<UILabel>("left/sendRedPacket/txt3");
            
            togPackType = this.FindInChild<UIToggle>("left/sendRedPacket/packtype");
            // Switching between normal and password packets clears the typed text and changes the
            // label, the hint and the character limit (10 for a password, 30 otherwise). iptWords
            // is assigned further down, but this handler only reads it when the toggle fires.
            togPackType.onStateChange = (o) =>
            {
                isKeyPack = o;
                if (isKeyPack)
                {
                    txt3.text = LanguageManager.GetWord("RedPacketView_2700");
                    iptWords.characterLimit = moneyInputMinDef;
                    iptWords.value = String.Empty;
                    iptWords.defaultText = LanguageManager.GetWord("RedPacketView_2800");
                }
                else
                {
                    txt3.text = LanguageManager.GetWord("RedPacketView_2600");
                    iptWords.characterLimit = 30;
                    iptWords.value = String.Empty;
                    iptWords.defaultText = LanguageManager.GetWord("RedPacketView_100");
                }
            };
            //////////////////////////
			iptTotalMoney = this.FindInChild<UIInput>("left/sendRedPacket/totalMoney");
			// Inputs start at the defaults (100 money, 5 packets) until UpdateInputMax resets the
			// count.
			iptTotalMoney.value = moneyDef.ToString();

			iptCount = this.FindInChild<UIInput>("left/sendRedPacket/count");
			iptCount.value = countDef.ToString();

			iptWords = this.FindInChild<UIInput>("left/sendRedPacket/content");

			txtCountDesc = this.FindInChild<UILabel>("left/sendRedPacket/desc1");
			txtTotalMoneyDesc = this.FindInChild<UILabel>("left/sendRedPacket/desc2");

			btnDecreaseCount = this.FindInChild<Button>("left/sendRedPacket/btn_decrease_count");
			btnDecreaseCount.onClick = onDecreaseCount;

			btnIncreaseCount = this.FindInChild<Button>("left/sendRedPacket/btn_increase_count");
			btnIncreaseCount.onClick = onIncreaseCount;

			btnDecreaseMoney = this.FindInChild<Button>("left/sendRedPacket/btn_decrease_money");
			btnDecreaseMoney.onClick = onDecreaseMoney;

			btnIncreaseMoney = this.FindInChild<Button>("left/sendRedPacket/btn_increase_money");
			btnIncreaseMoney.onClick = onIncreaseMoney;
			btnSend = this.FindInChild<Button>("left/sendRedPacket/btn_send");
			btnSend.onClick = onBtnSendClick;

			//我的红包账户
			txtMyNum = this.FindInChild<UILabel>("right/num");
			txtSend = this.FindInChild<UILabel>("right/send");
			txtReceive = this.FindInChild<UILabel>("right/receive");
			txtLimitNum = this.FindInChild<UILabel>("right/numedu");

            autoget = this.FindInChild<Button>("left/record/autoget");
            autoget.onClick = this.OnAutoGetClick;
            // The auto-get badge stays hidden until updateTips finds something to collect.
            tipsAutoGet = this.FindChild("left/record/autoget/hhhd");
            tipsAutoGet.SetActive(false);

			//红包中转
			scrollView = this.FindInChild<UIScrollView>("left/record/ScrollView");
			grid = this.FindInChild<UIGrid>("left/record/ScrollView/Grid");
			
			togSend = this.FindInChild<UIToggle>("left/record/send");
			togReceive = this.FindInChild<UIToggle>("left/record/receive");
            togSystem = this.FindInChild<UIToggle>("left/record/system");
			// Hidden row template; showRedPacketRecord clones it with NGUITools.AddChild when the
			// grid runs out of rows.
			gridItemTemplate = this.FindChild("left/record/ScrollView/Grid/0");
			gridItemTemplate.SetActive(false);
			// The "load more" entry lives inside the grid itself, so the row loop has to skip it,
			// and grid.Reposition places it after the rows.
			addMore = this.FindChild("left/record/ScrollView/Grid/z");
			addMore.GetComponent<UIWidgetContainer>().onClick = AddMore;
            tipsRecord = NGUITools.FindChild(togRecord.gameObject, "tips");
            tipsReceive = NGUITools.FindChild(togReceive.gameObject, "tips");
            tipsSend = NGUITools.FindChild(togSend.gameObject, "tips");
            NGUITools.FindChild(togSystem.gameObject, "tips").SetActive(false);
            
			// All three left toggles share one handler and all three record sub-tabs share
			// another; each handler reads UIToggle.current to find out which toggle fired.
			togRecord.onStateChange = togWorld.onStateChange = togGuild.onStateChange = OnLeftToggleChange;
			togSend.onStateChange = togReceive.onStateChange = togSystem.onStateChange = OnTopToggleChange;
			// The receive list is the default record sub-tab.
			togReceive.value = true;
            togSystem.value = false;
            togSend.value = false;


			iptWords.defaultText = LanguageManager.GetWord("RedPacketView_100");
			iptWords.label.maxLineCount = 3;
		}

        /// <summary>
        /// Stores the starting tab and the auto-get flag before the base class opens the view;
        /// HandleAfterOpenView reads them after loading.
        /// </summary>
        public void OpenView(RedPacketSubViewType type, bool IsRecordAutoGet=false)
        {
            this.IsRecordAutoGet = IsRecordAutoGet;
            subViewType = type;
            base.OpenView();
        }

		/// <summary>
		/// Selecting a toggle here fires OnLeftToggleChange, which shows the matching panel, sets
		/// the title and count limits and, for the record tab, asks for the first sent page.
		/// </summary>
		protected override void HandleAfterOpenView() {
			switch(subViewType) {
				case RedPacketSubViewType.world:
					togWorld.value = true;
					break;
				case RedPacketSubViewType.guild:
					togGuild.value = true;
					break;
				case RedPacketSubViewType.record:
                    if (IsRecordAutoGet)
                    {
                        Singleton<RedPacketControl>.Instance.AutoGetRedPacket();
                    }
					togRecord.value = true;
					break;
			}
			// Loads the account info, page 1 of the sent list (request7), page 1 of the received
			// list (request8) and page 1 of the world system list; the replies arrive later
			// through DataUpdated.
			Singleton<RedPacketControl>.Instance.request1();
			Singleton<RedPacketControl>.Instance.request7(1);
			Singleton<RedPacketControl>.Instance.request8(1);
			Singleton<GuildRedPacketMode>.Instance.SendRedPacketMySendInfo(GuildRedPacketMode.RedPacketChannel.WORLD,1);
			showMyAcount();
            updateTips();
		}

		protected override void HandleBeforeCloseView() {
		}

		#region Update
		/// <summary>
		/// Subscribes to the three data sources; CancelUpdateHandler removes exactly the same
		/// handlers so the view stops receiving events once it is closed.
		/// </summary>
		public override void RegisterUpdateHandler() {
			Singleton<RedPacketMode>.Instance.dataUpdated += DataUpdated;
			Singleton<GuildRedPacketMode>.Instance.dataUpdated += DataUpdated;
			Singleton<RoleMode>.Instance.dataUpdated += DataUpdated;
		}

		public override void CancelUpdateHandler() {
			Singleton<RedPacketMode>.Instance.dataUpdated -= DataUpdated;
			Singleton<GuildRedPacketMode>.Instance.dataUpdated -= DataUpdated;
			Singleton<RoleMode>.Instance.dataUpdated -= DataUpdated;
		}

		/// <summary>
		/// Routes each model event by sender and code: account or fortune changes redraw the right
		/// panel, and list replies redraw the grid and the red dot badges.
		/// </summary>
		public override void DataUpdated (object sender, int code)
		{
			if(sender == (object)Singleton<RedPacketMode>.Instance) {
				if(code == Singleton<RedPacketMode>.Instance.UPDATE_CODE_1
					|| code == Singleton<RedPacketMode>.Instance.UPDATE_CODE_0
				) {
					showMyAcount();
				}
				else if(code == Singleton<RedPacketMode>.Instance.UPDATE_CODE_8) {
					// The scroll view is reset only when page 1 arrives, so loading later pages
					// through AddMore keeps the player's scroll position.
					showRedPacketRecord(Singleton<RedPacketMode>.Instance.RecvMsg.page == 1);
                    updateTips();
				}
				else if(code == Singleton<RedPacketMode>.Instance.UPDATE_CODE_7) {
					showRedPacketRecord(Singleton<RedPacketMode>.Instance.SendMsg.page == 1);
                    updateTips();
				}
			}
			if(sender == (object)Singleton<GuildRedPacketMode>.Instance) {
				if(code == GuildRedPacketMode.UPDATE_WORLD) {
					showRedPacketRecord(Singleton<RedPacketMode>.Instance.SendMsg.page == 1);
				}
			}
			if(sender == (object)Singleton<RoleMode>.Instance) {
				if(Singleton<RoleMode>.Instance.UPDATE_FORTUNE == code) {
					showMyAcount();
				}
			}
		}

		/// <summary>
		/// Handles a left tab switch by showing the record panel or the send panel, refreshing the
		/// count limits and title, and remembering the accepted toggle.
		/// </summary>
		private void OnLeftToggleChange(bool state) {
			// 一个状态下会收到两次 state 的值，这个是为了降为1次
			if(!state)return;
			// A player without a guild (guildId 0) cannot use the guild tab: a message is shown,
			// the previously accepted tab is reselected and the guild toggle is cleared.
			if(MeVo.instance.guildId == 0 && UIToggle.current == togGuild) {
                MessageManager.Show(LanguageManager.GetWord("RedPacketView_200"));
                if (oldCurrent == togWorld)
                {
                    togWorld.value = true;
                }
                else if(oldCurrent = togRecord)
                {
                    togRecord.value = true;
                }
                togGuild.value = false;
				return;
			}
			// The record panel and the send panel are mutually exclusive; the world and guild tabs
			// share the same send form.
			recordGo.SetActive(UIToggle.current == togRecord);
			sendRedPacketGo.SetActive(UIToggle.current != togRecord);
            if (UIToggle.current == togRecord)
            {
                Singleton<RedPacketControl>.Instance.request7(1);
            }
			// Runs on every accepted switch, so the count input is reset to the channel's default
			// each time.
			UpdateInputMax();

			// update the title's name
			if(UIToggle.current == togWorld) {
				txtTitle.text = LanguageManager.GetWord("RedPacketView_300");
			}
			else if(UIToggle.current == togGuild) {
				txtTitle.text = LanguageManager.GetWord("RedPacketView_400");
			}
			else if(UIToggle.current == togRecord) {
				txtTitle.text = LanguageManager.GetWord("RedPacketView_500");
			}

            oldCurrent = UIToggle.current;
		}

		/// <summary>
		/// Any record sub-tab change redraws the grid from the cached list for that tab and scrolls
		/// back to the top.
		/// </summary>
		private void OnTopToggleChange(bool state) {
			// 一个状态下会收到两次 state 的值，这个是为了降为1次
			if(!state)return;
			
			showRedPacketRecord(true);
		}
		
		#endregion

		/// <summary>
		/// Row count for the active record sub-tab, checked in the order receive, send, system. It
		/// also shows the auto-get button for receive and system and hides it for send, so calling
		/// it changes the view.
		/// </summary>
		private int GetListLenght() {
			//如果togReceive.value为true时
			if(togReceive.value) {
				autoget.SetActive(true);
				return Singleton<RedPacketMode>.Instance.RecvMsg.list.Count;
			} 
			//如果togSend.value为true时
			else if(togSend.value) {
				autoget.SetActive(false);
				return Singleton<RedPacketMode>.Instance.SendMsg.list.Count;
			}
            else if(togSystem.value) {
                autoget.SetActive(true);
                return Singleton<GuildRedPacketMode>.Instance.RedPacketSystemList.list.Count;
            }
			else{
				return 0;
			}
			
		}
		
		/// <summary>
		/// The current page and total page count of the active list; showRedPacketRecord compares
		/// them to decide whether "load more" is shown.
		/// </summary>
		private int GetListPage() {
			//如果togReceive.value为true时
			if(togReceive.value) {
				return Singleton<RedPacketMode>.Instance.RecvMsg.page;
			} 
			//如果togSend.value为true时
			else if(togSend.value) {
				return Singleton<RedPacketMode>.Instance.SendMsg.page;
			}
            else if (togSystem.value)
            {
                return Singleton<GuildRedPacketMode>.Instance.RedPacketSystemList.page;
            }
			else{
				return 0;
			}
		}
		
		private int GetListTotalPage() {
			//如果togReceive.value为true时
			if(togReceive.value) {
				return Singleton<RedPacketMode>.Instance.RecvMsg.totalPage;
			} 
			//如果togSend.value为true时
			else if(togSend.value) {
				return Singleton<RedPacketMode>.Instance.SendMsg.totalPage;
			}
            else if (togSystem.value)
            {
                return Singleton<GuildRedPacketMode>.Instance.RedPacketSystemList.totalPage;
            }
			else {
				return 0;
			}
		}
		
		/// <summary>
		/// Returns row i of the active list as object so setRecordGridItem can pick the layout from
		/// its runtime type; i must be below GetListLenght's count.
		/// </summary>
		private object GetList(int i) {
			//如果togReceive.value为true时
			if(togReceive.value) {
				return Singleton<RedPacketMode>.Instance.RecvMsg.list[i];
			} 
			//如果togSend.value为true时
			else if(togSend.value) {
				return Singleton<RedPacketMode>.Instance.SendMsg.list[i];
			}
            else if (togSystem.value)
            {
                return Singleton<GuildRedPacketMode>.Instance.RedPacketSystemsendlist[i];
            }
			else {
                return null;
			}
		}
		
		/// <summary>
		/// showRedPacketRecord
		/// </summary>
		/// <param name="Reposition">If set to <c>true</c> reposition.</param>
		private void showRedPacketRecord(bool Reposition = true) {
			int n = GetListLenght();
			
			for(int i=0; i<grid.transform.childCount; i++) {
				grid.transform.GetChild(i).gameObject.SetActive(false);
			}
			
			int j = 0;
			GameObject item;
			// i counts data rows and j counts grid children; only j advances when the addMore
			// child is met, so no data row is skipped. Example: 3 rows over children [row,
			// addMore] fill child 0, skip child 1, then clone two new rows.
			for(int i=0; i<n; ) {
				if(j<grid.transform.childCount) {
					item = grid.transform.GetChild(j).gameObject;
					if(item == addMore) {
						j++;
						continue;
					}
				} else {
					item = NGUITools.AddChild(grid.gameObject, gridItemTemplate);
				}
				setRecordGridItem(item, GetList(i), i);
				j++;
				i++;
			}
			
			// "Load more" is shown only while page < totalPage, for example page 1 of 3.
			addMore.SetActive(GetListPage() < GetListTotalPage());
			
			if(Reposition) {
				scrollView.ResetPosition();
			}
			grid.Reposition();
		}
		
		/// <summary>
		/// Fills one row by data type: received packets show their status text (or the money once
		/// state is 2), while sent and paid packets show the money and a claimed/total count. Each
		/// row's click handler is set here again, because rows are reused between sub-tabs.
		/// </summary>
		private void setRecordGridItem(GameObject item, object data, int index) {
			item.SetActive(true);
			UILabel type = NGUITools.FindInChild<UILabel>(item, "type");
			UILabel time = NGUITools.FindInChild<UILabel>(item, "time");
			UILabel name = NGUITools.FindInChild<UILabel>(item, "name");
			UILabel money = NGUITools.FindInChild<UILabel>(item, "money");
			UILabel status = NGUITools.FindInChild<UILabel>(item, "status");
			UISprite sprTips = NGUITools.FindInChild<UISprite>(item, "tips");
			UISprite sprIcon = NGUITools.FindInChild<UISprite>(item, "money/icon");
			NGUITools.SetActive(sprTips, false);
			// Received rows show the status text by default and the money only when recvState is
			// 2.
			if(data is PCustomDataType.PRecvRedPacket) {
				NGUITools.SetActive(money, false);
				NGUITools.SetActive(status, true);
				
				var d = (PCustomDataType.PRecvRedPacket)data;
				type.text = Singleton<RedPacketMode>.Instance.GetTypeDesc((RedPacketType)d.type);
				
				time.text = TimeUtil.GetTimeYyyymmdd(d.time);
				name.text  = string.Format("【{0}】", d.name);
				name.autoResizeBoxCollider = true;

				switch((RedPacketStatus)d.recvState) {
					case RedPacketStatus.CanGet: // 可领取状态
						status.text = string.Format("[09C600]{0}[-]", LanguageManager.GetWord("RedPacketView_700"));
						break;
					case RedPacketStatus.HadGet: // 已领取状态
						status.text = string.Format("[FFFFFF]{0}[-]", LanguageManager.GetWord("RedPacketView_800"));
						break;
					case RedPacketStatus.NoLeft: // 已领完状态
						status.text = string.Format("[FF0001]{0}[-]", LanguageManager.GetWord("RedPacketView_900"));
						break;
					case RedPacketStatus.DateOut: // 已过期状态
						status.text = string.Format("[FF0001]{0}[-]", LanguageManager.GetWord("RedPacketView_1000"));
						break;
				}
				sprIcon.spriteName = "icon_bz_1";
				// The per-row red dot uses the same recvState == 1 test that updateTips uses for
				// the tab badges.
				NGUITools.SetActive(sprTips, d.recvState == 1);
				if(d.recvState == 2) {
					NGUITools.SetActive(money, true);
					NGUITools.SetActive(status, false);
					money.text = d.diam.ToString();
				}
				// The row name holds a zero-padded index and the packet id separated by commas,
				// for example "0003,1024"; the click handlers get the id back by splitting on ','.
				item.name = string.Format("{0:d4}", index) + "," + d.packetId;
				item.GetComponent<UIWidgetContainer>().onClick = onRecevGridItemClick;
			} 
			else if(data is PCustomDataType.PSendRedPacket) {
				NGUITools.SetActive(money, true);
				NGUITools.SetActive(status, false);

				var d = (PCustomDataType.PSendRedPacket)data;
				type.text = Singleton<RedPacketMode>.Instance.GetTypeDesc((RedPacketType)d.type);
				time.text = TimeUtil.GetTimeYyyymmdd(d.time);
				name.text = string.Format(LanguageManager.GetWord("RedPacketView_600"), d.recvNum, d.packetNum);
				name.GetComponent<UIWidgetContainer>().onClick = null;
				money.text = d.money.ToString();
				sprIcon.spriteName = "hongbao";
				// Sent rows also carry the packet type as a third field, which onSendGridItemClick
				// reads to choose which request to send.
				item.name = string.Format("{0:d4}", index) + "," + d.packetId + "," + d.type;
				item.GetComponent<UIWidgetContainer>().onClick = onSendGridItemClick;
			} else if (data is PCustomDataType.PSendPayRedPacket) {
				NGUITools.SetActive(money, true);
				NGUITools.SetActive(status, false);
				var sendData = (PCustomDataType.PSendPayRedPacket)data;
				type.text = Singleton<RedPacketMode>.Instance.GetTypeDesc(RedPacketType.World);
                time.text = TimeUtil.GetTimeYyyymmdd(sendData.time);
				name.text = string.Format(LanguageManager.GetWord("RedPacketView_600"), sendData.recvNum, sendData.packetNum);
				name.GetComponent<UIWidgetContainer>().onClick = null;
				money.text = sendData.money.ToString();
				sprIcon.spriteName = "hongbao";
				item.name = string.Format("{0:d4}", index) + "," + sendData.packetId;
				// The paid packet is captured by the lambda, so this row's click does not depend
				// on parsing its name.
				item.GetComponent<UIWidgetContainer>().onClick = o=>{
                    Singleton<GuildRedPacketMode>.Instance.SendRedPacketInfo(sendData.packetId);
				};
			}
		}
		
		/// <summary>
		/// 点击红包Name
		/// </summary>
		/// <param name="go">Go.</param>
		private void onNameClick(GameObject go) {
			int index = int.Parse(go.transform.parent.name.Split(',')[0]);
			ulong roleId = Singleton<RedPacketMode>.Instance.RecvMsg.list[index].roleId;
			if(roleId == MeVo.instance.Id) {
				return;
			}

			Singleton<OtherInfoView>.Instance.OpenView(roleId);
		}

		/// <summary>
		/// 点击发出的红包Item
		/// </summary>
		/// <param name="go">Go.</param>
		private void onSendGridItemClick(GameObject go) {
			// Types 3 and 4 are sent to GuildRedPacketMode.SendRedPacketInfo; every other type
			// goes to RedPacketControl.request4.
			uint packetId = uint.Parse(go.name.Split(',')[1]);
			byte type = byte.Parse(go.name.Split(',')[2]);
			if(type == 3 || type == 4) {
				Singleton<GuildRedPacketMode>.Instance.SendRedPacketInfo(packetId);
				return;
			} 
			
			Singleton<RedPacketControl>.Instance.request4(packetId);
		}

		/// <summary>
		/// 点击接收到的红包Item
		/// </summary>
		/// <param name="go">Go.</param>
		private void onRecevGridItemClick(GameObject go) {
			// Looks the received packet up again by id in RedPacketMode, and opens the grab view
			// only when it is still found.
			uint id = uint.Parse(go.name.Split(',')[1]);
			var recvPacketData = Singleton<RedPacketMode>.Instance.GetRecvDataById(id);
			if(recvPacketData != null) {
				Singleton<RedPacketRobView>.Instance.OpenView(recvPacketData);
			}
		}
		
		/// <summary>
		/// The diamond count comes from MeVo, and the sent/received totals and the limit come from
		/// RedPacketMode; the limit shown is the same RedPacketMoney that onBtnSendClick checks.
		/// </summary>
		private void showMyAcount() {
			var account = Singleton<RedPacketMode>.Instance.MyRedPacketInfo;
			txtMyNum.text = MeVo.instance.diamond.ToString();
			txtSend.text = string.Format(LanguageManager.GetWord("RedPacketView_1100"), account.sendMoney, account.sendPacket);
			txtReceive.text = string.Format(LanguageManager.GetWord("RedPacketView_1200"), account.receiveDiam, account.receivePacket, account.bestLuck);
			txtLimitNum.text = string.Format(LanguageManager.GetWord("RedPacketView_1300"), Singleton<RedPacketMode>.Instance.RedPacketMoney);
		}

		/// <summary>
		/// Recomputes countInputMax and the count hint for the selected channel. World keeps 50.
		/// For guild, total is 1, so with any guild the branch always sets the maximum to 5; with
		/// no guild it stays 50.
		/// </summary>
		public void UpdateInputMax() {
			
			countInputMax = countInputMaxDef;
			if(togGuild.value) {
				int total = 1;
				if(MeVo.instance.guildId > 0) {
					if (total < 5) {
						countInputMax = 5;
					}
					else {
                        int a2 = Singleton<GuildMode>.Instance.GetGuildItem(MeVo.instance.guildId).info.memberNum;
                        countInputMax = a2;
					}
				}
				// The guild hint is filled with the minimum 5 and total.
				txtCountDesc.text = string.Format("[4e321e]" + LanguageManager.GetWord("RedPacketView_1400") + "[-]",countInputMinDef,total);
			}
			else if(togWorld.value) {
				txtCountDesc.text = string.Format("[4e321e]" + LanguageManager.GetWord("RedPacketView_1500") + "[-]",countInputMinDef,countInputMaxDef);;
			}
            // Resets the count to the smaller of the cap and 5, which is 5 for both channels as
            // computed above.
            iptCount.value = Math.Min(countInputMax, countInputMinDef).ToString();
		}

		/// <summary>
		/// Steps the count up by 5 and caps it: 12 becomes 17, and 48 becomes 50 in the world
		/// channel. Empty text counts as 0, so the first press gives 5.
		/// </summary>
		private void onIncreaseCount(GameObject go) {
			int t = String.IsNullOrEmpty(iptCount.label.text) ? 0 : Int32.Parse(iptCount.label.text);
			t += countInputMinDef;
			t = Math.Min(t, countInputMax);
			iptCount.value = t.ToString();
		}

		/// <summary>
		/// Steps the count down by 5 but never below 5: 7 becomes 5 rather than 2.
		/// </summary>
		private void onDecreaseCount(GameObject go) {
			int t = String.IsNullOrEmpty(iptCount.label.text) ? 0 : Int32.Parse(iptCount.label.text);
			t -= countInputMinDef;
			t = Math.Max(t, countInputMinDef);
			iptCount.value = t.ToString();
		}

		/// <summary>
		/// Money moves in steps of 50 and is capped at 10000: 9980 becomes 10000.
		/// </summary>
		private void onIncreaseMoney(GameObject go) {
			int t = String.IsNullOrEmpty(iptTotalMoney.label.text) ? 0 : Int32.Parse(iptTotalMoney.label.text);
			t += countInputMaxDef;
			t = Math.Min(t, moneyInputMaxDef);
			iptTotalMoney.value = t.ToString();
		}

		/// <summary>
		/// Money moves down by 50 but not below 10: 40 becomes 10.
		/// </summary>
		private void onDecreaseMoney(GameObject go) {
			int t = String.IsNullOrEmpty(iptTotalMoney.label.text) ? 0 : Int32.Parse(iptTotalMoney.label.text);
			t -= countInputMaxDef;
			t = Math.Max(t, moneyInputMinDef);
			iptTotalMoney.value = t.ToString();
		}

		/// <summary>
		/// Checks the send form in a fixed order and stops at the first problem with a message;
		/// when a value is out of range it writes the corrected value back into the input, so the
		/// player has to press send again. Only the world and guild tabs can send.
		/// </summary>
		private void onBtnSendClick(GameObject go) {
			byte type;
			if(togWorld.value) {
				type = (byte)RedPacketType.World;
			} else if(togGuild.value) {
				type = (byte)RedPacketType.Guild;
			} else {
				return;
			}

			// 校验计算红包个数
			int count = 0;
			
			// 校验计算红包金额
			int money = 0;
			// Guild-only check: when the count cap is below the minimum of 5, no valid count
			// exists and sending is blocked.
			if(countInputMax < countInputMinDef && togGuild.value) {
                MessageManager.Show(string.Format(LanguageManager.GetWord("RedPacketView_1600"), countInputMinDef));
				return;
			}
			
			if(String.IsNullOrEmpty(iptCount.label.text)) {
                MessageManager.Show(LanguageManager.GetWord("RedPacketView_1700"));
				return;
			}
			
			if(String.IsNullOrEmpty(iptTotalMoney.label.text)) {
                MessageManager.Show(LanguageManager.GetWord("RedPacketView_1800"));
				return;
			}
            // A password packet must have a password; a normal packet's blessing text may be
            // empty.
            if (String.IsNullOrEmpty(iptWords.value) && togPackType.value)
            {
                MessageManager.Show(LanguageManager.GetWord("RedPacketView_2900"));
                return;
            }

            // The advertisement filter runs on the blessing or password text before any number is
            // parsed.
            if (ChatFilterUtil.isAdvertisement(iptWords.label.text))
            {
                MessageManager.Show(LanguageManager.GetWord("RedPacketView_3000"));
                return;
            }

			// Parsing assumes the label holds only digits, which the +/- buttons keep true.
			count = Int32.Parse(iptCount.label.text);
			if(count < countInputMinDef) {
				count = countInputMinDef; 
				iptCount.value = count.ToString();
                MessageManager.Show(string.Format(LanguageManager.GetWord("RedPacketView_1900"), count));
				return;
			}
			
			// With the world cap of 50, entering 60 rewrites the input to 50 and shows the limit
			// message.
			if(count > countInputMax) {
				count = countInputMax;
				iptCount.value = count.ToString();
                MessageManager.Show(string.Format(LanguageManager.GetWord("RedPacketView_2000"), count));
				return;
			}
			int _moneyInputMax = moneyInputMaxDef;
			
			money = Int32.Parse(iptTotalMoney.label.text);
			if(money > _moneyInputMax) {
				money = _moneyInputMax;
				iptTotalMoney.value = money.ToString();
                MessageManager.Show(string.Format(LanguageManager.GetWord("RedPacketView_2100"), money));
				return;
			}
			// Money must be at least the larger of 10 and the count, so each packet can get at
			// least 1. Example: count 20 and money 15 gives a minimum of 20, message 2200, and the
			// input is set to 20; count 5 and money 8 gives a minimum of 10 and message 2300.
			if(money < Math.Max(moneyInputMinDef, count)) {
                if (count == Math.Max(moneyInputMinDef, count)) {
                    MessageManager.Show(string.Format(LanguageManager.GetWord("RedPacketView_2200")));
                }
                else {
                    MessageManager.Show(string.Format(LanguageManager.GetWord("RedPacketView_2300"), moneyInputMinDef));
                }
                money = Math.Max(moneyInputMinDef, count);
				iptTotalMoney.value = money.ToString();
				return;
			}
			// Money above the remaining limit shown on the right panel (RedPacketMoney) is refused
			// without changing the input.
			if(money > Singleton<RedPacketMode>.Instance.RedPacketMoney) {
                MessageManager.Show(string.Format(LanguageManager.GetWord("RedPacketView_2400")));
				return;
			}
			
			string content = string.Format(LanguageManager.GetWord("RedPacketView_2500"), iptTotalMoney.value); // 您确定花费 + {发红包需要的钻石数量} +钻石发送这个红包？
			string confirmKey = "RedPacket";
			
			// The request is built only in the confirm callback. Newlines are removed and the chat
			// word filter is applied first, and the count is sent as a byte, which the 50 cap
			// keeps in range.
			ConfirmMgr.Instance.ShowOkCancelAlert2(content,confirmKey, ()=>{
				string words = iptWords.label.text;
				words = words.Replace("\n", string.Empty);
				words = Singleton<ChatView>.Instance.FilterContent(words);
                Singleton<RedPacketControl>.Instance.request2(type, uint.Parse(iptTotalMoney.value), byte.Parse(iptCount.value), words, (byte)(togPackType.value?1:0));
			});
		}

		/// <summary>
		/// Requests the next page for the active sub-tab; a null list asks for page 1, otherwise
		/// page + 1. The reply comes back through DataUpdated, which appends without resetting the
		/// scroll.
		/// </summary>
		private void AddMore(GameObject obj) {
			
			// 当为系统消息时，请求系统消息
			if(togSystem.value) {
                Singleton<GuildRedPacketMode>.Instance.SendRedPacketMySendInfo(GuildRedPacketMode.RedPacketChannel.WORLD, Singleton<GuildRedPacketMode>.Instance.RedPacketSystemList == null ? (byte)1 : (byte)(Singleton<GuildRedPacketMode>.Instance.RedPacketSystemList.page+1));
			} else if(togReceive.value) {
				Singleton<RedPacketControl>.Instance.request8(Singleton<RedPacketMode>.Instance.RecvMsg == null ? (byte)1 : (byte)(Singleton<RedPacketMode>.Instance.RecvMsg.page+1));
			} else {
				Singleton<RedPacketControl>.Instance.request7(Singleton<RedPacketMode>.Instance.SendMsg == null ? (byte)1 : (byte)(Singleton<RedPacketMode>.Instance.SendMsg.page+1));
			}
		}

        /// <summary>
        /// Recomputes the red dot badges: "get" when any received packet has recvState 1, "pay"
        /// when an id in PayRedPacketTipsIdList matches a sent packet whose type is above 2. The
        /// record tab and auto-get badges show when either is true.
        /// </summary>
        private void updateTips()
        {
            bool tipsInGet = false;
            bool tipsInPay = false;
            foreach (PCustomDataType.PRecvRedPacket rp in Singleton<RedPacketMode>.Instance.RecvMsg.list)
            {
                if (rp.recvState == 1)
                {
                    tipsInGet = true;
                    break;
                }
            }
            // The break leaves only the inner loop; the outer loop keeps scanning the remaining
            // ids, which cannot change the result once it is true.
            foreach (PCustomDataType.PKeyValue item in Singleton<RedPacketMode>.Instance.PayRedPacketTipsIdList)
            {
                foreach (var payRp in Singleton<RedPacketMode>.Instance.SendMsg.list)
                {
                    if (item.key == payRp.packetId && payRp.type > 2)
                    {
                        tipsInPay = true;
                        break;
                    }
                }
            }
            tipsSend.SetActive(tipsInPay);
            tipsRecord.SetActive(tipsInGet || tipsInPay);
            tipsReceive.SetActive(tipsInGet);
            tipsAutoGet.SetActive(tipsInGet||tipsInPay);
        }

        /// <summary>
        /// Sends the same bulk auto-get request that OpenView can trigger for the record tab; the
        /// refreshed lists arrive through DataUpdated.
        /// </summary>
        private void OnAutoGetClick(GameObject obj)
        {
            Singleton<RedPacketControl>.Instance.AutoGetRedPacket();
        }
	}
}
