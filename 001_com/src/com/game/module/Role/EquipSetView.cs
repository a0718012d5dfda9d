/*
 * A window for viewing and switching equipment sets. Tabs pick a set, one grid shows that set's
 * equipped items, and a bag grid lists equipment from the bag. Init caches the controls and wires
 * the buttons; after the view opens, UpdateTab builds the tabs and UpdateBagList fills the bag
 * grid. Picking an owned tab stores curEquipSet and refreshes the equipped grid and the use
 * button, while picking the tab past the owned sets asks for a purchase. While the handlers are
 * registered, events from EquipSetMode, GoodsMode and RoleMode trigger the matching refresh.
 */
using Assets.Scripts.com.game.consts;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.Public.Confirm;
using com.game.Public.UICommon;
using com.game.vo;
using com.net;
using Com.Game.Module.Equip;
using Com.Game.Module.Tips;
using PCustomDataType;
using Proto;
using System;
using System.Collections.Generic;
using UnityEngine;
using DataUpateHandlerWithParam = com.game.module.test.DataUpateHandlerWithParam;

namespace Com.Game.Module.Role
{
	using com.game.Public.core;

	internal class EquipSetView : BaseView<EquipSetView>
	{
		/// <summary>
		/// The 1-based set being viewed. Tab j maps to set j+1, and this is the set btn_use asks
		/// EquipSetControl to switch to.
		/// </summary>
		public byte curEquipSet;
		private UIScrollView SuitScrollView;
		private UILabel SuitNoTxt;
		private Button btn_use;
		private List<ItemContainer> equipList;
		/// <summary>
		/// The last toggle chosen for an owned set; it is switched back on when a purchase tab is
		/// clicked.
		/// </summary>
		private UIToggle curTabel;
		private static Predicate<PGoods> gea;
		public EquipSetView()
		{
			this.equipList = new List<ItemContainer>();
		}

        public override string url { get { return "UI/Role/EquipSetView.assetbundle"; } }

		public override ViewLayer layerType
		{
			get { return ViewLayer.MiddleLayer;}
		}

		public override bool isDestroy
		{
			get { return true;}
		}

        /// <summary>
        /// Also passed to the rules window that the "rule" widget opens.
        /// </summary>
        public override int panelID
        {
            get
            {
                return 265;
            }
        }
		protected override void Init()
		{
			// Starts on the player's active set, so the use button stays hidden until another set
			// is viewed.
			this.curEquipSet = MeVo.instance.EquipSet;
			this.FindInChild<Button>("btn_close").onClick = delegate(GameObject o)
			{
				this.CloseView(); 
			};
            this.FindInChild<UIWidgetContainer>("rule").onClick = delegate(GameObject o)
            {
                com.game.Public.Rules.RulesView.instance.ShowWindow(this.panelID, null);
            };
			this.btn_use = this.FindInChild<Button>("btn_use");
			this.btn_use.onClick = delegate(GameObject o)
			{
				Singleton<EquipSetControl>.Instance.SwitchEquip(this.curEquipSet); 
			};
			// suitTips starts hidden. Its own close button hides it, and btn_suit calls
			// ShowSuitInfo before showing it.
			GameObject gameObject = this.FindChild("suitTips");
			gameObject.SetActive(false);
			this.SuitNoTxt = gameObject.FindInChild<UILabel>("nosuittxt");
			this.SuitNoTxt.text = string.Format("[7c7c7c]{0}[-]", LanguageManager.GetWord("RolePropView_100"));
			this.SuitScrollView = gameObject.FindInChild<UIScrollView>("ScrolView");
			gameObject.FindInChild<Button>("btn_close").onClick = delegate(GameObject o)
			{
				gameObject.SetActive(false); 
			};
			this.FindInChild<Button>("btn_suit").onClick = delegate(GameObject o)
			{
				this.ShowSuitInfo();
				gameObject.SetActive(true); 
			};
			this.FindInChild<Button>("btn_atts").onClick = delegate(GameObject o)
			{
				this.ShowCurAtts();
			};
			// Each child of equipList becomes one ItemContainer, in transform order.
			// UpdateEquipList indexes this list by slot, and InitDefalutEquipItem reads each
			// child's name as a 1-based slot number.
			GameObject gameObject2 = this.FindChild("equipList");
			foreach (Transform transform in gameObject2.transform)
			{
				this.equipList.Add(transform.gameObject.AddMissingComponent<ItemContainer>().initContainer());
			}
		}

