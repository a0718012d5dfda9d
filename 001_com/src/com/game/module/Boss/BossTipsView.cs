/*
 * Drives the in-battle side panel for the world boss map. It shows the player's rank, damage and
 * reward, the top three damage rows, the inspire bonus, a revive countdown and the end-of-fight
 * banner. BossMode pushes rank updates to UpdateBossHandler and MapMode pushes inspire data to
 * DataHandlerParm, while Revive and Over only set timers that Update advances each frame. Over
 * marks the fight ended in BossMode, so later Revive calls do nothing, and three seconds later
 * Update opens BossRewardView with BossMode's reward message.
 */
using com.game;
using Com.Game.Module.Role;
using Com.Game.Module.Copy;
using com.game.module.test;
using UnityEngine;

namespace Com.Game.Module.Boss
{
    public class BossTipsView : BaseView<BossTipsView>,BattleViewNode
    {
        private UIToggle btn_ranking;
        private UIToggle btn_guwudesc;
        private UILabel labMyTop;
        private UILabel labMyDamage;
        private UILabel labMyReward;
        /// <summary>
        /// Belongs to MainView, not to this panel, so it is shown and hidden from here and must be
        /// hidden again when the panel is not used.
        /// </summary>
        private UILabel labRevive;
        private UILabel labOver;
        private UILabel[] labTopList;
        private UILabel[] labDamageList;
        private UILabel lab_guwu;
        private Button btnLeft;
        private Button btn_guwu;
        private GameObject container;
        private GameObject guwutips;
        private GameObject tog_guwu;
        private GameObject tog_my;
        private GameObject tog_list;
        /// <summary>
        /// Latest inspire data from MapMode; it stays null until the first code 40005 event, and
        /// the inspire button passes it on as it is.
        /// </summary>
        private com.game.module.battle.GuWuVO vo;
        private GameObject effectGuwu;
        /// <summary>
        /// Passed by ref to FunctionMenuSwitch so the switch can keep its open or closed state
        /// between clicks.
        /// </summary>
        private bool isOpen = true;
        private float reviveTime;
        private float quitTime;
        /// <summary>
        /// Seconds left on the revive countdown: Revive sets it to 6, and each tick, one second
        /// apart via reviveTime, lowers it by one.
        /// </summary>
        private int time;

        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }

        protected override void Init()
        {
            btnLeft = FindInChild<Button>("btnLeft");
            // The lambda reads container only when clicked, so assigning the field on the next
            // line is still in time.
            btnLeft.onClick = (obj) => { FunctionMenuSwitch(container,ref isOpen, btnLeft); };
            container = FindChild("container");
            labRevive = Singleton<com.game.module.main.MainView>.Instance.FindInChild<UILabel>("revive");

            labMyTop = FindInChild<UILabel>("container/my/rank");
            labMyDamage = FindInChild<UILabel>("container/my/num");
            labMyReward = FindInChild<UILabel>("container/my/reward");
            FindInChild<UISprite>("container/my/reward/icon").SetItemIcon(900004);
            labOver = FindInChild<UILabel>("over");
            labMyTop.text = LanguageManager.GetWord("BossTipsView_100");
            labMyDamage.text = "0";
            labMyReward.text = "0";

            labTopList = new UILabel[3];
            labDamageList = new UILabel[3];
            for (int i = 0; i < 3; i++)
            {
                labTopList[i] = FindInChild<UILabel>("container/list/" + (i + 1) + "/name");
                labTopList[i].text = null;
                labDamageList[i] = FindInChild<UILabel>("container/list/" + (i + 1) + "/num");
                labDamageList[i].text = null;
            }
            tog_guwu = FindChild("container/guwu");
            tog_my = FindChild("container/my");
            tog_list = FindChild("container/list");
            lab_guwu = FindInChild<UILabel>("container/guwu/label");


            guwutips = FindChild("button/guwutips");
            btn_guwu = FindInChild<Button>("button/btnguwu");
            btn_guwu.onClick = obj =>
            {
                if (effectGuwu != null)
                    effectGuwu.SetActive(false);
                guwutips.SetActive(false);
                Singleton<com.game.module.GoodsUseView.GoodsUseView1>.Instance.OpenView(vo, "WorldBossGuWu");
            };

            btn_ranking = FindInChild<UIToggle>("container/btn_ranking");
            // The effect arrives later through EffectCallBack, so effectGuwu may still be null
            // when the view opens; each use checks for that.
            com.game.module.effect.EffectMgr.Instance.CreateUIEffect("30060", Vector3.zero,  null, true, EffectCallBack);
        }

