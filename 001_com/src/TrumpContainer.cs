/*
 * A button slot that shows a trump item with hold-to-view tips. initContainer runs once per
 * instance, guarded by _isInit. It finds or creates child sprites for the background, icon, colour
 * border and highlight, picks up optional children such as the hp slider, stars, level and labels,
 * and wires a SimpleRepeatButton. Holding the button opens trump tips and releasing it closes
 * them. setTrumpId and setTrumpVO then fill the icon through ItemManager, toggle the optional
 * children through setOtherActive, and pass the same value to the repeat button as tips data. This
 * means initContainer must be called before any setter.
 */
using Com.Game.Module.Tips;
using Com.Game.Module.Trump;
using Com.Game.Module.Manager;
using System;
using System.Collections.Generic;
using com.game.consts;
using com.game.vo;
using Assets.Scripts.com.game.module.Tips;
using com.game.module.test;
using UnityEngine;
using XLua;

[Hotfix(HotfixFlag.Stateless)]
public class TrumpContainer : Button
{
	public UISlider sld_hp;
  protected bool _isInit = false;
	public UISprite quality;
	public GameObject lv;
	public GameObject stars;
	public UILabel dead;
	[HideInInspector]
	public UISprite spriteBackground;
	[HideInInspector]
	public UISprite spriteIcon;
	[HideInInspector]
	protected UISprite spriteColorBorder;
	[HideInInspector]
	public UISprite spriteHightlight;
	[HideInInspector]
  public UISprite spriteSelect;
  /// <summary>
  /// This flag gates only the press handler; releasing still closes the tips view.
  /// </summary>
  private bool _tipsActive = true;
  private SimpleRepeatButton repeatBtn;
  public TrumpVo trumpVo;
  public UILabel lab_dragDesc;
  private bool _select;


