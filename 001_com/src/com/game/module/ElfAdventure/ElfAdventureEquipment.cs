/*
 * Drives the panel for the adventure building: level, experience bar, three stat labels and a row
 * of function items that unlock by level. Init reads the SysAdventureBuildVo rows with a nonzero
 * level and gives each one an EquipmentItem in the grid. After that, the panel listens to
 * ElfAdventureMode's update event and reacts only to code 3, whose parameter is the level message.
 * EquipmentItem calls back into this singleton for quality letters and for the tip popup.
 */
using UnityEngine;
using com.game.module.test;
using System.Collections.Generic;
using com.game.manager;
using com.game.data;
using Proto;
namespace com.game.module.ElfAdventure
{
    class ElfAdventureEquipment : BaseView<ElfAdventureEquipment>
    {

        private UILabel labLvl;
        private UILabel labExp;
        private UILabel labTaskCount;
        private UILabel labTeamCount;
        private UILabel labDifficulty;
        private UISlider slider;
        public UILabel tips_name;
        public UISprite tips_icon;
        public UILabel tips_desc;
        public GameObject tips;
        private List<EquipmentItem> items;
        /// <summary>
        /// Holds the level from the last code-3 update and stays 0 until one arrives.
        /// </summary>
        public int lvl = 0;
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
            labLvl = FindInChild<UILabel>("lvl");
            slider = FindInChild<UISlider>("slider");
            labExp = FindInChild<UILabel>("slider/label");
            labTaskCount = FindInChild<UILabel>("taskCount");
            labTeamCount = FindInChild<UILabel>("teamCount");
            labDifficulty = FindInChild<UILabel>("difficulty");
            tips_name = FindInChild<UILabel>("tips/name");
            tips_icon = FindInChild<UISprite>("tips/icon");
            tips_desc = FindInChild<UILabel>("tips/tips");
            tips = FindChild("tips");
            // Clicking the tip's background hides the popup again.
            FindInChild<Button>("tips/bg").onClick = delegate (GameObject o) { tips.SetActive(false); };

            items = new List<EquipmentItem>();
            List<SysAdventureBuildVo> datas = BaseDataMgr.instance.GetDataListByType<SysAdventureBuildVo>();
            // With level-0 rows removed, entry i in the list is the one that SetLock labels with
            // level i + 1.
            datas.RemoveAll(a => a.lvl == 0);
            UIGrid grid = FindInChild<UIGrid>("list/Grid");
            // Runs up to the larger of the child count and the row count. Existing children are
            // reused, extra rows are cloned from the previous item, and surplus children are
            // hidden. With 3 children and 5 rows, i = 3 clones items[2] and i = 4 clones items[3];
            // with 5 children and 3 rows, children 3 and 4 are hidden.
            for (int i = 0; i < grid.transform.childCount || i < datas.Count; i++)
            {
                GameObject go = null;
                if (i < grid.transform.childCount)
                    go = grid.transform.GetChild(i).gameObject;
                else
                    go = NGUITools.AddChild(grid.gameObject, items [i - 1].gameObject);
                if (i >= datas.Count)
                {
                    go.SetActive(false);
                }
                else
                    items.Add(new EquipmentItem(go, datas[i].function[0], datas[i].function[1], i == datas.Count - 1 ? false : true));
            }
            // Re-lays out the grid once all cloning and hiding is done.
            grid.Reposition();
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<ElfAdventureMode>.Instance.dataUpdatedWithParam += new DataUpateHandlerWithParam(DataUpdatedWithParam);
        }

        public override void CancelUpdateHandler()
        {
            // Removing a newly built delegate still works, because delegates compare equal by
            // target and method.
            Singleton<ElfAdventureMode>.Instance.dataUpdatedWithParam -= new DataUpateHandlerWithParam(DataUpdatedWithParam);
        }
        private void DataUpdatedWithParam(object sender, int code, object param)
        {
            switch (code)
            {
                case 3:
                    // For code 3 the parameter has to be the level message; any other type would
                    // make this cast throw.
                    ElfAdventureLvlMsg_110_30 adventure = (ElfAdventureLvlMsg_110_30)param;
                    // The config row is looked up by the level, and its exp is the amount needed
                    // for that level.
                    SysAdventureBuildVo data = BaseDataMgr.instance.GetDataById<SysAdventureBuildVo>(adventure.lvl);
                    lvl = adventure.lvl;
                    labLvl.text = "Lv." + adventure.lvl;
                    labExp.text = adventure.exp + "/" + data.exp;
                    // The float cast keeps the ratio fractional, so 30 of 120 gives 0.25.
                    slider.value = (float)adventure.exp / data.exp;
                    for (int i = 0; i < data.function_all.Length; i++)
                    {
                        // Each entry is a pair of kind and value: kind 1 sets task count, 2 sets
                        // difficulty through GetQlty, and 3 sets team count. Other kinds are
                        // ignored.
                        switch (data.function_all[i][0])
                        {
                            case 1:
                                labTaskCount.text = data.function_all[i][1].ToString();
                                break;
                            case 2:
                                labDifficulty.text = GetQlty(data.function_all[i][1]);
                                break;
                            case 3:
                                labTeamCount.text = data.function_all[i][1].ToString();
                                break;
                        }
                    }
                    for (int i = 0; i < items.Count; i++)
                    {
                        // Item i is locked when i >= level. At level 2, items 0 and 1 unlock, and
                        // item 2 stays locked and shows Lv.3.
                        items[i].SetLock(i + 1, i >= adventure.lvl);
                    }
                    break;
            }
        }
        public void SetTips(string name, string icon, string desc)
        {
            // Shows the shared popup before filling its name, icon and text.
            tips.SetActive(true);
            tips_desc.text = desc;
            tips_icon.spriteName = icon;
            tips_name.text = name;
        }

        /// <summary>
        /// Maps 2 to 5 onto the letters C, B, A and S, with an NGUI colour prefix when needColor is
        /// true; any other value returns null.
        /// </summary>
        public string GetQlty(int qlty, bool needColor = true)
        {
            switch (qlty)
            {
                case 2: return needColor ? "[09C600]C" : "C";
                case 3: return needColor ? "[009CED]B" : "B";
                case 4: return needColor ? "[A800FF]A" : "A";
                case 5: return needColor ? "[FF001E]S" : "S";
                default: return null;
            }
        }
    }
}
