/*
 * Shows a gift reward page: a rotatable 3D model of the featured reward, up to six reward item
 * slots and one action button. The gift level being shown is kept in _showVipGiftLevel. It starts
 * at MallMode's next gift level, can be stepped through vipGiftLevels, and is turned into a gift
 * record by showGiftVo. Init builds the slots and fills them, and HandleAfterOpenView then loads
 * the model and sets the button. MallMode's dataUpdated event refreshes the button, or jumps back
 * to the new next gift once a reward is claimed. Asynchronous model and effect callbacks check
 * IsOpened or a captured level so that results arriving late are thrown away.
 */
using System;
using System.Collections.Generic;
using System.Dynamic;
using UnityEngine;
using Com.Game.Module.Trump;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.module.effect;
using Com.Game.Module.Tips;
using Assets.Scripts.com.game.module.Tips;
using com.game.utils;
using com.game.Public.Message;
using com.game.module.login;
using com.game.vo;
using Com.Game.Module.Role;
using com.game.module.Guild;
using com.u3d.bases.display;
using com.u3d.bases.display.character;
using Proto;
using Com.Game.Module.Waiting;

namespace com.game.module.Mall
{
	/// <summary>
	/// The view is never destroyed on close (isDestroy is false), so fields such as _bodyEffect and
	/// the slot list live across openings.
	/// </summary>
	internal class FirstPayView : BaseView<FirstPayView>
	{
		/// <summary>
		/// Holds the six slot containers in order item1 to item6; initItems shows or hides each one
		/// by its index.
		/// </summary>
		private List<ItemContainer> items;
		private Vector3 modePoint = new Vector3(0f, -1.51f, -4.5f);
		/// <summary>
		/// Static, so it is shared by every instance. loadWeaponModel sets it for model types 1 and
		/// 2, and onPopTipsClicked reads it; other model types leave the previous value.
		/// </summary>
		public static uint wingId = 0;
		public RoleDisplay RoleModel;
		/// <summary>
		/// Reset to false on each model load; Update uses it to apply the Mode layer to GoCloth
		/// only once per model, after GoCloth exists.
		/// </summary>
		private bool initAnimator;
		private PetDisplay petModel;
		private SpinWithMouse spin;
		private UILabel labWeaponName;
		private GameObject roleBackground;
		private Button btnGet;
		private uint _showVipGiftLevel;
		/// <summary>
		/// Created once when the view opens and destroyed in HandleBeforeCloseView, so reopening
		/// creates it again.
		/// </summary>
		private GameObject _bodyEffect;

		public override ViewLayer layerType
		{
			get
			{
				return ViewLayer.NoneLayer;
			}
		}

		public override bool isDestroy
		{
			get
			{
				return false;
			}
		}

		protected override bool FirstOpen
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// When the shown level equals the next gift's level, the record held by MallMode is
		/// returned; otherwise the level is looked up in config. For example, next level 3 and
		/// shown level 5 gives GetDataById(5). The result is null whenever nextipGiftVo is null,
		/// whatever level is shown.
		/// </summary>
		private SysVipGiftVo showGiftVo
		{
			get
			{
				if(Singleton<MallMode>.Instance.nextipGiftVo == null)
				{
					return null;
				}
				if(Singleton<MallMode>.Instance.nextipGiftVo.level == _showVipGiftLevel)
				{
					return Singleton<MallMode>.Instance.nextipGiftVo;
				}
				else
				{
					return BaseDataMgr.instance.GetDataById<SysVipGiftVo>(_showVipGiftLevel);
				}
			}
		}

