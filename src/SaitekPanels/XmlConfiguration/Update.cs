/*
 * XML mapping of an Update element whose Script child is read as plain text.
 */
using System.Xml;
using System.Xml.Serialization;

namespace TormeLia.SaitekPanels.XmlConfiguration {
	[XmlRoot(ElementName = "Update")]
	public class Update {
		[XmlElement(ElementName = "Script")]
		public string Script;
	}
}
