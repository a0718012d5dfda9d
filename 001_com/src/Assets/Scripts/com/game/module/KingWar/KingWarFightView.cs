/*
 * Shows the match countdown and the opponent's head icon, level, HP and MP during a King War
 * ranked fight. TryOpen opens the view only on ranked maps, after SetObjects has handed over the
 * battle time label and hidden the exit button. After opening, the root object stays inactive
 * until an opponent PlayerVo is taken from PlayerMgr. Update keeps retrying that while the view is
 * inactive and refreshes the bars every frame. Map data events either restart the countdown or
 * fetch a missing opponent.
 */
using UnityEngine;

namespace Assets.Scripts.com.game.module.KingWar
{
	using global::com.game;
	using global::com.game.module.battle;
	using global::com.game.module.map;
	using global::com.game.module.main;
	using global::com.game.module.test;
	using global::com.game.ui;
	using global::com.game.vo;
	using Com.Game.Module.Copy;
	using Com.Game.Module.Manager;
	using Com.Game.Module.Role;
	using Proto;

	public class KingWarFightView : BaseView<KingWarFightView>, BattleViewNode, IView
	{
		private UILabel remainTimeLabel;
		private UILabel vserHealthLabel;
		private UILabel vserMagicLabel;
		private UISlider vserSldHp;
		private UISlider vserSldMagic;
		private UISprite vserHeadSprite;
		private UILabel vserName;

		private int pvHash;
		private PlayerVo vsPlayerAttr;
		private GameObject reborn, noReborn;

		private uint remainTime;
		private bool isSend;

		public KingWarFightView()
		{
		}

		public override ViewLayer layerType
		{
			get
			{
				return ViewLayer.NoneLayer;
			}
		}

		/// <summary>
		/// Must run before OpenView, because UpdateLeftTime reads remainTimeLabel as soon as the
		/// view opens.
		/// </summary>
		public void SetObjects(UILabel label, Button stop)
		{
			this.remainTimeLabel = label;
			stop.SetActive(false);
		}

		protected override void Init()
		{
			this.pvHash = 0;
			this.vserHealthLabel = this.FindInChild<UILabel>("sld_hp/hp");
			this.vserMagicLabel = this.FindInChild<UILabel>("sld_mp/hp");
			this.vserSldHp = this.FindInChild<UISlider>("sld_hp");
			this.vserSldMagic = this.FindInChild<UISlider>("sld_mp");
			this.vserHeadSprite = this.FindInChild<UISprite>("icon_touxiang");
			this.reborn = this.FindChild("reborn");
			this.noReborn = this.FindChild("noReborn");
			// The atlas and a fixed 75x77 size are set once here. UpdatePlayersInfo sets the atlas
			// again before changing the sprite name.
			this.vserHeadSprite.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
			this.vserHeadSprite.SetDimensions(75, 77);
		}

		public override void RegisterUpdateHandler()
		{
			Singleton<MapMode>.Instance.dataUpdated += new DataUpateHandler(this.UpdateLeftTimeHandler);
		}

		protected override void HandleAfterOpenView()
		{
			base.HandleAfterOpenView();
			// The view is hidden here and only shown again by UpdatePlayersInfo once an opponent
			// exists.
			gameObject.SetActive(false);
			this.UpdateLeftTime();
			// InitPlayerInfo runs before vsPlayerAttr is assigned below, so it does nothing when
			// the field was cleared on the last close. Update then fills in the panel on a later
			// frame.
			InitPlayerInfo();
			if (Singleton<KingWarMode>.Instance.NeedWaiting)
				PkStartCountdownControl.SetGameControl(false);

			this.vsPlayerAttr = PlayerMgr.instance.getOnePlayer();

		}

		public override void CancelUpdateHandler()
		{
			Singleton<MapMode>.Instance.dataUpdated -= new DataUpateHandler(this.UpdateLeftTimeHandler);
		}

		protected override void HandleBeforeCloseView()
		{
			base.HandleBeforeCloseView();

			// The early return skips the reset when the view never opened, so game control and
			// NeedWaiting keep their values.
			if (!this.IsOpened) return;
			this.pvHash = 0;

			PkStartCountdownControl.SetGameControl(true);
			Singleton<KingWarMode>.Instance.NeedWaiting = false;
			this.vsPlayerAttr = null;
		}

		#region UpdateInfo

		private void InitPlayerInfo()
		{
			#region 对手
			UpdateOtherInfo();
			#endregion

			this.UpdatePlayersInfo();
		}

		private void UpdatePlayersInfo()
		{
			if (vsPlayerAttr == null)
				return;
			gameObject.SetActive(true);
			vserHeadSprite.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
			vserHeadSprite.spriteName = Singleton<RoleMode>.Instance.GetPlayerHeadSpriteName(vsPlayerAttr.job);
			// Index 0 of the returned array goes to the "reborn" label and index 1 to the "lv"
			// label.
			string[] job = VoUtils.GetLevelString((uint)vsPlayerAttr.Level, true);

			noReborn.gameObject.FindInChild< UILabel>("lv").text = job[1];
			noReborn.gameObject.FindInChild<UILabel>("reborn").text = job[0];

		}

