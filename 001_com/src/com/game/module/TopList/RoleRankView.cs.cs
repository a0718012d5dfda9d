/*
 * Shows one leaderboard page as a scrolling list of reusable rows, with a side panel that shows
 * the selected entry's name, level, power and a rotatable 3D model. A caller passes in a rank type
 * and server message through SetRank. A null message asks TopListView to fetch more data and shows
 * a waiting view. Otherwise SetRank fills the title, the rows, the player's own position and the
 * time label, then selects the first row. Selecting a row calls SetSelectedRoleInfo, which loads
 * the model asynchronously for that rank type. The load callbacks drop their result if the view
 * has already closed, and each callback replaces the previously shown model.
 */
using System;
using Com.Game.Module.Role;
using com.game.module.test;
using UnityEngine;
using System.Collections.Generic;
using com.game.vo;
using com.game.manager;
using com.game.consts;
using com.game.utils;
using PCustomDataType;
using com.game.module.SystemData;
using Com.Game.Module.Waiting;
using Proto;
using com.game.data;
using com.game.Public.UICommon;
using com.game.module.RoleReborn;
namespace Com.Game.Module.TopList
{
    class RoleRankView : BaseView<RoleRankView>
    {
        /// <summary>
        /// Row objects cloned from itemMode are kept here and reused across pages and rank types.
        /// Each row's name is its zero-padded index, which the click handlers parse back into a
        /// position in RankMsg.info.
        /// </summary>
        private List<GameObject> rankInfoList;

        /// <summary>
        /// The panel that shows the local player's own rank position.
        /// </summary>
        private GameObject self;
        /// <summary>
        /// A highlight object that is re-parented under whichever row is selected.
        /// </summary>
        private GameObject selected;
        private int selectedPos;

        private readonly int RankNum;
        private GameObject left;
        private GameObject role;
        private SpinWithMouse spin;
        private GameObject rightObj;

        private GameObject itemMode;
        private GameObject addMore;
        UIGrid grid;
        UIScrollView scrollView;


        /// <summary>
        /// The entry whose model is currently shown, so that clicking the same row again does not
        /// reload the model.
        /// </summary>
        PRank currentPRank;
        UILabel name;
        UISprite sprVip;
        UILabel zhanli;
        UILabel timeLabel;
        /// <summary>
        /// The rank type of the data on screen. SetRank compares it with the incoming type to
        /// decide whether the rows must be reset and the first entry reselected.
        /// </summary>
        UInt16 type = 0;

        /// <summary>
        /// Set once the first non-empty page arrives, so the scroll view is reset only on that
        /// first fill.
        /// </summary>
        bool init = false;
        Button btnShow;

        public RoleRankView()
        {
            RankNum = 10;
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }

        /// <summary>
        /// The latest page message. The row, name and show-button handlers index into its info
        /// list, so it must be set before any of them run.
        /// </summary>
        RankInfoMsg_20_1 RankMsg;

        int RankType;

        /// <summary>
        /// The material bundle path for the model being loaded, built from modelId.
        /// </summary>
        string mappingUrl;
        private uint modelId;
        GameObject modelDisplay;
        /// <summary>
        /// The vertical offset, Y rotation and uniform scale applied to the loaded model by
        /// LoadModelCallBack. SetSelectedRoleInfo sets them before it starts the load.
        /// </summary>
        private uint model_hight;

        private uint show_angle;
        private uint model_ratio;
        /// <summary>
        /// Caches the child widgets and wires the click handlers. The template row and the left
        /// panel start hidden until data arrives.
        /// </summary>
        protected override void Init()
        {
            init = false;
            type = 0;
            rankInfoList = new List<GameObject>();


            grid = FindInChild<UIGrid>("right/container/oncenter");
            scrollView = FindInChild<UIScrollView>("right/container");

            itemMode = FindChild("right/container/oncenter/0");
            itemMode.SetActive(false);


            addMore = FindChild("right/container/oncenter/z");

            btnShow = FindInChild<Button>("left/btn_show");
            btnShow.onClick = ShowOnClick;

            addMore.GetComponent<UIWidgetContainer>().onClick = AddMore;

            self = FindChild("right/self");

            left = FindChild("left");
            left.SetActive(false);

            selected = FindChild("right/select");
            selected.SetActive(false);

            rightObj = FindChild("right");

            name = FindInChild<UILabel>("left/name");
            sprVip = FindInChild<UISprite>("left/vip");
            zhanli = FindInChild<UILabel>("left/zl");
            timeLabel = FindInChild<UILabel>("right/Time");
            spin = FindInChild<SpinWithMouse>("left/modelbg");
        }
        bool isNew;

