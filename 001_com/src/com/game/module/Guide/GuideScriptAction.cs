/*
 * Defines the steps of a newbie-guide script: each subclass reads its attributes from one XML
 * node, and Create builds the subclass for a step type and stores the completion callback. Run
 * performs the step and reports completion through RunEnd, and AutoRun performs the step's
 * interaction without player input. Delays are written in milliseconds and turned into seconds.
 * The button, say and wait steps switch game control off through PkStartCountdownControl for their
 * delay. The steps share GuideScriptManager.Instance and the GuideView singleton, which each step
 * closes before it starts.
 */
using UnityEngine;
using System.Collections;
using com.game.manager;
using com.game.module.test;
using Assets.Scripts.com.game.consts;
using com.game.module.main;
using com.game.sound;
using Com.Game.Module.Story;

namespace com.game.module.Guide
{
    internal abstract class GuideScriptAction
    {
        private vp_Timer.Callback runEnd;

        /// <summary>
        /// Counts the runs of this step; the script's Stop counts one more, so a search or delay
        /// begun before it ends without showing or wiring anything.
        /// </summary>
        public int runCount;

        public abstract void ParseNode(XMLNode node);

        /// <summary>
        /// The callback is kept so RunEnd can call it when the step finishes; a null callback is
        /// allowed.
        /// </summary>
        public static GuideScriptAction Create(GuideScriptActionType type, vp_Timer.Callback runEnd)
        {
            GuideScriptAction action = null;

            switch (type)
            {
                case GuideScriptActionType.BTN:
                    action = new GuideScriptAction_Button();
                    break;
                case GuideScriptActionType.FUNCTION:
                    action = new GuideScriptAction_Function();
                    break;
                case GuideScriptActionType.WAIT:
                    action = new GuideScriptAction_Wait();
                    break;
                case GuideScriptActionType.SAY:
                    action = new GuideScriptAction_Say();
                    break;
                case GuideScriptActionType.ISFORCE:
                    action = new GuideIsforceAction();
                    break;
                case GuideScriptActionType.STORY:
                    action = new GuideScriptAction_Story();
                    break;
            }

            action.runEnd = runEnd;

            return action;
        }

        public abstract void AutoRun();

        public abstract void Run();

        protected void RunEnd()
        {
            if (runEnd != null)
            {
                runEnd();
            }
        }
    }

    internal class GuideIsforceAction : GuideScriptAction
    {
        string tvalue = null;
        public override void ParseNode(XMLNode node)
        {
            tvalue = node.GetValue("@value");
        }
        public override void Run()
        {
            // Only the exact string "1" turns forced mode on. Any other value, including a missing
            // attribute, turns it off. The step then completes at once.
            if (tvalue=="1")
            {
                GuideScriptManager.Instance.Isforce = true;
            }
            else
            {
                GuideScriptManager.Instance.Isforce = false;
            }
            RunEnd();
        }
        public override void AutoRun()
        {
        }
    }

    internal class GuideScriptAction_Button : GuideScriptAction
    {
        private string path;
        private float delay;
        private string tip;
        private string music;
        private GameObject gameObject;

        public override void ParseNode(XMLNode node)
        {
            path = node.GetValue("@path");
            tip = node.GetValue("@tip");

            string delayStr = node.GetValue("@delay");
            if (!string.IsNullOrEmpty(delayStr))
            {
                // The attribute is in milliseconds, so "500" gives 0.5 seconds. A missing
                // attribute leaves 0, and no wait happens.
                delay = int.Parse(delayStr) * 0.001f;
            }

            music = node.GetValue("@music");
        }

        public override void Run()
        {
            // runCount is raised before the coroutine starts, so the coroutine holds its own run
            // number. A later run leaves an earlier coroutine stale, and the check after the delay
            // ends it.
            CoroutineManager.StartCoroutine(OpenGuide(++runCount));
        }

        public override void AutoRun()
        {
            // A press down, a release and a click are sent to the object found by the last search,
            // as a player's tap would send them.
            UICamera.Notify(gameObject, "OnPress", true);
            UICamera.Notify(gameObject, "OnPress", false);
            UICamera.Notify(gameObject, "OnClick", null);
        }

