/*
 * A battle-side panel for crystal maps: TryOpen opens it only when MapParser reports a crystal
 * map, and closes the battle's top view first. Init wires two toggles that switch between a main
 * container and an earnings container. It also prepares four reward labels, each renamed to the
 * number used for its icon so that UpdateTxt can find them by key. While registered,
 * ResourceFightMode's dataUpdatedWithParam with code 3 delivers a ResourceRobCrystalCountMsg_80_6.
 * Its count fills the counter against the daily activity limit, and its reward pairs replace the
 * stored list before being written to the matching labels. SetActive fades and slides the panel
 * between two x positions over half a second.
 */
namespace com.game.module.ResourceFight
{
    using com.game.data;
    using com.game.manager;
    using com.game.module.battle;
    using com.game.module.test;
    using PCustomDataType;
    using Proto;
    using System.Collections.Generic;
    using UnityEngine;
    using XLua;

    internal class CryStalBattleView : BaseView<CryStalBattleView>, BattleViewNode, IView
    {
        /// <summary>
        /// Loaded when the instance is built; its limit is the second number in the count text.
        /// </summary>
        private SysDailyActivityVo dailyVo = BaseDataMgr.instance.GetDataById<SysDailyActivityVo>(0xb2);
        private UILabel crystalCount;
        private Button btnLeft;
        private GameObject container;
        private GameObject mainContainer;
        private GameObject earnings;
        /// <summary>
        /// Starts empty so the UpdateTxt call at the end of Init sets every reward label to x0.
        /// </summary>
        private List<PKeyValue> reward = new List<PKeyValue>();
        private UIToggle ckb_1;
        private UIToggle ckb_2;
        /// <summary>
        /// Passed by reference to FunctionMenuSwitch, which receives it along with the container
        /// and button on each click.
        /// </summary>
        private bool isOpen = true;
        private UILabel lab_g;
        private UILabel lab_e;
        private UILabel lab_b;
        private UILabel lab_m;
        private static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_get_layerType;
        private static DelegateBridge __Hotfix0_TryOpen;
        private static DelegateBridge __Hotfix0_SetActive;
        private static DelegateBridge __Hotfix0_Init;
        private static DelegateBridge __Hotfix0_UpdateTxt;
        private static DelegateBridge __Hotfix0_OnTogStateChange;
        private static DelegateBridge __Hotfix0_RegisterUpdateHandler;
        private static DelegateBridge __Hotfix0_CancelUpdateHandler;
        private static DelegateBridge __Hotfix0_OnDataUpdatedWithParam;

        public CryStalBattleView()
        {
            DelegateBridge bridge = _c__Hotfix0_ctor;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp16(this);
            }
        }

