/*
 * Shows a PvP battle record: a block of summary stats and a scrolling list of kill, assist and
 * death rows built from the message passed to OpenView(msg). Init finds the labels and seeds two
 * object pools, one for rows and one for divider lines, with the template objects from the prefab.
 * After the view opens, the summary labels are filled and UpdateItemList lays rows and dividers
 * out top-down by moving a shared y cursor. Pooled objects are reused through index counters that
 * reset on each rebuild, and unused objects are hidden afterwards.
 */
using System.Collections.Generic;
using com.game.data;
using com.game.manager;
using com.game.utils;
using com.game.module.test;
using UnityEngine;
using PCustomDataType;
using Proto;

namespace com.game.module.PVPLd
{
    public class PvpLdRecordView : BaseView<PvpLdRecordView>
    {
        /// <summary>
        /// Matched against the integer type field of each log entry; any other value gets a row
        /// with no branch text set.
        /// </summary>
        public enum LogType
        {
            Kill = 1,
            Assist = 2,
            Dead = 3
        };

        /// <summary>
        /// NGUI colour tag wrapped around title names and summary numbers.
        /// </summary>
        public string titleColorStr = "[FFBA00]";
        
        private UILabel labScore;
        private UILabel labKill;
        private UILabel labAssist;
        private UILabel labDead;
        private UILabel labTime;
        private UILabel labConKill;
        private UILabel labBuff;
        private Button btnClose;

        /// <summary>
        /// Row pool; entry 0 is the prefab's own template row, so the template is reused as the
        /// first visible row.
        /// </summary>
        private List<GameObject> itemList;
        private List<GameObject> sepList;

        private UIGrid itemListGrid;
        private UIScrollView itemListScrollView;
        private GameObject logItemObj;
        private GameObject sepObj;
        private GameObject noneObj;

        private PvpLdRecordMsg_59_4 recordMsg;

        // 分割线和消息从上往下排列的索引
        private int sepIndex;
        private int itemIndex;
        /// <summary>
        /// Running y position for the next row. It starts at 0 and only decreases, so rows stack
        /// downward.
        /// </summary>
        private float curY;
        /// <summary>
        /// Vertical space each row takes, in local units.
        /// </summary>
        private float ContentHeight = 20;
        /// <summary>
        /// Extra space added after a divider.
        /// </summary>
        private float SepHeight = 10;

