/*
 * Shows a top-layer popup for a newly unlocked function or skill, then moves its icon onto the
 * matching button of the main view and closes. A caller uses OpenTheView to store the type and
 * layout flag and open the view. HandleAfterOpenView then sets the layout, starts one asynchronous
 * effect load and fills icons and names copied from main-view buttons. The effect callback starts
 * a one-second timer into onCloseView, which a mask click can also reach first. onCloseView
 * reparents the icon group under the target button's parent, tweens it there when no view was open
 * beforehand, then closes and refreshes the main view. The fields type, isSkill, isHavOpenView,
 * isInMove and model carry state between these steps.
 */
using System;
using UnityEngine;
using com.game.Public.Message;
using com.game.manager;
using Com.Game.Module.Manager;
using com.game.module.test;
using com.game.vo;
using com.game.data;
using com.game.Public.Confirm;
using com.game.module.main;
using com.game.module.ShenBing;


namespace Com.Game.Module.Role
{
    public class SkillOpenView : BaseView<SkillOpenView>
    {
        #region 成员变量
        private GameObject go_mask;
        private GameObject go_show;
        private GameObject go_skillEffect;
        private GameObject go_functionEffect;
        private GameObject go_skill;
        private GameObject go_function;
        private UILabel lab_skillName;
        /// <summary>
        /// Loaded from Effect/Main/ when isSkill is false; skill popups load skillEffectId from
        /// Effect/UI/ instead.
        /// </summary>
        private uint effectId = 50108;//法宝解锁动画    
        private uint skillEffectId = 60002;//新技能解锁动画
        /// <summary>
        /// Set by OpenTheView; it picks the text and icons in SetInfo and the target button in
        /// onCloseView.
        /// </summary>
        public Skill type;
        private Button btn_mask;
        private UISprite spr_skillIcon;
        private UISprite spr_functionIcon;

        //法宝
        private UISprite spr_name;
        private UISprite spr_hlnuqi;
        private UISprite spr_hlicon;
        private UISprite spr_hlbg;
        private GameObject go_huanlingShow;

        /// <summary>
        /// These buttons belong to MainView, not this view; they supply sprite names to copy and
        /// the local positions the icon group flies to.
        /// </summary>
        private GameObject btn_fa;
        private GameObject btn_dancer;
        private GameObject btn_spellBook;
        private GameObject btn_shenBing;
        private GameObject btn_shengWu;
        private GameObject btn_skill1;
        private GameObject btn_skill2;
        private GameObject btn_skill3;
        private GameObject btn_skill4;

        /// <summary>
        /// Uniform scale given to the loaded effect, set by SetIsSkill: 250 on each axis for
        /// skills, 300 for functions.
        /// </summary>
        private Vector3 effectPos = Vector3.zero;
        /// <summary>
        /// Holds the first effect instance delivered; any later callback destroys its own object
        /// while this is set.
        /// </summary>
        private GameObject model;
        private bool isSkill = false;
        /// <summary>
        /// Captured from ViewManager.hasOpen in OpenTheView; when true the close skips the 0.5
        /// second tween.
        /// </summary>
        private bool isHavOpenView;
        /// <summary>
        /// Set on the first close attempt so the mask click and the auto-close timer run the close
        /// sequence at most once per opening.
        /// </summary>
        private bool isInMove;
        /// <summary>
        /// Target local position, read from the chosen main-view button just before the tween.
        /// </summary>
        private Vector3 pos;

        /// <summary>
        /// Values matter: Conversion subtracts one to get a MainActiveThingView.Type, so ShenBing 1
        /// becomes 0; HuanLing is never converted.
        /// </summary>
        public enum Skill
        {
            HuanLing = 0,
            ShenBing = 1,
            ShengWu = 2,
            Dancer = 3,
            Book = 4,
            Skill1 = 5,
            Skill2 = 6,
            Skill3 = 7,
            Skill4 = 8,
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.TopLayer;
            }
        }

