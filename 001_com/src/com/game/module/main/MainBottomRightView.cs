using System.Collections.Generic;
using com.game.module.test;
using UnityEngine;

namespace com.game.module.main
{
    /// <summary>
    /// The bottom-right corner of the HUD: the toggle (btnHide) that folds the function icons
    /// away (value true) or shows them, and the "not open yet" marks of function buttons that
    /// other parts hand over with their guide-limit id.
    /// </summary>
    public class MainBottomRightView : BaseView<MainBottomRightView>
    {
        public UIToggle btnHide;

        private GameObject icons;

        private readonly Dictionary<uint, GameObject> lockMarks = new Dictionary<uint, GameObject>();

        public bool IsHideIcon
        {
            get { return btnHide == null || btnHide.value; }
        }

        protected override void Init()
        {
            btnHide = FindInChild<UIToggle>("btn_hide");
            icons = FindChild("container");
        }

        // A function button's mark shows while the player is below the function's open level.
        public void AddButton(uint id, GameObject lockMark)
        {
            lockMarks[id] = lockMark;
            ShowLockMark(id, lockMark);
        }

        private static void ShowLockMark(uint id, GameObject lockMark)
        {
            if (lockMark != null)
            {
                lockMark.SetActive(!OpenLevelLimitManager.CheckOpenState((int)id));
            }
        }

        // Folds the icons away and brings every mark up to the player's level.
        public void reset()
        {
            foreach (KeyValuePair<uint, GameObject> pair in lockMarks)
            {
                ShowLockMark(pair.Key, pair.Value);
            }
            QuickHideIcons(true);
        }

        public void QuickHideIcons(bool hide)
        {
            if (btnHide != null)
            {
                btnHide.value = hide;
            }
            if (icons != null)
            {
                icons.SetActive(!hide);
            }
        }
    }
}
