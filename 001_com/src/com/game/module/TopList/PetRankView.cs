/*
 * Drives a pet leaderboard panel. SetRank receives a rank message, reuses or clones one row per
 * entry from a hidden template, and fills the player's own place and a refresh time. Clicking a
 * row moves a highlight onto it and, when the entry differs from the last one shown, loads that
 * pet's 3D model into a spinnable preview on the left. Row GameObjects are named by their list
 * index so click handlers can map a row back to RankMsg.info. Skill icons and press-to-show tips
 * are built from a TrumpVo and shown through the shared TrumpSkillTips instance.
 */
using System.Collections.Generic;
using com.game.data;
using com.game.consts;
using com.game.module.SystemData;
using com.game.module.test;
using Proto;
using com.game.Public.UICommon;
using Com.Game.Module.Manager;
using Com.Game.Module.Role;
using Com.Game.Module.Trump;
using com.game.vo;
using Com.Game.Module.Waiting;
using com.game.manager;
using com.game.utils;
using com.u3d.bases.display.character;
using UnityEngine;
using com.u3d.bases.display;

namespace Com.Game.Module.TopList
{
    internal class PetRankView : BaseView<PetRankView>
    {
        public PetRankView()
        {
            // Readonly, so the constructor is the only place this value is fixed.
            RankNum = 10;
        }

        /// <summary>
        /// Pool of cloned row objects; entry i always displays RankMsg.info[i], and rows are kept
        /// and reused across messages.
        /// </summary>
        private List<GameObject> rankInfoList;
        private GameObject self;
        private GameObject selected;
        /// <summary>
        /// Index into RankMsg.info of the highlighted row, used by ShowProperty.
        /// </summary>
        private int selectedPos;
        private readonly int RankNum;
        private GameObject left;
        private GameObject role;
        private SpinWithMouse spin;
        private GameObject rightObj;
        private GameObject itemMode;
        private GameObject addMore;
        private UIGrid grid;
        private UIScrollView scrollView;
        /// <summary>
        /// Last entry whose model was loaded; compared by reference so clicking the same entry
        /// again does not reload the model.
        /// </summary>
        private PCustomDataType.PRank currentPRank;
        private UILabel name;
        private UILabel zhanli;
        private UILabel timeLabel;
        private ushort type;
        /// <summary>
        /// Whether the scroll view has had its first reset after data arrived.
        /// </summary>
        private bool init;
        private GameObject property;
        private GameObject zizhiTips;
        /// <summary>
        /// Latest message passed to SetRank; row names and selectedPos index into its info list.
        /// </summary>
        private RankInfoMsg_20_1 RankMsg;
        private PetDisplay petDisplay;
        /// <summary>
        /// Set when the rank type changes, so the next non-empty message selects its first row.
        /// </summary>
        private bool isNew;

        public override ViewLayer layerType { get { return ViewLayer.NoneLayer; } }

        protected override void Init()
        {
            init = false;
            type = 0;
            rankInfoList = new List<GameObject>();
            grid = FindInChild<UIGrid>("right/container/oncenter");
            scrollView = FindInChild<UIScrollView>("right/container");
            itemMode = FindChild("right/container/oncenter/0");
            // The first row is only a template for NGUITools.AddChild and stays hidden.
            itemMode.SetActive(false);
            addMore = FindChild("right/container/oncenter/z");
            addMore.GetComponent<UIWidgetContainer>().onClick = AddMore;
            self = FindChild("right/self");
            left = FindChild("left");
            left.SetActive(false);
            selected = FindChild("right/select");
            selected.SetActive(false);
            rightObj = FindChild("right");
            name = FindInChild<UILabel>("left/name");
            zhanli = FindInChild<UILabel>("left/zl");
            timeLabel = FindInChild<UILabel>("right/Time");
            spin = FindInChild<SpinWithMouse>("left/modelbg");
            zizhiTips = FindChild("property/zizhiTips");
            property = FindChild("property");
            property.SetActive(false);
            FindChild("left/btn_show").SetActive(false);
            var trumpSkillTips = FindChild("tipstalent");
            // The tips panel is initialised once here and moved to the TopUI layer so it renders
            // above this view.
            TrumpSkillTips.Instance.init(trumpSkillTips);
            NGUITools.SetLayer(trumpSkillTips, LayerMask.NameToLayer("TopUI"));

        }

        void ShowProperty(GameObject obj)
        {

            // Reads the pet id from data[0] of the selected entry.
            TrumpVo trumpModelVo = TrumpLogic.CreateTrumpVo((uint)RankMsg.info[selectedPos].data[0],1,0,0);
            Singleton<TopListView>.Instance.CloseView();
        }

