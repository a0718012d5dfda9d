/*
 * Builds the server selection window, fills its slots from the SelectServerMode singleton and
 * writes the chosen server back to the LoginView singleton. Init wires buttons and slots and then
 * calls UpdateServerData once; later refreshes arrive through the dataUpdated event.
 * UpdateServerData fills three highlight slots and one tab for each area that has servers. The
 * "logined" toggle shows up to ten past servers. When that list is not yet loaded, it fetches the
 * list over HTTP and then shows it. Every slot click goes through SelectServer, which reads the
 * show id back from the slot's "id" label.
 */
using System;
using Object = UnityEngine.Object;
using System.Collections.Generic;
using com.game.module.test;

namespace com.game.module.login
{
	public partial class SelectServerView : com.game.module.test.BaseView<SelectServerView>
	{
		private UnityEngine.GameObject lastSVObj;
		
		private UnityEngine.GameObject defaultSVObj;
		
		private UnityEngine.GameObject newSVObj;
		
		private System.Collections.Generic.List<UnityEngine.GameObject> severList;
		
		private UnityEngine.GameObject tabModel;
		
		private global::UIGrid grid;
		
		private int curAreaId;
		
		private global::UIToggle chkLoginServer;
		
		private global::UILabel labLoginServer;
		
		private global::UIGrid serverGrid;
		
		private UnityEngine.GameObject[] loginServerList;
		
		public SelectServerView()
		{
			severList = new System.Collections.Generic.List<UnityEngine.GameObject>();
			// Ten entries, matching the ten children "loginList/1" to "loginList/10" that Init
			// binds; past servers beyond the tenth are never shown.
			loginServerList = new UnityEngine.GameObject[10];
		}
		
		public override string url
		{
			get
			{
				return "UI/ServerList/ServerListView.assetbundle";
			}
		}
		
		public override bool isDestroy
		{
			get
			{
				return true;
			}
		}
		
		/// <summary>
		/// Shared with LoginView rather than stored here, so the view's choice and the login
		/// screen's current server are always the same object.
		/// </summary>
		private com.game.module.login.ServerInfo Info
		{
			get
			{
				return Singleton<LoginView>.Instance.Info;
			}
			set
			{
				Singleton<LoginView>.Instance.Info = value;
			}
		}
		
		protected override void Init()
		{
			int i;
			UnityEngine.GameObject go;
			int i2;
			((global::UIWidgetContainer)FindInChild<global::Button>("btn_close")).onClick = delegate(UnityEngine.GameObject obj)
			{
				CloseView();
			};

			lastSVObj = FindChild("firstList/0");
			((global::UIWidgetContainer)lastSVObj.GetComponent<global::Button>()).onClick = new global::UIWidgetContainer.VoidDelegate(SelectServer);
			newSVObj = FindChild("firstList/1");
			((global::UIWidgetContainer)newSVObj.GetComponent<global::Button>()).onClick = new global::UIWidgetContainer.VoidDelegate(SelectServer);
			defaultSVObj = FindChild("firstList/2");
			((global::UIWidgetContainer)defaultSVObj.GetComponent<global::Button>()).onClick = new global::UIWidgetContainer.VoidDelegate(SelectServer);
			serverGrid = FindInChild<global::UIGrid>("severList/panel/grid");
			// After the grid lays out its children, the scroll view is reset so the list starts at
			// its top.
			serverGrid.onReposition = new global::UIGrid.OnReposition(FindInChild<global::UIScrollView>("severList/panel").ResetPosition);

			// The prefab's grid children become the slots. Their count is fixed here; the view is
			// rebuilt on each open, so the slots of the last one go.
			severList.Clear();
			for (i = 0; i < serverGrid.transform.childCount; i++)
			{
				go = FindChild("severList/panel/grid/" + i);
				severList.Add(go);
				((global::UIWidgetContainer)go.GetComponent<global::Button>()).onClick = new global::UIWidgetContainer.VoidDelegate(SelectServer);
			}
			
			for (i2 = 0; i2 < 10; i2++)
			{
				loginServerList[i2] = FindChild("loginList/" + (i2 + 1));
				loginServerList[i2].SetActive(false);
				((global::UIWidgetContainer)loginServerList[i2].GetComponent<global::Button>()).onClick = new global::UIWidgetContainer.VoidDelegate(SelectServer);
			}

			chkLoginServer = FindInChild<global::UIToggle>("logined");
			chkLoginServer.startsActive = false;

			labLoginServer = FindInChild<global::UILabel>("loginList/login_server/name");
			global::EventDelegate.Add(chkLoginServer.onChange, new global::EventDelegate.Callback(LoginServerOnClick));

			grid = FindInChild<global::UIGrid>("left/Grid");
			tabModel = FindChild("left/Grid/0");
			
			// The template is renamed to match the "{0:D5}" tab naming, so tab 0 reuses this
			// object instead of cloning it.
			tabModel.name = "00000";
			tabModel.SetActive(false);
			// Called directly with the update code so the window is filled on open without waiting
			// for an event.
			UpdateServerData(null, com.game.module.test.Singleton<LoginMode>.Instance.UPDATE_SERVER);
		}
		
