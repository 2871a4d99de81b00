/*
 * Exposes a Java shimmer layout and its nested helper types (Mask, MaskAngle, MaskShape,
 * MaskTranslation) to managed code by forwarding their members across JNI to the Java object
 * behind Handle. Each wrapper resolves its Java class through class_ref and looks up field and
 * method IDs lazily, caching each in a static IntPtr slot that stays IntPtr.Zero until first use.
 * Managed-to-Java calls choose virtual or nonvirtual dispatch by comparing GetType() with
 * ThresholdType. Java-to-managed calls arrive through the n_ methods, reached via delegates built
 * by the handler getters named in each Register attribute. Object arguments and results cross as
 * JNI references whose ownership is set by the JniHandleOwnership value passed with them.
 */
using Android.Runtime;
using System;

namespace Com.Facebook.Shimmer
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.facebook.shimmer']/class[@name='ShimmerFrameLayout']"
	[global::Android.Runtime.Register ("com/facebook/shimmer/ShimmerFrameLayout", DoNotGenerateAcw=true)]
	public class ShimmerFrameLayout : global::Android.Widget.FrameLayout {
		/// <summary>
		/// Field ID for the Java mAnimator field. The getter and setter share it, so whichever runs
		/// first does the lookup, and later accesses reuse it. IntPtr.Zero means it has not been
		/// looked up yet.
		/// </summary>
		static IntPtr mAnimator_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.shimmer']/class[@name='ShimmerFrameLayout']/field[@name='mAnimator']"
		[Register ("mAnimator")]
		protected global::Android.Animation.ValueAnimator MAnimator {
			// Reads the Java field directly instead of calling a Java method. There is no virtual
			// or nonvirtual branch here, so a managed subclass cannot intercept this read the way
			// it can the property-backed methods further down.
			get {
				if (mAnimator_jfieldId == IntPtr.Zero)
					mAnimator_jfieldId = JNIEnv.GetFieldID (class_ref, "mAnimator", "Landroid/animation/ValueAnimator;");
				// GetObjectField yields a fresh local reference. TransferLocalRef hands that
				// reference to the returned ValueAnimator wrapper, which then owns and releases
				// it, so this path needs no DeleteLocalRef. The field is read again on every
				// access and nothing is cached on the managed side.
				return global::Java.Lang.Object.GetObject<global::Android.Animation.ValueAnimator> (JNIEnv.GetObjectField (Handle, mAnimator_jfieldId), JniHandleOwnership.TransferLocalRef);
			}

			// Writes value's Java object into the field of this instance. After SetField the Java
			// object holds its own reference through the field, which is why the temporary local
			// reference made below can be dropped straight away.
			set {
				if (mAnimator_jfieldId == IntPtr.Zero)
					mAnimator_jfieldId = JNIEnv.GetFieldID (class_ref, "mAnimator", "Landroid/animation/ValueAnimator;");
				// Makes a temporary local reference to value's Java object, which is only needed
				// for the SetField call that follows.
				IntPtr local_value = JNIEnv.ToLocalJniHandle (value);
				try {
					// The field ID must match the descriptor Landroid/animation/ValueAnimator; so
					// that the stored object has the type the Java field declares.
					JNIEnv.SetField (Handle, mAnimator_jfieldId, local_value);
				} finally {
					// Deleting in finally releases the local reference even when SetField throws.
					// The per-thread table of JNI local references is limited, so repeated leaks,
					// for example from a loop, would eventually exhaust it.
					JNIEnv.DeleteLocalRef (local_value);
				}
			}
		}

		/// <summary>
		/// Field ID slot for the Java mMaskBitmap field, typed as android.graphics.Bitmap by the
		/// descriptor used in both accessors.
		/// </summary>
		static IntPtr mMaskBitmap_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.shimmer']/class[@name='ShimmerFrameLayout']/field[@name='mMaskBitmap']"
		[Register ("mMaskBitmap")]
		protected global::Android.Graphics.Bitmap MMaskBitmap {
			// Like MAnimator, this accessor goes straight to the field and bypasses any Java
			// getter.
			get {
				if (mMaskBitmap_jfieldId == IntPtr.Zero)
					mMaskBitmap_jfieldId = JNIEnv.GetFieldID (class_ref, "mMaskBitmap", "Landroid/graphics/Bitmap;");
				// The Bitmap wrapper takes ownership of the local reference from GetObjectField,
				// so there is nothing left to delete on this path.
				return global::Java.Lang.Object.GetObject<global::Android.Graphics.Bitmap> (JNIEnv.GetObjectField (Handle, mMaskBitmap_jfieldId), JniHandleOwnership.TransferLocalRef);
			}

			// The setter stores a reference to value's Java Bitmap in the field. The managed
			// wrapper and the Java field then refer to the same Java object.
			set {
				if (mMaskBitmap_jfieldId == IntPtr.Zero)
					mMaskBitmap_jfieldId = JNIEnv.GetFieldID (class_ref, "mMaskBitmap", "Landroid/graphics/Bitmap;");
				// Temporary local reference used only for the SetField call below.
				IntPtr local_value = JNIEnv.ToLocalJniHandle (value);
				try {
					// Uses the cached mMaskBitmap_jfieldId, which was resolved above if this is
					// the first access.
					JNIEnv.SetField (Handle, mMaskBitmap_jfieldId, local_value);
				} finally {
					// Released in finally for the same reason as in the MAnimator setter, so a
					// throwing SetField cannot leak a local reference.
					JNIEnv.DeleteLocalRef (local_value);
				}
			}
		}

		/// <summary>
		/// Cache slot that JNIEnv.FindClass fills in on the first read of class_ref. Declaring it
		/// with new hides the FrameLayout base's slot, so this type resolves and keeps its own Java
		/// class.
		/// </summary>
		internal static new IntPtr java_class_handle;
		/// <summary>
		/// Every field, method and constructor lookup in ShimmerFrameLayout passes through this
		/// property, so the Java class is always resolved before any ID is requested from it.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				// FindClass treats the ref argument as a cache. The first call stores the class
				// handle in java_class_handle, and later calls return that stored handle without
				// another lookup by name.
				return JNIEnv.FindClass ("com/facebook/shimmer/ShimmerFrameLayout", ref java_class_handle);
			}
		}

		/// <summary>
		/// The Java class targeted by the nonvirtual calls in the else branches. It has to be this
		/// binding's own Java class so that a managed subclass calling a base member reaches the
		/// Java implementation.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		/// <summary>
		/// Compared with GetType() in every dispatching member. Equality means the object is
		/// exactly ShimmerFrameLayout, not a managed subclass, so a plain virtual JNI call cannot
		/// loop back into managed code.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return typeof (ShimmerFrameLayout); }
		}

		/// <summary>
		/// Used to wrap a Java object that already exists. With TransferLocalRef the wrapper takes
		/// over javaReference; with DoNotTransfer the caller keeps it.
		/// </summary>
		protected ShimmerFrameLayout (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Cached ID of the Java constructor taking Context, AttributeSet and int. It is only
		/// looked up on the path where the object is exactly ShimmerFrameLayout.
		/// </summary>
		static IntPtr id_ctor_Landroid_content_Context_Landroid_util_AttributeSet_I;
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.facebook.shimmer']/class[@name='ShimmerFrameLayout']/constructor[@name='ShimmerFrameLayout' and count(parameter)=3 and parameter[1][@type='android.content.Context'] and parameter[2][@type='android.util.AttributeSet'] and parameter[3][@type='int']]"
		[Register (".ctor", "(Landroid/content/Context;Landroid/util/AttributeSet;I)V", "")]
		public ShimmerFrameLayout (global::Android.Content.Context p0, global::Android.Util.IAttributeSet p1, int p2) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// The base call passes IntPtr.Zero, so Handle is normally still unset here. A non-zero
			// Handle means a Java object already exists and this managed peer is being attached to
			// it, and returning early avoids creating a second Java object.
			if (Handle != IntPtr.Zero)
				return;

			// The unsafe block is needed for the stackalloc'd JValue array. That array lives on
			// this method's stack, so it stays valid through both create-instance calls below.
			unsafe {
				// Slots are filled in the order of the Java constructor descriptor
				// (Landroid/content/Context;Landroid/util/AttributeSet;I)V, which is Context, then
				// AttributeSet, then int, returning void.
				JValue* __args = stackalloc JValue [3];
				__args [0] = new JValue (p0);
				__args [1] = new JValue (p1);
				// The int is stored by value in the JValue, so unlike p0 and p1 it needs no
				// reference and no keep-alive.
				__args [2] = new JValue (p2);
				// A managed subclass must be backed by a Java object of its own registered Java
				// type, not by a plain ShimmerFrameLayout. So this branch passes GetType() and the
				// descriptor string instead of using the cached constructor ID.
				if (GetType () != typeof (ShimmerFrameLayout)) {
					// StartCreateInstance allocates the Java object, and SetHandle binds it to
					// this peer before FinishCreateInstance runs the constructor. This order lets
					// calls made by the Java constructor back into overridden members find the
					// managed object.
					SetHandle (
							JNIEnv.StartCreateInstance (GetType (), "(Landroid/content/Context;Landroid/util/AttributeSet;I)V", __args),
							JniHandleOwnership.TransferLocalRef);
					// Runs the Java constructor that matches the descriptor on the object already
					// bound to Handle. The same argument array is reused, so its order must still
					// match the descriptor.
					JNIEnv.FinishCreateInstance (Handle, "(Landroid/content/Context;Landroid/util/AttributeSet;I)V", __args);
					return;
				}

				// Looks up <init>, which is JNI's name for a constructor, with the exact
				// three-parameter descriptor. Each constructor signature gets its own method ID
				// and its own cache slot.
				if (id_ctor_Landroid_content_Context_Landroid_util_AttributeSet_I == IntPtr.Zero)
					id_ctor_Landroid_content_Context_Landroid_util_AttributeSet_I = JNIEnv.GetMethodID (class_ref, "<init>", "(Landroid/content/Context;Landroid/util/AttributeSet;I)V");
				// Same split creation as in the subclass branch, but here the class and
				// constructor are known up front, so the cached ID is used.
				SetHandle (
						JNIEnv.StartCreateInstance (class_ref, id_ctor_Landroid_content_Context_Landroid_util_AttributeSet_I, __args),
						JniHandleOwnership.TransferLocalRef);
				// After this call the Java constructor has finished and Handle refers to a fully
				// built ShimmerFrameLayout.
				JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Landroid_content_Context_Landroid_util_AttributeSet_I, __args);
				// The JValue array holds only raw handles. These KeepAlive calls keep the Context
				// and AttributeSet wrappers reachable until the Java constructor has returned, so
				// the collector cannot finalize them and release their references mid-call.
				GC.KeepAlive (p0);
				GC.KeepAlive (p1);
			}
		}

		/// <summary>
		/// Separate slot for the two-argument constructor. A JNI method ID names one exact
		/// signature, so sharing a slot with another constructor would call the wrong one.
		/// </summary>
		static IntPtr id_ctor_Landroid_content_Context_Landroid_util_AttributeSet_;
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.facebook.shimmer']/class[@name='ShimmerFrameLayout']/constructor[@name='ShimmerFrameLayout' and count(parameter)=2 and parameter[1][@type='android.content.Context'] and parameter[2][@type='android.util.AttributeSet']]"
		[Register (".ctor", "(Landroid/content/Context;Landroid/util/AttributeSet;)V", "")]
		public ShimmerFrameLayout (global::Android.Content.Context p0, global::Android.Util.IAttributeSet p1) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// The same attach-to-an-existing-Java-object check as in the three-argument
			// constructor.
			if (Handle != IntPtr.Zero)
				return;

			unsafe {
				// Two slots, matching (Landroid/content/Context;Landroid/util/AttributeSet;)V. The
				// array size and the descriptor have to change together.
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (p0);
				__args [1] = new JValue (p1);
				// A subclass instance is created from its own Java type by descriptor string,
				// without using the cached ID.
				if (GetType () != typeof (ShimmerFrameLayout)) {
					SetHandle (
							JNIEnv.StartCreateInstance (GetType (), "(Landroid/content/Context;Landroid/util/AttributeSet;)V", __args),
							JniHandleOwnership.TransferLocalRef);
					JNIEnv.FinishCreateInstance (Handle, "(Landroid/content/Context;Landroid/util/AttributeSet;)V", __args);
					return;
				}

				// Cached lookup of the two-argument <init>. It happens only when the object is
				// exactly ShimmerFrameLayout.
				if (id_ctor_Landroid_content_Context_Landroid_util_AttributeSet_ == IntPtr.Zero)
					id_ctor_Landroid_content_Context_Landroid_util_AttributeSet_ = JNIEnv.GetMethodID (class_ref, "<init>", "(Landroid/content/Context;Landroid/util/AttributeSet;)V");
				SetHandle (
						JNIEnv.StartCreateInstance (class_ref, id_ctor_Landroid_content_Context_Landroid_util_AttributeSet_, __args),
						JniHandleOwnership.TransferLocalRef);
				// Runs the two-argument Java constructor on the already bound Handle.
				JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Landroid_content_Context_Landroid_util_AttributeSet_, __args);
				// Both reference arguments must stay reachable until FinishCreateInstance has
				// returned.
				GC.KeepAlive (p0);
				GC.KeepAlive (p1);
			}
		}

		/// <summary>
		/// ID slot for the Context-only constructor, descriptor (Landroid/content/Context;)V.
		/// </summary>
		static IntPtr id_ctor_Landroid_content_Context_;
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.facebook.shimmer']/class[@name='ShimmerFrameLayout']/constructor[@name='ShimmerFrameLayout' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[Register (".ctor", "(Landroid/content/Context;)V", "")]
		public ShimmerFrameLayout (global::Android.Content.Context p0) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// If a Java object is already attached there is nothing to construct, so the
			// constructor returns early.
			if (Handle != IntPtr.Zero)
				return;

			unsafe {
				// A single JValue holding the Context reference.
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				// Subclass path, which asks the runtime to build the subclass's own Java type with
				// a one-argument constructor.
				if (GetType () != typeof (ShimmerFrameLayout)) {
					SetHandle (
							JNIEnv.StartCreateInstance (GetType (), "(Landroid/content/Context;)V", __args),
							JniHandleOwnership.TransferLocalRef);
					JNIEnv.FinishCreateInstance (Handle, "(Landroid/content/Context;)V", __args);
					return;
				}

				// Resolves the one-argument <init> once and keeps it in its own slot.
				if (id_ctor_Landroid_content_Context_ == IntPtr.Zero)
					id_ctor_Landroid_content_Context_ = JNIEnv.GetMethodID (class_ref, "<init>", "(Landroid/content/Context;)V");
				// Allocates the Java object and binds it to this peer before running the
				// one-argument constructor.
				SetHandle (
						JNIEnv.StartCreateInstance (class_ref, id_ctor_Landroid_content_Context_, __args),
						JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Landroid_content_Context_, __args);
				// Only p0 carries a reference here, so it is the only argument kept alive past the
				// constructor call.
				GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// Cached delegate through which Java calls of getAngle reach managed code. Keeping it in a
		/// static field keeps it reachable, so the callback the runtime registers is not collected.
		/// </summary>
		static Delegate cb_getAngle;
#pragma warning disable 0169
		/// <summary>
		/// Named as the third argument of the getter's Register attribute, which is how the runtime
		/// locates it when it registers native methods for a managed subclass.
		/// JNINativeWrapper.CreateDelegate wraps n_GetAngle for use as a JNI callback.
		/// </summary>
		static Delegate GetGetAngleHandler ()
		{
			if (cb_getAngle == null)
				cb_getAngle = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetAngle);
			return cb_getAngle;
		}

		/// <summary>
		/// Called from Java. native__this is borrowed from the caller, hence DoNotTransfer. Reading
		/// the virtual Angle property runs any managed override, and ToLocalJniHandle turns the
		/// resulting wrapper into a new local reference that Java receives as the return value.
		/// </summary>
		static IntPtr n_GetAngle (IntPtr jnienv, IntPtr native__this)
		{
			return JNIEnv.ToLocalJniHandle (global::Java.Lang.Object.GetObject<global::Com.Facebook.Shimmer.ShimmerFrameLayout> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).Angle);
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for getAngle, descriptor ()Lcom/facebook/shimmer/ShimmerFrameLayout$MaskAngle;
		/// meaning no arguments and a MaskAngle result. The '$' marks a nested Java class.
		/// </summary>
		static IntPtr id_getAngle;
		/// <summary>
		/// Cached delegate for Java calls of setAngle.
		/// </summary>
		static Delegate cb_setAngle_Lcom_facebook_shimmer_ShimmerFrameLayout_MaskAngle_;
