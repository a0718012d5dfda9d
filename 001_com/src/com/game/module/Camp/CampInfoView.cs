/*
 * Shows the player's camp page: camp title and notice, the camp leader, the player's own credit,
 * rank and side-job, gift progress, and a credit ranking list. Opening the view sends a 115_1
 * request. CampMode stores the reply and raises UPDATE_CAMP_INFO, which UpdateGoodsHandler routes
 * to UpdateInfo. The ranking button sends 115_8, whose reply raises UPDATE_CAMP_CREDITRANK and
 * fills the list in UpdateTopList. Both handlers use widgets looked up in Init, so Init must have
 * run first. m_info keeps the last camp info, so closing the view can send back a notice edited by
 * a player whose jobId is 1.
 */
using System;
using System.Collections.Generic;
using Proto;
using UnityEngine;
using com.u3d.bases.debug;
using com.game.data;
using com.game.manager;
using com.game.vo;
using com.game.Public.Confirm;
using com.game.sound;
using com.game.utils;
using com.game.module.test;
using com.u3d.bases.display;
using com.u3d.bases.display.character;
using com.game.module.main;
using com.game.utils;
using com.game.Public.UICommon;
using com.game.Public.Message;
using Com.Game.Module.Role;

namespace Com.Game.Module.Camp
{
    /// <summary>
    /// Ranking rows are cloned from one template row and kept in TopListObjs, so later refreshes
    /// reuse them instead of creating new ones.
    /// </summary>
    class CampInfoView : BaseView<CampInfoView>
    {
        UILabel lab_title;

        UILabel lab_note;
        UILabel lab_credit;
        UILabel lab_job;
        UILabel lab_rank;
        UILabel lab_jobnext;
        UILabel lab_name;

        HeadSpriteIcon spr_leaderIcon;
        HeadSpriteIcon spr_Icon;
        UILabel lab_leaderName;
        UILabel lab_leaderJob;

        Button btn_vip;
        Button btn_privilege;

        ItemContainer ic_gift;
        UILabel lab_gift;
        UISlider sli_gift;

        UILabel lab_score;
        UILabel lab_scoretxt;
        UILabel lab_giftvalue;

        UIInput m_input;

        UITexture tang;
        UITexture yan;
        UITexture tangT;
        UITexture yanT;

        Button btn_TopList;
        GameObject change;

        GameObject topList;

        /// <summary>
        /// Template row, found as grid child "0". It also serves as row 0, so its name matches its
        /// index just as the clones' names do.
        /// </summary>
        GameObject itemObj;
        UIGrid grid;
        /// <summary>
        /// Rows in display order. A row's index in this list equals its GameObject name, which
        /// onNameClick parses back into a list index.
        /// </summary>
        List<GameObject> TopListObjs;

