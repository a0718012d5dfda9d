/*
 * Counts down whole seconds from currTime in a child label and runs callBack when the back button
 * is clicked or once the count reaches zero.
 */
using UnityEngine;

[XLua.Hotfix(XLua.HotfixFlag.Stateless)]
public class BattleResultAutoGoCity : MonoBehaviour
{
    //显示倒计时的层
    private UILabel lab_countdown;
    private Button btn_back;

    /// <summary>
    /// Starts at 0, so the first Update after one second of game time ticks at once: added at
    /// Time.time 30, the count drops from 10 to 9 on its first frame.
    /// </summary>
    private float lastUpdateTime = 0f;

    public int currTime = 10;

    public System.Action callBack;

    private void Awake() {
        lab_countdown = NGUITools.FindInChild<UILabel>(this.gameObject, "countdown");

        btn_back = NGUITools.FindInChild<Button>(this.gameObject, "btn_back");

        btn_back.onClick = OnBackClick;

        UpdateTimeLab();
    }

    private void OnBackClick(GameObject go) {
        if (callBack != null) {
            callBack();
        }
    }

    private void UpdateTimeLab() {
        lab_countdown.text = currTime + LanguageManager.GetWord("BattleResultAutoGoCity_100"); 
    }

    private void Update() {
        if (Time.time - lastUpdateTime >= 1f) {
            lastUpdateTime = Time.time;
            currTime -= 1;

            // Checked on every tick, so callBack runs again each second while the count stays at
            // or below zero and the component keeps updating.
            if (currTime <= 0 && callBack != null) {
                callBack();
            }

            UpdateTimeLab();
        }
    }

}
