// Stands in for the Google Sign-In plug-in (namespace Google): sign-in answers a local account, no network
// (stand-in; see README).
using System.Threading.Tasks;

namespace Google
{
    public class GoogleSignInConfiguration
    {
        public string WebClientId;
        public bool RequestAuthCode;
        public bool RequestIdToken;
    }

    public class GoogleSignInUser
    {
        public string UserId;
        public string DisplayName;
        public string AuthCode;
    }

    public class GoogleSignIn
    {
        public static GoogleSignInConfiguration Configuration;
        public static readonly GoogleSignIn DefaultInstance = new GoogleSignIn();

        public const string LocalUserId = "local-google-user";

        /// <summary>Completes at once with the local account.</summary>
        public Task<GoogleSignInUser> SignIn()
        {
            return Task.FromResult(new GoogleSignInUser { UserId = LocalUserId, DisplayName = "Local Google User", AuthCode = "local-auth-code" });
        }

        public void SignOut()
        {
        }
    }
}
