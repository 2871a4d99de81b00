/*
 * Exposes the Java class com/lansalio/SegmentView to .NET as an Android LinearLayout, mapping its
 * Java getters and setters to properties and its other methods to virtual methods. Each bound
 * method and accessor builds a JNI argument array, looks up the Java method in the shared _members
 * table by a "name.signature" key, and invokes it on this object's handle. For each of them, a
 * static n_ connector and a cached delegate let Java reach a managed override. The listener is
 * exposed both as a plain property and as two .NET events. The events share one lazily created
 * implementor, installed as the Java listener on first subscription and removed once both events
 * are empty.
 */
using System;
using System.Text;
using Android.Runtime;
using Java.Interop;

namespace Com.Lansalio {
	[Register ("com/lansalio/SegmentView", DoNotGenerateAcw=true)]
	public partial class SegmentView : global::Android.Widget.LinearLayout, global::Android.Views.View.IOnClickListener {
		/// <summary>
		/// Binds this managed type to the Java class com/lansalio/SegmentView; every call below
		/// resolves its JNI method IDs through this one member table, cached per JNI signature
		/// string.
		/// </summary>
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/lansalio/SegmentView", typeof (SegmentView));

		/// <summary>
		/// Handle of the Java class, taken from _members; it is shared by all instances and is not
		/// released here.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// ThresholdClass and ThresholdType tell the runtime which Java class and managed type this
		/// binding level stands for. The runtime uses them to choose between virtual and
		/// non-virtual dispatch on this object.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used by the runtime when it needs a managed wrapper for a Java SegmentView that already
		/// exists. The transfer argument says whether the wrapper takes over the given reference or
		/// leaves it to the caller.
		/// </summary>
		protected SegmentView (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Creates a new Java SegmentView for context. The base call passes a zero handle so that
		/// no Java object exists yet; the body then builds one.
		/// </summary>
		[Register (".ctor", "(Landroid/content/Context;)V", "")]
		public unsafe SegmentView (global::Android.Content.Context? context) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero handle here means the runtime is building this managed object for a Java
			// instance that already exists, such as one created from Java code. In that case no
			// second Java object may be made.
			if (Handle != IntPtr.Zero)
				return;

			var __args = stackalloc JniArgumentValue [1];
			// A null context is passed to Java as a null reference.
			__args [0] = new JniArgumentValue ((context == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
			// StartCreateInstance creates or allocates the Java object for GetType(), which can be
			// a managed subclass. SetHandle binds the returned local reference to this wrapper and
			// takes it over. FinishCreateInstance then completes construction with the same
			// signature and arguments, so the three calls must stay together and in this order.
			var __r = _members.InstanceMethods.StartCreateInstance ("(Landroid/content/Context;)V", GetType (), __args);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("(Landroid/content/Context;)V", this, __args);
			// Keeps context reachable until the Java call has finished, so a finalizer cannot
			// release the handle stored in __args during the call.
			GC.KeepAlive (context);
		}

		/// <summary>
		/// The same two-phase creation with an attribute set as well; context and attrs may each be
		/// null.
		/// </summary>
		[Register (".ctor", "(Landroid/content/Context;Landroid/util/AttributeSet;)V", "")]
		public unsafe SegmentView (global::Android.Content.Context? context, global::Android.Util.IAttributeSet? attrs) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			var __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue ((context == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
			__args [1] = new JniArgumentValue ((attrs == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) attrs).Handle);
			var __r = _members.InstanceMethods.StartCreateInstance ("(Landroid/content/Context;Landroid/util/AttributeSet;)V", GetType (), __args);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("(Landroid/content/Context;Landroid/util/AttributeSet;)V", this, __args);
			GC.KeepAlive (context);
			GC.KeepAlive (attrs);
		}

		/// <summary>
		/// Adds defStyle, which goes to Java as a plain int with no check on the managed side.
		/// </summary>
		[Register (".ctor", "(Landroid/content/Context;Landroid/util/AttributeSet;I)V", "")]
		public unsafe SegmentView (global::Android.Content.Context? context, global::Android.Util.IAttributeSet? attrs, int defStyle) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			var __args = stackalloc JniArgumentValue [3];
			__args [0] = new JniArgumentValue ((context == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
			__args [1] = new JniArgumentValue ((attrs == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) attrs).Handle);
			__args [2] = new JniArgumentValue (defStyle);
			var __r = _members.InstanceMethods.StartCreateInstance ("(Landroid/content/Context;Landroid/util/AttributeSet;I)V", GetType (), __args);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("(Landroid/content/Context;Landroid/util/AttributeSet;I)V", this, __args);
			GC.KeepAlive (context);
			GC.KeepAlive (attrs);
		}

		/// <summary>
		/// Each connector delegate is built once and kept in a static field, so the same instance
		/// stays reachable for as long as Java may call through it.
		/// </summary>
		static Delegate? cb_getNumSegments;
#pragma warning disable 0169
		/// <summary>
		/// Named by the third Register argument on the getter. The runtime uses it when a managed
		/// subclass overrides NumSegments, so that Java's getNumSegments reaches that override.
		/// </summary>
		static Delegate GetGetNumSegmentsHandler ()
		{
			if (cb_getNumSegments == null)
				cb_getNumSegments = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetNumSegments);
			return cb_getNumSegments;
		}

		/// <summary>
		/// Java-to-managed entry point. It finds the managed peer for the Java object without
		/// taking over the caller's reference, then reads the property, which dispatches to the
		/// override.
		/// </summary>
		static int n_GetNumSegments (IntPtr jnienv, IntPtr native__this)
		{
			return Java.Lang.Object.GetObject<Com.Lansalio.SegmentView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).NumSegments;
		}
#pragma warning restore 0169

