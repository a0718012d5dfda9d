/*
 * Parses one guide script node into an ordered list of actions and runs them one at a time. Run
 * resets the cursor to -1 and calls RunNext. Each action is also given RunNext as its completion
 * callback, so a finished action moves the script forward. When autoTime is positive, each step
 * starts a timer that auto-runs that step after autoTime seconds, but only if the cursor still
 * points at it. Stop clears the running flag so later callbacks do nothing, cancels the timer and
 * closes the guide view; stepping past the last action also closes the view.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using com.game.module.test;
using com.game.vo;
using UnityEngine;

namespace com.game.module.Guide {
    class GuideScriptEntry {
        public List<GuideScriptAction> actions;
        public bool isforce;
        public float autoTime;
        private int index;
        private bool isRun;
        private CoroutineTask cTask;
        public GuideScriptEntry() {
            actions = new List<GuideScriptAction>();
        }

        public void ParseNode(XMLNode node) {
            actions.Clear();
            string sIsforce = node.GetValue("@isforce");
            // Only the exact value "1" sets isforce, and nothing here resets it to false.
            if(!string.IsNullOrEmpty(sIsforce) && sIsforce == "1") {
                isforce = true;
            }
            string sAuto = node.GetValue("@auto");
            if(!string.IsNullOrEmpty(sAuto)) {
                autoTime = float.Parse(sAuto);
            }
            ArrayList actionNodeList = node.GetNodeList("action");
            foreach(XMLNode actionNode in actionNodeList) {
                string type = actionNode.GetValue("@type");
                // The type attribute is matched to the enum ignoring case, and an unknown name
                // makes Enum.Parse throw.
                GuideScriptAction scriptAction = GuideScriptAction.Create((GuideScriptActionType)Enum.Parse(typeof(GuideScriptActionType), type, true), RunNext);
                scriptAction.ParseNode(actionNode);
                actions.Add(scriptAction);
            }
        }

        IEnumerator AutoRun(int inx) {
            yield return new WaitForSeconds(autoTime);
            // The captured index guards against a step that has already finished: if step 0
            // completed and index is now 1, the timer for step 0 does nothing.
            if(index == inx) {
                if(inx < actions.Count)
                    actions[inx].AutoRun();
            }
        }

        public void Stop() {
            isRun = false;
            // A step still searching for its button or waiting out its delay then wires nothing.
            if(index >= 0 && index < actions.Count)
                actions[index].runCount++;
            if(cTask != null) {
                CoroutineManager.StopCoroutine(cTask);
                cTask = null;
            }
            Singleton<GuideView>.Instance.CloseView();
        }

        public void Run() {
            if(isforce) {
                MeVo.instance.Controller.StopWalk(true);
            }
            isRun = true;
            // Starting at -1 makes RunNext's increment land on the first action, index 0.
            index = -1;
            RunNext();
        }

        private void RunNext() {
            if(!isRun)return;
            index++;
            // Cancel the previous step's auto-run timer so it cannot fire during the new step.
            if(cTask != null) {
                CoroutineManager.StopCoroutine(cTask);
                cTask = null;
            }
            if(actions.Count > index) {
                if(autoTime > 0) 
                {
                    int inx = index;
                    cTask = CoroutineManager.StartCoroutine(AutoRun(inx), true);
                }
                actions[index].Run();
            } else {
                Singleton<GuideView>.Instance.CloseView();
            }
        }
    }
}
