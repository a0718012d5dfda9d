/*
 * Runs a tabbed window. Init binds the tab toggles, finds a sprite under several tabs, attaches
 * child panels to singleton or owned sub-views and starts them hidden; which tabs are shown
 * depends on MeVo.instance.IsSingleDog. Opening stores the wanted tab index in currentId, and
 * HandleAfterOpenView then selects that tab through TabViewHelp. Each tab's state handler opens or
 * closes its own panel and sets the title. Update refreshes the tab sprites at most once per
 * second from several mode singletons, and CloseView closes every sub-panel before the window
 * itself.
 */
using System.Collections.Generic;
using UnityEngine;
using com.game;
using com.game.consts;
using PCustomDataType;
using com.u3d.bases.display;
using com.game.Public.Message;
using com.game.module.test;
using com.game.sound;
using com.game.Public.Confirm;
using com.game.vo;

using com.game.manager;
using com.game.utils;
using com.game.data;
using com.game.module.effect;
using Com.Game.Module.Role;
using com.game.module.login;
using Assets.Scripts.com.game.module.Love;
using Assets.Scripts.com.game.module.Equip.MarryRing;
using com.game.module.MarrySeek;
using com.game.module.Baby;

namespace com.game.module.marry
{
    public class MarryLifeView : BaseView<MarryLifeView>
    {

        #region 成员变量
        /// <summary>
        /// Init looks up these public toggles by child path, so any value assigned beforehand is
        /// replaced there.
        /// </summary>
        public UIToggle tabmarry;                   //恩爱
        public UIToggle tabxinyang;                 //信仰
        public UIToggle tabskill;                   //技能
        public UIToggle tabtask;                    //任务
        public UIToggle tabcopy;                    //副本
        public UIToggle tabring;                    //婚戒

        public UIToggle tabMarrySeek;        //情感征婚
        public UIToggle tabMarryCourse;      //情感教学
        public UIToggle tabLovePropose;  //求婚系统
        private Button btnClose;
        private LoveFaithView loveFaithView;//信仰
        private LoveTaskView loveTaskView;//任务
        /// <summary>
        /// Holds a NAVIGATION_TYPE value as an int. OpenView or OpenDetailView set it before the
        /// base open, and TabViewHelp reads it afterwards to pick the tab.
        /// </summary>
        private int currentId;//当前界面id
        private UILabel title;//标题

        /// <summary>
        /// Each Pms_ constant is the child name searched for under its own tab in Init; the sprite
        /// found there is switched on and off in Update.
        /// </summary>
        private const string Pms_xinyang = "hhhd";
        private UISprite hhhd_Xinyang;
        private const string Pms_Skill = "hhhd";
        private UISprite hhhd_Skill;
        private const string Pms_Ring = "hhhd";
        private UISprite hhhd_Ring;
        private const string Pms_Marry = "hhhd";
        private UISprite hhhd_Marry;
        private const string Pms_copy = "hhhd";
        private UISprite hhhd_copy;
        //未婚
        private const string Pms_MarrySeek = "hhhd";
        private UISprite hhhd_MarrySeek;

        /// <summary>
        /// Each tab handler except onRing sets this to the toggle that was just switched on.
        /// </summary>
        private UIToggle lastChoose;

        #endregion

        #region 构造方法

