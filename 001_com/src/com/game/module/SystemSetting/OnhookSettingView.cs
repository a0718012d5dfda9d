/*
 * Mirrors the auto-play settings held by the SystemSettingMode singleton in a panel of sliders,
 * toggles and a popup list. Init finds each widget by child path, then InitValue copies every
 * stored value into its widget before attaching the handler that writes changes back to the model.
 * HP and MP thresholds are clamped to 0.01–0.99, and the auto-buy and auto-destroy toggles are
 * gated on the player's vip level, being forced back off with a message when it is too low. The
 * time label is refreshed whenever the model raises dataUpdated with code 11, and the add button
 * opens goods 100242 either in the bag detail view or in the guide to getting it.
 */
using Assets.Scripts.com.game.module.Role.Goods;
using Com.Game.Module.Role;
using com.game.module.test;
using com.game.Public.Message;
using com.game.utils;
using com.game.vo;
using UnityEngine;

namespace Com.Game.Module.SystemSetting
{
    public class OnhookSettingView : BaseView<OnhookSettingView>
    {

        private UISlider sli_HP;        // 补充HP
        private UISlider sli_MP;     // 补充MP
        /// <summary>
        /// Label named lab_name that is a child of the HP slider; onChangeHP rewrites it with the
        /// current percentage.
        /// </summary>
        private UILabel lab_Item1HP;
        private UILabel lab_Item1MP;

        private UIToggle tog_autoBuyHp;
        private UIToggle tog_autoBuyMp;

        private UIToggle tog_autoPickWhite;
        private UIToggle tog_autoPickBlue;
        private UIToggle tog_autoPickGold;
        private UIToggle tog_autoPickEat;
        private UIToggle tog_autoPick;
        private UIToggle tog_autoPickOther;

        private UIToggle tog_autoDestroy1;
        private UIToggle tog_autoDestroy2;
        private UIToggle tog_autoDestroy3;
        private UIToggle tog_autoDestroy4;

        /// <summary>
        /// The entries are expected to begin with a single digit, because onPopupSelect reads only
        /// the first character back as the stored number.
        /// </summary>
        private UIPopupList Popup_Select;
        private UILabel Popup_SelectName;

        private UIToggle tog_autoRevive;


        private UIToggle tog_automaticallyAI;
        private UIToggle tog_autoTaskAI;

        private Button btn_addTime;
        private UILabel lab_time;

        public override ViewLayer layerType { get { return ViewLayer.NoneLayer; } }
        public override bool IsShowMoney { get { return true; } }
        public override bool isDestroy { get { return false; } }

        /// <summary>
        /// Widget lookups must come before InitValue, which dereferences every field found here; a
        /// wrong path leaves its field null and InitValue then fails on it.
        /// </summary>
        protected override void Init()
        {

            sli_HP = FindInChild<UISlider>(@"scrollView/grids/item1/sliderhp");
            sli_MP = FindInChild<UISlider>(@"scrollView/grids/item1/slidermp");
            lab_Item1HP = NGUITools.FindInChild<UILabel>(sli_HP.gameObject, @"lab_name");
            lab_Item1MP = NGUITools.FindInChild<UILabel>(sli_MP.gameObject, @"lab_name");


            tog_autoBuyHp = FindInChild<UIToggle>(@"scrollView/grids/item3/tog_autoBuyHp");
            tog_autoBuyMp = FindInChild<UIToggle>(@"scrollView/grids/item3/tog_autoBuyMp");

            tog_autoPickWhite = FindInChild<UIToggle>(@"scrollView/grids/item2/tog_autoPickWhite");
            tog_autoPickBlue = FindInChild<UIToggle>(@"scrollView/grids/item2/tog_autoPickBlue");
            tog_autoPickGold = FindInChild<UIToggle>(@"scrollView/grids/item2/tog_autoPickGold");
            tog_autoPickEat = FindInChild<UIToggle>(@"scrollView/grids/item2/tog_autoPickEat");
            tog_autoPick = FindInChild<UIToggle>(@"scrollView/grids/item2/tog_autoPick");
            tog_autoPickOther = FindInChild<UIToggle>(@"scrollView/grids/item2/tog_autoPickOther");


            tog_autoDestroy1 = FindInChild<UIToggle>(@"scrollView/grids/item4/tog_autodestroy1");
            tog_autoDestroy2 = FindInChild<UIToggle>(@"scrollView/grids/item4/tog_autodestroy2");
            tog_autoDestroy3 = FindInChild<UIToggle>(@"scrollView/grids/item4/tog_autodestroy3");
            tog_autoDestroy4 = FindInChild<UIToggle>(@"scrollView/grids/item4/tog_autodestroy4");
            Popup_Select = FindInChild<UIPopupList>(@"scrollView/grids/item4/Popup_Select");
            Popup_SelectName = FindInChild<UILabel>(@"scrollView/grids/item4/Popup_Select/name");


            tog_autoRevive = FindInChild<UIToggle>(@"scrollView/grids/item5/tab_autorevive");

            tog_automaticallyAI = FindInChild<UIToggle>(@"scrollView/grids/item7/automaticallyAI");
            tog_autoTaskAI = FindInChild<UIToggle>(@"scrollView/grids/item7/autotaskAI");


            // 挂机时间
            btn_addTime = FindInChild<Button>(@"onhooktime/btn_add");
            lab_time = FindInChild<UILabel>(@"onhooktime/lab_time");
            btn_addTime.onClick = OnUseOnHookTime;

            InitValue();
        }

