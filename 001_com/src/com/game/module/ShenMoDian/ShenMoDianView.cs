/*
 * Shows one layer of a layered challenge. The layer's data comes from ShenMoDianMode.infoMsg,
 * filled by requests made through ShenMoDianControl. On opening, the view asks for layer 0 and
 * shows any pending result rewards. It then redraws when the mode raises code 1001 (labels,
 * defender model and trumps, first killer, rewards, arrows) or 1002 (challenge count only). The
 * arrows request the neighbouring layers, the challenge button leaves for another scene, and the
 * add button asks the mode to buy more attempts. The defender model is a RoleDisplay owned by this
 * view; it is disposed on each redraw and in Clear.
 */
using System.Collections.Generic;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.Experience;
using com.game.module.login.rolecreate;
using com.game.module.main;
using com.game.module.map;
using com.game.module.RoleReborn;
using com.game.module.test;
using com.game.Public.Message;
using com.game.Public.Rules;
using com.game.vo;
using Com.Game.Module.CommonNewItemsAlert;
using Com.Game.Module.Role;
using PCustomDataType;
using Proto;
using UnityEngine;
using XLua;

namespace com.game.module.ShenMoDian {
	public class ShenMoDianView : BaseView<ShenMoDianView> {
		public UILabel lab_attk_name;
		public UILabel lab_defName;
		public ItemAsynCreater curr_reward;
		public UILabel lab_passCount;
		public Button btn_pk;
		public ItemAsynCreater next_reward;
		public GameObject modelContianer;
		public UISlider bar_hp;
		public UILabel lab_floor;
		public Button btn_close;
		public Button btn_addNum;
		public UILabel lab_hurtAdd;
		public UILabel lab_firstKill;
		public UILabel lab_challengeNum;
		public HeadSpriteIcon sp_head;
		private GameObject reborn;
		private GameObject noReborn;
		private GameObject killed;
		private Button btn_left;
		private Button btn_right;
		/// <summary>
		/// Holds the defender's model. SetInfo replaces it each time a defender is shown, and Clear
		/// disposes it when the view is cleared.
		/// </summary>
		private RoleDisplay role;
		private SpinWithMouse spin;
		/// <summary>
		/// Holds four pet slots, filled in Init in the order group1 item1, group1 item2, group2
		/// item1, group2 item2. CreatePetList maps the defender's trumps onto them by index.
		/// </summary>
		public List<GameObject> petList;
		private UILabel labLevel;
		private UILabel labZhuan;
		/// <summary>
		/// True when the shown layer is below curLayer. SetInfo sets it before CreatePetList runs,
		/// because SetPetInfo reads it to hide the pet HP sliders.
		/// </summary>
		private bool isPass;
		private static DelegateBridge _c__Hotfix0_ctor;
		private static DelegateBridge __Hotfix0_get_url;
		private static DelegateBridge __Hotfix0_get_isDestroy;
		private static DelegateBridge __Hotfix0_get_layerType;
		private static DelegateBridge __Hotfix0_get_viewType;
		private static DelegateBridge __Hotfix0_get_panelID;
		private static DelegateBridge __Hotfix0_Init;
		private static DelegateBridge __Hotfix0_HandleAfterOpenView;
		private static DelegateBridge __Hotfix0_RegisterUpdateHandler;
		private static DelegateBridge __Hotfix0_CancelUpdateHandler;
		private static DelegateBridge __Hotfix0_DataUpdated;
		private static DelegateBridge __Hotfix0_OnShowKillerInfo;
		private static DelegateBridge __Hotfix0_OnBtnLeftClick;
		private static DelegateBridge __Hotfix0_OnBtnRightClick;
		private static DelegateBridge __Hotfix0_UpdateArrowBtn;
		private static DelegateBridge __Hotfix0_SetInfo;
		private static DelegateBridge __Hotfix0_UpdateBuyNum;
		private static DelegateBridge __Hotfix0_OnChallenge;
		private static DelegateBridge __Hotfix0_Challenge;
		private static DelegateBridge __Hotfix0_OnAddNumClick;
		private static DelegateBridge __Hotfix0_CreatePetList;
		private static DelegateBridge __Hotfix0_SetPetInfo;
		private static DelegateBridge __Hotfix0_InitReward;
		private static DelegateBridge __Hotfix0_OnModelLoadComplete;
		private static DelegateBridge __Hotfix0_Clear;

