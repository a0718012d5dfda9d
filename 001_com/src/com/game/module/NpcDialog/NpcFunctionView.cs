/*
 * Builds the column of function buttons shown beside an NPC dialog and sends each button press to
 * the matching feature. SetData must run before ShowView, since ShowView reads the stored NPC
 * record and dialog view. ShowView parses the NPC's function string into IDs and keeps those that
 * are open and have a guide-limit record. It stacks their buttons vertically, sizes the background
 * to the visible count, and may start a delayed auto-click or a convoy countdown. Each button's
 * name holds its index in the parsed ID array, which onFunctionClick parses back to find the
 * function ID.
 */
namespace com.game.module.NpcDialog
{
    using Assets.Scripts.com.game.consts;
    using Assets.Scripts.com.game.module.Convoy;
    using com.game.data;
    using com.game.manager;
    using com.game.module.Convoy;
    using Com.Game.Module.Guild;
    using com.game.module.map;
    using com.game.module.StarMaze;
    using com.game.module.Task;
    using com.game.module.test;
    using com.game.Public.Message;
    using com.game.utils;
    using com.game.vo;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using UnityEngine;

    public class NpcFunctionView : SimpleView
    {
        private GameObject _btnListGo;
        private Button _btnTemplate;
        private UISprite _bg;
        private UILabel autotips;
        /// <summary>
        /// Robber buttons keyed by the dialog's server NPC id; BtnChange replaces the entry each
        /// time the button is bound, so UpdateRobberButtonInfo relabels the current one.
        /// </summary>
        private IDictionary<uint, Button> guildRobberBtns = new Dictionary<uint, Button>();
        private int _currentNpcId;
        private SysNpcVo _currentSysNpcVo;
        private NpcDialogView npcDialogView;
        /// <summary>
        /// Shared by the convoy countdown in ShowView and the manual submit in onFunctionClick, so
        /// either path can cancel a pending countdown.
        /// </summary>
        private vp_Timer.Handle autoStepHandler = new vp_Timer.Handle();

        protected override void Init()
        {
            base.Init();
            this._btnListGo = this.FindChild("btnList");
            this._bg = base.FindInChild<UISprite>("bg");
            // The child named "0" is both the first button slot and the template cloned for extra
            // slots, so it starts hidden.
            this._btnTemplate = base.FindInChild<Button>("btnList/0");
            this._btnTemplate.SetActive(false);
            this.autotips = base.FindInChild<UILabel>("autotips");
        }

        public void SetData(SysNpcVo _currentSysNpcVo)
        {
            this._currentSysNpcVo = _currentSysNpcVo;
            this._currentNpcId = _currentSysNpcVo.npcId;
            // The dialog view supplies ServerNpcId and the open state checked by the click handler
            // and the timers.
            this.npcDialogView = Singleton<NpcDialogView>.Instance;
        }

