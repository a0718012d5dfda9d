/*
 * Places a tiled rain or snow weather effect across the current map when the map mode reports an
 * update. init hooks update onto MapMode's dataUpdated event. updateEffect picks the effect by map
 * id. createEffects then requests one effect per grid cell. As each effect is created, the
 * callback records its name in listUrls, and clearEffect uses that list to remove the effects.
 */
using System;
using System.Collections.Generic;
using com.game;
using com.game.data;
using com.game.module.effect;
using com.game.module.fight.arpg;
using com.game.module.fight.vo;
using com.game.module.map;
using com.game.module.test;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.sound;
using com.game.vo;
using UnityEngine;
using Random = UnityEngine.Random;

namespace Assets.Scripts.com.game.module.map
{
    class MapEffectMgr : Singleton<MapEffectMgr>
    {
        private const string ID_RAIN = "20061";
        private const string ID_SNOW = "20062";
        private List<GameObject> listFollowEffects = new List<GameObject>();
        private List<string> listUrls = new List<string>();

        private const int EFFECT_WIDTH = 20;
        private const int EFFECT_HEIGHT = 20;
        
        public void init()
        {
            // Only the subscription is made here, so effects appear only after MapMode raises
            // dataUpdated.
            MapMode.Instance.dataUpdated += update;
        }

        private void update(object sender, int code)
        {
            if (sender == MapMode.Instance)
            {
                // Code 40010 is the only notification that triggers effect creation.
                if (code == 40010)
                {
                    updateEffect();
                }
            }
        }


        private void updateEffect()
        {
            // Maps other than 10002 and 10003 get no weather effect.
            if (MapParser.Instance.MapId == 10002)
            {
                //rain
                createEffects(ID_RAIN);
            }else if (MapParser.Instance.MapId == 10003)
            {
                //snow
                createEffects(ID_SNOW);
            }
        }

        private void clearEffect()
        {
            foreach (string url in listUrls)
            {
                EffectMgr.Instance.RemoveEffect(url, true);
            }
        }

        private void createEffects(string id)
        {
            // Example: a MapWh of 4500x3000 scales to 45x30, giving ceil(2.25)=3 columns and
            // ceil(1.5)=2 rows.
            Vector2 wh = MapParser.Instance.MapWh * 0.01f;
            byte wCount = (byte)Math.Ceiling(wh.x / EFFECT_WIDTH);
            byte hCount = (byte)Math.Ceiling(wh.y / EFFECT_HEIGHT);

            for (int i = 0; i < wCount; i++)
            {
                for (int j = 0; j < hCount; j++)
                {
                    // Both branches give 10 + i*20, so cell centres fall at 10, 30, 50 along x.
                    byte w = (byte)(i == 0 ? 10 : 10 + i*EFFECT_WIDTH);
                    byte h = (byte)(j == 0 ? 10 : 10 + j*EFFECT_HEIGHT);
                    EffectMgr.Instance.CreateMainEffect(id, new Vector3(w, 0, h),
                        false, null, true, 0f, 0f, effectCreateCallBack, false, false);
                }
            }
        }

        private void effectCreateCallBack(GameObject go)
        {

            if (go != null)
            {
                // Names are stored so that clearEffect can later remove the effects by name.
                listUrls.Add(go.name);
            }
        }

    }
}