        /// <summary>
        /// Both toggles share this handler; UIToggle.current tells which fired, and calls with
        /// state false are ignored so only the newly selected toggle acts.
        /// </summary>
        public void OnTogStateChange(bool state)
        {
            DelegateBridge bridge = __Hotfix0_OnTogStateChange;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp42(this, state);
            }
            else if (state)
            {
                // ckb_1 shows the main container, and ckb_2 shows the earnings container.
                if (UIToggle.current == this.ckb_1)
                {
                    this.mainContainer.SetActive(true);
                    this.earnings.SetActive(false);
                }
                else if (UIToggle.current == this.ckb_2)
                {
                    this.mainContainer.SetActive(false);
                    this.earnings.SetActive(true);
                }
            }
        }

        private void OnDataUpdatedWithParam(object sender, int code, object param)
        {
            DelegateBridge bridge = __Hotfix0_OnDataUpdatedWithParam;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp102(this, sender, code, param);
            }
            else if (code == 3)
            {
                ResourceRobCrystalCountMsg_80_6 _time = param as ResourceRobCrystalCountMsg_80_6;
                // Fills the localized pattern with the received count and the daily limit.
                this.crystalCount.text = string.Format(LanguageManager.GetWord("WildBossBattleView_800"), _time.count, this.dailyVo.limit);
                // The list is replaced rather than merged, so a reward missing from this message
                // reads x0 after UpdateTxt.
                this.reward = _time.reward;
                this.UpdateTxt();
            }
        }

        protected override void Init()
        {
            DelegateBridge bridge = __Hotfix0_Init;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp16(this);
            }
            else
            {
                this.mainContainer = base.FindChild("container/container");
                // Both containers start hidden; the toggle selection below decides which one
                // appears.
                this.mainContainer.SetActive(false);
                this.earnings = base.FindChild("container/earnings");
                this.earnings.SetActive(false);
                this.btnLeft = base.FindInChild<Button>("btnLeft");
                // The lambda reads this.container when clicked, so assigning it on the next line
                // is in time.
                this.btnLeft.onClick = delegate (GameObject o) {
                    base.FunctionMenuSwitch(this.container, ref this.isOpen, this.btnLeft);
                };
                this.container = base.FindChild("container");
                this.crystalCount = base.FindInChild<UILabel>("container/earnings/count");
                this.ckb_1 = base.FindInChild<UIToggle>("container/function/ckb_1");
                this.ckb_2 = base.FindInChild<UIToggle>("container/function/ckb_2");
                // The handler is attached before ckb_2 is selected below.
                this.ckb_1.onStateChange = this.ckb_2.onStateChange = new UIToggle.OnStateChange(this.OnTogStateChange);
                this.ckb_2.value = true;
                this.lab_g = base.FindInChild<UILabel>("container/earnings/show1");
                this.lab_e = base.FindInChild<UILabel>("container/earnings/show2");
                this.lab_b = base.FindInChild<UILabel>("container/earnings/show3");
                this.lab_m = base.FindInChild<UILabel>("container/earnings/show4");
                // Sets show1 through show4 to "0", gives each its icon, and renames the label's
                // GameObject.
                for (int i = 1; i <= 4; i++)
                {
                    UILabel child = base.FindInChild<UILabel>("container/earnings/show" + i);
                    child.text = "0";
                    switch (i)
                    {
                        case 1:
                            child.gameObject.FindInChild<UISprite>("Sprite").SetItemIcon((long) 0xdbba3L);
                            // The name becomes the decimal text of the icon number, the same form
                            // UpdateTxt builds from pair.key.
                            child.gameObject.name = 0xdbba3 + string.Empty;
                            break;

                        case 2:
                            child.gameObject.FindInChild<UISprite>("Sprite").SetItemIcon((long) 0xdbba0L);
                            child.gameObject.name = 0xdbba0 + string.Empty;
                            break;

                        case 3:
                            child.gameObject.FindInChild<UISprite>("Sprite").SetItemIcon((long) 0xdbba2L);
                            child.gameObject.name = 0xdbba2 + string.Empty;
                            break;

                        case 4:
                            child.gameObject.FindInChild<UISprite>("Sprite").SetItemIcon((long) 0xdbba4L);
                            child.gameObject.name = 0xdbba4 + string.Empty;
                            break;
                    }
                }
                // With the reward list still empty, this sets all four labels to x0.
                this.UpdateTxt();
            }
        }

        public override void CancelUpdateHandler()
        {
            DelegateBridge bridge = __Hotfix0_CancelUpdateHandler;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp16(this);
            }
            else
            {
                // Undoes the subscription made in RegisterUpdateHandler so this view no longer
                // receives updates.
                Singleton<ResourceFightMode>.Instance.dataUpdatedWithParam -= new DataUpateHandlerWithParam(this.OnDataUpdatedWithParam);
            }
        }

        public void SetActive(bool active)
        {
            DelegateBridge bridge = __Hotfix0_SetActive;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp42(this, active);
            }
            else if (active)
            {
                // Showing fades alpha from 0 to 1 and slides x from -595 to -293.2 over 0.5
                // seconds, keeping y and z; hiding runs the reverse.
                TweenUtils.AddTweenAlphaComponent(base.gameObject, 0f, 1f, 0.5f, true);
                Vector3 localPosition = base.gameObject.transform.localPosition;
                TweenUtils.AddTweenPositionComponent(base.gameObject, new Vector3(-595f, localPosition.y, localPosition.z), new Vector3(-293.2f, localPosition.y, localPosition.z), 0.5f, true);
            }
            else
            {
                TweenUtils.AddTweenAlphaComponent(base.gameObject, 1f, 0f, 0.5f, true);
                Vector3 localPosition = base.gameObject.transform.localPosition;
                TweenUtils.AddTweenPositionComponent(base.gameObject, new Vector3(-293.2f, localPosition.y, localPosition.z), new Vector3(-595f, localPosition.y, localPosition.z), 0.5f, true);
            }
        }

        public bool TryOpen(BattleView battle)
        {
            DelegateBridge bridge = __Hotfix0_TryOpen;
            if (bridge != null)
            {
                return bridge.__Gen_Delegate_Imp39(this, battle);
            }
            // Outside crystal maps the method returns false and leaves the battle view untouched.
            if (!MapParser.Instance.IsCrystal)
            {
                return false;
            }
            battle.CloseTopView(false);
            this.OpenView();
            return true;
        }

        private void UpdateTxt()
        {
            DelegateBridge bridge = __Hotfix0_UpdateTxt;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp16(this);
            }
            else
            {
                // All four are reset first, so any label with no matching reward reads x0.
                this.lab_m.text = this.lab_b.text = this.lab_e.text = this.lab_g.text = "x0";
                using (List<PKeyValue>.Enumerator enumerator = this.reward.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        PKeyValue pair = enumerator.Current;
                        // The key is turned into text to match a renamed label; keys with no
                        // matching child give null and are skipped.
                        UILabel label = this.earnings.FindInChild<UILabel>(pair.key + string.Empty);
                        if (label != null)
                        {
                            label.text = "x" + pair.val;
                        }
                    }
                }
            }
        }

        public override void RegisterUpdateHandler()
        {
            DelegateBridge bridge = __Hotfix0_RegisterUpdateHandler;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp16(this);
            }
            else
            {
                // Subscribes to the same event that CancelUpdateHandler unsubscribes from.
                Singleton<ResourceFightMode>.Instance.dataUpdatedWithParam += new DataUpateHandlerWithParam(this.OnDataUpdatedWithParam);
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                DelegateBridge bridge = __Hotfix0_get_layerType;
                if (bridge != null)
                {
                    return bridge.__Gen_Delegate_Imp33(this);
                }
                return ViewLayer.NoneLayer;
            }
        }
    }
}
