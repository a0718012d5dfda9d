/*
 * Runs the battle skill panel. Init finds every NGUI widget under "container" and wires its
 * buttons to the player's skill, attack, pet and AI controllers. Update then refreshes cooldown
 * fills, cooldown labels, safe-zone dimming, and the bubble and hook buttons every frame. There
 * are two button sets: the normal set under "jineng" and a transformed set under "jineng_change".
 * MeChangeBody chooses which set is shown, and SetSkillIcon and MeChangeBody fill in the _canUse
 * flags that CallSkill checks before sending a request. A tutorial path (SetGuideInfo,
 * CanRefreshMonster, ShowSkillGuide, ButtonFlyCallBack) unlocks buttons one at a time, driven by
 * monsterWave and a guide stage stored on BattleView.
 */
using System.Globalization;
using System.Collections.Generic;
using com.game;
using com.game.data;
using com.game.manager;
using com.game.module.effect;
using Holoville.HOTween;
using UnityEngine;
using com.game.module.test;
using com.game.module.Guide;
using com.game.utils;
using Com.Game.Module.Role;
using com.u3d.bases.controller;
using com.u3d.bases.display.controler;
using com.game.Public.Message;
using com.game.module.SystemData;
using com.game.module.fight.vo;
using com.game.consts;
using com.game.module.FightAwake;
using com.game.ui;
using com.game.vo;
using com.game.module.Task;
using com.u3d.bases.display.character;
using com.game.module.map;
using com.net.debug;
using Com.Game.Module.Manager;
using com.game.module.marry;
using Assets.Scripts.com.game.module.Love;
using com.game.module.main;
using com.game.module.battle.view;

namespace com.game.module.battle
{
	/// <summary>
	/// 战斗中技能界面
	/// </summary>
	public class BattleSkillsView : SimpleView
	{
		/// <summary>
		/// Per-slot usable flags. SetSkillIcon writes slots 0–3 and MeChangeBody writes slots 0–1.
		/// CallSkill reads slot useIndex-1, or slot 4 when useIndex is 0, so the array needs five
		/// entries.
		/// </summary>
		private bool[] _canUse = new bool[5];
		//cd中技能
		private bool[] _isIncd = new bool[5];

		public GameObject skillObj = null;
		public GameObject skillObjChange = null;

		/// <summary>
		/// Cooldown labels of the two transformed-form skill buttons, in the same order as
		/// _skillIconsChange. UpdateChangeBodySkill writes them.
		/// </summary>
		private UILabel[] _skillCdTimeLabelsChange;
		private GameObject _skill1CdChange;
		private UILabel _skill1CdTimeLabelChange;
		private UISprite _skill1IconChange;
		private GameObject _skill2CdChange;
		private UILabel _skill2CdTimeLabelChange;
		private UISprite _skill2IconChange;
		private Button _btnAttackChange;
		private Button _btnSkill1Change;
		private Button _btnSkill2Change;
		private UISprite _normalAttackIconChange;
		private UISprite[] _skillIconsChange;
		private UISlider sliderChange;

		private UISprite _spNuqi;
		private Button _btnFa;
		private Button _qipao;
		private UILabel lab_NuQiCD;
		private Button _btnAttack;
		private Button _btnSkill1;
		private Button _btnSkill2;
		private Button _btnSkill3;
		private Button _btnSkill4;
		//Pet

		public PetSkillItem[] btnSkillTrumpArr;
		/// <summary>
		/// The two pet skill items. Both report taps to CallTrumpSkill with a pet id, and
		/// SetSkillIcon and Update hide them.
		/// </summary>
		public PetSkillItem btnSkillTrump;
		public PetSkillItem btnSkillTrump2;

		//end
		private GameObject _skill1Cd;
		private UILabel _skill1CdTimeLabel;
		private UISprite _skill1Icon;
		private GameObject _skill2Cd;
		private UILabel _skill2CdTimeLabel;
		private UISprite _skill2Icon;
		private GameObject _skill3Cd;
		private UILabel _skill3CdTimeLabel;
		private UISprite _skill3Icon;
		private GameObject _skill4Cd;
		private UILabel _skill4CdTimeLabel;
		private UISprite _skill4Icon;

		/// <summary>
		/// The four normal skill buttons' shades, buttons and labels share one index order (button
		/// 1 at index 0). Update and SetSkillIcon rely on that order when they pair index i with
		/// cooldown slot i+4.
		/// </summary>
		private GameObject[] _skillCdGameObjects;
		private Button[] _skillButtons;
		private UILabel[] _skillCdTimeLabels;
		private UISprite[] _skillIcons;
		private UISprite _normalAttackIcon;
		/// <summary>
		/// One row of three "use" markers (outer) and their "used" children (inner) for each of the
		/// first SkillUsedTagSize skill buttons. Init builds them and ShowSkillUsedTag lights them
		/// to show a count.
		/// </summary>
		private GameObject[][] _skillUsedTagWai;
		private GameObject[][] _skillUsedTagNei;
		/// <summary>
		/// Only btn_jineng1 and btn_jineng2 carry markers, each with SkillUsedTagSubSize (three) of
		/// them.
		/// </summary>
		private const int SkillUsedTagSize = 2;
		public const int SkillUsedTagSubSize = 3;

		/// <summary>
		/// Filled in by InitSkillIcon: indexes 0–3 hold the four skill buttons and index 5 holds
		/// the first pet button. When half-auto is off, LoadSkillIcon moves the buttons back to the
		/// old positions.
		/// </summary>
		private Vector3[] _skillOldPositions;
		private Vector3[] _skillNewPositions;

		/// <summary>
		/// Cached lazily from the player's AI controller by UseDefAtt, MapUpdate and CallSkill on
		/// first use; stays null if that controller is not a MeAiController.
		/// </summary>
		private MeAiController _meAiController;

		/// <summary>
		/// 呼唤爱人
		/// </summary>
		private Button _btnCallLove;
		//呼唤爱人CD
		private UILabel lab_CallLoveNuQiCD;
		private UISprite _spCallLoveNuqi;
		/// <summary>
		/// Local cooldown of the call button, in seconds of Time.time.
		/// </summary>
		private const float CALL_LOVE_CD = 60f;
		/// <summary>
		/// Starts at -60 so that Time.time minus this value is at least 60 from the start, which
		/// lets the first press through.
		/// </summary>
		private float curCallLoveCd = -60f;

		/// <summary>
		/// Static flag read by Update. When it is true and the auto-summon conditions hold, summon
		/// is scheduled 2 s later; whenever those conditions fail, Update resets it to false.
		/// </summary>
		public static bool AutomaticCall = false;

		#region guide view

		/// <summary>
		/// 1 is the normal layout and 2 the half-auto layout. doChangeSkillState moves between
		/// them, and _isChangingState blocks a second switch while the 0.01 s timer behind
		/// _changingStateHandle is still pending.
		/// </summary>
		private int _skillButtonState = 1;
		private bool _isChangingState = false;
		private vp_Timer.Handle _changingStateHandle = null;
		public GameObject _currentGuideSkillBtn;

		private UIAtlas _skillAtlas = null;
		/// <summary>
		/// The stage is stored on BattleView, so both views read and write one value. SetGuideInfo
		/// sets 0 when a guide starts or -1 when there is none, and CancelGuide sets 4, after which
		/// CheckGuide returns false.
		/// </summary>
		private int _guideStage {
			get {
				return Singleton<BattleView>.Instance._guideStage;
			}
			set {
				Singleton<BattleView>.Instance._guideStage = value;
			}
		}

		/// <summary>
		/// True while the attack button is held. Update then calls UseDefAtt every frame, and
		/// UseDefAtt throttles itself to one queued attack per 0.12 s.
		/// </summary>
		private bool _isAttack = false;
		private float _lastAttackCommandTime = 0f;
		/// <summary>
		/// Number of guide waves released by CanRefreshMonster. ShowSkillGuide maps it to a button
		/// when it is not given a valid index.
		/// </summary>
		private int monsterWave = 0;

		/// <summary>
		/// A pending guide skill index. CheckShowGuide uses it and then resets it to -1.
		/// </summary>
		public int toShowSkill = -1;

		#endregion

		#region battlemap view

		private Button guaJi;
		private UILabel guaJILabel;
		private GameObject container;
		public BattleMpBottle mpBottle;
		public BattleMpBottle nuBottle;

		private SysFunctionTrailerVo huanlingVo;

		private Button btn_onLineHook;
		public UILabel lab_onLineHook;
		public GameObject bg;
		public GameObject hl;

		private GameObject qipaoObj;
		private GameObject nuqiObj;
		/// <summary>
		/// Denominator of the awakening button fill in UpdateFightAwakeCD; it starts at
		/// FIGHT_SPIRIT_FULL_VALUE (300).
		/// </summary>
		private float FightAwakeCDTime = FIGHT_SPIRIT_FULL_VALUE;
		private int lasttime;

		#endregion battmap view end

		/// <summary>
		/// Time.realtimeSinceStartup at the last Update pass that got past the controller check.
		/// While it is still 0, the anger decay is skipped, so the first pass subtracts nothing.
		/// </summary>
		private float lastUpdateTime;
		/// <summary>
		/// Cached safe-zone state: 0 is unknown and forces a refresh, 1 means last seen unsafe, 2
		/// means last seen safe. SetSkillIcon resets it to 0 so new icons get the right alpha.
		/// </summary>
		private int lastIsSafe;
		/// <summary>
		/// Time.time of the last once-per-second refresh in Update.
		/// </summary>
		private float lastTime;
		private const float FIGHT_SPIRIT_FULL_VALUE = 300f;
		/// <summary>
		/// Set 30 s ahead of realtimeSinceStartup when the player's own fight spirit event arrives.
		/// </summary>
		private float fightSpiritEndTime;

		public BattleSkillsView()
		{
		}

		/// <summary>
		/// Fades the container and slides it along local x over 0.5 s, keeping y and z. Showing
		/// moves it from x=150 to 0, and hiding moves it back to 150.
		/// </summary>
		public void SetActive(bool active)
		{
			if (active)
			{
				TweenUtils.AddTweenAlphaComponent(container, 0, 1, 0.5f);

				Vector3 oldpos = container.transform.localPosition;
				TweenUtils.AddTweenPositionComponent(container, new Vector3(150, oldpos.y, oldpos.z),
					new Vector3(0, oldpos.y, oldpos.z), 0.5f);
			}
			else
			{
				TweenUtils.AddTweenAlphaComponent(container, 1, 0, 0.5f);

				Vector3 oldpos = container.transform.localPosition;
				TweenUtils.AddTweenPositionComponent(container, new Vector3(0, oldpos.y, oldpos.z),
					new Vector3(150, oldpos.y, oldpos.z), 0.5f);
			}
		}