		public ShenMoDianView() {
			// The list is created before the constructor bridge runs, so it exists by the time
			// Init adds the slots.
			petList = new List<GameObject>();
			if (_c__Hotfix0_ctor != null) {
				_c__Hotfix0_ctor.__Gen_Delegate_Imp16(this);
			}
		}

		public override string url {
			get {
				DelegateBridge hotfix = __Hotfix0_get_url;
				if (hotfix != null) {
					return hotfix.__Gen_Delegate_Imp31(this);
				}
				return "UI/ShenMoDian/ShenMoDianView.assetbundle";
			}
		}

		public override bool isDestroy {
			get {
				DelegateBridge hotfix = __Hotfix0_get_isDestroy;
				if (hotfix != null) {
					return hotfix.__Gen_Delegate_Imp34(this);
				}
				return true;
			}
		}

		public override ViewLayer layerType {
			get {
				DelegateBridge hotfix = __Hotfix0_get_layerType;
				if (hotfix != null) {
					return hotfix.__Gen_Delegate_Imp33(this);
				}
				return ViewLayer.MiddleLayer;
			}
		}

		public override ViewType viewType {
			get {
				DelegateBridge hotfix = __Hotfix0_get_viewType;
				if (hotfix != null) {
					return hotfix.__Gen_Delegate_Imp32(this);
				}
				return ViewType.NormalView;
			}
		}

		public override int panelID {
			get {
				DelegateBridge hotfix = __Hotfix0_get_panelID;
				if (hotfix != null) {
					return hotfix.__Gen_Delegate_Imp57(this);
				}
				return 121;
			}
		}

		protected override void Init() {
			DelegateBridge hotfix = __Hotfix0_Init;
			if (hotfix != null) {
				hotfix.__Gen_Delegate_Imp16(this);
			} else {
				// The rules text comes from the SysGuideLimitVo row with id 121, the same number
				// that panelID returns.
				FindInChild<UILabel>("rules/ScrollView/txt").text = BaseDataMgr.instance.GetDataById<SysGuideLimitVo>(121u).rules;
				labLevel = FindInChild<UILabel>("sp_head/level");
				labZhuan = FindInChild<UILabel>("sp_head/level/zhuan");
				// The press state is ignored, so the rules window opens on every onPress callback.
				FindInChild<Button>("rule").onPress = delegate(GameObject go, bool state) {
					RulesView.instance.ShowWindow(panelID, null);
				};
				lab_attk_name = FindInChild<UILabel>("lab_attk_name");
				lab_defName = FindInChild<UILabel>("lab_defName");
				// AddMissingComponent reuses an existing ItemAsynCreater or adds one. Its item
				// child becomes the template for entries that InitReward adds later.
				curr_reward = NGUITools.AddMissingComponent<ItemAsynCreater>(FindChild("curr_reward"));
				curr_reward.itemTemplete = FindChild("curr_reward/item");
				lab_passCount = FindInChild<UILabel>("lab_passCount");
				btn_pk = FindInChild<Button>("btn_ok");
				next_reward = NGUITools.AddMissingComponent<ItemAsynCreater>(FindChild("next_reward"));
				next_reward.itemTemplete = FindChild("next_reward/item");
				modelContianer = FindChild("modelContianer");
				spin = modelContianer.GetComponent<SpinWithMouse>();
				bar_hp = FindInChild<UISlider>("bar_hp");
				lab_floor = FindInChild<UILabel>("lab_floor");
				btn_close = FindInChild<Button>("btn_close");
				reborn = FindChild("reborn");
				noReborn = FindChild("noReborn");
				btn_addNum = FindInChild<Button>("btn_addNum");
				lab_hurtAdd = FindInChild<UILabel>("lab_hurtAdd");
				lab_firstKill = FindInChild<UILabel>("lab_firstKill");
				lab_challengeNum = FindInChild<UILabel>("lab_challengeNum");
				sp_head = NGUITools.AddMissingComponent<HeadSpriteIcon>(FindChild("sp_head"));
				killed = FindChild("killed");
				btn_left = FindInChild<Button>("arrowBtn/left");
				btn_right = FindInChild<Button>("arrowBtn/right");
				petList.Add(FindChild("pet/group1/item1"));
				petList.Add(FindChild("pet/group1/item2"));
				petList.Add(FindChild("pet/group2/item1"));
				petList.Add(FindChild("pet/group2/item2"));
				// Each slot's trump child gets a TrumpContainer, initialised once here. SetPetInfo
				// later fetches it with GetComponent and depends on this step.
				for (int i = 0; i < petList.Count; i++) {
					NGUITools.AddMissingComponent<TrumpContainer>(NGUITools.FindChild(petList[i], "trump")).initContainer(0f);
				}

				btn_close.onClick = delegate(GameObject e) {
					this.CloseView();
				};
				btn_pk.onClick = OnChallenge;
				btn_addNum.onClick = OnAddNumClick;
				btn_left.onClick = OnBtnLeftClick;
				btn_right.onClick = OnBtnRightClick;
				sp_head.GetComponent<UIWidgetContainer>().onClick = OnShowKillerInfo;
			}
		}

