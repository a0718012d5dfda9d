/*
 * Loads guide scripts from an XML asset into a dictionary keyed by script name, and starts the
 * script that matches a guide type. BeginScript loads the asset on its first call. Until parsing
 * is done, RunScript finds no entry and does nothing, and the load callback then calls BeginScript
 * again so the requested guide runs. While a treasure popup or a new-items popup is open,
 * RunScript is handed to that popup as a callback instead of running at once. TriggerGuide picks a
 * configured guide record by trigger type and condition, clears the screen, stops the player and
 * begins that guide. The manager also attaches one-shot click hooks to the highlighted button or
 * toggle, and Clear detaches them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using com.game.data;
using com.game.manager;
using com.game.module.GetTrumpEffectView;
using com.game.module.test;
using Com.Game.Module.CommonNewItemsAlert;
using com.game.Public.LocalVar;
using com.game.utils;
using com.u3d.bases.display.controler;
using UnityEngine;

namespace com.game.module.Guide {
    class GuideScriptManager {
        private Dictionary<int, GuideScriptEntry> scriptDict;
        public int curGuideType;
        private bool _isforce;
        public bool Isforce {
            get {
                return _isforce;
            }
            set {
                _isforce = value;
            }
        }
        public EventDelegate.Callback GuideCloseCallBack;
        private GuideScriptEntry runEntry;
        public SysGuideVo CurrentTriggeredGuideVo;
        public UIWidgetContainer CurrentGuideButton;
        private EventDelegate.Callback onChang;
        public void BeginScript(int guideType) {
            curGuideType = guideType;
            // This static flag is set on every BeginScript and cleared by WaitLoadScript after
            // about two seconds.
            IsReadyRunScript = true;
            CoroutineManager.StartCoroutine(WaitLoadScript(), true);
            if(scriptDict == null)
                Init();
            if(Singleton<CommonGetTreasureView>.Instance.IsOpened)
                Singleton<CommonGetTreasureView>.Instance.AddGuideCallBack(RunScript);
            else if(Singleton<CommonNewItemsAlertView>.Instance.IsOpened)
                Singleton<CommonNewItemsAlertView>.Instance.AddGuideCallBack(RunScript);
            else
                RunScript();
        }

        IEnumerator WaitLoadScript() {
            float waitTime = 0;
            // Frame time is added up each frame, so at 60 fps the loop ends after about 120
            // frames.
            while(waitTime < 2f) {
                yield return 0;
                waitTime += Time.deltaTime;
            }
            IsReadyRunScript = false;
        }

        private void RunScript() {
            if(scriptDict.ContainsKey(curGuideType)) {
                // The previous entry is stopped first so that its callbacks and auto-run timer
                // cannot move it forward while the new entry runs.
                if(runEntry != null) {
                    runEntry.Stop();
                }
                runEntry = scriptDict[curGuideType];
                GuideScriptEntry scriptEntry = runEntry;
                // The flag is kept here because SetCurrentGuideButton and SetCurrentGuideToggle
                // pass it on to GuideView.bForce.
                Isforce = scriptEntry.isforce;
                scriptEntry.Run();
            }
        }
        public static bool IsReadyRunScript = false;
        private void Init() {
            scriptDict = new Dictionary<int, GuideScriptEntry>();
			AssetManager.Instance.LoadAsset<TextAsset>("Design/Guide.assetbundle", ScriptLoaded, null, true, true, true);
        }

        private void ScriptLoaded(TextAsset textObj) {
            if(textObj == null)
                return;
            XMLNode node = XMLParser.Parse(textObj.ToString());
            ArrayList list = node.GetNodeList("guide>0>script");
            foreach(XMLNode item in list) {
                GuideScriptEntry scriptEntry = new GuideScriptEntry();
                scriptEntry.ParseNode(item);
                // Each name attribute must parse as an int, and a later script with the same name
                // replaces the earlier one.
                scriptDict[int.Parse(item.GetValue("@name"))] = scriptEntry;
            }
            // Runs the guide that was requested before the asset arrived, and also restarts the
            // readiness timer.
            BeginScript(curGuideType);
        }



        public bool TriggerGuide(uint value, int triggerType) {
            List<SysGuideVo> voList = BaseDataMgr.instance.GetGuideVoList();
            bool ret = false;
            foreach(SysGuideVo vo in voList) {
                int[] conditons = StringUtils.GetArrayStringToInt(vo.condition);

                // Every record is checked and the last match wins: if two records both list
                // condition 5 for trigger type 2, the later one becomes CurrentTriggeredGuideVo.
                if(vo.trigger_type == triggerType && Array.IndexOf(conditons, (int)value) >= 0) {
                    ret = true;
                    CurrentTriggeredGuideVo = vo;
                }
            }
            if(ret) {
                if(Singleton<CommonGetTreasureView>.Instance.IsOpened) {
                    // While the treasure view is open, the whole trigger is replayed after it
                    // closes, and true is returned without starting anything now.
                    Singleton<CommonGetTreasureView>.Instance.AfterCloseGuideDelegate = () => {
                        TriggerGuide(value, triggerType);
                    };
                    return ret;
                }
                else if(Singleton<NpcDialog.NpcDialogView>.Instance.gameObject != null && Singleton<NpcDialog.NpcDialogView>.Instance.gameObject.activeInHierarchy) {
                    Singleton<NpcDialog.NpcDialogView>.Instance.CloseView();
                }
                // The NPC dialog, the guide view and all other views are closed so that the guide
                // starts on a clear screen.
                Singleton<GuideView>.Instance.CloseView();
                ViewManager.CloseAllView(false, null);
                if(AppMap.Instance.me.Controller != null) {
                    (AppMap.Instance.me.Controller as MeControler).StopWalk(true);
                }

                BeginScript(CurrentTriggeredGuideVo.guideID);
            }
            return ret;
        }

        public bool GetGuideFlag(int guideType) {
            // Flags are stored per guide type under "Guide_Flag" followed by the number, so type
            // 12 uses "Guide_Flag12".
            return LocalVarManager.GetBool("Guide_Flag" + guideType);
        }

        public void SetGuideFlag(int guideType, bool value) {
            LocalVarManager.SetBool("Guide_Flag" + guideType, value);
        }

        public void SetCurrentGuideButton(UIWidgetContainer currentGuideButton, UIWidgetContainer.GuideDelegate beforeClickGuideButtonDelegate = null, UIWidgetContainer.GuideDelegate afterClickGuideButtonDelegate = null) {
            Singleton<GuideView>.Instance.bForce = Isforce;
            CurrentGuideButton = currentGuideButton;
            CurrentGuideButton.guideBeforeClickDelegate = beforeClickGuideButtonDelegate;
            CurrentGuideButton.guideAfterClickDelegate = afterClickGuideButtonDelegate;

            // A non-null delegate is replaced by a wrapper that clears itself before it runs. The
            // wrapper only calls through if this button is still the current guide button, so a
            // button from an earlier step cannot fire it.
            if(beforeClickGuideButtonDelegate != null) {
                CurrentGuideButton.guideBeforeClickDelegate = () => {
                    CurrentGuideButton.guideBeforeClickDelegate = null;
                    if(currentGuideButton != null && currentGuideButton == CurrentGuideButton)
                        beforeClickGuideButtonDelegate();
                };
            }

            if(afterClickGuideButtonDelegate != null) {
                CurrentGuideButton.guideAfterClickDelegate = () => {
                    CurrentGuideButton.guideAfterClickDelegate = null;
                    if(currentGuideButton != null && currentGuideButton == CurrentGuideButton)
                        afterClickGuideButtonDelegate();
                };
            }
        }

        public void SetCurrentGuideToggle(UIToggle currentGuideToggle, Action clickCallback) {
            Singleton<GuideView>.Instance.bForce = Isforce;
            CurrentGuideButton = currentGuideToggle;
            // The handler removes itself from the toggle after the first change, and it calls
            // clickCallback only if this toggle is still the current guide target.
            onChang = () => {
                if(CurrentGuideButton == currentGuideToggle) {
                    clickCallback();
                }
                EventDelegate.Remove(currentGuideToggle.onChange, onChang);
                onChang = null;
            };
            EventDelegate.Add(currentGuideToggle.onChange, onChang);
        }

        /// <summary>
        /// Detaches the hooks but leaves CurrentGuideButton set.
        /// </summary>
        public void Clear() {
            if(CurrentGuideButton != null) {
                CurrentGuideButton.guideBeforeClickDelegate = null;
                CurrentGuideButton.guideAfterClickDelegate = null;
            }
            // The toggle handler is registered with onChange rather than with the click delegates,
            // so it has to be removed separately.
            if(CurrentGuideButton is UIToggle) {
                if(onChang != null) {
                    UIToggle togg = CurrentGuideButton as UIToggle;
                    EventDelegate.Remove(togg.onChange, onChang);
                    onChang = null;
                }
            }
        }


        /// <summary>
        /// One shared instance, created when the type is first initialised.
        /// </summary>
        public static GuideScriptManager Instance = new GuideScriptManager();


        public static void TriggerGuideForTest(int guideType) {
            // Unlike TriggerGuide, this does nothing at all while an NPC dialog is showing, and it
            // also closes the chat view before starting the script.
            if(Singleton<NpcDialog.NpcDialogView>.Instance.gameObject != null && Singleton<NpcDialog.NpcDialogView>.Instance.gameObject.activeInHierarchy) {
                return;
            }
            Singleton<GuideView>.Instance.CloseView();
            Singleton<Com.Game.Module.Chat.ChatView>.Instance.CloseView();
            ViewManager.CloseAllView(false, null);
            GuideScriptManager.Instance.BeginScript(guideType);
        }
    }
}
