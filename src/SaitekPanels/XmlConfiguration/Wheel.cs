/*
 * XML mapping of a wheel: up and down event names come from attributes, and the matching Value
 * expressions from child elements.
 */
using System.Xml;
using System.Xml.Serialization;

namespace TormeLia.SaitekPanels.XmlConfiguration {
	[XmlRoot(ElementName = "Wheel")]
	public class Wheel {
		[XmlAttribute("UpEvent")]
		public string UpEvent;
		[XmlElement("ValueUp")]
		public Value ValueUp;
		[XmlAttribute("DownEvent")]
		public string DownEvent;
		[XmlElement("ValueDown")]
		public Value ValueDown;
	}
}
