/*
 * Drives the in-battle panel for the LuanDou map and the guild pre-battle map. It shows the
 * player's battle stats, the time left in the battle, and one shared countdown label used for
 * respawn, for a voluntary quit and for the end-of-activity exit. TryOpen is the entry point: it
 * opens the panel on those two maps and closes it on any other. Stats and events arrive through
 * the dataUpdated events of PVPLuanDouMode and GuildBattleMode, and DataUpdated routes them by
 * sender and code. Update ticks once per second, and cdType decides what each countdown shows and
 * what happens when it reaches zero.
 */
using Com.Game.Module.Role;
using com.game.Public.Confirm;
using Com.Game.Module.Copy;
using com.game.module.GuildBattle;
using com.game.module.GuildBattle;
using com.game.module.map;
using com.game.module.Task;
using com.game.module.test;
using Proto;
using UnityEngine;
using com.game;
using com.game.data;
using com.game.module.battle;
using com.game.module.Chat;
using com.game.module.main;
using com.game.module.SystemData;
using com.game.utils;
using com.game.vo;

namespace com.game.module.PVPLd
{
	public class PVPLuanDouBattleView : BaseView<PVPLuanDouBattleView>, BattleViewNode, IView
	{
		private UILabel lab_roleNum;
		private UILabel lab_currCount;
		private UILabel lab_hurtAdd;
		private UILabel lab_kill;
		private UILabel lab_assist;
		private UILabel lab_die;
		private UILabel labRevive;
		private UILabel labelGuildScore;
		private UILabel labelGuildRank;
		private UILabel lab_time;
		private UISprite bg;
		/// <summary>
		/// Starts true from the constructor and is flipped by FunctionMenuSwitch; true means the
		/// container sits at x = 0.
		/// </summary>
		private bool isOpen;
		/// <summary>
		/// Set by Revive and cleared when ReLife(4) is issued, so the fallback call in Update does
		/// not repeat the respawn.
		/// </summary>
		private bool needRevive;

		public PVPLuanDouBattleView()
		{
			isOpen = true;
		}

		public override ViewLayer layerType
		{
			get
			{
				return ViewLayer.NoneLayer;
			}
		}

		/// <summary>
		/// Selects the meaning of the countdown: DIE (respawn), QUIT (player-started exit), ActOver
		/// (activity ended) or Normal (no countdown).
		/// </summary>
		private CDType _cdType;

		private CDType cdType
		{
			set
			{
				_cdType = value;
			}
			get
			{
				return _cdType;
			}
		}

		public Button cancelBtn;

		private Button btnLeft;
		private GameObject container;
		private UILabel Lab_fubenName;

		protected override void Init()
		{
			btnLeft = FindInChild<Button>("btnLeft");
			btnLeft.onClick = (o) =>
			{
				FunctionMenuSwitch(container, ref isOpen, btnLeft);
			};
			container = FindChild("container");
			lab_time = FindInChild<UILabel>("container/lab_time");
			lab_time.text = string.Empty;

			Lab_fubenName = FindInChild<UILabel>("container/Sprite/Label");
			Lab_fubenName.text = string.Empty;

			lab_roleNum = FindInChild<UILabel>("container/lab_roleNum");
			lab_currCount = FindInChild<UILabel>("container/lab_currCount");
			lab_hurtAdd = FindInChild<UILabel>("container/lab_hurtAdd");
			lab_kill = FindInChild<UILabel>("container/lab_kill");
			lab_assist = FindInChild<UILabel>("container/lab_assist");
			lab_die = FindInChild<UILabel>("container/lab_die");


			// The revive label is found on MainView rather than this panel, so it is hidden here
			// and again in TryOpen when the panel closes.
			UILabel label = Singleton<MainView>.Instance.FindInChild<UILabel>("revive");
			labRevive = label;
			NGUITools.SetActive(label.gameObject, false);

			labelGuildRank = FindInChild<UILabel>("container/lab_guildRank");
			labelGuildScore = FindInChild<UILabel>("container/lab_guildScore");
			bg = FindInChild<UISprite>("container/leftBG");

			var nodeTop = FindChild("Notice");
			var l = FindInChild<UILabel>("Notice/label");
			
			cancelBtn = FindInChild<Button>("revive/btn_quit");
			cancelBtn.onClick = OnCancelBtn;

			if (MapParser.Instance.IsLuanDou)
			{
				Singleton<NoticeMode>.Instance.ClearList();
				Singleton<NoticeMode>.Instance.AddNotice(NoticeType.Rumor,LanguageManager.GetWord("PVPLuanDouBattleView_200"));
			}
		}

