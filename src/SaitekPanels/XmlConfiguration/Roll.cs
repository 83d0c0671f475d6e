/*
 * XML mapping of a Roll element holding a Value, a Scale and a Nonlinearity table, each left null
 * when its child element is absent.
 */
using System.Xml;
using System.Xml.Serialization;

namespace TormeLia.SaitekPanels.XmlConfiguration {
    [XmlRoot(ElementName = "Roll")]
    public class Roll {
        [XmlElement(ElementName = "Value")]
        public Value Value;
        [XmlElement(ElementName = "Scale")]
        public Scale Scale;
        [XmlElement(ElementName = "Nonlinearity")]
        public Nonlinearity nonLinearity;
    }
}
