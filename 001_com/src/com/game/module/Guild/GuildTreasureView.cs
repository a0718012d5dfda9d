/*
 * Runs the main guild treasure screen, with nine checkpoints for our guild, nine for the enemy
 * guild, and a tenth treasure boss. Init caches each side's per-checkpoint nodes into parallel
 * lists indexed 0–8 and wires the buttons. It then calls UpdateInfo, which reads m_state from
 * GuildTreasureMode. State 2 is treated as the active event and drives the score labels and
 * BossInfo. State 1 shows the sign-up button to members with permission. Opening the view sends
 * the 126_1 and 126_3 requests. Model events with codes 1, 2 or 3 re-run UpdateInfo, and Update
 * drives the countdown and resends 126_1 every five seconds.
 */
using System.Collections.Generic;
using com.game.data;
using com.game.manager;
using com.game.module.map;
using com.game.module.SystemData;
using com.game.module.test;
using com.game.Public.Message;
using com.game.utils;
using com.game.vo;
using PCustomDataType;
using UnityEngine;
using Com.Game.Module.Guild;
using com.game.Public.Rules;

namespace Com.Game.Module.Guild
{
	public class GuildTreasureView : BaseView<GuildTreasureView>
	{
		#region UI variables

		private UISlider sli_hp;
		private UILabel lab_ourguild;
		private UILabel lab_enemyguild;
		private UILabel lab_time;
		private UILabel lab_desc;
		private UILabel lab_times;
		private UILabel lab_slider;
		private UILabel lab_bossDesc;
		private UILabel lab_active;
		private UILabel lab_naxtTime;

		private GameObject m_SignUp;
		private Button btn_signup;

		private List<SysGuildVaultVo> GuildVaultVo = new List<SysGuildVaultVo>();

		/// <summary>
		/// 我的据点据点
		/// </summary>
		private List<GameObject> m_CheckpointBg = new List<GameObject>();

		private List<GameObject> m_OccupationBg = new List<GameObject>();
		/// <summary>
		/// 我的据点血条
		/// </summary>
		private List<UISlider> m_Slider = new List<UISlider>();

		private List<GameObject> m_NoOccupationBg = new List<GameObject>();

		/// <summary>
		/// 敌方据点。
		/// </summary>
		List<GameObject> y_CheckpointBg = new List<GameObject>();

		List<GameObject> y_OccupationBg = new List<GameObject>();

		List<UISlider> y_Slider = new List<UISlider>();

		List<GameObject> y_NoOccupationBg = new List<GameObject>();

		public List<PGuildVaultBoss> myBossList = new List<PGuildVaultBoss>();
		public List<PGuildVaultBoss> youBossList = new List<PGuildVaultBoss>();

		private byte m_state;

		#endregion

		#region UI override functions

		public override string url
		{
			get { return "UI/GuildTreasure/GuildTreasureView.assetbundle"; }
		}

		public override ViewLayer layerType
		{
			get { return ViewLayer.MiddleLayer; }
		}

		public override bool isDestroy
		{
			get { return true; }
		}

		public override int panelID
		{
			get { return 342; }
		}

        /// <summary>
        /// The view does not open while MapControl reports showingPay.
        /// </summary>
        public override void OpenView()
        {
            if (Singleton<MapControl>.Instance.showingPay)
                return;
            base.OpenView();
        }