		private void OnStateChange(int areaId)
		{
			curAreaId = areaId;
			InitCurPath();
		}

		private void LoginServerOnClick()
		{
			global::UIToggle toggle;
			toggle = global::UIToggle.current;
			// UIToggle.current is the toggle now firing; acting only when it turns on keeps
			// unchecking from reloading the list.
			if (toggle.Equals(chkLoginServer) && toggle.value)
			{
				ShowLoginServer();
			}
		}
		
		private void ShowLoginServer()
		{
			System.Collections.Generic.List<com.game.module.login.ServerInfo> infos;
			int i;
			infos = Singleton<SelectServerMode>.Instance.loginServerList;
			// A null list means it has not been fetched yet. The request's callback stores the
			// list and calls back here.
			if (infos == null)
			{
				RequestLoginedServerList();
				return;
			}
			
			// Slots past the number of infos are hidden, so a shorter list leaves no stale
			// entries.
			for (i = 0; i < loginServerList.Length; i++)
			{
				if (i < infos.Count)
				{
					loginServerList[i].SetActive(true);
					SetServerInfo(loginServerList[i], infos[i]);
				}
				else
				{
					loginServerList[i].SetActive(false);
				}
			}
		}
		
		public void RequestLoginedServerList()
		{
			string url;
			url = Singleton<LoginMode>.Instance.LoginedServerListUrl;
			// With no address configured, nothing is requested and the past-server slots keep
			// their state.
			if (url == string.Empty)
			{
				return;
			}
			
			// The waiting overlay blocks input until the callback closes it, on both the empty and
			// the parsed path.
			Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.OpenView(true, null);
			CoroutineManager.StartCoroutine(LoginControl.RequestCommonAuth(url, delegate(string result)
			{
				Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.CloseView();
				if (result == string.Empty)
				{
					com.game.Public.Message.MessageManager.Show(LanguageManager.GetWord("SelectServerView_400"), com.game.Public.Message.MessageManager.ShowType.NORMAL);
				}
				else
				{
					LitJson.JsonData jsonData;
					uint errorCode;
					jsonData = LitJson.JsonMapper.ToObject(result);
					if (jsonData.IsObject)
					{
						// Only result 0 stores the list. Any other code, or a response that is not
						// a JSON object, leaves the list null, so the next toggle tries again.
						errorCode = (uint)((int)jsonData["result"]);
						if (errorCode == 0)
						{
							System.Collections.Generic.List<int> backData;
							LitJson.JsonData array;
							int i;
							backData = new System.Collections.Generic.List<int>();
							array = jsonData["list"];
							if (array != null && array.IsArray)
							{
								for (i = 0; i < array.Count; i++)
								{
									backData.Add((int)array[i]);
								}
							}
							// Ids are stored in "list" order; ShowLoginServer then reads them back
							// as ServerInfo entries.
							Singleton<SelectServerMode>.Instance.SetLoginServers(backData);
							ShowLoginServer();
						}
					}
				}
				return;
			}), true);
		}
		
		private void SelectServer(UnityEngine.GameObject obj)
		{
			string text;
			int showId;
			com.game.module.login.ServerInfo info;
			// Every slot keeps its show id in its "id" label, written by SetServerInfo, so one
			// handler serves all slots.
			text = global::NGUITools.FindInChild<global::UILabel>(obj, "id").text;
			showId = int.Parse(text);
			info = Singleton<SelectServerMode>.Instance.GetServerInfoByShowId(showId);
			// With an unknown id the window stays open and the current server is unchanged.
			if (info == null)
			{
				return;
			}
			
			Info = info;
			if (Singleton<LoginView>.Instance.IsOpened)
			{
				Singleton<LoginView>.Instance.SetCurrentServerInfo();
			}
			CloseView();
		}

		public override void RegisterUpdateHandler()
		{
			Singleton<SelectServerMode>.Instance.dataUpdated += new com.game.module.test.DataUpateHandler(UpdateServerData);
		}

		public override void CancelUpdateHandler()
		{
			// A new delegate removes the one added in RegisterUpdateHandler, since delegates with
			// the same target and method compare equal.
			Singleton<SelectServerMode>.Instance.dataUpdated -= new com.game.module.test.DataUpateHandler(UpdateServerData);
		}

