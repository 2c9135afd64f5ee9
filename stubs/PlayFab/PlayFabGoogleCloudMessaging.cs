// Stands in for the PlayFab SDK's Android push plug-in (PlayFabGoogleCloudMessaging, PlayFabAndroidPlugin): this machine has no push service, so no registration ever happens.
namespace PlayFab
{
    public static class PlayFabGoogleCloudMessaging
    {
        public delegate void GCMRegistrationReady(bool status);
        public delegate void GCMRegistrationComplete(string id, string error);

        public static event GCMRegistrationReady _RegistrationReadyCallback;
        public static event GCMRegistrationComplete _RegistrationCallback;

        /// <summary>No push service here, so there is no token.</summary>
        public static string GetToken()
        {
            return null;
        }
    }

    public static class PlayFabAndroidPlugin
    {
        /// <summary>Outside Android the plug-in does nothing, as on any other platform.</summary>
        public static void Init(string senderId)
        {
        }
    }
}
