// Plain stand-in for the platform's sign-in and billing SDK that SdkWrapper reaches (the real game talks to a native
// Android/iOS SDK, which is not present): every sign-in fails and every payment stays unpaid. Like the native SDK it
// answers with a message to a named GameObject at the start of the next frame (as UnitySendMessage arrives after the
// call returns): sign-in to the object and method given to setLoginListener (before any is set, to PayCallBack's
// OnPayCallBack), payments to the object that carries the game's PayCallBack component. Only a test may make an
// answer succeed, through Success. EngineLoop.Reset drops unanswered calls, the listener and Success.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class PlatformSdk
{
    public const string PayObject = "PayCallBack";

    // For tests: given a call's name and arguments, the data of a successful answer; null (the default) means it fails.
    public static Func<string, object[], string> Success;

    private static string loginObject;
    private static string loginMethod;
    private static readonly List<Action> answers = new List<Action>();

    static PlatformSdk()
    {
        EngineLoop.BeforeFrame += () =>
        {
            Action[] due = answers.ToArray();
            answers.Clear();
            foreach (Action a in due)
            {
                a();
            }
        };
        EngineLoop.OnReset += () =>
        {
            answers.Clear();
            Success = null;
            loginObject = null;
            loginMethod = null;
        };
    }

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
                Answer(loginObject ?? PayObject, loginMethod ?? "OnPayCallBack", Result(method, args) ?? "fail");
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
        answers.Add(() =>
        {
            GameObject target = GameObject.Find(objectName);
            if (target != null)
            {
                target.SendMessage(method, data, SendMessageOptions.DontRequireReceiver);
            }
        });
    }
}
