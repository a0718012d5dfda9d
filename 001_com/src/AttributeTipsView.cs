/*
 * Shows floating text for increases in the player's combat attributes, and a counting-up animation
 * of the fight point total. Callers can push single entries through ShowAttributeTips. Or they
 * call Start to snapshot the MeVo stats and then UpdateMeAttribute, which diffs the current stats
 * against that snapshot, queues a message for each stat that rose and takes a new snapshot. Update
 * runs the display: it shows at most one queued message every 0.5 seconds in a pooled label,
 * scrolls and fades visible labels, steps the fight point counter, and closes the view once all
 * three are idle. SetEffect loads a UI effect once and parents it under the counter label.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using XLua;
using com.game.module.test;
using com.game.module.effect;
using com.game.manager;
using com.game.vo;
using com.game.utils;
using Assets.Scripts.com.game.consts;

/// <summary>
/// Marks the class for XLua hotfixing in stateless mode.
/// </summary>
[Hotfix(HotfixFlag.Stateless)]
public class AttributeTipsView : BaseView<AttributeTipsView>
{
	public override bool waiting {
		get {
			return false;
		}
	}
	
	public override string url {
		get {
			return "UI/Tips/AttributeTips/AttributeTipsView.assetbundle";
		}
	}
	
	public override ViewLayer layerType {
		get { 
			return ViewLayer.TopUILabyer;
		}
	}

	/// <summary>
	/// Child object "effobj" under the fight point label, found in Init; SetEffect uses it as the
	/// parent of the loaded effect.
	/// </summary>
	private GameObject m_effobj = null;

	/// <summary>
	/// One pending floating message: the label text with its signed value, plus the text and
	/// outline colors chosen by ShowAttributeTips.
	/// </summary>
	class AttributMsg {

		public string msg;
		public Vector2 point;
		public Color color;
		public Color effectColor;
	}
	
	/// <summary>
	/// Non-generic queue of pending AttributMsg items; Update takes them out with an "as" cast.
	/// </summary>
	Queue msgQueue = new Queue();

	/// <summary>
	/// Pool of label objects. The template attLabel is the first entry, an inactive entry counts as
	/// free, and Update clones the template when every entry is in use.
	/// </summary>
	private List<GameObject> msgObjs = new List<GameObject>();

	private GameObject attLabel;

	private UILabel zhanli;
	private UILabel addzhali;

	/// <summary>
	/// Fight point at the last Start or UpdateMeAttribute; the next counter animation starts from
	/// it.
	/// </summary>
	private ulong curMeZhanLi = 0;

	/// <summary>
	/// Total gain being animated; the counter shows it in the "add" label.
	/// </summary>
	private long addZl = 0;

	/// <summary>
	/// Value currently shown by the counter, stepped up each tick until it equals newZl.
	/// </summary>
	private long tempAddZl = 0;

	private long curZl = 0;
	private long newZl = 0;

	/// <summary>
	/// While true, Update keeps the view open and advances or fades the counter.
	/// </summary>
	private bool showZl = false;

	/// <summary>
	/// Snapshot fields filled by setValue; UpdateMeAttribute subtracts them from the current MeVo
	/// values.
	/// </summary>
	private ulong Hp = 0;				//生命

	private uint Att = 0;				//攻击力

	private uint AttMin = 0;				//攻击力

	private uint AttMax = 0;				//攻击力
	
	private uint DefP = 0;			//物理防御
	
	private uint DefM = 0;			//魔法防御
	
	private uint Luck = 0;				//幸运
	
	private uint DefRe = 0;			//抗暴
	
	
	private uint Hit = 0;				//命中
	
	private uint Dodge = 0;			//闪避
	
	private uint Crit = 0;				//暴击
	
	private uint Flex = 0;				//坚韧
	
	private uint Fatal = 0;			//致命一击
	
	private uint DefFatal = 0; //致命免伤
	
	
	private uint HurtReP = 0;			//物理减伤
	
	private uint HurtReM = 0;			//魔法减伤
	
	private uint HurtP = 0;			//物理加伤
	
	private uint HurtM = 0;			//魔法加伤
	
	
	private uint RatioFire = 0;		//火墙几率
	
	private uint RatioThunder = 0;		//雷电几率
	
	private uint RatioIce = 0;		//冰霜几率
	
	private uint HurtFire = 0;			//火墙伤害
	
	private uint HurtThunder = 0;		//雷电伤害
	
	private uint HurtIce = 0;			//冰霜伤害
	
	private uint DefFireWall = 0;		//火墙免伤
	
	private uint DefThunder = 0;		//雷电免伤
	
	private uint DefIceFrost = 0;		//冰霜免伤

	private Vector2 defPoint = new Vector2(0, -100);

	/// <summary>
	/// Prepended to both counter texts; cleared when the view closes.
	/// </summary>
	private string prefix = "";

	public AttributeTipsView()
	{

	}

	/// <summary>
	/// Gates UpdateMeAttribute; Start sets it and Stop clears it.
	/// </summary>
	private bool isStart = true;

	/// <summary>
	/// Earliest time the next queued message may be shown, which spaces messages 0.5 seconds apart.
	/// </summary>
	private float nextTime = 0f;
	/// <summary>
	/// Earliest time of the next counter step, 0.1 seconds apart.
	/// </summary>
	private float nextTime_zl = 0f;

	/// <summary>
	/// Time after which a finished counter begins to fade, set one second after it reaches its
	/// target.
	/// </summary>
	private float overTime = 0f;
	/// <summary>
	/// Number of counter steps taken in the current cycle of nine even steps plus one remainder
	/// step.
	/// </summary>
	private int times = 0;

	/// <summary>
	/// Reused buffer for ConvertToColorStr, emptied at the start of each call.
	/// </summary>
	StringBuilder stb = new StringBuilder();

	/// <summary>
	/// Starts a counter animation from curZl up to newZl. It does nothing when there is no increase
	/// or Init has not yet found the label. Example: cur 100, new 130 gives addZl 30, and the
	/// counter starts at 100. A new call restarts the animation from curZl.
	/// </summary>
	public void ShowZhanLi(ulong curZl, ulong newZl, string prefix="")
	{
		if (curZl == newZl || zhanli == null || curZl > newZl) {
			return;
		}
		this.prefix = prefix;
		// The earlier return guarantees newZl > curZl, so this ulong subtraction cannot wrap.
		this.addZl = (long)(newZl - curZl);
		this.newZl = (long)newZl;
		tempAddZl = (long)(curZl);
		showZl = true;
		NGUITools.SetActive(zhanli, true);
		zhanli.alpha = 1;
		zhanli.transform.localPosition = new Vector3(-20, -90);
		// Re-shows an existing effect instance, or starts loading one on the first call.
		SetEffect(m_effobj);
		if(!IsOpened) OpenView ();
	}

	public void ShowAttributeTips(PropertyConst type, long value)
	{
		ShowAttributeTips (type, value, defPoint);
	}
	
	/// <summary>
	/// Turns a stat gain into a queued message such as the localized label followed by "+15". Types
	/// without a case below are dropped.
	/// </summary>
	public void ShowAttributeTips(PropertyConst type, long value, Vector2 point)
	{
		// Zero and negative values are dropped, so stats that did not change produce no message.
		if (value <= 0) {
			return ;
		}
		string msg = null;
		switch (type) { 
			case PropertyConst.hp:                              //生命
				msg = LanguageManager.GetWord("AttributeTipsView_100");
				break;
			
			case PropertyConst.att_min:                              //攻击力
				msg = LanguageManager.GetWord("Role.Attr32");
				break;
			
			case PropertyConst.att_max:                              //攻击力
				msg = LanguageManager.GetWord("Role.Attr33");
				break;
			
			case PropertyConst.luck:                              //幸运
				msg = LanguageManager.GetWord("Role.Attr7");
				break;
			
			case PropertyConst.def_p:                             //物理防御
				msg = LanguageManager.GetWord("Role.Attr8");
				break;
			
			case PropertyConst.def_m:                             //魔法防御
				msg = LanguageManager.GetWord("Role.Attr9");
				break;
			
			case PropertyConst.def_re:                            //抗暴
				msg = LanguageManager.GetWord("Role.Attr10");
				break;
			
			
			case PropertyConst.hit:                               //命中
				msg = LanguageManager.GetWord("AttributeTipsView_400");
				break;
			
			
			case PropertyConst.dodge:                             //闪避
				msg = LanguageManager.GetWord("AttributeTipsView_500");
				break;
			
			
			case PropertyConst.crit:                              //暴击
				msg = LanguageManager.GetWord("AttributeTipsView_600");
				break;
			
			
			case PropertyConst.flex:                              //坚韧
				msg = LanguageManager.GetWord("AttributeTipsView_700");
				break;
			
			
			case PropertyConst.fatal:                             //致命一击
				msg = LanguageManager.GetWord("PlayerConst_4000");
				break;
			
			
			case PropertyConst.defFatal:                          //致命免伤
				msg = LanguageManager.GetWord("PlayerConst_4100");
				break;
			
			
			case PropertyConst.hurt_re_p:                         //物理减伤
				msg = LanguageManager.GetWord("Role.Attr15");
				break;
			
			case PropertyConst.hurt_re_m:                         //魔法减伤
				msg = LanguageManager.GetWord("Role.Attr16");
				break;

            case PropertyConst.hurt_p:                            //物理加伤
                msg = LanguageManager.GetWord("Role.Attr18");
                break;

            case PropertyConst.hurt_m:                            //魔法加伤
                msg = LanguageManager.GetWord("Role.Attr19");
                break;
			
			
			case PropertyConst.ratio_fire_wall:                   //火墙几率
				msg = LanguageManager.GetWord("Role.Attr24");
				break;
			
			case PropertyConst.ratio_thunder:                     //雷电几率
				msg = LanguageManager.GetWord("Role.Attr25");
				break;
			
			case PropertyConst.ratio_ice_frost:                   //冰霜几率
				msg = LanguageManager.GetWord("Role.Attr26");
				break;
			
			case PropertyConst.hurt_fire_wall:                    //火墙伤害
				msg = LanguageManager.GetWord("Role.Attr27");
				break;
			
			case PropertyConst.hurt_thunder:                      //雷电伤害
				msg = LanguageManager.GetWord("Role.Attr28");
				break;
			
			case PropertyConst.hurt_ice_frost:                    //冰霜伤害
				msg = LanguageManager.GetWord("Role.Attr29");
				break;
			
			case PropertyConst.def_fire_wall:                     //火墙免伤
				msg = LanguageManager.GetWord("Role.Attr49");
				break;
			
			case PropertyConst.def_thunder:                       //雷电免伤
				msg = LanguageManager.GetWord("Role.Attr50");
				break;
			
			case PropertyConst.def_ice_frost:                     //冰霜免伤
				msg = LanguageManager.GetWord("Role.Attr51");
				break;
			
			// Any other property type has no label here and is ignored.
			default:
				return;
		}
		AttributMsg attMsg = new AttributMsg();
		if(value < 0)
		{
			msg += value;
			attMsg.color = Color.red;
			attMsg.effectColor = Color.red;
		}
		else
		{
			// Gains are drawn in light green text (132/255, 1, 0) with a dark green outline.
			msg += "+" + value;
			attMsg.color = new Color(132/255.0f, 1.0f, 0.0f);
			attMsg.effectColor = new Color(11 / 255.0f, 90 / 255.0f, 31 / 255.0f);
		}
		attMsg.msg = msg;
		attMsg.point = point;
		// Only queued here; Update shows it later at the 0.5 second spacing.
		msgQueue.Enqueue(attMsg);
		if(!IsOpened) OpenView ();
	}
	
	/// <summary>
	/// Finds the template label, the counter label and its "add" child that shows the gain. It
	/// hides both labels and makes the template the first pooled object.
	/// </summary>
	protected override void Init()
	{
		this.attLabel = this.FindChild("Label");
		this.zhanli = FindInChild<UILabel>("zhanli");
		this.addzhali = FindInChild<UILabel>("zhanli/add");
		NGUITools.SetActive(zhanli, false);
		m_effobj = NGUITools.FindChild(zhanli.gameObject, "effobj");
		this.attLabel.SetActive(false);
		this.msgObjs.Add(this.attLabel);
	}
	
	/// <summary>
	/// Snapshots all attributes and the fight point, so later UpdateMeAttribute calls report
	/// changes relative to this moment.
	/// </summary>
	public void Start()
	{
		isStart = true;
		setValue();
		curMeZhanLi = MeVo.instance.FightPoint;
	}
	
	public void Stop()
	{
		isStart = false;
	}
	
	private void setValue()
	{
		//---------- 初始化战斗属性
		Hp = MeVo.instance.Hp;
		Att = MeVo.instance.Att;
		AttMin = MeVo.instance.AttMin;
		AttMax = MeVo.instance.AttMax;
		Luck = MeVo.instance.Luck;
		DefP = MeVo.instance.DefP;
		DefM = MeVo.instance.DefM;
		DefRe = MeVo.instance.DefRe;
		Hit = MeVo.instance.Hit;
		Dodge = MeVo.instance.Dodge;
		Crit = MeVo.instance.Crit;
		Flex = MeVo.instance.Flex;
		Fatal = MeVo.instance.Fatal;
		HurtReP = MeVo.instance.HurtReP;
		HurtReM = MeVo.instance.HurtReM;
		HurtP = MeVo.instance.HurtP;
		HurtM = MeVo.instance.HurtM;
		RatioFire = MeVo.instance.RatioFireWall;
		RatioThunder = MeVo.instance.RatioThunder;
		RatioIce = MeVo.instance.RatioIceFrost;
		HurtFire = MeVo.instance.HurtFireWall;
		HurtThunder = MeVo.instance.HurtThunder;
		HurtIce = MeVo.instance.HurtIceFrost;
		DefFireWall = MeVo.instance.DefFireWall;
		DefThunder = MeVo.instance.DefThunder;
		DefIceFrost = MeVo.instance.DefIceFrost;
		DefFatal = MeVo.instance.DefFatal;
	}

	/// <summary>
	/// Queues one message for each stat that rose since the last snapshot. Example: Hit was 50 and
	/// is now 65, so "+15" is queued.
	/// </summary>
	public void UpdateMeAttribute()
	{
		if (!isStart) {
			return;
		}
		// Runs before curMeZhanLi is overwritten, so the counter animates from the old total to
		// the new one.
		ShowZhanLi (curMeZhanLi, MeVo.instance.FightPoint);
		curMeZhanLi = MeVo.instance.FightPoint;
		
		// The ulong difference wraps when Hp drops, and the cast to long turns it back into a
		// negative number, which ShowAttributeTips then drops.
		ShowAttributeTips(PropertyConst.hp, (long)(MeVo.instance.Hp - Hp));
		ShowAttributeTips(PropertyConst.att_min, (long)MeVo.instance.AttMin - AttMin);
		ShowAttributeTips(PropertyConst.att_max, (long)MeVo.instance.AttMax - AttMax);
		ShowAttributeTips(PropertyConst.luck, (long)MeVo.instance.Luck - Luck);
		ShowAttributeTips(PropertyConst.def_p, (long)MeVo.instance.DefP - DefP);
		ShowAttributeTips(PropertyConst.def_m, (long)MeVo.instance.DefM - DefM);
		ShowAttributeTips(PropertyConst.def_re, (long)MeVo.instance.DefRe - DefRe);
		ShowAttributeTips(PropertyConst.hit, (long)MeVo.instance.Hit - Hit);
		ShowAttributeTips(PropertyConst.dodge, (long)MeVo.instance.Dodge - Dodge);
		ShowAttributeTips(PropertyConst.crit, (long)MeVo.instance.Crit - Crit);
		ShowAttributeTips(PropertyConst.flex, (long)MeVo.instance.Flex - Flex);
		ShowAttributeTips(PropertyConst.fatal, (long)MeVo.instance.Fatal - Fatal);
		ShowAttributeTips(PropertyConst.defFatal, (long)MeVo.instance.DefFatal - DefFatal);
		ShowAttributeTips(PropertyConst.hurt_re_p, (long)MeVo.instance.HurtReP - HurtReP);
		ShowAttributeTips(PropertyConst.hurt_re_m, (long)MeVo.instance.HurtReM - HurtReM);
		// Only the damage bonus matching the attack type is reported: physical for AttType.phy,
		// magic otherwise.
		if (MeVo.instance.AttType == AttType.phy) {
			ShowAttributeTips(PropertyConst.hurt_p, (long)MeVo.instance.HurtP - HurtP);
		} else {
			ShowAttributeTips(PropertyConst.hurt_m, (long)MeVo.instance.HurtM - HurtM);
		}
		ShowAttributeTips(PropertyConst.ratio_fire_wall, (long)MeVo.instance.RatioFireWall - RatioFire);
		ShowAttributeTips(PropertyConst.ratio_thunder, (long)MeVo.instance.RatioThunder - RatioThunder);
		ShowAttributeTips(PropertyConst.ratio_ice_frost, (long)MeVo.instance.RatioIceFrost - RatioIce);
		ShowAttributeTips(PropertyConst.hurt_fire_wall, (long)MeVo.instance.HurtFireWall - HurtFire);
		ShowAttributeTips(PropertyConst.hurt_thunder, (long)MeVo.instance.HurtThunder - HurtThunder);
		ShowAttributeTips(PropertyConst.hurt_ice_frost, (long)MeVo.instance.HurtIceFrost - HurtIce);
		ShowAttributeTips(PropertyConst.def_fire_wall, (long)MeVo.instance.DefFireWall - DefFireWall);
		ShowAttributeTips(PropertyConst.def_thunder, (long)MeVo.instance.DefThunder - DefThunder);
		ShowAttributeTips(PropertyConst.def_ice_frost, (long)MeVo.instance.DefIceFrost - DefIceFrost);
		// Re-snapshot so the next call reports only later changes.
		setValue();
	}
	
	public override void Update()
	{
		// The view can close this frame only if nothing is queued; the later checks can still
		// clear this flag.
		bool closable = msgQueue.Count == 0;
		// Shows at most one queued message every 0.5 seconds.
		if(msgQueue.Count > 0 && Time.time >= this.nextTime)
		{
			closable = false;
			this.nextTime = Time.time + 0.5f;
			AttributMsg atts = msgQueue.Dequeue() as AttributMsg;
			GameObject freeObj = null;
			// Reuses the first label that has faded out, otherwise clones the template, so the
			// pool grows to the peak number of labels visible at once.
			for(int i=0; i<msgObjs.Count; i++)
			{
				GameObject obj = msgObjs[i];
				if(!obj.activeSelf)
				{
					freeObj = obj;
					break;
				}
			}
			if (freeObj == null) {
				freeObj = NGUITools.AddChild(this.gameObject, this.attLabel);
				msgObjs.Add(freeObj);
			}
			UILabel msgLabel = freeObj.GetComponent<UILabel>();
			msgLabel.alpha = 1.0f;
			msgLabel.text = atts.msg;
			msgLabel.color = atts.color;
			msgLabel.effectColor = atts.effectColor;
			freeObj.transform.localPosition = new Vector3(-60, 0);
			freeObj.SetActive(true);
		}

		// Every frame, each visible label moves up 10 units and loses 0.1 alpha, so it hides after
		// roughly ten frames.
		foreach (GameObject msgObj in msgObjs) {
			if(msgObj.activeSelf)
			{
				closable = false;
				Vector3 position = msgObj.transform.localPosition;
				position.y += 10;
				msgObj.transform.localPosition = position;
				UILabel timer = msgObj.GetComponent<UILabel>();
				// The compound assignment writes the reduced alpha back to the label and also
				// yields it for the check.
				float alpha = timer.alpha -= 0.1f;
				if(alpha <= 0.0F)
				{
					msgObj.SetActive(false);
				}
			}
		}

		if (showZl) {
			closable = false;
			// The counter has reached its target. After overTime it fades by 0.1 alpha per frame,
			// then it is hidden and showZl ends.
			if (tempAddZl == System.Math.Abs(newZl)) {
				times = 0;
				if (Time.time >= overTime) {
					float alpha = zhanli.alpha -= 0.1f;
					if (alpha <= 0.0F)
					{
						showZl = false;
						NGUITools.SetActive(zhanli, false);
					}
				}
			} else {
				// Steps every 0.1 seconds. Gains under 9 count up by 1 per step. Larger gains take
				// nine steps of addZl/9 and then one step of the remainder. Example: a gain of 30
				// takes nine steps of 3 (100 to 127), then one of 3, reaching 130.
				if (Time.time >= nextTime_zl) {
					nextTime_zl = Time.time + 0.1f;
					string add = "+";
					uint everyTimeNum = (uint)addZl / 9;
					uint everyTimeLastNum = (uint)addZl % 9;
					
					times++;
					if (addZl < 9) {
						tempAddZl += 1;
					} else if (times <= 9) {
						tempAddZl += everyTimeNum;
					} else {
						times = 0;
						tempAddZl += everyTimeLastNum;
					}
					
					// Both texts go through ConvertToColorStr with the "z_" prefix on every
					// character.
					addzhali.text = (string)ConvertToColorStr(prefix + add + addZl, "z_");
					zhanli.text = (string)ConvertToColorStr(prefix + tempAddZl, "z_");
					// On reaching the target, hold the full total for one second before fading.
					if (System.Math.Abs(newZl) == tempAddZl) {
						overTime = Time.time + 1.0f;
						times = 0;
					}
				}
			}
		}

		// Closes only when no message is queued, no label is visible and no counter is running.
		if (closable){
			prefix = string.Empty;
            
			CloseView();
		}
		
	}
	
	/// <summary>
	/// Puts colorPrefix before every character of val except spaces, which are left out. Example:
	/// "+27" with "z_" gives "z_+z_2z_7".
	/// </summary>
	private StringPlus ConvertToColorStr(string val, string colorPrefix)
	{
		stb.Remove(0, stb.Length);
		for (int i=0; i<val.Length; i++) {
			char ele = val[i];
			if (!ele.Equals(' ')) { //空格不加前缀
				stb.Append(colorPrefix);
				stb.Append(ele);
			}
		}
		return (StringPlus)stb.ToString();
	}

	/// <summary>
	/// Clears the pool and the queue of pending messages.
	/// </summary>
	public override void Destroy ()
	{
		msgObjs.Clear ();
		msgQueue.Clear ();
	}

	/// <summary>
	/// The instantiated effect; it stays alive between calls so that later calls can just
	/// reactivate it.
	/// </summary>
	GameObject m_effectObj = null;
	
	/// <summary>
	/// Set once a load has started, so the effect is requested only once. It is cleared if the view
	/// has closed by the time the load finishes.
	/// </summary>
	bool isEffect = false;
	/// <summary>
	/// Loads the UI effect resolved by UrlUtils and mounts it under effobj, keeping its own scale.
	/// </summary>
	public void SetEffect(GameObject effobj)
	{
		if (m_effectObj)
		{
			m_effectObj.SetActive(true);
		}

		if (isEffect) {
			return;
		}
		isEffect = true;
		string url = "20002";
		url = UrlUtils.GetUIEffectUrl(url);

		AssetManager.Instance.LoadAsset<GameObject>(url, (GameObject obj1) => {
			
			// The view closed before the load finished, so the flag is cleared and the next call
			// loads again.
			if (this.IsOpened == false) {
				isEffect = false;
				return;
			}
			
			if (obj1 != null)
			{
				// Destroys any earlier instance so only one effect stays under the label.
				if (m_effectObj)
				{
					GameObject.Destroy(m_effectObj);
					m_effectObj = null;
				}
				
				m_effectObj = (GameObject)GameObject.Instantiate(obj1);
				
				CommonEffectControler.DoGameObject(m_effectObj, url);
				
				// Kept inactive while it is reparented and reset, then activated, renamed and
				// moved to the TopUI layer.
				m_effectObj.SetActive(false);
				
				Vector3 scale = m_effectObj.transform.localScale;
				m_effectObj.transform.parent = effobj.transform;
				m_effectObj.transform.localPosition = Vector3.zero;
				m_effectObj.transform.localScale = scale;
				m_effectObj.transform.localEulerAngles = Vector3.zero;
				
				m_effectObj.SetActive(true);
				
				m_effectObj.name = "r_effect";
				
				NGUITools.SetLayer(m_effectObj, LayerMask.NameToLayer("TopUI"));
			}
		}, null, true, true, false);
	}
}
