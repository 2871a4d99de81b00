// Stand-in for Mono.Android's JNI layer (Android.Runtime, Java.Interop) used by the generated bindings: there is no Java VM; a call on a
// class this side carries (JavaClass) runs it, every other JNI call is accepted and answers a default.
using System;
using System.Collections.Concurrent;
using System.Threading;
using System.Runtime.InteropServices;

namespace Android.Runtime
{
    public enum JniHandleOwnership { DoNotTransfer = 0, TransferLocalRef = 1, TransferGlobalRef = 2 }
    public interface IJavaObject : IDisposable { IntPtr Handle { get; } }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
    public sealed class RegisterAttribute : Attribute
    {
        /// <summary>
        /// Both constructors discard their arguments, so unlike Mono.Android's attribute there are
        /// no Name, Signature or Connector values to read back.
        /// </summary>
        public RegisterAttribute(string name) { }
        public RegisterAttribute(string name, string signature, string connector) { }
        public bool DoNotGenerateAcw { get; set; }
        public int ApiSince { get; set; }
    }
    [AttributeUsage(AttributeTargets.All)] public sealed class GeneratedEnumAttribute : Attribute { }
    [AttributeUsage(AttributeTargets.All)] public sealed class PreserveAttribute : Attribute { public bool AllMembers { get; set; } }

    [StructLayout(LayoutKind.Explicit)]
    public struct JValue
    {
        [FieldOffset(0)] long _j;
        [FieldOffset(0)] double _d;
        [FieldOffset(0)] IntPtr _l;
        public JValue(bool value) : this() { _j = value ? 1 : 0; }
        public JValue(int value) : this() { _j = value; }
        public JValue(long value) : this() { _j = value; }
        public JValue(float value) : this() { _d = value; }
        public JValue(double value) : this() { _d = value; }
        public JValue(IntPtr value) : this() { _l = value; }
        public JValue(IJavaObject value) : this() { _l = value?.Handle ?? IntPtr.Zero; }
    }

    public static class JNINativeWrapper
    {
        /// <summary>
        /// Mono.Android returns a wrapper that carries exceptions across JNI. Here the delegate
        /// comes back unchanged.
        /// </summary>
        public static Delegate CreateDelegate(Delegate dlg) => dlg;
    }

    public class XAPeerMembers : Java.Interop.JniPeerMembers
    {
        public XAPeerMembers(string jniPeerTypeName, Type managedPeerType) : base(jniPeerTypeName, managedPeerType) { }
    }