#pragma warning disable 0169
		/// <summary>
		/// Referenced by name from the setter's Register attribute and used only when a managed
		/// subclass is registered with Java.
		/// </summary>
		static Delegate GetSetAngle_Lcom_facebook_shimmer_ShimmerFrameLayout_MaskAngle_Handler ()
		{
			if (cb_setAngle_Lcom_facebook_shimmer_ShimmerFrameLayout_MaskAngle_ == null)
				cb_setAngle_Lcom_facebook_shimmer_ShimmerFrameLayout_MaskAngle_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetAngle_Lcom_facebook_shimmer_ShimmerFrameLayout_MaskAngle_);
			return cb_setAngle_Lcom_facebook_shimmer_ShimmerFrameLayout_MaskAngle_;
		}

		/// <summary>
		/// Called from Java with three raw handles.
		/// </summary>
		static void n_SetAngle_Lcom_facebook_shimmer_ShimmerFrameLayout_MaskAngle_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			// Both handles belong to the Java caller, so each is wrapped with DoNotTransfer and
			// neither wrapper releases them.
			global::Com.Facebook.Shimmer.ShimmerFrameLayout __this = global::Java.Lang.Object.GetObject<global::Com.Facebook.Shimmer.ShimmerFrameLayout> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Facebook.Shimmer.ShimmerFrameLayout.MaskAngle p0 = global::Java.Lang.Object.GetObject<global::Com.Facebook.Shimmer.ShimmerFrameLayout.MaskAngle> (native_p0, JniHandleOwnership.DoNotTransfer);
			// Assigning through the virtual setter means a managed override of Angle sees calls
			// that start in Java.
			__this.Angle = p0;
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for setAngle, shared by every instance once resolved.
		/// </summary>
		static IntPtr id_setAngle_Lcom_facebook_shimmer_ShimmerFrameLayout_MaskAngle_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.shimmer']/class[@name='ShimmerFrameLayout']/method[@name='getAngle' and count(parameter)=0]"
		public virtual unsafe global::Com.Facebook.Shimmer.ShimmerFrameLayout.MaskAngle Angle {
			// Binds this getter to Java getAngle. The handler name lets Java call back into a
			// managed override.
			[Register ("getAngle", "()Lcom/facebook/shimmer/ShimmerFrameLayout$MaskAngle;", "GetGetAngleHandler")]
			get {
				// Lazy ID lookup. The first call sees IntPtr.Zero and resolves the ID, and later
				// calls reuse it.
				if (id_getAngle == IntPtr.Zero)
					id_getAngle = JNIEnv.GetMethodID (class_ref, "getAngle", "()Lcom/facebook/shimmer/ShimmerFrameLayout$MaskAngle;");
				// Example: a managed subclass whose Angle override calls base.Angle. GetType() is
				// the subclass, not ThresholdType, so the else branch calls Java getAngle
				// nonvirtually. A virtual call would route back through Java into the same
				// override and recurse.
				if (GetType () == ThresholdType)
					return global::Java.Lang.Object.GetObject<global::Com.Facebook.Shimmer.ShimmerFrameLayout.MaskAngle> (JNIEnv.CallObjectMethod  (Handle, id_getAngle), JniHandleOwnership.TransferLocalRef);
				else
					return global::Java.Lang.Object.GetObject<global::Com.Facebook.Shimmer.ShimmerFrameLayout.MaskAngle> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getAngle", "()Lcom/facebook/shimmer/ShimmerFrameLayout$MaskAngle;")), JniHandleOwnership.TransferLocalRef);
			}
			// Binds the setter to Java setAngle, whose descriptor takes a MaskAngle and returns
			// void.
			[Register ("setAngle", "(Lcom/facebook/shimmer/ShimmerFrameLayout$MaskAngle;)V", "GetSetAngle_Lcom_facebook_shimmer_ShimmerFrameLayout_MaskAngle_Handler")]
			set {
				// Resolved separately from id_getAngle because getter and setter are distinct Java
				// methods with distinct IDs.
				if (id_setAngle_Lcom_facebook_shimmer_ShimmerFrameLayout_MaskAngle_ == IntPtr.Zero)
					id_setAngle_Lcom_facebook_shimmer_ShimmerFrameLayout_MaskAngle_ = JNIEnv.GetMethodID (class_ref, "setAngle", "(Lcom/facebook/shimmer/ShimmerFrameLayout$MaskAngle;)V");
				// One stack slot holding value's Java reference for the call.
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (value);
				// The same subclass test as in the getter picks virtual or nonvirtual dispatch.
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_setAngle_Lcom_facebook_shimmer_ShimmerFrameLayout_MaskAngle_, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setAngle", "(Lcom/facebook/shimmer/ShimmerFrameLayout$MaskAngle;)V"), __args);
				// The JValue keeps only the raw handle. This KeepAlive keeps the MaskAngle wrapper
				// reachable until the Java call has returned.
				GC.KeepAlive (value);
			}
		}

		/// <summary>
		/// Cached delegate for Java calls of isAutoStart.
		/// </summary>
		static Delegate cb_isAutoStart;
#pragma warning disable 0169
		/// <summary>
		/// Builds the isAutoStart callback once and returns the same delegate afterwards.
		/// </summary>
		static Delegate GetIsAutoStartHandler ()
		{
			if (cb_isAutoStart == null)
				cb_isAutoStart = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsAutoStart);
			return cb_isAutoStart;
		}

		/// <summary>
		/// The boolean result crosses JNI by value, so unlike n_GetAngle no reference has to be
		/// created for the return.
		/// </summary>
		static bool n_IsAutoStart (IntPtr jnienv, IntPtr native__this)
		{
			return global::Java.Lang.Object.GetObject<global::Com.Facebook.Shimmer.ShimmerFrameLayout> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).AutoStart;
		}
#pragma warning restore 0169

		static IntPtr id_isAutoStart;
		/// <summary>
		/// Cached delegate for Java calls of setAutoStart. The _Z suffix follows the (Z)V
		/// descriptor, which takes one boolean.
		/// </summary>
		static Delegate cb_setAutoStart_Z;
#pragma warning disable 0169
		static Delegate GetSetAutoStart_ZHandler ()
		{
			if (cb_setAutoStart_Z == null)
				cb_setAutoStart_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_SetAutoStart_Z);
			return cb_setAutoStart_Z;
		}

		/// <summary>
		/// The bool arrives by value. Only native__this is a handle, and it is wrapped without
		/// taking ownership.
		/// </summary>
		static void n_SetAutoStart_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			global::Java.Lang.Object.GetObject<global::Com.Facebook.Shimmer.ShimmerFrameLayout> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).AutoStart = p0;
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID slot for setAutoStart, kept separate from id_isAutoStart.
		/// </summary>
		static IntPtr id_setAutoStart_Z;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.shimmer']/class[@name='ShimmerFrameLayout']/method[@name='isAutoStart' and count(parameter)=0]"
		public virtual unsafe bool AutoStart {
			// The descriptor ()Z is no arguments and a boolean result. The Java getter uses the is
			// prefix, and the property name drops it.
			[Register ("isAutoStart", "()Z", "GetIsAutoStartHandler")]
			get {
				if (id_isAutoStart == IntPtr.Zero)
					id_isAutoStart = JNIEnv.GetMethodID (class_ref, "isAutoStart", "()Z");
				// A virtual call when the object is exactly this type; otherwise a nonvirtual call
				// to the Java implementation, so a base call from an override does not loop.
				if (GetType () == ThresholdType)
					return JNIEnv.CallBooleanMethod  (Handle, id_isAutoStart);
				else
					return JNIEnv.CallNonvirtualBooleanMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "isAutoStart", "()Z"));
			}
			[Register ("setAutoStart", "(Z)V", "GetSetAutoStart_ZHandler")]
			set {
				// First assignment resolves setAutoStart (Z)V, and later assignments reuse the ID.
				if (id_setAutoStart_Z == IntPtr.Zero)
					id_setAutoStart_Z = JNIEnv.GetMethodID (class_ref, "setAutoStart", "(Z)V");
				// The bool is stored by value in the JValue. No object reference is involved, so
				// there is no KeepAlive after the call.
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (value);
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_setAutoStart_Z, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setAutoStart", "(Z)V"), __args);
			}
		}

		/// <summary>
		/// Cached delegate for Java calls of getBaseAlpha.
		/// </summary>
		static Delegate cb_getBaseAlpha;
#pragma warning disable 0169
		static Delegate GetGetBaseAlphaHandler ()
		{
			if (cb_getBaseAlpha == null)
				cb_getBaseAlpha = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, float>) n_GetBaseAlpha);
			return cb_getBaseAlpha;
		}

		/// <summary>
		/// Returns the float from the virtual BaseAlpha property, so an override's value is what
		/// Java receives.
		/// </summary>
		static float n_GetBaseAlpha (IntPtr jnienv, IntPtr native__this)
		{
			return global::Java.Lang.Object.GetObject<global::Com.Facebook.Shimmer.ShimmerFrameLayout> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).BaseAlpha;
		}
#pragma warning restore 0169

		static IntPtr id_getBaseAlpha;
		/// <summary>
		/// Cached delegate for Java calls of setBaseAlpha, descriptor (F)V.
		/// </summary>
		static Delegate cb_setBaseAlpha_F;
#pragma warning disable 0169
		static Delegate GetSetBaseAlpha_FHandler ()
		{
			if (cb_setBaseAlpha_F == null)
				cb_setBaseAlpha_F = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, float>) n_SetBaseAlpha_F);
			return cb_setBaseAlpha_F;
		}

		/// <summary>
		/// The float arrives by value and is assigned through the virtual setter.
		/// </summary>
		static void n_SetBaseAlpha_F (IntPtr jnienv, IntPtr native__this, float p0)
		{
			global::Java.Lang.Object.GetObject<global::Com.Facebook.Shimmer.ShimmerFrameLayout> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).BaseAlpha = p0;
		}
#pragma warning restore 0169

		static IntPtr id_setBaseAlpha_F;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.shimmer']/class[@name='ShimmerFrameLayout']/method[@name='getBaseAlpha' and count(parameter)=0]"
		public virtual unsafe float BaseAlpha {
			// ()F means no arguments and a float result, matching CallFloatMethod below.
			[Register ("getBaseAlpha", "()F", "GetGetBaseAlphaHandler")]
			get {
				if (id_getBaseAlpha == IntPtr.Zero)
					id_getBaseAlpha = JNIEnv.GetMethodID (class_ref, "getBaseAlpha", "()F");
				// The JNI call used (CallFloatMethod or CallNonvirtualFloatMethod) must match the
				// F return type. Calling with a mismatched return kind would read the result
				// wrongly.
				if (GetType () == ThresholdType)
					return JNIEnv.CallFloatMethod  (Handle, id_getBaseAlpha);
				else
					return JNIEnv.CallNonvirtualFloatMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getBaseAlpha", "()F"));
			}
			[Register ("setBaseAlpha", "(F)V", "GetSetBaseAlpha_FHandler")]
			set {
				// setBaseAlpha (F)V is resolved once per process and then reused.
				if (id_setBaseAlpha_F == IntPtr.Zero)
					id_setBaseAlpha_F = JNIEnv.GetMethodID (class_ref, "setBaseAlpha", "(F)V");
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (value);
				// The value is passed through unchanged, and any range checking is left to the
				// Java side.
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_setBaseAlpha_F, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setBaseAlpha", "(F)V"), __args);
			}
		}

		/// <summary>
		/// Cached delegate for Java calls of getDropoff.
		/// </summary>
		static Delegate cb_getDropoff;
