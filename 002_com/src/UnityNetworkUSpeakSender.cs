/*
 * Connects USpeaker to Unity's legacy NetworkView RPCs. Outgoing audio and settings are broadcast
 * as RPCs, and incoming RPCs are handed back to the USpeaker on the same object.
 */
using UnityEngine;
using MoPhoGames.USpeak.Interface;

/// <summary>
/// Networking helper class that sends voice data amonst clients
/// </summary>
public class UnityNetworkUSpeakSender : MonoBehaviour, ISpeechDataHandler {
    void Start()
    {
        // Only the owning client's copy keeps its default mode; every other copy is switched to
        // Remote.
        if (!this.GetComponent<NetworkView>().isMine)
            USpeaker.Get(this).SpeakerMode = SpeakerMode.Remote;
    }

	void OnDisconnectedFromServer(NetworkDisconnection cause)
    {
        Destroy(this.gameObject);
    }

	[RPC]
	void vc(byte[] data)
	{	USpeaker.Get(this).ReceiveAudio(data);	}

    [RPC]
    void init(int data)
    {
        USpeaker.Get(this).InitializeSettings(data);
    }

    public void USpeakOnSerializeAudio(byte[] data)
    {
        GetComponent<NetworkView>().RPC("vc", RPCMode.All, data);
    }

    public void USpeakInitializeSettings(int data)
    {
        // The RPC is buffered so that clients who connect later still receive the settings.
        GetComponent<NetworkView>().RPC("init", RPCMode.AllBuffered, data);
    }
	
}
