/*
 * Drives a guild boss-fight panel with a "ready" section and a "start" section. Init looks up the
 * widgets once, wires the buttons to GuildSlayControl requests, builds the boss model and loads
 * three hit effects asynchronously. Server results arrive through GuildSlayMode's
 * dataUpdatedWithParam event, and DataUpdatedWithParam splits them by code to refresh boss HP,
 * battle bonuses, attack rounds, the countdown and the floating hurt number. Fields such as
 * battleInfo, damagenum and effects carry state between these updates, so a later code reads what
 * an earlier one stored. RegisterUpdateHandler and CancelUpdateHandler must stay paired, and
 * HandleBeforeCloseView cancels the two named timers so no timer callback runs after the panel
 * closes.
 */
using System;
using System.Collections.Generic;
using Com.Game.Module.Guild;
using Com.Game.Module.Manager;
using Com.Game.Module.Waiting;
using com.game.consts;
using com.game.data;
using com.game.Public.Confirm;
using com.game.Public.Hud;
using com.game.Public.Rules;
using com.game.utils;
using com.game.vo;
using Proto;
using UnityEngine;
using com.game.manager;
using com.game.module.SystemData;
using com.game.module.test;
using com.u3d.bases.display;
using com.u3d.bases.display.character;

namespace com.game.module.GuildSlay
{
    class GuildSlayFightView : BaseView<GuildSlayFightView>
    {
        GameObject ready;
        GameObject start;

        Button btn_start;
        Button btn_stren;
        Button btn_att;
        UILabel labStren;
        UISprite iconMoney;

        UILabel labCount;
        UILabel labTime;
        UILabel labAllDamage;

        UILabel labName;
        UILabel labHp;
        UISlider sliderHp;

        UILabel labHp1;
        UISlider sliderHp1;

        UILabel labDamage;
        UILabel labHurt;
        UISlider sliderDamage;

        GameObject modelBg;

        MonsterDisplay MonModel;

        UISprite lv;
        UILabel attCount;
        UIWidgetContainer btnAddCount;
        TweenPosition twHurt;

        GuildSlayBattleInfoMsg_98_6 battleInfo;

        GuildSlaySkillLogic skillLogic;

        GameObject[] effects;

        bool isStren;

        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }

        private UILabel lab_damageAdd;
        private UILabel lab_mojing;
        private UILabel lab_tips;
        UISprite mojing;
        private UISprite diamIcon;

        /// <summary>
        /// Read when code 5 arrives, to decide whether battle data with map entries should run
        /// ChangeStart straight away.
        /// </summary>
        bool init = true;
        string[] lvst = new string[] { "S", "A", "B", "C", "D" };
        public GuildSlayFightView()
        {
        }

