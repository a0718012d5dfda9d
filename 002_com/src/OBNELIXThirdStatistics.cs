/*
 * Forwards game analytics calls to static methods of an Android Java class, one Java method per C#
 * method with the same name. These calls cover account and player profile, charges, virtual
 * currency, items, missions and custom events. Each wrapper passes its arguments unchanged and in
 * order through callSdkApi, which logs the call, opens the Java class, calls the method and
 * disposes the handle. No state is kept on the C# side, so any ordering rule belongs to the Java
 * methods.
 */
using System;
using UnityEngine;

public class OBNELIXThirdStatistics : MonoBehaviour
{
    #region TDGA SDK

    private const string SDK_JAVA_CLASS = "com.velbedor.PlatformInterface";

    /// <summary>
    /// The Java signature is built from the runtime argument types, so C# int and Double reach Java
    /// as int and double. Changing a parameter type here changes which Java method is looked up.
    /// </summary>
    private static void callSdkApi(string apiName, params object[] args)
    {
        Debug.Log("Unity3D " + apiName + " calling...");

        using (AndroidJavaClass jc = new AndroidJavaClass(SDK_JAVA_CLASS))
        {
            jc.CallStatic(apiName, args);
        }
    }

    public static void tdgaSetAccount(string accountId)
    {
        callSdkApi("tdgaSetAccount",accountId);
    }

    public static void tdgaSetAccountType(int accountType)
    {
        callSdkApi("tdgaSetAccountType",accountType);
    }

    public static void tdgaSetAccountName(string name)
    {
        callSdkApi("tdgaSetAccountName",name);
    }

    public static void tdgaSetLevel(int level)
    {
        callSdkApi("tdgaSetLevel",level);
    }

    public static void tdgaSetGender(int gender)
    {
        callSdkApi("tdgaSetGender",gender);
    }

    public static void tdgaSetAge(int age)
    {
        callSdkApi("tdgaSetAge",age);
    }

    public static void tdgaSetGameServer(string gameServer)
    {
        callSdkApi("tdgaSetGameServer",gameServer);
    }

    /// <summary>
    /// Both amounts go as doubles, between the strings in this exact order, so the Java method must
    /// take (String, String, double, String, double, String).
    /// </summary>
    public static void tdgaOnChargeRequest(string orderId, string iapId, Double currencyAmount, string currencyType, Double virtualCurrencyAmount, string paymentType)
    {
        callSdkApi("tdgaOnChargeRequest",orderId,iapId,currencyAmount,currencyType,virtualCurrencyAmount,paymentType);
    }

    public static void tdgaOnChargeSuccess(string orderId)
    {
        callSdkApi("tdgaOnChargeSuccess",orderId);
    }

    public static void tdgaOnReward(Double virtualCurrencyAmount, string reason)
    {
        callSdkApi("tdgaOnReward",virtualCurrencyAmount,reason);
    }

    public static void tdgaOnPurchase(string item, int itemNumber, Double priceInVirtualCurrency)
    {
        callSdkApi("tdgaOnPurchase",item,itemNumber,priceInVirtualCurrency);
    }

    public static void tdgaOnUse(string item, int itemNumber)
    {
        callSdkApi("tdgaOnUse",item,itemNumber);
    }

    public static void tdgaOnBegin(string missionId)
    {
        callSdkApi("tdgaOnBegin",missionId);
    }

    public static void tdgaOnCompleted(string missionId)
    {
        callSdkApi("tdgaOnCompleted",missionId);
    }

    public static void tdgaOnFailed(string missionId, string cause)
    {
        callSdkApi("tdgaOnFailed",missionId,cause);
    }

    /// <summary>
    /// jsonEventData is passed as a raw string; nothing here checks that it is valid JSON.
    /// </summary>
    public static void tdgaOnEvent(string eventId, string jsonEventData)
    {
        callSdkApi("tdgaOnEvent",eventId,jsonEventData);
    }

    #endregion
}