		private void UpdateBtnUse()
		{

            // Shown only when the viewed set differs from the active one; for example, active 1
            // and viewed 2 shows the button.
            this.btn_use.SetActive(MeVo.instance.EquipSet != this.curEquipSet);
		}

		/// <summary>
		/// Sums the properties of the viewed set's equipment, leaving out positions 11, 12 and 13.
		/// It writes one line per nonzero total into the attsTips label: flat totals first in enum
		/// order, then percentage totals.
		/// </summary>
		private void ShowCurAtts()
		{
			GameObject tips = this.FindChild("attsTips");
			// The close handler is assigned again on each call, replacing the earlier delegate.
			this.FindInChild<Button>("attsTips/btn_close").onClick = delegate(GameObject o)
			{
				tips.SetActive(false); 
			};
			List<PGoods> list = Singleton<RoleMode>.Instance.equipList.FindAll((PGoods e) => e.set == this.curEquipSet && e.pos != 12 && e.pos != 13 && e.pos != 11);
			Dictionary<PropertyConst, Tuple<int, uint>> dictionary = new Dictionary<PropertyConst, Tuple<int, uint>>();
            foreach (PGoods current in list)
			{
				PEquipPos equipPos = Singleton<RoleMode>.Instance.GetEquipPos(current.pos);
				// Base equipment properties add into the flat total; the first equip entry's
				// appraise attributes add into the flat or the percentage total, chosen by isPerc.
				this.AddProperty(dictionary, GoodsConst.GetEquipProperty(current));
				this.AddProperty(dictionary, current.equip[0].appraiseAttr);
			}
			string text = string.Empty;
			foreach (PropertyConst property in Enum.GetValues(typeof(PropertyConst)))
			{
				if (dictionary.ContainsKey(property))
				{
					string item = null;
					string text2 = null;
					int item2 = dictionary[property].item1;
					if (item2 != 0)
					{
					    switch ((int)property)
					    {
					        // A min total is shown as a range with the total of the enum value one
					        // higher, when that exists: 100 and 150 give "100-150". The max
					        // members are skipped just below.
					        case (int)PropertyConst.att_p_min:
					        case (int)PropertyConst.att_m_min:
					            item = PlayerConst.getPropertyNameById(property, true);
					            if (dictionary.ContainsKey(property + 1))
					            {
					                text2 = item2 + "-" + dictionary[property + 1].item1;
					            }
					            else
					            {
					                text2 = item2.ToString();
					            }

					            break;
					        case (int)PropertyConst.att_p_max:
					        case (int)PropertyConst.att_m_max:
					            continue;
					        case (int)PropertyConst.cd_reduce_1:
					        case (int)PropertyConst.cd_reduce_2:
					        case (int)PropertyConst.cd_reduce_3:
					        case (int)PropertyConst.cd_reduce_4:
					            // The property name is a format string filled with the skill name
					            // for the player's job; the skill index is computed from the
					            // property value.
					            item = string.Format(PlayerConst.getPropertyNameById(property, false),
					                Singleton<SkillMode>.Instance.GetSkillName(MeVo.instance.job, (byte) (property - 38 + 1)));
					            // The value is divided by 1000 and shown with one decimal: 1500
					            // gives "1.5", followed by the ConstellationView_200 word.
					            float num = (float) item2/1000f;
					            text2 = num.ToString("0.0") + LanguageManager.GetWord("ConstellationView_200");
					            break;
					        case (int)PropertyConst.hit:
					        case (int)PropertyConst.dodge:
					        case (int)PropertyConst.crit:
					        case (int)PropertyConst.flex:
					        case (int)PropertyConst.hurt_re_p:
					        case (int)PropertyConst.hurt_re_m:
					        case (int)PropertyConst.def_ignore:
					        case (int)PropertyConst.fatal:
					        case (int)PropertyConst.defFatal:
					            item = PlayerConst.getPropertyNameById(property, false);
					            // Integer division by 100: 2550 gives "25%".
					            text2 = (item2/100)+"%";
					            break;
					        default:
					            item = PlayerConst.getPropertyNameById(property, false);
					            text2 = item2.ToString();
					            break;
					    }
					    text = text + item + "：" + text2 + "\n";
					}
				}
			}
			// The second pass lists the percentage totals with the same /100 integer formatting,
			// so a property with both kinds of total appears twice.
			foreach (PropertyConst property2 in Enum.GetValues(typeof(PropertyConst)))
			{
				if (dictionary.ContainsKey(property2))
				{
					string item3 = null;
					string item4 = null;
					uint item5 = dictionary[property2].item2;
					if (item5 != 0u)
					{
						item3 = PlayerConst.getPropertyNameById(property2, false);
						item4 = item5 / 100u + "%";
						text = text + item3 + "：" + item4 + "\n";
					}
				}
			}
			UILabel uILabel = this.FindInChild<UILabel>("attsTips/ScrolView/txt");
			uILabel.text = text;
			tips.SetActive(true);
		}