		/// <summary>
		/// Finds widgets by path and wires their handlers. Later methods use these fields without
		/// null checks, so a path that no longer matches the prefab shows up as a null reference
		/// here or later.
		/// </summary>
		protected override void Init()
		{
			this.huanlingVo = BaseDataMgr.instance.GetDataById<SysFunctionTrailerVo>(11);

			//battlemap view start
			container = this.FindChild("container");

			guaJi = this.FindInChild<Button>("container/btn_daguai");
			guaJILabel = this.FindInChild<UILabel>("container/btn_daguai/txt");
			// This handler is assigned with =, and the resetWelfare handler is added later with
			// +=. An assignment placed after the += would drop the earlier handler, so the order
			// matters; the same holds for _btnFa and _qipao.
			guaJi.onClick = this.CallHalfEntrust;

			//battlemap view end
			skillObj = this.FindChild("container/jineng");
			skillObjChange = this.FindChild("container/jineng_change");

            this._skill1CdChange = this.FindChild("container/jineng_change/btn_jineng2/CD/CD_shade");
            this._skill1CdTimeLabelChange = this.FindInChild<UILabel>("container/jineng_change/btn_jineng2/CD/txt");
            this._skill1IconChange = this.FindInChild<UISprite>("container/jineng_change/btn_jineng2/icon");
            this._skill2CdChange = this.FindChild("container/jineng_change/btn_jineng3/CD/CD_shade");
            this._skill2CdTimeLabelChange = this.FindInChild<UILabel>("container/jineng_change/btn_jineng3/CD/txt");
            this._skill2IconChange = this.FindInChild<UISprite>("container/jineng_change/btn_jineng3/icon");
            this._btnAttackChange = this.FindInChild<Button>("container/jineng_change/btn_bigjineng");
            this._btnSkill1Change = this.FindInChild<Button>("container/jineng_change/btn_jineng2");
            this._btnSkill2Change = this.FindInChild<Button>("container/jineng_change/btn_jineng3");
            this._normalAttackIconChange = this.FindInChild<UISprite>("container/jineng_change/btn_bigjineng/icon");
            this.sliderChange = FindInChild<UISlider>("container/jineng_change/silder");
            // The slider starts full. MeChangeBody tweens it down to 0 for timed transformations.
            this.sliderChange.value = 1;
            this._skillCdTimeLabelsChange = new UILabel[]
			{
				_skill1CdTimeLabelChange,
				_skill2CdTimeLabelChange
			};

            // The attack buttons use onPress (press and release) rather than onClick, so holding
            // one keeps attacking through _isAttack.
            this._btnAttackChange.onPress += CallAttack;
            // The transformed buttons send skill types 1 and 2. UpdateChangeBodySkill reads
            // cooldowns at the same indexes 1 and 2.
            this._btnSkill1Change.onClick += (GameObject temp) =>
            {
                this.CallSkillChange(temp, 1);
            };
            this._btnSkill2Change.onClick += (GameObject temp) =>
            {
                this.CallSkillChange(temp, 2);
            };
            this._skillIconsChange = new UISprite[]
			{
				_skill1IconChange,
				_skill2IconChange,
			};

            this._btnSkill1 = this.FindInChild<Button>("container/jineng/btn_jineng1");
            this._btnSkill2 = this.FindInChild<Button>("container/jineng/btn_jineng2");
            this._btnSkill3 = this.FindInChild<Button>("container/jineng/btn_jineng3");
            this._btnSkill4 = this.FindInChild<Button>("container/jineng/btn_jineng4");
			this._spCallLoveNuqi = this.FindInChild<UISprite>("container/btn_callLove/nuqi");
			lab_CallLoveNuQiCD = this.FindInChild<UILabel>("container/btn_callLove/CDtime");
			this._btnCallLove = this.FindInChild<Button>("container/btn_callLove");
			// Assigned here; no other handler is added to this button.
			this._btnCallLove.onClick = CallLoveOnClick;

            this._btnAttack = this.FindInChild<Button>("container/jineng/btn_bigjineng");

            this._spNuqi = this.FindInChild<UISprite>("container/jineng/btn_fa/nuqi");

            this._btnFa = this.FindInChild<Button>("container/jineng/btn_fa");

            this._qipao = this.FindInChild<Button>("container/btn_qipao");
            this._qipao.onClick = OnQiPaoClick;
            // The effect loads asynchronously. qipaoObj stays null until QiPaoEffectCallBack runs,
            // which is why OnQiPaoClick and Update check it before use.
            AssetManager.Instance.LoadAsset<GameObject>(UrlUtils.GetUIEffectUrl("20007"), QiPaoEffectCallBack);
            this._btnFa.onClick = OnChangeFightAwake;
            this.lab_NuQiCD = this.FindInChild<UILabel>("container/jineng/btn_fa/CDtime");

            this.btnSkillTrump = new PetSkillItem();
            this.btnSkillTrump.buildView(this.FindChild("container/jineng/btn_jinent_trump"));

            this.btnSkillTrump2 = new PetSkillItem();
            this.btnSkillTrump2.buildView(this.FindChild("container/jineng/btn_jinent_trump2"));

            // Both pet items are kept in one array so that SetSkillIcon and Update can hide them
            // in a single loop.
            this.btnSkillTrumpArr = new PetSkillItem[] { btnSkillTrump, btnSkillTrump2 };

            this._btnSkill1.NotNotifyClickStatic = this._btnAttack.NotNotifyClickStatic = this._btnSkill4.NotNotifyClickStatic = this._btnSkill3.NotNotifyClickStatic = this._btnSkill2.NotNotifyClickStatic = this._btnSkill1.NotNotifyClickStatic = true;

            // Buttons 1–4 map to skill types 4–7 and to useIndex 1–4. The skill type is also the
            // index into the controller's cooldown arrays, which is why Update reads them at i+4.
            this._btnSkill1.onClick += (GameObject temp) =>
            {
                CallSkill(temp, 4, 1);
            };
            this._btnSkill2.onClick += (GameObject temp) =>
            {
                CallSkill(temp, 5, 2);
            };
            this._btnSkill3.onClick += (GameObject temp) =>
            {
                CallSkill(temp, 6, 3);
            };
            this._btnSkill4.onClick += (GameObject temp) =>
            {
                CallSkill(temp, 7, 4);
            };
            this.btnSkillTrump.OnClick = CallTrumpSkill;
            this.btnSkillTrump2.OnClick = CallTrumpSkill;
            this._btnAttack.onPress += CallAttack;

            this._skill1Cd = this.FindChild("container/jineng/btn_jineng1/CD/CD_shade");
            this._skill2Cd = this.FindChild("container/jineng/btn_jineng2/CD/CD_shade");
            this._skill3Cd = this.FindChild("container/jineng/btn_jineng3/CD/CD_shade");
            this._skill4Cd = this.FindChild("container/jineng/btn_jineng4/CD/CD_shade");
            this._skill1CdTimeLabel = FindChild("container/jineng/btn_jineng1/CD/txt").GetComponent<UILabel>();
            this._skill2CdTimeLabel = FindChild("container/jineng/btn_jineng2/CD/txt").GetComponent<UILabel>();
            this._skill3CdTimeLabel = FindChild("container/jineng/btn_jineng3/CD/txt").GetComponent<UILabel>();
            this._skill4CdTimeLabel = FindChild("container/jineng/btn_jineng4/CD/txt").GetComponent<UILabel>();
            this._skill1Icon = FindChild("container/jineng/btn_jineng1/icon").GetComponent<UISprite>();
            this._skill2Icon = FindChild("container/jineng/btn_jineng2/icon").GetComponent<UISprite>();
            this._skill3Icon = FindChild("container/jineng/btn_jineng3/icon").GetComponent<UISprite>();
            this._skill4Icon = FindChild("container/jineng/btn_jineng4/icon").GetComponent<UISprite>();
            this._normalAttackIcon = FindChild("container/jineng/btn_bigjineng/icon").GetComponent<UISprite>();

            // Must come after the icons and btnSkillTrump are built, because InitSkillIcon reads
            // their parents' positions.
            InitSkillIcon();

            this._skillCdGameObjects = new GameObject[]
			{
				this._skill1Cd,
				this._skill2Cd,
				this._skill3Cd,
				this._skill4Cd,
			};
            this._skillButtons = new Button[]
			{
				this._btnSkill1,
				this._btnSkill2,
				this._btnSkill3,
				this._btnSkill4,
			};
            this._skillCdTimeLabels = new UILabel[]
			{
				this._skill1CdTimeLabel,
				this._skill2CdTimeLabel,
				this._skill3CdTimeLabel,
				this._skill4CdTimeLabel,
			};
            // For i=0 and j=0 the outer path is container/jineng/btn_jineng1/use1 and the inner
            // path adds /used, so each inner marker is a child of its outer marker.
            this._skillUsedTagNei = new GameObject[SkillUsedTagSize][];
            this._skillUsedTagWai = new GameObject[SkillUsedTagSize][];
            for (int i = 0; i < SkillUsedTagSize; i++)
            {
                this._skillUsedTagWai[i] = new GameObject[SkillUsedTagSubSize];
                this._skillUsedTagNei[i] = new GameObject[SkillUsedTagSubSize];
                for (int j = 0; j < SkillUsedTagSubSize; j++)
                {
                    this._skillUsedTagWai[i][j] = this.FindChild(string.Concat("container/jineng/btn_jineng", (i + 1).ToString(CultureInfo.InvariantCulture), "/use", (j + 1).ToString(CultureInfo.InvariantCulture)));
                    this._skillUsedTagNei[i][j] = this.FindChild(string.Concat("container/jineng/btn_jineng", (i + 1).ToString(CultureInfo.InvariantCulture), "/use", (j + 1).ToString(CultureInfo.InvariantCulture), "/used"));
                }
            }
            //BattleMp

            this.mpBottle = new BattleMpBottle(100136);
            // Each bottle is built from a fixed id on its own child object.
            this.mpBottle.buildView(this.FindChild("container/jineng/btn_MP"));

			this.nuBottle = new BattleMpBottle(100135);
			this.nuBottle.buildView(this.FindChild("container/jineng/btn_nu"));

			AssetManager.Instance.LoadAsset<GameObject>(UrlUtils.GetUIEffectUrl("20001"), NuqiEffectCallBack);
			//BattleMp

            _btnAttackChange.onClick += delegate (GameObject go)
            {
                // These extra handlers call resetWelfare on every tap of a battle button. They run
                // after the action handlers that were added earlier.
                Singleton<MainTopRightView>.Instance.resetWelfare();
            };

            _btnSkill1.onClick += delegate (GameObject go)
            {
                Singleton<MainTopRightView>.Instance.resetWelfare();
            };
            _btnSkill2.onClick += delegate (GameObject go)
            {
                Singleton<MainTopRightView>.Instance.resetWelfare();
            };
            _btnSkill3.onClick += delegate (GameObject go)
            {
                Singleton<MainTopRightView>.Instance.resetWelfare();
            };
            _btnSkill4.onClick += delegate (GameObject go)
            {
                Singleton<MainTopRightView>.Instance.resetWelfare();
            };
            _btnFa.onClick += delegate (GameObject go)
            {
                Singleton<MainTopRightView>.Instance.resetWelfare();
            };
            _qipao.onClick += delegate (GameObject go)
            {
                Singleton<MainTopRightView>.Instance.resetWelfare();
            };
            guaJi.onClick += delegate (GameObject go)
            {
                Singleton<MainTopRightView>.Instance.resetWelfare();
            };

            // The mp bottle is hidden once here. The nu bottle is hidden again in every
            // UpdateFightAwakeCD pass.
            mpBottle.Hide();

			bg = this.FindChild("container/jineng/btn_onLineHook/bg");
			hl = this.FindChild("container/jineng/btn_onLineHook/hl");
			lab_onLineHook = this.FindInChild<UILabel>("container/jineng/btn_onLineHook/hooktips");



			btn_onLineHook = this.FindInChild<Button>("container/jineng/btn_onLineHook");
			// A toggle. If already hooking it stops; otherwise it starts only when the player has
			// a controller, the map is wild, and both open checks for 401 pass.
			btn_onLineHook.onClick = delegate (GameObject o) {
				if (MeVo.instance.isOnlineHook())
				{
					Singleton<RoleMode>.Instance.UpdateOnLineHookState(0);
				}
				else if (AppMap.Instance.me.Controller && MapParser.Instance.IsWildMap && OpenLevelLimitManager.CheckOpenState(401, false) && GameConfig.isFuncOpen(401))
				{
					MeControler meControler = AppMap.Instance.me.Controller as MeControler;
					OnLineHook2(meControler);
				}
			};
		}

