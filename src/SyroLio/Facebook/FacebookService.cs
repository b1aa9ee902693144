using Facebook.Unity;
using SyroLio.Core;
using System;

namespace SyroLio.Facebook
{
    /// <summary>
    /// Wraps the Facebook SDK's init, login and logout. Callers read the signed-in user's token and id from
    /// AccessToken.CurrentAccessToken themselves.
    /// </summary>
    public sealed class FacebookService : MonoSingleton<FacebookService>
    {
        private static readonly string[] kReadPermissions = { "public_profile" };

        public bool IsInitialized
        {
            get { return FB.IsInitialized; }
        }

        public bool IsLoggedIn
        {
            get { return FB.IsLoggedIn; }
        }

        public void Initialize(Action onInitialized)
        {
            FB.Init(() => onInitialized());
        }

        /// <summary>
        /// The callback gets true once a user is signed in, false when the SDK reports an error.
        /// </summary>
        public void Login(Action<bool> onLoggedIn)
        {
            FB.LogInWithReadPermissions(kReadPermissions, result =>
            {
                if (!string.IsNullOrEmpty(result.Error))
                {
                    MonoLog.LogWarning(MonoLogChannel.FB, result.Error);
                }

                onLoggedIn(string.IsNullOrEmpty(result.Error) && FB.IsLoggedIn);
            });
        }

        public void Logout()
        {
            FB.LogOut();
        }
    }
}
