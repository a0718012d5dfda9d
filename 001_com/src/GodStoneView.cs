/*
 * Shows the god-stone panel: the player's current stone, a browsable preview of other stones,
 * upgrade progress, and a list of daily activities that feed that progress. Init caches the child
 * widgets once. After that, everything is driven by the ExperienceMode events hooked up in
 * RegisterUpdateHandler. A code-9 update resets both the owned stone (myVo) and the previewed
 * stone (currentVo), then UpdateInfo redraws stars, rewards, attributes and the 3D model for
 * currentVo. The left and right buttons only move currentVo and redraw. Activity rows are rebuilt
 * when the view opens and on code-2 and code-10 events, reusing row objects cloned from a
 * template.
 */
using System;
using System.Collections.Generic;
using com.game.data;
using com.game.Public.Message;
using UnityEngine;
using com.game.module;
using Assets.Scripts.com.game.consts;
using com.game.consts;
using com.game.manager;
using Com.Game.Module.Lottery;
using com.game.module.test;
using com.game.vo;
using com.game.utils;
using Proto;
using XLua;

[XLua.Hotfix(HotfixFlag.Stateless)]
public class GodStoneView:BaseView<GodStoneView>
{
	private UISlider slider;
	private GameObject stars;
	private GameObject property;
	private GameObject items;
	private GameObject activities;
	private GameObject activity;
	private GameObject tips;
	private GameObject model;

	private Button btn_left;
	private Button btn_right;
	private Button btn_upgrade;

	private UILabel lab_fight;
	private UILabel lab_name;

	private SysDailyActivityVo DailyActivityVo;
	/// <summary>
	/// Holds the last code-9 payload; its value is the liveness the player has gathered toward the
	/// next stone.
	/// </summary>
	private LivenessGodStoneMsg_53_4 msg = new LivenessGodStoneMsg_53_4();
	/// <summary>
	/// The stone being previewed; the arrows move it while myVo stays on the owned stone.
	/// </summary>
	private SysGodStoneVo currentVo = new SysGodStoneVo();
	private SysGodStoneVo myVo = new SysGodStoneVo();

	private List<UISprite> starList = new List<UISprite>();
	private List<ItemContainer> itemsList = new List<ItemContainer>();
	private List<GameObject> propertyList = new List<GameObject>();
      
	/// <summary>
	/// Scratch map of the four attributes fed to the fight-point calculation; it is cleared before
	/// each fill.
	/// </summary>
	private Dictionary<PropertyConst, int> attrDic = new Dictionary<PropertyConst, int>();

	private GameObject modelDisplay;
	private string mappingUrl;

	private GameObject guide;

	/// <summary>
	/// Throttle timestamp for reward claim clicks on activity rows.
	/// </summary>
	private float buttonTime;
	/// <summary>
	/// Shared by the row-building loops; showEffect receives its own parameter of the same name, so
	/// each async callback keeps its own row.
	/// </summary>
	private GameObject go;
	private GameObject effectGo;

	public GodStoneView():base(){
	}
	public override ViewLayer layerType {
		get {
			return ViewLayer.NoneLayer;
		}
	}

	public override int panelID {
		get {
			return 323;
		}
	}

	protected override void Init ()
	{
        guide = FindChild("guide");
        guide.SetActive(false);
		model = FindChild ("model");
		slider = FindInChild<UISlider> ("slider");
		btn_left = FindInChild<Button> ("btnLeft");
		btn_left.onClick = LeftOnClick;
		btn_right = FindInChild<Button> ("btnRight");
		btn_right.onClick = RightOnClick;
		btn_upgrade = FindInChild<Button> ("btn");
		tips = btn_upgrade.FindChild ("tips");
		btn_upgrade.onClick = delegate(GameObject o) {
			Singleton<com.game.module.Experience.ExperienceControl>.Instance.UpgradeStone();
		};
		lab_fight = FindInChild<UILabel> ("fight");
		lab_name = FindInChild<UILabel> ("name/name");

		stars = FindChild ("stars");
		property = FindChild ("proterty");
		items = FindChild ("items");
		activities = FindChild ("right/scrollView/grid");
		activity = NGUITools.FindChild (activities, "0");

		starList.Clear ();
		itemsList.Clear ();
		propertyList.Clear ();

		// The child counts here (5 stars, 3 reward slots, 4 attribute rows) are the same fixed
		// bounds every Update method loops over.
		for (int i = 0; i < 5; i++) {
			starList.Add (NGUITools.FindInChild<UISprite> (stars, i+""));
		}

		for (int i = 0; i < 3; i++) {
			itemsList.Add (NGUITools.AddMissingComponent<ItemContainer> (NGUITools.FindChild (items,"grid/"+i)).initContainer ());
		}

		for (int i = 0; i < 4; i++) {
			propertyList.Add (NGUITools.FindChild (property, i+""));
		}
	}