		/// <summary>
		/// Starts the online hook only when the action controller is in state 0, dismounting first
		/// if a mount is active. Any other state, including a null controller, shows a message
		/// instead.
		/// </summary>
		private void OnLineHook2(MeControler meControler)
		{
			if (meControler != null && meControler.ACTControler.State == 0)
			{
				if (MeVo.instance.MountId > 0)
				{
					Singleton<MountControl>.Instance.MountRide(MeVo.instance.MountId, 0);
					AppMap.Instance.me.ChangeMount(0u, 0, 0u, 0u, false);
				}

				Singleton<RoleMode>.Instance.UpdateOnLineHookState(1);
			}
			else
			{
				MessageManager.Show(LanguageManager.GetWord("OnLineHook_300"), MessageManager.ShowType.NORMAL);
			}
		}

		/// <summary>
		/// Opens the bubble panel and records its current length as already seen. Update then
		/// lights the effect again only after the length grows past this value.
		/// </summary>
		private void OnQiPaoClick(GameObject go)
		{
			Singleton<MainBottomView>.Instance.OpenQiPao();
			lastLength = Singleton<MainBottomView>.Instance.length;

			if (qipaoObj != null)
			{
				qipaoObj.SetActive(false);
			}
		}

		/// <summary>
		/// Example: a press at t=100 starts the cooldown, so any press before t=160 only shows a
		/// message. The cooldown starts as soon as the request is sent, without waiting for any
		/// reply.
		/// </summary>
		private void CallLoveOnClick(GameObject go)
		{
			if (Time.time - curCallLoveCd < CALL_LOVE_CD)
			{
				MessageManager.Show(LanguageManager.GetWord("BattleSkillsView_600"), MessageManager.ShowType.NORMAL);
				return;
			}
			curCallLoveCd = Time.time;
			Singleton<LoveControl>.Instance.RequestCallLover();

		}

		/// <summary>
		/// Attaches the loaded prefab under the bubble button at zero local position and unit
		/// scale, hidden until Update sees new bubble entries.
		/// </summary>
		private void QiPaoEffectCallBack(GameObject obj)
		{
			qipaoObj = GameObject.Instantiate(obj) as GameObject;
			CommonEffectControler.DoGameObject(qipaoObj, UrlUtils.GetUIEffectUrl("20007"));
			qipaoObj.transform.parent = _qipao.transform;
			qipaoObj.transform.localPosition = Vector3.zero;
			qipaoObj.transform.localScale = Vector3.one;
			qipaoObj.SetActive(false);
			UpdateSpiritAnger();
		}

		/// <summary>
		/// Same attachment pattern under _btnFa. UpdateFightAwakeCD shows this effect only when the
		/// button fill reaches 1.
		/// </summary>
		private void NuqiEffectCallBack(GameObject obj)
		{
			nuqiObj = GameObject.Instantiate(obj) as GameObject;
			CommonEffectControler.DoGameObject(nuqiObj, UrlUtils.GetUIEffectUrl("20001"));
			nuqiObj.transform.parent = _btnFa.transform;
			nuqiObj.transform.localPosition = Vector3.zero;
			nuqiObj.transform.localScale = Vector3.one;
			nuqiObj.SetActive(false);
			UpdateSpiritAnger();
		}

		/// <summary>
		/// Blocked on limit-time challenge and solo maps. Once the server timestamp has passed
		/// FightSpiritCd it asks the control to start; before that it opens EatView.
		/// </summary>
		private void OnChangeFightAwake(GameObject go)
		{
			if (MapParser.Instance.isLimitTimeChallenge || MapParser.Instance.IsSoloMap)
			{
				MessageManager.Show(LanguageManager.GetWord("BattleSkillsView_400"), MessageManager.ShowType.NORMAL);
				return;
			}

			if (Singleton<FightAwakeMode>.Instance.FightSpiritCd <= ServerTime.Instance.Timestamp)
			{
				Singleton<FightAwakeControl>.Instance.SetWork(1);
			}
			else
			{
				Singleton<EatView>.Instance.OpenView();
			}
		}

		private void UpdateSpiritAnger()
		{

		}

		/// <summary>
		/// While the cooldown is pending, the fill is (300 - remaining) / 300. Example: 60 s left
		/// gives 240/300 = 0.8 and the label shows "60". Once the timestamp has passed, the label
		/// is cleared and the fill is 1.
		/// </summary>
		private void UpdateFightAwakeCD()
		{
			if (Singleton<FightAwakeMode>.Instance.FightSpiritCd >= ServerTime.Instance.Timestamp)
			{
				int diff = Singleton<FightAwakeMode>.Instance.FightSpiritCd - ServerTime.Instance.Timestamp;
				// diff cannot be negative here because of the outer check. When diff is exactly 0,
				// FightCD is set to true and the label is cleared.
				if (diff > 0)
				{
					lab_NuQiCD.text = (Singleton<FightAwakeMode>.Instance.FightSpiritCd - ServerTime.Instance.Timestamp).ToString();

					Singleton<FightAwakeMode>.Instance.FightCD = false;
				}
				else
				{
					lab_NuQiCD.text = string.Empty;
					Singleton<FightAwakeMode>.Instance.FightCD = true;
				}

				_spNuqi.fillAmount = (float)(FightAwakeCDTime - diff) / FightAwakeCDTime;
			}
			else
			{
				lab_NuQiCD.text = string.Empty;
				_spNuqi.fillAmount = 1f;
			}

			if (nuBottle != null)
			{
				nuBottle.Hide();
			}

			if (nuqiObj != null)
			{
				// The effect shows only when the button is completely filled.
				nuqiObj.SetActive(_spNuqi.fillAmount >= 1);
			}
		}
		/// <summary>
		/// Hiding the outer markers is enough, because each inner marker is a child of its outer
		/// one. Nothing happens when the view is missing or inactive.
		/// </summary>
		public void HideSkillUsedTag(int skillPosition)
		{
			if (this.view == null || this.view.activeSelf == false)
				return;
			// Positions at or beyond SkillUsedTagSize (2) are ignored. Negative positions are not
			// checked.
			if (skillPosition >= this._skillUsedTagWai.Length)
				return;
			{
				GameObject[] _s = this._skillUsedTagWai[skillPosition];
				for (int j = 0; j < _s.Length; j++)
				{
					_s[j].SetActive(false);
				}
			}
		}
		/// <summary>
		/// position is a zero-based marker index from 0 to 2. Markers 0..position get their inner
		/// part lit, and the rest show only the empty outer part. Example: position 1 lights inner
		/// markers 0 and 1 and leaves marker 2 empty; position 2 lights all three and hides them
		/// 0.5 s later.
		/// </summary>
		public void ShowSkillUsedTag(int skillPosition, int position)
		{
			if (this.view == null || this.view.activeSelf == false)
			{
				return;
			}
			if (skillPosition >= this._skillUsedTagWai.Length)
			{
				return;
			}
			// Job 2 only shows markers on slot 1 and job 3 only on slot 0. Other jobs may use
			// either slot below 2.
			if (MeVo.instance.job == (4 / 2) && skillPosition != (2 - 1))
			{
				return;
			}
			if (MeVo.instance.job == (6 / 2) && skillPosition != (2 - 2))
			{
				return;
			}
			for (int i = 0; i <= position; i++)
			{
				this._skillUsedTagWai[skillPosition][i].SetActive(true);
				this._skillUsedTagNei[skillPosition][i].SetActive(true);
			}
			for (int j = position + 1; j < SkillUsedTagSubSize; j++)
			{
				this._skillUsedTagWai[skillPosition][j].SetActive(true);
				this._skillUsedTagNei[skillPosition][j].SetActive(false);
			}
			if (position == 2)
			{
				vp_Timer.In(0.5f, delegate ()
				{
					this.HideSkillUsedTag(skillPosition);
				});
			}
		}

