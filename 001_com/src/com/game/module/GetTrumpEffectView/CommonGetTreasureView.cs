/*
 * Shows a full-screen, top-layer popup for one newly obtained reward: a pet, an equipment or item
 * gift, a mount, wing, weapon skin, elf, holy relic, dancer, spellbook, guard sprite, fashion,
 * amulet, title, photo frame or chat bubble. A public Show/Open method in the companion part
 * stores the reward id, sets openType and calls OpenView. HandleAfterOpenView then branches on
 * openType to fill the labels, an item icon or a 3D model, and starts a 15-second auto-close
 * timer. Every way of closing (mask, button, timer or reconnect) runs HandleBeforeCloseView, which
 * releases models and effects, fires pending callbacks and guide actions, and may open follow-up
 * views.
 */
using com.game.Public.Message;
using com.game.vo;
using com.u3d.bases.display.character;
using com.game.manager;
using com.game.data;
using UnityEngine;
using Com.Game.Module.Role;
using Com.Game.Module.Manager;
using Com.Game.Module.Trump;
using com.game.module.effect;
using com.game.consts;
using Com.Game.Module.Activity;
using com.game.sound;
using Assets.Scripts.com.game.module.VIP;
using Com.Game.Module.Elf;
using com.game.module.test;
using Com.Game.Module.LuckDraw;
using Com.Game.Module.CommonNewItemsAlert;
using com.game.module.Task;
using com.game.module.TurnPlate;

namespace com.game.module.GetTrumpEffectView
{
    public partial class CommonGetTreasureView : BaseView<CommonGetTreasureView>
    {
        //打开类型
        public enum OpenType
        {
            /// <summary>
            /// Selects which branch of HandleAfterOpenView fills the view; each public open method
            /// writes it just before calling OpenView, so the last call before opening decides the
            /// content.
            /// </summary>
            TrumpAndPet,
            GodWeapon,
            SpecialFromChoujiang,
            Mount,
            Sprite,
            Wing,
            Fashion,
            ShenBing,
            ELFN,
            Holy,
            Dancer,
            Spellbook,
            Amulet,
            Title,
            PhotoFrame,
            ChatBubble
        } ;

        #region 父类方法
        public override string url { get { return "UI/CommonGetTreasure/CommonGetTreasureView.assetbundle"; } }

        public override ViewLayer layerType { get { return ViewLayer.TopUILabyer; } }

        public override bool IsFullUI { get { return true; } }

        public override bool isDestroy { get { return true; } }

        public override ShowTweenType isShowTween { get { return ShowTweenType.SCALE; } }

        /// <summary>
        /// Runs once to cache child widgets by hierarchy path and wire both close handlers; the
        /// paths must match the prefab in the asset bundle named by url.
        /// </summary>
        protected override void Init()
        {
            btn_mask = FindInChild<Button>("mask");
            btn_mask.onClick = delegate(GameObject o)
            {
                CloseView();
            };
            // petGo is the parent of modelContainer; branches that show a 3D model activate petGo,
            // and every model loader parents its object under modelContainer.
            petGo = FindChild("info/pet");
            modelContainer = FindChild("info/pet/modelContainer");
            txtName = FindInChild<UILabel>("info/name");
            txtDesc = FindInChild<UILabel>("info/desc");
            txtSkill = FindInChild<UILabel>("info/skill");
            lab_type = FindInChild<UILabel>("info/lab_type");
            // Adds an ItemContainer to the "info/trump" node at runtime and keeps it as the icon
            // slot that the item-style branches fill.
            trumpItem = FindChild("info/trump").AddComponent<ItemContainer>().initContainer();
            spr_title = FindInChild<UISprite>("info/title");
            // The title sprite starts hidden; only the Title, PhotoFrame and ChatBubble branches
            // turn it on.
            NGUITools.SetActive(spr_title, false);
            // The root stays hidden until HandleAfterOpenView reactivates it at the end of its
            // setup.
            gameObject.SetActive(false);
            // The confirm button closes first; for a Holy reward it then opens the role view's
            // holy panel, but only the first time for this player on this device.
            NGUITools.FindInChild<Button>(gameObject, "btn").onClick = delegate(GameObject obj)
            {
                CloseView();
                if (openType == OpenType.Holy)
                {
                    // The PlayerPrefs key joins the player Id with a fixed suffix, so each
                    // character gets its own flag; for example Id 1234 gives "1234OpenType.Holy".
                    // The flag is saved immediately so a crash cannot show the panel twice.
                    if (PlayerPrefs.GetInt(MeVo.instance.Id + "OpenType.Holy", 0) == 0)
                    {
                        PlayerPrefs.SetInt(MeVo.instance.Id + "OpenType.Holy", 1);
                        PlayerPrefs.Save();
                        // The seven-day login view is closed before the role view opens.
                        if (Singleton<LoginSevenDayView>.Instance.IsOpened)
                        {
                            Singleton<LoginSevenDayView>.Instance.CloseView();
                        }
                        Singleton<RoleView>.Instance.OpenHalidom();
                    }
                }
            };
        }