	/// <summary>
	/// Moves the preview one id lower; UpdateInfo hides this button at id 1, so the lookup does not
	/// go below the first stone.
	/// </summary>
	private void LeftOnClick(GameObject go){
		currentVo = BaseDataMgr.instance.GetDataById<SysGodStoneVo>(currentVo.id-1);
		UpdateInfo ();
	}

	private void RightOnClick(GameObject go){
		currentVo = BaseDataMgr.instance.GetDataById<SysGodStoneVo>(currentVo.id+1);
		UpdateInfo ();
	}


	/// <summary>
	/// When previewing a higher stone, fight points use that stone's attributes under the
	/// GodStoneView_100 label; otherwise they use the owned stone's attributes under
	/// GodStoneView_200. Both branches read exactly four attr entries of [type, value].
	/// </summary>
	private void UpdateInfo(){
		if (myVo.id < currentVo.id) {
			attrDic.Clear ();
			for (int i = 0; i < 4; i++) {
				attrDic.Add ((PropertyConst)currentVo.attr [i] [0], (int)currentVo.attr [i] [1]);
			}
			lab_fight.text = LanguageManager.GetWord ("GodStoneView_100") + GoodsConst.CalcFightPoint (attrDic, VoUtils.getAttType ((int)MeVo.instance.job), MeVo.instance.Level);
			lab_name.text = currentVo.name;
		} else {
			attrDic.Clear ();
			for (int i = 0; i < 4; i++) {
				attrDic.Add ((PropertyConst)myVo.attr [i] [0], (int)myVo.attr [i] [1]);
			}
			lab_fight.text = LanguageManager.GetWord ("GodStoneView_200") + GoodsConst.CalcFightPoint (attrDic, VoUtils.getAttType ((int)MeVo.instance.job), MeVo.instance.Level);
			lab_name.text = currentVo.name;
		}
		if (currentVo.id == 1) {
			btn_left.SetActive (false);
		} else {
			btn_left.SetActive (true);
		}

		// The preview may run at most five stones past the owned one and never past id 50; for
		// example, owned id 10 and preview id 15 hide the right arrow.
		if ((int)(currentVo.id-myVo.id) >= 5 || currentVo.id == 50) {
			btn_right.SetActive (false);
		} else {
			btn_right.SetActive (true);
		}

		// All four redraws read currentVo, so it must already hold the new stone.
		UpdateStars();
		UpdateItems();
		UpdateProperty();
		CreatModel();

	}

	private void UpdateStars(){
		for (int i = 0; i < 5; i++) {
			// Star count fills left to right; a stone with star 3 lights sprites 0 to 2 and leaves
			// 3 and 4 unlit.
			if (currentVo.star > i) {
				starList [i].spriteName = "star02";
			} else {
				starList [i].spriteName = "star01";
			}
		}
	}

	private void UpdateItems(){
		for (int i = 0; i < 3; i++) {
			// Only the first three bonus entries can be shown; unused slots are hidden rather than
			// cleared.
			if (i < currentVo.bonus.Length) {
				itemsList [i].SetActive (true);
				itemsList [i].setGoods (currentVo.bonus [i] [0], 0, true, 0);
				itemsList [i].setItemCount (currentVo.bonus [i] [1], true);
				itemsList [i].updateGoodsSprite (true);
			} else {
				itemsList [i].SetActive (false);
			}
		}
	}

