/*
 * Runs the double-mount shop panel. It takes every SysMount marked isDouble, lists them in an NGUI
 * grid, previews the selected one on the player's own role model, and switches the buy button
 * between buying and riding. Init caches the widgets and starts loading the model, but the grid is
 * only filled when LoveMode raises code 18 with a list of mount ids. Code 19, carrying a single
 * id, re-selects that mount if it is the current one. curMountId and price carry the selection
 * from OnSlectMountChange to the Buy and MountRide button handlers.
 */
using Assets.Scripts.com.game.module.Love;
using Com.Game.Module.Role;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.Public.Confirm;
using com.game.utils;
using com.game.vo;
using System;
using System.Collections.Generic;
using UnityEngine;
using XLua;

[Hotfix]
internal class DoubleMountView : BaseView<DoubleMountView>
{
    /// <summary>
    /// Filtered in Init, then pruned and re-sorted on each code-18 update; grid row i always shows
    /// mountList[i].
    /// </summary>
    List<SysMount> mountList = null;
    UIGrid grid;
    GameObject modelPoint;
    UILabel labMoney;
    UILabel labTxt;
    UILabel labEnd;
    Button btnBuy;
    UILabel labelAttr;
    public RoleDisplay RoleModel = null;
    /// <summary>
    /// 0 means nothing is selected yet, so the next code-18 update selects the first sorted row.
    /// </summary>
    uint curMountId = 0;
    /// <summary>
    /// Cached so the Buy confirmation can show the selected mount's price.
    /// </summary>
    uint price = 0;

    public DoubleMountView()
        : base()
    {
    }

    public override com.game.module.test.ViewLayer layerType
    {
        get
        {
            return com.game.module.test.ViewLayer.NoneLayer;
        }
    }

    public override bool isDestroy
    {
        get
        {
            return true;
        }
    }

    protected override void Init()
    {
        var list = BaseDataMgr.instance.GetDataListByType<SysMount>();
        // Only the isDouble filter is applied here; entries hidden by GameConfig are dropped
        // later, during updates.
        mountList = list.FindAll(o => o.isDouble);
        grid = FindInChild<UIGrid>("list/grid");
        modelPoint = FindChild("model");
        modelPoint.layer = LayerMask.NameToLayer("Mode");
        labMoney = FindInChild<UILabel>("btn_buy/value");
        btnBuy = FindInChild<Button>("btn_buy");
        labTxt = FindInChild<UILabel>("btn_buy/lab");
        labEnd = FindInChild<UILabel>("end");
        labelAttr = FindInChild<UILabel>("attr");
        // Loading is asynchronous; LoadRoleCallBack attaches the result under modelPoint.
        loadRoleModel();
    }

    public override void RegisterUpdateHandler()
    {
        Singleton<LoveMode>.Instance.dataUpdatedWithParam += UpdatedDataWithParam;
    }

    public override void CancelUpdateHandler()
    {
        Singleton<LoveMode>.Instance.dataUpdatedWithParam -= UpdatedDataWithParam;
    }

    /// <summary>
    /// Orders the list so the mount being ridden (MeVo.MountId) comes first, then ids found in
    /// LoveMode.mountInfo, then higher ids first. Comparing md2's flag to md1's puts true before
    /// false. Example: 5 is ridden, 7 is in mountInfo and 9 is in neither, so the order is 5, 7, 9;
    /// two plain ids 9 and 3 sort as 9, 3.
    /// </summary>
    private int CompareMountData(SysMount md1, SysMount md2)
    {
        int i = (MeVo.instance.MountId == md2.id).CompareTo(MeVo.instance.MountId == md1.id);
        if (i != 0)
            return i;
        i = Singleton<LoveMode>.Instance.mountInfo.Contains(md2.id).CompareTo(Singleton<LoveMode>.Instance.mountInfo.Contains(md1.id));
        if (i != 0)
            return i;
        return md2.id.CompareTo(md1.id);
    }

