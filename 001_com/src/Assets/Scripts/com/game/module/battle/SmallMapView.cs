/*
 * Draws a minimap by cloning the current map's scene object under this view, scaling it by
 * curScale and rendering it with an orthographic camera into a small RenderTexture shown on a
 * UITexture. UpdateMap rebuilds the clone, NPC name labels and transfer-point labels only when
 * MapParser reports a different map id. It places each label by converting its world x/z into
 * FarLayer1's local space and multiplying by curScale. Update then moves the player flag the same
 * way and pans the whole view so the flag stays centred, clamped at the map edges. Init must run
 * first, since it sets curScale and the camera.
 */
using com.game;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.utils;
using com.game.vo;
using System;
using System.Linq;
using UnityEngine;

namespace  Assets.Scripts.com.game.module.battle
{
    class SmallMapView : BaseView<SmallMapView>
    {
        /// <summary>
        /// Player marker, repositioned in Update whenever the player's x or z changes.
        /// </summary>
        private Transform flag;
        /// <summary>
        /// Holds one label per NPC. Its first child is the template cloned when there are more NPCs
        /// than children.
        /// </summary>
        private Transform names;
        /// <summary>
        /// Holds one entry per transfer point. Its first child is the template cloned for extra
        /// entries.
        /// </summary>
        private Transform transfers;
        private GameObject map;

        /// <summary>
        /// Map size from mapDataVo. Update scales it by curScale * 0.01 to get the map's extent in
        /// view units for clamping.
        /// </summary>
        private float mapWidth;
        private float mapHeight;
        /// <summary>
        /// Id of the map currently built, compared in UpdateMap to skip rebuilding the same map.
        /// </summary>
        private uint mapId;

        /// <summary>
        /// Size of the visible minimap window used to clamp panning in Update. The RenderTexture is
        /// 4 larger in each dimension, giving 134x100.
        /// </summary>
        const int  width = 130;
        const int height = 96;

        /// <summary>
        /// Yellow (255, 235, 4) applied to every NPC name label.
        /// </summary>
        private Color colorNpcName = new Color(255 / 255f, 235 / 255f, 4 / 255f);

        protected override void Init()
        {
            names = FindInChild<Transform>("curMap/mapElement/names");
            flag = FindInChild<Transform>("curMap/mapElement/flag");
            transfers = FindInChild<Transform>("curMap/mapElement/transfers");
            // One scale shared by the map clone, the label positions and the flag, so all of them
            // line up.
            curScale = 7f;

            GameObject obj = transform.parent.Find("mapCamera").gameObject;
            var cam = NGUITools.AddMissingComponent<Camera>(obj);
            cam.orthographic = true;
            cam.orthographicSize = 0.16f;
            cam.farClipPlane = 10f;
            // Only the depth buffer is cleared, so the camera draws into the render texture
            // without clearing its colour.
            cam.clearFlags = CameraClearFlags.Depth;
            texture = NGUITools.FindInChild<UITexture>(transform.parent.gameObject,"mapPanel/mapTexture");

            // 134x100 target with a 16-bit depth buffer. It is shown by the UITexture and written
            // by the camera.
            var render = new RenderTexture(width + 4, height + 4, 16);
            texture.mainTexture = render;
            cam.targetTexture = render;
            cam.rect = new Rect(0, 0, 1, 1);
        }

        public void UpdateMap()
        {
             
            if (mapId == MapParser.Instance.MapId)
            {
                return;
            }
            // Resetting the last position makes the next Update move the flag even if the player
            // hasn't moved since the old map.
            lastX = lastZ = -1;
            mapId = MapParser.Instance.MapId;
            var mapData = MapParser.Instance.mapDataVo;
            mapWidth = mapData.width;
            mapHeight = mapData.height;
            // The map clone is replaced first, then the NPC and transfer labels are refilled from
            // the new map data.
            setMapInfo();
            setNpcInfo();
            setTransferInfo();
        }

        

        /// <summary>
        /// Reuses existing children, clones the template for extra transfers and hides leftovers.
        /// With 3 children and 5 transfers, children 0-2 are refilled and 2 clones are added. With
        /// 5 children and 2 transfers, children 2-4 are hidden.
        /// </summary>
        private void setTransferInfo()
        {
            var vos = MapParser.Instance.mapDataVo.transfers;
            var len = vos.Length;
            var len1= transfers.childCount;
            var max = System.Math.Max(len1, len);
            var transobj = transfers.GetChild(0).gameObject;
            for (int i = 0; i < max; i++)
            {
                if (i + 1 > len1)
                {
                    var go = NGUITools.AddChild(transfers.gameObject, transobj);
                    setTransferInfo(go, vos[i]);
                }
                else if (i + 1 > len)
                {
                    transfers.GetChild(i).gameObject.SetActive(false);
                    continue;
                }
                else
                {
                    setTransferInfo(transfers.GetChild(i).gameObject, vos[i]);
                }
            }
        }

