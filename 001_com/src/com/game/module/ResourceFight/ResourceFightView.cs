/*
 * Shows a panel where the player spends collected trap resources on a reward draw. The panel lists
 * rewards in item slots, and up to four trap models with their counts and map tips. The draw
 * button asks ResourceFightControl for a draw. The result comes back through ResourceFightMode's
 * dataUpdatedWithParam event with code 1. A repeating vp_Timer then moves a highlight frame around
 * the slots, first fast and then slowing, until it stops on the slot that matches the first
 * result. endEffect stops the spin, hands the results to the new-items alert and resets the
 * button.
 */
using UnityEngine;
using System.Collections.Generic;
using com.game.Public.Confirm;
using Com.Game.Module.Tips;
using com.game.Public.Message;
using com.game.data;
using com.game.module.Experience;
using com.game.module.test;
using com.game.autoroad;
using System;
using com.u3d.bases.display;
using com.u3d.bases.display.character;
using com.game.vo;
using Assets.Scripts.com.game.module.Tips;
using PCustomDataType;
using com.game.manager;

namespace com.game.module.ResourceFight
{
    class ResourceFightView : BaseView<ResourceFightView>
    {
        /// <summary>
        /// Number of fast ticks that must pass before the slowdown may begin.
        /// </summary>
        const byte COUNT = 50;
        /// <summary>
        /// Number of slots ahead of the target where the slowdown starts. It is also the least
        /// number of slow steps before the spin may stop.
        /// </summary>
        const byte COUNT_SLOW = 8;
        /// <summary>
        /// Total extra delay that drawSlow spreads over the slow steps.
        /// </summary>
        const float DEFAULT_SLOW_PARAM = 8f;

        private List<ItemContainer> listItems = new List<ItemContainer>();

        /// <summary>
        /// Map id lists from the server, in the same order as trapIds, models and names.
        /// </summary>
        private List<List<uint>> listMapIds = new List<List<uint>>();
        private uint[] trapIds = new uint[4];
        private Transform[] models = new Transform[4];
        private UILabel[] names = new UILabel[4];
        private List<TrapDisplay> listTrap = new List<TrapDisplay>();
        private Transform tfFrame;
        private Transform tfItems;
        private Button btnDraw;
        private bool isDrawing;
        /// <summary>
        /// Keyed by trap id, filled in trapLoadCallBack once a trap model has loaded.
        /// </summary>
        private Dictionary<uint, Shader> dicShader = new Dictionary<uint, Shader>();
        private Dictionary<uint, Material> dicMaterial = new Dictionary<uint, Material>();
        private UILabel labelItemCount;
        private float intervalSlow;
        private float slow;
        /// <summary>
        /// Pending draw result; endEffect hands it to the new-items alert once, then sets it to
        /// null.
        /// </summary>
        private List<PGoodsSimple> list;
        /// <summary>
        /// Slot index of the draw result, where the frame must stop.
        /// </summary>
        private byte indexTarget;
        /// <summary>
        /// Slot index at which the fast spin switches to the slowdown.
        /// </summary>
        private byte indexSlow;
        private byte times;
        /// <summary>
        /// Slot index the frame is on now; it wraps around the slot count.
        /// </summary>
        private byte index;
        private bool isBeginSlow;
        /// <summary>
        /// Ticks skipped since the last slow step, compared against slow.
        /// </summary>
        private byte timeSlowSkip;
        /// <summary>
        /// Slow steps taken since the slowdown began.
        /// </summary>
        private byte timeSlow;
        private bool isEnd;
        private static ClickCallback gdc;

