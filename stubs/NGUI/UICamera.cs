// Stand-in for NGUI's UICamera: there is no touch input under the engine stand-in; Notify sends a UI event to an object,
// and an OnClick sent this way also goes to the global click handlers.
using System.Collections.Generic;
using UnityEngine;

public class UICamera : MonoBehaviour
{
    public enum ClickNotification { None, Always, BasedOnDelta }

    public class MouseOrTouch
    {
        public Vector2 pos;
        public ClickNotification clickNotification = ClickNotification.Always;
    }

    static readonly List<UIWidgetContainer.VoidDelegate> globalClickHandlers = new List<UIWidgetContainer.VoidDelegate>();

    public static MouseOrTouch currentTouch = new MouseOrTouch();
    public static int currentTouchID = -1;
    public static GameObject hoveredObject;
    public static bool isOverUI;
    public static RaycastHit lastHit;

    // Adds handler to (or, with add false, removes it from) the handlers every UI click goes to.
    public static void SetUIGlobalClickHandler(UIWidgetContainer.VoidDelegate handler, bool add = true)
    {
        globalClickHandlers.Remove(handler);
        if (add) globalClickHandlers.Add(handler);
    }

    public static void Notify(GameObject go, string funcName, object obj)
    {
        if (go == null || !go.activeInHierarchy) return;
        go.SendMessage(funcName, obj);
        if (funcName == "OnClick")
            foreach (UIWidgetContainer.VoidDelegate handler in globalClickHandlers.ToArray()) handler(go);
    }

    public static Camera FindCameraForLayer(int layer) { return NGUITools.FindCameraForLayer(layer); }
}