        /// <summary>
        /// Each widget gets its stored value before its handler is attached, so loading the saved
        /// state does not echo back into the model or trigger the vip warning messages.
        /// </summary>
        private void InitValue()
        {
            sli_HP.value = Singleton<SystemSettingMode>.Instance.AutoEatHpPer;
            sli_MP.value = Singleton<SystemSettingMode>.Instance.AutoEatMpPer;
            sli_HP.onChange.Add(new EventDelegate(onChangeHP));
            sli_MP.onChange.Add(new EventDelegate(onChangeMP));

            tog_autoDestroy1.value = Singleton<SystemSettingMode>.Instance.sysAutoDestroy1;
            tog_autoDestroy2.value = Singleton<SystemSettingMode>.Instance.sysAutoDestroy2;
            tog_autoDestroy3.value = Singleton<SystemSettingMode>.Instance.sysAutoDestroy3;
            tog_autoDestroy4.value = Singleton<SystemSettingMode>.Instance.sysAutoDestroy4;
            // The shown text is the stored number followed by a localized suffix, for example 3
            // plus the suffix, which is the form onPopupSelect parses.
            Popup_Select.value = Singleton<SystemSettingMode>.Instance.sysAutpPopup_Select + LanguageManager.GetWord("OnhookSettingView_900");


            tog_autoDestroy1.onStateChange = onChangeDestroy1;
            tog_autoDestroy2.onStateChange = onChangeDestroy2;
            tog_autoDestroy3.onStateChange = onChangeDestroy3;
            tog_autoDestroy4.onStateChange = onChangeDestroy4;

            // Unlike the toggles, the popup handler is added to an NGUI EventDelegate list rather
            // than assigned, so it sits alongside any handlers already on the list.
            EventDelegate.Add(Popup_Select.onChange, onPopupSelect);




            tog_autoBuyHp.value = Singleton<SystemSettingMode>.Instance.AutoBuyHp;
            tog_autoBuyMp.value = Singleton<SystemSettingMode>.Instance.AutoBuyMp;
            tog_autoBuyHp.onStateChange = onChangeAutoBuyHp;
            tog_autoBuyMp.onStateChange = onChangeAutoBuyMp;

            tog_autoRevive.value = Singleton<SystemSettingMode>.Instance.sysAutoRevive;
            tog_autoRevive.onStateChange = onChangeAutoRevive;


            tog_automaticallyAI.value = Singleton<SystemSettingMode>.Instance.sysAutomaticallyAI;
            tog_automaticallyAI.onStateChange = OnAutomaticallyAI;
            tog_autoTaskAI.value = Singleton<SystemSettingMode>.Instance.sysAutoTaskAI;
            tog_autoTaskAI.onStateChange = OnAutoTaskAI;


            tog_autoPickWhite.value = Singleton<SystemSettingMode>.Instance.sysAutoPickWhite;
            tog_autoPickBlue.value = Singleton<SystemSettingMode>.Instance.sysAutoPickBlue;
            tog_autoPickGold.value = Singleton<SystemSettingMode>.Instance.sysAutoPickGold;
            tog_autoPickEat.value = Singleton<SystemSettingMode>.Instance.sysAutoPickEat;
            tog_autoPick.value = Singleton<SystemSettingMode>.Instance.sysAutoPick;
            tog_autoPickOther.value = Singleton<SystemSettingMode>.Instance.sysAutoPickOther;
            // Pickup toggles have no vip gate and write straight through to the model in both
            // directions.
            tog_autoPickWhite.onStateChange = (o => { Singleton<SystemSettingMode>.Instance.sysAutoPickWhite = o; });
            tog_autoPickBlue.onStateChange = (o => { Singleton<SystemSettingMode>.Instance.sysAutoPickBlue = o; });
            tog_autoPickGold.onStateChange = (o => { Singleton<SystemSettingMode>.Instance.sysAutoPickGold = o; });
            tog_autoPickEat.onStateChange = (o => { Singleton<SystemSettingMode>.Instance.sysAutoPickEat = o; });
            tog_autoPick.onStateChange = (o => { Singleton<SystemSettingMode>.Instance.sysAutoPick = o; });
            tog_autoPickOther.onStateChange = (o => { Singleton<SystemSettingMode>.Instance.sysAutoPickOther = o; });

            // 挂机时间
            UpdatOnHookTime();
        }

