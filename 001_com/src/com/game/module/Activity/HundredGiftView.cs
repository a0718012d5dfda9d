/*
 * Shows a purchasable gift offer with a rotatable preview model and six reward slots, filled from
 * ActivityMode.hundredGift. After each open the view is placed, optionally with a grow-out tween
 * from the btn_hundred button on the main screen. It then asks ActivityMode for the offer and
 * attaches a button effect. The offer arrives through the dataUpdated event with code 23, which
 * fills the labels and slots and starts the model load. The buy button compares diamonds with the
 * price and either requests the gift or sends the player to the mall. AutoCloseView shrinks the
 * view back into the button and closes it, but only while it is open and the buy button was never
 * pressed.
 */
using com.game.module.test;
using Com.Game.Module.Role;
using com.game.utils;
using PCustomDataType;
using UnityEngine;
using com.game.cmd;
using com.game.data;
using com.game.manager;
using com.game.module;
using com.game.module.Mall;
using com.game.module.main;
using com.game.Public.Confirm;
using com.game.vo;
using Com.Game.Module.Waiting;

/// <summary>
/// 百服盛典
/// </summary>
namespace Com.Game.Module.Activity
{
    public class HundredGiftView : BaseView<HundredGiftView>
    {
        private UILabel lab_left;                           // 奖励名称描述1
        private UILabel lab_right;                          // 奖励名称描述2
        private UILabel lab_down;                           // 奖励名称描述3
        private UILabel lab_time;                           // 倒计时
        private UILabel lab_name;                           // 模型名称
        private Button btn_get;                             // 按钮领取
        private Button btn_close;                           // 按钮关闭
        private GameObject items;                           // 物品列表
        private SpinWithMouse spin;                         // spin
        private GameObject modelParent;                     // 模型父节点
        private GameObject bigEffect;                       // 大特效
        /// <summary>
        /// Never reset in this class, so once set, AutoCloseView does nothing for the rest of this
        /// instance's life.
        /// </summary>
        private bool isOperation;                           // 是否点击过按钮
        private UISprite mask;                              // 遮罩

