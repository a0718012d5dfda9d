/*
 * Drives the side panel shown during an experience dungeon battle: the wave number, the running
 * experience reward, star sprites, and percentage labels for inspiration damage, the experience
 * buff, the VIP bonus and the team bonus. Init looks up the widgets and loads one UI effect, which
 * is cloned onto the two purchase buttons; HandleAfterOpenView then resets the labels and requests
 * inspiration data. Later changes arrive through five model events that are attached in
 * RegisterUpdateHandler and detached in CancelUpdateHandler, and each handler writes only its own
 * label. TryOpen receives the battle view and opens the panel only on an experience dungeon map,
 * and UpdateInfo likewise ignores other maps.
 */
namespace Com.Game.Module.Copy
{
    using Assets.Scripts.com.game.module.DungeonEnter;
    using Assets.Scripts.com.game.module.VIP;
    using Com.Game.Module.Buff;
    using com.game;
    using com.game.consts;
    using com.game.manager;
    using com.game.module.battle;
    using com.game.module.effect;
    using com.game.module.GoodsUseView;
    using com.game.module.main;
    using com.game.module.map;
    using com.game.module.Team;
    using com.game.module.test;
    using DataUpateHandlerWithParam = com.game.module.test.DataUpateHandlerWithParam;
    using com.game.Public.Message;
    using com.game.vo;
    using System;
    using System.Collections.Generic;
    using UnityEngine;
    using XLua;

    [Hotfix]
    public class ExpCopyBattleView : BaseView<ExpCopyBattleView>, BattleViewNode
    {
        /// <summary>
        /// Filled by Init in the order stars/1 then stars/2, so index 0 is stars/1; ClearData
        /// expects exactly these two entries.
        /// </summary>
        private List<UISprite> sprStars;
        private UISlider sli_wave;
        private UILabel lab_wave;
        private UILabel lab_wipe;
        private UILabel lab_exp;
        private UILabel lab_num;
        private UILabel lab_guwu;
        private UILabel lab_expadd;
        private UILabel lab_vipExpAdd;
        private UILabel lab_teamExpAdd;
        private UISprite spr_gx;
        private Button btnLeft;
        private Button btn_guwu;
        private Button btn_expadd;
        private GameObject container;
        private GameObject mainContainer;
        private GameObject wave;
        /// <summary>
        /// Passed by reference to FunctionMenuSwitch from the left button, which may rewrite it;
        /// starts true.
        /// </summary>
        private bool isOpen;
        /// <summary>
        /// Holds the last inspiration data received with code 40005. It is null until the first
        /// reply and is handed over as is to the goods-use view when the inspiration button is
        /// clicked.
        /// </summary>
        private GuWuVO vo;
        private GameObject guwutips;
        private GameObject exptips;
        private GameObject effectGuwu;
        private GameObject effectExp;
        private int threeStar;
        private int twoStar;

        public ExpCopyBattleView()
        {
            this.sprStars = new List<UISprite>();
            this.isOpen = true;
        }

        /// <summary>
        /// Puts the wave, reward and star widgets back to their starting look: slider empty, wave
        /// "1", reward "X0", wipe label red, wipe sprite "x" and both stars "star02". It indexes
        /// sprStars[0] and [1], so Init must already have filled the list.
        /// </summary>
        private void ClearData()
        {
            this.sli_wave.value = 0f;
            this.lab_num.text = "1";
            this.lab_exp.text = "X0";
            this.lab_wave.text = string.Empty;
            this.lab_wipe.color = ColorConst.red;
            this.spr_gx.spriteName = "x";
            this.sprStars[0].spriteName = "star02";
            this.sprStars[1].spriteName = "star02";
        }