		static Delegate? cb_setNumSegments_I;
#pragma warning disable 0169
		static Delegate GetSetNumSegments_IHandler ()
		{
			if (cb_setNumSegments_I == null)
				cb_setNumSegments_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetNumSegments_I);
			return cb_setNumSegments_I;
		}

		static void n_SetNumSegments_I (IntPtr jnienv, IntPtr native__this, int numSegments)
		{
			Java.Lang.Object.GetObject<Com.Lansalio.SegmentView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).NumSegments = numSegments;
		}
#pragma warning restore 0169

		/// <summary>
		/// Each accessor calls the Java getter or setter. InvokeVirtual* dispatches virtually only
		/// when this object's type is SegmentView itself, and non-virtually otherwise. As a result,
		/// a managed subclass override that calls base reaches the Java code instead of looping
		/// back into itself.
		/// </summary>
		public virtual unsafe int NumSegments {
			[Register ("getNumSegments", "()I", "GetGetNumSegmentsHandler")]
			get {
				// The key is the Java method name and its JNI signature joined by a dot. It must
				// match the Java declaration, or the lookup fails at run time.
				const string __id = "getNumSegments.()I";
				try {
					// null means the Java method takes no arguments; the int result is returned as
					// it is.
					var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
					return __rm;
				} finally {
				}
			}

			[Register ("setNumSegments", "(I)V", "GetSetNumSegments_IHandler")]
			set {
				const string __id = "setNumSegments.(I)V";
				// One stack-allocated argument slot; value goes to Java unchanged, with no range
				// check here.
				var __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			}
		}

		static Delegate? cb_getOnSegmentItemSelectedListener;
#pragma warning disable 0169
		static Delegate GetGetOnSegmentItemSelectedListenerHandler ()
		{
			if (cb_getOnSegmentItemSelectedListener == null)
				cb_getOnSegmentItemSelectedListener = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetOnSegmentItemSelectedListener);
			return cb_getOnSegmentItemSelectedListener;
		}

		/// <summary>
		/// Returns a new local reference to the listener for Java to own, since a JNI return value
		/// is handed to the caller.
		/// </summary>
		static IntPtr n_GetOnSegmentItemSelectedListener (IntPtr jnienv, IntPtr native__this)
		{
			return JNIEnv.ToLocalJniHandle (Java.Lang.Object.GetObject<Com.Lansalio.SegmentView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).OnSegmentItemSelectedListener);
		}
#pragma warning restore 0169

		static Delegate? cb_setOnSegmentItemSelectedListener_Lcom_lansalio_SegmentView_OnSegmentItemSelectedListener_;