        protected override void Init()
        {
            // All three tip icons share the SkillIcon atlas, which is assigned in one chained
            // statement before their sprite names are set.
            var Floor = FindInChild<UISprite>("start/tips/1");
            var Stage = FindInChild<UISprite>("start/tips/2");
            var rebirthDiam = FindInChild<UISprite>("start/tips/3");
            rebirthDiam.atlas = Floor.atlas = Stage.atlas = AtlasManager.Instance.GetAtlas("SkillIcon");
            Floor.spriteName = "105";
            Stage.spriteName = "103";
            rebirthDiam.spriteName = "101";
            init = true;
            diamIcon = FindInChild<UISprite>("start/btn_att/icon");
            NGUITools.SetActive(diamIcon, false);
            // Price record 4797 supplies the money type for the attack button's currency icon. The
            // icon stays hidden until code 2 reports zero remaining rounds.
            SysPriceVo vo = BaseDataMgr.instance.GetDataById<SysPriceVo>(4797);
            diamIcon.spriteName = StoreShopConst.getMoneyIconByMoneyType((StoreShopConst.MoneyType)vo.money);
            lab_tips = FindInChild<UILabel>("start/tips");
            lab_mojing = FindInChild<UILabel>("start/reward");
            mojing = FindInChild<UISprite>("start/reward/Sprite");

            mojing.atlas = AtlasManager.Instance.GetAtlas("CommonIcon");



            // The player's guild level is used directly as the reward record id. When no record
            // matches, the tip text and the reward sprite keep their authored values.
            SysGuildSlayRewardVo sysGuildSlayRewardVo = BaseDataMgr.instance.GetDataById<SysGuildSlayRewardVo>((uint)Singleton<GuildMode>.Instance.GetGuildItem(MeVo.instance.guildId).info.lvl);
            if (sysGuildSlayRewardVo != null)
            {
                lab_tips.text = string.Format(LanguageManager.GetWord("GuildSlayFightView_900"),
                Singleton<GuildMode>.Instance.GetGuildItem(MeVo.instance.guildId).info.lvl, sysGuildSlayRewardVo.goods[1]);
                // reward[0][1] becomes a sprite name by string concatenation, so the icon only
                // shows if that number matches a sprite in the CommonIcon atlas.
                mojing.spriteName = sysGuildSlayRewardVo.reward[0][1] + "";
            }

            lab_damageAdd = FindInChild<UILabel>("start/bg/bg/title");

            FindInChild<Button>("start/btn_reward").onClick = (GameObject o) =>
            {
                Singleton<GuildSlayControl>.Instance.GetReward();
            };
            FindInChild<UIWidgetContainer>("rule").onClick = (o) =>
            {
                RulesView.instance.ShowWindow(241, null);
            };

            // The ready section is hidden here, so only start is visible after Init; ShowBottom
            // later receives ready's activeSelf.
            ready = FindChild("ready");
            ready.SetActive(false);
            start = FindChild("start");

            labCount = FindInChild<UILabel>("ready/count");
            labTime = FindInChild<UILabel>("start/countdown");
            labName = FindInChild<UILabel>("start/name");

            btnAddCount = FindInChild<UIWidgetContainer>("ready/addCount");
            btnAddCount.onClick = OnAdd;

            btn_start = FindInChild<Button>("ready/btn_start");
            btn_start.onClick = OnStart;

            sliderHp = FindInChild<UISlider>("ready/hp");
            labHp = FindInChild<UILabel>("ready/hp/value");

            modelBg = FindChild("start/mode");

            labAllDamage = FindInChild<UILabel>("start/damage");

            btn_stren = FindInChild<Button>("start/btn_stren");
            btn_stren.onClick = OnStren;

            btn_att = FindInChild<Button>("start/btn_att");
            btn_att.onClick = OnAtt;

            sliderHp1 = FindInChild<UISlider>("start/hp");
            labHp1 = FindInChild<UILabel>("start/hp/value");

            sliderDamage = FindInChild<UISlider>("start/att");
            labDamage = FindInChild<UILabel>("start/att/value");

            lv = FindInChild<UISprite>("start/lv");
            attCount = FindInChild<UILabel>("start/attCount");

            labHurt = FindInChild<UILabel>("start/hurt");
            twHurt = FindInChild<TweenPosition>("start/hurt");
            // When the hurt-number tween finishes, the label is hidden two seconds later through
            // SetGuildSlayFightTime. Code 8 and HandleBeforeCloseView cancel this timer by method
            // name.
            EventDelegate.Add(twHurt.onFinished, () =>
            {
                vp_Timer.In(2, SetGuildSlayFightTime);
            });

            iconMoney = FindInChild<UISprite>("start/btn_stren/icon");
            labStren = FindInChild<UILabel>("start/btn_stren/label");

            // OnSelect is passed in as the callback the skill logic uses to report a chosen value.
            skillLogic = new GuildSlaySkillLogic(FindChild("start/skills"), FindChild("start/link"), FindChild("start/help"), OnSelect);

            // These run last because they depend on widgets found above, such as labName and
            // modelBg.
            InitReward();
            InitBoss();
            InitEffect();
        }

