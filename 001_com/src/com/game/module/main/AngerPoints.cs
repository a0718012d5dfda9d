/*
 * Pools the child tween points under this view, all hidden at first, and shows one at a role's
 * on-screen position when RoleMode raises code 5813 with a world-space Vector3. Each point hides
 * itself when its tween finishes, which returns it to the pool.
 */
using System.Collections.Generic;
using UnityEngine;
using Com.Game.Module.Role;
using com.game.module.map;
using com.game.module.test;


namespace com.game.module.main
{
    class AngerPoints : BaseView<AngerPoints>
    {

        List<TweenPlay> seqPoints = new List<TweenPlay>();

        protected override void Init()
        {
            seqPoints.Clear();
            for (int i = 0; i < gameObject.transform.childCount; ++i)
            {

                GameObject go = gameObject.transform.GetChild(i).gameObject;

                TweenPlay tws = go.GetComponent<TweenPlay>();
                // Deactivating on finish is what frees the point, because the Find below picks
                // only inactive points.
                EventDelegate.Add(tws.onFinished, (() => {
                    go.SetActive(false);
                }));

                go.SetActive(false);

                seqPoints.Add(tws);
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }
        }


        public override void RegisterUpdateHandler()
        {
            Singleton<RoleMode>.Instance.dataUpdatedWithParam += RoleModeDUWithParam;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<RoleMode>.Instance.dataUpdatedWithParam -= RoleModeDUWithParam;
        }

        void RoleModeDUWithParam(object sender, int code, object param)
        {
            if (code == 5813)
            {
                Vector3 worldPos = (Vector3)param;

                var ifn = seqPoints.Find((s) =>
                {
                    return s.gameObject.activeInHierarchy == false;
                });

                // When every point is active, the event is dropped.
                if (ifn != null)
                {

                    // The world position goes through the game camera to viewport coordinates,
                    // then out through the camera that renders this UI layer, so the point sits
                    // over the same screen spot.
                    Vector3 uiPos = Singleton<MapControl>.Instance.MyCamera.MainCamera.WorldToViewportPoint(worldPos);
                    uiPos = NGUITools.FindCameraForLayer(ifn.gameObject.layer).ViewportToWorldPoint(uiPos);
                    ifn.transform.position = uiPos;
                    Vector3 localPos = ifn.transform.localPosition;
                    // Zeroing local z keeps the point on the UI plane.
                    localPos.z = 0;
                    ifn.transform.localPosition = localPos;
                    ifn.gameObject.SetActive(true);
                    ifn.ResetToBeginning();
                    ifn.Resume();
                }
            }

            return;
            
        }

    }

}
