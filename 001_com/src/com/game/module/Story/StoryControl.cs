using System;
using com.game.module.test;
using UnityEngine;

namespace Com.Game.Module.Story
{
    /// <summary>
    /// Starts the story a moment of the game names (a scene left, a monster born, hp changed, an
    /// area reached, a wedding). No story script ships with this client, so no story starts: each
    /// Play... answers false and the caller goes on at once, as it does when a moment has no story.
    /// </summary>
    public class StoryControl : BaseControl<StoryControl>
    {
        public void PlayStory(string name)
        {
            Debug.Log("no story script: " + name);
        }

        public bool PlayExitSceneStory(uint mapResourceId, ClosedCallback callback)
        {
            return false;
        }

        public bool PlayMonsterBornStory(int mapResourceId, int monsterId, ClosedCallback callback)
        {
            return false;
        }

        public bool PlayMonsterHpChangeStory(string monsterId, ClosedCallback callback)
        {
            return false;
        }

        public bool PlayHeroHpChangeStory(ClosedCallback callback)
        {
            return false;
        }

        public bool PlayHeroArriveStory(int mapResourceId, Vector2 position, ClosedCallback callback)
        {
            return false;
        }

        /// <summary>The wedding story: with none to play, what follows it runs now.</summary>
        public void MarryStart(Action callback)
        {
            if (callback != null)
            {
                callback();
            }
        }
    }
}
