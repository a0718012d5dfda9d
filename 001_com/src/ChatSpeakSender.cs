/*
 * Records voice through AppNet.main and plays back voice clips in order, muting other game sound
 * while a clip plays. Stopping a recording passes the fixed Testpath to StopRecognizer.
 * USpeakOnSerializeAudio reads that same path and hands the bytes and recognized word to ChatView.
 * PlaySound either plays a clip at once or queues it, and SoundMgr calls StopPlayCallback when a
 * clip ends. StopPlayCallback then plays the next queued clip, or restores sound and resets the
 * progress tween when the queue is empty.
 */
using System;
using com.game;
using com.game.module.test;
using com.game.sound;
using Com.Game.Module.Chat;
using UnityEngine;
using XLua;

[Hotfix(HotfixFlag.Stateless)]
public class ChatSpeakSender
{
    #region 当前场景方法

    /// <summary>
    /// Created on first access of Instance and kept from then on.
    /// </summary>
    private static ChatSpeakSender _instance;

    private bool recording;
    private TweenAlpha _lastProgress;
    /// <summary>
    /// Parallel queues: entry i of cachedDatas and entry i of cachedProgresses belong to the same
    /// clip, so they are always added and removed together.
    /// </summary>
    private readonly System.Collections.Generic.List<byte[]> cachedDatas = new System.Collections.Generic.List<byte[]>();
    private readonly System.Collections.Generic.List<TweenAlpha> cachedProgresses = new System.Collections.Generic.List<TweenAlpha>();

    #region Instance

    public static ChatSpeakSender Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new ChatSpeakSender();
                }
                return _instance;
            }
        }

    #endregion

    public static string Testpath
    {
        get
        {
            return "/sdcard/myabc.pcm";
        }
    }

    /// <summary>
    /// True starts the recognizer; false stops it and passes Testpath, the same file the int
    /// overload of USpeakOnSerializeAudio reads back.
    /// </summary>
    public void DoRecording(bool value)
    {
        recording = value;
        if (recording)
        {
            AppNet.main.Recognizer();
        }
        else
        {
            AppNet.main.StopRecognizer(Testpath);
        }
    }

    public bool GetRecording()
    {
        return recording;
    }

    public void USpeakOnSerializeAudio(int dataLength, string word)
    {
        // Reads the whole file into memory, whatever dataLength says.
        var bytes = System.IO.File.ReadAllBytes(Testpath);
        USpeakOnSerializeAudio(bytes, word);
    }

    public void USpeakOnSerializeAudio(byte[] bytes, string word)
    {
        Singleton<ChatView>.Instance.SetSoundData(bytes, word);
    }

    /// <summary>
    /// With cover set, the previous clip's tween is reset to full alpha and disabled, and the new
    /// tween becomes _lastProgress. For example, clip A plays with cover, then B arrives without
    /// cover while A plays: B is queued, and when A ends StopPlayCallback replays B with cover
    /// true, which resets A's tween and starts B's.
    /// </summary>
    public void PlaySound(byte[] data, bool cover, TweenAlpha progress)
    {
        // Stays muted until StopPlayCallback finds the queue empty.
        SoundMgr.Instance.Mute = true;
        if (cover)
        {
            if (null != _lastProgress)
            {
                _lastProgress.cachedRect.alpha = 1.0f;
                _lastProgress.enabled = false;
                _lastProgress = null;
            }
            if (progress)
            {
                progress.enabled = true;
            }
            _lastProgress = progress;
        }

        if (!cover && SoundMgr.Instance.IsSoundPlaying())
        {
            cachedDatas.Add(data);
            cachedProgresses.Add(progress);
        }
        else
        {
            // A clip without cover that plays because nothing else is playing does not become
            // _lastProgress.
            SoundMgr.Instance.PlaySound(data, StopPlayCallback);
        }
    }

    public void StopPlayCallback()
    {
        if (0 < cachedDatas.Count)
        {
            // Replaying with cover true never queues again, so the head entry is read first and
            // removed after.
            PlaySound(cachedDatas[0], true, cachedProgresses[0]);
            cachedDatas.RemoveAt(0);
            cachedProgresses.RemoveAt(0);
            return;
        }
        // Reached only when nothing is queued, which ends the playback chain.
        SoundMgr.Instance.Mute = false;
        if (null != _lastProgress)
        {
            _lastProgress.cachedRect.alpha = 1.0f;
            _lastProgress.enabled = false;
            _lastProgress = null;
        }
    }
    #endregion
}
