/*
 * Holds the program's user settings as a flat set of public read/write properties covering startup
 * and connection switches, Saitek panel and FIP options, mouse-yoke tuning, web and API ports, and
 * script lists. The constructor gives a subset of them non-zero defaults. Every other property
 * keeps the C# default: booleans are false, numbers are zero, and every list and fip-list property
 * is null until something assigns it.
 */
using TormeLia.Scripting;
using TormeLia.VirtualGauges;
using Newtonsoft.Json;

namespace TormeLia
{
    public class Parameters
    {
        public int configVersion { get; set; }
        public bool autoStart { get; set; }
        public bool autoConnect { get; set; }
        public bool forceConnect { get; set; }
        public bool autoMinimize { get; set; }
        public bool protectChangeDlgs { get; set; }
        public bool enableMidi { get; set; }
        public bool enableSaitek { get; set; }
        public bool saitekIgnorePower { get; set; }
        public bool enableFIPs { get; set; }
        public int simConnectRefreshRate { get; set; }
        public bool axisPanelCollapsed { get; set; }
        public bool axisPanelTreeViewMode { get; set; }
        public bool buttonPanelCollapsed { get; set; }
        public bool buttonPanelTreeViewMode { get; set; }
        public bool findButton { get; set; }
        /// <summary>
        /// The constructor does not set this, so it is null on a freshly constructed instance.
        /// </summary>
        public System.Collections.Generic.List<TormeLia.SaitekPanels.SaitekHardwareConfiguration> saitekConfigurations { get; set; }
        public bool enableDektopFIPs { get; set; }
        public bool enableWebFIPs { get; set; }
        public int webFipColumns { get; set; }
        public bool enableWebAPI { get; set; }
        /// <summary>
        /// Desktop and web FIPs use the same shapes: both use DesktopFipList, and both template
        /// lists hold DesktopFipTemplate.
        /// </summary>
        public DesktopFipList desktopFips { get; set; }
        public System.Collections.Generic.List<DesktopFipTemplate> desktopFipTemplates { get; set; }
        public DesktopFipList webFips { get; set; }
        public System.Collections.Generic.List<DesktopFipTemplate> webFipTemplates { get; set; }
        public int saitekPanelVersion { get; set; }
        public int saitekGaugesVersion { get; set; }
        public int melbetraGaugesVersion { get; set; }

        /// <summary>
        /// All five sensitivities start at 100 in the constructor. The scale and valid range are
        /// not enforced here.
        /// </summary>
        public double mouseAileronSensitivity { get; set; }
        public double mouseElevatorSensitivity { get; set; }
        public double mouseRudderSensitivity { get; set; }
        public double mouseThrottleSensitivity { get; set; }
        public double mouseSpoilersSensitivity { get; set; }

        public MOUSE_YOKE_CURSOR mouseYokeCursor { get; set; }
        public MOUSE_YOKE_TRIM mouseYokeTrim { get; set; }
        public bool disableMouseYokeRB { get; set; }

        public int webFipPort { get; set; }
        public int webAPIPort { get; set; }
        public System.Collections.Generic.List<AutoScript> globalScripts { get; set; }
        public System.Collections.Generic.List<Script> userScripts { get; set; }
        public System.Collections.Generic.List<string> userScriptGroups { get; set; }
        public bool desktopCapture { get; set; }

        public int pttReleaseDelay { get; set; }
        public bool midiChannelPriority { get; set; }

        /// <summary>
        /// Among the start-up switches, only autoConnect defaults to true. findButton,
        /// desktopCapture and midiChannelPriority are set to false explicitly, which is the same
        /// value they would get anyway.
        /// </summary>
        public Parameters()
        {
            autoConnect = true;
            findButton = false;

            mouseAileronSensitivity = 100;
            mouseElevatorSensitivity = 100;
            mouseRudderSensitivity = 100;
            mouseThrottleSensitivity = 100;
            mouseSpoilersSensitivity = 100;

            simConnectRefreshRate = 18;
            webFipColumns = 1;
            mouseYokeCursor = MOUSE_YOKE_CURSOR.DEFAULT;
            mouseYokeTrim = MOUSE_YOKE_TRIM.EVENT;
            // The web FIP port and the web API port default to two different values, 8080 and
            // 9080.
            webFipPort = 8080;
            webAPIPort = 9080;
            desktopCapture = false;
            // The delay is stored as a plain integer with no range check, so any value assigned
            // later, including zero or negative, is kept as is.
            pttReleaseDelay = 500;
            midiChannelPriority = false;
        }
    }
}
