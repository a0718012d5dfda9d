/*
 * Drop objects read their kind, goods id and count from their GameObject name, then each frame
 * PickUp decides whether the local player collects them. Medicine drops add HP or MP to MeVo at
 * once and dispose the display. Other drops go through OpenBoxCallBack, which passes the drop's
 * UI-space position and key to BattleMode and plays a sound. FlyToMe is a separate coroutine that
 * shrinks the drop, moves it onto the player, credits the count to BattleView, disposes it and
 * calls the FlyOverCallBack hook. DropItemController replaces the pickup rule with a settings
 * check and, after the flight, asks MapControl to pick the drop.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using com.game;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.battle;
using com.game.module.effect;
using com.game.module.map;
using com.game.module.test;
using com.game.Public.Hud;
using com.game.sound;
using com.game.utils;
using com.game.vo;
using com.u3d.bases.display;
using com.u3d.bases.display.character;
using Com.Game.Module.Buff;
using Com.Game.Module.SystemSetting;
using UnityEngine;
using XLua;

[Hotfix]
public class DropGoodsController : MonoBehaviour
{
	/// <summary>
	/// Set by pickUpMedicine and pickUpBox; once true, BePicked and both PickUp versions return at
	/// once, so a drop is collected at most once through them.
	/// </summary>
	protected bool isGetBox;
	protected bool isMedicine;
	private bool isHPMedicine;
	private bool isMPMedicine;
	public uint goodsValue;
	private int dropType;
	public uint dropNum;
	/// <summary>
	/// Spawn time for the two-second auto-pick timer; set to -1 after a box pickup so the startTime
	/// &gt; 0 test can no longer pass.
	/// </summary>
	protected float startTime = 0f;
	/// <summary>
	/// Shared by every drop: counts staggered flights so each later one waits a little longer
	/// before flying.
	/// </summary>
	public static int flyNum = 0;

	public BaseDisplay Me;

	private void Start()
	{
		// The name must hold at least three '-'-separated integers (type, goods id, count); a
		// missing or non-numeric part makes the Parse calls throw.
		string[] keyWords = gameObject.name.Split('-');
		dropType = int.Parse(keyWords[0]);
		goodsValue = uint.Parse(keyWords[1]);
		dropNum = uint.Parse(keyWords[2]);
		startTime = Time.time;
		switch (dropType)
		{
			case (int) DropType.HpMedicine:
				isHPMedicine = true;
				isMPMedicine = false;
				isMedicine = true;
				break;
			case (int) DropType.MpMedicine:
				isMPMedicine = true;
				isHPMedicine = false;
				isMedicine = true;
				break;
			case (int) DropType.Gold:
			case (int) DropType.Equip:
			case (int) DropType.Item:
			default:
				isMedicine = false;
				isHPMedicine = false;
				isMPMedicine = false;
				break;
		}
	}

	/// <summary>
	/// Forced pickup that skips the distance and cannotPick tests PickUp applies.
	/// </summary>
	public void BePicked()
	{
		if (isGetBox)
		{
			return;
		}

		if (isMedicine)
		{
			pickUpMedicine();
		}
		else
		{
			pickUpBox();
		}
	}

	void Update()
	{
		PickUp();
	}

	public virtual void PickUp()
	{
		if (isGetBox)
		{
			return;
		}

		if (isMedicine)
		{
			// Drops marked cannotAutoPick are taken only when the player stands within the wider
			// 4.5 range of GetBox.
			if (Me.cannotAutoPick && !Me.cannotPick && AppMap.Instance.me != null && AppMap.Instance.me.Controller != null &&
			    GetBox(AppMap.Instance.me.Controller.transform.position))
			{
				pickUpMedicine();
			}
			else if (!Me.cannotAutoPick && !Me.cannotPick
			         && (Singleton<BattleMode>.Instance.IsHalfAutoSystem || (AppMap.Instance.me != null && AppMap.Instance.me.Controller != null
			             && GetBox(AppMap.Instance.me.Controller.transform.position))))
			{
				pickUpMedicine();
			}
			else if (MapMode.CanGoToNextPhase)
			{
				Me.Dispose();
			}
		}
		else
		{
			if (Me.cannotAutoPick && !Me.cannotPick && AppMap.Instance.me != null && AppMap.Instance.me.Controller != null &&
			    GetBox(AppMap.Instance.me.Controller.transform.position))
			{
				pickUpBox();
				startTime = -1;
			}
			else if (!Me.cannotAutoPick && !Me.cannotPick)
			{
				// A box is taken two seconds after spawn, in half-auto mode, when the player is
				// within 1.5 units, or when the map may advance.
				if (((startTime > 0 && Time.time - startTime > 2) || Singleton<BattleMode>.Instance.IsHalfAutoSystem
				     || (AppMap.Instance.me != null && AppMap.Instance.me.Controller != null && GetBox(AppMap.Instance.me.Controller.transform.position))
				     || MapMode.CanGoToNextPhase))
				{
					pickUpBox();
					startTime = -1;
				}
			}
		}
	}
	
	void pickUpMedicine()
	{
		// The flag is set before disposing, so a later Update or BePicked call in the same frame
		// does nothing.
		isGetBox = true;
		ShowMasterAddAttr();
		Me.Dispose();
		SoundMgr.Instance.PlayUIAudio("3024");
	}

	protected void pickUpBox()
	{
		isGetBox = true;
		OpenBoxCallBack();
	}

	private void OpenBoxCallBack()
	{
		// World position goes through the main camera to screen space, then back to world space
		// under the UI camera, so UI effects can start where the drop lies.
		Vector3 dropPos = MapControl.Instance.MyCamera.MainCamera.WorldToScreenPoint(transform.position);
		dropPos = MapControl.Instance.MyCamera.UiCamera.ScreenToWorldPoint(dropPos);
		Singleton<BattleMode>.Instance.GoodsPos = dropPos;
		Singleton<BattleMode>.Instance.AddDropKey(this.Me.GetVo().Key);

		switch (dropType)
		{
			case (int) DropType.Gold:
				SoundMgr.Instance.PlayUIAudio("3023");
				if (Me.cannotAutoPick)
				{
					// The gold text shows a random 30 to 49 (integer Range excludes 50), not
					// goodsValue, and only for cannotAutoPick drops.
					HeadInfoItemManager.Instance.ShowDropTextByTarget(AppMap.Instance.me,
						HeadInfoItemType.Gold, "+" + UnityEngine.Random.Range(30, 50), true);
				}
				break;
			case (int) DropType.Equip:
				SoundMgr.Instance.PlayUIAudio("3025");
				break;
			default:
				break;
		}
	}

	/// <summary>
	/// Square test on x and z only, height ignored; for example an auto-pick drop at (0, 5, 0) and
	/// the player at (1, 0, 1) give gaps of 1 and 1, both ≤ 1.5, so true.
	/// </summary>
	public bool GetBox(Vector3 pos)
	{
		float collider = Me.cannotAutoPick ? 4.5f : 1.5f;

		if (Mathf.Abs(pos.x - transform.position.x) <= collider &&
		    Mathf.Abs(pos.z - transform.position.z) <= collider)
		{
			return true;
		}

		return false;
	}

	private void ShowMasterAddAttr()
	{
		Vector3 SelfMasterPos = gameObject.transform.position;
		SysItemVo data = BaseDataMgr.instance.GetDataById<SysItemVo>(goodsValue);
		// The item's value string yields a type and an amount; fewer than two numbers would make
		// args[1] throw.
		int[] args = StringUtils.GetStringToInt(data.value);
		int type = args[0]; //1值, 2百分比
		uint num = (uint) args[1];
		string attrName = string.Empty;

		if (isHPMedicine && !MeVo.instance.isNouseHp())
		{
			if (type == 2)
			{
				// Percent amounts are in ten-thousandths: max HP 5000 and amount 1500 give
				// ceil(5000 × 0.15) = 750.
				num = (uint) Mathf.CeilToInt(MeVo.instance.Hp * ((float)num / 10000));
			}

			// Healing is capped at max HP, but the text below still shows the full computed
			// amount.
			if (MeVo.instance.CurHp + num < MeVo.instance.Hp)
			{
				MeVo.instance.CurHp += num;
			}
			else
			{
				MeVo.instance.CurHp = MeVo.instance.Hp;
			}

			if ((AppMap.Instance.me.Controller != null))
			{
				HeadInfoItemManager.Instance.ShowHeadInfoByTarget(AppMap.Instance.me, HeadInfoItemType.HP, "+" + num, 1, 4, 1f, 1f, 32, false);
			}
			// When the map needs sync, the same amount is sent through BuffControl.
			if (MapParser.Instance.NeedSyn)
			{
				Singleton<BuffControl>.Instance.BuffUpdateHpMp(2, 0, 1, num);
			}
		}
		if (isMPMedicine && !MeVo.instance.isNouseMp())
		{
			if (type == 2)
			{
				num = (uint) Mathf.CeilToInt(MeVo.instance.Mp * ((float)num / 10000));
			}
			if (MeVo.instance.CurMp + num < MeVo.instance.Mp)
			{
				MeVo.instance.CurMp += num;
			}
			else
			{
				MeVo.instance.CurMp = MeVo.instance.Mp;
			}

			if ((AppMap.Instance.me.Controller != null))
			{
				HeadInfoItemManager.Instance.ShowHeadInfoByTarget(AppMap.Instance.me, HeadInfoItemType.MP, "+" + num, 1, 4, 1f, 1f, 32, false);
			}
		}
	}

	public void FlyToMe()
	{
		StartCoroutine(_FlyToMe());
	}

	IEnumerator _FlyToMe()
	{
		// The first 30 concurrent flights wait 0, 0.05, 0.10 … 1.45 seconds; any beyond that fly
		// at once without raising flyNum.
		if (flyNum < 30)
		{
			yield return new WaitForSeconds(flyNum++ * 0.05f);
		}

		MeDisplay target = AppMap.Instance.me;
		Me.ShowFootShadow(false);
		EffectMgr.Instance.ClearFoTarget(this.gameObject);
		float lerp = 1;
		Vector3 localScale = transform.localScale;
		// Each frame the scale shrinks by 2 × deltaTime until it reaches 80%, while the drop moves
		// up to 0.8 units toward the player; the loop ends once shrunk and within √0.3 units, or
		// when the player or its object is gone.
		while (AppMap.Instance.me != null && AppMap.Instance.me.GoBase != null)
		{
			yield return 0;
			if (lerp > 0.8)
			{
				lerp -= Time.deltaTime * 2;
				transform.localScale = localScale * lerp;
			}
			if (target.GoBase == null) break;
			Vector3 targetPos = target.GoBase.transform.position;
			transform.position = Vector3.MoveTowards(transform.position, targetPos, 0.8f);
			if (lerp <= 0.8 && (transform.position -targetPos).sqrMagnitude <= 0.3)
			{
				break;
			}
		}
		
		// Reached however the loop ended, so the count is credited even if the player disappeared
		// mid-flight.
		Singleton<BattleView>.Instance.AddItemNum(goodsValue, dropNum);		
		Me.Dispose();

		flyNum--;
		// Flights that skipped the increment still decrement, so the value is clamped at zero.
		flyNum = Mathf.Max(0, flyNum);
		FlyOverCallBack();
	}

	/// <summary>
	/// Empty hook run after a finished flight; DropItemController overrides it.
	/// </summary>
	public virtual void FlyOverCallBack()
	{
	}
}

[Hotfix]
public class DropItemController : DropGoodsController
{
	private SysItemVo m_ItemVo;
	private SysEquipVo m_equipVo;

	/// <summary>
	/// Tells the map to pick this drop by its drop id after the item has reached the player.
	/// </summary>
	public override void FlyOverCallBack()
	{
		base.FlyOverCallBack();

		Singleton<MapControl>.Instance.RequestPickItem(this.Me.GetVo().dropId);
	}
	
	/// <summary>
	/// Replaces the distance rules: the drop is taken only when the timing and system settings in
	/// SysAutoPickCheck allow it.
	/// </summary>
	public override void PickUp()
	{
		if (isGetBox == true)
		{
			return;
		}

		if (SysAutoPickCheck() == true)
		{
			pickUpBox();
			startTime = -1;
		}
	}

	/// <summary>
	/// Loads the config row once, from the equip table for equip ids and from the item table
	/// otherwise; if neither is found, the lookup repeats on every call.
	/// </summary>
	public void InitItemData()
	{
		if ((m_ItemVo == null) && (m_equipVo == null))
		{
			if (GoodsConst.IsEquip(goodsValue))
			{
				m_equipVo = BaseDataMgr.instance.GetDataById<SysEquipVo>(goodsValue);
			}
			else
			{
				m_ItemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(goodsValue);
			}
		}
	}

	/**
	 * 获取物品的颜色
	 */
	public int GetItemColor()
	{
		// Returns -1 when no config row was found; GetItemId and GetItemType follow the same rule.
		InitItemData();
		if (m_ItemVo != null)
		{
			return m_ItemVo.color;
		}
		if (m_equipVo != null)
		{
			return m_equipVo.color;
		}
		return -1;
	}

	public int GetItemId()
	{
		InitItemData();
		if (m_ItemVo != null)
		{
			return m_ItemVo.id;
		}
		if (m_equipVo != null)
		{
			return m_equipVo.id;
		}
		return -1;
	}

	public int GetItemType()
	{
		InitItemData();
		if (m_ItemVo != null)
		{
			return m_ItemVo.type;
		}
		if (m_equipVo != null)
		{
			return m_equipVo.type;
		}
		return -1;
	}

	/// <summary>
	/// Practice-place scenes wait 0.5 seconds after spawn, other maps 3 seconds, before
	/// SystemSettingMode decides from color, id and type.
	/// </summary>
	public bool SysAutoPickCheck()
	{
		if (MapParser.Instance.MapVo.type == (int) MapType.SCENE &&
		    MapParser.Instance.MapVo.subtype == (int) SceneType.PRACTICE_PLACE)
		{
			if (Time.time - startTime < 0.5)
			{
				return false;
			}
			else
			{
				return Singleton<SystemSettingMode>.Instance.SysAutoPickCheck(GetItemColor(), GetItemId(), GetItemType());
			}
		}

		if (Time.time - startTime < 3)
		{
			return false;
		}

		return Singleton<SystemSettingMode>.Instance.SysAutoPickCheck(GetItemColor(), GetItemId(), GetItemType());
	}
}