        /// <summary>
        /// The "more" row asks the owning TopListView to fetch the next page. The new data comes
        /// back later through SetRank.
        /// </summary>
        void AddMore(GameObject obj)
        {
            Singleton<TopListView>.Instance.AddMore();
        }

        /// <summary>
        /// Records the type and sets the column header text from a language key chosen by the type
        /// number. Types not listed keep whatever header was shown before.
        /// </summary>
        void SetRankTitle(UInt16 type)
        {
            RankType = type;
            if (type == 2)
            {
                FindInChild<UILabel>("right/fenlei/zhanli").text = LanguageManager.GetWord("RoleRankView_100");
            }
            else if (type == 1)
            {
                FindInChild<UILabel>("right/fenlei/zhanli").text = LanguageManager.GetWord("RoleRankView_200");
            }

            else if (type == 4)
            {
                FindInChild<UILabel>("right/fenlei/zhanli").text = LanguageManager.GetWord("RoleRankView_300");
            }
            else if (type == 5)
            {
                FindInChild<UILabel>("right/fenlei/zhanli").text = LanguageManager.GetWord("RoleRankView_400");
            }
            else if (type == 81)
            {
                FindInChild<UILabel>("right/fenlei/zhanli").text = LanguageManager.GetWord("RoleRankView_410");
            }
            else if (type == 82)
            {
                FindInChild<UILabel>("right/fenlei/zhanli").text = LanguageManager.GetWord("RoleRankView_411");
            }
            else if (type == 83)
            {
                FindInChild<UILabel>("right/fenlei/zhanli").text = LanguageManager.GetWord("RoleRankView_412");
            }
            else if (type == 84)
            {
                FindInChild<UILabel>("right/fenlei/zhanli").text = LanguageManager.GetWord("RoleRankView_413");
            }
            else if (type == 6)
            {
                FindInChild<UILabel>("right/fenlei/zhanli").text = LanguageManager.GetWord("RoleRankView_600");
            }
            else if (type == 22)
            {
                FindInChild<UILabel>("right/fenlei/zhanli").text = LanguageManager.GetWord("RoleRankView_700");
            }
            else if (type == 23)
            {
                FindInChild<UILabel>("right/fenlei/zhanli").text = LanguageManager.GetWord("RoleRankView_800");
            }
            else if (type == 24)
            {
                FindInChild<UILabel>("right/fenlei/zhanli").text = LanguageManager.GetWord("RoleRankView_1100");
            }
            else if (type == 25)
            {
                FindInChild<UILabel>("right/fenlei/zhanli").text = LanguageManager.GetWord("RoleRankView_1000");
            }
            else if (type == 26)
            {
                FindInChild<UILabel>("right/fenlei/zhanli").text = LanguageManager.GetWord("RoleRankView_1000");
            }
            else if (type == 27)
            {
                FindInChild<UILabel>("right/fenlei/zhanli").text = LanguageManager.GetWord("RoleRankView_1000");
            }
            else if (type == 28)
            {
                FindInChild<UILabel>("right/fenlei/zhanli").text = LanguageManager.GetWord("RoleRankView_1000");
            }
        }
        /// <summary>
        /// 设置排名信息
        /// </summary>
        void SetRankInfo(UInt16 type, RankInfoMsg_20_1 msg)
        {
            // Rows are created only when the message has more entries than the existing rows, so
            // later pages reuse the rows already built. For example, with 10 rows built and 20
            // entries, indices 10 to 19 are cloned and named "0010" to "0019".
            var infoList = msg.info;
            int length = infoList.Count;
            for (int i = 0; i < length; ++i)
            {
                if (i >= rankInfoList.Count)
                {
                    rankInfoList.Add(NGUITools.AddChild(grid.gameObject, itemMode));
                    rankInfoList[i].name = string.Format("{0:d4}", i);
                    rankInfoList[i].GetComponent<UIWidgetContainer>().onClick = OnRoleRankInfoClick;
                }
                setSingleRankInfo(type, rankInfoList[i], infoList[i], i);

            }
            // Reposition lays out the grid again after rows were added or activated.
            grid.Reposition();

            setSelfRankInfo(msg);


            // The refresh time is filled from the current server timestamp only in normal mode.
            // Otherwise the label is cleared.
            if (Singleton<TopListView>.Instance.isNormal)
            {
                timeLabel.text = string.Format(LanguageManager.GetWord("RoleRankView_500"), TimeUtil.GetTime(ServerTime.Instance.Timestamp));
            }
            else
            {
                timeLabel.text = string.Empty;
            }
        }
        void setSelfRankInfo(RankInfoMsg_20_1 msg)
        {
            // A position of 0 is treated as not ranked and shows the out-of-rank text in place of
            // a number.
            if (msg.pos != 0)
                NGUITools.FindInChild<UILabel>(self, "numvalue").text = msg.pos.ToString();
            else
                NGUITools.FindInChild<UILabel>(self, "numvalue").text = LanguageManager.GetWord("TopListVIew.OutRank");
        }
        /// <summary>
        /// Fills one row from a PRank, reading the first role entry and the first data value. The
        /// meaning of data[0] depends on the type.
        /// </summary>
        void setSingleRankInfo(UInt16 type, GameObject obj, PRank rank, int index)
        {
            UILabel nameLabel = NGUITools.FindInChild<UILabel>(obj, "name");
            nameLabel.text = rank.role[0].name;
            // The name is wrapped in underline markup and its collider is resized to fit, so the
            // name itself can be clicked to open the player's info.
            nameLabel.text = "[u]" + rank.role[0].name + "[-]";
            nameLabel.ResizeCollider();
            nameLabel.GetComponent<UIWidgetContainer>().onClick = onNameClick;

            UILabel zhanli = NGUITools.FindInChild<UILabel>(obj, "zhanli");
            // The value column is formatted by type. Type 4 looks up a SysThroughVo name by
            // data[0], type 1 shows reborn and level, type 24 shows the raw number, and every
            // other type uses the fight-number format.
            if (type == 4)
            {
                zhanli.text = BaseDataMgr.instance.GetDataById<SysThroughVo>((uint)rank.data[0]).name;
            }
            else if (type == 1)
            {
                zhanli.text = Singleton<RoleRebornMode>.Instance.GetRebornAndLv((int)rank.data[0]);
            }
            else if (type == 24)
            {
                zhanli.text = rank.data[0].ToString();
            }
            else
            {
                zhanli.text = StringUtils.formatFight(rank.data[0]);
            }

            UISprite sprVip = NGUITools.FindInChild<UISprite>(obj, "vip");
            sprVip.spriteName = UIUtils.GetVipSpriteName(rank.role[0].vip);
            NGUITools.SetActive(sprVip, rank.role[0].vip > 0);

            UILabel numLabel = NGUITools.FindInChild<UILabel>(obj, "num");
            UISprite bgSprite = NGUITools.FindInChild<UISprite>(obj, "background");
            UISprite bgImage = NGUITools.FindInChild<UISprite>(obj, "bg");
            // The first three rows show a rank sprite in place of a number. GetRankSpriteName
            // receives index + 1, so index 0 asks for rank 1. The sprite is set only while it is
            // inactive and has no children. Later rows show the number label and hide the sprite.
            switch (index)
            {
                case 0:
                case 1:
                case 2:
                    if (!bgSprite.gameObject.activeSelf && bgSprite.gameObject.gameObject.transform.childCount == 0)
                    {
                        bgSprite.spriteName = UIUtils.GetRankSpriteName((byte)(index + 1));
                        NGUITools.SetActive(bgSprite, true);
                    }
                    NGUITools.SetActive(numLabel, false);
                    break;
                default:
                    numLabel.text = (index + 1).ToString();
                    NGUITools.SetActive(numLabel, true);
                    NGUITools.SetActive(bgSprite, false);
                    break;
            }
            obj.SetActive(true);
            // In TW_CHECK mode the vip label on each row is hidden.
            if (GameConfig.FuncMode == FUNCTION_MODE.TW_CHECK)
            {
                NGUITools.SetActive(NGUITools.FindInChild<UILabel>(obj, "vipLabel"), false);
            }

            // The local player's own row gets the highlight color and background. Other rows
            // alternate backgrounds by index parity, so index 0 gets "liebiaodi1" and index 1 gets
            // "liebiaodi2".
            if (rank.role[0].userid == MeVo.instance.Id)
            {
                nameLabel.color = ColorConst.Color1_color;
                zhanli.color = ColorConst.Color1_color;
                numLabel.color = ColorConst.Color1_color;
                bgImage.spriteName = "liebiaodi3";
            }
            else
            {
                nameLabel.color = ColorConst.Color4_color;
                zhanli.color = ColorConst.Color4_color;
                numLabel.color = ColorConst.Color4_color;
                bgImage.spriteName = index % 2 == 0 ? "liebiaodi1" : "liebiaodi2";
            }
        }

