/*
 * Checks the map data, the path finder and transfer detection on their own, without server
 * messages. The first test reads grids and transfers from the map file, and through MapParser
 * reads the map MeVo names. The second builds a small grid by hand for the Astar that AutoRoad
 * hands out. The third swaps in a recording socket and a hero of its own, then calls
 * ClickEventHandler.Update as a frame would. Afterwards it restores the shared socket, hero, map
 * id and flags.
 */
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using Assets.Scripts.com.game.utils.Tile;
using com.game;
using com.game.autoroad;
using com.game.manager;
using com.game.module.map;
using com.game.module.test;
using com.game.vo;
using com.net;
using com.net.interfaces;
using com.u3d.bases.display.character;
using com.u3d.bases.display.controler;
using UnityEngine;
using Xunit;

namespace Tests.Map
{
    /// <summary>
    /// The map file as BaseDataMgr keeps it, the path finder as AutoRoad asks it, and the transfer check
    /// ClickEventHandler.Update runs each frame.
    /// </summary>
    [Collection("Main")]
    public class MapTests
    {
        /// <summary>
        /// Records each sent stream as a byte array so a test can compare the sent bytes exactly.
        /// Every other ISocket call does nothing and reports a live connection.
        /// </summary>
        class SentSocket : ISocket
        {
            public readonly List<byte[]> sent = new List<byte[]>();
            public string ip { get; set; }
            public int port { get; set; }
            public void connect(string ip, int port) { }
            public void retryConnect() { }
            public void send(MemoryStream msdata) { sent.Add(msdata.ToArray()); }
            public void setTryableNum(int num) { }
            public int getTryableNum() { return 0; }
            public void statusListener(NetStatusCallback listener) { }
            public void msgListenner(NetMsgCallback callback) { }
            public bool connected() { return true; }
            public void close() { }
            public void Update() { }
            public float GetLastReceiveDataTime() { return 0f; }
            public void ResetLastReceiveDataTime() { }
        }

        /// <summary>
        /// CallerFilePath gives this source file's path at compile time, so the data is found
        /// beside the sources rather than beside the build output.
        /// </summary>
        static byte[] Data(string name, [CallerFilePath] string here = "")
        {
            return File.ReadAllBytes(Path.Combine(Path.GetDirectoryName(here), "../../data/StreamingAssets/Design", name));
        }

        static void LoadTablesAndMaps()
        {
            BaseDataMgr.instance.LoadData(Data("SysData.bytes"));
            BaseDataMgr.instance.LoadMapData(Data("MapData.bytes"));
        }

        [Fact]
        public void TheMapFileGivesEachMapTheTilesOfItsLinkIdAndItsTransfers()
        {
            LoadTablesAndMaps();
            MapDataVo town = BaseDataMgr.instance.GetMapDataVo(10001);
            Assert.Equal("Starting Town", town.name);
            // GetLength(0) gives the 30 rows and GetLength(1) the 40 columns.
            Assert.Equal(new[] { 30, 40 }, new[] { town.tiles.GetLength(0), town.tiles.GetLength(1) });
            // Old Harbour's grid is shared by the maps that name its link id.
            Assert.Same(BaseDataMgr.instance.GetMapDataVo(10000).tiles, BaseDataMgr.instance.GetMapDataVo(20001).tiles);
            // Starting Town names a link id of its own, so its grid is a separate array.
            Assert.NotSame(town.tiles, BaseDataMgr.instance.GetMapDataVo(10000).tiles);

            MapTransferVo transfer = town.getTransferVoById(1);
            Assert.Equal(new[] { 34, 12, 10000, 20, 20 }, new[] { transfer.tx, transfer.ty, transfer.tar_Map, transfer.tar_tx, transfer.tar_ty });
            // The transfer's world x is the centre of its tile, (34 + 0.5) times TILE_SIZE,
            // compared to three decimal places.
            Assert.Equal((34 + 0.5f) * TileConstant.TILE_SIZE, transfer.x, 3);
            Assert.Same(transfer, town.getTransPointVo());

            // As the game reads the map the player is on: the wall of row 5, the NPC elements.
            uint mapId = MeVo.instance.mapId;
            // MapParser reads the map named by MeVo's map id, which is shared state, so it is put
            // back in finally even when an assert fails.
            MeVo.instance.mapId = 10001;
            try
            {
                // The arguments are column x, then row z; row 5 at column 30 is wall and row 6 is
                // open.
                Assert.False(MapParser.Instance.isCanMoveByTile(30, 5));
                Assert.True(MapParser.Instance.isCanMoveByTile(30, 6));
                // These are the NPC elements in the order the map file lists them.
                Assert.Equal(new[] { 10101, 10102, 100006, 10103 }, MapParser.Instance.npcs.ConvertAll(n => n.id));
            }
            finally
            {
                MeVo.instance.mapId = mapId;
            }
        }