        #endregion
        #region 基类虚方法
        public override string url
        {
            get
            {
                return "UI/MarryLifeView/MarryLifeView.assetbundle";

            }
        }
        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }
        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }
        #endregion
        /// <summary>
        /// 初始化
        /// </summary>
        protected override void Init()
        {
            // The marry, task and copy tabs are shown only when IsSingleDog is false, and the
            // seek, course and propose tabs only when it is true. The xinyang, skill and ring tabs
            // are always shown.
            tabmarry = FindInChild<UIToggle>("tabs/tab_marry");
            tabmarry.SetActive(!MeVo.instance.IsSingleDog);
            lastChoose = MeVo.instance.IsSingleDog? tabMarrySeek:tabmarry;
            tabMarrySeek = FindInChild<UIToggle>("tabs/tab_MarrySeek");
            tabMarrySeek.SetActive(MeVo.instance.IsSingleDog);
            tabMarryCourse = FindInChild<UIToggle>("tabs/tab_MarryCourse");
            tabMarryCourse.SetActive(MeVo.instance.IsSingleDog);
            tabLovePropose = FindInChild<UIToggle>("tabs/tab_MarryPropose");
            tabLovePropose.SetActive(MeVo.instance.IsSingleDog);

            tabxinyang = FindInChild<UIToggle>("tabs/tab_xinyang");
            tabskill = FindInChild<UIToggle>("tabs/tab_skill");
            tabtask = FindInChild<UIToggle>("tabs/tab_task");
            tabtask.SetActive(!MeVo.instance.IsSingleDog);
            tabcopy = FindInChild<UIToggle>("tabs/tab_copy");
            tabcopy.SetActive(!MeVo.instance.IsSingleDog);
            tabring = FindInChild<UIToggle>("tabs/tab_ring");
            btnClose = FindInChild<Button>("btnClose");
            // Goes through this class's CloseView override, so every sub-panel is closed as well
            // as the window.
            btnClose.onClick = delegate (GameObject target) { CloseView(); };
            title = FindInChild<UILabel>("title");

            hhhd_Xinyang = tabxinyang.gameObject.FindInChild<UISprite>(Pms_xinyang);
            hhhd_Skill = tabskill.gameObject.FindInChild<UISprite>(Pms_Skill);
            hhhd_Ring = tabring.gameObject.FindInChild<UISprite>(Pms_Ring);

            hhhd_Marry = tabmarry.gameObject.FindInChild<UISprite>(Pms_Marry);
            hhhd_copy = tabcopy.gameObject.FindInChild<UISprite>(Pms_copy);

            hhhd_MarrySeek = tabMarrySeek.gameObject.FindInChild<UISprite>(Pms_MarrySeek);

            // The shared singleton views are each given their child panel and deactivated, so no
            // panel is visible until its tab's handler opens it.
            Singleton<LoveSkillView>.Instance.gameObject = FindChild("right/LoveSkill");
            Singleton<LoveSkillView>.Instance.gameObject.SetActive(false);


            Singleton<LoveCourseView>.Instance.gameObject = FindChild("right/marry");
            Singleton<LoveCourseView>.Instance.gameObject.SetActive(false);
            // The task and faith views are instances owned by this window and are hidden right
            // after they are built. CloseView null-checks them because they exist only after Init
            // has run.
            loveTaskView = new LoveTaskView();
            loveTaskView.buildView(FindChild("right/task"));
            loveTaskView.Hide();
            loveFaithView = new LoveFaithView();
            loveFaithView.buildView(FindChild("right/xinyang"));
            loveFaithView.Hide();

            Singleton<LoveCopyView>.Instance.gameObject = FindChild("right/copy");
            Singleton<LoveCopyView>.Instance.gameObject.SetActive(false);


            Singleton<LoveRingView>.Instance.gameObject = FindChild("right/ring");
            Singleton<LoveRingView>.Instance.gameObject.SetActive(false);

            Singleton<MarrySeekView>.Instance.gameObject = FindChild("right/MarrySeek");
            Singleton<MarrySeekView>.Instance.gameObject.SetActive(false);
            Singleton<LoveProposeView>.Instance.gameObject = FindChild("right/LovePropose");
            Singleton<LoveProposeView>.Instance.gameObject.SetActive(false);
            Singleton<MarryCourseView>.Instance.gameObject = FindChild("right/MarryCourse");
            Singleton<MarryCourseView>.Instance.gameObject.SetActive(false);

            // Each handler follows the state of one toggle and opens or closes only its own panel.
            tabMarrySeek.onStateChange = onMarrySeek;
            tabMarryCourse.onStateChange = onMarryCourse;
            tabLovePropose.onStateChange = onMarryPropose;
            tabmarry.onStateChange = onMarry;
            tabxinyang.onStateChange = onXinyang;
            tabskill.onStateChange = onSkill;
            tabtask.onStateChange = onTask;
            tabcopy.onStateChange = onCopy;
            tabring.onStateChange = onRing;

            // LoveSkillView is opened and then closed at once, and LoveRingView is closed, so both
            // panels end Init inactive.
            Singleton<LoveSkillView>.Instance.OpenView();
            Singleton<LoveSkillView>.Instance.CloseView();
            Singleton<LoveRingView>.Instance.CloseView();
        }

        /// <summary>
        /// Time of the last sprite refresh. It starts at 0, so the first refresh runs once
        /// Time.time reaches 1.
        /// </summary>
        float time = 0;
        public override void Update()
        {
            // Throttles the refresh: if the last one ran at 3.2 s, the next runs at the first
            // Update where Time.time is at least 4.2.
            if(Time.time - time >= 1)
            {
            time = Time.time;
            //我有伴侣
            if(MeVo.instance.loveId > 0)
            {
                hhhd_Skill.SetActive(isOpenLoveSkillHHHD() && Singleton<GoodsMode>.Instance.HavLoveGoods100800);
                hhhd_Marry.SetActive(Singleton<LoveMode>.Instance.ShowRewardTips);
                hhhd_copy.SetActive(Singleton<LoveMode>.Instance.isLoveCopyTips);
            }
            //红点记忆
            hhhd_Ring.SetActive(Singleton<GoodsMode>.Instance.HavLove_Strength_Stone && Singleton<MarryRingMode>.Instance.HaveRingCanStrength());

            hhhd_MarrySeek.SetActive(Singleton<MarrySeekMode>.Instance.HasNewFans);
            }

        }

        /// <summary>
        /// Returns true at the first partner skill that canUpgrade or canFeed, and false for an
        /// empty list. In PartnerSkillVO both are false for a locked or max-level skill.
        /// </summary>
        public bool isOpenLoveSkillHHHD()
        {
            List<PartnerSkillVO> skills = Singleton<LoveMode>.Instance.getPartnerSkills();

            for(int i=0;i< skills.Count;i++)
            {
                PartnerSkillVO vo = skills[i];
                if(vo.canUpgrade || vo.canFeed)
                {
                    return true;
                }
            }
            return false;
        }


        public void OpenView()
        {
            // Default tab: 6 is NAV_MarrySeek when IsSingleDog is true, otherwise 0 is NAV_Marry.
            currentId = MeVo.instance.IsSingleDog ? 6  : 0;
            base.OpenView();
        }
        protected override void HandleAfterOpenView()
        {
            // Schedules TabViewHelp with vp_Timer at zero delay instead of calling it directly, so
            // the tab is selected from the timer rather than inside this open step.
            vp_Timer.In(0, TabViewHelp);
        }
        public override void CloseView()
        {
            // Closes every sub-panel, whichever tab is active, before the base class closes the
            // window.
            Singleton<LoveSkillView>.Instance.CloseView();
            if (loveTaskView != null)
            {
                loveTaskView.Hide();
            }
            if (loveFaithView != null)
            {
                loveFaithView.Hide();
            }
            Singleton<LoveCopyView>.Instance.CloseView();
            Singleton<LoveCourseView>.Instance.CloseView();
            Singleton<LoveRingView>.Instance.CloseView();
            Singleton<MarrySeekView>.Instance.CloseView();
            Singleton<LoveProposeView>.Instance.CloseView();
            Singleton<MarryCourseView>.Instance.CloseView();
            base.CloseView();
        }

        /// <summary>
        /// Like the other handlers, this one reads UIToggle.current.value rather than the state
        /// argument. When the value is off it closes its panel and returns; when it is on it opens
        /// the panel and sets the title from a language key.
        /// </summary>
        private void onMarrySeek(bool state)
        {
            
            if (!UIToggle.current.value)
            {
                Singleton<MarrySeekView>.Instance.CloseView();
                return;
            }
            Singleton<MarrySeekView>.Instance.OpenView();
            title.text = LanguageManager.GetWord("MarryLifeView_800");
            lastChoose = UIToggle.current;
        }
        private void onMarryCourse(bool state)
        {

            if (!UIToggle.current.value)
            {
                Singleton<MarryCourseView>.Instance.CloseView();
                return;
            }
            Singleton<MarryCourseView>.Instance.OpenView();
            title.text = LanguageManager.GetWord("MarryLifeView_900");
            lastChoose = UIToggle.current;
        }
        private void onMarryPropose(bool state)
        {

            if (!UIToggle.current.value)
            {
                Singleton<LoveProposeView>.Instance.CloseView();
                return;
            }
            Singleton<LoveProposeView>.Instance.OpenView();
            title.text = LanguageManager.GetWord("MarryLifeView_1000");
            lastChoose = UIToggle.current;
        }
        private void onMarry(bool state)
        {

            if (!UIToggle.current.value)
            {
                Singleton<LoveCourseView>.Instance.CloseView();
                return;
            }
            Singleton<LoveCourseView>.Instance.OpenView();
            title.text = LanguageManager.GetWord("MarryLifeView_100");
            lastChoose = UIToggle.current;

        }
        private void onXinyang(bool state)
        {

            if (!UIToggle.current.value)
            {
                loveFaithView.Hide();
                return;
            }
            loveFaithView.Show();
            title.text = LanguageManager.GetWord("MarryLifeView_200");
            lastChoose = UIToggle.current;
        }
        private void onSkill(bool state)
        {

            if (!UIToggle.current.value)
            {
                Singleton<LoveSkillView>.Instance.CloseView();
                return;
            }
            Singleton<LoveSkillView>.Instance.OpenView();
            title.text = LanguageManager.GetWord("MarryLifeView_300");
            lastChoose = UIToggle.current;
        }
        private void onTask(bool state)
        {

            if (!UIToggle.current.value)
            {
                loveTaskView.Hide();
                return;
            }
            loveTaskView.Show();
            // Requests the task info after the panel is shown.
            Singleton<LoveMissionControl>.Instance.GetLoveTaskInfo();
            title.text = LanguageManager.GetWord("MarryLifeView_400");
            lastChoose = UIToggle.current;
        }
        private void onCopy(bool state)
        {

            if (!UIToggle.current.value)
            {
                Singleton<LoveCopyView>.Instance.CloseView();
                return;
            }
            // Requests copy info and rank info before the copy panel opens.
            Singleton<LoveControl>.Instance.GetCopyInfo();
            Singleton<LoveControl>.Instance.GetCopyRankInfo();
            Singleton<LoveCopyView>.Instance.OpenView();
            title.text = LanguageManager.GetWord("MarryLifeView_500");
            lastChoose = UIToggle.current;
        }
        private void onRing(bool state)
        {

            if (!UIToggle.current.value)
            {
                Singleton<LoveRingView>.Instance.CloseView();
                return;
            }
            Singleton<LoveRingView>.Instance.OpenView();
            title.text = LanguageManager.GetWord("MarryLifeView_600");
        }

        /// <summary>
        /// Members take the values 0 to 8 in declaration order. TabViewHelp compares them with
        /// currentId, and OpenView's literals 6 and 0 are NAV_MarrySeek and NAV_Marry.
        /// </summary>
        public enum NAVIGATION_TYPE : int
        {
            NAV_Marry,
            NAV_Xinyang,
            NAV_Skill,
            NAN_Task,
            NAV_Copy,
            NAV_Ring,
            NAV_MarrySeek,
            NAV_MarryCourse,
            NAV_LovePropose,
        }
        /// <summary>
        /// 打开指定界面
        /// </summary>
        /// <param name="name">界面id</param>
        public void OpenDetailView(NAVIGATION_TYPE name)
        {
            // Calls base.OpenView directly, so the IsSingleDog default in this class's OpenView
            // does not replace the requested id.
            this.currentId = (int)name;
            base.OpenView();
            
          
        }
        /// <summary>
        /// Sets value to true on the tab matching currentId, and that tab's handler then opens its
        /// panel. An id that matches no member selects no tab.
        /// </summary>
        private void TabViewHelp()
        {
            if (currentId == (int)NAVIGATION_TYPE.NAV_MarrySeek)
            {
                tabMarrySeek.value = true;
            }
            else if (currentId == (int)NAVIGATION_TYPE.NAV_MarryCourse)
            {
                tabMarryCourse.value = true;
            }
            else if (currentId == (int)NAVIGATION_TYPE.NAV_LovePropose)
            {
                tabLovePropose.value = true;
            }
            else if (currentId == (int)NAVIGATION_TYPE.NAV_Marry)
            {
                tabmarry.value = true;
            }
            else if (currentId == (int)NAVIGATION_TYPE.NAV_Xinyang)
            {
                tabxinyang.value = true;
            }
            else if (currentId == (int)NAVIGATION_TYPE.NAV_Skill)
            {
                tabskill.value = true;
            }
            else if (currentId == (int)NAVIGATION_TYPE.NAN_Task)
            {
                tabtask.value = true;
            }
            else if (currentId == (int)NAVIGATION_TYPE.NAV_Copy)
            {
                tabcopy.value = true;
            }
            else if (currentId == (int)NAVIGATION_TYPE.NAV_Ring)
            {
                tabring.value = true;
            }
        }
    }
}
