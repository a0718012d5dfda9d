/*
 * Opens the waiting view, runs engine frames until its object loads, then checks that it is under
 * ViewTree.go, active and listed as open, and that CloseView undoes all three.
 */
using System;
using System.IO;
using com.game.module;
using com.game.module.test;
using Com.Game.Module.Waiting;
using UnityEngine;
using Xunit;

namespace Tests.Core
{
    [Collection("Engine")]
    public class ViewTests
    {
        [Fact]
        public void AViewOpensUnderTheViewTreeAndClosesThroughViewManager()
        {
            // Points the bundle reads four folders above the test binary, at data/StreamingAssets.
            Application.streamingAssetsPath = Path.Combine(AppContext.BaseDirectory, "../../../../data/StreamingAssets");
            ViewTree.go = ViewTree.go ?? new GameObject("viewtree");
            WaitingView view = Singleton<WaitingView>.Instance;
            view.OpenView(true, null);
            // Up to 500 frames with 10 ms pauses, about five seconds, before the asserts fail on a
            // view that never loaded.
            for (int frame = 0; frame < 500 && view.gameObject == null; frame++)
            {
                EngineLoop.Frame();
                System.Threading.Thread.Sleep(10); // the bundle is read in the background
            }
            Assert.True(view.IsOpened);
            Assert.Same(ViewTree.go.transform, view.transform.parent);
            Assert.True(view.gameObject.activeSelf);
            Assert.Contains(view, ViewManager.openViewList);

            view.CloseView();
            Assert.False(view.IsOpened);
            Assert.False(view.gameObject.activeSelf);
            Assert.DoesNotContain(view, ViewManager.openViewList);
        }
    }
}
