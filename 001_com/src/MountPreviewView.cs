/*
 * Shows one mount at three grades side by side, each with a rider model and a ride or unride
 * button. OpenView(mount, grade, onGrade) stores its arguments before the base OpenView runs Init.
 * Init labels and wires each slot, then calls loadRoleModel. loadRoleModel starts an asynchronous
 * RoleDisplay per slot, and LoadRoleCallBack places each loaded model. When MountMode raises code
 * 1 and this mount's grade or ridden grade has changed, Init runs again. Clear disposes the models
 * when the view closes.
 */
using System;
using com.game.module.test;
using Com.Game.Module.Role;
using UnityEngine;
using PCustomDataType;
using System.Collections.Generic;
using com.game.data;
using System.Collections;

[XLua.Hotfix(XLua.HotfixFlag.Stateless)]
public class MountPreviewView : BaseView<MountPreviewView>
{
    #region Template Method
    public override string url
    {
        get { return "UI/Mount/MountPreviewView.assetbundle"; }
    }
    public override ViewLayer layerType
    {
        get { return ViewLayer.TopLayer; }
    }
    public override bool isDestroy
    {
        get { return true; }
    }

    protected override void Init()
    {
        FindInChild<Button>("btn_close").onClick = delegate { CloseView(); };
        for (int i = 0; i < 3; i++)
        {
            
            GameObject go = FindChild("guard" + i);
            modelPoints[i] = NGUITools.FindChild(go, "model");
            var btnActive = NGUITools.FindInChild<Button>(go, "btn_on");
            // Slot i unlocks when the shown grade exceeds i, so grade 2 enables slots 0 and 1.
            btnActive.isEnabled = grade > i;
            // curGrade and on are declared inside the loop, so each button's delegate captures its
            // own slot's values rather than the last iteration's.
            byte curGrade = (byte)(i + 1);
            bool on = onGrade == curGrade;
            btnActive.label.text = on ? LanguageManager.GetWord("MountPreviewView_100") : LanguageManager.GetWord("MountPreviewView_200");
            btnActive.onClick = delegate(GameObject o)
            {
                    // Clicking the slot already ridden sends grade 0, which dismounts; any other
                    // slot sends its own grade, 1 to 3.
                    Singleton<MountControl>.Instance.MountRide(mount.id, on ? (byte)0 : curGrade);
            };
            NGUITools.FindChild(go, "lab_active").SetActive(grade > i);
            NGUITools.FindChild(go, "lab_starDesc").SetActive(grade <= i);
            // The stored speed is divided by 100 for display, so 1500 shows "+15%".
            NGUITools.FindInChild<UILabel>(go, "lab_speed").text = string.Format("+{0}%", mount.speed[i] / 100);
        }
        loadRoleModel();
    }

    public override void Clear()
    {
        // Slots are nulled after disposal so a later loadRoleModel sees them as empty and rebuilds
        // them.
        for (int i = 0; i < RoleModels.Length; i++)
        {
            if (RoleModels[i] != null)
            {
                RoleModels[i].Dispose();
                RoleModels[i] = null;
            }
        }
    }

    void loadRoleModel()
    {
        for (int i = 0; i < RoleModels.Length; i++)
        {
            // Only missing or unloaded slots are rebuilt, so running Init again after a data
            // update keeps models that already exist.
            if (RoleModels[i] == null || RoleModels[i].GoBase == null)
            {
                // A per-iteration copy of i for the load callback to capture.
                int group = i;
                RoleModels[i] = new Com.Game.Module.Role.RoleDisplay();
                RoleDisplay rd = RoleModels[i];
                rd.IsCheckShowMount = false;
                var model = modelPoints[i];
                rd.CreateRole(com.game.vo.MeVo.instance.job, 0, 0, 0, 0, 0, 0, (go) =>
                {
                    if (!IsOpened && go != null)  //当US界面触发关闭时模型却在加载，这要销毁
                    {
                        UnityEngine.Object.Destroy(go);
                        return;
                    }
                    LoadRoleCallBack(rd, model, group);
                });
                // Runs before ChangeMount, which reads MountRatio from the same vo on the next
                // line.
                Singleton<MountMode>.Instance.DoMountRadio(mount.id, rd.GetVo());
                // Slot i displays the mount at grade i+1.
                rd.ChangeMount(mount.id, (byte)(i + 1), 0, rd.GetVo().MountRatio,false);
            }
        }
    }

