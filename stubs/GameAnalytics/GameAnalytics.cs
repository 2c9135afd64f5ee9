// Stands in for the GameAnalytics SDK (GameAnalyticsSDK): each event is printed as a log line.
namespace GameAnalyticsSDK
{
    public enum GAProgressionStatus
    {
        Undefined,
        Start,
        Complete,
        Fail,
    }

    public enum GAResourceFlowType
    {
        Undefined,
        Source,
        Sink,
    }

    public static class GameAnalytics
    {
        public static void NewProgressionEvent(GAProgressionStatus progressionStatus, string progression01, string progression02, int score)
        {
            log("progression " + progressionStatus + ":" + progression01 + ":" + progression02 + " score " + score);
        }

        public static void NewProgressionEvent(GAProgressionStatus progressionStatus, string progression01, string progression02, string progression03, int score)
        {
            log("progression " + progressionStatus + ":" + progression01 + ":" + progression02 + ":" + progression03 + " score " + score);
        }

        public static void NewDesignEvent(string eventName)
        {
            log("design " + eventName);
        }

        public static void NewDesignEvent(string eventName, float eventValue)
        {
            log("design " + eventName + " value " + eventValue.ToString(System.Globalization.CultureInfo.InvariantCulture));
        }

        public static void NewResourceEvent(GAResourceFlowType flowType, string currency, float amount, string itemType, string itemId)
        {
            log("resource " + flowType + " " + amount.ToString(System.Globalization.CultureInfo.InvariantCulture) + " " + currency + " " + itemType + ":" + itemId);
        }

        public static void NewBusinessEventGooglePlay(string currency, int amount, string itemType, string itemId, string cartType)
        {
            log("business " + amount + " " + currency + " " + itemType + ":" + itemId + " cart " + cartType);
        }

        private static void log(string line)
        {
            // Nothing is checked here: the SDK validates event ids and values and drops invalid
            // events, while this stub logs every call just as it is given.
            UnityEngine.Debug.Log("GameAnalytics: " + line);
        }
    }
}
