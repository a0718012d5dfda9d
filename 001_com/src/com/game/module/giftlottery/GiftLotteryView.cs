/*
 * Drives a gift lottery window: it shows the prize pool, the draw cost, the countdown to expiry,
 * draw history, the player's own lucky numbers and a paged list of participants, and it previews
 * the featured reward as a 3D model or effect. All data is read from the GiftLotteryMode
 * singleton, and requests go through GiftLotteryControl. The model's dataUpdated event calls
 * DataUpdated with a code that selects which panel to rebuild. Opening the view starts a
 * one-second countdown timer and a two-second draw-info poll in Update. Closing the view cancels
 * the timer and drops the pooled row lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Aliyun.OSS;
using com.game.consts;
using com.game.data;
using com.game.manager;
using Com.Game.Module.Manager;
using Com.Game.Module.Role;
using com.game.module.test;
using com.game.module.main;
using com.game.Public.Confirm;
using com.game.Public.Rules;
using com.game.utils;
using com.game.vo;
using com.u3d.bases.display;
using com.u3d.bases.display.character;
using Proto;
using UnityEngine;
using Assets.Scripts.com.game.module.Tips;
using com.game.module.Mall;
using com.game.module.SystemData;
using Com.Game.Module.Trump;
using PCustomDataType;
namespace com.game.module.giftlottery
{
	/// <summary>
	/// Panel view whose lists of row GameObjects act as pools: rows are cloned from a hidden
	/// template on demand, reused on later refreshes, and hidden before each rebuild.
	/// </summary>
	class GiftLotteryView : BaseView<GiftLotteryView>
	{
		Button btn_close;
		Button btn_rule;

		UIScrollView LeftScrollView;
		UIGrid LeftGrid;
		GameObject leftItem;
		UILabel lab_surplus_mantime;
		UILabel lab_now_mantime;
		UILabel lab_me_mantime;
		UILabel lab_time;

		/// <summary>
		/// Pool of history rows for the left panel; UpdateLeft fills at most five of them.
		/// </summary>
		List<GameObject> leftItems;

		UILabel lab_mynum;
		UIScrollView LeftBottomScrollView;

		UIToggle tog_local;
		UIToggle tog_all;
		UIGrid gri_tog;

		UILabel lab_activitytime;
		UILabel lab_costone;
		UILabel lab_costten;
		UILabel lab_bigGift;

		UIScrollView MiddleScrollView;
		UIGrid MiddleGrid;
		GameObject middleItem;
		Button btn_one;
		Button btn_ten;
		UISprite oneprice;
		UISprite tenprice;

		List<GameObject> middleItems;
		GameObject goods;
		public Com.Game.Module.Role.RoleDisplay RoleModel;
		PetDisplay petModel;
		ElfNDisplay elfModel;
		private GameObject effect;

		/// <summary>
		/// Set once Update has moved the role's cloth object onto the "Mode" layer; loadWeaponModel
		/// clears it so a new role gets the same treatment.
		/// </summary>
		bool initAnimator = false;
		/// <summary>
		/// Starts from FirstPayView's wing id and is overwritten by the activity's model list for
		/// model types 1 and 2.
		/// </summary>
		uint wingId = FirstPayView.wingId;
		GameObject modelGo;
		UITexture modelTexTure;

		UIScrollView RightScrollView;
		UIGrid RightGrid;
		GameObject rightItem;

		GameObject BuyDynamics;
		Button btn_participant;

		List<GameObject> rightItems;
		List<GameObject> rightbottomItems;
		UIScrollView RightBottomScrollView;
		UIGrid RightBottomGrid;
		GameObject rightbottomItem;

		GameObject playList;
		Button btn_hide;
		UIScrollView playScrollView;
		UIGrid playGrid;
		GameObject playitem;
		List<GameObject> playItems;

		UIWidgetContainer addMore;

		/// <summary>
		/// Raised by a basic-info refresh (code 1) so the next draw-info refresh (code 2) resets
		/// all three scroll views once.
		/// </summary>
		private bool ishuodongUpdate = false;
		/// <summary>
		/// Time.time of the last draw-info request; Update polls again once two seconds have passed
		/// since this value.
		/// </summary>
		private float time;
		/// <summary>
		/// When true, the next UpdateLeft resets the left scroll view. It is set on open and after
		/// a draw (code 3), and cleared once used.
		/// </summary>
		private bool ischoujiang;


		public override ViewLayer layerType
		{
			get
			{
				return ViewLayer.MiddleLayer;
			}
		}

		public override string url
		{
			get
			{
				return "UI/GiftLottery/GiftLotteryView.assetbundle";
			}
		}

		public override int panelID
		{
			// Same id that the rule button passes to RulesView.ShowWindow.
			get { return 335; }
		}

		public override bool IsShowMoney
		{
			get { return true; }
		}


		public override bool isDestroy
		{
			get { return true; }
		}

		protected override void Init()
		{
			// Pressing this widget shows the final-reward tooltip and releasing it closes the
			// tooltip; see OnShowTips.
			FindInChild<UIWidgetContainer>("middle/ShowTips").onPress = OnShowTips;
			modelTexTure = FindInChild<UITexture>("middle/texture");

			btn_close = FindInChild<Button>("btn_close");
			btn_close.onClick = (o) =>
			{
				CloseView();
			};

			btn_rule = FindInChild<Button>("rule");
			btn_rule.onClick = o =>
			{
				RulesView.instance.ShowWindow(335);
			};

			gri_tog = FindInChild<UIGrid>("toggle");
			tog_all = FindInChild<UIToggle>("toggle/1");
			tog_local = FindInChild<UIToggle>("toggle/0");
			// Both toggles share one handler, which tells them apart by the name of their
			// GameObject.
			tog_all.onStateChange = tog_local.onStateChange = OnStateChange;

			LeftScrollView = FindInChild<UIScrollView>("left/LeftScrollView");
			// The left history list is not scrollable by the player; UpdateLeft still calls
			// ResetPosition on it.
			LeftScrollView.enabled = false;
			LeftGrid = FindInChild<UIGrid>("left/LeftScrollView/LeftGrid");
			leftItem = FindChild("left/LeftScrollView/LeftGrid/item");
			// The template row stays hidden and only its clones are shown. The same pattern
			// applies to the middle, right and play-list templates.
			leftItem.SetActive(false);
			lab_surplus_mantime = FindInChild<UILabel>("left/Grid/surplus_mantime");
			lab_now_mantime = FindInChild<UILabel>("left/Grid/now_mantime");
			lab_me_mantime = FindInChild<UILabel>("left/Grid/me_mantime");
			lab_time = FindInChild<UILabel>("left/Grid/time");

			leftItems = new List<GameObject>();

			lab_mynum = FindInChild<UILabel>("left/mynum/NumScrollView/num");
			LeftBottomScrollView = FindInChild<UIScrollView>("left/mynum/NumScrollView");

			MiddleScrollView = FindInChild<UIScrollView>("middle/MiddleScrollView");
			MiddleGrid = FindInChild<UIGrid>("middle/MiddleScrollView/MiddleGrid");
			middleItem = FindChild("middle/MiddleScrollView/MiddleGrid/item");
			middleItem.SetActive(false);
			btn_one = FindInChild<Button>("middle/btn_one");
			btn_one.onClick = o =>
			{
				Singleton<GiftLotteryControl>.Instance.RequestGiftLotteryDraw(1);
			};
			btn_ten = FindInChild<Button>("middle/btn_ten");
			btn_ten.onClick = o =>
			{
				Singleton<GiftLotteryControl>.Instance.RequestGiftLotteryDraw(10);
			};
			lab_costone = FindInChild<UILabel>("middle/btn_one/costone");
			lab_costten = FindInChild<UILabel>("middle/btn_ten/costten");
			oneprice = FindInChild<UISprite>("middle/btn_one/type");
			tenprice = FindInChild<UISprite>("middle/btn_ten/type");

			middleItems = new List<GameObject>();

			lab_activitytime = FindInChild<UILabel>("middle/activitytime");
			lab_bigGift = FindInChild<UILabel>("middle/bigGift");
			goods = FindChild("middle/bigGift/goods");
			modelGo = FindChild("middle/model");

			RightScrollView = FindInChild<UIScrollView>("right/RightScrollView");
			RightGrid = FindInChild<UIGrid>("right/RightScrollView/RightGrid");
			rightItem = FindChild("right/RightScrollView/RightGrid/item");
			rightItem.SetActive(false);

			rightItems = new List<GameObject>();
			rightbottomItems = new List<GameObject>();

			RightBottomScrollView = FindInChild<UIScrollView>("right/bottom/bottomrightScrollView");
			RightBottomGrid = FindInChild<UIGrid>(
				"right/bottom/bottomrightScrollView/BottomGrid");
			rightbottomItem = FindChild(
				"right/bottom/bottomrightScrollView/BottomGrid/item");
			// Unlike the other pools, this pool starts with the template itself, so UpdateRight
			// writes the first bottom row into the template and clones only from the second row
			// on.
			rightbottomItems.Add(rightbottomItem);
			btn_participant = FindInChild<Button>("right/bottom/btn_participant");
			btn_participant.onClick = o =>
			{
				// Requests the participant page first and then shows the list; the page arrives
				// later as data code 4.
				AddMore(null);
				playList.SetActive(true);
			};

			playList = FindChild("playList");
			playList.SetActive(false);

			btn_hide = FindInChild<Button>("playList/btn_hide");
			btn_hide.onClick = o =>
			{
				// Clearing the join info makes the next AddMore request page 1 again. Hiding the
				// pooled rows lets a reopened list show only the newly fetched entries.
				Singleton<GiftLotteryMode>.Instance.GiftLotteryJoinInfoMsg = null;
				playList.SetActive(false);
				foreach (GameObject go in playItems) {
					go.SetActive(false);
				}
			};
			playScrollView = FindInChild<UIScrollView>("playList/ScrollView");
			playGrid = FindInChild<UIGrid>("playList/ScrollView/Grid");
			playitem = FindChild("playList/ScrollView/Grid/item");
			playitem.SetActive(false);
			// Shown only while more participant pages remain; see UpdatePlayList.
			addMore = FindInChild<UIWidgetContainer>("playList/ScrollView/Grid/z");
			addMore.onClick = AddMore;

			playItems = new List<GameObject>();

			time = Time.time;
			ischoujiang = true;
			ishuodongUpdate = false;
		}

		/// <summary>
		/// Acts only on the toggle that becomes checked. It parses that toggle's object name, "0"
		/// or "1", into the index passed to SetCurInfo.
		/// </summary>
		void OnStateChange(bool b)
		{
			if (b)
			{
				Singleton<GiftLotteryMode>.Instance.SetCurInfo(int.Parse(UIToggle.current.transform.name));
			}
		}

		public override void RegisterUpdateHandler()
		{
			Singleton<GiftLotteryMode>.Instance.dataUpdated += DataUpdated;
		}

		public override void CancelUpdateHandler()
		{
			Singleton<GiftLotteryMode>.Instance.dataUpdated -= DataUpdated;
		}

		/// <summary>
		/// Dispatches model notifications. Code 1 is new basic activity info, code 2 is new draw
		/// info, code 3 follows a draw, and code 4 is a new participant page. Any other code is
		/// ignored.
		/// </summary>
		public void DataUpdated(object sender, int code)
		{
			if (code == 1)
			{
				// Cancels the running countdown before starting a new one, so the label is not
				// updated by two timers.
				vp_Timer.CancelAll("SetTimeValue");
				SetTimeValue();
				// Repeats once per second for as many seconds as remain until expire. For example,
				// expire 1000 and server time 910 gives 90 ticks after the immediate call above.
				vp_Timer.In(1.0f, SetTimeValue,(int)Singleton<GiftLotteryMode>.Instance.GiftLotteryBasicInfoMsg.expire - ServerTime.Instance.Timestamp, 1);//定时器
				UpdateMiddle();
				time = Time.time;
				// Resetting time before the request delays the next poll in Update by a full two
				// seconds.
				Singleton<GiftLotteryControl>.Instance.RequestGiftLotteryDrawInfo();
				ishuodongUpdate = true;
			}
			else if (code == 2)
			{
				UpdateLeft();
				UpdateRight();
				if (ishuodongUpdate) { 
				    ishuodongUpdate = false;
					// The scroll views are reset only on the first draw-info refresh after a
					// code-1 refresh. Later polls keep the player's scroll position.
					LeftScrollView.ResetPosition();
					RightScrollView.ResetPosition();
					RightBottomScrollView.ResetPosition();
				}
			}
			else if (code == 3)
			{
				// Makes the next UpdateLeft scroll back to the top so the result of the draw is
				// visible.
				ischoujiang = true;
				time = Time.time;
				Singleton<GiftLotteryControl>.Instance.RequestGiftLotteryDrawInfo();
			}
			else if (code == 4)
			{
				UpdatePlayList();
			}
		}

		/// <summary>
		/// Starts the draw-info poll and the countdown, fills the static middle panel, then selects
		/// a toggle and loads the preview model. The GiftLotteryBasicInfoMsg must already be set
		/// here, because the countdown and UpdateMiddle read it directly.
		/// </summary>
		protected override void HandleAfterOpenView()
		{
			time = Time.time;
			Singleton<GiftLotteryControl>.Instance.RequestGiftLotteryDrawInfo();
			vp_Timer.CancelAll("SetTimeValue");
			SetTimeValue();
			vp_Timer.In(1.0f, SetTimeValue, (int)Singleton<GiftLotteryMode>.Instance.GiftLotteryBasicInfoMsg.expire - ServerTime.Instance.Timestamp, 1);//定时器
			UpdateMiddle();
			MiddleScrollView.ResetPosition();

			SetTog();

			loadWeaponModel();
		}


		/// <summary>
		/// Shows the first entry of the activity's model list. If that list is empty, the static
		/// texture is shown instead. Otherwise any previous displays are disposed, and a new one is
		/// built according to the entry's type. Every load callback checks IsOpened and disposes
		/// the result if the view has already closed.
		/// </summary>
		public void loadWeaponModel() {
			PLottery activity = Singleton<GiftLotteryMode>.Instance.GiftLotteryBasicInfoMsg;
			if (activity == null) { return ;}
			if (activity.model.Count <= 0) {
				modelTexTure.enabled = true;
				return;
			}

			modelTexTure.enabled = false;
			ClearModel();
			initAnimator = false;
			RoleModel = new RoleDisplay();
			petModel = new PetDisplay();
			elfModel = new ElfNDisplay();

			switch (activity.model[0].type)
			{
				//翅膀
                case 1:
					// The list is indexed by job, so job 1 reads list[0] and job 3 reads list[2].
					wingId = activity.model[0].list[MeVo.instance.job - 1];
					SysWardrobeVo configVo = BaseDataMgr.instance.GetDataById<SysWardrobeVo>(wingId);
					RoleModel.CreateRole((int)MeVo.instance.job, (uint)0, 0, 0, 0, wingId, 0, (go) =>
					{
						if (IsOpened == false)
						{
							RoleModel.Dispose();
							return;
						}

						LoadRoleCallBack(go,activity);
					}, 2, true, 0, false);
					break;
				//神羽
                    case 2:
					wingId = activity.model[0].list[MeVo.instance.job - 1];
					SysWardrobeVo sysWardrobe = BaseDataMgr.instance.GetDataById<SysWardrobeVo>(wingId);
					// Same id source as case 1, but the id is passed in a different argument slot
					// of CreateRole.
					RoleModel.CreateRole((int)MeVo.instance.job, (uint)0, 0, wingId, 0, 0, 0, (go) =>
					{
						if (IsOpened == false)
						{
							RoleModel.Dispose();
							return;
						}

						LoadRoleCallBack(go, activity);
					}, 2, true, 0, false);
					break;
				//坐骑
                    case 3:
					SysMount mount = BaseDataMgr.instance.GetDataById<SysMount>(activity.model[0].list[0]);
					// The role is created bare and the mount is attached through ChangeMount right
					// after, with mount checking turned off.
					RoleModel.IsCheckShowMount = false;
					RoleModel.CreateRole((int)MeVo.instance.job, (uint)0, 0, 0, 0, 0, 0, (go) =>
					{
						if (IsOpened == false)
						{
							RoleModel.Dispose();
							return;
						}

						LoadRoleCallBack2(go, activity);
					}, 1, true, 0, false);
					RoleModel.ChangeMount(activity.model[0].list[0], 1, 0, 0, false);
					break;
				//珍宠
                    case 4:
					TrumpVo trumpVo = TrumpLogic.CreateTrumpVo(activity.model[0].list[0]);
					trumpVo.ModelLoadCallBack = (go) =>
					{
						if (IsOpened == false)
						{
							go.Dispose();
							return;
						}
						onTrumpModelLoadBack(go, activity);
					};
					petModel = PetDisplay.CreatePet(trumpVo);
					break;
				//精灵
                    case 5:
					ElfNVo elfNVo = new ElfNVo();
					elfNVo.m_ElfId = activity.model[0].list[0];
					elfNVo.ModelLoadCallBack = (go) =>
					{
						if (IsOpened == false)
						{
							go.Dispose();
							return;
						}
						OnElfModelLoadBack(go, activity);
					};
					elfModel = DisplayCreater.CreateElfN(elfNVo);
					break;
				//特效
                    case 6:
					if (this.effect != null) { break; }
					SysItemVo item = BaseDataMgr.instance.GetDataById<SysItemVo>(activity.model[0].list[0]);
					// The bundle path is built from the id, so id 123 loads
					// "Effect/UI/123.assetbundle". Any effect that is still present when the load
					// finishes is destroyed before the new one replaces it.
					BatchLoader.LoadUnit("Effect/UI/" + activity.model[0].list[0] + ".assetbundle", null, (go) => {

						if (this.effect != null)
						{
							UnityEngine.Object.Destroy(this.effect);
						}
						if (IsOpened == false)
						{
							UnityEngine.Object.Destroy(go);
							return;
						}
						this.effect = go;
						go.transform.parent = modelGo.transform;
						NGUITools.AddMissingComponent<BoxCollider>(go).size = new Vector3(0f, 0f, 0f);
						// The model entry's high value is used for both the x and y offsets, and
						// rate is used as a uniform scale.
						go.transform.localPosition = new Vector3(activity.model[0].high, activity.model[0].high, 0f);
						go.transform.localScale = new Vector3(activity.model[0].rate, activity.model[0].rate, activity.model[0].rate);
			        	go.transform.rotation = Quaternion.Euler(0f, 0f, 0f);
					});
					break;
			}
		}

		/// <summary>
		/// Places the mounted role under modelGo at a 225° yaw. It hides every child of the cloth
		/// object and disables the cloth collider, so that only the mount's look remains and the
		/// model takes no clicks.
		/// </summary>
		public void LoadRoleCallBack2(GameObject go, PLottery activity)
		{
			SysMount mount = BaseDataMgr.instance.GetDataById<SysMount>(activity.model[0].list[0]);
			if (IsOpened == false && go != null)
			{
				UnityEngine.Object.Destroy(go);
				return;
			}

			modelGo.SetActive(true);
			if (RoleModel != null && RoleModel.GoBase != null)
			{
				RoleModel.GoBase.transform.parent = modelGo.transform;

				NGUITools.SetActive(RoleModel.GoBase, true);
				RoleModel.GoBase.transform.localPosition = new Vector3(activity.model[0].high, activity.model[0].high, 0);
				RoleModel.GoBase.transform.localRotation = Quaternion.AngleAxis(225, Vector3.up);
				RoleModel.GoBase.transform.localScale = new Vector3(activity.model[0].rate, activity.model[0].rate, activity.model[0].rate);
				RoleModel.GoCloth.GetComponent<BoxCollider>().enabled = false;
				for (int i = 0; i < RoleModel.GoCloth.transform.childCount; i++)
				{
					RoleModel.GoCloth.transform.GetChild(i).gameObject.SetActive(false);
				}
				RoleModel.PlayUIShow(null, true);
			}
		}

		/// <summary>
		/// Places a winged role under modelGo at a 180° yaw, pushed back 150 on z. It hides the
		/// weapon, disables the cloth collider when there is one, and plays the UI show animation.
		/// </summary>
		public void LoadRoleCallBack(GameObject go, PLottery activity)
		{
			if (IsOpened == false && go != null)
			{
				UnityEngine.Object.Destroy(go);
				return;
			}

			modelGo.SetActive(true);
			if (RoleModel != null && RoleModel.GoBase != null)
			{
				RoleModel.GoBase.transform.parent = modelGo.transform;

				NGUITools.SetActive(RoleModel.GoBase, true);
				RoleModel.GoBase.transform.localPosition = new Vector3(activity.model[0].high, activity.model[0].high, -150);
				RoleModel.GoBase.transform.localRotation = Quaternion.AngleAxis(180, Vector3.up);
				RoleModel.GoBase.transform.localScale = new Vector3(activity.model[0].rate, activity.model[0].rate, activity.model[0].rate);
				if (RoleModel.GoCloth.GetComponent<BoxCollider>() != null)
				{
					RoleModel.GoCloth.GetComponent<BoxCollider>().enabled = false;
				}
				if (RoleModel.GoWeapon != null)
				{
					RoleModel.GoWeapon.gameObject.SetActive(false);
				}
				RoleModel.PlayUIShow(null, true);
			}
		}

		void onTrumpModelLoadBack(BaseDisplay go, PLottery activity)
		{
			var trump = (PetDisplay)go;
			if (IsOpened == false)
			{
				go.Dispose();
				return;
			}
			modelGo.SetActive(true);
			trump.GoBase.transform.parent = modelGo.transform;

			var trumpVo = trump.GetMeVoByType<TrumpVo>();
			var trumpConfig = BaseDataMgr.instance.GetDataById<SysTrumpVo>(activity.model[0].list[0]);

			trump.GoBase.transform.localPosition = new Vector3(activity.model[0].high, activity.model[0].high, 0);
			// Keeps the current x and z values and takes the yaw from the pet's show_angle config.
			trump.GoBase.transform.localRotation = Quaternion.Euler(trump.GoBase.transform.localRotation.x, trumpVo.SysTrump.show_angle, trump.GoBase.transform.localRotation.z);
			trump.GoBase.transform.localScale = new Vector3(activity.model[0].rate, activity.model[0].rate, activity.model[0].rate);
			// Moves the model onto the "Mode" layer, matching what Update does for the role cloth.
			NGUITools.SetLayer(trump.GoBase, LayerMask.NameToLayer("Mode"));

			trump.BoxCollider.enabled = false;
			trump.PlayUIShow();
		}

		void OnElfModelLoadBack(BaseDisplay go, PLottery activity)
		{
			SysElfVo elfConfig = BaseDataMgr.instance.GetDataById<SysElfVo>(activity.model[0].list[0]);

			// A load result that is not an ElfNDisplay is treated like a closed view, and nothing
			// is attached.
			elfModel = go as ElfNDisplay;
			if (IsOpened == false || elfModel == null)
			{
				if (elfModel != null)
				{
					elfModel.Dispose();
				}
				return;
			}

			elfModel.GoBase.transform.parent = modelGo.transform;
			elfModel.GoBase.transform.localPosition = new Vector3(activity.model[0].high, activity.model[0].high, 0);
			float size = activity.model[0].rate;
			elfModel.GoBase.transform.localScale = new Vector3(size, size, size);
			NGUITools.SetLayer(elfModel.GoBase, LayerMask.NameToLayer("Mode"));
			// Turns the elf to direction 3 before playing its UI show animation.
			elfModel.ChangeDire(3);

			elfModel.PlayUIShow();
		}

		/// <summary>
		/// Disposes each display and the effect and nulls the fields. This lets loadWeaponModel
		/// start clean and lets the case-6 check see that no effect exists.
		/// </summary>
		void ClearModel()
		{
			if (RoleModel != null)
			{
				RoleModel.Dispose();
				RoleModel = null;
			}

			if (petModel != null)
			{
				petModel.Dispose();
				petModel = null;
			}

			if (elfModel != null)
			{
				elfModel.Dispose();
				elfModel = null;
			}
			if (this.effect != null)
			{
				UnityEngine.Object.Destroy(this.effect);
				this.effect = null;
			}
		}

		/// <summary>
		/// Shows only the toggles whose scope is open and checks the "all" toggle in preference to
		/// "local". Setting value fires OnStateChange, which selects the matching info in the
		/// model.
		/// </summary>
		void SetTog()
		{
			tog_all.SetActive(Singleton<GiftLotteryMode>.Instance.IsOpen(1));
			tog_local.SetActive(Singleton<GiftLotteryMode>.Instance.IsOpen(0));
			if (tog_all.gameObject.activeSelf)
			{
				tog_all.value = true;
			}
			else
			{
				tog_local.value = true;
			}
			gri_tog.Reposition();
		}

		protected override void HandleBeforeCloseView()
		{
			// Clearing the join info and cancelling the countdown keep both from carrying over to
			// the next opening. The pools are emptied because their rows belong to this view
			// instance.
			Singleton<GiftLotteryMode>.Instance.GiftLotteryJoinInfoMsg = null;
			vp_Timer.CancelAll("SetTimeValue");
			leftItems.Clear();
			middleItems.Clear();
			rightItems.Clear();
		}

		/// <summary>
		/// Every two seconds, and only while ShowGiftLottery is true, this asks for fresh draw
		/// info, which comes back as data code 2.
		/// </summary>
		public override void Update()
		{
			if(Time.time - time >= 2.0f && Singleton<GiftLotteryMode>.Instance.ShowGiftLottery)
			{
				time = Time.time;
				Singleton<GiftLotteryControl>.Instance.RequestGiftLotteryDrawInfo();
			}

			// Runs once per loaded role, on the first frame after its cloth object exists, because
			// the role loads asynchronously.
			if (!initAnimator && RoleModel != null && RoleModel.GoCloth != null)
			{
				NGUITools.SetLayer(RoleModel.GoCloth, LayerMask.NameToLayer("Mode"));
				initAnimator = true;
			}
		}

		/// <summary>
		/// Countdown tick. If no draws remain, it disables both draw buttons, shows the
		/// closed-state word and stops the timer. Otherwise it re-enables the buttons and shows the
		/// time left, clamped at zero. Zero shows a separate word instead of a formatted time.
		/// </summary>
		void SetTimeValue()
		{
			// A null GiftLotteryDrawInfoMsg, which is the case before the first reply arrives,
			// falls through to the enabled branch.
			if(Singleton<GiftLotteryMode>.Instance.GiftLotteryDrawInfoMsg != null &&Singleton<GiftLotteryMode>.Instance.GiftLotteryDrawInfoMsg.remainDrawTimes == 0)
			{
				btn_one.isEnabled = false;
				btn_ten.isEnabled = false;

				lab_time.text = string.Format(LanguageManager.GetWord("GiftLotteryView_1000"), LanguageManager.GetWord("GiftLotteryView_1200"));
				vp_Timer.CancelAll("SetTimeValue");
				return;
			}
			else
			{
				if (!btn_one.isEnabled)
				{
					btn_one.isEnabled = true;
					btn_ten.isEnabled = true;
				}
			}

			int ts = (int)Singleton<GiftLotteryMode>.Instance.GiftLotteryBasicInfoMsg.expire - ServerTime.Instance.Timestamp;
			if (ts < 0)
			{
				ts = 0;
			}
			String timestring = TimeUtil.GetTimeDdHhmmss2(ts);
			if (ts == 0)
			{
				lab_time.text = string.Format(LanguageManager.GetWord("GiftLotteryView_1000"), LanguageManager.GetWord("GiftLotteryView_1100"));
			}
			else {
				lab_time.text = string.Format(LanguageManager.GetWord("GiftLotteryView_1000"), timestring);
			}
		}
		/// <summary>
		/// Rebuilds the left panel from the draw info: up to five history rows, three counters and
		/// the player's own numbers.
		/// </summary>
		void UpdateLeft()
		{
			bool isAdd = false;

			var drawInfo = Singleton<GiftLotteryMode>.Instance.GiftLotteryDrawInfoMsg;
			foreach (GameObject go in leftItems)
			{
				go.SetActive(false);
			}

			for (int i = 0; i < drawInfo.historyLog.Count; i++)
			{
				// Caps the left list at five rows; UpdateRight shows the full history.
				if (i == 5)
				{
					break;
				}
				GameObject temp = null;
				if (leftItems.Count <= i)
				{
					temp = NGUITools.AddChild(LeftGrid.gameObject, leftItem);
					leftItems.Add(temp);
					isAdd = true;
				}
				else
				{
					temp = leftItems[i];
				}
				PLotteryHistoryLog log = drawInfo.historyLog[i];
				temp.GetComponent<UILabel>().text = string.Format(LanguageManager.GetWord("GiftLotteryView_100"),log.id,log.luckyNum);
				temp.SetActive(true);
			}
			LeftGrid.Reposition();

			lab_surplus_mantime.text = string.Format(LanguageManager.GetWord("GiftLotteryView_200"), drawInfo.remainDrawTimes);
			lab_now_mantime.text = string.Format(LanguageManager.GetWord("GiftLotteryView_300"), drawInfo.drawTimes);
			lab_me_mantime.text = string.Format(LanguageManager.GetWord("GiftLotteryView_400"), drawInfo.myDrawTimes);
			string tempstr = string.Empty;
			// Joins the numbers in red with a coloured full-width comma between them and none
			// after the last. For example, [3, 7, 12] shows as 3，7，12.
			for (int i = 0; i < drawInfo.myNumList.Count; i++)
			{
				if (i == drawInfo.myNumList.Count - 1)
				{
					tempstr +=  ColorConst.RedText(drawInfo.myNumList[i].ToString());
				}
				else
				{
					tempstr +=  ColorConst.RedText(drawInfo.myNumList[i].ToString()) + ColorConst.Color1Text("，");
				}
			}
			lab_mynum.text = tempstr;
			if (ischoujiang)
			{
				ischoujiang = false;
				LeftScrollView.ResetPosition();
			}
		}

		/// <summary>
		/// Rebuilds the reward grid from drawReward and writes the final reward name, the costs and
		/// the currency icon. It reads finalReward[0] without checking, so the list must not be
		/// empty.
		/// </summary>
		void UpdateMiddle()
		{
			var activity = Singleton<GiftLotteryMode>.Instance.GiftLotteryBasicInfoMsg;
			foreach (GameObject go in middleItems)
			{
				go.SetActive(false);
			}

            for (int i = 0; i < activity.drawReward.Count; i++)
            {
                GameObject temp = null;
                if (middleItems.Count <= i)
                {
                    temp = NGUITools.AddChild(MiddleGrid.gameObject, middleItem);
                    middleItems.Add(temp);
                }
                else
                {
                    temp = middleItems[i];
                }
				// Reward icons are shown at 80% scale.
				temp.transform.localScale = new Vector3(0.8f , 0.8f , 0.8f);
				var itemContainer = NGUITools.AddMissingComponent<ItemContainer>(temp).initContainer();
				itemContainer.setGoods(activity.drawReward[i].key, 0, true);
				itemContainer.setItemCount(activity.drawReward[i].val);
                itemContainer.updateGoodsSprite();
                temp.SetActive(true);
            }
            MiddleGrid.Reposition();
            SysItemVo item = BaseDataMgr.instance.GetDataById<SysItemVo>(activity.finalReward[0].key);
            // Item quality is 1-based, so color 1 selects ColorStrings[0].
            string color = ColorUtils.ColorStrings[item.color - 1];
            string itemname = ColorUtils.GetColorText(color, item.name) + ColorConst.GreenText("x" + activity.finalReward[0].val);

            lab_bigGift.text = string.Format(LanguageManager.GetWord("GiftLotteryView_500"), itemname);

			lab_costone.text = string.Format(LanguageManager.GetWord("GiftLotteryView_600"),activity.cost.val);
			// The ten-draw price is ten times the single cost with no discount. A cost of 50 shows
			// 500.
			lab_costten.text = string.Format(LanguageManager.GetWord("GiftLotteryView_600"), activity.cost.val * 10);

			oneprice.atlas = tenprice.atlas = Singleton<AtlasManager>.Instance.GetAtlas("common");
			// The cost key is a money type and is converted to its icon in the "common" atlas.
			oneprice.spriteName = tenprice.spriteName =StoreShopConst.getMoneyIconByMoneyType((StoreShopConst.MoneyType)(int)activity.cost.key) ;
		}

		/// <summary>
		/// Fills the right panel with every history entry and the recent draw log, reusing pooled
		/// rows. A scroll view is reset only when new rows had to be cloned.
		/// </summary>
		void UpdateRight()
		{
			bool isAdd = false;
			var drawInfo = Singleton<GiftLotteryMode>.Instance.GiftLotteryDrawInfoMsg;
			foreach (GameObject go in rightItems)
			{
				go.SetActive(false);
			}
			for (int i = 0; i < drawInfo.historyLog.Count; i++)
			{
				var log = drawInfo.historyLog[i];
				GameObject temp = null;
				if (rightItems.Count <= i)
				{
					temp = NGUITools.AddChild(RightGrid.gameObject, rightItem);
					rightItems.Add(temp);
					isAdd = true;
				}
				else
				{
					temp = rightItems[i];
				}
				// A history entry without a name shows a fallback word instead.
				temp.GetComponent<UILabel>().text = string.Format(LanguageManager.GetWord("GiftLotteryView_700"), log.id,log.name == null ? LanguageManager.GetWord("GiftLotteryView_800"):log.name);
				temp.SetActive(true);
			}
			RightGrid.Reposition();
			if (isAdd)
			{
				RightScrollView.ResetPosition();
			}

			bool issetpos = false;
			foreach (GameObject go in rightbottomItems)
			{
				go.SetActive(false);
			}

            for (int i = 0; i < drawInfo.drawLog.Count; i++)
            {
                UILabel temp = null;
                if (rightbottomItems.Count > i)
                {
                    temp = rightbottomItems[i].GetComponent<UILabel>();
                }
                else
                {
                    GameObject Temp = NGUITools.AddChild(RightBottomGrid.gameObject, rightbottomItem);
                    rightbottomItems.Add(Temp);
                    temp = Temp.GetComponent<UILabel>();
                    issetpos = true;
                }
                var log = drawInfo.drawLog[i];
                temp.text = string.Format(LanguageManager.GetWord("GiftLotteryView_900"),log.name, log.num);
                NGUITools.SetActive(temp, true);
            }
			RightBottomGrid.Reposition();
			if (issetpos) { RightBottomScrollView.ResetPosition(); }
		}

		/// <summary>
		/// Writes the current join-info drawLog into the participant rows, cloning rows as needed.
		/// Rows past the current count are not hidden here; btn_hide hides them. The "more" widget
		/// stays visible while page is less than maxPage.
		/// </summary>
		void UpdatePlayList()
		{
			addMore.SetActive(Singleton<GiftLotteryMode>.Instance.GiftLotteryJoinInfoMsg.page < Singleton<GiftLotteryMode>.Instance.GiftLotteryJoinInfoMsg.maxPage);

			int maxcount = Singleton<GiftLotteryMode>.Instance.GiftLotteryJoinInfoMsg.drawLog.Count;

			for (int i = 0; i < maxcount; i++)
			{
				if (i >= playItems.Count)
				{
					playItems.Add(NGUITools.AddChild(playGrid.gameObject, playitem));
					// Names rows with a four-digit zero-padded index, so row 7 becomes "0007" and
					// names sort in row order.
					playItems[i].name = string.Format("{0:d4}", i);
				}

				setInfo(playItems[i], Singleton<GiftLotteryMode>.Instance.GiftLotteryJoinInfoMsg.drawLog[i]);
			}
			playGrid.Reposition();
			if (Singleton<GiftLotteryMode>.Instance.GiftLotteryJoinInfoMsg.page == 1)
			{
				// Only the first page scrolls back to the top. Later pages keep the position so
				// the player stays where more rows were added.
				playScrollView.ResetPosition();
			}
		}

		/// <summary>
		/// Fills one participant row with the server tag, player name, draw count and head icon,
		/// then shows it.
		/// </summary>
		void setInfo(GameObject obj, PLotteryDrawLog log)
		{
			UILabel qufu = NGUITools.FindInChild<UILabel>(obj, "qufu");
			UILabel name = NGUITools.FindInChild<UILabel>(obj, "name");
			UILabel num = NGUITools.FindInChild<UILabel>(obj, "num");

			// Prefixes the server id, so server 12 shows "S12".
			qufu.text = "S" + log.servId;
			name.text = log.name;
			num.text = log.num.ToString();

			HeadSpriteIcon icon = NGUITools.AddMissingComponent<HeadSpriteIcon>(NGUITools.FindChild(obj, "photo"));
			icon.SetInfo(log.id, log.job,log.customIcon);

			Button btn = NGUITools.FindInChild<Button>(obj, "photo/bg");
			btn.onClick = o =>
			{
			};

			obj.SetActive(true);
		}

		/// <summary>
		/// Requests page 1 when no join info is loaded, otherwise the page after the current one.
		/// The page number is sent as a byte.
		/// </summary>
		void AddMore(GameObject obj)
		{
			Singleton<GiftLotteryControl>.Instance.RequestGiftLotteryJoinInfo((byte)(Singleton<GiftLotteryMode>.Instance.GiftLotteryJoinInfoMsg==null?1: Singleton<GiftLotteryMode>.Instance.GiftLotteryJoinInfoMsg.page+1));
		}

		/// <summary>
		/// Press shows the final reward's goods tip at the widget's world position; release closes
		/// it.
		/// </summary>
		void OnShowTips(GameObject go, bool state)
		{
			if (state)
			{
				Singleton<GoodsTipsView>.Instance.openViewByGoodsId(Singleton<GiftLotteryMode>.Instance.GiftLotteryBasicInfoMsg.finalReward[0].key, 0, go.transform.position.x, go.transform.position.y);
			}
			else
			{
				Singleton<GoodsTipsView>.Instance.CloseView();
			}
		}
	}
}
