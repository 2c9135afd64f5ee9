// Stands in for the PlayFab SDK's client API (PlayFab.PlayFabClientAPI): each call goes to the stand-in server on 127.0.0.1 and its callback runs on the game's frame loop.
using System;
using System.IO;
using System.Net.Sockets;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PlayFab.ClientModels;
using UnityEngine;

namespace PlayFab
{
    public static class PlayFabClientAPI
    {
        private const int TIMEOUT_MS = 10000;

        private static string sessionTicket;

        public static bool IsClientLoggedIn()
        {
            return !string.IsNullOrEmpty(sessionTicket);
        }

        /// <summary>
        /// customData is ignored in this stub, unlike the SDK, which hands it back to the callbacks
        /// on the result or error; the same holds for every call here.
        /// </summary>
        public static void LoginWithEmailAddress(LoginWithEmailAddressRequest request, Action<LoginResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null)
        {
            call<LoginResult>("LoginWithEmailAddress", request, false, res => sessionTicket = res.SessionTicket, resultCallback, errorCallback);
        }

        public static void RegisterPlayFabUser(RegisterPlayFabUserRequest request, Action<RegisterPlayFabUserResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null)
        {
            call<RegisterPlayFabUserResult>("RegisterPlayFabUser", request, false, res => sessionTicket = res.SessionTicket, resultCallback, errorCallback);
        }

        public static void LoginWithFacebook(LoginWithFacebookRequest request, Action<LoginResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null)
        {
            call<LoginResult>("LoginWithFacebook", request, false, res => sessionTicket = res.SessionTicket, resultCallback, errorCallback);
        }

        public static void LinkFacebookAccount(LinkFacebookAccountRequest request, Action<LinkFacebookAccountResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null)
        {
            call("LinkFacebookAccount", request, true, null, resultCallback, errorCallback);
        }

        public static void GetAccountInfo(GetAccountInfoRequest request, Action<GetAccountInfoResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null)
        {
            call("GetAccountInfo", request, true, null, resultCallback, errorCallback);
        }

        public static void GetPhotonAuthenticationToken(GetPhotonAuthenticationTokenRequest request, Action<GetPhotonAuthenticationTokenResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null)
        {
            call("GetPhotonAuthenticationToken", request, true, null, resultCallback, errorCallback);
        }

        public static void UpdateUserTitleDisplayName(UpdateUserTitleDisplayNameRequest request, Action<UpdateUserTitleDisplayNameResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null)
        {
            call("UpdateUserTitleDisplayName", request, true, null, resultCallback, errorCallback);
        }

        public static void GetFriendsList(GetFriendsListRequest request, Action<GetFriendsListResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null)
        {
            call("GetFriendsList", request, true, null, resultCallback, errorCallback);
        }

        public static void AddFriend(AddFriendRequest request, Action<AddFriendResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null)
        {
            call("AddFriend", request, true, null, resultCallback, errorCallback);
        }

        public static void ExecuteCloudScript(ExecuteCloudScriptRequest request, Action<ExecuteCloudScriptResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null)
        {
            call("ExecuteCloudScript", request, true, null, resultCallback, errorCallback);
        }

        public static void UpdatePlayerStatistics(UpdatePlayerStatisticsRequest request, Action<UpdatePlayerStatisticsResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null)
        {
            call("UpdatePlayerStatistics", request, true, null, resultCallback, errorCallback);
        }

        public static void GetUserData(GetUserDataRequest request, Action<GetUserDataResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null)
        {
            call("GetUserData", request, true, null, resultCallback, errorCallback);
        }

        public static void UpdateUserData(UpdateUserDataRequest request, Action<UpdateUserDataResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null)
        {
            call("UpdateUserData", request, true, null, resultCallback, errorCallback);
        }

        public static void AndroidDevicePushNotificationRegistration(AndroidDevicePushNotificationRegistrationRequest request, Action<AndroidDevicePushNotificationRegistrationResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null)
        {
            call("AndroidDevicePushNotificationRegistration", request, true, null, resultCallback, errorCallback);
        }

        /// <summary>
        /// One round trip to the stand-in server (one JSON line each way); the answer reaches the
        /// callback on the game's frame loop. A server that cannot be reached gives an error, as
        /// calls do offline.
        /// </summary>
        private static void call<TResult>(string name, object request, bool needsLogin, Action<TResult> onSuccess, Action<TResult> resultCallback, Action<PlayFabError> errorCallback) where TResult : class
        {
            TResult result = null;
            PlayFabError error = null;

            if (needsLogin && !IsClientLoggedIn())
            {
                // Here a call that needs a login and has none reaches the error callback with
                // NotAuthenticated; the SDK instead throws a PlayFabException on the spot, before
                // any request is sent.
                error = new PlayFabError { Error = PlayFabErrorCode.NotAuthenticated, ErrorMessage = "Must be logged in to call this method" };
            }
            else
            {
                JObject reply = roundTrip(name, request, out error);
                if (reply != null)
                {
                    if (reply["error"] != null)
                    {
                        PlayFabErrorCode code;
                        if (!Enum.TryParse((string)reply["error"], out code)) code = PlayFabErrorCode.Unknown;
                        error = new PlayFabError { Error = code, ErrorMessage = (string)reply["message"] };
                    }
                    else
                    {
                        JToken data = reply["result"] ?? new JObject();
                        result = data.ToObject<TResult>();
                        ExecuteCloudScriptResult script = result as ExecuteCloudScriptResult;
                        if (script != null) script.FunctionResult = PlayFab.Json.JsonValues.FromToken(data["FunctionResult"]);
                    }
                }
            }

            if (result != null)
            {
                onSuccess?.Invoke(result);
                if (resultCallback != null) StandInPlayer.Post(() => resultCallback(result));
            }
            else if (errorCallback != null)
            {
                StandInPlayer.Post(() => errorCallback(error));
            }
        }

        private static JObject roundTrip(string name, object request, out PlayFabError error)
        {
            error = null;
            JObject message = new JObject();
            message["call"] = name;
            message["ticket"] = sessionTicket;
            message["request"] = request == null ? new JObject() : JObject.FromObject(request);
            try
            {
                // Unlike the SDK, whose calls return at once and complete in the background, this
                // round trip blocks the calling thread until the reply comes, waiting up to
                // TIMEOUT_MS (10 s) for sending and again for receiving.
                using (TcpClient client = new TcpClient())
                {
                    client.Connect("127.0.0.1", StandInServer.Settings.Port);
                    client.ReceiveTimeout = TIMEOUT_MS;
                    client.SendTimeout = TIMEOUT_MS;
                    NetworkStream stream = client.GetStream();
                    StreamWriter writer = new StreamWriter(stream, new UTF8Encoding(false));
                    StreamReader reader = new StreamReader(stream, Encoding.UTF8);
                    writer.Write(message.ToString(Formatting.None) + "\n");
                    writer.Flush();
                    string line = reader.ReadLine();
                    if (line == null) throw new IOException("connection closed");
                    return JObject.Parse(line);
                }
            }
            catch (Exception e) when (e is SocketException || e is IOException || e is JsonException)
            {
                error = new PlayFabError { Error = PlayFabErrorCode.ServiceUnavailable, ErrorMessage = "Cannot reach the server: " + e.Message };
                return null;
            }
        }
    }
}
