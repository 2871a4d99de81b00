// Stand-in for Mono.Android's Java bridge (Java.Lang, Java.IO, Java.Util, Java.Security, Javax.Crypto): plain managed objects, no Java VM behind them.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Security.Cryptography;
using Android.Runtime;

namespace Java.Lang
{
    public class Object : IDisposable, IJavaObject, Java.Interop.IJavaPeerable
    {
        public Object() { }
        public Object(IntPtr handle, JniHandleOwnership transfer) { SetHandle(handle, transfer); }
        public IntPtr Handle { get; private set; }
        protected void SetHandle(IntPtr value, JniHandleOwnership transfer) { Handle = value; JNIEnv.SetRef(value, this); }
        protected virtual IntPtr ThresholdClass => IntPtr.Zero;
        protected virtual Type ThresholdType => GetType();
        public virtual Java.Interop.JniPeerMembers JniPeerMembers => null;
        public Class Class => Class.FromType(GetType());
        // No Java VM: a handle names only an object made on this side.
        public static T GetObject<T>(IntPtr handle, JniHandleOwnership transfer) where T : class => JNIEnv.Deref(handle) as T;
        public static T GetObject<T>(IntPtr jnienv, IntPtr handle, JniHandleOwnership transfer) where T : class => JNIEnv.Deref(handle) as T;
        public void Dispose() { Dispose(true); GC.SuppressFinalize(this); }
        protected virtual void Dispose(bool disposing) { }
        public static explicit operator int(Object value) => Convert.ToInt32(((Box)value).Value);
        public static explicit operator float(Object value) => Convert.ToSingle(((Box)value).Value);
        public static explicit operator string(Object value) => value?.ToString();
        public static implicit operator Object(string value) => value == null ? null : new String(value);
        public static implicit operator Object(int value) => new Box(value);
        public static implicit operator Object(long value) => new Box(value);
        public static implicit operator Object(bool value) => new Box(value);
        public static implicit operator Object(double value) => new Box(value);
        public static explicit operator long(Object value) => Convert.ToInt64(((Box)value).Value);
        public static explicit operator bool(Object value) => Convert.ToBoolean(((Box)value).Value);
        internal static Object FromValue(object value) => new Box(value);
        sealed class Box : Object
        {
            internal readonly object Value;
            internal Box(object value) { Value = value; }
            public override string ToString() => Convert.ToString(Value, System.Globalization.CultureInfo.InvariantCulture);
            public override bool Equals(object obj) => obj is Box b && Equals(Value, b.Value);
            public override int GetHashCode() => Value?.GetHashCode() ?? 0;
        }
    }

    public interface ICharSequence { string ToString(); }
    public sealed class String : Object, ICharSequence
    {
        readonly string _s;
        public String(string s) { _s = s ?? ""; }
        public override string ToString() => _s;
    }

    public class Enum : Object
    {
        protected Enum(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }
    }

    public class Exception : System.Exception
    {
        public Exception() { }
        public Exception(string message) : base(message) { }
        public void PrintStackTrace() => Console.Error.WriteLine(this);
    }
    public class IllegalArgumentException : Exception
    {
        public IllegalArgumentException(string message = null) : base(message) { }
    }

    public interface IRunnable { void Run(); }
    public class Runnable : Object, IRunnable
    {
        readonly Action _action;
        public Runnable(Action action) { _action = action; }
        public virtual void Run() => _action?.Invoke();
    }

    public sealed class ClassLoader : Object { }

    public sealed class Class : Object
    {
        static readonly ConcurrentDictionary<string, Type> Types = new();
        public Type Type { get; private init; }
        public string Name => Type.FullName;
        public ClassLoader ClassLoader { get; } = new();
        public static Class FromType(Type type) { Types[type.FullName] = type; return new Class { Type = type }; }
        public static Type ForName(string name) => Types.TryGetValue(name, out var t) ? t : Type.GetType(name);
        // Framework internals are not there to be reached by reflection.
        public Reflect.Field GetDeclaredField(string name) => throw new Exception("NoSuchFieldException: " + name);
        public Reflect.Method GetDeclaredMethod(string name, params Class[] parameterTypes) => throw new Exception("NoSuchMethodException: " + name);
    }
}

namespace Java.Lang.Reflect
{
    public sealed class Field : Java.Lang.Object
    {
        public bool Accessible { get; set; }
        /// <summary>
        /// Always returns null, whatever the field holds, unlike Java reflection, which returns the
        /// field's value.
        /// </summary>
        public Java.Lang.Object Get(Java.Lang.Object obj) => null;
    }
    public sealed class Method : Java.Lang.Object
    {
        public bool Accessible { get; set; }
        public Java.Lang.Object Invoke(Java.Lang.Object obj, params Java.Lang.Object[] args) => null;
    }
}

namespace Java.IO
{
    public class File : Java.Lang.Object
    {
        public File(string path) { Path = path; }
        public File(File dir, string name) { Path = System.IO.Path.Combine(dir.Path, name); }
        public File(string dir, string name) { Path = System.IO.Path.Combine(dir, name); }
        public string Path { get; }
        public string AbsolutePath => System.IO.Path.GetFullPath(Path);
        public override string ToString() => Path;
    }
}

