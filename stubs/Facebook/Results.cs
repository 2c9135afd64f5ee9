// Stands in for the Facebook SDK's results, delegate, access token and HTTP methods (Facebook.Unity).
using System;
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public enum HttpMethod
    {
        GET,
        POST,
        DELETE,
    }

    public interface IResult
    {
        string Error { get; }
        bool Cancelled { get; }
    }

    public interface ILoginResult : IResult
    {
        AccessToken AccessToken { get; }
    }

    public interface IGraphResult : IResult
    {
        Texture2D Texture { get; }
    }

    public interface IShareResult : IResult
    {
        string PostId { get; }
    }

    public interface IAppInviteResult : IResult
    {
    }

    internal class Result : ILoginResult, IGraphResult, IShareResult, IAppInviteResult
    {
        public string Error { get; set; }
        public bool Cancelled { get; set; }
        public AccessToken AccessToken { get; set; }
        public Texture2D Texture { get; set; }
        public string PostId { get; set; }
    }

    public class AccessToken
    {
        private const string PREFIX = "standin-facebook";

        public string TokenString { get; private set; }
        public string UserId { get; private set; }

        /// <summary>The token of a local identity: "standin-facebook:" + escaped id + ":" + escaped full name.</summary>
        internal static AccessToken ForIdentity(string userId, string fullName)
        {
            // The SDK's TokenString is an opaque token issued by Facebook; this one is built
            // locally and carries the escaped id and name in plain sight.
            return new AccessToken { UserId = userId, TokenString = PREFIX + ":" + Uri.EscapeDataString(userId) + ":" + Uri.EscapeDataString(fullName) };
        }

        internal static AccessToken FromTokenString(string token)
        {
            string[] parts = token.Split(':');
            if (parts.Length != 3 || parts[0] != PREFIX) return null;
            return new AccessToken { UserId = Uri.UnescapeDataString(parts[1]), TokenString = token };
        }
    }
}