        public override void CancelUpdateHandler()
        {
            // Each removal pairs with one subscription in RegisterUpdateHandler. A new delegate
            // over the same method and instance compares equal, so it detaches the earlier one. A
            // handler added to only one of the two methods stays attached after close.
            DailyDungeonMode.Instance.dataUpdatedWithParam -= new DataUpateHandlerWithParam(this.DataUpdatedWithParam);
            MapMode.Instance.dataUpdatedWithParam -= new DataUpateHandlerWithParam(this.DataHandlerParm);
            BuffMode.Instance.dataUpdated -= new DataUpateHandler(this.DataUpdated);
            VIPModel.Instance.dataUpdated -= new DataUpateHandler(this.DataUpdatedHander);
            TeamMode.Instance.dataUpdatedWithParam -= new DataUpateHandlerWithParam(this.DataUpdatedWithParamTeam);
        }

        /// <summary>
        /// Handles map events and uses only code 40005, which carries a GuWuVO. The hurtAdd values
        /// of all entries are summed as unsigned hundredths of a percent: entries of 500 and 350
        /// give 850, shown as "8%" because the division by 100 truncates.
        /// </summary>
        private void DataHandlerParm(object sender, int code, object param)
        {
            if (code == 40005)
            {
                this.vo = param as GuWuVO;
                uint hurtAdd = 0;
                for (int i = 0; i < this.vo.list.Count; i++)
                {
                    hurtAdd += this.vo.list[i].hurtAdd;
                }
                // An empty or all-zero list resets the map's stored bonus to zero, so the next
                // gain message is measured from zero.
                if (hurtAdd == 0)
                {
                    MapMode.Instance.hurtAdd = 0;
                }
                // On an update, the message shows the gain over the value MapMode holds: a sum of
                // 850 with 500 stored gives (850-500)/100 = 3. This class only ever sets the
                // stored value to zero.
                if (this.vo.isUpdate)
                {
                    MessageManager.Show(string.Format(LanguageManager.GetWord("GoodsUseView_300"), (hurtAdd - MapMode.Instance.hurtAdd) / 100u), MessageManager.ShowType.NORMAL);
                }
                this.lab_guwu.text = hurtAdd / 100u + "%";
            }
        }

        /// <summary>
        /// Rebuilds the exp-buff label whenever the player's buffs change; other BuffMode codes are
        /// ignored.
        /// </summary>
        public override void DataUpdated(object sender, int code)
        {
            if (code == BuffMode.Instance.UPDATE_ME_BUFF)
            {
                this.UpdateBuffList();
            }
        }

        /// <summary>
        /// On VIP code 1, reads the growth entry for the player's VIP level and id 13, parses its
        /// text as a float and shows the part above 10000 as a percent: "11500" gives
        /// (11500-10000)/100 = 15, shown as "15%". Text that is not a number makes float.Parse
        /// throw.
        /// </summary>
        private void DataUpdatedHander(object sender, int code)
        {
            if (code == 1)
            {
                this.lab_vipExpAdd.text = ((float.Parse(BaseDataMgr.instance.GetGrowFreeTime(MeVo.instance.vip, 13).value) - 10000f) / 100f) + "%";
            }
        }

        /// <summary>
        /// Accepts only code 1, and only when it comes from the DailyDungeonMode singleton itself;
        /// the param is cast with as, so any other type arrives as null.
        /// </summary>
        private void DataUpdatedWithParam(object sender, int code, object param)
        {
            if ((sender == DailyDungeonMode.Instance) && (code == 1))
            {
                this.updateDailyDungeonInfo(param as DailyDungeonProcessVo);
            }
        }

        /// <summary>
        /// On team code 4, picks the team bonus text from the member count, but only when the team
        /// is on the current map. Counts of 2, 3 and 4 have their own words. One member, more than
        /// four, no team or another map all fall back to ExpCopyBattleView_300. HandleAfterOpenView
        /// repeats this mapping, so the two must change together.
        /// </summary>
        private void DataUpdatedWithParamTeam(object sender, int code, object param)
        {
            if (code == 4)
            {
                PCustomDataType.PTeam team = (PCustomDataType.PTeam) param;
                if ((team != null) && (team.mapId == MapParser.Instance.MapId))
                {
                    switch (team.list.Count)
                    {
                        case 2:
                            this.lab_teamExpAdd.text = LanguageManager.GetWord("ExpCopyBattleView_400");
                            return;

                        case 3:
                            this.lab_teamExpAdd.text = LanguageManager.GetWord("ExpCopyBattleView_500");
                            return;

                        case 4:
                            this.lab_teamExpAdd.text = LanguageManager.GetWord("ExpCopyBattleView_600");
                            return;
                    }
                    this.lab_teamExpAdd.text = LanguageManager.GetWord("ExpCopyBattleView_300");
                }
                else
                {
                    this.lab_teamExpAdd.text = LanguageManager.GetWord("ExpCopyBattleView_300");
                }
            }
        }