		protected override void Init()
		{
			GuildVaultVo = BaseDataMgr.instance.GetDataListByType<SysGuildVaultVo>();
			FindInChild<Button>("diban/btn_close").onClick = (o =>
			{
				CloseView();
			});
            FindInChild<Button>("rule").onClick = (o =>
            { 
                RulesView.instance.ShowWindow(this.panelID, null);
            });
			lab_ourguild = FindInChild<UILabel>("lab_ourguild");
			lab_enemyguild = FindInChild<UILabel>("lab_enemyguild");
			lab_time = FindInChild<UILabel>("lab_time");
			lab_desc = FindInChild<UILabel>("lab_desc");
			lab_bossDesc = FindInChild<UILabel>("lab_bossDesc");
			lab_times = FindInChild<UILabel>("lab_times");

			m_SignUp = FindChild("ToSignUp");
			lab_active = FindInChild<UILabel>("ToSignUp/lab_active");
			lab_naxtTime = FindInChild<UILabel>("ToSignUp/lab_naxtTime");
			sli_hp = FindInChild<UISlider>("sli_hp");
			sli_hp.SetActive(false);
			lab_slider = FindInChild<UILabel>("sli_hp/lab_slider");

			FindInChild<Button>("btn_reward").onClick = (o =>
			{
                Singleton<GuildTreasureRewardPreviewView>.Instance.OpenView();
			});
			FindInChild<Button>("btn_damage").onClick = (o =>
			{
				// The 126_3 request is sent only in state 2; the reward view opens in every state
				// with whatever rank list the model currently holds.
				if (Singleton<GuildTreasureMode>.Instance.m_state == 2)
				{
                    Singleton<GuildTreasureControl>.Instance.Send_126_3();
				}
				Singleton<GuildTreasureRewardView>.Instance.OpenView();

			});
			btn_signup = FindInChild<Button>("ToSignUp/btn_signup");
			btn_signup.onClick = (o => //开启宝藏
			{
				// Sign-up is sent only when the guild has at least five members; otherwise a
				// localized notice is shown.
				if (Singleton<GuildMode>.Instance.GetGuildMembersList(MeVo.instance.guildId).list.Count >= 5)
				{
				    Singleton<GuildTreasureControl>.Instance.Send_126_2();
				}
				else {
					MessageManager.Show(LanguageManager.GetWord("GuildTreasureView_300"), MessageManager.ShowType.NORMAL);
				}

			});
			//我的图标
			for (int i = 1; i < 10; i++)
			{
				GameObject temp_Bg = FindChild("qizs_our/btn_" + i + "/background");
				temp_Bg.SetActive(true);
				GameObject temp_lie = FindChild("qizs_our/btn_" + i + "/occupation");
				temp_lie.SetActive(false);
				UISlider temp_slider = FindInChild<UISlider>("qizs_our/btn_" + i + "/sli_lvl");
				temp_slider.SetActive(false);
				GameObject temp_desc = FindChild("qizs_our/btn_" + i + "/desc");

				m_CheckpointBg.Add(temp_Bg);
				m_OccupationBg.Add(temp_lie);
				m_Slider.Add(temp_slider);
				m_NoOccupationBg.Add(temp_desc);

				FindInChild<Button>("qizs_our/btn_" + i).onClick = (o =>
				{
					// Takes the checkpoint id from the button name by dropping its first four
					// characters. Example: "btn_7" gives 7, which selects myBossList[6] and config
					// id 7.
					uint id = uint.Parse(o.name.Remove(0, 4));
					var item = myBossList[(int)id - 1];
					//根据id 获得对应vo
					var vo = BaseDataMgr.instance.GetDataById<SysGuildVaultVo>(id);
                    var map = vo.map;
					var rewards = vo.reward;
					var monster = vo.monster;
					// A locked checkpoint still opens the tips view, with the trailing flag set to
					// false.
					if (Singleton<GuildTreasureMode>.Instance.m_IsUnlock(id))
					{
						Singleton<GuildTreasureBossTipsView>.Instance.OpenView(rewards, monster, map, item);
					}
					else {
						Singleton<GuildTreasureBossTipsView>.Instance.OpenView(rewards, monster, map, item, false);
					}
					
				});
			}
			//敌方图标
			for (int i = 1; i < 10; i++)
			{
				GameObject temp_Bg = FindChild("qizs_enemy/btn_" + i + "/background");
				temp_Bg.SetActive(true);
				GameObject temp_lie = FindChild("qizs_enemy/btn_" + i + "/occupation");
				temp_lie.SetActive(false);
				UISlider temp_slider = FindInChild<UISlider>("qizs_enemy/btn_" + i + "/sli_lvl");
				temp_slider.SetActive(false);
				GameObject temp_desc = FindChild("qizs_enemy/btn_" + i + "/desc");

				y_CheckpointBg.Add(temp_Bg);
				y_OccupationBg.Add(temp_lie);
				y_Slider.Add(temp_slider);
				y_NoOccupationBg.Add(temp_desc);
			}
			FindInChild<Button>("btn_treasure").onClick = (o =>
			{
				// The treasure boss is entry 9 of the boss list and config id 10. When it is
				// unlocked, tips open only if our box has isBoss == 1; otherwise a localized
				// message is shown.
				var item = myBossList[9];
				var vo = BaseDataMgr.instance.GetDataById<SysGuildVaultVo>(10);
				var rewards = vo.reward;
				var monster = vo.monster;
				var map = vo.map;
				if (Singleton<GuildTreasureMode>.Instance.m_IsUnlock(10))
				{
					if (Singleton<GuildTreasureMode>.Instance.myBox.isBoss == 1)
					{
						Singleton<GuildTreasureBossTipsView>.Instance.OpenView(rewards, monster, map, item);
					}
					else {
						MessageManager.Show(LanguageManager.GetWord("GuildTreasureView_100"), MessageManager.ShowType.NORMAL);
					}

				}
				else {
					Singleton<GuildTreasureBossTipsView>.Instance.OpenView(rewards, monster, map, item, false);
				}

			});
            
            UpdateInfo();
		}

