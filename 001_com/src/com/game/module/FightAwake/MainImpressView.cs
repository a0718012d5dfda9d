/*
 * Hosts the imprint screen's three tabs (imprint, resolve, exchange) and keeps their hhhd
 * indicator sprites current. Each UIToggle's state change opens or closes its singleton sub-view,
 * and currentClickNavID records the last tab chosen so the next open, through openViewByType or a
 * plain OpenView, restores it. While registered, the view listens to ImpressMode.dataUpdated and
 * recomputes the indicators from ImpressMode's fight spirit list, essence count, bag and chip
 * count. The exchange indicator depends on MinNum, which is refreshed on every open before the
 * indicators are drawn.
 */
namespace com.game.module.FightAwake
{
    using com.game.consts;
    using com.game.data;
    using com.game.manager;
    using com.game.module.test;
    using System.Collections;
    using System.Collections.Generic;
    using UnityEngine;

    public class MainImpressView : BaseView<MainImpressView>
    {
        private UIToggle currentTab;
        /// <summary>
        /// Tab shown on the next open. It starts on the imprint tab and is updated whenever a
        /// toggle turns on or openViewByType is called.
        /// </summary>
        private MainImpressType currentClickNavID = MainImpressType.NAV_IMPRESS;
        public UIToggle ckb_Impress;
        public UIToggle ckb_ReSolve;
        public UIToggle ckb_Exchange;
        private UISprite impressHHHD;
        private UISprite exchangeHHHD;
        /// <summary>
        /// Smallest exchange material cost, cached on open for the exchange indicator.
        /// </summary>
        private uint MinNum;

        /// <summary>
        /// Runs as a coroutine on the toggle itself, so the toggle's GameObject must be active. The
        /// toggle is switched on one frame after the open call rather than inside it.
        /// </summary>
        private IEnumerator delayToChangeToggle(UIToggle toggle)
        {
            yield return 0;
            toggle.startsActive = true;
            toggle.value = true;
        }

        /// <summary>
        /// Counts the imprints equipped across all fight spirits; two spirits holding 3 and 2
        /// imprints give 5.
        /// </summary>
        private int getCurNum()
        {
            int num = 0;
            for (int i = 0; i < Singleton<ImpressMode>.Instance.FightIdList.Count; i++)
            {
                num += Singleton<ImpressMode>.Instance.FightIdList[i].list.Count;
            }
            return num;
        }

        /// <summary>
        /// Counts open imprint slots using only the last fight spirit's fsLvl: each
        /// SysImprintingOpen row whose lvl is at or below it counts once per spirit in the list.
        /// With 3 spirits, a last fsLvl of 20 and rows at 1, 10 and 30, each pass finds 2 and the
        /// result is 6. FightIdList must not be empty, because its last element is read first.
        /// </summary>
        private int GetOpenNum()
        {
            int num = 0;
            List<SysImprintingOpen> dataListByType = BaseDataMgr.instance.GetDataListByType<SysImprintingOpen>();

            int num2 = Singleton<ImpressMode>.Instance.FightIdList[Singleton<ImpressMode>.Instance.FightIdList.Count - 1].fsLvl;

            for (int i = 0; i < Singleton<ImpressMode>.Instance.FightIdList.Count; i++)
            {
                for (int j = 0; j < dataListByType.Count; j++)
                {
                    if (num2 >= dataListByType[j].lvl)
                    {
                        num++;
                    }
                }
            }
            return num;
        }

        /// <summary>
        /// Returns the lowest material value across the SysImprintingExchange rows, or 0 when the
        /// table is null or empty; rows of 30, 10 and 20 give 10.
        /// </summary>
        private uint GetMinExchange()
        {
            List<SysImprintingExchange> dataListByType = BaseDataMgr.instance.GetDataListByType<SysImprintingExchange>();
            uint num = 0;
            if ((dataListByType != null) && (dataListByType.Count > 0))
            {
                num = dataListByType[0].material;
                for (int i = 0; i < dataListByType.Count; i++)
                {
                    if (dataListByType[i].material < num)
                    {
                        num = dataListByType[i].material;
                    }
                }
            }
            return num;
        }

