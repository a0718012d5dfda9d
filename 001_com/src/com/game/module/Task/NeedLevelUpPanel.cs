/*
 * Panel opened when the player's level is too low, listing ways to level up. ShowPanel stores the
 * required level and opens the view. Init wires the close button, hides the row template, writes
 * the message from needLv and runs the first-open guide check. HandleAfterOpenView then loads the
 * entries of guide product 900000 through GetGoodsData, and ShowThisView clones one row per entry
 * before the grid is repositioned. Each row's button is enabled from level and count checks in
 * CheckIsEnd or TaskModel. A click either runs an experience task or opens another panel through
 * CommonMode.
 */
using Assets.Scripts.com.game.module.Role.Goods;
using com.game.cmd;
using com.game.consts;
using com.game.data;
using com.game.Public.Message;
using com.game.module.test;
using com.game.utils;
using PCustomDataType;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

using com.game.manager;
using com.game.module.RoleReborn;
using XLua;
using com.game.Public.LocalVar;
using com.game.module.Guide;
using Assets.Scripts.com.game.module.Task;
using com.game.vo;
using com.game.module.Experience;

namespace com.game.module.Task
{
    public class NeedLevelUpPanel : BaseView<NeedLevelUpPanel>
    {
        private UILabel msg;
        private UIGrid grid;
        private GameObject itemTemp;
        public Button guideBtn;
        /// <summary>
        /// Replaced with a freshly parsed list on every open in HandleAfterOpenView.
        /// </summary>
        private List<GuideSourceItemVO> List = new List<GuideSourceItemVO>();
        private SysGuideProduct voGuideList;
        /// <summary>
        /// Set by ShowPanel before OpenView, because Init reads it to build the message.
        /// </summary>
        private int needLv;
        public override string url
        {
            get
            {
                return "UI/LevelUp/NeedLevelUpPanel.assetbundle";
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }
        public override void CloseView()
        {
            base.CloseView();
        }
        protected override void Init()
        {
            FindInChild<Button>("btn_close").onClick = (GameObject e) =>
            {
                CloseView();
            };
            grid = FindInChild<UIGrid>("main/grid");

            itemTemp = FindChild("main/grid/item");
            // The template stays hidden; only clones made in ShowThisView are activated.
            itemTemp.SetActive(false);
            UILabel labMsg = FindInChild<UILabel>("msg");
            // Values of 1000 or more get a fixed text, while lower values show the level through
            // GetRebornAndLv in red.
            if (needLv >= 1000)
            {
                labMsg.text = LanguageManager.GetWord("NeedLevelUpPanel_200") + ColorConst.GreenText(LanguageManager.GetWord("NeedLevelUpPanel_300")) + "：";
            }
            else
            {
                labMsg.text = "[ff0000]" + Singleton<RoleRebornMode>.Instance.GetRebornAndLv(needLv) + LanguageManager.GetWord("NeedLevelUpPanel_500") + LanguageManager.GetWord("NeedLevelUpPanel_100");
            }
            GuideCheck();
        }

        protected override void HandleAfterOpenView()
        {
            List = GetGoodsData(900000u);

            ShowThisView();

            grid.Reposition();
            base.HandleAfterOpenView();
        }

        public List<GuideSourceItemVO> GetGoodsData(uint type)
        {
            List<GuideSourceItemVO> dataList = new List<GuideSourceItemVO>();
            // If there is no record for the id, the method returns an empty list and no rows are
            // built.
            voGuideList = BaseDataMgr.instance.GetDataById<SysGuideProduct>(type);
            if (voGuideList != null)
            {
                string guize_to = voGuideList.guide_to;
                // Each parsed row gives its first two values to the constructor and optional third
                // and fourth values to parm1 and parm2; e.g. row {12, 3, 5} yields an item built
                // from 12 and 3 with parm1 = 5.
                int[][] guide_to = StringUtils.GetArrayStringToInt2(guize_to);
                for (int i = 0; i < guide_to.Length; i++)
                {
                    GuideSourceItemVO item = new GuideSourceItemVO(guide_to[i][0], guide_to[i][1]);
                    if (guide_to[i].Length > 2)
                    {
                        item.parm1 = guide_to[i][2];
                    }
                    if (guide_to[i].Length > 3)
                    {
                        item.parm2 = guide_to[i][3];
                    }
                    dataList.Add(item);
                }
            }
            return dataList;
        }

        private void ShowThisView()
        {
            for (int i = 0; i < List.Count; i++)
            {
                // The same id is looked up in both the guide limit table and the daily task table;
                // either lookup may return null.
                SysGuideLimitVo voGuideLimit = BaseDataMgr.instance.GetDataById<SysGuideLimitVo>(List[i].id);
                SysDailyTaskVo voDaiLyTask = BaseDataMgr.instance.GetDataById<SysDailyTaskVo>(List[i].id);
                var go = NGUITools.AddChild(grid.gameObject, itemTemp);
                go.SetActive(true);
                // Five star sprites per row, lit up to the entry's star count; e.g. star 3 gives
                // star04 for stars 1 to 3 and star03 for stars 4 and 5.
                for (int starIndex = 1; starIndex <= 5; starIndex++)
                {
                    NGUITools.FindInChild<UISprite>(go, "stars/" + starIndex).spriteName = (starIndex <= List[i].star ? "star04" : "star03");
                }

                UILabel name = NGUITools.FindInChild<UILabel>(go, "name");
                UILabel lvl = NGUITools.FindInChild<UILabel>(go, "lvl");
                if (voGuideLimit != null)
                {
                    name.text = voGuideLimit.name;
                    lvl.text = Singleton<RoleRebornMode>.Instance.GetRebornAndLv(voGuideLimit.lvl) + LanguageManager.GetWord("NeedLevelUpPanel_600");
                }

                Button btn = NGUITools.FindInChild<Button>(go, "btn_go");
                // The order of checks matters. With both records the button is disabled once
                // CheckIsEnd reports the end. Id 10006 depends on TaskModel.HaveExeTask. A row
                // with only a limit record needs the player's level to reach lvl, and any other
                // row is enabled.
                if (voGuideLimit != null && voDaiLyTask != null)
                {
                    btn.isEnabled = !CheckIsEnd(voGuideLimit.lvl, voDaiLyTask.type, voGuideLimit.ID, (int)voDaiLyTask.number);
                }
                else if (List[i].id == 10006)
                {
                    btn.isEnabled = Singleton<TaskModel>.Instance.HaveExeTask;
                }
                else if (voGuideLimit != null)
                {
                    btn.isEnabled = MeVo.instance.Level >= voGuideLimit.lvl;
                }
                else if (voGuideLimit == null || voDaiLyTask == null)
                {
                    btn.isEnabled = true;
                }

                // Copied to a local so each row's click handler keeps its own id.
                int guide = (int)List[i].id;
                btn.onClick = delegate (GameObject e)
                {
                    // Id 10006 looks for the first navigator task with a SysTaskVo and type Exp.
                    // If found, it runs that task and closes the panel; otherwise it shows a
                    // message.
                    if (guide == 10006)
                    {
                        List<TaskVo> taskList = Singleton<TaskModel>.Instance.GetTaskNavigatorList();
                        TaskVo taskVo = taskList.Find(o => (o.SysTaskVo != null && o.type == TaskType.Exp));
                        if (taskVo != null)
                        {
                            Singleton<TaskNavigator>.Instance.ShowGuide(false);
                            TaskUtil.DoTask(taskVo);
                            CloseView();
                        }
                        else
                        {
                            MessageManager.Show(LanguageManager.GetWord("NeedLevelUpPanel_400"), MessageManager.ShowType.NORMAL);
                        }
                    }
                    else
                    {
                        Singleton<CommonMode>.Instance.OpenPanel(guide);
                    }
                };
                if (panelID == 12)
                {
                    guideBtn = btn;
                }
            }
        }

        private void SetItem(int panelID, int starNum, bool isEnd)
        {
            SysGuideLimitVo voGuideLimit = BaseDataMgr.instance.GetDataById<SysGuideLimitVo>((uint)panelID);
        }
        private void GuideCheck()
        {
            // Script 42 runs only while the local flag is false; setting it to true afterwards
            // stops the script on every later open.
            bool d = LocalVarManager.GetBool("NEED_LEVEL_UP_PANEL_OPEN");
            if (d == false)
            {
                GuideScriptManager.Instance.BeginScript(42);
            }
            LocalVarManager.SetBool("NEED_LEVEL_UP_PANEL_OPEN", true);
        }

        public void ShowPanel(int needLv)
        {
            this.needLv = needLv;
            OpenView();
        }

        /// <summary>
        /// 等级限制没有达到，完成阶段和次数达到时，true
        /// </summary>
        private static bool CheckIsEnd(int lvl, int tasktype, int id, int time)
        {
            // Being below the required level also counts as ended, which disables the row's
            // button.
            if (MeVo.instance.Level < lvl)
            {
                return true;
            }
            // For type 0, a negative time means no limit; otherwise the end is reached when the
            // count meets time, and only when the id has an entry in the experience infos.
            if (tasktype == 0)//经验副本（特殊）
            {
                if (Singleton<ExperienceMode>.Instance.Infos.ContainsKey((uint)id))
                {
                    PCustomDataType.PLiveness info = Singleton<ExperienceMode>.Instance.Infos[(uint)id];
                    int count = info.count;
                    int value = info.value;
                    if (time < 0)//无上限
                    {
                        return false;
                    }
                    if (count >= time)
                    {
                        return true;
                    }
                }
            }
            else
            {
                // For other types, the first TaskLoopInfo entry of that type decides; e.g. time 5
                // with accept 5 returns true.
                if (Singleton<TaskModel>.Instance.TaskLoopInfo.Where(i => (i.type == tasktype)).ToList()[0].accept >= time)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
