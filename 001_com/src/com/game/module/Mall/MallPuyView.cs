/*
 * Drives the mall's purchase dialog for one limited goods entry. OpenView fills the item icon,
 * name, price, owned count and description from a PLimitGoods record and the player's job, then
 * decides whether to show a 3D model or a name-colour preview. The chosen quantity lives in
 * BuyNum, whose setter clamps it and refreshes the quantity and total-cost labels. Plus and minus
 * clicks, press-and-hold repeat through UpdateNum, the round-up button and an on-screen digit
 * keypad all write through BuyNum. Buying sends the goods id, open type and quantity to MallMode,
 * gifting hands the same record to MallGiftView, and CloseView disposes any model and
 * colour-change registrations before hiding the window.
 */
using Com.Game.Module.Trump;
using System.Collections.Generic;
using com.game;
using com.game.consts;
using com.game.Public.Message;
using com.game.data;
using com.game.manager;
using Com.Game.Module.Role;
using com.game.module.siege;
using com.game.module.test;
using com.game.module.Trump;
using Com.Game.Module.Trump;
using com.game.utils;
using com.game.vo;
using com.u3d.bases.display;
using com.u3d.bases.display.character;
using com.u3d.bases.display.vo;
using PCustomDataType;
using UnityEngine;

namespace com.game.module.Mall
{
using Assets.Scripts.com.game.module.Preview;
using Assets.Scripts.com.game.utils;

    public class MallPuyView
    {
        /// <summary>
        /// Root of the dialog; it is hidden at construction and shown only near the end of
        /// OpenView.
        /// </summary>
        private GameObject gameObject;
        private GameObject rolePreViewGo;
        private GameObject labelPreViewGo;
        private GameObject labelPreViewGoPos;
        private GameObject diban;
        private ItemContainer item;
        private UILabel labName;
        private UILabel labHav;
        private UILabel labDesc;
        private UILabel labPrice;
        private UILabel labNeed;
        private UILabel labInput;
        private UILabel labNamePreview;
        private UILabel labNamePreviewPos;
        private UILabel labelPreViewGo3;
        private UISprite spPrice;
        private UISprite spNeed;
        public Button btnBuy;
        public Button btnGift;
        public Button btnClose;
        public Button Btn_Input;
        private RoleDisplay RoleModel;
        private SpinWithMouse modelSpin;
        private int _buyNum;
        /// <summary>
        /// Passed unchanged to MallMode.ApplyBuyGoods and MallGiftView.OpenView; each OpenView call
        /// overwrites the default 1.
        /// </summary>
        private byte openType = 1;
        private bool isFashion;
        private bool isShowPreview;
        /// <summary>
        /// True when the item's display data names a model; closing the keypad also uses it to
        /// decide whether the model preview comes back.
        /// </summary>
        private bool isDisPlay = false;
        /// <summary>
        /// Result of GoodsConst.IsNameColorChangeCard; onPreViewClick treats 1, 2 and 3 as
        /// different preview styles and 0 as none.
        /// </summary>
        private byte isColorChange = 0;
        /// <summary>
        /// First number of the item's display field; creatModel uses its digit count to choose
        /// between pet, role and mount.
        /// </summary>
        private uint disPlayId = 0;
        /// <summary>
        /// Tween on the window node; onCloseClick compares the window position with its endpoints
        /// to tell whether the window is still moving.
        /// </summary>
        private TweenPosition tweenPosition;