		/// <summary>
		/// time counts down the QUIT and ActOver exits, and reviveTime counts down the respawn.
		/// ShowReviveTime lowers both on every tick, so one can go below zero while the other is
		/// running.
		/// </summary>
		private int time;
		private float reviveTime;

		/// <summary>
		/// A 5-second quit countdown starts here, and cancelBtn is relabelled because pressing it
		/// under QUIT sets time to zero, which aborts the exit.
		/// </summary>
		public void SetObjects(Button btn_quit)
		{
			btn_quit.onClick = (obj)=>
			{
				time = 5;
				//X秒后退出
				cdType = CDType.QUIT;
				cancelBtn.label.text = LanguageManager.GetWord("PVPLuanDouBattleView_100");
			};
		}

		protected override void HandleAfterOpenView()
		{
			UpdateLabTime();

			if (MapParser.Instance.IsGuildPreBattleMap)
			{
				Lab_fubenName.text = LanguageManager.GetWord("PVPLuanDouBattleView_1800");
				// On the guild pre-battle map the timer sits at y = -65.5 below the guild rows; on
				// other maps it takes labelGuildScore's slot, since resetUi hides that label
				// there.
				lab_time.transform.localPosition = new Vector3(lab_time.transform.localPosition.x, -65.5f, 0);
			}
			else
			{
				
				Lab_fubenName.text = LanguageManager.GetWord("PVPLuanDouBattleView_1700");
				lab_time.transform.localPosition = labelGuildScore.transform.localPosition;
			}

			// The counters are reset on every opening so that a countdown left from an earlier
			// battle does not carry on.
			time = 0;
			reviveTime = 0;
			needRevive = false;
			NGUITools.SetActive(labRevive.gameObject, false);
			
			UpdateBattleInfo();
		}

		/// <summary>
		/// Under DIE or ActOver the button exits at once. Under QUIT, zeroing time lets Update
		/// return to Normal, or to DIE if a respawn is still pending.
		/// </summary>
		private void OnCancelBtn(GameObject go)
		{
			//X秒后退出
			if (cdType == CDType.DIE || cdType == CDType.ActOver)
			{
				Singleton<CopyMode>.Instance.ApplyQuitCopy(copyID: 0);
			}
			else if (cdType == CDType.QUIT)
			{
				time = 0;
			}
		}

		private float UpdateTime;
		private float UpMpTime = 0;

		public override void Update()
		{
			// UpdateTime holds the time of the next tick, which limits the countdowns and the
			// battle timer to one refresh per second.
			if (Time.time > UpdateTime)
			{
				UpdateTime = Time.time + 1;

				if (time > 0 || reviveTime > 0)
				{
					ShowReviveTime();
				}

				UpdateLabTime();
			}

			// This block runs every frame, not once per second. It only acts when time is exactly
			// zero: it picks DIE while a respawn is still pending, and otherwise issues any
			// deferred ReLife and goes back to Normal.
			if (time == 0)
			{
				NGUITools.SetActive(labRevive.gameObject, false);
				if (reviveTime > 0)
				{
					cdType = CDType.DIE;
				}
				else
				{
					if (needRevive)
					{
						Singleton<RoleMode>.Instance.ReLife(4);
						needRevive = false;
					}

					cdType = CDType.Normal;
				}
			}


			// Restores 40 MP every 5 seconds unless isNouseMp is true.
			if (Time.time - UpMpTime >= 5 && !MeVo.instance.isNouseMp())

			{
				UpMpTime = Time.time;
				MeVo.instance.CurMp += 40;
			}
		}

