/*
 * Drives one boss entry in a betting list. InitItemData looks up the monster's data, sets the head
 * icon and name, shows the bet-rate badge when this monster is already in randomBossInfo.betBoss,
 * and routes clicks to Selected. Selected refuses once a bet rate exists. Otherwise it dims the
 * icon, adds the monster to the shared BossRandomMode.list_betBoss and raises the shared selection
 * count. ChangeButtonState then either ticks the entry or undoes a previous tick, and the new
 * count is pushed to BossRandomNewView.SetMoney. UpdateBetInfo resets the entry after a bet and
 * rewrites the matching row of the left-hand list.
 */
namespace Com.Game.Module.Boss
{
    using com.game.consts;
    using com.game.data;
    using com.game.manager;
    using com.game.module.test;
    using com.game.Public.Message;
    using Com.Game.Module.Manager;
    using Com.Game.Module.SummonBoss;
    using PCustomDataType;
    using System;
    using UnityEngine;

    public class BossRightItem
    {
        public UnityEngine.GameObject item;
        private UISprite icon;
        public UnityEngine.GameObject gou;
        public UnityEngine.GameObject guessNum;
        public string iconName;
        public string num;
        public string bossName;
        private GameObject[] items;
        private uint monsterId;
        private PRandomBoss randomBossInfo;
        private RightInfo rightInfo;
        /// <summary>
        /// Working copies of BossRandomMode.guessNum and selectBossNum, refreshed on every click
        /// before use.
        /// </summary>
        private byte bitNum;
        private byte bossNum;
        private bool isGouShow;

        public BossRightItem(UnityEngine.GameObject item, GameObject[] items, uint monsterId, PRandomBoss randomBossInfo, RightInfo rightInfo)
        {
            this.item = item;
            this.items = items;
            this.monsterId = monsterId;
            this.randomBossInfo = randomBossInfo;
            this.rightInfo = rightInfo;
        }

        public void InitItemData()
        {
            SysMonsterVo dataById = BaseDataMgr.instance.GetDataById<SysMonsterVo>(this.monsterId);
            this.guessNum = NGUITools.FindChild(this.item, "guess_num");
            this.guessNum.SetActive(false);
            this.icon = NGUITools.FindInChild<UISprite>(this.item, "boss_icon");
            if (string.IsNullOrEmpty(dataById.icon.ToString()))
            {
                dataById.icon = 0x131314c;
            }
            this.icon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("MonsterHeadAtlas");
            this.icon.spriteName = dataById.icon.ToString();
            // 0x44 is 68, so the icon is forced to a 68 by 68 square whatever the sprite's own
            // size.
            this.icon.SetDimensions(0x44, 0x44);
            this.icon.color = new Color(1f, 1f, 1f, 1f);
            this.gou = NGUITools.FindChild(this.item, "gou");
            this.gou.SetActive(false);
            // The loop does not stop at the first match, so duplicate ids in betBoss simply
            // rewrite the same label.
            for (int i = 0; i < this.randomBossInfo.betBoss.Count; i++)
            {
                if (this.randomBossInfo.betBoss[i] == this.monsterId)
                {
                    NGUITools.FindInChild<UILabel>(this.item, "guess_num/num").text = this.randomBossInfo.betRate.ToString();
                    this.guessNum.SetActive(true);
                }
            }
            NGUITools.FindInChild<UILabel>(this.item, "bossname").text = dataById.name;
            this.item.GetComponent<Button>().onClick = new UIWidgetContainer.VoidDelegate(this.Selected);
        }

        private void Selected(UnityEngine.GameObject go)
        {
            // A rate of one or more means a bet was already placed, so further selection is
            // blocked with a message.
            if (this.randomBossInfo.betRate >= 1)
            {
                MessageManager.Show(LanguageManager.GetWord("BossRightItem_100"), MessageManager.ShowType.NORMAL);
            }
            else
            {
                this.bitNum = Singleton<BossRandomMode>.Instance.guessNum;
                this.bossNum = Singleton<BossRandomMode>.Instance.selectBossNum;
                this.icon.color = new Color(1f, 1f, 1f, 0.5f);
                // Adds only when the id is absent, so repeated clicks never duplicate an entry in
                // the shared list.
                if ((Singleton<BossRandomMode>.Instance.list_betBoss == null) || !Singleton<BossRandomMode>.Instance.list_betBoss.Contains(this.monsterId))
                {
                    Singleton<BossRandomMode>.Instance.list_betBoss.Add(this.monsterId);
                }
                // The count is raised before ChangeButtonState, which may take 2 back off. For
                // example, 3 becomes 4 when ticking; when unticking, 3 goes to 4 and then 2, a net
                // step of minus one.
                this.bossNum = (byte) (this.bossNum + 1);
                this.ChangeButtonState(go);
                Singleton<BossRandomNewView>.Instance.SetMoney(this.bitNum, this.bossNum);
                // Written back last so the shared count matches what SetMoney was given.
                Singleton<BossRandomMode>.Instance.selectBossNum = this.bossNum;
            }
        }

        private void ChangeButtonState(UnityEngine.GameObject go)
        {
            for (int i = 0; i < this.items.Length; i++)
            {
                // Matches the clicked button against each item's button. Only an entry whose tick
                // is already visible is treated as a deselect.
                if ((NGUITools.FindInChild<Button>(this.items[i], "bossItem(Clone)") == go.transform.GetComponent<Button>()) && this.gou.activeSelf)
                {
                    if (Singleton<BossRandomMode>.Instance.list_betBoss.Contains(this.monsterId))
                    {
                        Singleton<BossRandomMode>.Instance.list_betBoss.Remove(this.monsterId);
                    }
                    // The sprite belongs to the matched item, which is the clicked one, so its
                    // dimmed icon returns to full opacity.
                    UISprite sprite = NGUITools.FindInChild<UISprite>(this.items[i], "bossItem(Clone)/boss_icon");
                    sprite.color = new Color(1f, 1f, 1f, 1f);
                    this.bossNum = (byte) (this.bossNum - 2);
                    break;
                }
            }
            // Always flips the tick, so a first click shows it and a second click hides it.
            this.gou.SetActive(!this.gou.activeSelf);
        }

        public void UpdateBetInfo()
        {
            this.guessNum = NGUITools.FindChild(this.item, "guess_num");
            this.guessNum.SetActive(false);
            NGUITools.FindChild(this.item, "gou").SetActive(false);
            NGUITools.FindInChild<UISprite>(this.item, "boss_icon").color = new Color(1f, 1f, 1f, 1f);
            for (int i = 0; i < this.randomBossInfo.betBoss.Count; i++)
            {
                if (this.randomBossInfo.betBoss[i] == this.monsterId)
                {
                    NGUITools.FindInChild<UILabel>(this.item, "guess_num/num").text = this.randomBossInfo.betRate.ToString();
                    this.guessNum.SetActive(true);
                }
            }
            // The left-list row is found by a scene path built from randomBossInfo.id, so that row
            // must exist under left/ScrolView/grid.
            GameObject.Find("left/ScrolView/grid/" + this.randomBossInfo.id + "/reward").GetComponent<UILabel>().text = ColorConst.GreenText(LanguageManager.GetWord("BossRightItem_200") + this.randomBossInfo.rewardInfo);
            GameObject.Find("left/ScrolView/grid/" + this.randomBossInfo.id + "/state").GetComponent<UILabel>().text = ColorConst.GreenText(LanguageManager.GetWord("BossRightItem_300"));
        }
    }
}
