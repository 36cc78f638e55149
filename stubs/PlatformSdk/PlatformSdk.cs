// Plain stand-in for the platform's sign-in and billing SDK that SdkWrapper reaches (the real game talks to a native
// Android/iOS SDK, which is not present): every sign-in fails and every payment stays unpaid. Like the native SDK it
// answers with a message to a named GameObject: sign-in to the object and method given to setLoginListener, payments
// to the object that carries the game's PayCallBack component. Only a test may make an answer succeed, through Success.
using System;
using UnityEngine;

public static class PlatformSdk
{
    public const string PayObject = "PayCallBack";

    // For tests: given a call's name and arguments, the data of a successful answer; null (the default) means it fails.
    public static Func<string, object[], string> Success;

    private static string loginObject;
    private static string loginMethod;

    // Takes one SDK call by name; calls that only hand data over to the SDK have no answer.
    public static void Call(string method, params object[] args)
    {
        switch (method)
        {
            case "setLoginListener":
                loginObject = (string)args[0];
                loginMethod = (string)args[1];
                break;
            case "login":
                Answer(loginObject, loginMethod, Result(method, args) ?? "fail");
                break;
            case "pay":
            case "payXYIOS":
            case "IosPay":
            case "googlePay":
            case "googleSubscription":
                string data = Result(method, args);
                string answer = data == null ? "OnPayCallBack" : method.StartsWith("google") ? "onPayGoogleSuc"
                    : method == "IosPay" ? "OnIosPayProving" : "OnPayCallBack";
                Answer(PayObject, answer, data ?? "fail");
                break;
        }
    }

    private static string Result(string method, object[] args)
    {
        return Success == null ? null : Success(method, args);
    }

    private static void Answer(string objectName, string method, string data)
    {
        GameObject target = objectName == null || method == null ? null : GameObject.Find(objectName);
        if (target != null)
        {
            target.SendMessage(method, data, SendMessageOptions.DontRequireReceiver);
        }
    }
}