        /// <summary>
        /// Fills the popup for the current openType after the base class has opened it; the id
        /// field matching that type must already be set by the open method.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            // A very large panel depth makes this panel draw above the other NGUI panels; the
            // player's walking is also stopped while the popup is up.
            gameObject.GetComponent<UIPanel>().depth = 100000;
            MeVo.instance.Controller.StopWalk(true);
            SoundMgr.Instance.PlayUIAudio("3017");
            map.MyCamera.Instance.MainCamera.enabled = true;
            // The type label is hidden by default and each branch turns it back on; in the
            // SpecialFromChoujiang case showSpecialItem does this itself.
            lab_type.gameObject.SetActive(false);
            if (openType == OpenType.TrumpAndPet)
            {
                lab_type.gameObject.SetActive(true);
                lab_type.text = LanguageManager.GetWord("CommonGetTreasure_200");
                showTrumpInfo();
            }
            else if (openType == OpenType.GodWeapon)
            {
                lab_type.gameObject.SetActive(true);
                lab_type.text = LanguageManager.GetWord("CommonGetTreasure_300");
                showWeaponInfo();
            }
            else if (openType == OpenType.SpecialFromChoujiang)
            {
                showSpecialItem();
            }
            else if (openType == OpenType.ELFN)
            {
                lab_type.gameObject.SetActive(true);
                lab_type.text = LanguageManager.GetWord("CommonGetTreasure_400");
                trumpItem.gameObject.SetActive(false);
                showElfNInfo();
            }
            else if (openType == OpenType.Holy)
            {
                lab_type.gameObject.SetActive(true);
                lab_type.text = LanguageManager.GetWord("CommonGetTreasure_500");
                trumpItem.gameObject.SetActive(false);
                showHolyInfo();
            }
            else if (openType == OpenType.Amulet)
            {
                lab_type.gameObject.SetActive(true);
                lab_type.text = LanguageManager.GetWord("CommonGetTreasure_600");
                // An amulet id is looked up in the equipment table for its name. The icon's click
                // and press handlers are cleared so it only displays the item and does not open
                // tips.
                SysEquipVo currentvo = BaseDataMgr.instance.getEquipVo(amulet);
                txtName.text = currentvo.name;
                trumpItem.gameObject.SetActive(true);
                trumpItem.setGoods(amulet, 0, true);
                trumpItem.updateGoodsSprite(true);
                trumpItem.onClick = null;
                trumpItem.onPress = null;
            }
            else if (openType == OpenType.PhotoFrame)
            {
                lab_type.gameObject.SetActive(true);
                trumpItem.gameObject.SetActive(false);
                lab_type.text = LanguageManager.GetWord("CommonGetTreasure_700");
                spr_title.gameObject.SetActive(true);
                // The frame icon comes from the wardrobe row's resource_id, not from the id
                // itself.
                SysWardrobeVo data = BaseDataMgr.instance.GetDataById<SysWardrobeVo>(PhotoFrameid);
                spr_title.SetPhotoFrameIcon(data.resource_id);
                spr_title.MakePixelPerfect();

                txtName.text = data.name;
            }
            else if (openType == OpenType.ChatBubble)
            {
                lab_type.gameObject.SetActive(true);
                trumpItem.gameObject.SetActive(false);
                lab_type.text = LanguageManager.GetWord("CommonGetTreasure_800");
                spr_title.gameObject.SetActive(true);
                SysWardrobeVo data = BaseDataMgr.instance.GetDataById<SysWardrobeVo>(ChatBubbleid);
                // The bubble icon is set from resource_id plus one; for example resource_id 7
                // loads bubble icon 8.
                spr_title.SetBubblesIcon(data.resource_id + 1);
                spr_title.MakePixelPerfect();

                txtName.text = data.name;
            }
            else if (openType == OpenType.Title)
            {
                lab_type.gameObject.SetActive(true);
                trumpItem.gameObject.SetActive(false);
                lab_type.text = LanguageManager.GetWord("CommonGetTreasure_900");
                spr_title.gameObject.SetActive(true);
                spr_title.atlas = Singleton<AtlasManager>.Instance.GetAtlas("TitleIcon");
                UIGrid grid = spr_title.gameObject.FindInChild<UIGrid>("grid");
                // Ids above 1000 are read from SysTitleVo, the sprite is named by the id itself,
                // and the star grid is hidden. Ids up to 1000 are read from SysfameVo, the sprite
                // comes from res_id, and stars are shown.
                if (titleid > 1000)
                {
                    SysTitleVo vo = BaseDataMgr.instance.GetDataById<SysTitleVo>(titleid);
                    txtName.text = vo.name;
                    spr_title.spriteName = titleid.ToString();
                    grid.SetActive(false);
                }
                else
                {
                    grid.SetActive(true);
                    SysfameVo vo = BaseDataMgr.instance.GetDataById<SysfameVo>(titleid);
                    txtName.text = vo.title_name;
                    spr_title.spriteName = vo.res_id.ToString();
                    // Shows the first vo.star of the three star items; for example star 2
                    // activates item0 and item1 and hides item2. The grid is then raised by
                    // star_height and repositioned.
                    for (int i = 0; i < 3; i++)
                    {
                        NGUITools.FindChild(grid.gameObject, "item" + i).SetActive(i < vo.star);
                    }
                    grid.transform.localPosition = new Vector3(0, vo.star_height, 0);
                    grid.Reposition();
                }
                spr_title.MakePixelPerfect();
                // The scale is applied after MakePixelPerfect, so the title ends up 1.2 times its
                // native pixel size.
                spr_title.transform.localScale = new Vector3(1.2f, 1.2f, 0);
            }
            else if (openType == OpenType.Mount || openType == OpenType.Wing || openType == OpenType.ShenBing)
            {
                // Mount, Wing and ShenBing share one role-model path: loadSimpleRoleModel builds
                // the player's role, and LoadSimpleRoleCallBack applies the mount, wing or weapon
                // depending on openType.
                petGo.SetActive(true);
                trumpItem.gameObject.SetActive(false);
                loadSimpleRoleModel();
                if (openType == OpenType.Wing)
                {
                    lab_type.gameObject.SetActive(true);
                    lab_type.text = LanguageManager.GetWord("CommonGetTreasure_1000");
                    txtName.text = GetWingName(wingId);
                }
                else if (openType == OpenType.Mount)
                {
                    lab_type.gameObject.SetActive(true);
                    lab_type.text = LanguageManager.GetWord("CommonGetTreasure_1100");
                    // The mount name is taken from SysMount when that table has the id, and
                    // otherwise from SysMountAdvance.
                    SysMount mount = BaseDataMgr.instance.GetDataById<SysMount>(mountId);
                    if (mount != null)
                        txtName.text = mount.name;
                    else
                        txtName.text = BaseDataMgr.instance.GetDataById<SysMountAdvance>(mountId).name;
                }
                else if (openType == OpenType.ShenBing)
                {
                    lab_type.gameObject.SetActive(true);
                    lab_type.text = LanguageManager.GetWord("CommonGetTreasure_1200");
                    SysWeaponAadvance currentvo = BaseDataMgr.instance.GetDataById<SysWeaponAadvance>(shenbingid);
                    // The weapon name array is indexed by the player's job minus one; for example
                    // job 2 reads name[1].
                    txtName.text = currentvo.name[MeVo.instance.job - 1];
                }
            }
            else if (openType == OpenType.Dancer)
            {
                lab_type.gameObject.SetActive(true);
                lab_type.text = LanguageManager.GetWord("CommonGetTreasure_1300");
                petGo.SetActive(true);
                trumpItem.gameObject.SetActive(false);
                LoadDancerMode();
                SysDancerAdvanceVo data = BaseDataMgr.instance.GetDataById<SysDancerAdvanceVo>(dancerId);
                txtName.text = data.name;
            }
            else if (openType == OpenType.Spellbook)
            {
                lab_type.gameObject.SetActive(true);
                lab_type.text = LanguageManager.GetWord("CommonGetTreasure_1400");
                petGo.SetActive(true);
                trumpItem.gameObject.SetActive(false);
                LoadSpellbookMode();
                SysSpellbook data = BaseDataMgr.instance.GetDataById<SysSpellbook>(spellbookId);
                txtName.text = data.name;
            }
            else if (openType == OpenType.Sprite)
            {
                lab_type.gameObject.SetActive(true);
                lab_type.text = LanguageManager.GetWord("CommonGetTreasure_1500");
                petGo.SetActive(true);
                trumpItem.gameObject.SetActive(false);
                LoadGuardSpriteModel();
                SysGuardAdvance data = BaseDataMgr.instance.GetDataById<SysGuardAdvance>(spriteId);
                txtName.text = data.name;
            }
            else if (openType == OpenType.Fashion)
            {
                lab_type.gameObject.SetActive(true);
                lab_type.text = LanguageManager.GetWord("CommonGetTreasure_1600");
                petGo.SetActive(true);
                trumpItem.gameObject.SetActive(false);
                loadRoleModel();
                SysWardrobeVo data = BaseDataMgr.instance.GetDataById<SysWardrobeVo>(fashionId);
                txtName.text = data.name;
            }
            // Switching the root off and then on leaves it active and forces its components
            // through disable and enable again, even when it was already active.
            gameObject.SetActive(false);
            gameObject.SetActive(true);
            // Closes the popup automatically after 15 seconds. HandleBeforeCloseView cancels
            // timers under this method's name, so a manual close stops the pending call.
            vp_Timer.In(15, ColseCommonGetTreasureView);
        }

