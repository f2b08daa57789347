// Stands in for the Google Sign-In plug-in (namespace Google): no Google account on this machine, so
// sign-in fails unless a test sets TestAccount (stand-in; see README).
using System;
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

        /// <summary>The account a sign-in answers with; null (the default) makes sign-in fail.</summary>
        public static GoogleSignInUser TestAccount;

        /// <summary>Completes at once: the test account, or a failure when there is none.</summary>
        public Task<GoogleSignInUser> SignIn()
        {
            if (TestAccount == null)
            {
                return Task.FromException<GoogleSignInUser>(new InvalidOperationException("No Google account signed in"));
            }
            return Task.FromResult(TestAccount);
        }

        public void SignOut()
        {
        }
    }
}
