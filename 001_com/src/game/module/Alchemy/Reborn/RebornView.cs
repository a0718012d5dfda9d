/*
 * Screen for swapping attributes between two equipment pieces. Opening it also opens
 * SimpleBagView. A pick in the bag goes through BagSelectCallBack into SetItem, which fills item1
 * first and then item2. Once both slots are filled, SetItem3 shows a preview built by
 * RebornMode.TryReborn, and the two toggles choose which side's attributes are kept. Reborn sends
 * the request through RebornControl and opens the waiting view. The UPDATE_REBORN broadcast from
 * RebornMode then resets the slots. resetAttr keeps the description labels in step with each
 * removal or swap.
 */
using com.game.Public.Message;
using UnityEngine;
using com.game.module.Alchemy.SimpleBag;
using com.game.module.test;
using PCustomDataType;
using com.game.consts;
using Com.Game.Module.Tips;
using com.game.Public.Rules;
using Com.Game.Module.Waiting;
using com.game.module.Bag;
using Com.Game.Module.Role;
using com.game.data;
using com.game.vo;
using com.game.manager;
using com.game.module.Constellation;
using XLua;

/**
 * 洗练
 **/
namespace game.module.Alchemy.Reborn
{
	/// <summary>
	/// Slot state lives in the ItemContainers themselves: a GoodsId of 0 means the slot is empty.
	/// item2 is only filled while item1 holds goods.
	/// </summary>
	[Hotfix(HotfixFlag.Stateless)]
	internal class RebornView:BaseView<RebornView>
	{
        //要转移物品
		private ItemContainer item1;
        //洗练材料
        private ItemContainer item2;
        //洗练后查看物品
        private ItemContainer item3;
        //原始物品副本
        private ItemContainer item4;
        //洗练材料副本
        private ItemContainer item5;

		/// <summary>
		/// rm1 and rm2 are shown only while their slot holds goods. SetItem turns them on, and the
		/// remove paths turn them off.
		/// </summary>
		private Button rm1;
		private Button rm2;
		private Button btnUp;

		private UISlider sliderExp;
		private UILabel labExp;
        private UILabel labGold;
        //重铸计划
        private UILabel labRebornPlan;

        //属性选择
        private UIToggle ckb_left;
        private UIToggle ckb_right;
        private UILabel left_desc;
        private UILabel right_desc;
        //预览属性描述
        private UILabel lbl_desc;

	    //选择保留属性
        private UISprite left_gou;
        private UISprite right_gou;

        public RebornView()
		{
		
		}
		
		public override ViewLayer layerType { get { return ViewLayer.NoneLayer; } }
		public override bool isDestroy { get { return false;} }
        /// <summary>
        /// The same id is passed to RulesView when the rule widget is clicked.
        /// </summary>
        public override int panelID { get { return 126; } }

		protected override void Init()
		{
           
			this.FindInChild<UIWidgetContainer>("rule").onClick = delegate(GameObject go)
			{
				RulesView.instance.ShowWindow(this.panelID);
			};

			// AddMissingComponent reuses an ItemContainer that is already on the child, or adds
			// one if none exists.
			item1 = FindChild("item1").AddMissingComponent<ItemContainer>().initContainer();
			item2 = FindChild("item2").AddMissingComponent<ItemContainer>().initContainer();
            item3 = FindChild("item3").AddMissingComponent<ItemContainer>().initContainer();
            item4 = FindChild("item4").AddMissingComponent<ItemContainer>().initContainer();
            item5 = FindChild("item5").AddMissingComponent<ItemContainer>().initContainer();

		    // The containers' own tips are turned off on all five slots. Clicks on item1 and item2
		    // go to OnItemTips, which offers a remove button. Clicks on the preview and the copies
		    // go to OnItem3Tips.
		    item1.setTipsActive(false);
            item1.onClick = delegate (GameObject o)
            {
                OnItemTips(o,item1);
            };

            item2.setTipsActive(false);
            item2.onClick = delegate (GameObject o)
            {
                OnItemTips(o,item2);
            };

            item3.setTipsActive(false);
            item3.onClick = delegate(GameObject o)
            {
                OnItem3Tips(o,item3);
            };

            item4.setTipsActive(false);
            item4.onClick = delegate (GameObject o)
            {
                OnItem3Tips(o, item4);
            };
            item5.setTipsActive(false);
            item5.onClick = delegate (GameObject o)
            {
                OnItem3Tips(o, item5);
            };
			rm1 = this.FindInChild<Button>("rm1");
			rm2 = this.FindInChild<Button>("rm2");

			rm1.onClick = delegate(GameObject go)
			{
				RemoveItem1();
			};
			rm2.onClick = delegate(GameObject go)
			{
				RemoveItem2();
			};

			rm1.SetActive(false);
			rm2.SetActive(false);

			btnUp = this.FindInChild<Button>("btn_up");
			btnUp.onClick = this.Reborn;

			sliderExp = this.FindInChild<UISlider>("exp");
			labExp = this.FindInChild<UILabel>("exp/label");
            labGold = this.FindInChild<UILabel>("gold/num");
            labRebornPlan = this.FindInChild<UILabel>("bg/plan");

		    ckb_left = FindInChild<UIToggle>("chb_left");
            left_desc = FindInChild<UILabel>("chb_left/label");
            left_gou = FindInChild<UISprite>("chb_left/gou");
		    ckb_right = FindInChild<UIToggle>("chb_right");
            right_desc = FindInChild<UILabel>("chb_right/label");
            right_gou = FindInChild<UISprite>("chb_right/gou");
		    // Both toggles share one handler, which keeps at most one of them checked.
		    ckb_left.onStateChange = ckb_right.onStateChange = onToggleChange;
            clearSelectPro();

		    lbl_desc = FindInChild<UILabel>("bg/desc");
		    NGUITools.SetActive(lbl_desc,false);

            // With both slots empty, this leaves exp and gold at 0 and shows the RebornView_400
            // plan text.
            InitRebornOther();
		}

