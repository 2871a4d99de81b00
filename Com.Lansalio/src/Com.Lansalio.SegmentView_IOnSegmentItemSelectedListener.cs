/*
 * Declares the managed form of the Java interface
 * com/lansalio/SegmentView$OnSegmentItemSelectedListener, which has two callbacks that each take
 * one int.
 */
using Android.Runtime;
using Java.Interop;

namespace Com.Lansalio {
	public partial class SegmentView {

		[Register ("com/lansalio/SegmentView$OnSegmentItemSelectedListener", "", "Com.Lansalio.SegmentView/IOnSegmentItemSelectedListenerInvoker")]
		public interface IOnSegmentItemSelectedListener : IJavaObject, IJavaPeerable {

			/// <summary>
			/// The third Register argument names the static connector in the Invoker that Java
			/// calls when a managed implementation receives this callback.
			/// </summary>
			[Register ("onSegmentItemReselected", "(I)V", "GetOnSegmentItemReselected_IHandler:Com.Lansalio.SegmentView/IOnSegmentItemSelectedListenerInvoker, Xamarin.SegmentView")]
			void OnSegmentItemReselected (int p0);

			[Register ("onSegmentItemSelected", "(I)V", "GetOnSegmentItemSelected_IHandler:Com.Lansalio.SegmentView/IOnSegmentItemSelectedListenerInvoker, Xamarin.SegmentView")]
			void OnSegmentItemSelected (int p0);

		}
	}
}
