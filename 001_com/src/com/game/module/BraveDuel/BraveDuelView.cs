/*
 * Main screen for the duel mode. It shows the player's duel progress (section, current and best
 * win streak, scores, HP and MP), a win-streak bar with three milestone rewards, and a list of
 * consumable items with their use prices. Init binds the widgets and builds one BraveDuelItem per
 * config row, keyed by row id. HandleAfterOpenView then creates the milestone containers and fills
 * everything through UpdateInfo. Mode events drive the rest: code 1 refreshes, code 3 shows the
 * matched opponent, and code 2 clears the match display when the mode reports it is not started.
 * Update polls the mode once per second to enable the start button.
 */
namespace com.game.module.BraveDuel
{
    using com.game.data;
    using com.game.manager;
    using com.game.module.test;
    using com.game.Public.Confirm;
    using com.game.Public.Rules;
    using com.game.vo;
    using DataUpateHandlerWithParam = com.game.module.test.DataUpateHandlerWithParam;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using UnityEngine;

    internal class BraveDuelView : BaseView<BraveDuelView>
    {
        private UISlider hpSlider;
        private UISlider mpSlider;
        private UISlider slider;
        private UILabel hpLabel;
        private UILabel mpLabel;
        private UILabel posLebel;
        private UILabel curWin;
        private UILabel bastWin;
        private UILabel curScore;
        private UILabel allScore;
        private GameObject matchOk;
        private UISprite enemyHead;
        private UILabel enemyName;
        public UIToggle Auto;
        /// <summary>
        /// Maps each item config id to its row widget. UpdateInfo uses the same ids as keys into
        /// the server's goods list.
        /// </summary>
        private Dictionary<uint, BraveDuelItem> items = new Dictionary<uint, BraveDuelItem>();
        private Button btn_start;
        /// <summary>
        /// These are the goods ids for the three win-streak milestone rewards, in bar order. Their
        /// count fixes the size of itContainers and the "slider/i" children that hold them.
        /// </summary>
        private uint[] ritems = new uint[] { 0x61aae, 0x61aaf, 0x61ab0 };
        private ItemContainer[] itContainers;
        /// <summary>
        /// Starting at -1 makes the first Update pass its one-second check at once, since Time.time
        /// minus -1 is at least 1.
        /// </summary>
        private float lastTimeUpdate = -1f;

        public BraveDuelView()
        {
        }

        /// <summary>
        /// Hides the match panel and rewinds every tween under it, inactive children included. This
        /// way, when code 3 shows the panel again, its animations replay from the start. Only then
        /// is the match request sent.
        /// </summary>
        public void ApplyMatch()
        {
            this.matchOk.SetActive(false);
            UITweener[] componentsInChildren = this.matchOk.GetComponentsInChildren<UITweener>(true);
            for (int i = 0; i < componentsInChildren.Length; i++)
            {
                componentsInChildren[i].ResetToBeginning();
                componentsInChildren[i].enabled = true;
            }
            Singleton<BraveDuelControl>.Instance.ApplyMatch(true);
        }

        private void DataUpdatedWithParam(object sender, int code, object param)
        {
            if (code == 1)
            {
                this.UpdateInfo();
            }
            else if (code != 2)
            {
                if (code == 3)
                {
                    // For code 3 the param must be the match result message, which supplies the
                    // opponent's job for the head sprite and their name.
                    Proto.BraveDuelMatchResultMsg_111_6 result = (Proto.BraveDuelMatchResultMsg_111_6) param;
                    this.matchOk.SetActive(true);
                    this.enemyHead.spriteName = Singleton<Com.Game.Module.Role.RoleMode>.Instance.GetPlayerHeadSpriteName(result.job);
                    this.enemyName.text = result.name;
                }
            }
            else if (!Singleton<BraveDuelMode>.Instance.isStart)
            {
                // Code 2 while the mode reports not started closes the matching view and hides the
                // match panel.
                Singleton<global::MatchingView>.Instance.CloseView();
                this.matchOk.SetActive(false);
            }
        }