        private IEnumerator OpenGuide(int run)
        {
            Singleton<GuideView>.Instance.CloseView();

            int searchCount = 0;
            gameObject = null;

            // The path is searched at most ten times, with 0.3 s between misses, so about 2.7 s in
            // all. After the tenth miss the coroutine ends without showing the guide or calling
            // RunEnd.
            while (gameObject == null)
            {
                gameObject = NGUITools.FindChild(ViewTree.go, path);

                if (gameObject == null)
                {
                    searchCount++;
                    if (searchCount < 10)
                    {
                        yield return new WaitForSeconds(0.3f);
                    }
                    else
                    {
                        yield break;
                    }
                }
            }
            
            // Game control stays off only during the optional delay and is turned back on before
            // the target is wired.
            PkStartCountdownControl.SetGameControl(false);

            if (delay > 0)
            {
                yield return new WaitForSeconds(delay);
            }

            PkStartCountdownControl.SetGameControl(true);

            // The Unity bool check catches an object destroyed during the delay, which a plain
            // null check would miss. A run that a stop or a later run has passed ends here too.
            if (!gameObject || run != runCount)
            {
                yield break;
            }

            // The widget types are tried in order: Button first, then UIToggle, then
            // UIWidgetContainer. RunEnd goes to the manager as the callback instead of being
            // called here. If the object has none of these, no guide is shown.
            Button btn = gameObject.GetComponent<Button>();
            if (btn != null)
            {
                GuideScriptManager.Instance.SetCurrentGuideButton(btn, RunEnd);
            }
            else
            {
                UIToggle toggle = gameObject.GetComponent<UIToggle>();
                if (toggle != null)
                {
                    GuideScriptManager.Instance.SetCurrentGuideToggle(toggle, RunEnd);
                }
                else
                {
                    UIWidgetContainer btn2 = gameObject.GetComponent<UIWidgetContainer>();
                    if (btn2 != null)
                    {
                        GuideScriptManager.Instance.SetCurrentGuideButton(btn2, RunEnd);
                    }
                    else
                    {
                        yield break;
                    }
                }
            }
                

            // When the tip equals the localized word GuideScriptAction_300, the overlay opens 1.5
            // s later. The anchor is read from CurrentGuideButton when the timer fires.
            if (tip == LanguageManager.GetWord("GuideScriptAction_300"))
            {
                vp_Timer.In(1.5f, delegate
                {
                    Singleton<GuideView>.Instance.OpenGuide(GuideScriptManager.Instance.CurrentGuideButton.transform, tip);
                });
            }
            else
            {
                Singleton<GuideView>.Instance.OpenGuide(GuideScriptManager.Instance.CurrentGuideButton.transform, tip);
            }
            if (!string.IsNullOrEmpty(music))
            {
                SoundMgr.Instance.PlaySpeechAudio(music);
            }
        }
    }

    internal class GuideScriptAction_Say : GuideScriptAction
    {
        private string tip;
        private float delay;
        private string music;

        public override void ParseNode(XMLNode node)
        {
            tip = node.GetValue("@tip");

            string delayStr = node.GetValue("@delay");
            if (!string.IsNullOrEmpty(delayStr))
            {
                // The same millisecond-to-second conversion is used as in the button step.
                delay = int.Parse(delayStr) * 0.001f;
            }

            music = node.GetValue("@music");
        }

        public override void Run()
        {
            CoroutineManager.StartCoroutine(OpenGuide());
        }

        /// <summary>
        /// Skipping a say step only closes the overlay that shows the text.
        /// </summary>
        public override void AutoRun()
        {
            Singleton<GuideView>.Instance.CloseView();
        }