        /// <summary>
        /// The name label sits directly under its row, so the parent's name gives the index. For
        /// example, a parent named "0003" parses to 3 and opens the info view for RankMsg.info[3].
        /// The leaderboard is closed afterwards.
        /// </summary>
        void onNameClick(GameObject go)
        {
            int pos = int.Parse(go.transform.parent.name);
            PRank selectPRank = RankMsg.info[pos];

            Singleton<OtherInfoView>.Instance.OpenView(selectPRank.role[0].userid);
            Singleton<TopListView>.Instance.CloseView();
        }

        /// <summary>
        /// Opens the info view for the selected entry, using selectedPos, which SetSelectedPos last
        /// stored.
        /// </summary>
        void ShowOnClick(GameObject go)
        {
            PRank selectPRank = RankMsg.info[selectedPos];

            Singleton<OtherInfoView>.Instance.OpenView(selectPRank.role[0].userid);
            Singleton<TopListView>.Instance.CloseView();
        }

        /// <summary>
        /// 隐藏所有item
        /// </summary>
        void disableAllRankInfo()
        {
            // The scroll view is reset to the top before the rows are hidden. SetRank calls this
            // when the rank type changes, so rows from the old type do not stay visible.
            scrollView.ResetPosition();
            foreach (var item in rankInfoList)
                item.SetActive(false);
        }