		/// <summary>
		/// Runs after the view opens. On a marry map it hides both button sets and the hook button.
		/// On a ZiFu map it hides both sets. Otherwise MeChangeBody shows the transformed set when
		/// the body is changed with target type 1. It then sets the call, bubble and awakening
		/// button visibility and clears all markers.
		/// </summary>
		public void HandleAfterOpenView()
		{
			Show();
			LoadSkillIcon();
			guaJi.SetActive(true);
			if (MapParser.Instance.IsMarryMap)
			{
				guaJi.SetActive(false);
				skillObjChange.SetActive(false);
				skillObj.SetActive(false);
			}
			else if (!MapParser.Instance.IsZiFu)
			{
				MeChangeBody(MeVo.instance.ChangedBody && MeVo.instance.ChangedTargetType == 1, 0f);
			}
			else
			{
				skillObjChange.SetActive(false);
				skillObj.SetActive(false);
			}
			if (MapParser.Instance.IsShowCallLove && MeVo.instance.loveOnline)
			{
				_btnCallLove.SetActive(true);
			}
			else
			{
				_btnCallLove.SetActive(false);
			}
			// The same bubble condition appears in Update and DataUpdate, so all three copies must
			// change together.
			_qipao.SetActive(MeVo.instance.Level >= 20 && MapParser.Instance.IsMarryMap == false && Singleton<MainBottomView>.Instance.length != 1);
			if (Singleton<TaskModel>.Instance.CurrentMainTaskVo != null)
			{
				// With no current main task, _btnFa keeps whatever state it already had.
				_btnFa.SetActive(Singleton<TaskModel>.Instance.CurrentMainTaskVo.TaskId >= huanlingVo.condition
				&& !MapParser.Instance.isLimitTimeChallenge && !MapParser.Instance.IsSoloMap);
			}
			for (int i = 0; i < SkillUsedTagSize; i++)
			{
				HideSkillUsedTag(i);
			}
			UpdateSpiritAnger();
		}

		/// <summary>
		/// Sends a synthetic release to the attack handler, which ends a held attack and may queue
		/// one last throttled attack.
		/// </summary>
		public void ResetUi()
		{
			_btnAttack.onPress(_btnAttack.gameObject, false);
		}

		/// <summary>
		/// Cancels any pending layout switch and resets the state to 1. When half-auto is off, it
		/// puts the buttons back at their saved positions. It loads the atlas on the first call and
		/// then fills the icons.
		/// </summary>
		private void LoadSkillIcon()
		{
			if (MapParser.Instance.IsZiFu)
			{
				return;
			}

			if (_isChangingState)
			{
				_isChangingState = false;
				if (_changingStateHandle != null)
				{
					_changingStateHandle.Cancel();
					_changingStateHandle = null;
				}
			}
			_skillButtonState = (1);

			if (!Singleton<BattleMode>.Instance.IsHalfAutoSystem)
			{
				for (int i = 0; i < _skillIcons.Length; i++)
				{
					_skillIcons[i].transform.parent.transform.localPosition = _skillOldPositions[i];
				}
				// Index 5 is the pet button slot saved by InitSkillIcon.
				btnSkillTrump._skillTrumpIcon.transform.parent.transform.localPosition = _skillOldPositions[5];
				_btnAttack.SetActive(true);
			}

			if (_skillAtlas == null)
			{
				_skillAtlas = Singleton<AtlasManager>.Instance.GetAtlas("SkillIcon");
			}

			SetSkillIcon();
		}

		/// <summary>
		/// Needs a player with a controller and a skill controller, and does nothing on ZiFu maps.
		/// The attack icon name is the job followed by "000", so job 2 gives "2000". Button i uses
		/// skill list entry i+1, then cooldown totals are re-initialised and the pet items hidden.
		/// </summary>
		public void SetSkillIcon()
		{
			if (AppMap.Instance.me == null || !AppMap.Instance.me.Controller || !AppMap.Instance.me.Controller.SkillController)
			{
				return;
			}
			if (MapParser.Instance.IsZiFu)
			{
				return;
			}
			// Resetting this forces Update to apply the safe-zone alphas again on its next pass.
			lastIsSafe = 0;
			string spriteQulityName;

			spriteQulityName = string.Concat(MeVo.instance.job, "000");
			_normalAttackIconChange.spriteName = _normalAttackIcon.spriteName = spriteQulityName;
			List<uint> sList = new List<uint>();
			sList.AddRange(MeVo.instance.skills);

			_normalAttackIcon.atlas = _skillAtlas;
			for (int i = 0; i < (2 * 2); i++)
			{
				UISprite sprite = _skillIcons[i];
				sprite.atlas = _skillAtlas;

				int _j = i + 1;

				GameObject _lockObj = NGUITools.FindChild(_skillButtons[i].gameObject, "lock");
				// A button is usable only when its entry exists, is non-zero and the guide reports
				// it open. Example: with skills [a, b, 0], button 0 uses b, button 1 sees 0 and
				// goes grey, and buttons 2 and 3 have no entry, so they keep their old sprite and
				// turn grey.
				if (sList.Count > _j && sList[_j] != 0 && Singleton<GuideSkillOpen>.Instance.IsSkillOpen(_j))
				{
					SysSkillBaseVo vo = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>(sList[_j]);
					sprite.spriteName = vo.icon.ToString(CultureInfo.InvariantCulture);
					sprite.color = ColorConst.WHITE_COLOR;
					_canUse[i] = true;
					if (_lockObj != null)
					{
						_lockObj.SetActive(false);
					}
				}
				else
				{
					// Locked buttons still show their skill icon when the list has an entry. They
					// are only tinted grey and show a lock with the opening level, such as
					// "Lv.10".
					if (sList.Count > _j)
					{
						SysSkillBaseVo vo = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>(sList[_j]);
						sprite.spriteName = vo.icon.ToString(CultureInfo.InvariantCulture);
					}
					sprite.color = ColorConst.GRAY_COLOR;
					_canUse[i] = false;
					if (_lockObj != null)
					{
						_lockObj.SetActive(true);
						UILabel _labLv = NGUITools.FindInChild<UILabel>(_lockObj, "Label");
						_labLv.text = string.Format("Lv.{0}", Singleton<GuideSkillOpen>.Instance.GetSkillOpenLevel(_j));
					}
				}
				_skillButtons[i].SetActive(true);
			}
			AppMap.Instance.me.Controller.SkillController.InitTotalCdTime();

			List<PetDisplay> petList = AppMap.Instance.me.PetList;

			// The pet items are hidden here and again on every Update pass that reaches the skill
			// block.
			foreach (PetSkillItem skillItem in this.btnSkillTrumpArr)
			{
				skillItem.Hide();
			}
		}

		/// <summary>
		/// The level 4 threshold here is the same 4 that is concatenated into the message in
		/// CallHalfEntrust.
		/// </summary>
		private bool isGuajiOpened()
		{
			return MeVo.instance.Level >= 4;
		}

		/// <summary>
		/// Toggles half-auto. It first stops any online hook and forces the idle action, sets guide
		/// flag 109 once, and logs a step when half-auto is on. It clears the task monster. If the
		/// AI is in IsShouDong mode it forces half AI off; otherwise it flips it.
		/// </summary>
		private void CallHalfEntrust(GameObject go)
		{
			MeAiController meAiController = AppMap.Instance.me.Controller.AiController as MeAiController;

			if (!isGuajiOpened())
			{
				MessageManager.Show(LanguageManager.GetWord("BattleView_1000") + 4 + LanguageManager.GetWord("BattleView_1100"), MessageManager.ShowType.NORMAL);
				 return;
			}

			if (MeVo.instance.isOnlineHook())
			{
				Singleton<RoleMode>.Instance.UpdateOnLineHookState(0);
				MeVo.instance.Controller.ACTControler.SetImmediately("idel");
			}

			if (!GuideScriptManager.Instance.GetGuideFlag(109))
			{
				GuideScriptManager.Instance.SetGuideFlag(109, true);
			}
			if (Singleton<BattleMode>.Instance.IsHalfAutoSystem)
			{
				StatisLog.SendNewbieStep(10330);
			}
			// Dereferences meAiController without a check, so this path expects the player's AI
			// controller to be a MeAiController.
			meAiController.SetTaskMonster(null);
			if (meAiController.IsShouDong)
			{
				meAiController.SetHalfAi(false);
			}
			else
			{
				meAiController.SetHalfAi(!Singleton<BattleMode>.Instance.IsHalfAutoSystem);
			}
			UpdateAutoSystem();
		}

		/// <summary>
		/// The label shows a manual-mode text when the AI controller reports IsShouDong; otherwise
		/// it shows one of two texts depending on half-auto.
		/// </summary>
		public void UpdateAutoSystem()
		{
			if (AppMap.Instance.me.Controller.AiController != null && (AppMap.Instance.me.Controller.AiController as MeAiController).IsShouDong)
			{
				guaJILabel.text = LanguageManager.GetWord("BattleSkillsView_500");
			}
			else
			{
				guaJILabel.text = Singleton<BattleMode>.Instance.IsHalfAutoSystem ? LanguageManager.GetWord("BattleSkillsView_100") : LanguageManager.GetWord("BattleSkillsView_200");
			}

		}