		private void UpdateInfo()
		{
			m_state = Singleton<GuildTreasureMode>.Instance.m_state;
			setAllAction(m_state);
			btn_signup.gameObject.SetActive(Singleton<GuildMode>.Instance.CheckPermission() && m_state == 1);
			if (m_state == 2)
			{
				// Shows the guild name with captured checkpoints out of nine, e.g. "Name : 4/9".
				lab_ourguild.text = Singleton<GuildTreasureMode>.Instance.myBox.name + string.Format(" : {0}/9", Singleton<GuildTreasureMode>.Instance.Mycount);
				lab_enemyguild.text = Singleton<GuildTreasureMode>.Instance.youBox.name + string.Format(" : {0}/9", Singleton<GuildTreasureMode>.Instance.YouCount);
				lab_times.text = Singleton<GuildTreasureMode>.Instance.m_count.ToString();
				// The description shows whichever box has isBoss == 1, and our box is checked
				// first.
				if (Singleton<GuildTreasureMode>.Instance.myBox.isBoss == 1)
				{
					lab_desc.text = Singleton<GuildTreasureMode>.Instance.myBox.name;
				}
				else if (Singleton<GuildTreasureMode>.Instance.youBox.isBoss == 1)
				{
					lab_desc.text = Singleton<GuildTreasureMode>.Instance.youBox.name;
				}
				else {
					lab_desc.text = string.Empty;
				}
			}
			BossInfo(m_state == 2);
		}

		private void BossInfo(bool isAction = true)
		{
			myBossList = Singleton<GuildTreasureMode>.Instance.myBossList;
			youBossList = Singleton<GuildTreasureMode>.Instance.youBossList;

			// Stops one short of Count, so the last entry (the treasure boss at index 9) is left
			// out and UI slots 0–8 match checkpoint ids 1–9.
			for (int i = 0; i < myBossList.Count - 1; i++)
			{
				if (isAction)
				{
					if (Singleton<GuildTreasureMode>.Instance.m_IsUnlock((uint)(i + 1)))
					{
						// MyCheckpoint is keyed by checkpoint id. When it is true, the occupied
						// marker shows and both the background and the hp slider hide.
						m_CheckpointBg[i].SetActive(!Singleton<GuildTreasureMode>.Instance.MyCheckpoint()[(uint)(i + 1)]);
						m_OccupationBg[i].SetActive(Singleton<GuildTreasureMode>.Instance.MyCheckpoint()[(uint)(i + 1)]);
						m_Slider[i].SetActive(!Singleton<GuildTreasureMode>.Instance.MyCheckpoint()[(uint)(i + 1)]);
						// The slider shows the remaining hp fraction, e.g. hp 250 of hpFull 1000
						// gives 0.25.
						m_Slider[i].value = (float)myBossList[i].hp / myBossList[i].hpFull;
						m_NoOccupationBg[i].SetActive(false);
					}
					else {
						m_Slider[i].SetActive(false);
						m_NoOccupationBg[i].SetActive(true);
					}
				}
				else {
					// Outside the active state, every checkpoint hides its slider and shows its
					// description node.
					m_Slider[i].SetActive(false);
					m_NoOccupationBg[i].SetActive(true);
				}
			}

			// The enemy side mirrors the loop above, using y_IsUnlock, YouCheckpoint and the y_
			// lists.
			for (int i = 0; i < youBossList.Count - 1; i++)
			{
				if (isAction)
				{
					if (Singleton<GuildTreasureMode>.Instance.y_IsUnlock((uint)(i + 1)))
					{
						y_CheckpointBg[i].SetActive(!Singleton<GuildTreasureMode>.Instance.YouCheckpoint()[(uint)(i + 1)]);
						y_OccupationBg[i].SetActive(Singleton<GuildTreasureMode>.Instance.YouCheckpoint()[(uint)(i + 1)]);
						y_Slider[i].SetActive(!Singleton<GuildTreasureMode>.Instance.YouCheckpoint()[(uint)(i + 1)]);
						y_Slider[i].value = (float)youBossList[i].hp / youBossList[i].hpFull;
						y_NoOccupationBg[i].SetActive(false);
					}
					else {
						y_Slider[i].SetActive(false);
						y_NoOccupationBg[i].SetActive(true);
					}
				}
				else {
					y_Slider[i].SetActive(false);
					y_NoOccupationBg[i].SetActive(true);
				}
			}

			if (isAction)
			{
				
				// The treasure hp bar appears only once either side has taken all nine
				// checkpoints; until then the boss description label is shown in its place.
				sli_hp.SetActive(Singleton<GuildTreasureMode>.Instance.Mycount == 9 ||
					Singleton<GuildTreasureMode>.Instance.YouCount == 9);
				lab_bossDesc.SetActive(!(Singleton<GuildTreasureMode>.Instance.Mycount == 9
					|| Singleton<GuildTreasureMode>.Instance.YouCount == 9));
				// The treasure bar always reads our side's entry 9, whichever guild triggered it.
				sli_hp.value = (float)myBossList[9].hp / myBossList[9].hpFull;
				// The percent label is rewritten only below full value, so at 1 it keeps its
				// earlier text. Example: 0.4567 shows "45.7%".
				if (sli_hp.value!=1)
				{
					lab_slider.text = string.Format("{0:N1}%", sli_hp.value * 100);
				}
			}
		}

		
		/// <summary>
		/// 设置开启前和开启时boss状态
		/// </summary>
		private void setAllAction(byte state)
		{
			// The sign-up panel is visible in every state except 2, and the event labels only in
			// state 2.
			m_SignUp.SetActive(!(state == 2));
			lab_ourguild.SetActive(state == 2);
			lab_enemyguild.SetActive(state == 2);
			lab_time.SetActive(state == 2);
			lab_times.SetActive(state == 2);
			lab_desc.SetActive(((Singleton<GuildTreasureMode>.Instance.myBox.isBoss == 1) ||
									   (Singleton<GuildTreasureMode>.Instance.youBox.isBoss == 1)
				) && state == 2);
		}

