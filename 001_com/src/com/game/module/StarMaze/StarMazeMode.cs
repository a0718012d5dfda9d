/*
 * Holds the client state of the star maze activity: the exchange goods list, pass and enter flags,
 * a position byte and the id of the last maze map. StarMaze() subscribes a handler to MapMode.
 * When a map finishes loading, that handler shows a floating message built from the new map's name
 * and then unsubscribes itself. The wording of the message depends on whether the player went
 * deeper than the recorded maze map, stayed level or went back, or left the maze. Setting ShowTips
 * forwards the new value to ExperienceMode as the state of activity button 158. OnUpdateMazeInfo
 * passes a server message on to listeners under MazeInfoListUpdate.
 */
using com.game.module.map;
using com.game.module.test;
using PCustomDataType;
using Proto;
using System.Collections.Generic;
using System.Diagnostics;

/// <summary>
/// 星星迷宫 活动
/// </summary>
namespace com.game.module.StarMaze
{
    public class StarMazeMode : BaseMode<StarMazeMode>
    {
        /// <summary>
        /// Codes sent to dataUpdated listeners; StarExchangeView reacts to 1001.
        /// </summary>
        public const int ExchangeGoodsListUpdate = 1001;
        public const int MazeInfoListUpdate = 1002;
        /// <summary>
        /// Both words are looked up once, when the class is initialized, not on every map change.
        /// </summary>
        private static string string1 = LanguageManager.GetWord("StarMazeMode_100");
        private static string string2 = LanguageManager.GetWord("StarMazeMode_200");

        //奖励物品列表
        public List<PKeyValue> exchangeGoodsList;

        public bool TodayPass;

        public bool CanEnter;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private byte _pos;

        //代表上一个所在星星迷宫地图id
        public int lastStarMazeMapID;



        public StarMazeMode()
        {
            // Created empty, so the exchange view can iterate it before the server has sent any
            // data.
            exchangeGoodsList = new System.Collections.Generic.List<PKeyValue>();
        }

        public override bool ShowTips
        {
            get { return base.ShowTips; }
            set
            {
                // Each set raises the button update, even when the value is unchanged.
                base.ShowTips = value;
                UpdateActBtnState();
            }
        }

        public byte Pos
        {
            set { _pos = value; }
            get { return _pos; }
        }

        /// <summary>
        /// Each call adds one subscription, which lasts until the next load-complete code reaches
        /// OnChangeMap.
        /// </summary>
        public void StarMaze()
        {
            Singleton<MapMode>.Instance.dataUpdated += OnChangeMap;
        }

        public void OnChangeMap(object sender, int code)
        {
            if (code == 40010)  /** 地图加载完成*/
            {
                if (MapParser.Instance.IsStarMaze)         //进星星迷宫   避免一次跳两层可能导致飘字出异常
                {
                    // A zero id means the player entered from outside the maze, so the first maze
                    // map only records its id and shows no message.
                    if (lastStarMazeMapID > 0)
                    {
                        // Example: last id 3 and new id 5 shows string2; last id 5 and new id 5 or
                        // 3 shows string1.
                        if (lastStarMazeMapID >= MapParser.Instance.MapVo.id)
                        {
                            com.game.Public.Message.MessageManager.Show(string1 + MapParser.Instance.MapVo.name, com.game.Public.Message.MessageManager.ShowType.NORMAL);
                        }
                        else
                        {
                            com.game.Public.Message.MessageManager.Show(string2 + MapParser.Instance.MapVo.name, com.game.Public.Message.MessageManager.ShowType.NORMAL);
                        }
                    }
                    lastStarMazeMapID = MapParser.Instance.MapVo.id;
                }
                else
                {
                    // Loading a map outside the maze shows string1 and resets the id, so the next
                    // maze entry counts as a fresh entry.
                    com.game.Public.Message.MessageManager.Show(string1 + MapParser.Instance.MapVo.name, com.game.Public.Message.MessageManager.ShowType.NORMAL);
                    lastStarMazeMapID = 0;
                }
                // Codes other than 40010 leave the handler subscribed.
                Singleton<MapMode>.Instance.dataUpdated -= OnChangeMap;
            }
        }

        public void OnUpdateMazeInfo(StarMazeActivityInfoMsg_74_8 msg)
        {
            DataUpdateWithParam(MazeInfoListUpdate, msg);
        }

        private void UpdateActBtnState()
        {
            // The value 158 is passed as it stands, together with the current ShowTips flag.
            Singleton<com.game.module.Experience.ExperienceMode>.Instance.DataUpdateWithParam(1, new com.game.module.Experience.ExperienceActBtnUpdateEvent(158, ShowTips));
        }

    }
}