#pragma warning disable 0169
		static Delegate GetGetDropoffHandler ()
		{
			if (cb_getDropoff == null)
				cb_getDropoff = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, float>) n_GetDropoff);
			return cb_getDropoff;
		}

		/// <summary>
		/// Reads Dropoff through the virtual property so managed overrides apply to Java callers.
		/// </summary>
		static float n_GetDropoff (IntPtr jnienv, IntPtr native__this)
		{
			return global::Java.Lang.Object.GetObject<global::Com.Facebook.Shimmer.ShimmerFrameLayout> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).Dropoff;
		}
#pragma warning restore 0169

		static IntPtr id_getDropoff;
		/// <summary>
		/// Cached delegate for Java calls of setDropoff.
		/// </summary>
		static Delegate cb_setDropoff_F;
#pragma warning disable 0169
		static Delegate GetSetDropoff_FHandler ()
		{
			if (cb_setDropoff_F == null)
				cb_setDropoff_F = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, float>) n_SetDropoff_F);
			return cb_setDropoff_F;
		}

		/// <summary>
		/// Forwards the float from Java to the virtual Dropoff setter.
		/// </summary>
		static void n_SetDropoff_F (IntPtr jnienv, IntPtr native__this, float p0)
		{
			global::Java.Lang.Object.GetObject<global::Com.Facebook.Shimmer.ShimmerFrameLayout> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).Dropoff = p0;
		}
#pragma warning restore 0169

		static IntPtr id_setDropoff_F;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.shimmer']/class[@name='ShimmerFrameLayout']/method[@name='getDropoff' and count(parameter)=0]"
		public virtual unsafe float Dropoff {
			// Float getter, descriptor ()F.
			[Register ("getDropoff", "()F", "GetGetDropoffHandler")]
			get {
				if (id_getDropoff == IntPtr.Zero)
					id_getDropoff = JNIEnv.GetMethodID (class_ref, "getDropoff", "()F");
				// Same dispatch rule as the other properties. The nonvirtual branch looks the
				// method up against ThresholdClass on each call.
				if (GetType () == ThresholdType)
					return JNIEnv.CallFloatMethod  (Handle, id_getDropoff);
				else
					return JNIEnv.CallNonvirtualFloatMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getDropoff", "()F"));
			}
			[Register ("setDropoff", "(F)V", "GetSetDropoff_FHandler")]
			set {
				// Resolves setDropoff (F)V on first assignment.
				if (id_setDropoff_F == IntPtr.Zero)
					id_setDropoff_F = JNIEnv.GetMethodID (class_ref, "setDropoff", "(F)V");
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (value);
				// A float argument passed by value, so no reference cleanup is needed after the
				// call.
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_setDropoff_F, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setDropoff", "(F)V"), __args);
			}
		}

		/// <summary>
		/// Cached delegate for Java calls of getDuration, whose Func signature returns int.
		/// </summary>
		static Delegate cb_getDuration;
#pragma warning disable 0169
		static Delegate GetGetDurationHandler ()
		{
			if (cb_getDuration == null)
				cb_getDuration = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetDuration);
			return cb_getDuration;
		}

		/// <summary>
		/// Returns the int from the virtual Duration property to the Java caller.
		/// </summary>
		static int n_GetDuration (IntPtr jnienv, IntPtr native__this)
		{
			return global::Java.Lang.Object.GetObject<global::Com.Facebook.Shimmer.ShimmerFrameLayout> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).Duration;
		}
#pragma warning restore 0169

		static IntPtr id_getDuration;
		/// <summary>
		/// Cached delegate for Java calls of setDuration, descriptor (I)V.
		/// </summary>
		static Delegate cb_setDuration_I;
#pragma warning disable 0169
		static Delegate GetSetDuration_IHandler ()
		{
			if (cb_setDuration_I == null)
				cb_setDuration_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetDuration_I);
			return cb_setDuration_I;
		}

		/// <summary>
		/// The int parameter maps straight onto the Duration setter.
		/// </summary>
		static void n_SetDuration_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Java.Lang.Object.GetObject<global::Com.Facebook.Shimmer.ShimmerFrameLayout> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).Duration = p0;
		}
#pragma warning restore 0169

		static IntPtr id_setDuration_I;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.shimmer']/class[@name='ShimmerFrameLayout']/method[@name='getDuration' and count(parameter)=0]"
		public virtual unsafe int Duration {
			[Register ("getDuration", "()I", "GetGetDurationHandler")]
			get {
				if (id_getDuration == IntPtr.Zero)
					id_getDuration = JNIEnv.GetMethodID (class_ref, "getDuration", "()I");
				// Virtual call for exact instances. Subclasses take the nonvirtual path so
				// base.Duration reaches the Java code.
				if (GetType () == ThresholdType)
					return JNIEnv.CallIntMethod  (Handle, id_getDuration);
				else
					return JNIEnv.CallNonvirtualIntMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getDuration", "()I"));
			}
			[Register ("setDuration", "(I)V", "GetSetDuration_IHandler")]
			set {
				// Resolves setDuration (I)V once.
				if (id_setDuration_I == IntPtr.Zero)
					id_setDuration_I = JNIEnv.GetMethodID (class_ref, "setDuration", "(I)V");
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (value);
				// The int travels in the JValue by value.
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_setDuration_I, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setDuration", "(I)V"), __args);
			}
		}

		/// <summary>
		/// Cached delegate for Java calls of getFixedHeight.
		/// </summary>
		static Delegate cb_getFixedHeight;
#pragma warning disable 0169
		static Delegate GetGetFixedHeightHandler ()
		{
			if (cb_getFixedHeight == null)
				cb_getFixedHeight = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetFixedHeight);
			return cb_getFixedHeight;
		}

		/// <summary>
		/// Reads FixedHeight virtually for Java callers.
		/// </summary>
		static int n_GetFixedHeight (IntPtr jnienv, IntPtr native__this)
		{
			return global::Java.Lang.Object.GetObject<global::Com.Facebook.Shimmer.ShimmerFrameLayout> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).FixedHeight;
		}
#pragma warning restore 0169

		static IntPtr id_getFixedHeight;
		/// <summary>
		/// Cached delegate for Java calls of setFixedHeight.
		/// </summary>
		static Delegate cb_setFixedHeight_I;
#pragma warning disable 0169
		static Delegate GetSetFixedHeight_IHandler ()
		{
			if (cb_setFixedHeight_I == null)
				cb_setFixedHeight_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetFixedHeight_I);
			return cb_setFixedHeight_I;
		}

		/// <summary>
		/// Assigns the Java-supplied int through the virtual FixedHeight setter.
		/// </summary>
		static void n_SetFixedHeight_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Java.Lang.Object.GetObject<global::Com.Facebook.Shimmer.ShimmerFrameLayout> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).FixedHeight = p0;
		}
#pragma warning restore 0169

		static IntPtr id_setFixedHeight_I;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.shimmer']/class[@name='ShimmerFrameLayout']/method[@name='getFixedHeight' and count(parameter)=0]"
		public virtual unsafe int FixedHeight {
			// Int getter bound to Java getFixedHeight.
			[Register ("getFixedHeight", "()I", "GetGetFixedHeightHandler")]
			get {
				if (id_getFixedHeight == IntPtr.Zero)
					id_getFixedHeight = JNIEnv.GetMethodID (class_ref, "getFixedHeight", "()I");
				// Dispatch is chosen per call from the runtime type of this object.
				if (GetType () == ThresholdType)
					return JNIEnv.CallIntMethod  (Handle, id_getFixedHeight);
				else
					return JNIEnv.CallNonvirtualIntMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getFixedHeight", "()I"));
			}
			[Register ("setFixedHeight", "(I)V", "GetSetFixedHeight_IHandler")]
			set {
				// Resolves setFixedHeight (I)V on first use.
				if (id_setFixedHeight_I == IntPtr.Zero)
					id_setFixedHeight_I = JNIEnv.GetMethodID (class_ref, "setFixedHeight", "(I)V");
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (value);
				// Virtual call or nonvirtual call depending on the subclass test, with one int
				// argument.
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_setFixedHeight_I, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setFixedHeight", "(I)V"), __args);
			}
		}

		/// <summary>
		/// Cached delegate for Java calls of getFixedWidth.
		/// </summary>
		static Delegate cb_getFixedWidth;
#pragma warning disable 0169
		static Delegate GetGetFixedWidthHandler ()
		{
			if (cb_getFixedWidth == null)
				cb_getFixedWidth = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetFixedWidth);
			return cb_getFixedWidth;
		}

		/// <summary>
		/// Returns FixedWidth through the virtual property.
		/// </summary>
		static int n_GetFixedWidth (IntPtr jnienv, IntPtr native__this)
		{
			return global::Java.Lang.Object.GetObject<global::Com.Facebook.Shimmer.ShimmerFrameLayout> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).FixedWidth;
		}
#pragma warning restore 0169

		static IntPtr id_getFixedWidth;
		/// <summary>
		/// Cached delegate for Java calls of setFixedWidth.
		/// </summary>
		static Delegate cb_setFixedWidth_I;
#pragma warning disable 0169
		static Delegate GetSetFixedWidth_IHandler ()
		{
			if (cb_setFixedWidth_I == null)
				cb_setFixedWidth_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetFixedWidth_I);
			return cb_setFixedWidth_I;
		}

		/// <summary>
		/// Forwards the int to the virtual FixedWidth setter.
		/// </summary>
		static void n_SetFixedWidth_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Java.Lang.Object.GetObject<global::Com.Facebook.Shimmer.ShimmerFrameLayout> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).FixedWidth = p0;
		}
#pragma warning restore 0169

		static IntPtr id_setFixedWidth_I;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.shimmer']/class[@name='ShimmerFrameLayout']/method[@name='getFixedWidth' and count(parameter)=0]"
		public virtual unsafe int FixedWidth {
			// Int getter bound to Java getFixedWidth.
			[Register ("getFixedWidth", "()I", "GetGetFixedWidthHandler")]
			get {
				if (id_getFixedWidth == IntPtr.Zero)
					id_getFixedWidth = JNIEnv.GetMethodID (class_ref, "getFixedWidth", "()I");
				// Same virtual-or-nonvirtual choice as FixedHeight.
				if (GetType () == ThresholdType)
					return JNIEnv.CallIntMethod  (Handle, id_getFixedWidth);
				else
					return JNIEnv.CallNonvirtualIntMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getFixedWidth", "()I"));
			}
			[Register ("setFixedWidth", "(I)V", "GetSetFixedWidth_IHandler")]
			set {
				// First assignment resolves setFixedWidth (I)V.
				if (id_setFixedWidth_I == IntPtr.Zero)
					id_setFixedWidth_I = JNIEnv.GetMethodID (class_ref, "setFixedWidth", "(I)V");
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (value);
				// Passes the single int by value.
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_setFixedWidth_I, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setFixedWidth", "(I)V"), __args);
			}
		}

		/// <summary>
		/// Cached delegate for Java calls of getIntensity.
		/// </summary>
		static Delegate cb_getIntensity;
#pragma warning disable 0169
		static Delegate GetGetIntensityHandler ()
		{
			if (cb_getIntensity == null)
				cb_getIntensity = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, float>) n_GetIntensity);
			return cb_getIntensity;
		}

		/// <summary>
		/// Returns the float from the virtual Intensity property.
		/// </summary>
		static float n_GetIntensity (IntPtr jnienv, IntPtr native__this)
		{
			return global::Java.Lang.Object.GetObject<global::Com.Facebook.Shimmer.ShimmerFrameLayout> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).Intensity;
		}
#pragma warning restore 0169

		static IntPtr id_getIntensity;
		/// <summary>
		/// Cached delegate for Java calls of setIntensity.
		/// </summary>
		static Delegate cb_setIntensity_F;
#pragma warning disable 0169
		static Delegate GetSetIntensity_FHandler ()
		{
			if (cb_setIntensity_F == null)
				cb_setIntensity_F = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, float>) n_SetIntensity_F);
			return cb_setIntensity_F;
		}

		/// <summary>
		/// Forwards the float to the virtual Intensity setter.
		/// </summary>
		static void n_SetIntensity_F (IntPtr jnienv, IntPtr native__this, float p0)
		{
			global::Java.Lang.Object.GetObject<global::Com.Facebook.Shimmer.ShimmerFrameLayout> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).Intensity = p0;
		}
#pragma warning restore 0169

		static IntPtr id_setIntensity_F;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.shimmer']/class[@name='ShimmerFrameLayout']/method[@name='getIntensity' and count(parameter)=0]"
		public virtual unsafe float Intensity {
			// Float getter bound to Java getIntensity, descriptor ()F.
			[Register ("getIntensity", "()F", "GetGetIntensityHandler")]
			get {
				if (id_getIntensity == IntPtr.Zero)
					id_getIntensity = JNIEnv.GetMethodID (class_ref, "getIntensity", "()F");
				// Exact instances call virtually; subclasses call the Java implementation
				// directly.
				if (GetType () == ThresholdType)
					return JNIEnv.CallFloatMethod  (Handle, id_getIntensity);
				else
					return JNIEnv.CallNonvirtualFloatMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getIntensity", "()F"));
			}
			[Register ("setIntensity", "(F)V", "GetSetIntensity_FHandler")]
			set {
				// Resolves setIntensity (F)V once.
				if (id_setIntensity_F == IntPtr.Zero)
					id_setIntensity_F = JNIEnv.GetMethodID (class_ref, "setIntensity", "(F)V");
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (value);
				// A float argument by value, with no KeepAlive needed.
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_setIntensity_F, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setIntensity", "(F)V"), __args);
			}
		}

		/// <summary>
		/// Cached delegate for Java calls of isAnimationStarted.
		/// </summary>
		static Delegate cb_isAnimationStarted;
