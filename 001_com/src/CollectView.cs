/*
 * Shows the collect progress bar and runs the client side of a collect. Events from CollectMode
 * drive it: trap or monster events call CollectStart, which picks the duration and sends the start
 * request. The start event then shows the bar, and stop or out events hide it and clear collectId.
 * Update fills the bar over collectTime and sends the end request when time runs out, then keeps
 * collectId set for up to protectionTime so no new collect can begin. Opening or closing the view
 * resets collectId.
 */
using com.game;
using com.game.module.effect;
using com.game.module.map;
using com.game.module.SurviveDungeon;
using com.game.module.test;
using com.game.Public.Message;
using com.game.utils;
using UnityEngine;
using XLua;

[Hotfix(HotfixFlag.Stateless)]
public class CollectView : BaseView<CollectView>
{
	private const float COLLECT_TIME = 5f;

	private const float PROTECTION_TIME = 8f;

	/// <summary>
	/// Seconds, measured from startTime, that collectId stays set after the bar hides: 8 for traps
	/// and 0 for monsters.
	/// </summary>
	private float protectionTime;

	/// <summary>
	/// Seconds needed to fill the bar: the trap config's collect_time, 2.5 for monsters, or 5
	/// otherwise.
	/// </summary>
	private float collectTime;

	private string text;

	private UISprite slider;

	private float startTime;

	private GameObject collect;

	private UILabel labText;

	public override bool IsCloseCantrol
	{
		get
		{
			return false;
		}
	}

	public override bool waiting
	{
		get
		{
			return false;
		}
	}

	public override string url
	{
		get
		{
			return "UI/Main/Collect.assetbundle";
		}
	}

	public override ViewLayer layerType
	{
		get
		{
			return ViewLayer.MiddleLayer;
		}
	}

	/// <summary>
	/// Nonzero while a collect is running or protected, and CollectStart refuses to begin while it
	/// is set.
	/// </summary>
	public uint collectId { get; private set; }

	protected override void Init()
	{
		this.collect = this.FindChild("collect");
		this.labText = base.FindInChild<UILabel>("collect/ts");
		this.slider = NGUITools.FindInChild<UISprite>(this.collect, "foreground");
		this.collect.SetActive(false);
	}

	protected override void HandleAfterOpenView()
	{
		this.collectId = 0u;
	}

	protected override void HandleBeforeCloseView()
	{
		this.collectId = 0u;
	}

	public override void RegisterUpdateHandler()
	{
		Singleton<CollectMode>.Instance.dataUpdatedWithParam += new DataUpateHandlerWithParam(this.UpdatedCurcollect);
		Singleton<MapMode>.Instance.dataUpdated += this.DataUpdated;
	}

	public override void CancelUpdateHandler()
	{
		Singleton<CollectMode>.Instance.dataUpdatedWithParam -= new DataUpateHandlerWithParam(this.UpdatedCurcollect);
		Singleton<MapMode>.Instance.dataUpdated -= this.DataUpdated;
	}

	/// <summary>
	/// On MapMode code 40010 the current collect is cancelled through the out event.
	/// </summary>
	public override void DataUpdated(object sender, int code)
	{
		if (sender == Singleton<MapMode>.Instance && code == 40010)
		{
			Singleton<CollectMode>.Instance.CollectOut(this.collectId);
		}
	}

	private void UpdatedCurcollect(object sender, int code, object param)
	{
		// Start reply confirmed: startTime is reset here, so the bar counts from the reply. When
		// text is empty, the label keeps whatever text it last had.
		if (code == 38)
		{
			uint num = (uint)param;
			this.collectId = num;
			this.slider.fillAmount = 0f;
			this.startTime = Time.realtimeSinceStartup;
			this.collect.SetActive(true);
			if (!string.IsNullOrEmpty(this.text))
			{
				this.labText.text = this.text;
			}
		}
		else if (code == 39)
		{
			uint id = (uint)param;
			this.DelEffect(id);
			this.collectId = 0u;
			this.collect.SetActive(false);
		}
		else if (code == 40)
		{
			com.u3d.bases.display.vo.DisplayVo vo = (com.u3d.bases.display.vo.DisplayVo)param;
			this.CollectStart(vo, CollectType.Trap);
		}
		else if (code == 42)
		{
			com.u3d.bases.display.vo.DisplayVo displayVo = (com.u3d.bases.display.vo.DisplayVo)param;
			this.CollectStart(displayVo, CollectType.Monster);
			this.CreateEffect(displayVo.Id);
		}
		else if (code == 41)
		{
			uint id2 = (uint)param;
			this.DelEffect(id2);
			this.CollectStop(id2);
		}
	}

