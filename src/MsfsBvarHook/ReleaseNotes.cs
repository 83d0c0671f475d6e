/*
 * Hold a manifest's release notes: a wrapper whose neutral entry carries the last-update value and
 * the older history, both kept as strings that Manifest turns into text.
 */
using System.Windows;
using System.Windows.Controls;
using System.Drawing.Text;
using System.Linq.Expressions;
using System.Collections.Concurrent;
using System.Windows.Threading;
using Microsoft.FlightSimulator.SimConnect;
using TormeLia.Hotkeys;
using Newtonsoft.Json;
using System.Xml.Serialization;
using System.Net.Sockets;
using SharpDX.DirectInput;

namespace TormeLia.MsfsBvarHook
{
    public class ReleaseNote
    {
        public ReleaseNoteContent neutral { get; set; }
    }
    public class ReleaseNoteContent
    {
        public string LastUpdate { get; set; }
        public string OlderHistory { get; set; }
    }
}