        /// <summary>
        /// Adds each nonzero flat value into item1, creating an entry with item2 set to 0 when the
        /// key is new; zero values never create an entry.
        /// </summary>
        private void AddProperty(Dictionary<PropertyConst, Tuple<int, uint>> all, Dictionary<PropertyConst, int> gp)
		{
            foreach (PropertyConst current in gp.Keys)
			{
				if (gp[current] != 0)
				{
					if (all.ContainsKey(current))
					{
						Tuple<int, uint> value = all[current];
						value.item1 += gp[current];
						all[current] = value;
					}
					else
					{
						all.Add(current, new Tuple<int, uint>(gp[current], 0u));
					}
				}
			}
		}

		/// <summary>
		/// Routes each nonzero appraise value by isPerc: percentages add into item2, and the rest
		/// are cast to int and add into item1. For example, 300 flat and 500 percent of one type
		/// leave (300, 500).
		/// </summary>
		private void AddProperty(Dictionary<PropertyConst, Tuple<int, uint>> all, List<PEquipAppraise> attrs)
		{
			foreach (PEquipAppraise current in attrs)
			{
				if (current.val != 0u)
				{
					if (all.ContainsKey((PropertyConst)current.type))
					{
						Tuple<int, uint> value = all[(PropertyConst)current.type];
						if (current.isPerc)
						{
							value.item2 += current.val;
						}
						else
						{
							value.item1 += (int)current.val;
						}
						all[(PropertyConst)current.type] = value;
					}
					else
					{
						Tuple<int, uint> tuple = new Tuple<int, uint>();
						if (current.isPerc)
						{
							tuple.item2 = current.val;
						}
						else
						{
							tuple.item1 = (int)current.val;
						}
						all.Add((PropertyConst)current.type, tuple);
					}
				}
			}
		}

		private void ShowSuitInfo()
		{
		}

		protected override void HandleAfterOpenView()
		{
            this.UpdateTab();
            this.UpdateBagList();
		}