        /// <summary>
        /// Formats the model's remaining on-hook time through TimeUtil for the label; it is called
        /// once on init and again on each code 11 update.
        /// </summary>
        private void UpdatOnHookTime()
        {
            lab_time.text = TimeUtil.GetTimeHhmm2(Singleton<SystemSettingMode>.Instance.m_OnhookTime);
        }

        /// <summary>
        /// With at least one goods 100242 in the bag, its detail view is opened so it can be used;
        /// with none, the view showing how to obtain it opens instead.
        /// </summary>
        private void OnUseOnHookTime(GameObject o)
        {
            int countOfFishxItem = Singleton<GoodsMode>.Instance.getGoodsCountInBag(100242u, -1);
            if (countOfFishxItem > 0)
            {
                var goodslist = Singleton<GoodsMode>.Instance.GetPGoodsByGoodsId(100242u);
                Singleton<GoodsDetailView>.Instance.OpenView(goodslist, false);
            }
            else
            {
                Singleton<GoodsGuideToGetView>.Instance.OpenTheView(100242u);
            }
        }

        public override void RegisterUpdateHandler()
        {
            // Subscribes to model updates so the time label follows changes made elsewhere.
            Singleton<SystemSettingMode>.Instance.dataUpdated += new DataUpateHandler(UpdateSkillInfoHander);
        }

        public override void CancelUpdateHandler()
        {
            // Removing with a new delegate instance works because delegates compare equal on
            // target and method, so this undoes the subscription above.
            Singleton<SystemSettingMode>.Instance.dataUpdated -= new DataUpateHandler(UpdateSkillInfoHander);
        }

        /// <summary>
        /// Only code 11 is handled; every other update code from the model is ignored by this view.
        /// </summary>
        private void UpdateSkillInfoHander(object sender, int code)
        {
            if (code == 11)
            {
                UpdatOnHookTime();
            }

            return;
        }

        protected override void HandleAfterOpenView()
        {

        }

        protected override void HandleBeforeCloseView()
        {

        }

        /// <summary>
        /// Clamping keeps the threshold strictly between 0 and 1; for example a slider dragged to
        /// 1.0 is pulled back to 0.99, stored, and shown as about 99 in the label.
        /// </summary>
        private void onChangeHP()
        {
            sli_HP.value = Mathf.Clamp(sli_HP.value, 0.01f, 0.99f);
            Singleton<SystemSettingMode>.Instance.AutoEatHpPer = sli_HP.value; //补充百分比
            // The second format argument is an NGUI colour code that the localized template can
            // use to tint the number.
            lab_Item1HP.text = string.Format(LanguageManager.GetWord("OnhookSettingView_100"), (Singleton<SystemSettingMode>.Instance.AutoEatHpPer * 100), @"[09C600]");
        }

        private void onChangeMP()
        {
            sli_MP.value = Mathf.Clamp(sli_MP.value, 0.01f, 0.99f);
            Singleton<SystemSettingMode>.Instance.AutoEatMpPer = sli_MP.value; //补充百分比
            lab_Item1MP.text = string.Format(LanguageManager.GetWord("OnhookSettingView_200"), Singleton<SystemSettingMode>.Instance.AutoEatMpPer * 100, @"[09C600]");
        }

