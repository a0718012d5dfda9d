// Stand-in for the USpeak voice-chat plug-in's USpeaker: the speaker component of an object; no audio is captured or played.
using UnityEngine;

public enum SpeakerMode { Local, Remote }

public class USpeaker : MonoBehaviour
{
    public SpeakerMode SpeakerMode;

    // The USpeaker on source's object.
    public static USpeaker Get(Component source) { return source.GetComponent<USpeaker>(); }

    public void ReceiveAudio(byte[] data) { }

    public void InitializeSettings(int data) { }
}