		/// <summary>
		/// Resets every slot to its empty look. The label takes the slot name for the child's name
		/// minus one, so child "1" uses GetEquipIndexName(0). A child name that is not a number
		/// makes int.Parse throw.
		/// </summary>
		private void InitDefalutEquipItem()
		{
			foreach (ItemContainer current in this.equipList)
			{
				int num = int.Parse(current.name);
				current.FindInChild<UILabel>("pos").text = GoodsConst.GetEquipIndexName(num - 1);
				current.isEnabled = false;
				current.background.color = Color.white;
				current.Clear();
			}
		}

		/// <summary>
		/// Clears all slots, then fills a slot for each item of the viewed set that has a
		/// SysEquipVo. The slot comes from the configured equip pos, not from PGoods.pos, and
		/// indices past the slot list are ignored. If two items map to one slot, the later one
		/// stays shown.
		/// </summary>
		private void UpdateEquipList()
		{
			List<PGoods> list = Singleton<RoleMode>.Instance.equipList.FindAll((PGoods e) => e.set == this.curEquipSet);
			this.InitDefalutEquipItem();
			foreach (PGoods current in list)
			{
				SysEquipVo dataById = BaseDataMgr.instance.GetDataById<SysEquipVo>(current.goodsId);
				if (dataById != null)
				{
					int index = GoodsConst.EquipVoPos2Index(dataById.pos);
					if (index < this.equipList.Count)
					{
						ItemContainer itemContainer = this.equipList[index];
						//打开界面时会调用此函数导致出现两个装备tip界面
						itemContainer.setTipsActive(false);
						itemContainer.setGoods(current.goodsId, current.id, true, 0);
						itemContainer.updateGoodsSprite(true);
						itemContainer.GoodsInfo = current;
						itemContainer.FindInChild<UILabel>("pos").text = string.Empty;
						itemContainer.isEnabled = true;
						itemContainer.onClick = this.onEquipClicked;
						itemContainer.setMaskColor(Color.white);
						itemContainer.setEquipEffect(Singleton<RoleMode>.Instance.GetEquipPos(current.pos));
						itemContainer.FindInChild<UISprite>(ItemContainer.IC_COLOR_BORDER).spriteName =
							UIUtils.getItemFrameNameByColor(dataById.color);
					}
				}
			}
		}

		/// <summary>
		/// Set 1 opens the plain equipment tip. Any other set first adds a button that closes the
		/// tip and asks to take the item off from that set, then opens the tip with function
		/// buttons.
		/// </summary>
		private void onEquipClicked(GameObject go)
		{
			ItemContainer temp = go.GetComponent<ItemContainer>();
			if (this.curEquipSet == 1)
			{
				EquiptTipsState eState = EquiptTipsState.EquipListShow;
				Singleton<EquiptTipsView>.Instance.OpenViewByVo(temp.GoodsInfo, eState, PopupRule.A_AutoRule, go, 0uL, false, null);
			}
			else
			{
				Singleton<EquiptTipsView>.Instance.AddFuncBtns(LanguageManager.GetWord("EquipSetView_100"), delegate(GameObject ojj)
				{
					Singleton<EquiptTipsView>.Instance.CloseView();
					Singleton<Equip1Control>.Instance.requestTakeOffEquip(temp.Id, this.curEquipSet);
				});
				EquiptTipsState eState = EquiptTipsState.FuncBtns;
				Singleton<EquiptTipsView>.Instance.OpenViewByVo(temp.GoodsInfo, eState, PopupRule.A_AutoRule, go, 0uL, false, null);
			}
		}

