/*
 * Implements the Java listener interface as a managed object that Java can hold. Each of the two
 * callbacks becomes a handler call, with the stored sender and the int wrapped in event arguments.
 * SegmentView creates one instance and attaches its events' handlers to the two public handler
 * fields.
 */
using System;

using Android.Runtime;

namespace Com.Lansalio {

	public partial class SegmentView {

		[global::Android.Runtime.Register ("mono/com/lansalio/SegmentView_OnSegmentItemSelectedListenerImplementor")]
		internal sealed class IOnSegmentItemSelectedListenerImplementor : global::Java.Lang.Object, global::Com.Lansalio.SegmentView.IOnSegmentItemSelectedListener {

			/// <summary>
			/// Passed to handlers as their sender; SegmentView passes itself.
			/// </summary>
			object sender;

			public IOnSegmentItemSelectedListenerImplementor (object sender)
				: base (
					global::Android.Runtime.JNIEnv.StartCreateInstance ("mono/com/lansalio/SegmentView_OnSegmentItemSelectedListenerImplementor", "()V"),
					JniHandleOwnership.TransferLocalRef)
			{
				global::Android.Runtime.JNIEnv.FinishCreateInstance (((global::Java.Lang.Object) this).Handle, "()V");
				this.sender = sender;
			}

			#pragma warning disable 0169
			public void OnSegmentItemReselected (int p0)
			{
				// Copying to a local first means a handler removed on another thread between the
				// null check and the call cannot become a null invocation.
				var __h = OnSegmentItemReselectedHandler;
				if (__h != null)
					__h (sender, new global::Com.Lansalio.SegmentView.SegmentItemReselectedEventArgs (p0));
			}
			#pragma warning restore 0169

		#region Event Support
			public global::System.EventHandler<global::Com.Lansalio.SegmentView.SegmentItemReselectedEventArgs> OnSegmentItemReselectedHandler;
		#endregion

			#pragma warning disable 0169
			public void OnSegmentItemSelected (int p0)
			{
				var __h = OnSegmentItemSelectedHandler;
				if (__h != null)
					__h (sender, new global::Com.Lansalio.SegmentView.SegmentItemSelectedEventArgs (p0));
			}
			#pragma warning restore 0169

		#region Event Support
			public global::System.EventHandler<global::Com.Lansalio.SegmentView.SegmentItemSelectedEventArgs> OnSegmentItemSelectedHandler;
		#endregion

			/// <summary>
			/// True only when neither handler field has subscribers. SegmentView's event remove
			/// accessors use this to decide when to detach the listener.
			/// </summary>
			internal static bool __IsEmpty (IOnSegmentItemSelectedListenerImplementor value)
			{
				return value.OnSegmentItemReselectedHandler == null && value.OnSegmentItemSelectedHandler == null;
			}
		}
	}
}
