using UnityEngine;

/// <summary>
/// Sets the alpha on the specified widget.
/// </summary>

[ExecuteInEditMode]
public class AnimatedAlpha : MonoBehaviour
{
	UIWidget mWidget;
	UIPanel mPanel;
	
	[Range(0f, 1f)]
	public float alpha = 1f;

	void OnEnable ()
	{
		mWidget = GetComponent<UIWidget>();
		mPanel = GetComponent<UIPanel>();
		// Applied at once so the alpha shows before the first Update, including in edit mode.
		Update();
	}

	void Update ()
	{
		if (mWidget != null)
		{
			mWidget.alpha = alpha;
		} if (mPanel != null){
			mPanel.alpha = alpha;
		}
	}
}