		/// <summary>
		/// Builds tab 0 plus one tab per further owned set and one purchase tab, up to 1 +
		/// diam.Length tabs. Tab i+1 reuses grid child i+1 or clones tab 0. With 2 owned sets and 4
		/// prices, tabs 0, 1 and 2 are made, and tab 2 is the purchase tab priced at diam[1].
		/// </summary>
		private void UpdateTab()
		{
			SysPriceVo dataById = BaseDataMgr.instance.GetDataById<SysPriceVo>(4807u);
			UIGrid uIGrid = this.FindInChild<UIGrid>("tab/grid");
			UIToggle uIToggle = this.FindInChild<UIToggle>("tab/grid/0");
			List<UIToggle> list = new List<UIToggle>();
			list.Add(uIToggle);
			for (int i = 0; i < dataById.diam.Length; i++)
			{
				UIToggle item = null;
				if (i + 1 >= uIGrid.transform.childCount)
				{
					item = NGUITools.AddChild(uIGrid.gameObject, uIToggle.gameObject).GetComponent<UIToggle>();
				}
				else
				{
					item = uIGrid.transform.GetChild(i + 1).gameObject.GetComponent<UIToggle>();
				}
				list.Add(item);
			    // The loop stops after adding the tab whose index equals the owned count, and that
			    // tab is the purchase tab.
			    if (i + 1 >= MeVo.instance.EquipSetList.Count)
			    {
			        break;
			    }
			}
			uIGrid.SetActive(false);
			for (int j = 0; j < list.Count; j++)
			{
				// Copying to locals gives each toggle's closure its own index, isEnd and price
				// instead of the shared loop variable.
				int index = j;
				bool isEnd = j + 1 > MeVo.instance.EquipSetList.Count;
				uint diam = (j == 0) ? 0u : dataById.diam[j - 1];
				UIToggle expr_CC = list[j];
				expr_CC.onStateChange = delegate(bool s)
				{
					if (s)
					{
						this.OnTabel(index, isEnd, diam);
					}
				};
				if (j != 0)
				{
					list[j].gameObject.FindInChild<UILabel>("label").text = LanguageManager.GetWord("EquipSetView_200") + j;
				}
				// Tab j starts active when j+1 is the viewed set.
				list[j].startsActive = (j + 1 == (int)this.curEquipSet);
				UILabel uILabel = list[j].gameObject.FindInChild<UILabel>("price");
				// The price label shows only on the purchase tab.
				uILabel.SetActive(isEnd);
				uILabel.text = diam.ToString();
			}
			uIGrid.SetActive(true);
			uIGrid.Reposition();
		}

		/// <summary>
		/// For the purchase tab, the owned tab chosen before is switched back on, and a confirm
		/// dialog that shows p and the price calls BuyEquipSet. While curTabel is still null, even
		/// a purchase tab takes the else branch and sets curEquipSet to p+1.
		/// </summary>
		private void OnTabel(int p, bool isEnd, uint price)
		{
			if (isEnd && this.curTabel != null)
			{
				this.curTabel.value = true;
				ConfirmMgr.Instance.ShowSelectOneAlert(
				string.Format(LanguageManager.GetWord("EquipSetView_300"),p,price),
					"SELECT_ONE",
					new ClickCallback(Singleton<EquipSetControl>.Instance.BuyEquipSet),
					string.Empty,null,string.Empty);
			}
			else
			{
				// UIToggle.current is the toggle whose change is being handled; it is kept so it
				// can be restored after a purchase prompt.
				this.curTabel = UIToggle.current;
				this.curEquipSet = (byte)(p + 1);
				this.UpdateEquipList();
				this.UpdateBtnUse();
			}
		}

		/// <summary>
		/// Each subscription has a matching removal in CancelUpdateHandler; delegates built from
		/// the same instance method compare equal, so the removal takes effect.
		/// </summary>
		public override void RegisterUpdateHandler()
		{
			Singleton<EquipSetMode>.Instance.dataUpdatedWithParam += new DataUpateHandlerWithParam(this.DataUpdatedWithParam);
            Singleton<GoodsMode>.Instance.dataUpdated += new DataUpateHandler(this.GoodsModeDataUpdated);
            Singleton<RoleMode>.Instance.dataUpdated += new DataUpateHandler(this.RoleModeDataUpdated);
		}