#pragma warning disable 0169
		static Delegate GetIsAnimationStartedHandler ()
		{
			if (cb_isAnimationStarted == null)
				cb_isAnimationStarted = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsAnimationStarted);
			return cb_isAnimationStarted;
		}

		/// <summary>
		/// Returns the bool from the virtual IsAnimationStarted property.
		/// </summary>
		static bool n_IsAnimationStarted (IntPtr jnienv, IntPtr native__this)
		{
			return global::Java.Lang.Object.GetObject<global::Com.Facebook.Shimmer.ShimmerFrameLayout> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).IsAnimationStarted;
		}
#pragma warning restore 0169

		/// <summary>
		/// The only ID this property needs. It is read-only because no setter is bound.
		/// </summary>
		static IntPtr id_isAnimationStarted;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.shimmer']/class[@name='ShimmerFrameLayout']/method[@name='isAnimationStarted' and count(parameter)=0]"
		public virtual unsafe bool IsAnimationStarted {
			// Bound to Java isAnimationStarted, descriptor ()Z.
			[Register ("isAnimationStarted", "()Z", "GetIsAnimationStartedHandler")]
			get {
				if (id_isAnimationStarted == IntPtr.Zero)
					id_isAnimationStarted = JNIEnv.GetMethodID (class_ref, "isAnimationStarted", "()Z");
				// Boolean result, so CallBooleanMethod or its nonvirtual form.
				if (GetType () == ThresholdType)
					return JNIEnv.CallBooleanMethod  (Handle, id_isAnimationStarted);
				else
					return JNIEnv.CallNonvirtualBooleanMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "isAnimationStarted", "()Z"));
			}
		}

		/// <summary>
		/// Cached delegate for Java calls of getRelativeHeight.
		/// </summary>
		static Delegate cb_getRelativeHeight;
#pragma warning disable 0169
		static Delegate GetGetRelativeHeightHandler ()
		{
			if (cb_getRelativeHeight == null)
				cb_getRelativeHeight = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, float>) n_GetRelativeHeight);
			return cb_getRelativeHeight;
		}

		/// <summary>
		/// Returns the float from the virtual RelativeHeight property.
		/// </summary>
		static float n_GetRelativeHeight (IntPtr jnienv, IntPtr native__this)
		{
			return global::Java.Lang.Object.GetObject<global::Com.Facebook.Shimmer.ShimmerFrameLayout> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).RelativeHeight;
		}
#pragma warning restore 0169

		/// <summary>
		/// ID for getRelativeHeight. Writing goes through SetRelativeHeight further down, which
		/// takes an int.
		/// </summary>
		static IntPtr id_getRelativeHeight;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.shimmer']/class[@name='ShimmerFrameLayout']/method[@name='getRelativeHeight' and count(parameter)=0]"
		public virtual unsafe float RelativeHeight {
			// Float getter, ()F. There is no setter on this property because Java
			// setRelativeHeight takes (I)V, and a single property cannot pair a float getter with
			// an int setter.
			[Register ("getRelativeHeight", "()F", "GetGetRelativeHeightHandler")]
			get {
				if (id_getRelativeHeight == IntPtr.Zero)
					id_getRelativeHeight = JNIEnv.GetMethodID (class_ref, "getRelativeHeight", "()F");
				// Same dispatch rule as the other getters.
				if (GetType () == ThresholdType)
					return JNIEnv.CallFloatMethod  (Handle, id_getRelativeHeight);
				else
					return JNIEnv.CallNonvirtualFloatMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getRelativeHeight", "()F"));
			}
		}

		/// <summary>
		/// Cached delegate for Java calls of getRelativeWidth.
		/// </summary>
		static Delegate cb_getRelativeWidth;
#pragma warning disable 0169
		static Delegate GetGetRelativeWidthHandler ()
		{
			if (cb_getRelativeWidth == null)
				cb_getRelativeWidth = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, float>) n_GetRelativeWidth);
			return cb_getRelativeWidth;
		}

		/// <summary>
		/// Returns the float from the virtual RelativeWidth property.
		/// </summary>
		static float n_GetRelativeWidth (IntPtr jnienv, IntPtr native__this)
		{
			return global::Java.Lang.Object.GetObject<global::Com.Facebook.Shimmer.ShimmerFrameLayout> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).RelativeWidth;
		}
#pragma warning restore 0169

		/// <summary>
		/// ID for getRelativeWidth. The matching setter is the SetRelativeWidth method, which takes
		/// an int.
		/// </summary>
		static IntPtr id_getRelativeWidth;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.shimmer']/class[@name='ShimmerFrameLayout']/method[@name='getRelativeWidth' and count(parameter)=0]"
		public virtual unsafe float RelativeWidth {
			// Float getter, ()F, with no setter here for the same type reason as RelativeHeight.
			[Register ("getRelativeWidth", "()F", "GetGetRelativeWidthHandler")]
			get {
				if (id_getRelativeWidth == IntPtr.Zero)
					id_getRelativeWidth = JNIEnv.GetMethodID (class_ref, "getRelativeWidth", "()F");
				// A virtual or nonvirtual float call chosen by the subclass test.
				if (GetType () == ThresholdType)
					return JNIEnv.CallFloatMethod  (Handle, id_getRelativeWidth);
				else
					return JNIEnv.CallNonvirtualFloatMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getRelativeWidth", "()F"));
			}
		}

		/// <summary>
		/// Cached delegate for Java calls of getRepeatCount.
		/// </summary>
		static Delegate cb_getRepeatCount;
#pragma warning disable 0169
		static Delegate GetGetRepeatCountHandler ()
		{
			if (cb_getRepeatCount == null)
				cb_getRepeatCount = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetRepeatCount);
			return cb_getRepeatCount;
		}

		/// <summary>
		/// Returns RepeatCount through the virtual property.
		/// </summary>
		static int n_GetRepeatCount (IntPtr jnienv, IntPtr native__this)
		{
			return global::Java.Lang.Object.GetObject<global::Com.Facebook.Shimmer.ShimmerFrameLayout> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).RepeatCount;
		}
#pragma warning restore 0169

		static IntPtr id_getRepeatCount;
		/// <summary>
		/// Cached delegate for Java calls of setRepeatCount.
		/// </summary>
		static Delegate cb_setRepeatCount_I;
#pragma warning disable 0169
		static Delegate GetSetRepeatCount_IHandler ()
		{
			if (cb_setRepeatCount_I == null)
				cb_setRepeatCount_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetRepeatCount_I);
			return cb_setRepeatCount_I;
		}

		/// <summary>
		/// Assigns the int through the virtual RepeatCount setter.
		/// </summary>
		static void n_SetRepeatCount_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Java.Lang.Object.GetObject<global::Com.Facebook.Shimmer.ShimmerFrameLayout> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).RepeatCount = p0;
		}
#pragma warning restore 0169

		static IntPtr id_setRepeatCount_I;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.shimmer']/class[@name='ShimmerFrameLayout']/method[@name='getRepeatCount' and count(parameter)=0]"
		public virtual unsafe int RepeatCount {
			// Int getter bound to Java getRepeatCount.
			[Register ("getRepeatCount", "()I", "GetGetRepeatCountHandler")]
			get {
				if (id_getRepeatCount == IntPtr.Zero)
					id_getRepeatCount = JNIEnv.GetMethodID (class_ref, "getRepeatCount", "()I");
				// Virtual for exact instances, nonvirtual for subclasses.
				if (GetType () == ThresholdType)
					return JNIEnv.CallIntMethod  (Handle, id_getRepeatCount);
				else
					return JNIEnv.CallNonvirtualIntMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getRepeatCount", "()I"));
			}
			[Register ("setRepeatCount", "(I)V", "GetSetRepeatCount_IHandler")]
			set {
				// Resolves setRepeatCount (I)V on first assignment.
				if (id_setRepeatCount_I == IntPtr.Zero)
					id_setRepeatCount_I = JNIEnv.GetMethodID (class_ref, "setRepeatCount", "(I)V");
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (value);
				// The int is passed unchanged, and any allowed range is decided by the Java side.
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_setRepeatCount_I, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setRepeatCount", "(I)V"), __args);
			}
		}

		/// <summary>
		/// Cached delegate for Java calls of getRepeatDelay.
		/// </summary>
		static Delegate cb_getRepeatDelay;
#pragma warning disable 0169
		static Delegate GetGetRepeatDelayHandler ()
		{
			if (cb_getRepeatDelay == null)
				cb_getRepeatDelay = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetRepeatDelay);
			return cb_getRepeatDelay;
		}

		/// <summary>
		/// Returns RepeatDelay through the virtual property.
		/// </summary>
		static int n_GetRepeatDelay (IntPtr jnienv, IntPtr native__this)
		{
			return global::Java.Lang.Object.GetObject<global::Com.Facebook.Shimmer.ShimmerFrameLayout> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).RepeatDelay;
		}
#pragma warning restore 0169

		static IntPtr id_getRepeatDelay;
		/// <summary>
		/// Cached delegate for Java calls of setRepeatDelay.
		/// </summary>
		static Delegate cb_setRepeatDelay_I;
#pragma warning disable 0169
		static Delegate GetSetRepeatDelay_IHandler ()
		{
			if (cb_setRepeatDelay_I == null)
				cb_setRepeatDelay_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetRepeatDelay_I);
			return cb_setRepeatDelay_I;
		}

		/// <summary>
		/// Assigns the int through the virtual RepeatDelay setter.
		/// </summary>
		static void n_SetRepeatDelay_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Java.Lang.Object.GetObject<global::Com.Facebook.Shimmer.ShimmerFrameLayout> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).RepeatDelay = p0;
		}
#pragma warning restore 0169

		static IntPtr id_setRepeatDelay_I;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.shimmer']/class[@name='ShimmerFrameLayout']/method[@name='getRepeatDelay' and count(parameter)=0]"
		public virtual unsafe int RepeatDelay {
			// Int getter bound to Java getRepeatDelay.
			[Register ("getRepeatDelay", "()I", "GetGetRepeatDelayHandler")]
			get {
				if (id_getRepeatDelay == IntPtr.Zero)
					id_getRepeatDelay = JNIEnv.GetMethodID (class_ref, "getRepeatDelay", "()I");
				// Dispatch as for the other int properties.
				if (GetType () == ThresholdType)
					return JNIEnv.CallIntMethod  (Handle, id_getRepeatDelay);
				else
					return JNIEnv.CallNonvirtualIntMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getRepeatDelay", "()I"));
			}
			[Register ("setRepeatDelay", "(I)V", "GetSetRepeatDelay_IHandler")]
			set {
				// Resolves setRepeatDelay (I)V once.
				if (id_setRepeatDelay_I == IntPtr.Zero)
					id_setRepeatDelay_I = JNIEnv.GetMethodID (class_ref, "setRepeatDelay", "(I)V");
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (value);
				// Passes one int by value.
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_setRepeatDelay_I, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setRepeatDelay", "(I)V"), __args);
			}
		}

		/// <summary>
		/// Cached delegate for Java calls of getRepeatMode.
		/// </summary>
		static Delegate cb_getRepeatMode;
#pragma warning disable 0169
		static Delegate GetGetRepeatModeHandler ()
		{
			if (cb_getRepeatMode == null)
				cb_getRepeatMode = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetRepeatMode);
			return cb_getRepeatMode;
		}

		/// <summary>
		/// Returns RepeatMode as a plain int. The binding attaches no enum type to it.
		/// </summary>
		static int n_GetRepeatMode (IntPtr jnienv, IntPtr native__this)
		{
			return global::Java.Lang.Object.GetObject<global::Com.Facebook.Shimmer.ShimmerFrameLayout> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).RepeatMode;
		}
#pragma warning restore 0169

		static IntPtr id_getRepeatMode;
		/// <summary>
		/// Cached delegate for Java calls of setRepeatMode.
		/// </summary>
		static Delegate cb_setRepeatMode_I;
#pragma warning disable 0169
		static Delegate GetSetRepeatMode_IHandler ()
		{
			if (cb_setRepeatMode_I == null)
				cb_setRepeatMode_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetRepeatMode_I);
			return cb_setRepeatMode_I;
		}

		/// <summary>
		/// Forwards the int to the virtual RepeatMode setter.
		/// </summary>
		static void n_SetRepeatMode_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Java.Lang.Object.GetObject<global::Com.Facebook.Shimmer.ShimmerFrameLayout> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).RepeatMode = p0;
		}
#pragma warning restore 0169

		static IntPtr id_setRepeatMode_I;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.shimmer']/class[@name='ShimmerFrameLayout']/method[@name='getRepeatMode' and count(parameter)=0]"
		public virtual unsafe int RepeatMode {
			// Int getter bound to Java getRepeatMode.
			[Register ("getRepeatMode", "()I", "GetGetRepeatModeHandler")]
			get {
				if (id_getRepeatMode == IntPtr.Zero)
					id_getRepeatMode = JNIEnv.GetMethodID (class_ref, "getRepeatMode", "()I");
				// Virtual or nonvirtual int call, chosen per instance.
				if (GetType () == ThresholdType)
					return JNIEnv.CallIntMethod  (Handle, id_getRepeatMode);
				else
					return JNIEnv.CallNonvirtualIntMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getRepeatMode", "()I"));
			}
			[Register ("setRepeatMode", "(I)V", "GetSetRepeatMode_IHandler")]
			set {
				// Resolves setRepeatMode (I)V on first assignment.
				if (id_setRepeatMode_I == IntPtr.Zero)
					id_setRepeatMode_I = JNIEnv.GetMethodID (class_ref, "setRepeatMode", "(I)V");
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (value);
				// Passes the int mode value by value.
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_setRepeatMode_I, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setRepeatMode", "(I)V"), __args);
			}
		}

		/// <summary>
		/// Cached delegate for Java calls of getTilt.
		/// </summary>
		static Delegate cb_getTilt;