        private void InitEffect()
        {
            // Each id becomes a skill-effect URL. Load completion order does not matter, because
            // each callback writes only to its own slot.
            uint[] effectId = new uint[] { 10041, 20041, 30041 };
            effects = new GameObject[effectId.Length];
            for (var i = 0; i < effectId.Length; i++)
            {
                // index is copied on each iteration, so every callback keeps its own slot number
                // (1, 2 or 3) instead of sharing the loop variable.
                var index = i + 1;
                AssetManager.Instance.LoadAsset<GameObject>(UrlUtils.GetSkillEffectUrl(effectId[i].ToString()), (GameObject obj) =>
                {
                    // A load can finish after the view is destroyed. Unity's overloaded bool on
                    // gameObject is false then, and the asset is not instantiated.
                    if (!gameObject) return;

                    obj = GameObject.Instantiate(obj) as GameObject;
                    com.game.module.effect.CommonEffectControler.DoGameObject(obj, UrlUtils.GetSkillEffectUrl(effectId[index - 1].ToString()));
                    NGUITools.SetLayer(obj, LayerMask.NameToLayer("TopUI"));
                    // Naming the instance by slot number, for example "2" for effect 20041, tells
                    // the three effects apart under start/mode.
                    obj.name = index.ToString();
                    (obj as GameObject).transform.parent = FindChild("start/mode").transform;
                    (obj as GameObject).transform.localPosition = new Vector3(0, 102, 0);
                    (obj as GameObject).transform.localScale = Vector3.one;

                    // Particles are stopped before their start size and speed are cut to 30
                    // percent, then restarted, so new emission uses the scaled values; a start
                    // size of 2 becomes 0.6.
                    var ptcs = (obj as GameObject).GetComponentsInChildren<ParticleSystem>(true);
                    foreach (var ptc in ptcs)
                    {
                        ptc.Stop();
                        ptc.startSize *= 0.3f;
                        ptc.startSpeed *= 0.3f;
                        ptc.Play();
                    }
                    (obj as GameObject).SetActive(false);

                    // The effect is stored inactive. Code 8 later toggles it off and on to replay
                    // it.
                    effects[index - 1] = obj;
                });
            }
        }

        /// <summary>
        /// With zero free rounds left, an attack costs currency, so the player confirms first. The
        /// prompt shows the first price in record 4797 with its currency name; otherwise the
        /// request is sent at once.
        /// </summary>
        void OnAtt(GameObject go)
        {
            if (Singleton<GuildSlayMode>.Instance.GuildSlayInfoMsg.roundTimes == 0)
            {
                SysPriceVo vo = BaseDataMgr.instance.GetDataById<SysPriceVo>(4797);
                ConfirmMgr.Instance.ShowCommonAlert2(string.Format(LanguageManager.GetWord("GuildSlayFightView_500"), vo.diam[0] + VoUtils.GetName(vo)), "GUILDSLAYFIGHT", () =>
                    {
                        // The waiting view opens on the button before the Start request, marking
                        // the call as pending.
                        Singleton<WaitingView>.Instance.DelayOpenView(btn_att);
                        Singleton<GuildSlayControl>.Instance.Start();
                    }, LanguageManager.GetWord("ConfirmView.Ok"), null, LanguageManager.GetWord("ConfirmView.Cancel"));

            }
            else
            {
                Singleton<WaitingView>.Instance.DelayOpenView(btn_att);
                Singleton<GuildSlayControl>.Instance.Start();
            }
        }

        void OnStren(GameObject go)
        {
            // Sends the strengthen request. The button's enabled state is refreshed later by codes
            // 2, 3 and 5, not here.
            Singleton<WaitingView>.Instance.DelayOpenView(btn_stren);
            Singleton<GuildSlayControl>.Instance.SendStren();

        }

        uint hurtValue;
        /// <summary>
        /// Stores the value reported by the skill logic and rewrites the bonus title; strenTimes 2
        /// with value 15 gives "20%" and 15 in the text. This needs battleInfo, which code 5 sets.
        /// </summary>
        void OnSelect(uint value)
        {
            hurtValue = value;
            lab_damageAdd.text = string.Format(LanguageManager.GetWord("GuildSlayFightView_600"), battleInfo.strenTimes * 10 + "%", value);
        }

        protected override void HandleAfterOpenView()
        {
            // Price record 4798 supplies the strengthen cost, which is written to its button each
            // time the view opens.
            SysPriceVo vo = BaseDataMgr.instance.GetDataById<SysPriceVo>(4798);
            labStren.text = string.Format(LanguageManager.GetWord("GuildSlayFightView_1200"), vo.diam[0]);
            // Effects that have not finished loading are still null in the array, and the bool
            // check skips them.
            foreach (GameObject obj in effects)
            {
                if ((bool)obj)
                {
                    obj.SetActive(false);
                }
            }
            NGUITools.SetActive(labHurt, false);
            // ShowBottom follows whether the ready section is currently shown.
            Singleton<GuildSlayView>.Instance.ShowBottom(ready.activeSelf);
        }

