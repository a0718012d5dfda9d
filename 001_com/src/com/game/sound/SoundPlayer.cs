using UnityEngine;

namespace com.game.sound
{
    /// <summary>The scene's one audio listener, made on first use.</summary>
    public class SoundPlayer
    {
        private static AudioListener listener;

        public static AudioListener GetAudioListener()
        {
            if (listener == null)
            {
                listener = new GameObject("AudioListener").AddComponent<AudioListener>();
            }
            return listener;
        }
    }
}
