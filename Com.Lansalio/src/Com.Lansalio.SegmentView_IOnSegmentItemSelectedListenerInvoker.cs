/*
 * Wraps a Java object that implements the listener interface so that managed code can call it, and
 * also holds the static connectors Java uses to reach managed implementations. Construction checks
 * that the handle really is an instance of the interface, then keeps a global reference to the
 * object's runtime class. Each outgoing call looks up its method ID on that class once and caches
 * it per wrapper. The n_ methods run in the other direction: Java calls them with a raw instance
 * handle, and they find the managed peer and forward the int to it.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Lansalio {

	public partial class SegmentView {

		[Register ("com/lansalio/SegmentView$OnSegmentItemSelectedListener", DoNotGenerateAcw=true)]
		internal class IOnSegmentItemSelectedListenerInvoker : global::Java.Lang.Object, SegmentView.IOnSegmentItemSelectedListener {
			internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/lansalio/SegmentView$OnSegmentItemSelectedListener", typeof (IOnSegmentItemSelectedListenerInvoker));

			/// <summary>
			/// The interface class itself, used only by Validate; the per-instance class_ref holds
			/// the concrete class instead.
			/// </summary>
			static IntPtr java_class_ref {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			/// <summary>
			/// Reports the object's own runtime class rather than the interface.
			/// </summary>
			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			IntPtr class_ref;

			public static new SegmentView.IOnSegmentItemSelectedListener GetObject (IntPtr handle, JniHandleOwnership transfer)
			{
				return global::Java.Lang.Object.GetObject<SegmentView.IOnSegmentItemSelectedListener> (handle, transfer);
			}

			/// <summary>
			/// Runs inside the base-constructor argument, so a handle of the wrong type throws
			/// before any wrapper state exists. The message names the actual Java class.
			/// </summary>
			static IntPtr Validate (IntPtr handle)
			{
				if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
					throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
							JNIEnv.GetClassNameFromInstance (handle), "com.lansalio.SegmentView.OnSegmentItemSelectedListener"));
				return handle;
			}

			/// <summary>
			/// Releases the global class reference once. Zeroing the field stops a second Dispose
			/// from deleting it again.
			/// </summary>
			protected override void Dispose (bool disposing)
			{
				if (this.class_ref != IntPtr.Zero)
					JNIEnv.DeleteGlobalRef (this.class_ref);
				this.class_ref = IntPtr.Zero;
				base.Dispose (disposing);
			}

			public IOnSegmentItemSelectedListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
			{
				// GetObjectClass returns a local reference, which is only valid until the current
				// JNI frame returns. It is promoted to a global reference because class_ref is
				// used for the wrapper's whole lifetime, and the local one is then freed.
				IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
				this.class_ref = JNIEnv.NewGlobalRef (local_ref);
				JNIEnv.DeleteLocalRef (local_ref);
			}

			static Delegate cb_onSegmentItemReselected_I;
#pragma warning disable 0169
			/// <summary>
			/// Built once and kept in a static field, so the delegate stays reachable for as long
			/// as Java may call through it.
			/// </summary>
			static Delegate GetOnSegmentItemReselected_IHandler ()
			{
				if (cb_onSegmentItemReselected_I == null)
					cb_onSegmentItemReselected_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, Int32>) n_OnSegmentItemReselected_I);
				return cb_onSegmentItemReselected_I;
			}

			static void n_OnSegmentItemReselected_I (IntPtr jnienv, IntPtr native__this, int p0)
			{
				// DoNotTransfer: the instance handle belongs to the JNI caller and must not be
				// released here.
				global::Com.Lansalio.SegmentView.IOnSegmentItemSelectedListener __this = global::Java.Lang.Object.GetObject<global::Com.Lansalio.SegmentView.IOnSegmentItemSelectedListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				__this.OnSegmentItemReselected (p0);
			}
#pragma warning restore 0169

			IntPtr id_onSegmentItemReselected_I;
			public unsafe void OnSegmentItemReselected (int p0)
			{
				// The method ID is looked up lazily on class_ref, so it resolves against the
				// concrete class; it is then reused for every later call on this wrapper.
				if (id_onSegmentItemReselected_I == IntPtr.Zero)
					id_onSegmentItemReselected_I = JNIEnv.GetMethodID (class_ref, "onSegmentItemReselected", "(I)V");
				// A single stack-allocated argument slot holds the int, which goes to Java
				// unchanged.
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				JNIEnv.CallVoidMethod (Handle, id_onSegmentItemReselected_I, __args);
			}

			static Delegate cb_onSegmentItemSelected_I;
#pragma warning disable 0169
			static Delegate GetOnSegmentItemSelected_IHandler ()
			{
				if (cb_onSegmentItemSelected_I == null)
					cb_onSegmentItemSelected_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, Int32>) n_OnSegmentItemSelected_I);
				return cb_onSegmentItemSelected_I;
			}

			static void n_OnSegmentItemSelected_I (IntPtr jnienv, IntPtr native__this, int p0)
			{
				global::Com.Lansalio.SegmentView.IOnSegmentItemSelectedListener __this = global::Java.Lang.Object.GetObject<global::Com.Lansalio.SegmentView.IOnSegmentItemSelectedListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				__this.OnSegmentItemSelected (p0);
			}
#pragma warning restore 0169

			IntPtr id_onSegmentItemSelected_I;
			public unsafe void OnSegmentItemSelected (int p0)
			{
				if (id_onSegmentItemSelected_I == IntPtr.Zero)
					id_onSegmentItemSelected_I = JNIEnv.GetMethodID (class_ref, "onSegmentItemSelected", "(I)V");
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				JNIEnv.CallVoidMethod (Handle, id_onSegmentItemSelected_I, __args);
			}

		}
	}
}