        public void ShowView()
        {
            NGUITools.SetActive(this.autotips, false);
            NGUITools.SetActive(this._bg, false);
            // A function string of two characters or fewer counts as having no functions, so the
            // view is not shown; onFunctionClick applies the same length check.
            if (this._currentSysNpcVo.function.Length <= 2)
            {
                return;
            }
            this._bg.SetDimensions(0xea, 0x42);
            NGUITools.SetActive(this._bg, true);
            base.Show();
            int num = 0;
            // Hide every existing button first, so slots left from a previous NPC stay hidden
            // unless they are reused below.
            while (num < this._btnListGo.transform.childCount)
            {
                this._btnListGo.transform.GetChild(num).gameObject.SetActive(false);
                num++;
            }
            bool flag = false;
            Button btn = null;
            int[] stringToInt = StringUtils.GetStringToInt(this._currentSysNpcVo.function);
            int num2 = 0;
            // Slots follow the index i in the parsed array, while num2 counts only visible
            // buttons, so skipped IDs leave gaps in slot numbering but not in the layout; for IDs
            // [5, 9] with 5 closed, slot 1 is placed at y 0.
            for (int i = 0; i < stringToInt.Length; i++)
            {
                SysGuideLimitVo dataById = BaseDataMgr.instance.GetDataById<SysGuideLimitVo>((uint) stringToInt[i]);
                if (GameConfig.isFuncOpen(stringToInt[i]))
                {
                    if (dataById == null)
                    {
                        continue;
                    }
                    // Reuse the existing child at slot i, otherwise clone the template under the
                    // list.
                    if (i < this._btnListGo.transform.childCount)
                    {
                        btn = this._btnListGo.transform.GetChild(i).GetComponent<Button>();
                    }
                    else
                    {
                        btn = NGUITools.AddChild(this._btnListGo, this._btnTemplate.gameObject).GetComponent<Button>();
                    }
                    // The name must stay the array index, because onFunctionClick runs int.Parse
                    // on it to find the function ID again.
                    btn.name = i.ToString();
                    btn.SetActive(true);
                    btn.transform.localPosition = new UnityEngine.Vector3(0f, (float) (0x42 * num2), 0f);
                    btn.label.text = dataById.name;
                    // BtnChange may hide the button or relabel it, so the active check below must
                    // come after it.
                    this.BtnChange(btn, dataById);
                    btn.onClick = this.onFunctionClick;
                    if (btn.gameObject.activeSelf)
                    {
                        num2++;
                    }
                    // Set when at least one button ended up visible.
                    flag |= btn.gameObject.activeSelf;
                }
            }
            // The height grows by 66 per visible button; with zero or one it keeps the single-row
            // size set earlier.
            if (num2 > 1)
            {
                this._bg.SetDimensions(0xea, 0x42 * num2);
            }
            this._bg.transform.localPosition = new UnityEngine.Vector3(0f, -176f, 0f);
            UnityEngine.Vector3 localPosition = this._bg.transform.localPosition;
            UnityEngine.Vector3 vector2 = this._bg.transform.localPosition;
            // Shifts the background up by half the extra height so it stays aligned with the
            // buttons: with 3 visible buttons y becomes -176 + 66*2/2 = -110, and with none it
            // becomes -176 - 33 = -209.
            localPosition.y = vector2.y + ((66f * (num2 - 1)) / 2f);
            this._bg.transform.localPosition = localPosition;
            // A lone function 0x9f or 0x9b with no visible button is opened automatically after
            // one second if the dialog is still open, and the convoy countdown below is skipped.
            if (((stringToInt.Length == 1) && ((stringToInt[0] == 0x9f) || (stringToInt[0] == 0x9b))) && !flag)
            {
                vp_Timer.In(1f, delegate {
                    if (this.npcDialogView.IsOpened && (this.npcDialogView.gameObject != null))
                    {
                        // No button was set up here, so the template named "0" stands for the one
                        // function at index 0.
                        this.onFunctionClick(this._btnTemplate.gameObject);
                    }
                }, null);
                return;
            }
            // Stop any countdown left from an earlier ShowView before a new one may start.
            this.autoStepHandler.Cancel();
            if (Singleton<ConvoyMode>.Instance.IsConvoying && (this._currentNpcId == 103002))
            {
                int step = 4;
                this.autotips.text = string.Format(LanguageManager.GetWord("NpcFunctionView_600"), step + 1);
                NGUITools.SetActive(this.autotips, true);
                // Fires step + 1 = 5 times after the initial 5: the label shows 4, 3, 2, 1, 0, and
                // on the fifth tick step reaches -1, which submits the convoy and closes the
                // dialog if the view is still active.
                vp_Timer.In(1f, delegate {
                    this.autotips.text = string.Format(LanguageManager.GetWord("NpcFunctionView_600"), step);
                    step--;
                    if ((step < 0) && ((base.view != null) && base.view.activeSelf))
                    {
                        Singleton<ConvoyControl>.Instance.SubMit();
                        this.npcDialogView.CloseView();
                    }
                }, step + 1, this.autoStepHandler);
            }
        }

        /// <summary>
        /// Adjusts a freshly bound button for a few function IDs: relabels it for marriage or a
        /// star maze passed today, hides it for 0xa6 when IsSingleDog is set, and registers the
        /// robber button.
        /// </summary>
        private void BtnChange(Button btn, SysGuideLimitVo sysGuideLimitVo)
        {
            if (sysGuideLimitVo.ID == 110)
            {
                if (MeVo.instance.IsMarry)
                {
                    btn.label.text = LanguageManager.GetWord("NpcDialogView_100");
                }
            }
            else if (sysGuideLimitVo.ID == 0x8a)
            {
                // Remove comes before Add because Dictionary.Add throws on an existing key, so
                // this replaces any button kept from an earlier showing.
                this.guildRobberBtns.Remove(this.npcDialogView.ServerNpcId);
                this.guildRobberBtns.Add(this.npcDialogView.ServerNpcId, btn);
                this.UpdateRobberButtonInfo();
            }
            else if (sysGuideLimitVo.ID == 0xa6)
            {
                btn.SetActive(!MeVo.instance.IsSingleDog);
            }
            else if ((sysGuideLimitVo.ID == 0x9c) && Singleton<StarMazeMode>.Instance.TodayPass)
            {
                btn.label.text = LanguageManager.GetWord("NpcFunctionView_100");
            }
        }

