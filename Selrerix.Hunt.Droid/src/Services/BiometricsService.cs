/*
 * Offers biometric sign-in on Android through the AndroidX BiometricPrompt. Credentials are
 * serialized to JSON and encrypted with an AES/CBC/PKCS7 key held in the Android keystore, a key
 * that needs user authentication. The Base64 ciphertext and its IV are kept in secure storage
 * under separate keys. Saving and reading each show a prompt that carries a CryptoObject, and the
 * cipher is used only in the success callback, after the prompt has unlocked it. Callbacks become
 * tasks through TaskCompletionSource: a cancel gives false, other prompt errors fault the task,
 * and a rejected attempt leaves the prompt open.
 */
using System;
using System.Text;
using System.Threading.Tasks;
using Android.App;
using Android.Security.Keystore;
using Android.Util;
using AndroidX.AppCompat.App;
using AndroidX.Biometric;
using AndroidX.Core.Content;
using Java.Lang;
using Java.Security;
using Java.Security.Spec;
using Java.Util.Concurrent;
using Javax.Crypto;
using Javax.Crypto.Spec;
using Microsoft.Extensions.Logging;
using MvvmCross.Platforms.Android;
using MvvmCross.ViewModels;
using Exception = System.Exception;
using Convert = System.Convert;
using BiometricType = Selrerix.Hunt.Models.BiometricType;
using static AndroidX.Biometric.BiometricPrompt;
using Selrerix.Hunt.Services;
using Microsoft.Maui.Storage;
using Newtonsoft.Json;

namespace Selrerix.Hunt.Droid.Services
{
    public class BiometricsService : BiometricsServiceBase
    {
        #region Constants

        /// <summary>
        /// Provider name of the Android keystore, used both for key generation and for every
        /// keystore lookup below.
        /// </summary>
        private const string AndroidKeyStore = "AndroidKeyStore";

        /// <summary>
        /// Keystore alias of the AES key; its presence alone is what CredentialsExists and
        /// RemoveCredentials test.
        /// </summary>
        private const string CredentialsKey = "biometrics_credentials";

        /// <summary>
        /// Secure-storage entry holding the Base64 ciphertext of the JSON credentials.
        /// </summary>
        private const string CredentialsEncryptedKey = "biometrics_credentials_encrypted";

        /// <summary>
        /// Secure-storage entry holding the Base64 IV produced at encryption; decryption cannot be
        /// initialised without it.
        /// </summary>
        private const string IvKey = "biometrics_credentials_iv";

        #endregion

        #region Fields

        private readonly BiometricManager _biometricManager;

        private readonly IMvxAndroidCurrentTopActivity _topActivityService;

        private readonly IUserInteractionService _interactionService;
        #endregion

        #region Constructor       

        public BiometricsService(
            ILoggerFactory loggerFactory,
            IMvxAndroidCurrentTopActivity topActivityService,
            IUserInteractionService interactionService)
            : base(loggerFactory)
        {
            _biometricManager = BiometricManager.From(Application.Context);
            _topActivityService = topActivityService;
            _interactionService = interactionService;
        }

        #endregion

        #region Properties

        public override bool Available
        {
            get
            {
                // Only strong (class 3) biometrics count, because prompts that carry a keystore
                // CryptoObject require them. Any other status, such as no hardware or nothing
                // enrolled, makes the service unavailable.
                var biometricStatus = _biometricManager.CanAuthenticate(
                    BiometricManager.Authenticators.BiometricStrong);

                Logger.LogTrace($"Biometrics status = {biometricStatus}");

                return biometricStatus == BiometricManager.BiometricSuccess;
            }
        }


        public override BiometricType? BiometricType
        {
            get
            {
                if (!Available)
                {
                    return null;
                }

                return Selrerix.Hunt.Models.BiometricType.Face;
            }
        }


        public override string? BiometricName
        {
            get
            {
                if (!Available)
                {
                    return null;
                }

                return "Biometric";
            }
        }

        #endregion

        #region Methods

