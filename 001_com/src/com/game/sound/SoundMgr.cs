using System.Collections.Generic;
using com.game.manager;
using UnityEngine;

namespace com.game.sound
{
    /// <summary>
    /// Plays the game's sounds by id: the clip is loaded from its bundle (Sound/UI/id.assetbundle
    /// and the like) and kept as playing until stopped; Mute and the two volumes are the player's
    /// settings. The host has no audio device, so nothing is heard.
    /// </summary>
    public class SoundMgr
    {
        public static readonly SoundMgr Instance = new SoundMgr();

        public bool Mute;
        public float SceneVolumn = 1f;
        public float EffectVolumn = 1f;
        public string lastSkillSoundId;

        private readonly Dictionary<string, AudioSetting> playing = new Dictionary<string, AudioSetting>();

        public string GetUISoundAssetPath(string id)
        {
            return "Sound/UI/" + id + ".assetbundle";
        }

        private void Play(string folder, string id, bool loop, float delay, float volumn)
        {
            if (this.Mute)
            {
                return;
            }
            AudioSetting setting = new AudioSetting { SoundId = id, Loop = loop, Delay = delay, Volumn = volumn, IsLoading = true, filename = "Sound/" + folder + "/" + id + ".assetbundle" };
            this.playing[id] = setting;
            AssetManager.Instance.LoadAsset<AudioClip>(setting.filename, delegate (AudioClip clip)
            {
                setting.IsLoading = false;
                if (clip == null || !loop)
                {
                    this.playing.Remove(id);
                }
            });
        }

        public void PlayUIAudio(string id, float delay = 0f, bool loop = false)
        {
            this.Play("UI", id, loop, delay, this.EffectVolumn);
        }

        public void PlaySceneAudio(string id, bool loop = true)
        {
            this.Play("Scene", id, loop, 0f, this.SceneVolumn);
        }

        public void PlaySkillAudio(string id, float delay, float volumn, bool loop)
        {
            this.lastSkillSoundId = id;
            this.Play("Skill", id, loop, delay, volumn * this.EffectVolumn);
        }

        public void PlaySpeechAudio(string id, System.Action callback = null, float delay = 0f)
        {
            this.Play("Speech", id, false, delay, this.EffectVolumn);
        }

        /// <summary>A voice message: with no audio device it ends at once.</summary>
        public void PlaySound(byte[] data, System.Action onEnd)
        {
            if (onEnd != null)
            {
                onEnd();
            }
        }

        public void Stop(string id, bool fade = false)
        {
            this.playing.Remove(id);
        }

        public void StopAll()
        {
            this.playing.Clear();
        }

        public bool IsSoundPlaying()
        {
            return this.playing.Count > 0;
        }
    }
}