	    //重铸Tips
        private void OnItemTips(GameObject o, ItemContainer item)
        {
            if(item.GoodsInfo==null)
            {
                return;
            }
            // The extra button removes the clicked slot's goods. Removing item1 also empties
            // item2, because RemoveItem1 clears both slots.
            Singleton<EquiptTipsView>.Instance.AddFuncBtns(LanguageManager.GetWord("RebornView_100"), go=>
            {
                Singleton<EquiptTipsView>.Instance.CloseView();

                if (item == item1)
                    RemoveItem1();
                else
                    RemoveItem2();
            });
            Singleton<EquiptTipsView>.Instance.OpenViewByVo(item.GoodsInfo, EquiptTipsState.FuncBtns, PopupRule.A_AutoRule, o);  
        }
		
		protected override void HandleAfterOpenView()
		{
            // ShowRule and showArrowRule are passed to the bag as predicates over each PGoods.
            // Picks come back through BagSelectCallBack.
            Singleton<SimpleBagView>.Instance.OpenView(
                transform.GetComponent<UIPanel>(), 
                SimpleBagState.BAG_STAR_BODY, 
                BagSelectCallBack, 
                ShowRule,
                false,
                null,
                showArrowRule,
                null,
                null,
                SimpleBagView.ShowType.Bag);
		}

        //只有两件能洗练
        private bool showArrowRule(PGoods goods)
        {
            // This counts identified goods with the same goodsId across worn gear, spirit gear and
            // the bag. The goods itself is included when it is identified. Example: a piece worn
            // by the role (isWhere 1) skips the spirit list. If one identical identified piece is
            // in the bag, count reaches 2 and the result is true.
            byte count = 0;
            byte isWhere = getEquipIsWhere(goods);
            
            //角色身上的
            foreach (PGoods pg in Singleton<RoleMode>.Instance.equipList)
            {
                if (pg.goodsId == goods.goodsId && IdentifyPGoods.IsIdentify(pg) 
                    && isWhere != 2)
                {
                    count++;
                }
            }
            //战灵
            foreach (PGoods pg in Singleton<ConstellationMode>.Instance.equipList)
            {
                if (pg.goodsId == goods.goodsId && IdentifyPGoods.IsIdentify(pg) 
                    && isWhere != 1)
                {
                    count++;
                }
            }
            //背包的
            foreach (PGoods pg in Singleton<GoodsMode>.Instance.AllDic.Values)
            {
                if (pg.goodsId == goods.goodsId && IdentifyPGoods.IsIdentify(pg))
                {
                    count++;
                }
            }

            return count >= 2;
        }

        //获取物品在角色 战灵 背包哪里 0 背包 1人物上 2 战灵
        private byte getEquipIsWhere(PGoods goods)
        {
            // Matching is by instance id, and the bag is checked first. Goods that are not found
            // anywhere also give 0, the same as the bag.
            foreach (PGoods pg in Singleton<GoodsMode>.Instance.AllDic.Values)
            {
                if (pg.id == goods.id)
                {
                    return 0;
                }
            }

            //角色身上的
            foreach (PGoods pg in Singleton<RoleMode>.Instance.equipList)
            {
                if (pg.id == goods.id)
                {
                    return 1;
                }
            }
            //战灵
            foreach (PGoods pg in Singleton<ConstellationMode>.Instance.equipList)
            {
                if (pg.id == goods.id)
                {
                    return 2;
                }
            }
            return 0;

        }