        /// <summary>
        /// Looks up every widget by a fixed child path under obj and wires the handlers; no goods
        /// data is shown until OpenView runs.
        /// </summary>
        public MallPuyView(GameObject obj)
        {
            gameObject = obj;
            obj.SetActive(false);
            diban = NGUITools.FindChild(gameObject, "window/diban");
            giftView = new MallGiftView(NGUITools.FindChild(gameObject, "window/gift"));
            tweenPosition = NGUITools.FindInChild<TweenPosition>(gameObject, "window");
            rolePreViewGo = NGUITools.FindChild(gameObject, "window/modelpreview");
            rolePreViewGo.SetActive(false);
            modelSpin = NGUITools.FindInChild<SpinWithMouse>(rolePreViewGo, "rolebackgroundl");
            labelPreViewGo = NGUITools.FindChild(gameObject, "window/labelpreview");
            labelPreViewGo.SetActive(false);
            labelPreViewGoPos = NGUITools.FindChild(gameObject, "window/labelpreviewpos");
            labelPreViewGoPos.SetActive(false);
            labelPreViewGo3 = NGUITools.FindInChild<UILabel>(gameObject, "window/labelPreViewGo3");
            NGUITools.SetActive(labelPreViewGo3, false);
            labNamePreview = NGUITools.FindInChild<UILabel>(labelPreViewGo, "name");
            labNamePreviewPos = NGUITools.FindInChild<UILabel>(labelPreViewGoPos, "name");
            item = NGUITools.FindChild(gameObject, "window/item").AddComponent<ItemContainer>().initContainer();
            labName = NGUITools.FindInChild<UILabel>(gameObject, "window/name");
            labHav = NGUITools.FindInChild<UILabel>(gameObject, "window/hav");
            labDesc = NGUITools.FindInChild<UILabel>(gameObject, "window/desc");
            labPrice = NGUITools.FindInChild<UILabel>(gameObject, "window/price/value");
            labNeed = NGUITools.FindInChild<UILabel>(gameObject, "window/need/value");
            spPrice = NGUITools.FindInChild<UISprite>(gameObject, "window/price/icon");
            spNeed = NGUITools.FindInChild<UISprite>(gameObject, "window/need/icon");
            labInput = NGUITools.FindInChild<UILabel>(gameObject, "window/num/input");
            Btn_Input = NGUITools.FindInChild<Button>(gameObject, "window/num/input/background");
            // Tapping the keypad's mask closes the keypad and restores the model preview only if
            // the current item has one.
            NGUITools.FindInChild<Button>(gameObject, "window/InputNumeView/mask").onClick = o =>
                {
                    InputNumeView.SetActive(false);
                    rolePreViewGo.SetActive(isDisPlay);
                };
            InputNumeView = NGUITools.FindChild(gameObject, "window/InputNumeView");
            InputNumeView.SetActive(false);
            // Opening the keypad clears the typed digits and hides the model preview while the
            // keypad is up.
            Btn_Input.onClick = o =>
            {
                num = string.Empty;
                InputNumeView.SetActive(true);
                rolePreViewGo.SetActive(false);
            };
            // Keypad buttons are named 0 to 11; OnButton treats 10 as clear, 11 as close and the
            // rest as digits.
            for (int i = 0; i <= 11; i++)
            {
                NGUITools.FindInChild<Button>(gameObject, "window/InputNumeView/buttoms/" + i).onClick = OnButton;
            }
            btnBuy = NGUITools.FindInChild<Button>(gameObject, "window/btn_buy");
            btnGift = NGUITools.FindInChild<Button>(gameObject, "window/btnGift");
            btnClose = NGUITools.FindInChild<Button>(gameObject, "window/btn_close");
            btnGift.SetActive(false);
            // btn_a and btn_d each get a press handler for hold-to-repeat and a click handler for
            // a single step: btn_a raises the quantity and btn_d lowers it.
            NGUITools.FindInChild<Button>(gameObject, "window/num/btn_a").onPress = ReductionNum;
            NGUITools.FindInChild<Button>(gameObject, "window/num/btn_d").onPress = AddNum;
            NGUITools.FindInChild<Button>(gameObject, "window/num/btn_m").onClick = RideNum;
            // For saleType 2, a player whose vip is below vipLimit gets a message instead of a
            // higher quantity; UpdateNum applies the same check to the held repeat.
            NGUITools.FindInChild<Button>(gameObject, "window/num/btn_a").onClick = o =>
            {
                if (plGoods.saleType == 2 && MeVo.instance.vip < plGoods.vipLimit)
                {
                    MessageManager.Show(string.Format(LanguageManager.GetWord("MallPuyView_400"), plGoods.vipLimit), MessageManager.ShowType.NORMAL);
                    return;
                }
                BuyNum++;
            };
            NGUITools.FindInChild<Button>(gameObject, "window/num/btn_d").onClick = o => BuyNum--;
            btnBuy.onClick = onBuyClick;
            btnGift.onClick = onGiftClick;
            btnClose.onClick = onCloseClick;
        }