        private void EffectCallBack(GameObject obj)
        {
            // A copy is parented under the inspire button with zero local position and rotation
            // and unit scale, and the created original is passed to its EffectControler to clear.
            effectGuwu = Object.Instantiate(obj);
            obj.GetComponent<com.game.module.effect.EffectControler>().Clear();
            effectGuwu.transform.parent = btn_guwu.transform;
            effectGuwu.transform.localPosition = Vector3.zero;
            effectGuwu.transform.localScale = Vector3.one;
            effectGuwu.transform.localEulerAngles = Vector3.zero;
        }

        protected override void HandleAfterOpenView()
        {
            guwutips.SetActive(true);
            if (effectGuwu != null)
                effectGuwu.SetActive(true);
            Singleton<com.game.module.map.MapControl>.Instance.RequestGuWuInfo(MapParser.Instance.MapVo.id);
            NGUITools.SetActive(labRevive, false);
            NGUITools.SetActive(labOver, false);
            Singleton<BossMode>.Instance.IsOver = false;
            // Resetting the timers stops a countdown or reward opening left over from an earlier
            // visit from firing in this one.
            reviveTime = 0;
            time = 0;
            quitTime = 0;
            labMyTop.text = Singleton<BossMode>.Instance.MyRank>0? Singleton<BossMode>.Instance.MyRank.ToString(): LanguageManager.GetWord("BossTipsView_600");
            labMyDamage.text = Singleton<BossMode>.Instance.MyTotalDamge.ToString();
            labMyReward.text = Singleton<BossMode>.Instance.MyReward.ToString();
            // On open the rows come from hurtRank, while UPDATE_TIPS events read RankList; if
            // hurtRank is null the rows keep their earlier text.
            if (Singleton<BossMode>.Instance.hurtRank != null)
            {
                for (int i = 0; i < 3; i++)
                {
                    if (i < Singleton<BossMode>.Instance.hurtRank.rankList.Count)
                    {
                        var prank = Singleton<BossMode>.Instance.hurtRank.rankList[i];
                        labTopList[i].text = prank.name;
                        labDamageList[i].text = prank.totalDamage.ToString();
                    }
                    else
                    {
                        labTopList[i].text = null;
                        labDamageList[i].text = null;
                    }
                }
            }
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<BossMode>.Instance.dataUpdated += UpdateBossHandler;
            Singleton<com.game.module.map.MapMode>.Instance.dataUpdatedWithParam += DataHandlerParm;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<BossMode>.Instance.dataUpdated -= UpdateBossHandler;
            Singleton<com.game.module.map.MapMode>.Instance.dataUpdatedWithParam -= DataHandlerParm;
        }

        private void DataHandlerParm(object sender, int code, object param)
        {
            if (code == 40005)
            {
                vo = param as com.game.module.battle.GuWuVO;
                // Sums hurtAdd over all entries; the label shows the sum divided by 100 with
                // integer division, so 250 shows as 2%.
                uint add = 0;
                for (int i = 0; i < vo.list.Count; i++)
                {
                    add += vo.list[i].hurtAdd;
                }
                if (add == 0)
                    Singleton<com.game.module.map.MapMode>.Instance.hurtAdd = 0;
                // The message shows the gap between the new sum and MapMode's stored hurtAdd, also
                // divided by 100; a zero sum clears the stored value first, so the gap is then
                // zero.
                if (vo.isUpdate) 
                {
                    com.game.Public.Message.MessageManager.Show(string.Format(LanguageManager.GetWord("GoodsUseView_300"), (add - Singleton<com.game.module.map.MapMode>.Instance.hurtAdd) / 100));
                }
                lab_guwu.text = add / 100 + "%";
            }
        }

