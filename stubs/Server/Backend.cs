// Stand-in server: stands in for the online backend's accounts, sessions, display names, Facebook links, friends, user data and statistics.
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PlayFab.ClientModels;

namespace StandInServer
{
    public partial class Backend
    {
        public class Account
        {
            public string PlayFabId;
            public string Email;
            public string PasswordHash;
            public string DisplayName;
            public string FacebookId;
            public string FacebookName;
            public DateTime Created;
            public DateTime LastLogin;
            public List<string> Friends = new List<string>();
            public Dictionary<string, UserDataRecord> Data = new Dictionary<string, UserDataRecord>();
            public uint DataVersion;
            public Dictionary<string, int> Statistics = new Dictionary<string, int>();
            public long LastOnline;
            public long QuestWaitEnd;
            public List<Invite> Invites = new List<Invite>();
            public string PushDeviceToken;
        }

        public class Invite
        {
            public string inviterId;
            public string inviterName;
            public int levelId;
            public string roomName;
            public long sent;
        }

        public class State
        {
            public ulong LastId;
            public List<Account> Accounts = new List<Account>();
            public Dictionary<string, string> Sessions = new Dictionary<string, string>();
        }

        private const string FACEBOOK_TOKEN_PREFIX = "standin-facebook";
        private static readonly Regex EMAIL = new Regex(@"^[^@\s]+@[^@\s]+\.[^@\s]+$");

        private readonly object gate = new object();
        private readonly State state;
        private bool dirty;

        /// <summary>The JSON file the state is kept in, or null when it is kept in memory only.</summary>
        public string StateFile { get; private set; }

        public Backend(string dataFolder)
        {
            state = new State();
            if (dataFolder != null)
            {
                Directory.CreateDirectory(dataFolder);
                StateFile = Path.Combine(dataFolder, "state.json");
                if (File.Exists(StateFile))
                {
                    state = JsonConvert.DeserializeObject<State>(File.ReadAllText(StateFile)) ?? new State();
                }
            }
        }

        public static JObject Error(string code, string message)
        {
            return new JObject { ["error"] = code, ["message"] = message };
        }

        private static JObject ok(object result)
        {
            return new JObject { ["result"] = result == null ? new JObject() : JToken.FromObject(result) };
        }

        /// <summary>One client call: its name, the caller's session ticket and the request object.</summary>
        public JObject Handle(string call, string ticket, JObject request)
        {
            lock (gate)
            {
                dirty = false;
                JObject reply = dispatch(call, ticket, request);
                if (dirty) save();
                return reply;
            }
        }

        private JObject dispatch(string call, string ticket, JObject request)
        {
            switch (call)
            {
                case "LoginWithEmailAddress": return loginWithEmailAddress(request.ToObject<LoginWithEmailAddressRequest>());
                case "RegisterPlayFabUser": return registerPlayFabUser(request.ToObject<RegisterPlayFabUserRequest>());
                case "LoginWithFacebook": return loginWithFacebook(request.ToObject<LoginWithFacebookRequest>());
            }

            string playFabId;
            Account me = null;
            // Session tickets stay valid for as long as the state is kept, while PlayFab's session
            // tickets expire.
            if (ticket != null && state.Sessions.TryGetValue(ticket, out playFabId)) me = find(playFabId);
            if (me == null) return Error("NotAuthenticated", "This API method requires a valid session ticket");

            switch (call)
            {
                case "LinkFacebookAccount": return linkFacebookAccount(me, request.ToObject<LinkFacebookAccountRequest>());
                case "GetAccountInfo": return getAccountInfo(me, request.ToObject<GetAccountInfoRequest>());
                // The request is not read and the token is a random value that nothing checks,
                // while PlayFab issues a token that Photon can verify for the given application.
                case "GetPhotonAuthenticationToken": return ok(new GetPhotonAuthenticationTokenResult { PhotonCustomAuthenticationToken = newToken() });
                case "UpdateUserTitleDisplayName": return updateUserTitleDisplayName(me, request.ToObject<UpdateUserTitleDisplayNameRequest>());
                case "GetFriendsList": return getFriendsList(me);
                case "AddFriend": return addFriend(me, request.ToObject<AddFriendRequest>());
                case "ExecuteCloudScript": return executeCloudScript(me, request.ToObject<ExecuteCloudScriptRequest>());
                case "UpdatePlayerStatistics": return updatePlayerStatistics(me, request.ToObject<UpdatePlayerStatisticsRequest>());
                // The request is ignored: the caller's whole data comes back, with no key filter,
                // no other player's data and no IfChangedFromDataVersion check as in PlayFab.
                case "GetUserData": return ok(new GetUserDataResult { Data = me.Data, DataVersion = me.DataVersion });
                case "UpdateUserData": return updateUserData(me, request.ToObject<UpdateUserDataRequest>());
                case "AndroidDevicePushNotificationRegistration":
                    me.PushDeviceToken = request.ToObject<AndroidDevicePushNotificationRegistrationRequest>().DeviceToken;
                    dirty = true;
                    return ok(new AndroidDevicePushNotificationRegistrationResult());
                default:
                    return Error("InvalidParams", "Unknown API method " + call);
            }
        }

