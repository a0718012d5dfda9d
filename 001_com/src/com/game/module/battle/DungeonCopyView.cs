/*
 * Shows a column of labels, one per child of the view, each reading "type x value", and replays a
 * scale tween when a label's value changes.
 */
using UnityEngine;
using com.game.module.test;

namespace com.game.module.battle
{
    public class DungeonCopyView : SimpleView
    {
        private UILabel[] lab_values;
        private uint[] values;

        protected override void Init()
        {
            lab_values = new UILabel[view.transform.childCount];
            values = new uint[lab_values.Length];
            int index = 0;
            foreach (Transform child in view.transform)
            {
                lab_values[index] = child.GetComponent<UILabel>();
                NGUITools.SetActive(lab_values[index], false);
                index++;
            }
        }

        /// <summary>
        /// index must be less than the number of child labels built in Init.
        /// </summary>
        public void SetInfo(StringPlus type, uint value, int index)
        {
            lab_values[index].text = (string)(type + " x " + value);
            NGUITools.SetActive(lab_values[index], true);
            // The same value means no tween: showing 3 twice plays it once, while 3 then 4 plays
            // it again. After Hide stores 0, a value of 0 does not tween.
            if (values[index] == value)
            {
                return;
            }
            values[index] = value;
            TweenScale tween = lab_values[index].gameObject.GetComponent<TweenScale>();
            tween.enabled = true;
            tween.ResetToBeginning();
            tween.from = Vector3.one;
        }

        public void Hide()
        {
            for (int i = 0; i < lab_values.Length; i++)
            {
                lab_values[i].text = string.Empty;
                values[i] = 0u;
            }
            base.Hide();
        }
    }
}