		protected override void Init()
		{
			int i;
			GameObject go;
			ItemContainer itemContainer;

			// Level 0 shows bg and any other level shows bg1. With no next gift neither object is
			// touched, so both keep their prefab state.
			if(Singleton<MallMode>.Instance.nextipGiftVo != null)
			{
				FindChild("right/bg").SetActive(Singleton<MallMode>.Instance.nextipGiftVo.level == 0);
				FindChild("right/bg1").SetActive(Singleton<MallMode>.Instance.nextipGiftVo.level != 0);
			}
			roleBackground = FindChild("left/weapon/background");

			btnGet = FindInChild<Button>("right/btn_pay");
			btnGet.onClick = onGetClicked;

			spin = FindInChild<SpinWithMouse>("left/weapon/weaponbg");
			labWeaponName = FindInChild<UILabel>("left/name");

			items = new List<ItemContainer>();
			// Slot objects are named item1 to item6. AddMissingComponent reuses an existing
			// container, so running this again does not stack components.
			for(i = 1; i <= 6; i++)
			{
				go = FindChild("right/items/item" + i);
				itemContainer = go.AddMissingComponent<ItemContainer>();
				itemContainer.initContainer();
				items.Add(itemContainer);
			}

			// Must be set before initItems, because initItems reads showGiftVo, which depends on
			// this level.
			_showVipGiftLevel = Singleton<MallMode>.Instance.nextipGiftVo != null ? Singleton<MallMode>.Instance.nextipGiftVo.level : 0;
			initItems();

			NGUITools.SetLayer(FindChild("left/weapon"), LayerMask.NameToLayer("TopUI"));
		}

		protected override void HandleAfterOpenView()
		{
			loadWeaponModel();
			SetButtonStatus();
			// The effect loads asynchronously. The callback destroys the result if the view closed
			// before it arrived, so no effect is left behind after closing.
			if(_bodyEffect == null)
			{
				EffectMgr.Instance.CreateUIEffect("30073", Vector3.zero, null, true, delegate(GameObject go) {
					if(gameObject == null || !IsOpened)
					{
						UnityEngine.Object.Destroy(go);
						return;
					}
					_bodyEffect = go;

					_bodyEffect.transform.parent = roleBackground.transform;
					_bodyEffect.transform.localPosition = Vector3.zero;
					_bodyEffect.transform.localScale = Vector3.one;
					_bodyEffect.transform.localRotation = Quaternion.identity;
				}, false, false, false);
			}
		}

		/// <summary>
		/// A click pays when the status is CANNOT or when the player is browsing a level other than
		/// the next gift. It claims the reward when the next gift is shown and the status is
		/// CANGET. If payment is closed, the pay path shows a message and stops. Any other status
		/// does nothing here.
		/// </summary>
		private void onGetClicked(GameObject go)
		{
			if(Singleton<MallMode>.Instance.nextipGiftVo == null)
			{
				return;
			}
			if(Singleton<MallMode>.Instance.firstPayStatus == MallMode.FirstPayStatus.CANNOT || Singleton<MallMode>.Instance.nextipGiftVo.level != _showVipGiftLevel)
			{
				if(!Singleton<LoginMode>.Instance.PaymentOpened)
				{
					MessageManager.Show(LanguageManager.GetWord("FirstPayView_100"), MessageManager.ShowType.NORMAL);
					return;
				}
				// Paying is done by turning on MallMainView's btn_pay toggle rather than by a
				// request from this view.
				Singleton<MallMainView>.Instance.btn_pay.value = true;
			}
			else if(Singleton<MallMode>.Instance.firstPayStatus == MallMode.FirstPayStatus.CANGET)
			{
				Singleton<MallControl>.Instance.GetFirstPayReward((byte)Singleton<MallMode>.Instance.nextipGiftVo.level);
				// After sending the claim request, WaitingView receives btnGet.
				Singleton<WaitingView>.Instance.DelayOpenView(new Button[] {btnGet});
			}
		}

		private void onLeftClicked(GameObject go)
		{
			ShowNextReward(true);
		}

		private void onRightClicked(GameObject go)
		{
			ShowNextReward(false);
		}

