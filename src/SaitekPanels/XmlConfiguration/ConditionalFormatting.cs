/*
 * Tree node of RPN text with true and false branches; the parent link is skipped by XML
 * serialization.
 */
using System.Xml.Serialization;

namespace TormeLia.SaitekPanels.XmlConfiguration {
	public class ConditionalFormatting {
		public string innerRpn;
		[XmlIgnore]
		public ConditionalFormatting parent;
		public ConditionalFormatting isTrue;
		public ConditionalFormatting isFalse;
	}
}
