/**
动作执行器,控制动作播放和动作事件
**/
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using Proto;

using XLua;
/// <summary>
/// Drives a character's Animation component from numeric action states. The static role table built
/// by initActData supplies per-clip events and state checks. SetState records a requested state,
/// PlayAnimation and ReallyPlay pick the clip name with mount, city and suffix variants, and the
/// wing and mount animations follow along.
/// </summary>
[Hotfix(HotfixFlag.Stateless)]
[RequireComponent(typeof(ActionEventController))]
public class ActionMgr : MonoBehaviour
{
    /// <summary>
    /// Shared by every instance and rebuilt by initActData; keyed by role asset id, which
    /// InitAnimation looks up.
    /// </summary>
    static private Dictionary<string,ARole> roleList = new Dictionary<string, ARole>();
	#region 全局动作状态名
	/// <summary>
	/// Maps clip names to state numbers. The city, ride, bike and marry variants map to 0 and 1, so
	/// State still reads as idle or run while those clips play. Also used to go from a state number
	/// back to a clip name in getAnimationLength and HasAnimation.
	/// </summary>
	static private Dictionary<string, int> ClipState = new Dictionary<string, int>() {
		{ "idel"    ,       0},
		{ "run"	    ,       1},
        { "idel_city"    ,     0},
        { "run_city"	    ,   1},
        { "ride_idel"   ,  0},
        { "ride_run"    ,  1},
        { "ride_idel1"   ,  0},
        { "ride_run1"    ,  1},
		{ "roll"    ,       2},
        { "attack1"	,       3},
        { "attack2"	,       4},
        { "attack3"	,       5},
        { "attack4"	,       6},
        { "skill1"	,       7},
        { "skill2"	,       8},
        { "skill3"	,       9},
		{ "skill4"  ,       17},
		{ "die"	    ,       11},
		{ "hit"		,       10},
		{ "hitfly"	,       14},
		{ "victory" ,       18},
		{ "float"	,       19},
		{ "jump"  ,       20},
		{ "arder1"  , 30},
        { "wedding"  , 38},
				{ "rest1",      111},
				{ "rest2" ,     112},
				{ "uishow",     113},
                { "bike_run",      1},
                {"bike_idel"    ,    0},
                {"ride_marryrun"    ,    1},
                {"ride_marry"    ,    0},
        {"show", 100},
        {"sit" , 114}	};
	#endregion

	/// <summary>
	/// Suffix selector for clip names: 0 plays the plain clip, 1 appends "_r", and any other n
	/// appends "_r" plus n, e.g. 2 gives "attack1_r2". NeedActionReplace overrides it.
	/// </summary>
	public int isRAction;
    /// <summary>
    /// When true, every clip is played as its name plus "_2", and InitAnimation only attaches
    /// events to clips carrying "_2".
    /// </summary>
    public bool NeedActionReplace;//是否切换动作
    #region 翅膀
    /// <summary>
    /// 翅膀动作
    /// </summary>
    public Animation WingAnimation;
	/// <summary>
	/// 翅膀资源类型
	/// </summary>
	public int WingRole = 1;
    #endregion

    #region 坐骑
    /// <summary>
    /// 坐骑动作
    /// </summary>
    public Animation MountAnimation;
    /// <summary>
    /// 坐骑资源类型
    /// </summary>
    public int MountType = 0;
    #endregion


    public int _state; //当前动作状态
	public string _curClipName; //当前动作名
	
	/// <summary>
	/// 当前动作名
	/// </summary>
	public string CurClipName { 
		get{ return _curClipName;}
		// Setting the name also sets State. A name found in ClipState gives its number, e.g.
		// "run_city" gives 1; any other name falls back to the requested state _tempState.
		private set{
			_curClipName = value;
			if(!string.IsNullOrEmpty(_curClipName) && ClipState.ContainsKey(_curClipName)){
				State = ClipState[_curClipName];
			}else{
				State = _tempState;
			}
				}
	}
	

	/// <summary>
	/// 当前动作状态
	/// </summary>
	public int State { 
		get{ return _state;}
		private set{ _state = value;}
	}

