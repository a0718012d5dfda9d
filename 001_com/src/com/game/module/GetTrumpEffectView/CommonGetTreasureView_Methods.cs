/*
 * Holds the popup's state and the helpers behind it: one id field per reward kind, the public open
 * methods, and loaders that build and place 3D models. Each open method writes its id and openType
 * and then calls OpenView, so the latest call decides what HandleAfterOpenView shows. Model
 * loading is asynchronous. Each loader creates a display with a ModelLoadCallBack, and that
 * callback either releases the model when the view is gone or parents it under modelContainer,
 * scales it and moves it to the TopUI layer. CheckSpecial sends lottery gifts that are pets,
 * mounts or elves to their own presentation, but only when the player's owned count has grown.
 */
using System;
using com.game.Public.Message;
using com.game.vo;
using com.u3d.bases.display;
using com.u3d.bases.display.character;
using com.game.manager;
using com.game.data;
using UnityEngine;
using com.game.Public.Confirm;
using Com.Game.Module.Role;
using Com.Game.Module.Manager;
using Com.Game.Module.Trump;
using com.game.module.effect;
using com.game.consts;
using com.game.module.Activity;
using com.game.sound;
using Assets.Scripts.com.game.module.VIP;
using com.game.module.Mall;
using Com.Game.Module.Elf;
using com.game.module.test;
using Com.Game.Module.LuckDraw;
using com.game.module.TurnPlate;

namespace com.game.module.GetTrumpEffectView
{
    public partial class CommonGetTreasureView : BaseView<CommonGetTreasureView>
    {
        /// <summary>
        /// The default type; it is overwritten by every open method before OpenView.
        /// </summary>
        private OpenType openType = OpenType.TrumpAndPet;
        /// <summary>
        /// Caller's completion action; HandleBeforeCloseView runs it 0.5 seconds after close.
        /// CheckSpecial may also run it at once when nothing is shown.
        /// </summary>
        private System.Action callBack = null;
        /// <summary>
        /// One-shot action set through AddGuideCallBack; when present, it replaces the automatic
        /// task search on close.
        /// </summary>
        private System.Action guideCallBack = null;
        /// <summary>
        /// Set by the guide while this view is open: the guide is tried again once the view has closed.
        /// </summary>
        public System.Action AfterCloseGuideDelegate = null;
        /// <summary>
        /// When true, the automatic task search on close is skipped; it is reset to false on every
        /// close.
        /// </summary>
        private bool isLuckDraw = false;

        /// <summary>
        /// Read only by showSpecialItem to decide whether the item description label is filled and
        /// shown.
        /// </summary>
        private bool showDesc = false;
        private const float iconEffectDuration = 0.25f;
        #region 基础属性

        /// <summary>
        /// The trump packet from the second OpenGetTrump overload; it is cleared on close.
        /// </summary>
        private PCustomDataType.PTrump ptrump;

        /// <summary>
        /// Pet id read by showTrumpInfo and the model loader; set by both OpenGetTrump overloads
        /// and by CheckSpecial's pet branch.
        /// </summary>
        private uint trumpId;

        /// <summary>
        /// Gift and count shown by showSpecialItem; the gift's id picks the table and, for
        /// equipment, its elemType sets the element.
        /// </summary>
        private PCustomDataType.PGift specialPgift;
        private uint itemNum;
        #endregion

        #region UI相关属性

        UILabel txtName;
        UILabel txtDesc;
        UILabel txtSkill;
        UILabel lab_type;
        ItemContainer trumpItem;
        GameObject petGo;
        GameObject modelContainer;
        /// <summary>
        /// UI effect controllers; on close each one is cleared and set back to null.
        /// </summary>
        EffectControler _effectTrumpControler;
        EffectControler _effectBgControler;
        private Button btn_mask;
        #endregion

        #region 宠物私有属性和方法

        /// <summary>
        /// Pet data for the model being loaded; onTrumpModelLoadBack reads its SysTrump and
        /// SysAdvance rows for scale and angle. It is cleared on close.
        /// </summary>
        private TrumpVo currentTrump;
        private com.u3d.bases.display.character.PetDisplay petDisplay;


        #endregion

        #region	武器

        // 角色展示对象
        private Com.Game.Module.Role.RoleDisplay RoleModel;