		/// <summary>
		/// Finds the shown level's position in vipGiftLevels and moves one step, doing nothing past
		/// either end. With levels [0,1,2] and level 1 shown, left shows 0. With level 0 shown,
		/// left gives -1 and returns. If the shown level is not in the list, IndexOf is -1, so
		/// right moves to the first level.
		/// </summary>
		private void ShowNextReward(bool left)
		{
			int index = Singleton<MallMode>.Instance.vipGiftLevels.IndexOf(_showVipGiftLevel);
			index = left ? index - 1 : index + 1;
			if(index < 0 || index > Singleton<MallMode>.Instance.vipGiftLevels.Count - 1)
			{
				return;
			}

			_showVipGiftLevel = Singleton<MallMode>.Instance.vipGiftLevels[index];

			initItems();
			SetButtonStatus();
			loadWeaponModel();
		}

		private void onPopTipsClicked(GameObject go)
		{
			Singleton<GoodsTipsView>.Instance.openViewByGoodsId(wingId, PopupRule.B_ManualRule, 0f, 0f, null, string.Empty, true);
		}

		/// <summary>
		/// Sets the button for three cases: no next gift (disabled), the next gift shown (label and
		/// enabled state follow firstPayStatus), or another level shown (always a pay prompt). When
		/// payment is closed the label is replaced but the button stays enabled, so a click reaches
		/// the message in onGetClicked.
		/// </summary>
		private void SetButtonStatus()
		{
			if(Singleton<MallMode>.Instance.nextipGiftVo == null)
			{
				btnGet.label.text = LanguageManager.GetWord("FirstPayView_500");
				NGUITools.SetButtonEnabled(btnGet, false);
				return;
			}
			if(Singleton<MallMode>.Instance.nextipGiftVo.level == _showVipGiftLevel)
			{
				if(Singleton<MallMode>.Instance.firstPayStatus == MallMode.FirstPayStatus.CANNOT)
				{
					// Level 0 uses a fixed text. Other levels format the level number into
					// FirstPayView_600, for example level 2 gives that text with 2 filled in.
					btnGet.label.text = Singleton<MallMode>.Instance.nextipGiftVo.level == 0 ? LanguageManager.GetWord("FirstPayView_200") : string.Format(LanguageManager.GetWord("FirstPayView_600"), Singleton<MallMode>.Instance.nextipGiftVo.level);
					if(!Singleton<LoginMode>.Instance.PaymentOpened)
					{
						btnGet.label.text = LanguageManager.GetWord("FirstPayView_300");
					}
					NGUITools.SetButtonEnabled(btnGet, true);
				}
				else if(Singleton<MallMode>.Instance.firstPayStatus == MallMode.FirstPayStatus.CANGET)
				{
					btnGet.label.text = LanguageManager.GetWord("FirstPayView_400");
					NGUITools.SetButtonEnabled(btnGet, true);
				}
				else
				{
					btnGet.label.text = LanguageManager.GetWord("FirstPayView_500");
					NGUITools.SetButtonEnabled(btnGet, false);
				}
			}
			else
			{
				btnGet.label.text = showGiftVo.level == 0 ? LanguageManager.GetWord("FirstPayView_200") : string.Format(LanguageManager.GetWord("FirstPayView_600"), showGiftVo.level);
				if(!Singleton<LoginMode>.Instance.PaymentOpened)
				{
					btnGet.label.text = LanguageManager.GetWord("FirstPayView_300");
				}
				NGUITools.SetButtonEnabled(btnGet, true);
			}
			// Also pushes a matching tip for the shown level into MallMainView, with level 0 again
			// using its own text.
			if(showGiftVo != null)
			{
				string tip = showGiftVo.level == 0 ? LanguageManager.GetWord("MallMainView_600") : string.Format(LanguageManager.GetWord("MallMainView_700"), showGiftVo.level);
				Singleton<MallMainView>.Instance.SetFirstPayText(tip);
			}
		}

		/// <summary>
		/// Disposes both displays and nulls them, so a later load starts from empty displays.
		/// </summary>
		private void ClearModel()
		{
			if(RoleModel != null)
			{
				RoleModel.Dispose();
				RoleModel = null;
			}

			if(petModel != null)
			{
				petModel.Dispose();
				petModel = null;
			}
		}