		protected override void HandleAfterOpenView() {
			DelegateBridge hotfix = __Hotfix0_HandleAfterOpenView;
			if (hotfix != null) {
				hotfix.__Gen_Delegate_Imp16(this);
			} else {
				FindInChild<UIScrollView>("rules/ScrollView").ResetPosition();
				// Requests info with layer 0. The layer actually shown is read back from
				// infoMsg.layer once code 1001 arrives.
				Singleton<ShenMoDianControl>.Instance.ReqInfo(0);
				ChallengeGodResultMsg_64_2 resultMsg = Singleton<ShenMoDianMode>.Instance.ResultMsg;
				// Rewards from the last challenge result are queued into the new-items alert.
				// ResultMsg is then cleared so that reopening the view does not show them again.
				if (resultMsg != null && resultMsg.reward.Count > 0) {
					foreach (PGoodsSimple current in resultMsg.reward) {
						Singleton<CommonNewItemsAlertView>.Instance.addOneGoods(current.id, current.count, current.bind, 0);
					}
					Singleton<CommonNewItemsAlertView>.Instance.addComplete(3);
				}
				Singleton<ShenMoDianMode>.Instance.ResultMsg = null;
			}
		}

		public override void RegisterUpdateHandler() {
			DelegateBridge hotfix = __Hotfix0_RegisterUpdateHandler;
			if (hotfix != null) {
				hotfix.__Gen_Delegate_Imp16(this);
			} else {
				// Must be paired with CancelUpdateHandler. Otherwise the mode keeps calling
				// DataUpdated on this view, or calls it twice after a second registration.
				Singleton<ShenMoDianMode>.Instance.dataUpdated += DataUpdated;
			}
		}

		public override void CancelUpdateHandler() {
			DelegateBridge hotfix = __Hotfix0_CancelUpdateHandler;
			if (hotfix != null) {
				hotfix.__Gen_Delegate_Imp16(this);
			} else {
				Singleton<ShenMoDianMode>.Instance.dataUpdated -= DataUpdated;
			}
		}

		public override void DataUpdated(object sender, int code) {
			DelegateBridge hotfix = __Hotfix0_DataUpdated;
			if (hotfix != null) {
				hotfix.__Gen_Delegate_Imp44(this, sender, code);
			} else {
				// Code 1001 redraws the whole layer and 1002 refreshes only the attempt count. Any
				// other code is ignored.
				switch (code) {
					case 1001: {
						SetInfo();
						UpdateArrowBtn();
						break;
					}
					case 1002: {
						UpdateBuyNum();
						break;
					}
				}
			}
		}