        protected override void HandleAfterOpenView()
        {
            // The milestone containers are built here rather than in Init. UpdateInfo indexes
            // itContainers directly, so it depends on this setup having run first.
            this.itContainers = new ItemContainer[this.ritems.Length];
            for (int i = 0; i < this.ritems.Length; i++)
            {
                uint id = this.ritems[i];
                this.itContainers[i] = NGUITools.AddMissingComponent<ItemContainer>(base.FindChild("slider/" + i)).initContainer();
                this.itContainers[i].setGoods(id, 0, true, 0);
                this.itContainers[i].updateGoodsSprite(true);
            }
            this.UpdateInfo();
        }

        protected override void Init()
        {
            this.FindInChild<Button>("btn_close").onClick = delegate (GameObject e) {
                // Closing the view also clears the mode's AutoMatchNext flag.
                Singleton<BraveDuelMode>.Instance.AutoMatchNext = false;
                this.CloseView();
            };
            this.FindInChild<UIWidgetContainer>("rule").onClick = delegate (GameObject e) {
                RulesView.instance.ShowWindow(this.panelID, null);
            };
            this.posLebel = this.FindInChild<UILabel>("pos");
            this.hpSlider = this.FindInChild<UISlider>("touxiang/sld_hp");
            this.mpSlider = this.FindInChild<UISlider>("touxiang/sld_mp");
            this.hpLabel = this.FindInChild<UILabel>("touxiang/sld_hp/hp");
            this.mpLabel = this.FindInChild<UILabel>("touxiang/sld_mp/hp");
            this.curWin = this.FindInChild<UILabel>("curWin");
            this.bastWin = this.FindInChild<UILabel>("bastWin");
            this.curScore = this.FindInChild<UILabel>("curScore");
            this.allScore = this.FindInChild<UILabel>("allScore");
            this.slider = this.FindInChild<UISlider>("slider");
            this.btn_start = this.FindInChild<Button>("btn_start");
            this.btn_start.onClick = new UIWidgetContainer.VoidDelegate(this.OnStart);
            this.FindInChild<Button>("btn_reward").onClick = new UIWidgetContainer.VoidDelegate(this.OnReward);
            this.FindInChild<Button>("btn_toplist").onClick = new UIWidgetContainer.VoidDelegate(this.OnTopList);
            this.FindInChild<Button>("btn_reset").onClick = new UIWidgetContainer.VoidDelegate(this.OnReset);
            this.Auto = this.FindInChild<UIToggle>("auto");
            this.FindInChild<UIToggle>("auto").onStateChange = new UIToggle.OnStateChange(this.OnAuto);
            this.matchOk = base.FindChild("matchOk");
            UISprite sprite = this.FindInChild<UISprite>("matchOk/headMy");
            this.enemyHead = this.FindInChild<UISprite>("matchOk/headEnemy");
            UIAtlas atlas = Singleton<Com.Game.Module.Manager.AtlasManager>.Instance.GetAtlas("CommonIcon");
            this.enemyHead.atlas = atlas;
            sprite.atlas = atlas;
            sprite.spriteName = Singleton<Com.Game.Module.Role.RoleMode>.Instance.GetPlayerHeadSpriteName(MeVo.instance.job);
            this.enemyName = this.FindInChild<UILabel>("matchOk/headEnemy/name");
            this.FindInChild<UILabel>("matchOk/headMy/name").text = MeVo.instance.Name;
            this.matchOk.SetActive(false);
            // The match panel is moved to the Viewport layer, which covers all of its children.
            NGUITools.SetLayer(this.matchOk, LayerMask.NameToLayer("Viewport"));
            this.FindInChild<UILabel>("touxiang/name").text = MeVo.instance.Name;
            // The head sprite name for the player's job is parsed as a numeric icon id, so that
            // name must be numeric for uint.Parse to succeed.
            this.FindInChild<UISprite>("touxiang/icon_touxiang").SetItemIcon(uint.Parse(Singleton<Com.Game.Module.Role.RoleMode>.Instance.GetPlayerHeadSpriteName(MeVo.instance.job)));
            Singleton<com.game.module.RoleReborn.RoleRebornControl>.Instance.setLvlView(MeVo.instance.Level, this.FindInChild<UILabel>("touxiang/reborn/reborn"), this.FindInChild<UILabel>("touxiang/reborn/lv"));
            BItemTips tips = new BItemTips(base.FindChild("tips"));
            List<SysBraveDuelItemVo> dataListByType = BaseDataMgr.instance.GetDataListByType<SysBraveDuelItemVo>();
            // Item config rows are paired with the "item/i" children by list position, while the
            // dictionary key is the row id. The prefab must therefore have one child for each
            // config row, in config order.
            for (int i = 0; i < dataListByType.Count; i++)
            {
                SysBraveDuelItemVo vo = dataListByType[i];
                BraveDuelItem item = new BraveDuelItem(base.FindChild("item/" + i), vo, tips);
                this.items.Add(vo.id, item);
            }
        }