        /// <summary>
        /// Runs once the effect loaded in Init is ready. The effect is cloned twice, one copy per
        /// purchase button, and the loaded source is then cleared through its EffectControler. Each
        /// clone is parented under its button and reset to zero position, unit scale and no
        /// rotation, so it sits on the button's origin whatever its earlier transform.
        /// </summary>
        private void EffectCallBack(GameObject obj)
        {
            this.effectGuwu = UnityEngine.Object.Instantiate<GameObject>(obj);
            this.effectExp = UnityEngine.Object.Instantiate<GameObject>(obj);
            obj.GetComponent<EffectControler>().Clear(true);
            this.effectGuwu.transform.parent = this.btn_guwu.transform;
            this.effectGuwu.transform.localPosition = Vector3.zero;
            this.effectGuwu.transform.localScale = Vector3.one;
            this.effectGuwu.transform.localEulerAngles = Vector3.zero;
            this.effectExp.transform.parent = this.btn_expadd.transform;
            this.effectExp.transform.localPosition = Vector3.zero;
            this.effectExp.transform.localScale = Vector3.one;
            this.effectExp.transform.localEulerAngles = Vector3.zero;
        }

        /// <summary>
        /// Button effects and the buff tip are shown again on every open. The exp label shows the
        /// global exp buff; the inspiration label shows "0%" only until the buff-info reply arrives
        /// through DataHandlerParm and overwrites it.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            // The tip and the effects are enabled again because the button handlers hide them when
            // clicked; an effect that has not finished loading is skipped.
            this.guwutips.SetActive(true);
            if (this.effectGuwu != null)
            {
                this.effectGuwu.SetActive(true);
            }
            if (this.effectExp != null)
            {
                this.effectExp.SetActive(true);
            }
            this.UpdateBuffList();
            MapControl.Instance.RequestGuWuInfo(MapParser.Instance.MapVo.id);
            this.lab_guwu.text = "0%";
            // Applies the same count-to-text rule as DataUpdatedWithParamTeam, using the team
            // already known when the panel opens.
            if ((TeamMode.Instance.MyTeamInfo != null) && (TeamMode.Instance.MyTeamInfo.mapId == MapParser.Instance.MapId))
            {
                switch (TeamMode.Instance.MyTeamInfo.list.Count)
                {
                    case 2:
                        this.lab_teamExpAdd.text = LanguageManager.GetWord("ExpCopyBattleView_400");
                        break;

                    case 3:
                        this.lab_teamExpAdd.text = LanguageManager.GetWord("ExpCopyBattleView_500");
                        break;

                    case 4:
                        this.lab_teamExpAdd.text = LanguageManager.GetWord("ExpCopyBattleView_600");
                        break;

                    default:
                        this.lab_teamExpAdd.text = LanguageManager.GetWord("ExpCopyBattleView_300");
                        break;
                }
            }
            else
            {
                this.lab_teamExpAdd.text = LanguageManager.GetWord("ExpCopyBattleView_300");
            }
            // Uses the same formula as DataUpdatedHander, so the VIP bonus shows before any VIP
            // event arrives.
            this.lab_vipExpAdd.text = ((float.Parse(BaseDataMgr.instance.GetGrowFreeTime(MeVo.instance.vip, 13).value) - 10000f) / 100f) + "%";
            this.lab_wave.text = string.Empty;
            // The panel is hidden and cleared here; TryOpen makes the object visible again after
            // its OpenView call.
            base.gameObject.SetActive(false);
            this.ClearData();
            // twoStar depends only on the map id: 97001 gives 8, 97002 gives 10 and any other map
            // gives 15. Setting it on each open keeps it matched to the map just entered.
            if (MapParser.Instance.MapId == 97001)
            {
                this.twoStar = 8;
            }
            else if (MapParser.Instance.MapId == 97002)
            {
                this.twoStar = 10;
            }
            else
            {
                this.twoStar = 15;
            }
        }