	/// <summary>
	/// 请求动作状态
    /// value:播放至某位置时触发
	/// </summary>
	public int TempState {get{ return _tempState;}}
	
    
	/// <summary>
	/// Requested state: set by SetState and compared by the state checks, while State follows the
	/// clip actually played.
	/// </summary>
	private int _tempState;
	//角色或怪物数据
	private ARole aRole;
	private ActionEventController acEventController;
	
	/// <summary>
	/// Set in Start. Until then PlayAnimation only records the clip name and SetState defers to
	/// _notStartState.
	/// </summary>
	bool isStart = false;
	/// <summary>
	/// Zero doubles as "nothing pending" here.
	/// </summary>
	private int _notStartState = 0; 

	GameObject cachedObject;

	private new Animation animation {
		get{ return GetComponent<Animation>();}
	}
	
	/// <summary>
	/// Parses the binary action table and replaces the shared role cache; it must run before
	/// InitAnimation can find any role. The stream holds, in order, a count-prefixed list of
	/// callback function names, then the roles, each with its states, each with its timed events
	/// and its state checks. Counts are unsigned 16-bit values.
	/// </summary>
	public static void initActData(byte[] data) {
		MemoryStream ms = new MemoryStream ();
		ms.Write(data,0,data.Length);
		ms.Position = 0;


		ActionDataVo actionDataVo = new ActionDataVo ();
		
		actionDataVo.functionList = new List<string> ();
		actionDataVo.roleList = new Dictionary<string, ARoleVo> ();
		
		ushort i_len = proto_util.readUShort (ms);
		for (int i = 0; i < i_len; i++) {
			string functionName = proto_util.readString (ms);
			actionDataVo.functionList.Add (functionName);
		}
		
		i_len = proto_util.readUShort (ms);
		for (int i = 0; i < i_len; i++) {
			ARoleVo aRoleVo = new ARoleVo ();
			aRoleVo.Astates = new Dictionary<string, AStateVo> ();
			aRoleVo.assetName = proto_util.readString (ms);
			// Dictionary.Add throws on a duplicate asset name, which aborts the parse; the same
			// holds for state names below.
			actionDataVo.roleList.Add (aRoleVo.assetName, aRoleVo);
			
			ushort i_len2 = proto_util.readUShort (ms);
			for (int j = 0; j < i_len2; j++) {
				AStateVo aStateVo = new AStateVo ();
				aStateVo.AEvents = new List<AEventVo> ();
				aStateVo.AEventChanges = new List<AEventStateCheckVo> ();
				
				aStateVo.name = proto_util.readString (ms);
				aRoleVo.Astates.Add (aStateVo.name, aStateVo);
				
				ushort i_len3 = proto_util.readUShort (ms);
				for (int k = 0; k < i_len3; k++) {
					AEventVo aEventVo = new AEventVo ();
					aStateVo.AEvents.Add (aEventVo);
					
					// The stored int is scaled by 0.001 and cut to a byte; the conversion below
					// divides it by 100. A stored 50000 becomes 50 here and 0.5 of the clip length
					// in the end.
					aEventVo.time = (byte)(proto_util.readInt (ms) * 0.001f);
					aEventVo.functionIndex = proto_util.readInt (ms);
					aEventVo.intParameter = proto_util.readInt (ms);
					aEventVo.stringParameter = proto_util.readString (ms);
					// Empty parameters are kept as null.
					if (string.IsNullOrEmpty(aEventVo.stringParameter)) {
						aEventVo.stringParameter = null;
					}
					

					
					// A true flag marks the event as a state check; its functionIndex is then
					// ignored when the event is converted.
					bool stateChange = proto_util.readBool (ms);
					if (stateChange) {
						aEventVo.aEventChange = new AEventStateCheckVo ();
						aEventVo.aEventChange.eqType = (EqualsType)proto_util.readUByte (ms);
						aEventVo.aEventChange.value = proto_util.readInt (ms);
						aEventVo.aEventChange.actionId = proto_util.readString (ms);
					}
				}
				
				
				// These checks run when the state is played or the requested state changes, unlike
				// the timed events above.
				ushort i_len4 = proto_util.readUShort (ms);
				for (int l = 0; l < i_len4; l++) {
					AEventStateCheckVo aEventStateCheckVo = new AEventStateCheckVo ();
					aStateVo.AEventChanges.Add (aEventStateCheckVo);
					
					aEventStateCheckVo.eqType = (EqualsType)proto_util.readUByte (ms);
					aEventStateCheckVo.value = proto_util.readInt (ms);
					aEventStateCheckVo.actionId = proto_util.readString (ms);
				}
			}
		}
		// Reached only after the whole stream has parsed, so an exception while reading leaves the
		// old cache in place.
		roleList.Clear ();
		foreach (string roleKey in actionDataVo.roleList.Keys) {
			ARoleVo aRoleVo = actionDataVo.roleList [roleKey];
			
			ARole aRole = new ARole ();
			aRole.id = roleKey;
			
			foreach (string stateKey in aRoleVo.Astates.Keys) {
				AState aState = new AState ();
				AStateVo aStateVo = aRoleVo.Astates [stateKey];
				aState.name = aStateVo.name;
				
				foreach (AEventVo aEventVo in aStateVo.AEvents) {
					AEvent aEvent = new AEvent ();
					
					aEvent.time = aEventVo.time / 100f;
					// Clamped to 1 so an event never lands past the end of the clip.
					if (aEvent.time > 1) {
						aEvent.time = 1;
					}
					
					aEvent.intParameter = aEventVo.intParameter;
					aEvent.stringParameter = aEventVo.stringParameter;
					
					if (aEventVo.aEventChange != null) {
						// Packs the check as "EnumName,value,actionId", e.g. "Greater,5,run", for
						// CheckStateString, which the clip event calls by name.
						aEvent.stringParameter = aEventVo.aEventChange.eqType + "," + aEventVo.aEventChange.value + "," + aEventVo.aEventChange.actionId;
						aEvent.functionName = "CheckStateString";
					} else {
						// functionIndex indexes the function name table read first.
						aEvent.functionName = actionDataVo.functionList [aEventVo.functionIndex];
					}
					
				
					aState.AEvents.Add (aEvent);
				}
				
				foreach (AEventStateCheckVo aEventStateCheckVo in aStateVo.AEventChanges) {
					aState.AEventChanges.Add (aEventStateCheckVo);
				}
				aRole.Astates.Add (stateKey, aState);
			}
			roleList.Add (roleKey, aRole);
		}
	}