        /// <summary>
        /// The setter keeps the quantity at 1 or more and, for stock-limited goods, at most
        /// plGoods.count, then rewrites the quantity label and the total cost. It reads plGoods, so
        /// it must not run before OpenView has set it.
        /// </summary>
        public int BuyNum
        {
            get { return _buyNum; }
            set
            {
                _buyNum = value;
                if (_buyNum <= 0)
                {
                    _buyNum = 1;
                }
                // A sum of 0 or a count of uint.MaxValue means there is no stock cap, and only the
                // number is shown. Otherwise the label reads quantity/stock; for example, count 3
                // and a request of 5 give 3 and "3/3".
                if (plGoods.sum == 0 || plGoods.count == uint.MaxValue)
                {
                    labInput.text = _buyNum.ToString();
                }
                else
                {
                    if (_buyNum > plGoods.count)
                    {
                        _buyNum = (int)plGoods.count;
                    }
                    labInput.text = _buyNum + "/" + plGoods.count;
                }
                // With count 0 and a nonzero sum, the clamp above drops the value to 0 and the
                // label reads "0/0"; the ternary still prices one unit then, and OpenView disables
                // the buy button for that case.
                labNeed.text = ((_buyNum == 0 ? 1 : _buyNum) * plGoods.price).ToString();
            }
        }

        /// <summary>
        /// Handles keypad presses by button name and applies the typed text to BuyNum after every
        /// change, so the setter's clamp runs as the player types.
        /// </summary>
        public void OnButton(GameObject go)
        {
            if (go.name == "10")
            {
                num = string.Empty;
            }
            else if (go.name == "11")
            {
                InputNumeView.SetActive(false);
                rolePreViewGo.SetActive(isDisPlay);
                return;
            }
            else
            {
                // Input stops at five digits, so int.Parse sees at most 99999 and cannot overflow
                // int.
                if (num.Length >= 5)
                    return;
                // Example: pressing 1 then 2 makes num "12" and BuyNum 12, unless the stock cap is
                // lower.
                num += go.name;
            }

            // An empty entry, after clear or before any digit, falls back to quantity 1.
            if (num == string.Empty)
            {
                BuyNum = 1;
            }
            else
            {
                BuyNum = int.Parse(num);
            }
        }