		private void OnShowKillerInfo(GameObject go) {
			DelegateBridge hotfix = __Hotfix0_OnShowKillerInfo;
			if (hotfix != null) {
				hotfix.__Gen_Delegate_Imp29(this, go);
			} else {
				ChallengeGodInfoMsg_64_1 challengeGodInfoMsg = Singleton<ShenMoDianMode>.Instance.infoMsg;
				// Only acts when there is a first killer. Clicking your own head does nothing. For
				// anyone else, it opens their info view by id and closes this view and
				// ExperienceView.
				if (challengeGodInfoMsg != null && challengeGodInfoMsg.firstKiller.Count > 0) {
					if (challengeGodInfoMsg.firstKiller[0].id == MeVo.instance.Id) {
						return;
					}
					Singleton<OtherInfoView>.Instance.OpenView(challengeGodInfoMsg.firstKiller[0].id);
					this.CloseView();
					Singleton<ExperienceView>.Instance.CloseView();
				}
			}
		}

		private void OnBtnLeftClick(GameObject go) {
			DelegateBridge hotfix = __Hotfix0_OnBtnLeftClick;
			if (hotfix != null) {
				hotfix.__Gen_Delegate_Imp29(this, go);
			} else {
				ChallengeGodInfoMsg_64_1 challengeGodInfoMsg = Singleton<ShenMoDianMode>.Instance.infoMsg;
				if (challengeGodInfoMsg != null) {
					// No lower bound is checked here. The left arrow is hidden at layer 1 by
					// UpdateArrowBtn.
					Singleton<ShenMoDianControl>.Instance.ReqInfo(challengeGodInfoMsg.layer - 1);
				}
			}
		}

		private void OnBtnRightClick(GameObject go) {
			DelegateBridge hotfix = __Hotfix0_OnBtnRightClick;
			if (hotfix != null) {
				hotfix.__Gen_Delegate_Imp29(this, go);
			} else {
				ChallengeGodInfoMsg_64_1 challengeGodInfoMsg = Singleton<ShenMoDianMode>.Instance.infoMsg;
				if (challengeGodInfoMsg != null) {
					Singleton<ShenMoDianControl>.Instance.ReqInfo(challengeGodInfoMsg.layer + 1);
				}
			}
		}

		private void UpdateArrowBtn() {
			DelegateBridge hotfix = __Hotfix0_UpdateArrowBtn;
			if (hotfix != null) {
				hotfix.__Gen_Delegate_Imp16(this);
			} else {
				ChallengeGodInfoMsg_64_1 challengeGodInfoMsg = Singleton<ShenMoDianMode>.Instance.infoMsg;
				if (challengeGodInfoMsg != null) {
					// The arrows keep browsing between layers 1 and 50. At layer 1 only the right
					// arrow shows, and at layer 50 only the left one.
					btn_left.SetActive(challengeGodInfoMsg.layer > 1);
					btn_right.SetActive(challengeGodInfoMsg.layer < 50);
				}
			}
		}

