/*
 * Draws a mini-map of the current scene and lets the player move to places on it. setMapInfo
 * clones the scene's map object under the view and scales it by the map's configured scale
 * factors. Each marker (NPC and monster names, transfer points, digger runs, the player flag, path
 * dots) takes a world point, converts it into FarLayer1's local space and multiplies it by
 * curScaleX/curScaleY, so setMapInfo must run before any marker is placed. Opening the view and
 * the MapMode update run the same refresh chain, and Update follows the player every frame. A side
 * menu of NPC and monster categories opens a sub-list whose rows walk or fly to a target, and
 * clicking the map walks to the clicked ground point.
 */
#region using

using com.game;
using com.game.autoroad;
using com.game.data;
using com.game.manager;
using com.game.module.map;
using com.game.module.test;
using com.game.utils;
using com.game.vo;
using com.game.module.main;
using com.game.Public;
using Assets.Scripts.com.game.module.WaBao;
using com.u3d.bases.display.controler;
using PCustomDataType;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Assets.Scripts.com.game.utils.Tile;
using com.u3d.bases.consts;

#endregion

namespace Assets.Scripts.com.game.module.Map
{
    /// <summary>
    /// The fields below keep the state shared by the refresh methods. In the names, transfers,
    /// paths and sub-list containers, child 0 serves as the template that the reconcile loops
    /// clone.
    /// </summary>
    internal class SubCurMapView : BaseView<SubCurMapView>
    {
        /// <summary>
        /// Pairs a category code with its menu label. updateSubType fills the NPC list for type 1
        /// and the monster list for type 2.
        /// </summary>
        private class TypeData
        {
            public byte type;

            public string name;

            public TypeData(byte type, string name)
            {
                this.type = type;
                this.name = name;
            }
        }

        public UILabel LabelTitle;

        private UIGrid grid;

        private UISprite spMap;

        private GameObject map;

        /// <summary>
        /// Id of the map whose clone is on screen. setMapInfo skips the rebuild when it matches,
        /// and Clear zeroes it so the next open always rebuilds.
        /// </summary>
        private uint mapId;

        private Transform names;

        private Transform flag;

        private Transform paths;

        private Transform transfers;

        private Transform diggerLow;

        private Transform diggerHigh;

        /// <summary>
        /// Set in setMapInfo from the map's map_scale. Every marker multiplies its FarLayer1-local
        /// x/y by these, and onAutoRun divides by them to go back.
        /// </summary>
        private float curScaleX;

        private float curScaleY;

        /// <summary>
        /// The player's world x/z from the previous Update. If the position is unchanged, the flag
        /// and title are not recomputed.
        /// </summary>
        private float lastX;

        private float lastZ;

        /// <summary>
        /// Snapshot of the controller's path when the dots were last drawn. isSamePath compares
        /// against it.
        /// </summary>
        private List<PPath> lastPath;

        private UIWidgetContainer interactive;

        private Color colorNpcName;

        public SubCurMapView()
        {
            lastPath = new List<PPath>();
            // Channels are given as 0–255 values divided by 255 because Unity colours use the 0–1
            // range.
            colorNpcName = new Color(1f, 235f / 255f, 4f / 255f);
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }
        }

        protected override void Init()
        {
            spMap = FindInChild<UISprite>("map");
            names = FindInChild<Transform>("mapElement/names");
            flag = FindInChild<Transform>("mapElement/flag");
            paths = FindInChild<Transform>("mapElement/paths");
            transfers = FindInChild<Transform>("mapElement/transfers");
            diggerLow = FindInChild<Transform>("mapElement/diggers/diggerLow");
            diggerHigh = FindInChild<Transform>("mapElement/diggers/diggerHigh");
            interactive = FindInChild<UIWidgetContainer>("mapElement/interactive");
            LabelTitle = FindInChild<UILabel>("mapElement/title");

            // A click anywhere on the interactive widget starts auto-walk to the point under the
            // cursor.
            interactive.onClick = onAutoRun;

            itemKindViewsubType = FindChild("itemKindView/subType");
            tfTypes = FindInChild<Transform>("itemKindView");
            tfSubTypes = FindInChild<Transform>("itemKindView/subType");
            // The sub-list stays hidden until updateSubType opens a category.
            tfSubTypes.gameObject.SetActive(false);
            gridSubType = tfSubTypes.GetComponent<UIGrid>();
            
            // AddMissingComponent reuses a component that is already present, so running Init
            // again does not stack duplicates.
            itemCreat = NGUITools.AddMissingComponent<ItemAsynCreater>(tfTypes.gameObject);
            ScrollArrow = NGUITools.AddMissingComponent<UIArrowScrollMove>(tfTypes.gameObject).Init(tfTypes.gameObject, itemCreat);
            ScrollArrow.autoHideBtn = false;
            isopenchildren = false;

            // The monster position table is loaded once here. updateType and setMonsterInfo filter
            // it by the current map id.
            monsterlist = BaseDataMgr.instance.GetDataListByType<SysMonsterPosVo>();
            tfSubTypes.gameObject.SetActive(false);
        }