        // Accounts and log-in

        private JObject loginWithEmailAddress(LoginWithEmailAddressRequest request)
        {
            if (request.Email == null || !EMAIL.IsMatch(request.Email) || string.IsNullOrEmpty(request.Password))
                return Error("InvalidParams", "Invalid input parameters");
            Account account = findByEmail(request.Email);
            if (account == null) return Error("AccountNotFound", "User not found");
            if (account.PasswordHash != hash(request.Password)) return Error("InvalidEmailOrPassword", "Invalid email address or password");
            return ok(new LoginResult { PlayFabId = account.PlayFabId, SessionTicket = startSession(account) });
        }

        private JObject registerPlayFabUser(RegisterPlayFabUserRequest request)
        {
            // No username is read or required here, as if RequireBothUsernameAndEmail were false
            // in PlayFab.
            if (request.Email == null || !EMAIL.IsMatch(request.Email) || request.Password == null || request.Password.Length < 6 || request.Password.Length > 100)
                return Error("InvalidParams", "Invalid input parameters");
            if (findByEmail(request.Email) != null) return Error("EmailAddressNotAvailable", "Email address not available");
            Account account = newAccount();
            account.Email = request.Email;
            account.PasswordHash = hash(request.Password);
            return ok(new RegisterPlayFabUserResult { PlayFabId = account.PlayFabId, SessionTicket = startSession(account) });
        }

        private JObject loginWithFacebook(LoginWithFacebookRequest request)
        {
            string facebookId, facebookName;
            // The token is only parsed and is never checked with Facebook, as PlayFab checks it.
            if (!readFacebookToken(request.AccessToken, out facebookId, out facebookName)) return Error("InvalidFacebookToken", "Invalid Facebook token");
            Account account = state.Accounts.Find(a => a.FacebookId == facebookId);
            if (account == null)
            {
                if (request.CreateAccount != true) return Error("AccountNotFound", "User not found");
                account = newAccount();
                account.FacebookId = facebookId;
            }
            account.FacebookName = facebookName;
            return ok(new LoginResult { PlayFabId = account.PlayFabId, SessionTicket = startSession(account) });
        }

        private JObject linkFacebookAccount(Account me, LinkFacebookAccountRequest request)
        {
            string facebookId, facebookName;
            if (!readFacebookToken(request.AccessToken, out facebookId, out facebookName)) return Error("InvalidFacebookToken", "Invalid Facebook token");
            Account other = state.Accounts.Find(a => a.FacebookId == facebookId && a != me);
            if (other != null)
            {
                if (request.ForceLink != true) return Error("LinkedAccountAlreadyClaimed", "Linked account already claimed");
                other.FacebookId = null;
                other.FacebookName = null;
            }
            me.FacebookId = facebookId;
            me.FacebookName = facebookName;
            dirty = true;
            return ok(new LinkFacebookAccountResult());
        }

        /// <summary>
        /// The account asked for by id, e-mail or display name (the first one given), or the
        /// caller's own when none is given.
        /// </summary>
        private JObject getAccountInfo(Account me, GetAccountInfoRequest request)
        {
            // A Username in the request is ignored, and only the id and display name come back,
            // while PlayFab's account info also holds e-mail, creation time and linked accounts.
            Account account = me;
            if (!string.IsNullOrEmpty(request.PlayFabId)) account = find(request.PlayFabId);
            else if (!string.IsNullOrEmpty(request.Email)) account = findByEmail(request.Email);
            else if (!string.IsNullOrEmpty(request.TitleDisplayName)) account = findByDisplayName(request.TitleDisplayName);
            if (account == null) return Error("AccountNotFound", "User not found");
            return ok(new GetAccountInfoResult
            {
                AccountInfo = new UserAccountInfo { PlayFabId = account.PlayFabId, TitleInfo = new UserTitleInfo { DisplayName = account.DisplayName } }
            });
        }

        /// <summary>Display names are 3 to 25 characters and unique (ignoring case).</summary>
        private JObject updateUserTitleDisplayName(Account me, UpdateUserTitleDisplayNameRequest request)
        {
            string name = request.DisplayName;
            if (name == null || name.Length < 3 || name.Length > 25) return Error("InvalidParams", "Invalid input parameters");
            Account holder = findByDisplayName(name);
            if (holder != null && holder != me) return Error("NameNotAvailable", "Name not available");
            me.DisplayName = name;
            dirty = true;
            return ok(new UpdateUserTitleDisplayNameResult { DisplayName = name });
        }

        // Friends (one-way lists, as added by each player)

