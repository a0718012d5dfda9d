/*
 * Shows one tower floor in the climb tower UI as a 3D model (a floor monster, a chest, or the
 * player's own role) under the child object "mode". Set compares ClimbTowerMode's MapId with the
 * floor id. It keeps a model for the current and later floors and removes it for cleared floors.
 * Every loaded model passes through LoadMonsterCallback, which places, scales and tints it and
 * starts an attack loop on the fight floor. Init must run before Set or any model call, because it
 * finds "mode"; Start calls Init if nothing did. Update hides the model when the item drifts
 * toward the vertical edges of the UI camera's view.
 */
using System;
using System.Collections;
using com.game.data;
using com.game.module.map;
using com.game.module.test;
using com.game.vo;
using com.u3d.bases.controller;
using com.u3d.bases.display.character;
using com.game.manager;
using Com.Game.Module.Role;
using com.u3d.bases.display;
using UnityEngine;
using Com.Game.Module.Trump;
using Com.Game.Module.ClimbTower;

[XLua.Hotfix(XLua.HotfixFlag.Stateless)]
public class ClimbTowerItem : MonoBehaviour
{
    public static int OnCenterIndex { get; set; }

    public delegate void VoidDelegate(ClimbTowerItem cti);
    public delegate void VoidLayer(SysThroughVo tv);

    /// <summary>
    /// The one model this item owns; Set, SetBaoXiang and SetRoleMode replace it, and Destroy
    /// disposes it.
    /// </summary>
    private BaseDisplay display;

    private Camera uiCamera;
    private GameObject mode;

    SysThroughVo _throughVo;
    public SysThroughVo ThroughVo
    {
        get { return _throughVo; }
        set { _throughVo = value; }
    }

    private bool _isFightMap;
    public bool IsFightMap
    {
        get { return _isFightMap; }
        set { _isFightMap = value; }
    }

    public bool IsRole { get; set; }
    public bool IsBaoXiang { get; set; }
    public bool CanOpenBox { get; set; }

    void Start()
    {
        if (!isInit) Init();
    }

    /// <summary>
    /// Only guards the camera lookup; every other reset in Init runs on each call.
    /// </summary>
    private bool isInit = false;
    public void Init()
    {
        if (!isInit)
        {
            // Update does nothing until this camera is set.
            uiCamera = Singleton<MapControl>.Instance.MyCamera.UiCamera;
        }
        IsFightMap = false;
        isInit = true;
        ThroughVo = null;
        // Every model is parented under "mode", which is tilted -15 degrees around x.
        mode = NGUITools.FindChild(gameObject, "mode");
        mode.transform.localEulerAngles = new Vector3(-15, 0, 0);
    }
    public void Set(SysThroughVo vo)
    {
        if (IsRole)
        {
            Destroy();
        }
        IsRole = false;
        IsBaoXiang = false;
        ThroughVo = vo;
        // Example: with MapId 5, floor 3 gives before = true. Floor 5 with LastMapId 4 gives
        // before = false, so it becomes the fight floor. Set only ever raises IsFightMap; Init is
        // what clears it.
        bool before = ((long)Singleton<ClimbTowerMode>.Instance.MapId > vo.id || (Singleton<ClimbTowerMode>.Instance.MapId == Singleton<ClimbTowerMode>.Instance.LastMapId && Singleton<ClimbTowerMode>.Instance.MapId != 0));
        if (!before && (long)Singleton<ClimbTowerMode>.Instance.MapId == vo.id)
        {
            IsFightMap = true;
        }
        // Floors at or above MapId keep a model. An existing model is reused and only laid out and
        // tinted again.
        if ((long)Singleton<ClimbTowerMode>.Instance.MapId <= vo.id)
        {
            if (display == null)
            {
                AddMonster(Convert.ToUInt32(vo.show));
            }
            else
            {
                LoadMonsterCallback(display, display.GetMeVoByType<MonsterVo>().MonsterVO.model_radio);
            }
        }
        else
        {
            Destroy();
        }
    }

