/*
 * XML Component element that carries an ID attribute and one UseTemplate child for each list
 * entry.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace TormeLia.MsfsBvarHook
{
    [XmlRootAttribute(ElementName = "Component")]
    public class Component
    {
        [XmlAttribute("ID")]
        public string id { get; set; }

        [XmlElement(ElementName = "UseTemplate")]
        public List<UseTemplate> useTemplate { get; set; }
    }
}