		/// <summary>
		/// Called every frame. The once-per-second block refreshes the bubble and hook buttons.
		/// Everything after it needs the full controller chain. Order inside: anger decay,
		/// awakening and call cooldowns, transformed skills, normal skills, held attack, label,
		/// auto summon.
		/// </summary>
		public void Update()
		{
			if (Time.time - lastTime >= 1)
			{
				lastTime = Time.time;
				_qipao.SetActive(MeVo.instance.Level >= 20 && MapParser.Instance.IsMarryMap == false && Singleton<MainBottomView>.Instance.length != 1);
				// Example: lastLength 3 and a new length of 4 turns the effect on. A drop to 2
				// only updates the record, so the next rise triggers the effect again.
				if (Singleton<MainBottomView>.Instance.length > lastLength && qipaoObj != null)
				{
					qipaoObj.SetActive(true);
					lastLength = Singleton<MainBottomView>.Instance.length;

				}
				else if (Singleton<MainBottomView>.Instance.length < lastLength)
				{
					lastLength = Singleton<MainBottomView>.Instance.length;
				}
				BtnOnLineHook();
			}

			if (AppMap.Instance.me == null || !AppMap.Instance.me.Controller || !AppMap.Instance.me.Controller.SkillController)
			{
				return;
			}
			// Anger decays by 10 per real second. Example: 0.5 s between passes subtracts 5.
			if (MeVo.instance.isHaveFightSpirit && Singleton<FightAwakeMode>.Instance.SpiritAnger > 0 && lastUpdateTime > 0)
			{
				Singleton<FightAwakeMode>.Instance.SpiritAnger -= (Time.realtimeSinceStartup - lastUpdateTime) * 10;
				UpdateSpiritAnger();
			}
			UpdateFightAwakeCD();
			UpdateCallLoveCD();
			lastUpdateTime = Time.realtimeSinceStartup;
			UpdateChangeBodySkill();
			if (skillObj.activeSelf)
			{
				bool isSafe = MapParser.Instance.isHalf_Safe(AppMap.Instance.me.GoBase.transform.position.x, AppMap.Instance.me.GoBase.transform.position.z);
				// Refreshes alphas only when the safe state changed or is unknown. Example:
				// lastIsSafe 1 and now safe gives a refresh and stores 2; a second safe frame
				// skips the refresh.
				if (!(lastIsSafe == 1 && !isSafe || lastIsSafe == 2 && isSafe))
				{
					lastIsSafe = isSafe ? 2 : 1;
					
					for (int i = 0; i < _skillIcons.Length; i++)
					{
						// In safe zones the skill icons are dimmed further than the attack and
						// anger icons.
						_skillIcons[i].alpha = isSafe ? 0.5098039f : 1.0f;
					}

					_normalAttackIcon.alpha = isSafe ? 0.7843137f : 1.0f;
					_spNuqi.alpha = isSafe ? 0.7843137f : 1.0f;

					for (int i = 0; i < _skillIconsChange.Length; i++)
					{
						_skillIconsChange[i].alpha = isSafe ? 0.5098039f : 1.0f;
					}

                    _normalAttackIconChange.alpha = isSafe ? 0.7843137f : 1.0f;
				}
				float[] _leftCdTimes = AppMap.Instance.me.Controller.SkillController.LeftCdTimes;
				float[] _leftCdTimeRadio = AppMap.Instance.me.Controller.SkillController.LeftCdTimeRadio;
				float[] _totalCdTimes = AppMap.Instance.me.Controller.SkillController.TotalCdTimes;
				float[] _totalCdTimeRadio = AppMap.Instance.me.Controller.SkillController.TotalCdTimeRadio;
				int[] _skillMpCost = AppMap.Instance.me.Controller.SkillController.SkillMpCost;
				// Shade fill = left / total / ratio for cooldown slots 4–7. Example: 3 s left of 6
				// s total with ratio 1 gives 0.5.
				_skill1Cd.GetComponent<UISprite>().fillAmount = _leftCdTimes[(1 - 1 + 4)] / _totalCdTimes[(1 - 1 + 4)] / _totalCdTimeRadio[(1 - 1 + 4)];
				_skill2Cd.GetComponent<UISprite>().fillAmount = _leftCdTimes[(2 - 1 + 4)] / _totalCdTimes[(2 - 1 + 4)] / _totalCdTimeRadio[(2 - 1 + 4)];
				_skill3Cd.GetComponent<UISprite>().fillAmount = _leftCdTimes[(3 - 1 + 4)] / _totalCdTimes[(3 - 1 + 4)] / _totalCdTimeRadio[(3 - 1 + 4)];
				_skill4Cd.GetComponent<UISprite>().fillAmount = _leftCdTimes[(4 - 1 + 4)] / _totalCdTimes[(4 - 1 + 4)] / _totalCdTimeRadio[(4 - 1 + 4)];
				for (int i = 0; i < (2 * 2); i++)
				{
					// A remaining time within 0.2 s of the total marks a fresh cast. A zero total
					// is excluded so unused slots never count.
					if (_leftCdTimes[(i + 4)] > (_totalCdTimes[(i + 4)] - 0.2) && _totalCdTimes[(i + 4)] > 0)
					{
						_isIncd[i] = true;
					}
					if (_isIncd[i] && _leftCdTimes[(i + 4)] <= 0)
					{
						_isIncd[i] = false;
					}
					// The label shows (int)(left + 1), so 2.3 s left shows 3. It is hidden
					// whenever the ratio is not 1.
					if (_leftCdTimes[(i + 4)] > 0)
					{
						if (_leftCdTimeRadio[(i + 4)] != 1f)
						{
							_skillCdTimeLabels[i].gameObject.SetActive(false);
						}
						else
						{
							_skillCdTimeLabels[i].gameObject.SetActive(true);
							_skillCdTimeLabels[i].text = ((int)(_leftCdTimes[(i + 4)] + 1)).ToString();
						}
					}
					else
					{
						// Once ready, the same shade shows an MP shortage: it is full when the
						// skill's MP cost exceeds current MP and empty otherwise.
						_skillCdGameObjects[i].GetComponent<UISprite>().fillAmount = _skillMpCost[(i + 4)] > MeVo.instance.CurMp ? 1 : 0;
						_skillCdTimeLabels[i].gameObject.SetActive(false);
					}
				}

				List<PetDisplay> petList = AppMap.Instance.me.PetList;

				foreach (PetSkillItem skillItem in this.btnSkillTrumpArr)
				{
					skillItem.Hide();
				}
			}
			if (_isAttack)
			{
				UseDefAtt();
			}

			UpdateAutoSystem();

			// Auto summon needs the hook level, half-auto, an empty awakening cooldown label,
			// level 8 or higher, and no summon already pending. AutomaticCall must also be set.
			// isSummon then blocks repeats, and the else branch re-allows a summon after 16 s of
			// accumulated time.
			if (isGuajiOpened() && Singleton<BattleMode>.Instance.IsHalfAutoSystem && lab_NuQiCD.text == string.Empty && MeVo.instance.Level >= 8 && !isSummon)
			{
				if (AutomaticCall == true)
				{
					vp_Timer.In(2f, summon);
					isSummon = true;
					timer = 0;
				}
			}
			else
			{
                AutomaticCall = false;
				// timer only advances while the conditions fail, so the 16 s counts time spent
				// outside auto-summon conditions.
				timer += Time.deltaTime;
				if (timer >= 16)
				{
					isSummon = false;
				}

			}
		}

		private bool isSummon = false;
		private float timer = 0f;

		/// <summary>
		/// Shown only on wild maps where both open checks for 401 pass. The text and the bg/hl pair
		/// swap with the hook state.
		/// </summary>
		public void BtnOnLineHook()
		{
			if ((MapParser.Instance.IsWildMap) && OpenLevelLimitManager.CheckOpenState(401, false) && GameConfig.isFuncOpen(401))
			{
				btn_onLineHook.SetActive(true);
				if (MeVo.instance.isOnlineHook())
				{
					lab_onLineHook.text = LanguageManager.GetWord("OnLineHook_200");
				}
				else
				{
					lab_onLineHook.text = LanguageManager.GetWord("OnLineHook_100");
				}

				bg.SetActive(!MeVo.instance.isOnlineHook());
				hl.SetActive(MeVo.instance.isOnlineHook());
			}
			else
			{
				btn_onLineHook.SetActive(false);
			}
		}

		private float callLoveLastTime = 0f;

		/// <summary>
		/// 更新呼唤爱人CD
		/// </summary>
		private void UpdateCallLoveCD()
		{
			// Runs at most once per second and only while the button is visible. Example: a press
			// at t=100 gives, at t=115.4, label "44" and fill 15.4/60 ≈ 0.26.
			if (_btnCallLove.gameObject.activeSelf && Time.time - callLoveLastTime >= 1f)
			{//每秒一次检查
				callLoveLastTime = Time.time;
				if (CALL_LOVE_CD > (Time.time - curCallLoveCd))
				{//CD状态
					lab_CallLoveNuQiCD.text = (int)(CALL_LOVE_CD - Time.time + curCallLoveCd) + "";
					_spCallLoveNuqi.fillAmount = (Time.time - curCallLoveCd) / CALL_LOVE_CD;
				}
				else
				{
					lab_CallLoveNuQiCD.text = string.Empty;
					_spCallLoveNuqi.fillAmount = 1f;
				}
			}
		}

		#region 斗志
		/// <summary>
		/// The bubble length last acknowledged, either by opening the panel or by Update seeing it
		/// shrink.
		/// </summary>
		private int lastLength;

		#endregion

		#region skills

		/// <summary>
		/// Same map check as OnChangeFightAwake, but with no cooldown check and no message. It runs
		/// 2 s after Update schedules it.
		/// </summary>
		private void summon()
		{
			if (!MapParser.Instance.isLimitTimeChallenge && !MapParser.Instance.IsSoloMap)
			{
				Singleton<FightAwakeControl>.Instance.SetWork(1);
			}
		}

		/// <summary>
		/// Queues one "attack" action at most every 0.12 s of real time, and only while HP is above
		/// 0. In full auto it turns the AI off first so manual input takes over.
		/// </summary>
		private void UseDefAtt()
		{
			if (Time.realtimeSinceStartup - _lastAttackCommandTime > 0.12f && MeVo.instance.CurHp > 0)
			{
				if (_meAiController == null)
				{
					_meAiController = AppMap.Instance.me.Controller.AiController as MeAiController;
				}

				ActionVo vo = new ActionVo();
				vo.ActionType = "attack";
				if (_meAiController != null && Singleton<BattleMode>.Instance.IsAutoSystem)
				{
					_meAiController.SetAi(false);
				}

				AppMap.Instance.me.Controller.AttackController.AddAttackList(vo);
				_lastAttackCommandTime = Time.realtimeSinceStartup;
				StatisLog.MeStartAttack();
			}
		}

