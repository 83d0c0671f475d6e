/*
 * Maps the UseTemplate XML element. XmlSerializer calls the ShouldSerialize methods, so a positive
 * frequency writes only FREQUENCY, zero writes only UPDATE_ONCE, and a negative frequency writes
 * neither.
 */
using System.Xml.Serialization;

namespace TormeLia.MsfsBvarHook
{
	[XmlRoot(ElementName = "UseTemplate")]

    public class UseTemplate
    {
        [XmlAttribute("Name")]
        public string Name = "ASOBO_GT_Update";

        [XmlElement(ElementName = "FREQUENCY")]
        public int frequency { get; set; }
        public bool ShouldSerializefrequency() { return frequency > 0; }

        [XmlElement(ElementName = "UPDATE_ONCE")]
        public bool updateOnce { get; set; }
        public bool ShouldSerializeupdateOnce() { return frequency == 0; }

        [XmlElement(ElementName = "UPDATE_CODE")]
        public string updateCode { get; set; }

    }

}