	/// <summary>
	/// Completes the calls made before Start that only recorded their input: a deferred state is
	/// applied first, then any clip name stored by PlayAnimation is played.
	/// </summary>
	void Start () {
        cachedObject = this.gameObject;
		acEventController = GetComponent<ActionEventController>();
		isStart = true;
		
		if(_notStartState != 0){
			SetState(_notStartState);
			_notStartState = 0;
		}
		
		if(CurClipName != null){
			PlayAnimation(CurClipName);
		}

	}

	/**
	 * 初始化动作状态树 
	 * */
	public bool InitAnimation(string id)
	{
		// Returns false for an id that initActData did not load; nothing else is reset in that
		// case.
		if(!roleList.ContainsKey(id)){
			return false;
		}

		aRole = roleList[id];

        // Fetched before ReallyPlay, which calls InitLoopNum on it.
        acEventController = GetComponent<ActionEventController>();
		ReallyPlay("idel");
		_tempState = 0;

		isRAction = 0;

		WingAnimation = null;
        MountAnimation = null;
        MountType = 0;
		WingRole = 1;

		foreach(AnimationState animationState in GetComponent<Animation>()){
			string c = animationState.name;
            
			// Strips the "_r" suffix so that "attack1_r2" shares the events of "attack1".
			if(c.IndexOf("_r") != -1){
				c = c.Substring(0, c.IndexOf("_r"));
			}

            if (NeedActionReplace)
            {
                // The index must be above 0. In replace mode, clips without "_2" get no events.
                int idx = c.IndexOf("_2");
                if (idx > 0)
                {
                    c = c.Substring(0, idx);
                }
                else
                {
                    continue;
                }
            }
            if (!aRole.Astates.ContainsKey(c)){
				continue;
			}
			AState aState = aRole.Astates[c];

			// Clips that already have events are skipped, so a repeated call does not add them
			// twice.
			if(aState != null && animationState.clip.events.Length == 0){
                    foreach (AEvent aEvent in aState.AEvents)
                    {
                        AnimationEvent animationEvent = new AnimationEvent();
					// Event fraction times clip length: a 2-second clip with 0.5 fires at 1
					// second.
					animationEvent.time = animationState.length * aEvent.time;
					animationEvent.functionName = aEvent.functionName;
                        animationEvent.intParameter = aEvent.intParameter;
                        animationEvent.stringParameter = aEvent.stringParameter;
                        animationState.clip.AddEvent(animationEvent);
                    }
			}
        }
		
		return true;
    }
	