		/// <summary>
		/// Every subscription here has a matching removal in OnRemove. Adding one here without
		/// removing it there would keep it firing after the view is removed.
		/// </summary>
		protected override void OnRegiest()
		{
			base.OnRegiest();

			Singleton<SkillMode>.Instance.dataUpdated += this.UpdateSkillPos;
			Singleton<RoleMode>.Instance.dataUpdated += this.DataUpdate;
			Singleton<FightAwakeMode>.Instance.dataUpdatedWithParam += this.FightAwakeDataUpdatedWithParam;
			Singleton<MapMode>.Instance.dataUpdated += this.MapUpdate;
			Singleton<MarryMode>.Instance.dataUpdated += CallLoveUpdate;
			Singleton<TaskModel>.Instance.dataUpdated += this.UpdateHuanling;
		}

		protected override void OnRemove()
		{
			base.OnRemove();
			Singleton<SkillMode>.Instance.dataUpdated -= this.UpdateSkillPos;
			Singleton<RoleMode>.Instance.dataUpdated -= this.DataUpdate;
			Singleton<FightAwakeMode>.Instance.dataUpdatedWithParam -= this.FightAwakeDataUpdatedWithParam;
			Singleton<MapMode>.Instance.dataUpdated -= this.MapUpdate;
			Singleton<MarryMode>.Instance.dataUpdated -= this.CallLoveUpdate;
			Singleton<TaskModel>.Instance.dataUpdated -= this.UpdateHuanling;
		}

		/// <summary>
		/// Reacts to task code 6. The rule is stricter than in HandleAfterOpenView: the task id
		/// must exceed the condition (&gt;= condition+1), and SkillOpenView open or a brave duel
		/// map also hide the button.
		/// </summary>
		private void UpdateHuanling(object sender, int code)
		{
			if (code == 6 && Singleton<TaskModel>.Instance.CurrentMainTaskVo != null)
			{
				_btnFa.SetActive(Singleton<TaskModel>.Instance.CurrentMainTaskVo.TaskId >= 
				this.huanlingVo.condition + 1 && !Singleton<SkillOpenView>.Instance.IsOpened
				 && !MapParser.Instance.isLimitTimeChallenge && !MapParser.Instance.isBraveDuel && !MapParser.Instance.IsSoloMap);
			}
		}
		#endregion
		/// <summary>
		/// Code 21 toggles the button by whether the lover is online only, without the
		/// IsShowCallLove map check used in HandleAfterOpenView.
		/// </summary>
		private void CallLoveUpdate(object sender, int code)
		{
			if (code == 21)
			{
				_btnCallLove.SetActive(MeVo.instance.loveOnline);
			}
		}

		/// <summary>
		/// 斗志数据更新回掉
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="code"></param>
		private void FightAwakeDataUpdatedWithParam(object sender, int code, object param)
		{
			// Code 2 refreshes the display. For code 3, param must be a boxed ulong player id,
			// because the unboxing cast throws otherwise; only the player's own id with fight
			// spirit starts the 30 s window.
			if (code == (1 << 1))
			{
				UpdateSpiritAnger();
			}
			else if (code == (1 << 1 | 1 << 0))
			{
				ulong id = (ulong)param;
				if (id == MeVo.instance.Id && MeVo.instance.isHaveFightSpirit)
				{
					fightSpiritEndTime = 30f + Time.realtimeSinceStartup;
				}
			}
		}

		/// <summary>
		/// Code 6666 sends the player's AI to the local enemy position when that position exists.
		/// </summary>
		public void MapUpdate(object sender, int code)
		{
			if (code == 6666)
			{
				if (_meAiController == null)
				{
					_meAiController = AppMap.Instance.me.Controller.AiController as MeAiController;
				}

				if (_meAiController != null && Singleton<MapMode>.Instance.m_EnemyLocal != null &&
					Singleton<MapMode>.Instance.m_EnemyLocal.exist)
				{
					_meAiController.MoveToPosition(Singleton<MapMode>.Instance.m_EnemyLocal.x, Singleton<MapMode>.Instance.m_EnemyLocal.y);
				}
			}
		}

		/// <summary>
		/// Code 9999 ends a held attack when self-control is no longer allowed. A level-up code
		/// re-evaluates the bubble button.
		/// </summary>
		public void DataUpdate(object sender, int code)
		{
			if (code == 9999)
			{
				if (!RoleMode.AllowControlSelf)
				{
					_isAttack = false;
				}
			}

			else if (code == Singleton<RoleMode>.Instance.PLAYER_UPGRADE_INFO)
			{
				_qipao.SetActive(MeVo.instance.Level >= 20 && MapParser.Instance.IsMarryMap == false && Singleton<MainBottomView>.Instance.length != 1);
			}
		}

		/// <summary>
		/// Builds the icon array, sets both attack icons to job + "000", and saves the starting
		/// positions. New positions stack upward 83 units apart, so i=2 gives (-50.6, 212, 0).
		/// </summary>
		private void InitSkillIcon()
		{
			_skillIcons = new UISprite[]
			{
				_skill1Icon,
				_skill2Icon,
				_skill3Icon,
				_skill4Icon
			};

			string jobId = MeVo.instance.job + "000";

			_normalAttackIcon.spriteName = jobId;
			_normalAttackIconChange.spriteName = jobId;

			_skillOldPositions = new Vector3[(3 * 2)];
			_skillNewPositions = new Vector3[(3 * 2)];

			for (int i = 0; i < _skillIcons.Length; i++)
			{
				_skillOldPositions[i] = _skillIcons[i].transform.parent.transform.localPosition;
			}
			_skillOldPositions[5] = btnSkillTrump._skillTrumpIcon.transform.parent.transform.localPosition;

			for (int i = 0; i < _skillIcons.Length; i++)
			{
				_skillNewPositions[i] = new Vector3(-50.6f, 46f + 83 * i, 0);
			}
			_skillNewPositions[5] = _skillNewPositions[4];
			_skillNewPositions[4] = new Vector3(-137.6f, 46f, 0);
		}

		/// <summary>
		/// A two-state switch. Half-auto with state 1 disables the attack button and sets state 2
		/// after 0.01 s. Otherwise state 2 enables it and sets state 1 after 0.01 s. Each timer
		/// calls this method again, which settles once the state matches the mode; the handle lets
		/// LoadSkillIcon cancel a pending switch.
		/// </summary>
		public void doChangeSkillState()
		{
			if (Singleton<BattleMode>.Instance.IsHalfAutoSystem)
			{
				if (_skillButtonState == 1 && !_isChangingState)
				{
					_isChangingState = true;
					_changingStateHandle = new vp_Timer.Handle();
					setAttackBtnEnable(_btnAttack, false);
					vp_Timer.In(0.01f, delegate ()
					{
						_changingStateHandle = null;
						_skillButtonState = (2);
						_isChangingState = false;
						doChangeSkillState();
					}, _changingStateHandle);
				}
			}
			else
			{
				if (_skillButtonState == 2 && !_isChangingState)
				{
					_isChangingState = true;
					_changingStateHandle = new vp_Timer.Handle();
					setAttackBtnEnable(_btnAttack, true);
					vp_Timer.In(0.01f, delegate ()
					{
						_changingStateHandle = null;
						_skillButtonState = 1;
						_isChangingState = false;
						ShowSkillByGuide(_btnAttack, true, 0);
						doChangeSkillState();
					}, _changingStateHandle);
				}
			}
		}

		/// <summary>
		/// Picks the first ready button for the guide. In phase 1 it checks cooldown slots 4 and 5
		/// (buttons 0 and 1) and then slot 8. Other phases check slots 6 onward.
		/// </summary>
		private void GetCanUseSkillBtn()
		{
			float[] _leftCdTimes = AppMap.Instance.me.Controller.SkillController.LeftCdTimes;
			if (MapMode.CUR_MAP_PHASE == 1)
			{
				for (int i = 1; i < 3; i++)
				{
					if (_leftCdTimes[(i + 3)] <= 0)
					{
						_currentGuideSkillBtn = _skillButtons[i - 1].gameObject;
						return;
					}
				}
				if (_leftCdTimes[8] <= 0)
				{
					_currentGuideSkillBtn = _skillButtons[5 - 1].gameObject;
				}
			}
			else
			{
				for (int i = 3; i < 6; i++)
				{
					if (_leftCdTimes[(i + 3)] <= 0)
					{
						_currentGuideSkillBtn = _skillButtons[i - 1].gameObject;
						return;
					}
				}
			}
		}
		/// <summary>
		/// Once the guided button is pressed, the guide target and its text are cleared.
		/// </summary>
		public void CheckGuideSkill(GameObject go)
		{
			if (_currentGuideSkillBtn != null && go.gameObject == _currentGuideSkillBtn.gameObject)
			{
				_currentGuideSkillBtn = null;
				ShowGuideText(false);
			}
		}

		/// <summary>
		/// Ends any held attack and swaps the button sets. The transformed icons come from learned
		/// skills 1 and 2 with an "00" suffix, and "suo23" is used when an entry is 0. The attack
		/// icon comes from entry 0, so the list needs at least three entries. Trigger type 1 shows
		/// the slider and tweens it from 1 to 0 over time.
		/// </summary>
		public void MeChangeBody(bool value, float time = 0)
		{
			_isAttack = false;
			skillObjChange.SetActive(value);
			skillObj.SetActive(!value);
			if (value)
			{
				List<uint> sList = AppMap.Instance.me.Controller.SkillController.LearnedSkillList;
				for (int i = 0; i < 2; i++)
				{
					UISprite sprite = _skillIconsChange[i];
					sprite.atlas = _skillAtlas;
					if (sList[i + 1] != 0)
					{
						SysSkillBaseVo vo = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>(sList[i + 1]);
						sprite.spriteName = vo.icon.ToString(CultureInfo.InvariantCulture) + "00";
						_canUse[i] = true;
					}
					else
					{
						_canUse[i] = false;
						sprite.spriteName = "suo23";
					}
				}
				AppMap.Instance.me.Controller.SkillController.InitTotalCdTime();
				UISprite _nsprite = NGUITools.FindInChild<UISprite>(_btnAttackChange.gameObject, "icon");
				_nsprite.atlas = _skillAtlas;
				SysSkillBaseVo vo2 = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>(sList[0]);
				_nsprite.spriteName = vo2.icon.ToString(CultureInfo.InvariantCulture) + "00";

				if (MeVo.instance.ChangedTriggerType == 1)
				{
					sliderChange.SetActive(true);
					sliderChange.value = 1f; // init sliderChange value
					TweenSlider.Begin(sliderChange.gameObject, time, 0f);
				}
				else
				{
					sliderChange.SetActive(false);
				}
			}
			else
			{
				SetSkillIcon();
			}
		}