        /// <summary>
        /// The cleanup order matters: guide and task hooks are decided first, then timers, models
        /// and effects are released, then follow-up views and the deferred callbacks are scheduled.
        /// </summary>
        protected override void HandleBeforeCloseView()
        {
            // An open VIP view reloads its weapon model when this popup closes.
            if (Singleton<VIPView>.Instance.IsOpened)
            {
                Singleton<VIPView>.Instance.loadWeaponModel();
            }

            // A guide callback is one-shot and takes priority. Only when there is none does
            // automatic task seeking resume, and only outside a lottery, with no pending
            // after-close guide, and below level 82; it runs on the next timer tick.
            if (guideCallBack != null)
            {
                guideCallBack();
                guideCallBack = null;
            }
            else if (!isLuckDraw && AfterCloseGuideDelegate == null && MeVo.instance.Level < 82)
            {
                vp_Timer.In(0, delegate()
                {
                    Singleton<TaskModel>.Instance.AutoFindTask(false);
                });
            }
            // Reset here so the next open starts with lottery mode off unless the caller passes it
            // again.
            isLuckDraw = false;
            vp_Timer.CancelAll("ColseCommonGetTreasureView");
            ptrump = null;
            // destroyModel releases the pet and elf displays.
            destroyModel();
            currentTrump = null;

            if (_effectBgControler != null)
            {
                _effectBgControler.Clear(true);
                _effectBgControler = null;
            }
            if (_effectTrumpControler != null)
            {
                _effectTrumpControler.Clear(true);
                _effectTrumpControler = null;
            }
            // A pending new-items alert opens only after this popup closes.
            if (Singleton<CommonNewItemsAlertView>.Instance.ShowAfterTrumpEffect)
            {
                Singleton<CommonNewItemsAlertView>.Instance.OpenView();
            }
            // Closing a Dancer reward also opens the skill-unlock view, once the player's level
            // reaches the open level configured under 231.
            if (openType == OpenType.Dancer)
            {
                if(MeVo.instance.Level >= OpenLevelLimitManager.GetOpenLevel(231))
                    Singleton<SkillOpenView>.Instance.OpenTheView(SkillOpenView.Skill.ShenBing);
            }
            // The caller's callback runs half a second after close. The field is not cleared here,
            // so it stays set until another open method writes it.
            if (callBack != null)
            {
                vp_Timer.In(0.5f, delegate()
                {
                    callBack();
                });
            }
            if (AfterCloseGuideDelegate != null)
            {
                // Run once the view has closed, since the guide waits while it is open.
                System.Action guide = AfterCloseGuideDelegate;
                AfterCloseGuideDelegate = null;
                vp_Timer.In(0, delegate() { guide(); });
            }
        }

        public override bool IsCloseCantrol { get { return false; } }

        /// <summary>
        /// A reconnect simply closes the popup and runs the normal close cleanup.
        /// </summary>
        public override void OnReConnect ()
        {
            CloseView();
        }
        /// <summary>
        /// Pet and elf displays are released before the base teardown destroys the view.
        /// </summary>
        public override void Destroy()
        {
            destroyModel();
            base.Destroy();
        }

        #endregion
    }
}