    /// <summary>
    /// 将模型挂到展示点并设置层级、朝向和缩放
    /// </summary>
    public void LoadRoleCallBack(RoleDisplay RoleModel, GameObject modelPoint, int group)
    {
        if (RoleModel != null && RoleModel.GoBase != null)
        {
            // The config's model_show value serves as a uniform scale on all three axes.
            float modeScale = (float)mount.model_show;
            RoleModel.GoBase.transform.parent = modelPoint.transform;
            NGUITools.SetActive(RoleModel.GoBase, true);
            NGUITools.SetLayer(RoleModel.GoBase, LayerMask.NameToLayer("TopUI"));
            RoleModel.GoBase.transform.localPosition = Vector3.zero;
            RoleModel.GoBase.transform.localRotation = Quaternion.AngleAxis(225, Vector3.up);
            RoleModel.GoBase.transform.localScale = new Vector3(modeScale, modeScale, modeScale);
            // The cloth collider and every child of the cloth object are turned off so the preview
            // shows only the base model and mount.
            RoleModel.GoCloth.GetComponent<BoxCollider>().enabled = false;
            for (int i = 0; i < RoleModel.GoCloth.transform.childCount; i++)
            {
                RoleModel.GoCloth.transform.GetChild(i).gameObject.SetActive(false);
            }
            CoroutineManager.StartCoroutine(CloseMountBox(RoleModel));
        }
    }

    /// <summary>
    /// If the mount object exists, it disables the first BoxCollider found under it. Otherwise it
    /// waits one frame and ends without checking again.
    /// </summary>
    private IEnumerator CloseMountBox(RoleDisplay RoleModel)
    {
        if (RoleModel.GoMount)
        {
            BoxCollider mountCollider = RoleModel.GoMount.GetComponentInChildren<BoxCollider>();
            if (mountCollider)
            {
                mountCollider.enabled = false;
            }
        }
        else
        {
            yield return 0;
        }
        
        
    }
    #endregion

    //数据
    private com.game.data.SysMount mount;
    //显示的坐骑星级
    private byte grade;
    //当前穿上的坐骑星级
    private byte onGrade;
    
    //守护星好位置
    private GameObject[] modelPoints = new GameObject[3];
    //模型
    private RoleDisplay[] RoleModels = new RoleDisplay[3];

    public void OpenView(com.game.data.SysMount mount, byte grade, byte onGrade)
    {
        // These fields are set before the base OpenView because Init reads mount, grade and
        // onGrade.
        this.mount = mount;
        this.grade = grade;
        this.onGrade = onGrade;
        OpenView();
    }

    public override void RegisterUpdateHandler()
    {
        Singleton<MountMode>.Instance.dataUpdatedWithParam += UpdatedDataWithParam;
    }

    public override void CancelUpdateHandler()
    {
        Singleton<MountMode>.Instance.dataUpdatedWithParam -= UpdatedDataWithParam;
    }


    private void UpdatedDataWithParam(object sender, int code, object param)
    {
        //玩家坐骑信息更新
        if (code == 1)
        {
            // Code 1 carries the player's PMount list, and only this view's mount is looked up in
            // it.
            List<PCustomDataType.PMount> list = param as List<PCustomDataType.PMount>;
            PMount data = list.Find((tmd) => { return tmd.mountId == mount.id; });
            if (data != null)
            {
                byte tempOnGrade = onGrade;
                byte tempGrade = grade;
                onGrade = data.grade;
                // The displayed grade comes from the new star value, while onGrade takes the grade
                // the server reports as ridden.
                grade = MountMode.GetGradeFromStar(data.mountId, data.star);
                if (tempOnGrade != onGrade || tempGrade != grade) //坐骑升级、骑乘变化才重新构建界面
                {
                    Init();
                }
            }
        }
    }
}