        protected override void HandleBeforeCloseView()
        {
            // Both timers are cancelled by method name, which stops the countdown and the delayed
            // hiding of the hurt label.
            vp_Timer.CancelAll("SetGuildSlayFightCountDownValue");
            vp_Timer.CancelAll("SetGuildSlayFightTime");
        }

        /// <summary>
        /// If battle data with map entries already exists, the skill help flow runs locally;
        /// otherwise a Start request goes to the server.
        /// </summary>
        void OnStart(GameObject go)
        {
            if (battleInfo != null && battleInfo.map.Count > 0)
            {
                ChangeStart();
            }
            else
            {
                Singleton<GuildSlayControl>.Instance.Start();
            }
        }

        void InitBoss()
        {
            // The boss is a fixed monster id with Type 400. Its name label is filled from the
            // monster config before the model loads.
            var vo = new MonsterVo();
            vo.Type = 400;
            vo.monsterId = 950301;

            labName.text = vo.MonsterVO.name;

            // Any earlier model is disposed, so repeated calls leave at most one boss display
            // under modelBg.
            if (MonModel != null)
            {
                MonModel.Dispose();
                MonModel = null;
            }

            if (MonModel == null)
            {
                // The callback captures this vo, so LoadMonsterCallback can read its monsterId
                // once the model is ready.
                vo.ModelLoadCallBack = (dp) =>
                {
                    LoadMonsterCallback(dp, vo);
                };
                MonModel = MonsterDisplay.CreateMonster(vo);
                MonModel.GoBase.transform.parent = modelBg.transform;
            }
        }

        /// <summary>
        /// Runs when the boss model finishes loading. If the view is gone, the display is disposed
        /// and nothing else runs. Otherwise the model is parented under modelBg, moved to the
        /// Viewport layer, scaled by 200 and turned, and its MonsterAiController is removed so the
        /// shown model does not run monster AI.
        /// </summary>
        private void LoadMonsterCallback(BaseDisplay display, MonsterVo monsterVo)
        {
            if (!gameObject)
            {
                display.Dispose();
                return;
            }

            SysMonsterVo monVo = BaseDataMgr.instance.GetDataById<SysMonsterVo>(monsterVo.monsterId);
            display.GoBase.transform.parent = modelBg.transform;

            NGUITools.SetLayer(display.GoBase, LayerMask.NameToLayer("Viewport"));
            display.GoBase.transform.localPosition = Vector3.zero;
            display.GoBase.transform.localScale = new Vector3(200, 200, 200);
            display.ChangeDire(3);

            var controller = display.Controller.gameObject.GetComponent<com.u3d.bases.controller.MonsterAiController>();
            if (null != controller)
            {
                GameObject.Destroy(controller);
            }
        }

        /// <summary>
        /// Fills one reward row per reward record, in list order, so row i must exist as
        /// ready/reward/i. The row label and its desc child both get colour level 6 - i: row 0 uses
        /// 6 and row 4 uses 2.
        /// </summary>
        void InitReward()
        {
            List<SysGuildSlayRewardVo> vos = BaseDataMgr.instance.GetDataListByType<SysGuildSlayRewardVo>();
            for (int i = 0; i < vos.Count; i++)
            {
                SysGuildSlayRewardVo vo = vos[i];

                UISprite icon = FindInChild<UISprite>("ready/reward/" + i + "/Sprite");
                icon.atlas = AtlasManager.Instance.GetAtlas("CommonIcon");
                UILabel desc = FindInChild<UILabel>("ready/reward/" + i);
                desc.text = vo.hurt + LanguageManager.GetWord("GuildSlayFightView_100");

                ColorUtils.SetEqNameColor(desc, 6 - i);

                desc = FindInChild<UILabel>("ready/reward/" + i + "/desc");
                ColorUtils.SetEqNameColor(desc, 6 - i);
            }
        }