        private void setTransferInfo(GameObject go, Assets.Scripts.com.game.utils.Tile.MapTransferVo vo)
        {
            go.SetActive(true);
            // The world x/z goes into FarLayer1's local space and z is dropped so the entry lies
            // flat on the view. It is scaled by curScale and raised by 5, the same offset Update
            // gives the flag.
            var localPos = MapParser.Instance.FarLayer1.transform.InverseTransformPoint(vo.x, 0, vo.z);
            localPos.z = 0;
            go.transform.localPosition = localPos * curScale + Vector3.up * 5f;

            // An id of 0 skips the table lookup and leaves the label blank.
            var data = vo.id == 0 ? null : BaseDataMgr.instance.GetDataById<SysTransPosVo>((uint)vo.id);
            if (data == null)
            {
                NGUITools.FindInChild<UILabel>(go, "name").text = string.Empty;
            }
            else
            {
                NGUITools.FindInChild<UILabel>(go, "name").text = data.name;
            }
        }

        /// <summary>
        /// Replaces any earlier clone with a fresh copy of the map object. Under the first child of
        /// "Stages" it removes objects whose name ends in "_me(Clone)" and objects with an
        /// Animator, so only the static layout remains.
        /// </summary>
        private void setMapInfo()
        {
            if (this.map != null)
            {
                GameObject.Destroy(this.map);
            }
            this.map = NGUITools.AddChild(this.gameObject, MapParser.Instance.MapGameObject);
            var trans = map.transform.Find("Stages");
            var route = trans.GetChild(0);
            // Destroy is deferred to the end of the frame in Unity, so removing children inside
            // this foreach does not disturb the iteration.
            foreach (Transform item in route)
            {
                if (item.name.EndsWith("_me(Clone)"))
                {
                    GameObject.Destroy(item.gameObject);
                    continue;
                }
                var animator = item.GetComponent<Animator>();
                if (animator != null)
                {
                    GameObject.Destroy(item.gameObject);
                    continue;
                }
            }

            route.localPosition = Vector3.zero;
            route.localRotation = Quaternion.identity;
            // Every object in the clone is moved onto the Viewport layer.
            NGUITools.SetLayer(this.map, LayerMask.NameToLayer("Viewport"));
            // The two-argument Vector3 leaves the z scale at 0, which flattens the clone's depth.
            route.localScale = new Vector3(curScale, curScale);
        }

        /// <summary>
        /// Same reuse, clone and hide scheme as setTransferInfo, driven by MapParser's NPC list.
        /// </summary>
        private void setNpcInfo()
        {
            var vos = MapParser.Instance.npcs;
            var len = vos.Count;
            var len1 = names.childCount;
            var max = System.Math.Max(len1, len);
            var npcObj = names.GetChild(0).gameObject;
            for (int i = 0; i < max; i++)
            {
                if (i + 1 > len1)
                {
                    var go = NGUITools.AddChild(names.gameObject, npcObj);
                    setNameInfo(go, vos[i]);
                }
                else if (i + 1 > len)
                {
                    names.GetChild(i).gameObject.SetActive(false);
                    continue;
                }
                else
                {
                    setNameInfo(names.GetChild(i).gameObject, vos[i]);
                }
            }
        }

        private void setNameInfo(GameObject go, Assets.Scripts.com.game.utils.Tile.MapElementVo vo)
        {
            go.SetActive(true);
            var localPos = MapParser.Instance.FarLayer1.transform.InverseTransformPoint(vo.x, 0, vo.z);
            localPos.z = 0;
            // Unlike transfer entries, NPC labels get no upward offset. The UILabel sits on the
            // entry object itself rather than a "name" child.
            go.transform.localPosition = localPos * curScale;

            var data = BaseDataMgr.instance.GetNpcVoById(vo.id);

            var label = go.GetComponent<UILabel>();
            label.text = data.name;
            label.color = colorNpcName;
        }


        #region 初始化View之后处理打开View函数

        protected override void HandleAfterOpenView()
        {
            UpdateMap();

        }
        #endregion



        float lastX, lastZ,curScale;
        UITexture texture;
       

        /// <summary>
        /// Runs only when the player has a controller and the map has a FarLayer1. It does nothing
        /// on frames where the player's x and z are unchanged.
        /// </summary>
        public override void Update()
        {
            if (MeVo.instance.Controller == null || MeVo.instance.Controller.transform == null)
            {
                return;
            }
            if (!MapParser.Instance.FarLayer1)
            {
                return;
            }
            var pos = MeVo.instance.Controller.transform.position;
            if (pos.x == lastX && pos.z == lastZ)
            {
                return;
            }
            lastX = pos.x;
            lastZ = pos.z;
            if (MapParser.Instance.FarLayer1 != null)
            {
                var parent = MapParser.Instance.FarLayer1.transform;
                var localPos = parent.InverseTransformPoint(pos) * curScale + Vector3.up * 5f;
                localPos.z = 0;
                flag.localPosition = localPos;

                // Example: mapWidth 2000 gives 2000 * 7 * 0.01 = 140, so maxX = (140 - 130) / 2 =
                // 5. If the flag is at local x 20, -20 is below -5 and the view x becomes -5,
                // stopping the pan at the map edge.
                float widthMap = mapWidth * curScale * 0.01f;
                float heightMap = mapHeight * curScale * 0.01f;
                float maxX = (widthMap - width) / 2;
                float maxZ = (heightMap - height) / 2;
                float x = -localPos.x > maxX ? maxX : (-localPos.x < -maxX ? -maxX : -localPos.x);
                // The view's vertical offset comes from the flag's local y, clamped to ±maxZ in
                // the same way.
                float z = -localPos.y > maxZ ? maxZ : (-localPos.y < -maxZ ? -maxZ : -localPos.y);

                this.gameObject.transform.localPosition = new Vector3(x, z, -20000f);
            }
        }
    }
}
