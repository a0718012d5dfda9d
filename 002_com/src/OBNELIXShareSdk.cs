/*
 * Sends a share request to an Android Java class and turns the JSON reply string into a static
 * callback. FacebookShareResult parses the reply and calls ShareCallback only when its status
 * field equals "success".
 */
using UnityEngine;

public class OBNELIXShareSdk : MonoBehaviour
{
    #region Fields

    public static EventDelegate.Callback ShareCallback;

    #endregion

    #region FacebookSdk

    private const string SDK_JAVA_CLASS = "com.velbedor.SelrifenShareSdk";

    /// <summary>
    /// Each call opens the Java class, calls the static method named apiName with args in order,
    /// then disposes the handle.
    /// </summary>
    private static void callSdkApi(string apiName, params object[] args)
    {
        Debug.Log("Unity3D " + apiName + " calling...");

        using (AndroidJavaClass jc = new AndroidJavaClass(SDK_JAVA_CLASS))
        {
            jc.CallStatic(apiName, args);
        }
    }

    public static void FacebookShare(string title, string url, string content)
    {
        callSdkApi("FacebookShare", title, url, content);
    }

    void FacebookShareResult(string msg)
    {
        Debug.Log("fbShareresult:" + msg);
        LitJson.JsonData jsonData = LitJson.JsonMapper.ToObject(msg);
        if (jsonData != null)
        {
            if ((string)jsonData["status"] == "success")
            {
                if (ShareCallback != null) ShareCallback();
            }
        }
    }

    #endregion
}
