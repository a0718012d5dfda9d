/*
 * Drives the client side of the goddess light activity, from server packets to scene effects.
 * NetListener registers handlers for commands 19201 to 19204 and subscribes to MapMode updates.
 * Activity state packets and map update code 40010 both clear and rebuild the blessing effects,
 * but only while no earlier build is still waiting on effect callbacks. BeginPray and EndPray send
 * requests and block repeats until a success reply arrives or a 2-second timer releases the lock.
 */
using System;
using System.Collections.Generic;
using com.game.manager;
using com.game.module.effect;
using com.game.Public.Message;
using com.game.utils;
using com.game.module.test;
using com.net.interfaces;
using Proto;
using UnityEngine;
using Debug = UnityEngine.Debug;
using com.game.module.map;
using System.IO;
using com.game;


namespace Assets.Scripts.com.game.module.GodnessLight
{

    class GoddessLightControl : BaseControl<GoddessLightControl>
    {
        /// <summary>
        /// Start true so the first BeginPray/EndPray goes through; each is set false while a
        /// request is outstanding.
        /// </summary>
        bool isBeginMsgReceived = true;
        bool isEndMsgReceived = true;

        /// <summary>
        /// True from the start of createBlessArea until every requested effect has called back, so
        /// rebuild triggers that arrive meanwhile are ignored.
        /// </summary>
        bool isCreateEffect = false;

        /// <summary>
        /// Names of created effect objects, which clearEffect later passes to
        /// EffectMgr.RemoveEffect.
        /// </summary>
        List<string> listEffectUrls = new List<string>();
        /// <summary>
        /// Count of CreateMainEffect calls whose callbacks have not yet run.
        /// </summary>
        int effectNum = 0;

        GameObject effectGoddess = null;
        protected override void NetListener() { 

            AppNet.main.addCMD(19201u, Fun_75_1);
            AppNet.main.addCMD(19202u, Fun_75_2);
            AppNet.main.addCMD(19203u, Fun_75_3);
            AppNet.main.addCMD(19204u, Fun_75_4);

            Singleton<MapMode>.Instance.dataUpdated += DataUpdate;
        }

        private void DataUpdate(object sender, int code)
        {
            // Only MapMode's code 40010 rebuilds effects, and only when no build is already
            // pending.
            if (sender == Singleton<MapMode>.Instance && code == 40010 && !isCreateEffect)
            {
                clearEffect();
                createBlessArea();
            }
        }

        /// <summary>
        /// Creates effects only when NeedShowEffectId allows it. It loads the goddess model
        /// asynchronously into effectLoadComplete and requests main effects through EffectMgr,
        /// counting each in effectNum. When the effect isn't needed, it only clears what exists.
        /// </summary>
        private void createBlessArea()
        {
            int  distance ;
            distance = 3;

            if (Singleton<GoddessLightMode>.Instance.NeedShowEffectId())
            {
                isCreateEffect = true;
                AssetManager.Instance.LoadAsset<GameObject>(UrlUtils.GetMainEffectUrl(GoddessLightMode.GODDESS_EFFECT_ID),effectLoadComplete);

		        for (int z = 0; z < 0 ; z+=distance)
		        {
                    effectNum++;
                    EffectMgr.Instance.CreateMainEffect(GoddessLightMode.EFFECT_ID, new Vector3( 0f, 0f, z), false, null, true, 0, 0, effectCreateCallBack, false, true);
		        }

                for (int z = 0; z < 0; z += distance)
                {
                    effectNum++;
                    EffectMgr.Instance.CreateMainEffect(GoddessLightMode.EFFECT_ID, new Vector3(0f, 0f, z), false, null, true, 0, 0, effectCreateCallBack, false, true);
                }

                for (int x = distance; x < 0 ; x+=distance)
                { 
                    effectNum++;
                    EffectMgr.Instance.CreateMainEffect(GoddessLightMode.EFFECT_ID, new Vector3( x, 0f, 0f), false, null, true, 0, 0, effectCreateCallBack, false, true);
                }

                for (int x = 0; x < 0 ; x+=distance)
                { 
                    effectNum++;
                    EffectMgr.Instance.CreateMainEffect(GoddessLightMode.EFFECT_ID, new Vector3( x, 0f, 0f), false, null, true, 0, 0, effectCreateCallBack, false, true);
                }

                // The centre effect at the origin; effectNum is raised for it just like the
                // others.
                EffectMgr.Instance.CreateMainEffect(GoddessLightMode.EFFECT_ID, new Vector3(0f, 0f, 0f), false, null, true, 0, 0, effectCreateCallBack, false, true);
                effectNum ++;
            }
            else
            {
                clearEffect();
            }
        }

