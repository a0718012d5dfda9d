/*
 * Shows a battle button that calls the player's lover, and keeps its visibility in line with
 * LoveMode.CanUseCallLover as love data changes.
 */
using UnityEngine;
using com.game.module.test;
using com.game.vo;
using Assets.Scripts.com.game.module.Love;

namespace com.game.module.battle
{
    public class CallLoverView : BaseView<CallLoverView>, BattleViewNode, IView
    {
        private Button btnCall;

        protected override void Init()
        {
            btnCall = FindInChild<Button>("btn_call");
            btnCall.onClick = OnCallLoverClick;
            btnCall.SetActive(true);
        }

        protected override void HandleAfterOpenView()
        {
            showCallBtn();
        }

        protected override void HandleBeforeCloseView()
        {
        }

        private void OnCallLoverClick(GameObject go)
        {
            Singleton<LoveControl>.Instance.CallLover();
        }

        private void showCallBtn()
        {
            btnCall.SetActive(Singleton<LoveMode>.Instance.CanUseCallLover());
        }

        /// <summary>
        /// Subscribes to both LoveMode and MeVo. CancelUpdateHandler must remove the same handlers,
        /// or repeated registration would run DataUpdated more than once per event.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            Singleton<LoveMode>.Instance.dataUpdated += DataUpdated;
            MeVo.instance.DataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<LoveMode>.Instance.dataUpdated -= DataUpdated;
            MeVo.instance.DataUpdated -= DataUpdated;
        }

        public override void DataUpdated(object sender, int code)
        {
            // Only LoveMode codes 17 and 12 and MeVo's love-status code refresh the button; other
            // codes are ignored.
            if (sender == (object)Singleton<LoveMode>.Instance)
            {
                if (code == 17 || code == 12)
                {
                    showCallBtn();
                }
            }
            if (sender == (object)MeVo.instance && code == MeVo.DataLoveStatusUpdata)
            {
                showCallBtn();
            }
        }

        public bool TryOpen(BattleView battle)
        {
            // Opens only on SCENE maps when calling is allowed; otherwise the view is closed and
            // false is returned.
            if (MapParser.Instance.MapVo.type == MapType.SCENE && Singleton<LoveMode>.Instance.CanUseCallLover())
            {
                OpenView();
                return true;
            }
            CloseView();
            return false;
        }
    }
}