        /// <summary>
        /// One id per reward kind, each written only by its own open method and read by the
        /// matching branch. They are not reset on close, so an old value stays until that method
        /// runs again.
        /// </summary>
        private uint mountId = 0;
        private uint wingId = 0;
        private uint spriteId = 0;
        private uint fashionId = 0;
        private uint shenbingid = 0;
        private uint ElfNID = 0;
        private uint HolyID = 0;
        private uint dancerId = 0;
        private uint spellbookId = 0;
        private uint amulet = 0;
        private uint titleid = 0;
        private uint PhotoFrameid = 0;
        private uint ChatBubbleid = 0;
        /// <summary>
        /// Star count passed to MountMode.GetGradeFromStar to pick the mount grade shown.
        /// </summary>
        private byte mountStar = 0;
        private GuardDisplay guardDisplay;
        private DancerDisplay dancerDisplay;
        private SpellbookDisplay spellbookDisplay;
        private UISprite spr_title;
        #endregion
        #region 打开界面

        public void OpenGodWeapon(System.Action _callBack = null)
        {
            callBack = _callBack;
            openType = OpenType.GodWeapon;
            OpenView();
        }


        /// <summary>
        /// Passing null, the default, removes a previously registered guide callback.
        /// </summary>
        public void AddGuideCallBack(System.Action callBack = null)
        {
            guideCallBack = callBack;
        }

        /// <summary>
        /// Opens by bare pet id. It leaves isLuckDraw and ptrump unchanged, so a lottery flag from
        /// an earlier call can carry over until the view closes.
        /// </summary>
        public void OpenGetTrump(uint trumpId, System.Action _callBack = null)
        {
            openType = OpenType.TrumpAndPet;
            this.trumpId = trumpId;
            callBack = _callBack;
            OpenView();
        }


        /// <summary>
        /// The pet id is taken from the packet; ptrump must not be null.
        /// </summary>
        public void OpenGetTrump(PCustomDataType.PTrump ptrump, System.Action _callBack = null, bool isLuckDraw = false)
        {
            this.isLuckDraw = isLuckDraw;
            openType = OpenType.TrumpAndPet;
            this.ptrump = ptrump;
            this.trumpId = ptrump.trumpId;
            callBack = _callBack;
            OpenView();
        }
        /// <summary>
        /// callBack is stored before CheckSpecial so that both the routed mount and elf views and
        /// the duplicate case use this caller's callback. When CheckSpecial returns false, the item
        /// view is not opened here.
        /// </summary>
        public void OpenGetSpecialFromChoujiang(PCustomDataType.PGift pgift,uint num=1,System.Action _callBack = null,bool isShowDesc = false, bool isLuckDraw = false)
        {
            callBack = _callBack;
            if (!CheckSpecial(pgift.id))
                return;

            this.isLuckDraw = isLuckDraw;
            openType = OpenType.SpecialFromChoujiang;
            specialPgift = pgift;
            itemNum = num;
            showDesc = isShowDesc;
            OpenView();
        }
        /// <summary>
        /// Returns true only when the id is missing from the item table or the item is none of the
        /// three special kinds; those cases get the generic item view. Each special kind either
        /// opens its own view or, for a duplicate, just runs callBack.
        /// </summary>
        private bool CheckSpecial(uint id)
        {
            uint trumpId = 0;
            bool showItem = false;
            SysItemVo itemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(id);
            if (itemVo == null)
                return true;
            // The "other" field holds a bracketed list whose first entry is the reward id. For
            // example "[3001,2]" becomes "3001,2" after TrimStart, then ["3001","2"], giving 3001.
            // When the field is "0", the id stays 0.
            if (itemVo.other != "0")
            {
                string[] ids = itemVo.other.TrimStart('[').Split(',');
                trumpId = uint.Parse(ids[0]);
            }
            if (itemVo.type == 5 && itemVo.subtype == 6)
            {
                // LuckDrawView keeps the last seen owned count. A larger current count means the
                // gift is new: the count is updated and the reward is shown. For example, a cached
                // 4 against 5 owned shows it and stores 5, while 5 against 5 only runs callBack.
                if (Singleton<TrumpMode>.Instance.AllTrumps.Count > Singleton<LuckDrawView>.Instance.trumpCount)
                {
                    Singleton<LuckDrawView>.Instance.trumpCount = Singleton<TrumpMode>.Instance.AllTrumps.Count;
                    OpenGetTrump(trumpId, callBack);
                }
                else
                {
                    if (callBack != null) callBack();
                }
            }
            else if (itemVo.type == 9 && itemVo.subtype == 2)//座驾
            {
                // Same count check as the pet branch, against the mount list; a new mount opens
                // with star 0.
                if (Singleton<MountMode>.Instance.MountList.Count > Singleton<LuckDrawView>.Instance.mountCount)
                {
                    Singleton<LuckDrawView>.Instance.mountCount = Singleton<MountMode>.Instance.MountList.Count;
                    ShowMount(trumpId, 0);
                }
                else
                {
                    if (callBack != null) callBack();
                }
            }
            else if (itemVo.type == 13 && itemVo.subtype == 1)//精灵
            {
                // Same count check against the elf store list. The cached count is updated before
                // ShowElfN, even when ShowElfN returns early because the roulette view is open.
                if (Singleton<ElfMode>.Instance.m_ElfStoreList.Count > Singleton<LuckDrawView>.Instance.elfCount)
                {
                    Singleton<LuckDrawView>.Instance.elfCount = Singleton<ElfMode>.Instance.m_ElfStoreList.Count;
                    ShowElfN(trumpId);
                }
                else
                {
                    if (callBack != null) callBack();
                }
            }
            else
            {
                showItem = true;
            }
            return showItem;
        }