        void AddMore(GameObject obj)
        {
            Singleton<TopListView>.Instance.AddMore();
        }

        /// <summary>
        /// Grows the row pool only when the message has more entries than rows already exist; rows
        /// past the message count are left as they were and are hidden only by disableAllRankInfo.
        /// </summary>
        private void SetRankInfo(ushort type, RankInfoMsg_20_1 msg)
        {
            var count = msg.info;            
            for (int i = 0, iMax = count.Count; i < iMax; i++)
            {
                if (i >= rankInfoList.Count)
                {
                    rankInfoList.Add(NGUITools.AddChild(grid.gameObject, itemMode));
                    // Zero-padded index name, e.g. row 7 becomes "0007"; int.Parse in the click
                    // handlers turns it back into 7, and padding keeps names sorting in index
                    // order.
                    rankInfoList[i].name = string.Format("{0:d4}", i);
                    rankInfoList[i].GetComponent<UIWidgetContainer>().onClick = OnRoleRankInfoClick;
                }
                setSingleRankInfo(rankInfoList[i], count[i], i);
            }
            grid.Reposition();
            setSelfRankInfo(msg);
            // The refresh time from the server timestamp is shown only in the normal list mode;
            // otherwise the label is cleared.
            if (Singleton<TopListView>.Instance.isNormal)
                timeLabel.text = string.Format(LanguageManager.GetWord("PetRankView_300"), TimeUtil.GetTime(ServerTime.Instance.Timestamp));
            else
                timeLabel.text = string.Empty;

        }

        private void setSelfRankInfo(RankInfoMsg_20_1 msg)
        {
            // A pos of 0 means the player is not on the list, so a localized out-of-rank word is
            // shown instead of a number.
            if (msg.pos != 0)
            {
                NGUITools.FindInChild<UILabel>(self, "numvalue").text = msg.pos.ToString();
            }
            else
            {
                NGUITools.FindInChild<UILabel>(self, "numvalue").text = LanguageManager.GetWord("TopListVIew.OutRank");
            }
        }

        private void setSingleRankInfo(GameObject obj, PCustomDataType.PRank rank, int index)
        {
            // data[0] of the entry is used as the id for the SysTrumpAdvance lookup that supplies
            // the pet name.
            var tvo = BaseDataMgr.instance.GetDataById<SysTrumpAdvance>(((uint)rank.data[0]));
            UILabel nameLabel = NGUITools.FindInChild<UILabel>(obj, "name");
            // Wrapped in underline markup to show the name is clickable.
            nameLabel.text = "[u]" + rank.role[0].name + "[-]";
            // The collider is resized to match the new text so the whole name stays clickable.
            nameLabel.ResizeCollider();
            nameLabel.GetComponent<UIWidgetContainer>().onClick = onNameClick;
            UILabel petName = NGUITools.FindInChild<UILabel>(obj, "petName");
            petName.text = tvo.name;
            UILabel zhanli = NGUITools.FindInChild<UILabel>(obj, "zhanli");
            zhanli.text = rank.data[0].ToString();
            UILabel num = NGUITools.FindInChild<UILabel>(obj, "num");
            UISprite bgsprite = NGUITools.FindInChild<UISprite>(obj, "background");
            UISprite bssprite = NGUITools.FindInChild<UISprite>(obj, "bg");
            // The top three places show a rank sprite, e.g. index 1 gets GetRankSpriteName(2);
            // every other place shows a number, e.g. index 5 shows "6".
            switch (index)
            {
                case 0:
                case 1:
                case 2:
                    // The sprite is assigned only while the background is inactive and has no
                    // children, so a row already set up as a top-three row is left unchanged.
                    if (!bgsprite.gameObject.activeSelf && bgsprite.gameObject.gameObject.transform.childCount == 0)
                    {
                        bgsprite.spriteName = UIUtils.GetRankSpriteName((byte)(index + 1));
                        NGUITools.SetActive(bgsprite, true);
                    }
                    NGUITools.SetActive(num, false);
                    break;
                default:
                    num.text = (index + 1).ToString();
                    NGUITools.SetActive(num, true);
                    NGUITools.SetActive(bgsprite, false);
                    break;
            }
            obj.SetActive(true);
            
            // The player's own entry gets a highlight color and its own background; other rows
            // alternate two backgrounds by even or odd index.
            if(rank.role[0].userid == MeVo.instance.Id)
            {
                nameLabel.color = ColorConst.Color1_color; 
                num.color = ColorConst.Color1_color; 
                zhanli.color = ColorConst.Color1_color;
                petName.color = ColorConst.Color1_color; 
                bssprite.spriteName = "liebiaodi3";
            }
            else
            {
                nameLabel.color = ColorConst.Color4_color;
                num.color = ColorConst.Color4_color;
                zhanli.color = ColorConst.Color4_color;
                petName.color = ColorConst.Color4_color; 
                bssprite.spriteName = index % 2 == 0 ? "liebiaodi1" : "liebiaodi2";
            }
         
        }