        /// <summary>
        /// Adds the same handler that CancelUpdateHandler removes, so the view refreshes only while
        /// it is registered.
        /// </summary>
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
            // Only this single update code from MapMode triggers a refresh. setMapInfo goes first
            // because it sets the scale factors that the marker methods read.
            if (sender == Singleton<MapMode>.Instance && code == 40010)
            {
                setMapInfo();
                ShowNPCName();
                updateType();
                setTransferInfo();
                setDiggerInfo();
            }
        }

        protected override void HandleAfterOpenView()
        {
            // Same chain as DataUpdated plus setTitle. The order matters because curScaleX/Y must
            // be set before any marker is positioned.
            setMapInfo();
            ShowNPCName();
            updateType();
            setTransferInfo();
            setTitle();
            setDiggerInfo();
        }

        private void ShowNPCName()
        {
            // Keeps only NPCs whose config has map_show set, then sorts them by function_show in
            // descending order (o2 is compared with o1). For example, values 0 and 2 put the NPC
            // with 2 first.
            List<MapElementVo> list = new List<MapElementVo>();
            for (int i = 0; i < MapParser.Instance.npcs.Count; i++)
            {
                SysNpcVo npcv = BaseDataMgr.instance.GetNpcVoById((ulong)MapParser.Instance.npcs[i].id);
                if (npcv.map_show)
                {
                    list.Add(MapParser.Instance.npcs[i]);
                }
            }
            list.Sort((o1, o2) => {
                SysNpcVo npcvo1 = BaseDataMgr.instance.GetNpcVoById((ulong)o1.id);
                SysNpcVo npcvo2 = BaseDataMgr.instance.GetNpcVoById((ulong)o2.id);
                return npcvo2.function_show.CompareTo(npcvo1.function_show);
            });
            int size = list.Count;
            int chidsize = names.childCount;
            // Reconciles the name labels with the list. Indices past the existing children get
            // clones of child 0, existing children past the list are hidden, and the rest are
            // reused. With 3 children and 5 NPCs, children 0–2 are refilled and 2 clones are
            // added. With 5 children and 2 NPCs, children 2–4 are hidden. names must have at least
            // one child.
            int max = Math.Max(chidsize, size);
            GameObject tempI = names.GetChild(0).gameObject;
            for (int i = 0; i < max; i++)
            {
                if (i + 1 > chidsize)
                {
                    GameObject go = NGUITools.AddChild(names.gameObject, tempI);
                    setNameInfo(go, list[i]);
                }
                else if (i + 1 > size)
                {
                    names.GetChild(i).gameObject.SetActive(false);
                }
                else
                {
                    setNameInfo(names.GetChild(i).gameObject, list[i]);
                }
            }
        }

        private void setDiggerInfo()
        {
            // Both markers are hidden first so a run from another map, or one that has ended, does
            // not stay on screen.
            diggerLow.gameObject.SetActive(false);
            diggerHigh.gameObject.SetActive(false);

            RunPathVo run = Singleton<DiggerModle>.Instance.CurRunPathVo_low;
            if (run != null && run.MapId == MapParser.Instance.MapId)
            {
                diggerLow.gameObject.SetActive(true);
                // The run's x/y are multiplied by a fixed factor to get world x/z. The run's y
                // becomes world z.
                diggerLow.localPosition =
                    MapParser.Instance.FarLayer1.transform.InverseTransformPoint(
                        run.x * 0.62225395f, 0, run.y * 0.62225395f);

                // Assigning a Vector2 to localPosition sets z to 0.
                diggerLow.localPosition = new Vector2(diggerLow.localPosition.x * this.curScaleX,
                    diggerLow.localPosition.y * this.curScaleY);
            }
            run = Singleton<DiggerModle>.Instance.CurRunPathVo_High;
            if (run != null && run.MapId == MapParser.Instance.MapId)
            {
                diggerHigh.gameObject.SetActive(true);
                diggerHigh.localPosition =
                    MapParser.Instance.FarLayer1.transform.InverseTransformPoint(
                        run.x * 0.62225395f, 0, run.y * 0.62225395f);

                diggerHigh.localPosition = new Vector2(diggerHigh.localPosition.x * this.curScaleX,
                    diggerHigh.localPosition.y * this.curScaleY);
            }
        }

        private void setTransferInfo()
        {
            // Slot i always belongs to transfers[i]. Entries that have no SysTransPosVo row, or
            // whose map_show is false, hide their slot instead of removing it, so later indices
            // never shift.
            MapTransferVo[] tranlist = MapParser.Instance.mapDataVo.transfers;
            int size = tranlist.Length;
            int chidsize = transfers.childCount;
            int max = Math.Max(chidsize, size);
            // The loop clones child 0, so transfers needs at least one child.
            GameObject mod = transfers.GetChild(0).gameObject;
            for (int i = 0; i < max; i++)
            {
                if (i >= size)
                {
                    transfers.GetChild(i).gameObject.SetActive(false);
                }
                else
                {
                    GameObject o = null;
                    MapTransferVo mapTransferVo = tranlist[i];
                    if (i < chidsize)
                    {
                        o = transfers.GetChild(i).gameObject;
                    }
                    else
                    {
                        o = NGUITools.AddChild(transfers.gameObject, mod);
                        // Clones copy the template's localScale so new markers match the existing
                        // ones.
                        o.transform.localScale = mod.transform.localScale;
                    }
                    SysTransPosVo position =
                    BaseDataMgr.instance.GetDataById<SysTransPosVo>((uint)mapTransferVo.id);
                    if (position != null && position.map_show)
                    {
                        setTransferInfo(o, mapTransferVo);
                    }
                    else
                    {
                        o.SetActive(false);
                    }
                }
            }
        }

        private void setTransferInfo(GameObject go, MapTransferVo vo)
        {
            go.SetActive(true);
            // Transfer x/z are used directly as world coordinates, unlike digger and monster
            // positions, which are multiplied by a factor first.
            Vector3 v3 = MapParser.Instance.FarLayer1.transform.InverseTransformPoint(vo.x, 0, vo.z);
            go.transform.localPosition = new Vector2(v3.x * this.curScaleX, v3.y * this.curScaleY);
            SysTransPosVo position = BaseDataMgr.instance.GetDataById<SysTransPosVo>((uint)vo.id);
            UILabel label = NGUITools.FindInChild<UILabel>(go, "name");
            // position is read a second time here. The caller already checked that it exists
            // before calling this overload.
            label.text = position.name;
        }

        private void setMapInfo()
        {
            // The early return means the clone is built once per map until Clear resets mapId.
            if (this.mapId == MapParser.Instance.MapId)
            {
                return;
            }
            this.mapId = MapParser.Instance.MapId;

            #region 初始化地图


            // The old clone is destroyed before the new one is added, so only one map copy exists
            // under the view.
            if (map != null)
                UnityEngine.Object.Destroy(map);

            map = NGUITools.AddChild(gameObject, MapParser.Instance.MapGameObject);

            // Expects the clone to have a "Stages" child whose first child holds the stage
            // objects.
            Transform A = map.transform.Find("Stages");
            Transform stages = A.GetChild(0);

            int i = stages.childCount;

            // Removes children whose name ends with "_me(Clone)" and any child carrying an
            // Animator, so they are absent from the mini-map copy. Object.Destroy takes effect at
            // the end of the frame, so destroying inside the foreach does not disturb the
            // iteration.
            foreach (Transform tran in stages)
            {
                if (tran.name.EndsWith("_me(Clone)"))
                    UnityEngine.Object.Destroy(tran.gameObject);
                if (tran.GetComponent<Animator>() != null)
                {
                    UnityEngine.Object.Destroy(tran.gameObject);
                }
            }

            foreach(Transform tran in map.transform)
            {
                // Destroys only the first top-level child whose name contains this id string, then
                // stops looking.
                if (tran.name.Contains("20059"))
                {
                    UnityEngine.Object.Destroy(tran.gameObject);
                    break;
                }
            }
            // Resets the stage transform so its origin lines up with the clone root before
            // scaling.
            stages.localPosition = Vector3.zero;
            stages.localRotation = Quaternion.identity;
            // SetLayer applies the layer to the clone and all of its descendants.
            NGUITools.SetLayer(map, LayerMask.NameToLayer("Viewport"));
            // Example: map_scale of [5, 4] gives curScaleX = 100 × 5 × 0.001 = 0.5 and curScaleY =
            // 0.4.
            curScaleX = 100 * MapParser.Instance.MapVo.map_scale[0] * 0.001f;
            curScaleY = 100 * MapParser.Instance.MapVo.map_scale[1] * 0.001f;
            stages.localScale = new Vector3(curScaleX, curScaleY);
            #endregion
        }

        private void setNpcInfo()
        {
            
            // Uses the same filter and descending function_show sort as ShowNPCName, so list rows
            // and map labels come in the same order.
            List<MapElementVo> list = new List<MapElementVo>();
            for (int i = 0; i < MapParser.Instance.npcs.Count; i++)
            {
                SysNpcVo npcv = BaseDataMgr.instance.GetNpcVoById((ulong)MapParser.Instance.npcs[i].id);
                if (npcv.map_show)
                {
                    list.Add(MapParser.Instance.npcs[i]);
                }
            }
            list.Sort((o1, o2) => {
                SysNpcVo npcvo1 = BaseDataMgr.instance.GetNpcVoById((ulong)o1.id);
                SysNpcVo npcvo2 = BaseDataMgr.instance.GetNpcVoById((ulong)o2.id);
                return npcvo2.function_show.CompareTo(npcvo1.function_show);
            });
            // In this method size is the grid's child count and chidsize is the NPC count. The
            // loop clones, hides or reuses rows the same way the name loop does.
            int size = gridSubType.transform.childCount;
            int chidsize = list.Count;
            int max = Math.Max(size, chidsize);
            GameObject tempI = gridSubType.transform.GetChild(0).gameObject;
            for (int i = 0; i < max; i++)
            {
                if (i + 1 > size)
                {
                    GameObject go = NGUITools.AddChild(gridSubType.gameObject, tempI);
                    setListInfo(go, list[i]);
                }
                else if (i + 1 > chidsize)
                {
                    gridSubType.transform.GetChild(i).gameObject.SetActive(false);
                }
                else
                {
                    setListInfo(gridSubType.transform.GetChild(i).gameObject, list[i]);
                }
            }
            // A second pass rewrites the map labels from the same list, so every visible sub-list
            // row has a matching label on the map.
            int chidsize1 = names.childCount;
            int max1 = Math.Max(chidsize1, chidsize);
            GameObject tempI1 = names.GetChild(0).gameObject;
            for (int i = 0; i < max1; i++)
            {
                if (i + 1 > chidsize1)
                {
                    GameObject go = NGUITools.AddChild(names.gameObject, tempI1);
                    setNameInfo(go, list[i]);
                }
                else if (i + 1 > chidsize)
                {
                    names.GetChild(i).gameObject.SetActive(false);
                }
                else
                {
                    setNameInfo(names.GetChild(i).gameObject, list[i]);
                }
            }
        }

        private void setNameInfo(GameObject go, MapElementVo vo)
        {
            go.SetActive(true);
            // NPC x/z are world coordinates, mapped like every other marker.
            Vector3 v3 = MapParser.Instance.FarLayer1.transform.InverseTransformPoint(vo.x, 0, vo.z);

            go.transform.localPosition = new Vector2(v3.x * this.curScaleX, v3.y * this.curScaleY);
            SysNpcVo npcvo = BaseDataMgr.instance.GetNpcVoById((ulong)vo.id);
            UILabel label = go.GetComponent<UILabel>();
            UISprite sprite = NGUITools.FindInChild<UISprite>(go, "icon");

            // A non-empty icon name shows the icon 18 units above the label. Otherwise the icon is
            // hidden, so a reused label does not keep a stale icon.
            string icon = Singleton<MapViewMode>.Instance.IconUrl(npcvo.npcId);
            if (icon != string.Empty)
            {
                NGUITools.SetActive(sprite, true);
                sprite.spriteName = icon;
                sprite.transform.localPosition = new Vector3(0, 18, 0);
            }
            else
            {
                NGUITools.SetActive(sprite, false);
            }

            label.text = npcvo.name;
            label.color = colorNpcName;
        }

        private void setListInfo(GameObject go, MapElementVo vo)
        {
            // optionCanBeNone together with a false value leaves the reused row unselected.
            go.GetComponent<UIToggle>().optionCanBeNone = true;
            go.GetComponent<UIToggle>().value = false;
            SysNpcVo npcvo = BaseDataMgr.instance.GetNpcVoById((ulong)vo.id);
            go.SetActive(true);
            // The row is named after the NPC id.
            go.name = vo.id.ToString();
            UILabel label = NGUITools.FindInChild<UILabel>(go, "name");
            // Uses NGUI colour tags. For example, function_name "Shop" and name "Guard" give
            // "[9d7354](Shop)[-][5b3818]Guard[-]". The bracketed part is left out when
            // function_name is empty.
            label.text = (string.IsNullOrEmpty(npcvo.function_name) ? string.Empty : "[9d7354](" + npcvo.function_name + ")[-]") + "[5b3818]" + npcvo.name + "[-]";

            // The handler is replaced on every call and captures this row's vo, so a reused row
            // always targets the NPC it currently shows.
            go.GetComponent<UIWidgetContainer>().onClick = o =>
            {
                onNpcClick(vo);
            };

            GameObject fly = NGUITools.FindChild(go, "fly");
            // The fly button's icon comes from a fixed item id.
            ItemSpriteExt.SetItemIcon(NGUITools.FindInChild<UISprite>(fly, "fly"), 100240);

            // Flies to the NPC's tile coordinates tx/ty on the current map. Like every action in
            // this view, it does nothing while the player is in team-follow state.
            fly.GetComponent<UIWidgetContainer>().onClick = o =>
            {
                if (MeVo.instance.CheckTeamFollowState())
                    return;

                Singleton<MapControl>.Instance.FlyToMap(MapParser.Instance.MapId, (ushort)vo.tx, (ushort)vo.ty);
            };
        }

        private void onNpcClick(MapElementVo vo)
        {
            if (MeVo.instance.CheckTeamFollowState())
                return;

            // Shows the auto-road indicator with the NPC's tile coordinates, then leaves the
            // pathing to AutoRoad, keyed by NPC id.
            Singleton<MainBottomView>.Instance.ShowAutoRoad(MapParser.Instance.MapId, (ushort)vo.tx, (ushort)vo.ty);
            AutoRoad.intance.MoveToNpc((uint)vo.id);
        }

        public override void Clear()
        {
            base.Clear();
            // A zero mapId forces the next setMapInfo to rebuild the clone, even when the map has
            // not changed.
            this.mapId = 0;
        }

        private void setTitle()
        {
            Vector3 position = MeVo.instance.Controller.transform.position;
            // Appends the player's x and z, each multiplied by a fixed factor and truncated to
            // int. For example, x = 10 and z = 20 give 16 and 32, so the title reads the map name
            // followed by "16,32".
            LabelTitle.text = MapParser.Instance.MapVo.name + (int)(position.x * 1.6070609f) + "," + (int)(position.z * 1.6070609f);
        }

        public override void Update()
        {
            // Returns early until the player controller and its transform exist.
            if ((MeVo.instance.Controller == null) || (MeVo.instance.Controller.transform == null))
            {
                return;
            }
            var position = MeVo.instance.Controller.transform.position;
            // An unchanged x/z hides the path dots and skips all other work for this frame.
            if (position.x == lastX && position.z == lastZ)
            {
                paths.gameObject.SetActive(false);
                return;
            }
            paths.gameObject.SetActive(true);

            lastX = position.x;
            lastZ = position.z;
            setTitle();
            // The flag uses the same world → FarLayer1-local → scaled mapping as the other
            // markers.
            flag.localPosition = MapParser.Instance.FarLayer1.transform.InverseTransformPoint(position);
            flag.localPosition = new Vector2(flag.localPosition.x * curScaleX, flag.localPosition.y * curScaleY);
          
            // Dots are rebuilt only when isSamePath reports a change, not every time the player
            // moves.
            if (isSamePath(lastPath, MeVo.instance.Controller.paths))
            {
                return;
            }
            // ToList stores a new list, so later changes to the controller's list do not change
            // the snapshot.
            lastPath = MeVo.instance.Controller.paths.ToList<PPath>();
            List<Vector2> ppath = GetPath(MeVo.instance.Controller.paths);
            if (ppath == null)
            {
                return;
            }
            // Reconciles the dot children with the points, cloning child 0 as needed. Dot i shows
            // ppath[i].
            int size = this.paths.childCount;
            int pathsize = ppath.Count;
            int max = Math.Max(size, pathsize);
            GameObject tempI = paths.GetChild(0).gameObject;
            for (int i = 0; i < max; i++)
            {
                if (i + 1 > size)
                {
                    GameObject go = NGUITools.AddChild(paths.gameObject, tempI);
                    setPath(go, ppath[i]);
                }
                else if (i + 1 > pathsize)
                {
                    paths.GetChild(i).gameObject.SetActive(false);
                }
                else
                {
                    setPath(paths.GetChild(i).gameObject, ppath[i]);
                }
            }

        }

        private bool isSamePath(List<PPath> lastPath, List<PPath> list)
        {
            bool ret = true;
            // With equal lengths, every point must match.
            if (lastPath.Count == list.Count)
            {
                for (int i = 0; i < list.Count; i++)
                {
                    if (lastPath[i].x != list[i].x || lastPath[i].y != list[i].y)
                    {
                        ret = false;
                        break;
                    }
                }
            }
            else if (lastPath.Count > list.Count)
            {
                for (int i = list.Count - 1; i >= 0; i--)
                {
                    if (list[i].x != lastPath[lastPath.Count - (list.Count - 1 - i) - 1].x || list[i].y != lastPath[lastPath.Count - (list.Count - 1 - i) - 1].y)
                    {
                        ret = false;
                        break;
                    }
                }
            }
            else
            {
                // A longer new path always counts as changed.
                ret = false;
            }
            return ret;
        }

        private List<Vector2> GetPath(List<PPath> list)
        {
            List<Vector2> ret = new List<Vector2>();
            Vector2 last = Vector2.zero;
            for (int i = 0; i < list.Count; i++)
            {
                PPath ppath = list[i];
                if (i == 0)
                {
                    // The first segment starts at the player's position times 100, matching the
                    // PPath units. Each later segment starts at the previous PPath point.
                    last = new Vector2(MeVo.instance.Controller.transform.position.x * 100, MeVo.instance.Controller.transform.position.z * 100);
                }

                float x_old = last.x / 100;
                float y_old = last.y / 100;

                float x_new = ppath.x / 100;
                float y_new = ppath.y / 100;

                // Each segment is split into floor(length / 2) evenly spaced points, ending
                // exactly at the segment end, so a segment shorter than 2 world units adds no
                // dots. For example, going from (0,0) to PPath (600,800) gives a world length of
                // 10, so 5 points are added at (1.2,1.6) through (6,8).
                var point_count = (int)(Math.Sqrt(Math.Pow(x_new - x_old, 2) + Math.Pow(y_new - y_old, 2)) / 2);
                for (var j = 0; j < point_count; j++)
                {
                    float _x = (j + 1) * (x_new - x_old) / point_count + x_old;
                    float _y = (j + 1) * (y_new - y_old) / point_count + y_old;
                    ret.Add(new Vector2(_x, _y));
                }
                last = new Vector2(ppath.x, ppath.y);
            }
            return ret;
        }

        private void setPath(GameObject go, Vector2 v)
        {
            go.SetActive(true);
            // v.x and v.y hold world x and z.
            go.transform.localPosition = MapParser.Instance.FarLayer1.transform.InverseTransformPoint(v.x, 0, v.y);
            go.transform.localPosition = new Vector2(go.transform.localPosition.x * this.curScaleX, go.transform.localPosition.y * this.curScaleY);
        }

        private void onAutoRun(GameObject go)
        {
            if (MeVo.instance.CheckTeamFollowState())
                return;

            // Reverses the marker mapping. The mouse's screen point becomes a world point through
            // the UI camera for the widget's layer, then a point local to the map clone.
            Vector3 wantedR = Input.mousePosition;
            wantedR = UICamera.FindCameraForLayer(go.layer).GetComponent<Camera>().ScreenToWorldPoint(wantedR);
            wantedR = this.map.transform.InverseTransformPoint(wantedR);
            // z is zeroed to put the point on the map plane before the scale is undone.
            wantedR.z = 0f;
            // Dividing by curScaleX/Y undoes the marker scaling. TransformPoint then takes the
            // point from FarLayer1-local space back to world space.
            wantedR = MapParser.Instance.FarLayer1.transform.TransformPoint(new Vector3(wantedR.x / this.curScaleX, wantedR.y / this.curScaleY, wantedR.z));
            // Casts along FarLayer1's forward axis onto the plane y = 0 to find the ground point
            // under the click.
            wantedR = CalPlaneLineIntersectPoint(Vector3.up, Vector3.zero, MapParser.Instance.FarLayer1.forward, wantedR);

            AutoRoad.intance.moveTo(MeVo.instance.Controller, new Vector3(wantedR.x, 0, wantedR.z));
            // The indicator receives the world x/z truncated to ushort.
            Singleton<MainBottomView>.Instance.ShowAutoRoad(MapParser.Instance.MapId, (ushort)wantedR.x, (ushort)wantedR.z);
        }

        public Vector3 CalPlaneLineIntersectPoint(Vector3 planeVector, Vector3 planePoint, Vector3 lineVector, Vector3 linePoint)
        {
            Vector3 crossPoint = new Vector3();
            float vp1, vp2, vp3, n1, n2, n3, v1, v2, v3, m1, m2, m3, t, vpt;
            vp1 = planeVector.x;
            vp2 = planeVector.y;
            vp3 = planeVector.z;
            n1 = planePoint.x;
            n2 = planePoint.y;
            n3 = planePoint.z;
            v1 = lineVector.x;
            v2 = lineVector.y;
            v3 = lineVector.z;
            m1 = linePoint.x;
            m2 = linePoint.y;
            m3 = linePoint.z;
            // The line is m + t·v and the plane passes through n with normal vp, so t = ((n −
            // m)·vp) / (v·vp). A line parallel to the plane (dot product 0) returns Vector3.zero.
            // For example, normal up, plane at the origin, line point (3,5,2) and direction
            // (0,−1,1) give vpt = −1 and t = 5, so the result is (3,0,7).
            vpt = v1 * vp1 + v2 * vp2 + v3 * vp3;
            if (vpt == 0)
            {
                crossPoint = Vector3.zero;
            }
            else
            {
                t = ((n1 - m1) * vp1 + (n2 - m2) * vp2 + (n3 - m3) * vp3) / vpt;
                crossPoint.x = (float)(m1 + v1 * t);
                crossPoint.y = (float)(m2 + v2 * t);
                crossPoint.z = (float)(m3 + v3 * t);
            }
            return crossPoint;
        }

        #region  瞄准商人模块

        private void resetTypePos()
        {
            // With three or more children, one extra iteration is added so the sub-list panel gets
            // its own slot in the layout.
            int trueCount = 0;
            if (tfTypes.childCount >= 3)
            {
                trueCount = tfTypes.childCount + 1;
            }
            else
            {
                trueCount = tfTypes.childCount;
            }



            float y = 0;
            float h = 0;
            bool isBig = false;   //是否是打开有子项的那个菜单，子菜单比较大
            sbyte subIndex = 0;
            
            // Stacks entries downward from y = 0. Each visible category row takes 39 units. After
            // the toggled-on row whose index equals curType, the next iteration places the
            // sub-list panel, and subIndex = −1 shifts later rows back by one. For example, with
            // children [subType, row0, row1], row0 at index 1 open and 5 active sub-rows: row0
            // goes at 0, the panel at −39 (plus lerpy), and row1 at −39 − 169.
            for (int i = 0; i < trueCount; i++)
            {
                Transform tf;
                if (isBig)
                {
                    tf = tfSubTypes;
                    // The panel's height is 33 units per active sub-row plus 4. For example, 5
                    // rows give 169.
                    h = (float)Math.Ceiling(getSubTypeActiveNum() / 1f) * 33 + 4;
                    y += lerpy;
                    subIndex = -1;
                    isBig = false;
                }
                else
                {
                    sbyte indexCur = (sbyte)(i + subIndex);
                    // Skips indices past the last real child, including the extra layout slot when
                    // no panel is open.
                    if (indexCur >= trueCount - 1)
                        continue;
                    GameObject curGo = tfTypes.GetChild(indexCur).gameObject;
                    // Hidden rows and the subType entry itself take no space in the stack.
                    if (!curGo.activeSelf || curGo.name == SUBTYPE_NAME)
                    {
                        continue;
                    }

                    tf = curGo.transform;
                    h = 39;

                    UIToggle t = curGo.GetComponent<UIToggle>();
                    if (curType == i && t != null && t.value == true)
                        isBig = t != null && t.value == true;
                }

                tf.localPosition = new Vector3(tf.localPosition.x, y, 0);
                y -= h;
            }

            if (isopenchildren)
            {
                duiyingID();
            }

            // Resets the scroll view after the rows move so its bounds match the new layout.
            tfTypes.GetComponent<UIScrollView>().ResetPosition();
        }

        private byte getSubTypeActiveNum()
        {
            // Counts only active sub-rows, because rows hidden by the reconcile loops must not add
            // height.
            byte count = 0;

            for (int i = 0; i < tfSubTypes.childCount; i++)
            {
                if (tfSubTypes.GetChild(i).gameObject.activeSelf)
                {
                    ++count;
                }
            }

            return count;
        }

        private void duiyingID()
        {

        }

        private List<TypeData> listType;

        private void updateType()
        {
            // Builds the categories: NPC when at least one NPC has map_show set, and monster when
            // the monster table has entries for this map.
            listType = new List<TypeData>();
            // 设置类型
            TypeData tdNpc = new TypeData(1, "NPC");
            TypeData tdMonster = new TypeData(2, LanguageManager.GetWord("SubCurMapView_100"));

            List<MapElementVo> list = new List<MapElementVo>();

            for (int i = 0; i < MapParser.Instance.npcs.Count; i++)
            {
                SysNpcVo npcv = BaseDataMgr.instance.GetNpcVoById((ulong)MapParser.Instance.npcs[i].id);
                if (npcv.map_show)
                {
                    list.Add(MapParser.Instance.npcs[i]);
                }
            }

            if (list.Count > 0)
                listType.Add(tdNpc);

            var monsters = monsterlist.FindAll(m => m.map == MapParser.Instance.MapId);
            if (monsters.Count > 0)
                listType.Add(tdMonster);

            int size = listType.Count;

            // Child 0 is the subType panel, so the category rows start at index 1.
            int childsize = tfTypes.childCount - 1;  // -1是把“subType” 这个菜单项隐藏
            // child is the surplus (positive) or shortfall (negative) of rows. For example, with 2
            // rows and 1 category, child = 1 and GetChild(2) is hidden. With 1 row and 2
            // categories, child = −1 and one clone of child 1 is added.
            int child = childsize - size;

            GameObject obj = tfTypes.GetChild(1).gameObject;
            for (; child < 0; child++)
            {
                GameObject go = NGUITools.AddChild(tfTypes.gameObject, obj);
                go.transform.localPosition = obj.transform.localPosition;
            }

            for (; child > 0; child--)
            {
                tfTypes.GetChild(size + child).gameObject.SetActive(false);
            }

            // 设置菜单类型
            for (int i = 0; i < size; i++)
            {
                // Row i + 1 shows listType[i] and is registered with the ItemAsynCreater used by
                // the arrow scroller.
                tfTypes.GetChild(i + 1).gameObject.SetActive(true);
                setTypeInfo(tfTypes.GetChild(i + 1), i);
                itemCreat.itemList.Add(tfTypes.GetChild(i + 1).gameObject);
            }
            // Positions are recomputed after any rows are added or hidden.
            resetTypePos();
        }

        private string SUBTYPE_NAME = "subType";

        /// <summary>
        /// 设置左侧一级菜单类型
        /// </summary>
        private void setTypeInfo(Transform transform, int index)
        {
            // The row is named after its listType index so onTypeClick can parse the index back.
            GameObject go = transform.gameObject;
            go.name = index.ToString();

            go.GetComponent<Button>().onClick = onTypeClick;

            UIToggle toggle = go.GetComponent<UIToggle>();

            toggle.optionCanBeNone = true;

            toggle.onStateChange = onTypeChange;

            InitType(go, listType[index]);
        }

        /// <summary>
        /// 左侧一级菜单类型的响应函数
        /// </summary>
        private void onTypeClick(GameObject go)
        {
            // Toggling on opens the category: curType comes from the row's TypeData, any sub
            // selection is cleared, and the sub-list is rebuilt. Toggling off closes it and resets
            // every category toggle.
            if (go.GetComponent<UIToggle>().value)
            {
                isopenchildren = true;
                int index = int.Parse(go.name);
                TypeData td = listType[index];
                curType = td.type;
                curSubType = NO_TYPE;
                updateSubType();
            }
            else
            {
                isopenchildren = false;
                curSubType = NO_TYPE;
                resetTypeState();
            }
        }

        private void updateSubType()
        {
            // When closed, the panel is hidden and the layout is recomputed without it.
            if (isopenchildren == false)
            {
                tfSubTypes.gameObject.SetActive(false);
                resetTypePos();
                return;
            }
            // A type other than 1 or 2 leaves the grid rows as they are.
            switch (curType)
            {
                case 1:     //设置NPC
                    {
                        setNpcInfo();
                        break;
                    }
                case 2:
                    {
                        setMonsterInfo();
                        break;
                    }
            }
            // The panel is shown and the grid repositioned before resetTypePos, which counts
            // active sub-rows to size the panel.
            tfSubTypes.gameObject.SetActive(true);
            gridSubType.Reposition();
            resetTypePos();
        }

        private void onTypeChange(bool state)
        {
            // UIToggle.current is the toggle that fired the change. Its arrow turns to 90 degrees
            // when on and −90 when off.
            UIToggle tog = UIToggle.current;
            if (tog.value)
            {
                NGUITools.FindChild(tog.gameObject, "arrow").gameObject.transform.localEulerAngles = new Vector3(0, 0, 90);
            }
            else
            {
                NGUITools.FindChild(tog.gameObject, "arrow").gameObject.transform.localEulerAngles = new Vector3(0, 0, -90);
            }
        }
        #region 添加一个小缩放滚动条
        private ItemAsynCreater itemCreat;
        private bool isopenchildren;
        #endregion
        private void InitType(GameObject obj, TypeData td)
        {
            UILabel lab1 = NGUITools.FindInChild<UILabel>(obj, "name");
            lab1.text = td.name;
            UIToggle tog = obj.GetComponent<UIToggle>();
        }
        private GameObject itemKindViewsubType;

        private void resetTypeState()
        {
            // Turns off every category toggle and resets its arrow, skipping the subType entry. It
            // then calls updateSubType, which hides the panel when isopenchildren is false.
            int size = tfTypes.childCount;
            for (int i = 0; i < size; i++)
            {
                GameObject go = tfTypes.GetChild(i).gameObject;
                if (go.name == SUBTYPE_NAME)
                {
                    continue;
                }
                UIToggle tog = go.GetComponent<UIToggle>();
                tog.value = false;
                NGUITools.FindChild(tog.gameObject, "arrow").gameObject.transform.localEulerAngles = new Vector3(0, 0, -90);
            }
            updateSubType();
        }
        #endregion
        private Transform tfTypes;

        private Transform tfSubTypes;

        private UIGrid gridSubType;

        private UIArrowScrollMove ScrollArrow;

        private int curType;
        private int curSubType;

        List<SysMonsterPosVo> monsterlist;

        private float lerpy;

        /// <summary>
        /// Value used to mean that no sub type is selected.
        /// </summary>
        private byte NO_TYPE = 0;

        #region 添加npc
        private void setMonsterInfo()
        {
            // Filters the monster positions to the current map and sorts them by configured level,
            // lowest first. For example, levels 30, 10 and 20 become 10, 20, 30.
            var list = monsterlist.FindAll(m => m.map == MapParser.Instance.MapId);
            list.Sort((o1, o2) =>
            {
                SysMonsterVo mvo1 = BaseDataMgr.instance.getSysMonsterVo(o1.id);
                SysMonsterVo mvo2 = BaseDataMgr.instance.getSysMonsterVo(o2.id);
                if (mvo1.lvl < mvo2.lvl)
                {
                    return -1;
                }
                else if (mvo1.lvl == mvo2.lvl)
                {
                    return 0;
                }
                else
                {
                    return 1;
                }
            });
            // Rows and map labels are reconciled the same way as in setNpcInfo, and both use the
            // sorted list.
            int size = this.gridSubType.transform.childCount;
            int chidsize = list.Count;
            int max = Math.Max(size, chidsize);
            GameObject tempI = gridSubType.transform.GetChild(0).gameObject;
            for (int i = 0; i < max; i++)
            {
                if (i + 1 > size)
                {
                    GameObject go = NGUITools.AddChild(gridSubType.gameObject, tempI);
                    setMonsterListInfo(go, list[i]);
                }
                else if (i + 1 > chidsize)
                {
                    gridSubType.transform.GetChild(i).gameObject.SetActive(false);
                }
                else
                {
                    setMonsterListInfo(gridSubType.transform.GetChild(i).gameObject, list[i]);
                }
            }
            int chidsize1 = names.childCount;
            int max1 = Math.Max(chidsize1, chidsize);
            GameObject tempI1 = names.GetChild(0).gameObject;
            for (int i = 0; i < max1; i++)
            {
                if (i + 1 > chidsize1)
                {
                    GameObject go = NGUITools.AddChild(names.gameObject, tempI1);
                    setMonsterNameInfo(go, list[i]);
                }
                else if (i + 1 > chidsize)
                {
                    names.GetChild(i).gameObject.SetActive(false);
                }
                else
                {
                    setMonsterNameInfo(names.GetChild(i).gameObject, list[i]);
                }
            }
        }

        private void setMonsterNameInfo(GameObject go, SysMonsterPosVo mpv)
        {
            go.SetActive(true);
            // pos[0] and pos[1] are multiplied by the same factor as the digger runs to get world
            // x/z.
            Vector3 v3 = MapParser.Instance.FarLayer1.transform.InverseTransformPoint(mpv.pos[0] * 0.62225395f, 0, mpv.pos[1] * 0.62225395f);
            go.transform.localPosition = new Vector2(v3.x * this.curScaleX, v3.y * this.curScaleY);
            SysMonsterVo monsterVo = BaseDataMgr.instance.getSysMonsterVo(mpv.id);
            UILabel label = go.GetComponent<UILabel>();
            UISprite sprite = NGUITools.FindInChild<UISprite>(go, "icon");
            // The icon is hidden because monster labels never use it.
            NGUITools.SetActive(sprite, false);

            // The label shows the name on one line and the level followed by a localized suffix on
            // the next.
            label.text = monsterVo.name + "\n" + monsterVo.lvl + LanguageManager.GetWord("SubCurMapView_200");
            label.color = colorNpcName;
        }

        private void setMonsterListInfo(GameObject go, SysMonsterPosVo vo)
        {
            go.GetComponent<UIToggle>().optionCanBeNone = true;
            go.GetComponent<UIToggle>().value = false;
            SysMonsterVo monsterVo = BaseDataMgr.instance.getSysMonsterVo(vo.id);
            go.SetActive(true);
            go.name = vo.id.ToString();
            UILabel label = NGUITools.FindInChild<UILabel>(go, "name");
            label.text = "[5b3818]" + monsterVo.name + "(" + monsterVo.lvl  + LanguageManager.GetWord("SubCurMapView_300");

            go.GetComponent<UIWidgetContainer>().onClick = o =>
            {
                onMonsterClick(vo);
            };

            GameObject fly = NGUITools.FindChild(go, "fly");
            ItemSpriteExt.SetItemIcon(NGUITools.FindInChild<UISprite>(fly, "fly"), 100240);

            fly.GetComponent<UIWidgetContainer>().onClick = o =>
            {
                if (MeVo.instance.CheckTeamFollowState())
                    return;
                
                // Fly passes pos as tile coordinates without the factor, whereas a walk from
                // onMonsterClick uses the scaled world coordinates.
                Singleton<MapControl>.Instance.FlyToMap(MapParser.Instance.MapId, (ushort)vo.pos[0], (ushort)vo.pos[1]);
            };

            // The fly button is hidden only when the shown map id is 60020. Both branches set the
            // state explicitly because rows are reused.
            if (this.mapId == 60020)
            {
                fly.SetActive(false);
            }
            else
            {
                fly.SetActive(true);
            }
        }

        private void onMonsterClick(SysMonsterPosVo vo)
        {
            if (MeVo.instance.CheckTeamFollowState())
                return;

            // For example, pos [100, 200] gives world (62.2, 124.4). The indicator shows (62,
            // 124), and AutoRoad walks to the unrounded point at y = 0.
            Singleton<MainBottomView>.Instance.ShowAutoRoad(MapParser.Instance.MapId, (ushort)(vo.pos[0] * 0.62225395f), (ushort)(vo.pos[1] * 0.62225395f));
            AutoRoad.intance.moveTo(MeVo.instance.Controller, new Vector3(vo.pos[0] * 0.62225395f, 0, vo.pos[1] * 0.62225395f));
        }

        #endregion

    }
}