	public TrumpContainer initContainer(float tipsHoldTime = 0.5f)
	{
		if(!_isInit)
    {
			// background
			var background = NGUITools.FindChild(gameObject, ItemContainer.IC_BACKGROUND);
			if(background == null)
			{
				background = new GameObject(ItemContainer.IC_BACKGROUND);
				background.transform.parent = gameObject.transform;
				background.transform.localPosition = Vector3.zero;
				background.transform.localScale = Vector3.one;
			}

			spriteBackground = background.GetComponent<UISprite>();
			// Depth, type, size and atlas are applied only when the sprite is created here, so a
			// sprite already on the prefab keeps its own settings.
			if(spriteBackground == null)
      {
				spriteBackground = background.AddComponent<UISprite>();
				// The layer order is background 2000, icon 2002, colour border 2005, highlight
				// 2007, then quality 2050 and stars 2060.
				spriteBackground.depth = 2000;
				spriteBackground.type = UIBasicSprite.Type.Sliced;
        spriteBackground.SetDimensions(0x5a, 0x5a);
				spriteBackground.atlas = Singleton<AtlasManager>.Instance.GetAtlas("common");
				spriteBackground.spriteName = "frame_item";
			}

			// icon
			var go = NGUITools.FindChild(gameObject, ItemContainer.IC_ICON);
			if(go == null)
      {
				go = new GameObject(ItemContainer.IC_ICON);
				go.transform.parent = gameObject.transform;
				go.transform.localPosition = Vector3.zero;
				go.transform.localScale = Vector3.one;
			}
			spriteIcon = go.GetComponent<UISprite>();
			// No atlas or sprite name is set on the icon here; it stays blank until one of the
			// setters fills the slot.
			if(spriteIcon == null)
      {
				spriteIcon = go.AddComponent<UISprite>();
				spriteIcon.depth = 2002;
        spriteIcon.SetDimensions(80, 80);
			}

			go = NGUITools.FindChild(gameObject, ItemContainer.IC_COLOR_BORDER);
			if(go == null)
      {
				go = new GameObject(ItemContainer.IC_COLOR_BORDER);
				go.transform.parent = gameObject.transform;
				go.transform.localPosition = Vector3.zero;
				go.transform.localScale = Vector3.one;
			}
			spriteColorBorder = go.GetComponent<UISprite>();
			if(spriteColorBorder == null)
      {
				spriteColorBorder = go.AddComponent<UISprite>();
				spriteColorBorder.depth = 2005;
				spriteColorBorder.type = UIBasicSprite.Type.Sliced;
        spriteColorBorder.SetDimensions(0x5a, 0x5a);
			}

			// 创建Icon高亮边框边框
			go = NGUITools.FindChild(gameObject, ItemContainer.IC_HIGHTLIGHT);
			if(go == null)
      {
				go = new GameObject(ItemContainer.IC_HIGHTLIGHT);
				go.transform.parent = gameObject.transform;
				go.transform.localPosition = Vector3.zero;
				go.transform.localScale = Vector3.one;
			}
			spriteHightlight = go.GetComponent<UISprite>();
			if(spriteHightlight == null)
      {
				spriteHightlight = go.AddComponent<UISprite>();
				spriteHightlight.depth = 2007;
				spriteHightlight.type = UIBasicSprite.Type.Sliced;
				spriteHightlight.SetDimensions(0x4b, 0x4b);
				spriteHightlight.atlas = Singleton<AtlasManager>.Instance.GetAtlas("common");
				spriteHightlight.spriteName = "frame_item_Selected";
			}

			// The highlight sprite is handed to the inherited highLight member and starts hidden.
			highLight = spriteHightlight;
			NGUITools.SetActive(spriteHightlight, false);

      sld_hp = base.FindInChild<UISlider>("sld_hp");
      if(sld_hp != null) {
        sld_hp.SetActive(false);
      }
      
      spriteSelect = base.FindInChild<UISprite>("select");
      quality = base.FindInChild<UISprite>("five");
      if(quality != null) {
        // Depth 2050 draws the quality mark above the highlight at 2007.
        quality.depth = 0x802;
      }

      stars = base.FindChild("stars");
      lv = base.FindChild("lv");
      dead = base.FindInChild<UILabel>("dead");
			background.SetActive(true);			

			lab_dragDesc = FindInChild<UILabel>("dragDesc");
			// default content icon is false
			this.setOtherActive(false, false);

			// add box collider
			var bc = gameObject.GetComponent<BoxCollider>();
			// Only a newly added collider gets the 100x100 size at the centre; an existing
			// collider is kept as it is.
			if(bc == null)
      {
        bc = NGUITools.AddMissingComponent<BoxCollider>(gameObject);
        bc.center = Vector3.zero;
        bc.size = new Vector3(100f, 100f);
			}

			// add repeatButton
			repeatBtn = NGUITools.AddMissingComponent<SimpleRepeatButton>(gameObject);
			repeatBtn.onRelease = OnTrumpRelease;
			repeatBtn.onRepeatPress = OnTrumpRepeatePress;
			// The hold time is applied only on the first call, so a later call with a different
			// value changes nothing.
			repeatBtn.holdTime = tipsHoldTime;
			_isInit = true;
		}

		return this;
	}

  /// <summary>
  /// A zero id clears the slot and sets the tips data to null, so holding an empty slot opens
  /// nothing.
  /// </summary>
  public void setTrumpId(uint trumpID) {
    if (trumpID != 0) {
			this.setOtherActive(true, false);
      Singleton<ItemManager>.Instance.InitItemToObj(this.gameObject, trumpID, 2, null);
      this.repeatBtn.SetData(trumpID);
      return;
    }
		this.setOtherActive(false, false);
    this.repeatBtn.SetData(null);
  }

  /// <summary>
  /// A null vo clears the slot and the tips data. Otherwise lv and quality are hidden after the
  /// icon is filled, even when showOther turned them on in setOtherActive.
  /// </summary>
  public void setTrumpVO(TrumpVo trumpVo, bool showOther = false) {
    this.trumpVo = trumpVo;
		this.setOtherActive(trumpVo != null, showOther);
    if (trumpVo != null) {
      Singleton<ItemManager>.Instance.InitItemToObj(this.gameObject, trumpVo.trumpId, 2, null);
      if (this.lv != null) {
        this.lv.SetActive(false);
      }
      if (this.quality != null) {
        NGUITools.SetActive(this.quality, false);
      }
    }
    this.repeatBtn.SetData(trumpVo);
  }