        /// <summary>
        /// Resets the hold-repeat timer, stores the record and then fills every widget. plGoods
        /// must be assigned before BuyNum = 1 because the setter reads it. Only the first entry of
        /// plGoods.items is displayed.
        /// </summary>
        public void OpenView(PLimitGoods plGoods, byte openType)
        {
            nextTime = 0;
            this.openType = openType;
            this.plGoods = plGoods;
            BuyNum = 1;
            item.setGoods(plGoods.items[0].id);
            item.setItemCount(plGoods.items[0].count);
            item.SetBind(plGoods.items[0].bind);
            item.updateGoodsSprite();
            string moneyIcon = StoreShopConst.getMoneyIconByMoneyType((StoreShopConst.MoneyType) plGoods.moneyType);
            spNeed.spriteName = spPrice.spriteName = moneyIcon;
            var data = BaseDataMgr.instance.GetDataById<SysItemVo>(plGoods.items[0].id);
            // A name with '|' after its first character holds one variant per job, indexed by job
            // - 1; for example, "A|B|C" with job 2 shows B. Either way the name colour comes from
            // the item's colour field.
            if (plGoods.name.IndexOf('|') > 0)
            {
                var strs = plGoods.name.Split('|');
                labName.text = strs[MeVo.instance.job - 1];
                labName.color = ColorUtils.colors[data.color - 1];
            }
            else
            {
                labName.text = plGoods.name;
                labName.color = ColorUtils.colors[data.color - 1];
            }
            labPrice.text = plGoods.price.ToString();
            // The owned count is drawn red when zero and green otherwise, between two fixed-colour
            // text pieces.
            int count = Singleton<GoodsMode>.Instance.getGoodsCountInBag(plGoods.items[0].id);
            if (count == 0)
            {
                labHav.text = string.Format("[9d7354]{0}[-]", LanguageManager.GetWord("MallPuyView_100")) + string.Format("[FF0001]{0}[-]", count.ToString()) + string.Format("[9d7354]{0}[-]", LanguageManager.GetWord("MallPuyView_200"));
            }
            else
            {
                labHav.text = string.Format("[9d7354]{0}[-]",LanguageManager.GetWord("MallPuyView_100")) + string.Format("[09C600]{0}[-]", count.ToString()) + string.Format("[9d7354]{0}[-]", LanguageManager.GetWord("MallPuyView_200"));
            }
            // Descriptions use the same per-job '|' split as the name.
            if (plGoods.describe.IndexOf('|') > 0)
            {
                var strs = plGoods.describe.Split('|');
                labDesc.text = strs[MeVo.instance.job - 1];
            }
            else
            {
                labDesc.text = plGoods.describe;
            }
            var itemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(plGoods.items[0].id);
            if (itemVo != null)
            {
                // A display field longer than one character marks an item with a model, and its
                // first number becomes disPlayId. Otherwise disPlayId keeps its old value, but it
                // is not read while isDisPlay is false.
                isDisPlay = itemVo.display.Length > 1;
                if (isDisPlay)
                {
                    disPlayId = (uint)StringUtils.GetStringToInt(itemVo.display)[0];
                }
            }
            else
            {
                isDisPlay = false;
            }

            rolePreViewGo.SetActive(isDisPlay);

            isShowPreview = GoodsConst.isShowPreview(plGoods.items[0].id);
            isColorChange = GoodsConst.IsNameColorChangeCard(plGoods.items[0].id);
            // The gift button appears only when giveMax is nonzero, and the buy button then shifts
            // to x 60 to make room for it.
            btnGift.SetActive(plGoods.giveMax != 0);
            btnBuy.transform.localPosition = new Vector3(btnGift.gameObject.activeSelf ? 60 : 0, btnBuy.transform.localPosition.y);
            // All name-preview widgets are reset before the new item's preview is chosen, so
            // nothing from the previous item stays visible.
            labelPreViewGo.SetActive(false);
            labelPreViewGoPos.SetActive(false);
            NGUITools.SetActive(labelPreViewGo3, false);
            diban.SetActive(false);
            Singleton<LabelColorAutoChangeUtils>.Instance.Remove(labNamePreview);
            gameObject.SetActive(true);
            // The preview is built automatically only for name-colour cards or items with a model.
            if (isColorChange > 0 || isDisPlay)
            {
                onPreViewClick();
            }
            // guideCallback fires once after the view is shown and is then cleared.
            if (guideCallback != null)
            {
                guideCallback();
                guideCallback = null;
            }
            // Buying is enabled while stock remains or when the goods have no stock cap (sum 0).
            btnBuy.isEnabled = plGoods.count > 0 || plGoods.sum == 0;
        }

        /// <summary>
        /// Digit count of disPlayId from the last creatModel call; SetModelPosition uses it to
        /// choose rotation and scale.
        /// </summary>
        private int type;

