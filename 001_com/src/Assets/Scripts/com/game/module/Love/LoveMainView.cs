/*
 * Drives the couple scene's on-screen controls: Init looks up the child widgets and wires each
 * button to open another view, quit the scene or record voice chat. While the view is open it
 * listens to FriendMode, MarryMode and MeVo and refreshes the names and intimacy labels when they
 * report specific codes. After opening it attaches the joystick and ping widgets and fills both
 * head portraits. Update polls the voice-recording display and the reward and baby red dots every
 * frame. Init must run before the open and update callbacks, because they use the fields it
 * assigns.
 */
using Com.Game.Module.Chat;
using com.game;
using com.game.module.map;
using com.game.module.test;
using com.game.vo;
using UnityEngine;
using Assets.Scripts.com.game.module.Joystick;
using com.game.Public.Message;
using PCustomDataType;
using com.game.module.marry;
using com.game.module.Ping;
using com.game.module.Love;
using Com.Game.Module.Friend;
using Com.Game.Module.Manager;
using Com.Game.Module.Role;
using com.game.module.Bag;
using com.game.module.Baby;
using com.game.utils;

namespace Assets.Scripts.com.game.module.Love
{ 
    class LoveMainView : BaseView<LoveMainView>
    {
        private Button btnReward;
        private Button btnReturn, btnSound, btnChat;
        private Button btn_personalZone, btnMount, btnDeclaration,
                       btnFirstTime;
        public Button btnBaby;
        private GameObject goSound;
        private UILabel labelSound;
        private UILabel labelNameLeft, labelNameRight, labelRelation, labelValue;
        private Transform tfBottomLeft;
        private UISprite spHeadLeft, spHeadRight, hhhdReward;

        private UISprite hhhdBaby;

        public LoveMainView()
        {
        }

		/// <summary>
		/// Returns false, so this view opts out of whatever close control the base view offers.
		/// </summary>
		public override bool IsCloseCantrol
		{
			get
			{
				return false;
			}
		}

		public override string url
		{
			get
			{
				return "UI/Love/LoveMainView.assetbundle";
			}
		}

		public override bool isDestroy
		{
			get
			{
				return true;
			}
		}

		public override ViewLayer layerType
		{
			get
			{
				return ViewLayer.LowLayer;
			}
		}
		
		public override ViewType viewType
		{
			get
			{
				return ViewType.CityView;
			}
		}

		public override bool waiting
		{
			get
			{
				return false;
			}
		}

