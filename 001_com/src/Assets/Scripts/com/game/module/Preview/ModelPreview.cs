/*
 * Shows a rotatable 3D preview of an item on the top UI layer, choosing what to build from the
 * number of digits in the id passed to OpenView. OpenView stores the id and two placement flags,
 * and HandleAfterOpenView positions the view and calls creatModel, which hands off to the pet,
 * role or mount builder. Each builder creates a display asynchronously and passes LoadRoleCallBack
 * as its completion hook; that callback wires the spin control and places the model through
 * SetModelPosition. The single Model field is shared by all of these and is disposed and nulled
 * when the view closes, so each opening builds a fresh model.
 */
namespace Assets.Scripts.com.game.module.Preview
{
  using global::com.game;
  using global::com.game.data;
  using global::com.game.vo;
  using global::com.game.module;
  using global::com.game.module.test;
  using Com.Game.Module.Role;
  using global::com.game.module.Trump;
  using Com.Game.Module.Trump;
  using Com.Game.Module.Waiting;
  using Assets.Scripts.com.game.module.Preview;
  using global::com.u3d.bases.display.character;
  using global::com.u3d.bases.display;
  using global::com.game.manager;
  using global::com.net.interfaces;
  using global::com.net;
  using UnityEngine;

  public class ModelPreview : BaseView<ModelPreview>
  {
    public override string url
    {
      get
      {
        return "UI/Preview/ModelPreview.assetbundle";
      }
    }

    public override ViewLayer layerType
    {
      get
      {
        return ViewLayer.TopUILabyer;
      }
    }

    public override ViewType viewType
    {
      get
      {
        return ViewType.CityView;
      }
    }

    public override bool isDestroy
    {
      get
      {
        return true;
      }
    }

    private BaseDisplay Model;

    private SpinWithMouse modelSpin;

    private GameObject PreViewGo;

    private bool isMoveUI = false;
    /// <summary>
    /// Read by creatModel, where its decimal digit count selects the kind of model; for example
    /// 12345 has five digits and builds a mount.
    /// </summary>
    private uint goodsId;
    private bool isgoodsDetail;
    /// <summary>
    /// Set only by creatMount; SetModelPosition reads it to hide the clothing children so that only
    /// the mount shows.
    /// </summary>
    private bool isMountModel;

    protected override void Init()
    {
      PreViewGo = NGUITools.FindChild(gameObject, "model");
      modelSpin = NGUITools.FindInChild<SpinWithMouse>(PreViewGo, "rolebackgroundl");
    }

    /**
     * goodsId 如果id是三位数代表宠物，四位数代表人，5位数代表坐骑,外形配置表对应外形规格
    */
    public void OpenView(uint goodsId, bool isMoveUI = false,bool isgoodsDetail=false)
    {
      this.goodsId = goodsId;
      this.isMoveUI = isMoveUI;
      this.isgoodsDetail = isgoodsDetail;
      base.OpenView();
    }

    protected override void HandleAfterOpenView()
    {
      if (isgoodsDetail)
      {
        // Item-detail previews keep x and y but move the whole view to z = -100.
        gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x, gameObject.transform.localPosition.y,-100);
      }
      if (isMoveUI)
      {
        PreViewGo.transform.localPosition = new Vector3(-328, 48, 0);
      }
      else
      {
        PreViewGo.transform.localPosition = new Vector3(-200, 0, 0);
      }
      creatModel();
    }

    protected override void HandleBeforeCloseView()
    {
      if (Model != null)
      {
        // Disposing and nulling the field here makes the builders create a new model on the next
        // open instead of only resetting its rotation.
        Model.Dispose();
        Model = null;
      }
    }

    private void creatModel()
    {
      isMountModel = false;
      // An id with any other digit count matches no case, so no model is built and the preview
      // stays empty.
      switch (goodsId.ToString().Length)
      {
        case 3:
          creatPet();
          break;
        case 4:
          createRoleModel();
          break;
        case 5:
          creatMount();
          break;
      }
    }

