/*
 * Runs the quiz battle screen. Init binds the widgets, closes chat and starts async loads that
 * place the two answer-spot effects (A and B) at map elements 20000 and 20001. Opening the view
 * resets the answered index, shows the current question and the start countdown, hides parts of
 * the main HUD and sends Send_46_4. Data events from QuizMode and GoddessLightMode go through one
 * handler, which switches on the code to refresh the question, countdown, ranking, follow label or
 * answer result. Update runs three separate one-second timers: the question timer submits an
 * answer from the player's distance to the spots, the start countdown ticks, and the highlight
 * follows the spot the player stands on.
 */
using System;
using com.game.module;
using com.game.module.test;
using UnityEngine;
using com.game.module.main;
using com.game;
using com.game.utils;
using com.game.manager;
using com.game.data;
using com.game.autoroad;
using com.game.vo;
using com.game.Public.Confirm;
using Com.Game.Module.Copy;
using Com.Game.Module.Chat;
using Assets.Scripts.com.game.utils.Tile;
using Assets.Scripts.com.game.module.GodnessLight;
using com.game.Public.Message;
using com.u3d.bases.display.controler;

namespace com.game.module.Quiz
{
    class QuizFightView : BaseView<QuizFightView>
    {
        /// <summary>
        /// Effect objects spawned by ShowItems for answer A and answer B. They stay null until the
        /// async load callback runs, and CheckAnswer and ChangeBackground do nothing while either
        /// one is null.
        /// </summary>
        private GameObject item20000;
        private GameObject item20001;

        /// <summary>
        /// Question panel root. Its active state is what lets the question timer in Update run.
        /// </summary>
        private GameObject label;

        private UILabel labNum;

        private UILabel labDesc;

        private UILabel labA1;

        private UILabel labA2;
        /// <summary>
        /// Floating labels above the two spots. Each is bound by UIFollowTarget to a child of its
        /// spot, and UIFollowTargetCallBack sets their visibility from showAnswer.
        /// </summary>
        private UILabel labAnswer1;
        private UILabel labAnswer2;

        private UILabel labTime;
        private UILabel labCountdown;
        private UILabel labright;

        private Button btnOpen;

        /// <summary>
        /// Config row of the current question, loaded in ShowInfo. Its bingo value marks the
        /// correct option (1 for A) and drives both CheckAnswer and the result display.
        /// </summary>
        private SysQuizVo quizVo;

        private UISprite isOk;
        private Button btn;

        /// <summary>
        /// Sets isRankOpen to true so the rank panel starts expanded; OpenOnClick flips the flag on
        /// each click.
        /// </summary>
        public QuizFightView()
        {
            isRankOpen = true;
        }