        /// <summary>
        /// The sub-view objects are bound again here, and all three are closed so that only the tab
        /// in currentClickNavID is opened. MinNum has to be set before UpdateHHHD, which reads it.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            Singleton<ImpressExchangeView>.Instance.gameObject = base.FindChild("ImpressExchangeView");
            Singleton<ImpressResolveView>.Instance.gameObject = base.FindChild("ImpressResolveView");
            Singleton<ImpressView>.Instance.gameObject = base.FindChild("ImpressView");
            Singleton<ImpressExchangeView>.Instance.CloseView();
            Singleton<ImpressResolveView>.Instance.CloseView();
            Singleton<ImpressView>.Instance.CloseView();
            switch (this.currentClickNavID)
            {
                case MainImpressType.NAV_IMPRESS:
                    this.ckb_Impress.StartCoroutine(this.delayToChangeToggle(this.ckb_Impress));
                    Singleton<ImpressView>.Instance.OpenView();
                    break;

                case MainImpressType.NAV_RESOLVE:
                    this.ckb_ReSolve.StartCoroutine(this.delayToChangeToggle(this.ckb_ReSolve));
                    Singleton<ImpressResolveView>.Instance.OpenView();
                    break;

                case MainImpressType.NAV_EXCHANGE:
                    this.ckb_Exchange.StartCoroutine(this.delayToChangeToggle(this.ckb_Exchange));
                    Singleton<ImpressExchangeView>.Instance.OpenView();
                    break;
            }
            this.MinNum = this.GetMinExchange();
            this.UpdateHHHD();
        }

        protected override void HandleBeforeCloseView()
        {
            Singleton<ImpressExchangeView>.Instance.CloseView();
            Singleton<ImpressResolveView>.Instance.CloseView();
            Singleton<ImpressView>.Instance.CloseView();
            base.HandleBeforeCloseView();
        }

        /// <summary>
        /// Wires the three tabs to their handlers and binds each sub-view singleton to its child
        /// object. The hhhd sprites under the imprint and exchange tabs are the ones UpdateHHHD
        /// toggles.
        /// </summary>
        protected override void Init()
        {
            this.ckb_Impress = base.FindInChild<UIToggle>("function/chb_impress");
            this.ckb_ReSolve = base.FindInChild<UIToggle>("function/chb_resolve");
            this.ckb_Exchange = base.FindInChild<UIToggle>("function/chb_exchange");
            this.ckb_Impress.onStateChange = new UIToggle.OnStateChange(this.OnStateImpress);
            this.ckb_ReSolve.onStateChange = new UIToggle.OnStateChange(this.OnStateResolve);
            this.ckb_Exchange.onStateChange = new UIToggle.OnStateChange(this.OnStateRechange);
            Singleton<ImpressExchangeView>.Instance.gameObject = base.FindChild("ImpressExchangeView");
            Singleton<ImpressResolveView>.Instance.gameObject = base.FindChild("ImpressResolveView");
            Singleton<ImpressView>.Instance.gameObject = base.FindChild("ImpressView");
            this.impressHHHD = base.FindInChild<UISprite>("function/chb_impress/hhhd");
            this.exchangeHHHD = base.FindInChild<UISprite>("function/chb_exchange/hhhd");
        }

        /// <summary>
        /// Turning the tab on stores it as current and opens ImpressView; turning it off closes
        /// that view. The resolve and exchange handlers follow the same pattern for their own
        /// views.
        /// </summary>
        private void OnStateImpress(bool state)
        {
            if (state)
            {
                this.currentTab = UIToggle.current;
                this.currentClickNavID = MainImpressType.NAV_IMPRESS;
                Singleton<ImpressView>.Instance.OpenView();
            }
            else
            {
                Singleton<ImpressView>.Instance.CloseView();
            }
        }

        private void OnStateResolve(bool state)
        {
            if (state)
            {
                this.currentTab = UIToggle.current;
                this.currentClickNavID = MainImpressType.NAV_RESOLVE;
                Singleton<ImpressResolveView>.Instance.OpenView();
            }
            else
            {
                Singleton<ImpressResolveView>.Instance.CloseView();
            }
        }