		/// <summary>
		/// Both counters are lowered before they are displayed. For example, after Revive sets
		/// reviveTime to 5, the label shows 4, 3, 2, 1 and 0, and ReLife(4) fires on the tick that
		/// reaches 0.
		/// </summary>
		private void ShowReviveTime()
		{
			time--;
			reviveTime--;

			NGUITools.SetActive(labRevive.gameObject, true);
			cancelBtn.SetActive(true);
			if (cdType == CDType.DIE)
			{
				labRevive.text = reviveTime + LanguageManager.GetWord("BossTipsView_700");
				cancelBtn.SetActive(false);

				if (reviveTime == 0)
				{
					NGUITools.SetActive(labRevive.gameObject, false);
					needRevive = false;
					Singleton<RoleMode>.Instance.ReLife(4);
				}
			}
			else if (cdType == CDType.QUIT)
			{
				labRevive.text = time + LanguageManager.GetWord("PVPLuanDouBattleView_300");
				if (time == 0)
				{
					NGUITools.SetActive(labRevive.gameObject, false);
					Singleton<CopyMode>.Instance.ApplyQuitCopy(copyID: 0);
				}
			}
			else if (cdType == CDType.ActOver)
			{
				labRevive.text = LanguageManager.GetWord("PVPLuanDouBattleView_400") + time + LanguageManager.GetWord("PVPLuanDouBattleView_500");
				if (time == 0)
				{
					NGUITools.SetActive(labRevive.gameObject, false);
					Singleton<CopyMode>.Instance.ApplyQuitCopy(copyID: 0);
				}
			}
		}

		/// <summary>
		/// Starts a 5-second respawn. It switches to DIE only from Normal, so a running QUIT or
		/// ActOver countdown keeps its text and action while reviveTime still counts down.
		/// </summary>
		public void Revive()
		{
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
			Singleton<PVPLuanDouMode>.Instance.dataUpdated += DataUpdated;
			Singleton<GuildBattleMode>.Instance.dataUpdated += DataUpdated;
		}

		public override void CancelUpdateHandler()
		{
			Singleton<PVPLuanDouMode>.Instance.dataUpdated -= DataUpdated;
			Singleton<GuildBattleMode>.Instance.dataUpdated -= DataUpdated;
		}

		/// <summary>
		/// From PVPLuanDouMode, 1003 refreshes the stats, 1004 shows a title and 1005 ends the
		/// game. From GuildBattleMode, 3 refreshes the stats, 4 ends the game and 5 shows a title.
		/// Any other code is ignored.
		/// </summary>
		public override void DataUpdated(object sender, int code)
		{
			if(sender == Singleton<PVPLuanDouMode>.Instance)
			{
				switch (code)
				{
					case 1003:
						UpdateBattleInfo();
						break;
					case 1004:
						this.UpdateTitle(Singleton<PVPLuanDouMode>.Instance.MyTitle);
						break;
					case 1005:
						this.gameOver();
						break;
				}
			}
			else if (sender == Singleton<GuildBattleMode>.Instance)
			{
				switch (code)
				{
					case 3:
						updateGuildBattleInfo();
						break;
					case 4:
						this.gameOver();
						break;
					case 5:
						this.UpdateTitle(Singleton<GuildBattleMode>.Instance.PreBattleTitle);
						break;
				}
			}
		}

		private void updateGuildBattleInfo()
		{
			// A null record leaves the labels as they are.
			var info = Singleton<GuildBattleMode>.Instance.RealRecord;
			if (info == null)
			{
				return;
			}

			lab_roleNum.text = LanguageManager.GetWord("PVPLuanDouBattleView_900") + info.roleNum;
			lab_currCount.text = LanguageManager.GetWord("PVPLuanDouBattleView_1000") + info.score;
			lab_hurtAdd.text = LanguageManager.GetWord("PVPLuanDouBattleView_1100") + info.hurtAdd + "%";
			lab_kill.text = LanguageManager.GetWord("PVPLuanDouBattleView_1200") + info.kill;
			lab_assist.text = LanguageManager.GetWord("PVPLuanDouBattleView_1300") + info.assist;
			lab_die.text = LanguageManager.GetWord("PVPLuanDouBattleView_1400") + info.dead;
			// Guild rank and score are filled only here; resetUi keeps these labels visible only
			// on the guild pre-battle map.
			labelGuildRank.text = LanguageManager.GetWord("PVPLuanDouBattleView_1500") + info.guildRank;
			labelGuildScore.text = LanguageManager.GetWord("PVPLuanDouBattleView_1600") + info.guildScore;
		}