    void AddMonster(uint monsterId)
    {
        // Builds a display-only MonsterVo: type 400, fixed name and 100000 HP.
        MonsterVo vo = new MonsterVo();
        vo.Type = 400;
        vo.monsterId = monsterId;
        vo.Name = "monster";
        vo.CurHp = 100000;
        // Read before loading so the callback can scale with it.
        int modelRadio = vo.MonsterVO.model_radio;
        vo.ModelLoadCallBack = new Action<BaseDisplay>((BaseDisplay dp) =>
        {
            // If the tower view closed while the model loaded, the model is disposed instead of
            // shown.
            if (Singleton<ClimbTowerView>.Instance.IsOpened)
            {
                LoadMonsterCallback(dp, modelRadio);
            }
            else
            {
                dp.Dispose();
            }

        });
        display = MonsterDisplay.CreateMonster(vo);
        // Parented at once; LoadMonsterCallback parents again and lays the model out after
        // loading.
        display.GoBase.transform.parent = mode.transform;
    }
    IEnumerator PlayAtt(BaseDisplay display) 
    {
        // Waits 3 seconds, then sets state 3 every 15 seconds. It stops when the item is destroyed
        // or the display loses its controllers.
        yield return new WaitForSeconds(3);
        while (gameObject)
        {
            if (display != null && display.Controller != null && display.Controller.ACTControler != null)
            {
                display.Controller.ACTControler.SetState(3);
            }
            else
            {
                break;
            }
            yield return new WaitForSeconds(15);
        }
    }
    public void SetBaoXiang(bool canOpenBox)
    {
        CanOpenBox = canOpenBox;
        IsRole = false;
        // An existing chest is not reloaded, so a changed CanOpenBox only alters the tint on a
        // later load.
        if (IsBaoXiang) return;
        IsBaoXiang = true;
        Destroy();
        AddMonster(980003u);
    }
    public void SetRoleMode()
    {
        IsBaoXiang = false;
        // An already loaded role model is kept as is.
        if (IsRole && display != null)
        {
            return;
        }
        if (display != null)
        {
            display.Dispose();
        }
        IsRole = true;
        display = new RoleDisplay();
        ((RoleDisplay)display).CreateRole(MeVo.instance.job, MeVo.instance.WeaponId, MeVo.instance.WeaponStar, MeVo.instance.fashionId, MeVo.instance.FashionStar, MeVo.instance.WingId, MeVo.instance.WingStar, new Com.Game.Module.Role.ModelControl((GameObject go) =>
        {
            if (Singleton<ClimbTowerView>.Instance.IsOpened)
            {
                // Roles use a fixed radio of 200, giving a scale of 30 * 200 * 0.01 = 60.
                LoadMonsterCallback(display, 200);
            }
            else
            {
                display.Dispose();
            }
        }), (int)com.game.module.Gugu.GuGuMode.EnterShowType.none);
    }
    public void Destroy()
    {
        if (display != null)
        {
            display.Dispose();
            display = null;
        }
    }
    private void LoadMonsterCallback(BaseDisplay display, int modelRadio)
    {
        // Skips models whose parts are not loaded yet and items already destroyed.
        if (display.GoBase == null || display.GoCloth == null) return;
        if (gameObject == null) return;
        display.GoBase.transform.parent = mode.transform;
        NGUITools.SetLayer(display.GoBase, LayerMask.NameToLayer("Mode"));
        display.GoBase.transform.localPosition = Vector3.zero;
        // Example: modelRadio 100 gives scale 30, and 50 gives scale 15.
        display.GoBase.transform.localScale = new Vector3(30, 30, 30) * modelRadio * 0.01f;
        display.GoBase.transform.localRotation = Quaternion.AngleAxis(180, Vector3.up);
        var actBase = display.GetMeByType<ActionDisplay>();
        if (actBase != null && actBase.BoxCollider != null)
        {
            actBase.BoxCollider.enabled = false;
        }
        if (display is MonsterDisplay)
        {
            // Removes the monster AI so the display model is not driven by it.
            MonsterAiController ai = display.GoBase.GetComponent<MonsterAiController>();
            if (null != ai)
            {
                UnityEngine.Object.Destroy(ai);
            }
            // Locked floors get gray at 0.8 alpha. The fight floor or an openable chest gets
            // white.
            if (!IsFightMap && !CanOpenBox)
            {
                Color color = Color.gray;
                color.a = 0.8f;
                ModelEffectManager.ShowSpriteColorEffect(display.GoCloth, color);
            }
            else
            {
                ModelEffectManager.ShowSpriteColorEffect(display.GoCloth, Color.white);
            }
        }
        if (IsFightMap)
        {
            // StartCoroutine needs an active object, so inactive items skip the loop.
            if (gameObject && gameObject.activeInHierarchy)
            {
                StartCoroutine(PlayAtt(display));
            }
        }
        else
        {
            // Non-fight floors stop any attack loop still running.
            StopAllCoroutines();
        }
    }
    void Update()
    {
        if (uiCamera == null) { return; }
        // Example: a viewport y of 0.5 shows the model, while 0.1 or 0.8 hides it.
        Vector3 pos = uiCamera.WorldToViewportPoint(transform.position);
        float yDis = Mathf.Abs(pos.y);
        if (display != null && display.GoBase != null)
        {
            display.GoBase.SetActive(yDis > 0.2f && yDis < 0.75f);
        }
    }
}