		protected override void Init()
		{
			btnReturn = FindInChild<Button>("topRight/btnReturn");
			// Leaving this scene goes through the copy quit request rather than simply closing the
			// view.
			btnReturn.onClick = (GameObject o) =>
			{
                Singleton<Com.Game.Module.Copy.CopyMode>.Instance.ApplyQuitCopy();
			};

			goSound = FindChild("sound");
			// The recording indicator starts hidden. ChatView gets it on press and in Update and
			// decides when it shows.
			goSound.SetActive(false);
			labelSound = FindInChild<UILabel>("sound/label");
			btnSound = FindInChild<Button>("left/btnSound");
            // Voice messages recorded from this button are always sent to the world channel. Press
            // and drag both go to ChatView so a drag can change the recording state shown in
            // labelSound.
            btnSound.onPress = (UnityEngine.GameObject go,bool state) =>
            {
                Singleton<ChatView>.Instance.RecordOnPress(go, state, goSound, labelSound, ChatType.World);
            };
            btnSound.onDrag = (UnityEngine.GameObject go, Vector2 distance) =>
            {
                Singleton<ChatView>.Instance.RecordOnDrag(go, distance, labelSound);
            };

			btnChat = FindInChild<Button>("left/btnChat");
			btnChat.onClick = (GameObject o) =>
			{
				Singleton<ChatView>.Instance.OpenView();
			};

			btn_personalZone = FindInChild<Button>("bottomRight/btns/btnPersonalZone");
			btn_personalZone.onClick = onPersonalZoneClick;

			btnMount = FindInChild<Button>("bottomRight/btns/btnMount");
			btnMount.onClick = onMountClick;

			btnBaby = FindInChild<Button>("bottomRight/btns/btnBaby");
			// The red-dot sprite is a child named "red" on the button. Update toggles it, not a
			// click.
			hhhdBaby = btnBaby.gameObject.FindInChild<UISprite>("red");
			btnBaby.onClick = onBabyClick;

			btnDeclaration = FindInChild<Button>("bottomRight/btns/btnDeclaration");
			btnDeclaration.onClick = onDeclarationClick;
			btnDeclaration.SetActive(false);
			btnFirstTime = FindInChild<Button>("bottomRight/btns/btnFirstTime");
			btnFirstTime.onClick = onFirstTimeClick;

			btnReward = FindInChild<Button>("bottomRight/btns/btnReward");
			// The reward button starts hidden, yet Update still toggles its red dot each frame.
			btnReward.SetActive(false);
			hhhdReward = btnReward.gameObject.FindInChild<UISprite>("red");
			btnReward.onClick = onRewardClick;

			tfBottomLeft = FindInChild<Transform>("bottomLeft");

			spHeadLeft = FindInChild<UISprite>("topLeft/head/headLeft");
			spHeadRight = FindInChild<UISprite>("topLeft/head/headRight");
			labelNameLeft = FindInChild<UILabel>("topLeft/head/nameLeft");
			labelNameRight = FindInChild<UILabel>("topLeft/head/nameRight");
			labelRelation = FindInChild<UILabel>("topLeft/head/relation");
			labelValue = FindInChild<UILabel>("topLeft/head/value");
			// The left portrait is the local player and opens their own profile. The right
			// portrait opens the info view for the partner's loveId.
			FindInChild<UIWidgetContainer>("topLeft/head/headLeft").onClick = (GameObject o) =>
			{
				Singleton<RoleView>.Instance.OpenProView();
			};
			FindInChild<UIWidgetContainer>("topLeft/head/headRight").onClick = (GameObject o) =>
			{
				Singleton<OtherInfoView>.Instance.OpenView(MeVo.instance.loveId);
			};
		}

		
#region implement interface ICustomWidget


		/// <summary>
		/// 打开view时调用，必须重写
		/// </summary>
        public override void RegisterUpdateHandler()
        {
			Singleton<FriendMode>.Instance.dataUpdated += DataUpdated;
			Singleton<MarryMode>.Instance.dataUpdated += DataUpdated;
			MeVo.instance.DataUpdated += DataUpdated;
        }

		/// <summary>
		/// 关闭view，注销是否注销controller，数据，和paint事件都是可选的
		/// 必须重写
		/// </summary>
		public override void CancelUpdateHandler()
        {
			Singleton<FriendMode>.Instance.dataUpdated -= DataUpdated;
			Singleton<MarryMode>.Instance.dataUpdated -= DataUpdated;
			MeVo.instance.DataUpdated -= DataUpdated;
        }

		/// <summary>
		/// 刷新的时候会重载
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="code"></param>
        public override void DataUpdated(object sender, int code)
		{
			// Dispatches on which singleton raised the event. A matching sender with any other
			// code is ignored, so no refresh happens.
			if(sender==Singleton<FriendMode>.Instance)
            {
				// From FriendMode, only code 10 refreshes the intimacy labels.
				if (code == 10)
                {
					updateIntimate();
                }
            }else
				if(sender==Singleton<MarryMode>.Instance)
            {
				if (code == 22)
                {
					updateLoveName();
                }
            }else
				if(sender==MeVo.instance)
            {
				if (code == 12)
                {
					updateMyName();
                }
            }
        }

		private void updateLoveName()
        {
			labelNameRight.text = MeVo.instance.loveName;
        }

		private void updateMyName()
        {
			labelNameLeft.text = MeVo.instance.Name;
        }

