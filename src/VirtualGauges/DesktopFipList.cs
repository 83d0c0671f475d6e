/*
 * Holds DesktopFipDef lists for XML serialization: DesktopFipList is the root element, and
 * DesktopFipTemplate adds a Guid and a title.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace TormeLia.VirtualGauges
{
    [XmlRoot(ElementName = "DesktopFipList")]
    public class DesktopFipList
    {
        public List<DesktopFipDef> FipsList { get; set; }
    }

    public class DesktopFipTemplate
    {
        public System.Guid guid { get; set; }
        public string title { get; set; }
        public List<DesktopFipDef> FipsList { get; set; }

        /// <summary>
        /// Returns title, so it gives null when no title is set.
        /// </summary>
        public override string ToString()
        {
            return title;
        }
    }
}