#pragma warning disable 0169
		static Delegate GetSetOnSegmentItemSelectedListener_Lcom_lansalio_SegmentView_OnSegmentItemSelectedListener_Handler ()
		{
			if (cb_setOnSegmentItemSelectedListener_Lcom_lansalio_SegmentView_OnSegmentItemSelectedListener_ == null)
				cb_setOnSegmentItemSelectedListener_Lcom_lansalio_SegmentView_OnSegmentItemSelectedListener_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetOnSegmentItemSelectedListener_Lcom_lansalio_SegmentView_OnSegmentItemSelectedListener_);
			return cb_setOnSegmentItemSelectedListener_Lcom_lansalio_SegmentView_OnSegmentItemSelectedListener_;
		}

		/// <summary>
		/// Java-to-managed setter entry. It wraps the listener handle while leaving ownership with
		/// the caller, and assigns it through the property so that a managed override sees it.
		/// </summary>
		static void n_SetOnSegmentItemSelectedListener_Lcom_lansalio_SegmentView_OnSegmentItemSelectedListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_onSegmentItemSelectedListener)
		{
			Com.Lansalio.SegmentView __this = Java.Lang.Object.GetObject<Com.Lansalio.SegmentView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			Com.Lansalio.SegmentView.IOnSegmentItemSelectedListener? onSegmentItemSelectedListener = Java.Lang.Object.GetObject<Com.Lansalio.SegmentView.IOnSegmentItemSelectedListener> (native_onSegmentItemSelectedListener, JniHandleOwnership.DoNotTransfer);
			__this.OnSegmentItemSelectedListener = onSegmentItemSelectedListener;
		}
#pragma warning restore 0169

		/// <summary>
		/// Direct access to the Java listener. Assigning it does not update
		/// weak_implementor___SetOnSegmentItemSelectedListener, which the events below rely on.
		/// </summary>
		public virtual unsafe global::Com.Lansalio.SegmentView.IOnSegmentItemSelectedListener? OnSegmentItemSelectedListener {
			[Register ("getOnSegmentItemSelectedListener", "()Lcom/lansalio/SegmentView$OnSegmentItemSelectedListener;", "GetGetOnSegmentItemSelectedListenerHandler")]
			get {
				const string __id = "getOnSegmentItemSelectedListener.()Lcom/lansalio/SegmentView$OnSegmentItemSelectedListener;";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					// GetObject takes over the returned local reference. It yields the existing
					// managed object when the Java listener has one, such as the implementor;
					// otherwise it wraps the Java object in IOnSegmentItemSelectedListenerInvoker,
					// as named in the interface's Register attribute.
					return global::Java.Lang.Object.GetObject<global::Com.Lansalio.SegmentView.IOnSegmentItemSelectedListener> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}

			[Register ("setOnSegmentItemSelectedListener", "(Lcom/lansalio/SegmentView$OnSegmentItemSelectedListener;)V", "GetSetOnSegmentItemSelectedListener_Lcom_lansalio_SegmentView_OnSegmentItemSelectedListener_Handler")]
			set {
				const string __id = "setOnSegmentItemSelectedListener.(Lcom/lansalio/SegmentView$OnSegmentItemSelectedListener;)V";
				var __args = stackalloc JniArgumentValue [1];
				// null clears the Java listener. Any other value must derive from
				// Java.Lang.Object, or this cast throws InvalidCastException before any Java call
				// is made.
				__args [0] = new JniArgumentValue ((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				// Keeps value reachable until the Java call has returned.
				GC.KeepAlive (value);
			}
		}

		static Delegate? cb_getSelectedBackgroundColor;
#pragma warning disable 0169
		static Delegate GetGetSelectedBackgroundColorHandler ()
		{
			if (cb_getSelectedBackgroundColor == null)
				cb_getSelectedBackgroundColor = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetSelectedBackgroundColor);
			return cb_getSelectedBackgroundColor;
		}

		static int n_GetSelectedBackgroundColor (IntPtr jnienv, IntPtr native__this)
		{
			return Java.Lang.Object.GetObject<Com.Lansalio.SegmentView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).SelectedBackgroundColor;
		}
#pragma warning restore 0169

		static Delegate? cb_setSelectedBackgroundColor_I;
#pragma warning disable 0169
		static Delegate GetSetSelectedBackgroundColor_IHandler ()
		{
			if (cb_setSelectedBackgroundColor_I == null)
				cb_setSelectedBackgroundColor_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetSelectedBackgroundColor_I);
			return cb_setSelectedBackgroundColor_I;
		}

		static void n_SetSelectedBackgroundColor_I (IntPtr jnienv, IntPtr native__this, int selectedBackgroundColor)
		{
			Java.Lang.Object.GetObject<Com.Lansalio.SegmentView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).SelectedBackgroundColor = selectedBackgroundColor;
		}
