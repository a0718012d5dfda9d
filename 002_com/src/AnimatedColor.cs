using UnityEngine;

/// <summary>
/// Sets the color on the specified widget.
/// </summary>

[ExecuteInEditMode]
[RequireComponent(typeof(UIWidget))]
public class AnimatedColor : MonoBehaviour
{
	UIWidget mWidget;
	public Color color = Color.white;

	void OnEnable ()
	{
		mWidget = GetComponent<UIWidget>();
		// Applied at once instead of waiting for the next Update.
		Update();
	}

	void Update () { mWidget.color = color; }
}
