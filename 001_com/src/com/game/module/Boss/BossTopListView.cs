/*
 * Shows the world boss damage ranking. Opening hides the panel and asks BossMode for the top list,
 * and the panel reappears only when BossMode reports UPDATE_HURT_RANK. The handler writes the
 * player's own rank and damage, then builds or reuses one grid row per entry through InitItem.
 * InitItem fills the rank badge, name, VIP mark, damage, the reward for that rank from the world
 * boss reward table, and the activity time line. CheckTime places the current server time before,
 * inside or after the window parsed from BossMode's ActivityTime.
 */
using System;
using com.game.consts;
using com.game.data;
using com.game.Public.UICommon;
using com.game.manager;
using com.game.module.main;
using com.game.module.map;
using com.game.module.SystemData;
using com.game.module.test;
using com.game.utils;
using Com.Game;
using Com.Game.Module.Copy;
using Com.Game.Module.Role;
using Proto;
using System.Collections.Generic;
using com.game;
using UnityEngine;

namespace Com.Game.Module.Boss
{
    public class BossTopListView : BaseView<BossTopListView>
    {
        private UIGrid grid;
        private GameObject itemModel;
        private UILabel labMyNum;
        private UILabel labMyFight;
        private UILabel labTime;
        /// <summary>
        /// Reward table rows loaded once in Init and looked up by rank, index plus one; a rank with
        /// no entry throws on the lookup.
        /// </summary>
        private Dictionary<uint, object> datas;

        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }

        public override bool isDestroy
        {
            // The view is kept rather than destroyed, so grid rows built for one list are reused
            // on the next open.
            get { return false; }
        }

        protected override void Init()
        {
            grid = FindInChild<UIGrid>("Items/grid");
            // The template is itself the grid child named "0", so the first entry reuses it
            // instead of adding a copy.
            itemModel = grid.gameObject.FindChild("0");
            itemModel.SetActive(false);
            labMyNum = FindInChild<UILabel>("myNum");
            labMyFight = FindInChild<UILabel>("myFightNum");
            labTime = FindInChild<UILabel>("updateTime");

            datas = BaseDataMgr.instance.GetDicByType<SysWorldbossRewardVo>();
        }

        protected override void HandleAfterOpenView()
        {
            // Stays hidden until the rank reply arrives, so rows from an earlier open are not
            // shown in the meantime.
            gameObject.SetActive(false);
            Singleton<BossMode>.Instance.GetTopRank();
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<BossMode>.Instance.dataUpdated += UpdateBossHandler;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<BossMode>.Instance.dataUpdated -= UpdateBossHandler;
        }

        private void UpdateBossHandler(object sender, int code)
        {
            if (code == Singleton<BossMode>.Instance.UPDATE_HURT_RANK)
            {
                gameObject.SetActive(true);
                WorldBossTopRankMsg_22_3 hurtRank = Singleton<BossMode>.Instance.hurtRank;
                string rank=hurtRank.myRank.ToString();
                if (hurtRank.myRank <= 0) rank = LanguageManager.GetWord("BossTopListView_100");
                labMyNum.text = (rank).ToString();
                labMyFight.text = hurtRank.myTotalDamge.ToString();
                // Rows are matched by index name and created only when missing. Rows beyond a
                // shorter new list are hidden.
                for (int i = 0; i < hurtRank.rankList.Count; i++)
                {
                    var item = grid.gameObject.FindChild(i.ToString());
                    if (item == null)
                    {
                        item = grid.gameObject.AddChild(itemModel);
                        item.name = i.ToString();
                    }
                    InitItem(item,hurtRank.rankList[i],i);
                }
                // Stops at the first missing index; with an empty list this hides even row "0",
                // the template.
                for (int i = hurtRank.rankList.Count; grid.gameObject.FindChild(i.ToString()) != null; i++)
                {
                    grid.gameObject.FindChild(i.ToString()).SetActive(false);
                }
                grid.Reposition();
            }
        }