		/// <summary>
		/// Rebuilds the model for the shown gift by model_type. For types 1 and 2, model is indexed
		/// by job - 1, so job starts at 1. Type 3 puts the mount model[0] on a plain role, and type
		/// 4 builds a trump pet from model[0]. Any other type leaves empty displays and an
		/// unchanged name label.
		/// </summary>
		private void loadWeaponModel()
		{
			if(showGiftVo == null)
			{
				return;
			}

			ClearModel();
			initAnimator = false;
			RoleModel = new RoleDisplay();
			petModel = new PetDisplay();
			// Captured so each load callback can tell whether the player switched level while
			// loading; stale results are destroyed instead of shown.
			uint oldShowVipLevel = _showVipGiftLevel;
			switch(showGiftVo.model_type)
			{
			case 1:
				wingId = showGiftVo.model[MeVo.instance.job - 1];
				SysWardrobeVo vo = BaseDataMgr.instance.GetDataById<SysWardrobeVo>(wingId);
				labWeaponName.text = vo.name;
				// Type 1 keeps the player's fashionId and passes the wardrobe id in a later
				// argument. Type 2 passes the wardrobe id where type 1 passes fashionId.
				RoleModel.CreateRole(MeVo.instance.job, 0, 0, MeVo.instance.fashionId, 0, wingId, 0, delegate(GameObject go) {
					if(oldShowVipLevel != _showVipGiftLevel && go != null)
					{
						Debug.LogWarning("too fast");
						UnityEngine.Object.Destroy(go);
						return;
					}
					LoadRoleCallBack(go);
				}, 2, true, 0, false);
				break;
			case 2:
				wingId = showGiftVo.model[MeVo.instance.job - 1];
				SysWardrobeVo vo2 = BaseDataMgr.instance.GetDataById<SysWardrobeVo>(wingId);
				labWeaponName.text = vo2.name;
				RoleModel.CreateRole(MeVo.instance.job, 0, 0, wingId, 0, 0, 0, delegate(GameObject go) {
					if(oldShowVipLevel != _showVipGiftLevel && go != null)
					{
						Debug.LogWarning("too fast");
						UnityEngine.Object.Destroy(go);
						return;
					}
					LoadRoleCallBack(go);
				}, 2, true, 0, false);
				break;
			case 3:
				SysMount vo3 = BaseDataMgr.instance.GetDataById<SysMount>(showGiftVo.model[0]);
				labWeaponName.text = vo3.name;
				RoleModel.CreateRole(MeVo.instance.job, 0, 0, 0, 0, 0, 0, delegate(GameObject go) {
					if(oldShowVipLevel != _showVipGiftLevel && go != null)
					{
						Debug.LogWarning("too fast");
						UnityEngine.Object.Destroy(go);
						return;
					}
					LoadRoleCallBack2(go);
				}, 1, true, 0, false);
				RoleModel.IsCheckShowMount = false;

				RoleModel.ChangeMount(showGiftVo.model[0], 1, 0, 0, false);
				break;
			case 4:
				TrumpVo trupVo = TrumpLogic.CreateTrumpVo(showGiftVo.model[0], (byte)1, (byte)0, (byte)0);
				labWeaponName.text = trupVo.SysTrump.name;
				trupVo.ModelLoadCallBack = delegate(BaseDisplay go) {
					if(oldShowVipLevel != _showVipGiftLevel && go != null)
					{
						Debug.LogWarning("too fast");
						go.Dispose();
						return;
					}
					onTrumpModelLoadBack(go);
				};
				petModel = PetDisplay.CreatePet(trupVo);
				break;
			}
		}