#pragma warning restore 0169

		/// <summary>
		/// Same get/set pattern as NumSegments; the int colour is passed to and from Java
		/// unchanged.
		/// </summary>
		public virtual unsafe int SelectedBackgroundColor {
			[Register ("getSelectedBackgroundColor", "()I", "GetGetSelectedBackgroundColorHandler")]
			get {
				const string __id = "getSelectedBackgroundColor.()I";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
					return __rm;
				} finally {
				}
			}

			[Register ("setSelectedBackgroundColor", "(I)V", "GetSetSelectedBackgroundColor_IHandler")]
			set {
				const string __id = "setSelectedBackgroundColor.(I)V";
				var __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			}
		}

		static Delegate? cb_getSelectedIndex;
#pragma warning disable 0169
		static Delegate GetGetSelectedIndexHandler ()
		{
			if (cb_getSelectedIndex == null)
				cb_getSelectedIndex = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetSelectedIndex);
			return cb_getSelectedIndex;
		}

		static int n_GetSelectedIndex (IntPtr jnienv, IntPtr native__this)
		{
			return Java.Lang.Object.GetObject<Com.Lansalio.SegmentView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).SelectedIndex;
		}
#pragma warning restore 0169

		static Delegate? cb_setSelectedIndex_I;
#pragma warning disable 0169
		static Delegate GetSetSelectedIndex_IHandler ()
		{
			if (cb_setSelectedIndex_I == null)
				cb_setSelectedIndex_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetSelectedIndex_I);
			return cb_setSelectedIndex_I;
		}

		static void n_SetSelectedIndex_I (IntPtr jnienv, IntPtr native__this, int selectedIndex)
		{
			Java.Lang.Object.GetObject<Com.Lansalio.SegmentView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).SelectedIndex = selectedIndex;
		}
#pragma warning restore 0169

		/// <summary>
		/// No range check on the managed side: any int, including negatives or values at or above
		/// NumSegments, goes straight to Java, which decides what happens.
		/// </summary>
		public virtual unsafe int SelectedIndex {
			[Register ("getSelectedIndex", "()I", "GetGetSelectedIndexHandler")]
			get {
				const string __id = "getSelectedIndex.()I";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
					return __rm;
				} finally {
				}
			}

			[Register ("setSelectedIndex", "(I)V", "GetSetSelectedIndex_IHandler")]
			set {
				const string __id = "setSelectedIndex.(I)V";
				var __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			}
		}

		static Delegate? cb_getSelectedTextColor;
#pragma warning disable 0169
		static Delegate GetGetSelectedTextColorHandler ()
		{
			if (cb_getSelectedTextColor == null)
				cb_getSelectedTextColor = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetSelectedTextColor);
			return cb_getSelectedTextColor;
		}

		static int n_GetSelectedTextColor (IntPtr jnienv, IntPtr native__this)
		{
			return Java.Lang.Object.GetObject<Com.Lansalio.SegmentView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).SelectedTextColor;
		}
#pragma warning restore 0169

		static Delegate? cb_setSelectedTextColor_I;
#pragma warning disable 0169
		static Delegate GetSetSelectedTextColor_IHandler ()
		{
			if (cb_setSelectedTextColor_I == null)
				cb_setSelectedTextColor_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetSelectedTextColor_I);
			return cb_setSelectedTextColor_I;
		}

		static void n_SetSelectedTextColor_I (IntPtr jnienv, IntPtr native__this, int selectedTextColor)
		{
			Java.Lang.Object.GetObject<Com.Lansalio.SegmentView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).SelectedTextColor = selectedTextColor;
		}
#pragma warning restore 0169

		/// <summary>
		/// Passed through to Java unchanged, like the other colour properties.
		/// </summary>
		public virtual unsafe int SelectedTextColor {
			[Register ("getSelectedTextColor", "()I", "GetGetSelectedTextColorHandler")]
			get {
				const string __id = "getSelectedTextColor.()I";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
					return __rm;
				} finally {
				}
			}

			[Register ("setSelectedTextColor", "(I)V", "GetSetSelectedTextColor_IHandler")]
			set {
				const string __id = "setSelectedTextColor.(I)V";
				var __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			}
		}

		static Delegate? cb_getSeparateLineColor;