        private void OnStateRechange(bool state)
        {
            if (state)
            {
                this.currentTab = UIToggle.current;
                this.currentClickNavID = MainImpressType.NAV_EXCHANGE;
                Singleton<ImpressExchangeView>.Instance.OpenView();
            }
            else
            {
                Singleton<ImpressExchangeView>.Instance.CloseView();
            }
        }

        /// <summary>
        /// True as soon as any equipped imprint on any fight spirit can level up, meaning
        /// EssenceNum reaches the exp entry at lvl - 1. Imprints whose level runs past the end of
        /// exp are skipped, and both loops stop at the first match.
        /// </summary>
        private bool isCanUp()
        {
            bool flag = false;
            bool flag2 = false;
            for (int i = 0; i < Singleton<ImpressMode>.Instance.FightIdList.Count; i++)
            {
                for (int j = 0; j < Singleton<ImpressMode>.Instance.FightIdList[i].list.Count; j++)
                {
                    SysImprinting dataById = BaseDataMgr.instance.GetDataById<SysImprinting>(Singleton<ImpressMode>.Instance.FightIdList[i].list[j].goodsId);
                    if ((Singleton<ImpressMode>.Instance.FightIdList[i].list[j].lvl - 1) < dataById.exp.Length)
                    {
                        if (Singleton<ImpressMode>.Instance.EssenceNum >= dataById.exp[Singleton<ImpressMode>.Instance.FightIdList[i].list[j].lvl - 1])
                        {
                            flag = true;
                            flag2 = true;
                            break;
                        }
                    }
                }
                if (flag2)
                {
                    break;
                }
            }
            return flag;
        }

        public override void CancelUpdateHandler()
        {
            // Must mirror RegisterUpdateHandler so the view stops receiving ImpressMode updates.
            Singleton<ImpressMode>.Instance.dataUpdated -= new DataUpateHandler(this.DataUpdated);
        }

        /// <summary>
        /// Codes 1, 2, 3, 4, 5 and 7 all refresh the indicators when the view has a gameObject; any
        /// other code is ignored.
        /// </summary>
        public override void DataUpdated(object sender, int code)
        {
            if (code == 1)
            {
                if (base.gameObject != null)
                {
                    this.UpdateHHHD();
                }
            }
            else if (code == 3)
            {
                if (base.gameObject != null)
                {
                    this.UpdateHHHD();
                }
            }
            else if (code == 4)
            {
                if (base.gameObject != null)
                {
                    this.UpdateHHHD();
                }
            }
            else if (code == 5)
            {
                if (base.gameObject != null)
                {
                    this.UpdateHHHD();
                }
            }
            else if (code == 2)
            {
                if (base.gameObject != null)
                {
                    this.UpdateHHHD();
                }
            }
            else if ((code == 7) && (base.gameObject != null))
            {
                this.UpdateHHHD();
            }
        }

        /// <summary>
        /// The tab is stored before opening so that HandleAfterOpenView switches to it.
        /// </summary>
        public void openViewByType(MainImpressType type = MainImpressType.NAV_IMPRESS)
        {
            this.currentClickNavID = type;
            base.OpenView();
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<ImpressMode>.Instance.dataUpdated += new DataUpateHandler(this.DataUpdated);
        }

        private void UpdateHHHD()
        {
            // && binds before ||, so the imprint indicator shows when a free open slot exists and
            // the bag holds an equippable imprint, or when any imprint can level up. For example,
            // 4 equipped of 6 open with nothing equippable still lights it if isCanUp is true.
            NGUITools.SetActive(this.impressHHHD, (this.getCurNum() < this.GetOpenNum()) && Singleton<ImpressMode>.Instance.IsHasCanEquipInBag() || this.isCanUp());
            // The comparison is strictly greater: with MinNum 10, 10 chips leave the sprite off
            // and 11 turn it on. With an empty exchange table MinNum is 0, so any chips light it.
            NGUITools.SetActive(this.exchangeHHHD, Singleton<ImpressMode>.Instance.ChipNum > this.MinNum);
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }
        }

        public override bool isDestroy
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Tab ids used by currentClickNavID and openViewByType.
        /// </summary>
        public enum MainImpressType
        {
            NAV_IMPRESS = 1,
            NAV_RESOLVE = 2,
            NAV_EXCHANGE = 3
        }
    }
}
