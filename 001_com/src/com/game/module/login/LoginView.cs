/*
 * Drives the login screen: it loads the saved server choice, shows account and server controls
 * according to SDK state and build flags, and connects to the chosen server. Init binds widgets
 * once; HandleAfterOpenView then restores settings, requests the server list and loads the logo
 * and background effect. SelectServerMode update events flow into UpdateServerData, which keeps
 * Info pointing at a known server. LoginOnClick validates Info and the name, saves them to
 * PlayerPrefs, then ConnectServer hands IP and port to AppNet. A hidden gesture on the logo
 * unlocks a key check that toggles the test server mode.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Assets.Scripts.com.game.module.Friend;
using com.game.consts;
using static com.game.Main;
using com.game.manager;
using com.game.module.effect;
using com.game.module.test;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.sound;
using com.game.start;
using com.game.utils;
using Com.Game.Module.UpdateAnnounce;
using UnityEngine;

namespace com.game.module.login
{
	/// <summary>
	/// View for the login screen; its base type supplies the asset url, the open and close hooks
	/// and the update handler registration.
	/// </summary>
	public class LoginView : BaseView<LoginView>
	{
		private Button _btnServer;

		private Button _btnUsername;

		/// <summary>
		/// Server the next login targets; null until LoadSetting restores one or an UPDATE_SERVER
		/// event picks one, and LoginOnClick refuses to proceed while it is null.
		/// </summary>
		public ServerInfo Info;

		private Button _loginGo;

		private Button _loginGoTw;

		private UIInput _nameInput;

		private UILabel _nameTips;

		private UILabel _usernameLab;

		private UILabel _announceLab;

		private Button _btnAnnounce;

		private GameObject _inpAccount;

		private UIInput _keyInput;

		private UIInput _inp_test;

		private Button btn_testMode;

		private GameObject _queueRoot;

		private UILabel _queueNum;

		private UILabel _queueTime;

		private UILabel lab_name;

		private Button _btnQueueCancel;

		private UITexture _logo;

		private Texture _logoTexture;

		private EffectControler bgEffect;

		/// <summary>
		/// Holds -1 until LoadSetting runs, then 0 when no server was saved or the saved id;
		/// UpdateServerData reads it through the singleton as a fallback lookup key.
		/// </summary>
		private int serverId = -1;

		private GameObject _updateMode;

		private UILabel _labUpdate;

		private Button btnChgUpdate;

		private ServerListInfo serverList;

		/// <summary>
		/// Time.time at which the current logo click window began.
		/// </summary>
		private float _currentTime;

		private bool _isClick;

		private int _clickNum;

		/// <summary>
		/// Length in seconds of a logo click window, measured from its first click.
		/// </summary>
		private float _clickTotalTime = 5f;

		/// <summary>
		/// Clicks needed inside one window to reveal the test mode input and button.
		/// </summary>
		private int _clickTotalNum = 6;

		public int ServerId
		{
			get
			{
				return serverId;
			}
			set
			{
				serverId = value;
			}
		}

		public override string url
		{
			get
			{
				return "UI/Login/LoginView.assetbundle";
			}
		}

		public override bool isDestroy
		{
			get
			{
				return true;
			}
		}

		public override bool waiting
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Binds every child widget and its handler; the paths are relative to this view's root, so
		/// renaming a node in the asset breaks the lookup here.
		/// </summary>
		protected override void Init()
		{
			_inpAccount = Tools.find(gameObject, "denglu/inp_account");
			_usernameLab = Tools.find(gameObject, "denglu/inp_account/label").GetComponent<UILabel>();
			_nameInput = Tools.find(gameObject, "denglu/inp_account").GetComponent<UIInput>();
			_keyInput = Tools.find(gameObject, "denglu/inp_key").GetComponent<UIInput>();
			_keyInput.gameObject.SetActive(false);
			_inp_test = Tools.find(gameObject, "denglu/inp_test").GetComponent<UIInput>();
			_inp_test.gameObject.SetActive(false);
			btn_testMode = Tools.find(gameObject, "denglu/btn_testMode").GetComponent<Button>();
			btn_testMode.SetActive(false);
			btn_testMode.onClick = OnCheckTestMode;
			_nameTips = Tools.find(gameObject, "denglu/inp_account/tips").GetComponent<UILabel>();
			_btnServer = FindInChild<Button>("denglu/currentserver");
			_loginGo = FindInChild<Button>("denglu/btn_daanniu2");
			_loginGoTw = FindInChild<Button>("denglu/btn_daanniu_tw");
			_btnUsername = FindInChild<Button>("denglu/btn_account");
			_logo = FindChild("denglu/logo").GetComponent<UITexture>();
			_btnServer.onClick = ServerOnClick;
			_btnUsername.onClick = ChangeUserNameOnClick;
			// Both login buttons share one handler; which of the two is visible depends on
			// IsFantiVer.
			_loginGo.onClick = (_loginGoTw.onClick = LoginOnClick);
			_loginGo.SetActive(!GameConst.IsFantiVer());
			_loginGoTw.SetActive(GameConst.IsFantiVer());
			string path = "queue";
			_queueRoot = gameObject.transform.Find(path).gameObject;
			_queueNum = FindInChild<UILabel>("queue/lab_pos");
			_queueTime = FindInChild<UILabel>("queue/lab_time");
			lab_name = FindInChild<UILabel>("queue/name/lab_name");
			_btnQueueCancel = FindInChild<Button>("queue/btn_cancel");
			_btnQueueCancel.onClick += CancelQueue;
			Button btn_close = FindInChild<Button>("queue/btn_close");
			btn_close.onClick = CancelQueue;
			Button btn_switch = FindInChild<Button>("queue/btn_switch");
			// Switching server first closes the queue panel and stops queueing, then opens the
			// server picker as if the server button had been clicked.
			btn_switch.onClick = delegate
			{
				CancelQueue(null);
				ServerOnClick(null);
			};
			// The ServerListInfo component lives on this view's GameObject and is the object every
			// server list and state request goes through.
			serverList = gameObject.AddComponent<ServerListInfo>();
			_announceLab = FindInChild<UILabel>("denglu/btn_announce");
			_btnAnnounce = FindInChild<Button>("denglu/btn_announce");
			_btnAnnounce.onClick = AnnounceOnClick;
			_announceLab.text = LanguageManager.GetWord("LoginView_100");
			if (GameConst.IsIdPlayTw())
			{
				_announceLab.color = Color.black;
			}
			_updateMode = FindChild("denglu/updateMode");
			_labUpdate = FindInChild<UILabel>("denglu/updateMode/label");
			btnChgUpdate = FindInChild<Button>("denglu/updateMode/btn_chg");
			_updateMode.SetActive(false);
			btnChgUpdate.onClick = ChgUpdate;
			Button obj = FindInChild<Button>("denglu/logo");
			obj.onPress = TempOnPress;
			obj.onClick = TempOnClick;
			// Asks the label's dynamic font to render the glyphs of this text at size 200 ahead of
			// time.
			_usernameLab.trueTypeFont.RequestCharactersInTexture(LanguageManager.GetWord("LoginView_200"), 200);
			_announceLab.text = LanguageManager.GetWord("LoginView_300");
			_announceLab.text = LanguageManager.GetWord("LoginView_400");
			_announceLab.text = LanguageManager.GetWord("LoginView_500");
			Button button = FindInChild<Button>("denglu/btn_facebookLogin");
			if (button != null)
			{
				button.SetActive(false);
			}
			Button btnVisitor = FindInChild<Button>("denglu/btn_visitorLogin");
			btnVisitor.SetActive(false);
		}

		/// <summary>
		/// Builds a random account name from one letter A to Z and an integer in [0, 99999), for
		/// example "K4821", puts it in the name field and connects straight away without
		/// LoginOnClick's checks or SaveSetting.
		/// </summary>
		private void OnVisitorModeClick(GameObject go)
		{
			string[] array = new string[26]
			{
				"A",
				"B",
				"C",
				"D",
				"E",
				"F",
				"G",
				"H",
				"I",
				"J",
				"K",
				"L",
				"M",
				"N",
				"O",
				"P",
				"Q",
				"R",
				"S",
				"T",
				"U",
				"V",
				"W",
				"X",
				"Y",
				"Z"
			};
			string text = array[UnityEngine.Random.Range(0, array.Length)] + UnityEngine.Random.Range(0, 99999);
			_nameInput.value = text;
			ConnectServer();
		}

		public GameObject getQueueRoot()
		{
			return _queueRoot;
		}

		/// <summary>
		/// Shows the queue panel titled with the current server name, so Info must be set before
		/// this is called.
		/// </summary>
		public void DoQueue()
		{
			lab_name.text = Info.Name;
			_queueRoot.SetActive(true);
		}

		/// <summary>
		/// Fills the queue labels; when num exceeds max both labels get fixed texts, otherwise the
		/// position line and an estimated wait.
		/// </summary>
		public void DoQueueInfo(int num, int pos, int time, int max)
		{
			if (num > max)
			{
				_queueNum.text = string.Format(LanguageManager.GetWord("LoginView_2800"));
				_queueTime.text = string.Format(LanguageManager.GetWord("LoginView_2900"));
				return;
			}
			_queueNum.text = string.Format(LanguageManager.GetWord("LoginView_3000"), pos, num);
			// Splits seconds into whole hours and leftover minutes; for time 3725, hours is 1 and
			// minutes is (3725 - 3600) / 60 = 2, and seconds are dropped.
			int num2 = time / 3600;
			int num3 = (time - num2 * 3600) / 60;
			string text = string.Empty;
			// Below one minute both parts are 0 and a fixed word is shown; otherwise hours appear
			// only when positive, followed by the minutes and a literal unit suffix, so 125
			// seconds becomes just "2" plus the suffix.
			text = ((num2 != 0 || num3 != 0) ? (((num2 <= 0) ? string.Empty : (num2 + LanguageManager.GetWord("LoginView_3200"))) + num3 + "分") : LanguageManager.GetWord("LoginView_3100"));
			_queueTime.text = string.Format(LanguageManager.GetWord("LoginView_3300"), text);
		}

		public override void RegisterUpdateHandler()
		{
			// Subscribe and unsubscribe must be paired with the same handler, or server list
			// updates would keep reaching this view after it closes.
			Singleton<SelectServerMode>.Instance.dataUpdated += UpdateServerData;
		}

		public override void CancelUpdateHandler()
		{
			Singleton<SelectServerMode>.Instance.dataUpdated -= UpdateServerData;
		}

		/// <summary>
		/// On UPDATE_SERVER it re-resolves Info against the fresh list: first by its own id, then
		/// by the saved ServerId, then the default server, so a server that vanished from the list
		/// falls through to the next choice.
		/// </summary>
		private void UpdateServerData(object send, int code)
		{
			if (code == Singleton<LoginMode>.Instance.UPDATE_SERVER)
			{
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
				SetCurrentServerInfo();
			}
			else if (code == Singleton<LoginMode>.Instance.UPDATE_ACCOUNT)
			{
				// Account data changed, so the login controls are laid out again for the new SDK
				// state.
				ShowModeInfo();
			}
		}

		/// <summary>
		/// Counts logo clicks inside a rolling window; a click more than _clickTotalTime seconds
		/// after the window began resets the count and starts a new window that includes this
		/// click.
		/// </summary>
		private void TempOnClick(GameObject obj)
		{
			if (_isClick && Time.time - _currentTime > _clickTotalTime)
			{
				_isClick = false;
				_clickNum = 0;
			}
			if (!_isClick)
			{
				_isClick = true;
				_currentTime = Time.time;
			}
			_clickNum++;
			// The sixth click within five seconds reveals the test key field and its button and
			// resets the counter for the next attempt.
			if (_clickNum >= _clickTotalNum)
			{
				_isClick = false;
				_clickNum = 0;
				_inp_test.gameObject.SetActive(true);
				btn_testMode.SetActive(true);
			}
		}

		/// <summary>
		/// Flips the stored flag between 0 and 1; the key includes the SDK type, so each SDK keeps
		/// its own setting.
		/// </summary>
		private void ChgUpdate(GameObject go)
		{
			int num = PlayerPrefs.GetInt("Is_Test_Update_Mode" + MySDKManager.SDKType, 0);
			num = ((num == 0) ? 1 : 0);
			PlayerPrefs.SetInt("Is_Test_Update_Mode" + MySDKManager.SDKType, num);
			ShowUpdateMode();
		}

		/// <summary>
		/// Shows the update mode panel with the flag chosen as 1 or not 1, plus the sub channel id
		/// in parentheses when one is set and the sub package directory.
		/// </summary>
		private void ShowUpdateMode()
		{
			_updateMode.SetActive(true);
			int num = PlayerPrefs.GetInt("Is_Test_Update_Mode" + MySDKManager.SDKType, 0);
			_labUpdate.text = string.Format(LanguageManager.GetWord("LoginView_2400"), (num != 1) ? LanguageManager.GetWord("LoginView_2600") : LanguageManager.GetWord("LoginView_2500"), (!(ApkUpdateManager.SubChannelId != string.Empty)) ? string.Empty : ("(" + ApkUpdateManager.SubChannelId + ")")) + "\n分包版本号:" + GameDownLoadingManager.SubPkgDir;
		}

		/// <summary>
		/// Fetches the version text from the given url and appends it to the message only when the
		/// request had no error; the message is shown in either case.
		/// </summary>
		private IEnumerator RequestVersionInfo(string url, string msg)
		{
			WWW data = new WWW(url);
			yield return data;
			if (data.error == null)
			{
				msg = msg + "（version：" + data.text + "）";
			}
			MessageManager.ShowError(msg);
		}

		private void TempOnPress(GameObject obj, bool state)
		{
		}

		/// <summary>
		/// Clears the background effect when the view closes so it does not outlive the screen.
		/// </summary>
		protected override void HandleBeforeCloseView()
		{
			if (bgEffect != null)
			{
				bgEffect.Clear(true);
				bgEffect = null;
			}
		}

		/// <summary>
		/// With SDK credentials present (Suid or VerifyToken non-empty) and not a debug build, the
		/// name field is either editable with a key field in test mode or locked to a fixed text;
		/// otherwise the name field is free to edit and the key field hidden.
		/// </summary>
		private void ShowModeInfo()
		{
			if (!AppStart.IsDebug() && (Singleton<LoginMode>.Instance.Suid.Length > 0 || Singleton<LoginMode>.Instance.VerifyToken.Length > 0))
			{
				Button button2 = FindInChild<Button>("denglu/btn_facebookLogin");
				if (button2 != null)
				{
					button2.SetActive(false);
				}
				if (ServerListInfo.IsTest)
				{
					_inpAccount.SetActive(true);
					_nameInput.enabled = true;
					_btnUsername.gameObject.SetActive(false);
					_nameTips.gameObject.SetActive(true);
					_keyInput.gameObject.SetActive(true);
				}
				else
				{
					_nameInput.value = LanguageManager.GetWord("LoginView_1200");
					_nameInput.enabled = false;
					_btnUsername.gameObject.SetActive(true);
					_nameTips.gameObject.SetActive(false);
					// For SDK types outside this list and not YingYongBao, the account row is
					// hidden and the server button moves up to a fixed offset that depends on the
					// build variant.
					if (MySDKManager.SDKType != "000064" && MySDKManager.SDKType != "009999" && MySDKManager.SDKType != "100018" && !GameConst.IsYingYongBao() && MySDKManager.SDKType != "a200000" && MySDKManager.SDKType != "900000")
					{
						_btnUsername.gameObject.SetActive(false);
						_inpAccount.SetActive(false);
						if (GameConst.IsXinmaZh())
						{
							_btnServer.gameObject.transform.localPosition = new Vector3(0f, -128.5f, 0f);
						}
						else if (GameConst.IsFantiVer())
						{
							_btnServer.gameObject.transform.localPosition = new Vector3(0f, -108.5f, 0f);
						}
						else
						{
							_btnServer.gameObject.transform.localPosition = new Vector3(0f, -66.5f, 0f);
						}
					}
					_keyInput.gameObject.SetActive(false);
				}
			}
			else
			{
				_nameInput.enabled = true;
				_btnUsername.gameObject.SetActive(false);
				_nameTips.gameObject.SetActive(true);
				_keyInput.gameObject.SetActive(false);
			}
		}

		/// <summary>
		/// Starts loading the logo texture with no callback before the view opens;
		/// HandleAfterOpenView loads it again with a callback when no texture is cached.
		/// </summary>
		public override void OpenView()
		{
			AssetManager.Instance.LoadAsset<Texture>(UrlUtils.GetLogoUrl(), null, null, true, true, false);
			SoundMgr.Instance.PlaySceneAudio("1001", true);
			base.OpenView();
			ViewManager.EnableMainCamera(false);
			GameDownLoadingManager.instance.ShowDownLoadTip();
		}

		/// <summary>
		/// Caches the texture even if the view was destroyed, so the next open can reuse it; the
		/// Unity bool casts guard against destroyed objects.
		/// </summary>
		private void LoadingLogoCallBack(Texture obj)
		{
			_logoTexture = obj;
			if ((bool)gameObject && (bool)_logo)
			{
				_logo.mainTexture = obj;
				_logo.MakePixelPerfect();
			}
		}

		protected override void HandleAfterOpenView()
		{
			SoundMgr.Instance.PlaySceneAudio("1001", true);
			ViewManager.EnableMainCamera(true);
			// The announcement is fetched only on the first open in a session; later opens find
			// IsOpenLoginView already true.
			if (!Singleton<LoginMode>.Instance.IsOpenLoginView)
			{
				Singleton<UpdateAnnounceControl>.Instance.GetAnnounce();
			}
			Singleton<LoginMode>.Instance.IsOpenLoginView = true;
			// Layout and saved settings are applied before the server list request, so
			// SetCurrentServerInfo can show the saved server while the list loads.
			ShowModeInfo();
			LoadSetting();
			serverList.GetServerInfo(false);
			// The effect arrives asynchronously: any earlier effect is cleared first, and if the
			// view closed meanwhile the new one is cleared at once instead of being kept.
			EffectMgr.Instance.CreateUIEffect(UrlUtils.GetLogoBg(), Vector3.zero, null, true, delegate(GameObject obj)
			{
				if (bgEffect != null)
				{
					bgEffect.Clear(true);
					bgEffect = null;
				}
				bgEffect = obj.GetComponent<EffectControler>();
				NGUITools.SetLayer(obj, LayerMask.NameToLayer("LowUI"));
				if (!IsOpened)
				{
					bgEffect.Clear(true);
					bgEffect = null;
				}
			}, true, false, false);
			// One build variant shows no logo; otherwise the cached texture is used or a fresh
			// load is started.
			if (GameConst.IsFantiVer())
			{
				_logo.mainTexture = null;
			}
			else if (_logoTexture != null)
			{
				LoadingLogoCallBack(_logoTexture);
			}
			else
			{
				AssetManager.Instance.LoadAsset<Texture>(UrlUtils.GetLogoUrl(), delegate(Texture obj)
				{
					LoadingLogoCallBack(obj);
				}, null, true, true, true);
			}
		}

		private bool IsNull(string value)
		{
			return value == null || value.Equals(string.Empty);
		}

		/// <summary>
		/// Restores the last server from PlayerPrefs; Info is rebuilt only when every saved field
		/// except StateDesc is non-empty, and int.Parse throws if a stored number is not numeric.
		/// </summary>
		private void LoadSetting()
		{
			string @string = PlayerPrefs.GetString("UserServer");
			if (IsNull(@string))
			{
				serverId = 0;
			}
			else
			{
				serverId = int.Parse(@string);
				string string2 = PlayerPrefs.GetString("UserServerShowId");
				string string3 = PlayerPrefs.GetString("UserServerName");
				string string4 = PlayerPrefs.GetString("UserServerIP");
				string string5 = PlayerPrefs.GetString("UserServerPort");
				string string6 = PlayerPrefs.GetString("UserServerState");
				string string7 = PlayerPrefs.GetString("UserServerStateDesc");
				string string8 = PlayerPrefs.GetString("UserServerOpenTime");
				if (!IsNull(string2) && !IsNull(string3) && !IsNull(string4) && !IsNull(string5) && !IsNull(string6) && !IsNull(string8))
				{
					Info = new ServerInfo
					{
						Id = serverId,
						ShowId = int.Parse(string2),
						Name = string3,
						IP = string4,
						Port = int.Parse(string5),
						State = int.Parse(string6),
						StateDesc = string7,
						OpenTime = string8
					};
					SetCurrentServerInfo();
				}
			}
			// Debug builds also restore the last typed user name.
			if (AppStart.IsDebug())
			{
				_nameInput.value = PlayerPrefs.GetString("UserName");
			}
		}

		/// <summary>
		/// Writes every Info field under the keys LoadSetting reads back, and in debug builds also
		/// the non-empty user name.
		/// </summary>
		private void SaveSetting()
		{
			if (Info != null)
			{
				PlayerPrefs.SetString("UserServer", Info.Id.ToString());
				PlayerPrefs.SetString("UserServerShowId", Info.ShowId.ToString());
				PlayerPrefs.SetString("UserServerName", Info.Name);
				PlayerPrefs.SetString("UserServerIP", Info.IP);
				PlayerPrefs.SetString("UserServerPort", Info.Port.ToString());
				PlayerPrefs.SetString("UserServerState", Info.State.ToString());
				PlayerPrefs.SetString("UserServerStateDesc", Info.StateDesc);
				PlayerPrefs.SetString("UserServerOpenTime", Info.OpenTime);
				PlayerPrefs.Save();
			}
			if (AppStart.IsDebug() && !_nameInput.value.Equals(string.Empty) && Info != null)
			{
				PlayerPrefs.SetString("UserName", _nameInput.value);
				PlayerPrefs.Save();
			}
		}

		/// <summary>
		/// Writes Info into the current server labels, or clears them and shows a prompt when there
		/// is none; returns early if the view's GameObject is gone.
		/// </summary>
		public void SetCurrentServerInfo()
		{
			if (gameObject == null)
			{
				return;
			}
			if (Info != null)
			{
				NGUITools.FindInChild<UILabel>(gameObject, "denglu/currentserver/label").text = Info.Name;
				NGUITools.FindInChild<UILabel>(gameObject, "denglu/currentserver/state").gameObject.SetActive(false);
				NGUITools.FindInChild<UILabel>(gameObject, "denglu/currentserver/tip").text = Info.ServerStateStr(string.Empty, true);
				NGUITools.FindInChild<UILabel>(gameObject, "denglu/currentserver/request").text = LanguageManager.GetWord("LoginView_1500");
			}
			else
			{
				NGUITools.FindInChild<UILabel>(gameObject, "denglu/currentserver/label").text = string.Empty;
				NGUITools.FindInChild<UILabel>(gameObject, "denglu/currentserver/tip").text = string.Empty;
				NGUITools.FindInChild<UILabel>(gameObject, "denglu/currentserver/request").text = LanguageManager.GetWord("LoginView_1600");
			}
		}

		/// <summary>
		/// Checks run in order: a server must be chosen, a name must be typed, and outside test
		/// mode a closed or not yet open server shows an alert and stops; only then are settings
		/// saved and the connection started.
		/// </summary>
		private void LoginOnClick(GameObject go)
		{
			AppStart.Setlog(LanguageManager.GetWord("LoginView_3400"), 0, Singleton<LoginMode>.Instance.serverId.ToString(), GameConst.LOAD_STEP_URL, false);
			AddFriendView.times = 1;
			if (Info == null)
			{
				MessageManager.Show(LanguageManager.GetWord("LoginView_1700"), MessageManager.ShowType.NORMAL);
			}
			else if (StringUtils.isEmpty(_nameInput.value))
			{
				_usernameLab.text = LanguageManager.GetWord("LoginView_1800");
				MessageManager.Show(LanguageManager.GetWord("LoginView_1900"), MessageManager.ShowType.NORMAL);
			}
			else
			{
				if (!ServerListInfo.IsTest)
				{
					if (Info.State == ServerInfo.SERVER_STATE_CLOSE)
					{
						string text = Info.StateDesc;
						// A closed server with no description falls back to a generic message.
						if (text.Length == 0)
						{
							text = LanguageManager.GetWord("LoginView_2000");
						}
						ConfirmMgr.Instance.ShowOkAlert(text, "OK", null, LanguageManager.GetWord("ConfirmView.Ok"));
						return;
					}
					if (Info.State == ServerInfo.SERVER_STATE_PREPARE_OPEN)
					{
						ConfirmMgr.Instance.ShowOkAlert(string.Format(LanguageManager.GetWord("LoginView_2100"), Info.OpenTime), "OK", null, LanguageManager.GetWord("ConfirmView.Ok"));
						return;
					}
				}
				SaveSetting();
				// Auth info is passed on only when the key field is visible and the name is not
				// the fixed text, which is the test mode branch of ShowModeInfo.
				if (_keyInput.gameObject.activeSelf && _nameInput.value != LanguageManager.GetWord("LoginView_2200"))
				{
					Singleton<LoginMode>.Instance.SetCommonAuthInfo(_nameInput.value, 1, _keyInput.value, null);
				}
				ConnectServer();
			}
		}

		/// <summary>
		/// Reads Info for IP, port, id and name, so it must be non-null; the user name and
		/// heartbeat flag are set before connect, and the server id and name are stored after the
		/// connect call.
		/// </summary>
		private void ConnectServer()
		{
			Singleton<LoginMode>.Instance.PrepareTestLogin();
			AppStart.StepLog(GameConst.LOAD_STEP_URL, 8014);
			Singleton<LoginMode>.Instance.userName = _nameInput.value;
			AppNet.ip = Info.IP;
			AppNet.port = Info.Port;
			AppNet.main.isHeartBeatError = false;
			AppNet.gameNet.connect(Info.IP, Info.Port);
			Singleton<LoginMode>.Instance.serverId = Info.Id;
			Singleton<LoginMode>.Instance.serverName = Info.Name;
		}

		/// <summary>
		/// With an empty list it only requests the list and shows a waiting tip; with a list it
		/// refreshes it and opens the server picker.
		/// </summary>
		private void ServerOnClick(GameObject go)
		{
			AppStart.Setlog(LanguageManager.GetWord("LoginView_3500"), 0, Singleton<LoginMode>.Instance.serverId.ToString(), GameConst.LOAD_STEP_URL, false);
			if (Singleton<SelectServerMode>.Instance.serverList.Count == 0)
			{
				serverList.GetServerInfo(false);
				SetServerTips(LanguageManager.GetWord("LoginView_2300"));
			}
			else
			{
				serverList.GetServerInfo(true);
				Singleton<SelectServerView>.Instance.OpenView();
			}
		}

		/// <summary>
		/// Only acts outside debug builds: two SDK types log out, the rest open the SDK user
		/// center, and YingYongBao also clears the Tencent login flag.
		/// </summary>
		private void ChangeUserNameOnClick(GameObject go)
		{
			if (!AppStart.IsDebug())
			{
				if (MySDKManager.SDKType == "000064" || MySDKManager.SDKType == "009999")
				{
					MySDKManager.SDKLogout();
				}
				else
				{
					MySDKManager.SDKUserCenter();
				}
				if (GameConst.IsYingYongBao())
				{
					AppNet.main.TecentLogined = false;
				}
			}
		}

		/// <summary>
		/// Hides the queue panel and tells the network layer to stop queueing.
		/// </summary>
		private void CancelQueue(GameObject go)
		{
			_queueRoot.SetActive(false);
			AppNet.main.QueueStop();
		}

		private void AnnounceOnClick(GameObject go)
		{
			AppStart.Setlog(LanguageManager.GetWord("LoginView_3600"), 0, Singleton<LoginMode>.Instance.serverId.ToString(), GameConst.LOAD_STEP_URL, false);
			Singleton<UpdateAnnounceControl>.Instance.ShowAnnounce(true);
		}

		/// <summary>
		/// Returns early if the view's GameObject is gone, since the label lookup would have
		/// nothing to search.
		/// </summary>
		public void SetServerTips(string tips)
		{
			if (gameObject == null)
			{
				return;
			}
			NGUITools.FindInChild<UILabel>(gameObject, "denglu/currentserver/request").text = tips;
		}

		public void RefreshServerState()
		{
			serverList.GetServerStateInfo();
		}

		/// <summary>
		/// Sends the typed key and the SDK Suid, both URL-escaped, to the check URL; only the exact
		/// reply "ok" toggles test mode and hides the key controls, any other reply is shown to the
		/// player.
		/// </summary>
		private void OnCheckTestMode(GameObject go)
		{
			string text = _inp_test.value;
			string url = GameConst.TEST_MODE_CHECK_URL + "?key=" + WWW.EscapeURL(text) + "&accname=" + WWW.EscapeURL(Singleton<LoginMode>.Instance.Suid);
			CoroutineManager.StartCoroutine(LoginControl.RequestCommonAuth(url, delegate(string result)
			{
				if (!(result == "ok"))
				{
					MessageManager.Show(LanguageManager.GetWord("LoginView_2700") + result, MessageManager.ShowType.NORMAL);
				}
				else
				{
					DoTestMode();
					_inp_test.gameObject.SetActive(false);
					btn_testMode.SetActive(false);
				}
			}), true);
		}

		/// <summary>
		/// Toggles test mode, refreshes the server list for the new mode, then reports the mode
		/// with the app version and refreshes the account and update mode panels.
		/// </summary>
		private void DoTestMode()
		{
			ServerListInfo.IsTest = !ServerListInfo.IsTest;
			serverList.GetServerInfo(true);
			string text = LanguageManager.GetWord("LoginView_800") + (ServerListInfo.IsTest ? LanguageManager.GetWord("LoginView_900") : LanguageManager.GetWord("LoginView_1000")) + LanguageManager.GetWord("LoginView_1100");
			string text2 = string.Empty;
			// On Android the file sits inside the APK and must be read through a jar url with WWW;
			// elsewhere it is read directly from StreamingAssets if it exists.
			if (Application.platform == RuntimePlatform.Android)
			{
				text2 = "jar:file://" + Application.dataPath + "!/assets/app_version.txt";
				CoroutineManager.StartCoroutine(RequestVersionInfo(text2, text), true);
			}
			else
			{
				text2 = Application.streamingAssetsPath + "/app_version.txt";
				if (File.Exists(text2))
				{
					string text3 = File.ReadAllText(text2);
					text = text + "（version：" + text3 + "）";
				}
				MessageManager.ShowError(text);
			}
			ShowModeInfo();
			ShowUpdateMode();
		}
	}
}