        /// <summary>
        /// The price for the next round purchase depends on how many rounds were already bought,
        /// clamped to the last entry. With 3 prices and BuyRoundTimes 5, index becomes 2 and the
        /// prompt names purchase 6.
        /// </summary>
        void OnAdd(GameObject go)
        {
            SysPriceVo priceVo = BaseDataMgr.instance.GetDataById<SysPriceVo>(4797);
            int index = Singleton<GuildSlayMode>.Instance.BuyRoundTimes;
            if (index >= priceVo.diam.Length)
            {
                index = priceVo.diam.Length - 1;
            }
            ConfirmMgr.Instance.ShowOkCancelAlert2(string.Format(LanguageManager.GetWord("GuildSlayFightView_200"),
                Singleton<GuildSlayMode>.Instance.BuyRoundTimes + 1, priceVo.diam[index]),
                                                  "GUILD_GUILDSLAY_BUYROUNDTIMES",
                                                  () =>
                                                  {
                                                      // The waiting view opens before the BuyRoundTimes
                                                      // request is sent.
                                                      Singleton<WaitingView>.Instance.OpenView(true);
                                                      Singleton<GuildSlayControl>.Instance.BuyRoundTimes();
                                                  });
        }

        /// <summary>
        /// base.Destroy runs first. Then the boss display is disposed and the reference cleared, so
        /// a later InitBoss starts fresh.
        /// </summary>
        public override void Destroy()
        {
            base.Destroy();

            if (MonModel != null)
            {
                MonModel.Dispose();
                MonModel = null;
            }
        }

