/*
 * Decides each frame whether voice should be sent. In mode 0 the trigger key must be held down; in
 * any other mode each key press flips a stored on/off state.
 */
using UnityEngine;
using MoPhoGames.USpeak.Interface;

/// <summary>
/// Default controller for USpeaker component.
/// </summary>
[AddComponentMenu ("USpeak/Default Talk Controller")]
public class DefaultTalkController : MonoBehaviour, IUSpeakTalkController
{
    [HideInInspector]
    [SerializeField]
    public KeyCode TriggerKey;
    [HideInInspector]
    [SerializeField]
	public int ToggleMode;

	private bool val;

	public void OnInspectorGUI()
	{
	}

	public bool ShouldSend()
	{
		if(ToggleMode == 0)
		{
			val = Input.GetKey(TriggerKey);
		}
		else
		{
			if(Input.GetKeyDown(TriggerKey))
				val = !val;
		}

		return val;
	}
}