	    //洗练 已鉴定
        private bool ShowRule(PGoods good)
        {
            // Only equipment whose SysEquipVo has type 1 and color 5 or higher is accepted. Goods
            // that can be identified but are not yet identified are rejected. Goods that cannot be
            // identified at all pass.
            if (!GoodsConst.IsEquip(good.goodsId))
                return false;

            var sysEquipVo = BaseDataMgr.instance.GetDataById<SysEquipVo>(good.goodsId);
            if (sysEquipVo.type != 1 || sysEquipVo.color < 5)
                return false;

            if (IdentifyPGoods.CanIdentify(good) && !IdentifyPGoods.IsIdentify(good))
                return false;

            return true;
        }

		protected override void HandleBeforeCloseView()
		{
			// RemoveItem1 clears both real slots and both copies, so the next opening starts
			// empty.
			RemoveItem1();

		    Singleton<SimpleBagView>.Instance.CloseView();
		}
		
		public override void RegisterUpdateHandler()
		{
			// Must be matched by CancelUpdateHandler. Otherwise the handler keeps firing on
			// RebornMode updates after the view is gone.
			Singleton<RebornMode>.Instance.dataUpdatedWithParam += Instance_dataUpdatedWithParam;
		}
		public override void CancelUpdateHandler()
		{
			Singleton<RebornMode>.Instance.dataUpdatedWithParam -= Instance_dataUpdatedWithParam;
		}

		private void Instance_dataUpdatedWithParam(object sender, int code, object param)
		{
			// param is the equipId that RebornMode.OnReborn forwarded from the server reply. It is
			// compared with item1's instance id.
			if(code == RebornMode.UPDATE_REBORN)
			{
                //item1如果已经改变则清空
                if ((uint)param != item1.Id)
                {
                    item1.Clear();
                    NGUITools.FindChild(item1.gameObject, "label").SetActive(true);
                    rm1.SetActive(false);
                }
                else
                {
                    // item1 is reloaded with its own ids, so the container shows the goods' state
                    // after the swap.
                    item1.setGoods(item1.GoodsId, item1.Id,true);
                }
				

				// item2 is always emptied, whatever id came back.
				item2.Clear();
				NGUITools.FindChild(item2.gameObject, "label").SetActive(true);
				rm2.SetActive(false);
				
                InitRebornOther();

			    // Opens item1's tips with the remove button once the slots are updated.
			    OnItemTips(item1.gameObject, item1);
			}
		}

		private void Reborn(GameObject obj)
		{
            // A send needs both slots filled and one toggle checked.
            if (item1.GoodsId == 0)
            {
                return;
            }
            if (item2.GoodsId == 0)
            {
                return;
            }

		    if (!ckb_left.value && !ckb_right.value)
		    {
		        MessageManager.Show(LanguageManager.GetWord("RebornView_600"), MessageManager.ShowType.NORMAL);
		        return;
		    }

            // labGold holds the number last written by updateGold. If isGoldEnough returns false,
            // the request is not sent.
            if (!GoodsConst.isGoldEnough(ulong.Parse(labGold.text)))
                return;

            // The side byte is 1 when the left toggle is checked. Otherwise it is 2, which is the
            // right toggle, since the check above guarantees one of them is set.
            Singleton<RebornControl>.Instance.Reborn(item1.Id, item2.Id, ckb_left.value ? (byte)1 : (byte)2);
		    resetAttr(3);//2物品被销毁
            // The waiting view stays up until RebornControl.Fun_14_19 closes it on the reply.
            Singleton<WaitingView>.Instance.OpenView(true);
		}

		private void RemoveItem1()
		{
			// Clearing item1 always clears item2 as well, since item2 is only ever filled against
			// item1. The bag list is then reloaded in full.
			item1.Clear();
			NGUITools.FindChild(item1.gameObject, "label").SetActive(true);
			rm1.SetActive(false);

            item2.Clear();
            NGUITools.FindChild(item2.gameObject, "label").SetActive(true);
			rm2.SetActive(false);

            Singleton<SimpleBagView>.Instance.ReLoad();
			InitRebornOther();

		    resetAttr(1);

            item4.Clear();
            item5.Clear();
		}