		/// <summary>
		/// Places a loaded trump under the background. The y offset is -90 plus the trump's
		/// configured offset, and the uniform scale is model_ratio at the trump's grade times
		/// TrumpView's display scale. Rotating the first child of GoBase, not GoBase itself, keeps
		/// the configured show_angle as its base.
		/// </summary>
		private void onTrumpModelLoadBack(BaseDisplay go)
		{
			PetDisplay pet = (PetDisplay)go;
			if(!IsOpened)
			{
				go.Dispose();
				return;
			}

			roleBackground.SetActive(true);
			spin.target = pet.GoBase.transform.GetChild(0);

			var scale = TrumpView.ModelDisplayScale(((TrumpVo)pet.GetVo()).trumpId);
			pet.GoBase.transform.parent = roleBackground.transform;
			var _trumpVo = pet.GetMeVoByType<TrumpVo>();

			int offset = TrumpView.ModelDisplayYOffset(_trumpVo.SysTrump.id);
			pet.GoBase.transform.localPosition = new Vector3(0, -90 + offset, 0);
			pet.GoBase.transform.localRotation = Quaternion.Euler(pet.GoBase.transform.localRotation.x,
                _trumpVo.SysTrump.show_angle,
                pet.GoBase.transform.localRotation.z);
			pet.GoBase.transform.localScale = new Vector3(_trumpVo.SysTrump.model_ratio[_trumpVo.pTrump.grade] * scale,
                _trumpVo.SysTrump.model_ratio[_trumpVo.pTrump.grade] * scale,
                _trumpVo.SysTrump.model_ratio[_trumpVo.pTrump.grade] * scale);

			NGUITools.SetLayer(pet.GoBase, LayerMask.NameToLayer("Mode"));
			pet.BoxCollider.enabled = false;
		}

		/// <summary>
		/// Callback for the mount case. It spins GoBase itself, turns it 225 degrees about up and
		/// hides every child of GoCloth. The collider on GoCloth is turned off so it does not take
		/// clicks.
		/// </summary>
		public void LoadRoleCallBack2(GameObject go)
		{
			if(!IsOpened && go != null)
			{
				UnityEngine.Object.Destroy(go);
				return;
			}

			roleBackground.SetActive(true);

			if(RoleModel != null && RoleModel.GoBase != null)
			{
				spin.target = RoleModel.GoBase.transform;
				RoleModel.GoBase.transform.parent = roleBackground.transform;
				NGUITools.SetActive(RoleModel.GoBase, true);

				RoleModel.GoBase.transform.localPosition = new Vector3(0, -130, 0);
				RoleModel.GoBase.transform.localRotation = Quaternion.AngleAxis(225, Vector3.up);
				RoleModel.GoBase.transform.localScale = new Vector3(150, 150, 150);

				RoleModel.GoCloth.GetComponent<BoxCollider>().enabled = false;
				for(int i = 0; i < RoleModel.GoCloth.transform.childCount; i++)
				{
					RoleModel.GoCloth.transform.GetChild(i).gameObject.SetActive(false);
				}
			}
		}

		/// <summary>
		/// Callback for the wardrobe cases. It spins the first child of GoBase, faces the model 180
		/// degrees about up, turns off the GoCloth collider and hides the weapon if there is one.
		/// </summary>
		public void LoadRoleCallBack(GameObject go)
		{
			if(!IsOpened && go != null)
			{
				UnityEngine.Object.Destroy(go);
				return;
			}

			roleBackground.SetActive(true);

			if(RoleModel != null && RoleModel.GoBase != null)
			{
				spin.target = RoleModel.GoBase.transform.GetChild(0);
				RoleModel.GoBase.transform.parent = roleBackground.transform;
				NGUITools.SetActive(RoleModel.GoBase, true);

				RoleModel.GoBase.transform.localPosition = new Vector3(4, -50, -150);
				RoleModel.GoBase.transform.localRotation = Quaternion.AngleAxis(180, Vector3.up);
				RoleModel.GoBase.transform.localScale = new Vector3(150, 150, 150);

				RoleModel.GoCloth.GetComponent<BoxCollider>().enabled = false;
				if(RoleModel.GoWeapon != null)
				{
					RoleModel.GoWeapon.gameObject.SetActive(false);
				}
			}
		}

