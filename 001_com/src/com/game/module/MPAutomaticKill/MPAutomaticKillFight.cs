/*
 * A small overlay shown in battle that offers an add button for inviting players. TryOpen opens it
 * on maps where MapParser.IsMPAKMap is true and closes it on all other maps. The button's
 * visibility follows MPAutomaticKillMode.isMyCopyMap: it is read once when the view opens and then
 * kept current through the mode's update event. The overlay also listens to MapMode and, on the
 * player's own copy map, announces each role in the list that event carries.
 */
using System.Collections.Generic;
using com.game;
using com.game.module.map;
using com.game.module.test;
using com.game.Public.Message;
using PCustomDataType;
using UnityEngine;

namespace Com.Game.Module.MPAutomaticKill
{
    internal class MPAutomaticKillFight : BaseView<MPAutomaticKillFight>, BattleViewNode
    {
        private Button _btnAdd;

        protected override void Init()
        {
            _btnAdd = FindInChild<Button>("btn_add");
            // Clicking add opens MPAutomaticKillView, where friends are chosen.
            _btnAdd.onClick = OnAddClick;
        }

        public void HideAdd()
        {
            if (_btnAdd)
                _btnAdd.SetActive(false);
        }

        protected override void HandleAfterOpenView()
        {
            _btnAdd.SetActive(Singleton<MPAutomaticKillMode>.Instance.isMyCopyMap);
        }


        public override void RegisterUpdateHandler()
        {
            // CancelUpdateHandler removes both subscriptions using the same handlers, so these two
            // methods must stay paired.
            Singleton<MapMode>.Instance.dataUpdatedWithParam += MapModeDataUpdatedWithParam;
            Singleton<MPAutomaticKillMode>.Instance.dataUpdatedWithParam += DataUpdatedWithParam;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<MapMode>.Instance.dataUpdatedWithParam -= MapModeDataUpdatedWithParam;
            Singleton<MPAutomaticKillMode>.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;
        }

        private void MapModeDataUpdatedWithParam(object sender, int code, object param)
        {
            // For this code the param is a List<PMapRole>. Each role's name is wrapped in NGUI
            // colour markup and followed by a localized message.
            if (code == 40004)
                if (Singleton<MPAutomaticKillMode>.Instance.isMyCopyMap)
                {
                    var levelUpList = (List<PMapRole>) param;
                    foreach (var item in levelUpList)
                    {
                        MessageManager.Show(string.Format("[09C600]{0}[-]", item.name) + LanguageManager.GetWord("MPAutomaticKillFight_100"), MessageManager.ShowType.NORMAL);
                    }
                }
        }

        private void DataUpdatedWithParam(object sender, int code, object param)
        {
            // The param is the new bool that the isMyCopyMap setter passes along.
            if (code == MPAutomaticKillMode.UPDATE_ISMYCOPYMAP)
                _btnAdd.SetActive((bool) param);
        }

        private void OnAddClick(GameObject obj)
        {
            Singleton<MPAutomaticKillView>.Instance.OpenView();
        }

        /// <summary>
        /// Returns whether the view is now open: true on an IsMPAKMap map, and false after closing
        /// it on any other map.
        /// </summary>
        public bool TryOpen(com.game.module.battle.BattleView battle)
        {
            if (MapParser.Instance.IsMPAKMap)
            {
                OpenView();
                return true;
            }
            CloseView();
            return false;
        }
    }
}