        public override string url
        {
            get
            {
                return "UI/Role/SkillOpenView.assetbundle";
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// MainView.Instance must already hold the listed button paths, since they are looked up
        /// here once and used later as icon sources and targets.
        /// </summary>
        protected override void Init()
        {
            this.go_mask = this.FindChild("mask");
            this.btn_mask = this.FindInChild<Button>("mask");
            // A mask click takes the same close path as the timer, so the popup can be dismissed
            // before the effect finishes.
            this.btn_mask.onClick = this.onCloseView;
            this.go_show = this.FindChild("show");
            this.go_function = this.FindChild("function");
            this.go_functionEffect = this.FindChild("function/effect");
            this.go_huanlingShow = this.FindChild("show/huanling");
            spr_hlbg = go_huanlingShow.FindInChild<UISprite>("background");
            spr_hlicon = go_huanlingShow.FindInChild<UISprite>("icon");
            spr_hlnuqi = go_huanlingShow.FindInChild<UISprite>("nuqi");
            spr_functionIcon = this.FindInChild<UISprite>("show/functionIcon");
            spr_name = this.FindInChild<UISprite>("function/name");

            this.btn_fa = MainView.Instance.FindChild("skillbtns/container/jineng/btn_fa");
            this.btn_shengWu = MainView.Instance.FindChild("topright/container/content/horizontal/btn_halidomActive");
            this.btn_shenBing = MainView.Instance.FindChild("topright/container/content/horizontal/btn_ShenBingActive");
            this.btn_spellBook = MainView.Instance.FindChild("topright/container/content/horizontal/btn_SpellbookActive");
            this.btn_dancer = MainView.Instance.FindChild("topright/container/content/horizontal/btn_dancerActive");

            this.go_skill = this.FindChild("skill");
            this.go_skillEffect = this.FindChild("skill/effect");
            this.spr_skillIcon = this.FindInChild<UISprite>("show/skillIcon");
            this.lab_skillName = this.FindInChild<UILabel>("skill/name");
            this.btn_skill1 = MainView.Instance.FindChild("skillbtns/container/jineng/btn_jineng1");
            this.btn_skill2 = MainView.Instance.FindChild("skillbtns/container/jineng/btn_jineng2");
            this.btn_skill3 = MainView.Instance.FindChild("skillbtns/container/jineng/btn_jineng3");
            this.btn_skill4 = MainView.Instance.FindChild("skillbtns/container/jineng/btn_jineng4");
        }

        /// <summary>
        /// SetIsSkill must run before the load starts, because EffectCreateCallBack reads isSkill
        /// and effectPos.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            MainBottomRightView.Instance.reset();
            this.SetIsSkill();
            if (isSkill)
            {
                this.spr_skillIcon.atlas = AtlasManager.Instance.GetAtlas("SkillIcon");
                BatchLoader.LoadUnit("Effect/UI/" + skillEffectId + ".assetbundle", null, EffectCreateCallBack);
            }
            else
            {
                BatchLoader.LoadUnit("Effect/Main/" + effectId + ".assetbundle", null, EffectCreateCallBack);
                // Called only for function unlocks, whose target buttons sit in the top-right
                // horizontal group.
                MainTopRightView.Instance.SetButtonPosition();
            }
            // Cleared on each opening so a reused instance can close again.
            isInMove = false;
            SetInfo();
        }
        
        /// <summary>
        /// Switches groups by scaling them to zero rather than deactivating them. Example: isSkill
        /// true gives the function group and function icon scale 0, the skill group and skill icon
        /// scale 1, the show group at (-97, 0, 0) and effectPos (250, 250, 250).
        /// </summary>
        private void SetIsSkill()
        {
            this.go_function.transform.localScale = isSkill ? Vector3.zero : Vector3.one;
            this.go_skill.transform.localScale = isSkill ? Vector3.one : Vector3.zero;
            this.go_show.transform.localPosition = isSkill ? new Vector3(-97f, 0f, 0f) : Vector3.zero;
            this.spr_functionIcon.transform.localScale = isSkill ? Vector3.zero : Vector3.one;
            this.spr_skillIcon.transform.localScale = isSkill ? Vector3.one : Vector3.zero;
            this.effectPos = isSkill ? Vector3.one * 250 : Vector3.one * 300;
        }

        /// <summary>
        /// Runs when the effect asset finishes loading, possibly after the view has gone away.
        /// </summary>
        private void EffectCreateCallBack(GameObject go)
        {
            // Unity's null comparison also holds for a destroyed object, so a view closed before
            // loading ends discards the effect instead of parenting it.
            if (null == gameObject)
            {
                GameObject.Destroy(go);
                return;
            }
            if (model != null)
            {
                GameObject.Destroy(go);
                return;
            }

            model = go;
            NGUITools.SetLayer(go, LayerMask.NameToLayer("TopUI"));
            // Parented under the visible group's effect anchor and placed at its origin.
            go.transform.parent = isSkill ? go_skillEffect.transform : go_functionEffect.transform;
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = this.effectPos;

            go.SetActive(true);
            NGUITools.SetLayer(go_show, LayerMask.NameToLayer("TopUI"));
            // Either way the popup closes itself after one second; if the mask was clicked first,
            // the isInMove and IsOpened checks make this call do nothing.
            vp_Timer.In(isSkill ? 1f : 1f, () => { this.onCloseView(null); });
        }    

        /// <summary>
        /// HuanLing shows the three-sprite copy of btn_fa and hides the generic icon. Other
        /// function types copy the target button's background sprite and pick a name image. Skill1
        /// to Skill4 copy the button icon and look the name up from the player's skill list.
        /// </summary>
        private void SetInfo()
        {
            go_huanlingShow.SetActive(type == Skill.HuanLing);
            NGUITools.SetActive(spr_functionIcon, !(type == Skill.HuanLing));
            switch (type)
            {
                case Skill.ShenBing:
                    spr_name.spriteName = "image_gnkq_shenbing";
                    spr_functionIcon.spriteName = btn_shenBing.FindInChild<UISprite>("background").spriteName;
                    break;
                case Skill.ShengWu:
                    spr_name.spriteName = "image_gnkq_shengwu";
                    spr_functionIcon.spriteName = btn_shengWu.FindInChild<UISprite>("background").spriteName;
                    break;
                case Skill.Dancer:
                    spr_name.spriteName = "image_gnkq_nvpu";
                    spr_functionIcon.spriteName = btn_dancer.FindInChild<UISprite>("background").spriteName;
                    break;
                case Skill.Book:
                    spr_name.spriteName = "image_gnkq_mofashu";
                    spr_functionIcon.spriteName = btn_spellBook.FindInChild<UISprite>("background").spriteName;
                    break;
                case Skill.HuanLing:
                    spr_name.spriteName = "image_gnkq_huanling";
                    // Hides the real button while the popup shows its copy; onCloseView turns it
                    // back on for any non-skill unlock.
                    btn_fa.SetActive(false);
                    spr_hlbg.spriteName = btn_fa.FindInChild<UISprite>("background").spriteName;
                    spr_hlicon.spriteName = btn_fa.FindInChild<UISprite>("icon").spriteName;
                    spr_hlnuqi.spriteName = btn_fa.FindInChild<UISprite>("nuqi").spriteName;
                    break;
                case Skill.Skill1:
                    this.spr_skillIcon.spriteName = btn_skill1.FindInChild<UISprite>("icon").spriteName;
                    // Skill1 to Skill4 read skills entries 1 to 4, so entry 0 is not used here.
                    lab_skillName.text = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>(MeVo.instance.skills[1]).name;
                    break;
                case Skill.Skill2:
                    this.spr_skillIcon.spriteName = btn_skill2.FindInChild<UISprite>("icon").spriteName;
                    lab_skillName.text = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>(MeVo.instance.skills[2]).name;
                    break;
                case Skill.Skill3:
                    this.spr_skillIcon.spriteName = btn_skill3.FindInChild<UISprite>("icon").spriteName;
                    lab_skillName.text = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>(MeVo.instance.skills[3]).name;
                    break;
                case Skill.Skill4:
                    this.spr_skillIcon.spriteName = btn_skill4.FindInChild<UISprite>("icon").spriteName;
                    lab_skillName.text = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>(MeVo.instance.skills[4]).name;
                    break;
            }
        }

        /// <summary>
        /// isSkill picks the layout separately from type; Skill1 to Skill4 fill only the skill
        /// group, so they display properly only with isSkill true.
        /// </summary>
        public void OpenTheView(Skill type, bool isSkill = false)
        {
            // Read before OpenView runs, so it reflects the state from before this popup.
            isHavOpenView = ViewManager.hasOpen;
            this.isSkill = isSkill;
            this.type = type;
            this.OpenView();
        }

        /// <summary>
        /// Example: Dancer 3 becomes 2 and Book 4 becomes 3; HuanLing would become -1, but callers
        /// skip it.
        /// </summary>
        private MainActiveThingView.Type Conversion(Skill type)
        {
            return (MainActiveThingView.Type)((int)type - 1);
        }

        /// <summary>
        /// Takes the GameObject argument only to match the button click signature; the timer passes
        /// null.
        /// </summary>
        private void onCloseView(GameObject go)
        {
            if (isInMove || !IsOpened)
                return;
            isInMove = true;
            // pos is a local position, so go_show is moved below that button's parent further down
            // to share its coordinate space. The parents match the lookup paths: jineng for btn_fa
            // and the skill buttons, the horizontal group for the function buttons.
            switch (type)
            {
                case Skill.HuanLing:
                    this.pos = btn_fa.transform.localPosition;
                    break;
                case Skill.ShengWu:
                    this.pos = this.btn_shengWu.transform.localPosition;
                    break;
                case Skill.ShenBing:
                    this.pos = this.btn_shenBing.transform.localPosition;
                    break;
                case Skill.Dancer:
                    this.pos = this.btn_dancer.transform.localPosition;
                    break;
                case Skill.Book:
                    this.pos = this.btn_spellBook.transform.localPosition;
                    break;
                case Skill.Skill1:
                    this.pos = this.btn_skill1.transform.localPosition;
                    break;
                case Skill.Skill2:
                    this.pos = this.btn_skill2.transform.localPosition;
                    break;
                case Skill.Skill3:
                    this.pos = this.btn_skill3.transform.localPosition;
                    break;
                case Skill.Skill4:
                    this.pos = this.btn_skill4.transform.localPosition;
                    break;
            }
            // Hides everything but the icon group so only the icon travels.
            go_mask.SetActive(false);
            go_function.SetActive(false);
            go_skill.SetActive(false);
            if (IsOpened)
            {
                if(type == Skill.HuanLing)
                {
                   go_show.transform.parent = btn_fa.transform.parent;
                }
                else if(isSkill)
                {
                    go_show.transform.parent = btn_skill1.transform.parent;
                }
                else
                {
                    go_show.transform.parent = MainView.Instance.FindChild("topright/container/content/horizontal").transform;
                }

                // With no view open beforehand the icon tweens for 0.5 seconds and the finish
                // steps run in a matching timer; otherwise they run at once without movement.
                if (!isHavOpenView)
                {
                    TweenPosition.Begin(go_show, 0.5f, pos);
                    vp_Timer.In(0.5f, () =>
                    {
                        if(!isSkill)
                        {
                            // Re-enabled for every non-skill unlock, restoring the button SetInfo
                            // hid for HuanLing.
                            btn_fa.SetActive(true);
                        }
                        CloseView();

                        if (type != Skill.HuanLing && !isSkill)
                        {
                            // Only function unlocks other than HuanLing open the matching activity
                            // view.
                            MainActiveThingView.Instance.OpenView(Conversion(type), true);
                        }
                        MainTopRightView.Instance.UpdateButtonByOpenState();
                        ShenBingMode.Instance.NeedReCheckActive = true;
                        // go_show now hangs under MainView rather than this view, so closing this
                        // view would not remove it; it has to be destroyed explicitly.
                        GameObject.Destroy(go_show);
                    });
                }
                else
                {
                    if (!isSkill)
                    {
                        btn_fa.SetActive(true);
                    }
                    CloseView();

                    if (type != Skill.HuanLing && !isSkill)
                    {
                        MainActiveThingView.Instance.OpenView(Conversion(type), true);
                    }
                    MainTopRightView.Instance.UpdateButtonByOpenState();
                    GameObject.Destroy(go_show);
                }
            }
        }

        #endregion

        private GameObject button;
        private GameObject view;
        /// <summary>
        /// Binds each child button of the object named LYYS so a click activates the child of
        /// LYYSimage whose name is that button's index. Example: a click on child 2 activates child
        /// "2".
        /// </summary>
        public void aaa()
        {
            button = GameObject.Find("LYYS");
            view = GameObject.Find("LYYSimage");
            for (int i = 0; i < button.transform.childCount; i++)
            {
                // Copied per pass because the for variable is shared by all closures; without the
                // copy every click would use the final count.
                int index = i;
                button.transform.GetChild(i).GetComponentInChildren<Button>().onClick = (go) =>
                {
                    view.transform.Find(index.ToString()).gameObject.SetActive(true);
                };
            }
        }
    }
}