		private void updateIntimate()
        {
			// The partner is looked up in the friend list by loveId. If they are absent, both
			// intimacy labels keep their old text.
			PRelationInfo f = Singleton<FriendMode>.Instance.findFriend(MeVo.instance.loveId);
            if (f == null)
            {
                return;
            }
			labelRelation.text = Singleton<LoveMode>.Instance.GetIntimateDesc(f.intimate);
			// The localized template gets the raw intimacy value as its only format argument. The
			// relation label shows LoveMode's description of that same value.
			labelValue.text = string.Format(LanguageManager.GetWord("LoveMainView_100"),f.intimate);
        }

		/// <summary>
		/// 打开退出场景回调，有的话需要重写
		/// </summary>
		protected override void HandleAfterOpenView()
		{
			// Runs once the view is shown. It reports the map load as done, then attaches the
			// scene widgets under the bottom-left anchor.
			Singleton<MapControl>.Instance.TryCallLoadMapOk();
			// The joystick is parented to tfBottomLeft at a (150, 100) offset and is closed again
			// in HandleBeforeCloseView.
			Singleton<JoystickView>.Instance.OpenView(tfBottomLeft, new Vector3(150f, 100f));
			PingView.Instance.OpenViewByGameObject(FindChild("bottomLeft/an"));
			// Whether the chat button shows depends on the current map's settings.
			btnChat.SetActive(MapParser.Instance.IsShowChat(MeVo.instance.mapId));
			setHeadInfo();
		}

		private void setHeadInfo()
        {
			// Both portraits use the CommonIcon atlas. Each sprite name comes from the player's
			// job.
			UIAtlas atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
			spHeadLeft.atlas = atlas;
			spHeadLeft.spriteName = Singleton<RoleMode>.Instance.GetPlayerHeadSpriteName(MeVo.instance.job);
			// The right atlas is set before the partner lookup, so it is assigned even when no
			// partner is found. In that case the right sprite name stays unchanged.
			spHeadRight.atlas = atlas;
            // Both names come from MeVo, so they fill even without a friend entry. The intimacy
            // labels only fill when the partner is found below.
            updateMyName();
            updateLoveName();
			//对方信息
			PRelationInfo info = Singleton<FriendMode>.Instance.findFriend(MeVo.instance.loveId);
			if (info == null)
            {
				return;
            }
			spHeadRight.atlas = atlas;
			spHeadRight.spriteName = Singleton<RoleMode>.Instance.GetPlayerHeadSpriteName(info.job);
			updateIntimate();
        }

		/// <summary>
		/// 关闭退出场景回调，有的话需要重写
		/// </summary>
		protected override void HandleBeforeCloseView()
        {
			// Closes the joystick opened in HandleAfterOpenView so it does not outlive this view.
			Singleton<JoystickView>.Instance.CloseView();
        }

		private void onPersonalZoneClick(GameObject go)
        {
			Singleton<LoveView>.Instance.OpenView();
        }

		private void onMountClick(GameObject go)
        {
			Singleton<LoveMountView>.Instance.OpenView();
        }

		private void onBabyClick(GameObject go)
        {
        }

		private void onDeclarationClick(GameObject go)
        {
			Singleton<LoveView>.Instance.OpenView(LoveViewType.LoveTask);
        }

		private void onFirstTimeClick(GameObject go)
        {
			Singleton<LoveLogView>.Instance.OpenView();
        }

		private void onRewardClick(GameObject go)
        {
			Singleton<LoveIntimateRewardView>.Instance.OpenView();
        }


		/// <summary>
		/// Runs every frame. It lets ChatView update the recording display, then shows each red dot
		/// only while its mode's tip flag is true.
		/// </summary>
		public override void Update()
		{
			Singleton<ChatView>.Instance.SoundUpdate(goSound, labelSound);
			NGUITools.SetActive(hhhdReward, Singleton<LoveMode>.Instance.ShowRewardTips);
			NGUITools.SetActive(hhhdBaby, Singleton<BabyMode>.Instance.ShowTips);
		}
	}
#endregion
}
