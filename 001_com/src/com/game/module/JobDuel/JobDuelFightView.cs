/*
 * Drives the job-duel battle overlay: a countdown, the opponent's HP and MP bars, head icon, level
 * text, a score line and the win or loss effect. BattleView calls TryOpen, which opens it only on
 * a job-duel map, after handing it the shared top time label and hiding the exit button. While the
 * root object is inactive, Update retries filling in the opponent's details and then refreshes the
 * bars from the cached PlayerVo. MapMode events restart the countdown or fetch the opponent, and
 * JobDuelMode events deliver the score and the result. Closing the view turns game control back on
 * and drops the opponent.
 */
using com.game.module.effect;
using Com.Game.Utils;
using com.game.Public.Confirm;
using com.game.module.map;
using com.game.module.test;
using com.game.Public.Message;
using com.game.vo;
using Com.Game.Module.Manager;
using com.game.module.effect;
using com.game.module.main;
using com.game.module.SystemData;
using Com.Game.Module.Role;
using com.game.module.battle;
using com.game.ui;
using UnityEngine;
using com.game.module.copy;
using com.game;
using Proto;
using Com.Game.Module.Manager;

namespace com.game.module.JobDuel
{
	public class JobDuelFightView : BaseView<JobDuelFightView>,BattleViewNode
	{
		public JobDuelFightView()
		{
			
		}
		
		private UILabel remainTimeLabel;								//时间显示
		
		private UILabel vserHealthLabel;								//其他人血量显示
		private UILabel vserMagicLabel;								//其他人蓝量显示

		private UISlider vserSldHp;
		private UISlider vserSldMagic;		
		
		public override ViewLayer layerType
		{
			get { return ViewLayer.NoneLayer; }
		}
		
		/// <summary>
		/// Must run before OpenView, since the countdown writes into the label stored here.
		/// </summary>
		public void SetObjects (UILabel label, Button stop){
			remainTimeLabel=label;
			stop.SetActive(false);
		}

		private UISprite vserHeadSprite;						//玩家头像
		
		private UILabel vserName;

		private int pvHash;
		
		/// <summary>
		/// The head sprite is given the CommonIcon atlas and a 75x77 size here because
		/// UpdatePlayersInfo later sets only a sprite name within that atlas.
		/// </summary>
		protected override void Init()
		{
			pvHash = 0;
			vserHealthLabel 	= FindInChild<UILabel>("sld_hp/hp");
			vserMagicLabel 		= FindInChild<UILabel>("sld_mp/hp");
			
			vserSldHp 			= FindInChild<UISlider>("sld_hp");
			vserSldMagic 		= FindInChild<UISlider>("sld_mp");
			
			vserHeadSprite 		= FindInChild<UISprite>("icon_touxiang");
			noReborn			= FindChild ("noReborn");
			score				=FindInChild<UILabel>("score");
			vserHeadSprite.atlas = AtlasManager.Instance.GetAtlas("CommonIcon");
			vserHeadSprite.SetDimensions(75, 77);
		}

		private PlayerVo vsPlayerAttr;

		private GameObject noReborn;
		
		public override void RegisterUpdateHandler()
		{
			MapMode.Instance.dataUpdated+=UpdateLeftTimeHandler;
			JobDuelMode.Instance.dataUpdatedWithParam+=DataUpdatedWithParam;
		}

		private UILabel score;

		protected override void HandleAfterOpenView ()
		{
			base.HandleAfterOpenView ();
			
			// The root stays hidden until an opponent exists; the opponent is fetched only at the
			// end of this method, so the first InitPlayerInfo call may find none and leave showing
			// the view to Update.
			gameObject.SetActive(false);
			UpdateLeftTime();
			InitPlayerInfo();
			PkStartCountdownControl.SetGameControl (false);
			vsPlayerAttr = PlayerMgr.instance.getOnePlayer ();
		}
		
		public override void CancelUpdateHandler()
		{
			MapMode.Instance.dataUpdated -= UpdateLeftTimeHandler;
			JobDuelMode.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;
		}
		/// <summary>
		/// Code 10 carries a score message and code 11 carries a uint result, where 1 means a win.
		/// </summary>
		private void DataUpdatedWithParam(object sender, int code, object param)
		{
			if (code == 10) {

				JobDuelVsBattleScoreMsg_102_20 msg = (JobDuelVsBattleScoreMsg_102_20)param;
				Debug.Log ("msg.type:"+msg.type);
				Debug.Log ("my_score:" + msg.self);
				Debug.Log ("other_score:" + msg.other);
				// The score shows only for message types up to 3, for example "2:1" for self 2 and
				// other 1.
				score.SetActive (msg.type <= 3);
						score.text = msg.self + ":" + msg.other;
			} else if (code == 11) {

				uint result = (uint)param;
				ReciveChallengeResult (result);
				if (result == 1) {

					if (MeVo.instance.ChangedBody && com.game.AppMap.Instance.me.ChangeBodyPet!=null)
					{
						//判断是否是自己变身，如果是回城就变回来
						com.game.AppMap.Instance.me.ChangeBodyPet.Controller.trumpSkillController.DoMyChangeBody();
					}

				}
			} 
			
		}

		/// <summary>
		/// Plays UI effect 30002 for result 1 and 30009 for any other value, both at the origin.
		/// </summary>
		private void ReciveChallengeResult(uint result){
			//展示胜负结果
			if (result == 1) {//胜利
				EffectMgr.Instance.CreateUIEffect ("30002",Vector3.zero);
			} else {//失败
				EffectMgr.Instance.CreateUIEffect ("30009",Vector3.zero);
			}
		}