		protected override void HandleAfterOpenView()
		{
            Singleton<GuildTreasureControl>.Instance.Send_126_1();
            Singleton<GuildTreasureControl>.Instance.Send_126_3();
		}

		protected override void HandleBeforeCloseView()
		{
		}

		public override void RegisterUpdateHandler()
		{
			Singleton<GuildTreasureMode>.Instance.dataUpdatedWithParam += DataUpdatedWithParam;
		}

		public override void CancelUpdateHandler()
		{
			Singleton<GuildTreasureMode>.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;
		}

		private void DataUpdatedWithParam(object sender, int code, object param)
		{
			// Codes 1, 2 and 3 all trigger the same full refresh; any other code is ignored.
			if (code == 1)
			{ 
				UpdateInfo();
			}
			if (code == 3)
			{
				UpdateInfo();
			}
			if (code == 2)
			{
				UpdateInfo();
			}
		}

		float timer = 0;
		public override void Update()
		{
			// Remaining seconds are the model's m_time minus the server timestamp, clamped to zero
			// below.
			int count = (int)((long)Singleton<GuildTreasureMode>.Instance.m_time - ServerTime.Instance.Timestamp);
			if (count <= 0)
			{
				count = 0;
			}
			if (count > 0)
			{
				// While active, the countdown goes to lab_time; in any other state it goes to the
				// next-time label on the sign-up panel.
				if (m_state == 2)
				{
					lab_time.text = TimeUtil.GetTimeHhmmss(count);
				}
				else {
					lab_naxtTime.text = TimeUtil.GetTimeHhmmss(count);
				}
				
				
			}
			else
			{
				if (m_state == 2)
				{
					lab_time.text = LanguageManager.GetWord("GuildTreasureView_500");
				}
				else {
					lab_naxtTime.text = LanguageManager.GetWord("GuildTreasureView_600");
				}
			}

			// The timer adds up frame time, and every five seconds it resends 126_1 and starts
			// counting again from zero.
			timer += Time.deltaTime;
			if (timer >= 5)
			{
                Singleton<GuildTreasureControl>.Instance.Send_126_1();
				timer = 0;
			}
		}

		#endregion
	}

}