        override public string url
        {
            get { return "UI/ResourceFight/ResourceFightView.assetbundle"; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        public override bool IsShowMoney { get { return true; } }

        public override int panelID
        {
            get { return 171; }
        }

        /// <summary>
        /// 初始化,创建资源时的处理
        /// </summary>
        /// <returns></returns>
        override protected void Init()
        {
            // One ItemContainer is made per child of "items", so the number of reward slots
            // follows the prefab.
            tfItems = FindInChild<Transform>("items");
            int count = FindChild("items").transform.childCount;
            for (int index = 0; index < count; index++)
            {
                ItemContainer gc = FindChild("items/" + index).AddMissingComponent<ItemContainer>();
                gc.initContainer();
                listItems.Add(gc);
            }
            FindInChild<Button>("btnGo").onClick = (o) =>
            {
                if (Singleton<ResourceFightMode>.Instance.IsResoureRobOpen)
                {
                    // Goes to the first map of the first trap, so updateResource must have filled
                    // listMapIds.
                    AutoRoad.intance.moveTo(new RunPathVo(listMapIds[0][0], 0f, 0f, string.Empty, string.Empty, 1, false));
                    ViewManager.CloseAllView();
                }
                else
                {
                    MessageManager.Show(LanguageManager.GetWord("ResourceFightView_100"));
                }

            };

            // trapIds, models and names are all four long, so the loop binds model0 to model3.
            for (int i = 0; i < trapIds.Length; i++)
            {
                models[i] = FindInChild<Transform>("model" + i);
                names[i] = models[i].Find("name").GetComponent<UILabel>();
            }

            tfFrame = FindInChild<Transform>("frame");
            this.tfFrame.gameObject.SetActive(false);

            this.btnDraw = this.FindInChild<Button>("btnDraw");
            this.btnDraw.onClick = onDraw;
            this.labelItemCount = FindInChild<UILabel>("itemCount");
            this.FindInChild<Button>("btnClose").onClick = (o) =>
            {
                this.CloseView();
            };
            this.FindInChild<UIWidgetContainer>("rule").onClick = (o) =>
                {
                    com.game.Public.Rules.RulesView.instance.ShowWindow(panelID);
                };
        }


        public override void RegisterUpdateHandler()
        {
            Singleton<ResourceFightMode>.Instance.dataUpdated += this.DataUpdated;
            Singleton<ResourceFightMode>.Instance.dataUpdatedWithParam += this.dataUpdatedWithParam;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<ResourceFightMode>.Instance.dataUpdated -= this.DataUpdated;
            Singleton<ResourceFightMode>.Instance.dataUpdatedWithParam -= this.dataUpdatedWithParam;
        }

        void dataUpdatedWithParam(object sender, int code, object param)
        {
            // Only events raised by the ResourceFightMode singleton are handled.
            if (sender == Singleton<ResourceFightMode>.Instance)
            {
                // Code 1 carries the draw result list and starts the spin.
                if (code == 1)
                {
                    draw(param as List<PGoodsSimple>);
                    // Models are only greyed after a resource draw, since that kind of draw uses
                    // up trap counts.
                    if(Singleton<ResourceFightMode>.Instance.drawType == ResourceFightMode.DrawType.Resource)
                        setCollectModelShaderGrey();
                    setItemCountTip();
                }
            }
        }

        public override void DataUpdated(object sender, int code)
        {
            if (sender == Singleton<ResourceFightMode>.Instance)
            {
                if (code == 0)
                {
                    updateInfo();
                }
            }
        }

        /// <summary>
        /// 打开界面后的处理
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            this.updateInfo();
        }

        /// <summary>
        /// Builds the hover text: the trap name, a localized word, the space-separated names of its
        /// maps, and a closing word. It uses entries that updateResource has just set for the same
        /// index.
        /// </summary>
        private void showTextTips(UIWidgetContainer wc, int index)
        {
            var trapId = trapIds[index];

            var list = listMapIds[index];

            var trapVo = BaseDataMgr.instance.GetDataById<SysTrapVo>(trapId);
            string maps = "";

            foreach (var id in list)
            {
                var mapVo = BaseDataMgr.instance.GetMapVo(id);
                maps += mapVo.name + " ";
            }

            string trapsStr = string.Concat(trapVo.name, LanguageManager.GetWord("ResourceFightView_200"), maps, LanguageManager.GetWord("ResourceFightView_300"));

            Singleton<TipsManager>.Instance.registTextTips(wc, trapsStr, PopupRule.A_AutoRule);
        }

        private void onShowTips(GameObject go, bool state)
        {
            // The tip view is closed whatever the state is.
            if (state)
            {
                Singleton<TextTipsView>.Instance.CloseView();
            }
            else
            {
                Singleton<TextTipsView>.Instance.CloseView();
            }
        }

        private void onDraw(GameObject go)
        {
            // A press during the spin does not start a new draw. It starts the slowdown at once,
            // so the frame stops sooner.
            if (isDrawing)
            {
                drawSlow();
                return;
            }

            // At VIP 6 or higher the count check is skipped. If resources are short, the player
            // can confirm a draw paid with money instead.
            if (MeVo.instance.vip >= 6)
            {
                if (Singleton<ResourceFightMode>.Instance.HasAllItem())
                {
                    Singleton<ResourceFightControl>.Instance.Draw(Singleton<ResourceFightMode>.Instance.InfoVo.id, ResourceFightMode.DrawType.Resource);
                }
                else
                {
                    ConfirmMgr.Instance.ShowOkCancelAlert2(LanguageManager.GetWord("ResourceFightView_400"), "RESOURCE_FIGHT", delegate()
                    {
                        Singleton<ResourceFightControl>.Instance.Draw(Singleton<ResourceFightMode>.Instance.InfoVo.id, ResourceFightMode.DrawType.Money);
                    });
                }
                return;
            }


            // Below VIP 6 a draw needs both a remaining count and every resource. Missing
            // resources only show an alert.
            if (Singleton<ResourceFightMode>.Instance.HasCount())
            {
                if (Singleton<ResourceFightMode>.Instance.HasAllItem())
                {
                    Singleton<ResourceFightControl>.Instance.Draw(Singleton<ResourceFightMode>.Instance.InfoVo.id, ResourceFightMode.DrawType.Resource);
                }
                else
                {
                    ConfirmMgr.Instance.ShowOkCancelAlert(LanguageManager.GetWord("ResourceFightView_500"));
                }
                return;
            }
            MessageManager.Show(LanguageManager.GetWord("ResourceFightView_600"));
        }

        private void updateInfo()
        {
            var vo = Singleton<ResourceFightMode>.Instance.InfoVo;
            updateReward(vo.reward);
            updateResource(vo.needResource);

            setItemCountTip();
        }

        private void setItemCountTip()
        {
            if (Singleton<ResourceFightMode>.Instance.HasCount())
            {
                this.labelItemCount.text = LanguageManager.GetWord("ResourceFightView_700");
                return;
            }
            labelItemCount.text = LanguageManager.GetWord("ResourceFightView_800");
        }

        /// <summary>
        /// Called on every updateInfo. Map lists and trap models are rebuilt on each call. Index i
        /// must stay below 4, the size of trapIds, models and names.
        /// </summary>
        private void updateResource(List<PResourceRobItem> resourceNeed)
        {
            // Old trap displays and their "obj" holders are removed first, so repeated updateInfo
            // calls do not stack models.
            foreach (var bd in this.listTrap)
            {
                bd.Dispose();
            }
            this.listTrap.Clear();
            this.listMapIds.Clear();
            for (int m = 0; m < this.models.Length; m++)
            {
                for (int c = this.models[m].childCount - 1; c >= 0; c--)
                {
                    var child = this.models[m].GetChild(c);
                    if (child.name == "obj")
                    {
                        GameObject.Destroy(child.gameObject);
                    }
                }
            }

            for (int i = 0; i < resourceNeed.Count; i++)
            {
                var pitem = resourceNeed[i];
                listMapIds.Add(pitem.list);
                trapIds[i] = pitem.id;
                TrapVo tVo = new TrapVo();
                tVo.TrapId = pitem.id;
                tVo.NeedControlScript = false;
                tVo.Type = 501;
                // Model and material bundle paths are built from the trap's res and print fields.
                tVo.ClothUrl = string.Concat("Model/Monster/", tVo.SysTrapVo.res, "/Model/", tVo.SysTrapVo.res, ".assetbundle");
                tVo.Mapping = string.Concat("Model/Monster/", tVo.SysTrapVo.res, "/FBX/Materials/", tVo.SysTrapVo.print, ".assetbundle");
                tVo.ModelLoadCallBack = this.trapLoadCallBack;
                TrapDisplay td = new TrapDisplay();

                // The trap is placed under a new child named "obj", offset and scaled so it fits
                // the UI model slot. The cleanup above finds it again by that name.
                GameObject go = NGUITools.AddChild(this.models[i].gameObject);
                go.transform.localPosition = new Vector3(0, -50f, 0f);
                go.transform.localScale = new Vector3(80, 80, 80);
                go.name = "obj";
                td.GoBase.transform.parent = go.transform;
                td.SetVo(tVo);
                this.listTrap.Add(td);

                showTextTips(models[i].GetComponent<UIWidgetContainer>(), i);

                names[i].text = string.Concat(tVo.SysTrapVo.name, ":", pitem.num);


            }
        }

        private void trapLoadCallBack(BaseDisplay obj)
        {
            // Runs when a trap model has loaded. It moves the model to its holder's origin, puts
            // it on the "Mode" layer and turns off its click collider.
            obj.GoBase.transform.localPosition = Vector3.zero;
            obj.GoBase.SetLayer(LayerMask.NameToLayer("Mode"));
            obj.GoCloth.GetComponent<BoxCollider>().enabled = false;

            var trapId = (obj.GetVo() as TrapVo).TrapId;
            // Caches the skinned material and its first shader, so the grey state can be set again
            // later.
            dicMaterial[trapId] = obj.GoCloth.transform.GetComponentInChildren<SkinnedMeshRenderer>().material;

            dicShader[trapId] = dicMaterial[trapId].shader;

            // A trap whose needed count is zero or less is shown greyed at load time.
            if (Singleton<ResourceFightMode>.Instance.InfoVo.needResource.Find(e => e.id == trapId).num <= 0)
            {
                dicMaterial[trapId].shader = NGUITools.grayShader;
            }

        }

        private void setCollectModelShaderGrey()
        {
            List<PResourceRobItem> resourceNeed = Singleton<ResourceFightMode>.Instance.InfoVo.needResource;
            for (int i = 0; i < resourceNeed.Count; i++)
            {
                var pitem = resourceNeed[i];
                // Refreshes the "name:num" labels with the counts after the draw.
                names[i].text = BaseDataMgr.instance.GetDataById<SysTrapVo>(pitem.id).name + ":" + pitem.num;

                if (pitem.num <= 0)
                {
                    // Looks up the material by trap id, so the model must have loaded already.
                    dicMaterial[pitem.id].shader = NGUITools.grayShader;
                }
            }
        }

        private void updateReward(List<PGoodsSimple> list)
        {
            // Fills every slot from the list at the same index, so the list needs at least one
            // entry per slot.
            for (int i = listItems.Count - 1; i >= 0; i--)
            {
                listItems[i].setGoods(list[i].id);
                listItems[i].setItemCount(list[i].count);
                listItems[i].SetBind(list[i].bind);
                listItems[i].updateGoodsSprite();
            }
        }

        public override void Clear()
        {
            listItems.Clear();
            foreach (var bd in this.listTrap)
            {
                bd.Dispose();
            }
            this.listTrap.Clear();
            this.dicMaterial.Clear();
            this.dicShader.Clear();
            this.listMapIds.Clear();
        }

        protected override void HandleBeforeCloseView()
        {
            // Closing during a spin still ends it and delivers the pending rewards.
            this.endEffect();
        }

        void draw(List<PGoodsSimple> list)
        {
            this.list = list;
            // An empty result does nothing and leaves the button idle.
            if (list.Count <= 0)
            {
                return;
            }
            // The button label switches to the drawing text.
            setDrawing(true);
            var result = list[0];
            bool isFind = false;
            for (byte i = 0, count = (byte)listItems.Count; i < count; i++)
            {
                var item = listItems[i];
                // The target slot is the first one whose goods id and count both match the first
                // result.
                if (item.GoodsId == result.id && item.itemCount() == result.count)
                {
                    this.indexTarget = i;
                    this.times = 0;
                    this.timeSlowSkip = 0;
                    this.timeSlow = 0;
                    this.isBeginSlow = false;
                    this.isEnd = false;
                    // indexSlow is set COUNT_SLOW slots before the target, wrapping past zero.
                    // With 12 slots, target 10 gives 2. Target 3 gives t = ceil(8/12) = 1, so 12 +
                    // 3 - 8 = 7.
                    if (indexTarget >= COUNT_SLOW)
                    {
                        this.indexSlow = (byte)(indexTarget - COUNT_SLOW);
                    }
                    else
                    {
                        var t = System.Math.Ceiling((double)COUNT_SLOW / listItems.Count);
                        this.indexSlow = (byte)(this.listItems.Count * t + this.indexTarget - COUNT_SLOW);
                    }
                    isFind = true;
                    break;
                }
            }
            if (isFind)
            {
                tfFrame.gameObject.SetActive(true);
                // Ticks every 0.05 s with a huge iteration count, so it runs until endEffect
                // cancels it by method name.
                vp_Timer.In(0.05f, resourceFightDrawEffect, 1000000000);
            }
        }

        private void resourceFightDrawEffect()
        {
            // isEnd is set on the tick that lands on the target. The frame stays there one more
            // tick before endEffect runs.
            if (isEnd)
            {
                endEffect();
                return;
            }
            this.times++;
            if (isBeginSlow)
            {
                // During the slowdown a step is taken only after more than slow ticks have been
                // skipped, so the frame waits ceil(slow) ticks. Each step raises slow by
                // intervalSlow, so the pauses grow.
                if (this.timeSlowSkip < this.slow)
                {
                    this.timeSlowSkip++;
                    return;
                }
                else
                {
                    this.timeSlow++;
                }
            }

            index++;
            index %= (byte)listItems.Count;
            // The fast phase goes on for over COUNT ticks. After that, reaching indexSlow starts
            // the slowdown, and the same tick already counts as slowdown.
            if (this.times > COUNT || isBeginSlow)
            {
                if (index == this.indexSlow && !isBeginSlow)
                {
                    this.drawSlow();
                }
                if (isBeginSlow)
                {
                    // Stops only on the target and only after at least COUNT_SLOW slow steps.
                    // Otherwise the skip counter resets and the next pause gets longer.
                    if (index == indexTarget && this.timeSlow >= COUNT_SLOW)
                    {
                        this.isEnd = true;
                    }
                    else
                    {
                        this.timeSlowSkip = 0;
                        this.slow += this.intervalSlow;
                    }

                }
            }


            // The frame is moved to the current slot. The items root offset is added because the
            // slot positions are local to that root.
            tfFrame.localPosition = listItems[this.index].transform.localPosition + this.tfItems.localPosition;
        }
        private void endEffect()
        {
            // Tells the control the draw is over, then restores the idle button and cancels the
            // timer.
            Singleton<ResourceFightControl>.Instance.DrawOver();
            setDrawing(false);
            vp_Timer.CancelAll("resourceFightDrawEffect");
            if (this.list != null)
            {
                // The results go to the new-items alert only once. list is set to null so a later
                // call, such as closing the view, does not add them again.
                Singleton<Com.Game.Module.CommonNewItemsAlert.CommonNewItemsAlertView>.Instance.addPKeyValueList(list);
                Singleton<Com.Game.Module.CommonNewItemsAlert.CommonNewItemsAlertView>.Instance.addComplete(3);
                this.list = null;
            }
        }

        private void setDrawing(bool value)
        {
            this.isDrawing = value;
            this.btnDraw.label.text = value ? LanguageManager.GetWord("ResourceFightView_900") : LanguageManager.GetWord("ResourceFightView_1000");
        }

        private void drawSlow()
        {
            if (isBeginSlow)
            {
                return;
            }
            isBeginSlow = true;
            // Works out the length of the slowdown. end is COUNT_SLOW slots ahead, and times is
            // the distance to end plus COUNT_SLOW. With 12 slots the distance is 8, so times is 16
            // and intervalSlow is 8/16 = 0.5.
            byte end = (byte)((this.index + COUNT_SLOW) % this.listItems.Count);
            byte times = (byte)(((end + this.listItems.Count - this.index) % this.listItems.Count) + COUNT_SLOW);
            this.intervalSlow = DEFAULT_SLOW_PARAM / times;
            this.slow = this.intervalSlow;
        }
    }
}