        public override string url
        {
            get
            {
                return "UI/Activity/HundredGiftView.assetbundle";
            }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        public override int panelID
        {
            get { return 311; }
        }

        private PHundredGift pHundredGift;
        /// <summary>
        /// Formatted countdown cached by UpdateTime so the value survives until the offer data
        /// arrives and UpdateOnlineInfoHandler writes it to lab_time, including calls made before
        /// Init has found the label.
        /// </summary>
        private string time;

        protected override void Init()
        {
            mask = FindInChild<UISprite>("mask");
            lab_down = FindInChild<UILabel>("neikuang/down");
            lab_right = FindInChild<UILabel>("neikuang/right");
            lab_left = FindInChild<UILabel>("neikuang/left");
            lab_name = FindInChild<UILabel>("model/name");
            lab_time = FindInChild<UILabel>("time");
            // The claim button is the child named btn_pay.
            btn_get = FindInChild<Button>("btn_pay");
            btn_get.onClick = GetOnClick;
            btn_close = FindInChild<Button>("btn_close");
            btn_close.onClick = delegate(GameObject o) { CloseView(); };
            spin = FindInChild<SpinWithMouse>("model/weapon/weaponbg");
            items = FindChild("items");
            modelParent = FindChild("model/weapon/background");
        }


        /// <summary>
        /// Set by TweenOpenView and cleared on the next HandleAfterOpenView, so only that one open
        /// animates.
        /// </summary>
        private bool isTween;
        protected override void HandleAfterOpenView()
        {
            if (isTween)
            {
                isTween = false;
                // The view starts invisible: mask transparent, scale zero and parked at the origin
                // of btn_hundred, so the later tween grows it out of that button.
                TopMaskView.Instance.OpenView(gameObject);
                mask.alpha = 0;
                gameObject.transform.localScale = new Vector3(0, 0, 0);
                gameObject.transform.SetParent(MainTopRightView.Instance.btn_hundred.transform);
                gameObject.transform.localPosition = new Vector3(0, 0, gameObject.transform.localPosition.z);

                vp_Timer.In(0.4f, () =>
                {
                    // Transform.SetParent keeps the world position by default, so after
                    // reparenting to the view root localPosition holds the button's offset. The
                    // 0.5 second tweens then move it to the centre while scaling it from zero to
                    // one; the mask is restored and the top mask closed only when the position
                    // tween finishes.
                    gameObject.transform.SetParent(ViewTree.go.transform);
                    Vector3 tf = gameObject.transform.localPosition;
                    TweenPosition tp = TweenUtils.AddTweenPositionComponent(gameObject, new Vector3(tf.x, tf.y, tf.z), new Vector3(0, 0, tf.z), 0.5f);
                    TweenScale ts = TweenUtils.AddTweenScaleComponent(gameObject, new Vector3(0, 0, 0), new Vector3(1, 1, 1), 0.5f);
                    EventDelegate.Add(tp.onFinished, delegate()
                    {
                        mask.alpha = 1;
                        TopMaskView.Instance.CloseView(gameObject);
                    });
                });
            }
            else
            {
                // Reset on every plain open, since a tweened open or AutoCloseView reparents and
                // rescales the same object.
                gameObject.transform.SetParent(ViewTree.go.transform);
                gameObject.transform.localPosition = Vector3.zero;
                gameObject.transform.localScale = Vector3.one;
            }

            // The reply is handled in UpdateOnlineInfoHandler when dataUpdated fires with code 23.
            ActivityMode.Instance.GetHundredInfo();
            AssetManager.Instance.LoadAsset<GameObject>(UrlUtils.GetUIEffectUrl("30053"), delegate(GameObject o)
            {
                // Unity names instances with a (Clone) suffix, so this lookup finds an effect
                // already under the button and avoids a second copy; HandleBeforeCloseView
                // destroys it, so normally a fresh one is made per open.
                bigEffect = NGUITools.FindChild(btn_get.gameObject, "30053(Clone)");
                if (!bigEffect)
                {
                    bigEffect = (GameObject)Object.Instantiate(o);
                    bigEffect.transform.parent = btn_get.transform;
                    bigEffect.transform.localPosition = new Vector3(-3.23f, 1.72f, 0);
                    bigEffect.transform.localScale = new Vector3(1.1f, 0.8f, 1);
                }
            });
        }

        public override void RegisterUpdateHandler()
        {
            // The subscription is removed in CancelUpdateHandler, so the handler runs only between
            // these two calls.
            ActivityMode.Instance.dataUpdated += UpdateOnlineInfoHandler;
        }

        public override void CancelUpdateHandler()
        {
            ActivityMode.Instance.dataUpdated -= UpdateOnlineInfoHandler;
        }

        private void UpdateOnlineInfoHandler(object sender, int code)
        {
            // Other codes are ignored, as is a missing offer.
            if (code != 23)
            {
                return;
            }
            if (ActivityMode.Instance.hundredGift == null)
            {
                return;
            }
            pHundredGift = ActivityMode.Instance.hundredGift;
            lab_down.text = pHundredGift.words3;
            lab_right.text = pHundredGift.words2;
            lab_left.text = pHundredGift.words1;
            lab_name.text = pHundredGift.words3;
            lab_time.text = time;

            // The model list is indexed by job minus one, so job 1 uses model[0]; the reward list
            // must hold at least six entries for the slots item1 to item6.
            modelId = pHundredGift.model[MeVo.instance.job - 1];
            for (int i = 0; i < 6; i++)
            {
                ItemContainer itemContainer = NGUITools.AddMissingComponent<ItemContainer>(NGUITools.FindChild(items, "item" + (i + 1)));
                itemContainer.initContainer();
                itemContainer.setGoods(pHundredGift.reward[i].id, 0, true);
                itemContainer.setItemCount(pHundredGift.reward[i].count, true);
                itemContainer.updateGoodsSprite(true);
            }
            // The model load starts only after modelId and pHundredGift are set, since CreatModel
            // reads both.
            CreatModel();
        }

        /// <summary>
        /// Formats a seconds count with TimeUtil.GetTimeDdHhmmss2, stores it for the next data
        /// refresh and shows it at once when the label exists.
        /// </summary>
        public void UpdateTime(int time)
        {
            this.time = TimeUtil.GetTimeDdHhmmss2(time);
            if (lab_time != null)
            {
                lab_time.text = TimeUtil.GetTimeDdHhmmss2(time);
            }
        }

        /// <summary>
        /// Both paths show a confirmation with no cancel action; the view closes and the request or
        /// mall opens only on confirm. pHundredGift must already be set by the data handler.
        /// </summary>
        private void GetOnClick(GameObject go)
        {
            //已操作
            isOperation = true;
            // Enough diamonds means diamond at least equal to price, e.g. 500 against a price of
            // 500 passes.
            if (MeVo.instance.diamond >= pHundredGift.price)
            {
                ConfirmMgr.Instance.ShowOkCancelAlert(string.Format(LanguageManager.GetWord("HundredGiftView_100"), pHundredGift.words1), null,
                    delegate
                    {
                        CloseView();
                        ActivityMode.Instance.GetHundredGift(pHundredGift.id);
                    });
            }
            else
            {
                ConfirmMgr.Instance.ShowOkCancelAlert(LanguageManager.GetWord("HundredGiftView_200"), null,
                    delegate
                    {
                        CloseView();
                        MallMainView.Instance.OpenView();
                    });
            }
        }

        private GameObject model;
        private uint modelId;
        private RoleDisplay roleModel;

        /// <summary>
        /// Destroys any earlier preview before loading, so each data refresh replaces the model
        /// rather than stacking it.
        /// </summary>
        private void CreatModel()
        {
            if (model != null)
            {
                Object.Destroy(model);
                model = null;
            }
            switch (pHundredGift.modelType)
            {
                // Types 1, 2 and 4 load the same monster bundle layout with a 00 material bundle;
                // for modelId 2001 that is Model/Monster/2001/Model/2001.assetbundle with
                // Model/Monster/2001/FBX/Materials/200100.assetbundle.
                case 1:
                    // 怪物
                    mappingUrl = "Model/Monster/" + modelId + "/FBX/Materials/" + modelId + "00.assetbundle";
                    BatchLoader.LoadUnit("Model/Monster/" + modelId + "/Model/" + modelId + ".assetbundle", mappingUrl, LoadModelCallBack);
                    break;
                case 2:
                    // 坐骑
                    mappingUrl = "Model/Monster/" + modelId + "/FBX/Materials/" + modelId + "00.assetbundle";
                    BatchLoader.LoadUnit("Model/Monster/" + modelId + "/Model/" + modelId + ".assetbundle", mappingUrl, LoadModelCallBack);
                    break;
                // Wings use their own folder and a 01 material bundle.
                case 3:
                    // 翅膀
                    mappingUrl = "Model/wing/" + modelId + "/FBX/Materials/" + modelId + "01.assetbundle";
                    BatchLoader.LoadUnit("Model/wing/" + modelId + "/Model/" + modelId + ".assetbundle", mappingUrl, LoadModelCallBack);
                    break;
                case 4:
                    // 武器
                    mappingUrl = "Model/Monster/" + modelId + "/FBX/Materials/" + modelId + "00.assetbundle";
                    BatchLoader.LoadUnit("Model/Monster/" + modelId + "/Model/" + modelId + ".assetbundle", mappingUrl, LoadModelCallBack);
                    break;
                // Type 5 builds the preview through RoleDisplay for the player's own job, passing
                // modelId as the fourth argument, and reuses the same callback.
                case 5:
                    roleModel = new RoleDisplay();
                    roleModel.CreateRole(MeVo.instance.job, 0, 0, modelId, 0, 0, 0, LoadModelCallBack, 1, true, 0, false);
                    break;
                // Type 8 loads an effect bundle with no material mapping; any type not listed
                // loads nothing and leaves the preview empty.
                case 8:
                    // 称号
                    BatchLoader.LoadUnit("Effect/UI/" + modelId + ".assetbundle", null, LoadModelCallBack);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Holds the material bundle path of the last monster or wing load; it is only passed on to
        /// BatchLoader.
        /// </summary>
        private string mappingUrl;
        /// <summary>
        /// Receives every loaded preview, attaches it under modelParent and makes it the
        /// SpinWithMouse target so dragging turns it; a BoxCollider already on the model is
        /// disabled.
        /// </summary>
        private void LoadModelCallBack(GameObject go)
        {
            model = go;
            go.transform.parent = modelParent.transform;
            spin.target = model.transform;
            go.transform.localPosition = Vector3.zero;
            go.transform.localRotation = Quaternion.Euler(0, 180, 0);
            go.transform.localScale = new Vector3(160, 160, 160);
            NGUITools.SetLayer(go, LayerMask.NameToLayer("Mode"));
            if (go.GetComponent<BoxCollider>() != null)
            {
                (go.GetComponent<BoxCollider>()).enabled = false;
            }
            // Type 8 previews get a flat 1.5 by 1.5 box collider through AddMissingComponent,
            // which returns an existing collider if there is one.
            if (pHundredGift.modelType == 8)
            {
                NGUITools.AddMissingComponent<BoxCollider>(go).size = new Vector3(1.5f, 1.5f, 0.0f);
            }
        }

        protected override void HandleBeforeCloseView()
        {
            // Destroying the effect and model here means the next open recreates both, through the
            // asset load in HandleAfterOpenView and the next data update.
            Object.Destroy(bigEffect);
            if (model != null)
            {
                Object.Destroy(model);
                model = null;
            }
        }

        /// <summary>
        /// Runs only while the view is open and the buy button was never pressed; it reverses the
        /// opening tween, shrinking the view into btn_hundred over 0.5 seconds.
        /// </summary>
        public void AutoCloseView()
        {
            if (!isOperation && IsOpened)
            {
                TopMaskView.Instance.OpenView(gameObject);
                mask.alpha = 0;
                // Reparenting under the button keeps the world position, so tweening localPosition
                // to zero moves the view onto the button.
                gameObject.transform.SetParent(MainTopRightView.Instance.btn_hundred.transform);
                Vector3 tf = gameObject.transform.localPosition;
                TweenPosition tp = TweenUtils.AddTweenPositionComponent(gameObject, new Vector3(tf.x, tf.y, tf.z), new Vector3(0, 0, tf.z), 0.5f);
                TweenScale ts = TweenUtils.AddTweenScaleComponent(gameObject, new Vector3(1, 1, 1), new Vector3(0, 0, 0), 0.5f);
                EventDelegate.Add(tp.onFinished, delegate()
                {
                    TopMaskView.Instance.CloseView(gameObject);
                    // After the shrink the view is put back at the root's centre at full scale
                    // before closing, so the next plain open starts from a normal layout.
                    gameObject.transform.SetParent(ViewTree.go.transform);
                    gameObject.transform.localPosition = Vector3.zero;
                    gameObject.transform.localScale = Vector3.one;
                    ts.enabled = false;
                    CloseView();
                });
            }
        }

        /// <summary>
        /// The flag must be set before OpenView so that HandleAfterOpenView sees it.
        /// </summary>
        public void TweenOpenView()
        {
            isTween = true;
            OpenView();
        }

    }
}