        /// <summary>
        /// Only switching on is gated: with vip below 2, for example vip 1, v becomes false, a
        /// message shows, and the toggle is set back off. Turning the option off is never blocked.
        /// </summary>
        private void onChangeAutoBuyHp(bool v)
        {
            if (v && (MeVo.instance.vip < 2))
            {
                v = false;
                MessageManager.Show(LanguageManager.GetWord("OnhookSettingView_300"), MessageManager.ShowType.NORMAL);
            }
            Singleton<SystemSettingMode>.Instance.AutoBuyHp = v;
            // Writing the value back to the toggle is what makes a refused request visibly snap
            // back to unchecked.
            tog_autoBuyHp.value = v;
        }

        private void onChangeAutoBuyMp(bool v)
        {
            if (v && MeVo.instance.vip < 2)
            {
                v = false;
                MessageManager.Show(LanguageManager.GetWord("OnhookSettingView_400"), MessageManager.ShowType.NORMAL);
            }
            Singleton<SystemSettingMode>.Instance.AutoBuyMp = v;
            tog_autoBuyMp.value = v;
        }


        /// <summary>
        /// Same pattern as the auto-buy handlers, but the threshold is vip 4, so vip 3 is refused
        /// and vip 4 or higher is accepted.
        /// </summary>
        private void onChangeDestroy1(bool v)
        {
            if (v)
            {
                if (MeVo.instance.vip < 4)
                {
                    v = false;
                    MessageManager.Show(LanguageManager.GetWord("OnhookSettingView_500"), MessageManager.ShowType.NORMAL);
                }
            }
            Singleton<SystemSettingMode>.Instance.sysAutoDestroy1 = v;
            tog_autoDestroy1.value = v;
        }

        /// <summary>
        /// Identical to onChangeDestroy1 except for the model field it writes and the message key
        /// it shows.
        /// </summary>
        private void onChangeDestroy2(bool v)
        {
            if (v)
            {
                if (MeVo.instance.vip < 4)
                {
                    v = false;
                    MessageManager.Show(LanguageManager.GetWord("OnhookSettingView_600"), MessageManager.ShowType.NORMAL);
                }
            }
            Singleton<SystemSettingMode>.Instance.sysAutoDestroy2 = v;
            tog_autoDestroy2.value = v;
        }

        /// <summary>
        /// Identical to onChangeDestroy1 except for the model field it writes and the message key
        /// it shows.
        /// </summary>
        private void onChangeDestroy3(bool v)
        {
            if (v)
            {
                if (MeVo.instance.vip < 4)
                {
                    v = false;
                    MessageManager.Show(LanguageManager.GetWord("OnhookSettingView_700"), MessageManager.ShowType.NORMAL);
                }
            }
            Singleton<SystemSettingMode>.Instance.sysAutoDestroy3 = v;
            tog_autoDestroy3.value = v;
        }

        /// <summary>
        /// Identical to onChangeDestroy1 except for the model field it writes and the message key
        /// it shows.
        /// </summary>
        private void onChangeDestroy4(bool v)
        {
            if (v)
            {
                if (MeVo.instance.vip < 4)
                {
                    v = false;
                    MessageManager.Show(LanguageManager.GetWord("OnhookSettingView_800"), MessageManager.ShowType.NORMAL);
                }
            }
            Singleton<SystemSettingMode>.Instance.sysAutoDestroy4 = v;
            tog_autoDestroy4.value = v;
        }

        /// <summary>
        /// Parses only the first character of the chosen entry, so a value such as 3 plus the
        /// suffix stores 3; this relies on entries having the single-digit-then-suffix form that
        /// InitValue builds.
        /// </summary>
        private void onPopupSelect()
        {
            Singleton<SystemSettingMode>.Instance.sysAutpPopup_Select = int.Parse(Popup_Select.value.Substring(0, 1));
        }

        /// <summary>
        /// Auto-revive and the two AI toggles have no vip gate and simply store the new state in
        /// the model.
        /// </summary>
        private void onChangeAutoRevive(bool v)
        {
            Singleton<SystemSettingMode>.Instance.sysAutoRevive = v;
        }


        private void OnAutomaticallyAI(bool v)
        {
            Singleton<SystemSettingMode>.Instance.sysAutomaticallyAI = v;
        }

        private void OnAutoTaskAI(bool v)
        {
            Singleton<SystemSettingMode>.Instance.sysAutoTaskAI = v;
        }
    }
}