        /// <summary>
        /// Looks up every widget under the view's root by path, wires the three buttons and starts
        /// loading the shared button effect. The widget fields stay null until this runs.
        /// </summary>
        protected override void Init()
        {
            int max = 1;
            this.mainContainer = base.FindChild("container");
            this.btnLeft = base.FindInChild<Button>("container/btnLeft");
            this.btnLeft.onClick = delegate (GameObject o) {
                base.FunctionMenuSwitch(this.container, ref this.isOpen, this.btnLeft);
            };
            this.container = base.FindChild("container/container");
            // max takes the values 1 and 2, so sprStars gets stars/1 and stars/2 at indexes 0 and
            // 1.
            while (max < 3)
            {
                this.sprStars.Add(base.FindInChild<UISprite>("container/container/stars/" + max));
                max += 1;
            }
            this.lab_wave = base.FindInChild<UILabel>("container/container/time");
            this.lab_wave.text = string.Empty;
            this.lab_wipe = base.FindInChild<UILabel>("container/container/wipe/label");
            this.lab_exp = base.FindInChild<UILabel>("container/container/award/icon/money");
            this.spr_gx = base.FindInChild<UISprite>("container/container/wipe");
            this.sli_wave = base.FindInChild<UISlider>("container/container/wave/slider");
            this.lab_num = base.FindInChild<UILabel>("container/container/wave/label");
            base.FindInChild<UISprite>("container/container/award/icon").SetItemIcon(900000);
            this.lab_guwu = base.FindInChild<UILabel>("container/container/guwu/label");
            this.lab_expadd = base.FindInChild<UILabel>("container/container/expadd/label");
            this.lab_teamExpAdd = base.FindInChild<UILabel>("container/container/teamExpAdd/label");
            this.lab_vipExpAdd = base.FindInChild<UILabel>("container/container/VipExpAdd/label");
            this.btn_guwu = base.FindInChild<Button>("button/btnguwu");
            // Hides this button's effect and tip, then opens the goods-use view with the latest
            // inspiration data under the ExpCopyGuWu key. vo may still be null if no reply has
            // arrived.
            this.btn_guwu.onClick = delegate (GameObject o) {
                if (this.effectGuwu != null)
                {
                    this.effectGuwu.SetActive(false);
                }
                this.guwutips.SetActive(false);
                Singleton<GoodsUseView1>.Instance.OpenView(this.vo, "ExpCopyGuWu");
            };
            this.btn_expadd = base.FindInChild<Button>("button/btnexp");
            // Does the same for the experience button, but opens the goods-use view with no
            // arguments.
            this.btn_expadd.onClick = delegate (GameObject o) {
                if (this.effectExp != null)
                {
                    this.effectExp.SetActive(false);
                }
                this.exptips.SetActive(false);
                Singleton<GoodsUseView1>.Instance.OpenView();
            };
            this.guwutips = base.FindChild("button/guwutips");
            this.exptips = base.FindChild("button/exptips");
            // The effect arrives later through EffectCallBack, possibly after the view has opened,
            // which is why the open and click code checks the effect fields for null.
            EffectMgr.Instance.CreateUIEffect("30060", Vector3.zero, null, true, new Effect.EffectCreateCallback(this.EffectCallBack), false, false, false);
        }

        /// <summary>
        /// Pops a widget: the scale is forced to 1, tweened toward 1.5 over 0.2 seconds, and then
        /// snapped back to 1 by a timer after 0.3 seconds rather than tweened down. Setting the
        /// scale to 1 first makes a repeated call start from normal size.
        /// </summary>
        private void PlayTween(GameObject go)
        {
            go.transform.localScale = Vector3.one;
            TweenScale.Begin(go, 0.2f, new Vector3(1.5f, 1.5f));
            vp_Timer.In(0.3f, delegate {
                go.transform.localScale = Vector3.one;
            }, null);
        }