		private void RemoveItem2()
		{
            // While item1 is still set, the bag is switched back to item1's goodsId with item1 as
            // the current item. Otherwise it gets a plain reload.
            Singleton<SimpleBagView>.Instance.ReLoad(true);

			if (item1.Id > 0)
			{
                Singleton<SimpleBagView>.Instance.ChangeFromGoodsId(item1.GoodsId);
                Singleton<SimpleBagView>.Instance.UpdateCurItem(item1.GoodsInfo);
			}
            else
            {
                Singleton<SimpleBagView>.Instance.ReLoad();
            }

			item2.Clear();
			NGUITools.FindChild(item2.gameObject, "label").SetActive(true);
			rm2.SetActive(false);
		    InitRebornOther();
            resetAttr(2);
		}

		/// <summary>
		/// Empties the preview slot and refreshes the plan and cost labels. RemoveItem1,
		/// RemoveItem2 and the update handler all clear item2 before calling this, so SetExp does
		/// not read the cleared preview.
		/// </summary>
		private void InitRebornOther()
		{
            item3.Clear();
            NGUITools.FindChild(item3.gameObject, "label").SetActive(true);
            SetExp();
		}

		/// <summary>
		/// The label source depends on which slots are filled. With item2 set, it reads the preview
		/// item3's transLvl. With only item1 set, it reads item1's. With both empty, exp, slider
		/// and gold go to 0 and the plan shows RebornView_400. A transLvl above 0 is formatted into
		/// RebornView_200; otherwise RebornView_300 is shown.
		/// </summary>
		private void SetExp()
		{
			if (item2.GoodsId > 0)
			{
                var eqipVo = item3.GoodsInfo.equip[0];
                if (eqipVo == null) return;
                labRebornPlan.text = eqipVo.transLvl > 0 ? string.Format(LanguageManager.GetWord("RebornView_200"), eqipVo.transLvl) : LanguageManager.GetWord("RebornView_300");
			}
		    else if (item1.GoodsId > 0)
		    {
		        var eqipVo = item1.GoodsInfo.equip[0];
                labRebornPlan.text = eqipVo.transLvl > 0 ? string.Format(LanguageManager.GetWord("RebornView_200"), eqipVo.transLvl) : LanguageManager.GetWord("RebornView_300");
		    }
		    else
		    {
		        labExp.text = string.Empty;
		        sliderExp.value = 0;
		        updateGold(0);
		        labRebornPlan.text = LanguageManager.GetWord("RebornView_400");
		    }
		}
        
		private void SetExp(uint gold, uint exp, int transExp)
		{
			// A gold cost of 0 blanks the exp text, the slider and the cost.
			if (gold == 0)
			{
				labExp.text = string.Empty;
				sliderExp.value = 0;
				updateGold(0);
				return;
			}

			if (exp < 0)
			{
				labExp.text = LanguageManager.GetWord("RebornView_500");
				sliderExp.value = 1;
				updateGold(0);
				return;
			}

			// Example: transExp 30 and exp 120 show "30/120" and set the slider to 0.25. An exp of
			// 0 keeps the slider at 0 instead of dividing.
			labExp.text = transExp + "/" + exp;
			if (exp > 0)
			{
				sliderExp.value = ((float)transExp) / ((float)exp);
			}
			else
			{
				sliderExp.value = 0f;
			}
			updateGold(gold);
		}

		private void updateGold(uint gold)
		{
			// The cost turns red only when it exceeds MeVo's gold. Example: a cost of 500 with 400
			// owned is red, while a cost of 400 is white.
			if (gold <= MeVo.instance.gold)
			{
				labGold.color = ColorConst.WHITE_COLOR;
			}
			else
			{
				labGold.color = ColorConst.RED_COLOR;
			}

			labGold.text = gold.ToString();
		}

		private void SetItem3()
		{
		    // The preview is built only when both slots are filled.
		    if (item1.GoodsId == 0)
			{
				return;
			}

			if (item2.GoodsId == 0)
			{
				return;
			}

			// item3 is set with id 0 and then given TryReborn's deep copy as its GoodsInfo. So
			// attribute edits made in OnItem3Tips land on that copy, not on a real item.
			item3.setGoods(item1.GoodsId, 0, true);
			item3.updateGoodsSprite(true);
            item3.GoodsInfo = Singleton<RebornMode>.Instance.TryReborn(item1.GoodsInfo, item2.GoodsInfo);
            

            NGUITools.FindChild(item3.gameObject, "label").SetActive(false);

            SetExp();
		}

