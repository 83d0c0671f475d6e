/*
 * One manifest dependency entry; its property names become the JSON keys.
 */
using System.Xml.Serialization;

namespace TormeLia.MsfsBvarHook
{
    public class Dependency
    {
        public string name { get; set; }
        public string package_version { get; set; }
    }
}
