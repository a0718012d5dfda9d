/*
 * Periodically scatters traps at random background-element positions on the current map. start
 * reads the spawn settings from the map's memo numbers and caches the candidate positions. execute
 * must be called repeatedly while running; it spawns a batch once the interval has passed, keeping
 * the live trap count within MAX_TRAP_NUM. Occupied positions are tracked by an x_y key so
 * GetRandomPos avoids them, and ClearState frees a position again.
 */
using System.Collections.Generic;
using Assets.Scripts.com.game.utils.Tile;
using com.game;
using com.game.data;
using com.game.manager;
using com.game.utils;
using com.game.vo;
using com.u3d.bases.display.character;
using UnityEngine;

namespace Com.Game.Module.Copy
{
    public class TrapSpawnMgr
    {
        /// <summary>
        /// Shared single instance whose state carries across maps until start or stop is called.
        /// </summary>
        public static TrapSpawnMgr instance = new TrapSpawnMgr();

        private bool _isRuning;

        private float _beginTime;

        private float _nextSpawnTime;

        public const int MAX_TRAP_NUM = 15;

        private int _randomMaxNum;

        private float _spawnInternal;

        private int[] _TrapIds;

        private int[] _TrapWeights;

        private float[] _trapPosX;

        private float[] _trapPosY;

        /// <summary>
        /// Keys are the x and z coordinates joined by "_". ClearState must build them from the same
        /// float values to free a spot.
        /// </summary>
        private Dictionary<string, bool> _spwanStates = new Dictionary<string, bool>();

        public void stop()
        {
            _isRuning = false;
        }

        public void start()
        {
            SysMapVo mapVo = MapParser.Instance.MapVo;
            int[] arrayStringToInt = StringUtils.GetArrayStringToInt(mapVo.memo);
            // Needs at least a batch size, an interval in milliseconds and one id-weight pair. A
            // second start while already running is ignored.
            if (_isRuning || arrayStringToInt.Length < 4)
            {
                return;
            }
            _isRuning = true;
            _beginTime = Time.time;
            _randomMaxNum = arrayStringToInt[0];
            _spawnInternal = (float)arrayStringToInt[1] / 1000f;
            // The remaining numbers are id-weight pairs. For example, 3, 5000, 101, 70, 102, 30
            // gives batches of up to 3 every 5 seconds, choosing trap 101 at weight 70 and trap
            // 102 at weight 30. The integer division drops an odd trailing number.
            int num = (arrayStringToInt.Length - 2) / 2;
            _TrapIds = new int[num];
            _TrapWeights = new int[num];
            for (int i = 0; i < num; i++)
            {
                _TrapIds[i] = arrayStringToInt[i * 2 + 2];
                _TrapWeights[i] = arrayStringToInt[i * 2 + 3];
            }
            _trapPosX = null;
            _trapPosY = null;
            List<MapElementVo> mapBackGroundVos = MapParser.Instance.mapDataVo.getMapBackGroundVos();
            if (mapBackGroundVos != null)
            {
                _trapPosX = new float[mapBackGroundVos.Count];
                _trapPosY = new float[mapBackGroundVos.Count];
                for (int j = 0; j < mapBackGroundVos.Count; j++)
                {
                    MapElementVo mapElementVo = mapBackGroundVos[j];
                    _trapPosX[j] = mapElementVo.x;
                    // The element's z becomes the trap's Y coordinate.
                    _trapPosY[j] = mapElementVo.z;
                }
            }
            _spwanStates.Clear();
        }

        public void execute()
        {
            if (_trapPosX == null)
            {
                return;
            }
            // _nextSpawnTime starts at zero, so the first call after the first start spawns at
            // once.
            if (!_isRuning || !(Time.time >= _nextSpawnTime))
            {
                return;
            }
            SysMapVo mapVo = BaseDataMgr.instance.GetMapVo(MeVo.instance.mapId);
            // No traps spawn on these map types and modes.
            if (mapVo.type == 1 || mapVo.type == 4 || MapParser.Instance.IsLuanDou || MapParser.Instance.IsKingWarFinals || MapParser.Instance.IsGuildPreBattleMap || (mapVo.type == 5 && mapVo.subtype == 9))
            {
                return;
            }
            int count = AppMap.Instance.trapList.Count;
            if (count >= 15)
            {
                return;
            }
            int num = _randomMaxNum;
            for (int i = 1; i <= num; i++)
            {
                // Stops the batch at the cap. For example, with 13 live traps and a batch of 3,
                // traps 1 and 2 spawn and the third is skipped.
                if (count + i > 15)
                {
                    break;
                }
                int num2 = MathUtils.RandomByWeights(_TrapWeights);
                int randomPos = GetRandomPos();
                // Each trap in a batch appears 0.1 seconds after the previous one.
                TrapVo trapVo = new TrapVo
                {
                    Id = (uint)_TrapIds[num2],
                    X = _trapPosX[randomPos],
                    Y = _trapPosY[randomPos],
                    TrapId = (uint)_TrapIds[num2],
                    delay = 0.1f * (float)(i - 1)
                };
                DisplayCreater.CreateTrap(trapVo);
                // Marks the spot as taken. GetRandomPos only returns keys that are not marked, so
                // this Add does not repeat a key.
                _spwanStates.Add(_trapPosX[randomPos] + "_" + _trapPosY[randomPos], value: true);
            }
            _nextSpawnTime = Time.time + _spawnInternal;
        }

        private int GetRandomPos()
        {
            // Keeps drawing random indices until it finds a position whose key is not marked as
            // occupied.
            int num = MathUtils.Random(0, _trapPosX.Length);
            string text = _trapPosX[num] + "_" + _trapPosY[num];
            while (_spwanStates.ContainsKey(text) && _spwanStates[text])
            {
                num = MathUtils.Random(0, _trapPosX.Length);
                text = _trapPosX[num] + "_" + _trapPosY[num];
            }
            return num;
        }

        /// <summary>
        /// Frees a position so later batches may reuse it. The x and y passed in must be the values
        /// stored at spawn.
        /// </summary>
        public void ClearState(float x, float y)
        {
            _spwanStates.Remove(x + "_" + y);
        }
    }
}
