/*
 * Lists the player's love log entries. On open it draws whatever LoveMode.listLog already holds,
 * asks LoveControl for fresh log data and shows the waiting view; a LoveMode update with code 6
 * redraws the list. Rows are pooled: the prefab's own item is the first row, clones are added only
 * when the log grows, and extra rows are hidden rather than destroyed. Each row shows the entry's
 * date followed by its configured description with the entry's parameters filled in.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using com.game.manager;
using com.game.data;
using com.game.utils;
using com.game.consts;
using com.game.module.test;
using PCustomDataType;

namespace Assets.Scripts.com.game.module.Love
{
    public class LoveLogView : BaseView<LoveLogView>
    {
        private Button btnClose;
        private UIGrid grid;
        private UIScrollView scrollView;
        private GameObject itemObj;
        private List<GameObject> itemList;
        private GameObject noneObj;

        public override string url
        {
            get { return "UI/Love/LoveLogView.assetbundle"; }
        }
        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }
        public override bool isDestroy
        {
            get { return true; }
        }
        protected override void Init()
        {
            btnClose = FindInChild<Button>("btn_close");
            btnClose.onClick = delegate(GameObject go)
            {
                CloseView();
            };

            grid = FindInChild<UIGrid>("loglist/ScrolView/grid");
            scrollView = FindInChild<UIScrollView>("loglist/ScrolView");
            // Each grid reposition also resets the scroll view to its start.
            grid.onReposition = scrollView.ResetPosition;
            itemObj = grid.transform.Find("item").gameObject;
            itemObj.SetActive(false);
            noneObj = FindChild("none");
            noneObj.SetActive(false);
            itemList = new List<GameObject>();
            // The template itself serves as row 0, so the pool never starts empty.
            itemList.Add(itemObj);
        }
        protected override void HandleAfterOpenView()
        {
            UpdateLogInfo();
            Singleton<LoveControl>.Instance.RequestLoveLog();
            Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.OpenView(true, null);
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<LoveMode>.Instance.dataUpdated += UpdateLogHandle;
        }
        public override void CancelUpdateHandler()
        {
            Singleton<LoveMode>.Instance.dataUpdated -= UpdateLogHandle;
        }

        private void UpdateLogHandle(object sender,int type)
        {
            if(type == 6)
            {
                UpdateLogInfo();
            }
        }
        /// <summary>
        /// The parameters used depend on which are present: with param2 set, both are formatted in;
        /// with only param1 set, just that one; with neither, the raw description is shown.
        /// </summary>
        private string GetLogContent(PLoveLog data)
        {
            DateTime TimeSend = TimeUtil.GetTime(data.time);
            string time = string.Format("{0:yyyy-MM-dd}",TimeSend);
            SysLoveFirstVo sysData = BaseDataMgr.instance.GetDataById<SysLoveFirstVo>((uint)data.id);
            string content = sysData.desc;
            if(!StringUtils.isEmpty(data.param2))
            {
                content = string.Format(sysData.desc, data.param1,data.param2);
            }
            else if(!StringUtils.isEmpty(data.param1))
            {
                content = string.Format(sysData.desc, data.param1);
            }
            return ColorConst.Color2Text(time) + "      " + content;
        }
        private void UpdateLogInfo()
        {
            List<PLoveLog> listLog = Singleton<LoveMode>.Instance.listLog;
            int count = listLog.Count;

            // Clones are only added beyond the current pool size. For example, a pool of 1 and 4
            // entries creates 3 clones, while a shorter log creates none.
            for (int i = itemList.Count, max = count; i < max; ++i)
            {
                GameObject obj = GameObject.Instantiate(itemObj) as GameObject;
                obj.gameObject.name = itemObj.gameObject.name;
                obj.transform.parent = itemObj.transform.parent.transform;
                obj.transform.localPosition = Vector3.zero;
                obj.transform.localRotation = Quaternion.identity;
                obj.transform.localScale = Vector3.one;
                NGUITools.SetLayer(obj, LayerMask.NameToLayer("NGUI"));
                itemList.Add(obj);
            }

            for (int i = 0; i < itemList.Count; ++i)
            {
                if (i < count)
                {
                    itemList[i].SetActive(true);
                    UILabel text = NGUITools.FindInChild<UILabel>(itemList[i], "text");
                    text.text = GetLogContent(listLog[i]);
                }
                else
                {
                    itemList[i].SetActive(false);
                }
            }

            grid.Reposition();
            // The "none" hint shows only when the log is empty.
            noneObj.SetActive(count == 0);
        }
    }
}