#pragma warning disable 0169
		static Delegate GetGetTiltHandler ()
		{
			if (cb_getTilt == null)
				cb_getTilt = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, float>) n_GetTilt);
			return cb_getTilt;
		}

		/// <summary>
		/// Returns the float from the virtual Tilt property.
		/// </summary>
		static float n_GetTilt (IntPtr jnienv, IntPtr native__this)
		{
			return global::Java.Lang.Object.GetObject<global::Com.Facebook.Shimmer.ShimmerFrameLayout> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).Tilt;
		}
#pragma warning restore 0169

		static IntPtr id_getTilt;
		/// <summary>
		/// Cached delegate for Java calls of setTilt.
		/// </summary>
		static Delegate cb_setTilt_F;
#pragma warning disable 0169
		static Delegate GetSetTilt_FHandler ()
		{
			if (cb_setTilt_F == null)
				cb_setTilt_F = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, float>) n_SetTilt_F);
			return cb_setTilt_F;
		}

		/// <summary>
		/// Forwards the float to the virtual Tilt setter.
		/// </summary>
		static void n_SetTilt_F (IntPtr jnienv, IntPtr native__this, float p0)
		{
			global::Java.Lang.Object.GetObject<global::Com.Facebook.Shimmer.ShimmerFrameLayout> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).Tilt = p0;
		}
#pragma warning restore 0169

		static IntPtr id_setTilt_F;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.shimmer']/class[@name='ShimmerFrameLayout']/method[@name='getTilt' and count(parameter)=0]"
		public virtual unsafe float Tilt {
			// Float getter bound to Java getTilt.
			[Register ("getTilt", "()F", "GetGetTiltHandler")]
			get {
				if (id_getTilt == IntPtr.Zero)
					id_getTilt = JNIEnv.GetMethodID (class_ref, "getTilt", "()F");
				// Same dispatch rule. The nonvirtual ID is looked up on each subclass call.
				if (GetType () == ThresholdType)
					return JNIEnv.CallFloatMethod  (Handle, id_getTilt);
				else
					return JNIEnv.CallNonvirtualFloatMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getTilt", "()F"));
			}
			[Register ("setTilt", "(F)V", "GetSetTilt_FHandler")]
			set {
				// Resolves setTilt (F)V once.
				if (id_setTilt_F == IntPtr.Zero)
					id_setTilt_F = JNIEnv.GetMethodID (class_ref, "setTilt", "(F)V");
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (value);
				// A float argument by value.
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_setTilt_F, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setTilt", "(F)V"), __args);
			}
		}

		/// <summary>
		/// A static Java method, so its ID comes from GetStaticMethodID and not GetMethodID.
		/// </summary>
		static IntPtr id_createBitmapAndGcIfNecessary_II;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.shimmer']/class[@name='ShimmerFrameLayout']/method[@name='createBitmapAndGcIfNecessary' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='int']]"
		[Register ("createBitmapAndGcIfNecessary", "(II)Landroid/graphics/Bitmap;", "")]
		protected static unsafe global::Android.Graphics.Bitmap CreateBitmapAndGcIfNecessary (int p0, int p1)
		{
			// Resolved once against class_ref. With no instance involved, there is no
			// ThresholdType test and no callback handler.
			if (id_createBitmapAndGcIfNecessary_II == IntPtr.Zero)
				id_createBitmapAndGcIfNecessary_II = JNIEnv.GetStaticMethodID (class_ref, "createBitmapAndGcIfNecessary", "(II)Landroid/graphics/Bitmap;");
			// Two int arguments in the order of the (II)Landroid/graphics/Bitmap; descriptor.
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (p0);
			__args [1] = new JValue (p1);
			// Calls the static method on the class itself. The returned Bitmap wrapper takes
			// ownership of the local reference.
			return global::Java.Lang.Object.GetObject<global::Android.Graphics.Bitmap> (JNIEnv.CallStaticObjectMethod (class_ref, id_createBitmapAndGcIfNecessary_II, __args), JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Cached delegate for Java calls of getMaskShape, exposed here as a method and not a
		/// property.
		/// </summary>
		static Delegate cb_getMaskShape;
#pragma warning disable 0169
		static Delegate GetGetMaskShapeHandler ()
		{
			if (cb_getMaskShape == null)
				cb_getMaskShape = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetMaskShape);
			return cb_getMaskShape;
		}

		/// <summary>
		/// Calls the virtual GetMaskShape and hands Java a new local reference to the resulting
		/// enum object.
		/// </summary>
		static IntPtr n_GetMaskShape (IntPtr jnienv, IntPtr native__this)
		{
			return JNIEnv.ToLocalJniHandle (global::Java.Lang.Object.GetObject<global::Com.Facebook.Shimmer.ShimmerFrameLayout> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).GetMaskShape ());
		}
#pragma warning restore 0169

		/// <summary>
		/// ID for getMaskShape, descriptor ()Lcom/facebook/shimmer/ShimmerFrameLayout$MaskShape;.
		/// </summary>
		static IntPtr id_getMaskShape;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.shimmer']/class[@name='ShimmerFrameLayout']/method[@name='getMaskShape' and count(parameter)=0]"
		[Register ("getMaskShape", "()Lcom/facebook/shimmer/ShimmerFrameLayout$MaskShape;", "GetGetMaskShapeHandler")]
		public virtual unsafe global::Com.Facebook.Shimmer.ShimmerFrameLayout.MaskShape GetMaskShape ()
		{
			// Resolved on first call and reused afterwards.
			if (id_getMaskShape == IntPtr.Zero)
				id_getMaskShape = JNIEnv.GetMethodID (class_ref, "getMaskShape", "()Lcom/facebook/shimmer/ShimmerFrameLayout$MaskShape;");
			// Exact instances call virtually. Subclasses call Java's getMaskShape nonvirtually so
			// that a base call from an override returns the Java result instead of recursing.
			if (GetType () == ThresholdType)
				return global::Java.Lang.Object.GetObject<global::Com.Facebook.Shimmer.ShimmerFrameLayout.MaskShape> (JNIEnv.CallObjectMethod  (Handle, id_getMaskShape), JniHandleOwnership.TransferLocalRef);
			else
				return global::Java.Lang.Object.GetObject<global::Com.Facebook.Shimmer.ShimmerFrameLayout.MaskShape> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getMaskShape", "()Lcom/facebook/shimmer/ShimmerFrameLayout$MaskShape;")), JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Cached delegate for Java calls of setMaskShape.
		/// </summary>
		static Delegate cb_setMaskShape_Lcom_facebook_shimmer_ShimmerFrameLayout_MaskShape_;
#pragma warning disable 0169
		static Delegate GetSetMaskShape_Lcom_facebook_shimmer_ShimmerFrameLayout_MaskShape_Handler ()
		{
			if (cb_setMaskShape_Lcom_facebook_shimmer_ShimmerFrameLayout_MaskShape_ == null)
				cb_setMaskShape_Lcom_facebook_shimmer_ShimmerFrameLayout_MaskShape_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetMaskShape_Lcom_facebook_shimmer_ShimmerFrameLayout_MaskShape_);
			return cb_setMaskShape_Lcom_facebook_shimmer_ShimmerFrameLayout_MaskShape_;
		}

		/// <summary>
		/// Called from Java with the instance and the enum argument as raw handles.
		/// </summary>
		static void n_SetMaskShape_Lcom_facebook_shimmer_ShimmerFrameLayout_MaskShape_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Facebook.Shimmer.ShimmerFrameLayout __this = global::Java.Lang.Object.GetObject<global::Com.Facebook.Shimmer.ShimmerFrameLayout> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The argument handle stays owned by Java, so it is wrapped with DoNotTransfer.
			global::Com.Facebook.Shimmer.ShimmerFrameLayout.MaskShape p0 = global::Java.Lang.Object.GetObject<global::Com.Facebook.Shimmer.ShimmerFrameLayout.MaskShape> (native_p0, JniHandleOwnership.DoNotTransfer);
			// Calls the virtual SetMaskShape so managed overrides receive Java-originated calls.
			__this.SetMaskShape (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// ID for setMaskShape, which takes one MaskShape and returns void.
		/// </summary>
		static IntPtr id_setMaskShape_Lcom_facebook_shimmer_ShimmerFrameLayout_MaskShape_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.shimmer']/class[@name='ShimmerFrameLayout']/method[@name='setMaskShape' and count(parameter)=1 and parameter[1][@type='com.facebook.shimmer.ShimmerFrameLayout.MaskShape']]"
		[Register ("setMaskShape", "(Lcom/facebook/shimmer/ShimmerFrameLayout$MaskShape;)V", "GetSetMaskShape_Lcom_facebook_shimmer_ShimmerFrameLayout_MaskShape_Handler")]
		public virtual unsafe void SetMaskShape (global::Com.Facebook.Shimmer.ShimmerFrameLayout.MaskShape p0)
		{
			// Looked up against class_ref only on the first call.
			if (id_setMaskShape_Lcom_facebook_shimmer_ShimmerFrameLayout_MaskShape_ == IntPtr.Zero)
				id_setMaskShape_Lcom_facebook_shimmer_ShimmerFrameLayout_MaskShape_ = JNIEnv.GetMethodID (class_ref, "setMaskShape", "(Lcom/facebook/shimmer/ShimmerFrameLayout$MaskShape;)V");
			// One slot holding p0's Java reference.
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			// Virtual call for exact instances, nonvirtual for subclasses.
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_setMaskShape_Lcom_facebook_shimmer_ShimmerFrameLayout_MaskShape_, __args);
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setMaskShape", "(Lcom/facebook/shimmer/ShimmerFrameLayout$MaskShape;)V"), __args);
			// Keeps the MaskShape wrapper reachable until Java has returned, because the JValue
			// carries only its raw handle.
			GC.KeepAlive (p0);
		}

		/// <summary>
		/// Cached delegate for Java calls of setRelativeHeight with an int.
		/// </summary>
		static Delegate cb_setRelativeHeight_I;
#pragma warning disable 0169
		static Delegate GetSetRelativeHeight_IHandler ()
		{
			if (cb_setRelativeHeight_I == null)
				cb_setRelativeHeight_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetRelativeHeight_I);
			return cb_setRelativeHeight_I;
		}

		/// <summary>
		/// Forwards Java's int to the virtual SetRelativeHeight method.
		/// </summary>
		static void n_SetRelativeHeight_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Java.Lang.Object.GetObject<global::Com.Facebook.Shimmer.ShimmerFrameLayout> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).SetRelativeHeight (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// ID for setRelativeHeight (I)V, separate from the float getter's ID.
		/// </summary>
		static IntPtr id_setRelativeHeight_I;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.shimmer']/class[@name='ShimmerFrameLayout']/method[@name='setRelativeHeight' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("setRelativeHeight", "(I)V", "GetSetRelativeHeight_IHandler")]
		public virtual unsafe void SetRelativeHeight (int p0)
		{
			// Resolves the int-taking Java setter. A float argument would need a different
			// descriptor and therefore a different ID.
			if (id_setRelativeHeight_I == IntPtr.Zero)
				id_setRelativeHeight_I = JNIEnv.GetMethodID (class_ref, "setRelativeHeight", "(I)V");
			// One int by value.
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			// The subclass test selects a nonvirtual call so that a base call from an override
			// reaches the Java code.
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_setRelativeHeight_I, __args);
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setRelativeHeight", "(I)V"), __args);
		}

		/// <summary>
		/// Cached delegate for Java calls of setRelativeWidth with an int.
		/// </summary>
		static Delegate cb_setRelativeWidth_I;
#pragma warning disable 0169
		static Delegate GetSetRelativeWidth_IHandler ()
		{
			if (cb_setRelativeWidth_I == null)
				cb_setRelativeWidth_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetRelativeWidth_I);
			return cb_setRelativeWidth_I;
		}

		/// <summary>
		/// Forwards Java's int to the virtual SetRelativeWidth method.
		/// </summary>
		static void n_SetRelativeWidth_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Java.Lang.Object.GetObject<global::Com.Facebook.Shimmer.ShimmerFrameLayout> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).SetRelativeWidth (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// ID for setRelativeWidth (I)V.
		/// </summary>
		static IntPtr id_setRelativeWidth_I;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.shimmer']/class[@name='ShimmerFrameLayout']/method[@name='setRelativeWidth' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("setRelativeWidth", "(I)V", "GetSetRelativeWidth_IHandler")]
		public virtual unsafe void SetRelativeWidth (int p0)
		{
			// Resolved once and kept for later calls.
			if (id_setRelativeWidth_I == IntPtr.Zero)
				id_setRelativeWidth_I = JNIEnv.GetMethodID (class_ref, "setRelativeWidth", "(I)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			// Same virtual-or-nonvirtual choice with one int argument.
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_setRelativeWidth_I, __args);
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setRelativeWidth", "(I)V"), __args);
		}

		/// <summary>
		/// Cached delegate for Java calls of startShimmerAnimation.
		/// </summary>
		static Delegate cb_startShimmerAnimation;
#pragma warning disable 0169
		static Delegate GetStartShimmerAnimationHandler ()
		{
			if (cb_startShimmerAnimation == null)
				cb_startShimmerAnimation = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_StartShimmerAnimation);
			return cb_startShimmerAnimation;
		}

		/// <summary>
		/// No arguments and no result. It only wraps the instance and calls the virtual method.
		/// </summary>
		static void n_StartShimmerAnimation (IntPtr jnienv, IntPtr native__this)
		{
			global::Java.Lang.Object.GetObject<global::Com.Facebook.Shimmer.ShimmerFrameLayout> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).StartShimmerAnimation ();
		}