        public override string url 
        {
            get { return "UI/PVPLuanDou/PvpLdRecordView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.TopUILabyer; }
        }

        public override ViewType viewType
        {
            get { return ViewType.CityView; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        /// <summary>
        /// Must be used instead of the bare OpenView so recordMsg is set before HandleAfterOpenView
        /// reads it.
        /// </summary>
        public void OpenView(PvpLdRecordMsg_59_4 msg)
        {
            recordMsg = msg;
            OpenView();
        }

        protected override void Init()
        {
            btnClose = this.FindInChild<Button>("part/btn_close ");
            btnClose.onClick = CloseOnClick;

            labScore = this.FindInChild<UILabel>("part/score");
            labKill = this.FindInChild<UILabel>("part/kill");
            labAssist = this.FindInChild<UILabel>("part/assist");
            labDead = this.FindInChild<UILabel>("part/dead");
            labTime = this.FindInChild<UILabel>("part/time");
            labConKill = this.FindInChild<UILabel>("part/conkill");
            labBuff = this.FindInChild<UILabel>("part/buff");

            logItemObj = FindChild("part/bg/scrollView/item");
            sepObj = FindChild("part/bg/scrollView/fenggexian");
            noneObj = FindChild("none");
            // Hidden until UpdateItemList knows whether the log is empty.
            noneObj.SetActive(false);
            itemListScrollView = this.FindInChild<UIScrollView>("part/bg/scrollView");
            
            InitItemList();
        }

        private void CloseOnClick(GameObject go)
        {
            CloseView();
        }

        private void InitItemList()
        {
            itemList = new List<GameObject>();
            itemList.Add(logItemObj);

            sepList = new List<GameObject>();
            sepList.Add(sepObj);
        }

        /// <summary>
        /// Hands out the next divider from the pool, cloning the template under the same parent
        /// when the pool runs short. Every call advances sepIndex and activates the returned
        /// object.
        /// </summary>
        private GameObject GetSeqObj()
        {
            if (sepIndex >= sepList.Count)
            {
                var item = GameObject.Instantiate(sepObj) as GameObject;
                item.transform.parent = sepObj.transform.parent.transform;
                // Only x and z matter here, because SetObjPosition overwrites y.
                item.transform.localPosition = sepObj.transform.localPosition;
                item.transform.localRotation = Quaternion.identity;
                item.transform.localScale = Vector3.one;
                NGUITools.SetLayer(item, LayerMask.NameToLayer("NGUI"));

                sepList.Add(item);
            }

            var current = sepList[sepIndex++];
            current.SetActive(true);

            return current;
        }

        /// <summary>
        /// Same pooling as GetSeqObj but for rows.
        /// </summary>
        private GameObject GetItemObj()
        {
            if (itemIndex >= itemList.Count)
            {
                var item = GameObject.Instantiate(logItemObj) as GameObject;
                item.transform.parent = logItemObj.transform.parent.transform;
                // The y value is overwritten by SetObjPosition, and x is zeroed rather than copied
                // from the template.
                item.transform.localPosition = Vector3.zero;
                item.transform.localRotation = Quaternion.identity;
                item.transform.localScale = Vector3.one;
                NGUITools.SetLayer(item, LayerMask.NameToLayer("NGUI"));
                
                itemList.Add(item);
            }
            var current = itemList[itemIndex++];
            current.SetActive(true);

            return current;
        }

        /// <summary>
        /// Deactivates pooled objects beyond what this rebuild used, so rows from a longer earlier
        /// log disappear. The pools never shrink.
        /// </summary>
        private void HideRemainObj()
        {
            while (sepIndex < sepList.Count)
                sepList[sepIndex++].SetActive(false);

            while (itemIndex < itemList.Count)
                itemList[itemIndex++].SetActive(false);
        }

        /// <summary>
        /// Rebuilds the list from recordMsg.log. When log is null it returns before resetting the
        /// counters, so the previous layout stays as it was.
        /// </summary>
        private void UpdateItemList()
        {
            var log = recordMsg.log;
            if (log == null)
            {
                return;
            }

            curY = 0;
            sepIndex = 0;
            itemIndex = 0;
            
            // The placeholder shows only for an empty, non-null log.
            noneObj.SetActive(log.Count == 0);
            for (int i = 0; i < log.Count; i++)
            {
                // Index 0 selects the main row. A kill entry also gets a second row with index 1,
                // so N kills add 2N rows.
                SetItemData(GetItemObj(), log[i], 0);
                
                // 击杀需要显示2条消息
                if (log[i].type == (int)LogType.Kill)
                {
                    SetItemData(GetItemObj(), log[i], 1);
                }
            }

            HideRemainObj();
        }

        /// <summary>
        /// Places one row at curY, fills it by type, then moves the cursor. For a kill, the index 0
        /// row shows the victim and score with no divider. The index 1 row hides time and score,
        /// shows the title from titleId1 and is followed by a divider. Trace for one kill from curY
        /// 0: row one at 0, curY becomes -20. Row two at -20, curY becomes -40. Divider at -35,
        /// curY becomes -50.
        /// </summary>
        private void SetItemData(GameObject go, PPvpLdLog logData, int index)
        {
            go.SetActive(true);
            SetObjPosition(go);

            var labAction = NGUITools.FindInChild<UILabel>(go, "action");
            var labScore = NGUITools.FindInChild<UILabel>(go, "score");
            var labName = NGUITools.FindInChild<UILabel>(go, "name");
            var labTime = NGUITools.FindInChild<UILabel>(go, "time");
            // Re-enables labels that an earlier use of this pooled row may have hidden.
            NGUITools.SetActive(labTime, true);
            NGUITools.SetActive(labScore, true);
            NGUITools.SetActive(labName, true);

            labTime.text = TimeUtil.GetTimeMmss(logData.time);

            bool needSeq = true;
            if (logData.type == (int) LogType.Kill && index == 0)
            {
                needSeq = false;
                
                labAction.text = LanguageManager.GetWord("PvpLdRecordView_ActionKill");                
                labName.text = GetTitleRolename(logData.name, logData.titleId);
                labScore.text = string.Format(LanguageManager.GetWord("PvpLdRecordView_GetScore"), logData.score);

            }
            else if (logData.type == (int) LogType.Kill)
            {
                NGUITools.SetActive(labTime, false);
                NGUITools.SetActive(labScore, false);
                
                labAction.text = LanguageManager.GetWord("PvpLdRecordView_ActionDone");

                var data = BaseDataMgr.instance.GetDataById<SysTitleVo>(logData.titleId1);
                labName.text = ColorUtils.GetColorText(titleColorStr, data.name);
        
            }
            else if(logData.type == (int)LogType.Assist)
            {
                labAction.text = LanguageManager.GetWord("PvpLdRecordView_ActionAssist");

                labName.text = GetTitleRolename(logData.name, logData.titleId);
                labScore.text = string.Format(LanguageManager.GetWord("PvpLdRecordView_GetScore"), logData.score);
            }
            else if (logData.type == (int) LogType.Dead) //专门写一个格式
            {                
                // The name is folded into the action text instead.
                NGUITools.SetActive(labName, false);
                NGUITools.SetActive(labScore, false);

                labAction.text = string.Format(LanguageManager.GetWord("PvpLdRecordView_ActionDead"),
                    GetTitleRolename(logData.name, logData.titleId));
            }

            curY -= ContentHeight;

            if (needSeq)
            {
                // 绘制分割线
                var itemS = GetSeqObj();
                // The divider sits 5 units above the cursor, inside the row that was just placed.
                SetObjPosition(itemS, 5f);

                curY -= SepHeight;
            }
        }

        /// <summary>
        /// Changes only the local y, to curY plus delta, and keeps the existing x and z.
        /// </summary>
        private void SetObjPosition(GameObject obj, float delta = 0)
        {
            var pos = obj.transform.localPosition;
            pos.y = curY + delta;
            obj.transform.localPosition = pos;
        }

        /// <summary>
        /// Wraps the name in a fixed colour tag and appends the title in parentheses only when
        /// titleId resolves to a SysTitleVo.
        /// </summary>
        private string GetTitleRolename(string name, uint titleId)
        {
            var str = ColorUtils.GetColorText("[009CED]", name);

            var data = BaseDataMgr.instance.GetDataById<SysTitleVo>(titleId);
            if (data != null)
            {
                str += "(" + ColorUtils.GetColorText(titleColorStr, data.name) + ")";
            }
            return str;
        }

        /// <summary>
        /// Fills each summary label by formatting a localized template with the coloured value,
        /// then builds the list.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            labScore.text = string.Format(LanguageManager.GetWord("PvpLdRecordView_Score"),
                ColorUtils.GetColorText(titleColorStr,recordMsg.score.ToString()));
            labKill.text = string.Format(LanguageManager.GetWord("PvpLdRecordView_Kill"),
                ColorUtils.GetColorText(titleColorStr, recordMsg.kill.ToString()));
            labAssist.text = string.Format(LanguageManager.GetWord("PvpLdRecordView_Assist"),
                ColorUtils.GetColorText(titleColorStr, recordMsg.assist.ToString()));
            labDead.text = string.Format(LanguageManager.GetWord("PvpLdRecordView_Dead"),
                ColorUtils.GetColorText(titleColorStr, recordMsg.dead.ToString()));
            labTime.text = string.Format(LanguageManager.GetWord("PvpLdRecordView_Time"),
                ColorUtils.GetColorText(titleColorStr, TimeUtil.GetTimeMmss(recordMsg.time)));
            labConKill.text = string.Format(LanguageManager.GetWord("PvpLdRecordView_ConKill"),
                ColorUtils.GetColorText(titleColorStr, recordMsg.seqKill.ToString()));
            labBuff.text = string.Format(LanguageManager.GetWord("PvpLdRecordView_Buff"),
                ColorUtils.GetColorText(titleColorStr, recordMsg.buffNum.ToString()));
            
            UpdateItemList();
        }
    }
}