        /// <summary>
        /// Chooses the model kind by the number of decimal digits in disPlayId: 3 is a pet, 4 is a
        /// wardrobe item on the player's role and 5 is a mount. For example, 12345 has five digits
        /// and builds a mount, and any other length builds nothing.
        /// </summary>
        private void creatModel()
        {
            type = (disPlayId + "").Length;
            switch (type)
            {
                case 3:
                    creatPet();
                    break;
                case 4:
                    createRoleModel();
                    break;
                case 5:
                    creatMount();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Builds the player's role wearing the previewed wardrobe piece, starting from the current
        /// weapon and fashion with no wing. Any earlier model is disposed first, so only one
        /// exists.
        /// </summary>
        private void createRoleModel()
        {
            if (Model != null)
            {
                Model.Dispose();
                Model = null;
            }

            Model = new RoleDisplay();

            uint weaponId = MeVo.instance.WeaponId;
            uint fashionId = MeVo.instance.fashionId;
            uint wingId = 0;
            var data = BaseDataMgr.instance.GetDataById<SysWardrobeVo>(disPlayId);
            // Wardrobe type 2 is fashion: when the entry's job differs from the player's, the id
            // is offset by job - 1, so disPlayId 2001 for a job-3 player gives 2003. Type 1
            // replaces the weapon and type 3 sets the wing.
            if (data.type == 2)
            {
                if (data.job == MeVo.instance.job)
                {
                    fashionId = disPlayId;
                }
                else
                {
                    fashionId = (uint) (disPlayId + (MeVo.instance.job - 1));
                }
            }
            else if (data.type == 1)
            {
                weaponId = disPlayId;
            }
            else if (data.type == 3)
            {
                wingId = disPlayId;
            }

            (Model as RoleDisplay).CreateRole(MeVo.instance.job, weaponId, 0, fashionId, 0, wingId, MeVo.instance.WingStar, LoadRoleCallBack, 1, true, 0);
        }

        /// <summary>
        /// Builds a role with no equipment and puts it on mount disPlayId; mount checking is
        /// switched off before creation, and ChangeMount runs right after CreateRole.
        /// </summary>
        private void creatMount()
        {
			if (Model != null)
			{
				Model.Dispose();
				Model = null;
			}

			Model = new RoleDisplay();
			Model.IsCheckShowMount = false;

			(Model as RoleDisplay).CreateRole(MeVo.instance.job, 0, 0, 0, 0, 0, 0, LoadRoleCallBack, 1, true, 0);
			Model.ChangeMount(disPlayId);
        }

        /// <summary>
        /// Builds a pet display from a trump record made for disPlayId. LoadRoleCallBack is set on
        /// the record before PetDisplay.CreatePet, so it is in place when the model loads.
        /// </summary>
        private void creatPet()
        {
            if (Model != null)
            {
                Model.Dispose();
                Model = null;
            }

            var vo = TrumpLogic.CreateTrumpVo(disPlayId, 1);

            vo.ModelLoadCallBack = LoadRoleCallBack;

            Model = PetDisplay.CreatePet(vo);
        }

        /// <summary>
        /// Load callback taking a GameObject: if the dialog's own object has been destroyed, the
        /// loaded object is hidden and destroyed; otherwise the model is bound to the drag spinner
        /// and placed.
        /// </summary>
        private void LoadRoleCallBack(GameObject go)
        {
            if (gameObject == null)
            {
                go.SetActive(false);
                UnityEngine.Object.Destroy(go);
                return;
            }

            modelSpin.target = Model.GoBase.transform;
            modelSpin.speed = 3;
            SetModelPosition();
        }

        /// <summary>
        /// Same placement as the GameObject overload, for callbacks that pass the display; when the
        /// dialog is gone it simply returns.
        /// </summary>
        private void LoadRoleCallBack(BaseDisplay go)
        {
            if (gameObject == null)
            {
                return;
            }

            modelSpin.target = Model.GoBase.transform;
            modelSpin.speed = 3;
            SetModelPosition();
        }

        /// <summary>
        /// Parents the loaded model under the preview node, moves it to the TopUI layer and
        /// disables the body and mount colliders so they take no clicks. It does nothing until the
        /// model's base object exists.
        /// </summary>
        private void SetModelPosition()
        {
            if (Model != null && Model.GoBase != null)
            {
                Model.GoBase.transform.parent = rolePreViewGo.transform;
                NGUITools.SetActive(Model.GoBase, true);
                Model.GoBase.transform.localPosition = new Vector3(0f, -24.6f, -269.83f);

                NGUITools.SetLayer(Model.GoBase, LayerMask.NameToLayer("TopUI"));

                Model.GoCloth.GetComponent<BoxCollider>().enabled = false;

			    if (Model.GoMount != null)
			    {
				    Model.GoMount.GetComponent<BoxCollider>().enabled = false;
			    }

			    // Mount (type 5): turned 225 degrees and scaled by the mount's model_show times
			    // 0.7, so model_show 100 gives 70. The rider's cloth children are hidden, leaving
			    // only the mount visible.
			    if (type == 5)
                {
                    Model.GoBase.transform.localRotation = Quaternion.AngleAxis(225, Vector3.up);
                    SysMount vo = BaseDataMgr.instance.GetDataById<SysMount>(disPlayId);
                    float sca = (float) vo.model_show * 0.7f;
                    Model.GoBase.transform.localScale = new Vector3(sca, sca, sca);
                    for (int i = 0; i < Model.GoCloth.transform.childCount; i++)
                    {
                        Model.GoCloth.transform.GetChild(i).gameObject.SetActive(false);
                    }
                }
                else if (type == 4)
                {
                    // Role (type 4): turned 180 degrees at scale 120, with all cloth children
                    // switched back on.
                    Model.GoBase.transform.localRotation = Quaternion.AngleAxis(180, Vector3.up);
                    Model.GoBase.transform.localScale = new Vector3(120, 120, 120);
			        for (int i = 0; i < Model.GoCloth.transform.childCount; i++)
			        {
				        Model.GoCloth.transform.GetChild(i).gameObject.SetActive(true);
			        }
                }
                else if (type == 3)
                {
                    // Pet (type 3): same rotation and scale as the role, and cloth children are
                    // left as they are.
                    Model.GoBase.transform.localRotation = Quaternion.AngleAxis(180, Vector3.up);
                    Model.GoBase.transform.localScale = new Vector3(120, 120, 120);
                }
            }
        }

        /// <summary>
        /// Hold-to-repeat step. On each call, while a quantity button is held and nextTime has
        /// passed, it moves BuyNum by one and waits 0.065 s, giving about 15 steps per second after
        /// the 0.5 s start delay.
        /// </summary>
        public void UpdateNum()
        {
            // statea is set by the btn_d press handler, so this branch lowers the quantity.
            if (statea && Time.time > nextTime)
            {
                BuyNum--;
                nextTime = Time.time + 0.065f;
            }

            // stater comes from the btn_a press handler and raises the quantity; it is skipped
            // under the same VIP limit as a btn_a click.
            if (stater && Time.time > nextTime && !(plGoods.saleType == 2 && MeVo.instance.vip < plGoods.vipLimit))
            {
                BuyNum++;
                nextTime = Time.time + 0.065f;
            }
        }

        private bool statea;
        private bool stater;
        /// <summary>
        /// Shared by both repeat directions; it is reset by a new press and set to 0 by OpenView.
        /// </summary>
        private float nextTime;

        /// <summary>
        /// Press handler for btn_d: on press down it delays the first repeat by 0.5 s, and the
        /// stored flag stays on until release.
        /// </summary>
        private void AddNum(GameObject obj, bool state)
        {
            if (state)
            {
                nextTime = Time.time + 0.5f;
            }
            statea = state;
        }

        /// <summary>
        /// Press handler for btn_a, with the same 0.5 s delay; it drives the increasing repeat in
        /// UpdateNum.
        /// </summary>
        private void ReductionNum(GameObject obj, bool state)
        {
            if (state)
            {
                nextTime = Time.time + 0.5f;
            }
            stater = state;
        }

        /// <summary>
        /// Steps the quantity toward tens: a remainder of 1 to 3 rounds up to the next multiple of
        /// ten, and anything else adds ten. For example, 12 becomes 20, 15 becomes 25 and 10
        /// becomes 20.
        /// </summary>
        private void RideNum(GameObject obj)
        {
            int remainder = BuyNum % 10;
            if (remainder > 0 && remainder < 4)
            {
                BuyNum += (10 - remainder);
            }
            else
            {
                BuyNum += 10;
            }
        }

        private void onBuyClick(GameObject obj)
        {
            // The quantity is already clamped by BuyNum, so the request carries the value shown on
            // screen.
            Singleton<MallMode>.Instance.ApplyBuyGoods(openType, plGoods.id, (uint) BuyNum);
        }

        private MallGiftView giftView;

        /// <summary>
        /// Shows a message and stops when MallMode.CanGif is false; otherwise it opens the gift
        /// dialog for the same goods and open type.
        /// </summary>
        private void onGiftClick(GameObject go = null)
        {
            if (!Singleton<MallMode>.Instance.CanGif)
            {
                MessageManager.Show(LanguageManager.GetWord("MallPuyView_300"), MessageManager.ShowType.NORMAL);
                return;
            }
            giftView.OpenView(plGoods, openType);
        }

        /// <summary>
        /// Picks one preview in priority order: gift-bag contents, then a 3D model, then a
        /// name-colour demo using the player's name.
        /// </summary>
        private void onPreViewClick()
        {
            if (isShowPreview)
            {
               Singleton<GiftBagPreviewView>.Instance.OpenView(plGoods.items[0].id);
            }
            else if (isDisPlay)
            {
                if (disPlayId > 0)
                {
                    creatModel();
                }
            }
            else if (isColorChange != 0)
            {
                // Style 3 registers labelPreViewGo3 for automatic colour changes, with the
                // player's name.
                if (isColorChange == 3)
                {
                    NGUITools.SetActive(labelPreViewGo3, true);
                    diban.SetActive(true);
                    Singleton<LabelColorAutoChangeUtils>.Instance.Add(labelPreViewGo3, isColorChange, 0, 0, false, false, MeVo.instance.Name);
                }
                else if (isColorChange == 2)
                {
                    // Style 2 shows the name in red or green by red-name state. During a siege the
                    // colour follows the guild matched at siegeList indexes 1 and 2, and a
                    // back-kill flag sets yellow, overriding the rest.
                    diban.SetActive(true);
                    labelPreViewGoPos.SetActive(true);
                    labNamePreviewPos.text = MeVo.instance.Name;
                    labNamePreviewPos.color = MeVo.instance.IsRedName ? ColorConst.RED_COLOR : ColorConst.GREEN_COLOR;
                    if (MapParser.Instance.IsSiege)
                    {
                        var siegeList = Singleton<SiegeMode>.Instance.siegeList;
                        if (MeVo.instance.guildId == siegeList[1].guildId)
                        {
                            labNamePreviewPos.color = ColorConst.SIEGE_BLUE;
                        }
                        else if (MeVo.instance.guildId == siegeList[2].guildId)
                        {
                            labNamePreviewPos.color = ColorConst.SIEGE_GREEN;
                        }
                        else
                        {
                            labNamePreviewPos.color = ColorConst.SIEGE_RED;
                        }
                    }
                    if (Singleton<SkillMode>.Instance.BackKillFlags.Contains(MeVo.instance.Id))
                    {
                        labNamePreviewPos.color = ColorConst.YELLOW_COLOR;
                    }
                    // The name scrolls endlessly through a soft-clipped area 30 high and as wide
                    // as the label, moving from width + 5 to -(width + 5) over 5 s.
                    var labelPreViewGoPospanel = labelPreViewGoPos.gameObject.GetComponent<UIPanel>();
                    labelPreViewGoPospanel.clipping = UIDrawCall.Clipping.SoftClip;
                    labelPreViewGoPospanel.baseClipRegion = new Vector4(0, 0, labNamePreviewPos.width, 30);
                    var tp=labNamePreviewPos.gameObject.GetComponent<TweenPosition>();
                    tp.style=UITweener.Style.Loop;
                    tp.duration=5f;
                    tp.from = new Vector3(labNamePreviewPos.width + 5, 0, 0);
                    tp.to = new Vector3(-(labNamePreviewPos.width + 5), 0, 0);
                    tp.PlayForward();
                }
                else if (isColorChange == 1)
                {
                    // Style 1 registers the plain preview label for automatic colour changes.
                    diban.SetActive(true);
                    labelPreViewGo.SetActive(true);
                    Singleton<LabelColorAutoChangeUtils>.Instance.Add(labNamePreview, isColorChange, 0, 0, false, false);
					labNamePreview.text = MeVo.instance.Name;
                }
                else
                {
                    // Any other value hides the label and removes both colour-change
                    // registrations.
                    labelPreViewGo.SetActive(false);
                    Singleton<LabelColorAutoChangeUtils>.Instance.Remove(labNamePreview);
                    Singleton<LabelColorAutoChangeUtils>.Instance.Remove(labelPreViewGo3);
                }
            }
        }

        private void onCloseClick(GameObject go)
        {
            // Closing is ignored while the window tween sits between its endpoints, that is, while
            // the window is still moving.
            if (tweenPosition.transform.localPosition != tweenPosition.from
                && tweenPosition.transform.localPosition != tweenPosition.to)
                    return;
            CloseView();
        }

        /// <summary>
        /// Closes the model preview window if it is open and disposes the models. It also
        /// unregisters both colour-change labels, hides the dialog, clears
        /// MallShopView.openShopViewcallback and closes the gift view.
        /// </summary>
        public void CloseView()
        {
            if (Singleton<ModelPreview>.Instance.IsOpened)
                Singleton<ModelPreview>.Instance.CloseView();
            DestroyRole();
            Singleton<LabelColorAutoChangeUtils>.Instance.Remove(labNamePreview);
            Singleton<LabelColorAutoChangeUtils>.Instance.Remove(labelPreViewGo3);
            gameObject.SetActive(false);
            Singleton<MallShopView>.Instance.openShopViewcallback = null;
            giftView.CloseView();
        }

        private void onTweenFinised()
        {
            if (tweenPosition.transform.localPosition == tweenPosition.to)
            {
                if (isColorChange > 0)
                {
                    labelPreViewGo.SetActive(true);
                    Singleton<LabelColorAutoChangeUtils>.Instance.Add(labNamePreview, isColorChange, 0, 0, false, false);
					labNamePreview.text = MeVo.instance.Name;
                }
            }
            else
            {
                labelPreViewGo.SetActive(false);
                Singleton<LabelColorAutoChangeUtils>.Instance.Remove(labNamePreview);
            }
        }

        public void destroy()
        {
            DestroyRole();
        }

        /// <summary>
        /// Disposes both display fields and nulls them, so a second call does nothing.
        /// </summary>
        private void DestroyRole()
        {
            if (RoleModel != null)
            {
                RoleModel.Dispose();
                RoleModel = null;
            }
            if (Model != null)
            {
                Model.Dispose();
                Model = null;
            }
        }

        /// <summary>
        /// Hook that runs once at the end of the next OpenView's setup and is then cleared.
        /// </summary>
        public EventDelegate.Callback guideCallback;
        public PLimitGoods plGoods;
        /// <summary>
        /// The single live preview model; each create method disposes the previous one before
        /// assigning a new one.
        /// </summary>
        private com.u3d.bases.display.BaseDisplay Model;
        private GameObject InputNumeView;
        /// <summary>
        /// Digits typed on the keypad; cleared whenever the keypad opens or key 10 is pressed.
        /// </summary>
        private string num = string.Empty;
    }
}