  public void setTipsData(object data) {
    this.repeatBtn.SetData(data);
  }

  private void OnTrumpRelease(GameObject go, object data) {
    Singleton<TrumpTipsView>.Instance.CloseView();
  }

  /// <summary>
  /// The popup is anchored to the Button component on the pressed object. Null data, from an empty
  /// slot, opens nothing.
  /// </summary>
  private void OnTrumpRepeatePress(GameObject go, object data) {
    if (this._tipsActive && (data != null)) {
      Singleton<TipsManager>.Instance.openTrumpTips(data, go.GetComponent<Button>(), PopupRule.A_AutoRule);
    }
  }

  /// <summary>
  /// Each of the seven children star0 to star6 gets depth 2060. Only indices below star stay
  /// visible, so star = 3 shows star0, star1 and star2.
  /// </summary>
  private void setStars(GameObject go, uint star) {
    List<UISprite> list = new List<UISprite>();
    for (int i = 0; i < 7; i++) {
      list.Add(NGUITools.FindInChild<UISprite>(go, "star" + i));
    }
    for (int j = 0; j < list.Count; j++) {
      list[j].depth = 0x80c;
      NGUITools.SetActive(list[j], j < star);
    }
  }

  /// <summary>
  /// The other flag counts only when icon is on, and the stars are always hidden here. This method
  /// can only turn the hp slider and dead label off; setHpRate turns them on. The drag hint always
  /// shows the opposite of icon.
  /// </summary>
  private void setOtherActive(bool icon, bool other = false) {
    NGUITools.SetActive(this.spriteIcon, icon);
    NGUITools.SetActive(this.spriteColorBorder, icon);
    other = icon && other;
    if (this.quality != null) {
      NGUITools.SetActive(this.quality, other);
    }
    if (this.stars != null) {
      this.stars.SetActive(false);
    }
    if (this.lv != null) {
      this.lv.SetActive(other);
    }
    if ((this.sld_hp != null) && !other) {
      this.sld_hp.SetActive(other);
    }
    if ((this.dead != null) && !other) {
      NGUITools.SetActive(this.dead, other);
    }
    if (this.lab_dragDesc != null) {
      NGUITools.SetActive(this.lab_dragDesc, !icon);
    }
  }

  public void setTipsActive(bool value = true) {
    this._tipsActive = value;
  }

  public void setEnabled(bool enabled) {
    if (this.spriteIcon != null) {
      // IsGray is used here, while selection goes through SetSpriteGray, which uses
      // NGUITools.SetSpriteGray.
      this.spriteIcon.IsGray = !enabled;
    }
  }

  public bool selected {
    get {
      return this._select;
    }
    set {
      this._select = value;
      if (this.spriteSelect != null) {
        NGUITools.SetActive(this.spriteSelect, this._select);
      }
      if (this.lv != null) {
        // A selected slot also turns its level label gray, and unselecting turns it back to white.
        NGUITools.FindInChild<UILabel>(this.lv, "lv").color = this._select ? ColorConst.GRAY_COLOR : ColorConst.WHITE_COLOR;
      }
      this.SetSpriteGray(this._select);
    }
  }

  /// <summary>
  /// This does nothing when the slot has no hp slider. With a slider, the dead label shows only at
  /// exactly 0, so 0.5 shows a half bar with the label hidden. The slider's collider is destroyed,
  /// so the bar no longer takes touches.
  /// </summary>
  public void setHpRate(float val) {
    if (this.sld_hp != null) {
      this.sld_hp.SetActive(true);
      if (this.dead != null) {
        NGUITools.SetActive(this.dead, val == 0f);
      }
      BoxCollider component = this.sld_hp.GetComponent<BoxCollider>();
      if (component != null) {
        UnityEngine.Object.Destroy(component);
      }
      this.sld_hp.value = val;
    }
  }

  public void SetSpriteGray(bool val) {
    if (this.spriteIcon != null) {
      NGUITools.SetSpriteGray(this.spriteIcon, val);
    }
  }
}
