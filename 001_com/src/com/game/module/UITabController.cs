using System.Collections.Generic;
using UnityEngine;

namespace com.game.module
{
    /// <summary>The tabs under one parent: switching to a tab shows its target and hides the others'.</summary>
    public class UITabController : MonoBehaviour
    {
        private readonly List<UITab> tabs = new List<UITab>();

        public void addTab(UITab tab)
        {
            if (!this.tabs.Contains(tab))
            {
                this.tabs.Add(tab);
            }
        }

        public void switchTab(UITab tab)
        {
            foreach (UITab other in this.tabs)
            {
                other.setActive(other == tab);
            }
        }
    }
}