		private void gameOver()
		{
			// After a 2-second delay, an 11-second exit countdown starts. The label first shows 10
			// because the counter is lowered before it is displayed, and at 0 the player leaves
			// the copy.
			Singleton<PVPLuanDouKillAlert>.Instance.OpenView(LanguageManager.GetWord("PVPLuanDouBattleView_700"));
			vp_Timer.In(2, () =>
			{
				time = 11;
				cdType = CDType.ActOver;
				cancelBtn.label.text = LanguageManager.GetWord("PVPLuanDouBattleView_800");
			});
		}

		private void UpdateBattleInfo()
		{
			var info = Singleton<PVPLuanDouMode>.Instance.battleInfo;
			if (info == null)
				return;

			lab_roleNum.text = LanguageManager.GetWord("PVPLuanDouBattleView_900") + info.roleNum.ToString();
			lab_currCount.text = LanguageManager.GetWord("PVPLuanDouBattleView_1000") + info.score.ToString();
			lab_hurtAdd.text = LanguageManager.GetWord("PVPLuanDouBattleView_1100") + info.hurtAdd + "%";
			lab_kill.text = LanguageManager.GetWord("PVPLuanDouBattleView_1200") + info.kill.ToString();
			lab_assist.text = LanguageManager.GetWord("PVPLuanDouBattleView_1300") + info.assist.ToString();
			lab_die.text = LanguageManager.GetWord("PVPLuanDouBattleView_1400") + info.dead.ToString();
		}

		private void UpdateTitle(int title)
		{
			Singleton<PVPLuanDouKillAlert>.Instance.OpenView(title);
		}

		/// <summary> 为了后面方便扩展，统一给战场跳任务那边收口 </summary>
		public bool TryOpen(BattleView battle)
		{
			if (MapParser.Instance.IsLuanDou || MapParser.Instance.IsGuildPreBattleMap)
			{
				battle.OpenTopView();
				OpenView();
				// The layout is reset after opening so the guild rows and the background size
				// match the current map.
				resetUi();
				return true;
			}

			NGUITools.SetActive(labRevive.gameObject, false);
			CloseView();
			return false;
		}

		private void resetUi()
		{
			bool isGuildPreBattle = MapParser.Instance.IsGuildPreBattleMap;
			NGUITools.SetActive(labelGuildRank.gameObject, isGuildPreBattle);
			NGUITools.SetActive(labelGuildScore.gameObject, isGuildPreBattle);

			// The larger background (335×152, against 275×122) makes room for the two guild rows.
			bg.height = isGuildPreBattle ? 152 : 122;
			bg.width = isGuildPreBattle ? 335 : 275;
		}
		public override void FunctionMenuSwitch(GameObject container, ref bool isOpen, Button btnLeft)
		{
			// Each toggle rotates the arrow by 180° and slides the container over 0.2 s, to x = 0
			// when open or x = -381 when collapsed.
			isOpen = !isOpen;
			var temp = container.transform.localPosition;

			//界面向左适配
			btnLeft.transform.Rotate(new Vector3(0, 0, 180));

			//界面向左适配
			if (isOpen) {
				temp.x = 0;
			} else {
				temp.x = -381;
			}

			TweenPosition.Begin (container, 0.2f, temp);
		}
		/// <summary>
		/// 刷新战场倒计时
		/// </summary>
		private void UpdateLabTime()
		{
			// The seconds left come from the server timestamp and are clamped at zero, so the
			// label never shows a negative time after the battle ends.
			int diffTime = MapMode.EndTimestamp - ServerTime.Instance.Timestamp;
			if (diffTime < 0)
			{
				diffTime = 0;
			}
			lab_time.text = LanguageManager.GetWord("PVPLuanDouBattleView_1900") + TimeUtil.GetTimeMmss(diffTime);
		}
	}
}
