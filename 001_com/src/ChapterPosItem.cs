/*
 * Each frame, toggles the display's root object by this transform's horizontal position in the
 * viewport of the UI camera taken at Start.
 */
using UnityEngine;
using XLua;
using com.game;
using com.game.module.map;
using com.game.module.test;
using com.u3d.bases.display;

[Hotfix(HotfixFlag.Stateless)]
public class ChapterPosItem : MonoBehaviour
{
    public BaseDisplay display;
    private Camera uiCamera;

    public float X1 = 0.2f;
    public float X2 = 0.9f;
    // Use this for initialization
    void Start()
    {
        uiCamera = Singleton<MapControl>.Instance.MyCamera.UiCamera;
    }

    // Update is called once per frame
    void Update()
    {
        if (uiCamera == null)
        {
            return;
        }

        Vector3 pos = uiCamera.WorldToViewportPoint(transform.position);
        float x = Mathf.Abs(pos.x);
        if (display != null && display.GoBase != null)
        {
            // Visible only strictly between X1 and X2: with the defaults, a viewport x of 0.5
            // shows it and 0.95 hides it.
            display.GoBase.SetActive(x > X1 && x < X2);
        }
    }

}