		/// <summary>
		/// Fills the first empty slot, item1 before item2. When both are full it returns null and
		/// nothing changes. Filling item1 narrows the bag to the same goodsId. Filling item2 builds
		/// the preview and shows lbl_desc.
		/// </summary>
		private ItemContainer SetItem(uint goodsId,uint id)
		{
		    ItemContainer item = null;
            Button rm = null;

			if (item1.GoodsId == 0)
			{
                item = item1;
                rm = rm1;

			    item1.setGoods(goodsId, id, true);
                PGoods pg = GoodsConst.GetEquipPGoodsInfoById(id);
                left_desc.text = GoodsConst.getEquipAttrStr(pg);
			    SetExp();

                Singleton<SimpleBagView>.Instance.ChangeFromGoodsId(goodsId);
			}
            else if (item2.GoodsId == 0)
			{
			    item = item2;
			    rm = rm2;
                item2.setGoods(goodsId,id,true);
			    PGoods pg = GoodsConst.GetEquipPGoodsInfoById(id);
                right_desc.text = GoodsConst.getEquipAttrStr(pg);
                SetItem3();

                NGUITools.SetActive(lbl_desc, true);
			}

            // Uses Unity's object-to-bool check: true only when one of the slots took the goods.
            if (item)
            {
                item.updateGoodsSprite(true);
                rm.SetActive(true);
                NGUITools.FindChild(item.gameObject, "label").SetActive(false);
                return item;
            }
            return null;
		}

		private void BagSelectCallBack(PGoods pGoods)
		{
		    ItemContainer item = SetItem(pGoods.goodsId, pGoods.id);
            // The goods are removed from the bag list only when a slot accepted them, so a placed
            // piece no longer appears in the bag.
            if (item)
            {
                Singleton<SimpleBagView>.Instance.RemoveItem(item.GoodsInfo, true);
                Singleton<SimpleBagView>.Instance.SwitchToggle(pGoods.goodsId);
            }
		}


        //鉴赏属性改变
        private void onToggleChange(bool state)
        {
            // Only checking reacts. Setting the other toggle to false re-enters this handler with
            // state false, and that call is ignored. UIToggle.current tells which toggle fired.
            if (state)
            {
                if (UIToggle.current == ckb_left)
                {
                    ckb_right.value = false;
                    NGUITools.SetActive(left_gou, true);
                    NGUITools.SetActive(right_gou, false);
                }
                else
                {
                    ckb_left.value = false;
                    NGUITools.SetActive(left_gou, false);
                    NGUITools.SetActive(right_gou, true);
                }
            }
        }

        //移除物品后 改变属性
        private void resetAttr(uint removeId)
        {
            //移除第一个
            if (removeId ==1)
            {
                //两个toggle的选择改为未选择
                clearSelectPro();
                //属性描述重置
                right_desc.text = left_desc.text = string.Empty;

                //显示区域为空
                NGUITools.SetActive(lbl_desc, false);
            }
            else if (removeId == 2)
            {
                //两个toggle的选择改为未选择
                clearSelectPro();
                right_desc.text = string.Empty;
                //显示区域为空
                NGUITools.SetActive(lbl_desc, false);
            }
            else
            {
                // After a swap with the right side kept, item2's attributes now belong to item1.
                // So the right description moves into the left label before the right label is
                // cleared. With the left side kept, the left text already matches.
                if (ckb_right.value)
                {
                    left_desc.text = right_desc.text;
                }
                
                //两个toggle的选择改为未选择
                clearSelectPro();
                right_desc.text = string.Empty;
                //显示区域为空
                NGUITools.SetActive(lbl_desc, false);
            }
        }
       

        //右侧显示
        void OnItem3Tips(GameObject o, ItemContainer item)
        {
            // Before showing the tips, this copies the appraiseAttr of the checked side onto the
            // shown goods. That is item2's when the right toggle is checked, and item1's
            // otherwise, including when neither is checked. Both item1 and item2 GoodsInfo are
            // read here.
            if (item.GoodsInfo == null)
            {
                return;
            }
            if (ckb_right.value)
            {
                item.GoodsInfo.equip[0].appraiseAttr = item2.GoodsInfo.equip[0].appraiseAttr;
            }
            else
            {
                item.GoodsInfo.equip[0].appraiseAttr = item1.GoodsInfo.equip[0].appraiseAttr;
            }

            Singleton<EquiptTipsView>.Instance.OpenViewByVo(item.GoodsInfo, EquiptTipsState.FuncBtns, PopupRule.A_AutoRule, o);  
        }

        //鉴赏洗练属性选择 取消属性的选择
        private void clearSelectPro()
        {
            // The values are written directly, and the checkmarks are hidden here as well.
            // Unchecking never reaches the branch in onToggleChange that sets them.
            ckb_left.value = false;
            ckb_right.value = false;

            NGUITools.SetActive(left_gou, false);
            NGUITools.SetActive(right_gou, false);
        }
	}
}