        /// <summary>
        /// Moves the shared highlight under the chosen row and centers it there. It then records
        /// the position and refreshes the side panel, so pos must be a valid index into both
        /// rankInfoList and RankMsg.info.
        /// </summary>
        void SetSelectedPos(int pos)
        {
            selected.transform.parent = rankInfoList[pos].transform;
            selected.transform.localPosition = Vector3.zero;
            selected.SetActive(true);

            selectedPos = pos;
            SetSelectedRoleInfo(pos);
        }
        /// <summary>
        /// 设置选中的玩家信息
        /// </summary>
        /// <param name="pos"></param>
        void SetSelectedRoleInfo(int pos)
        {
            PRank rank = RankMsg.info[pos];
            // The model is rebuilt only for a different entry, or for every selection when the
            // type is 27. Both the old role model and the old displayed model are destroyed first.
            if (currentPRank != rank || type == 27)
            {
                if (role != null)
                {
                    GameObject.Destroy(role);
                    role = null;
                }
                if (modelDisplay != null)
                {
                    GameObject.Destroy(modelDisplay);
                }
                // Types 28, 26, 27, and type 24 with a nonzero data[1] load a model bundle by id.
                // They differ only in the table used to find the model and in the height, angle
                // and scale values. For example, modelId 1001 gives the material path
                // "Model/Monster/1001/FBX/Materials/100100.assetbundle".
                if (type == 28)
                {
                    var awakedata = BaseDataMgr.instance.GetDataById<SysFightAwakeVo>((uint)rank.data[0]);
                    this.modelId = awakedata.model;//怪物ID
                    this.model_hight = 0;
                    this.show_angle = awakedata.show_angle;
                    this.model_ratio = awakedata.model_radio;
                    this.mappingUrl = "Model/Monster/" + modelId + "/FBX/Materials/" + modelId + "00.assetbundle";
                    BatchLoader.LoadUnit("Model/Monster/" + modelId + "/Model/" + modelId + ".assetbundle", this.mappingUrl, LoadModelCallBack);
                }
                else if (type == 26)
                {
                    var dancerdata = BaseDataMgr.instance.GetDataById<SysDancerAdvanceVo>((uint)rank.data[0]);
                    this.modelId = (uint)dancerdata.dancer;//怪物ID
                    this.model_hight = 0;
                    this.show_angle = dancerdata.show_angle;
                    this.model_ratio = 120;
                    this.mappingUrl = "Model/Monster/" + modelId + "/FBX/Materials/" + modelId + "00.assetbundle";
                    BatchLoader.LoadUnit("Model/Monster/" + modelId + "/Model/" + modelId + ".assetbundle", this.mappingUrl, LoadModelCallBack);
                }
                else if (type == 27)
                {
                    var data = BaseDataMgr.instance.GetDataById<SysSpellbook>((uint)rank.data[0]);
                    this.modelId = data.model;//怪物ID
                    this.model_hight = 50;
                    this.show_angle = data.show_angle;
                    this.model_ratio = 200;
                    this.mappingUrl = "Model/Monster/" + modelId + "/FBX/Materials/" + modelId + "00.assetbundle";
                    BatchLoader.LoadUnit("Model/Monster/" + modelId + "/Model/" + modelId + ".assetbundle", this.mappingUrl, LoadModelCallBack);
                }
                else if (type == 24 && rank.data.Count > 1 && rank.data[1] != 0)
                {
                    var dancerdata = BaseDataMgr.instance.GetDataById<SysElfVo>((uint)rank.data[1]);
                    this.modelId = (uint)dancerdata.model;//怪物ID
                    this.model_hight = 50;
                    this.show_angle = 180;
                    this.model_ratio = 150;
                    this.mappingUrl = "Model/Monster/" + modelId + "/FBX/Materials/" + modelId + "00.assetbundle";
                    BatchLoader.LoadUnit("Model/Monster/" + modelId + "/Model/" + modelId + ".assetbundle", this.mappingUrl, LoadElfModelCallBack);
                }
                else
                {
                    // All other types build the player's character from the role's job, weapon,
                    // fashion and wing, and place it through LoadRoleImage once it has been
                    // created.
                    RoleDisplay RoleModel = new RoleDisplay();
                    RoleModel.CreateRole(rank.role[0].job, rank.role[0].weapon, rank.role[0].weaponStar,
                                         rank.role[0].fashion, 0, rank.role[0].wing, 0,
                                        (obj) =>
                                        {
                                            LoadRoleImage(RoleModel, obj, rank);
                                        }, 1, true, 0, false);
                }               
                // The name line joins the reborn/level text, two spaces and the role name. The vip
                // icon stays hidden in TW_CHECK mode or when vip is 0.
                name.text = Singleton<RoleRebornMode>.Instance.GetRebornAndLv((int)rank.role[0].lvl) + "  " + rank.role[0].name;
                zhanli.text = rank.role[0].fightpoint.ToString();
                sprVip.spriteName = UIUtils.GetVipSpriteName(rank.role[0].vip);

                NGUITools.SetActive(sprVip, GameConfig.FuncMode != FUNCTION_MODE.TW_CHECK && rank.role[0].vip > 0);
            }
            // This is updated even when no reload happened, so the next comparison uses the entry
            // now selected.
            currentPRank = rank;
        }
        /// <summary>
        /// 加载排行榜展示形象图像回调
        /// </summary>
        /// <param name="obj"></param>
        void LoadModelCallBack(GameObject obj)
        {
            // The load finishes asynchronously. If the view has closed in the meantime, the new
            // object is destroyed and nothing is attached.
            if (!this.IsOpened)
            {
                GameObject.Destroy(obj);
                return;
            }

            if (modelDisplay != null)
            {
                GameObject.Destroy(modelDisplay);
            }

            modelDisplay = obj;

            // The mouse spin control is pointed at the new model, so dragging rotates it.
            spin.target = modelDisplay.transform;

            obj.transform.parent = FindChild("left/modelbg/modelContianer").transform;
            obj.transform.localPosition = new Vector3(0, model_hight, 0);
            obj.transform.localRotation = Quaternion.Euler(0, show_angle, 0);
            // model_ratio is used directly as a uniform scale. For example, 200 for type 27 gives
            // a scale of (200, 200, 200).
            obj.transform.localScale = new Vector3(model_ratio, model_ratio, model_ratio);
            // Any collider on the model is disabled.
            if (obj.GetComponent<BoxCollider>() != null)
            {
                obj.GetComponent<BoxCollider>().enabled = false;
            }
            // For type 27 the "show" clip is played, but only if the model's Animation component
            // actually contains a state with that name.
            if (type == 27)
            {
                var animation = modelDisplay.GetComponentInChildren<Animation>();
                foreach (AnimationState animationstate in animation)
                {
                    if (animationstate.name == ("show"))
                    {
                        animation.Play("show");
                    }
                }
            }
            // The model is moved to the "Mode" layer along with its children.
            NGUITools.SetLayer(obj, LayerMask.NameToLayer("Mode"));
        }

