/*
 * Receives payment results as string-argument methods on a MonoBehaviour, logs most of them, and
 * forwards each string to a function of the Lua module LSdkCallback through Util.CallMethod. The
 * handler names must match on both sides; onPayGoogleSuc forwards to onGooglePaySuc under a
 * different name and writes no log.
 */
using UnityEngine;
using LuaFramework;

public class PayCallBack : MonoBehaviour
{
    public void OnPayCallBack(string result)
    {
        GameLogger.Log("[SdkCallback]------------OnPayCallBack=" + result);
        Util.CallMethod("LSdkCallback", "OnPayCallBack", result);
    }

    public void OnIosPayProving(string receiptData)
    {
        GameLogger.Log("[SdkCallback]------------OnIosPayProving=" + receiptData);
        Util.CallMethod("LSdkCallback", "OnIosPayProving", receiptData);
    }

    public void IsOpenAppStoreUrl(string receiptData)
    {
        GameLogger.Log("[SdkCallback]------------IsOpenAppStoreUrl=" + receiptData);
        Util.CallMethod("LSdkCallback", "IsOpenAppStoreUrl", receiptData);
    }

    public void OnGetProductsPrice(string priceData) 
    {
        GameLogger.Log("[SdkCallback]------------OnGetProductsPrice="+priceData);
        Util.CallMethod("LSdkCallback","OnGetProductsPrice", priceData);
    }

    public void onPayGoogleSuc(string result)
    {
        Util.CallMethod("LSdkCallback", "onGooglePaySuc", result);
    }
}
