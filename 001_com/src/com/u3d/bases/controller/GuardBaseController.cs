/*
 * Keeps a guard at a fixed distance dis from its master's display. About every 0.01 s of
 * accumulated time, Update computes the point on the line from the master toward the guard that
 * lies dis away. The guard faces that point, eases toward it and is set to WALK. Within dis + 0.1
 * it is set to STAND instead. guardVo, baseControler and actionMgr must be assigned from outside.
 */
using com.game.data;
using com.game.vo;
using com.u3d.bases.display.controler;
using UnityEngine;

namespace com.u3d.bases.controller
{
    public class GuardBaseController : MonoBehaviour
    {
        public GuardVo guardVo;
        public BaseControler baseControler;
        public ActionMgr actionMgr;
        float radian = 0;
        public float dis = 1;
        readonly float PI2 = Mathf.PI * 2;

        private float timeInterval = 0;
        Vector3 targetPos = new Vector3();
        Vector3 lastMasterPos = new Vector3();
        public float moveLerp = 2.8f;


        private void Update()
        {
            // Throttles the work to at most once per 0.01 s of accumulated time; at high frame
            // rates some frames are skipped.
            timeInterval = timeInterval + UnityEngine.Time.deltaTime;
            if (timeInterval < 0.01f)
            {
                return;
            }
            else
            {
                timeInterval = 0;
            }

            if (baseControler == null || baseControler.Me == null || baseControler.Me.GoBase == null)
            {
                return;
            }

            if (guardVo != null && guardVo.MasterDisplay != null && guardVo.MasterDisplay.GoBase != null && guardVo.MasterDisplay.GoCloth != null)
            {
                Vector3 masterPos = guardVo.MasterDisplay.GoBase.transform.position;
                Vector3 myPos = baseControler.Me.GoBase.transform.position;
                if (Vector3.Distance(masterPos, myPos) <= dis + 0.1f)
                {
                    actionMgr.SetState((int)ActionState.STAND);
                    return;
                }
                // Master at the origin, guard at (3,0,0) and dis 1 give a target of (1,0,0).
                targetPos = masterPos + (myPos - masterPos).normalized * dis;
                
                baseControler.Me.Controller.transform.LookAt(targetPos);
                // Lerp with moveLerp × this frame's deltaTime. At 2.8 and a 0.02 s frame, it
                // covers 5.6% of the remaining gap, so the approach slows near the target.
                baseControler.Me.GoBase.transform.position = Vector3.Lerp(myPos, targetPos, (float)(moveLerp * UnityEngine.Time.deltaTime));

                actionMgr.SetState((int)ActionState.WALK);
            }
        }
    }
}