        /// <summary>
        /// Both handlers must be removed again in CancelUpdateHandler; otherwise the singletons
        /// keep calling into this view.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            Singleton<GuildSlayMode>.Instance.dataUpdatedWithParam += DataUpdatedWithParam;
            Singleton<GuildMode>.Instance.dataUpdated += UpdateMyGuildInfoHandle;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<GuildSlayMode>.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;
            Singleton<GuildMode>.Instance.dataUpdated -= UpdateMyGuildInfoHandle;
        }

        /// <summary>
        /// damagenum holds the damage total that code 3 displays. Code 5 sets it to the info damage
        /// plus this battle's damage, and code 2 resets it to the info damage alone.
        /// </summary>
        uint damagenum;
        /// <summary>
        /// Dispatches by code: 3 carries boss HP, 5 carries battle info, 2 refreshes rounds and the
        /// countdown from GuildSlayInfoMsg, and 8 carries an attack result. Other codes are
        /// ignored.
        /// </summary>
        private void DataUpdatedWithParam(object sender, int code, object param)
        {
            if (code == 3)
            {
                GuildSlayBossHpMsg_98_4 msg = (GuildSlayBossHpMsg_98_4)param;

                // Both HP bars show the same fraction; hp 2500 of hpFull 10000 gives 0.25 and the
                // label "25%".
                float percent = msg.hp / (float)msg.hpFull;
                sliderHp1.value = sliderHp.value = percent;
                if (msg.hp == 0)
                {
                    labHp.text = labHp1.text = LanguageManager.GetWord("GuildSlayFightView_1300");
                    // At zero HP both action buttons are disabled. Otherwise attack is re-enabled,
                    // and strengthen only while GuwuCount is zero.
                    btn_att.isEnabled = btn_stren.isEnabled = false;
                }
                else
                {
                    labHp1.text = labHp.text = sliderHp.value.ToString("0%");
                    btn_att.isEnabled = true;
                    btn_stren.isEnabled = Singleton<GuildSlayMode>.Instance.GuwuCount == 0;
                }
                // Shows total damage with its share of full HP, rounded to four decimals before
                // scaling, so damagenum 1234 against hpFull 10000 reads "1234(12.34%)".
                labAllDamage.text = damagenum + "(" + System.Math.Round(damagenum / (float)msg.hpFull, 4) * 100 + "%)";
            }
            else if (code == 5)
            {
                // battleInfo is kept because OnSelect and OnStart read it later.
                battleInfo = (GuildSlayBattleInfoMsg_98_6)param;

                // Resets the bonus title to the current strengthen percentage (strenTimes times
                // 10) and a selected value of 0.
                lab_damageAdd.text = string.Format(LanguageManager.GetWord("GuildSlayFightView_600"), battleInfo.strenTimes * 10 + "%", 0);

                if (Singleton<GuildSlayMode>.Instance.BossIsLive)
                {
                    btn_stren.isEnabled = battleInfo.strenTimes == 0;
                    btn_att.isEnabled = true;
                }
                else
                {
                    btn_att.isEnabled = btn_stren.isEnabled = false;
                }

                damagenum = Singleton<GuildSlayMode>.Instance.GuildSlayInfoMsg.damage + battleInfo.damage;

                // The reward count adds the stored reward value to battle damage divided by
                // reward[0][0]; stored 10, damage 5000 and divisor 1000 show 15. Without a
                // matching reward record, the label keeps its previous text.
                SysGuildSlayRewardVo vo = BaseDataMgr.instance.GetDataById<SysGuildSlayRewardVo>((uint)Singleton<GuildMode>.Instance.GetGuildItem(MeVo.instance.guildId).info.lvl);
                uint yn = 0;
                if (Singleton<GuildSlayMode>.Instance.GuildSlayInfoMsg.reward.Count > 0) yn = Singleton<GuildSlayMode>.Instance.GuildSlayInfoMsg.reward[0].val;
                if (vo != null) lab_mojing.text = (yn + battleInfo.damage / vo.reward[0][0])+"";

                // The skill logic receives the battle map before ChangeStart may run its help
                // flow.
                skillLogic.SetData(battleInfo.map);

                if (init && battleInfo.map != null && battleInfo.map.Count > 0)
                {
                    ChangeStart();
                }
            }
            else if (code == 2)
            {
                // Remaining rounds are shown over a fixed 3, for example "2/3".
                attCount.text = Singleton<GuildSlayMode>.Instance.GuildSlayInfoMsg.roundTimes + "/3";
                // At zero rounds the attack button shows the currency icon and the first price of
                // record 4797; otherwise it shows plain attack text.
                if (Singleton<GuildSlayMode>.Instance.GuildSlayInfoMsg.roundTimes == 0)
                {
                    NGUITools.SetActive(diamIcon, true);
                    SysPriceVo vo = BaseDataMgr.instance.GetDataById<SysPriceVo>(4797);
                    btn_att.label.text = string.Format(LanguageManager.GetWord("GuildSlayFightView_1100"), vo.diam[0]);

                }
                else
                {
                    NGUITools.SetActive(diamIcon, false);
                    btn_att.label.text = LanguageManager.GetWord("GuildSlayFightView_1000");
                }
                if (Singleton<GuildSlayMode>.Instance.BossIsLive)
                {
                    btn_att.isEnabled = true;
                    btn_stren.isEnabled = Singleton<GuildSlayMode>.Instance.GuwuCount == 0;
                }
                else
                {
                    btn_att.isEnabled = btn_stren.isEnabled = false;
                }

                damagenum = Singleton<GuildSlayMode>.Instance.GuildSlayInfoMsg.damage;

                if (Singleton<GuildSlayMode>.Instance.GuildSlayInfoMsg.reward.Count > 0) lab_mojing.text = Singleton<GuildSlayMode>.Instance.GuildSlayInfoMsg.reward[0].val + ""; else lab_mojing.text = "0";

                // The label updates at once. Then any running countdown is replaced by a new one
                // that starts after 1 second and repeats every second for the remaining seconds,
                // so repeated code 2 messages do not stack timers.
                SetGuildSlayFightCountDownValue();
                vp_Timer.CancelAll("SetGuildSlayFightCountDownValue");
                vp_Timer.In(1, SetGuildSlayFightCountDownValue, Singleton<GuildSlayMode>.Instance.CountdownTime - ServerTime.Instance.Timestamp, 1f);
            }
            else if (code == 8)
            {
                GuildSlayAttackMsg_98_7 msg = (GuildSlayAttackMsg_98_7)param;

                NGUITools.SetActive(labHurt, true);
                // Cancelling the pending hide first stops an earlier hit's timer from hiding this
                // new number before its tween ends.
                vp_Timer.CancelAll("SetGuildSlayFightTime");
                twHurt.Replay();
                string colorPrefix = HeadInfoItemManager.Instance.GetColor(HeadInfoItemManager.NumColor.Color_gray);
                // The hurt text gets a minus sign and the colour prefix before each character;
                // hurt 120 becomes "-120" in the colour.
                StringPlus val = ConvertToColorStr("-" + msg.hurt, colorPrefix);
                labHurt.text = (string)val;

				if (MonModel != null && MonModel.Controller != null && MonModel.Controller.ACTControler != null)
				{
					// Plays action state 10 on the boss when its controller chain exists. A model
					// that is still loading has none, and the step is skipped.
					MonModel.Controller.ACTControler.SetState(10);
				}

                // msg.type selects the effect slot and must be 1 to 3. The effect is toggled off
                // and then on so it restarts even while already showing.
                GameObject effect = effects[msg.type - 1];
                if ((bool)effect)
                {
                    effect.SetActive(false);
                    effect.SetActive(true);
                }
            }
        }

        /// <summary>
        /// Only the guild-info update type refreshes the tip text, using the same level-based
        /// reward record as Init.
        /// </summary>
        void UpdateMyGuildInfoHandle(object sender, int type)
        {
            if (Singleton<GuildMode>.Instance.UPDATE_GUILD_INFO == type)
            {
                SysGuildSlayRewardVo vo = BaseDataMgr.instance.GetDataById<SysGuildSlayRewardVo>((uint)Singleton<GuildMode>.Instance.GetGuildItem(MeVo.instance.guildId).info.lvl);
                if (vo != null)
                    lab_tips.text = string.Format(LanguageManager.GetWord("GuildSlayFightView_900"),
                    Singleton<GuildMode>.Instance.GetGuildItem(MeVo.instance.guildId).info.lvl, vo.goods[1]);
            }
        }

        /// <summary>
        /// True while the countdown has seconds left, false once it reaches zero.
        /// </summary>
        public bool IsActivity;
        private void SetGuildSlayFightCountDownValue()
        {
            // Seconds left are the mode's countdown end minus server time, floored at 0, so a past
            // end time shows the finished text instead of a negative number.
            int sceond = Singleton<GuildSlayMode>.Instance.CountdownTime - ServerTime.Instance.Timestamp;
            if (sceond < 0)
            {
                sceond = 0;
            }
            if (sceond == 0)
            {
                labTime.text = LanguageManager.GetWord("GuildSlayFightView_700");
                IsActivity = false;
            }
            else
            {
                labTime.text = string.Format(LanguageManager.GetWord("GuildSlayFightView_800"), sceond);
                IsActivity = true;
            }
        }

        /// <summary>
        /// Builds a StringPlus with colorPrefix before every non-space character and drops spaces,
        /// so "- 5" becomes prefix + "-" then prefix + "5".
        /// </summary>
        private StringPlus ConvertToColorStr(string val, string colorPrefix)
        {
            StringPlus newVal = (StringPlus)(string.Empty);
            for (int j = 0; j < val.Length; j++)
            {
                char c = val[j];
                if (!c.Equals(' '))
                {
                    newVal += colorPrefix;
                    newVal += c;
                }
            }
            return newVal;
        }

        /// <summary>
        /// Starting the fight here only runs the skill logic's help flow.
        /// </summary>
        void ChangeStart()
        {
            skillLogic.DoHelp();
        }

        /// <summary>
        /// Hides ready, shows start, moves the boss model under ready/mode with its position reset,
        /// and shows the bottom bar.
        /// </summary>
        void ChangeReady()
        {
            ready.SetActive(false);
            start.SetActive(true);
            modelBg = FindChild("ready/mode");
            MonModel.GoBase.transform.parent = modelBg.transform;
            MonModel.GoBase.transform.localPosition = Vector3.zero;

            Singleton<GuildSlayView>.Instance.ShowBottom(true);
        }

        /// <summary>
        /// Target of the delayed timer; CancelAll uses this method's name to cancel it.
        /// </summary>
        void SetGuildSlayFightTime()
        {
            NGUITools.SetActive(labHurt, false);
        }
    }
}