#pragma warning restore 0169

		/// <summary>
		/// ID for startShimmerAnimation, descriptor ()V.
		/// </summary>
		static IntPtr id_startShimmerAnimation;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.shimmer']/class[@name='ShimmerFrameLayout']/method[@name='startShimmerAnimation' and count(parameter)=0]"
		[Register ("startShimmerAnimation", "()V", "GetStartShimmerAnimationHandler")]
		public virtual unsafe void StartShimmerAnimation ()
		{
			// Resolved on the first call.
			if (id_startShimmerAnimation == IntPtr.Zero)
				id_startShimmerAnimation = JNIEnv.GetMethodID (class_ref, "startShimmerAnimation", "()V");
			// With no arguments, no JValue array is built and the call carries only the instance
			// handle.
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_startShimmerAnimation);
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "startShimmerAnimation", "()V"));
		}

		/// <summary>
		/// Cached delegate for Java calls of stopShimmerAnimation.
		/// </summary>
		static Delegate cb_stopShimmerAnimation;
#pragma warning disable 0169
		static Delegate GetStopShimmerAnimationHandler ()
		{
			if (cb_stopShimmerAnimation == null)
				cb_stopShimmerAnimation = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_StopShimmerAnimation);
			return cb_stopShimmerAnimation;
		}

		/// <summary>
		/// Runs the virtual StopShimmerAnimation, so a managed override handles Java-originated
		/// calls.
		/// </summary>
		static void n_StopShimmerAnimation (IntPtr jnienv, IntPtr native__this)
		{
			global::Java.Lang.Object.GetObject<global::Com.Facebook.Shimmer.ShimmerFrameLayout> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).StopShimmerAnimation ();
		}
#pragma warning restore 0169

		static IntPtr id_stopShimmerAnimation;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.shimmer']/class[@name='ShimmerFrameLayout']/method[@name='stopShimmerAnimation' and count(parameter)=0]"
		[Register ("stopShimmerAnimation", "()V", "GetStopShimmerAnimationHandler")]
		public virtual unsafe void StopShimmerAnimation ()
		{
			// Resolves stopShimmerAnimation ()V once.
			if (id_stopShimmerAnimation == IntPtr.Zero)
				id_stopShimmerAnimation = JNIEnv.GetMethodID (class_ref, "stopShimmerAnimation", "()V");
			// Exact instances call virtually; subclasses call the Java method directly.
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_stopShimmerAnimation);
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "stopShimmerAnimation", "()V"));
		}

		/// <summary>
		/// Cached delegate for Java calls of useDefaults.
		/// </summary>
		static Delegate cb_useDefaults;
#pragma warning disable 0169
		static Delegate GetUseDefaultsHandler ()
		{
			if (cb_useDefaults == null)
				cb_useDefaults = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_UseDefaults);
			return cb_useDefaults;
		}

		/// <summary>
		/// Calls the virtual UseDefaults on the wrapped instance.
		/// </summary>
		static void n_UseDefaults (IntPtr jnienv, IntPtr native__this)
		{
			global::Java.Lang.Object.GetObject<global::Com.Facebook.Shimmer.ShimmerFrameLayout> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).UseDefaults ();
		}
#pragma warning restore 0169

		static IntPtr id_useDefaults;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.shimmer']/class[@name='ShimmerFrameLayout']/method[@name='useDefaults' and count(parameter)=0]"
		[Register ("useDefaults", "()V", "GetUseDefaultsHandler")]
		public virtual unsafe void UseDefaults ()
		{
			// Resolves useDefaults ()V on first call.
			if (id_useDefaults == IntPtr.Zero)
				id_useDefaults = JNIEnv.GetMethodID (class_ref, "useDefaults", "()V");
			// Virtual or nonvirtual call with no arguments.
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_useDefaults);
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "useDefaults", "()V"));
		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.facebook.shimmer']/class[@name='ShimmerFrameLayout.Mask']"
		[global::Android.Runtime.Register ("com/facebook/shimmer/ShimmerFrameLayout$Mask", DoNotGenerateAcw=true)]
		public class Mask : global::Java.Lang.Object {
			/// <summary>
			/// Field ID for the Java angle field of Mask, resolved against Mask's own class_ref.
			/// </summary>
			static IntPtr angle_jfieldId;

			// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.shimmer']/class[@name='ShimmerFrameLayout.Mask']/field[@name='angle']"
			[Register ("angle")]
			public global::Com.Facebook.Shimmer.ShimmerFrameLayout.MaskAngle Angle {
				// Reads the field directly, so no Java getter is involved and no dispatch choice
				// is made.
				get {
					if (angle_jfieldId == IntPtr.Zero)
						angle_jfieldId = JNIEnv.GetFieldID (class_ref, "angle", "Lcom/facebook/shimmer/ShimmerFrameLayout$MaskAngle;");
					// The returned MaskAngle wrapper owns the local reference from GetObjectField.
					return global::Java.Lang.Object.GetObject<global::Com.Facebook.Shimmer.ShimmerFrameLayout.MaskAngle> (JNIEnv.GetObjectField (Handle, angle_jfieldId), JniHandleOwnership.TransferLocalRef);
				}

				// Stores value's enum object into the field.
				set {
					if (angle_jfieldId == IntPtr.Zero)
						angle_jfieldId = JNIEnv.GetFieldID (class_ref, "angle", "Lcom/facebook/shimmer/ShimmerFrameLayout$MaskAngle;");
					// Temporary local reference for SetField.
					IntPtr local_value = JNIEnv.ToLocalJniHandle (value);
					try {
						JNIEnv.SetField (Handle, angle_jfieldId, local_value);
					} finally {
						// Deleted in finally so that a failing SetField does not leak the local
						// reference.
						JNIEnv.DeleteLocalRef (local_value);
					}
				}
			}

			/// <summary>
			/// Field ID for the float dropoff field.
			/// </summary>
			static IntPtr dropoff_jfieldId;

			// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.shimmer']/class[@name='ShimmerFrameLayout.Mask']/field[@name='dropoff']"
			[Register ("dropoff")]
			public float Dropoff {
				get {
					if (dropoff_jfieldId == IntPtr.Zero)
						dropoff_jfieldId = JNIEnv.GetFieldID (class_ref, "dropoff", "F");
					// Primitive field read. The float is returned by value and no reference needs
					// releasing.
					return JNIEnv.GetFloatField (Handle, dropoff_jfieldId);
				}

				set {
					if (dropoff_jfieldId == IntPtr.Zero)
						dropoff_jfieldId = JNIEnv.GetFieldID (class_ref, "dropoff", "F");
					// SetField is overloaded by argument type, and value is a float, so the float
					// overload runs and matches the F descriptor. The property type and the
					// descriptor must change together.
					JNIEnv.SetField (Handle, dropoff_jfieldId, value);
				}
			}

			/// <summary>
			/// Field ID for the int fixedHeight field.
			/// </summary>
			static IntPtr fixedHeight_jfieldId;

			// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.shimmer']/class[@name='ShimmerFrameLayout.Mask']/field[@name='fixedHeight']"
			[Register ("fixedHeight")]
			public int FixedHeight {
				get {
					if (fixedHeight_jfieldId == IntPtr.Zero)
						fixedHeight_jfieldId = JNIEnv.GetFieldID (class_ref, "fixedHeight", "I");
					return JNIEnv.GetIntField (Handle, fixedHeight_jfieldId);
				}

				set {
					if (fixedHeight_jfieldId == IntPtr.Zero)
						fixedHeight_jfieldId = JNIEnv.GetFieldID (class_ref, "fixedHeight", "I");
					// The int overload of SetField is chosen because value is an int.
					JNIEnv.SetField (Handle, fixedHeight_jfieldId, value);
				}
			}

			/// <summary>
			/// Field ID for the int fixedWidth field.
			/// </summary>
			static IntPtr fixedWidth_jfieldId;

			// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.shimmer']/class[@name='ShimmerFrameLayout.Mask']/field[@name='fixedWidth']"
			[Register ("fixedWidth")]
			public int FixedWidth {
				get {
					if (fixedWidth_jfieldId == IntPtr.Zero)
						fixedWidth_jfieldId = JNIEnv.GetFieldID (class_ref, "fixedWidth", "I");
					// Direct int field read, with no method call involved.
					return JNIEnv.GetIntField (Handle, fixedWidth_jfieldId);
				}

				set {
					if (fixedWidth_jfieldId == IntPtr.Zero)
						fixedWidth_jfieldId = JNIEnv.GetFieldID (class_ref, "fixedWidth", "I");
					// Direct int field write through the int SetField overload.
					JNIEnv.SetField (Handle, fixedWidth_jfieldId, value);
				}
			}

			/// <summary>
			/// Field ID for the float intensity field.
			/// </summary>
			static IntPtr intensity_jfieldId;

			// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.shimmer']/class[@name='ShimmerFrameLayout.Mask']/field[@name='intensity']"
			[Register ("intensity")]
			public float Intensity {
				get {
					if (intensity_jfieldId == IntPtr.Zero)
						intensity_jfieldId = JNIEnv.GetFieldID (class_ref, "intensity", "F");
					// Direct float field read.
					return JNIEnv.GetFloatField (Handle, intensity_jfieldId);
				}

				set {
					if (intensity_jfieldId == IntPtr.Zero)
						intensity_jfieldId = JNIEnv.GetFieldID (class_ref, "intensity", "F");
					// Float overload of SetField, matching the F descriptor.
					JNIEnv.SetField (Handle, intensity_jfieldId, value);
				}
			}

			/// <summary>
			/// Field ID for the float relativeHeight field. On Mask this is a plain float field in
			/// both directions, unlike the outer class's int setter.
			/// </summary>
			static IntPtr relativeHeight_jfieldId;

			// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.shimmer']/class[@name='ShimmerFrameLayout.Mask']/field[@name='relativeHeight']"
			[Register ("relativeHeight")]
			public float RelativeHeight {
				get {
					if (relativeHeight_jfieldId == IntPtr.Zero)
						relativeHeight_jfieldId = JNIEnv.GetFieldID (class_ref, "relativeHeight", "F");
					// Direct float field read.
					return JNIEnv.GetFloatField (Handle, relativeHeight_jfieldId);
				}

				set {
					if (relativeHeight_jfieldId == IntPtr.Zero)
						relativeHeight_jfieldId = JNIEnv.GetFieldID (class_ref, "relativeHeight", "F");
					// Writes the float straight into the field.
					JNIEnv.SetField (Handle, relativeHeight_jfieldId, value);
				}
			}

			/// <summary>
			/// Field ID for the float relativeWidth field.
			/// </summary>
			static IntPtr relativeWidth_jfieldId;

			// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.shimmer']/class[@name='ShimmerFrameLayout.Mask']/field[@name='relativeWidth']"
			[Register ("relativeWidth")]
			public float RelativeWidth {
				get {
					if (relativeWidth_jfieldId == IntPtr.Zero)
						relativeWidth_jfieldId = JNIEnv.GetFieldID (class_ref, "relativeWidth", "F");
					// Direct float field read.
					return JNIEnv.GetFloatField (Handle, relativeWidth_jfieldId);
				}

				set {
					if (relativeWidth_jfieldId == IntPtr.Zero)
						relativeWidth_jfieldId = JNIEnv.GetFieldID (class_ref, "relativeWidth", "F");
					// Writes the float straight into the field.
					JNIEnv.SetField (Handle, relativeWidth_jfieldId, value);
				}
			}

			/// <summary>
			/// Field ID for the shape field, typed by the MaskShape descriptor.
			/// </summary>
			static IntPtr shape_jfieldId;

			// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.shimmer']/class[@name='ShimmerFrameLayout.Mask']/field[@name='shape']"
			[Register ("shape")]
			public global::Com.Facebook.Shimmer.ShimmerFrameLayout.MaskShape Shape {
				get {
					if (shape_jfieldId == IntPtr.Zero)
						shape_jfieldId = JNIEnv.GetFieldID (class_ref, "shape", "Lcom/facebook/shimmer/ShimmerFrameLayout$MaskShape;");
					// The MaskShape wrapper takes over the local reference from GetObjectField.
					return global::Java.Lang.Object.GetObject<global::Com.Facebook.Shimmer.ShimmerFrameLayout.MaskShape> (JNIEnv.GetObjectField (Handle, shape_jfieldId), JniHandleOwnership.TransferLocalRef);
				}

				set {
					if (shape_jfieldId == IntPtr.Zero)
						shape_jfieldId = JNIEnv.GetFieldID (class_ref, "shape", "Lcom/facebook/shimmer/ShimmerFrameLayout$MaskShape;");
					// Temporary local reference to value's enum object.
					IntPtr local_value = JNIEnv.ToLocalJniHandle (value);
					try {
						JNIEnv.SetField (Handle, shape_jfieldId, local_value);
					} finally {
						// Released in finally whether or not SetField succeeds.
						JNIEnv.DeleteLocalRef (local_value);
					}
				}
			}

			/// <summary>
			/// Field ID for the float tilt field.
			/// </summary>
			static IntPtr tilt_jfieldId;

			// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.shimmer']/class[@name='ShimmerFrameLayout.Mask']/field[@name='tilt']"
			[Register ("tilt")]
			public float Tilt {
				get {
					if (tilt_jfieldId == IntPtr.Zero)
						tilt_jfieldId = JNIEnv.GetFieldID (class_ref, "tilt", "F");
					// Direct float field read.
					return JNIEnv.GetFloatField (Handle, tilt_jfieldId);
				}

				set {
					if (tilt_jfieldId == IntPtr.Zero)
						tilt_jfieldId = JNIEnv.GetFieldID (class_ref, "tilt", "F");
					// Writes the float straight into the field.
					JNIEnv.SetField (Handle, tilt_jfieldId, value);
				}
			}

			/// <summary>
			/// Class cache slot for the Mask Java class.
			/// </summary>
			internal new static IntPtr java_class_handle;
			/// <summary>
			/// Because it is declared inside Mask, the unqualified class_ref used by Mask's members
			/// binds here and resolves ShimmerFrameLayout$Mask, not the enclosing class's Java
			/// class.
			/// </summary>
			internal new static IntPtr class_ref {
				get {
					return JNIEnv.FindClass ("com/facebook/shimmer/ShimmerFrameLayout$Mask", ref java_class_handle);
				}
			}

			/// <summary>
			/// Nonvirtual calls from Mask subclasses target the Mask Java class.
			/// </summary>
			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			/// <summary>
			/// The exact-type test in Mask's methods compares against Mask.
			/// </summary>
			protected override global::System.Type ThresholdType {
				get { return typeof (Mask); }
			}

			/// <summary>
			/// Mask has no public constructor, so managed code gets instances by wrapping existing
			/// Java objects through this constructor.
			/// </summary>
			protected Mask (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			/// <summary>
			/// Cached delegate for Java calls of getGradientColors.
			/// </summary>
			static Delegate cb_getGradientColors;
#pragma warning disable 0169
			static Delegate GetGetGradientColorsHandler ()
			{
				if (cb_getGradientColors == null)
					cb_getGradientColors = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetGradientColors);
				return cb_getGradientColors;
			}

			/// <summary>
			/// Calls the virtual GetGradientColors, and JNIEnv.NewArray builds a Java int[] from
			/// the managed result and returns its reference to the Java caller.
			/// </summary>
			static IntPtr n_GetGradientColors (IntPtr jnienv, IntPtr native__this)
			{
				return JNIEnv.NewArray (global::Java.Lang.Object.GetObject<global::Com.Facebook.Shimmer.ShimmerFrameLayout.Mask> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).GetGradientColors ());
			}