	public bool IsShow
	{
		get
		{
			// Unity's object truth test makes this false when collect is unassigned or destroyed.
			return this.collect && this.collect.activeInHierarchy;
		}
	}

	/// <summary>
	/// Worked case: a trap with collect_time 3 fills the bar over 3 seconds, then sends CollectEnd
	/// and hides the bar. If no stop event arrives, collectId is cleared once 8 seconds have passed
	/// since startTime. For monsters protectionTime is 0, so it clears on the next frame.
	/// </summary>
	public override void Update()
	{
		if (this.collect.activeInHierarchy)
		{
			float num = Time.realtimeSinceStartup - this.startTime;
			this.slider.fillAmount = num / this.collectTime;
			if (num > this.collectTime)
			{
				Singleton<CollectMode>.Instance.CollectEnd();
				this.collect.SetActive(false);
			}
		}
		else if (this.collectId != 0u)
		{
			float num2 = Time.realtimeSinceStartup - this.startTime;
			if (num2 > this.protectionTime)
			{
				this.collectId = 0u;
			}
		}
	}

	public override void CloseView()
	{
		base.CloseView();
	}

	public void CollectStart(com.u3d.bases.display.vo.DisplayVo vo, CollectType type)
	{
		if (!base.IsOpened)
		{
			return;
		}
		if (this.collectId != 0u)
		{
			return;
		}
		// Trap config id 40019 is skipped while ResourceFightMode says it can't be collected.
		if (type == CollectType.Trap && !Singleton<com.game.module.ResourceFight.ResourceFightMode>.Instance.CanCollectSkyDropItem() && ((com.game.vo.TrapVo)vo).SysTrapVo.id == 40019)
		{
			return;
		}
		this.collectId = (uint)vo.Id;
		// isCollect is reset only when the target differs from the one CollectMode last recorded.
		if (Singleton<CollectMode>.Instance.collectId != this.collectId)
		{
			Singleton<CollectMode>.Instance.isCollect = false;
			Singleton<CollectMode>.Instance.collectId = this.collectId;
		}
		this.startTime = Time.realtimeSinceStartup;
		if (type == CollectType.Trap)
		{
			this.collectTime = (float)((com.game.vo.TrapVo)vo).SysTrapVo.collect_time;
			this.text = ((com.game.vo.TrapVo)vo).SysTrapVo.text;
			this.protectionTime = 8f;
		}
		else if (type == CollectType.Monster)
		{
			this.collectTime = 2.5f;
			this.text = LanguageManager.GetWord("CollectView_100");
			this.protectionTime = 0f;
		}
		else
		{
			this.collectTime = 5f;
			this.protectionTime = 8f;
		}
		// Dismounts before sending the start request.
		Singleton<MountMode>.Instance.MountDown();
		Singleton<CollectMode>.Instance.CollectStart(this.collectId, type);
	}

	public void CollectStop(uint id)
	{
		if (!base.IsOpened)
		{
			return;
		}
		// Stops only the collect whose id matches, so an out event for another id is ignored.
		if (this.collectId != id)
		{
			return;
		}
		this.collect.SetActive(false);
		Singleton<CollectMode>.Instance.CollectQuit();
		this.collectId = 0u;
	}

	public void CreateEffect(ulong id)
	{
		ulong key = id;
		com.u3d.bases.display.character.MonsterDisplay monster = AppMap.Instance.GetMonster(key.ToString());
		if (monster != null)
		{
			if (monster.GoBase != null)
			{
				// The effect is placed at the monster's base and raised 1.5 units once it has been
				// created.
				EffectMgr.Instance.CreateMainEffect("20075", monster.GoBase.transform.position, true, null, true, 0f, 0f, delegate (UnityEngine.GameObject go)
				{
					EffectControler component = go.GetComponent<EffectControler>();
					component.transform.position = new UnityEngine.Vector3(component.transform.position.x, component.transform.position.y + 1.5f, component.transform.position.z);
				}, false, true);
			}
		}
	}

	public void DelEffect(uint id)
	{
	}
}