		private void SetInfo() {
			DelegateBridge hotfix = __Hotfix0_SetInfo;
			if (hotfix != null) {
				hotfix.__Gen_Delegate_Imp16(this);
			} else {
				ChallengeGodInfoMsg_64_1 challengeGodInfoMsg = Singleton<ShenMoDianMode>.Instance.infoMsg;
				// infoMsg is read without a null check, so this depends on being reached through
				// code 1001. buffAdd is divided by 100, so 1250 shows as 12.5%. The bracketed hex
				// codes are NGUI colour tags, each closed by [-].
				lab_hurtAdd.text = "[5b3818]" + LanguageManager.GetWord("ShenMoDianView_100") + "[FF001E]" + challengeGodInfoMsg.buffAdd / 100f + "%[-][-]";
				lab_passCount.text = "[5b3818]" + LanguageManager.GetWord("ShenMoDianView_200") + "[09C600]" + challengeGodInfoMsg.passNum.ToString() + "[-][-]";
				lab_floor.text = LanguageManager.GetWord("ShenMoDianView_300") + challengeGodInfoMsg.layer + LanguageManager.GetWord("ShenMoDianView_400");
				// This sets three states. A layer below curLayer counts as passed and shows the
				// killed marker. The challenge button appears only on curLayer itself. A layer
				// above curLayer shows neither.
				isPass = (challengeGodInfoMsg.layer < challengeGodInfoMsg.curLayer);
				btn_pk.SetActive(challengeGodInfoMsg.layer == challengeGodInfoMsg.curLayer);
				killed.SetActive(isPass);
				UpdateBuyNum();
				if (challengeGodInfoMsg.defendRole.Count > 0) {
					PChallengeGodRole pChallengeGodRole = challengeGodInfoMsg.defendRole[0];
					string text = pChallengeGodRole.robot.name;
					// When the robot has no name, a random name is built from its sex and userid.
					if (string.IsNullOrEmpty(text)) {
						text = Singleton<RoleRandomNameMode>.Instance.getRandomName(pChallengeGodRole.robot.sex, pChallengeGodRole.robot.userid);
					}
					lab_defName.text = string.Format("[5b3818][FF001E][{0}][-]{1}[-]", pChallengeGodRole.serverId, text);
					// The HP bar shows on curLayer and above. Its value is hpCur / hpFull as
					// floats, so 750 of 1000 gives 0.75.
					bar_hp.SetActive(challengeGodInfoMsg.layer >= challengeGodInfoMsg.curLayer);
					bar_hp.value = (float)pChallengeGodRole.robot.attr.hpCur / (float)pChallengeGodRole.robot.attr.hpFull;
					// Only slots with a matching trump are rewritten. Slots beyond trumps.Count
					// keep whatever they showed before.
					CreatePetList(pChallengeGodRole.robot.trumpList);
					// The previous model is disposed before the new one is created, so only one
					// defender model exists at a time.
					if (role != null) {
						role.Dispose();
						role = null;
					}
					role = new RoleDisplay();
					role.CreateRole(pChallengeGodRole.robot.job, pChallengeGodRole.robot.weapon, pChallengeGodRole.robot.weaponStar, pChallengeGodRole.robot.fashion, 0, pChallengeGodRole.robot.wing, 0, new Com.Game.Module.Role.ModelControl(OnModelLoadComplete), 1, true, 0u, false);
					// The challenge button is enabled only when a defender exists, the same
					// condition that Challenge checks before leaving.
					btn_pk.isEnabled = true;
				} else {
					bar_hp.SetActive(false);
					lab_defName.text = LanguageManager.GetWord("ShenMoDianView_500");
					btn_pk.isEnabled = false;
				}
				if (challengeGodInfoMsg.firstKiller.Count > 0) {
					PFirstKiller pFirstKiller = challengeGodInfoMsg.firstKiller[0];
					lab_attk_name.text = ColorConst.GreenText(pFirstKiller.name);
					int lvl = pFirstKiller.lvl;
					UILabel levelLabel = labLevel;
					// The raw level is split by RoleRebornMode into a displayed level and a reborn
					// count. The count label is shown only when IsReborn is true.
					int lv = Singleton<RoleRebornMode>.Instance.GetLv(lvl);
					levelLabel.text = lv.ToString();
					if (Singleton<RoleRebornMode>.Instance.IsReborn(lvl)) {
						UILabel zhuanLabel = labZhuan;
						byte rebornCount = Singleton<RoleRebornMode>.Instance.GetReborn(lvl);
						zhuanLabel.text = rebornCount.ToString();
						NGUITools.SetActive(labZhuan, true);
					} else {
						NGUITools.SetActive(labZhuan, false);
					}
					sp_head.gameObject.SetActive(true);
					sp_head.SetInfo(pFirstKiller.id, pFirstKiller.job, pFirstKiller.customIcon, false, false);
				} else {
					sp_head.gameObject.SetActive(false);
					lab_attk_name.text = LanguageManager.GetWord("ShenMoDianView_600");
				}
				InitReward(challengeGodInfoMsg.layer);
			}
		}