	private void UpdateProperty(){
		for (int i = 0; i < 4; i++) {
			// Base values always come from the owned stone. The arrow and "add" label appear only
			// when previewing a higher stone and show the per-attribute difference, e.g. 150
			// previewed minus 120 owned shows 30.
			propertyList [i].FindInChild<UILabel> ("name").text = VoUtils.GetRoleAttr ((int)myVo.attr [i] [0])+"：";
			propertyList [i].FindInChild<UILabel> ("num").text = myVo.attr [i] [1] + "";
			if (myVo.id < currentVo.id) {
				NGUITools.SetActive (propertyList [i].FindInChild<UISprite> ("jiantou"), true);
				NGUITools.SetActive (propertyList [i].FindInChild<UILabel> ("add"), true);
				propertyList [i].FindInChild<UILabel> ("add").text = currentVo.attr [i] [1] - myVo.attr [i] [1] + "";
			} else {
				NGUITools.SetActive (propertyList [i].FindInChild<UISprite> ("jiantou"), false);
				NGUITools.SetActive (propertyList [i].FindInChild<UILabel> ("add"), false);
			}
		}

	}

	/// <summary>
	/// Drops the old model right away so a stale one is not shown while the new bundle loads.
	/// </summary>
	private void CreatModel(){
		if (modelDisplay != null) {
			GameObject.Destroy (modelDisplay);
			modelDisplay = null;
		}

		BatchLoader.LoadUnit ("Effect/UI/" + currentVo.model + ".assetbundle", null,LoadModelCallBack);
	}

	private void LoadModelCallBack(GameObject obj){
		// The load is asynchronous, so the panel may have closed meanwhile; the loaded object is
		// then discarded instead of attached.
		if (IsOpened == false) {
			GameObject.Destroy (obj);
			return;
		}
		// A second load can finish after an earlier one when the arrows are clicked quickly, so
		// any model attached in between is replaced.
		if (modelDisplay != null) {
			GameObject.Destroy (modelDisplay);
		}
		modelDisplay = obj;
		obj.transform.parent = model.transform;
		obj.transform.localPosition = new Vector3 (0, 60f, 0);
		obj.transform.localRotation = Quaternion.Euler (0, 0, 0);
		obj.transform.localScale = new Vector3 (200f, 200f, 200f);
		// Turning off the model's collider keeps it from catching clicks meant for the UI.
		if (obj.GetComponent<BoxCollider> () != null) {
			obj.GetComponent<BoxCollider> ().enabled = false;
		}

		NGUITools.SetLayer (obj, LayerMask.NameToLayer ("Mode"));
	}