        public override Task<bool> Scan(string title, string? message = null, string? cancel = null)
        {
            // The task is completed from the prompt callback on the main thread; TrySetResult lets
            // later callbacks for the same prompt pass without throwing.
            var tcs = new TaskCompletionSource<bool>();

            var promptInfo = new PromptInfo.Builder()
                .SetTitle(title)
                .SetSubtitle(message)
                .SetNegativeButtonText(cancel ?? "Cancel")
                .Build();

            // A plain prompt with no crypto object; any error, including cancel, completes as
            // false, while a rejected attempt leaves the prompt open for retry.
            ShowBiometricPrompt(promptInfo, null, (success, error, _) =>
            { 
                if (success || error != null)
                {
                    tcs.TrySetResult(success);
                }
            });

            return tcs.Task;
        }


        public override Task<bool> SaveCredentials(string email, string password)
        {
            var tcs = new TaskCompletionSource<bool>();

            // Step 1 - Generate a secret key for encryption
            var keyGenParameterSpec = new KeyGenParameterSpec.Builder(
                    CredentialsKey,
                    KeyStorePurpose.Encrypt | KeyStorePurpose.Decrypt)
                .SetBlockModes(KeyProperties.BlockModeCbc)
                .SetEncryptionPaddings(KeyProperties.EncryptionPaddingPkcs7)
                .SetUserAuthenticationRequired(true)
                .SetInvalidatedByBiometricEnrollment(true)
                .Build();

            // Generating under the same alias replaces any earlier key, so ciphertext saved with
            // an old key can no longer be read. The new key needs user authentication for each use
            // and is invalidated when a new biometric is enrolled.
            GenerateSecretKey(keyGenParameterSpec);

            // Step 2 - Encrypt the user data
            var key = GetSecretKey();
            var cipher = GetCipher();
            // No IV is supplied, so the keystore picks a random one during Init; it is read back
            // after encryption and stored for decryption.
            cipher.Init(CipherMode.EncryptMode, key);
            // Wrapping the cipher lets the prompt authorize it; until the user authenticates, the
            // key cannot be used to encrypt.
            var cryptoObject = new CryptoObject(cipher);

            // Step 3 - Confirm biometrics and save encrypted data
            var promptInfo = new PromptInfo.Builder()
                .SetTitle("Confirmation")
                .SetSubtitle("Confirm your biometric data")
                .SetNegativeButtonText("Cancel")
                .Build();

            ShowBiometricPrompt(promptInfo, cryptoObject, async (success, error, cipher) =>
            {

                // Non-cancel errors, such as a lockout, fault the returned task with the system
                // message. A plain rejected attempt (no success, no error) matches no branch, so
                // the prompt stays up for another try.
                if (error is UnauthorizedAccessException)
                {
                    tcs.TrySetException(error);
                }
                else if (error is OperationCanceledException)
                {
                    tcs.TrySetResult(false);
                }
                else if (success)
                {
                    try
                    {
                        //save biometric credentials
                        var biometricCredentials = new BiometricCreds()
                        {
                            Email = email, 
                            Password = password
                        };
                        var json = JsonConvert.SerializeObject(biometricCredentials);
                        // This cipher is the one the prompt authenticated, taken from the result's
                        // CryptoObject, so DoFinal is allowed to use the key here.
                        var encryptedData = cipher!.DoFinal(Encoding.UTF8.GetBytes(json));
                        var encryptedJson = Convert.ToBase64String(encryptedData);
                        await SecureStorage.SetAsync(CredentialsEncryptedKey, encryptedJson);

                        // The IV is not secret, but it must match at decryption, so it is stored
                        // beside the ciphertext.
                        var iv = Convert.ToBase64String(cipher.GetIV());
                        await SecureStorage.SetAsync(IvKey, iv);

                        tcs.TrySetResult(success);
                    }
                    catch (Exception e)
                    {
                        // Any failure while encrypting or storing is logged and shown to the user,
                        // and completes the task with false instead of faulting it.
                        Logger.LogWarning(e, "Failed to encrypt biometric data");
                        _interactionService.ShowError("Save biometric data error. Try to clear application data and cache in system settings.");
                        tcs.TrySetResult(false);
                    }
                }
            });

            return tcs.Task;
        }


