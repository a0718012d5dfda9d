/*
 * Shows the adventure duel's HUD: the opponent's health, magic, head icon and level, plus a
 * countdown to the map's end. TryOpen opens it only on a FAIRY_LAND map with subtype 7, borrowing
 * the battle view's timer label and the exit button from MainTopRightView. While the view is open,
 * it listens to MapMode updates to restart the countdown. Update polls AdventureMode.vsPlayerAttr
 * each frame and redraws the bars only when HP or MP differ from the last drawn values. When the
 * countdown reaches zero, it reports a failed challenge to AdventureControl once.
 */
using com.game.module.map;
using UnityEngine;
namespace Com.Game.Module.Adventure
{
    using Com.Game.Module.Copy;
    using Com.Game.Module.Manager;
    using Com.Game.Module.Role;
    using com.game.manager;
    using com.game.module.battle;
    using com.game.module.fight.vo;
    using com.game.module.main;
    using com.game.module.SystemData;
    using com.game.module.test;
    using com.game.Public.Message;
    using com.game.ui;
    using com.game.vo;
    using com.net;
    using com.net.interfaces;
    using Proto;

    public class AdventureFightView : BaseView<AdventureFightView>, BattleViewNode, IView
    {
        /// <summary>
        /// Last HP and MP values passed to the bars; Update compares against these to skip redraws.
        /// </summary>
        private ulong oldVsHp;
        private int oldVsMp;

        private Button _btnStop;
        private UILabel remainTimeLabel;
        private UILabel vserHealthLabel;
        private UILabel vserMagicLabel;