        private void effectLoadComplete(GameObject go)
        {
            if (go != null)
            {
                // The activity or map may have changed while the asset loaded, so the condition is
                // checked again before anything is placed.
                if (!Singleton<GoddessLightMode>.Instance.NeedShowEffectId() && go)
                {
                    UnityEngine.Object.Destroy(go);
                    return;
                }

                effectGoddess = GameObject.Instantiate(go) as GameObject;
                CommonEffectControler.DoGameObject(effectGoddess, UrlUtils.GetMainEffectUrl(GoddessLightMode.GODDESS_EFFECT_ID));

                // Map 40003 for non-MainCity types goes on the far layer at its origin, and map
                // 10000 for MainCity goes at a fixed map position. Any other pairing destroys the
                // new instance.
                if (MapParser.Instance.MapId == 40003 && Singleton<GoddessLightMode>.Instance.type != GoddessLightMode.Type.MainCity)
                {
                    effectGoddess.transform.parent = MapParser.Instance.FarLayer1.transform;
                    effectGoddess.transform.localPosition = Vector3.zero;
                    effectGoddess.transform.localEulerAngles = Vector3.zero;

                }
                else if (MapParser.Instance.MapId == 10000 && Singleton<GoddessLightMode>.Instance.type == GoddessLightMode.Type.MainCity)
                {
                    effectGoddess.transform.parent = MapParser.Instance.MapGameObject.transform;
                    effectGoddess.transform.localPosition = new Vector3(59.73638f, 0, 73.425964f);
                    effectGoddess.transform.localEulerAngles = Vector3.zero;

                }
                else
                {
                    UnityEngine.Object.Destroy(effectGoddess); 
                }
            }
        }

        /// <summary>
        /// Removes every recorded effect by name, destroys the goddess instance and empties the
        /// name list so the next build starts fresh.
        /// </summary>
        private void clearEffect()
        {
            foreach (string url in listEffectUrls)
            {
                EffectMgr.Instance.RemoveEffect(url, true);
            }

            if (effectGoddess != null)
            {
                GameObject.Destroy(effectGoddess);
            }

            listEffectUrls.Clear();
        }

        void effectCreateCallBack(GameObject effectObj)
        {
            // When the count reaches zero (or below), isCreateEffect drops and later triggers may
            // rebuild again.
            effectNum--;
            if (effectNum <= 0)
            {
                isCreateEffect = false ;
            }

            if (effectObj != null)
            {
                listEffectUrls.Add(effectObj.name);	
            }

            // If showing stopped while effects were being created, everything recorded so far is
            // removed at once.
            if (!Singleton<GoddessLightMode>.Instance.NeedShowEffectId())
            {
                clearEffect();
            }

        }

        void Fun_75_1(INetData receiveData)
        {
            GoddnessLightActivityStateMsg_75_1 msg = new GoddnessLightActivityStateMsg_75_1();
            msg.read(receiveData.GetMemoryStream());

            // The model is updated before rebuilding so NeedShowEffectId sees the new state.
            Singleton<GoddessLightMode>.Instance.UpdateState(msg.type, msg.restTime);

            if (!isCreateEffect)
            {
                clearEffect();
                createBlessArea();
            }
        }

        void Fun_75_2(INetData receiveData)
        { 
            GoddnessLightInfoMsg_75_2 msg = new GoddnessLightInfoMsg_75_2();
            msg.read(receiveData.GetMemoryStream());
            Singleton<GoddessLightMode>.Instance.UpdateInfo(msg.type, msg.restTime, msg.awardExp, msg.blessState, msg.coupleAddition);
        
        }


		void Fun_75_3(INetData receiveData)
		{
			GoddnessLightStartBlessMsg_75_3 msg = new GoddnessLightStartBlessMsg_75_3();
			msg.read(receiveData.GetMemoryStream());

			// Code 0 means success: the begin lock is released now and its pending reset timer is
			// cancelled. Any other code is shown as an error, and the lock waits for the timer.
			if (msg.code == 0)
			{
				isBeginMsgReceived = true;
				vp_Timer.CancelAll("resetGodnessBeginTag");
			}
			else
			{
				ErrorCodeManager.ShowError(msg.code);
			}
		}

		void Fun_75_4(INetData receiveData)
		{
            GoddnessLightStopBlessMsg_75_4 msg = new GoddnessLightStopBlessMsg_75_4();
			msg.read(receiveData.GetMemoryStream());

			if (msg.code == 0)
			{
				isEndMsgReceived = true;
				vp_Timer.CancelAll("resetGodnessEndTag");
			}
			else
			{
				ErrorCodeManager.ShowError(msg.code);
			}
		}

        /// <summary>
        /// Sends the start-blessing request unless one is still awaiting a reply. The 2-second
        /// timer releases the lock if no success reply comes.
        /// </summary>
        public void BeginPray()
        {
            if (!isBeginMsgReceived)
            {
                return;
            }
            isBeginMsgReceived = false;

            MemoryStream ms = Module_75.write_75_3();
            AppNet.gameNet.send(ms);

            vp_Timer.In(2, resetGodnessBeginTag);

        }

        private void resetGodnessBeginTag()
        {
            isBeginMsgReceived = true;
        }

        /// <summary>
        /// Same guarded send as BeginPray, for the stop-blessing request and its own flag and
        /// timer.
        /// </summary>
        public void EndPray()
        {
            if (!isEndMsgReceived)
            {
                return;
            }
            isEndMsgReceived = false;


            MemoryStream ms = Module_75.write_75_4();
            AppNet.gameNet.send(ms);

            vp_Timer.In(2, resetGodnessEndTag);
        }

        private void resetGodnessEndTag()
        {
            isEndMsgReceived = true ;
        }
    }
}
