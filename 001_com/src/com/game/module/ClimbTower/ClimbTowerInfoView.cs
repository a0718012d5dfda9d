/*
 * Top-layer popup for one climb tower floor, given as a ClimbTowerItem: name, level, description,
 * monster portraits and a fight button. Init must run first. It wires the buttons and collects the
 * MonsterContainer children of "monsters", ordered left to right. ShowItem opens the view, stores
 * the item, fills the labels from map data, and fills the containers with the map's unfiltered
 * monsters, quality 3 first. The fight button only acts on the current fight floor, opening pet
 * selection before entering the map.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using com.game.data;
using com.game.manager;
using com.game.module.map;
using com.game.module.StateLevel;
using com.game.module.test;
using com.game.vo;
using com.u3d.bases.display.character;
using Com.Game.Module.ClimbTower;
using Com.Game.Module.Role;

namespace Com.Game.Module.ClimbTower
{
    public class ClimbTowerInfoView : BaseView<ClimbTowerInfoView>
    {
        Button btnClose;
        public Button btnOpenFight;

        UILabel fb_name;
        UILabel labDesc;
        UILabel labLvl;

        /// <summary>
        /// Set by ShowItem and read by OpenFight, so a fight click must follow a ShowItem call.
        /// </summary>
        ClimbTowerItem item;
        List<MonsterContainer> monsterContainerList;

        public override ViewLayer layerType
        {
            get { return ViewLayer.TopLayer; }
        }
        public void Init()
        {
            btnClose = FindInChild<Button>("btn_close");
            btnClose.onClick = (GameObject obj) =>
            {
                CloseView();
            };

            btnOpenFight = FindInChild<Button>("btn_fight");

            btnOpenFight.onClick = OpenFight;
            labDesc = FindInChild<UILabel>("desc");
            fb_name = FindInChild<UILabel>("fb_name");
            labLvl = FindInChild<UILabel>("fb_lvl");

            monsterContainerList = new List<MonsterContainer>();
            GameObject go = FindChild("monsters");
            for (int i = 0; i < go.transform.childCount; i++)
            {
                // AddMissingComponent reuses a container component that already exists.
                MonsterContainer mc = go.transform.GetChild(i).gameObject.AddMissingComponent<MonsterContainer>();
                mc.Init(true);
                mc.SetActive(false);
                monsterContainerList.Add(mc);
            }
            // Sorting by world x makes slot order follow screen position rather than hierarchy
            // order.
            monsterContainerList.Sort((a, b) => { return a.transform.position.x.CompareTo(b.transform.position.x); });
        }

        public void ShowItem(ClimbTowerItem item)
        {
            OpenView();
            this.item = item;
            fb_name.text = Singleton<ClimbTowerMode>.Instance.GetFullName(item.ThroughVo);

            SysMapVo mapVo = BaseDataMgr.instance.GetMapVo((uint)item.ThroughVo.map_id);
            // A localized prefix followed by the map's level number.
            labLvl.text = LanguageManager.GetWord("ClimbTowerInfoView_100") + mapVo.lvl;
            labDesc.text = mapVo.desc;

            uint[] ms = BaseDataMgr.instance.GetMapMonList((uint)item.ThroughVo.map_id, true);
            List<SysMonsterVo> sysMonsterVoList = new List<SysMonsterVo>();
            for (int i = 0; i < ms.Length; i++)
            {
                var con = ms[i];
                SysMonsterVo vo = BaseDataMgr.instance.getSysMonsterVo(con);
                if (!Assets.Scripts.com.game.consts.MonsterConst.IsFilteredMonster(vo))
                {
                    sysMonsterVoList.Add(vo);
                }
            }
            // Places quality 3 monsters ahead of the rest. List.Sort is not stable, so other
            // monsters may change order.
            sysMonsterVoList.Sort((l, r) =>
            {
                if (l.quality == 3)
                {
                    return -1;
                }
                if (r.quality == 3)
                {
                    return 1;
                }
                return 0;
            });
            int index = 0;
            foreach (var vo in sysMonsterVoList)
            {
                // The nth monster goes to the nth slot from the left.
                monsterContainerList[index].setMonster((uint)vo.id, ViewLayer.TopUILabyer, false, true);
                monsterContainerList[index].SetActive(true);
                index++;
            }
            // Example: 2 monsters and 5 slots leave slots 2 to 4 hidden.
            for (; index < monsterContainerList.Count; index++)
            {
                monsterContainerList[index].SetActive(false);
            }
        }

        private void OpenFight(GameObject obj)
        {
            // Floors that are not the fight floor ignore the click.
            if (item.IsFightMap)
            {
                // Everything below runs only after the Temp pet group has been chosen. The floor
                // layer is stored before the scene change is requested, then both tower views
                // close.
                Singleton<Trump.TrumpListView>.Instance.OpenToSelectPet(TRUMP_GROUP_TYPE.Temp, () =>
                {
                    Singleton<ClimbTowerMode>.Instance.Layer = item.ThroughVo.layer;
                    Singleton<MapMode>.Instance.changeScene((uint)item.ThroughVo.map_id);
                    Singleton<ClimbTowerControl>.Instance.CloseClimbTowerView();
                    Singleton<StateLevelMenuView>.Instance.CloseView();
                });
            }
        }
    }
}