        private void onNameClick(GameObject go)
        {
            // Relies on the label's parent carrying the row's zero-padded index name.
            int index = int.Parse(go.transform.parent.name);
            PCustomDataType.PRank rank = RankMsg.info[index];
            // Opens the other player's info view by user id and closes the leaderboard.
            Singleton<OtherInfoView>.Instance.OpenView(rank.role[0].userid);
            Singleton<TopListView>.Instance.CloseView();
         
        }

        private void disableAllRankInfo()
        {
            // Resets the scroll position and hides every pooled row, used when the rank type
            // changes.
            scrollView.ResetPosition();
            foreach (var aeachBattle in rankInfoList)
            {
                aeachBattle.SetActive(false);
            }
        }

        private void SetSelectedPos(int pos)
        {
            // The highlight object is re-parented onto the chosen row and placed at its origin, so
            // it scrolls with that row.
            selected.transform.parent = rankInfoList[pos].transform;
            selected.transform.localPosition = Vector3.zero;
            selected.SetActive(true);
            selectedPos = pos;
            SetSelectedRoleInfo(pos);
        }

        void SetSelectedRoleInfo(int pos)
        {
            var prank = RankMsg.info[pos];
            // The name label and model are refreshed only when the entry object differs from the
            // one shown last.
            if (currentPRank != prank)
            {
                var uiid = (uint)prank.data[0];
                var toSaveDataId = BaseDataMgr.instance.GetDataById<SysTrumpAdvance>(uiid);
                UILabel nameLabel = this.FindInChild<UILabel>("left/top/name");
                nameLabel.text = toSaveDataId.name;
                var trump = TrumpLogic.CreateTrumpVo((uint)prank.data[0],1,0,0);
                loadTrumpModel(trump);
            }
            currentPRank = prank;
        }
        //设置天赋、技能图标
        void showPetSkill(TrumpVo trump)
        {

            List<GameObject> skillList = new List<GameObject>();
            // Slots are the children named "1" to "4"; each press handler captures this trump so
            // the tips match the pet that was shown.
            for (int i = 1; i <= 4; i++)
            {
                skillList.Add(FindChild("left/jineng/" + i));
                FindInChild<Button>("left/jineng/" + i).onPress = (go, value) =>
                {
                    onPetSkillPress(go, value, trump);
                };
            }


            var skilllist = trump.normalSkillList;
            for (int i = 0; i < skillList.Count; i++)
            {
                UISprite icon = NGUITools.FindInChild<UISprite>(skillList[i], "icon");
                icon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
                UILabel label = NGUITools.FindInChild<UILabel>(skillList[i], "Label");
                // Slot 1 always shows the talent skill; slots 2 to 4 show normalSkillList[0] to
                // [2] when that skill exists and is open, e.g. slot 3 uses normalSkillList[1].
                if (i == 0)
                {
                    SysSkillBaseVo petTalentSkill = BaseDataMgr.instance.GetSysSkillBaseVo(trump.talentSkill);
                    icon.spriteName = petTalentSkill.icon.ToString();
                    NGUITools.SetActive(label, false);
                }
                else if (i <= skilllist.Count && skilllist[i - 1].isOpen)
                {
                    icon.spriteName = skilllist[i - 1].skillInfo.icon.ToString();
                    NGUITools.SetActive(label, false);
                }
                else
                {
                    // An empty or closed slot clears the icon and shows its label instead.
                    icon.spriteName = string.Empty;
                    NGUITools.SetActive(label, true);
                }
            }
        }
        //显示tips传trump是当前技能
        void onPetSkillPress(GameObject go, bool value, TrumpVo trumpModelVo)
        {
            if (trumpModelVo == null) return;
            if (value)
            {
                // The slot name maps to a zero-based index: "1" gives 0 for the talent, "3" gives
                // 2 for normalSkillList[1].
                int index = (int.Parse(go.name) - 1);
                if (index >= 1)
                {
                    if (index <= trumpModelVo.normalSkillList.Count && trumpModelVo.normalSkillList[(index - 1)].isOpen)
                    {
                        // Tip x offset grows with the slot, e.g. index 2 gives -60 + 90 = 30.
                        TrumpSkillTips.Instance.ShowNormalSkillTips(trumpModelVo.normalSkillList[(index - 1)],index, -60+index*45 ,-100);
                    }
                }
                else
                {
                    // The talent tip for index 0 is placed at x = -60.
                    TrumpSkillTips.Instance.ShowTalentSkillTips(trumpModelVo, -60+index * 55,-100);
                }
            }
            else
            {
                // Releasing the press closes the tips.
                TrumpSkillTips.Instance.CloseView();
            }

        }

