/*
 * Two immutable event-argument types, each carrying the single int the listener callback received;
 * P0 returns it unchanged, unchecked.
 */
using System;

namespace Com.Lansalio {

	public partial class SegmentView {

		public class SegmentItemReselectedEventArgs : global::System.EventArgs {
			public SegmentItemReselectedEventArgs (int p0) {
				this.p0 = p0;
			}
	
			int p0;
			public int P0 {
				get { return p0; }
			}
		}

		public class SegmentItemSelectedEventArgs : global::System.EventArgs {
			public SegmentItemSelectedEventArgs (int p0) {
				this.p0 = p0;
			}
	
			int p0;
			public int P0 {
				get { return p0; }
			}
		}
	}
}