        private IEnumerator OpenGuide()
        {
            Singleton<GuideView>.Instance.CloseView();

            PkStartCountdownControl.SetGameControl(false);
            if (delay > 0)
            {
                yield return new WaitForSeconds(delay);
            }

            PkStartCountdownControl.SetGameControl(true);

            // The overlay gets no target transform, so it shows the tip alone. RunEnd is called
            // right after it opens, without waiting for the player, and any speech audio starts
            // after that.
            Singleton<GuideView>.Instance.OpenGuide(null, tip);
            RunEnd();
            if (!string.IsNullOrEmpty(music))
            {
                SoundMgr.Instance.PlaySpeechAudio(music);
            }
        }
    }

    internal class GuideScriptAction_Function : GuideScriptAction
    {
        private string name;
        private string id;
        private float delay;


        public override void ParseNode(XMLNode node)
        {
            name = node.GetValue("@name");
            id = node.GetValue("@id");

            string delayStr = node.GetValue("@delay");
            if (!string.IsNullOrEmpty(delayStr))
            {
                delay = int.Parse(delayStr) * 0.001f;
            }
        }

        public override void Run()
        {
            CoroutineManager.StartCoroutine(CallFunction());
        }

        private IEnumerator CallFunction()
        {
            Singleton<GuideView>.Instance.CloseView();

            if (delay > 0)
            {
                yield return new WaitForSeconds(delay);
            }

            // Any other name does nothing, but RunEnd is still called. UIGuide also needs a
            // numeric id attribute, which is parsed only at this point.
            switch (name)
            {
                case "ShowMainIcons":
                    ShowMainIcons();
                    break;
                case "HideMainIcons":
                    HideMainIcons();
                    break;
                case "UIGuide":
                    UIGuide();
                    break;
            }

            RunEnd();
        }

        public override void AutoRun()
        {
        }

        private void UIGuide()
        {
            UIGuideConst.openByUIGuideID2(int.Parse(id));
        }

        /// <summary>
        /// This differs from HideMainIcons only in the argument to QuickHideIcons. Both close every
        /// view and make sure MainView is open.
        /// </summary>
        public void ShowMainIcons()
        {
            ViewManager.CloseAllView();
            if (!Singleton<MainView>.Instance.IsOpened)
                Singleton<MainView>.Instance.OpenView();
            Singleton<MainBottomRightView>.Instance.QuickHideIcons(false);
        }

        /// <summary> 隐藏主界面UI </summary>
        public void HideMainIcons()
        {
            ViewManager.CloseAllView();
            if (!Singleton<MainView>.Instance.IsOpened)
                Singleton<MainView>.Instance.OpenView();
            Singleton<MainBottomRightView>.Instance.QuickHideIcons(true);
        }
    }

    internal class GuideScriptAction_Wait : GuideScriptAction
    {
        private float delay;

        public override void ParseNode(XMLNode node)
        {
            // Unlike the other steps, this delay attribute is parsed without an empty check, so it
            // must be present and numeric.
            delay = int.Parse(node.GetValue("@delay")) * 0.001f;
        }

        public override void Run()
        {
            PkStartCountdownControl.SetGameControl(false);
            // Game control stays off for the whole wait. It is turned back on just before RunEnd,
            // when the timer fires.
            vp_Timer.In(delay, delegate()
            {
                PkStartCountdownControl.SetGameControl(true);
                RunEnd();
            });
        }

        public override void AutoRun()
        {

        }
    }

    internal class GuideScriptAction_Story : GuideScriptAction
    {
        private string name;
        private float delay;


        public override void ParseNode(XMLNode node)
        {
            name = node.GetValue("@name");

            string delayStr = node.GetValue("@delay");
            if (!string.IsNullOrEmpty(delayStr))
            {
                delay = int.Parse(delayStr) * 0.001f;
            }
        }

        public override void Run()
        {
            CoroutineManager.StartCoroutine(OpenStory());
        }


        public override void AutoRun()
        {
        }

        private IEnumerator OpenStory()
        {
            Singleton<GuideView>.Instance.CloseView();
            if (delay > 0)
            {
                yield return new WaitForSeconds(delay);
            }

            // RunEnd follows the PlayStory call directly, without waiting inside this coroutine.
            Singleton<StoryControl>.Instance.PlayStory(name);

            RunEnd();
        }
    }
}