		/// <summary>
		/// Polls each frame because GoCloth appears only after the asynchronous role load;
		/// initAnimator stops the repeat.
		/// </summary>
		public override void Update()
		{
			if(!initAnimator && RoleModel != null && RoleModel.GoCloth != null)
			{
				NGUITools.SetLayer(RoleModel.GoCloth, LayerMask.NameToLayer("Mode"));
				initAnimator = true;
			}
		}

		public override void RegisterUpdateHandler()
		{
			Singleton<MallMode>.Instance.dataUpdated += DataUpdatedHandle;
		}

		public override void CancelUpdateHandler()
		{
			Singleton<MallMode>.Instance.dataUpdated -= DataUpdatedHandle;
		}

		protected override void HandleBeforeCloseView()
		{
			if(_bodyEffect != null)
			{
				UnityEngine.Object.Destroy(_bodyEffect);
				_bodyEffect = null;
			}
		}

		/// <summary>
		/// Events that arrive while the view is closed are ignored. A pay-info update only relabels
		/// the button. A reward update moves the view to the new next gift level before reloading
		/// items and model.
		/// </summary>
		public void DataUpdatedHandle(object sender, int code)
		{
			if(!IsOpened)
			{
				return;
			}
			if(code == Singleton<MallMode>.Instance.UPDATE_FIRST_PAY_INFO)
			{
				SetButtonStatus();
			}
			else if(code == Singleton<MallMode>.Instance.UPDATE_FIRST_PAY_REWARD)
			{
				if(Singleton<MallMode>.Instance.nextipGiftVo != null)
				{
					_showVipGiftLevel = Singleton<MallMode>.Instance.nextipGiftVo.level;
					initItems();
					loadWeaponModel();
				}
				SetButtonStatus();
			}
		}

		/// <summary>
		/// Runs base cleanup first, then releases both model displays.
		/// </summary>
		public override void Clear()
		{
			base.Clear();
			ClearModel();
		}

		/// <summary>
		/// The first reward id of the shown gift names a goods record. Its other string is split
		/// into one entry per job, taken at job - 1, and parsed into rows of goods id and count.
		/// Slots beyond the row count are hidden, so four rows show item1 to item4 and hide item5
		/// and item6.
		/// </summary>
		private void initItems()
		{
			if(showGiftVo == null)
			{
				return;
			}

			var item = BaseDataMgr.instance.getGoodsVo(showGiftVo.reward[0]);
			string[] reward = StringUtils.GetValueListFromString3(item.other);
			string rewardInfo = reward[MeVo.instance.job - 1];
			int[][] infos = StringUtils.GetArrayStringToInt2(rewardInfo);
			for(int i = 0; i < items.Count; i++)
			{
				ItemContainer itemContainer = items[i];
				if(infos.Length > i)
				{
					itemContainer.SetActive(true);
					itemContainer.setTipsActive(true);
					itemContainer.setGoods((uint)infos[i][0], 0, true, 0);
					itemContainer.updateGoodsSprite(true);
					itemContainer.setItemCount((uint)infos[i][1], true, false);
					itemContainer.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
					createItemEffect(itemContainer);
					// Only level 0 equipment gets fixed appraisal rows, chosen by job. Jobs other
					// than 1 to 3 get none.
					if(showGiftVo.level == 0 && itemContainer.IsEquip)
					{
						int[,] attrs = null;
						switch(MeVo.instance.job)
						{
						case 1:
							attrs = new int[,]{
								{4, 0, 198, 4},
								{18, 0, 99, 4},
								{27, 0, 149, 4},
								{13, 2, 400, 5},
								{11, 2, 400, 5},
							};
							SetEquipAppraiseAttr(itemContainer.GoodsInfo.equip[0], attrs);
							break;
						case 2:
							attrs = new int[,]{
								{6, 0, 198, 4},
								{19, 0, 99, 4},
								{28, 0, 149, 4},
								{13, 2, 400, 5},
								{11, 2, 400, 5},
							};
							SetEquipAppraiseAttr(itemContainer.GoodsInfo.equip[0], attrs);
							break;
						case 3:
							attrs = new int[,]{
								{4, 0, 198, 4},
								{18, 0, 99, 4},
								{29, 0, 149, 4},
								{13, 2, 400, 5},
								{11, 2, 400, 5},
							};
							SetEquipAppraiseAttr(itemContainer.GoodsInfo.equip[0], attrs);
							break;
						}
					}
				}
				else
				{
					itemContainer.SetActive(false);
				}
			}
		}