        public override bool IsCloseCantrol
        {
            get { return false; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        public override string url
        {
            get { return "UI/Quiz/QuizFightView.assetbundle"; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        private Button btn_follow;
        /// <summary>
        /// Index of the last question an answer was sent for. CheckAnswer only submits when the
        /// current index is greater, so each question is answered once.
        /// </summary>
        private int AnswerIndex;
        /// <summary>
        /// Stays false until ShowInfo has shown a question; the follow-target callback reads it to
        /// decide whether the spot labels are visible.
        /// </summary>
        private bool showAnswer;

        private UISprite spr_bga;
        private UISprite spr_bgb;

        /// <summary>
        /// Radius in world units for "standing on a spot". For example, a player 3.2 units from
        /// spot A counts as on A, and one 3.6 units away does not.
        /// </summary>
        private const float Answer_R = 3.5f;

        protected override void Init()
        {
            if (Singleton<ChatView>.Instance.IsOpened)
                Singleton<ChatView>.Instance.CloseView();

            spr_bga = this.FindInChild<UISprite>("question/label/A/bg");
            spr_bgb = this.FindInChild<UISprite>("question/label/B/bg");

            btn_a = this.FindInChild<Button>("question/label/A");
            btn_b = this.FindInChild<Button>("question/label/B");

            // Check marks on the two options stay hidden until a result (code 4) reveals the
            // correct one.
            atrue = NGUITools.FindChild(btn_a.gameObject, "true");
            btrue = NGUITools.FindChild(btn_b.gameObject, "true");
            atrue.SetActive(false);
            btrue.SetActive(false);

            btn_b.onClick = OnClickB;
            btn_a.onClick = OnClickA;

            btn_follow = this.FindInChild<Button>("rank/container/follow");
            btn_follow.onClick = FollowOnClick;


            gri_rank = this.FindInChild<UIGrid>("rank/container/grid");

            lab_myrank = this.FindInChild<UILabel>("rank/container/rank");
            lab_mygold = this.FindInChild<UILabel>("rank/container/gold");
            lab_myexp = this.FindInChild<UILabel>("rank/container/exp");
            lab_myscore = this.FindInChild<UILabel>("rank/container/score");

            container = FindChild("rank/container");

            btnOpen = this.FindInChild<Button>("rank/btn_open");
            btnOpen.onClick = OpenOnClick;

            isOk = this.FindInChild<UISprite>("IsOk");
            NGUITools.SetActive(isOk, false);

            labA1 = this.FindInChild<UILabel>("question/label/A/answer");
            labA2 = this.FindInChild<UILabel>("question/label/B/answer");
            labAnswer1 = this.FindInChild<UILabel>("answer1");
            labAnswer2 = this.FindInChild<UILabel>("answer2");

            labNum = this.FindInChild<UILabel>("question/label/num");
            btn = this.FindInChild<Button>("rank/container/addition");
            labright = this.FindInChild<UILabel>("question/label/right");
            btn.onClick = OnClickBtn;
            labNum.text = null;
            // Moves the floating answer labels to the layer named "NGUI", then hides them until a
            // question is shown.
            NGUITools.SetLayer(labAnswer1.gameObject, LayerMask.NameToLayer("NGUI"));
            NGUITools.SetLayer(labAnswer2.gameObject, LayerMask.NameToLayer("NGUI"));
            NGUITools.SetActive(labAnswer1, false);
            NGUITools.SetActive(labAnswer2, false);

            showAnswer = false;

            // The question panel stays hidden until ShowInfo finds a question with more than one
            // second left.
            label = FindChild("question/label");
            label.SetActive(false);

            labDesc = this.FindInChild<UILabel>("question/label/desc");
            labTime = this.FindInChild<UILabel>("question/label/time");
            labCountdown = this.FindInChild<UILabel>("question/Countdown");
            NGUITools.SetActive(labCountdown, false);

            Button btnQuit = this.FindInChild<Button>("quit/btn_quit");
            // Quitting asks for confirmation first. Only the first choice's callback calls
            // ApplyQuitCopy(false), and the second choice is passed a null action.
            btnQuit.onClick = (GameObject a) =>
            {
                ConfirmMgr.Instance.ShowSelectOneAlert(LanguageManager.GetWord("QuizFightView_100"), "SELECT_ONE", () => {
                    CopyMode.Instance.ApplyQuitCopy(false);
                }, LanguageManager.GetWord("QuizFightView_200"), null, LanguageManager.GetWord("QuizFightView_300"));
            };

            // Starts the async spot loads; item20000 and item20001 are not set when Init returns.
            ShowItems();
        }

        /// <summary>
        /// 选择答案A
        /// </summary>
        /// <param name="go"></param>
        void OnClickA(GameObject go)
        {
            // When following (followState 1), sends Send_46_5(0) to leave follow mode before
            // walking. The player then walks to spot A's x and z at height 0.
            if (QuizMode.Instance.followState == 1)
            {
                QuizControl.Instance.Send_46_5(0);
            }

            AutoRoad.intance.moveTo(MeVo.instance.Controller, new Vector3(item20000.transform.position.x, 0, item20000.transform.position.z), 0, null, false);
        }
        /// <summary>
        /// 选择答案B
        /// </summary>
        /// <param name="go"></param>
        void OnClickB(GameObject go)
        {
            // Same as OnClickA, but the target is spot B.
            if (QuizMode.Instance.followState == 1)
            {
                QuizControl.Instance.Send_46_5(0);
            }

            AutoRoad.intance.moveTo(MeVo.instance.Controller, new Vector3(item20001.transform.position.x, 0, item20001.transform.position.z), 0, null, false);
        }
        /// <summary>
        /// 点击跟随
        /// </summary>
        /// <param name="go"></param>
        void FollowOnClick(GameObject go)
        {
            // Following does nothing when the ranking is empty or the player is ranked 1.
            if (QuizMode.Instance.rankList.Count == 0 || QuizMode.Instance.myRank == 1)
            {
                return;
            }

            // Sends the opposite of the current follow state. The button text changes only when
            // code 7 comes back, not here.
            if (QuizMode.Instance.followState == 0)
            {
                QuizControl.Instance.Send_46_5(1);
            }
            else
            {
                QuizControl.Instance.Send_46_5(0);
            }
        }
        /// <summary>
        /// 排行榜 收起 展开
        /// </summary>
        /// <param name="go"></param>
        private void OpenOnClick(GameObject go)
        {
            // Each click turns the arrow background 180 degrees and slides the container over
            // 0.3s, to x -190 when collapsing and back to x 0 when expanding.
            if (isRankOpen)
            {
                NGUITools.FindChild(go, "background").transform.Rotate(Vector3.forward, 180);
                TweenPosition.Begin(container, 0.3f, new Vector3(-190, 0, 0));
            }
            else
            {
                NGUITools.FindChild(go, "background").transform.Rotate(Vector3.forward, 180);
                TweenPosition.Begin(container, 0.3f, new Vector3(0, 0, 0));
            }
            isRankOpen = !isRankOpen;
        }
        /// <summary>
        /// 点击女神的光
        /// </summary>
        /// <param name="go"></param>
        void OnClickBtn(GameObject go)
        {
            Singleton<GoddessLightView>.Instance.OpenView();
        }

        protected override void HandleAfterOpenView()
        {
            AnswerIndex = 0;
            ShowInfo();
            Debug.Log("打开界面");
            // Seconds until start, truncated. For example, StartTime 105.7 and Time.time 100.2
            // give 5; ShowCountDown shows nothing when this is 0 or less.
            ShowCountDown((int)(QuizMode.Instance.StartTime - Time.time));
            Singleton<MainTopLeftView>.Instance.CloseView();
            Singleton<MainLeftView>.Instance.Hide();
            Singleton<MainView>.Instance.SetQuitBtnVisible(false);

            QuizControl.Instance.Send_46_4();
        }

        /// <summary>
        /// 注册消息更新
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            // Both models feed the same handler, which tells the events apart by sender.
            Singleton<QuizMode>.Instance.dataUpdated += UpateHandler;
            Singleton<GoddessLightMode>.Instance.dataUpdated += UpateHandler;
        }

        /// <summary>
        /// 取消注册
        /// </summary>
        public override void CancelUpdateHandler()
        {
            Singleton<QuizMode>.Instance.dataUpdated -= UpateHandler;
            Singleton<GoddessLightMode>.Instance.dataUpdated -= UpateHandler;
        }

        /// <summary>
        /// 消息处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="code"></param>
        private void UpateHandler(object sender, int code)
        {
            // QuizMode codes: 1 new question, 3 start countdown, 5 hide question, 7 follow state,
            // 6 ranking, 4 answer result.
            if (sender == Singleton<QuizMode>.Instance)
            {
                if (code == 1)
                {
                    ShowInfo();
                    Debug.Log("收到信息");
                }
                else if (code == 3)
                {
                    ShowCountDown((int)(QuizMode.Instance.StartTime - Time.time));
                }
                else if (code == 5)
                {
                    label.SetActive(false);
                }
                else if (code == 7)
                {
                    btn_follow.label.text = QuizMode.Instance.followState == 0 ? LanguageManager.GetWord("QuizFightView_2200") : LanguageManager.GetWord("QuizFightView_2300");
                }
                else if (code == 6)
                {
                    // Fills the three rows named "0", "1" and "2" in the grid. Rows past the list
                    // length are blanked, so with two entries row "2" is cleared.
                    for (int i = 0; i < 3; i++)
                    {
                        if (i < QuizMode.Instance.rankList.Count)
                        {
                            gri_rank.FindInChild<UILabel>(i + "/name").text = QuizMode.Instance.rankList[i].name;
                            gri_rank.FindInChild<UILabel>(i + "/score").text = QuizMode.Instance.rankList[i].score.ToString();
                        }
                        else
                        {
                            gri_rank.FindInChild<UILabel>(i + "/name").text = string.Empty;
                            gri_rank.FindInChild<UILabel>(i + "/score").text = string.Empty;
                        }
                    }
                }
                else if (code == 4)
                {
                    // With no question loaded there is no correct option to show, so the result is
                    // ignored.
                    if (quizVo == null) return;

                    // Result and gold are copied to locals, so the delayed message shows the
                    // values from the moment this event arrived.
                    bool result = QuizMode.Instance.Result;
                    uint gold = QuizMode.Instance.Gold;
                    isOk.spriteName = QuizMode.Instance.Result ? "yes2" : "no2";
                    // The mark starts ten times its size and shrinks to twice its size in 0.3s,
                    // then fades out over 0.5s and shows the message. Old onFinished callbacks are
                    // cleared first so they don't pile up when the tween is reused.
                    isOk.transform.localScale = Vector3.one * 10;
                    isOk.alpha = 1f;
                    TweenScale tween = TweenScale.Begin(isOk.gameObject, 0.3f, Vector3.one * 2);
                    tween.onFinished.Clear();
                    tween.AddOnFinished(new EventDelegate(() =>
                    {
                        TweenAlpha.Begin(isOk.gameObject, 0.5f, 0f);

                        MessageManager.Show(LanguageManager.GetWord("QuizFightView_800") + (result ? string.Format("[FED600]{0}[-]", LanguageManager.GetWord("QuizFightView_900")) : string.Format("[FF0001]{0}[-]", LanguageManager.GetWord("QuizFightView_1000"))) + LanguageManager.GetWord("QuizFightView_1100") +  gold);
                    }));
                    NGUITools.SetActive(isOk, true);
                    // Reveals the check mark on the correct option. It was reset to scale 4, so
                    // ScaleTo(1) animates it shrinking into place.
                    atrue.SetActive(quizVo.bingo == 1);
                    btrue.SetActive(quizVo.bingo == 2);
                    if (quizVo.bingo == 1)
                        iTween.ScaleTo(atrue, new Vector3(1, 1, 1), 1f);
                    else
                        iTween.ScaleTo(btrue, new Vector3(1, 1, 1), 1f);
                }
            }
            else if (sender == Singleton<GoddessLightMode>.Instance)
            {
                if (code == 1)
                {
                    // A GoddessLightMode update (code 1) only refreshes the exp line.
                    lab_myexp.text = LanguageManager.GetWord("QuizFightView_2000") + Singleton<GoddessLightMode>.Instance.exp;
                }

            }
        }

        /// <summary>
        /// 显示信息
        /// </summary>
        private void ShowInfo()
        {
            // Remaining answer time is ShowTime minus now, truncated, minus 5. For example,
            // ShowTime 130.4 at Time.time 110.0 gives 20 - 5 = 15 seconds. The question is shown
            // only when this is above 1, but the personal stats below are refreshed on every call.
            var data = QuizMode.Instance.QuizData;
            remainTime = (int)(QuizMode.Instance.ShowTime - Time.time) - 5;
            if (data != null && remainTime > 1)
            {
                // The total shown after the slash is the fixed number 30.
                labNum.text = data.index + "/" + 30;

                quizVo = BaseDataMgr.instance.GetDataById<SysQuizVo>((uint)data.id);

                labA1.text = "A.  " + quizVo.answer_1;
                labA2.text = "B.  " + quizVo.answer_2;

                labDesc.text = data.index + "." + quizVo.question;

                NGUITools.SetActive(labAnswer1,true);
                NGUITools.SetActive(labAnswer2, true);

                label.SetActive(true);

                NGUITools.SetActive(labCountdown, false);

                // Clears any earlier result and sets both marks back to scale 4, ready for the
                // next reveal animation.
                isOk.gameObject.SetActive(false);
                atrue.SetActive(false);
                btrue.SetActive(false);
                atrue.transform.localScale = new Vector3(4, 4, 4);
                btrue.transform.localScale = new Vector3(4, 4, 4);

                // From here on the follow-target callback shows the floating answer labels.
                showAnswer = true;
            }

            // Score, gold, exp and rank refresh whether or not a question was shown.
            lab_myscore.text = LanguageManager.GetWord("QuizFightView_1900") + QuizMode.Instance.bingoNum;
            lab_mygold.text = LanguageManager.GetWord("QuizFightView_2100") + QuizMode.Instance.totalGold;
            lab_myexp.text = LanguageManager.GetWord("QuizFightView_2000") + GoddessLightMode.Instance.exp;
            lab_myrank.text = LanguageManager.GetWord("QuizFightView_1800") + QuizMode.Instance.myRank;
        }
        private bool isRankOpen;
        private GameObject container;
        private UILabel lab_myrank;

        private UILabel lab_myscore;

        private UILabel lab_myexp;

        private UILabel lab_mygold;

        private UIGrid gri_rank;

        private Button btn_a;
        private Button btn_b;

        private GameObject atrue;
        private GameObject btrue;
        /// <summary>
        /// The question timer ticks once a second while the panel is active. It shows the remaining
        /// time, then decrements it, and at zero shows the end text and calls CheckAnswer. Because
        /// it stops at zero, CheckAnswer runs from here once per question. With remainTime 3, the
        /// ticks show 3, then 2, then the end text, because the "1" is overwritten in the same
        /// frame.
        /// </summary>
        public override void Update()
        {
            if (label.activeSelf)
            {
                if (Time.time > nextTime && remainTime > 0)
                {
                    nextTime = Time.time + 1;
                    if (remainTime > 0)
                    { 
                        labTime.text = LanguageManager.GetWord("QuizFightView_1400") + remainTime;
                    }
                    labright.text = LanguageManager.GetWord("QuizFightView_1500") + QuizMode.Instance.bingoNum;
                    remainTime--;
                    if (remainTime <= 0)
                    {
                        labTime.text = LanguageManager.GetWord("QuizFightView_1600");
                        CheckAnswer();
                    }
                }
            }

            // Start countdown: with countDown 2, the ticks show 2 and 1, and the third tick hides
            // the label.
            if (labCountdown.gameObject.activeSelf)
            {
                if (Time.time > nextTime1)
                {
                    nextTime1 = Time.time + 1;

                    if (countDown > 0)
                    {
                        labCountdown.text = countDown + LanguageManager.GetWord("QuizFightView_1700");
                    }
                    else
                    {
                        NGUITools.SetActive(labCountdown, false);
                    }

                    countDown--;           
                }
            }

            // The spot highlight is recomputed about once a second, not every frame.
            if (Time.time - nextTime2 >= 1)
            {
                nextTime2 = Time.time;
                ChangeBackground();
            }
        }

        private float nextTime;
        private float nextTime1;
        private float nextTime2;
        private int remainTime;
        /// <summary>
        /// Spot the player stands on: 0 none, 1 A, 2 B.
        /// </summary>
        private int choose;
        private int countDown;

        /// <summary>
        /// Submits at most one answer per question, from where the player is standing. It stops
        /// early while the spots or the player object are missing.
        /// </summary>
        private void CheckAnswer()
        {
            if (item20000 == null || item20001 == null || AppMap.Instance.me == null || AppMap.Instance.me.GoBase == null)
            {
                return;
            }

            // Sends only once time is up, a question is loaded, the quiz has started, ShowTime has
            // not passed, and this index has not been answered. remainTime ends about 5 seconds
            // before ShowTime, so the last check normally passes.
            if (remainTime <= 0
                 && quizVo != null
                 && QuizMode.Instance.IsStart
                 && QuizMode.Instance.ShowTime > UnityEngine.Time.time
                 && QuizMode.Instance.QuizData.index > AnswerIndex)
            {
                // Only the distance to the correct spot is measured. Standing there sends the
                // correct option, and anywhere else sends the other one. For example, with bingo 1
                // and the player 5 units from A, answer 2 is sent.
                byte answer = 1;
                if (quizVo.bingo == 1)
                {
                    answer = 2;

                    Vector3 distance = item20000.transform.position - AppMap.Instance.me.GoBase.transform.position;
                    if (distance.magnitude <= Answer_R)
                    {
                        answer = 1;
                    }
                }
                else
                {
                    answer = 1;

                    Vector3 distance = item20001.transform.position - AppMap.Instance.me.GoBase.transform.position;
                    if (distance.magnitude <= Answer_R)
                    {
                        answer = 2;
                    }
                }

                QuizControl.Instance.QuizAnswer(answer);
                // Records the index so later calls for the same question are skipped.
                AnswerIndex = QuizMode.Instance.QuizData.index;

                // Hides the previous result mark and resets both check marks before the new result
                // arrives.
                NGUITools.SetActive(isOk, false);

                atrue.SetActive(false);
                btrue.SetActive(false);
                atrue.transform.localScale = new Vector3(4, 4, 4);
                btrue.transform.localScale = new Vector3(4, 4, 4);
            }
        }

        /// <summary>
        /// Highlights the option whose spot the player is within Answer_R of. A is checked first,
        /// so if the player is in range of both, A wins.
        /// </summary>
        private void ChangeBackground()
        {
            if (item20000 == null || item20001 == null || AppMap.Instance.me == null || AppMap.Instance.me.GoBase == null)
            {
                return;
            }

            Vector3 animalDistance = item20000.transform.position - AppMap.Instance.me.GoBase.transform.position;
            if (animalDistance.magnitude <= Answer_R)
            {
                choose = 1;
            }
            else
            {
                Vector3 oxygenDistance = item20001.transform.position - AppMap.Instance.me.GoBase.transform.position;
                if (oxygenDistance.magnitude <= Answer_R)
                {
                    choose = 2;
                }
                else
                {
                    choose = 0;
                }
            }
            
            // Both buttons and their backgrounds are always set, so leaving a spot turns its
            // highlight back off.
            btn_a.background.spriteName = choose == 1 ? "diban05" : "diban04";
            btn_b.background.spriteName = choose == 2 ? "diban05" : "diban04";

            spr_bga.spriteName = choose == 1 ? "zhuangshixian5" : "xinxidi2";
            spr_bgb.spriteName = choose == 2 ? "zhuangshixian5" : "xinxidi2";
        }

        /// <summary>
        /// 显示开始倒计时
        /// </summary>
        /// <param name="countDown"></param>
        private void ShowCountDown(int countDown)
        {
            // The value is stored even when it is not positive. Update then hides the label on its
            // next tick if the label happens to be visible.
            this.countDown = countDown;
            if (countDown > 0)
            {
                // The question panel is hidden while the start countdown is showing.
                label.SetActive(false);
                labCountdown.text = countDown.ToString();
                NGUITools.SetActive(labCountdown, true);
            }
        }

        /// <summary>
        /// Scans the map for type-1 elements with id 20000 or 20001 and loads effect 20036 or 20037
        /// for each. The null check inside each callback keeps only the first spawned object if
        /// more than one load for the same id completes. Each spot gets a child 1.6 units up that
        /// its floating answer label follows.
        /// </summary>
        private void ShowItems()
        {
            for (int i = 0; i < MapParser.Instance.mapDataVo.elements.Length; i++)
            {
                MapElementVo mapElemntVo = MapParser.Instance.mapDataVo.elements[i];
                if (mapElemntVo.itemType == 1)
                {
                    if (item20000 == null && mapElemntVo.id == 20000)
                    {
                        AssetManager.Instance.LoadAsset<GameObject>(UrlUtils.GetMainEffectUrl("20036"), (GameObject obj) =>
                        {
                            if (item20000 == null && obj != null)
                            {
                                obj = UnityEngine.GameObject.Instantiate(obj) as GameObject;
                                com.game.module.effect.CommonEffectControler.DoGameObject(obj, UrlUtils.GetMainEffectUrl("20036"));
                                obj.transform.position = new Vector3(mapElemntVo.x, 0, mapElemntVo.z);
                                obj.name = "MapItem";
                                item20000 = obj;

                                var objAnswer = NGUITools.AddChild(obj);
                                objAnswer.transform.localPosition = new Vector3(0, 1.6f);
                                UIFollowTarget target = NGUITools.AddMissingComponent<UIFollowTarget>(labAnswer1.gameObject);
                                target.target = objAnswer.transform;
                                target.handler = UIFollowTargetCallBack;
                            }                            
                        });
                    }
                    else if (item20001 == null && mapElemntVo.id == 20001)
                    {
                        AssetManager.Instance.LoadAsset<GameObject>(UrlUtils.GetMainEffectUrl("20037"), (GameObject obj) =>
                        {
                            if (item20001 == null && obj != null)
                            {
                                obj = UnityEngine.GameObject.Instantiate(obj) as GameObject;
                                com.game.module.effect.CommonEffectControler.DoGameObject(obj, UrlUtils.GetMainEffectUrl("20037"));
                                obj.transform.position = new Vector3(mapElemntVo.x, 0, mapElemntVo.z);
                                obj.name = "MapItem";
                                item20001 = obj;

                                var objAnswer = NGUITools.AddChild(obj);
                                objAnswer.transform.localPosition = new Vector3(0, 1.6f);
                                UIFollowTarget target = NGUITools.AddMissingComponent<UIFollowTarget>(labAnswer2.gameObject);
                                target.target = objAnswer.transform;
                                target.handler = UIFollowTargetCallBack;
                            }                            
                        });
                    }
                }
            }
        }

        /// <summary>
        /// Called through UIFollowTarget's handler; it sets both labels' visibility from showAnswer
        /// on each call.
        /// </summary>
        private void UIFollowTargetCallBack(UIFollowTarget target)
        {
            NGUITools.SetActive(labAnswer1, showAnswer);
            NGUITools.SetActive(labAnswer2, showAnswer);
        }

        /// <summary>
        /// Clears QuizData so a reopened view doesn't show a stale question, destroys both spot
        /// objects and restores the HUD. The quit button is shown again only on guild maps.
        /// </summary>
        protected override void HandleBeforeCloseView()
        {
            QuizMode.Instance.QuizData = null;
            GameObject.Destroy(item20000);
            GameObject.Destroy(item20001);
            Singleton<MainTopLeftView>.Instance.OpenView();
            Singleton<MainLeftView>.Instance.Show();
            if (MapParser.Instance.IsGuildMap)
            {
                Singleton<MainView>.Instance.SetQuitBtnVisible(true);
            }
        }
    }
}