    private void UpdatedDataWithParam(object sender, int code, object param)
    {
        // param must be a boxed uint here, or the unboxing cast throws. The refresh passes
        // hav=true, so the button switches to its ride options.
        if (code == 19)
        {
            var mouid = (uint)param;
            if (curMountId == mouid)
            {
                var ds = mountList.Find(o => o.id == mouid);
                OnSlectMountChange(ds, true);
            }
            return;
        }
        else if (code != 18)
            return;
        // Flags MountMode and refreshes whichever of the two mount views is open.
        Singleton<MountMode>.Instance.DoubleMountDataReps = true;
        if (Singleton<MountView>.Instance.IsOpened)
            Singleton<MountView>.Instance.SetVisible();
        else if (Singleton<Assets.Scripts.com.game.module.Love.LoveMountView>.Instance.IsOpened)
            Singleton<Assets.Scripts.com.game.module.Love.LoveMountView>.Instance.SetVisible();

        // When param is not a List<uint>, userList is null and every row is drawn grey.
        List<uint> userList = param as List<uint>;
        // Row "0" is the template cloned for extra rows, so the prefab must contain it.
        GameObject g = FindChild("list/grid/0");
        int i;
        // Removing shifts the later items down, so --i re-checks the same index.
        for (i = 0; i < mountList.Count; ++ i)
        {
            var md = mountList[i];
            if (GameConfig.IsDisplayClose(md.id, DisplayCloseType.Mount))
            {
                mountList.Remove(md);
                --i;
            }
        }
        mountList.Sort(CompareMountData);
        // Runs to the larger of the row count and the mount count. Example: with 3 rows and 5
        // mounts, rows 3 and 4 are cloned from row 0; with 5 rows and 3 mounts, rows 3 and 4 are
        // hidden.
        for (i = 0; i < grid.transform.childCount || i < mountList.Count; ++ i)
        {
            GameObject go = FindChild("list/grid/" + i);
            if (i < mountList.Count)
            {
                var data = mountList[i];
                if (go == null)
                    go = NGUITools.AddChild(grid.gameObject, g);
                go.SetActive(true);
                // Clones are renamed to their index so the FindChild lookup above finds them on
                // later updates.
                go.name = i.ToString();
                var hav = userList != null && userList.Contains(data.id);
                var label = NGUITools.FindInChild<UILabel>(go, "name");
                label.text = data.name;
                label.color = hav ? com.game.consts.ColorConst.Color1_color : com.game.consts.ColorConst.Color3_color;
                UISprite sp_head = NGUITools.FindInChild<UISprite>(go, "head");
                sp_head.atlas = Singleton<Com.Game.Module.Manager.AtlasManager>.Instance.GetAtlas("CommonIcon");
                sp_head.spriteName = data.head_pic[0].ToString();
                sp_head.IsGray = !hav;
                UIToggle tg = go.GetComponent<UIToggle>();
                // The UIToggle.current check skips calls where this toggle is not the one being
                // switched.
                tg.onStateChange = (bool state) =>
                {
                    if (state && UIToggle.current == tg)
                    {
                        OnSlectMountChange(data, hav);
                    }
                };
                // Restores the current mount, or picks the first row when none is chosen. If the
                // toggle is already on, setting value raises no change, so the selection is
                // applied directly. Otherwise setting it true raises onStateChange, which sets
                // curMountId, so later rows stop matching.
                if (data.id == curMountId || curMountId == 0)
                {
                    if (tg.value)
                    {
                        OnSlectMountChange(data, hav);
                    }
                    tg.value = true;
                }                
            }
            else
                go.SetActive(false);
        }        
        // Needed after rows are cloned or hidden so the grid lays them out again.
        grid.Reposition();       
    }

    public override void Clear()
    {
        base.Clear();
        if (RoleModel != null)
        {
            RoleModel.Dispose();
            RoleModel = null;
        }
    }

    void loadRoleModel()
    {
        // The model is only rebuilt when it or its root object is missing.
        if (RoleModel == null || RoleModel.GoBase == null)
        {
            RoleModel = new RoleDisplay();
            RoleModel.IsCheckShowMount = false;
            RoleModel.CreateRole(MeVo.instance.job, 0, 0, 0, 0, 0, 0, new Com.Game.Module.Role.ModelControl(LoadRoleCallBack), 1, true, 0,false);
        }
    }