	private void UpdateActivities(){
		// Splits activities into those the player's level already allows (vos) and those still
		// locked by level (vos1). Both lists skip entries whose each is 0 or whose function is not
		// open.
		var vos = BaseDataMgr.instance.GetDataListByType<SysDailyActivityVo> ().FindAll (i => { return i.each != 0 && i.level <= MeVo.instance.Level &&  GameConfig.isFuncOpen(i.id);});
		var vos1 = BaseDataMgr.instance.GetDataListByType<SysDailyActivityVo> ().FindAll (i => { return i.each != 0 && i.level > MeVo.instance.Level &&  GameConfig.isFuncOpen(i.id);});
        // Sort puts finished-but-unclaimed activities first and claimed ones last.
        vos.Sort(Sort);
		activity.SetActive (false);
		byte num=0;
		for (int i = 0; i < vos.Count; i++) {
			// Rows are named item0, item1, and so on. They are reused when present and cloned from
			// the hidden template otherwise, so repeated refreshes do not pile up duplicates.
			go= NGUITools.FindChild (activities, "item" + i);
			if (go == null) {
				go=NGUITools.AddChild (activities, activity);
				go.name = "item"+i;
				go.SetActive (true);
			}
			go.SetActive (true);
			int id = vos [i].id;
			// The index is copied to a local so each delegate keeps its own activity id instead of
			// the loop variable.
			go.GetComponent<Button> ().onClick = delegate(GameObject o) {
				Singleton<com.game.module.Experience.ExperienceMode>.Instance.OpenExperieItem(id);
			};
			NGUITools.FindInChild<UILabel>(go,"name").text = vos[i].name;
            NGUITools.FindInChild<UISprite>(go, "reward/uiReward").SetItemIcon(vos[i].max_reward[0]);
            if (com.game.module.Experience.ExperienceMode.CheckIsOver((uint)vos[i].id)) {
				// Counts finished activities, which decides whether the guide marker is shown at
				// the end.
				num+=1;
				NGUITools.FindInChild<UILabel>(go,"num").text="[09C600]"+vos[i].max+"/"+vos[i].max;
				NGUITools.FindInChild<UILabel>(go,"reward").text="[09C600]"+vos[i].max_reward[1];
				// Finished and not yet claimed: the row glows and its click is replaced with a
				// claim request.
				if (Singleton<com.game.module.Experience.ExperienceMode>.Instance.Infos.ContainsKey((uint)vos [i].id)&&Singleton<com.game.module.Experience.ExperienceMode>.Instance.Infos[(uint)vos [i].id].isReward==0) {
					showEffect(go,true);
					go.GetComponent<Button> ().onClick=delegate (GameObject o) {
						// buttonTime is set to now plus 0.5, so another send needs a further 0.5
						// beyond that; claims are at least one second apart.
						if(Time.time - buttonTime > 0.5f){
							buttonTime = Time.time + 0.5f;
						
							Singleton<com.game.module.Experience.ExperienceControl>.Instance.Send_53_6((uint)id);
						}
					};
				} else {
					showEffect(go,false);
				}
			} else if(Singleton<com.game.module.Experience.ExperienceMode>.Instance.Infos.ContainsKey((uint)vos [i].id)){
				showEffect (go, false);
				NGUITools.FindInChild<UILabel>(go,"num").text="[9d7354]"+Singleton<com.game.module.Experience.ExperienceMode>.Instance.Infos[(uint)vos [i].id].value+"/"+vos[i].max;
				NGUITools.FindInChild<UILabel>(go,"reward").text="[9d7354]"+vos[i].max_reward[1];
			}else {
				showEffect (go, false);
				NGUITools.FindInChild<UILabel>(go,"num").text="[9d7354]0/"+vos[i].max;
				NGUITools.FindInChild<UILabel>(go,"reward").text="[9d7354]"+vos[i].max_reward[1];
			}



			NGUITools.FindChild(go,"weikaiqi").SetActive(false);
		}
		for (int i = 0; i < vos1.Count; i++) {
			// Locked rows continue numbering after the unlocked ones so both lists share one
			// naming sequence.
			go= NGUITools.FindChild (activities, "item" + (vos.Count+i));
			if (go == null) {
				go=NGUITools.AddChild (activities, activity);
				go.name = "item"+(vos.Count+i);
				go.SetActive (true);
			}
			go.SetActive (true);
			NGUITools.FindInChild<UILabel>(go,"name").text = vos1[i].name;
			NGUITools.FindInChild<UILabel>(go,"num").text="[9d7354]0/"+vos1[i].max;
			NGUITools.FindInChild<UILabel>(go,"reward").text="[9d7354]"+vos1[i].max_reward[1];
            NGUITools.FindInChild<UISprite>(go, "reward/uiReward").SetItemIcon(vos1[i].max_reward[0]);
            NGUITools.FindChild(go,"weikaiqi").SetActive(true);
		}

        // The guide shows while at least one available activity is still unfinished.
        if(vos.Count > 0 && num != vos.Count) {
            guide.SetActive(true);
        } else {
            guide.SetActive(false);
        }            
	}

	/// <summary>
	/// Loads effect 30076 asynchronously and attaches it to the given row, replacing any copy
	/// already there. It is created even when isShow is false, but then left inactive.
	/// </summary>
	private void showEffect(GameObject go,bool isShow){
		{
			string url = UrlUtils.GetUIEffectUrl ("30076");
			AssetManager.Instance.LoadAsset<GameObject> (url, delegate(GameObject obj1) {
					GameObject g=go;

					// The row may have been destroyed before the asset finished loading.
					if(g==null){
						return;
					}

					if(obj1!=null)
					{
						effectGo= NGUITools.FindChild(g,"30076");
						if (effectGo != null){
							GameObject.Destroy(effectGo);
							effectGo = null;
						}
						effectGo = GameObject.Instantiate(obj1) as GameObject;
						com.game.module.effect.CommonEffectControler.DoGameObject(effectGo, url);

						//层级修改
						switch(LayerMask.LayerToName(g.layer))
						{
						case "NGUI":
							NGUITools.SetLayer(effectGo, LayerMask.NameToLayer("Viewport"));
							break;
						default:
							NGUITools.SetLayer(effectGo,LayerMask.NameToLayer("TopUI"));
							break;
						}
						//设置
						effectGo.SetActive(false);
						effectGo.name = "30076";
						Vector3 scale = effectGo.transform.localScale;
						effectGo.transform.parent =g.transform;
						effectGo.transform.localPosition = Vector3.zero;
						effectGo.transform.localScale = new Vector3(1.41f,1.17f,1);
						effectGo.transform.localEulerAngles = Vector3.zero;
						effectGo.SetActive(isShow);
					}
				}, null, true, true);
		}
	}