		private void UpdateServerData(object send, int code)
		{
			com.game.module.login.ServerInfo info;
			System.Collections.Generic.List<string> tabList;
			System.Collections.Generic.List<com.game.module.login.ServerInfo> serverList;
			System.Collections.Generic.Dictionary<int, System.String>.KeyCollection.Enumerator enumerator;
			System.Collections.Generic.List<int> list;
			int tabCount;
			int i;
			string tabName;
			UnityEngine.GameObject go;
			int start;
			int end;
			global::UILabel nameLabel;
			// Other update codes are ignored.
			if (code == Singleton<LoginMode>.Instance.UPDATE_SERVER)
			{
				// Fallback order: refresh the current choice by id, then the LoginView's ServerId,
				// then the default server. The "new" and "recommended" slots are filled only when
				// one of these resolves.
				if (Info != null)
				{
					Info = Singleton<SelectServerMode>.Instance.GetServerInfoByServerId(Info.Id);
				}
				
				if (Info == null)
				{
					Info = Singleton<SelectServerMode>.Instance.GetServerInfoByServerId(Singleton<LoginView>.Instance.ServerId);
				}
				
				if (Info == null)
				{
					Info = Singleton<SelectServerMode>.Instance.GetDefaultServer();
				}
				
				if (Info != null)
				{
					SetServerInfo(lastSVObj, Info);
					info = Singleton<SelectServerMode>.Instance.GetNewServer();
					if (info != null)
					{
						SetServerInfo(newSVObj, info);
						newSVObj.SetActive(true);
					}
					
					info = Singleton<SelectServerMode>.Instance.GetRecomServer();
					if (info != null)
					{
						SetServerInfo(defaultSVObj, info);
						defaultSVObj.SetActive(true);
					}
				}
				
				tabList = new System.Collections.Generic.List<string>();
				serverList = new System.Collections.Generic.List<com.game.module.login.ServerInfo>(Singleton<SelectServerMode>.Instance.serverList.Values);
				enumerator = ServerListInfo.TabNames.Keys.GetEnumerator();
				try
				{
					// Only areas with at least one server get a tab, in TabNames key order. With
					// keys 1, 2 and 3 and servers only in areas 1 and 3, tabList becomes "Name1,1"
					// and "Name3,3", where Name1 and Name3 are those areas' TabNames values.
					while (enumerator.MoveNext())
					{
						int key = enumerator.Current;
						if (serverList.Find(delegate(com.game.module.login.ServerInfo s)
						{
							return s.areaId == key;
						}) != null)
						{
							tabList.Add(ServerListInfo.TabNames[key] + "," + key);
						}
					}
				}
				finally
				{
					enumerator.Dispose();
				}
				
				list = Singleton<SelectServerMode>.Instance.serverIdList;
				tabCount = tabList.Count;
				if (curAreaId >= tabCount && tabCount > 0)
				{
					curAreaId = tabCount - 1;
				}
				
				if (list.Count > 0)
				{
					// Starting from the larger of the tab count and the existing child count also
					// reaches leftover tabs. With 3 tabs and 5 children, i runs 4 to 0, hiding
					// "00004" and "00003" and showing "00002" to "00000".
					for (i = UnityEngine.Mathf.Max(tabCount - 1, grid.transform.childCount - 1); i >= 0; i--)
					{
						string[] ns;
						tabName = string.Format("{0:D5}", i);
						go = global::NGUITools.FindChild(grid.gameObject, tabName);
						if (i >= tabCount)
						{
							go.SetActive(false);
						}
						else
						{
							if (go == null)
							{
								go = (UnityEngine.Object.Instantiate(tabModel) as UnityEngine.GameObject);
							}
							
							// Position is zeroed here because grid.Reposition below lays out the
							// active tabs.
							go.transform.parent = grid.transform;
							go.transform.localScale = UnityEngine.Vector3.one;
							go.transform.localPosition = UnityEngine.Vector3.zero;
							go.name = tabName;
							start = i * severList.Count;
							end = (i + 1) * severList.Count - 1;
							if (end >= list.Count)
							{
								end = list.Count - 1;
							}
							nameLabel = global::NGUITools.FindInChild<global::UILabel>(go, "name");
							// The "name,areaId" string is split back into its label and the area
							// id passed to OnStateChange.
							ns = tabList[i].Split(new char[]{','});
							nameLabel.text = ns[0];
							go.GetComponent<global::UIToggle>().onStateChange = delegate(bool s)
							{
								if (s)
								{
									OnStateChange(int.Parse(ns[1]));
								}
								return;
							};
							go.SetActive(true);
						}
					}
				}
				
				grid.Reposition();
				// Runs even when no tabs were built, so the current path is refreshed after every
				// server update.
				InitCurPath();
			}
		}
		
		private void SetServerInfo(UnityEngine.GameObject obj, com.game.module.login.ServerInfo info)
		{
			string typeStr;
			// The state string with an empty argument is passed back into ServerStateStr to
			// produce the text of the "state" label.
			typeStr = info.ServerStateStr(string.Empty, false);
			global::NGUITools.FindInChild<global::UILabel>(obj, "id").text = info.ShowId.ToString();
			global::NGUITools.FindInChild<global::UILabel>(obj, "name").text = info.Name;
			global::NGUITools.FindInChild<global::UILabel>(obj, "state").text = info.ServerStateStr(typeStr, false);
			global::NGUITools.FindInChild<global::UISprite>(obj, "icon").spriteName = info.GetIconName();
		}
	}
}
