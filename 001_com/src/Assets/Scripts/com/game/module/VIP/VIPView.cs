/*
 * Drives the VIP panel: it shows the player's VIP level and experience bar, the privilege text for
 * a browsed level, the limited pack the mall sells for that level, and a rotatable 3D preview of
 * that level's gift. Init binds widgets and wires the arrows, toggles and buttons.
 * HandleAfterOpenView picks a starting level through updateVipInfo and asks the mall for its limit
 * list. Every page change sets currentShownVipLevel and then runs updateVipDescription, which
 * redraws the badges, title sprite, pack, model, text, arrows and progress in that order. Model
 * loads are asynchronous, so each callback compares the level it was started for with the current
 * one and drops stale results. VIPModel and MallMode updates reach the view through updateHandler.
 */
using Com.Game.Module.Manager;
using Com.Game.Module.Role;
using Com.Game.Module.Trump;
using Com.Game.Module.Waiting;
using com.game.consts;
using com.game.Public.Message;
using com.game.data;
using com.game.manager;
using com.game.module.Mall;
using com.game.module.test;
using com.game.utils;
using com.game.vo;
using com.u3d.bases.display;
using com.u3d.bases.display.character;
using com.net.debug;
using UnityEngine;
using System.Collections.Generic;
using com.game.module.effect;
using PCustomDataType;
using System;
using System.Linq;
using com.game.module.Mall;
using com.game.module.login;
namespace Assets.Scripts.com.game.module.VIP
{
    public class VIPView : BaseView<VIPView>
    {

        private Button btnClose;

        private Button btnPay;

        private UILabel lblBottomVipLevel;

        private UILabel lblRechargeTips;

        private UILabel lblExpProgressValue;

        private UISlider vipExpSplider;

        private UIToggle leftToggle;

        private UIToggle rightToggle;

        private UISprite left;

        private UISprite right;

        private UILabel lblTopTitleLevel;

        private Button btnLeftArrow;

        private Button btnRightArrow;

        public Button btnGet;

        private UIScrollView scrollView;

        private GameObject textObjMode;

        /// <summary>
        /// Local position of the template text label, captured in Init. Description labels are
        /// stacked downward from this point, each placed its own height plus 5 below the previous
        /// one.
        /// </summary>
        private Vector3 textStartPoint;

        private GameObject leftObj;

        private UILabel labWeaponName;

        private GameObject roleBackground;

        private UILabel labVipLevel;

        private UILabel currentShowVipLevelLabel;

        private UISprite lefthhhd;

        private UISprite righthhhd;

        /// <summary>
        /// Children of vipSprite in hierarchy order. Index level-1 is the title sprite for that
        /// level, and SetTitleSprite turns exactly that one on.
        /// </summary>
        private List<GameObject> spriteList = new List<GameObject>();

        private GameObject spriteParent;

        private GameObject vip_mall;

        private int vipCount;

        /// <summary>
        /// Level passed to OpenView. When it is 0, updateVipInfo picks the level from canGet or
        /// from the player's VIP level instead.
        /// </summary>
        private uint openVipLevel;

        /// <summary>
        /// Reset by each loadWeaponModel call. Update sets it once it has moved the new role's
        /// cloth object to the Mode layer.
        /// </summary>
        private bool initAnimator;

        /// <summary>
        /// Starts from FirstPayView.wingId. Model types 1 and 2 in loadWeaponModel overwrite it
        /// with the per-job id from the gift row.
        /// </summary>
        private uint wingId = FirstPayView.wingId;

        private SpinWithMouse spin;

        /// <summary>
        /// The eight ItemContainers for slots item1..item8, added in that order, so index i is slot
        /// i+1.
        /// </summary>
        private List<ItemContainer> items = new List<ItemContainer>();

        /// <summary>
        /// Level whose page is on screen, starting at 1. The arrows step it by one, updateVipInfo
        /// and onGetClicked jump it, and showGiftVo reads its gift row by this value.
        /// </summary>
        private uint currentShownVipLevel = 1;

        /// <summary>
        /// Level shown before the last change, used by SetTitleSprite to hide the previous title
        /// sprite. A value of 0 means there is nothing to hide.
        /// </summary>
        private uint lastShowVipLevel;