    public void LoadRoleCallBack(GameObject go)
    {
        // If the view was closed before loading finished, the loaded object is destroyed and
        // nothing is attached.
        if (!IsOpened && go != null) 
        {
            GameObject.Destroy(go);
            return;
        }
        if (RoleModel != null && RoleModel.GoBase != null)
        {
            RoleModel.GoBase.transform.parent = modelPoint.transform;
            NGUITools.SetActive(RoleModel.GoBase, true);
            RoleModel.GoBase.transform.localPosition = Vector3.zero;
            RoleModel.GoBase.transform.localRotation = Quaternion.AngleAxis(225f, Vector3.up);
            var sm = BaseDataMgr.instance.GetDataById<SysMount>(curMountId);
            if (sm != null)
            {
                // Scale is model_ratio[0] * model_show / 100; for example, ratio 2 and show 50
                // give 1.0.
                float f = (sm.model_ratio[0] * sm.model_show) / 100f;
                RoleModel.GoBase.transform.localScale = new Vector3(f, f, f);
            }
            else
            {
                RoleModel.GoBase.transform.localScale = Vector3.one;
            }
            // Disables the cloth collider and hides its children, leaving only the base model in
            // the preview.
            RoleModel.GoCloth.GetComponent<BoxCollider>().enabled = false;
            for (int i = 0; i < RoleModel.GoCloth.transform.childCount; i++)
            {
                RoleModel.GoCloth.transform.GetChild(i).gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Applies a selection: it swaps the previewed mount, shows the price and attributes, and sets
    /// the button up for riding when hav is true or for buying when it is false.
    /// </summary>
    private void OnSlectMountChange(SysMount mountData, bool hav)
    {
        if(mountData == null){
            return;
        }
        curMountId = mountData.id;
        RoleModel.ChangeMount(curMountId, 1, 0, 0, false);
        // For example, a model_show of 80 gives a uniform scale of 0.8.
        var v = (float)mountData.model_show / 100f;
        RoleModel.GoBase.transform.localScale = new Vector3(v, v, v);
        labMoney.text = mountData.price.ToString();
        price = mountData.price;
        if (labelAttr != null)
        {
            string attr = string.Empty;
            // One attribute string per line, each followed by a newline.
            foreach (var  item in mountData.fixed_att)
            {
                attr += VoUtils.GetAttrStr(item) + "\n";
            }
            labelAttr.text = attr;
        }
        if (hav)
        {
            // If this mount is already being ridden, the button sends grade 0; otherwise it sends
            // grade 1.
            var isMy = MeVo.instance.MountId == curMountId;
            btnBuy.label.text = isMy ? LanguageManager.GetWord("DoubleMountView_100") : LanguageManager.GetWord("DoubleMountView_200");
            btnBuy.onClick = (GameObject o) => { MountRide((byte)(isMy ? 0 : 1)); };
            NGUITools.SetActive(labMoney, false);
            // The remaining time is the expiry timestamp in mountTimeInfo minus the current server
            // timestamp, formatted by TimeUtil.
            labEnd.text = LanguageManager.GetWord("DoubleMountView_700") + TimeUtil.GetTimeDdHh((int)Singleton<LoveMode>.Instance.mountTimeInfo[mountData.id] - com.game.module.SystemData.ServerTime.Instance.Timestamp);
            NGUITools.SetActive(labEnd, true);
            NGUITools.SetActive(labTxt, false);
        }
        else
        {
            btnBuy.label.text = LanguageManager.GetWord("DoubleMountView_400");
            btnBuy.onClick = Buy;
            // The label layout depends on whether loveId is found in the friend list; both
            // branches show the same word.
            var info = com.game.module.test.Singleton<Com.Game.Module.Friend.FriendMode>.Instance.findFriend(MeVo.instance.loveId);
            if (info == null)
            {
                NGUITools.SetActive(labMoney, true);
                labTxt.text = LanguageManager.GetWord("DoubleMountView_500");
                NGUITools.SetActive(labTxt, true);
                NGUITools.SetActive(labEnd, false);
            }
            else
            {
                labEnd.text = LanguageManager.GetWord("DoubleMountView_500");
                NGUITools.SetActive(labEnd, true);
                NGUITools.SetActive(labMoney, true);
                NGUITools.SetActive(labTxt, false);
            }
        }
    }

    private void Buy(GameObject obj)
    {
        // The message is formatted with the cached price. On confirm, BuyMount uses curMountId as
        // it stands at that moment.
        ConfirmMgr.Instance.ShowSelectOneAlert2(string.Format(LanguageManager.GetWord("DoubleMountView_600"), price), "BUY_DOUBLE_MOUNT",
            () =>
            {
                Singleton<LoveControl>.Instance.BuyMount(curMountId);
            }, LanguageManager.GetWord("ConfirmView.Ok"), null, string.Empty);
    }

    private void MountRide(byte grade)
    {
        Singleton<MountControl>.Instance.MountRide(curMountId, grade);
    }
}
