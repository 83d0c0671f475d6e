/*
 * One layout.json entry: relative path, byte size and date ticks.
 */
using System.Xml.Serialization;

namespace TormeLia.MsfsBvarHook
{
    public class FileData
    {
        public string path { get; set; }
        public long size { get; set; }
        public long date { get; set; }
    }
}