		/// <summary>
		/// Reads cooldown slots 1 and 2, which match the skill types sent by CallSkillChange.
		/// Labels use the same (int)(left + 1) rounding as the normal buttons.
		/// </summary>
		private void UpdateChangeBodySkill()
		{
			if (!skillObjChange.activeSelf)
			{
				return;
			}

			float[] leftCdTimes = AppMap.Instance.me.Controller.SkillController.LeftCdTimes;
			float[] leftCdTimeRadio = AppMap.Instance.me.Controller.SkillController.LeftCdTimeRadio;
			float[] totalCdTimes = AppMap.Instance.me.Controller.SkillController.TotalCdTimes;
			_skill1CdChange.GetComponent<UISprite>().fillAmount = leftCdTimes[(1) + 0] / totalCdTimes[(1) + 0];
			_skill2CdChange.GetComponent<UISprite>().fillAmount = leftCdTimes[(2) + 0] / totalCdTimes[(2) + 0];
			for (int i = 0; i < 2; i++)
			{
				if (leftCdTimes[i + 1] > 0)
				{
					if (leftCdTimeRadio[i + 1] != 1f)
					{
						_skillCdTimeLabelsChange[i].gameObject.SetActive(false);
					}
					else
					{
						_skillCdTimeLabelsChange[i].gameObject.SetActive(true);
						_skillCdTimeLabelsChange[i].text = ((int)(leftCdTimes[i + 1] + 1)) + "";
					}
				}
				else
				{
					_skillCdTimeLabelsChange[i].gameObject.SetActive(false);
				}
			}
		}

		/// <summary>
		/// Rebuilds icons only for SkillMode events with code 1 or 3.
		/// </summary>
		private void UpdateSkillPos(object sender, int code)
		{
			if (sender == Singleton<SkillMode>.Instance)
			{
				if (code == 3 || code == 1)
				{
					SetSkillIcon();
				}
			}
		}

		/// <summary>
		/// Only the first atlas delivered is kept; later calls do nothing.
		/// </summary>
		private void LoadAtlas(UIAtlas atlas)
		{
			if (_skillAtlas == null)
			{
				_skillAtlas = atlas;
				SetSkillIcon();
			}
		}

		/// <summary>
		/// An index from 1 to 5 picks the button directly. Otherwise the wave decides: 1 gives the
		/// attack button, 2–4 give skill buttons 1–3, and anything else gives button 4. After the
		/// effect spawns, ButtonFlyCallBack runs 0.3 s later.
		/// </summary>
		public void ShowSkillGuide(int index)
		{
			ShowGuideText(false);
			int skillIndex;
			if (index <= 0 || index > 5)
			{
				if (monsterWave == 1)
				{
					skillIndex = 0;
				}
				else if (monsterWave == 2)
				{
					skillIndex = 1;
				}
				else if (monsterWave == 3)
				{
					skillIndex = (3 - 1);
				}
				else if (monsterWave == 4)
				{
					skillIndex = 3;
				}
				else
				{
					skillIndex = (5 - 1);
				}
				_currentGuideSkillBtn = GetSkillBtnByIndex(skillIndex).gameObject;
			}
			else
			{
				_currentGuideSkillBtn = GetSkillBtnByIndex(index).gameObject;
				skillIndex = index;
			}
			EffectMgr.Instance.CreateUIEffect("30059", _currentGuideSkillBtn.transform.position, null, true, delegate (GameObject effectObj)
			{
				SkillOpenEffectCreatedCallback(effectObj, skillIndex);
			});
		}

		/// <summary>
		/// 0 is the attack button and 1–3 are skill buttons 1–3. Any other value, including
		/// negatives, returns skill button 4.
		/// </summary>
		private Button GetSkillBtnByIndex(int skillIndex)
		{
			if (skillIndex == 0)
			{
				return _btnAttack;
			}
			if (skillIndex == 1)
			{
				return _btnSkill1;
			}
			if (skillIndex == 2)
			{
				return _btnSkill2;
			}
			if (skillIndex == 3)
			{
				return _btnSkill3;
			}
			return _btnSkill4;
		}

		private void SkillOpenEffectCreatedCallback(GameObject effectObj, int skillIndex)
		{
			vp_Timer.In(0.3f, delegate ()
			{
				ButtonFlyCallBack(skillIndex);
			});
		}

		/// <summary>
		/// Opens every lower index that is not yet open, so no locked button remains below the
		/// guided one. Indexes above 4 are ignored.
		/// </summary>
		private void CheckLowSkillOpen(int skillIndex)
		{
			if (skillIndex > (5 - 1))
			{
				return;
			}
			for (int i = 0; i < skillIndex; i++)
			{
				if (!Singleton<GuideSkillOpen>.Instance.IsSkillOpen(i))
				{
					Singleton<GuideSkillOpen>.Instance.SetSkillOpen(i, 1);
					ShowSkillByGuide(GetSkillBtnByIndex(i), true, i);
				}
			}
		}

		/// <summary>
		/// Marks the skill open, moves the button to the world origin, and pulses its scale to
		/// double and back over 0.5 s each, with the shrink delayed 0.5 s.
		/// </summary>
		private void ShowButtonFly(int index)
		{
			Singleton<GuideSkillOpen>.Instance.SetSkillOpen(index, 1);
			if (_currentGuideSkillBtn == null)
			{
				return;
			}
			_currentGuideSkillBtn.SetActive(true);
			ShowSkillByGuide(_currentGuideSkillBtn.GetComponent<Button>(), true, index);
			Vector3 fromScale = _currentGuideSkillBtn.transform.localScale;
			Vector3 toPos = GetSkillTargetPos(_currentGuideSkillBtn);
			_currentGuideSkillBtn.transform.position = Vector3.zero;
			Sequence hSeq = new Sequence(new SequenceParms().Loops(1, LoopType.Yoyo));
			hSeq.Append(HOTween.To(_currentGuideSkillBtn.transform, 0.5f, new TweenParms()
				.Prop("localScale", new Vector3(fromScale.x * 2f, fromScale.y * 2f, fromScale.z * 2f), false)));
			hSeq.Append(HOTween.To(_currentGuideSkillBtn.transform, 0.5f, new TweenParms()
				.Prop("localScale", fromScale, false)
				.Delay(0.5f)));
			hSeq.Play();
		}

		private Vector3 GetSkillTargetPos(GameObject guideObj)
		{
			if (guideObj == _btnAttack.gameObject)
			{
				return _btnAttack.gameObject.transform.localPosition;
			}
			for (int i = 0; i < _skillButtons.Length; i++)
			{
				if (guideObj == _skillButtons[i].gameObject)
				{
					return _skillButtons[i].gameObject.transform.localPosition;
				}
			}
			return _btnAttack.gameObject.transform.localPosition;
		}

		/// <summary>
		/// Marks the skill open, fills in lower skills, enables the button and closes GuideView. It
		/// then starts the next script: 101 for the attack button, 102 for skill 1, and for skills
		/// 2–4 either 103–105 on the first guide map or 106–108 elsewhere.
		/// </summary>
		private void ButtonFlyCallBack(int index)
		{
			Singleton<GuideSkillOpen>.Instance.SetSkillOpen(index, 1);
			if (_currentGuideSkillBtn == null)
			{
				return;
			}
			_currentGuideSkillBtn.SetActive(true);
			CheckLowSkillOpen(index);
			ShowSkillByGuide(_currentGuideSkillBtn.GetComponent<Button>(), true, index);
			Singleton<GuideView>.Instance.CloseView();
			if (_currentGuideSkillBtn == _btnAttack.gameObject)
			{
				GuideScriptManager.TriggerGuideForTest(101);
			}
			else if (_currentGuideSkillBtn == _btnSkill1.gameObject)
			{
				GuideScriptManager.TriggerGuideForTest(102);
			}
			else if (_currentGuideSkillBtn == _btnSkill2.gameObject)
			{
				if (Singleton<GuideModel>.Instance.IsFirstGuideMap(MeVo.instance.mapId))
				{
					GuideScriptManager.TriggerGuideForTest(103);
				}
				else
				{
					GuideScriptManager.TriggerGuideForTest(106);
				}
			}
			else if (_currentGuideSkillBtn == _btnSkill3.gameObject)
			{
				if (Singleton<GuideModel>.Instance.IsFirstGuideMap(MeVo.instance.mapId))
				{
					GuideScriptManager.TriggerGuideForTest(104);
				}
				else
				{
					GuideScriptManager.TriggerGuideForTest(107);
				}
			}
			else if (_currentGuideSkillBtn == _btnSkill4.gameObject)
			{
				if (Singleton<GuideModel>.Instance.IsFirstGuideMap(MeVo.instance.mapId))
				{
					GuideScriptManager.TriggerGuideForTest(105);
				}
				else
				{
					GuideScriptManager.TriggerGuideForTest(108);
				}
			}
			else
			{
				ShowGuideText(false);
			}
		}

		/// <summary>
		/// Off the first guide map it always returns true. With stage above 0, the first waves are
		/// held back while no guide skill is pending (-1). Example: wave 0 becomes 1 with
		/// guideSkillId 0 and returns false, and wave 1 becomes 2 with guideSkillId 4. Stage 0 or
		/// below returns false.
		/// </summary>
		public bool CanRefreshMonster()
		{
			if (!Singleton<GuideModel>.Instance.IsFirstGuideMap(MeVo.instance.mapId))
			{
				return true;
			}
			if (_guideStage > 0)
			{
				if (monsterWave <= 2 && Singleton<GuideSkillOpen>.Instance.guideSkillId == -1)
				{
					_btnAttack.onPress(_btnAttack.gameObject, false);
					monsterWave++;
					if (monsterWave == 1)
					{
						Singleton<GuideSkillOpen>.Instance.guideSkillId = 0;
					}
					else if (monsterWave == 2)
					{
						Singleton<GuideSkillOpen>.Instance.guideSkillId = (5 - 1);
					}
					return false;
				}
				return true;
			}
			return false;
		}

		private void ShowSkillBtn(bool value)
		{
			ShowSkillByGuide(_btnAttack, value, 0);
			ShowSkillByGuide(_btnSkill1, value, 1);
			ShowSkillByGuide(_btnSkill2, value, 2);
			ShowSkillByGuide(_btnSkill3, value, 3);
			ShowSkillByGuide(_btnSkill4, value, 4);
		}