	/**
	* 播放动作,检测动作事件及下个动作判断
	* */
	private void PlayAnimation(string clipName)
	{
		// Before Start or InitAnimation, only the name is stored, which also updates State; Start
		// plays it later.
		if(!isStart|| aRole == null || aRole.Astates == null){
			CurClipName = clipName;
			return;
		}
	    
		if(aRole.Astates.ContainsKey(clipName)){
			AState aState = aRole.Astates[clipName];
			
			//检测动作切换事件
			foreach(AEventStateCheckVo aEvent in aState.AEventChanges){
				// The first check that matches the requested state redirects recursively to its
				// actionId. A check pointing at the clip itself stops the scan, and that clip is
				// played.
				if(CheckState_(aEvent)){
		    			if(aEvent.actionId.Equals(clipName)){
		    				break;
		    			}
					PlayAnimation(aEvent.actionId);
					return;
				}
			}
		}
        GetComponent<Animation>().Stop();
        if (WingAnimation != null)
        {
            // "arder1" is replaced by "idel" only when a wing or mount is present, and the change
            // carries through to the body clip.
            if (clipName == "arder1")
            {
                clipName = "idel";
            }
            WingPlay(clipName);
        }
        if (MountAnimation != null)
        {
            if (clipName == "arder1")
            {
                clipName = "idel";
            }
            // The mapped name is also what the body plays below. For example, MountType 1 turns
            // "run" into "ride_run", and MountPlay reduces that back to "run" for the mount.
            if(MountType==1)
            {
                if (clipName.Equals("idel"))
                {
                    clipName = "ride_idel";
                }
                else if (clipName.Equals("run"))
                {
                    clipName = "ride_run";
                }
            }
            else if(MountType == 3)
            {
                if (clipName.Equals("run"))
                {
                    clipName = "bike_run";
                }
                else if (clipName.Equals("idel"))
                {
                    clipName = "bike_idel";
                }
            }
            else if(MountType == 4)     //骑乘情侣坐骑
            {
                if(clipName.Equals("run"))
                {
                    clipName = "ride_marryrun";
                }
                else if(clipName.Equals("idel"))
                {
                    clipName = "ride_marry";
                }
            }
            else
            {
                // Any other mount type uses the ride variants ending in "1".
                if(clipName.Equals("idel"))
                {
                    clipName = "ride_idel1";
                }
                else if(clipName.Equals("run"))
                {
                    clipName = "ride_run1";
                }
            }
            MountPlay(clipName);
        }
        ReallyPlay(clipName);
		
	}
    /**
    * 动作播放
    * */
    private void ReallyPlay(string clipName)
    {
		// City mapping runs before the suffix, so with isRAction 1 an idle in a city plays
		// "idel_city_r".
		if(isCity){
			if(clipName.Equals("idel")){
				clipName = "idel_city";
			}else if(clipName.Equals("run")){
				clipName = "run_city";
			}

		}
        // These suffix rules must match CurrAnimationTime, CurrAnimationLength and
        // getAnimationLength(string), which rebuild the same names.
        if(NeedActionReplace)
        {
            GetComponent<Animation>().Play(clipName + "_2");
        }
        else if (isRAction == 0)
        {
            GetComponent<Animation>().Play(clipName);
        }
        else if (isRAction == 1)
        {
            GetComponent<Animation>().Play(clipName + "_r");
        }
        else
        {
            GetComponent<Animation>().Play(clipName + "_r" + isRAction);
        }

		// Loop counting restarts only when the clip changes; replaying the same clip keeps the
		// count.
		if(CurClipName != clipName){
			acEventController.InitLoopNum();
		}

        // Stored without its suffix.
        CurClipName = clipName;
    }
	/**
	* 坐骑动作播放
	* */
	public void MountPlay(string clipName = null)
	{
		if(MountAnimation == null)
		{
			return ;
		}
		if(clipName == null)
		{
			clipName =  CurClipName;
		}
		// The mount plays only "run" or "idel": every run variant maps to "run" and everything
		// else to "idel".
		string str="idel";
		if(clipName == "run" || clipName == "ride_run" || clipName == "run_city" || clipName == "ride_run1" || clipName == "bike_run" || clipName == "ride_marryrun")
		{
			str = "run";
		}
		MountAnimation.Play(str);
	}
    /**
    * 翅膀播放
    * */
    public void WingPlay(string clipName = null)
    {
        if (WingAnimation == null)
        {
            return;
        }
        if (clipName == null)
        {
            clipName = CurClipName;
        }

        // Death stops the wing and hides its effect; any other clip turns the effect back on.
        if (clipName == "die")
        {
            if (acEventController != null && acEventController.MeControler != null && acEventController.MeControler.Me != null)
            {
                acEventController.MeControler.Me.IsShowWingEffect = false;
            }

            WingAnimation.Stop();
            return;
        }

        if (acEventController != null && acEventController.MeControler != null && acEventController.MeControler.Me != null)
        {
            acEventController.MeControler.Me.IsShowWingEffect = true;
        }

        //站立和行走剩余动作状态应该同步播放
        string str = "idel_0" + WingRole;
        // WingRole selects the clip, e.g. WingRole 1 gives "idel_01" or "run_01". A missing clip
        // leaves the wing as it is.
        if (clipName == "run" || clipName == "run_city" || clipName == "ride_run")
        {
            str = "run_0" + WingRole;
        }
        if (WingAnimation.GetClip(str) != null)
        {
            WingAnimation.Play(str);
        }
    }

