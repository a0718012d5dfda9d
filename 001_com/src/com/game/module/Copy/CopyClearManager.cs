/*
 * Tracks progress toward clearing the current map and records when it is cleared. Callers feed
 * events into addCopyClearData, which counts kills and compares progress against the goal list and
 * clear type read from MapParser. When the goal is met, CopyClearedOver sets the over flag and
 * stores the map id. After that, and while NotComputeData is set, further events are ignored until
 * clearCopyClearData resets the counter and flags, so it must be called before a new map's events
 * arrive.
 */
using System.Collections.Generic;

namespace com.game.module.copy
{
    public class CopyClearManager
    {
        private static CopyClearManager _instance;
        public uint overMapId;
        private bool _hasOvered;
        private int _killedMonsters;

        /// <summary>
        /// Created lazily on first read; the setter does nothing, so the instance cannot be
        /// replaced.
        /// </summary>
        public static CopyClearManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new CopyClearManager();
                }
                return _instance;
            }
            private set
            {
            }
        }

        /// <summary>
        /// Marks the map cleared directly, without checking any goal.
        /// </summary>
        public void LuanDouMiniOver()
        {
            CopyClearedOver();
        }

        public bool IsStartOverEffect { get; set; }

        private void CopyClearedOver()
        {
            _hasOvered = true;
            overMapId = MapParser.Instance.MapId;
        }

        public bool NotComputeData { get; set; }

        public bool HasOvered
        {
            get { return _hasOvered; }
        }

        /// <summary>
        /// Resets the kill counter and both flags; overMapId and the currentValue fields in
        /// MapParser's goal list are left as they are.
        /// </summary>
        public void clearCopyClearData()
        {
            _killedMonsters = 0;
            _hasOvered = false;
            NotComputeData = false;
        }

        public void addCopyClearData(CopyClearDataType type, uint value, ulong value2 = 0UL)
        {
            if (_hasOvered || NotComputeData)
            {
                return;
            }
            // Every kill is counted here, whatever the clear type, so types 1 and 3 can compare
            // the running total below.
            if (type == CopyClearDataType.TYPE_KILL_MONSTER)
            {
                _killedMonsters++;
            }
            List<CopyClearData> clearData = MapParser.Instance.ClearData;
            switch (MapParser.Instance.ClearType)
            {
                case 1:
                case 3:
                    // This is an equality test, not a threshold: with MonsterNum 5 the fifth kill
                    // ends the map, and a MonsterNum of 0 never does.
                    if (_killedMonsters != 0 && _killedMonsters == MapParser.Instance.MonsterNum)
                    {
                        CopyClearedOver();
                    }
                    break;
                case 2:
                    if (type == CopyClearDataType.TYPE_KILL_MONSTER)
                    {
                        for (int i = 0; i < clearData.Count; i++)
                        {
                            if (clearData[i].id == value)
                            {
                                clearData[i].currentValue++;
                            }
                        }
                        // The map is done only when every goal entry has reached its num. For
                        // example, goals {id 7, num 2} and {id 9, num 1} finish on the third of
                        // the kills 7, 9, 7. An empty goal list leaves allKilled true, so the
                        // first kill ends the map.
                        bool allKilled = true;
                        for (int i = 0; i < clearData.Count; i++)
                        {
                            if (clearData[i].currentValue < clearData[i].num)
                            {
                                allKilled = false;
                                break;
                            }
                        }
                        if (allKilled)
                        {
                            CopyClearedOver();
                        }
                    }
                    break;
                case 4:
                    // Ends the map when the reported cut count equals the first goal's num.
                    if (type == CopyClearDataType.TYPE_CONTINUE_CUT && clearData.Count >= 1 && clearData[0].num == value)
                    {
                        CopyClearedOver();
                    }
                    break;
                case 5:
                    if (type == CopyClearDataType.TYPE_COLLECT_ITEM)
                    {
                        for (int i = 0; i < clearData.Count; i++)
                        {
                            if (clearData[i].id == value)
                            {
                                clearData[i].currentValue++;
                            }
                        }
                        bool allCollected = true;
                        for (int i = 0; i < clearData.Count; i++)
                        {
                            if (clearData[i].currentValue < clearData[i].num)
                            {
                                allCollected = false;
                                break;
                            }
                        }
                        if (allCollected)
                        {
                            CopyClearedOver();
                        }
                    }
                    break;
                case 6:
                    // Compares the first goal's id against value and its num against value2; both
                    // must be at least the reported values.
                    if (type == CopyClearDataType.TYPE_LIVE_TIME && clearData.Count >= 1 && clearData[0].id >= value && (ulong)clearData[0].num >= value2)
                    {
                        CopyClearedOver();
                    }
                    break;
            }
        }
    }
}