        void loadTrumpModel(TrumpVo trumpModelVo)
        {
            if (this.petDisplay != null)
            {
                // The old display is disposed and cleared first, because the load callback only
                // accepts a model while petDisplay is null.
                this.petDisplay.Dispose();
                this.petDisplay = null;
            }
            trumpModelVo.ModelLoadCallBack = this.onTrumpModelLoadBack;
            // Loading is asynchronous; onTrumpModelLoadBack receives the result.
            PetDisplay.CreatePet(trumpModelVo);
        }

        void onTrumpModelLoadBack(BaseDisplay go)
        {
            // Only the first model to arrive after a clear is kept.
            if (petDisplay == null)
            {
                petDisplay = (PetDisplay)go;
                setModel();
            }

        }

        void setModel()
        {
            // SpinWithMouse rotates the model's first child rather than its root.
            spin.target = petDisplay.GoBase.transform.GetChild(0);
            spin.speed = 3f;
            TrumpVo trump = petDisplay.GetVo() as TrumpVo;
            float scale = TrumpView.ModelDisplayScale(trump.trumpId);
            petDisplay.GoBase.transform.parent = FindChild("left/modelbg/modelContianer").transform;
            petDisplay.GoBase.transform.localPosition = Vector3.zero;
            // The y angle comes from the advance table when the trump has one, otherwise from the
            // base trump table.
            petDisplay.GoBase.transform.localRotation = Quaternion.Euler(petDisplay.GoBase.transform.localRotation.x, (trump.SysAdvance == null ? (float)trump.SysTrump.show_angle : (float)trump.SysAdvance.show_angle), petDisplay.GoBase.transform.localRotation.z);
            // The base ratio is looked up by the trump's grade when no advance data exists; the
            // final scale is this ratio times ModelDisplayScale on all three axes.
            uint modelRadio = trump.SysAdvance == null ? (uint)trump.SysTrump.model_ratio[trump.pTrump.grade] : trump.SysAdvance.model_radio;
            petDisplay.GoBase.transform.localScale = new Vector3(modelRadio * scale, modelRadio * scale, modelRadio * scale);
            // Moved to the Mode layer and its collider disabled so the model is shown but does not
            // take clicks.
            NGUITools.SetLayer(petDisplay.GoBase, LayerMask.NameToLayer("Mode"));
            petDisplay.BoxCollider.enabled = false;
        }
        private void OnRoleRankInfoClick(GameObject obj)
        {
            int index = int.Parse(obj.name);
            SetSelectedPos(index);
        }

        /// <summary>
        /// Because type starts at 0, a first call with type 0 does not set isNew, so no row is
        /// auto-selected for it.
        /// </summary>
        public void SetRank(ushort type, RankInfoMsg_20_1 msg)
        {
            if (this.type != type)
            {
                isNew = true;
                disableAllRankInfo();
            }
            RankMsg = msg;
            this.type = type;
            if (RankMsg == null)
            {
                // A null message hides the add-more row, requests another page from TopListView
                // and shows the waiting view.
                addMore.SetActive(false);
                Singleton<TopListView>.Instance.AddMore();
                Singleton<WaitingView>.Instance.OpenView(true);
            }
            else
            {
                // Add-more stays visible while pages remain, e.g. page 1 of 3 shows it and page 3
                // of 3 hides it.
                addMore.SetActive(RankMsg.page < RankMsg.pageSum);
                Singleton<TopListView>.Instance.noneObj.SetActive(false);
                spin.gameObject.SetActive(true);
                left.SetActive(true);
                rightObj.SetActive(true);
                SetRankInfo(type, RankMsg);
                if (RankMsg.info.Count > 0)
                {
                    // Auto-selection happens once per type change, so later pages of the same type
                    // keep the user's current selection.
                    if (isNew)
                    {
                        SetSelectedPos(0);
                        isNew = false;
                    }
                    // The scroll view is reset only on the first non-empty message after Init.
                    if (!init)
                    {
                        init = true;
                        scrollView.ResetPosition();
                    }
                }
                else
                {
                    // An empty list hides both panels and the highlight and shows TopListView's
                    // empty-state object.
                    spin.gameObject.SetActive(false);
                    left.SetActive(false);
                    rightObj.SetActive(false);
                    selected.SetActive(false);
                    Singleton<TopListView>.Instance.noneObj.SetActive(true);
                }
            }
        }

    }

}