		/// <summary>
		/// Each row of attrs is read as type, percentage flag (nonzero means true), value and
		/// color. Rows are appended after any entries the equipment already has.
		/// </summary>
		private void SetEquipAppraiseAttr(PCustomDataType.PEquip equip, int[,] attrs)
		{
			for(int k = 0; k < attrs.GetLength(0); k++)
			{
				var attr = new PCustomDataType.PEquipAppraise();
				attr.type = (byte)attrs[k, 0];
				attr.isPerc = attrs[k, 1] != 0;
				attr.val = (uint)attrs[k, 2];
				attr.color = (byte)attrs[k, 3];
				equip.appraiseAttr.Add(attr);
			}
		}

		/// <summary>
		/// Color comes from ItemVo, or from EquipVo when ItemVo is null. Colors 2 to 7 each map to
		/// an effect, and any other color gets none.
		/// </summary>
		private void createItemEffect(ItemContainer item)
		{
			if(item != null)
			{
				string effectId = string.Empty;
				int color = item.ItemVo == null ? item.EquipVo.color : item.ItemVo.color;
				switch(color)
				{
				case 2:
					effectId = "30045";
					break;
				case 3:
					effectId = "30046";
					break;
				case 4:
					effectId = "30047";
					break;
				case 5:
					effectId = "30048";
					break;
				case 6:
					effectId = "30049";
					break;
				case 7:
					effectId = "30050";
					break;
				}
				// Any old effect child is removed first so that refilling a slot does not stack
				// effects. If the new color has no effect, the slot ends up with none.
				GameObject obj = NGUITools.FindChild(item.gameObject, "effect");
				if(obj != null)
				{
					UnityEngine.Object.Destroy(obj);
				}
				if(!string.IsNullOrEmpty(effectId))
				{
					string url = UrlUtils.GetUIEffectUrl(effectId);
					AssetManager.Instance.LoadAsset<GameObject>(url, (GameObject obj1) => {
						if(IsOpened && obj1 != null)
						{
							// Checked again inside the callback, because two loads for the same
							// slot can overlap and the earlier one may already have added an
							// effect.
							obj = NGUITools.FindChild(item.gameObject, "effect");
							if(obj != null)
							{
								UnityEngine.Object.Destroy(obj);
								obj = null;
							}
							//创建播放特效
							GameObject goNew = UnityEngine.Object.Instantiate(obj1) as GameObject;
							CommonEffectControler.DoGameObject(goNew, url);
							//设置图层
							switch(LayerMask.LayerToName(this.gameObject.layer))
							{
							case "NGUI":
								NGUITools.SetLayer(goNew, LayerMask.NameToLayer("Viewport"));
								break;
							default:
								NGUITools.SetLayer(goNew, LayerMask.NameToLayer("TopUI"));
								break;
							}
							//设置父节点
							goNew.SetActive(false);
							goNew.name = "effect";
							Vector3 EffectScale = goNew.transform.localScale;
							goNew.transform.parent = item.transform;
							goNew.transform.localPosition = Vector3.zero;
							goNew.transform.localScale = EffectScale;
							goNew.transform.localEulerAngles = Vector3.zero;
							goNew.SetActive(true);
						}
					}, null, true, true, false);
				}
			}
		}
	}
}