		private void UpdateBuyNum() {
			DelegateBridge hotfix = __Hotfix0_UpdateBuyNum;
			if (hotfix != null) {
				hotfix.__Gen_Delegate_Imp16(this);
			} else {
				ChallengeGodInfoMsg_64_1 challengeGodInfoMsg = Singleton<ShenMoDianMode>.Instance.infoMsg;
				// Remaining attempts are countMax - count. Both branches build the same text and
				// differ only in the colour tag. For countMax 5 and count 2 the label shows 3/5,
				// and for count 5 it shows 0/5 in the other colour.
				if (challengeGodInfoMsg.countMax - challengeGodInfoMsg.count == 0) {
					lab_challengeNum.text = string.Concat(new object[] {
						"[5b3818]",
						LanguageManager.GetWord("ShenMoDianView_700"),
						"[FF001E]",
						challengeGodInfoMsg.countMax - challengeGodInfoMsg.count,
						"[-]/",
						challengeGodInfoMsg.countMax,
						"[-]"
					});
				} else {
					lab_challengeNum.text = string.Concat(new object[] {
						"[5b3818]",
						LanguageManager.GetWord("ShenMoDianView_700"),
						"[09C600]",
						challengeGodInfoMsg.countMax - challengeGodInfoMsg.count,
						"[-]/",
						challengeGodInfoMsg.countMax,
						"[-]"
					});
				}
				// The add-attempts button shows only while countMax is below 10.
				btn_addNum.SetActive(challengeGodInfoMsg.countMax < 10);
			}
		}

		private void OnChallenge(GameObject go) {
			DelegateBridge hotfix = __Hotfix0_OnChallenge;
			if (hotfix != null) {
				hotfix.__Gen_Delegate_Imp29(this, go);
			} else {
				// CheckShowQuitTips receives Challenge as a callback. When it returns true,
				// Challenge is left to that callback; otherwise Challenge runs at once.
				bool flag = ExperienceMode.CheckShowQuitTips(delegate {
					this.Challenge();
				});
				if (flag) {
					return;
				}
				Challenge();
			}
		}

		private void Challenge() {
			DelegateBridge hotfix = __Hotfix0_Challenge;
			if (hotfix != null) {
				hotfix.__Gen_Delegate_Imp16(this);
			} else if (Singleton<ShenMoDianMode>.Instance.infoMsg != null && Singleton<ShenMoDianMode>.Instance.infoMsg.defendRole.Count > 0) {
				this.CloseView();
				Singleton<ExperienceView>.Instance.CloseView();
				Singleton<MapMode>.Instance.changeScene(62000u, false, 0f, 0f, 0u, null);
			} else {
				MessageManager.Show(LanguageManager.GetWord("ShenMoDianView_900"), MessageManager.ShowType.NORMAL);
			}
		}

		private void OnAddNumClick(GameObject go) {
			DelegateBridge hotfix = __Hotfix0_OnAddNumClick;
			if (hotfix != null) {
				hotfix.__Gen_Delegate_Imp29(this, go);
			} else {
				if (Singleton<ShenMoDianMode>.Instance.infoMsg == null) {
					return;
				}
				// Buying is refused with an error when no SysChallengeGodVo row exists for
				// curLayer + 1 while a layer below curLayer is shown. In every other case the
				// purchase goes to ShenMoDianMode.BuyNum.
				if (BaseDataMgr.instance.GetDataById<SysChallengeGodVo>(Singleton<ShenMoDianMode>.Instance.infoMsg.curLayer + 1u) == null && Singleton<ShenMoDianMode>.Instance.infoMsg.layer < Singleton<ShenMoDianMode>.Instance.infoMsg.curLayer) {
					MessageManager.ShowError(LanguageManager.GetWord("ShenMoDianView_800"));
					return;
				}
				Singleton<ShenMoDianMode>.Instance.BuyNum();
			}
		}

		private void CreatePetList(List<PTrumpActive> trumps) {
			DelegateBridge hotfix = __Hotfix0_CreatePetList;
			if (hotfix != null) {
				hotfix.__Gen_Delegate_Imp29(this, trumps);
			} else {
				// Trump i goes to petList[i], so any trumps beyond the four slots are not shown.
				for (int i = 0; i < trumps.Count; i++) {
					PTrumpActive pTrumpActive = trumps[i];
					int count = i;
					if (petList.Count > count) {
						SetPetInfo(petList[count], pTrumpActive);
					}
				}
			}
		}