        private void UpdateBossHandler(object sender, int code)
        {
            if (code == Singleton<BossMode>.Instance.UPDATE_TIPS)
            {
                labMyTop.text = Singleton<BossMode>.Instance.MyRank > 0 ? Singleton<BossMode>.Instance.MyRank.ToString() : LanguageManager.GetWord("BossTipsView_600");
                labMyDamage.text = Singleton<BossMode>.Instance.MyTotalDamge.ToString();
                labMyReward.text = Singleton<BossMode>.Instance.MyReward.ToString();
                for (int i = 0; i < 3; i++)
                {
                    if (i < Singleton<BossMode>.Instance.RankList.Count)
                    {
                        var prank = Singleton<BossMode>.Instance.RankList[i];
                        labTopList[i].text = prank.name;
                        labDamageList[i].text = prank.totalDamage.ToString();
                    }
                    else
                    {
                        labTopList[i].text = null;
                        labDamageList[i].text = null;
                    }
                }
            }
        }

        public override void Update()
        {
            // A tick starts once Time.time passes reviveTime, which is only moved while counting,
            // so the first tick after Revive normally comes at once. Revive at 10.0 s shows 5
            // right away, 4 after 11.0 s, and reaches 0 with the relife call after 15.0 s.
            if (time > 0 && Time.time > reviveTime)
            {
                reviveTime = Time.time + 1;
                ShowReviveTime();
            }
            if (quitTime > 0 && Time.time > quitTime)
            {
                // Cleared before opening, so the reward view opens once per Over call.
                quitTime = 0;
                Singleton<BossRewardView>.Instance.OpenView(Singleton<BossMode>.Instance.rewardMsg);
            }
        }

        private void ShowReviveTime()
        {
            // The label shows the value after decrementing, so a countdown from 6 shows 5 down to
            // 1 and is hidden at 0.
            time -= 1;
            NGUITools.SetActive(labRevive,true);
            labRevive.text = time + LanguageManager.GetWord("BossTipsView_700");
            if (time == 0)
            {
                NGUITools.SetActive(labRevive, false);
                Singleton<RoleMode>.Instance.ReLife(4);
            }
        }

        public void Revive()
        {
            if (Singleton<BossMode>.Instance.IsOver)
                return;
            time = 6;
        }

        public void Over(byte type)
        {
            // IsOver is set even for an unknown type, which returns below without showing the
            // banner or scheduling the reward view.
            Singleton<BossMode>.Instance.IsOver = true;
            switch (type)
            {
                case 1:
                    labOver.text = LanguageManager.GetWord("BossTipsView_800");
                    break;
                case 2:
                    labOver.text = LanguageManager.GetWord("BossTipsView_900");
                    break;
                case 3:
                    labOver.text = LanguageManager.GetWord("BossTipsView_1000");
                    break;
                default:
                    return;
            }
            NGUITools.SetActive(labOver, true);
            // The banner starts at three times its size and shrinks to normal in 0.2 s; the reward
            // view is due three seconds after Over.
            labOver.transform.localScale = new Vector3(3, 3, 3);
            TweenScale.Begin(labOver.gameObject, 0.2f, Vector3.one);
            quitTime = Time.time + 3;
        }

        public bool TryOpen(com.game.module.battle.BattleView battle)
        {
            // Only map id 40001 opens the panel, together with the battle top view. On any other
            // map the revive label is hidden, the panel is closed and false is returned.
            if (MapParser.Instance.MapId == 40001)
            {
                battle.OpenTopView();
                OpenView();
                return true;
            }
            NGUITools.SetActive(labRevive, false);
            CloseView();
            return false;
        }
    }
}