        private UISlider vserSldHp;
        private UISlider vserSldMagic;
        private UISprite vserHeadSprite;
        private UILabel vserName;
        private GameObject reborn;
        private GameObject noReborn;
        private uint remainTime;
        /// <summary>
        /// Keeps ChallengeFail from being sent more than once per expiry; it is reset whenever time
        /// is positive again.
        /// </summary>
        private bool isSend = false;

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }
        }

        /// <summary>
        /// Must be called before the countdown runs, since UpdateLeftTime writes to
        /// remainTimeLabel; TryOpen calls it before OpenView. The stop button is wired to
        /// MainTopRightView.StopGame.
        /// </summary>
        public void SetObjects(UILabel label, Button stop)
        {
            this.remainTimeLabel = label;
            this._btnStop = stop;
            this._btnStop.onClick = new UIWidgetContainer.VoidDelegate(Singleton<MainTopRightView>.Instance.StopGame);
        }

        protected override void Init()
        {
            this.vserHealthLabel = this.FindInChild<UILabel>("sld_hp/hp");
            this.vserMagicLabel = this.FindInChild<UILabel>("sld_mp/hp");

            this.vserSldHp = base.FindInChild<UISlider>("sld_hp");
            this.vserSldMagic = base.FindInChild<UISlider>("sld_mp");

            this.vserHeadSprite = base.FindInChild<UISprite>("icon_touxiang");

            this.reborn = FindChild("reborn");
            this.noReborn = FindChild("noReborn");

            // The atlas and size are set once here; UpdatePlayersInfo sets the atlas again before
            // it picks the sprite.
            this.vserHeadSprite.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            this.vserHeadSprite.SetDimensions(75, 77);
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<MapMode>.Instance.dataUpdated += new DataUpateHandler(UpdateLeftTimeHandler);
        }

        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();
            InitPlayerInfo();
            // After the player info is drawn, the duel's remaining time from AdventureMode is
            // handed to MapControl.
            Singleton<MapControl>.Instance.ChangeDungeonLeftTime(Singleton<AdventureMode>.Instance.RemainTime);
        }


        public override void CancelUpdateHandler()
        {
            Singleton<MapMode>.Instance.dataUpdated -= new DataUpateHandler(UpdateLeftTimeHandler);
        }

        protected override void HandleBeforeCloseView()
        {
            base.HandleBeforeCloseView();
            vp_Timer.CancelAll("UpdateTimeArena");
        }


        private void InitPlayerInfo()
        {
            UpdateOtherInfo();
            UpdatePlayersInfo();
        }

        private void UpdatePlayersInfo()
        {
            vserHeadSprite.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            vserHeadSprite.spriteName = Singleton<RoleMode>.Instance.GetPlayerHeadSpriteName(Singleton<AdventureMode>.Instance.vsPlayerAttr.job);
            // The string pair from GetLevelString is used as reborn text at index 0 and level at
            // index 1; both labels sit under the noReborn object.
            string[] rebonAndLv = VoUtils.GetLevelString((uint)Singleton<AdventureMode>.Instance.vsPlayerAttr.Level, true);
            NGUITools.FindInChild<UILabel>(noReborn.gameObject, "lv").text = rebonAndLv[1];
            NGUITools.FindInChild<UILabel>(noReborn.gameObject, "reborn").text = rebonAndLv[0];
        }

        private void UpdateOtherInfo()
        {
            UpdateVserInfo();
        }

        private void UpdateLeftTimeHandler(object sender, int code)
        {
            // Only update code 2 from MapMode restarts the countdown; other codes are ignored.
            if(code == 2)
            {
                UpdateLeftTime();
            }
        }

        public void UpdateLeftTime()
        { 
            // The label is hidden when expire is 999999, but the per-second timer below is still
            // scheduled.
            if(MapMode.expire == 999999)
            {
                remainTimeLabel.gameObject.SetActive(false);
            }
            else
            {
                remainTimeLabel.gameObject.SetActive(true);
                SetLeftTimeValue();
            }

            // Cancelling first keeps repeated updates from stacking several countdown timers.
            vp_Timer.CancelAll("UpdateAdventureFightViewLeftTime");
            int remainTime = MapMode.EndTimestamp - ServerTime.Instance.Timestamp;
            // The timer first fires after one second and repeats every second, remainTime times,
            // so it runs out around the map's end.
            vp_Timer.In(1f, UpdateAdventureFightViewLeftTime, remainTime, 1f, null);
        }

        private void UpdateAdventureFightViewLeftTime()
        {
            // Once the player is on a map whose subtype is not 7, the countdown cancels itself
            // instead of writing to the label.
            if (BaseDataMgr.instance.GetMapVo(MeVo.instance.mapId).subtype != 7)
            {
                vp_Timer.CancelAll("UpdateAdventureFightViewLeftTime");
                return;
            }
            SetLeftTimeValue();
        }

        private void SetLeftTimeValue()
        {
            // For example, 125 seconds left gives min 2, sec 5 and the text 02:05; a negative
            // difference is shown as 00:00.
            int time = MapMode.EndTimestamp - ServerTime.Instance.Timestamp;
            if(time < 0) { time = 0; }
            int min = time / 60;
            string minStr = min < 10 ? "0" + min : min + "";
            int sec = time % 60;
            string secStr = sec < 10 ? "0" + sec : sec + "";
            remainTimeLabel.text = minStr + ":" + secStr;
            // The failure report fires only on the first zero reading; later ticks at zero send
            // nothing.
            if(time <= 0)
            {
                if (!isSend)
                {
                    Singleton<AdventureControl>.Instance.ChallengeFail(0);
                }
                isSend = true;
            }
            else
            {
                isSend = false;
            }
        }
        

        public void UpdateVserInfo()
        {
            UpdateVserHealth(Singleton<AdventureMode>.Instance.vsPlayerAttr.CurHp, Singleton<AdventureMode>.Instance.vsPlayerAttr.Hp);
            UpdateVserMagic((int)Singleton<AdventureMode>.Instance.vsPlayerAttr.CurMp, (int)Singleton<AdventureMode>.Instance.vsPlayerAttr.Mp);
        }

        public void UpdateVserHealth(ulong curHp, ulong hp)
        {
            // The cached value is stored before any clamping, so Update compares against the raw
            // attribute.
            oldVsHp = curHp;
            if (curHp < 0)
            {
                curHp = 0;
            }

            vserHealthLabel.text = VoUtils.GetHpStringValue(curHp) + "/" + VoUtils.GetHpStringValue(hp);
            // The bar tweens over half a second to curHp/hp; for example, 500 of 2000 gives 0.25.
            TweenSlider.Begin(vserSldHp.gameObject, 0.5f, curHp / (float)hp);
        }

        public void UpdateVserMagic(int curMp, int mp)
        {
            oldVsMp = curMp;
            if (curMp < 0)
            {
                curMp = 0;
            }
            vserMagicLabel.text = curMp + "/" + mp;
            // curMp is cast to float before dividing, so the fraction is not truncated by integer
            // division.
            TweenSlider.Begin(vserSldMagic.gameObject, 0.5f, (float)curMp / mp);
        }

        public override void Update()
        {
            // True when either value differs from its cached copy; both bars are then redrawn
            // together.
            bool flag = Singleton<AdventureMode>.Instance.vsPlayerAttr.CurHp != oldVsHp || (ulong)Singleton<AdventureMode>.Instance.vsPlayerAttr.CurMp != (ulong)oldVsMp;

            if (flag)
            {
                UpdateVserInfo();
            }
        }
        
        public bool TryOpen(BattleView battle)
        {
            // Any other map returns false and the view stays closed. On a match, the top timer
            // view is closed and the exit button shown before the view opens.
            if (com.game.MapParser.Instance.MapVo.type == com.game.MapType.FAIRY_LAND && com.game.MapParser.Instance.MapVo.subtype == 7)
            {
                battle.CloseTopView(true);
                Singleton<MainTopRightView>.Instance.SetShowExit(true);
                SetObjects(battle._topTimeLabel2, Singleton<MainTopRightView>.Instance.btnExit);
                OpenView();
                return true;
            }
            return false;
        }
    }
}