        /// <summary>
        /// Maps the clicked button back to its function ID through its name, runs the matching
        /// action, and then closes the dialog in every branch.
        /// </summary>
        private void onFunctionClick(GameObject go)
        {
            if ((this._currentSysNpcVo != null) && (this._currentSysNpcVo.function.Length > 2))
            {
                int index = int.Parse(go.name);
                int[] stringToInt = StringUtils.GetStringToInt(this._currentSysNpcVo.function);
                if (stringToInt[index] == 0x8a)
                {
                    Singleton<MapMode>.Instance.changeScene(97100, true, 0f, 0f, this.npcDialogView.ServerNpcId, null);
                }
                else if (stringToInt[index] == 0xce)
                {
                    Singleton<MapMode>.Instance.changeScene(19001, true, 0f, 0f, 0, null);
                }
                else if (stringToInt[index] == 0xad)
                {
                    Singleton<GuildMode>.Instance.FightGuildRobberForTeam(this.npcDialogView.ServerNpcId);
                }
                else if ((stringToInt[index] == 0x9f) || (stringToInt[index] == 160))
                {
                    // Opens the guide only for the first in-progress task whose NPC is this NPC;
                    // if none matches, nothing opens but the dialog still closes.
                    List<TaskVo> doingTaskTZNPC = Singleton<TaskModel>.Instance.GetDoingTaskTZNPC();
                    foreach (TaskVo vo in doingTaskTZNPC)
                    {
                        SysNpcVo npcVoById = BaseDataMgr.instance.GetNpcVoById(uint.Parse(vo.SysTaskVo.npcMid));
                        if (npcVoById.npcId == this._currentNpcId)
                        {
                            UIGuideConst.openByUIGuideID2(stringToInt[index], vo);
                            break;
                        }
                    }
                }
                else if (stringToInt[index] == 0xb8)
                {
                    if (Singleton<ConvoyMode>.Instance.IsConvoying)
                    {
                        // Cancel the countdown first so the timer does not submit a second time.
                        this.autoStepHandler.Cancel();
                        Singleton<ConvoyControl>.Instance.SubMit();
                    }
                    else
                    {
                        MessageManager.Show(LanguageManager.GetWord("NpcFunctionView_200"), MessageManager.ShowType.NORMAL);
                    }
                }
                else if (stringToInt[index] == 0x129)
                {
                    // The feature opens only for NPC 100151 with camp group 1 or NPC 100152 with
                    // camp group 2; otherwise the message shown depends on the player's camp
                    // group.
                    if (((this._currentNpcId == 100151) && (MeVo.instance.campGroup == 1)) || ((this._currentNpcId == 100152) && (MeVo.instance.campGroup == 2)))
                    {
                        UIGuideConst.openByUIGuideID2(stringToInt[index], null);
                    }
                    else if (MeVo.instance.campGroup == 1)
                    {
                        MessageManager.Show(LanguageManager.GetWord("NpcFunctionView_300"), MessageManager.ShowType.NORMAL);
                    }
                    else if (MeVo.instance.campGroup == 2)
                    {
                        MessageManager.Show(LanguageManager.GetWord("NpcFunctionView_400"), MessageManager.ShowType.NORMAL);
                    }
                    else
                    {
                       MessageManager.Show(LanguageManager.GetWord("NpcFunctionView_500"), MessageManager.ShowType.NORMAL);
                    }
                }
                else if ((stringToInt[index] == 0x9c) && Singleton<StarMazeMode>.Instance.TodayPass)
                {
                    Singleton<StarMazeControl>.Instance.RequestSaoDang();
                }
                else
                {
                    UIGuideConst.openByUIGuideID2(stringToInt[index], null);
                }
                this.npcDialogView.CloseView();
            }
        }

        public void UpdateRobberButtonInfo()
        {
            // Refreshes the label only while the dialog is active in the hierarchy and a robber
            // button is registered for its current server NPC id.
            if (((this.npcDialogView != null) && (this.npcDialogView.gameObject != null)) && this.npcDialogView.gameObject.activeInHierarchy)
            {
                if (this.guildRobberBtns.ContainsKey(this.npcDialogView.ServerNpcId))
                {
                    Button button = this.guildRobberBtns[this.npcDialogView.ServerNpcId];
                    button.label.text = Singleton<GuildMode>.Instance.GetRobberStr(this.npcDialogView.ServerNpcId);
                }
            }
        }
    }
}