#pragma warning disable 0169
		static Delegate GetGetSeparateLineColorHandler ()
		{
			if (cb_getSeparateLineColor == null)
				cb_getSeparateLineColor = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetSeparateLineColor);
			return cb_getSeparateLineColor;
		}

		static int n_GetSeparateLineColor (IntPtr jnienv, IntPtr native__this)
		{
			return Java.Lang.Object.GetObject<Com.Lansalio.SegmentView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).SeparateLineColor;
		}
#pragma warning restore 0169

		static Delegate? cb_setSeparateLineColor_I;
#pragma warning disable 0169
		static Delegate GetSetSeparateLineColor_IHandler ()
		{
			if (cb_setSeparateLineColor_I == null)
				cb_setSeparateLineColor_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetSeparateLineColor_I);
			return cb_setSeparateLineColor_I;
		}

		static void n_SetSeparateLineColor_I (IntPtr jnienv, IntPtr native__this, int separateLineColor)
		{
			Java.Lang.Object.GetObject<Com.Lansalio.SegmentView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).SeparateLineColor = separateLineColor;
		}
#pragma warning restore 0169

		/// <summary>
		/// Same int pass-through pattern as the colour properties above.
		/// </summary>
		public virtual unsafe int SeparateLineColor {
			[Register ("getSeparateLineColor", "()I", "GetGetSeparateLineColorHandler")]
			get {
				const string __id = "getSeparateLineColor.()I";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
					return __rm;
				} finally {
				}
			}

			[Register ("setSeparateLineColor", "(I)V", "GetSetSeparateLineColor_IHandler")]
			set {
				const string __id = "setSeparateLineColor.(I)V";
				var __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			}
		}

		static Delegate? cb_getUnselectedTextColor;
#pragma warning disable 0169
		static Delegate GetGetUnselectedTextColorHandler ()
		{
			if (cb_getUnselectedTextColor == null)
				cb_getUnselectedTextColor = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetUnselectedTextColor);
			return cb_getUnselectedTextColor;
		}

		static int n_GetUnselectedTextColor (IntPtr jnienv, IntPtr native__this)
		{
			return Java.Lang.Object.GetObject<Com.Lansalio.SegmentView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).UnselectedTextColor;
		}
#pragma warning restore 0169

		static Delegate? cb_setUnselectedTextColor_I;
#pragma warning disable 0169
		static Delegate GetSetUnselectedTextColor_IHandler ()
		{
			if (cb_setUnselectedTextColor_I == null)
				cb_setUnselectedTextColor_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetUnselectedTextColor_I);
			return cb_setUnselectedTextColor_I;
		}

		static void n_SetUnselectedTextColor_I (IntPtr jnienv, IntPtr native__this, int unselectedTextColor)
		{
			Java.Lang.Object.GetObject<Com.Lansalio.SegmentView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).UnselectedTextColor = unselectedTextColor;
		}
#pragma warning restore 0169

		/// <summary>
		/// Same int pass-through pattern; only Java interprets the value.
		/// </summary>
		public virtual unsafe int UnselectedTextColor {
			[Register ("getUnselectedTextColor", "()I", "GetGetUnselectedTextColorHandler")]
			get {
				const string __id = "getUnselectedTextColor.()I";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
					return __rm;
				} finally {
				}
			}

			[Register ("setUnselectedTextColor", "(I)V", "GetSetUnselectedTextColor_IHandler")]
			set {
				const string __id = "setUnselectedTextColor.(I)V";
				var __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			}
		}

		static Delegate? cb_getText_I;
#pragma warning disable 0169
		static Delegate GetGetText_IHandler ()
		{
			if (cb_getText_I == null)
				cb_getText_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, IntPtr>) n_GetText_I);
			return cb_getText_I;
		}

		/// <summary>
		/// Converts the managed string into a new Java string local reference, which Java receives
		/// as the return value.
		/// </summary>
		static IntPtr n_GetText_I (IntPtr jnienv, IntPtr native__this, int index)
		{
			return JNIEnv.NewString (Java.Lang.Object.GetObject<Com.Lansalio.SegmentView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).GetText (index));
		}