        /// <summary>
        /// Any earlier guard display is released before a new one is requested; the loaded model
        /// arrives in LoadGuardSpriteComplete.
        /// </summary>
        private void LoadGuardSpriteModel()  //加载幻灵显示模型
        {
            if (guardDisplay != null) guardDisplay.Dispose();

            GuardVo guardVo = new GuardVo();
            guardVo.guardID = (int)spriteId;
            guardVo.ModelLoadCallBack = LoadGuardSpriteComplete;
            guardDisplay = DisplayCreater.CreateGuard(guardVo);
        }
        private void LoadDancerMode()
        {
            if (dancerDisplay != null) dancerDisplay.Dispose();

            DancerVo vo = new DancerVo();
            vo.dancerId = dancerId;
            vo.ModelLoadCallBack = LoadDancerComplete;
            dancerDisplay = DisplayCreater.CreateDancer(vo);
        }
        /// <summary>
        /// Releases the loaded model if the view object is destroyed or inactive by the time
        /// loading finishes; otherwise it places the model in the container at 200x scale on the
        /// TopUI layer.
        /// </summary>
        void LoadDancerComplete(BaseDisplay go)
        {
            if (!gameObject || !gameObject.activeSelf)
            {
                go.Dispose();
                return;
            }
            dancerDisplay = (DancerDisplay)go;
            dancerDisplay.GoBase.transform.parent = modelContainer.transform;
            dancerDisplay.GoBase.transform.localPosition = new Vector3(0, 0f, 0);
            dancerDisplay.GoBase.transform.localRotation = Quaternion.Euler(0f, 180f, 0f);
            dancerDisplay.GoBase.transform.localScale = new Vector3(200f, 200f, 200f);
            dancerDisplay.GoBase.SetLayer(LayerMask.NameToLayer("TopUI"));
            dancerDisplay.PlayUIShow(null, true);
        }
        private void LoadSpellbookMode()
        {
            if (spellbookDisplay != null) spellbookDisplay.Dispose();

            SpellbookVo vo = new SpellbookVo();
            vo.m_Lvl = spellbookId;
            vo.ModelLoadCallBack = LoadSpellbookComplete;
            spellbookDisplay = DisplayCreater.CreateSpellbook(vo);
        }
        /// <summary>
        /// Places the spellbook model like the other loaders, then plays the "show" clip only when
        /// the model's first child Animation has a state with that name.
        /// </summary>
        void LoadSpellbookComplete(BaseDisplay go)
        {
            if (!gameObject.activeSelf)
            {
                go.Dispose();
                return;
            }
            spellbookDisplay = (SpellbookDisplay)go;
            spellbookDisplay.GoBase.transform.parent = modelContainer.transform;
            spellbookDisplay.GoBase.transform.localPosition = new Vector3(0, 0f, 0);
            spellbookDisplay.GoBase.transform.localRotation = Quaternion.Euler(0f, 150f, 0f);
            spellbookDisplay.GoBase.transform.localScale = new Vector3(200f, 200f, 200f);
            spellbookDisplay.GoBase.SetLayer(LayerMask.NameToLayer("TopUI"));
            Animation anim = spellbookDisplay.GoBase.GetComponentInChildren<Animation>();
            foreach (AnimationState clip in anim)
            {
                if (clip.name == "show")
                {
                    anim.Play("show");
                }
            }
            
        }