    private void createRoleModel()
    {
      if (Model == null)
      {
        Model = new RoleDisplay();
        // Starts from the player's own weapon and fashion with no wing, then replaces only the
        // part named by the wardrobe entry's type.
        uint WeaponId = MeVo.instance.WeaponId;
        uint fashionId = MeVo.instance.fashionId;
        uint wingId = 0;
        var model = BaseDataMgr.instance.GetDataById<SysWardrobeVo>(goodsId);
        if (model.type == 2)
        {
          if (model.job == MeVo.instance.job)
          {
            fashionId = goodsId;
          }
          else
          {
            // For another job the id is offset by job minus one; for example goodsId 2001 with job
            // 3 becomes 2001 + 2 = 2003.
            fashionId = (uint)(goodsId + (MeVo.instance.job - 1));
          }
        }
        else if (model.type == 1)
        {
          WeaponId = goodsId;
        }
        else if (model.type == 3)
        {
          wingId = goodsId;
        }
        (Model as RoleDisplay).CreateRole(MeVo.instance.job, WeaponId, 0, fashionId, 0, wingId, MeVo.instance.WingStar, LoadRoleCallBack);
      }
      else
      {
        Model.GoBase.transform.localRotation = Quaternion.AngleAxis(180, Vector3.up);
      }
    }


    private void creatMount()
    {
      if (Model == null)
      {
        isMountModel = true;
        Model = new RoleDisplay();
        (Model as RoleDisplay).CreateRole(MeVo.instance.job,0,0,0,0,0,0, LoadRoleCallBack);
        Model.ChangeMount(goodsId);
      }
      else
      {
        Model.GoBase.transform.localRotation = Quaternion.AngleAxis(180, Vector3.up);
      }
    }

    private void creatPet()
    {
      if (Model == null)
      {
        TrumpVo trumpVo = TrumpLogic.CreateTrumpVo(goodsId, 1, 0, 0);
        trumpVo.ModelLoadCallBack = LoadRoleCallBack;
        Model = PetDisplay.CreatePet(trumpVo);
      }
      else
      {
        Model.GoBase.transform.localRotation = Quaternion.AngleAxis(180, Vector3.up);
      }
    }


    /**
     * 创建模型完成回调
     * */
    private void LoadRoleCallBack(GameObject go)
    {
      // Returns early if the view's object was destroyed before the asynchronous load finished.
      if (gameObject == null)
      {
        return;
      }
      modelSpin.target = Model.GoBase.transform;
      modelSpin.speed = 3;
      SetModelPosition();
    }

    /// <summary>
    /// Same handling for builders whose callback passes a BaseDisplay instead of a GameObject.
    /// </summary>
    private void LoadRoleCallBack(BaseDisplay go)
    {
      if (gameObject == null)
      {
        return;
      }
      modelSpin.target = Model.GoBase.transform;
      modelSpin.speed = 3;
      SetModelPosition();
    }

    private void SetModelPosition()
    {
      if (Model != null && Model.GoBase != null)
      {
        Model.GoBase.transform.parent = PreViewGo.transform;
        NGUITools.SetActive(Model.GoBase, true);
        // Together with the parenting above, this places the model under the preview anchor, turns
        // it 180 degrees about Y and moves it to the TopUI layer.
        Model.GoBase.transform.localPosition = new Vector3(0, -24.6f, -269.83f);
        Model.GoBase.transform.localRotation = Quaternion.AngleAxis(180, Vector3.up);
        NGUITools.SetLayer(Model.GoBase, LayerMask.NameToLayer("TopUI"));
        Model.GoCloth.GetComponent<BoxCollider>().enabled = false;//预览界面让碰撞器失效
        if (Model.GoMount != null)
        {
          // The mount's collider is switched off as well when a mount is present.
          Model.GoMount.GetComponent<BoxCollider>().enabled = false;
        }
        // Because isMountModel is part of the loop condition, the loop runs only for mounts, and
        // it hides every child of the clothing object.
        for (int i = 0; i < Model.GoCloth.transform.childCount&&isMountModel; i++)
        {
          Model.GoCloth.transform.GetChild(i).gameObject.SetActive(false);
        }
      }
    }
  }
}