        private JObject getFriendsList(Account me)
        {
            // The request is not read, so no Facebook friends are added as PlayFab's
            // IncludeFacebookFriends option would add them; only accounts added through AddFriend
            // are listed.
            List<FriendInfo> friends = new List<FriendInfo>();
            foreach (string id in me.Friends)
            {
                Account friend = find(id);
                if (friend == null) continue;
                friends.Add(new FriendInfo
                {
                    FriendPlayFabId = friend.PlayFabId,
                    TitleDisplayName = friend.DisplayName,
                    FacebookInfo = new UserFacebookInfo { FacebookId = friend.FacebookId, FullName = friend.FacebookName }
                });
            }
            return ok(new GetFriendsListResult { Friends = friends });
        }

        private JObject addFriend(Account me, AddFriendRequest request)
        {
            // Only FriendPlayFabId is looked up, while PlayFab also finds friends by username,
            // e-mail or display name.
            Account friend = request.FriendPlayFabId == null ? null : find(request.FriendPlayFabId);
            if (friend == null) return Error("AccountNotFound", "User not found");
            if (friend == me) return Error("InvalidParams", "Invalid input parameters");
            if (me.Friends.Contains(friend.PlayFabId)) return Error("UsersAlreadyFriends", "Users already friends");
            me.Friends.Add(friend.PlayFabId);
            dirty = true;
            return ok(new AddFriendResult { Created = true });
        }

        // Statistics and user data

        private JObject updatePlayerStatistics(Account me, UpdatePlayerStatisticsRequest request)
        {
            if (request.Statistics == null) return Error("InvalidParams", "Invalid input parameters");
            foreach (StatisticUpdate update in request.Statistics)
            {
                if (string.IsNullOrEmpty(update.StatisticName)) return Error("InvalidParams", "Invalid input parameters");
            }
            // Each value replaces the last one, whatever aggregation PlayFab would apply, and no
            // statistic versions are kept.
            foreach (StatisticUpdate update in request.Statistics) me.Statistics[update.StatisticName] = update.Value;
            dirty = true;
            return ok(new UpdatePlayerStatisticsResult());
        }

        /// <summary>Each key is set (or removed when its value is null); the data version goes up by one.</summary>
        private JObject updateUserData(Account me, UpdateUserDataRequest request)
        {
            // KeysToRemove and Permission in the request are not read.
            if (request.Data == null || request.Data.Count == 0) return Error("InvalidParams", "Invalid input parameters");
            DateTime now = DateTime.UtcNow;
            foreach (KeyValuePair<string, string> kv in request.Data)
            {
                if (kv.Value == null) me.Data.Remove(kv.Key);
                else me.Data[kv.Key] = new UserDataRecord { Value = kv.Value, LastUpdated = now };
            }
            me.DataVersion++;
            dirty = true;
            return ok(new UpdateUserDataResult { DataVersion = me.DataVersion });
        }

        // Helpers

        private Account newAccount()
        {
            state.LastId++;
            Account account = new Account { PlayFabId = state.LastId.ToString("X16"), Created = DateTime.UtcNow };
            state.Accounts.Add(account);
            dirty = true;
            return account;
        }

        private string startSession(Account account)
        {
            string ticket = newToken();
            state.Sessions[ticket] = account.PlayFabId;
            account.LastLogin = DateTime.UtcNow;
            dirty = true;
            return ticket;
        }

        private Account find(string playFabId)
        {
            return state.Accounts.Find(a => a.PlayFabId == playFabId);
        }

        private Account findByEmail(string email)
        {
            return state.Accounts.Find(a => a.Email != null && string.Equals(a.Email, email, StringComparison.OrdinalIgnoreCase));
        }

        private Account findByDisplayName(string name)
        {
            return state.Accounts.Find(a => a.DisplayName != null && string.Equals(a.DisplayName, name, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// A token from the Facebook stand-in names its local identity:
        /// "standin-facebook:" + escaped id + ":" + escaped full name.
        /// </summary>
        private static bool readFacebookToken(string token, out string id, out string name)
        {
            id = name = null;
            if (token == null) return false;
            string[] parts = token.Split(':');
            if (parts.Length != 3 || parts[0] != FACEBOOK_TOKEN_PREFIX || parts[1].Length == 0) return false;
            id = Uri.UnescapeDataString(parts[1]);
            name = Uri.UnescapeDataString(parts[2]);
            return true;
        }

        private static string newToken()
        {
            return Guid.NewGuid().ToString("N");
        }

        private static string hash(string password)
        {
            return Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(password)));
        }

        private static long now()
        {
            return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
        }

        private void save()
        {
            if (StateFile == null) return;
            string temp = StateFile + ".tmp";
            File.WriteAllText(temp, JsonConvert.SerializeObject(state, Formatting.Indented));
            File.Move(temp, StateFile, true);
        }
    }
}
