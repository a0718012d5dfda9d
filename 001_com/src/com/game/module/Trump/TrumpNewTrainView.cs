/*
 * Runs the panel for training a trump: it shows the trump picked in TrumpNewListView, its four
 * trained attributes against their caps, and how many of its soul item are in the bag. Train and
 * save clicks go to TrumpControl as Send_38_5 and Send_38_6. UpdateInfo reads the selection and
 * then redraws through UpdateGoods and UpdateAttr, and TrumpMode and GoodsMode updates redraw only
 * the affected parts. Auto mode, toggled by autoOnClick, makes Update call autoTrain on a 0.2
 * second throttle until the caps are reached or the item runs out. OpenView must hook the list's
 * selection callback, and CloseView removes it.
 */
using Com.Game.Module.Main;
using System.Collections.Generic;
using UnityEngine;
using com.game.consts;
using com.game.data;
using com.game.module.test;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.Public.Rules;
using com.game.Public.UICommon;
using com.game.utils;
using com.game.vo;
using Com.Game.Module.Manager;
using Com.Game.Module.Role;
using Assets.Scripts.com.game.module.Role.Goods;

namespace Com.Game.Module.Trump
{
	class TrumpNewTrainView: BaseView<TrumpNewTrainView>
	{
		public TrumpVo currentTrumpVo= null;
		/// <summary>
		/// Static config of the selected trump. The paired TrumpVo below is the owned instance, and
		/// when it is null UpdateAttr draws the grey, locked layout.
		/// </summary>
		private SysTrumpVo m_CurSelectTrump;
		private TrumpVo m_CurSelectTrumpVo;
		private GameObject m_TrumpHead;
		private UISprite spr_HeadIcon;
		private UISprite spr_effectBg;
		private UISprite spr_pzk;

		private UILabel lab_name;

		private List<TrumpTrainAttrItem> m_attrs;
		private ItemContainer ic_Item;
		private UILabel lab_num;

		private Button btn_train;
		private Button btn_save;
		private Button btn_Auto;
		private Button btn_Rebirth;
		/// <summary>
		/// Flipped only by autoOnClick and read each frame by Update.
		/// </summary>
		private bool isAuto=false;
		private GameObject HHHd_btn_Rebirth;

		/// <summary>
		/// Cached by UpdateGoods and read by OnTrainClick to decide between sending a request and
		/// opening the item guide.
		/// </summary>
		private int m_GoodsNum;

		private float nextAutoTime=0f;

		public override ViewLayer layerType
		{
			get { return ViewLayer.NoneLayer; }
		}

		public override bool isDestroy
		{
			get { return false; }
		}

		public override int panelID
		{
			get { return 348; }
		}
		/// <summary>
		/// Builds four attribute rows from "attrs/attr0" to "attrs/attr3". Every loop in this class
		/// indexes exactly these four rows.
		/// </summary>
		protected override void Init ()
		{
			currentTrumpVo = null;
			m_TrumpHead = FindChild("pet/head");
			spr_HeadIcon=this.FindInChild<UISprite>("pet/head/icon");
			spr_effectBg = this.FindInChild<UISprite> ("pet/head/effectbg");
			spr_pzk = this.FindInChild<UISprite>("pet/head/pzk");
			lab_name=this.FindInChild<UILabel>("pet/lab_name");

			ic_Item= NGUITools.AddMissingComponent<ItemContainer>(FindChild("item/icon")).initContainer();
			lab_num=this.FindInChild<UILabel>("item/lab_num");

			m_attrs=new List<TrumpTrainAttrItem>();
			for (int i = 0; i < 4; i++) {
				TrumpTrainAttrItem item = new TrumpTrainAttrItem();
				item.gameobj = FindChild ("attrs/attr" + i);
				m_attrs.Add (item);
			}


			// Owned trumps open the preview at their current grade and star. Unowned ones open by
			// config id with grade and star 0.
			FindInChild<Button>("btn_property").onClick = (o) => {
				if(m_CurSelectTrumpVo!=null){
					Singleton<TrumpPreviewView>.Instance.OpenView(m_CurSelectTrumpVo,(byte)m_CurSelectTrumpVo.resGrade,(int)m_CurSelectTrumpVo.pTrump.star);
				}else{
					Singleton<TrumpPreviewView>.Instance.OpenView(m_CurSelectTrump.id,0,0);
				}
			};

			btn_train=this.FindInChild<Button>("btn_train");
			btn_save=this.FindInChild<Button>("btn_save");
			btn_Auto=this.FindInChild<Button>("btn_auto");
			btn_Rebirth=this.FindInChild<Button>("btn_Rebirth");
			// Red-dot child of the rebirth button, kept hidden until UpdateAttr decides CanReborn.
			HHHd_btn_Rebirth=btn_Rebirth.FindChild("hhhd");
			HHHd_btn_Rebirth.SetActive(false);
			btn_train.onClick = OnTrainClick;
			btn_save.onClick = OnSaveClick;
			btn_Auto.onClick = autoOnClick;
			FindInChild<Button>("rule").onClick=o=>{RulesView.instance.ShowWindow(panelID);};
			btn_Rebirth.onClick = o=>{Singleton<TrumpRebornView>.Instance.OpenView(m_CurSelectTrump.id);};
		}