        public override Task<Tuple<bool, string?, string?>> GetCredentials()
        {
            var tcs = new TaskCompletionSource<Tuple<bool, string?, string?>>();

            // Step 1 - Get secret key
            var key = GetSecretKey();

            // Step 2 - Decrypt the user data
            var cipher = GetCipher();
            // Requires a stored IV from SaveCredentials; with none, no prompt is shown and the
            // result is false.
            var ivBase64 = SecureStorage.GetAsync(IvKey).GetAwaiter().GetResult();
            if (ivBase64 == null)
            {
                return Task.FromResult(new Tuple<bool, string?, string?>(false, null, null));
            }
            var iv = Convert.FromBase64String(ivBase64);
            // CBC decryption needs the exact IV used at save time, and the key still has to be
            // unlocked by the prompt before DoFinal can run.
            cipher.Init(CipherMode.DecryptMode, key, new IvParameterSpec(iv));

            var cryptoObject = new CryptoObject(cipher);

            // Step 3 - Confirm biometrics and read data
            var promptInfo = new PromptInfo.Builder()
                .SetTitle("Biometric login")
                .SetSubtitle("Log in using your biometric credentials")
                .SetNegativeButtonText("Use password")
                .Build();

            ShowBiometricPrompt(promptInfo, cryptoObject, async (success, error, cipher) =>
            {
                if (error is UnauthorizedAccessException)
                {
                    tcs.TrySetException(error);
                }
                else if(error is OperationCanceledException)
                {
                    tcs.TrySetResult(new Tuple<bool, string?, string?>(false, null, null));
                }
                else if (success)
                {
                    try
                    {
                        //read
                        var base64 = await SecureStorage.GetAsync(CredentialsEncryptedKey);
                        // If no ciphertext is stored, the null passed to FromBase64String throws,
                        // and the catch below turns that into a false result.
                        var data = Convert.FromBase64String(base64!);
                        var unencryptedData = cipher!.DoFinal(data);
                        var decryptedJson = Encoding.UTF8.GetString(unencryptedData);

                        // If the JSON deserializes to null, the result is still true, but with a
                        // null email and password.
                        var biometricCredentials = JsonConvert.DeserializeObject<BiometricCreds>(decryptedJson);

                        tcs.TrySetResult(new Tuple<bool, string?, string?>(success, biometricCredentials?.Email, biometricCredentials?.Password));
                    }
                    catch (Exception e)
                    {
                        Logger.LogWarning(e, "Failed to decrypt biometric credentials");
                        _interactionService.ShowError("Read biometric data error. Try to clear application data and cache in system settings.");
                        tcs.TrySetResult(new Tuple<bool, string?, string?>(false, null, null));
                    }
                }
            });

            return tcs.Task;
        }


        /// <summary>
        /// Only the key alias is checked; this does not confirm that ciphertext and IV are present
        /// in secure storage.
        /// </summary>
        public override bool CredentialsExists()
        {
            var keyStore = KeyStore.GetInstance(AndroidKeyStore);
            keyStore!.Load(null);

            return keyStore.ContainsAlias(CredentialsKey);
        }


        /// <summary>
        /// When the alias exists, the key and both secure-storage entries are removed together and
        /// the result is true. Otherwise nothing is removed, including any stored ciphertext or IV,
        /// and the result is false.
        /// </summary>
        public override bool RemoveCredentials()
        {
            var keyStore = KeyStore.GetInstance(AndroidKeyStore);
            keyStore!.Load(null);

            if (keyStore.ContainsAlias(CredentialsKey))
            {
                keyStore.DeleteEntry(CredentialsKey);
                SecureStorage.Remove(CredentialsEncryptedKey);
                SecureStorage.Remove(IvKey);

                return true;
            }

            return false;
        }

        #endregion

        #region Private Methods