        /// <summary>
        /// Turning auto fight on needs confirmation: confirming sets the mode's AutoFight flag, and
        /// cancelling turns the toggle back off. Turning it off writes the flag directly, with no
        /// prompt.
        /// </summary>
        public void OnAuto(bool state)
        {
            if (state)
            {
                ConfirmMgr.Instance.ShowCommonAlert2(LanguageManager.GetWord("BraveDuelView_300"), "BRAVEDUEL_AUTO", delegate {
                    Singleton<BraveDuelMode>.Instance.AutoFight = true;
                }, LanguageManager.GetWord("ConfirmView.Ok"), delegate {
                    this.Auto.value = false;
                }, string.Empty);
            }
            else
            {
                Singleton<BraveDuelMode>.Instance.AutoFight = state;
            }
        }

        private void OnReset(GameObject go)
        {
            ConfirmMgr.Instance.ShowOkCancelAlert(LanguageManager.GetWord("BraveDuelView_100"), "OK_CANCEL", delegate {
                Singleton<BraveDuelControl>.Instance.CallReset();
            }, NGUIText.Alignment.Automatic);
        }

        private void OnReward(GameObject go)
        {
            Singleton<BraveDuelRewardView>.Instance.OpenView();
        }

        /// <summary>
        /// CheckShowQuitTips receives ApplyMatch as its callback. When it returns false, matching
        /// starts at once; when it returns true, starting the match is left to that callback.
        /// </summary>
        private void OnStart(GameObject go)
        {
            if (!com.game.module.Experience.ExperienceMode.CheckShowQuitTips(delegate {
                this.ApplyMatch();
            }))
            {
                this.ApplyMatch();
            }
        }

        private void OnTopList(GameObject go)
        {
            Singleton<BraveDuelRankView>.Instance.OpenView();
        }

        public override void OnReConnect()
        {
            this.CloseView();
        }

        /// <summary>
        /// Fresh duel info is requested before the base view opens, so the mode's code 1 update can
        /// refresh the screen once the answer arrives.
        /// </summary>
        public override void OpenView()
        {
            Singleton<BraveDuelControl>.Instance.GetBraveDuelInfo();
            base.OpenView();
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<BraveDuelMode>.Instance.dataUpdatedWithParam += new DataUpateHandlerWithParam(this.DataUpdatedWithParam);
            Singleton<com.game.module.map.MapMode>.Instance.dataUpdated += new DataUpateHandler(this.UpdateMapMode);
        }

