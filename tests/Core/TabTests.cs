/*
 * Checks that a bar with UITabController shows the page of the tab marked first, and that when
 * another tab gets OnPress it hides that page and shows the pressed tab's own.
 */
using com.game.module;
using UnityEngine;
using Xunit;

namespace Tests.Core
{
    [Collection("Engine")]
    public class TabTests
    {
        private static UITab AddTab(GameObject bar, string name, bool first, out GameObject target)
        {
            GameObject go = new GameObject(name);
            go.transform.parent = bar.transform;
            target = new GameObject(name + "_page");
            // Kept inactive while UITab is added and set up, so its Awake and OnEnable see target
            // and first already assigned.
            go.SetActive(false);
            UITab tab = go.AddComponent<UITab>();
            tab.target = target;
            tab.first = first;
            go.SetActive(true);
            return tab;
        }

        [Fact]
        public void TheFirstTabShowsItsPageAndAPressedTabSwitchesThePages()
        {
            GameObject bar = new GameObject("tabs");
            bar.AddComponent<UITabController>();
            GameObject page1, page2;
            AddTab(bar, "tab1", true, out page1);
            UITab tab2 = AddTab(bar, "tab2", false, out page2);
            Assert.True(page1.activeSelf);
            Assert.False(page2.activeSelf);

            tab2.gameObject.SendMessage("OnPress", true);
            Assert.False(page1.activeSelf);
            Assert.True(page2.activeSelf);
            Object.DestroyImmediate(bar);
        }
    }
}
