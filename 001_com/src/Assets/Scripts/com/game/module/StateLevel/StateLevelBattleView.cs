/*
 * Shows a "finished" banner when opened and then leaves the copy on its own after three seconds.
 * HandleAfterOpenView starts the banner animation and sets the quitTime deadline. Update polls
 * that deadline each frame, asks CopyMode to quit the copy, and then closes the view.
 */
using com.game.module.test;
using UnityEngine;

namespace Assets.Scripts.com.game.module.StateLevel
{
    class StateLevelBattleView : BaseView<StateLevelBattleView>,BattleViewNode
    {

        /// <summary>
        /// Game time at which the view quits the copy; 0 means no quit is pending, and the first
        /// check in Update relies on that.
        /// </summary>
        private float quitTime;

        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }

        protected override void Init()
        {
            base.Init();

        }

        public override void Destroy()
        {
            base.Destroy();
        }

        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();
            UILabel label = this.FindInChild<UILabel>("finished");
            label.SetActive(true);
            // The label starts at three times its size and TweenScale shrinks it back to normal
            // scale over 0.2 seconds.
            label.transform.localScale = new Vector3(3, 3, 3);
            TweenScale.Begin(label.gameObject, 0.2f, Vector3.one);
            // Example: opened at Time.time 10, the quit fires on the first Update after Time.time
            // passes 13.
            quitTime = Time.time + 3;

        }

        public void openFinishedView()
        {
            OpenView();
        }

        public override void Update()
        {
            if (quitTime > 0 &&  Time.time > quitTime)
            {
                // Cleared before quitting so that a further Update call before the view closes
                // cannot request the quit a second time.
                quitTime = 0;
                Singleton
                <Com.Game.Module.Copy.CopyMode>.Instance.ApplyQuitCopy(false, 0, 0, 0);
                CloseView();
            }
        }

        public bool TryOpen(global::com.game.module.battle.BattleView battle)
        {
            // Declines every request, so this view is never opened through the battle view.
            return false;
        }
    }

}
