/*
 * Runs the King War finals HUD, showing the player's battle statistics from KingWarMode.FightInfo.
 * A single one-second countdown is shared by three modes, chosen by cdType: DIE waits for revival,
 * QUIT leaves voluntarily and ActOver leaves after the event ends. Revive, the quit button wired
 * in SetObjects and the finalsEnd state event each load the counters and pick a mode. Update then
 * ticks the counters once per second and chooses the next mode when time reaches zero. Update also
 * adds 40 MP every five seconds.
 */
using System;
using UnityEngine;

namespace Assets.Scripts.com.game.module.KingWar
{
	using global::com.game;
	using global::com.game.module.battle;
	using global::com.game.module.main;
	using global::com.game.module.test;
	using global::com.game.ui;
	using global::com.game.vo;
	using global::com.game.module.Chat;
	using Com.Game.Module.Copy;
	using Com.Game.Module.Role;
	using Proto;

	//王者之战
	public class KingWarFinalFightView : BaseView<KingWarFinalFightView>, BattleViewNode, IView
	{
		private UILabel lab_roleNum;
		private UILabel lab_currCount;
		private UILabel lab_hurtAdd;
		private UILabel lab_kill;
		private UILabel lab_assist;
		private UILabel lab_die;
		private UILabel labOver;

		private UILabel labRevive;
		private CDType _cdType;
		private Button cancelBtn;

		public KingWarFinalFightView()
		{
		}

		public override ViewLayer layerType
		{
			get
			{
				return ViewLayer.NoneLayer;
			}
		}

		private CDType cdType
		{
			get
			{
				return _cdType;
			}
			set
			{
				_cdType = value;
			}
		}

		protected override void Init()
		{
			this.lab_roleNum = this.FindInChild<UILabel>("lab_roleNum");
			this.lab_currCount = this.FindInChild<UILabel>("lab_currCount");
			this.lab_hurtAdd = this.FindInChild<UILabel>("lab_hurtAdd");
			this.lab_kill = this.FindInChild<UILabel>("lab_kill");
			this.lab_assist = this.FindInChild<UILabel>("lab_assist");
			this.lab_die = this.FindInChild<UILabel>("lab_die");
			this.labOver = this.FindInChild<UILabel>("timeover");
			this.labOver.SetActive(false);

			// The revive label belongs to MainView, not to this view. That is why TryOpen hides it
			// explicitly when it declines to open.
			this.labRevive = Singleton<MainView>.Instance.FindInChild<UILabel>("revive");
			this.labRevive.SetActive(false);

			GameObject go = this.FindChild("Notice");
			UILabel label = this.FindInChild<UILabel>("Notice/label");

			cancelBtn = this.FindInChild<Button>("revive/btn_quit");
			// The same button quits the copy in DIE or ActOver mode but cancels a QUIT countdown,
			// so its caption is changed whenever the mode changes.
			cancelBtn.onClick = this.OnCancelBtn;

			if (MapParser.Instance.IsKingWarFinals)
			{
				Singleton<NoticeMode>.Instance.ClearList();
				Singleton<NoticeMode>.Instance.AddNotice(NoticeType.Rumor, LanguageManager.GetWord("PVPLuanDouBattleView_200"));
			}
		}

		public void SetObjects(Button btn_quit)
		{
			// Starts a 5-second QUIT countdown. When it reaches zero, ShowReviveTime applies to
			// quit the copy.
			btn_quit.onClick = (GameObject obj) =>
			{
				time = 5;
				cdType = CDType.QUIT;
				cancelBtn.label.text = LanguageManager.GetWord("PVPLuanDouBattleView_100");
			};
		}

		protected override void HandleAfterOpenView()
		{
			time = 0;
			reviveTime = 0;
			needRevive = false;
			labRevive.SetActive(false);

			this.UpdateBattleInfo();
		}

		private void OnCancelBtn(GameObject go)
		{
			if (cdType == CDType.DIE || cdType == CDType.ActOver)
			{
				Singleton<CopyMode>.Instance.ApplyQuitCopy();
			}
			else if (cdType == CDType.QUIT)
			{
				// Setting time to zero lets the next Update hide the label and leave QUIT mode
				// without quitting.
				time = 0;
			}

		}

		private float UpdateTime = 0f;
		private float UpMpTime = 0f;
		private int time = 0;
		private float reviveTime = 0;
		private bool needRevive = false;
		/// <summary>
		/// UpdateTime throttles the countdown to one tick per second of game time. The checks after
		/// it run every frame.
		/// </summary>
		public override void Update()
		{
			if (Time.time > UpdateTime)
			{
				UpdateTime = Time.time + 1f;
				if (time > 0 || reviveTime > 0)
				{
					ShowReviveTime();
				}
			}

			// When time is zero, a pending reviveTime switches the mode to DIE. Otherwise any
			// still-needed revival is done through ReLife(4) and the mode returns to Normal.
			if (time == 0)
			{
				labRevive.SetActive(false);
				if (reviveTime > 0) {
					cdType = CDType.DIE;
				} else {
					if (needRevive)
					{
						Singleton<RoleMode>.Instance.ReLife(4);
						needRevive = false;
					}
					cdType = CDType.Normal;
				}
			}

			// Every 5 seconds, unless isNouseMp reports true, 40 is added to CurMp.
			if (Time.time - UpMpTime >= 5 && !MeVo.instance.isNouseMp())
			{
				UpMpTime = Time.time;
				MeVo.instance.CurMp += 40;
			}
			
		}