    public static class JNIEnv
    {
        // A handle names a string or an object made on this side; objects are held weakly, as their peers are.
        static readonly ConcurrentDictionary<IntPtr, object> Refs = new();
        static long _lastRef;
        internal static IntPtr NewRef(object value)
        {
            if (value == null) return IntPtr.Zero;
            var handle = (IntPtr)Interlocked.Increment(ref _lastRef);
            Refs[handle] = value;
            return handle;
        }
        internal static void SetRef(IntPtr handle, Java.Lang.Object peer) { if (handle != IntPtr.Zero) Refs[handle] = new WeakReference(peer); }
        internal static object Deref(IntPtr handle) =>
            handle != IntPtr.Zero && Refs.TryGetValue(handle, out var value) ? (value is WeakReference weak ? weak.Target : value) : null;
        /// <summary>
        /// Nothing is looked up in a Java VM. Class, method and field ids are all IntPtr.Zero. The
        /// Call, Get and Set methods below ignore their handles and return 0, false or IntPtr.Zero.
        /// </summary>
        public static IntPtr FindClass(string classname) => IntPtr.Zero;
        public static IntPtr FindClass(string classname, ref IntPtr cachedJniClassHandle) => cachedJniClassHandle;
        public static IntPtr GetMethodID(IntPtr kls, string name, string signature) => IntPtr.Zero;
        public static IntPtr GetStaticMethodID(IntPtr kls, string name, string signature) => IntPtr.Zero;
        public static IntPtr GetFieldID(IntPtr kls, string name, string signature) => IntPtr.Zero;
        public static IntPtr GetStaticFieldID(IntPtr kls, string name, string signature) => IntPtr.Zero;
        public static IntPtr GetObjectClass(IntPtr obj) => IntPtr.Zero;
        public static bool IsInstanceOf(IntPtr obj, IntPtr klass) => false;
        public static string GetClassNameFromInstance(IntPtr handle) => null;
        /// <summary>
        /// NewGlobalRef hands back the handle it was given, and DeleteGlobalRef does nothing.
        /// Neither creates or releases a separate reference.
        /// </summary>
        public static IntPtr NewGlobalRef(IntPtr handle) => handle;
        public static void DeleteGlobalRef(IntPtr handle) { }
        /// <summary>
        /// Only handles that name strings are dropped from Refs. Object handles stay.
        /// </summary>
        public static void DeleteLocalRef(IntPtr handle) { if (Deref(handle) is string) Refs.TryRemove(handle, out _); }
        public static IntPtr ToLocalJniHandle(IJavaObject value) => value?.Handle ?? IntPtr.Zero;
        public static IntPtr NewString(string text) => NewRef(text);
        /// <summary>
        /// Only strings made by NewString on this side can be read back; any other handle gives
        /// null.
        /// </summary>
        public static string GetString(IntPtr value, JniHandleOwnership transfer)
        {
            var text = Deref(value) as string;
            if (transfer == JniHandleOwnership.TransferLocalRef) DeleteLocalRef(value);
            return text;
        }
        /// <summary>
        /// No array crosses: NewArray answers IntPtr.Zero and GetArray null.
        /// </summary>
        public static IntPtr NewArray(int[] array) => IntPtr.Zero;
        public static IntPtr NewArray(float[] array) => IntPtr.Zero;
        public static Array GetArray(IntPtr array, JniHandleOwnership transfer, Type elementType) => null;
        public static unsafe IntPtr StartCreateInstance(Type type, string signature, JValue* parms) => IntPtr.Zero;
        public static unsafe IntPtr StartCreateInstance(IntPtr klass, IntPtr ctor, JValue* parms) => IntPtr.Zero;
        /// <summary>
        /// This overload stores the class name under a fresh handle, while the pointer overloads
        /// above answer IntPtr.Zero.
        /// </summary>
        public static IntPtr StartCreateInstance(string jniClassName, string signature) => NewRef(jniClassName);
        public static unsafe void FinishCreateInstance(IntPtr instance, string signature, JValue* parms) { }
        public static unsafe void FinishCreateInstance(IntPtr instance, IntPtr klass, IntPtr ctor, JValue* parms) { }
        public static void FinishCreateInstance(IntPtr instance, string signature) { }
        public static IntPtr GetObjectField(IntPtr obj, IntPtr field) => IntPtr.Zero;
        public static IntPtr GetStaticObjectField(IntPtr klass, IntPtr field) => IntPtr.Zero;
        public static int GetIntField(IntPtr obj, IntPtr field) => 0;
        public static float GetFloatField(IntPtr obj, IntPtr field) => 0;
        public static void SetField(IntPtr obj, IntPtr field, IntPtr value) { }
        public static void SetField(IntPtr obj, IntPtr field, int value) { }
        public static void SetField(IntPtr obj, IntPtr field, float value) { }
        public static void CallVoidMethod(IntPtr obj, IntPtr method) { }
        public static unsafe void CallVoidMethod(IntPtr obj, IntPtr method, JValue* parms) { }
        public static void CallNonvirtualVoidMethod(IntPtr obj, IntPtr klass, IntPtr method) { }
        public static unsafe void CallNonvirtualVoidMethod(IntPtr obj, IntPtr klass, IntPtr method, JValue* parms) { }
        public static int CallIntMethod(IntPtr obj, IntPtr method) => 0;
        public static unsafe int CallIntMethod(IntPtr obj, IntPtr method, JValue* parms) => 0;
        public static int CallNonvirtualIntMethod(IntPtr obj, IntPtr klass, IntPtr method) => 0;
        public static unsafe int CallNonvirtualIntMethod(IntPtr obj, IntPtr klass, IntPtr method, JValue* parms) => 0;
        public static float CallFloatMethod(IntPtr obj, IntPtr method) => 0;
        public static unsafe float CallFloatMethod(IntPtr obj, IntPtr method, JValue* parms) => 0;
        public static float CallNonvirtualFloatMethod(IntPtr obj, IntPtr klass, IntPtr method) => 0;
        public static unsafe float CallNonvirtualFloatMethod(IntPtr obj, IntPtr klass, IntPtr method, JValue* parms) => 0;
        public static bool CallBooleanMethod(IntPtr obj, IntPtr method) => false;
        public static unsafe bool CallBooleanMethod(IntPtr obj, IntPtr method, JValue* parms) => false;
        public static bool CallNonvirtualBooleanMethod(IntPtr obj, IntPtr klass, IntPtr method) => false;
        public static unsafe bool CallNonvirtualBooleanMethod(IntPtr obj, IntPtr klass, IntPtr method, JValue* parms) => false;
        public static IntPtr CallObjectMethod(IntPtr obj, IntPtr method) => IntPtr.Zero;
        public static unsafe IntPtr CallObjectMethod(IntPtr obj, IntPtr method, JValue* parms) => IntPtr.Zero;
        public static IntPtr CallNonvirtualObjectMethod(IntPtr obj, IntPtr klass, IntPtr method) => IntPtr.Zero;
        public static unsafe IntPtr CallNonvirtualObjectMethod(IntPtr obj, IntPtr klass, IntPtr method, JValue* parms) => IntPtr.Zero;
        public static IntPtr CallStaticObjectMethod(IntPtr klass, IntPtr method) => IntPtr.Zero;
        public static unsafe IntPtr CallStaticObjectMethod(IntPtr klass, IntPtr method, JValue* parms) => IntPtr.Zero;
    }

