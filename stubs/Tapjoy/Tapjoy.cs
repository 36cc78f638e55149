// Plain stand-in for the Tapjoy Unity plugin (TapjoyUnity) as the game uses it: nothing connects and no ad is ever shown.
// The Tapjoy events never fire; TJPlacement.RequestContent answers on a later frame through OnRequestFailure(placement, "no content").
using System.Collections.Generic;
using UnityEngine;

namespace TapjoyUnity
{
    public static class Tapjoy
    {
        public delegate void OnConnectSuccessHandler();
        public delegate void OnConnectFailureHandler();
        public delegate void OnSetUserIDSuccessHandler();
        public delegate void OnSetUserIDFailureHandler(string errorMessage);
        public delegate void OnAwardCurrencyResponseHandler(string currencyName, int balance);
        public delegate void OnAwardCurrencyResponseFailureHandler(string errorMessage);
        public delegate void OnEarnedCurrencyHandler(string currencyName, int amount);
        public delegate void OnGetCurrencyBalanceResponseHandler(string currencyName, int balance);
        public delegate void OnGetCurrencyBalanceResponseFailureHandler(string errorMessage);
        public delegate void OnSpendCurrencyResponseHandler(string currencyName, int balance);
        public delegate void OnSpendCurrencyResponseFailureHandler(string errorMessage);
        public delegate void OnVideoStartHandler();
        public delegate void OnVideoErrorHandler(string errorMessage);
        public delegate void OnVideoCompleteHandler();

        public static event OnConnectSuccessHandler OnConnectSuccess;
        public static event OnConnectFailureHandler OnConnectFailure;
        public static event OnSetUserIDSuccessHandler OnSetUserIDSuccess;
        public static event OnSetUserIDFailureHandler OnSetUserIDFailure;
        public static event OnAwardCurrencyResponseHandler OnAwardCurrencyResponse;
        public static event OnAwardCurrencyResponseFailureHandler OnAwardCurrencyResponseFailure;
        public static event OnEarnedCurrencyHandler OnEarnedCurrency;
        public static event OnGetCurrencyBalanceResponseHandler OnGetCurrencyBalanceResponse;
        public static event OnGetCurrencyBalanceResponseFailureHandler OnGetCurrencyBalanceResponseFailure;
        public static event OnSpendCurrencyResponseHandler OnSpendCurrencyResponse;
        public static event OnSpendCurrencyResponseFailureHandler OnSpendCurrencyResponseFailure;
        public static event OnVideoStartHandler OnVideoStart;
        public static event OnVideoErrorHandler OnVideoError;
        public static event OnVideoCompleteHandler OnVideoComplete;
    }

    public class TJPlacement
    {
        public delegate void OnRequestSuccessHandler(TJPlacement placement);
        public delegate void OnRequestFailureHandler(TJPlacement placement, string error);
        public delegate void OnContentReadyHandler(TJPlacement placement);
        public delegate void OnContentShowHandler(TJPlacement placement);
        public delegate void OnContentDismissHandler(TJPlacement placement);
        public delegate void OnPurchaseRequestHandler(TJPlacement placement, TJActionRequest request, string productId);
        public delegate void OnRewardRequestHandler(TJPlacement placement, TJActionRequest request, string itemId, int quantity);
        public delegate void OnVideoStartHandler(TJPlacement placement);
        public delegate void OnVideoErrorHandler(TJPlacement placement, string errorMessage);
        public delegate void OnVideoCompleteHandler(TJPlacement placement);

        public static event OnRequestSuccessHandler OnRequestSuccess;
        public static event OnRequestFailureHandler OnRequestFailure;
        public static event OnContentReadyHandler OnContentReady;
        public static event OnContentShowHandler OnContentShow;
        public static event OnContentDismissHandler OnContentDismiss;
        public static event OnPurchaseRequestHandler OnPurchaseRequest;
        public static event OnRewardRequestHandler OnRewardRequest;
        public static event OnVideoStartHandler OnVideoStart;
        public static event OnVideoErrorHandler OnVideoError;
        public static event OnVideoCompleteHandler OnVideoComplete;

        private readonly string name;

        private TJPlacement(string name)
        {
            this.name = name;
        }

        public static TJPlacement CreatePlacement(string placementName)
        {
            return new TJPlacement(placementName);
        }

        public static void DismissContent()
        {
        }

        public string GetName()
        {
            return name;
        }

        /// <summary>
        /// Always false in this stub, whereas the Tapjoy plugin answers whether the placement's
        /// request has found content.
        /// </summary>
        public bool IsContentAvailable()
        {
            return false;
        }

        /// <summary>
        /// Always false here; in the plugin it turns true once fetched content is cached and can be
        /// shown, so ShowContent is never reached through a readiness check.
        /// </summary>
        public bool IsContentReady()
        {
            return false;
        }

        // No ad network answers: the request fails on the next frame, as the real SDK answers after the call returns.
        public void RequestContent()
        {
            Answerer.Queue(this);
        }

        /// <summary>
        /// Does nothing here, where the plugin displays the placement's fetched content.
        /// </summary>
        public void ShowContent()
        {
        }

        private class Answerer : MonoBehaviour
        {
            private static Answerer self;
            private readonly List<(TJPlacement placement, int frame)> waiting = new List<(TJPlacement, int)>();

            public static void Queue(TJPlacement p)
            {
                if (self == null)
                {
                    GameObject go = new GameObject("TapjoyUnity");
                    DontDestroyOnLoad(go);
                    self = go.AddComponent<Answerer>();
                }
                self.waiting.Add((p, Time.frameCount));
            }

            void Update()
            {
                List<(TJPlacement placement, int frame)> due = waiting.FindAll(w => w.frame < Time.frameCount);
                waiting.RemoveAll(w => w.frame < Time.frameCount);
                foreach (var w in due)
                {
                    if (OnRequestFailure != null)
                    {
                        // The plugin fires OnRequestSuccess for a request that goes through, then
                        // OnContentReady; neither is ever raised here.
                        OnRequestFailure(w.placement, "no content");
                    }
                }
            }
        }
    }

    public class TJActionRequest
    {
        public string requestID;
        public string token;

        /// <summary>
        /// Empty here, unlike the plugin, which reports the action request as done to the SDK. No
        /// request is ever handed out, because OnPurchaseRequest and OnRewardRequest never fire.
        /// </summary>
        public void Completed()
        {
        }

        public void Cancelled()
        {
        }
    }
}