        //宠物排行榜外形显示
        void LoadElfModelCallBack(GameObject obj)
        {
            if (!this.IsOpened)
            {
                GameObject.Destroy(obj);
                return;
            }

            if (modelDisplay != null)
            {
                GameObject.Destroy(modelDisplay);
            }

            modelDisplay = obj;

            spin.target = modelDisplay.transform;

            obj.transform.parent = FindChild("left/modelbg/modelContianer").transform;
            obj.transform.localPosition = new Vector3(0, model_hight, 0);
            obj.transform.localRotation = Quaternion.Euler(0, show_angle, 0);
            var lacalCartoonModel = obj.transform.localScale;
            var cartoonX = lacalCartoonModel.x * 0.7f;
            var cartoonY = lacalCartoonModel.y * 0.7f;
            var cartoonZ = lacalCartoonModel.z * 0.7f;
            obj.transform.localScale = new Vector3(cartoonX, cartoonY, cartoonZ);
            if (obj.GetComponent<BoxCollider>() != null)
            {
                obj.GetComponent<BoxCollider>().enabled = false;
            }
            if (type == 27)
            {
                var animation = modelDisplay.GetComponentInChildren<Animation>();
                foreach (AnimationState animationstate in animation)
                {
                    if (animationstate.name == ("show"))
                    {
                        animation.Play("show");
                    }
                }
            }
            NGUITools.SetLayer(obj, LayerMask.NameToLayer("Mode"));
        }