        public override string url
        {
            get
            {
                return "UI/VIP/VIPView.assetbundle";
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
        public override bool IsShowMoney { get { return true; } }
        /// <summary>
        /// Read again on every access, so it always follows currentShownVipLevel. It can be null
        /// when there is no gift row, in which case loadWeaponModel and initItems return early.
        /// </summary>
        private SysVipGiftVo showGiftVo
        {
            get
            {
                return BaseDataMgr.instance.GetDataById<SysVipGiftVo>(currentShownVipLevel);
            }
        }
        protected override void Init()
        {
            lefthhhd = FindInChild<UISprite>("lefthhhd");
            righthhhd = FindInChild<UISprite>("righthhhd");
            currentShowVipLevelLabel = FindInChild<UILabel>("model/vip");
            labVipLevel = FindInChild<UILabel>("right/vip_level");
            left = FindInChild<UISprite>("left");
            right = FindInChild<UISprite>("right");
            leftToggle = FindInChild<UIToggle>("function/grid/left");
            rightToggle = FindInChild<UIToggle>("function/grid/right");
            // Both toggles share one handler. OnToggleChange uses UIToggle.current to tell which
            // one fired.
            rightToggle.onStateChange = leftToggle.onStateChange = OnToggleChange;

            btnPay = FindInChild<Button>("vip_exp_panel/btn_join");
            btnPay.onClick = onPayClick;
            lblBottomVipLevel = FindInChild<UILabel>("vip_exp_panel/vip_level");
            lblRechargeTips = FindInChild<UILabel>("vip_exp_panel/recharge_tips");
            lblExpProgressValue = FindInChild<UILabel>("vip_exp_panel/exp_progress_bar/progress_value");
            vipExpSplider = FindInChild<UISlider>("vip_exp_panel/exp_progress_bar");

            roleBackground = FindChild("model/weapon/background");

            spin = FindInChild<SpinWithMouse>("model/weapon/weaponbg");

            lblTopTitleLevel = FindInChild<UILabel>("top_title/vip_level");

            scrollView = FindInChild<UIScrollView>("right/ScrollView");

            textObjMode = FindChild("right/ScrollView/text");
            // Captured before any layout, so every later re-layout starts from the template's
            // original spot and not from where it was last moved.
            textStartPoint = textObjMode.transform.localPosition;

            leftObj = FindChild("right");

            vip_mall = FindChild("left/vip_mall");
            labWeaponName = FindInChild<UILabel>("model/name");

            spriteParent = FindChild("vipSprite");
            // Every title sprite starts hidden. Only SetTitleSprite turns one on, for the level
            // being shown.
            for (int i = 0; i < spriteParent.transform.childCount; i++)
            {
                GameObject g = spriteParent.transform.GetChild(i).gameObject;
                g.SetActive(false);
                spriteList.Add(g);
            }
            for (int i = 1; i <= 8; i++) //8个商品
            {
                GameObject item = FindChild("left/vip_mall/item" + i);
                // AddMissingComponent returns the ItemContainer already on the slot or adds a new
                // one, and initContainer runs once per slot here.
                ItemContainer container = NGUITools.AddMissingComponent<ItemContainer>(item);
                container.initContainer();
                items.Add(container);
            }

            btnLeftArrow = FindInChild<Button>("btn_left_arrow");
            // Both arrows save the old level for SetTitleSprite, step currentShownVipLevel by one
            // and redraw the page. updateVipDescription hides the left arrow at level 1 and limits
            // the right arrow, which keeps stepping within the levels it allows.
            btnLeftArrow.onClick = delegate(GameObject go)
            {
                lastShowVipLevel = currentShownVipLevel;
				updateVipDescription((byte) (--currentShownVipLevel));
            };
            btnRightArrow = FindInChild<Button>("btn_right_arrow");
            btnRightArrow.onClick = delegate(GameObject go)
            {
                lastShowVipLevel = currentShownVipLevel;
				updateVipDescription((byte) (++currentShownVipLevel));
            };

            btnClose = FindInChild<Button>("btn_guanbi");
            btnClose.onClick = delegate(GameObject go)
            {
                CloseView();
            };
            // Requests VIP data. When VIPModel later raises code 1, updateHandler reruns
            // updateVipInfo and the page moves to the level chosen there.
            Singleton<VIPControl>.Instance.getVipInfo();
			// The pay button is only visible when LoginMode reports payment as opened.
			btnPay.SetActive (Singleton<LoginMode>.Instance.PaymentOpened);
            // Draws the pack for level 1 with whatever mall data exists at this point.
            // updateVipDescription redraws it whenever the page changes.
            SetVipItem(vip_mall, (int)currentShownVipLevel);
        }

        /// <summary>
        /// Fills the pack panel under go for vipLevel from entry vipLevel-1 of the mall's limit
        /// list under key 3. If that list is missing or shorter than vipLevel, the text, slots and
        /// click handler keep whatever an earlier call set.
        /// </summary>
        private void SetVipItem(GameObject go, int vipLevel)
        {
			btnGet = go.FindInChild<Button>("btn_get");
            // The get button starts enabled only when the player's VIP level reaches vipLevel and
            // VIPModel.exp covers that level's SysVipInfoVo.exp. For example, a VIP 3 player
            // viewing level 5 gets a disabled button whatever their experience.
            if (MeVo.instance.vip < vipLevel)
                btnGet.isEnabled = false;
            else btnGet.isEnabled = BaseDataMgr.instance.GetDataById<SysVipInfoVo>((uint)vipLevel).exp <= Singleton<VIPModel>.Instance.exp;
            UISprite old_icon = go.FindInChild<UISprite>("price/old_price/icon");
            UISprite cur_icon = go.FindInChild<UISprite>("price/cur_price/icon");
			UISprite line = go.FindInChild<UISprite>("price/line");
            UISprite imgGoods = go.FindInChild<UISprite>("itemBig");
            UILabel imgGoods_name = go.FindInChild<UILabel>("itemBig/itemBig_Label");
            UILabel old_price = go.FindInChild<UILabel>("price/old_price");
            UILabel old_title = go.FindInChild<UILabel>("price/old_price/title");
            UILabel cur_price = go.FindInChild<UILabel>("price/cur_price");
            UISprite buy = go.FindInChild<UISprite>("buy");
            UILabel desc = go.FindInChild<UILabel>("desc");
            UISprite price = go.FindInChild<UISprite>("itemBig/Sprite");
            price.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            // The sprite inside itemBig is always the same fixed CommonIcon sprite, whatever the
            // level.
            price.spriteName = "600007";
            bool is_buy_out = false;
            bool isVipLimit = false;
            if (Singleton<MallMode>.Instance.limit.ContainsKey(3))
            {
                List<PLimitGoods> lstVipLimitInfo = Singleton<MallMode>.Instance.getPlimitgoods(3);
                // The list is indexed by level minus one, so level 1 reads entry 0. A list with
                // fewer entries than vipLevel skips the whole fill.
                if (lstVipLimitInfo.Count >= vipLevel)
                {
                    PLimitGoods plVipInfo = lstVipLimitInfo[vipLevel - 1];
                    NGUITools.SetActive(desc,true);
                    desc.text = plVipInfo.describe;
                    imgGoods_name.text = plVipInfo.name;
                    // Eligibility comes from the pack's own vipLimit, not from the page level, so
                    // a pack can require a level other than the page it sits on.
                    isVipLimit = MeVo.instance.vip >= plVipInfo.vipLimit;
                    // A pack counts as bought out only when count is 0 and sum is non-zero. A sum
                    // of 0 never counts as sold out.
                    is_buy_out = plVipInfo.count == 0 && plVipInfo.sum != 0;
                    // The click handler rechecks eligibility when clicked, not when built. A
                    // player below vipLimit, or one whose VIPModel.exp is 0, gets an error
                    // message; otherwise one unit of the pack id is bought from list 3.
                    btnGet.onClick = (obj) =>
                    {
                        if (MeVo.instance.vip < plVipInfo.vipLimit)
                        {
                            MessageManager.ShowError(LanguageManager.GetWord("MallVipView_300"));
                            return;
                        }

                        if (Singleton<VIPModel>.Instance.exp == 0)
                        {
                            MessageManager.ShowError(LanguageManager.GetWord("VIPView_1100"));
                            return;
                        }
                        Singleton<MallMode>.Instance.ApplyBuyGoods(3, plVipInfo.id, 1);
                    };
                    // Slots past the pack's item count are hidden. There are 8
                    // slots, so a pack with more than 8 items would go out of range here.
                    for (int i = 0; i < plVipInfo.items.Count; i++)
                    {
                        ItemContainer item = items[i];
                        PGoodsSimple pgoods = plVipInfo.items[i];
                        uint goodsId = pgoods.id;
                        uint goodsNum = pgoods.count;
                        item.setGoods(goodsId, 0, true, 0);
                        item.setItemCount(goodsNum, true, false);
                        item.updateGoodsSprite(true);
                        item.transform.localScale = new Vector3(1f, 1f, 1f);
                        item.gameObject.SetActive(true);
                    }
                    for (int i = plVipInfo.items.Count; i < items.Count; i++)
                    {
                        items[i].gameObject.SetActive(false);
                    }
                    // Both price icons use the sprite for the pack's money type, and
                    // MakePixelPerfect resizes each one to its new sprite.
                    cur_icon.spriteName = old_icon.spriteName = StoreShopConst.getMoneyIconByMoneyType((StoreShopConst.MoneyType)plVipInfo.moneyType);
                    cur_icon.MakePixelPerfect();
                    old_icon.MakePixelPerfect();

                    // A value of 0 means the pack has a single price, shown in the old-price label
                    // with its own title and no line sprite. Otherwise the old-price label shows
                    // value, the current-price label shows price, and the line sprite is shown.
                    if (plVipInfo.value == 0)
                    {
                        NGUITools.SetActive(cur_price, false);
                        old_title.text = LanguageManager.GetWord("MallVipView_100");
                        old_price.text = plVipInfo.price.ToString();
                        NGUITools.SetActive(line,false);
                    }
                    else
                    {
                        NGUITools.SetActive(cur_price, true);
                        old_title.text = LanguageManager.GetWord("MallVipView_200");
                        old_price.text = plVipInfo.value.ToString();
                        cur_price.text = plVipInfo.price.ToString();
                        NGUITools.SetActive(line, true);
                    }
                }
            }

			// The button is always made visible here. The buy sprite appears and the button is
			// disabled only when the player meets vipLimit and the pack is bought out. A
			// bought-out pack the player is not yet eligible for keeps the button state chosen
			// earlier.
			btnGet.SetActive (true);
            if (isVipLimit && is_buy_out)
            {
                NGUITools.SetActive(buy, true);
                btnGet.isEnabled = false;
            }
            else
                NGUITools.SetActive(buy, false);
        }

        protected override void HandleAfterOpenView()
        {
            // Badges and the starting page are drawn before the mall limit list is requested. When
            // the list arrives, the UPDATE_GOODSINFO branch of updateHandler redraws the page.
            UpdateHHHD();
            updateVipInfo();

            Singleton<MallMode>.Instance.ApplyLimitInfo(3, false);

            loadWeaponModel();
            // The background effect is created only once per view instance, and ClearModel never
            // touches it, so it survives level changes. If the view closed or was destroyed before
            // the load finished, the loaded object is destroyed instead of being attached.
            if (_bodyEffect == null)
            {
                EffectMgr.Instance.CreateUIEffect("30073", Vector3.zero, null, true, delegate(GameObject go)
                {
                    if (gameObject == null || !IsOpened)
                    {
                        Destroy(go);
                        return;
                    }
                    _bodyEffect = go;
                    _bodyEffect.transform.parent = roleBackground.transform;
                    _bodyEffect.transform.localPosition = Vector3.zero;
                    _bodyEffect.transform.localScale = Vector3.one;
                    _bodyEffect.transform.localRotation = Quaternion.identity;
                });
            }
        }
        private GameObject _bodyEffect = null;
        /// <summary>
        /// These fields hold whatever loadWeaponModel built for the shown level. ClearModel
        /// disposes and nulls each of them before the next load.
        /// </summary>
        public RoleDisplay RoleModel = null;
        private PetDisplay petModel = null;
        private ElfNDisplay elfModel = null;
        private GameObject effect = null;
        /// <summary>
        /// 加载vip翅膀武器
        /// </summary>
        public void loadWeaponModel()
        {
            // Without a gift row the method returns before ClearModel, so the previous level's
            // model stays on screen.
            if (showGiftVo == null) return;
            ClearModel();
            // The drag collider stays off until a load callback re-enables it and points spin at
            // the new model. Model type 6 never re-enables it.
            spin.GetComponent<BoxCollider>().enabled = false;
            initAnimator = false;
            RoleModel = new RoleDisplay();
            petModel = new PetDisplay();
            elfModel = new ElfNDisplay();
            // Each callback compares this captured level with currentShownVipLevel and discards
            // its result if the page has moved on. For example, if the player steps from 3 to 4
            // before level 3's role finishes loading, the callback sees 3 != 4 and destroys the
            // object.
            uint oldShowVipLevel = currentShownVipLevel;
            switch (showGiftVo.model_type)
            {
                case 1:
                    // model holds one id per job, indexed by job minus one, so job 1 reads
                    // model[0].
                    wingId = showGiftVo.model[MeVo.instance.job - 1];
                    SysWardrobeVo sysWardrobeVo = BaseDataMgr.instance.GetDataById<SysWardrobeVo>(wingId);
                    labWeaponName.text = sysWardrobeVo.name;
                    // Type 1 passes the player's fashionId and puts wingId in a later argument.
                    // Type 2 below passes the same id in the position type 1 fills with fashionId.
                    RoleModel.CreateRole(MeVo.instance.job, 0, 0, MeVo.instance.fashionId, 0, wingId, 0, delegate(GameObject go)
                    {
                        if (!IsOpened)
                        {
                            RoleModel.Dispose();
                            return;
                        }
                        if (oldShowVipLevel != currentShownVipLevel && go != null)
                        {
                            Debug.LogWarning("too fast");
                            GameObject.Destroy(go);
                            return;
                        }
                        LoadRoleCallBack(go);
                        spin.GetComponent<BoxCollider>().enabled = true;
                        spin.target = go.transform;
                    }, 2, true);
                    break;
                case 2:
                    wingId = showGiftVo.model[MeVo.instance.job - 1];
                    SysWardrobeVo sysWardrobeVo2 = BaseDataMgr.instance.GetDataById<SysWardrobeVo>(wingId);
                    labWeaponName.text = sysWardrobeVo2.name;
                    RoleModel.CreateRole(MeVo.instance.job, 0, 0, wingId, 0, 0, 0, delegate(GameObject go)
                    {
                        if (!IsOpened)
                        {
                            RoleModel.Dispose();
                            return;
                        }
                        if (oldShowVipLevel != currentShownVipLevel && go != null)
                        {
                            Debug.LogWarning("too fast");
                            GameObject.Destroy(go);
                            return;
                        }
                        LoadRoleCallBack(go);
                        spin.GetComponent<BoxCollider>().enabled = true;
                        spin.target = go.transform;
                    }, 2, true);
                    break;
                case 3:
                    // Type 3 builds a plain role with IsCheckShowMount off, then calls ChangeMount
                    // right away without waiting for the load callback. LoadRoleCallBack2 then
                    // hides every child of the role's cloth object.
                    SysMount mount = BaseDataMgr.instance.GetDataById<SysMount>(showGiftVo.model[0]);
                    labWeaponName.text = mount.name;
                    RoleModel.IsCheckShowMount = false;
                    RoleModel.CreateRole(MeVo.instance.job, 0, 0, 0, 0, 0, 0, delegate(GameObject go)
                    {
                        if (!IsOpened)
                        {
                            RoleModel.Dispose();
                            return;
                        }
                        if (oldShowVipLevel != currentShownVipLevel && go != null)
                        {
                            Debug.LogWarning("too fast");
                            GameObject.Destroy(go);
                            return;
                        }
                        LoadRoleCallBack2(go);
                        spin.GetComponent<BoxCollider>().enabled = true;
                        spin.target = go.transform;
                    }, 1, true);
                    
                    RoleModel.ChangeMount(showGiftVo.model[0]);
                    break;
                case 4:
                    // The load callback is assigned before CreatePet, so it is already set when
                    // creation starts. The name label comes from the trump vo's SysTrump.
                    TrumpVo trumpObj = TrumpLogic.CreateTrumpVo(showGiftVo.model[0], ELEMENT_TYPE.JIN);
                    labWeaponName.text = trumpObj.SysTrump.name;
                    trumpObj.ModelLoadCallBack = delegate(BaseDisplay go)
                    {
                        if (!IsOpened)
                        {
                            go.Dispose();
                            return;
                        }
                        if (oldShowVipLevel != currentShownVipLevel && go != null)
                        {
                            Debug.LogWarning("too fast");
                            go.Dispose();
                            return;
                        }
                        onTrumpModelLoadBack(go);
                        spin.GetComponent<BoxCollider>().enabled = true;
                        spin.target = go.GoBase.transform;
                    };
                    petModel = PetDisplay.CreatePet(trumpObj);
                    break;
                case 5:
                    // The elf's name is set in OnElfModelLoadBack rather than here, so the label
                    // keeps the previous text until the load finishes.
                    ElfNVo elfInfoVo = new ElfNVo();
                    elfInfoVo.m_ElfId = showGiftVo.model[0];
                    elfInfoVo.ModelLoadCallBack = delegate(BaseDisplay go)
                    {
                        if (!IsOpened)
                        {
                            go.Dispose();
                            return;
                        }
                        if (oldShowVipLevel != currentShownVipLevel && go != null)
                        {
                            Debug.LogWarning("too fast");
                            go.Dispose();
                            return;
                        }
                        OnElfModelLoadBack(go);
                        spin.GetComponent<BoxCollider>().enabled = true;
                        spin.target = go.GoBase.transform;
                    };
                    elfModel = DisplayCreater.CreateElfN(elfInfoVo, false, false, 10704);
                    break;
                case 6:
                    if (effect != null)
                        return;
                    // Loads the effect bundle named by model[0] under Effect/UI and takes the
                    // label from SysItemVo. In the callback the staleness check runs first, then
                    // any earlier effect is destroyed, then the new one is placed by height_show
                    // and scaled by model_size.
                    SysItemVo itemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(showGiftVo.model[0]);
                    labWeaponName.text = itemVo.name;
                    BatchLoader.LoadUnit("Effect/UI/" + showGiftVo.model[0]+".assetbundle", null, new LoadAssetFinish<GameObject>(delegate(GameObject go)
                    {
						if (oldShowVipLevel != currentShownVipLevel)
						{
							Destroy (go);
							return;
						}
						if (effect != null)
							Destroy (effect);
                        if (!IsOpened)
                        {
							Destroy (go);
                            return;
                        }

                        effect = go;
                        go.transform.parent = roleBackground.transform;
                        NGUITools.AddMissingComponent<BoxCollider>(go).size = new Vector3(0,0,0);
                        go.transform.localPosition = new Vector3(showGiftVo.height_show[0], showGiftVo.height_show[1], 0);
                        go.transform.localScale = new Vector3(showGiftVo.model_size,showGiftVo.model_size,showGiftVo.model_size);
                        go.transform.rotation = Quaternion.Euler(0f, 0f, 0f);
                    }));
                    break;
            }
        }
        /// <summary>
        /// Places the loaded elf under roleBackground at height_show and scales it by model_size.
        /// It then moves the elf to the Mode layer, turns it with ChangeDire(3) and starts its UI
        /// show animation.
        /// </summary>
        private void OnElfModelLoadBack(BaseDisplay go)
        {
            SysElfVo elfInfo = BaseDataMgr.instance.GetDataById<SysElfVo>(showGiftVo.model[0]);
            labWeaponName.text = elfInfo.name;
            elfModel = go as ElfNDisplay;
            if (!IsOpened || elfModel == null)
            {
                elfModel.Dispose();
                return;
            }
            elfModel.GoBase.transform.parent = roleBackground.transform;
            elfModel.GoBase.transform.localPosition = new Vector3(showGiftVo.height_show[0], showGiftVo.height_show[1], 0);
            float size = showGiftVo.model_size;
            elfModel.GoBase.transform.localScale = new Vector3(size, size, size);
            NGUITools.SetLayer(elfModel.GoBase, LayerMask.NameToLayer("Mode"));
            elfModel.ChangeDire(3);
            elfModel.PlayUIShow();
        }
        /// <summary>
        /// 宝宝形象创建成功
        /// </summary>
        private void onTrumpModelLoadBack(BaseDisplay go)
        {
            NGUITools.SetLayer(spin.gameObject, LayerMask.NameToLayer("Viewport"));
            PetDisplay pet = (PetDisplay)go;
            if (!IsOpened)
            {
                go.Dispose();
                return;
            }
            roleBackground.SetActive(true);
            pet.GoBase.transform.parent = roleBackground.transform;
            TrumpVo trumpVo = pet.GetMeVoByType<TrumpVo>();
            SysTrumpVo vo = BaseDataMgr.instance.GetDataById<SysTrumpVo>(showGiftVo.model[0]);
            pet.GoBase.transform.localPosition = new Vector3(showGiftVo.height_show[0], showGiftVo.height_show[1], 0);
            pet.GoBase.transform.localRotation = Quaternion.Euler(pet.GoBase.transform.localRotation.x, trumpVo.SysTrump.show_angle, pet.GoBase.transform.localRotation.z);

            pet.GoBase.transform.localScale = new Vector3(showGiftVo.model_size, showGiftVo.model_size, showGiftVo.model_size);
            NGUITools.SetLayer(pet.GoBase, LayerMask.NameToLayer("Mode"));
            pet.BoxCollider.enabled = false;
            pet.PlayUIShow();
        }


        /// <summary>
        /// 坐骑形象创建成功
        /// </summary>
        public void LoadRoleCallBack2(GameObject go)
        {
            NGUITools.SetLayer(spin.gameObject, LayerMask.NameToLayer("Viewport"));
            SysMount mount = BaseDataMgr.instance.GetDataById<SysMount>(showGiftVo.model[0]);
            if (!IsOpened && go != null)
            {
                Destroy(go);
                return;
            }
            roleBackground.SetActive(true);
            if (RoleModel != null && RoleModel.GoBase != null)
            {
                RoleModel.GoBase.transform.parent = roleBackground.transform;
                NGUITools.SetActive(RoleModel.GoBase, true);
                RoleModel.GoBase.transform.localPosition = new Vector3(showGiftVo.height_show[0], showGiftVo.height_show[1], 0);
                RoleModel.GoBase.transform.localRotation = Quaternion.AngleAxis(225, Vector3.up);
                RoleModel.GoBase.transform.localScale = new Vector3(showGiftVo.model_size, showGiftVo.model_size, showGiftVo.model_size);

                RoleModel.GoCloth.GetComponent<BoxCollider>().enabled = false;

                for (int i = 0; i < RoleModel.GoCloth.transform.childCount; i++)
                {
                    RoleModel.GoCloth.transform.GetChild(i).gameObject.SetActive(false);
                }
                RoleModel.PlayUIShow();
            }
        }


        /// <summary>
        /// viplevel 形象
        /// 创建成功
        /// </summary>
        public void LoadRoleCallBack(GameObject go)
        {
            NGUITools.SetLayer(spin.gameObject, LayerMask.NameToLayer("Viewport"));
            if (!IsOpened && go != null)
            {
                Destroy(go);
                return;
            }
            roleBackground.SetActive(true);
            if (RoleModel != null && RoleModel.GoBase != null)
            {
                RoleModel.GoBase.transform.parent = roleBackground.transform;
                NGUITools.SetActive(RoleModel.GoBase, true);
                RoleModel.GoBase.transform.localPosition = new Vector3(showGiftVo.height_show[0], showGiftVo.height_show[1], -150);
                RoleModel.GoBase.transform.localRotation = Quaternion.AngleAxis(180, Vector3.up);
                RoleModel.GoBase.transform.localScale = new Vector3(showGiftVo.model_size, showGiftVo.model_size, showGiftVo.model_size);
                if (RoleModel.GoCloth.GetComponent<BoxCollider>() != null)
                {
                    RoleModel.GoCloth.GetComponent<BoxCollider>().enabled = false;
                }
                if (RoleModel.GoWeapon != null)
                {
                    RoleModel.GoWeapon.gameObject.SetActive(false);
                }
                RoleModel.PlayUIShow();
            }
        }
        /// <summary>
        /// Each display is disposed and its field nulled, so the next load starts clean and
        /// Update's null checks see no stale role. _bodyEffect is left alone.
        /// </summary>
        private void ClearModel()
        {
            if (RoleModel != null)
            {
                RoleModel.Dispose();
                RoleModel = null;
            }
            if (petModel != null)
            {
                petModel.Dispose();
                petModel = null;
            }
            if (elfModel != null)
            {
                elfModel.Dispose();
                elfModel = null;
            }
            if (effect != null)
            {
                Destroy(effect);
                effect = null;
            }
        }

        /// <summary>
        /// Reacts only to a toggle turning on. Choosing the right tab re-stacks the active labels
        /// from textStartPoint, each placed its height plus 5 below the previous. For example,
        /// labels 30 and 50 high starting at y 0 land at 0 and -35, and the next would go to -90.
        /// </summary>
        private void OnToggleChange(bool state)
        {
            if (state)
            {
                if (UIToggle.current == leftToggle)
                {
                    NGUITools.SetActive(left, true);
                    NGUITools.SetActive(right, false);
                }
                else
                {
                    NGUITools.SetActive(left, false);
                    NGUITools.SetActive(right, true);

                    Vector3 pst = textStartPoint;
                    foreach (UILabel label in scrollView.GetComponentsInChildren<UILabel>(true))
                    {
                        if (!label.gameObject.activeSelf) continue;
                        label.transform.localPosition = pst;
                        label.transform.localScale = Vector3.one;
                        pst.y -= (label.height + 5);
                    }
                    scrollView.ResetPosition();
                }
            }
        }

        /// <summary>
        /// The level comes from openVipLevel when it is non-zero, otherwise from the last entry of
        /// canGet, otherwise from the player's VIP level, and 0 becomes 1. For example, with canGet
        /// [2, 5] and openVipLevel 0 the page opens on 5.
        /// </summary>
        public void updateVipInfo()
        {
            uint vipLevel;
            if (Singleton<VIPModel>.Instance.canGet.Count > 0)
            {
                vipLevel = (openVipLevel == 0 ? Singleton<VIPModel>.Instance.canGet[Singleton<VIPModel>.Instance.canGet.Count - 1] : openVipLevel);
            }
            else
            {
                vipLevel = (openVipLevel == 0 ? MeVo.instance.vip : openVipLevel);
            }
            // Returns before touching the UI when this label is not bound yet, which is the case
            // before Init has run.
            if (lblBottomVipLevel == null) return;
            lblBottomVipLevel.text = vipLevel + "";
            // At VIP 22 the tip gets a fixed word, the bar is set full and only the counter is
            // refreshed. updateVipDescription skips updateVipProgress for this VIP level, so these
            // values stay.
            if (MeVo.instance.vip == 22)
            {
                lblRechargeTips.text = string.Format("[9D7354]{0}[-]", LanguageManager.GetWord("VIPView_100"));
                vipExpSplider.value = 1f;
                lblExpProgressValue.text = null;
                udpateFullVipProgress(22);
            }
            if (vipLevel == 0) { vipLevel = 1; }
            lastShowVipLevel = currentShownVipLevel;
            currentShownVipLevel = vipLevel;
            updateVipDescription((byte)vipLevel);
        }

        /// <summary>
        /// Callers set currentShownVipLevel before calling. SetTitleSprite, SetVipItem,
        /// loadWeaponModel and the model label read it, while the description text and labVipLevel
        /// use the argument.
        /// </summary>
        private void updateVipDescription(byte vipLevel)
        {
            UpdateHHHD();
            SetTitleSprite();
            SetVipItem(vip_mall, vipLevel);
            loadWeaponModel();
            currentShowVipLevelLabel.text = currentShownVipLevel.ToString();
            labVipLevel.text = vipLevel.ToString();

            SysVipInfoVo vipInfo = BaseDataMgr.instance.GetVIPInfoVo(vipLevel);
            // Each non-empty line reuses the i-th label found under the scroll view, inactive ones
            // included, or clones textObjMode when none is left. Labels beyond the line count are
            // hidden. For example, 3 lines with 5 labels fill labels 0-2 and hide 3-4.
            string[] descriptions = vipInfo.describe.Split('\n');
            UILabel[] labels = scrollView.GetComponentsInChildren<UILabel>(true);
            Vector3 pst = textStartPoint;
            for (int i = 0; i < descriptions.Length || i < labels.Length; i++)
            {
                if (i < descriptions.Length)
                {
                    string str = descriptions[i];
                    // An empty line hides its existing label and does not move pst, so
                    // it leaves no gap.
                    if (!string.IsNullOrEmpty(str))
                    {
                        UILabel label;
                        if (i < labels.Length)
                        {
                            label = labels[i];
                        }
                        else
                        {
                            label = (GameObject.Instantiate(textObjMode) as GameObject).GetComponent<UILabel>();
                            label.transform.parent = scrollView.transform;
                        }

                        label.text = str;
                        label.transform.localPosition = pst;
                        label.transform.localScale = Vector3.one;
                        pst.y -= (label.height + 5);
                        label.gameObject.SetActive(true);
                    }
                    else if (i < labels.Length)
                    {
                        labels[i].gameObject.SetActive(false);
                    }
                }
                else
                {
                    labels[i].gameObject.SetActive(false);
                }
            }
            scrollView.ResetPosition();
            // Above level 11, the right arrow shows only when the player's VIP level has reached
            // the page and the page is not 22. Up to 11, it shows while the page is below the
            // player's level plus 6, so a VIP 2 player can step up to page 8 and no further.
            if (vipLevel > 11)
            {
                btnRightArrow.SetActive((MeVo.instance.vip >= vipLevel) && currentShownVipLevel != 22);
            }
            else
            {
                if (vipLevel < MeVo.instance.vip + 6 && currentShownVipLevel != 22)
                {
                    btnRightArrow.SetActive(true);
                }
                else
                {
                    btnRightArrow.SetActive(false);
                }
            }
            // Hiding the left arrow on page 1 keeps its decrement from going below 1.
            if (currentShownVipLevel == 1)
            {
                btnLeftArrow.SetActive(false);
            }
            else
            {
                btnLeftArrow.SetActive(true);
            }
            if (MeVo.instance.vip != 22)
                updateVipProgress(vipLevel);


        }
        
        public void updateAwardState(byte vipLevel)
        {
        }

        /// <summary>
        /// Closes every open view, this one included, before opening the mall on its pay tab.
        /// </summary>
        private void onPayClick(GameObject go)
        {
            ViewManager.CloseAllView();
            Singleton<MallMainView>.Instance.OpenView(MallMainView.OpenType.Pay);
        }
        public override void RegisterUpdateHandler()
        {
            // One handler serves both models; updateHandler tells them apart by sender.
            // CancelUpdateHandler removes the same pair.
            Singleton<VIPModel>.Instance.dataUpdated += new DataUpateHandler(updateHandler);
            Singleton<MallMode>.Instance.dataUpdated += updateHandler;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<VIPModel>.Instance.dataUpdated -= new DataUpateHandler(updateHandler);
            Singleton<MallMode>.Instance.dataUpdated -= updateHandler;
        }

        public void updateHandler(object sender, int code)
        {
            if (Singleton<VIPModel>.Instance == sender)
            {
                // Code 1 reruns updateVipInfo, which recomputes the level from openVipLevel or
                // canGet, so the page can jump away from the level the player was browsing.
                if (code == 1)
                {
                    updateVipInfo();
                }
            }
            else if (Singleton<MallMode>.Instance == sender)
            {
                // Limit-info updates need nothing here. A buy sends a statistics step, and a
                // goods-info update redraws the current page, including the pack from the
                // refreshed list.
                if (code == Singleton<MallMode>.Instance.UPDATE_LIMIT_INFO)
                {
                }
                else if (code == Singleton<MallMode>.Instance.UPDATE_BUY_INFO)
                {
                    StatisLog.SendNewbieStep(10420);
                }
                else if (code == Singleton<MallMode>.Instance.UPDATE_GOODSINFO)
                {
                    updateVipDescription((byte)currentShownVipLevel);
                }
            }
        }
        /// <summary>
        /// vip面板 更新经验
        /// </summary>
        private void updateVipProgress(byte vipLevel)
        {
            uint curExp = Singleton<VIPModel>.Instance.exp;
            uint curVip = Singleton<VIPModel>.Instance.vipLevel;
            if (vipLevel <= curVip)
            {
                vipLevel = (byte)(curVip + 1);
            }
            SysVipInfoVo vipInfo = BaseDataMgr.instance.GetVIPInfoVo(vipLevel);
            uint needExp = (uint)vipInfo.exp - curExp;
            float percent = (float)curExp / vipInfo.exp;
            lblRechargeTips.text = "[675446]" + LanguageManager.GetWord("VIPView_900") + "[-]" + ColorConst.GreenHighText(needExp+ "") + "[675446]" + LanguageManager.GetWord("VIPView_1000") + "[-][291e1c]" + vipLevel + "[-]";
            vipExpSplider.value = percent;
            lblExpProgressValue.text = string.Format("{0}/{1}", curExp, vipInfo.exp);
        }

        /// <summary>
        /// Refreshes only the counter text, as exp over the given level's exp. The bar and tip are
        /// set by the caller.
        /// </summary>
        private void udpateFullVipProgress(byte vipLevel)
        {
            uint curExp = Singleton<VIPModel>.Instance.exp;
            SysVipInfoVo vipInfo = BaseDataMgr.instance.GetVIPInfoVo(vipLevel);
            uint needExp = (uint)vipInfo.exp - curExp;
            lblExpProgressValue.text = string.Format("{0}/{1}", curExp, vipInfo.exp);
        }
        public void OpenView(uint openVipLevel = 0)
        {
            // Must be stored before base.OpenView, because updateVipInfo reads it once the view
            // opens. It stays set, so later VIPModel updates also return to this level.
            this.openVipLevel = openVipLevel;
            base.OpenView();
        }

        public override void Update()
        {
            // Runs at most once per model load, as soon as the new role's cloth object exists, and
            // moves that object to the Mode layer.
            if (!initAnimator && RoleModel != null && RoleModel.GoCloth != null)
            {
                NGUITools.SetLayer(RoleModel.GoCloth, LayerMask.NameToLayer("Mode"));
                initAnimator = true;
            }
        }

        private void initItems()
        {
            // Reads the first reward item's other field, splits it per job, takes the entry for
            // job minus one, and parses it into id and count pairs. Pair i fills slot i, and slots
            // without a pair are hidden.
            if (showGiftVo == null) return;

            SysItemVo item = BaseDataMgr.instance.getGoodsVo(showGiftVo.reward[0]);
            string[] jobReward = StringUtils.GetValueListFromString3(item.other);
            string fix = jobReward[MeVo.instance.job - 1];
            int[][] gifts = StringUtils.GetArrayStringToInt2(fix);
            for (int i = 0; i < items.Count; i++)
            {
                ItemContainer container = items[i];
                if (gifts.Length > i)
                {
                    container.SetActive(true);
                    container.setTipsActive(true);
                    container.setGoods((uint)gifts[i][0], 0, true);
                    container.updateGoodsSprite(true);
                    container.setItemCount((uint)gifts[i][1], true, false);
                    container.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
                    createItemEffect(container);

                    // For level 0 gifts whose slot holds equipment, adds fixed appraise rows by
                    // job. Each row is type, percent flag, value and colour, as
                    // SetEquipAppraiseAttr reads them; other jobs add nothing.
                    if (showGiftVo.level == 0 && container.IsEquip)
                    {
                        switch (MeVo.instance.job)
                        {
                            case 1:
                                int[,] datas1 = {
                                    {4, 0, 198, 4}, //物理攻击
                                    {18, 0, 99, 4}, //必杀
                                    {27, 0, 149, 4}, //破甲
                                    {13, 2, 400, 5}, //附加子弹伤害1
                                    {11, 2, 400, 5} //附加子弹伤害
                                };
                                SetEquipAppraiseAttr(container.GoodsInfo.equip[0], datas1);
                                break;
                            case 2:
                                int[,] datas2 = {
                                    {6, 0, 198, 4}, //法术攻击
                                    {19, 0, 99, 4}, //反击
                                    {28, 0, 149, 4}, //破魔
                                    {13, 2, 400, 5}, //附加子弹伤害1
                                    {11, 2, 400, 5} //附加子弹伤害
                                };
                                SetEquipAppraiseAttr(container.GoodsInfo.equip[0], datas2);
                                break;
                            case 3:
                                int[,] datas3 = {
                                    {4, 0, 198, 4}, //物理攻击
                                    {18, 0, 99, 4}, //必杀
                                    {29, 0, 149, 4}, //断哭
                                    {13, 2, 400, 5}, //附加子弹伤害1
                                    {11, 2, 400, 5} //附加子弹伤害
                                };
                                SetEquipAppraiseAttr(container.GoodsInfo.equip[0], datas3);
                                break;
                        }
                    }
                }
                else
                {
                    container.SetActive(false);
                }
            }
        }
        /// <summary>
        /// Colours 2 to 7 each pick one effect id. Any other colour leaves effectVal empty, so the
        /// old effect is removed and nothing new loads.
        /// </summary>
        private void createItemEffect(ItemContainer item) //所有物品特效用的统一资源, 根据阶数显示不同颜色光效
        {
            if (item != null)
            {
                string effectVal = string.Empty;
                switch (item.ItemVo == null ? item.EquipVo.color : item.ItemVo.color)
                {
                    case 2:
                        effectVal = "30045";
                        break;
                    case 3:
                        effectVal = "30046";
                        break;
                    case 4:
                        effectVal = "30047";
                        break;
                    case 5:
                        effectVal = "30048";
                        break;
                    case 6:
                        effectVal = "30049";
                        break;
                    case 7:
                        effectVal = "30050";
                        break;
                }
                GameObject effect = NGUITools.FindChild(item.gameObject, "effect");
                if (effect != null)
                {
                    Destroy(effect);
                }

                if (!string.IsNullOrEmpty(effectVal))
                {
                    string url = UrlUtils.GetUIEffectUrl(effectVal);
                    // The callback searches for and destroys the "effect" child again before
                    // adding the new one, so overlapping loads for one slot leave a single effect.
                    // The clone goes on the Viewport layer when the view is on NGUI, otherwise on
                    // TopUI, and keeps its own scale after reparenting.
                    AssetManager.Instance.LoadAsset<GameObject>(url, (obj1) =>
                            {
                                if (IsOpened && obj1 != null)
                                {
                                    effect = NGUITools.FindChild(item.gameObject, "effect");
                                    if (effect != null) { Destroy(effect); effect = null; }
                                    GameObject temp = GameObject.Instantiate(obj1) as GameObject;

                                    CommonEffectControler.DoGameObject(temp, url);

                                    switch (LayerMask.LayerToName(gameObject.layer))
                                    {
                                        case "NGUI":
                                            NGUITools.SetLayer(temp, LayerMask.NameToLayer("Viewport"));
                                            break;
                                        default:
                                            NGUITools.SetLayer(temp, LayerMask.NameToLayer("TopUI"));
                                            break;
                                    }
                                    temp.SetActive(false);
                                    temp.name = "effect";
                                    Vector3 localScale = temp.transform.localScale;
                                    temp.transform.parent = item.transform;
                                    temp.transform.localPosition = Vector3.zero;
                                    temp.transform.localScale = localScale;
                                    temp.transform.localEulerAngles = Vector3.zero;
                                    temp.SetActive(true);
                                }
                            });
                }
            }
        }

        /// <summary>
        /// Appends one PEquipAppraise per row to equip.appraiseAttr without clearing it first, so
        /// repeated calls on the same equip add the rows again. A flag of 0 is false and anything
        /// else is true.
        /// </summary>
        private void SetEquipAppraiseAttr(PEquip equip, int[,] attrs)
        {
            for (int i = 0; i < attrs.GetLength(0); i++)
            {
                PEquipAppraise app = new PEquipAppraise();
                app.type = (byte)attrs[i, 0];
                app.isPerc = attrs[i, 1] == 0 ? false : true;
                app.val = (uint)attrs[i, 2];
                app.color = (byte)attrs[i, 3];
                equip.appraiseAttr.Add(app);
            }
        }

        /// <summary>
        /// Below the shown level, the player gets a message when payment is closed, or the mall
        /// opens with isPay set and this view closes. Otherwise the gift row is stored on MallMode,
        /// the reward for that level is requested, a waiting view covers btnGet, and the page jumps
        /// to the last level in canGet.
        /// </summary>
        private void onGetClicked(GameObject go)
        {
            if (MeVo.instance.vip < currentShownVipLevel)
            {
                if (!Singleton<LoginMode>.Instance.PaymentOpened)
                {
                    MessageManager.Show(LanguageManager.GetWord("FirstPayView_100"), MessageManager.ShowType.NORMAL);
                }
                else
                {
                    Singleton<MallMode>.Instance.isPay = true;
                    Singleton<MallMainView>.Instance.OpenView();
                    CloseView();
                }
            }
            else if (MeVo.instance.vip >= currentShownVipLevel)//领取
            {
                Singleton<MallMode>.Instance.nextipGiftVo = BaseDataMgr.instance.GetDataById<SysVipGiftVo>(currentShownVipLevel);
                Singleton<MallControl>.Instance.GetFirstPayReward((byte)currentShownVipLevel);
                Singleton<WaitingView>.Instance.DelayOpenView(new Button[] { btnGet });
                currentShownVipLevel = Singleton<VIPModel>.Instance.canGet[Singleton<VIPModel>.Instance.canGet.Count - 1];
                updateVipDescription((byte)currentShownVipLevel);
            }
        }
        private void SetButtonStatus()
        {
            // When the player has reached the level, the label shows the claim text while the
            // level is missing from awardState. Otherwise it shows the claimed text and the button
            // is disabled.
            if (MeVo.instance.vip >= currentShownVipLevel)
            {
                //可领取或领取后的状态
                if (MeVo.instance.vip < currentShownVipLevel && !Singleton<VIPModel>.Instance.awardState.Contains((byte)currentShownVipLevel))
                {
                    btnGet.label.text = Singleton<MallMode>.Instance.nextipGiftVo.level == 0 ? LanguageManager.GetWord("FirstPayView_200") 
															: string.Format(LanguageManager.GetWord("FirstPayView_600"), Singleton<MallMode>.Instance.nextipGiftVo.level);

                    if (!Singleton<LoginMode>.Instance.PaymentOpened)
                    {
                        btnGet.label.text = LanguageManager.GetWord("FirstPayView_300");
                    }
                    NGUITools.SetButtonEnabled(btnGet, true);
                }
                else if (MeVo.instance.vip >= currentShownVipLevel && !Singleton<VIPModel>.Instance.awardState.Contains((byte)currentShownVipLevel))
                {
                    //领取
                    btnGet.label.text = LanguageManager.GetWord("FirstPayView_400");
                    NGUITools.SetButtonEnabled(btnGet, true);
                }
                else
                {
                    btnGet.label.text = LanguageManager.GetWord("FirstPayView_500");
                    NGUITools.SetButtonEnabled(btnGet, false);
                }
            }
            else//未充值
            {
                // Below the level, the label names the gift's level, or uses the level-0 text, and
                // is replaced when payment is closed. The button stays enabled.
                if (showGiftVo != null)
                {
                    btnGet.label.text = showGiftVo.level == 0 ? LanguageManager.GetWord("FirstPayView_200") : string.Format(LanguageManager.GetWord("FirstPayView_600"), showGiftVo.level);
                }
                if (!Singleton<LoginMode>.Instance.PaymentOpened)
                {
                    btnGet.label.text = LanguageManager.GetWord("FirstPayView_300");
                }
                NGUITools.SetButtonEnabled(btnGet, true);
            }
        }
        /// <summary>
        /// Turns on the sprite at index level minus one and turns off the previous level's sprite
        /// when there was one and it differs. For example, moving from 3 to 4 shows spriteList[3]
        /// and hides spriteList[2].
        /// </summary>
        private void SetTitleSprite()
        {
            spriteList[(int)currentShownVipLevel - 1].SetActive(true);
            if (lastShowVipLevel >= 1 && lastShowVipLevel != currentShownVipLevel)
                spriteList[(int)lastShowVipLevel - 1].SetActive(false);
        }

        /// <summary>
        /// Shows the right badge when any level in canGet is above the shown page, and the left
        /// badge when any is below it.
        /// </summary>
        private void UpdateHHHD1()
        {
           NGUITools.SetActive(righthhhd, false);
           NGUITools.SetActive(lefthhhd, false);

            List<byte> canGet = Singleton<VIPModel>.Instance.canGet;
            foreach (byte item in canGet)
            {
                if (currentShownVipLevel < item)
                {
                    NGUITools.SetActive(righthhhd, true);
                }

                if (currentShownVipLevel > item)
                {
                    NGUITools.SetActive(lefthhhd, true);
                }
            }
        }
        /// <summary>
        /// Entry i of mall list 3 stands for level i+1. An entry counts when the player meets its
        /// vipLimit and has that level's experience, and it is not bought out; saleType 1 never
        /// counts as bought out. For example, on page 3 with counting entries for levels 2 and 5,
        /// both badges show. With no list under key 3, both badges stay hidden.
        /// </summary>
        private void UpdateHHHD()
        {
           NGUITools.SetActive(righthhhd, false);
           NGUITools.SetActive(lefthhhd, false);
           byte index = 3;
           if (!Singleton<MallMode>.Instance.limit.ContainsKey(index)) return;
           List<PLimitGoods> lstPlimit = Singleton<MallMode>.Instance.limit[index];
           for (int i = 0; i < lstPlimit.Count;i++ ) {
               bool isVipLimit = MeVo.instance.vip >= lstPlimit[i].vipLimit && BaseDataMgr.instance.GetDataById<SysVipInfoVo>((uint)lstPlimit[i].vipLimit).exp <= Singleton<VIPModel>.Instance.exp;
               bool is_buy_out = lstPlimit[i].saleType != 1 && lstPlimit[i].count == 0 && isVipLimit && lstPlimit[i].sum != 0;
               if (!is_buy_out && isVipLimit)
               {
                   if (currentShownVipLevel < i+1)
                   {
                       NGUITools.SetActive(righthhhd, true);
                   }

                   if (currentShownVipLevel > i + 1)
                   {
                       NGUITools.SetActive(lefthhhd, true);
                   }
               }
           }
        }
    }
}
