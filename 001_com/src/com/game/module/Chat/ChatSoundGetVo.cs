/*
 * Groups a sound key with a cover flag, progress tween and button.
 */
using System;

namespace Com.Game.Module.Chat
{
    public class ChatSoundGetVo
    {
        public string key;
        public Boolean playCover = true;
        public TweenAlpha progress;
        public Button btnSound;
    }
}
