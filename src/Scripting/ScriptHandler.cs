/*
 * Defines the once-or-loop choice for automatic scripts, and a static ScriptHandlerWorker field
 * that stays null until something assigns it.
 */
using System.Collections.Concurrent;
using TormeLia.Assignments;
using System.Xml.Serialization;
using System.Windows;
using TormeLia.SimConnectDefinitions;
using TormeLia.VirtualGauges;
using TormeLia.Database;
using SharpDX.DirectInput;

namespace TormeLia.Scripting {
    public enum AUTOSCRIPT_TYPE {
        ONCE,
        LOOP
    }

    public static class ScriptHandler {
        public static ScriptHandlerWorker Instance;
    }
}
