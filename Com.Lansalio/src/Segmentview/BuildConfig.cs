/*
 * Exposes the Java class com/lansalio/segmentview/BuildConfig to C#, mirroring its constants and
 * letting managed code create a Java instance. A single static _members table describes the Java
 * class. class_ref, JniPeerMembers, ThresholdClass and ThresholdType all read from it, and the
 * public constructor uses it to create and construct the Java object.
 */
namespace Com.Lansalio.Segmentview {
	[global::Android.Runtime.Register ("com/lansalio/segmentview/BuildConfig", DoNotGenerateAcw=true)]
	public sealed class BuildConfig : global::Java.Lang.Object {

		internal static new global::System.IntPtr class_ref {
			get {
				// Returns the JNI handle of the Java class as resolved through _members, not a
				// handle to any instance.
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// ThresholdClass and ThresholdType both come from the same _members table, pairing the
		/// Java class handle with the managed BuildConfig type.
		/// </summary>
		protected override global::System.IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java reference instead of creating a new Java object; transfer decides
		/// whether this wrapper takes ownership of that handle.
		/// </summary>
		internal BuildConfig (global::System.IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.lansalio.segmentview']/class[@name='BuildConfig']/field[@name='APPLICATION_ID']"
		[global::Android.Runtime.Register ("APPLICATION_ID")]
		[global::System.Obsolete ("deprecated")]
		public const string ApplicationId = "com.lansalio.segmentview";
		// Metadata.xml XPath field reference: path="/api/package[@name='com.lansalio.segmentview']/class[@name='BuildConfig']/field[@name='BUILD_TYPE']"
		[global::Android.Runtime.Register ("BUILD_TYPE")]
		public const string BuildType = "release";
		// Metadata.xml XPath field reference: path="/api/package[@name='com.lansalio.segmentview']/class[@name='BuildConfig']/field[@name='DEBUG']"
		[global::Android.Runtime.Register ("DEBUG")]
		public const bool Debug = (bool) false;
		// Metadata.xml XPath field reference: path="/api/package[@name='com.lansalio.segmentview']/class[@name='BuildConfig']/field[@name='FLAVOR']"
		[global::Android.Runtime.Register ("FLAVOR")]
		public const string Flavor = "";
		// Metadata.xml XPath field reference: path="/api/package[@name='com.lansalio.segmentview']/class[@name='BuildConfig']/field[@name='LIBRARY_PACKAGE_NAME']"
		[global::Android.Runtime.Register ("LIBRARY_PACKAGE_NAME")]
		public const string LibraryPackageName = "com.lansalio.segmentview";
		// Metadata.xml XPath field reference: path="/api/package[@name='com.lansalio.segmentview']/class[@name='BuildConfig']/field[@name='VERSION_CODE']"
		[global::Android.Runtime.Register ("VERSION_CODE")]
		public const int VersionCode = (int) 1;
		// Metadata.xml XPath field reference: path="/api/package[@name='com.lansalio.segmentview']/class[@name='BuildConfig']/field[@name='VERSION_NAME']"
		[global::Android.Runtime.Register ("VERSION_NAME")]
		public const string VersionName = "1.0";
		/// <summary>
		/// Being static readonly, this table is built once when the type is initialized and is
		/// shared by every instance and every member above.
		/// </summary>
		internal static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("com/lansalio/segmentview/BuildConfig", typeof (global::Com.Lansalio.Segmentview.BuildConfig));

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.lansalio.segmentview']/class[@name='BuildConfig']/constructor[@name='BuildConfig' and count(parameter)=0]"
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe BuildConfig () : base (global::System.IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero handle means a Java object is already attached to this wrapper, so
			// returning here avoids creating a second one.
			if (Handle != global::System.IntPtr.Zero)
				return;

			// Creation is split into two steps: this one allocates the Java object for the
			// no-argument signature ()V, passing the runtime type from GetType().
			global::Java.Interop.JniObjectReference o = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			// TransferLocalRef hands the new local reference to this wrapper before the Java
			// constructor runs.
			SetHandle (o.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			// Completes creation by running the Java no-argument constructor on the object now
			// attached to this wrapper.
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

	}
}
