/*
 * Performs native Google and Facebook sign-in on Android by turning callback-based SDK flows into
 * awaitable tasks. Each sign-in takes the top activity and subscribes OnActivityResult to its
 * ActivityResult event. It then stores a fresh TaskCompletionSource in a field and starts the SDK
 * flow. The answer comes back through the activity, and OnActivityResult routes it by request code
 * either to the Google client or to the Facebook callback manager, which completes the stored
 * source. Logout signs out of both providers without awaiting either.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.Gms.Auth.Api.Identity;
using Android.Gms.Common.Apis;
using Android.Runtime;
using Selrerix.Mobile.Droid.Infrastructure;
using Selrerix.Mobile.Infrastructure;
using Selrerix.Mobile.Services;
using Microsoft.Extensions.Logging;
using MvvmCross.Platforms.Android;
using Xamarin.Facebook;
using Xamarin.Facebook.Login;
using static Android.Gms.Common.Apis.CommonStatusCodes;

namespace Selrerix.Mobile.Droid.Services
{
    public class SocialAuthService : SocialAuthServiceBase
    {
        /// <summary>
        /// Set on each Google sign-in and used again by OnActivityResult to read the credential
        /// from the returned intent.
        /// </summary>
        private ISignInClient _googleOneTapClient;
        /// <summary>
        /// Completed by the SDK listeners or by OnActivityResult. The TrySet calls mean only the
        /// first outcome takes effect.
        /// </summary>
        private TaskCompletionSource<GoogleAuthResult> _googleSignInTcs;

        private ICallbackManager _facebookManager;
        private TaskCompletionSource<FacebookAuthResult> _facebookLoginTcs;

        private readonly IMvxAndroidCurrentTopActivity _topActivityService;
        /// <summary>
        /// The request code under which the One Tap intent sender is launched; OnActivityResult
        /// compares against it to recognise the Google result.
        /// </summary>
        private const int GoogleOneTapRequestCode = 9002;


        public SocialAuthService(
            ILoggerFactory loggerFactory,
            IMvxAndroidCurrentTopActivity topActivityService)
            : base(loggerFactory)
        {
            _topActivityService = topActivityService;
        }

        protected override async System.Threading.Tasks.Task<GoogleAuthResult> GoogleNativeAuth(string clientId)
        {
            // Only an AppCompatActivity that also implements IActivityEventsListener can host the
            // flow, because the result arrives through that interface's ActivityResult event.
            var currentActivity = _topActivityService.Activity as AndroidX.AppCompat.App.AppCompatActivity;
            if (currentActivity == null)
                throw new NullReferenceException("Current activity is null");

            if (currentActivity is not IActivityEventsListener listener)
                throw new ArgumentException("Current activity should impl IActivityEventsListener");

            // Removing the handler before adding it keeps it subscribed once on this activity
            // across repeated sign-ins, so a result is not handled twice.
            listener.ActivityResult -= OnActivityResult;
            listener.ActivityResult += OnActivityResult;

            _googleOneTapClient = Android.Gms.Auth.Api.Identity.Identity.GetSignInClient(currentActivity);
            // Created before the request starts, because the SDK listeners and OnActivityResult
            // complete it through this field.
            _googleSignInTcs = new TaskCompletionSource<GoogleAuthResult>();

            var signInRequest = CreateSignIn(clientId);

            // The first attempt is One Tap limited to accounts already authorised for this app,
            // with auto-select. On success, its intent sender is launched under
            // GoogleOneTapRequestCode and the answer returns through OnActivityResult.
            _googleOneTapClient.BeginSignIn(signInRequest)
                .AddOnSuccessListener(
                    new TaskSuccessListener(result =>
                    {
                        try
                        {
                            // The SDK result arrives as a Java object and must be cast with
                            // JavaCast to reach the pending intent. A launch failure fails the
                            // awaited task.
                            var signInResult = result.JavaCast<BeginSignInResult>();
                            currentActivity.StartIntentSenderForResult(
                                signInResult.PendingIntent.IntentSender,
                                GoogleOneTapRequestCode,
                                null, 0, 0, 0, null);
                        }
                        catch (Java.Lang.Exception e)
                        {
                            _googleSignInTcs.TrySetException(e);
                        }
                    }))
                .AddOnFailureListener(
                    new TaskFailureListener(e =>
                    {
                        // Any failure of the first request starts a second one without the
                        // authorised-account filter, password options or auto-select. Only a
                        // failure of this second request fails the task.
                        var signInRequestAll = CreateSignInAll(clientId);

                        _googleOneTapClient.BeginSignIn(signInRequestAll)
                            .AddOnSuccessListener(
                                new TaskSuccessListener(result =>
                                {
                                    try
                                    {
                                        var signInResult = result.JavaCast<BeginSignInResult>();
                                        currentActivity.StartIntentSenderForResult(
                                            signInResult.PendingIntent.IntentSender,
                                            GoogleOneTapRequestCode,
                                            null, 0, 0, 0, null);
                                    }
                                    catch (Java.Lang.Exception e)
                                    {
                                        _googleSignInTcs.TrySetException(e);
                                    }
                                }))
                            .AddOnFailureListener(
                                new TaskFailureListener(e => { _googleSignInTcs.TrySetException(e); }));
                    }));

            // Completes only when a listener or OnActivityResult sets the source; nothing here
            // times out.
            return await _googleSignInTcs.Task;
        }

        protected override async System.Threading.Tasks.Task<FacebookAuthResult> FacebookNativeAuth(string clientId,
            string clientRedirect)
        {
            var currentActivity = _topActivityService.Activity as AndroidX.AppCompat.App.AppCompatActivity;
            if (currentActivity == null)
                throw new NullReferenceException("Current activity is null");

            if (currentActivity is not IActivityEventsListener listener)
                throw new ArgumentException("Current activity should impl IActivityEventsListener");

            listener.ActivityResult -= OnActivityResult;
            listener.ActivityResult += OnActivityResult;

            // A new callback manager is created per sign-in. OnActivityResult passes Facebook's
            // activity result to it, and it dispatches to the callback registered below.
            _facebookManager = ICallbackManager.Factory.Create();
            _facebookLoginTcs = new TaskCompletionSource<FacebookAuthResult>();

            var callback = new FacebookCallbackHandler(
                result =>
                {
                    // Each outcome unregisters the callback from the current manager before
                    // completing the source.
                    LoginManager.Instance.UnregisterCallback(_facebookManager);

                    var loginResult = result.JavaCast<LoginResult>();
                    // The success result must be cast to LoginResult; only its access token string
                    // is passed on.
                    var token = loginResult.AccessToken.Token;
                    var authResult = new FacebookAuthResult()
                    {
                        AccessToken = token
                    };

                    _facebookLoginTcs.TrySetResult(authResult);
                },
                () =>
                {
                    LoginManager.Instance.UnregisterCallback(_facebookManager);
                    // Cancelling the Facebook login cancels the awaited task, so the caller's
                    // await throws TaskCanceledException instead of returning a result.
                    _facebookLoginTcs.TrySetCanceled();
                },
                error =>
                {
                    LoginManager.Instance.UnregisterCallback(_facebookManager);
                    _facebookLoginTcs.TrySetException(error);
                });

            LoginManager.Instance.RegisterCallback(_facebookManager, callback);

            // Only the email permission is requested.
            var fbScopes = new List<string>() { "email" };
            LoginManager.Instance.LoginWithConfiguration(currentActivity, new LoginConfiguration(fbScopes));

            return await _facebookLoginTcs.Task;
        }

        /// <summary>
        /// Apple sign-in has no Android implementation. Because the method is not async,
        /// NotImplementedException is thrown at the call itself, not through a returned task.
        /// </summary>
        protected override System.Threading.Tasks.Task<AppleAuthResult> AppleNativeAuth()
        {
            throw new NotImplementedException("Apple auth is not supported on Android platform");
        }

        protected override System.Threading.Tasks.Task LogoutNativeAccount()
        {
            // Google sign-out is requested through a client built for the top activity and is not
            // awaited. Facebook logout is called on the shared LoginManager, and the method
            // returns an already completed task.
            var currentActivity = _topActivityService.Activity as AndroidX.AppCompat.App.AppCompatActivity;
            
            var googleClient = Android.Gms.Auth.Api.Identity.Identity.GetSignInClient(currentActivity);
            googleClient.SignOut();

            LoginManager.Instance.LogOut();

            return System.Threading.Tasks.Task.CompletedTask;
        }

        private void OnActivityResult(object sender, ActivityResultEventArgs e)
        {
            // The result code is not checked here; reading the credential from the intent decides
            // between success, cancellation and failure.
            if (e.RequestCode == GoogleOneTapRequestCode)
            {
                try
                {
                    var credential = _googleOneTapClient.GetSignInCredentialFromIntent(e.Data);
                    var idToken = credential.GoogleIdToken;
                    var token = new GoogleAuthResult()
                    {
                        IdToken = idToken
                    };

                    _googleSignInTcs.TrySetResult(token);
                }
                catch (ApiException apiException)
                {
                    // A Canceled status cancels the awaited task; any other status code fails it
                    // with the ApiException.
                    switch (apiException.StatusCode)
                    {
                        case Canceled:
                            _googleSignInTcs.TrySetCanceled();
                            break;
                        default:
                            _googleSignInTcs.TrySetException(apiException);
                            break;
                    }
                }
            }
            else
            {
                // Any other request code is passed to the Facebook manager. Until
                // FacebookNativeAuth has run, no manager is set and the result is ignored.
                _facebookManager?.OnActivityResult(e.RequestCode, (int)e.ResultCode, e.Data);
            }
        }

        /// <summary>
        /// The strict request has password sign-in switched off and asks for an ID token for the
        /// given server client ID. It is limited to previously authorised accounts and has
        /// auto-select enabled.
        /// </summary>
        private static BeginSignInRequest CreateSignIn(string clientId) =>
            BeginSignInRequest.InvokeBuilder()
                .SetPasswordRequestOptions(
                    BeginSignInRequest.PasswordRequestOptions.InvokeBuilder()
                        .SetSupported(false)
                        .Build())
                .SetGoogleIdTokenRequestOptions(
                    BeginSignInRequest.GoogleIdTokenRequestOptions.InvokeBuilder()
                        .SetSupported(true)
                        .SetServerClientId(clientId)
                        .SetFilterByAuthorizedAccounts(true)
                        .Build())
                .SetAutoSelectEnabled(true)
                .Build();

        /// <summary>
        /// The fallback request asks for an ID token from any Google account on the device, with no
        /// password options and no auto-select.
        /// </summary>
        private static BeginSignInRequest CreateSignInAll(string clientId) =>
            BeginSignInRequest.InvokeBuilder()
                .SetGoogleIdTokenRequestOptions(
                    BeginSignInRequest.GoogleIdTokenRequestOptions.InvokeBuilder()
                        .SetSupported(true)
                        .SetServerClientId(clientId)
                        .SetFilterByAuthorizedAccounts(false)
                        .Build())
                .Build();

        /// <summary>
        /// Adapts Facebook's Java callback interface to three delegates; each method forwards to
        /// its delegate and does nothing if that delegate is null.
        /// </summary>
        private class FacebookCallbackHandler : Java.Lang.Object, IFacebookCallback
        {
            private readonly Action<Java.Lang.Object> _onSuccess;
            private readonly Action _onCancel;
            private readonly Action<FacebookException> _onError;

            public FacebookCallbackHandler(
                Action<Java.Lang.Object> onSuccess,
                Action onCancel,
                Action<FacebookException> onError)
            {
                _onSuccess = onSuccess;
                _onCancel = onCancel;
                _onError = onError;
            }

            public void OnSuccess(Java.Lang.Object result)
            {
                _onSuccess?.Invoke(result);
            }

            public void OnCancel()
            {
                _onCancel?.Invoke();
            }

            public void OnError(FacebookException error)
            {
                _onError?.Invoke(error);
            }
        }
    }
}