        /// <summary>
        /// Camp info from the last UPDATE_CAMP_INFO. It is null until the first reply arrives.
        /// </summary>
        CampInfoMsg_115_1 m_info;



        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }
        }

        public override int panelID
        {
            get
            {
                // Also passed to the rules window, so the window shows the text for this panel.
                return 293;
            }
        }

        public override bool waiting
        {
            get
            {
                return true;
            }
        }

        public override bool isDestroy
        {
            get
            {
                return false;
            }
        }

        public CampInfoView()
        {
            
        }

        protected override void Init()
        {
            // The privilege sub-view takes over the "privilege" child of this view as its own
            // object.
            Singleton<CampPrivilegeView>.Instance.gameObject = FindChild("privilege");

            FindInChild<Button>("TopList/btnTopListClose").onClick = delegate(GameObject o)
            {
                topList.SetActive(false);
            };

            TopListObjs = new List<GameObject>();

            itemObj = FindChild("TopList/scrollview/grid/0");
            // The template is hidden, so it only shows once UpdateTopList fills it, and clones
            // made from it start hidden too.
            itemObj.SetActive(false);
            TopListObjs.Add(itemObj);

            grid = FindInChild<UIGrid>("TopList/scrollview/grid");
            // After each Reposition the scroll view resets its position, so a refreshed list is
            // shown from the start.
            grid.onReposition = base.FindInChild<UIScrollView>("TopList/scrollview").ResetPosition;

            topList = FindChild("TopList");
            // Hidden until a ranking reply arrives; UpdateTopList makes it visible.
            topList.SetActive(false);

            btn_TopList = FindInChild<Button>("btnTopList");
            btn_TopList.onClick = delegate(GameObject o)
            {
                // Only requests the ranking. The list appears when CampMode raises
                // UPDATE_CAMP_CREDITRANK with the reply.
                Singleton<CampControl>.Instance.Send115_8();
            };

            btn_privilege = FindInChild<Button>("right/btn_privilege");
            btn_privilege.onClick = delegate(GameObject o)
            {
                Singleton<CampPrivilegeView>.Instance.OpenView();
            };

            FindInChild<Button>("rule").onClick = delegate(GameObject o) 
            {
                com.game.Public.Rules.RulesView.instance.ShowWindow(panelID);
            };

            lab_title = FindInChild<UILabel>("left/Panel/lab_title");

            lab_note = FindInChild<UILabel>("left/notelist/lab_text");
            lab_note.text = string.Empty;
            lab_leaderJob = FindInChild<UILabel>("left/leader/lab_jobname");
            lab_leaderName = FindInChild<UILabel>("left/leader/lab_name");
            spr_leaderIcon = NGUITools.AddMissingComponent<HeadSpriteIcon>(FindChild("left/leader/icon"));
            spr_leaderIcon.gameObject.SetActive(true);

            spr_Icon = NGUITools.AddMissingComponent<HeadSpriteIcon>(FindChild("right/myinfo/icon"));
            spr_Icon.gameObject.SetActive(true);
            lab_name = FindInChild<UILabel>("right/myinfo/lab_name");
            btn_vip = FindInChild<Button>("right/myinfo/btn_vip");
            lab_credit = FindInChild<UILabel>("right/myinfo/lab_credit");
            lab_job = FindInChild<UILabel>("right/myinfo/lab_job");
            lab_rank = FindInChild<UILabel>("right/myinfo/lab_rank");
            lab_jobnext = FindInChild<UILabel>("right/myinfo/lab_jobnext");

            lab_gift = FindInChild<UILabel>("right/lab_gift");
            sli_gift = FindInChild<UISlider>("right/sli_gift");
            lab_giftvalue = FindInChild<UILabel>("right/sli_gift/txt");
            ic_gift = NGUITools.AddMissingComponent<ItemContainer>(FindChild("right/spr_gift")).initContainer();

            lab_score = FindInChild<UILabel>("right/lab_score");
            lab_scoretxt = FindInChild<UILabel>("right/lab_score/lab_scoretxt");

            m_input = FindInChild<UIInput>("left/notelist");
            tang = FindInChild<UITexture>("left/bg/tang");
            yan = FindInChild<UITexture>("left/bg/yan");
            tangT = FindInChild<UITexture>("left/Panel/tangT");
            yanT = FindInChild<UITexture>("left/Panel/yanT");
            // All camp art starts hidden; HandleAfterOpenView shows the pair matching the player's
            // camp.
            NGUITools.SetActive(tang, false);
            NGUITools.SetActive(tangT, false);
            NGUITools.SetActive(yan, false);
            NGUITools.SetActive(yanT, false);
            change = FindChild("left/change");
        }

        public override void OpenView()
        {
            // Requests fresh camp info each time the view opens. The reply reaches UpdateInfo
            // through CampMode's UPDATE_CAMP_INFO event.
            CampControl.Instance.Send115_1();
            base.OpenView();
        }

        protected override void HandleAfterOpenView()
        {
            // A ranking panel left open from the last visit is closed. The title outline color and
            // the tang or yan art follow MeVo's camp group; a group outside the three cases leaves
            // both as they were.
            topList.SetActive(false);
            switch (MeVo.instance.campGroup)
            {
                case (byte)campEnum.none:
                    lab_title.effectColor = new Color32(179, 146, 110, 255);
                    NGUITools.SetActive(tang, false);
                    NGUITools.SetActive(tangT, false);
                    NGUITools.SetActive(yan, false);
                    NGUITools.SetActive(yanT, false);
                    break;
                case (byte)campEnum.tang:
                    lab_title.effectColor = new Color32(251, 97, 152, 255);
                    NGUITools.SetActive(tang, true);
                    NGUITools.SetActive(tangT, true);
                    NGUITools.SetActive(yan, false);
                    NGUITools.SetActive(yanT, false);
                    break;
                case (byte)campEnum.yan:
                    lab_title.effectColor = new Color32(88, 118, 191, 255);
                    NGUITools.SetActive(tang, false);
                    NGUITools.SetActive(tangT, false);
                    NGUITools.SetActive(yan, true);
                    NGUITools.SetActive(yanT, true);
                    break;
                
            }
        }

        protected override void HandleBeforeCloseView()
        {
            // Sends the edited notice, if any, as the view closes.
            ChangeNotice();
            base.HandleBeforeCloseView();
        }

        public override void RegisterUpdateHandler()
        {
            // Paired with CancelUpdateHandler. Both use the same method, so the -= there removes
            // the handler added here.
            Singleton<CampMode>.Instance.dataUpdated += UpdateGoodsHandler;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<CampMode>.Instance.dataUpdated -= UpdateGoodsHandler;
        }

        void UpdateGoodsHandler(object sender, int code)
        {
            // Other CampMode codes, such as the kitchen or war ones, are ignored here.
            switch (code)
            {
                case CampMode.UPDATE_CAMP_INFO:
                    UpdateInfo();
                    break;
                case CampMode.UPDATE_CAMP_CREDITRANK:
                    UpdateTopList();
                    break;
            }
        }

        void UpdateTopList()
        {
            List<PCustomDataType.PCampCreditRank> infos = Singleton<CampMode>.Instance.m_CampCreditRankMsg.list;

            // Runs to the larger of the two counts, so each entry gets a row and each surplus row
            // is hidden. Example: with 3 rows and 5 entries, rows 3 and 4 are cloned; with 3 rows
            // and 2 entries, row 2 is hidden.
            for (int i = 0; i < infos.Count || i < TopListObjs.Count; i++)
            {
                // This local shadows the template field; this.itemObj below refers to the
                // template.
                GameObject itemObj = null;
                if (i < TopListObjs.Count)
                {
                    itemObj = TopListObjs[i];
                }

                if (itemObj == null)
                {
                    // New rows are cloned under the grid and named by their index, keeping names
                    // in step with list positions for onNameClick.
                    itemObj = NGUITools.AddChild(grid.gameObject, this.itemObj);
                    itemObj.name = i.ToString();
                    TopListObjs.Add(itemObj);
                }


                if (i >= infos.Count)
                {
                    itemObj.SetActive(false);
                    continue;
                }

                setSingleRankInfo(itemObj, infos[i]);
                itemObj.SetActive(true);
            }

            topList.SetActive(true);
            grid.Reposition();
        }

        void setSingleRankInfo(GameObject obj, PCustomDataType.PCampCreditRank campCreditRank)
        {
            UILabel labName = NGUITools.FindInChild<UILabel>(obj, "name");
            // Underlined so the name reads as a link. The collider is resized to the new text so
            // the whole name is clickable.
            labName.text = "[u]" + campCreditRank.name + "[-]";
            labName.ResizeCollider();
            labName.GetComponent<UIWidgetContainer>().onClick = onNameClick;

            UILabel labNum = NGUITools.FindInChild<UILabel>(obj, "num");

            UILabel labZhanli = NGUITools.FindInChild<UILabel>(obj, "zhanli");
            labZhanli.text = campCreditRank.credit.ToString();


            UISprite sprBg = NGUITools.FindInChild<UISprite>(obj, "background");

            // Positions 1 to 3 show a rank sprite and hide the number; any other position shows
            // the number and hides the background. Example: pos 2 shows the sprite for 2, while
            // pos 7 shows "7".
            switch (campCreditRank.pos)
            {
                case 1:
                case 2:
                case 3:
                    sprBg.spriteName = UIUtils.GetRankSpriteName(campCreditRank.pos);
                    NGUITools.SetActive(sprBg, true);
                    NGUITools.SetActive(labNum, false);
                    break;
                default:
                    labNum.text = campCreditRank.pos.ToString();
                    NGUITools.SetActive(labNum, true);
                    NGUITools.SetActive(sprBg, false);
                    break;
            }


        }

        void onNameClick(GameObject go)
        {
            // Relies on the label's parent being a row named by its index. That index picks the
            // entry from the stored ranking, and the camp view is closed after the other player's
            // info opens.
            int indexOfList = int.Parse(go.transform.parent.name);

            PCustomDataType.PCampCreditRank rank = Singleton<CampMode>.Instance.m_CampCreditRankMsg.list[indexOfList];
            Singleton<OtherInfoView>.Instance.OpenView(rank.id);

            Singleton<CampView>.Instance.CloseView();
        }

        void UpdateInfo()
        {
            m_info = Singleton<CampMode>.Instance.m_CampInfo;


            lab_title.text = GetCampGroup();

            // An empty notice falls back to a default text: one for camp group 1 and another for
            // every other group.
            lab_note.text = m_info.note.Length > 0 ? m_info.note : MeVo.instance.campGroup == 1 ? LanguageManager.GetWord("CampInfoView_100") : LanguageManager.GetWord("CampInfoView_200");

            // Only jobId 1 sees the change control and, further down, keeps an editable notice.
            change.SetActive(m_info.jobId == 1);

            lab_leaderJob.text = GetCampGroup() + LanguageManager.GetWord("CampInfoView_300");

            lab_score.text = string.Format(LanguageManager.GetWord("CampInfoView_400"), m_info.score);
            lab_scoretxt.text = string.Format(LanguageManager.GetWord("CampInfoView_500"), GetCampGroup());

            // With no leader, the name shows a placeholder and the icon is hidden. Otherwise only
            // the first leader entry is shown.
            if (m_info.leader.Count > 0)
            {
                spr_leaderIcon.gameObject.SetActive(true);
                spr_leaderIcon.SetInfo(m_info.leader[0].id, m_info.leader[0].job, m_info.leader[0].customIcon, false);
                lab_leaderName.text = m_info.leader[0].name;
            }
            else
            {
                lab_leaderName.text = LanguageManager.GetWord("CampInfoView_600");
                spr_leaderIcon.gameObject.SetActive(false);
            }

            spr_Icon.SetInfo(MeVo.instance.Id, MeVo.instance.job, MeVo.instance.custom_icon, false);
            lab_name.text = MeVo.instance.Name;
            btn_vip.label.text = MeVo.instance.vip.ToString();
            lab_credit.text = m_info.credit.ToString();
            lab_job.text = SideJobName(m_info.jobId);
            lab_rank.text = m_info.rank.ToString();
            lab_jobnext.text = SideJobName(m_info.standbyJobId);


            // The gift item is looked up in static data by giftId for its name and quality color.
            SysItemVo item = BaseDataMgr.instance.GetDataById<SysItemVo>(m_info.giftId);
            lab_gift.text = ColorUtils.GetEquipColor(item.color, item.name);

            // Gift progress as a fraction. Example: 30 of 120 gives 0.25 on the slider and
            // "30/120" in the label.
            sli_gift.value = (float)m_info.giftExpCur / (float)m_info.giftExpSum;
            lab_giftvalue.text = string.Format("{0}/{1}", m_info.giftExpCur, m_info.giftExpSum);
            ic_gift.setGoods(m_info.giftId);
            ic_gift.updateGoodsSprite();

            if (m_info.jobId != 1)
            {
                // The input and its collider are turned off for other jobs, so the notice cannot
                // be edited.
                m_input.enabled = false;
                NGUITools.FindInChild<BoxCollider>(m_input.gameObject, null).enabled = false;
            }

            // The input shows the stored notice, not the fallback text used by lab_note.
            m_input.value = Singleton<CampMode>.Instance.m_CampInfo.note;
        }

        void ChangeNotice()
        {
            // Only jobId 1 may send. Comparing against the stored notice means an unchanged notice
            // sends nothing.
            if (m_info.jobId != 1) return;
            if (m_input.value.CompareTo(Singleton<CampMode>.Instance.m_CampInfo.note) != 0)
            {
                CampControl.Instance.Send115_5(m_input.value);
            }
        }

        string SideJobName(uint id)
        {
            SysSideJobVo vo = CampMode.GetSideJob(id);
            // An id with no side-job record shows a placeholder word instead of a name.
            if (vo == null)
            {
                return LanguageManager.GetWord("CampInfoView_700");
            }
            return vo.name;
        }

        string GetCampGroup()
        {
            string name;
            // Values 0 to 2 each map to their own word; any other value gets a fallback word.
            switch (MeVo.instance.campGroup)
            {
                case 0:
                    name = LanguageManager.GetWord("CampInfoView_800");
                    break;
                case 1:
                    name = LanguageManager.GetWord("CampInfoView_900");
                    break;
                case 2:
                    name = LanguageManager.GetWord("CampInfoView_1000");
                    break;
                default:
                    name = LanguageManager.GetWord("CampInfoView_1100");
                    break;
            }
            return name;
        }
    }
}