#pragma warning restore 0169

			static IntPtr id_getGradientColors;
			// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.shimmer']/class[@name='ShimmerFrameLayout.Mask']/method[@name='getGradientColors' and count(parameter)=0]"
			[Register ("getGradientColors", "()[I", "GetGetGradientColorsHandler")]
			public virtual unsafe int[] GetGradientColors ()
			{
				// Resolved against Mask's own class on the first call.
				if (id_getGradientColors == IntPtr.Zero)
					id_getGradientColors = JNIEnv.GetMethodID (class_ref, "getGradientColors", "()[I");
				// The Java array comes back as a local reference. GetArray with TransferLocalRef
				// and element type int produces a managed int[] and takes over that reference.
				if (GetType () == ThresholdType)
					return (int[]) JNIEnv.GetArray (JNIEnv.CallObjectMethod  (Handle, id_getGradientColors), JniHandleOwnership.TransferLocalRef, typeof (int));
				else
					return (int[]) JNIEnv.GetArray (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getGradientColors", "()[I")), JniHandleOwnership.TransferLocalRef, typeof (int));
			}

			/// <summary>
			/// Cached delegate for Java calls of getGradientPositions.
			/// </summary>
			static Delegate cb_getGradientPositions;
#pragma warning disable 0169
			static Delegate GetGetGradientPositionsHandler ()
			{
				if (cb_getGradientPositions == null)
					cb_getGradientPositions = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetGradientPositions);
				return cb_getGradientPositions;
			}

			/// <summary>
			/// Turns the managed float[] from the virtual method into a Java array for the caller.
			/// </summary>
			static IntPtr n_GetGradientPositions (IntPtr jnienv, IntPtr native__this)
			{
				return JNIEnv.NewArray (global::Java.Lang.Object.GetObject<global::Com.Facebook.Shimmer.ShimmerFrameLayout.Mask> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).GetGradientPositions ());
			}
#pragma warning restore 0169

			/// <summary>
			/// ID for getGradientPositions, where ()[F is a float array result.
			/// </summary>
			static IntPtr id_getGradientPositions;
			// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.shimmer']/class[@name='ShimmerFrameLayout.Mask']/method[@name='getGradientPositions' and count(parameter)=0]"
			[Register ("getGradientPositions", "()[F", "GetGetGradientPositionsHandler")]
			public virtual unsafe float[] GetGradientPositions ()
			{
				// Resolved once per process.
				if (id_getGradientPositions == IntPtr.Zero)
					id_getGradientPositions = JNIEnv.GetMethodID (class_ref, "getGradientPositions", "()[F");
				// Uses element type float so GetArray builds a float[] from the Java array.
				if (GetType () == ThresholdType)
					return (float[]) JNIEnv.GetArray (JNIEnv.CallObjectMethod  (Handle, id_getGradientPositions), JniHandleOwnership.TransferLocalRef, typeof (float));
				else
					return (float[]) JNIEnv.GetArray (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getGradientPositions", "()[F")), JniHandleOwnership.TransferLocalRef, typeof (float));
			}

			/// <summary>
			/// Cached delegate for Java calls of maskHeight, whose Func signature takes and returns
			/// an int.
			/// </summary>
			static Delegate cb_maskHeight_I;
#pragma warning disable 0169
			static Delegate GetMaskHeight_IHandler ()
			{
				if (cb_maskHeight_I == null)
					cb_maskHeight_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, int>) n_MaskHeight_I);
				return cb_maskHeight_I;
			}

			/// <summary>
			/// Forwards Java's int to the virtual MaskHeight and returns its int result.
			/// </summary>
			static int n_MaskHeight_I (IntPtr jnienv, IntPtr native__this, int p0)
			{
				return global::Java.Lang.Object.GetObject<global::Com.Facebook.Shimmer.ShimmerFrameLayout.Mask> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).MaskHeight (p0);
			}
#pragma warning restore 0169

			/// <summary>
			/// ID for maskHeight (I)I, one int in and one int out.
			/// </summary>
			static IntPtr id_maskHeight_I;
			// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.shimmer']/class[@name='ShimmerFrameLayout.Mask']/method[@name='maskHeight' and count(parameter)=1 and parameter[1][@type='int']]"
			[Register ("maskHeight", "(I)I", "GetMaskHeight_IHandler")]
			public virtual unsafe int MaskHeight (int p0)
			{
				// Resolved on first call.
				if (id_maskHeight_I == IntPtr.Zero)
					id_maskHeight_I = JNIEnv.GetMethodID (class_ref, "maskHeight", "(I)I");
				// One int argument by value.
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				// The int result is returned directly from the virtual or the nonvirtual call.
				if (GetType () == ThresholdType)
					return JNIEnv.CallIntMethod  (Handle, id_maskHeight_I, __args);
				else
					return JNIEnv.CallNonvirtualIntMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "maskHeight", "(I)I"), __args);
			}

			/// <summary>
			/// Cached delegate for Java calls of maskWidth.
			/// </summary>
			static Delegate cb_maskWidth_I;
#pragma warning disable 0169
			static Delegate GetMaskWidth_IHandler ()
			{
				if (cb_maskWidth_I == null)
					cb_maskWidth_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, int>) n_MaskWidth_I);
				return cb_maskWidth_I;
			}

			/// <summary>
			/// Forwards Java's int to the virtual MaskWidth and returns its result.
			/// </summary>
			static int n_MaskWidth_I (IntPtr jnienv, IntPtr native__this, int p0)
			{
				return global::Java.Lang.Object.GetObject<global::Com.Facebook.Shimmer.ShimmerFrameLayout.Mask> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).MaskWidth (p0);
			}
