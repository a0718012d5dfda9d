/*
 * Shows a popup for one soul-star item. openViewByGoods stores the goods and opens the view, and
 * HandleAfterOpenView fills the icon, name, attribute texts and up to eight star sprites from the
 * item's static data and its first starSoul entry. Callers set the opening source with
 * SetItemView, and the payload with SetItemInfo or SetItemId. The action button is shown and
 * labelled by that source and by SoulStarView.winType, and itemUseBtn forwards the click to
 * SoulStarView before closing the popup.
 */
using System.Collections.Generic;
using UnityEngine;


using PCustomDataType;
using com.game.module.test;
using com.game.data;
using com.game.manager;
using com.game.Public.Message;
using com.game.module.SoulStar;
using com.game.vo;
using com.game.utils;

namespace Assets.Scripts.com.game.module.Tips
{
    /// <summary>
    /// 物品弹出框
    /// </summary>
	public class SoulStarTipsView : BaseView<SoulStarTipsView>
	{
		private ItemContainer goodsIcon;               //icon

		private UISprite tipsbg;
		/// <summary>
		/// Set by openViewByGoods before OpenView; HandleAfterOpenView reads its first starSoul
		/// entry, so that list must not be empty.
		/// </summary>
		private PGoods p;
		private UILabel itemName;                      //名称,不带+号
		private UILabel baseAttr;                      //基础属性
		private UILabel attachAttr;                    //附加属性
		private UILabel btn_lable;
		private List<UISprite> stars;
		public Button used;
		private Button btn_close;

		private ItemContainer itemInfo;
		/// <summary>
		/// The opening source picks the button label, the branch taken in itemUseBtn and the popup
		/// position.
		/// </summary>
		private SoulStartOpenFrom next;
		private uint soulId;

		protected override void Init()
		{
			tipsbg = FindInChild<UISprite>("spr_background");

			baseAttr = FindInChild<UILabel>("baseAttr/lab_value");
			attachAttr = FindInChild<UILabel>("attachAttr/lab_value");
			btn_lable = FindInChild<UILabel>("btn_used/label");
			used = FindInChild<Button>("btn_used");

			GameObject _item = FindChild("item");
			goodsIcon = _item.AddMissingComponent<ItemContainer>();
			goodsIcon.initContainer();
			itemName = FindInChild<UILabel>("lab_name");

			stars = new List<UISprite>();
			// Children star1 to star8 are stored at indexes 0 to 7.
			for (int i = 1; i <= 8; i++)
			{
				stars.Add(FindInChild<UISprite>("refineStar/star" + i));
			}

			used.onClick = itemUseBtn;
			btn_close = this.FindInChild<Button>("btn_close");
			btn_close.onClick = (go) => { 
				CloseView();
			};
		}

		public override string url
		{
			get
			{
				return "UI/SoulStar/SoulStarTipsView.assetbundle";
			}
		}

		public override ViewLayer layerType
		{
			get
			{
				return ViewLayer.TopUILabyer;
			}
		}

		public override bool IsAdaptive
		{
			get
			{
				return true;
			}
		}

		public override ShowTweenType isShowTween
		{
			get
			{
				return ShowTweenType.SCALE;
			}
		}

		/// <summary>
		/// 开启界面后处理
		/// </summary>
		protected override void HandleAfterOpenView()
		{
			Singleton<SoulStarMode>.Instance.DataUpdateWithParam(6);
			SysItemVo data = BaseDataMgr.instance.GetDataById<SysItemVo>(p.goodsId);
			goodsIcon.setGoods(p.goodsId, 0, true);
			goodsIcon.GoodsInfo = p;
			goodsIcon.SetBind(0);
			goodsIcon.isCanShowTips = false;
			goodsIcon.updateGoodsSprite(true);
			// 清理
			goodsIcon.clearSoulStar();
			// 背景
			goodsIcon.setSoulEffect(p.starSoul[0].carveColor);
			// The smelt level acts as a multiplier on the base attribute below.
			int exp = p.starSoul[0].smeltLvl;
			itemName.text = Singleton<SoulStarMode>.Instance.GetSoulName(p);
			attachAttr.text = Singleton<SoulStarMode>.Instance.getSmeltPropDesc(p, "[ffffff]", "[7c7c7c]");
			int[] attrs = StringUtils.GetArrayStringToInt(data.attr);
			// The first parsed number selects the attribute name, and the second is its base
			// value; the shown value is base times smeltLvl times carve rate, rounded. For
			// example, 20 times 3 times 1.5 gives 90.
			baseAttr.text = string.Format("{0}：{1}", VoUtils.GetRoleAttr(attrs[0]), Mathf.RoundToInt(attrs[1] * exp * Singleton<SoulStarMode>.Instance.getCarveRate(p.starSoul[0].carveColor)));
			for (int i = 0; i < 8; i++)
			{
				// The item's value sets how many stars light up; for example, "3" lights star1 to
				// star3.
				NGUITools.SetActive(stars[i], int.Parse(data.value) > i);
			}

			// The button starts hidden and appears only in the refine window, or in the soulStar
			// window when opened from the bag or the sudoku grid.
			used.SetActive(false);
			if (Singleton<SoulStarView>.Instance.winType == WindowType.soulStarRefine)
			{
				used.SetActive(true);
				btn_lable.text = LanguageManager.GetWord("SoulStarTipsView_300");
			}
			if (next == SoulStartOpenFrom.bag && Singleton<SoulStarView>.Instance.winType == WindowType.soulStar)
			{
				used.SetActive(true);
				btn_lable.text = LanguageManager.GetWord("SoulStarTipsView_400");
			}
			else if (next == SoulStartOpenFrom.sudoku && Singleton<SoulStarView>.Instance.winType == WindowType.soulStar)
			{
				used.SetActive(true);
				btn_lable.text = LanguageManager.GetWord("SoulStarTipsView_500");
			}
		}

		public void openViewByGoods(PGoods p, float clickX = 0, float clickY = 0)
		{
			this.p = p;
			SetClickWorldPos(clickX, clickY);

			OpenView();
		}

		public override float GetPanelWidth()
		{
			return tipsbg.width;
		}

		public override float GetPanelHeight()
		{
			return tipsbg.height;
		}

		public void SetItemInfo(ItemContainer itemInfo)
		{
			this.itemInfo = itemInfo;
		}

		public void SetItemView(SoulStartOpenFrom next)
		{
			this.next = next;
		}

		public void SetItemId(uint soulId)
		{
			this.soulId = soulId;
		}

		public void itemUseBtn(GameObject go)
		{
			// Any other source only closes the popup.
			if (next == SoulStartOpenFrom.bag)
			{
				Singleton<SoulStarView>.Instance.onItemClick(itemInfo);
			}
			else if (next == SoulStartOpenFrom.sudoku)
			{
				Singleton<SoulStarView>.Instance.onSoulClick(soulId);
			}
			CloseView();
		}

		/// <summary>
		/// 自我适应
		/// </summary>
		public override void SelfAdaptive()
		{
			// Uses fixed local positions, so the sudoku source places the popup further right and
			// higher than the default.
			if (next == SoulStartOpenFrom.sudoku)
			{
				transform.localPosition = new Vector3(100, 46, 0);
				return;
			}
			transform.localPosition = new Vector3(50, 20, 0);
		}
	}
}