    /// <summary>
    /// Resumes the wing and body clips when the object is re-enabled.
    /// </summary>
    private void OnEnable()
    {
        WingPlay();
        if (!string.IsNullOrEmpty(CurClipName))
        {
            ReallyPlay(CurClipName);
        }
    }

    /// <summary>
    /// 动作播放事件中需要检测时使用
    /// </summary>
    /// <param name="st"></param>
    void CheckStateString(string st)
    {
        // Expects "EnumName,value,actionId" as built by initActData; Enum.Parse takes the enum
        // name.
        string[] xs = st.Split(',');
        AEventStateCheckVo aEvent = new AEventStateCheckVo();
        aEvent.eqType = (EqualsType)System.Enum.Parse(typeof(EqualsType), xs[0]);
        aEvent.value = int.Parse(xs[1]);
        aEvent.actionId = xs[2];
        if (CheckState_(aEvent))
        {
            PlayAnimation(aEvent.actionId);
        }
    }
    /// <summary>
    /// Compares the requested state, not State. An eqType outside the four cases gives false.
    /// </summary>
    private bool CheckState_(AEventStateCheckVo ac)
    {
        switch (ac.eqType)
        {
            case EqualsType.Equals:
                {
                    if (_tempState == ac.value)
                    {
                        return true;
                    }
                    break;
                }
            case EqualsType.Less:
                {
                    if (_tempState < ac.value)
                    {
                        return true;
                    }
                    break;
                }
            case EqualsType.Greater:
                {
                    if (_tempState > ac.value)
                    {
                        return true;
                    }
                    break;
                }
            case EqualsType.NotEqual:
                {
                    if (_tempState != ac.value)
                    {
                        return true;
                    }
                    break;
                }

        }
        return false;
    }

    /**
    设置动作状态 
    * */
    public bool SetState(int state_)
	{
		// Before Start the state is stored and true is returned.
		if (!isStart) {//动作数据解析未完成,则在完成之后再播放
			_notStartState = state_;
			return true;
		}
		
		// Repeating the requested state does nothing and returns false.
		if(_tempState == state_){
			return false;
		}
		if (aRole == null || aRole.Astates == null) {
			return false;
		}
        // A destroyed object is rejected; an inactive one accepts only RUN and IDLE.
        if (!cachedObject || (!cachedObject.activeSelf && state_ != ActionState.RUN && state_ != ActionState.IDLE))
            return false;

        _tempState = state_;

		// Only the current clip's checks decide an immediate switch. When none matches, true is
		// still returned, and a CheckStateString event during the clip may switch later.
		if(aRole.Astates.ContainsKey(CurClipName)){
			AState aState = aRole.Astates[CurClipName];

			foreach(AEventStateCheckVo aEvent in aState.AEventChanges){
				if(CheckState_(aEvent)){
					PlayAnimation(aEvent.actionId);
					return true;
				}
			}
		}
        
		return true;
	}