		/// <summary>
		/// An open index makes the button visible, enabled and unlocked. Otherwise visibility
		/// follows value, and the button is disabled with its lock shown.
		/// </summary>
		private void ShowSkillByGuide(Button btnSkill, bool value, int index)
		{
			UISprite sprite = NGUITools.FindInChild<UISprite>(btnSkill.gameObject, "icon");
			GameObject _lockObj = NGUITools.FindChild(btnSkill.gameObject, "lock");
			if (Singleton<GuideSkillOpen>.Instance.IsSkillOpen(index))
			{
				btnSkill.SetActive(true);
				setAttackBtnEnable(btnSkill, true);
				if (_lockObj != null)
				{
					_lockObj.SetActive(false);
				}
			}
			else
			{
				btnSkill.SetActive(value);
				setAttackBtnEnable(btnSkill, false);
				if (_lockObj != null)
				{
					_lockObj.SetActive(true);
				}
			}
		}

		/// <summary>
		/// A disabled button gets a dark grey tint and half alpha; an enabled one gets white and
		/// full alpha.
		/// </summary>
		private void setAttackBtnEnable(Button btnSkill, bool value)
		{
			UISprite sprite = NGUITools.FindInChild<UISprite>(btnSkill.gameObject, "icon");
			if (value)
			{
				btnSkill.isEnabled = true;
				sprite.color = Color.white;
				sprite.alpha = 1f;
			}
			else
			{
				btnSkill.isEnabled = false;
				sprite.color = new Color(0.2f, 0.2f, 0.2f);
				sprite.alpha = 0.5f;
			}
		}

		private void CancelGuide()
		{
			_guideStage = 4;
		}

		/// <summary>
		/// Monster 900001 cancels the guide and returns false. A stage of 4 or more also returns
		/// false; otherwise it returns true.
		/// </summary>
		public bool CheckGuide(uint monid, ushort x, ushort y)
		{
			if (monid == 900001)
			{
				CancelGuide();
				return false;
			}
			if (_guideStage >= 4)
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// On the first guide map with stage below 2, it starts script 100 through a zero-delay
		/// timer, hides locked buttons, and resets stage and wave to 0. Otherwise there is no guide
		/// (-1). On the first guide map at a later stage it still hides locked buttons; elsewhere
		/// they are shown greyed.
		/// </summary>
		public void SetGuideInfo()
		{
			if (Singleton<GuideModel>.Instance.IsFirstGuideMap(MeVo.instance.mapId) && _guideStage < 2)
			{
				vp_Timer.In(0, delegate ()
				{
					GuideScriptManager.TriggerGuideForTest(100);
				});
				ShowSkillBtn(false);
				_guideStage = 0;
				monsterWave = 0;
			}
			else
			{
				_guideStage = -1;
				monsterWave = 0;
				ShowGuideText(false);
				ShowSkillBtn(!Singleton<GuideModel>.Instance.IsFirstGuideMap(MeVo.instance.mapId));
			}
		}

		/// <summary>
		/// Asks for more monsters when a guide is active, none are alive and the wait list is not
		/// empty on the first guide map. It then shows a pending skill guide, if any.
		/// </summary>
		public void CheckShowGuide()
		{
			if (_guideStage >= 0 && Singleton<MonsterMgr>.Instance.LiveMonsterNumber == 0 && Singleton<MapMode>.Instance.waitMonList.Count > 0 && Singleton<GuideModel>.Instance.IsFirstGuideMap(MapParser.Instance.MapId))
			{
				Singleton<MapControl>.Instance.RefreshMonster();
			}
			if (toShowSkill >= 0)
			{
				ShowSkillGuide(toShowSkill);
				toShowSkill = -1;
			}
			Singleton<GuideSkillOpen>.Instance.CheckShowGuide();
		}

		/// <summary>
		/// True when the player is within 1.3 units of any given point. An empty list returns
		/// false.
		/// </summary>
		private bool CheckPos(List<Vector3> pos)
		{
			for (int i = 0; i < pos.Count; i++)
			{
				if (Vector3.Distance(AppMap.Instance.me.GoBase.transform.position, pos[i]) < 1.3f)
				{
					return true;
				}
			}
			return false;
		}

		private void ShowGuideText(bool value, string content = "")
		{
			Singleton<BattleView>.Instance.guideText.SetActive(value);
			NGUITools.FindInChild<UILabel>(Singleton<BattleView>.Instance.guideText, "desc").text = content;
		}

		/// <summary>
		/// Gates, in order: input disabled or slot unusable, charm, battle stopped, online hook,
		/// and safe zone. The online hook gate cancels the hook and swallows the tap. In full auto
		/// the AI is switched off before the request. The slot for _canUse is useIndex-1, or 4 for
		/// 0.
		/// </summary>
		private void CallSkill(GameObject go, int skillType, int useIndex)
		{
			if (MapMode.DisableInput || !_canUse[useIndex == 0 ? (5 - 1) : useIndex - 1])
			{
				return;
			}
			if (MeVo.instance.IsCharm())
			{
				return;
			}
			if (Singleton<BattleView>.Instance.Stop)
			{
				return;
			}

			if (MeVo.instance.isOnlineHook())
			{
				Singleton<RoleMode>.Instance.UpdateOnLineHookState(0);
				return;
			}

			if (CheckSafe())
			{
				return;
			}
			if (Singleton<BattleMode>.Instance.IsAutoSystem)
			{
				if (_meAiController == null)
				{
					_meAiController = AppMap.Instance.me.Controller.AiController as MeAiController;
				}
				if (_meAiController != null)
				{
					_meAiController.SetAi(false);
				}
			}
			AppMap.Instance.me.Controller.SkillController.RequestUseSkill(skillType);
			StatisLog.MeStartSkill(skillType);
			CheckGuideSkill(go);

			Vector3 pos;

			// The tap effect plays at the tapped button; any useIndex outside 1–4 falls back to
			// button 1.
			switch (useIndex)
			{
				case 1:
					{
						pos = this._btnSkill1.transform.position;
						break;
					}
				case 2:
					{
						pos = this._btnSkill2.transform.position;
						break;
					}
				case 3:
					{
						pos = this._btnSkill3.transform.position;
						break;
					}
				case 4:
					{
						pos = this._btnSkill4.transform.position;
						break;
					}
				default:
					{
						pos = this._btnSkill1.transform.position;
						break;
					}
			}

			EffectMgr.Instance.CreateUIEffect("30071", pos);
		}

		/// <summary>
		/// Same gates as CallSkill except the _canUse and online hook checks, and no AI switch-off
		/// or tap effect.
		/// </summary>
		private void CallSkillChange(GameObject go, int skillType)
		{
			if (MapMode.DisableInput)
			{
				return;
			}
			if (MeVo.instance.IsCharm())
			{
				return;
			}
			if (Singleton<BattleView>.Instance.Stop)
			{
				return;
			}

			if (CheckSafe())
			{
				return;
			}

			if (AppMap.Instance.me.Controller != null)
			{
				AppMap.Instance.me.Controller.SkillController.RequestUseSkill(skillType);
			}
		}

		/// <summary>
		/// Returns true, which blocks the action, when there is no player or GoBase. City maps
		/// never block. Elsewhere a safe-zone position blocks and shows an error.
		/// </summary>
		private bool CheckSafe()
		{
			if (AppMap.Instance.me == null || !AppMap.Instance.me.GoBase)
			{
				return true;
			}
			if (MapControl.isCityMap)
			{
				return false;
			}

			bool isSafe = MapParser.Instance.isHalf_Safe(AppMap.Instance.me.GoBase.transform.position.x, AppMap.Instance.me.GoBase.transform.position.z);

			if (isSafe)
			{
				MessageManager.ShowError(LanguageManager.GetWord("BattleSkillsView_300"));
			}
			return isSafe;
		}

		/// <summary>
		/// Requests the pet's skill for the given id. Nothing happens for an unknown pet or a
		/// charmed one.
		/// </summary>
		private void CallTrumpSkill(uint petId)
		{
			if (MapMode.DisableInput)
			{
				return;
			}
			if (Singleton<BattleView>.Instance.Stop)
			{
				return;
			}

			if (CheckSafe())
				return;

            PetDisplay petDis = AppMap.Instance.me.GetPetDisplay(petId);
			if (petDis != null)
			{
				if (petDis.GetVo().IsCharm())
					return;

				petDis.Controller.SkillController.RequestUseTrumpSkill(false);
			}
		}

		/// <summary>
		/// onPress handler: flag is true on press and false on release. Every gate clears
		/// _isAttack. A press plays the effect and lets Update repeat attacks. A release calls
		/// UseDefAtt once, which queues an attack only if 0.12 s have passed, so a quick tap still
		/// attacks once.
		/// </summary>
		private void CallAttack(GameObject go, bool flag)
		{
			if (MapMode.DisableInput)
			{//人物不可操作状态

				_isAttack = false;
				return;
			}
			if (!RoleMode.AllowControlSelf)
			{
				_isAttack = false;
				return;
			}
			if (MeVo.instance.IsCharm())
			{
				_isAttack = false;
				return;
			}
			if (CheckSafe())
			{
				_isAttack = false;
				return;
			}

			if (MeVo.instance.isOnlineHook())
			{
				Singleton<RoleMode>.Instance.UpdateOnLineHookState(0);
				_isAttack = false;
				return;
			}

			_isAttack = flag;
			CheckGuideSkill(go);



			if (_isAttack)
			{
				EffectMgr.Instance.CreateUIEffect("30071", this._btnAttack.transform.position);
			}
			else
			{

				UseDefAtt();
			}
		}

		/// <summary>
		/// Clears the guide wave count and any pending skill guide so the next guide starts from
		/// the beginning.
		/// </summary>
		public void ResetGuide()
		{
			monsterWave = 0;
			toShowSkill = -1;
		}

		/// <summary>
		/// Turns an active view off and on again, so Unity sends OnDisable and OnEnable to its
		/// components. An inactive view is left alone.
		/// </summary>
		public void ReShow()
		{
			if (this.view && this.view.activeSelf)
			{
				this.view.SetActive (false);
				this.view.SetActive (true);
			}
		}
	}
}
