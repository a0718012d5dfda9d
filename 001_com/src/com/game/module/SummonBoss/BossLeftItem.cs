/*
 * Fills one row of a boss list from a PRandomBoss record and keeps the BossRandomMode singleton in
 * step with that row's toggle. InitItemData builds four label strings from the record and writes
 * them to the child labels named num, time, reward and state. When the row is the selected one, or
 * is already toggled on during an auto update, it stores the id and asks the mode for the boss
 * data and the right-side info. CheckBoxStateChange makes the same three calls, but it is attached
 * to the toggle only inside InitItemData.
 */
namespace Com.Game.Module.SummonBoss
{
    using com.game.consts;
    using com.game.data;
    using com.game.manager;
    using com.game.module.test;
    using Proto;
    using UnityEngine;

    public class BossLeftItem
    {
        private GameObject item;
        private ushort num;
        private string time;
        private string reward;
        private string state;
        /// <summary>
        /// Source record for the row; InitItemData rereads it on every call, so calling it again
        /// after the record changes refreshes the labels.
        /// </summary>
        private PCustomDataType.PRandomBoss p_ranboss;

        public BossLeftItem(GameObject item, PCustomDataType.PRandomBoss p_ranboss)
        {
            this.item = item;
            this.p_ranboss = p_ranboss;
        }

        public void InitItemData(bool isAutoUpdate)
        {
            num = p_ranboss.id;
            // Hour and minute are padded to two digits, so bornHour 9 and bornMin 5 give "09:05"
            // followed by the localized suffix.
            time = $"{p_ranboss.bornHour:D2}:{p_ranboss.bornMin:D2}{LanguageManager.GetWord("BossLeftItem_100")}";
            // Outside state 1, a nonzero bornBoss shows the monster name looked up by that id;
            // otherwise the line shows rewardInfo. State 1 can still replace this line in the
            // switch below.
            if ((p_ranboss.bossState != 1) && (p_ranboss.bornBoss > 0))
            {
                SysMonsterVo vo = BaseDataMgr.instance.GetDataById<SysMonsterVo>(p_ranboss.bornBoss);
                reward = "[4e321e]BOSS: [-]" + vo.name;

            }
            else
            {
                reward = "[9cff00]" + LanguageManager.GetWord("BossLeftItem_200") + p_ranboss.rewardInfo + "[-]";//击杀奖励
            }
            switch (p_ranboss.bossState)
            {
                case 1:
                    if (p_ranboss.betRate == 0)
                    {
                        state = "[9cff00]" + LanguageManager.GetWord("BossLeftItem_300") + "[-]";//未刷新
                    }
                    else
                    {
                        state = "[9cff00]" + LanguageManager.GetWord("BossLeftItem_400") + "[-]";//投注中
                        // A nonzero bet rate replaces the reward line built above with one that
                        // uses a different localized prefix.
                        reward = "[9cff00]" + LanguageManager.GetWord("BossLeftItem_500") + p_ranboss.rewardInfo + "[-]";//奖励
                    }
                    break;

                case 2:
                    state = "[9cff00]" + LanguageManager.GetWord("BossLeftItem_600") + "[-]";//战斗中
                    break;

                // Any state other than 1 or 2, including 0, ends up here and is drawn in red
                // through ColorConst.
                default:
                    state = ColorConst.RedText(LanguageManager.GetWord("BossLeftItem_700"));//已结束
                    break;
            }
            item.FindInChild<UILabel>("num").text = num.ToString();
            item.FindInChild<UILabel>("time").text = time;
            item.FindInChild<UILabel>("reward").text = reward;
            item.FindInChild<UILabel>("state").text = state;
            // The row matching the mode's selected id is switched on and fetches its data right
            // away. This happens before this call attaches its state-change callback on the
            // following lines.
            if (num == Singleton<BossRandomMode>.Instance.SelectedBossId())
            {
                item.GetComponent<UIToggle>().value = true;
                Singleton<BossRandomMode>.Instance.GetRandomBossData(num);
                Singleton<BossRandomMode>.Instance.RequestRightInfo(num);
            }
            // Assignment rather than += replaces any earlier handler, so calling InitItemData
            // again on the same item still leaves a single callback.
            item.GetComponent<UIToggle>().onStateChange = new UIToggle.OnStateChange(CheckBoxStateChange);
            // During an auto update, a row whose toggle is already on makes its id current and
            // requests its data again. This also applies to a row switched on just above.
            if (item.GetComponent<UIToggle>().value && isAutoUpdate)
            {
                Singleton<BossRandomMode>.Instance.id = num;
                Singleton<BossRandomMode>.Instance.GetRandomBossData(num);
                Singleton<BossRandomMode>.Instance.RequestRightInfo(num);
            }
        }

        private void CheckBoxStateChange(bool state)
        {
            // Only a switch to on does anything; turning a row off leaves the mode's id and data
            // as they were.
            if (state)
            {
                Singleton<BossRandomMode>.Instance.id = num;
                Singleton<BossRandomMode>.Instance.GetRandomBossData(num);
                Singleton<BossRandomMode>.Instance.RequestRightInfo(num);
            }
        }

        public void updateBetInfo()
        {
        }
    }
}
