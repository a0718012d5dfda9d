/*
 * Runs the camp war panel, which shows the two camp counts, a reward item, the player's bag counts
 * of two camp goods, and a countdown. After opening, it sends 115_21 and shows the waiting view.
 * The code 21 reply from CampMode fills the labels and seeds the countdown. A code 22 reply, which
 * follows a side button's Send115_22, triggers another 115_21 request. Update then ticks the
 * countdown from BossTime at most once per second. MeVo's campGroup decides which side button
 * sends 0 or 1 and which goods are counted.
 */
namespace Com.Game.Module.Camp
{
    using com.game.consts;
    using com.game.data;
    using com.game.Public.Confirm;
    using com.game.Public.Message;
    using com.game.Public.Rules;
    using com.game.utils;
    using com.game.vo;
    using Com.Game.Module.Role;
    using Com.Game.Module.Waiting;
    using com.game.module.Experience;
    using com.game.module.map;
    using com.game.module.Mall;
    using com.game.module.Task;
    using UnityEngine;
    using com.game.module.test;
    using Proto;

    internal class CampActionWarView : BaseView<CampActionWarView>
    {
        public override string url
        {
            get
            {
                return "UI/Camp/CampActionWarView.assetbundle";
            }
        }
        public override int panelID
        {
            get
            {
                return 0x12d;
            }
        }
        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.TopLayer;
            }
        }
        public override ViewType viewType
        {
            get
            {
                return ViewType.CityView;
            }
        }
        public override bool waiting
        {
            get
            {
                return true;
            }
        }
        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        private UILabel lab_numA;
        private UILabel lab_numB;
        private UILabel lab_text;
        private UILabel lab_time;
        private UILabel lab_left;
        private UILabel lab_right;

        /// <summary>
        /// Holds the latest kitchen info message from a code 21 update; UpdateInfo returns early
        /// while it is null.
        /// </summary>
        private CampKitchenInfoMsg_115_21 m_info;

        protected override void Init()
        {
            this.FindInChild<Button>("btn_close").onClick = p => CloseView();
            this.FindInChild<Button>("rule").onClick = delegate { RulesView.instance.ShowWindow(this.panelID); };
            // The button labelled with word _100 always sends 1, and the one labelled _200 always
            // sends 0. Group 1 only puts them on the opposite sides from the other groups.
            if (MeVo.instance.campGroup == 1)
            {
                FindInChild<UILabel>("body/btn_right/name").text = LanguageManager.GetWord("CampActionWarView_100");
                FindInChild<UILabel>("body/btn_left/name").text = LanguageManager.GetWord("CampActionWarView_200");

                this.FindInChild<Button>("body/btn_right").onClick = p => Singleton<CampControl>.Instance.Send115_22(1);
                this.FindInChild<Button>("body/btn_left").onClick = p => Singleton<CampControl>.Instance.Send115_22(0);
            }
            else
            {
                FindInChild<UILabel>("body/btn_right/name").text = LanguageManager.GetWord("CampActionWarView_200");
                FindInChild<UILabel>("body/btn_left/name").text = LanguageManager.GetWord("CampActionWarView_100");

                this.FindInChild<Button>("body/btn_right").onClick = p => Singleton<CampControl>.Instance.Send115_22(0);
                this.FindInChild<Button>("body/btn_left").onClick = p => Singleton<CampControl>.Instance.Send115_22(1);
            }

            lab_right = FindInChild<UILabel>("body/btn_right/count");
            lab_left = FindInChild<UILabel>("body/btn_left/count");

            lab_time = FindInChild<UILabel>("body/time");

            this.FindInChild<Button>("body/btn_convert").onClick = p =>
            {
                MallShopView.Instance.OpenView(MallShopView.OpenType.Conversion, StoreShopConst.StoreType.SHOPTYPE_CAMP);
            };

              this.FindInChild<Button>("body/btn_goto").onClick = p =>
            {
                // If CheckShowQuitTips returns true, the handler stops here and the
                // close-and-change-scene steps are left to the callback passed in; otherwise they
                // run at once.
                if (ExperienceMode.CheckShowQuitTips(() =>
                {
                    ExperienceView.Instance.CloseView();
                    MapMode.Instance.changeScene(60010u, false, 0f, 0f, 0u, null);
                }))
                {
                    return;
                }
                ExperienceView.Instance.CloseView();
                MapMode.Instance.changeScene(60010u, false, 0f, 0f, 0u, null);
               };

            this.lab_numA = this.FindInChild<UILabel>("body/lab_numA");
            this.lab_numB = this.FindInChild<UILabel>("body/lab_numB");
            this.lab_text = this.FindInChild<UILabel>("body/lab_text");
            // The labels start empty until the first code 21 reply arrives.
            lab_numA.text = lab_numB.text = lab_text.text = string.Empty;
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<CampMode>.Instance.dataUpdatedWithParam += UpdateGoodsHandler;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<CampMode>.Instance.dataUpdatedWithParam -= UpdateGoodsHandler;
        }

        protected override void HandleAfterOpenView()
        {
            // Group 0 gets a notice and a disabled goto button, but the data request below still
            // runs.
            if (MeVo.instance.campGroup == 0)
            {

                MessageManager.Show(LanguageManager.GetWord("CampActionWarView_1000"), MessageManager.ShowType.NORMAL);

                this.FindInChild<Button>("body/btn_goto").isEnabled = false;
            }

            Singleton<CampControl>.Instance.Send115_21();
            // The waiting view opened here is closed at the top of UpdateInfo, before its null
            // check, so even a null message dismisses it.
            Singleton<WaitingView>.Instance.OpenView(true);
            base.HandleAfterOpenView();

        }
        void UpdateGoodsHandler(object sender, int code, object o)
        {
            if (code == 21)
            {
                m_info = o as CampKitchenInfoMsg_115_21;
                UpdateInfo();
                UpdateBattleViewLeftTime();
            }
            // A code 22 reply carries no data used here; it only re-requests 115_21 so the counts
            // refresh.
            if (code == 22)
            {
                Singleton<CampControl>.Instance.Send115_21();
            }
        }

        private void UpdateBattleViewLeftTime()
        {
            // Reads CampMode's own m_info rather than this view's. A time of 0 shows the _300
            // word, and any other value seeds BossTime for Update.
            if (CampMode.Instance.m_info.time == 0)
            {
                lab_time.text = LanguageManager.GetWord("CampActionWarView_300");
            }
            else
            {
                BossTime = (int)CampMode.Instance.m_info.time;
                lab_time.text = TimeUtil.GetTimeHhmm((int)CampMode.Instance.m_info.time);
            }

        }
        /// <summary>
        /// Holds the countdown value shown by Update, which subtracts one on each tick.
        /// </summary>
        private float BossTime;
        /// <summary>
        /// Stores the Time.time of the last tick, so ticks run at most once per second.
        /// </summary>
        private float prevTime;
        public override void Update()
        {
            float time = Time.time;
            if (time - this.prevTime >= 1f)
            {
                this.prevTime = time;
                // Ticks only while CampMode's time lies between 2 and 899999; outside that range,
                // the label is left as it is.
                if ((int)CampMode.Instance.m_info.time > 1 && (int)CampMode.Instance.m_info.time < 900000)
                {
                    // This is a post-decrement, so num holds the value before subtracting. For
                    // example, BossTime 3 gives num 3 and shows 2, while BossTime 0 gives num 0,
                    // shows the _300 word and leaves BossTime at -1.
                    float num = this.BossTime--;
                    if (num > 0f)
                    {
                        lab_time.text = TimeUtil.GetTimeHhmm((int)this.BossTime);
                    }
                    else
                    {
                        lab_time.text = LanguageManager.GetWord("CampActionWarView_300");
                    }
                }
            }
        }

        public override void CloseView()
        {
            // Closing turns automatic tasks back on before the base close runs.
            TaskModel.Instance.isAutoTask = true;
            base.CloseView();
        }

        public void UpdateInfo()
        {
            Singleton<WaitingView>.Instance.CloseView();
            if (m_info == null)
            {
                return;
            }
            // The camp counts come from the list entries keyed 1 and 2.
            lab_numA.text = m_info.list.Find(o => o.key == 1).val.ToString();
            lab_numB.text = m_info.list.Find(o => o.key == 2).val.ToString();

            // Only the first reward entry is shown: its key is the goods id and its val is the
            // count. The text label then takes the item's name from the container.
            ItemContainer container = FindChild("body/item").AddComponent<ItemContainer>().initContainer();
            container.setGoods(m_info.reward[0].key, 0, true);
            container.setItemCount(m_info.reward[0].val, true, false);
            container.updateGoodsSprite(true);
            lab_text.text = container.ItemVo.name;
            // Group 1 counts goods 100088 and 100087, and every other group counts 100089 and
            // 100090, each with its own word as a prefix.
            if (MeVo.instance.campGroup == 1)
            {
                int count = Singleton<GoodsMode>.Instance.getGoodsCountInBag(100088, -1);
                lab_right.text = LanguageManager.GetWord("CampActionWarView_400") + count.ToString();
                count = Singleton<GoodsMode>.Instance.getGoodsCountInBag(100087, -1);
                lab_left.text = LanguageManager.GetWord("CampActionWarView_500") + count.ToString();
            }
            else
            {
                int count = Singleton<GoodsMode>.Instance.getGoodsCountInBag(100089, -1);
                lab_right.text = LanguageManager.GetWord("CampActionWarView_600") + count.ToString();
                count = Singleton<GoodsMode>.Instance.getGoodsCountInBag(100090, -1);
                lab_left.text = LanguageManager.GetWord("CampActionWarView_700") + count.ToString();
            }
        }
    }
}
