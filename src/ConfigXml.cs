using System.Collections.Generic;
using System.Xml.Serialization;

namespace TormeLia
{
    /// <summary>
    /// The simulator's add-on launch list, exe.xml or dll.xml in its roaming folder, read and
    /// written with XmlSerializer. Type and version are the root attributes the simulator expects;
    /// they are kept from a file that has them and written into a new one.
    /// </summary>
    [XmlRoot(ElementName = "SimBase.Document")]
    public class ConfigXml
    {
        [XmlAttribute]
        public string Type = "Launch";
        [XmlAttribute]
        public string version = "1,0";

        public string Descr;
        public string Filename;
        public string Disabled;
        [XmlElement(ElementName = "Launch.ManualLoad")]
        public string LaunchManualLoad;
        [XmlElement(ElementName = "Launch.Addon")]
        public List<LaunchAddon> components;
    }

    /// <summary>
    /// One Launch.Addon entry. exe.xml entries use CommandLine and NewConsole, dll.xml entries
    /// DLLStartName and DLLStopName; a member left null is not written.
    /// </summary>
    public class LaunchAddon
    {
        public string Name;
        public string Disabled;
        public string ManualLoad;
        public string Path;
        public string DLLStartName;
        public string DLLStopName;
        public string CommandLine;
        public string NewConsole;
    }
}