        public override void CancelUpdateHandler()
        {
            Singleton<BraveDuelMode>.Instance.dataUpdatedWithParam -= new DataUpateHandlerWithParam(this.DataUpdatedWithParam);
            Singleton<com.game.module.map.MapMode>.Instance.dataUpdated -= new DataUpateHandler(this.UpdateMapMode);
        }

        /// <summary>
        /// Fills every display from the mode's current duel info, so that info must already be
        /// loaded. HP and MP bars are the duel values over the player's full HP and MP; for
        /// example, 500 of 1000 HP gives 0.5. The streak bar spans 10 wins, and the milestones
        /// light at 3, 6 and 9. For example, a 7-win streak gives a 0.7 bar with the first two
        /// rewards lit and the third grey.
        /// </summary>
        private void UpdateInfo()
        {
            Proto.BraveDuelInfoMsg_111_2 braveDuelInfo = Singleton<BraveDuelMode>.Instance.braveDuelInfo;
            this.posLebel.text = string.Format(LanguageManager.GetWord("BraveDuelView_200"), braveDuelInfo.section);
            this.curWin.text = braveDuelInfo.win.ToString();
            this.curScore.text = braveDuelInfo.score.ToString();
            this.bastWin.text = braveDuelInfo.winMax.ToString();
            this.allScore.text = braveDuelInfo.scoreSum.ToString();
            this.hpSlider.value = ((float) braveDuelInfo.hp) / ((float) MeVo.instance.Hp);
            this.hpLabel.text = braveDuelInfo.hp.ToString();
            this.mpSlider.value = ((float) braveDuelInfo.mp) / ((float) MeVo.instance.Mp);
            this.mpLabel.text = braveDuelInfo.mp.ToString();
            this.slider.value = ((float) braveDuelInfo.win) / 10f;
            this.itContainers[0].IsGray = braveDuelInfo.win < 3;
            this.itContainers[1].IsGray = braveDuelInfo.win < 6;
            this.itContainers[2].IsGray = braveDuelInfo.win < 9;
            using (IEnumerator<uint> enumerator = this.items.Keys.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    uint key = enumerator.Current;
                    BraveDuelItem item = this.items[key];
                    // The goods list holds used counts keyed by item id. An item with no entry
                    // counts as unused and gets 0, which shows its full remaining count and first
                    // price.
                    PCustomDataType.PKeyValue info = braveDuelInfo.goodsList.Find(e => e.key == key);
                    uint usedNum = 0;
                    if (info != null)
                    {
                        usedNum = info.val;
                    }
                    item.SetUseNum(usedNum);
                }
            }
        }

        private void UpdateMapMode(object sender, int code)
        {
            // On this map mode code, the match panel is hidden and its tweens are rewound, just as
            // in ApplyMatch.
            if (code == 0x9c40)
            {
                this.matchOk.SetActive(false);
                UITweener[] componentsInChildren = this.matchOk.GetComponentsInChildren<UITweener>(true);
                for (int i = 0; i < componentsInChildren.Length; i++)
                {
                    componentsInChildren[i].ResetToBeginning();
                    componentsInChildren[i].enabled = true;
                }
            }
        }

        public override void Update()
        {
            // The start button state is checked at most once per second, not every frame. Between
            // checks, the button keeps its last state.
            if ((Time.time - this.lastTimeUpdate) >= 1f)
            {
                this.lastTimeUpdate = Time.time;
                if (Singleton<BraveDuelMode>.Instance.isStart)
                {
                    this.btn_start.isEnabled = true;
                }
                else
                {
                    this.btn_start.isEnabled = false;
                }
            }
        }

        public override bool IsCloseCantrol =>
            false;

        public override string url =>
            "UI/BraveDuel/BraveDuelView.assetbundle";

        public override ViewLayer layerType =>
            ViewLayer.MiddleLayer;

        public override ViewType viewType =>
            ViewType.CityView;

        public override bool isDestroy =>
            true;

        public override int panelID =>
            0x114;
    }
}