	/// <summary>
	/// Code 9 carries the owned stone id and liveness. Both stones reset to it, so any preview in
	/// progress snaps back to the owned stone.
	/// </summary>
	private void UpdateHander(object sender, int code, object param){
		if (code == 9) {
			msg = (LivenessGodStoneMsg_53_4)param;
			currentVo = BaseDataMgr.instance.GetDataById<SysGodStoneVo> ((uint)msg.id);
			myVo=BaseDataMgr.instance.GetDataById<SysGodStoneVo> ((uint)msg.id);
			// Below the top stone, progress is measured against the next stone's liveness cost,
			// e.g. value 30 against 120 fills a quarter and reads "30/120". At 50 the bar is shown
			// full and upgrading is disabled.
			if (msg.id < 50) {
				uint lv=BaseDataMgr.instance.GetDataById<SysGodStoneVo> (myVo.id+1).liveness;
				slider.value = (float)msg.value / lv;
				slider.FindInChild<UILabel> ("num").text = msg.value + "/" + lv;
				if (msg.value >= lv) {
					btn_upgrade.isEnabled = true;
				} else {
					btn_upgrade.isEnabled = false;
				}
				tips.SetActive(Singleton<com.game.module.Experience.ExperienceMode>.Instance.IsShowStoneTips);
			} else {
				btn_upgrade.isEnabled = false;
				slider.FindInChild<UILabel> ("num").text = LanguageManager.GetWord("GodStoneView_300");
				slider.value = 1;
				tips.SetActive (false);
			}
			UpdateInfo ();
		}
	}

	private void UpdateHander2(object sender, int code){
		if (code == 2) {
			UpdateActivities ();
		}
		if (code == 10) {
			// Code 10 refreshes the activity list after a half-second delay instead of at once.
			vp_Timer.In (0.5f, UpdateActivities);
		}
	}

	/// <summary>
	/// Must be paired with CancelUpdateHandler so a closed view stops receiving ExperienceMode
	/// events.
	/// </summary>
	public override void RegisterUpdateHandler() {
		Singleton<com.game.module.Experience.ExperienceMode>.Instance.dataUpdatedWithParam += UpdateHander;
		Singleton<com.game.module.Experience.ExperienceMode>.Instance.dataUpdated += UpdateHander2;
	}

	public override void CancelUpdateHandler() {
		Singleton<com.game.module.Experience.ExperienceMode>.Instance.dataUpdatedWithParam -= UpdateHander;
		Singleton<com.game.module.Experience.ExperienceMode>.Instance.dataUpdated -= UpdateHander2;
	}

	protected override void HandleAfterOpenView ()
	{
		UpdateActivities ();
	}

	private int Sort(SysDailyActivityVo vo,SysDailyActivityVo vo1){
		return Check (vo)-Check (vo1);
	}

	/// <summary>
	/// Biases order by 100 so finished-unclaimed rows rank before and claimed rows after all
	/// unfinished rows; for example, order 3 becomes -97 when claimable or 103 when claimed.
	/// </summary>
	private int Check(SysDailyActivityVo vo){
		if (com.game.module.Experience.ExperienceMode.CheckIsOver ((uint)vo.id)) {
			if (Singleton<com.game.module.Experience.ExperienceMode>.Instance.Infos.ContainsKey ((uint)vo.id)&&Singleton<com.game.module.Experience.ExperienceMode>.Instance.Infos[(uint)vo.id].isReward==1) {
				return  vo.order+100;
			}
			return  vo.order-100;
		}
		return  vo.order;
	}
}
