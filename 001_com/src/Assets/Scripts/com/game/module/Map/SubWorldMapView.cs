/*
 * Shows a sub-world map panel with one UI slot per entry in a fixed map id list, and finds each
 * slot's children by index ("0", "1/Label", "2/fly"). Init fills each label from the map data. It
 * also hooks a press handler that starts auto-walking to that map and then closes MapView, plus a
 * fly button that teleports there. When the view opens, or when MapMode reports code 40010,
 * setMyPostion moves the flag above the current map's slot and recolors its label.
 * labelMyPosMapName is shared with Clear so the highlighted label can be reset.
 */
using com.game;
using com.game.autoroad;
using com.game.data;
using com.game.manager;
using com.game.module.map;
using com.game.module.main;
using com.game.module.test;
using com.game.Public.Message;
using com.game.utils;
using com.game.vo;
using com.u3d.bases.consts;
using UnityEngine;
using XLua;

namespace Assets.Scripts.com.game.module.Map

{
    using Assets.Scripts.com.game;

    class SubWorldMapView : BaseView<SubWorldMapView>
    {
        uint[] mapIds;
        UISprite flag;
        UILabel labelMyPosMapName;
        Color colorPos;
        Color colorOther;

        /// <summary>
        /// The order of mapIds matters: index i must match the prefab child named i. colorPos marks
        /// the current map and colorOther is the default label color.
        /// </summary>
        public SubWorldMapView() { mapIds = new uint[] {10009, 10002,10008,11111, 10004 ,10003, 10010 ,10011 ,10007 ,10000 ,10001 ,10005 }; colorPos = new Color(0.42352942f, 0.99215686f, 1); colorOther = new Color(0.9490196f, 1, 0.3647059f); }

        public override ViewLayer layerType => ViewLayer.NoneLayer;

        static vp_Timer.Callback fgr;
        float _btnClickLastTime;

        protected override void Init()
        {
            flag = FindInChild<UISprite>("flag");
            for (int i = 0; i < mapIds.Length; i++)
            {
                var vo = BaseDataMgr.instance.GetMapVo(mapIds[i]);
                var labelName = FindInChild<UILabel>(i + "/Label");
                labelName.text = vo.name;
                labelName.color = colorOther;
                FindInChild<UIWidgetContainer>(i.ToString()).onPress = onMapClick;
                var go = FindChild(i + "/fly");
                NGUITools.FindInChild<UISprite>(go, "fly").SetItemIcon(100240);
                go.GetComponent<UIWidgetContainer>().onClick = o =>
                {
                    if (MeVo.instance.CheckTeamFollowState(true)) { return; }
                    // _btnClickLastTime is one field shared by every fly button, so a fly at 5.2s
                    // blocks any fly at 5.9s.
                    if (Time.time - _btnClickLastTime < 1f) { return; }
                    _btnClickLastTime = Time.time;
                    Singleton<MapControl>.Instance.FlyToMap((uint)vo.id, 0, 0, false);
                };
                // The fly button's visibility is decided once, from the level at Init time.
                go.SetActive(MeVo.instance.Level >= vo.lvl);
            }

        }
        public override void Clear()
        {
            if (labelMyPosMapName != null) { labelMyPosMapName.color = colorOther; }
        }
        public override void RegisterUpdateHandler()
        {
            Singleton<MapMode>.Instance.dataUpdated += DataUpdated;
         
        }

        public override void CancelUpdateHandler()
        {
            Singleton<MapMode>.Instance.dataUpdated -= DataUpdated;
  
        }

        public override void DataUpdated(object sender, int code)
        {
            if (sender == Singleton<MapMode>.Instance)
            {
                if (code == 40010)
                {
                    
                    setMyPostion();
                }
            }
        }
        protected override void HandleAfterOpenView()
        {
            setMyPostion();
        }
        void onMapClick(GameObject go, bool state)
        {
            if (MeVo.instance.CheckTeamFollowState(true)) { return; }

            if (state)
            {
                // The slot's name must parse as an integer index into mapIds.
                var mapid = mapIds[int.Parse(go.name)];
                Singleton<MainBottomView>.Instance.ShowAutoRoad(mapid, 0, 0, false, null);
                AutoRoad.intance.moveTo(new RunPathVo(mapid, 0f, 0f, string.Empty, string.Empty, 1, false), null, false);
                go.transform.localScale = Vector3.one * 1.1f;
                // The press enlarges the slot, and closing MapView is deferred 0.1 seconds through
                // vp_Timer.
                vp_Timer.In(0.1f, () =>
                {
                   
                       Singleton<MapView>.Instance.CloseView();
                }
                );
            }
            else
            {
                go.transform.localScale = Vector3.one;
            }


        }
        private void setMyPostion()
        {
            var uiidx = 0;
            for (int i = 0; i < mapIds.Length; i++)
            {
                // If the current map is not listed, uiidx stays 0 and the flag marks the first
                // slot.
                if (mapIds[i] == MapParser.Instance.MapId) 
                {
                    uiidx = i;
                    break;
                }
            }
            flag.transform.localPosition = FindChild(uiidx.ToString()).transform.localPosition + Vector3.up * 20;
            // Restores the previous label's color first, otherwise more than one label would stay
            // highlighted.
            if (labelMyPosMapName != null) { labelMyPosMapName.color = colorOther; }
            labelMyPosMapName = FindInChild<UILabel>(uiidx + "/Label");
            labelMyPosMapName.color = colorPos;

        }
    }
}
