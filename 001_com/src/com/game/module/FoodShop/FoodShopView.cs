/*
 * Builds the food shop window from the static food table, showing only the rows whose side equals
 * the player's camp group, and turns a price click into a purchase. Init hides the row template,
 * loads the full table and clones the template once per matching food. A click runs OnBuy, then
 * OkCallBack, then BuyFood. Each step can be gated by a confirm dialog, which is skipped when its
 * key is in the no-tips list. The chosen food is kept in a field between these callbacks, so a
 * confirm button acts on the row clicked last.
 */
using System;
using UnityEngine;
using System.Collections.Generic;



using Com.Game.Module.Buff;
using System.Linq;
using com.game.module.test;
using com.game.data;
using com.game.manager;
using com.game.vo;
using com.game.utils;
using com.game.Public;
using Confirm = com.game.Public.Confirm;

namespace com.game.module.FoodShop
{
	public class FoodShopView : BaseView<FoodShopView>
	{
		public FoodShopView()
		{

		}
	
		public override string url
        {
			get{
				return "UI/FoodShop/FoodShopView.assetbundle";	
			}
		}
		
	
		public override ViewLayer layerType {
			get{
				return ViewLayer.TopLayer;	
			}
		}
	
		public override bool IsShowMoney {
			get {
				return true;	
			}
		}
	
		public override bool isDestroy {
			get {
				return true;	
			}
		}

		UILabel name;
		UILabel desc;
		UILabel constPrice;
		UISprite icon;
		UISprite costIcon;
		UISprite color;
		UISprite btnBuy;

		Button close;
		Button onBuy;

        GameObject baseGridItem;
        UIGrid grid;

        /// <summary>
        /// Holds every food row of every side; clicks index into this whole list by id, not into
        /// the rows shown.
        /// </summary>
        List<SysSideFoodVo> foods;
        SysSideFoodVo food;

        string  str;

		protected override void Init ()
		{
			close = FindInChild<Button>("btn_close");
			close.onClick = (GameObject o)=> {
				CloseView();
			};

            // The template row is hidden so only the clones appear, and SetItem reactivates each
            // clone.
            baseGridItem = FindChild("mall/scrollView/1");
            baseGridItem.SetActive(false);
            grid = FindInChild<UIGrid>("mall/scrollView/grid");

            foods = BaseDataMgr.instance.GetDataListByType<SysSideFoodVo>();
            initGrdiItem();
		}

        void initGrdiItem()
        {
            for (int i = 0; i < foods.Count; i++)
            {
                if (MeVo.instance.campGroup == foods[i].side)
                {
                    GameObject go = null;
                    go = UnityEngine.Object.Instantiate<GameObject>(baseGridItem);
                    // The clone is parented first, then its position and scale are reset, so it
                    // sits at the grid's origin at unit scale until Reposition lays the rows out.
                    go.transform.parent = grid.transform;
                    go.transform.localPosition = Vector3.zero;
                    go.transform.localScale = Vector3.one;
                    SetItem(go, foods[i]);
                }
            }
            grid.Reposition();
        }

        void SetItem( GameObject item, SysSideFoodVo food )
        {
            item.SetActive(true);
            item.name = food.id.ToString();
            item.FindInChild<UISprite>("icon").SetItemIcon( food.icon );
            item.FindInChild<UILabel>("desc").text = food.desc;
            name = item.FindInChild<UILabel>("name");
            // Colour values start at 1, so colour 1 reads colors[0]. The same value picks the
            // frame sprite, and the effect background uses that frame name plus "1".
            name.color = ColorUtils.colors[food.color - 1];
            name.text = food.name;
            // cost[1] is the amount shown, and cost[0] is the item whose icon is drawn beside it.
            item.FindInChild<UILabel>("price/label").text = food.cost[ 1 ].ToString();
            item.FindInChild<UISprite>("price/icon").SetItemIcon(food.cost[ 0 ]);
            item.FindInChild<UISprite>("icon/pzk").spriteName = com.game.Public.UICommon.UIUtils.getItemFrameNameByColor(food.color);
            UISprite effectbg = item.FindInChild<UISprite>("icon/effectbg");
            effectbg.spriteName = com.game.Public.UICommon.UIUtils.getItemFrameNameByColor(food.color) + "1";

            // The price button is named after the food id, because OnBuy parses the clicked
            // object's name to find the food.
            onBuy = NGUITools.FindInChild<Button>(item, "price");
            onBuy.name = food.id.ToString();
            onBuy.onClick = OnBuy;

        }


        void OnBuy( GameObject go )
        {
            int id = int.Parse(go.name);
            // Assumes the food with id N sits at index N-1 of the unfiltered list; for example, id
            // 3 reads foods[2].
            food = foods[id - 1];
            // When "OnBuy" is in the no-tips list, the price prompt is skipped and the buff check
            // runs at once.
            if (Confirm.ConfirmView2.NotTipsList.Contains("OnBuy"))
            {
                OkCallBack();
                return;
            }
            // Cost item 900001 selects the text FoodShopView_100 and any other item selects
            // FoodShopView_200; both are filled with the food name and the amount.
            if (food.cost[0] == 900001)
            {
                str = string.Format(LanguageManager.GetWord("FoodShopView_100"),food.name , food.cost[1]);
            }
            else
            {
                str = string.Format(LanguageManager.GetWord("FoodShopView_200"), food.name, food.cost[1]);
            }
            // The alert gets the same "OnBuy" key that is checked above, and OkCallBack runs on
            // confirm.
            Confirm.ConfirmMgr.Instance.ShowCommonAlert2( str, "OnBuy", OkCallBack, LanguageManager.GetWord("FoodShopView_300"), null, LanguageManager.GetWord("FoodShopView_400"));

        }

        void OkCallBack()
        {
            // Only global buffs are scanned. The first one of type 23 raises a second confirm
            // naming that buff and the food, and no later buffs are checked. With no such buff the
            // purchase goes straight out.
            List<BuffData> list = MeVo.instance.FindtBuffAll((BuffData e) =>
            {
                return e.pBuff.IsGlobalBuff();
            });
            foreach (var item in list)
            {
                if (item.buffVo.type == 23)
                {
                    
                    if (Confirm.ConfirmView2.NotTipsList.Contains("OkCallBack"))
                    {
                        BuyFood();
                        return;
                    }
                    str = string.Format(LanguageManager.GetWord("FoodShopView_500"), item.buffVo.name, food.name);
                    Confirm.ConfirmMgr.Instance.ShowCommonAlert2(str, "OkCallBack", BuyFood ,LanguageManager.GetWord("FoodShopView_600"), null, LanguageManager.GetWord("FoodShopView_700"));
                    return;
                }
            }
            BuyFood();

        }

        void BuyFood()
        {
            // Sends the id of the food stored by the most recent OnBuy.
            Singleton<FoodShopControl>.Instance.BuyFood( food.id );
        }
	}
}