namespace Java.Util
{
    public sealed class Locale : Java.Lang.Object
    {
        public static Locale Default => new();
        public override string ToString() => System.Globalization.CultureInfo.CurrentCulture.Name.Replace('-', '_');
    }
    public sealed class Currency : Java.Lang.Object
    {
        public string CurrencyCode { get; private init; }
        public static Currency GetInstance(Locale locale)
        {
            // The locale argument is ignored and the host's current culture is used. A culture
            // with no region gives "USD" here, where Java throws IllegalArgumentException.
            try { return new Currency { CurrencyCode = new System.Globalization.RegionInfo(System.Globalization.CultureInfo.CurrentCulture.Name).ISOCurrencySymbol }; }
            catch (ArgumentException) { return new Currency { CurrencyCode = "USD" }; }
        }
    }
}

namespace Java.Util.Concurrent
{
    public interface IExecutor { void Execute(Java.Lang.IRunnable command); }
}

namespace Java.Nio
{
    public sealed class ByteBuffer : Java.Lang.Object { }
}

namespace Java.Net
{
    public static class URLDecoder
    {
        /// <summary>
        /// The enc argument is ignored. Uri.UnescapeDataString always decodes as UTF-8 and leaves
        /// bad percent sequences as they are, where Java throws.
        /// </summary>
        public static string Decode(string s, string enc) => Uri.UnescapeDataString(s.Replace('+', ' '));
    }
}

namespace Java.Security
{
    public interface IKey { byte[] GetEncoded(); }

    // The "AndroidKeyStore": secret keys kept as files in the device's data folder.
    public sealed class KeyStore : Java.Lang.Object
    {
        static string Dir => System.IO.Directory.CreateDirectory(System.IO.Path.Combine(Android.App.Device.DataDir, "keystore")).FullName;
        static string PathOf(string alias) => System.IO.Path.Combine(Dir, alias + ".key");
        public static KeyStore GetInstance(string type) => new();
        /// <summary>
        /// Does nothing. Each alias is a plain file under the device data folder, and the password
        /// passed to GetKey is never checked.
        /// </summary>
        public void Load(Java.Security.KeyStore.ILoadStoreParameter param) { }
        public bool ContainsAlias(string alias) => System.IO.File.Exists(PathOf(alias));
        public void DeleteEntry(string alias) => System.IO.File.Delete(PathOf(alias));
        public IKey GetKey(string alias, char[] password) => ContainsAlias(alias) ? new Javax.Crypto.SecretKey(System.IO.File.ReadAllBytes(PathOf(alias))) : null;
        internal static void Store(string alias, byte[] key) => System.IO.File.WriteAllBytes(PathOf(alias), key);
        public interface ILoadStoreParameter { }
    }
}

namespace Java.Security.Spec
{
    public interface IAlgorithmParameterSpec { }
}

namespace Javax.Crypto
{
    public interface ISecretKey : Java.Security.IKey { }
    public sealed class SecretKey : Java.Lang.Object, ISecretKey
    {
        readonly byte[] _key;
        public SecretKey(byte[] key) { _key = key; }
        /// <summary>
        /// Returns the raw key bytes. On Android, keys held in the AndroidKeyStore give null here
        /// because they cannot be exported.
        /// </summary>
        public byte[] GetEncoded() => _key;
    }

    public sealed class KeyGenerator : Java.Lang.Object
    {
        string _alias;
        public static KeyGenerator GetInstance(string algorithm, string provider) => new();
        public void Init(Java.Security.Spec.IAlgorithmParameterSpec spec) => _alias = (spec as Android.Security.Keystore.KeyGenParameterSpec)?.KeystoreAlias;
        public ISecretKey GenerateKey()
        {
            // Always 32 random bytes, whatever key size the spec asks for. The algorithm and
            // provider given to GetInstance are ignored.
            var key = RandomNumberGenerator.GetBytes(32);
            if (_alias != null) Java.Security.KeyStore.Store(_alias, key);
            return new SecretKey(key);
        }
    }

    public enum CipherMode { EncryptMode = 1, DecryptMode = 2 }

    // AES/CBC/PKCS7 done with System.Security.Cryptography.
    public sealed class Cipher : Java.Lang.Object
    {
        Aes _aes;
        CipherMode _mode;
        public static Cipher GetInstance(string transformation) => new();
        public void Init(CipherMode mode, Java.Security.IKey key) => Init(mode, key, null);
        public void Init(CipherMode mode, Java.Security.IKey key, Java.Security.Spec.IAlgorithmParameterSpec spec)
        {
            _mode = mode;
            _aes = Aes.Create();
            _aes.Key = key.GetEncoded();
            if (spec is Spec.IvParameterSpec iv) _aes.IV = iv.GetIV(); else _aes.GenerateIV();
        }
        public byte[] GetIV() => _aes.IV;
        public byte[] DoFinal(byte[] input) => _mode == CipherMode.EncryptMode
            ? _aes.EncryptCbc(input, _aes.IV, PaddingMode.PKCS7)
            : _aes.DecryptCbc(input, _aes.IV, PaddingMode.PKCS7);
    }
}

namespace Javax.Crypto.Spec
{
    public sealed class IvParameterSpec : Java.Lang.Object, Java.Security.Spec.IAlgorithmParameterSpec
    {
        readonly byte[] _iv;
        public IvParameterSpec(byte[] iv) { _iv = iv; }
        public byte[] GetIV() => _iv;
    }
}