    #region 动作速度设置

    private float _speed = 1;

    /// <summary>
    /// Only the "hit" state gets this speed. _speed is shared with speedAll, so either setter
    /// ignores a value equal to the last one set through the other.
    /// </summary>
    public float speed {
		get{ return _speed;}
        set {
            if (_speed == value)
                return;
            _speed = value;
            foreach (AnimationState animationState in GetComponent<Animation>())
            {
                if (animationState.name == "hit")
                {
                    animationState.speed = value;
                }
            }
        }
    }

    /// <summary>
	/// 指定动作速度
	/// </summary>
	/// <param name="name">动作名</param>
	/// <param name="value">播放速度（1.0为正常速度，数值越大速度越快,负数则反向播放）</param>
	public void SetActionSpeed(string name, float value)
    {
        foreach (AnimationState animationState in GetComponent<Animation>())
        {
            if (animationState.name == name)
            {
                animationState.speed = value;
                break;
            }
        }
    }

	/// <summary>
	/// Applies the value to every state.
	/// </summary>
	public float speedAll {
		set {
			if (_speed == value)
				return;
			_speed = value;
			foreach (AnimationState animationState in GetComponent<Animation>()) {
				animationState.speed = value;
			}
		}
	}
	/// <summary>
	/// 当前动作时间（仅支持动作播放中获取）
	/// </summary>
	/// <returns></returns>
	public float CurrAnimationTime()
    {
        if (!string.IsNullOrEmpty(CurClipName))
        {
            // Rebuilds the played name with the same suffix rules as ReallyPlay.
            if (NeedActionReplace)
            {
                return GetComponent<Animation>()[CurClipName + "_2"].time;
            }
            if (isRAction == 0)
            {
                return GetComponent<Animation>()[CurClipName].time;
            }
            else if (isRAction == 1)
            {
                return GetComponent<Animation>()[CurClipName + "_r"].time;
            }
            else
            {
                return
                GetComponent<Animation>()[CurClipName + "_r" + isRAction].time;
            }
        }
        return 0;
    }

    /// <summary>
    /// 某状态动作长度（以原长度返回）
    /// </summary>
    /// <param name="state">状态</param>
    /// <returns></returns>
    public float getAnimationLength(int state)
    {
        // Several names share a value, e.g. 0 for "idel", "idel_city" and the ride idles, so which
        // clip is measured depends on dictionary order. Unknown states give 1.0, unlike the 0 of
        // the string overload.
        foreach (string key in ClipState.Keys)
        {
            int value = ClipState[key];
            if (value == state)
            {
                return getAnimationLength(key);
            }
        }

        return 1.0f;
    }

    public bool HasAnimation(string clipName)
    {
        foreach (AnimationState animationState in GetComponent<Animation>())
        {
            if (animationState.name == clipName)
            {
                return true;
            }
        }

        return false;
    }