		private void ShowReviveTime()
		{
			// Both counters are decremented together on every tick, whichever mode is active.
			time--;
			reviveTime--;
			labRevive.SetActive(true);
			cancelBtn.SetActive(true);

			if (cdType == CDType.DIE) {
				labRevive.text = reviveTime + LanguageManager.GetWord("PVPLuanDouBattleView_500");
				cancelBtn.SetActive(false);
				// Clearing needRevive here keeps Update from also calling ReLife(4) for the same
				// death.
				if (reviveTime == 0) {
					labRevive.SetActive(false);
					needRevive = false;
					Singleton<RoleMode>.Instance.ReLife(3);
				}
			} else if (cdType == CDType.QUIT) {
				labRevive.text = time + LanguageManager.GetWord("PVPLuanDouBattleView_300");
				if (time == 0)
				{
					labRevive.SetActive(false);
					Singleton<CopyMode>.Instance.ApplyQuitCopy();
				}
			} else if (cdType == CDType.ActOver) {
				// For ActOver, time starts at 11, so the first tick shows 10 and the copy is quit
				// on the tick that reaches 0.
				labRevive.text = LanguageManager.GetWord("PVPLuanDouBattleView_400") + time + LanguageManager.GetWord("PVPLuanDouBattleView_500");
				if (time == 0)
				{
					labRevive.SetActive(false);
					Singleton<CopyMode>.Instance.ApplyQuitCopy();
				}
			}
		}

		public void Revive()
		{
			// The counter is armed even when another countdown is running. The mode only switches
			// to DIE from Normal; otherwise Update switches it once time reaches zero.
			reviveTime = 5;
			needRevive = true;
			if (cdType != CDType.Normal)
				return;

			cdType = CDType.DIE;
			cancelBtn.SetActive(false);
			cancelBtn.label.text = LanguageManager.GetWord("PVPLuanDouBattleView_600");
		}

		public override void RegisterUpdateHandler()
		{
			Singleton<KingWarMode>.Instance.dataUpdated += new DataUpateHandler(this.DataUpdated);
		}

		public override void CancelUpdateHandler()
		{
			Singleton<KingWarMode>.Instance.dataUpdated -= new DataUpateHandler(this.DataUpdated);
		}

		public override void DataUpdated(object sender, int code)
		{

			 switch (code)
			 {
				 case 14://战斗信息更新
					 this.UpdateBattleInfo();
					 break;
				 case 1:
					 if (Singleton<KingWarMode>.Instance.state == KingWarState.finalsEnd)
					 {
						 labOver.SetActive(true);
						 labOver.text = LanguageManager.GetWord("KingWarFinalFightView_100");
						 labOver.transform.localScale = new UnityEngine.Vector3(3, 3, 3);
						 TweenScale.Begin(labOver.gameObject, 0.2f, UnityEngine.Vector3.one);
						 // The "over" label shrinks from three times its size to normal in 0.2 s.
						 // Two seconds later, the 11-second ActOver countdown begins.
						 vp_Timer.In(2f, () =>
						 {
							 time = 11;
							 cdType = CDType.ActOver;
							 cancelBtn.label.text = LanguageManager.GetWord("PVPLuanDouBattleView_800");
						 });
					 }
					 break;
			 }
		}

		private void UpdateBattleInfo()
		{
			KingWarRealRecordMsg_65_14 dataInfo = Singleton<KingWarMode>.Instance.FightInfo;
			if (dataInfo == null) return;

			this.lab_roleNum.text = LanguageManager.GetWord("PVPLuanDouBattleView_900") + dataInfo.roleNum.ToString();

			this.lab_currCount.text = LanguageManager.GetWord("PVPLuanDouBattleView_1000") + dataInfo.score.ToString();

			// hurtAdd is read in ten-thousandths. For example, 1500 becomes 0.15 and is shown as a
			// percentage with one decimal.
			this.lab_hurtAdd.text = LanguageManager.GetWord("PVPLuanDouBattleView_1100") + String.Format("{0:P1}", (dataInfo.hurtAdd / 10000f));

			this.lab_kill.text = LanguageManager.GetWord("PVPLuanDouBattleView_1200") + dataInfo.kill.ToString();

			this.lab_assist.text = LanguageManager.GetWord("PVPLuanDouBattleView_1300") + dataInfo.assist.ToString();

			this.lab_die.text = LanguageManager.GetWord("PVPLuanDouBattleView_1400") + dataInfo.dead.ToString();
		}

		public bool TryOpen(BattleView battle)
		{
			if (MapParser.Instance.IsKingWarFinals)
			{
				battle.OpenTopView();
				this.OpenView();
				return true;
			}
			// Outside the finals, the shared revive label is hidden and this view is closed.
			labRevive.SetActive(false);
			CloseView();
			return false;
		}
	}
}
