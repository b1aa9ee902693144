// Stand-in for the Facebook SDK for Unity (Facebook.Unity): init, login and logout of one local test user.
// The user's id and token come from the settings FOOTBALTYCOON_FB_USER_ID and FOOTBALTYCOON_FB_TOKEN.
using System;
using System.Collections.Generic;

namespace Facebook.Unity
{
    public delegate void InitDelegate();

    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public interface IResult
    {
        /// <summary>
        /// Null when the call worked.
        /// </summary>
        string Error { get; }
    }

    public interface ILoginResult : IResult
    {
    }

    /// <summary>
    /// The token of the signed-in user; null while nobody is signed in.
    /// </summary>
    public sealed class AccessToken
    {
        internal AccessToken(string tokenString, string userId)
        {
            TokenString = tokenString;
            UserId = userId;
        }

        public static AccessToken CurrentAccessToken { get; internal set; }

        public string TokenString { get; private set; }

        public string UserId { get; private set; }
    }

    public static class FB
    {
        private const string kUserIdSetting = "FOOTBALTYCOON_FB_USER_ID";
        private const string kTokenSetting = "FOOTBALTYCOON_FB_TOKEN";

        private sealed class LoginResult : ILoginResult
        {
            public string Error { get; set; }
        }

        public static bool IsInitialized { get; private set; }

        public static bool IsLoggedIn
        {
            get { return AccessToken.CurrentAccessToken != null; }
        }

        public static void Init(InitDelegate onInitComplete)
        {
            IsInitialized = true;
            if (onInitComplete != null)
            {
                onInitComplete();
            }
        }

        /// <summary>
        /// Signs in the local test user at once; before Init the callback gets an error instead.
        /// </summary>
        public static void LogInWithReadPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
        {
            var result = new LoginResult();
            if (IsInitialized)
            {
                AccessToken.CurrentAccessToken = new AccessToken(
                    Environment.GetEnvironmentVariable(kTokenSetting) ?? "local-test-token",
                    Environment.GetEnvironmentVariable(kUserIdSetting) ?? "1000000000000001");
            }
            else
            {
                result.Error = "FB.Init() has not been called";
            }

            if (callback != null)
            {
                callback(result);
            }
        }

        public static void LogOut()
        {
            AccessToken.CurrentAccessToken = null;
        }
    }
}
