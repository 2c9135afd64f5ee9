// Stands in for the Tapjoy SDK (TapjoyUnity): it connects at start, content is ready on request and each placement's content completes at once; rewarded placements credit currency.
using System.Collections.Generic;
using UnityEngine;

namespace TapjoyUnity
{
    public static class Tapjoy
    {
        public delegate void OnConnectSuccessHandler();
        public delegate void OnEarnedCurrencyHandler(string currencyName, int amount);

        /// <summary>The virtual currency's name on the Tapjoy dashboard.</summary>
        internal const string CURRENCY_NAME = "Coins";

        private static readonly object gate = new object();
        private static int unreportedEarnings;

        public static event OnConnectSuccessHandler OnConnectSuccess;
        public static event OnEarnedCurrencyHandler OnEarnedCurrency;

        private static bool connected;

        /// <summary>The SDK connects on its own at start; its success arrives on the frame loop.</summary>
        static Tapjoy()
        {
            StandInPlayer.Post(() =>
            {
                connected = true;
                Debug.Log("Tapjoy: connected");
                OnConnectSuccess?.Invoke();
            });
        }

        /// <summary>Asks for the balance; currency earned since the last ask is reported by OnEarnedCurrency.</summary>
        public static void GetCurrencyBalance()
        {
            int earned;
            lock (gate)
            {
                earned = unreportedEarnings;
                unreportedEarnings = 0;
            }
            if (earned > 0) StandInPlayer.Post(() => OnEarnedCurrency?.Invoke(CURRENCY_NAME, earned));
        }

        public static void TrackPurchase(string productId, string currencyCode, double productPrice, string campaignId)
        {
            Debug.Log("Tapjoy: purchase tracked " + productId + " " + productPrice + " " + currencyCode);
        }

        internal static void credit(int amount)
        {
            lock (gate) unreportedEarnings += amount;
        }
    }

    public class TJPlacement
    {
        public delegate void OnContentReadyHandler(TJPlacement placement);
        public delegate void OnPurchaseRequestHandler(TJPlacement placement, TJActionRequest request, string productId);
        public delegate void OnRewardRequestHandler(TJPlacement placement, TJActionRequest request, string itemId, int quantity);

        /// <summary>
        /// Placements set up on the Tapjoy dashboard to pay currency when their content completes,
        /// and how much (env var STANDIN_TAPJOY_REWARD, default 50).
        /// </summary>
        private static readonly HashSet<string> REWARDED_PLACEMENTS = new HashSet<string> { "VideoAdClicked", "OFFERWALL" };

        public static event OnContentReadyHandler OnContentReady;
        public static event OnPurchaseRequestHandler OnPurchaseRequest;
        public static event OnRewardRequestHandler OnRewardRequest;

        private readonly string placementName;
        private bool contentReady;

        private TJPlacement(string placementName)
        {
            this.placementName = placementName;
        }

        public static TJPlacement CreatePlacement(string placementName)
        {
            return new TJPlacement(placementName);
        }

        /// <summary>Content is available at once; OnContentReady follows on the frame loop.</summary>
        public void RequestContent()
        {
            contentReady = true;
            StandInPlayer.Post(() => OnContentReady?.Invoke(this));
        }

        public bool IsContentReady()
        {
            return contentReady;
        }

        /// <summary>Shows ready content, which completes at once; a rewarded placement credits its currency.</summary>
        public void ShowContent()
        {
            if (!contentReady)
            {
                Debug.Log("Tapjoy: no content ready for " + placementName);
                return;
            }
            contentReady = false;
            Debug.Log("Tapjoy: content shown for " + placementName);
            if (REWARDED_PLACEMENTS.Contains(placementName)) Tapjoy.credit(reward());
        }

        private static int reward()
        {
            int amount;
            string text = System.Environment.GetEnvironmentVariable("STANDIN_TAPJOY_REWARD");
            if (!string.IsNullOrEmpty(text) && int.TryParse(text, out amount) && amount >= 0) return amount;
            return 50;
        }
    }

    public class TJActionRequest
    {
        public void Completed()
        {
        }
    }
}
