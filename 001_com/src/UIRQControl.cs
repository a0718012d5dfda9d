/*
 * Each frame, sets the render queue on the materials of every renderer under this object. It uses
 * SpecifiedRQ when that is positive, and otherwise one above the draw call of the nearest parent
 * UIWidget, so those renderers draw just after it.
 */
using UnityEngine;
using XLua;

[Hotfix(HotfixFlag.Stateless)]
class UIRQControl : MonoBehaviour
{
    public int CurRQ = 0;
    public UIWidget bg;
    public int SpecifiedRQ = 0;
    void Update()
    {
        if (SpecifiedRQ > 0)
        {
            setRQ(SpecifiedRQ);
        }
        else
        {
            if (bg == null)
            {
                bg = GetComponentInParent<UIWidget>();

            }
            if (bg == null || bg.drawCall == null)
            {
                return;
            }

            setRQ(bg.drawCall.renderQueue + 1);
        }
    }

    private void setRQ(int renderQueue)
    {
        // Skipping an unchanged value avoids reassigning materials every frame.
        if (renderQueue == CurRQ)
        {
            return;
        }
        var meshs = gameObject.GetComponentsInChildren<Renderer>();
        foreach (var m in meshs)
        {
            m.material.renderQueue = renderQueue;
            CurRQ = renderQueue;
        }
    }
}