        /// <summary>
        /// Places a player character built by RoleDisplay. The previous role is destroyed before
        /// the open check, so a callback that arrives after closing still clears the old model and
        /// then disposes the new one.
        /// </summary>
        void LoadRoleImage(RoleDisplay RoleModel, GameObject obj, PRank rank)
        {
            if (role != null)
            {
                GameObject.Destroy(role);
                role = null;
            }

            if (!this.IsOpened)
            {
                RoleModel.Dispose();
                return;
            }

            role = obj;


            role.transform.parent = FindChild("left/modelbg/modelContianer").transform;
            role.transform.localPosition = Vector3.zero;
            // The default pose faces the character 180 degrees around Y at a fixed scale of 170.
            // Mount types replace these values below.
            role.transform.localRotation = Quaternion.AngleAxis(180, Vector3.up);
            role.transform.localScale = new Vector3(170, 170, 170);

            // The spin control rotates the first child of the role object, not the role object
            // itself.
            spin.target = role.transform.GetChild(0);

            // A BoxCollider is added if the clothing object has none, and is then disabled in
            // every case.
            if (RoleModel.GoCloth.GetComponent<BoxCollider>() == null)
            {
                RoleModel.GoCloth.AddComponent<BoxCollider>();
            }
            RoleModel.GoCloth.GetComponent<BoxCollider>().enabled = false;


            RoleModel.GoCloth.GetComponent<ActionMgr>().CheckIsShowCityState(100, 1, true, 0);

            // For type 23, data[0] is a mount id. If the mount entry is not found, the method
            // returns and the character keeps the default angle and scale with no mount. Otherwise
            // the character is mounted and every child of the clothing object is hidden.
            if (type == 23)
            {
                var mountVo = BaseDataMgr.instance.GetDataById<SysMountAdvance>((uint)rank.data[0]);
                if (mountVo == null)
                {
                    return;
                }

                role.transform.localRotation = Quaternion.AngleAxis(mountVo.show_angle, Vector3.up);
                // model_radio is used directly as the scale, so a value of 150 gives a scale of 150.
                float ratio = (float)mountVo.model_radio;
                role.transform.localScale = new Vector3(ratio, ratio, ratio);

                RoleModel.ChangeMount((uint)rank.data[0], 1, 0);

                for (int i = 0; i < RoleModel.GoCloth.transform.childCount; i++)
                {
                    RoleModel.GoCloth.transform.GetChild(i).gameObject.SetActive(false);
                }
            }
            else
            {
                // Other types call ChangeMount with 0 and make every clothing child visible again.
                RoleModel.ChangeMount(0, 0, 0);
                for (int i = 0; i < RoleModel.GoCloth.transform.childCount; i++)
                {
                    RoleModel.GoCloth.transform.GetChild(i).gameObject.SetActive(true);
                }
            }
        }