		private void UpdateInfo(){
			m_CurSelectTrump = Singleton<TrumpNewListView>.Instance.m_CurSelectTrump;
			m_CurSelectTrumpVo=Singleton<TrumpMode>.Instance.GetTrumpByTrumpId(m_CurSelectTrump.id);
			string resdesc = GoodsConst.ConvertColorFormat(m_CurSelectTrump.qlty,true);
			lab_name.text=string.Format(resdesc,m_CurSelectTrump.name);

			// Head art is indexed by resource grade, falling back to 0 when unowned. For example,
			// resGrade 2 picks head_pic[2] for both the atlas and the sprite name.
			byte resGrad = m_CurSelectTrumpVo == null || m_CurSelectTrumpVo.pTrump == null ? (byte)0 : (byte)m_CurSelectTrumpVo.resGrade;
			spr_HeadIcon.atlas = Singleton<ItemManager>.Instance.GetAtlasFromeIconId(m_CurSelectTrump.head_pic[resGrad]);
			spr_HeadIcon.spriteName = m_CurSelectTrump.head_pic[resGrad].ToString ();
			spr_pzk.atlas = spr_effectBg.atlas = Singleton<AtlasManager>.Instance.GetAtlas ("common");
			spr_pzk.spriteName = UIUtils.getItemFrameNameByColor (m_CurSelectTrump.qlty);
			spr_effectBg.spriteName = UIUtils.getItemFrameNameByColor2 (m_CurSelectTrump.qlty);

			UpdateGoods ();
			UpdateAttr ();
		}

		private void UpdateGoods(){
			m_GoodsNum =Singleton<GoodsMode>.Instance.getGoodsCountInBag (m_CurSelectTrump.soul_id);
			// The count is shown against 1, matching the m_GoodsNum >= 1 test in OnTrainClick.
			lab_num.text=string.Format("{0}/{1}", m_GoodsNum,1); 
			ic_Item.setGoods (m_CurSelectTrump.soul_id,0,true);
			ic_Item.updateGoodsSprite (true);
		}
		private void UpdateAttr(){
			// Rebirth is offered only for an owned trump where IsNoTrainMax is false.
			btn_Rebirth.SetActive(m_CurSelectTrumpVo != null && !TrumpLogic.IsNoTrainMax(m_CurSelectTrumpVo.pTrump));
			HHHd_btn_Rebirth.SetActive(m_CurSelectTrumpVo != null && TrumpLogic.CanReborn(m_CurSelectTrumpVo.pTrump));
			if (m_CurSelectTrumpVo != null) {
				for (int i = 0; i < 4; i++) {
					uint totalTalent = getMaxTalent(m_CurSelectTrumpVo.pTrump,i);
					m_attrs [i].m_attrName.text = VoUtils.GetRoleAttr ((int)m_CurSelectTrumpVo.pTrump.train[i].key);
					m_attrs [i].m_attrtxt.text = string.Format ("{0}/{1}",  m_CurSelectTrumpVo.pTrump.train[i].val,totalTalent);
					// Fills the bar by value over cap. For example, 300 against a cap of 1000
					// gives 0.3.
					m_attrs [i].m_attr.value = (float)m_CurSelectTrumpVo.pTrump.train[i].val / (float)totalTalent;
					// Pending results in trainTmp are offset by 100. A value of 112 shows a green
					// "+12", and a value of 95 shows a red "-5". A row with no pending entry is
					// left blank.
					if (m_CurSelectTrumpVo.pTrump.trainTmp.Count>i) {
						if (m_CurSelectTrumpVo.pTrump.trainTmp [i].val >= 100) {
							m_attrs [i].m_addattr.text =ColorConst.GreenText ("+" + (m_CurSelectTrumpVo.pTrump.trainTmp [i].val - 100));
						} else {
							m_attrs [i].m_addattr.text = ColorConst.RedText("-" + (100 - m_CurSelectTrumpVo.pTrump.trainTmp [i].val));
						}
					} else {
						m_attrs [i].m_addattr.text = string.Empty;
					}
				}
				spr_HeadIcon.IsGray = false;
				btn_train.isEnabled = true;
				btn_save.isEnabled = true;
				btn_Auto.isEnabled = true;
				spr_pzk.IsGray = false;
				spr_effectBg.spriteName = UIUtils.getItemFrameNameByColor2 (m_CurSelectTrump.qlty);
			} else {
				for (int i = 0; i < 4; i++) {
					// Unowned trumps read config rows laid out as [attribute key, current, max].
					m_attrs [i].m_attrName.text = VoUtils.GetRoleAttr ((int)m_CurSelectTrump.att [i] [0]);
					m_attrs [i].m_attrtxt.text = string.Format ("{0}/{1}",  m_CurSelectTrump.att [i] [1],m_CurSelectTrump.att [i] [2]);
					m_attrs [i].m_attr.value = (float)m_CurSelectTrump.att [i] [1] / (float)m_CurSelectTrump.att [i] [2];
					m_attrs[i].m_addattr.text=string.Empty;
				}
				spr_HeadIcon.IsGray = true;
				btn_train.isEnabled = false;
				btn_save.isEnabled = false;
				btn_Auto.isEnabled = false;
				spr_pzk.IsGray = true;
				spr_effectBg.spriteName = "frame_item_W1";
			}
		}


