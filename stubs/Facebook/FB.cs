// Stands in for the Facebook SDK (Facebook.Unity.FB): init, log-in as a local identity from a setting, share, app invite and the profile picture request.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace Facebook.Unity
{
    public static class FB
    {
        /// <summary>The app's client token (Facebook settings of the app).</summary>
        private const string APP_CLIENT_TOKEN = "standin-app-client-token";
        private const string SESSION_FILE = "facebook-session.txt";

        private static bool initialized;
        private static AccessToken currentToken;

        public static bool IsInitialized
        {
            get { return initialized; }
        }

        public static bool IsLoggedIn
        {
            get { return currentToken != null; }
        }

        public static string ClientToken
        {
            get { return APP_CLIENT_TOKEN; }
        }

        /// <summary>Initialises the SDK and restores the log-in kept from an earlier run, as the SDK does.</summary>
        public static void Init()
        {
            initialized = true;
            string file = sessionFile();
            if (File.Exists(file))
            {
                string token = File.ReadAllText(file).Trim();
                if (token.Length > 0) currentToken = AccessToken.FromTokenString(token);
            }
        }

        /// <summary>
        /// Logs in as the local identity: env vars STANDIN_FACEBOOK_ID (default: the profile's name,
        /// STANDIN_PROFILE, else "default") and STANDIN_FACEBOOK_NAME (default "Player " + that id).
        /// The token names that identity.
        /// </summary>
        public static void LogInWithReadPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
        {
            Result result = new Result();
            if (!initialized)
            {
                result.Error = "Facebook object is not yet loaded. Did you call FB.Init()?";
            }
            else
            {
                string id = setting("STANDIN_FACEBOOK_ID", setting("STANDIN_PROFILE", "default"));
                currentToken = AccessToken.ForIdentity(id, setting("STANDIN_FACEBOOK_NAME", "Player " + id));
                File.WriteAllText(sessionFile(), currentToken.TokenString);
                result.AccessToken = currentToken;
            }
            deliver(callback, result);
        }

        /// <summary>Graph requests: a user's picture answers with a blank texture of the asked size.</summary>
        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback)
        {
            Result result = new Result();
            if (!initialized)
            {
                result.Error = "Facebook object is not yet loaded. Did you call FB.Init()?";
            }
            else if (query.Contains("/picture"))
            {
                result.Texture = new Texture2D(queryNumber(query, "width", 50), queryNumber(query, "height", 50));
            }
            else
            {
                result.Error = "Unsupported graph request: " + query;
            }
            deliver(callback, result);
        }

        /// <summary>The share dialog completes as shared (no post id, as without publish permission).</summary>
        public static void ShareLink(Uri contentURL, string contentTitle, string contentDescription, Uri photoURL, FacebookDelegate<IShareResult> callback)
        {
            Result result = new Result();
            if (!initialized) result.Error = "Facebook object is not yet loaded. Did you call FB.Init()?";
            else Debug.Log("Facebook: shared " + contentURL + " \"" + contentTitle + "\"");
            deliver(callback, result);
        }

        public static class Mobile
        {
            /// <summary>The invite dialog completes as sent.</summary>
            public static void AppInvite(Uri appLinkUrl, Uri previewImageUrl, FacebookDelegate<IAppInviteResult> callback)
            {
                Result result = new Result();
                if (!initialized) result.Error = "Facebook object is not yet loaded. Did you call FB.Init()?";
                else Debug.Log("Facebook: app invite " + appLinkUrl);
                deliver(callback, result);
            }
        }

        private static void deliver<T>(FacebookDelegate<T> callback, Result result) where T : IResult
        {
            if (callback != null) StandInPlayer.Post(() => callback((T)(IResult)result));
        }

        private static string setting(string name, string fallback)
        {
            string value = Environment.GetEnvironmentVariable(name);
            return string.IsNullOrEmpty(value) ? fallback : value;
        }

        private static int queryNumber(string query, string name, int fallback)
        {
            int start = query.IndexOf(name + "=");
            if (start < 0) return fallback;
            start += name.Length + 1;
            int end = start;
            while (end < query.Length && char.IsDigit(query[end])) end++;
            int value;
            return int.TryParse(query.Substring(start, end - start), out value) ? value : fallback;
        }

        private static string sessionFile()
        {
            return Path.Combine(Application.persistentDataPath, SESSION_FILE);
        }
    }
}