        /// <summary>
        /// Rows are named by index when they are created, so the name parses straight back to the
        /// position that is selected.
        /// </summary>
        void OnRoleRankInfoClick(GameObject obj)
        {
            int pos = int.Parse(obj.name);
            SetSelectedPos(pos);
        }

        /// <summary>
        /// Entry point that receives a page for a rank type. A change of type marks the data as new
        /// and clears the rows, so that the first entry is auto-selected later.
        /// </summary>
        public void SetRank(UInt16 type, RankInfoMsg_20_1 msg)
        {
            if (this.type != type)
            {
                isNew = true;
                disableAllRankInfo();
            }

            RankMsg = msg;

            this.type = type;
            // A null message means there is no data yet. The "more" row is hidden, a fetch is
            // requested, and the waiting view is opened.
            if (RankMsg == null)
            {
                addMore.SetActive(false);
                Singleton<TopListView>.Instance.AddMore();
                Singleton<WaitingView>.Instance.OpenView(true, null);
            }
            else
            {
                // The "more" row shows only while pages remain. For example, page 1 of 3 shows it,
                // and page 3 of 3 hides it.
                addMore.SetActive(RankMsg.page < RankMsg.pageSum);

                spin.gameObject.SetActive(true);
                left.SetActive(true);
                rightObj.SetActive(true);
                Singleton<TopListView>.Instance.noneObj.SetActive(false);


                SetRankTitle(type);
                SetRankInfo(type, RankMsg);


                // With entries present, the first row is selected after a type change, and is
                // always selected for type 27. Appending a page of the same type keeps the current
                // selection.
                if (RankMsg.info.Count > 0)
                {
                    if (isNew || type == 27)
                    {
                        SetSelectedPos(0);
                        isNew = false;
                    }

                    if (!init)
                    {
                        init = true;
                        scrollView.ResetPosition();
                    }
                }
                else
                {
                    // An empty list hides the panels and the highlight and shows TopListView's
                    // empty-state object.
                    spin.gameObject.SetActive(false);
                    left.SetActive(false);
                    rightObj.SetActive(false);
                    selected.SetActive(false);
                    Singleton<TopListView>.Instance.noneObj.SetActive(true);
                }
            }
            // In TW_CHECK mode the side panel's vip icon is hidden after everything else has been
            // set.
            if (GameConfig.FuncMode == FUNCTION_MODE.TW_CHECK)
            {
                NGUITools.SetActive(sprVip, false);
            }
        }
    }
}
