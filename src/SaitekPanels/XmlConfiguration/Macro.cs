/*
 * XML mapping of a macro: the Name attribute, plus the element's text content as Text.
 */
using System.Xml;
using System.Xml.Serialization;

namespace TormeLia.SaitekPanels.XmlConfiguration {
	[XmlRoot(ElementName = "Macro")]
	public class Macro {
		[XmlAttribute("Name")]
		public string Name;

		[XmlText()]
		public string Text { get; set; }
	}
}
