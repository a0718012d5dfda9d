using com.game.module.test;
using Proto;

namespace com.game.module.map
{
    /// <summary>
    /// The map the player is on and the change to another one: changeScene asks the server for
    /// the switch (4_1), whose reply MapControl turns into the scene load.
    /// </summary>
    public class MapMode : BaseMode<MapMode>
    {
        // A story is playing: input and AI wait for it.
        public static bool InStory;
        public static bool DisableInput;

        // True until the first scene has been entered.
        public bool IsFirstInToScene = true;
        public bool IsChangingScene;

        // Run once, after the next scene change has finished.
        public EventDelegate.Callback changeMapFunc;

        /// <summary>
        /// Asks to go to mapId, to the point x, y (0, 0: the map's own entry point), on behalf of
        /// the server npc npcId (0: none); isTransfer is passed on to the server as it is.
        /// callback runs once the new scene is entered.
        /// </summary>
        public void changeScene(uint mapId, bool isTransfer = false, float x = 0f, float y = 0f, ulong npcId = 0, EventDelegate.Callback callback = null)
        {
            IsChangingScene = true;
            if (callback != null)
            {
                changeMapFunc = callback;
            }
            AppNet.gameNet.send(Module_4.write_4_1(mapId, isTransfer, (ushort)x, (ushort)y, npcId));
        }
    }
}