#pragma warning restore 0169

		/// <summary>
		/// Asks Java for the text at index; index is not checked on the managed side.
		/// </summary>
		[Register ("getText", "(I)Ljava/lang/String;", "GetGetText_IHandler")]
		public virtual unsafe string? GetText (int index)
		{
			const string __id = "getText.(I)Ljava/lang/String;";
			var __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (index);
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
			// TransferLocalRef hands the returned reference to GetString, which turns the Java
			// string into a .NET string and releases that reference.
			return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		static Delegate? cb_onClick_Landroid_view_View_;
#pragma warning disable 0169
		static Delegate GetOnClick_Landroid_view_View_Handler ()
		{
			if (cb_onClick_Landroid_view_View_ == null)
				cb_onClick_Landroid_view_View_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_OnClick_Landroid_view_View_);
			return cb_onClick_Landroid_view_View_;
		}

		/// <summary>
		/// Java-to-managed entry for clicks. It resolves both this view and v without taking over
		/// either reference, then calls the possibly overridden OnClick.
		/// </summary>
		static void n_OnClick_Landroid_view_View_ (IntPtr jnienv, IntPtr native__this, IntPtr native_v)
		{
			Com.Lansalio.SegmentView __this = Java.Lang.Object.GetObject<Com.Lansalio.SegmentView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Android.Views.View? v = Java.Lang.Object.GetObject<global::Android.Views.View> (native_v, JniHandleOwnership.DoNotTransfer);
			__this.OnClick (v);
		}
#pragma warning restore 0169

		/// <summary>
		/// SegmentView is its own View.IOnClickListener. Calling this forwards v, which may be
		/// null, to the Java onClick.
		/// </summary>
		[Register ("onClick", "(Landroid/view/View;)V", "GetOnClick_Landroid_view_View_Handler")]
		public virtual unsafe void OnClick (global::Android.Views.View? v)
		{
			const string __id = "onClick.(Landroid/view/View;)V";
			var __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue ((v == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) v).Handle);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			GC.KeepAlive (v);
		}

		static Delegate? cb_setText_ILjava_lang_String_;
#pragma warning disable 0169
		static Delegate GetSetText_ILjava_lang_String_Handler ()
		{
			if (cb_setText_ILjava_lang_String_ == null)
				cb_setText_ILjava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int, IntPtr>) n_SetText_ILjava_lang_String_);
			return cb_setText_ILjava_lang_String_;
		}

		static void n_SetText_ILjava_lang_String_ (IntPtr jnienv, IntPtr native__this, int index, IntPtr native_text)
		{
			Com.Lansalio.SegmentView __this = Java.Lang.Object.GetObject<Com.Lansalio.SegmentView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The Java string still belongs to the caller, so it is read without being released.
			string? text = JNIEnv.GetString (native_text, JniHandleOwnership.DoNotTransfer);
			__this.SetText (index, text);
		}
#pragma warning restore 0169

		/// <summary>
		/// Sends text for index to Java; neither is checked on the managed side.
		/// </summary>
		[Register ("setText", "(ILjava/lang/String;)V", "GetSetText_ILjava_lang_String_Handler")]
		public virtual unsafe void SetText (int index, string? text)
		{
			const string __id = "setText.(ILjava/lang/String;)V";
			// The new Java string is a local reference owned here. The finally block deletes it
			// even if the Java call throws, so repeated calls cannot fill the local reference
			// table.
			IntPtr native_text = JNIEnv.NewString (text);
			try {
				var __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (index);
				__args [1] = new JniArgumentValue (native_text);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_text);
			}
		}

		static Delegate? cb_setUnselectedBackgroundColor_I;
#pragma warning disable 0169
		static Delegate GetSetUnselectedBackgroundColor_IHandler ()
		{
			if (cb_setUnselectedBackgroundColor_I == null)
				cb_setUnselectedBackgroundColor_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetUnselectedBackgroundColor_I);
			return cb_setUnselectedBackgroundColor_I;
		}

		/// <summary>
		/// Java-to-managed entry for this setter, which has no matching getter in this class.
		/// </summary>
		static void n_SetUnselectedBackgroundColor_I (IntPtr jnienv, IntPtr native__this, int unselectedBackgroundColor)
		{
			Java.Lang.Object.GetObject<Com.Lansalio.SegmentView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).SetUnselectedBackgroundColor (unselectedBackgroundColor);
		}