        [Fact]
        public void ThePathGoesAroundABlockedTileAndEndsAtTheTarget()
        {
            // 5 x 5 open ground, the middle tile blocked; tiles are [row z, column x].
            MapDataVo grid = new MapDataVo { tileRow = 5, tileCol = 5, tiles = new byte[5, 5] };
            // 0 marks a blocked tile and 1 an open one, so only the middle tile is closed.
            for (int z = 0; z < 5; z++)
                for (int x = 0; x < 5; x++)
                    grid.tiles[z, x] = (byte)(x == 2 && z == 2 ? 0 : 1);
            // AutoRoad hands out its own Astar, and Init points it at this grid.
            Astar astar = AutoRoad.intance.GetAstar();
            astar.Init(grid);
            float w = TileConstant.TILE_SIZE;
            // checkCanGo takes world coordinates, and the straight line along row 2 crosses the
            // blocked centre.
            Assert.False(astar.checkCanGo(0.5f * w, 2.5f * w, 4.5f * w, 2.5f * w));

            // As AutoRoad.moveTo asks it: tile units, cut 0.
            List<Vector2> path = astar.FindPath(new Vector2(0, 2), new Vector2(4, 2), 0);
            Assert.NotNull(path);
            // The last point is the target, so walking the path from the start ends there.
            Assert.Equal(new Vector2(4, 2), path[path.Count - 1]);
            Assert.DoesNotContain(new Vector2(2, 2), path);
            Vector2 from = new Vector2(0, 2);
            foreach (Vector2 to in path)
            {
                // Each step runs from tile centre to tile centre, so no step may cut across the
                // blocked tile.
                Assert.True(astar.checkCanGo((from.x + 0.5f) * w, (from.y + 0.5f) * w, (to.x + 0.5f) * w, (to.y + 0.5f) * w));
                from = to;
            }
            // A blocked target is replaced by the nearest open tile.
            Assert.NotEqual(new Vector2(2, 2), astar.FindPath(new Vector2(0, 2), new Vector2(2, 2), 0)[0]);
        }

        [Fact]
        public void StandingOnATransferAsksTheMapSwitchOnceUntilThePlayerStepsOff()
        {
            LoadTablesAndMaps();
            if (AppNet.main == null)
            {
                AppNet.main = new GameObject("Main").AddComponent<Main>();
            }
            SentSocket socket = new SentSocket();
            // The shared socket, hero and map id are saved here and restored in finally, so later
            // tests see them unchanged.
            ISocket shippedNet = AppNet.gameNet;
            AppNet.gameNet = socket;
            MeDisplay shippedMe = AppMap.Instance.me;
            uint shippedMap = MeVo.instance.mapId;
            MeDisplay me = new MeDisplay { Vo = MeVo.instance };
            // A plain BaseControler gives the hero a transform whose position Update reads.
            me.Controller = new GameObject("hero").AddComponent<BaseControler>();
            AppMap.Instance.me = me;
            MeVo.instance.mapId = 10001;
            // ClickEventHandler is found by name in the game's assembly. Update is static, so it
            // is invoked with no target.
            System.Type clicks = typeof(Main).Assembly.GetType("com.u3d.bases.display.controler.ClickEventHandler");
            MethodInfo update = clicks.GetMethod("Update");
            try
            {
                Singleton<MapControl>.Instance.ToString();
                MapTransferVo transfer = MapParser.Instance.mapDataVo.getTransferVoById(1);
                Vector3 onIt = new Vector3(transfer.x, 0f, transfer.z);
                // These are the exact bytes Update must send: map 10000 at tile 20, 20, which is
                // the transfer's target.
                byte[] ask = Proto.Module_4.write_4_1(10000, true, 20, 20, 0).ToArray();

                // At two units from the transfer point the hero is out of reach, so no switch is
                // asked.
                me.Controller.transform.position = onIt + new Vector3(2f, 0f, 0f);
                update.Invoke(null, null);
                Assert.Empty(socket.sent);

                // At half a unit the hero is within reach, so one 4_1 goes out.
                me.Controller.transform.position = onIt + new Vector3(0.5f, 0f, 0f);
                update.Invoke(null, null);
                Assert.Equal(new List<byte[]> { ask }, socket.sent);

                // The switch was refused (the map mode is free again): still on the transfer, nothing more is asked.
                MapMode.Instance.IsChangingScene = false;
                // The ask is not repeated while the hero stays on the transfer, even though the
                // map mode is free.
                update.Invoke(null, null);
                Assert.Single(socket.sent);

                // Stepping off and back on asks for the switch once more.
                me.Controller.transform.position = onIt + new Vector3(2f, 0f, 0f);
                update.Invoke(null, null);
                me.Controller.transform.position = onIt;
                update.Invoke(null, null);
                Assert.Equal(new List<byte[]> { ask, ask }, socket.sent);
            }
            finally
            {
                MapMode.Instance.IsChangingScene = false;
                // ClickEventHandler keeps HitMapPoint between calls, so it is reset here for the
                // tests that follow.
                clicks.GetProperty("HitMapPoint").SetValue(null, false);
                AppMap.Instance.me = shippedMe;
                MeVo.instance.mapId = shippedMap;
                AppNet.gameNet = shippedNet;
            }
        }
    }
}
