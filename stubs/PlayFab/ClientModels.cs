// Stands in for the PlayFab SDK's client models (PlayFab.ClientModels): the requests and results the game sends and reads.
using System;
using System.Collections.Generic;

namespace PlayFab.ClientModels
{
    public class LoginWithEmailAddressRequest
    {
        public string Email;
        public string Password;
    }

    public class RegisterPlayFabUserRequest
    {
        public bool? RequireBothUsernameAndEmail;
        public string Email;
        public string Password;
    }

    public class LoginWithFacebookRequest
    {
        public string AccessToken;
        public bool? CreateAccount;
    }

    /// <summary>
    /// The SDK's LoginResult also carries NewlyCreated and other fields; here only the PlayFab id
    /// and session ticket come back, so a caller cannot tell a login that created an account.
    /// </summary>
    public class LoginResult
    {
        public string PlayFabId;
        public string SessionTicket;
    }

    public class RegisterPlayFabUserResult
    {
        public string PlayFabId;
        public string SessionTicket;
    }

    public class LinkFacebookAccountRequest
    {
        public string AccessToken;
        public bool? ForceLink;
    }

    public class LinkFacebookAccountResult
    {
    }

    public class GetAccountInfoRequest
    {
        public string PlayFabId;
        public string TitleDisplayName;
        public string Email;
    }

    public class GetAccountInfoResult
    {
        public UserAccountInfo AccountInfo;
    }

    public class UserAccountInfo
    {
        public string PlayFabId;
        public UserTitleInfo TitleInfo;
    }

    public class UserTitleInfo
    {
        public string DisplayName;
    }

    public class GetPhotonAuthenticationTokenRequest
    {
        public string PhotonApplicationId;
    }

    public class GetPhotonAuthenticationTokenResult
    {
        public string PhotonCustomAuthenticationToken;
    }

    public class UpdateUserTitleDisplayNameRequest
    {
        public string DisplayName;
    }

    public class UpdateUserTitleDisplayNameResult
    {
        public string DisplayName;
    }

    public class GetFriendsListRequest
    {
        public bool? IncludeFacebookFriends;
        public bool? IncludeSteamFriends;
    }

    public class GetFriendsListResult
    {
        public List<FriendInfo> Friends;
    }

    public class FriendInfo
    {
        public string FriendPlayFabId;
        public string TitleDisplayName;
        public UserFacebookInfo FacebookInfo;
    }

    public class UserFacebookInfo
    {
        public string FacebookId;
        public string FullName;
    }

    public class AddFriendRequest
    {
        public string FriendPlayFabId;
    }

    public class AddFriendResult
    {
        public bool Created;
    }

    public class ExecuteCloudScriptRequest
    {
        public string FunctionName;
        public object FunctionParameter;
    }

    public class ExecuteCloudScriptResult
    {
        public object FunctionResult;
        public List<LogStatement> Logs;
        public ScriptExecutionError Error;
    }

    public class LogStatement
    {
        public string Level;
        public string Message;
    }

    public class ScriptExecutionError
    {
        public string Error;
        public string Message;
        public string StackTrace;
    }

    public class UpdatePlayerStatisticsRequest
    {
        public List<StatisticUpdate> Statistics;
    }

    public class StatisticUpdate
    {
        public string StatisticName;
        public int Value;
    }

    public class UpdatePlayerStatisticsResult
    {
    }

    /// <summary>
    /// The SDK's request can name Keys and a PlayFabId to read only some keys or another player's
    /// data; this one has no fields, so every read asks for all of the caller's own data.
    /// </summary>
    public class GetUserDataRequest
    {
    }

    public class GetUserDataResult
    {
        public Dictionary<string, UserDataRecord> Data;
        public uint DataVersion;
    }

    public class UserDataRecord
    {
        public string Value;
        public DateTime LastUpdated;
    }

    public class UpdateUserDataRequest
    {
        public Dictionary<string, string> Data;
    }

    public class UpdateUserDataResult
    {
        public uint DataVersion;
    }

    public class AndroidDevicePushNotificationRegistrationRequest
    {
        public string DeviceToken;
    }

    public class AndroidDevicePushNotificationRegistrationResult
    {
    }
}
