/*
 * Plain holder pairing a native device pointer with a page index.
 */
using System;

namespace TormeLia.SaitekPanels.DirectOutputAPI {
	public class PageChanged {
		public IntPtr device;
		public int page;
	}
}
