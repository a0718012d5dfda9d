/*
 * Drives an NGUI health bar that drains in steps: SetValue queues each new reading as a value pair
 * plus name, percent and level texts, and picks the foreground and background sprites from the
 * remaining bar count. Update calls ForceUpdate while mIsDirty is set, and each call pops at most
 * one queued reading through GetValue, redraws the foreground at the new value and shows the thumb
 * sprite at the old value as a fading trail. When the thumb's TweenAlpha finishes,
 * ChangeThumbCallBack hides it and re-arms mIsDirty if readings remain. A separate shield slider
 * found in Awake is set directly, without queueing.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Simple progress bar. Expected hierarchy is the following:
/// BG Sprite [UIProgressBar]
///    - FG Sprite - the foreground sprite must be a child of the background.
///    - Thumb (optional) - must be a child of the foreground sprite.
/// </summary>

[AddComponentMenu("NGUI/Interaction/NGUI Blood Bar")]
[ExecuteInEditMode]
public class UIBloodBarNew : UIWidgetContainer
{
    public UILabel nameLabel;
    public UILabel percentLabel;
    public UILabel CountLabel;
    public UILabel LvlLabel;

	/// <summary>
	/// Set only while onChange handlers run, so a handler can tell which bar raised the change; it
	/// is null at all other times.
	/// </summary>
	public static UIBloodBarNew current;

	/// <summary>
	/// Copies the labels, the three sprites and the queue and step settings from the given
	/// UIBloodBar's fields of the same name; mSprite is taken from mFG only in Start, so a later
	/// call does not change it.
	/// </summary>
	public void init (UIBloodBar paret)
	{
        nameLabel = paret.nameLabel;
        percentLabel = paret.percentLabel;
        CountLabel = paret.CountLabel;
        LvlLabel = paret.LvlLabel;
		
        thumb = paret.thumb;
		mBG = paret.mBG;
		mFG = paret.mFG;

        MaxQueueLength = paret.MaxQueueLength;
        numberOfSteps = paret.numberOfSteps;
	}

	public enum FillDirection
	{
		LeftToRight,
		RightToLeft,
		BottomToTop,
		TopToBottom,
	}

	public delegate void OnDragFinished ();

	public OnDragFinished onDragFinished;

	// Slider's transform. Should not be the same object as the background.
	public UISprite thumb;

	// Background object
	public UISprite mBG;
    // Foreground object
	public UISprite mFG;
    // Numer of change happen
    public int numberOfSteps;

	float mEndAlpha = 0.3f;
	float mDuration = 0.25f;
	
	/// <summary>
	/// Target alpha of the thumb fade started in ForceUpdate; the setter clamps it to 0-1.
	/// </summary>
	public float endAlpha
    {
        get
        {
            return mEndAlpha;
        }
        set
        {
            float max = Mathf.Clamp01(value);
            mEndAlpha = max;
        }
    }

    /// <summary>
    /// Length of that fade, also clamped to 0-1 on set, so 2 becomes 1.
    /// </summary>
    public float duration
    {
        get
        {
            return mDuration;
        }
        set
        {
            float max = Mathf.Clamp01(value);
            mDuration = max;
        }
    }

    /// <summary>
    /// When false, Start adds no TweenAlpha and ForceUpdate never draws or shows the thumb, so each
    /// reading jumps straight to its new value.
    /// </summary>
    public bool ShowTweenAlpha = true;
    // Max Queue difference
    public int MaxQueueLength = 1;


    /// <summary>
    /// Number of distinct bar sprites cycled through as leftCount drops; see SetValue.
    /// </summary>
    public int hpPicCount = 6;

    /// <summary>
    /// Found by child path in Awake; SetShieldBarValue does nothing while shieldBar is null.
    /// </summary>
    private UISlider shieldBar;
    private GameObject flashShieldBar;

    /// <summary>
    /// Shows the shield slider only when MaxShielDef is positive and sets it to the ratio, e.g. 30
    /// of 120 gives 0.25; the zero check keeps the division from running with a zero divisor. The
    /// flash child is hidden first and shown again only when the shield is at 0.
    /// </summary>
    public void SetShieldBarValue(int CurShielDef, int MaxShielDef)
    {
        if (shieldBar == null)
            return;

        flashShieldBar.SetActive(false);

        shieldBar.gameObject.SetActive(MaxShielDef > 0);

        if (MaxShielDef == 0)
            return;

        shieldBar.value = (float)CurShielDef / MaxShielDef;

        flashShieldBar.SetActive(CurShielDef == 0);
    }

    /// <summary>
    /// Queues one reading instead of drawing it; Update then drains the queue one reading per frame
    /// through ForceUpdate. currentValue is the new fill and lastValue the previous one, which the
    /// thumb keeps showing while it fades.
    /// </summary>
    public void SetValue(string name, string percent, float currentValue, float lastValue, int leftCount, int lvl, int CurShielDef, int MaxShielDef)
    {
        SetShieldBarValue(CurShielDef, MaxShielDef);

        // valueList holds two floats per reading and strList three strings, so both drop their
        // oldest reading together. size counts floats, so with MaxQueueLength 1 any pending
        // reading is dropped and at most one waits.
        int tempSize = valueList.size;
        bool isHp = false;
        if (tempSize >= MaxQueueLength)
        {
            valueList.RemoveAt(0);
            valueList.RemoveAt(0);

            strList.RemoveAt(0);
            strList.RemoveAt(0);
            strList.RemoveAt(0);
        }
        //回血
        if (currentValue > lastValue)
        {
            // A rise discards every queued drain, so the heal is drawn at once by the ForceUpdate
            // call below instead of after older damage.
            valueList.Clear();
            strList.Clear();
            isHp = true;
        }
        valueList.Add(currentValue);
        valueList.Add(lastValue);

        strList.Add(name);
        strList.Add(percent);
        strList.Add("Lv " + lvl);
        CountLabel.text = "x" + leftCount;


        // Picks sprites hp1..hpN from leftCount modulo hpPicCount, with index 2 mapped to hp8, and
        // the background shows the bar underneath. With hpPicCount 6: leftCount 3 gives hp4 over
        // hp3, leftCount 7 gives remainder 1, so hp8 over hp7, and leftCount 6 gives hp1 over hp6.
        var remain = leftCount % hpPicCount;
        var back = remain - 1;
        if (back < 1 && leftCount > 1)
            back += hpPicCount;

        foregroundWidget.spriteName = (remain + 1 == 2) ? "hp8" : ("hp" + (remain + 1));
        backgroundWidget.spriteName = (back + 1 == 2) ? "hp8" : ("hp" + (back + 1));
        // With one bar left nothing sits behind the foreground, so the background is hidden.
        backgroundWidget.enabled = leftCount > 1;

        // Marks the queue for Update to drain on the next frame.
        if (!mIsDirty)
            mIsDirty = true;

        //回血的时候，更新进度条后立即更新ui,不等Update。
        if (isHp)
        {
            ForceUpdate();
        }
    }

    /// <summary>
    /// Readings waiting to be drawn, oldest first: valueList as (current, last) pairs and strList
    /// as (name, percent, level) triples; SetValue, GetValue and Clear keep both in step.
    /// </summary>
    private BetterList<float> valueList = new BetterList<float>();
    private BetterList<string> strList = new BetterList<string>();

    //按照间隔数量更新slider.

    private void GetValue()
    {
        // Pops the oldest reading into value, lastValue and the labels; callers must ensure a full
        // reading is queued, as ForceUpdate does with its size check. Clearing mIsDirty here lets
        // ForceUpdate decide afterwards whether more remain.
        mIsDirty = false;
        lastValue = valueList[1];
        value = valueList[0];
        valueList.RemoveAt(0);
        valueList.RemoveAt(0);

        // nameLabel may be left unassigned; the percent and level labels are dereferenced without
        // a check.
        if (nameLabel != null)
            nameLabel.text = strList[0];
        percentLabel.text = strList[1];
        LvlLabel.text = strList[2];
        strList.RemoveAt(0);
        strList.RemoveAt(0);
        strList.RemoveAt(0);
    }

    /// <summary>
    /// Previous fill of the reading being drawn, shown by the thumb.
    /// </summary>
    float mLastValue;

    /// <summary>
    /// Value of the progress bar. Should be in 0-1 range.
    /// </summary>

    [HideInInspector][SerializeField] protected float mValue = 1f;

    public float lastValue
    {
        get
        {
            return mLastValue;
        }
        set
        {
            float max = Mathf.Clamp01(value);
            {
                mLastValue = max;
            }
        }
    }

    /// <summary>
    /// The getter snaps to evenly spaced steps when numberOfSteps is above 1, e.g. 5 steps and
    /// mValue 0.3 give round(1.2)/4 = 0.25. The setter clamps to 0-1 and fires onChange only when
    /// the stored value actually changes.
    /// </summary>
    public float value
    {
        get
        {
            if (numberOfSteps > 1)
            {
                return Mathf.Round(mValue * (numberOfSteps - 1)) / (numberOfSteps - 1);
            }
            return mValue;
        }
        set
        {
            float max = Mathf.Clamp01(value);
            if (mValue != max)
            {
                mValue = max;

                if (EventDelegate.IsValid(onChange))
                {
                    current = this;
                    EventDelegate.Execute(onChange);
                    current = null;
                }
            }
        }
    }
    /// <summary>
    /// Updated alpha intensity of the progress bar. 0-1 range.
    /// </summary>

    public float alpha
    {
        // Reads the foreground alpha, falling back to the background and then to 1 when neither
        // sprite exists.
        get
        {
            if (mFG != null)
            {
                return mFG.alpha;
            }
            else if (mBG != null)
            {
                return mBG.alpha;
            }
            else
            {
                return 1.0f;
            }
        }
        // Applies the alpha to the foreground, background and thumb, and turns off the collider of
        // any of them whose alpha is at or below 0.001.
        set
        {
            if (mFG != null)
            {
                mFG.alpha = value;

                if (mFG.GetComponent<Collider>() != null)
                {
                    mFG.GetComponent<Collider>().enabled = mFG.alpha > 0.001f;
                }
                
            }
            if (mBG != null)
            {
                mBG.alpha = value;

                if (mBG.GetComponent<Collider>() != null)
                {
                    mBG.GetComponent<Collider>().enabled = mBG.alpha > 0.001f;
                }
            }
            if (thumb != null)
            {
                UIWidget widget = thumb.GetComponent<UIWidget>();
                if (widget != null)
                {
                    widget.alpha = value;

                    if (widget.GetComponent<Collider>() != null)
                    {
                        widget.GetComponent<Collider>().enabled = widget.alpha > 0.001f;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Direction the default background should fill up.
    /// </summary>
    [HideInInspector]
    [SerializeField] protected FillDirection mFill = FillDirection.LeftToRight;

    // Cached value used in Editor to see if something has changed
    protected bool mIsDirty = false;

    // Cached value used to see if we don't need to bother updating others
    protected Camera mCam;
    protected Transform mTrans;

    /// <summary>
    /// Used to store info about the other foreground sprite in sliced progress bars.
    /// </summary>

    protected UISprite mSprite;

    protected float mOffset = 0f;

    /// <summary>
    /// Left-to-right and right-to-left count as horizontal; the other two directions are vertical.
    /// </summary>
    protected bool isHorizontal { get { return mFill == FillDirection.LeftToRight || mFill == FillDirection.RightToLeft; } }

    /// <summary>
    /// Determines whether the progress bar fills in the inverted direction.
    /// </summary>

    protected bool isInverted { get { return mFill == FillDirection.RightToLeft || mFill == FillDirection.TopToBottom; } }

    /// <summary>
    /// Cache the transform.
    /// </summary>
	public Transform cachedTransform { get { if (mTrans == null) mTrans = transform; return mTrans; } }

    /// <summary>
    /// Cache the camera.
    /// </summary>
    public Camera cachedCamera { get { if (mCam == null) mCam = NGUITools.FindCameraForLayer(gameObject.layer); return mCam; } }
    /// <summary>
    /// Get the cached foreground widget.
    /// </summary>
    public UISprite foregroundWidget
    {
        get
        {
            return mFG;
        }
        // Replacing the sprite marks the bar dirty, but ForceUpdate redraws only if a reading is
        // queued.
        set
        {
            if (mFG != value)
            {
                mFG = value;
                mIsDirty = true;
            }
        }
    }

    /// <summary>
    /// Get the cached background widget.
    /// </summary>

    public UISprite backgroundWidget
    {
        get
        {
            return mBG;
        }
        set
        {
            if (mBG != value)
            {
                mBG = value;
                mIsDirty = true;
            }
        }
    }

    /// <summary>
    /// Direction the progress bar is supposed to fill towards.
    /// </summary>

    public FillDirection fillDirection { get { return mFill; } set { if (mFill != value) { mFill = value; mIsDirty = true; if (!Application.isPlaying) ForceUpdate(); } } }

	/// <summary>
	/// Register an EventDelegate that will be called when the bar's value changes.
	/// </summary>

	public List<EventDelegate> onChange = new List<EventDelegate>();

	/// <summary>
	/// Upgrade from the legacy system.
	/// </summary>

	protected virtual void Upgrade()
	{
	}
    /// <summary>
    /// Ensure we have a widget to work with.
    /// </summary>
    void Awake()
    {
        // Looks up the shield slider and its flash child by path; if sld_hp2 is absent, Find
        // returns null and GetComponent throws, so the prefab needs that child.
        shieldBar = gameObject.transform.Find("sld_hp2").GetComponent<UISlider>();
        flashShieldBar = gameObject.transform.Find("sld_hp2/flash").gameObject;
    }
	/// <summary>
	/// Start expects thumb to be assigned, since it adds the TweenAlpha to it and hides it. In play
	/// mode a bar without a foreground sprite disables itself; otherwise onChange fires once with
	/// the initial value. The final ForceUpdate draws a reading queued before Start.
	/// </summary>
	protected void Start ()
	{
		Upgrade();

        if (ShowTweenAlpha)
        {
            tween = NGUITools.AddMissingComponent<TweenAlpha>(thumb.gameObject);
            // ChangeThumbCallBack runs each time the fade finishes and is what hides the thumb
            // again.
            tween.onFinished.Add(new EventDelegate(ChangeThumbCallBack));
        }

        mSprite = mFG;
		thumb.gameObject.SetActive(false);
        if (Application.isPlaying)
        {
            if (mFG == null)
            {
                enabled = false;
                return;
            }
            else
            {
                if (mBG != null) mBG.autoResizeBoxCollider = true;
                OnStart();
                if (onChange != null)
                {
                    current = this;
                    EventDelegate.Execute(onChange);
                    current = null;
                }
            }
        }
        ForceUpdate();
	}

	/// <summary>
	/// Override to use.
	/// </summary>

	protected virtual void OnStart() { }

	/// <summary>
	/// Drains one queued reading per frame while dirty.
	/// </summary>
	protected void Update ()
	{
        if (mIsDirty) ForceUpdate();
		
	}
    private TweenAlpha tween;
    private static readonly Color BossHpColor0 = new Color(100f / 255f, 100f / 255f, 100f / 255f);
    private static readonly Color BossHpColor1 = new Color(52f / 255f, 218f / 255f, 30f / 255f);
    private static readonly Color BossHpColor2 = new Color(52f / 255f, 30f / 255f, 218f / 255f);
    private static readonly Color BossHpColor3 = new Color(192f / 255f, 30f / 255f, 218f / 255f);
    private static readonly Color BossHpColor4 = new Color(216f/255f, 100f/255f, 25f/255f);
    private static readonly Color BossHpColor5 = new Color(141f/255f, 28f/255f, 28f/255f);
	/// <summary>
	/// Force an update of the bar's graphics.
	/// </summary>

	public virtual void ForceUpdate()
	{
        // With an empty queue there is no reading to pop, so the bar is left as drawn.
        if (valueList.size == 0)
            return;
        GetValue();
		// Drawing happens only when the thumb and at least one sprite exist; otherwise the reading
		// is consumed with only value and the labels updated, and mIsDirty stays cleared.
		if (thumb != null && (mFG != null || mBG != null))
		{
            var bounds = (mFG != null) ? mFG.worldCorners : mBG.worldCorners;

            if (isHorizontal)
            {
                Vector3 a = Vector3.Lerp(bounds[0], bounds[1], 0.5f);
                Vector3 b = Vector3.Lerp(bounds[2], bounds[3], 0.5f);
            }
            else
            {
                Vector3 a1 = Vector3.Lerp(bounds[0], bounds[3], 0.5f);
                Vector3 b1 = Vector3.Lerp(bounds[1], bounds[2], 0.5f);
            }

            // The foreground jumps to the new value while the thumb is drawn at the old one, so
            // the gap between them shows the amount just lost.
            ChangeForeground(value);
            if (ShowTweenAlpha)
            {
                SetThumbDrawRegion(lastValue);
                // The fade starts only for a drop of more than 0.0001 and only while the thumb is
                // hidden, so a fade in progress is not restarted; it begins at 0.3 and tweens
                // toward endAlpha over duration.
                if (lastValue - mValue > 0.0001f && !thumb.gameObject.activeInHierarchy)
                {
	                thumb.gameObject.SetActive(true);
	                thumb.gameObject.GetComponent<TweenAlpha>().value = 0.3f;
	                TweenAlpha.Begin(thumb.gameObject, duration, endAlpha).method = UITweener.Method.BounceIn;
                }
            }
            //数据不为空的时候，继续froceUpdate
            if (valueList.size != 0)
            {
                mIsDirty = true;
            }
            else
            {
                mIsDirty = false;
            }
		}
	}

    /// <summary>
    /// Runs when the thumb's alpha tween finishes: hides the thumb and re-arms mIsDirty if readings
    /// remain, so the next one is drawn on the following Update.
    /// </summary>
    void ChangeThumbCallBack()
    {
        ChangeForeground(value);
        thumb.gameObject.SetActive(false);
        thumb.alpha = 1.6f; 
        //数据不为空的时候，继续froceUpdate
        if (valueList.size != 0)
        {
            mIsDirty = true;
        }
        else
        {
            mIsDirty = false;
        }
    }

    /// <summary>
    /// The value parameter shadows the property of the same name. Filled sprites take it as
    /// fillAmount; other sprites get a drawRegion cropped from the fill start, e.g. horizontal 0.4
    /// gives (0,0,0.4,1), or (0.6,0,1,1) when inverted. The sprite is reactivated first because a
    /// near-zero value hides it at the end.
    /// </summary>
    private void ChangeForeground(float value)
    {
        if (mFG != null)
        {
            if (mFG.gameObject.activeInHierarchy == false)
                mFG.gameObject.SetActive(true);
            if (isHorizontal)
            {
                if (mSprite != null && mSprite.type == UISprite.Type.Filled)
                {
                    mSprite.fillDirection = UISprite.FillDirection.Horizontal;
                    mSprite.invert = isInverted;
                    mSprite.fillAmount = value;
                }
                else
                {
                    mFG.drawRegion = isInverted ? new Vector4(1f - value, 0f, 1f, 1f) : new Vector4(0f, 0f, value, 1f);
                }
            }
            else
            {
                if (mSprite != null && mSprite.type == UISprite.Type.Filled)
                {
                    mSprite.fillDirection = UISprite.FillDirection.Vertical;
                    mSprite.invert = isInverted;
                    mSprite.fillAmount = value;
                }
                else
                {
                    mFG.drawRegion = isInverted ? new Vector4(0f, 1f - value, 1f, 1f) : new Vector4(0f, 0f, 1f, value);
                }
            }
            if (value < 0.0001f)
            {
                mFG.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Draws the thumb up to offset with the same fill or crop rules as ChangeForeground.
    /// </summary>
    private void SetThumbDrawRegion(float offset)
    {
        if (isHorizontal)
        {
            if (thumb != null && thumb.type == UISprite.Type.Filled)
            {
                thumb.fillDirection = UISprite.FillDirection.Horizontal;
                thumb.invert = isInverted;
                thumb.fillAmount = offset;
            }
            else
            {
                thumb.drawRegion = isInverted ? new Vector4(1f - offset, 0f, 1f, 1f) : new Vector4(0f, 0f, offset, 1f);
            }
        }
        else
        {
            if (thumb != null && thumb.type == UISprite.Type.Filled)
            {
                thumb.fillDirection = UISprite.FillDirection.Vertical;
                thumb.invert = isInverted;
                thumb.fillAmount = offset;
            }
            else
            {
                thumb.drawRegion = isInverted ? new Vector4(0f, 1f - offset, 1f, 1f) : new Vector4(0f, 0f, 1f, offset);
            }
        }
        thumb.drawRegion = new Vector4(0f, 0f, offset, 1f);
    }
 
	/// <summary>
	/// Set the thumb position via the specified world position.
	/// </summary>

	protected void SetThumbPosition (Vector3 worldPos)
	{

	}
    /// <summary>
    /// Drops every queued reading; the bar keeps showing what was drawn last.
    /// </summary>
    public void Clear()
    {
        valueList.Clear();
        strList.Clear();
    }
}
