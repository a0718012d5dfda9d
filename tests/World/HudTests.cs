/*
 * Checks that closing all views with false shuts an ordinary window but spares a view on
 * NoneLayer, and that passing true closes that one as well.
 */
using com.game.module.test;
using UnityEngine;
using Xunit;

namespace Tests.World
{
    [Collection("Engine")]
    public class HudTests
    {
        public class FunctionWindow : BaseView<FunctionWindow> { }

        public class HudPart : BaseView<HudPart>
        {
            public override ViewLayer layerType { get { return ViewLayer.NoneLayer; } }
        }

        // A HUD button closes the other windows before it opens its own; the HUD's parts stay.
        [Fact]
        public void ClosingTheOtherWindowsLeavesTheHudPartsOpen()
        {
            FunctionWindow window = Singleton<FunctionWindow>.Instance;
            window.gameObject = new GameObject("window");
            window.OpenView();
            HudPart part = Singleton<HudPart>.Instance;
            part.gameObject = new GameObject("topright");
            part.OpenView();

            // Only the window, which keeps BaseView's own layer, closes here; the part stays open
            // and its object stays active.
            ViewManager.CloseAllView(false);
            Assert.False(window.IsOpened);
            Assert.True(part.IsOpened);
            Assert.True(part.gameObject.activeSelf);

            ViewManager.CloseAllView(true);
            Assert.False(part.IsOpened);
        }
    }
}
