using UnityEngine;

namespace com.game.module.battle
{
    /// <summary>
    /// The time left of a timed map, as minutes:seconds on a label of the HUD (under its exit
    /// button). While not enabled it keeps the last time shown.
    /// </summary>
    public class BattleTimeBarView
    {
        private readonly GameObject go;
        private readonly UILabel label;
        private bool enable = true;

        public BattleTimeBarView(GameObject go)
        {
            this.go = go;
            label = go.GetComponent<UILabel>();
        }

        public void SetActive(bool active)
        {
            go.SetActive(active);
        }

        public void setEnble(bool value)
        {
            enable = value;
        }

        public void initData()
        {
            enable = true;
            label.text = string.Empty;
        }

        public void update(int leftSecond)
        {
            if (!enable)
            {
                return;
            }
            leftSecond = Mathf.Max(leftSecond, 0);
            label.text = string.Format("{0:D2}:{1:D2}", leftSecond / 60, leftSecond % 60);
        }
    }
}