		private void SetPetInfo(GameObject item, PTrumpActive trump) {
			DelegateBridge hotfix = __Hotfix0_SetPetInfo;
			if (hotfix != null) {
				hotfix.__Gen_Delegate_Imp15(this, item, trump);
			} else {
				TrumpContainer component = NGUITools.FindChild(item, "trump").GetComponent<TrumpContainer>();
				TrumpVo trumpVo = Com.Game.Module.Trump.TrumpLogic.CreateTrumpVOByPTrumpSetInfo(trump);
				component.setTrumpVO(trumpVo, false);
				component.setTipsData(trumpVo);
				// Pet HP sliders are hidden on passed layers, which matches the hidden defender HP
				// bar there.
				NGUITools.FindInChild<UISlider>(item, "sld_hp").SetActive(!isPass);
			}
		}

		private void InitReward(int layer) {
			DelegateBridge hotfix = __Hotfix0_InitReward;
			if (hotfix != null) {
				hotfix.__Gen_Delegate_Imp35(this, layer);
			} else {
				// Reward rows are keyed by layer number. If the layer has no row, the method
				// returns before hiding anything, so the previous rewards stay on screen.
				SysChallengeGodVo dataById = BaseDataMgr.instance.GetDataById<SysChallengeGodVo>((uint)layer);
				if (dataById == null) {
					return;
				}
				SysChallengeGodVo dataById2 = BaseDataMgr.instance.GetDataById<SysChallengeGodVo>((uint)(dataById.id + 1));
				// Every existing entry is hidden first. This way, a layer with fewer rewards than
				// the last one leaves no stale items visible.
				foreach (GameObject item in curr_reward.itemList) {
					item.SetActive(false);
				}
				foreach (GameObject item in next_reward.itemList) {
					item.SetActive(false);
				}
				// In each reward entry, element 0 is passed as the goods id and element 1 as the
				// count. Existing entries are reused by index, and new ones are added through the
				// template and initialised.
				int[][] goods_reward = dataById.goods_reward;
				for (int i = 0; i < goods_reward.Length; i++) {
					int[] array = goods_reward[i];
					ItemContainer itemContainer = null;
					if (curr_reward.itemList.Count > i) {
						itemContainer = curr_reward.itemList[i].GetComponent<ItemContainer>();
						itemContainer.SetActive(true);
					} else {
						itemContainer = curr_reward.Add<ItemContainer>();
						itemContainer.initContainer();
					}
					itemContainer.setGoods((uint)array[0], 0u, true, 0);
					itemContainer.setItemCount((uint)array[1], true, false);
					itemContainer.updateGoodsSprite(true);
				}
				curr_reward.Reposition();
				// The next floor's row (dataById2) fills next_reward as this floor's fills curr_reward; none after the last floor.
				for (int i = 0; dataById2 != null && i < dataById2.goods_reward.Length; i++) {
					ItemContainer itemContainer = next_reward.itemList.Count > i ? next_reward.itemList[i].GetComponent<ItemContainer>() : next_reward.Add<ItemContainer>().initContainer();
					itemContainer.SetActive(true);
					itemContainer.setGoods((uint)dataById2.goods_reward[i][0], 0u, true, 0);
					itemContainer.setItemCount((uint)dataById2.goods_reward[i][1], true, false);
					itemContainer.updateGoodsSprite(true);
				}
				next_reward.Reposition();
			}
		}

		private void OnModelLoadComplete(GameObject go) {
			DelegateBridge hotfix = __Hotfix0_OnModelLoadComplete;
			if (hotfix != null) {
				hotfix.__Gen_Delegate_Imp29(this, go);
			} else {
				// The loaded model is placed at the container's origin and turned 180 degrees
				// about the Y axis. Its clothing collider is switched off, and it becomes the
				// SpinWithMouse target so that dragging rotates it.
				go.transform.parent = modelContianer.transform;
				go.transform.localPosition = Vector3.zero;
				go.transform.localRotation = Quaternion.AngleAxis(180f, Vector3.up);
				role.GoCloth.GetComponent<BoxCollider>().enabled = false;
				spin.target = go.transform;
			}
		}

		public override void Clear() {
			DelegateBridge hotfix = __Hotfix0_Clear;
			if (hotfix != null) {
				hotfix.__Gen_Delegate_Imp16(this);
			} else {
				// The model is disposed here because SetInfo only disposes it when it replaces it.
				if (role != null) {
					role.Dispose();
					role = null;
				}
				base.Clear();
			}
		}
	}
}
