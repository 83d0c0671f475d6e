/*
 * XML root element CustomEventDatabase, holding lists of custom flight sim events and variables;
 * both lists stay null until they are set or deserialized.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

using TormeLia.SimConnectDefinitions;

namespace TormeLia
{
    [XmlRoot(ElementName = "CustomEventDatabase")]
    public class CustomEventDatabase
    {
        public List<FlightSimEvent> customEvents;
        public List<FlightSimVariable> customVariables;

        public CustomEventDatabase()
        {
        }
    }
}