        private void ShowBiometricPrompt(PromptInfo promptInfo, CryptoObject? cryptoObject, Action<bool, Exception?, Cipher?> onResult)
        {
            // Using the main executor runs every callback on the UI thread, so the result handlers
            // can call ShowError directly.
            IExecutor executor = ContextCompat.GetMainExecutor(Application.Context);
            var callback = new BiometricAuthenticationCallback(onResult);

            // The top activity must be an AppCompatActivity, since BiometricPrompt hosts its
            // dialog in that activity; any other activity type makes this cast throw.
            var prompt = new BiometricPrompt((AppCompatActivity)_topActivityService.Activity!, executor, callback);

            // With a crypto object, a successful prompt unlocks the key for that cipher; the plain
            // form only checks the user.
            if (cryptoObject != null)
            {
                prompt.Authenticate(promptInfo, cryptoObject);
            }
            else
            {
                prompt.Authenticate(promptInfo);
            }
        }


        /// <summary>
        /// Creates an AES key inside the Android keystore under the spec's alias; the key material
        /// is never returned to the app.
        /// </summary>
        private void GenerateSecretKey(KeyGenParameterSpec keyGenParameterSpec)
        {
            var keyGenerator = KeyGenerator.GetInstance(KeyProperties.KeyAlgorithmAes, AndroidKeyStore);
            keyGenerator!.Init(keyGenParameterSpec);
            keyGenerator.GenerateKey();
        }


        /// <summary>
        /// The Android keystore is loaded with no parameters and read without a password; the key
        /// is looked up by its alias.
        /// </summary>
        private IKey GetSecretKey()
        {
            var keyStore = KeyStore.GetInstance(AndroidKeyStore);
            keyStore!.Load(null);

            return keyStore.GetKey(CredentialsKey, null)!;
        }


        /// <summary>
        /// The transformation must match the block mode and padding fixed when the key was
        /// generated, or the keystore rejects the key at Init.
        /// </summary>
        private Cipher GetCipher()
        {
            return Cipher.GetInstance(
                $"{KeyProperties.KeyAlgorithmAes}/{KeyProperties.BlockModeCbc}/{KeyProperties.EncryptionPaddingPkcs7}")!;
        }

        #endregion

        #region BiometricAuthenticationCallback

        /// <summary>
        /// Folds the prompt's three callbacks into one (success, error, cipher) delegate that the
        /// calling methods branch on.
        /// </summary>
        private class BiometricAuthenticationCallback : AuthenticationCallback
        {
            private readonly Action<bool, Exception?, Cipher?> _onResult;

            public BiometricAuthenticationCallback(Action<bool, Exception?, Cipher?> onResult)
            {
                _onResult = onResult;
            }


            public override void OnAuthenticationSucceeded(AuthenticationResult? result)
            {
                _onResult?.Invoke(true, null, result?.CryptoObject?.Cipher);
            }


            /// <summary>
            /// Raised for a rejected biometric while the prompt stays open; the handlers above
            /// ignore this combination.
            /// </summary>
            public override void OnAuthenticationFailed()
            {
                _onResult?.Invoke(false, null, null);
            }


            public override void OnAuthenticationError(int errorCode, ICharSequence? errString)
            {
                // The system cancel and the negative button ("Cancel" or "Use password") both
                // become OperationCanceledException, which callers map to a false result.
                if (errorCode == BiometricPrompt.ErrorUserCanceled || errorCode == BiometricPrompt.ErrorNegativeButton)
                {
                    _onResult?.Invoke(false, new OperationCanceledException(), null);
                }
                else
                {
                    // Every other error code is reported as UnauthorizedAccessException carrying
                    // the system's error text.
                    _onResult?.Invoke(false, new UnauthorizedAccessException(errString!.ToString()), null);
                }
            }
        }

        #endregion

        #region BiometricCredentials

        /// <summary>
        /// JSON shape of the encrypted payload; either field can be null after deserialization.
        /// </summary>
        private class BiometricCreds
        {
            public string? Email { get; set; }

            public string? Password { get; set; }
        }

        #endregion
    }
}