		private void UpdateOtherInfo()
		{
			UpdateVserInfo();
		}

		/// <summary>
		/// Code 2 restarts the countdown. Code 40004 only fetches the opponent if none is held yet,
		/// and leaves an existing one in place.
		/// </summary>
		private void UpdateLeftTimeHandler(object sender, int code)
		{
			if (code == 2)
			{
				this.UpdateLeftTime();
				return;
			}
			if (code == 40004)
			{
				if (vsPlayerAttr == null)
				{
					vsPlayerAttr = PlayerMgr.instance.getOnePlayer();
				}
			}
		}

		public void UpdateLeftTime()
		{
			// As the inline note says, 999999 means no expiry is set, so the label is hidden. The
			// repeating timer below is still scheduled.
			if (MapMode.expire == 999999) // not set expire
				this.remainTimeLabel.gameObject.SetActive(false);
			else
			{
				this.remainTimeLabel.gameObject.SetActive(true);
				this.SetLeftTimeValue();
			}
			// Cancels earlier timers by the callback's method name, so calling this again does not
			// stack several per-second updates.
			vp_Timer.CancelAll("UpdatePvpduelFightViewLeftTime");
			int durationTime = MapMode.EndTimestamp - global::com.game.module.SystemData.ServerTime.Instance.Timestamp;
			// Fires every second, starting after one second, for as many repeats as there are
			// seconds left until EndTimestamp.
			vp_Timer.In(1f, new vp_Timer.Callback(this.UpdatePvpduelFightViewLeftTime),
				durationTime,
				1f,
				null);
		}

		private void UpdatePvpduelFightViewLeftTime()
		{
			this.SetLeftTimeValue();
		}

		private void SetLeftTimeValue()
		{
			// Seconds left, clamped at zero. For example, 125 gives 2 minutes and 5 seconds, shown
			// as "02:05". A past end time shows "00:00".
			int num = MapMode.EndTimestamp - global::com.game.module.SystemData.ServerTime.Instance.Timestamp;
			if (num < 0)
			{
				num = 0;
			}
			int num2 = num / 60;
			string str = (num2 < 10) ? ("0" + num2) : (num2 + "");
			int num3 = num % 60;
			string str2 = (num3 < 10) ? ("0" + num3) : (num3 + "");
			remainTimeLabel.text = str + ":" + str2;
			// isSend becomes true only once the remaining time has reached zero.
			if (num <= 0)
			{
				this.isSend = true;
			}
			else
			{
				this.isSend = false;
			}
		}

		public void UpdateVserInfo()
		{
			if (this.vsPlayerAttr == null) return;
			this.UpdateVserHealth(this.vsPlayerAttr.CurHp, this.vsPlayerAttr.Hp);
			this.UpdateVserMagic((int)this.vsPlayerAttr.CurMp, (int)this.vsPlayerAttr.Mp);
		}

		public void UpdateVserHealth(ulong curHp, ulong hp)
		{
			if (curHp < 0) curHp = 0;
			this.vserHealthLabel.text = VoUtils.GetHpStringValue(curHp) + "/" + VoUtils.GetHpStringValue(hp);
			// The bar tweens over 0.5 s toward the current/max ratio. For example, 300 of 1200
			// gives 0.25.
			TweenSlider.Begin(this.vserSldHp.gameObject, 0.5f, curHp / (float)hp, UITweener.Style.Once);
		}
		public void UpdateVserMagic(int curMp, int mp)
		{
			if (curMp < 0) curMp = 0;
			this.vserMagicLabel.text = curMp + "/" + mp;
			TweenSlider.Begin(this.vserSldMagic.gameObject, 0.5f, curMp / (float)mp, UITweener.Style.Once);
		}
		#endregion

		public override void Update()
		{
			base.Update();
			// While the opponent is still missing, the view stays inactive, so this retries every
			// frame until UpdatePlayersInfo can activate it.
			if (!gameObject.activeInHierarchy)
			{
				UpdatePlayersInfo();
			}
			UpdateVserInfo();
		}

		public override void Clear()
		{
			this.vsPlayerAttr = null;
		}

		public bool TryOpen(BattleView battle)
		{
			// On ranked maps this view replaces the normal top view and returns true. Otherwise it
			// leaves the battle view unchanged.
			if (MapParser.Instance.IsKingWarRank)
			{
				battle.CloseTopView(false);
				Singleton<MainTopRightView>.Instance.SetShowExit(true);
				this.SetObjects(battle._topTimeLabel2, Singleton<MainTopRightView>.Instance.btnExit);
				OpenView();
				return true;
			}
			return false;
		}
	}
}