		public override void CancelUpdateHandler()
		{
			Singleton<EquipSetMode>.Instance.dataUpdatedWithParam -= new DataUpateHandlerWithParam(this.DataUpdatedWithParam);
            Singleton<GoodsMode>.Instance.dataUpdated -= new DataUpateHandler(this.GoodsModeDataUpdated);
            Singleton<RoleMode>.Instance.dataUpdated -= new DataUpateHandler(this.RoleModeDataUpdated);
		}

		private void RoleModeDataUpdated(object sender, int code)
		{
			if (code == Singleton<RoleMode>.Instance.UPDATE_EQUIP)
			{
				this.UpdateEquipList();
			}
		}

		public void GoodsModeDataUpdated(object sender, int code)
		{
			if (code == Singleton<GoodsMode>.Instance.UPDATE_GOODS)
			{
				this.UpdateBagList();
			}
		}

		/// <summary>
		/// Code 1 rebuilds the tabs; code 2 rebuilds them and also recomputes the use button; other
		/// codes are ignored.
		/// </summary>
		private void DataUpdatedWithParam(object sender, int code, object param)
		{
            if (code == 1)
            {
                this.UpdateTab();
            } else if (code == 2)
            {
                this.UpdateTab();
            	this.UpdateBtnUse();
            }
        }

        /// <summary>
        /// Fills grid children named "0", "1" and so on in order with bag equipment, leaving out
        /// items that can be identified but are not yet. Children past the list are cleared and
        /// lose their click handler, and children that cannot be found are skipped.
        /// </summary>
        private void UpdateBagList()
        {
            List<PGoods> list = Singleton<GoodsMode>.Instance.GetEquipListInBag();
            List<PGoods> goodsList = list.FindAll(delegate(PGoods good)
            {
                if (IdentifyPGoods.CanIdentify(good) && !IdentifyPGoods.IsIdentify(good))
                {
                    return false;
                }
                return true;
            });
            UIGrid uIGrid = this.FindInChild<UIGrid>("bagList");
            for (int i = 0; i < uIGrid.transform.childCount; i++)
            {
                GameObject gameObject = NGUITools.FindChild(uIGrid.gameObject, i.ToString());
                if (gameObject == null)
                {
                    continue;
                }
                ItemContainer itemContainer = gameObject.AddMissingComponent<ItemContainer>().initContainer();
                itemContainer.Clear();
                if (i < goodsList.Count)
                {
                    PGoods pGoods = goodsList[i];
                    uint goodsId = pGoods.goodsId;
                    uint goodsIdx = pGoods.id;
                    //打开界面时会调用此函数导致出现两个装备tip界面
                    itemContainer.setTipsActive(false);
                    itemContainer.setGoods(goodsId, goodsIdx, true, 0);
                    itemContainer.updateGoodsSprite(true);
                    // pGoods is declared inside the loop body, so each click handler opens its own
                    // item.
                    itemContainer.onClick = delegate(GameObject o)
					{
						this.OnBagItemClick(pGoods);
					};
                }
                else
                {
                    itemContainer.Clear();
                    itemContainer.onClick = null;
                }
            }
            uIGrid.Reposition();
        }

        /// <summary>
        /// When the viewed set already has an item in the same equip position, opens the comparison
        /// view; otherwise opens the plain bag tip.
        /// </summary>
        private void OnBagItemClick(PGoods pGoods)
        {
            if (Singleton<RoleMode>.Instance.getEquipByPos((uint)VoUtils.GetEquiptVo(pGoods).pos, curEquipSet) != null)
            {
                Singleton<EquiptTipsCompareView>.Instance.OpenView(pGoods, curEquipSet);
            }
            else
            {
                var eState = EquiptTipsState.BagShow;
                Singleton<EquiptTipsView>.Instance.OpenViewByVo(pGoods, eState, PopupRule.B_ManualRule, null, 0uL, false, null);
            }
        }

        public override void CloseView()
        {
            // RoleView opens after the base close has run.
            base.CloseView();
            Singleton<RoleView>.Instance.OpenView();
        }
    }
}
