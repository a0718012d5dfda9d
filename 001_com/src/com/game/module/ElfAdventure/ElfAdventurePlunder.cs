/*
 * Shows the plunder tab of the elf adventure screen as a grid of target rows, rebuilt when the
 * adventure data source raises an update with code 2. ElfAdventurePlunder writes the message count
 * to the label and hands each list entry to a PlunderItem. It grows the row pool by cloning the
 * first row and hides rows it does not need. Each PlunderItem keeps the entry it last showed, so
 * its button opens the selection view with that entry's fight point and then sends the rob request
 * for that same entry. The refresh button only sends a request and redraws nothing itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using com.game.module.test;
using com.game;
using com.game.consts;
using Proto;
using com.game.module.main;
using com.game.vo;

namespace com.game.module.ElfAdventure
{
    class ElfAdventurePlunder : BaseView<ElfAdventurePlunder>
    {
        UIGrid grid;
        UILabel labCount;
        Button btn_flash;
        /// <summary>
        /// Row pool in grid child order; it only grows, and rows past the current list are hidden
        /// rather than removed.
        /// </summary>
        List<PlunderItem> items;

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }
        protected override void Init()
        {
            grid = FindInChild<UIGrid>("scroll/Grid");
            labCount = FindInChild<UILabel>("count");
            btn_flash = FindInChild<Button>("btn_flash");
            btn_flash.onClick = OnFlash;
            items = new List<PlunderItem>();
            // Wraps every row already under the grid as the starting pool; the first of these is
            // the template cloned later.
            for (int i = 0; i < grid.transform.childCount; i++)
            {
                items.Add(new PlunderItem(grid.transform.GetChild(i).gameObject));
            }
        }
        private void OnFlash(GameObject go)
        {
            // No row changes here; rows are only redrawn in DataUpdatedWithParam.
            Singleton<ElfAdventureControl>.Instance.RobRefresh();
        }
        public override void RegisterUpdateHandler()
        {
            Singleton<ElfAdventureMode>.Instance.dataUpdatedWithParam += DataUpdatedWithParam;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<ElfAdventureMode>.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;

        }

        private void DataUpdatedWithParam(object sender, int code, object param)
        {
            // Any other code from the shared data source is ignored by this tab.
            if (code == 2)
            {
                ElfAdventureRobTaskMsg_110_36 msg = (ElfAdventureRobTaskMsg_110_36)param;
                labCount.text = msg.count.ToString();
                // Runs to the larger of list length and pool size, so it fills rows, adds missing
                // ones and hides leftovers: 5 rows and 3 entries hide rows 3 and 4, while 7
                // entries clone 2 new rows.
                for (int i = 0; i < msg.list.Count || i < items.Count; i++)
                {
                    PlunderItem item = null;
                    if (i < items.Count)
                    {
                        item = items[i];
                    }
                    else
                    {
                        // Clones the first row, so the grid must already hold at least one row;
                        // the clone gets its own wrapper and button handler.
                        item = new PlunderItem(NGUITools.AddChild(grid.gameObject, items[0].gameObject));
                        items.Add(item);
                    }
                    item.gameObject.SetActive(i < msg.list.Count);
                    if (i < msg.list.Count)
                    {
                        item.SetData(msg.list[i]);
                    }
                }
                // Re-lays the grid after rows were shown, hidden or added.
                grid.Reposition();
            }
        }
    }


    class PlunderItem
    {
        public GameObject gameObject;

        UILabel labName;
        UILabel labNeed;
        UILabel labState;
        UISprite camp;
        ItemContainer[] ics;

        /// <summary>
        /// Entry last passed to SetData; both click handlers read it, so they act on the row's
        /// current target.
        /// </summary>
        PCustomDataType.PElfAdventureRob data;
        HeadSpriteIcon head;

        Button btn_get;

        public PlunderItem(GameObject obj)
        {
            gameObject = obj;
            head = NGUITools.FindChild(obj, "head").AddMissingComponent<HeadSpriteIcon>();
            labName = NGUITools.FindInChild<UILabel>(obj, "name");
            labNeed = NGUITools.FindInChild<UILabel>(obj, "need");
            labState = NGUITools.FindInChild<UILabel>(obj, "state");
            camp = NGUITools.FindInChild<UISprite>(obj, "camp");

            btn_get = NGUITools.FindInChild<Button>(obj, "btn_get");
            btn_get.onClick = OnClickGet;

            GameObject reward = NGUITools.FindChild(obj, "reward");
            // Exactly three reward slots, taken from the first three children of the reward
            // object.
            ics = new ItemContainer[3];
            for (int i = 0; i < ics.Length; i++)
            {
                ics[i] = reward.transform.GetChild(i).gameObject.AddMissingComponent<ItemContainer>().initContainer();
            }
        }

        public void SetData(PCustomDataType.PElfAdventureRob data)
        {
            this.data = data;
            head.SetInfo(data.roleId, data.job, data.customIcon, true, false);
            labName.text = data.name;

            // The emblem follows the local player's own campGroup, not a field of the entry.
            camp.spriteName = MeVo.instance.campGroup == 1 ? "LT_yanpai" : "LT_tangpai";
            labNeed.text = data.fightPoint.ToString();

            // beRob equal to 1 shows the red state text and disables the button; any other value
            // shows green and enables it.
            if (data.beRob == 1)
            {
                labState.text = LanguageManager.GetWord("ElfAdventurePlunder_100");
                labState.color = ColorConst.RED_COLOR;
                btn_get.isEnabled = false;
            }
            else
            {
                labState.text = LanguageManager.GetWord("ElfAdventurePlunder_200");
                labState.color = ColorConst.GREEN_COLOR;
                btn_get.isEnabled = true;
            }

            // One slot per reward, up to three: two rewards show slots 0 and 1 and hide slot 2,
            // and a fourth reward is not shown.
            for (int i = 0; i < ics.Length; i++)
            {
                if (data.reward.Count > i)
                {
                    PCustomDataType.PKeyValue kv = data.reward[i];
                    ics[i].SetActive(true);
                    ics[i].setGoods(kv.key, 0, true, 0);
                    ics[i].setItemCount(kv.val, true, false);
                    ics[i].updateGoodsSprite(true);
                }
                else
                {
                    ics[i].SetActive(false);
                }
            }
        }

        private void OnClickGet(GameObject go)
        {
            // Passes the fight point cast to int, and Rob as the callback that receives the chosen
            // ids.
            Singleton<ElfAGoView>.Instance.OpenView((int)data.fightPoint, Rob,null);
        }

        private void Rob(List<uint> selects)
        {
            // Sends the target role, the entry id and the ids chosen in the selection view.
            Singleton<ElfAdventureControl>.Instance.Rob(data.roleId, data.id, selects);
        }
    }
}