        /// <summary>
        /// Same placement as the other loaders; ChangeDire(3) sets the facing before the show
        /// animation plays.
        /// </summary>
        void LoadGuardSpriteComplete(BaseDisplay go)
        {
            if (!gameObject.activeSelf)
            {
                go.Dispose();
                return;
            }

            guardDisplay = (GuardDisplay)go;
            guardDisplay.GoBase.transform.parent = modelContainer.transform;
            guardDisplay.GoBase.transform.localPosition = new Vector3(0f, 0f, 0);
            guardDisplay.GoBase.transform.localScale = new Vector3(200f, 200f, 200f);
            guardDisplay.GoBase.SetLayer(LayerMask.NameToLayer("TopUI"));
            guardDisplay.ChangeDire(3);
            guardDisplay.PlayUIShow(null, true);
        }

        /// <summary>
        /// 获取插翅名称
        /// </summary>
        /// <param name="wingId"></param>
        /// <returns></returns>
        public static string GetWingName(uint wingId)
        {
            if (GoodsConst.IsEquip(wingId))
            {
                SysEquipVo vo = BaseDataMgr.instance.GetDataById<SysEquipVo>(wingId);
                if (vo != null)
                {
                    return vo.name;
                }

            }
            else if (GoodsConst.IsWardrobe(wingId))
            {
                SysWardrobeVo vo = BaseDataMgr.instance.GetDataById<SysWardrobeVo>(wingId);
                if (vo != null)
                {
                    return vo.name;
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Target of the 15-second auto-close timer; HandleBeforeCloseView cancels timers by this
        /// method's name.
        /// </summary>
        private void ColseCommonGetTreasureView()
        {
            CloseView();
        }
        /// <summary>
        /// Equipment ids read their name and description from the equipment table; all other ids
        /// read them from the item table. The description is shown only when showDesc is set.
        /// </summary>
        void showSpecialItem()
        {
            if (GoodsConst.IsEquip(specialPgift.id))
            {
                lab_type.gameObject.SetActive(true);
                lab_type.text = LanguageManager.GetWord("CommonGetTreasure_1700");
                SysEquipVo currentvo = BaseDataMgr.instance.getEquipVo(specialPgift.id);
                txtName.text = currentvo.name;
                if (showDesc)
                {
                    txtDesc.text = currentvo.desc;
                    NGUITools.SetActive(txtDesc, true);
                }
            }
            else
            {
                lab_type.gameObject.SetActive(true);
                lab_type.text = LanguageManager.GetWord("CommonGetTreasure_1800");
                SysItemVo currentvo = BaseDataMgr.instance.GetDataById<SysItemVo>(specialPgift.id);
                txtName.text = currentvo.name;
                if (showDesc)
                {
                    txtDesc.text = currentvo.desc;
                    NGUITools.SetActive(txtDesc, true);
                }
            }
            

            // The icon shows the gift with its count, has its click and press handlers cleared,
            // and gets an element only for equipment.
            trumpItem.gameObject.SetActive(true);
            trumpItem.setGoods(specialPgift.id,0, true);
            trumpItem.setItemCount(itemNum, true);
            trumpItem.onClick = null;
            trumpItem.onPress = null;
            if (GoodsConst.IsEquip(specialPgift.id))
            {
                trumpItem.SetElement(specialPgift.elemType);
            }
            trumpItem.updateGoodsSprite(true);
        }

        /// <summary>
        /// Writes the holy name into both the name and description labels. The model is requested
        /// even when the table row is missing.
        /// </summary>
        void showHolyInfo()
        {
            SysHolyVo vo = BaseDataMgr.instance.GetDataById<SysHolyVo>(HolyID);
            if (vo != null)
            {
                txtName.text = vo.name;
                txtDesc.text = vo.name;
            }
            HolyVo vio = new HolyVo();
            vio.ModelLoadCallBack = LoadModel;
            vio.m_HolyId = HolyID;
            holyDisplay = DisplayCreater.CreateHOLY(vio);
        }

        protected HolyDisplay holyDisplay;
        /// <summary>
        /// Unlike the other loaders, this only checks that the view object still exists, not that
        /// it is active. The model sits 30 units higher than the others.
        /// </summary>
        private void LoadModel(BaseDisplay go)
        {
            if (!gameObject)
            {
                go.Dispose();
                return;
            }
            holyDisplay = (HolyDisplay)go;
            holyDisplay.GoBase.transform.parent = modelContainer.transform;
            holyDisplay.GoBase.transform.localPosition = new Vector3(0, 30f, 0);
            holyDisplay.GoBase.transform.localScale = new Vector3(200f, 200f, 200f);
            holyDisplay.GoBase.SetLayer(LayerMask.NameToLayer("TopUI"));
            holyDisplay.GoBase.SetActive(true);
            holyDisplay.ChangeDire(3);
        }


        private void showElfNInfo()
        {
            SysElfVo vo = BaseDataMgr.instance.GetDataById<SysElfVo>(ElfNID);
            if (vo != null)
            {
                txtName.text = vo.name;
                txtDesc.text = vo.name;
            }
            LoadElfModel();
        }

        #region 精灵

        /// <summary>
        /// destroyModel runs first so any previous pet or elf display is released before the new
        /// elf is requested.
        /// </summary>
        private void LoadElfModel()
        {

            destroyModel();
            ElfNVo vio = new ElfNVo();
            vio.m_ElfId = ElfNID;
            vio.ModelLoadCallBack = LoadModelComplete;
            elfDisplay = DisplayCreater.CreateElfN(vio);
        }

        protected  ElfNDisplay elfDisplay;
        /// <summary>
        /// The model is released when the view has closed, or when the loaded display is not an
        /// ElfNDisplay.
        /// </summary>
        private void LoadModelComplete(com.u3d.bases.display.BaseDisplay obj)
        {
            elfDisplay = obj as ElfNDisplay;
            if (IsOpened == false || null == elfDisplay)
            {
                obj.Dispose();
                return;
            }

            elfDisplay.GoBase.transform.parent = modelContainer.transform;
            elfDisplay.GoBase.transform.localPosition = new Vector3(0, 0f, 0);
            elfDisplay.GoBase.transform.localScale = new Vector3(200f, 200f, 200f);
            elfDisplay.GoBase.SetLayer(LayerMask.NameToLayer("TopUI"));
            elfDisplay.ChangeDire(3);
            elfDisplay.PlayUIShow(null, true);
        }

        #endregion



        /// <summary>
        /// Takes the name from the advance table first and falls back to the base pet table; when
        /// neither has the id, it only logs and still loads the model.
        /// </summary>
        void showTrumpInfo()
        {
            SysTrumpAdvance advanceVo = BaseDataMgr.instance.GetDataById<SysTrumpAdvance>(trumpId);
            if (advanceVo != null)
            {
                txtName.text = advanceVo.name;
                txtDesc.text = advanceVo.name;
            }
            else
            {
                SysTrumpVo vo = BaseDataMgr.instance.GetDataById<SysTrumpVo>(trumpId);
                if (vo != null)
                {
                    txtName.text = vo.name;
                    txtDesc.text = vo.name;
                }
                else
                {
                    Debug.Log("宠物ID错误");
                }
            }

            petGo.SetActive(true);
            trumpItem.gameObject.SetActive(false);
            showPet();
        }

        #region 宠物相关

        /// <summary>
        /// 显示法宝
        /// </summary>
        void showPet()
        {
            loadTrumpModel(trumpId);
        }

        /// <summary>
        /// Releases previous models, then builds pet data for trumpId with fixed level and grade
        /// arguments; the model arrives in onTrumpModelLoadBack.
        /// </summary>
        private void loadTrumpModel(uint trumpId)
        {
            destroyModel();
            //生成法宝
            trumpItem.SetActive(false);
            currentTrump = TrumpLogic.CreateTrumpVo(trumpId, 1, 0, 0);
            currentTrump.ModelLoadCallBack = onTrumpModelLoadBack;
            petDisplay = PetDisplay.CreatePet(currentTrump);
        }

        void onTrumpModelLoadBack(BaseDisplay go)
        {
            if (IsOpened == false)
            {
                go.Dispose();
                return;
            }
            // model_show is a percentage turned into a factor, or 1 when the base row is missing.
            // With an advance row the scale is model_radio times that factor; for example 150 and
            // 80 give 150 × 0.8 = 120. Otherwise the scale is model_ratio at resGrade times the
            // factor.
            float model_show = currentTrump.SysTrump == null ? 1f : currentTrump.SysTrump.model_show / 100f;

            go.GoBase.transform.parent = modelContainer.transform;
            // The vertical offset comes from TrumpView so the pet sits at the same height as in
            // the pet view.
            int offset = TrumpView.ModelDisplayYOffset(trumpId);
            go.GoBase.transform.localPosition = new Vector3(0, offset, 0);
            Vector3 oldScale = go.GoBase.transform.localScale;
            if (currentTrump.SysAdvance != null)
            {
                go.GoBase.transform.localScale = new Vector3(currentTrump.SysAdvance.model_radio * model_show, currentTrump.SysAdvance.model_radio * model_show, currentTrump.SysAdvance.model_radio * model_show);
                go.GoBase.transform.localRotation = Quaternion.Euler(go.GoBase.transform.localRotation.x, currentTrump.SysAdvance.show_angle, go.GoBase.transform.localRotation.z);
            }
            else if (currentTrump.SysTrump != null)
            {
                float ratio = currentTrump.SysTrump.model_ratio[currentTrump.resGrade] * model_show;
                go.GoBase.transform.localScale = new Vector3(ratio, ratio, ratio);
                go.GoBase.transform.localRotation = Quaternion.Euler(go.GoBase.transform.localRotation.x, currentTrump.SysTrump.show_angle, go.GoBase.transform.localRotation.z);
            }
            go.GoBase.SetLayer(LayerMask.NameToLayer("TopUI"));
            // The root is activated again because the model can finish loading after
            // HandleAfterOpenView has run.
            gameObject.SetActive(true);
            go.PlayUIShow(null, true);
        }

        /// <summary>
        /// Releases only the pet and elf displays and nulls the fields, so calling it twice is
        /// harmless.
        /// </summary>
        void destroyModel()
        {
            if (petDisplay != null)
            {
                petDisplay.Dispose();
                petDisplay = null;
            }
            if (elfDisplay != null)
            {
                elfDisplay.Dispose();
                elfDisplay = null;
            }
        }

        /// <summary>
        /// Creates the pet effect at the icon slot's world position; setup continues in
        /// TrumpEffectCreatedCallback.
        /// </summary>
        void ShowTrumpEffect()
        {
            if (trumpItem == null) return;
            Vector3 pos = trumpItem.gameObject.transform.position;
            EffectMgr.Instance.CreateUIEffect("30034", pos, null, true, TrumpEffectCreatedCallback);
        }

        /// <summary>
        /// Pins the effect at y 0 and z -70 in local space. If the view closed while the effect
        /// loaded, the effect is cleared at once; otherwise it loops until close.
        /// </summary>
        private void TrumpEffectCreatedCallback(GameObject effectObj)
        {
            _effectTrumpControler = effectObj.GetComponent<EffectControler>();
            Vector3 newPosition = effectObj.transform.localPosition;
            newPosition.z = -70;
            newPosition.y = 0;
            effectObj.transform.localPosition = newPosition;

            if (_effectTrumpControler != null)
            {
                if (IsOpened == false)
                {
                    _effectTrumpControler.Clear(true);
                    _effectTrumpControler = null;
                    return;
                }
                _effectTrumpControler.SetLoop(true);
                _effectTrumpControler.Show();
            }
        }

        /// <summary>
        /// Shows an icon with tips turned off.
        /// </summary>
        private void SetIconSpriteName(ItemContainer item, uint trumpId)
        {
            item.setTipsActive(false);
            item.setGoods(trumpId, 0, true);
            item.updateGoodsSprite(true);
        }
        #endregion

        #region	武器

        /// <summary>
        /// Names the reward from the wardrobe row for FirstPayView.wingId. The description uses
        /// NGUI colour markup: a white label followed by a green "+288".
        /// </summary>
        void showWeaponInfo()
        {
            // 显示外形涵示

            petGo.SetActive(true);
            trumpItem.gameObject.SetActive(false);

            SysWardrobeVo vo = BaseDataMgr.instance.GetDataById<SysWardrobeVo>(FirstPayView.wingId);
            txtName.text = vo.name;
            String des = String.Format(@"[FFFFFF]{0}[-]", LanguageManager.GetWord("CommonGetTreasure_100"));
            des += String.Format(@"[09C600]{0}[-]", "+288");
            txtDesc.text = des;

            loadRoleModel();
        }

        /// <summary>
        /// Sends a wardrobe id to its view by the row's type: 3 wing, 2 fashion, 4 photo frame, 5
        /// chat bubble. A missing row counts as type 0, and any other type opens nothing.
        /// </summary>
        public void ShowFashion(uint fashionId)
        {
            SysWardrobeVo data = BaseDataMgr.instance.GetDataById<SysWardrobeVo>(fashionId);
            uint type = data == null ? 0 : data.type;

            if (type == 3)
            {
                ShowWing(fashionId);
            }
            else if (type == 2)
            {
                this.fashionId = fashionId;
                openType = OpenType.Fashion;
                OpenView();
            }
            else if (type == 4)
            {
                ShowPhotoFrame(fashionId);
            }
            else if (type == 5)
            {
                ShowChatBubble(fashionId);
            }
        }

        /// <summary>
        /// 幻灵
        /// </summary>
        /// <param name="id"></param>
        public void ShowGuardSprite(uint id)
        {
            spriteId = id;
            openType = OpenType.Sprite;
            OpenView();
        }

        /// <summary>
        /// Does nothing while the lucky roulette view is open.
        /// </summary>
        public void ShowElfN(uint id)
        {
            if (Singleton<GiftLuckyRouletteView>.Instance.IsOpened)
            {
                return;
            }
            ElfNID = id;
            openType = OpenType.ELFN;
            OpenView();
        }

        public void ShowHoly(uint id)
        {
            HolyID = id;
            openType = OpenType.Holy;
            OpenView();
        }

        public void ShowShenBing(uint id)
        {
            shenbingid = id;
            openType = OpenType.ShenBing;
            OpenView();
        }
        /// <summary>
        /// 精灵
        /// </summary>
        /// <param name="id"></param>
        public void ShowDancer(uint id)
        {
            dancerId = id;
            openType = OpenType.Dancer;
            OpenView();
        }


        public void ShowSpellbook(uint id)
        {
            spellbookId = id;
            openType = OpenType.Spellbook;
            OpenView();
        }

        /// <summary>
        /// 显示翅膀
        /// </summary>
        /// <param name="wingId"></param>
        public void ShowWing(uint wingId)
        {
            this.wingId = wingId;
            openType = OpenType.Wing;
            OpenView();
        }

        /// <summary>
        /// 显示座骑
        /// </summary>
        /// <param name="mountId"></param>
        public void ShowMount(uint mountId, byte star = 0)
        {
            this.mountId = mountId;
            openType = OpenType.Mount;
            mountStar = star;
            OpenView();
        }

        public void ShowAmulet(uint id)
        {
            openType = OpenType.Amulet;
            amulet = id;
            OpenView();
        }

        public void ShowTitle(uint id)
        {
            openType = OpenType.Title;
            titleid = id;
            OpenView();
        }
        public void ShowPhotoFrame(uint id)
        {
            openType = OpenType.PhotoFrame;
            PhotoFrameid = id;
            OpenView();
        }
        public void ShowChatBubble(uint id)
        {
            openType = OpenType.ChatBubble;
            ChatBubbleid = id;
            OpenView();
        }
        /// <summary>
        /// 显示角色模型
        /// </summary>
        void loadSimpleRoleModel()
        {
            if (RoleModel == null || RoleModel.GoBase == null)
            {
                RoleModel = new RoleDisplay();
                RoleModel.CreateRole(MeVo.instance.job, shenbingid, 0, 0, 0, 0, 0, LoadSimpleRoleCallBack);
            }
        }

        /// <summary>
        /// Destroys the object if the view closed during loading. Otherwise it places the role,
        /// turns off the cloth collider, and applies the weapon, mount or wing for openType.
        /// </summary>
        public void LoadSimpleRoleCallBack(GameObject go)
        {
            if (IsOpened == false && go != null)
            {
                GameObject.Destroy(go);
                return;
            }

            if (RoleModel != null && RoleModel.GoBase != null)
            {
                RoleModel.GoBase.transform.parent = modelContainer.transform;
                NGUITools.SetActive(RoleModel.GoBase, true);
                RoleModel.GoBase.transform.localPosition = Vector3.zero;
                RoleModel.GoBase.transform.localRotation = Quaternion.AngleAxis(180, Vector3.up);
                RoleModel.GoCloth.GetComponent<BoxCollider>().enabled = false;

                if (openType == OpenType.ShenBing)
                {
                    RoleModel.GoBase.transform.localScale = new Vector3(180f, 180f, 180f);
                    RoleModel.ChangeWeapon(shenbingid, 0, false);
                }
                else if (openType == OpenType.Mount)
                {
                    // Without an advance row the mount uses angle 180 and scale 100. With a row,
                    // the scale is model_radio / 100; for example 250 gives 2.5.
                    float angle = 180;
                    float ratio = 100;
                    SysMountAdvance vo = BaseDataMgr.instance.GetDataById<SysMountAdvance>(mountId);
                    if (vo != null)
                    {
                        angle = vo.show_angle;
                        ratio = vo.model_radio / 100f;
                    }

                    RoleModel.GoBase.transform.localScale = new Vector3(ratio, ratio, ratio);
                    RoleModel.GoBase.transform.localRotation = Quaternion.AngleAxis(angle, Vector3.up);
                    // The show-mount check is turned off before ChangeMount. Afterwards every
                    // child of the cloth object is hidden.
                    RoleModel.IsCheckShowMount = false;
                    RoleModel.ChangeMount(mountId, MountMode.GetGradeFromStar(mountId, mountStar), 0, 0, false);
                    RoleModel.MountShowRun();
                    for (int i = 0; i < RoleModel.GoCloth.transform.childCount; i++)
                    {
                        RoleModel.GoCloth.transform.GetChild(i).gameObject.SetActive(false);
                    }
                }
                else if (openType == OpenType.Wing)
                {
                    RoleModel.ChangeWing(wingId, 0, false);
                    RoleModel.GoBase.transform.localScale = new Vector3(180f, 180f, 180f);
                }
                RoleModel.GoBase.SetLayer(LayerMask.NameToLayer("TopUI"));
            }
        }

        /// <summary>
        /// Fashion builds the role for the job in the wardrobe row, wearing that fashion. GodWeapon
        /// and the default case build the player's own job, weapon and fashion with
        /// FirstPayView.wingId; GodWeapon also passes a trailing 2.
        /// </summary>
        private void loadRoleModel()
        {
            if (RoleModel == null || RoleModel.GoBase == null)
            {
                RoleModel = new RoleDisplay();
                if (openType == OpenType.Fashion)
                {
                    uint job = BaseDataMgr.instance.GetDataById<SysWardrobeVo>(fashionId).job;
                    RoleModel.CreateRole((int)job, 0, 0, fashionId, 0, 0, 0, LoadRoleCallBack);
                }
                else if (openType == OpenType.GodWeapon)
                {
                    RoleModel.CreateRole(MeVo.instance.job, MeVo.instance.WeaponId, 0, MeVo.instance.fashionId, 0, FirstPayView.wingId, 0, LoadRoleCallBack, 2);
                }
                else
                {
                    RoleModel.CreateRole(MeVo.instance.job, MeVo.instance.WeaponId, 0, MeVo.instance.fashionId, 0, FirstPayView.wingId, 0, LoadRoleCallBack);
                }
            }
        }

        /// <summary>
        /// Unlike LoadSimpleRoleCallBack, this does not check whether the view is still open; it
        /// places the role at x 10 with scale 180 on the TopUI layer.
        /// </summary>
        public void LoadRoleCallBack(GameObject go)
        {
            if (RoleModel != null && RoleModel.GoBase != null)
            {
                RoleModel.GoBase.transform.parent = modelContainer.transform;
                NGUITools.SetActive(RoleModel.GoBase, true);
                RoleModel.GoBase.transform.localPosition = new Vector3(10, 0f, 0);
                RoleModel.GoBase.transform.localRotation = Quaternion.AngleAxis(180, Vector3.up);
                RoleModel.GoBase.transform.localScale = new Vector3(180f, 180f, 180f);
                RoleModel.GoBase.SetLayer(LayerMask.NameToLayer("TopUI"));
            }
        }
        #endregion
    }
    #endregion

}
