using System.Collections.Generic;
using com.game.sound;
using UnityEngine;

namespace Com.Game.Speech
{
    /// <summary>
    /// A voice line command of one role type: each command fills its cooldown (seconds), its
    /// probability (out of 100) and its candidate sound ids in InitData, called on creation.
    /// </summary>
    public class BaseCommand
    {
        protected float cd;
        protected int probability;
        protected List<string> soundList = new List<string>();

        public BaseCommand()
        {
            InitData();
        }

        protected virtual string roleType
        {
            get { return string.Empty; }
        }

        protected virtual void InitData()
        {
        }

        private float lastPlayTime = float.MinValue;

        // Says one of its lines when its cooldown has passed and its probability comes up.
        public void Play()
        {
            if (soundList.Count == 0 || Time.time - lastPlayTime < cd || Random.Range(0, 100) >= probability)
            {
                return;
            }
            lastPlayTime = Time.time;
            SoundMgr.Instance.PlaySpeechAudio(soundList[Random.Range(0, soundList.Count)]);
        }
    }
}
