/*
 * Root of layout.json; content holds one FileData per package file.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace TormeLia.MsfsBvarHook
{
    public class Layout
    {
        public List<FileData> content { get; set; }
    }
}