    public static class Extensions
    {
        /// <summary>
        /// Mono.Android checks the Java type and can make a new wrapper of type T. Here this is a
        /// plain C# cast, which throws InvalidCastException when the instance does not implement T.
        /// </summary>
        public static T JavaCast<T>(this IJavaObject instance) where T : class, IJavaObject => (T)(object)instance;
    }
}

namespace Java.Interop
{
    using Android.Runtime;

    public interface IJavaPeerable : IDisposable { }

    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Constructor)]
    public sealed class ExportAttribute : Attribute
    {
        public ExportAttribute() { }
        public ExportAttribute(string name) { Name = name; }
        public string Name { get; }
    }

    public struct JniObjectReference
    {
        public JniObjectReference(IntPtr handle) { Handle = handle; }
        public IntPtr Handle { get; }
    }

    [StructLayout(LayoutKind.Explicit)]
    public struct JniArgumentValue
    {
        [FieldOffset(0)] long _j;
        [FieldOffset(0)] double _d;
        [FieldOffset(0)] IntPtr _l;
        public JniArgumentValue(bool value) : this() { _j = value ? 1 : 0; }
        public JniArgumentValue(int value) : this() { _j = value; }
        public JniArgumentValue(long value) : this() { _j = value; }
        public JniArgumentValue(float value) : this() { _d = value; }
        public JniArgumentValue(double value) : this() { _d = value; }
        public JniArgumentValue(IntPtr value) : this() { _l = value; }
        internal int Int32 => (int)_j;
        internal object Object => JNIEnv.Deref(_l);
    }

    /// <summary>A Java class of a vendor library, carried on this side: it answers the JNI calls its binding makes on a peer.</summary>
    abstract class JavaClass
    {
        static readonly System.Collections.Generic.Dictionary<string, JavaClass> Classes = new() { ["com/lansalio/SegmentView"] = new SegmentViewClass() };
        internal static JavaClass For(string jniTypeName) => Classes.TryGetValue(jniTypeName, out var c) ? c : null;
        public virtual void Create(IJavaPeerable self) { }
        /// <summary>Runs the method named by "name.(signature)"; answers its result, or null for a method it does not carry.</summary>
        public abstract unsafe object Invoke(IJavaPeerable self, string name, JniArgumentValue* args);
    }

    public class JniPeerMembers
    {
        public JniPeerMembers(string jniPeerTypeName, Type managedPeerType)
        {
            ManagedPeerType = managedPeerType;
            JniPeerType = new JniType();
            InstanceMethods = new JniInstanceMethods(JavaClass.For(jniPeerTypeName));
        }
        public Type ManagedPeerType { get; }
        public JniType JniPeerType { get; }
        public JniInstanceMethods InstanceMethods { get; }

        public sealed class JniType { public JniObjectReference PeerReference => default; }

        public sealed class JniInstanceMethods
        {
            readonly JavaClass _class;
            internal JniInstanceMethods(JavaClass javaClass) { _class = javaClass; }
            /// <summary>
            /// No Java object is made; the reference holds IntPtr.Zero.
            /// </summary>
            public unsafe JniObjectReference StartCreateInstance(string constructorSignature, Type declaringType, JniArgumentValue* parameters) => default;
            public unsafe void FinishCreateInstance(string constructorSignature, IJavaPeerable self, JniArgumentValue* parameters) => _class?.Create(self);
            public unsafe void InvokeVirtualVoidMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => _class?.Invoke(self, encodedMember, parameters);
            /// <summary>
            /// A class not carried by JavaClass, or a method it does not carry, answers 0 here.
            /// </summary>
            public unsafe int InvokeVirtualInt32Method(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) =>
                _class?.Invoke(self, encodedMember, parameters) is int value ? value : 0;
            /// <summary>
            /// Such a call yields a reference to IntPtr.Zero, since NewRef gives IntPtr.Zero for
            /// null.
            /// </summary>
            public unsafe JniObjectReference InvokeVirtualObjectMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) =>
                new(JNIEnv.NewRef(_class?.Invoke(self, encodedMember, parameters)));
        }
    }

    public static class EventHelper
    {
        public static void AddEventHandler<TInterface, TImplementor>(ref WeakReference implementor, Func<TImplementor> creator, Action<TInterface> setListener, Action<TImplementor> add)
            where TImplementor : Java.Lang.Object, TInterface
        {
            if (implementor?.Target is not TImplementor impl)
            {
                impl = creator();
                implementor = new WeakReference(impl, true);
                setListener(impl);
            }
            add(impl);
        }

        public static void RemoveEventHandler<TInterface, TImplementor>(ref WeakReference implementor, Func<TImplementor, bool> empty, Action<TInterface> unsetListener, Action<TImplementor> remove)
            where TImplementor : Java.Lang.Object, TInterface
        {
            if (implementor?.Target is not TImplementor impl) return;
            remove(impl);
            if (!empty(impl)) return;
            unsetListener(impl);
            implementor = null;
            impl.Dispose();
        }
    }
}