		/// <summary>
		/// After any rebirth, the cap comes from rebirth_limit[transLvl-1], so transLvl 1 uses row
		/// 0. Otherwise it scans att for the row whose key matches this train slot, and the last
		/// match wins. It returns 1000 when nothing matches or the config is null.
		/// </summary>
		private uint getMaxTalent(PCustomDataType.PTrump pt,int index){
			if(pt.transLvl>0){
				return m_CurSelectTrump.rebirth_limit[pt.transLvl-1][index];
			}else{
				uint value = 1000;
				if (m_CurSelectTrump != null) {
					foreach (uint[] attrs in m_CurSelectTrump.att) {
						if (attrs [0] == pt.train [index].key) {
							value = attrs [2];
						}
					}
				}
				return value;
			}
		}

		protected override void HandleAfterOpenView ()
		{
			UpdateInfo ();
		}

		public override void OpenView ()
		{
			// Registered before the base open so list selections redraw this view while it is
			// open.
			Singleton<TrumpNewListView>.Instance.OnSelectChange = OnSelectChange;
			base.OpenView ();
		}

		public override void CloseView ()
		{
			Singleton<TrumpNewListView>.Instance.OnSelectChange = null;
			base.CloseView ();
		}

		/// <summary>
		/// Switches auto off before redrawing, so automatic training does not carry over to the
		/// newly selected trump.
		/// </summary>
		public void OnSelectChange(){
			if (isAuto) {
				autoOnClick (null);
			}
			UpdateInfo ();
		}

		public override void RegisterUpdateHandler ()
		{
			Singleton<TrumpMode>.Instance.dataUpdated += DataUpdated;
			Singleton<GoodsMode>.Instance.dataUpdated += DataUpdated;
		}

		public override void CancelUpdateHandler ()
		{
			Singleton<TrumpMode>.Instance.dataUpdated -= DataUpdated;
			Singleton<GoodsMode>.Instance.dataUpdated -= DataUpdated;
		}

		/// <summary>
		/// Train and reborn results redraw both the item count and the attributes. A bag change
		/// only refreshes the item count.
		/// </summary>
		public override void DataUpdated (object sender, int code)
		{
			if (sender == Singleton<TrumpMode>.Instance) {
				if (code == TrumpMode.UPDATE_TRUMP_TRAIN || code == TrumpMode.UPDATE_REBORN) {
					UpdateGoods ();
					UpdateAttr ();
				}
			} else if (sender == Singleton<GoodsMode>.Instance && code == Singleton<GoodsMode>.Instance.UPDATE_GOODS) {
				UpdateGoods ();
			}
		}
		/// <summary>
		/// 培养
		/// </summary>
		/// <param name="o"></param>
		public void OnTrainClick (GameObject o)
		{
			// Returns without sending when every attribute already equals its cap.
			if (chaeckTrainIsMax ()) {
				MessageManager.Show (LanguageManager.GetWord("TrumpNewTrainView_500"));
				autoOnClick(null);
				return;
			}
			
			if (m_GoodsNum >= 1) {
				// Pending results exist here, so a confirm dialog appears first, and its callback
				// sends the same train request. Without the item, the guide for soul_id opens
				// instead.
				if (addNumIsNullorEmpty()) {
					ConfirmMgr.Instance.ShowCommonAlert2 (LanguageManager.GetWord("TrumpNewTrainView_100"), LanguageManager.GetWord("TrumpNewTrainView_200"), () => {
						Singleton<TrumpControl>.Instance.Send_38_5 (m_CurSelectTrump.id, false);
					},LanguageManager.GetWord("TrumpNewTrainView_300"),null,LanguageManager.GetWord("TrumpNewTrainView_400"));
				} else {
					Singleton<TrumpControl>.Instance.Send_38_5 (m_CurSelectTrump.id, false);
				}
			} else {
				Singleton<GoodsGuideToGetView>.Instance.OpenTheView(m_CurSelectTrump.soul_id);
			}
		}