#pragma warning restore 0169

			/// <summary>
			/// ID for maskWidth (I)I.
			/// </summary>
			static IntPtr id_maskWidth_I;
			// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.shimmer']/class[@name='ShimmerFrameLayout.Mask']/method[@name='maskWidth' and count(parameter)=1 and parameter[1][@type='int']]"
			[Register ("maskWidth", "(I)I", "GetMaskWidth_IHandler")]
			public virtual unsafe int MaskWidth (int p0)
			{
				// Resolved once and reused.
				if (id_maskWidth_I == IntPtr.Zero)
					id_maskWidth_I = JNIEnv.GetMethodID (class_ref, "maskWidth", "(I)I");
				// One int argument by value.
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				// Same dispatch rule as MaskHeight.
				if (GetType () == ThresholdType)
					return JNIEnv.CallIntMethod  (Handle, id_maskWidth_I, __args);
				else
					return JNIEnv.CallNonvirtualIntMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "maskWidth", "(I)I"), __args);
			}

		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.facebook.shimmer']/class[@name='ShimmerFrameLayout.MaskAngle']"
		[global::Android.Runtime.Register ("com/facebook/shimmer/ShimmerFrameLayout$MaskAngle", DoNotGenerateAcw=true)]
		public sealed class MaskAngle : global::Java.Lang.Enum {
			/// <summary>
			/// Static field ID for the CW_0 constant, looked up with GetStaticFieldID because enum
			/// constants are static fields in Java.
			/// </summary>
			static IntPtr CW_0_jfieldId;

			// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.shimmer']/class[@name='ShimmerFrameLayout.MaskAngle']/field[@name='CW_0']"
			[Register ("CW_0")]
			public static global::Com.Facebook.Shimmer.ShimmerFrameLayout.MaskAngle Cw0 {
				// Read-only, since Java enum constants are final. Each read fetches the static
				// field again through JNI.
				get {
					if (CW_0_jfieldId == IntPtr.Zero)
						CW_0_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "CW_0", "Lcom/facebook/shimmer/ShimmerFrameLayout$MaskAngle;");
					// Reads from the class, not an instance, so class_ref takes the place of
					// Handle. The wrapper owns the returned local reference.
					return global::Java.Lang.Object.GetObject<global::Com.Facebook.Shimmer.ShimmerFrameLayout.MaskAngle> (JNIEnv.GetStaticObjectField (class_ref, CW_0_jfieldId), JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// Static field ID for CW_180.
			/// </summary>
			static IntPtr CW_180_jfieldId;

			// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.shimmer']/class[@name='ShimmerFrameLayout.MaskAngle']/field[@name='CW_180']"
			[Register ("CW_180")]
			public static global::Com.Facebook.Shimmer.ShimmerFrameLayout.MaskAngle Cw180 {
				get {
					if (CW_180_jfieldId == IntPtr.Zero)
						CW_180_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "CW_180", "Lcom/facebook/shimmer/ShimmerFrameLayout$MaskAngle;");
					// Static read of CW_180 from the MaskAngle class.
					return global::Java.Lang.Object.GetObject<global::Com.Facebook.Shimmer.ShimmerFrameLayout.MaskAngle> (JNIEnv.GetStaticObjectField (class_ref, CW_180_jfieldId), JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// Static field ID for CW_270.
			/// </summary>
			static IntPtr CW_270_jfieldId;

			// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.shimmer']/class[@name='ShimmerFrameLayout.MaskAngle']/field[@name='CW_270']"
			[Register ("CW_270")]
			public static global::Com.Facebook.Shimmer.ShimmerFrameLayout.MaskAngle Cw270 {
				get {
					if (CW_270_jfieldId == IntPtr.Zero)
						CW_270_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "CW_270", "Lcom/facebook/shimmer/ShimmerFrameLayout$MaskAngle;");
					// Static read of CW_270.
					return global::Java.Lang.Object.GetObject<global::Com.Facebook.Shimmer.ShimmerFrameLayout.MaskAngle> (JNIEnv.GetStaticObjectField (class_ref, CW_270_jfieldId), JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// Static field ID for CW_90.
			/// </summary>
			static IntPtr CW_90_jfieldId;

			// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.shimmer']/class[@name='ShimmerFrameLayout.MaskAngle']/field[@name='CW_90']"
			[Register ("CW_90")]
			public static global::Com.Facebook.Shimmer.ShimmerFrameLayout.MaskAngle Cw90 {
				get {
					if (CW_90_jfieldId == IntPtr.Zero)
						CW_90_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "CW_90", "Lcom/facebook/shimmer/ShimmerFrameLayout$MaskAngle;");
					// Static read of CW_90.
					return global::Java.Lang.Object.GetObject<global::Com.Facebook.Shimmer.ShimmerFrameLayout.MaskAngle> (JNIEnv.GetStaticObjectField (class_ref, CW_90_jfieldId), JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// Class cache slot for the MaskAngle Java enum.
			/// </summary>
			internal new static IntPtr java_class_handle;
			/// <summary>
			/// Resolves ShimmerFrameLayout$MaskAngle for all static lookups in this enum.
			/// </summary>
			internal new static IntPtr class_ref {
				get {
					return JNIEnv.FindClass ("com/facebook/shimmer/ShimmerFrameLayout$MaskAngle", ref java_class_handle);
				}
			}

			/// <summary>
			/// Returns the MaskAngle Java class. Since the type is sealed, no managed subclass can
			/// ever take a nonvirtual path through it.
			/// </summary>
			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			protected override global::System.Type ThresholdType {
				get { return typeof (MaskAngle); }
			}

			/// <summary>
			/// Internal and on a sealed class, so MaskAngle instances come only from wrapping Java
			/// constants.
			/// </summary>
			internal MaskAngle (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			/// <summary>
			/// ID for the static valueOf(String).
			/// </summary>
			static IntPtr id_valueOf_Ljava_lang_String_;
			// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.shimmer']/class[@name='ShimmerFrameLayout.MaskAngle']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("valueOf", "(Ljava/lang/String;)Lcom/facebook/shimmer/ShimmerFrameLayout$MaskAngle;", "")]
			public static unsafe global::Com.Facebook.Shimmer.ShimmerFrameLayout.MaskAngle ValueOf (string p0)
			{
				// Resolved once against the enum's class.
				if (id_valueOf_Ljava_lang_String_ == IntPtr.Zero)
					id_valueOf_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "valueOf", "(Ljava/lang/String;)Lcom/facebook/shimmer/ShimmerFrameLayout$MaskAngle;");
				// Creates a Java string as a local reference owned by this method.
				IntPtr native_p0 = JNIEnv.NewString (p0);
				try {
					JValue* __args = stackalloc JValue [1];
					__args [0] = new JValue (native_p0);
					// The enum object returned by valueOf is wrapped, and the wrapper takes the
					// result's local reference.
					return global::Java.Lang.Object.GetObject<global::Com.Facebook.Shimmer.ShimmerFrameLayout.MaskAngle> (JNIEnv.CallStaticObjectMethod (class_ref, id_valueOf_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
				} finally {
					// Releases the string's local reference even if valueOf throws, for example
					// when the name matches no constant, since Java's Enum.valueOf rejects unknown
					// names.
					JNIEnv.DeleteLocalRef (native_p0);
				}
			}

			/// <summary>
			/// ID for the static values() method.
			/// </summary>
			static IntPtr id_values;
			// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.shimmer']/class[@name='ShimmerFrameLayout.MaskAngle']/method[@name='values' and count(parameter)=0]"
			[Register ("values", "()[Lcom/facebook/shimmer/ShimmerFrameLayout$MaskAngle;", "")]
			public static unsafe global::Com.Facebook.Shimmer.ShimmerFrameLayout.MaskAngle[] Values ()
			{
				// Resolved on first call.
				if (id_values == IntPtr.Zero)
					id_values = JNIEnv.GetStaticMethodID (class_ref, "values", "()[Lcom/facebook/shimmer/ShimmerFrameLayout$MaskAngle;");
				// values() returns a Java array of the constants. GetArray with element type
				// MaskAngle yields a managed array of wrappers and takes the array's local
				// reference.
				return (global::Com.Facebook.Shimmer.ShimmerFrameLayout.MaskAngle[]) JNIEnv.GetArray (JNIEnv.CallStaticObjectMethod (class_ref, id_values), JniHandleOwnership.TransferLocalRef, typeof (global::Com.Facebook.Shimmer.ShimmerFrameLayout.MaskAngle));
			}

		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.facebook.shimmer']/class[@name='ShimmerFrameLayout.MaskShape']"
		[global::Android.Runtime.Register ("com/facebook/shimmer/ShimmerFrameLayout$MaskShape", DoNotGenerateAcw=true)]
		public sealed class MaskShape : global::Java.Lang.Enum {
			/// <summary>
			/// Static field ID for the LINEAR constant.
			/// </summary>
			static IntPtr LINEAR_jfieldId;

			// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.shimmer']/class[@name='ShimmerFrameLayout.MaskShape']/field[@name='LINEAR']"
			[Register ("LINEAR")]
			public static global::Com.Facebook.Shimmer.ShimmerFrameLayout.MaskShape Linear {
				get {
					if (LINEAR_jfieldId == IntPtr.Zero)
						LINEAR_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "LINEAR", "Lcom/facebook/shimmer/ShimmerFrameLayout$MaskShape;");
					// Static read from the MaskShape class. The wrapper owns the local reference.
					return global::Java.Lang.Object.GetObject<global::Com.Facebook.Shimmer.ShimmerFrameLayout.MaskShape> (JNIEnv.GetStaticObjectField (class_ref, LINEAR_jfieldId), JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// Static field ID for the RADIAL constant.
			/// </summary>
			static IntPtr RADIAL_jfieldId;

			// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.shimmer']/class[@name='ShimmerFrameLayout.MaskShape']/field[@name='RADIAL']"
			[Register ("RADIAL")]
			public static global::Com.Facebook.Shimmer.ShimmerFrameLayout.MaskShape Radial {
				get {
					if (RADIAL_jfieldId == IntPtr.Zero)
						RADIAL_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "RADIAL", "Lcom/facebook/shimmer/ShimmerFrameLayout$MaskShape;");
					// Static read of RADIAL.
					return global::Java.Lang.Object.GetObject<global::Com.Facebook.Shimmer.ShimmerFrameLayout.MaskShape> (JNIEnv.GetStaticObjectField (class_ref, RADIAL_jfieldId), JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// Class cache slot for the MaskShape Java enum.
			/// </summary>
			internal new static IntPtr java_class_handle;
			/// <summary>
			/// Resolves ShimmerFrameLayout$MaskShape for this enum's static lookups.
			/// </summary>
			internal new static IntPtr class_ref {
				get {
					return JNIEnv.FindClass ("com/facebook/shimmer/ShimmerFrameLayout$MaskShape", ref java_class_handle);
				}
			}

			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			/// <summary>
			/// Used by the base class's dispatch checks. The sealed type never differs from it.
			/// </summary>
			protected override global::System.Type ThresholdType {
				get { return typeof (MaskShape); }
			}

			/// <summary>
			/// Instances are created only by wrapping Java enum objects.
			/// </summary>
			internal MaskShape (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			/// <summary>
			/// ID for MaskShape.valueOf(String), separate from MaskAngle's because it belongs to a
			/// different class.
			/// </summary>
			static IntPtr id_valueOf_Ljava_lang_String_;
			// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.shimmer']/class[@name='ShimmerFrameLayout.MaskShape']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("valueOf", "(Ljava/lang/String;)Lcom/facebook/shimmer/ShimmerFrameLayout$MaskShape;", "")]
			public static unsafe global::Com.Facebook.Shimmer.ShimmerFrameLayout.MaskShape ValueOf (string p0)
			{
				// Resolved once against MaskShape's class.
				if (id_valueOf_Ljava_lang_String_ == IntPtr.Zero)
					id_valueOf_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "valueOf", "(Ljava/lang/String;)Lcom/facebook/shimmer/ShimmerFrameLayout$MaskShape;");
				// Java string local reference holding the requested name.
				IntPtr native_p0 = JNIEnv.NewString (p0);
				try {
					JValue* __args = stackalloc JValue [1];
					__args [0] = new JValue (native_p0);
					// Wraps the matching enum object, which owns the returned reference.
					return global::Java.Lang.Object.GetObject<global::Com.Facebook.Shimmer.ShimmerFrameLayout.MaskShape> (JNIEnv.CallStaticObjectMethod (class_ref, id_valueOf_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
				} finally {
					// Deletes the string reference on both success and failure.
					JNIEnv.DeleteLocalRef (native_p0);
				}
			}

			/// <summary>
			/// ID for MaskShape.values().
			/// </summary>
			static IntPtr id_values;
			// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.shimmer']/class[@name='ShimmerFrameLayout.MaskShape']/method[@name='values' and count(parameter)=0]"
			[Register ("values", "()[Lcom/facebook/shimmer/ShimmerFrameLayout$MaskShape;", "")]
			public static unsafe global::Com.Facebook.Shimmer.ShimmerFrameLayout.MaskShape[] Values ()
			{
				if (id_values == IntPtr.Zero)
					id_values = JNIEnv.GetStaticMethodID (class_ref, "values", "()[Lcom/facebook/shimmer/ShimmerFrameLayout$MaskShape;");
				// Produces a managed MaskShape[] from the Java array of constants.
				return (global::Com.Facebook.Shimmer.ShimmerFrameLayout.MaskShape[]) JNIEnv.GetArray (JNIEnv.CallStaticObjectMethod (class_ref, id_values), JniHandleOwnership.TransferLocalRef, typeof (global::Com.Facebook.Shimmer.ShimmerFrameLayout.MaskShape));
			}

		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.facebook.shimmer']/class[@name='ShimmerFrameLayout.MaskTranslation']"
		[global::Android.Runtime.Register ("com/facebook/shimmer/ShimmerFrameLayout$MaskTranslation", DoNotGenerateAcw=true)]
		public class MaskTranslation : global::Java.Lang.Object {
			/// <summary>
			/// Field ID for the int fromX field of MaskTranslation.
			/// </summary>
			static IntPtr fromX_jfieldId;

			// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.shimmer']/class[@name='ShimmerFrameLayout.MaskTranslation']/field[@name='fromX']"
			[Register ("fromX")]
			public int FromX {
				get {
					if (fromX_jfieldId == IntPtr.Zero)
						fromX_jfieldId = JNIEnv.GetFieldID (class_ref, "fromX", "I");
					// Direct int read with no Java getter involved.
					return JNIEnv.GetIntField (Handle, fromX_jfieldId);
				}

				set {
					if (fromX_jfieldId == IntPtr.Zero)
						fromX_jfieldId = JNIEnv.GetFieldID (class_ref, "fromX", "I");
					// Direct int write through the int SetField overload.
					JNIEnv.SetField (Handle, fromX_jfieldId, value);
				}
			}

			/// <summary>
			/// Field ID for the int fromY field.
			/// </summary>
			static IntPtr fromY_jfieldId;

			// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.shimmer']/class[@name='ShimmerFrameLayout.MaskTranslation']/field[@name='fromY']"
			[Register ("fromY")]
			public int FromY {
				get {
					if (fromY_jfieldId == IntPtr.Zero)
						fromY_jfieldId = JNIEnv.GetFieldID (class_ref, "fromY", "I");
					// Direct int read.
					return JNIEnv.GetIntField (Handle, fromY_jfieldId);
				}

				set {
					if (fromY_jfieldId == IntPtr.Zero)
						fromY_jfieldId = JNIEnv.GetFieldID (class_ref, "fromY", "I");
					// Direct int write.
					JNIEnv.SetField (Handle, fromY_jfieldId, value);
				}
			}

			/// <summary>
			/// Field ID for the int toX field.
			/// </summary>
			static IntPtr toX_jfieldId;

			// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.shimmer']/class[@name='ShimmerFrameLayout.MaskTranslation']/field[@name='toX']"
			[Register ("toX")]
			public int ToX {
				get {
					if (toX_jfieldId == IntPtr.Zero)
						toX_jfieldId = JNIEnv.GetFieldID (class_ref, "toX", "I");
					// Direct int read.
					return JNIEnv.GetIntField (Handle, toX_jfieldId);
				}

				set {
					if (toX_jfieldId == IntPtr.Zero)
						toX_jfieldId = JNIEnv.GetFieldID (class_ref, "toX", "I");
					// Direct int write.
					JNIEnv.SetField (Handle, toX_jfieldId, value);
				}
			}

			/// <summary>
			/// Field ID for the int toY field.
			/// </summary>
			static IntPtr toY_jfieldId;

			// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.shimmer']/class[@name='ShimmerFrameLayout.MaskTranslation']/field[@name='toY']"
			[Register ("toY")]
			public int ToY {
				get {
					if (toY_jfieldId == IntPtr.Zero)
						toY_jfieldId = JNIEnv.GetFieldID (class_ref, "toY", "I");
					// Direct int read.
					return JNIEnv.GetIntField (Handle, toY_jfieldId);
				}

				set {
					if (toY_jfieldId == IntPtr.Zero)
						toY_jfieldId = JNIEnv.GetFieldID (class_ref, "toY", "I");
					// Direct int write.
					JNIEnv.SetField (Handle, toY_jfieldId, value);
				}
			}

			/// <summary>
			/// Class cache slot for the MaskTranslation Java class.
			/// </summary>
			internal new static IntPtr java_class_handle;
			/// <summary>
			/// Resolves ShimmerFrameLayout$MaskTranslation so its members do not bind to the
			/// enclosing class.
			/// </summary>
			internal new static IntPtr class_ref {
				get {
					return JNIEnv.FindClass ("com/facebook/shimmer/ShimmerFrameLayout$MaskTranslation", ref java_class_handle);
				}
			}

			/// <summary>
			/// Nonvirtual calls from MaskTranslation subclasses target this Java class.
			/// </summary>
			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			protected override global::System.Type ThresholdType {
				get { return typeof (MaskTranslation); }
			}

			/// <summary>
			/// No public constructor is bound, so instances come from wrapping Java objects.
			/// </summary>
			protected MaskTranslation (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			/// <summary>
			/// Cached delegate for Java calls of set with four ints.
			/// </summary>
			static Delegate cb_set_IIII;
#pragma warning disable 0169
			static Delegate GetSet_IIIIHandler ()
			{
				if (cb_set_IIII == null)
					cb_set_IIII = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int, int, int, int>) n_Set_IIII);
				return cb_set_IIII;
			}

			/// <summary>
			/// All four ints arrive by value and are passed in the same order to the virtual Set.
			/// </summary>
			static void n_Set_IIII (IntPtr jnienv, IntPtr native__this, int p0, int p1, int p2, int p3)
			{
				global::Java.Lang.Object.GetObject<global::Com.Facebook.Shimmer.ShimmerFrameLayout.MaskTranslation> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).Set (p0, p1, p2, p3);
			}
#pragma warning restore 0169

			/// <summary>
			/// ID for set (IIII)V, four ints in and no result.
			/// </summary>
			static IntPtr id_set_IIII;
			// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.shimmer']/class[@name='ShimmerFrameLayout.MaskTranslation']/method[@name='set' and count(parameter)=4 and parameter[1][@type='int'] and parameter[2][@type='int'] and parameter[3][@type='int'] and parameter[4][@type='int']]"
			[Register ("set", "(IIII)V", "GetSet_IIIIHandler")]
			public virtual unsafe void Set (int p0, int p1, int p2, int p3)
			{
				// Resolved on first call.
				if (id_set_IIII == IntPtr.Zero)
					id_set_IIII = JNIEnv.GetMethodID (class_ref, "set", "(IIII)V");
				// Four stack slots filled in parameter order. Swapping two of them would send the
				// values to the wrong Java parameters, with no type error to catch it.
				JValue* __args = stackalloc JValue [4];
				__args [0] = new JValue (p0);
				__args [1] = new JValue (p1);
				__args [2] = new JValue (p2);
				__args [3] = new JValue (p3);
				// Virtual call for exact instances, nonvirtual for subclasses, with the four ints
				// passed by value.
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_set_IIII, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "set", "(IIII)V"), __args);
			}

		}
	}
}