		protected override void HandleBeforeCloseView ()
		{
			base.HandleBeforeCloseView ();
			
			// Skips the reset when the view was never opened.
			if (!IsOpened)
				return;
			
			pvHash = 0;
			PkStartCountdownControl.SetGameControl (true);
			vsPlayerAttr = null;
		}

		private void InitPlayerInfo()
		{
			UpdateOtherInfo();
			UpdatePlayersInfo ();
		}

		private void UpdatePlayersInfo()
		{
			if (vsPlayerAttr == null) {
				return;
			}
			gameObject.SetActive (true);
			vserHeadSprite.atlas = AtlasManager.Instance.GetAtlas("CommonIcon");
			vserHeadSprite.spriteName = RoleMode.Instance.GetPlayerHeadSpriteName (vsPlayerAttr.job);
			var lv = VoUtils.GetLevelString((uint)vsPlayerAttr.Level, true);
			// The level string array puts index 1 in the "lv" label and index 0 in the "reborn"
			// label.
			noReborn.gameObject.FindInChild<UILabel>("lv").text = lv[1];
			noReborn.gameObject.FindInChild<UILabel>("reborn").text = lv[0];
		}
		
		private void UpdateOtherInfo()
		{
			UpdateVserInfo();
		}

		/// <summary>
		/// Code 2 restarts the countdown; code 40004 fetches the opponent only if none is cached
		/// yet.
		/// </summary>
		private void UpdateLeftTimeHandler(object sender, int code)
		{
			if (code == 2)
			{
				UpdateLeftTime();
			}else if(code == 40004){
				if(vsPlayerAttr == null){
					vsPlayerAttr = PlayerMgr.instance.getOnePlayer ();
				}
			}		   
		}

		public void UpdateLeftTime()
		{
			// An expiry of 999999 hides the time label, but the tick timer below is still
			// scheduled.
			if (MapMode.expire == 999999)
			{
				remainTimeLabel.gameObject.SetActive(false);
			}
			else
			{
				remainTimeLabel.gameObject.SetActive(true);
				SetLeftTimeValue();
			}
			
			// Cancels ticks that were already scheduled for this callback, so repeated code-2
			// events do not stack timers.
			vp_Timer.CancelAll("UpdatePvpduelFightViewLeftTime");
			int span = MapMode.EndTimestamp - ServerTime.Instance.Timestamp;
			// After a one-second delay, ticks once a second, once for each second left.
			vp_Timer.In(1, UpdatePvpduelFightViewLeftTime, span, 1);
		}

		private void UpdatePvpduelFightViewLeftTime()
		{
			SetLeftTimeValue();
		}

		private void SetLeftTimeValue()
		{
			// Clamps negative time to zero and formats it as mm:ss, for example 125 seconds gives
			// 02 and 05, shown as "02:05".
			int span = MapMode.EndTimestamp - ServerTime.Instance.Timestamp;
			if(span < 0) span = 0;
			int min = span / 60;
			string minText = (min < 10) ? "0" + min : min + string.Empty;
			int sec = span % 60;
			string secText = (sec < 10) ? "0" + sec : sec + string.Empty;
			remainTimeLabel.text = minText + ":" + secText;

			// isSend becomes true once the clock reaches zero.
			if (span <= 0) {
				isSend = true;
			} else {
				isSend = false;
			}
		}

		private uint remainTime;
		private bool isSend = false;
		
		public void UpdateVserInfo()
		{
			if(vsPlayerAttr == null){
				return;
			}
			UpdateVserHealth(vsPlayerAttr.CurHp, vsPlayerAttr.Hp);
			UpdateVserMagic((int)vsPlayerAttr.CurMp, (int)vsPlayerAttr.Mp);
		}
		
		public  void UpdateVserHealth(ulong curHp, ulong hp)
		{
			if (curHp < 0)
			{
				curHp = 0;
			}
			vserHealthLabel.text = curHp + "/" + hp;
			// The slider tweens over half a second to the current share of the maximum, for
			// example 300 of 1200 gives 0.25.
			TweenSlider.Begin(vserSldHp.gameObject, 0.5f, (float)curHp / hp);
		}
		
		public  void UpdateVserMagic(int curMp, int mp)
		{
			if (curMp < 0)
			{
				curMp = 0;
			}
			vserMagicLabel.text = curMp + "/" + mp;
			TweenSlider.Begin(vserSldMagic.gameObject, 0.5f, (float)curMp / mp);
		}
		
		/// <summary>
		/// Refreshes the bars every frame, and keeps trying to show the view while it is inactive.
		/// </summary>
		public override void Update()
		{
			base.Update();
			if(!gameObject.activeInHierarchy){
				UpdatePlayersInfo();
			}
			UpdateVserInfo();
		}
		
		public override void Clear()
		{
			vsPlayerAttr = null;
		}

		public bool TryOpen(BattleView battle)
		{
			if (MapParser.Instance.IsJobDuel)
			{
				battle.CloseTopView(false);
				SetObjects(battle._topTimeLabel2,MainTopRightView.Instance.btnExit);
				OpenView();
				return true;
			}
			// On other maps, only the score label is hidden.
			score.SetActive (false);
			return false;
		}
	}
}