		/// <summary>
		/// One auto tick. It re-reads the bag count instead of the cached m_GoodsNum, stops auto at
		/// the caps or on an empty bag, and sends the request with the flag set to true and no
		/// confirm dialog.
		/// </summary>
		private void autoTrain(){
			if (chaeckTrainIsMax ()) {
				MessageManager.Show (LanguageManager.GetWord("TrumpNewTrainView_600"));
				autoOnClick(null);
				return;
			}
			if (Singleton<GoodsMode>.Instance.getGoodsCountInBag (m_CurSelectTrump.soul_id) <= 0) {
				autoOnClick (null);
				return;
			}
			Singleton<TrumpControl>.Instance.Send_38_5 (m_CurSelectTrump.id, true);
		}

		/// <summary>
		/// 保存
		/// </summary>
		/// <param name="o"></param>
		public void OnSaveClick (GameObject o)
		{
			// Sends the save request only when trainTmp has pending results.
			if (!addNumIsNullorEmpty ())
				return;
			Singleton<TrumpControl>.Instance.Send_38_6 (m_CurSelectTrump.id);
		}

		/// <summary>
		/// A non-null go means the button was pressed, and an empty bag then opens the guide
		/// without toggling. Internal calls pass null, skip that check and always flip isAuto.
		/// Turning auto off clears the pending-change labels.
		/// </summary>
		private void autoOnClick (GameObject go)
		{
			if (go!=null&&Singleton<GoodsMode>.Instance.getGoodsCountInBag (m_CurSelectTrump.soul_id) <= 0) {
				Singleton<GoodsGuideToGetView>.Instance.OpenTheView (m_CurSelectTrump.soul_id);
				return;
			}
			isAuto = !isAuto;
			if (isAuto) {
				btn_Auto.label.text = LanguageManager.GetWord("TrumpNewTrainView_700");
			} else {
				btn_Auto.label.text=LanguageManager.GetWord("TrumpNewTrainView_800");	
				for (int i = 0; i < m_attrs.Count; i++) {
					m_attrs[i].m_addattr.text = string.Empty;
				}
			}
		}

		/// <summary>
		/// Returns true only when all four train values exactly equal their caps. It dereferences
		/// the owned TrumpVo, which the disabled buttons keep null-free in practice.
		/// </summary>
		private bool chaeckTrainIsMax(){
			for (int i = 0; i < 4; i++) {
				PCustomDataType.PKeyValue temp = m_CurSelectTrumpVo.pTrump.train[i];
				if (getMaxTalent(m_CurSelectTrumpVo.pTrump,i) != temp.val) {
					return false;
				}
			}
			return true;
		}

		

		/// <summary>
		/// Returns true when trainTmp holds at least one pending result.
		/// </summary>
		private bool addNumIsNullorEmpty(){
			return m_CurSelectTrumpVo.pTrump.trainTmp.Count > 0;
		}

		/// <summary>
		/// Returns false as soon as any pending value is below 100, which means a loss. An empty
		/// list returns true.
		/// </summary>
		private bool isTrainOrSave(){
			List<PCustomDataType.PKeyValue> keyValue = m_CurSelectTrumpVo.pTrump.trainTmp;
			for (int i = 0; i < keyValue.Count; i++) {
				if (keyValue [i].val < 100) {
					return false;
				}
			}
			return true;
		}

		public override void Update(){
			// Fires at most once per 0.2 seconds of game time. A tick at 5.0 defers the next one
			// until after 5.2.
			if (isAuto&&Time.time > nextAutoTime) {
				autoTrain ();
				nextAutoTime = Time.time + 0.2f;
			}
		}

		private class TrumpTrainAttrItem{
			private GameObject m_gameobj;
			public UILabel m_attrName;
			public UILabel m_addattr;
			public UILabel m_attrtxt;
			public UISlider m_attr;

			/// <summary>
			/// Assigning gameobj also resolves the row's name, change and value labels and its
			/// slider. This is what Init relies on to make each row usable.
			/// </summary>
			public GameObject gameobj {
				get { return m_gameobj; }
				set {
					m_gameobj = value; 
					m_attrName = NGUITools.FindInChild<UILabel>(m_gameobj,"lab_name");
					m_addattr = NGUITools.FindInChild<UILabel>(m_gameobj,"lab_addattr");
					m_attrtxt = NGUITools.FindInChild<UILabel>(m_gameobj,"sli_attr/txt");
					m_attr = NGUITools.FindInChild<UISlider>(m_gameobj,"sli_attr");
				}
			}
		}
	}
}
