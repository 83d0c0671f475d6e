/*
 * Plain holder pairing a native device pointer with a page index.
 */
using System;

namespace TormeLia.SaitekPanels.DirectOutputAPI {
    public class PageChange {
		public IntPtr device;
		public int page;
	}
}