        public override void RegisterUpdateHandler()
        {
            DailyDungeonMode.Instance.dataUpdatedWithParam += new DataUpateHandlerWithParam(this.DataUpdatedWithParam);
            MapMode.Instance.dataUpdatedWithParam += new DataUpateHandlerWithParam(this.DataHandlerParm);
            BuffMode.Instance.dataUpdated += new DataUpateHandler(this.DataUpdated);
            VIPModel.Instance.dataUpdated += new DataUpateHandler(this.DataUpdatedHander);
            TeamMode.Instance.dataUpdatedWithParam += new DataUpateHandlerWithParam(this.DataUpdatedWithParamTeam);
        }

        /// <summary>
        /// Slides the main container along x over 0.5 seconds, from -250 to 0 when showing and from
        /// 0 to -250 when hiding, keeping its current y and z.
        /// </summary>
        public void SetActive(bool active)
        {
            if (active)
            {
                Vector3 localPosition = this.mainContainer.transform.localPosition;
                TweenUtils.AddTweenPositionComponent(this.mainContainer, new Vector3(-250f, localPosition.y, localPosition.z), new Vector3(0f, localPosition.y, localPosition.z), 0.5f, true);
            }
            else
            {
                Vector3 vector2 = this.mainContainer.transform.localPosition;
                TweenUtils.AddTweenPositionComponent(this.mainContainer, new Vector3(0f, vector2.y, vector2.z), new Vector3(-250f, vector2.y, vector2.z), 0.5f, true);
            }
        }

        /// <summary>
        /// On an experience dungeon map, closes the battle view's top view, shows the exit button,
        /// opens and activates this panel, and returns true. On any other map it returns false and
        /// changes nothing.
        /// </summary>
        public bool TryOpen(BattleView battle)
        {
            if (MapParser.Instance.IsExpCopy)
            {
                battle.CloseTopView(false);
                Singleton<MainTopRightView>.Instance.SetShowExit(true);
                base.OpenView();
                base.gameObject.SetActive(true);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Shows the running reward as "X" plus num, for example 1200 as "X1200", and pops the
        /// label; calls off experience dungeon maps are ignored.
        /// </summary>
        public void UpdateInfo(int num)
        {
            if (MapParser.Instance.IsExpCopy)
            {
                this.lab_exp.text = "X" + num;
                this.PlayTween(this.lab_exp.gameObject);
            }
        }

        /// <summary>
        /// Looks only among global buffs for id 400100. Level 2 shows "100%", any other level shows
        /// "50%", and the tip is hidden. Without that buff the label reads "0%" and the tip is
        /// shown.
        /// </summary>
        private void UpdateBuffList()
        {
            List<BuffData> list = MeVo.instance.FindtBuffAll(delegate (BuffData e) {
                return VoUtils.IsGlobalBuff(e.pBuff);
            });
            BuffData data = list.Find(o => o.id == 400100);
            if (data != null)
            {
                if (data.buffVo.lvl == 2)
                {
                    this.lab_expadd.text = "100%";
                }
                else
                {
                    this.lab_expadd.text = "50%";
                }
                this.exptips.SetActive(false);
            }
            else
            {
                this.lab_expadd.text = "0%";
                this.exptips.SetActive(true);
            }
        }

        /// <summary>
        /// Applies dungeon progress only for type 14, writing the reward as "X" plus rewardValue
        /// and the current wave number.
        /// </summary>
        private void updateDailyDungeonInfo(DailyDungeonProcessVo vo)
        {
            if (vo.type == 14)
            {
                this.lab_exp.text = "X" + vo.rewardValue.ToString();
                this.lab_num.text = vo.wave.ToString();
            }
        }

        /// <summary>
        /// Returns NoneLayer for every instance.
        /// </summary>
        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }
        }
    }
}