        private void InitItem(GameObject item, PCustomDataType.PDamageRankRole pdr,int index )
        {
            item.SetActive(true);
            var spNum = item.FindInChild<UISprite>("num");
            var labNum = item.FindInChild<UILabel>("num");
            var spIcon = item.FindInChild<UISprite>("icon");
            var spSprite = item.FindInChild<UISprite>("Sprite");
            spSprite.spriteName = index % 2 == 0 ? "liebiaodi1" : "liebiaodi2";
            // Indexes 0 to 2 show a rank sprite for ranks 1 to 3; later rows show the number, so
            // index 3 reads 4.
            if (index <= 2)
            {
                spNum.spriteName = UIUtils.GetRankSpriteName((byte)(index + 1));
                labNum.enabled = false;
                spNum.enabled = true;
            }
            else
            {
                spNum.enabled = false;
                labNum.enabled = true;
                labNum.text = (index+1).ToString();
            }
            var btnName = item.FindInChild<Button>("btn_name");
            btnName.onClick = delegate { Singleton<Module.Role.OtherInfoView>.Instance.OpenView(pdr.id); };
            btnName.label.text = ColorConst.Color2Text("[u]" + pdr.name + "[-]");
            var spVip = item.FindInChild<UISprite>("vip");
            spVip.spriteName = UIUtils.GetVipSpriteName(pdr.vip);
            if (GameConfig.FuncMode == FUNCTION_MODE.TW_CHECK || pdr.vip==0)
            {
                NGUITools.SetActive(spVip, false);
            }

            item.FindInChild<UILabel>("fightNum").text = pdr.totalDamage.ToString();

            // The reward string becomes an int array read as pairs: the icon uses element 0 and
            // the gold label gets odd-index values, and because each pass finds the same label, it
            // ends with the last pair's value.
            var data = datas[(uint) (index + 1)] as SysWorldbossRewardVo;
            var rewards = StringUtils.GetArrayStringToInt(data.reward);
            spIcon.SetItemIcon(rewards[0]);
            var len = rewards.Length/2;
            for(int i = 0;i<len;i++)
            {
                 var labGold = item.FindInChild<UILabel>("gold");
                labGold.text = rewards[i * 2 + 1].ToString();
            }

            // Rebuilt for every row with the same result: before the window it shows the end time
            // and the date of the server timestamp minus 86400, after it a fixed word, and inside
            // it a fixed 21:00.
            var time = TimeUtil.GetTime(ServerTime.Instance.Timestamp);
            if (CheckTime(time) == 1)
            {
                labTime.text = string.Format("[4e321e]" + LanguageManager.GetWord("BossTopListView_200") + "[-]" + Singleton<BossMode>.Instance.ActivityTime.Split('-')[1], "[ffffff]" + TimeUtil.GetTimeYyyymmdd3((uint)(ServerTime.Instance.Timestamp - 86400)) + "[-]");
            }
            else if (CheckTime(time) == 2)
            {
                labTime.text = string.Format("[4e321e]" + LanguageManager.GetWord("BossTopListView_300") + "[-]" + Singleton<BossMode>.Instance.ActivityTime.Split('-')[1], "[ffffff]" + LanguageManager.GetWord("BossTopListView_500") + "[-]");
            }
            else
            {
                labTime.text = string.Format("[4e321e]" + LanguageManager.GetWord("BossTopListView_400") + "[-]", "[ffffff] 21:00[-]");
            }
        }

        private int startTime = 0;
        private int endTime = 0;

        public byte CheckTime(DateTime time)
        {
            // Parsed once and cached: split on '-' and ':', a value such as 20:00-20:30 gives
            // startTime 2000 and endTime 2030. A start of 00:00 parses to 0 and is parsed again on
            // every call.
            if (startTime <= 0)
            {
                var temp = Singleton<BossMode>.Instance.ActivityTime.Split(new char[] {'-', ':'}, StringSplitOptions.RemoveEmptyEntries);
                startTime = int.Parse(temp[0])*100 + int.Parse(temp[1]);
                endTime = int.Parse(temp[2])*100 + int.Parse(temp[3]);
            }

            var hour = int.Parse(string.Format("{0:HH}", time));
            var minute = int.Parse(string.Format("{0:mm}", time));
            // Hours and minutes become one number, so 20:15 is 2015; both ends of the window count
            // as inside and return 0, earlier gives 1 and later gives 2.
            int timeInt = hour*100 + minute;
            if (timeInt < startTime)
            {
                return 1;
            }
            else if (timeInt > endTime)
            {
                return 2;
            }
            return 0;
        }
    }
}