    public bool HasAnimation(int state)
    {
        // Looks at raw state names, so suffixed clips such as "idel_r" are not matched.
        foreach (AnimationState animationState in GetComponent<Animation>())
        {
            if (ClipState.ContainsKey(animationState.name))
            {
                int value = ClipState[animationState.name];
                if (value == state)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// 指定动作长度（此不是归一化长度，以原长度返回）
    /// </summary>
    /// <param name="ClipName">动作名</param>
    /// <returns></returns>
    public float getAnimationLength(string ClipName)
    {
        if (!string.IsNullOrEmpty(ClipName))
        {
            AnimationState anim = null;
            if (NeedActionReplace)
            {
                anim = GetComponent<Animation>()[ClipName + "_2"];
            }
            else if (isRAction == 0)
            {
                anim = GetComponent<Animation>()[ClipName];
            }
            else if (isRAction == 1)
            {
                anim = GetComponent<Animation>()[ClipName + "_r"];
            }
            else
            {
                anim =
                 GetComponent<Animation>()[ClipName + "_r" + isRAction];
            }
            // Returns 0 when the name is empty or the suffixed clip is absent.
            if (anim != null)
            {
                return anim.length;
            }
        }
        return 0;
    }

    /// <summary>
    /// 当前动作完整长度（此不是归一化长度，以原长度返回）
    /// </summary>
    /// <returns></returns>
    public float CurrAnimationLength()
    {
        if (!string.IsNullOrEmpty(CurClipName))
        {
            if (NeedActionReplace)
            {
                return GetComponent<Animation>()[CurClipName + "_2"].length;
            }
            if (isRAction == 0)
            {
                return GetComponent<Animation>()[CurClipName].length;
            }
            else if (isRAction == 1)
            {
                return GetComponent<Animation>()[CurClipName + "_r"].length;
            }
            else
            {
                return
                 GetComponent<Animation>()[CurClipName + "_r" + isRAction]
                    .length;
            }
        }
        return 0;
    }

    /// <summary>
    /// 对象超出视野设置
    /// </summary>
    /// <param name="cullingType"></param>
    public void SetCullingType(AnimationCullingType cullingType)
    {
        GetComponent<Animation>().cullingType = cullingType;
    }
    #endregion

    /// <summary>
    /// 浮空动作
    /// </summary>
    public void SetFloatImmediately()
    {
        // SetState records the requested state, then PlayAnimation starts the clip whether or not
        // SetState accepted it, though the clip's own checks can still redirect.
        SetState(ActionState.FLOAT);
        PlayAnimation(ActionState.NAME_FLOAT);
    }

	/// <summary>
	/// 击飞
	/// </summary>
	public void SetHurtFlyImmediately()
    {
        SetState(ActionState.HITFLY);
        PlayAnimation(ActionState.NAME_HITFLY);
    }

    /// <summary>
    /// 指定动作
    /// </summary>
    public void SetImmediately(string actionName)
    {
        // Names outside ClipState are ignored.
        if (!ClipState.ContainsKey(actionName))
        {
            return;
        }

        SetState(ClipState[actionName]);
        PlayAnimation(actionName);
    }

    bool isCity = false;
    int next_Arder = 1;  
    /// <summary>
    /// 设置外形
    /// </summary>
    /// <param name="roleType"></param>
    public void CheckIsShowCityState(int roleType, int mapType, bool play = true,int force = 0)
    {
        // The city look applies to role types 800, 900, 100 and 101 on map types 1, 8 and 9.
        if ((roleType == 800 || roleType == 900 || roleType == 100 || roleType == 101) &&
        (mapType == 1 ||
        mapType == 8 ||
        mapType == 9))
        {
            isCity = true;
        }
        else
        {
            isCity = false;
        }

		// force 1 or 2 overrides that result; 0 keeps it.
		if(force == 1){
			isCity = true;
		}else if(force == 2){
			isCity = false;
		}

        // Replays idle only while State is IDLE, so the new idle or city variant shows at once.
        if (play && State == ActionState.IDLE)
        {
            PlayAnimation("idel");
        }
    }
	
	

    #region 播放仙女动作
    /// <summary>
    /// 播放仙女动作
    /// </summary>
    void PlayArder()
    {

    }
    #endregion
}
/// <summary>
/// Per-role cache entry built by initActData, with states keyed by name.
/// </summary>
internal class ARole {
	#region 动作列表
		public Dictionary<string,AState> Astates = new Dictionary<string, AState>();
	#endregion
	public string id{get;set;}
}
/// <summary>
/// 形象动作状态
/// </summary>
internal class AState {
	public string name{get;set;} //动作名
	public List<AEvent> AEvents = new List<AEvent>(); //动作事件列表
	/// <summary>
	/// State checks, tested when the state plays or the requested state changes.
	/// </summary>
	public List<AEventStateCheckVo> AEventChanges = new List<AEventStateCheckVo>();
}

internal class AEvent {
	/// <summary>
	/// Fraction of the clip length, from 0 to 1.
	/// </summary>
	public float time{get;set;} //动作时间点
	public string functionName{get;set;} //调用函数名
	public int intParameter{get;set;}		//参数（函数只允许一个参数）
	public string stringParameter{get;set;} //参数（函数只允许一个参数）
}