#pragma warning restore 0169

		/// <summary>
		/// Only a setter is bound for this colour, so it is a method rather than a property; the
		/// int goes to Java unchanged.
		/// </summary>
		[Register ("setUnselectedBackgroundColor", "(I)V", "GetSetUnselectedBackgroundColor_IHandler")]
		public virtual unsafe void SetUnselectedBackgroundColor (int unselectedBackgroundColor)
		{
			const string __id = "setUnselectedBackgroundColor.(I)V";
			var __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (unselectedBackgroundColor);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		/// <summary>
		/// Factory passed to EventHelper; this view becomes the sender of every event the
		/// implementor raises.
		/// </summary>
		private SegmentView.IOnSegmentItemSelectedListenerImplementor __CreateIOnSegmentItemSelectedListenerImplementor ()
		{
			return new SegmentView.IOnSegmentItemSelectedListenerImplementor (this);
		}

		/// <summary>
		/// Shared by both events and points to the one implementor currently installed as the Java
		/// listener. Because the reference is weak, it does not by itself keep that implementor
		/// alive.
		/// </summary>
		WeakReference? weak_implementor___SetOnSegmentItemSelectedListener;

		/// <summary>
		/// Subscribing reuses the implementor held by the weak reference while it is still alive.
		/// Otherwise it creates one and assigns it to OnSegmentItemSelectedListener, then adds
		/// value to its reselected handler field.
		/// </summary>
		public event global::System.EventHandler<Com.Lansalio.SegmentView.SegmentItemReselectedEventArgs>? SegmentItemReselected {
			add {
				Java.Interop.EventHelper.AddEventHandler<global::Com.Lansalio.SegmentView.IOnSegmentItemSelectedListener, global::Com.Lansalio.SegmentView.IOnSegmentItemSelectedListenerImplementor>(
						ref weak_implementor___SetOnSegmentItemSelectedListener,
						__CreateIOnSegmentItemSelectedListenerImplementor,
						(__v) => OnSegmentItemSelectedListener = __v,
						(__h) => __h.OnSegmentItemReselectedHandler += value);
			}
			remove {
				// Removes value, and sets the Java listener to null once __IsEmpty reports both
				// handler fields empty. Example: with one handler on each event, removing the
				// reselected one leaves the selected handler, so the listener stays; removing that
				// second handler then clears it.
				Java.Interop.EventHelper.RemoveEventHandler<global::Com.Lansalio.SegmentView.IOnSegmentItemSelectedListener, global::Com.Lansalio.SegmentView.IOnSegmentItemSelectedListenerImplementor>(
						ref weak_implementor___SetOnSegmentItemSelectedListener,
						global::Com.Lansalio.SegmentView.IOnSegmentItemSelectedListenerImplementor.__IsEmpty,
						(__v) => OnSegmentItemSelectedListener = null,
						(__h) => __h.OnSegmentItemReselectedHandler -= value);
			}
		}

		/// <summary>
		/// Uses the same shared implementor as SegmentItemReselected, so subscribing to both events
		/// installs the Java listener only once.
		/// </summary>
		public event global::System.EventHandler<Com.Lansalio.SegmentView.SegmentItemSelectedEventArgs>? SegmentItemSelected {
			add {
				Java.Interop.EventHelper.AddEventHandler<global::Com.Lansalio.SegmentView.IOnSegmentItemSelectedListener, global::Com.Lansalio.SegmentView.IOnSegmentItemSelectedListenerImplementor>(
						ref weak_implementor___SetOnSegmentItemSelectedListener,
						__CreateIOnSegmentItemSelectedListenerImplementor,
						(__v) => OnSegmentItemSelectedListener = __v,
						(__h) => __h.OnSegmentItemSelectedHandler += value);
			}
			remove {
				// Clears the Java listener only when this removal leaves both handler fields
				// empty.
				Java.Interop.EventHelper.RemoveEventHandler<global::Com.Lansalio.SegmentView.IOnSegmentItemSelectedListener, global::Com.Lansalio.SegmentView.IOnSegmentItemSelectedListenerImplementor>(
						ref weak_implementor___SetOnSegmentItemSelectedListener,
						global::Com.Lansalio.SegmentView.IOnSegmentItemSelectedListenerImplementor.__IsEmpty,
						(__v) => OnSegmentItemSelectedListener = null,
						(__h) => __h.OnSegmentItemSelectedHandler -= value);
			}
		}
	}
}
