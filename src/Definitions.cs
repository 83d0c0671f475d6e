/*
 * Holds the application's single settings and storage object. It fixes where files and folders
 * live, loads and saves the XML files for parameters, aircraft configurations, custom events,
 * device blacklist, variable mappings and user scripts, and offers lookups and edits over that
 * data. The private constructor, reached through Instance, only sets paths, creates folders and
 * starts logs. The data fields stay null until ReadConfigXML and then ReadDatabaseXML run, and
 * that order is required because ReadDatabaseXML reads scriptDB, which only ReadConfigXML fills.
 * WriteXML saves everything back, rotating numbered backups. Script edits keep the script list,
 * the global FlightSimEventList and script references inside configurations and templates in step.
 */
using System;
using System.Security.Principal;
using System.Windows;
using System.Collections.Generic;
using Microsoft.FlightSimulator.SimConnect;
using System.IO;
using System.Xml.Serialization;
using System.Reflection;
using TormeLia.SimConnectDefinitions;
using TormeLia.MsfsBvarHook;
using System.Globalization;
using TormeLia.SaitekPanels.XmlConfiguration;
using TormeLia.SaitekPanels;
using System.Diagnostics;
using TormeLia.VirtualGauges;
using TormeLia.Scripting;

namespace TormeLia
{
    /// <summary>
    /// A lazily created singleton that also exposes static constants and flags. Most instance
    /// properties pass straight through to the Parameters object in values. Whatever they set is
    /// saved by WriteXML and replaced by the next ReadConfigXML.
    /// </summary>
    public class Definitions
    {

        /// <summary>
        /// Appended to every data file and folder name built in this class, to the pack resource
        /// URIs and to the exe name written by EnableAutostart. The icon strings below are built by
        /// static initializers that run once, in declaration order, so they take the value this
        /// field has at that moment. Assigning it later does not change them.
        /// </summary>
        public static string configDirSuffix = "";
        /// <summary>
        /// Process name without an extension, the form that Process.GetProcessesByName matches
        /// against.
        /// </summary>
        public static string processName = "fsx";
        /// <summary>
        /// Extension given to tempFlightFile in the constructor.
        /// </summary>
        public static string flightPlanSuffix = ".FLT";
        /// <summary>
        /// Relative folder under the roaming ApplicationData folder. The constructor joins the two
        /// into SimRoamingConfigPath, where dll.xml and exe.xml are read and written.
        /// </summary>
        public static string roamingPath = "Microsoft\\FSX";
        /// <summary>
        /// Used both under My Pictures (or configPath as a fallback) for screenshotsDir and under
        /// the documents folder for simFileDir.
        /// </summary>
        public static string simfilesPath = "Flight Simulator X Files";

        public static string LVAR_GROUP = "Local simulator variables";
        public static string HVAR_GROUP = "HTML-Variables";
        public static string BVAR_GROUP = "B: Input-Variables";

        /// <summary>
        /// Compared in ReadConfigXML with the stored saitekPanelVersion. When the two differ, all
        /// stored SaitekConfigurations are dropped and this number is stored, so raising it resets
        /// panel settings once on the next load.
        /// </summary>
        public static int SaitekPanelVersion = 13;
        /// <summary>
        /// Compared in ReadGaugesXml with the stored saitekGaugesVersion. A difference makes the
        /// DefaultPlugin folder copy again into the FipGauges folder and records this number.
        /// </summary>
        public static int SaitekGaugesVersion = 8;
        /// <summary>
        /// Compared in ReadGaugesXml with the stored melbetraGaugesVersion. A difference triggers a
        /// fresh copy of the bundled MelbetraGauges folder, overwriting files of the same name.
        /// </summary>
        public static int MelbetraGaugesVersion = 13;

        /// <summary>
        /// ReadDatabaseXML compares this with scriptDB.scriptVersion, which is stored as text. When
        /// the stored value is missing or lower, MigrateScripts runs once and this number is
        /// written back.
        /// </summary>
        public static int ScriptVersion = 2;
        public static int ConfigVersion = 0;
        /// <summary>
        /// ReadDatabaseXML applies its one-time axis migration only to databases stored at version
        /// 0, then writes this number into them. Databases stored at any other version below this
        /// one are left as they are.
        /// </summary>
        public static int DatabaseVersion = 2;

        public static Boolean TrackStartup = true;
        public static Boolean TrackControls = false;
        public static Boolean TrackDevices = false;
        public static Boolean TrackTimings = false;
        /// <summary>
        /// Read by logIt on each call. When true, log lines go to the console instead of the
        /// session log file.
        /// </summary>
        public static Boolean LogToConsole = false;

        public static DateTime dt1970 = new DateTime(1970, 1, 1);

        public static double NmInFeet = 6076.12;
        public static double NmInMeters = 1852.0;
        public static double FeetInMeters = 0.3048;
        /// <summary>
        /// Derived from FeetInMeters, which must stay declared above this line. Static initializers
        /// run in text order, so if it came later it would still read 0 here and this would become
        /// 1.0 / 0, which is infinity. With 0.3048 the result is about 3.28084 feet per meter.
        /// </summary>
        public static double MetersInFeet = 1.0 / FeetInMeters;
        public static double FeetPerSecondInKnots = 0.592484;
        public static double KnotsInFeetPerSecond = 1.6878092;
        public static double MetersPerSecondInKnots = 1.94384;
        public static String[] JostickAxisProperties = { "X", "Y", "Z", "RotationX", "RotationY", "RotationZ" };
        public static String[] GamepadAxisProperties = { "LeftThumbX", "LeftThumbY", "LeftTrigger", "RightThumbX", "RightThumbY", "RightTrigger" };
        /// <summary>
        /// WPF pack URIs into the resources of the assembly named "TormeLia" plus configDirSuffix.
        /// The images only resolve when the running assembly carries that exact name.
        /// </summary>
        public static String iconConnected = "pack://application:,,,/TormeLia" + configDirSuffix + ";component/Resources/led_circle_green_bright.png";
        public static String iconDisConnected = "pack://application:,,,/TormeLia" + configDirSuffix + ";component/Resources/led_circle_green_dark.png";
        public static String iconLedOn = "pack://application:,,,/TormeLia" + configDirSuffix + ";component/Resources/led_circle_green_bright_dark.png";
        public static String iconLedRed = "pack://application:,,,/TormeLia" + configDirSuffix + ";component/Resources/led_circle_red_bright_bright.png";
        public static String iconLedRedOff = "pack://application:,,,/TormeLia" + configDirSuffix + ";component/Resources/led_circle_red_dark.png";
        public static String iconLedRedOn = "pack://application:,,,/TormeLia" + configDirSuffix + ";component/Resources/led_circle_red_bright_dark.png";
        public static String iconLedYellow = "pack://application:,,,/TormeLia" + configDirSuffix + ";component/Resources/led_circle_yellow_bright_bright.png";
        /// <summary>
        /// Device identifiers in the VID_...&amp;PID_... form that appears in Windows device paths.
        /// Each entry pairs one vendor id with one product id.
        /// </summary>
        public static String[] SaitekPanelVIDs = { "VID_06A3&PID_0D05","VID_06A3&PID_0D67","VID_06A3&PID_A2AE","VID_06A3&PID_0D06" };

        /// <summary>
        /// Prefixes that open a variable read in script text. Set prefixes add "&gt;" after the
        /// parenthesis. The two lists differ in one entry each: reads include "(ELDADEX:" and sets
        /// include "(&gt;K:".
        /// </summary>
        public static string[] varGetHeaders = { "(A:", "(P:", "(E:", "(L:", "(C:", "(ELDADEX:" };
        public static string[] varSetHeaders = { "(>A:", "(>P:", "(>E:", "(>L:", "(>K:", "(>C:" };

        /// <summary>
        /// Group of the scripts that BipScripts returns. AllScriptGroups always lists it, and
        /// ReadConfigXML adds a default script to it when the group has none.
        /// </summary>
        private const string BIP_GROUP_NAME = "Saitek BIP scripts";
        /// <summary>
        /// Group for the scripts that ReadConfigXML seeds and refreshes on every load. The group is
        /// added to UserScriptGroups whenever it is missing.
        /// </summary>
        private const string ELDADEX_GROUP_NAME = "ELDADEX";

        /// <summary>
        /// Static cache that maps the exact id string a caller passed to the Script found by a
        /// case-insensitive search of UserScripts. Because the key keeps the caller's casing, "Foo"
        /// and "foo" become two entries for one script. Entries stay until ResetScriptCache runs;
        /// no other method here removes them.
        /// </summary>
        private static Dictionary<String, Script> ScriptCache = new Dictionary<string, Script>();

        /// <summary>
        /// Backing field for Instance; it is null until the first access.
        /// </summary>
        private static Definitions instance;
        /// <summary>
        /// The Parameters object that the pass-through properties read and write. WriteXML
        /// serializes it as the configuration file. ReadConfigXML replaces it wholesale when the
        /// file holds data, which drops anything set on the old object before the read.
        /// </summary>
        Parameters values;

        /// <summary>
        /// Set in the constructor to the form major.minor bBuild. It is also part of the
        /// WriteExtraBackup file name, so each version gets its own one-time backup.
        /// </summary>
        public String AppVersion;

        /// <summary>
        /// Per-user local data folder holding every XML data file, the logs, the numbered backups
        /// and the copied gauge folders.
        /// </summary>
        public String configPath;
        public String configFile;
        /// <summary>
        /// Per-session log written by logIt. Its name carries the start time, so each run gets its
        /// own file unless two runs start in the same second.
        /// </summary>
        String logFileName;
        /// <summary>
        /// Startup log. The constructor deletes it before the first StartupLog call, so it only
        /// holds lines from the current run.
        /// </summary>
        String startupLogFileName;

        /// <summary>
        /// The user's documents folder, or configPath when a test folder cannot be created and
        /// removed there.
        /// </summary>
        public String userDocumentsPath;

        public String SimRoamingConfigPath;
        public String MsfsPackagesPath;

        public String configDatabaseFile;
        public ConfigurationDatabase configDb;
        /// <summary>
        /// Set by ReadDatabaseXML migrations, WriteExtraBackup and MigrateScripts. WriteXML saves
        /// the configuration database only while this is true, then clears it.
        /// </summary>
        public Boolean configChanged;

        public String customEvtDatabaseFile;
        public CustomEventDatabase custEvtDb;

        public String scriptsDatabaseFile;
        public UserScripts scriptDB;

        public String deviceBlacklistFile;
        public DeviceBlacklist deviceBlacklistDB;

        public String lbVarMappingsFile;
        public BVarMappings bvarMappingsDB;

        public String currentDeviceErrorFile;

        public String documentsPath;
        public String soundPath;
        public String scriptsPath;
        public DirectoryInfo screenshotsDir;
        public DirectoryInfo simFileDir;

        public CultureInfo culture;
        public NumberFormatInfo numberFormat;

        public Boolean saitekGearPresent;

        public GaugesDefinitionFile melbetraGauges;
        public String saitekConfigPath;
        public GaugesDefinitionFile saitekGauges;
        public GaugesDefinitionFile userGauges;

        /// <summary>
        /// Filled once in the constructor with one GlobalAxis per entry of FlightSimAxisList.Axis,
        /// then sorted by Action.
        /// </summary>
        public List<GlobalAxis> axisDefinitions = new List<GlobalAxis>();

        public String tempFlightFile;

        public double MainWindowTop;
        public double MainWindowLeft;

        /// <summary>
        /// Script text written into the script labelled ELDADEX_SIMDATA_TO_AP on every
        /// ReadConfigXML. For each of seven autopilot and radio values, it compares the floored
        /// simulator value with a floored copy kept in an L: variable. Only when the two differ
        /// does it send the value through a K: event and store it in that L: variable, so unchanged
        /// values send nothing.
        /// </summary>
        private static string ELDADEX_SIMDATA_TO_AP = "(A:AUTOPILOT HEADING LOCK DIR, degrees) flr (L:ELDADEX_AP_HDG) flr != if{ (A:AUTOPILOT HEADING LOCK DIR, degrees) (>K:#84136) (A:AUTOPILOT HEADING LOCK DIR, degrees) (>L:ELDADEX_AP_HDG) } (A:AUTOPILOT ALTITUDE LOCK VAR, feet) flr (L:ELDADEX_AP_ALT) flr != if{ (A:AUTOPILOT ALTITUDE LOCK VAR, feet) (>K:#84137) (A:AUTOPILOT ALTITUDE LOCK VAR, feet) (>L:ELDADEX_AP_ALT) } (A:AUTOPILOT VERTICAL HOLD VAR, feet/minute) flr (L:ELDADEX_AP_VS) flr != if{ (A:AUTOPILOT VERTICAL HOLD VAR, feet/minute) 10000 + (>K:#84138) (A:AUTOPILOT VERTICAL HOLD VAR, feet/minute) (>L:ELDADEX_AP_VS) } (A:AUTOPILOT AIRSPEED HOLD VAR, knots) flr (L:ELDADEX_AP_IAS) flr != if{ (A:AUTOPILOT AIRSPEED HOLD VAR, knots) (>K:#84134) (A:AUTOPILOT AIRSPEED HOLD VAR, knots) (>L:ELDADEX_AP_IAS) } (A:AUTOPILOT MACH HOLD VAR, Number) flr (L:ELDADEX_AP_MACH) flr != if{ (A:AUTOPILOT MACH HOLD VAR, Number) (>K:#84135) (A:AUTOPILOT MACH HOLD VAR, Number) (>L:ELDADEX_AP_MACH) } (A:NAV1 OBS, degrees) flr (L:ELDADEX_AP_OBS1) flr != if{ (A:NAV1 OBS, degrees) (>K:#84132) (A:NAV1 OBS, degrees) (>L:ELDADEX_AP_OBS1) } (A:NAV2 OBS, degrees) flr (L:ELDADEX_AP_OBS2) flr != if{ (A:NAV2 OBS, degrees) (>K:#84133) (A:NAV2 OBS, degrees) (>L:ELDADEX_AP_OBS2) }";

        /// <summary>
        /// Runs on first Instance access. It creates configPath, deletes old logs, sets every data
        /// file path, prepares folders under the documents and pictures folders and builds
        /// axisDefinitions. It reads no data file, so configDb, scriptDB, custEvtDb,
        /// deviceBlacklistDB and bvarMappingsDB stay null until ReadConfigXML and ReadDatabaseXML
        /// have run.
        /// </summary>
        private Definitions()
        {
            this.values = new Parameters();
            // A fixed en-US culture, so numbers formatted or parsed with numberFormat use a dot as
            // the decimal separator whatever the user's locale.
            this.culture = new CultureInfo("en-US");
            this.numberFormat = culture.NumberFormat;
            // Example: assembly version 3.4.17 gives "3.04 b17". Minor and build are padded to two
            // digits by make2Digits; major is not.
            AppVersion = Assembly.GetEntryAssembly().GetName().Version.Major.ToString() +
            "." + make2Digits(Assembly.GetEntryAssembly().GetName().Version.Minor) +
            " b" + make2Digits(Assembly.GetEntryAssembly().GetName().Version.Build);

            // Joined with DirectorySeparatorChar rather than Path.Combine. CreateDirectory also
            // creates any missing parent folder.
            configPath = Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData) + System.IO.Path.DirectorySeparatorChar + "MELBETRA_SI" + System.IO.Path.DirectorySeparatorChar + "TormeLia";
            if (!System.IO.Directory.Exists(configPath))
            {
                System.IO.Directory.CreateDirectory(configPath);
            }
            // Runs after configPath exists and before this session writes any log, so it only
            // removes *.txt files already at least three days old.
            CleanUpLogs();

            currentDeviceErrorFile = System.IO.Path.Combine(configPath, "DeviceError" + Definitions.configDirSuffix + ".txt");

            configFile = System.IO.Path.Combine(configPath, "TormeLiaConfiguration" + Definitions.configDirSuffix + ".xml");

            configDatabaseFile = System.IO.Path.Combine(configPath, "ConfigDatabase" + Definitions.configDirSuffix + ".xml");
            customEvtDatabaseFile = System.IO.Path.Combine(configPath, "CustomEvents" + Definitions.configDirSuffix + ".xml");
            scriptsDatabaseFile = System.IO.Path.Combine(configPath, "UserScripts" + Definitions.configDirSuffix + ".xml");
            deviceBlacklistFile = System.IO.Path.Combine(configPath, "DeviceBlacklist" + Definitions.configDirSuffix + ".xml");
            lbVarMappingsFile = System.IO.Path.Combine(configPath, "LvarBvarMappings" + Definitions.configDirSuffix + ".xml");
            tempFlightFile = System.IO.Path.Combine(configPath, "TEMPFLIGHT" + flightPlanSuffix);

            // Example: a start at 9:05:03 gives LAAO_log_090503.txt, since each part passes
            // through make2Digits.
            logFileName = System.IO.Path.Combine(configPath, "LAAO_log_" + make2Digits(DateTime.Now.Hour) + make2Digits(DateTime.Now.Minute) + make2Digits(DateTime.Now.Second) + ".txt");
            startupLogFileName = System.IO.Path.Combine(configPath, "LAAO_Startup_log.txt");
            // Deleted here because StartupLog appends. Without this, lines from earlier runs would
            // pile up in the same file.
            if (System.IO.File.Exists(startupLogFileName))
            {
                System.IO.File.Delete(startupLogFileName);
            }

            foreach (FlightSimAxis fsAxis in FlightSimAxisList.Axis)
            {
                axisDefinitions.Add(new GlobalAxis(fsAxis));
            }
            // List.Sort is not stable, so two axes with equal Action values may come out in either
            // order.
            axisDefinitions.Sort(delegate (GlobalAxis x, GlobalAxis y)
            {
                return x.Action.CompareTo(y.Action);
            });

            userDocumentsPath = Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
            // Probes write access by creating and then removing a throwaway folder. If either step
            // throws, userDocumentsPath becomes configPath, and every folder built from it below
            // moves with it.
            try
            {
                var temppath = System.IO.Path.Combine(userDocumentsPath, "rumpelstilz_tmp");
                System.IO.Directory.CreateDirectory(temppath);
                System.IO.Directory.Delete(temppath);
            }
            catch
            {
                userDocumentsPath = configPath;
            }



            // Sounds and Scripts are created under this folder on each start when missing. Their
            // paths are then reported to the startup log.
            documentsPath = System.IO.Path.Combine(userDocumentsPath, "TormeLia Files");
            soundPath = System.IO.Path.Combine(documentsPath, "Sounds");
            if (!System.IO.Directory.Exists(soundPath))
            {
                System.IO.Directory.CreateDirectory(soundPath);
            }
            StartupLog("Sound folder set: " + soundPath);

            scriptsPath = System.IO.Path.Combine(documentsPath, "Scripts");
            if (!System.IO.Directory.Exists(scriptsPath))
            {
                System.IO.Directory.CreateDirectory(scriptsPath);
            }
            StartupLog("Scripts folder set: " + scriptsPath);

            // Screenshots go under My Pictures. Any exception there switches screenshotsDir to a
            // folder of the same name under configPath, which is created if needed.
            try
            {
                screenshotsDir = new DirectoryInfo(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyPictures), simfilesPath));
                if (!screenshotsDir.Exists)
                {
                    screenshotsDir.Create();
                }
            }
            catch
            {
                screenshotsDir = new DirectoryInfo(Path.Combine(configPath, Definitions.simfilesPath));
                if (!screenshotsDir.Exists)
                {
                    screenshotsDir.Create();
                }
            }
            StartupLog("Screenshot folder set: " + screenshotsDir.FullName);

            // Always built from userDocumentsPath, so it follows the same configPath fallback as
            // documentsPath.
            simFileDir = new DirectoryInfo(Path.Combine(userDocumentsPath, simfilesPath));
            if (!simFileDir.Exists)
            {
                simFileDir.Create();
            }
            StartupLog("Simulator files folder set: " + simFileDir.FullName);

            // Only a path: nothing is created here. The dll.xml and exe.xml methods check that the
            // folder exists before touching it.
            SimRoamingConfigPath = Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + System.IO.Path.DirectorySeparatorChar + roamingPath;

        }

        /// <summary>
        /// Lazily creates the single instance on first access. That first call does all of the
        /// constructor's folder and log setup, so it can touch the file system.
        /// </summary>
        public static Definitions Instance
        {
            get
            {
                if (Definitions.instance == null)
                {
                    Definitions.instance = new Definitions();
                }
                return Definitions.instance;
            }
        }

        /// <summary>
        /// Like the properties that follow, a direct pass-through to values. A change lives in
        /// memory until the next WriteXML writes it to the configuration file.
        /// </summary>
        public Boolean AutoStart
        {
            get
            {
                return this.values.autoStart;

            }
            set
            {
                this.values.autoStart = value;
            }
        }

        public Boolean AutoConnect
        {
            get
            {
                return this.values.autoConnect;

            }
            set
            {
                this.values.autoConnect = value;
            }
        }

        public Boolean ForceConnect
        {
            get
            {
                return this.values.forceConnect;

            }
            set
            {
                this.values.forceConnect = value;
            }
        }

        public Boolean AutoMinimize
        {
            get
            {
                return this.values.autoMinimize;

            }
            set
            {
                this.values.autoMinimize = value;
            }
        }

        public Boolean ProtectChangeDlgs
        {
            get
            {
                return this.values.protectChangeDlgs;

            }
            set
            {
                this.values.protectChangeDlgs = value;
            }
        }

        public Boolean ButtonPanelCollapsed
        {
            get
            {

                return this.values.buttonPanelCollapsed;

            }
            set
            {
                this.values.buttonPanelCollapsed = value;
            }
        }

        public Boolean ButtonPanelTreeViewMode
        {
            get
            {

                return this.values.buttonPanelTreeViewMode;

            }
            set
            {
                this.values.buttonPanelTreeViewMode = value;
            }
        }

        public Boolean AxisPanelCollapsed
        {
            get
            {

                return this.values.axisPanelCollapsed;

            }
            set
            {
                this.values.axisPanelCollapsed = value;
            }
        }

        public Boolean AxisPanelTreeViewMode
        {
            get
            {

                return this.values.axisPanelTreeViewMode;

            }
            set
            {
                this.values.axisPanelTreeViewMode = value;
            }
        }

        public Boolean EnableMidi
        {
            get
            {

                return this.values.enableMidi;

            }
            set
            {
                this.values.enableMidi = value;
            }

        }

        public Boolean MidiChannelPriority
        {
            get
            {

                return this.values.midiChannelPriority;

            }
            set
            {
                this.values.midiChannelPriority = value;
            }

        }

        public Boolean EnableSaitekPanels
        {
            get
            {

                return this.values.enableSaitek;

            }
            set
            {
                this.values.enableSaitek = value;
            }
        }

        public Boolean EnableSaitekFips
        {
            get
            {

                return this.values.enableFIPs;

            }
            set
            {
                this.values.enableFIPs = value;
            }
        }

        public Boolean DesktopCapture
        {
            get
            {
                return this.values.desktopCapture;
            }
            set
            {
                this.values.desktopCapture = value;
            }
        }

        public Boolean FindButton
        {
            get
            {
                return this.values.findButton;
            }
            set
            {
                this.values.findButton = value;
            }
        }

        /// <summary>
        /// When the stored rate is 0, the getter both returns and stores 18. A single read
        /// therefore turns a missing setting into 18 Hz, which the next WriteXML saves. Any other
        /// value, negative ones included, is returned unchanged.
        /// </summary>
        public int SimConnectRefreshRateHz
        {
            get
            {
                if (this.values.simConnectRefreshRate == 0)
                {
                    this.values.simConnectRefreshRate = 18;
                }
                return this.values.simConnectRefreshRate;
            }
            set
            {
                this.values.simConnectRefreshRate = value;
            }

        }

        public Boolean SaitekIgnorePower
        {
            get
            {
                return this.values.saitekIgnorePower;
            }

            set
            {
                this.values.saitekIgnorePower = value;
            }
        }

        // virtual FIP displays on desktop
        public Boolean EnableDektopFIPs
        {
            get
            {

                return this.values.enableDektopFIPs;

            }
            set
            {
                this.values.enableDektopFIPs = value;
            }
        }

        // virtual FIP displays via browser
        public Boolean EnableWebFIPs
        {
            get
            {

                return this.values.enableWebFIPs;

            }
            set
            {
                this.values.enableWebFIPs = value;
            }
        }

        public Boolean EnableWebAPI
        {
            get
            {
                return this.values.enableWebAPI;
            }
            set
            {
                this.values.enableWebAPI = value;
            }

        }

        public int WebFipColumns
        {
            get
            {
                return this.values.webFipColumns;

            }
            set
            {
                this.values.webFipColumns = value;
            }
        }

        /// <summary>
        /// Has no setter. After ReadConfigXML this object and its FipsList are never null, and the
        /// same holds for WebFips.
        /// </summary>
        public DesktopFipList DesktopFips
        {
            get
            {
                return this.values.desktopFips;
            }
        }

        public DesktopFipList WebFips
        {
            get
            {
                return this.values.webFips;
            }
        }

        public List<DesktopFipTemplate> DesktopFipTemplates
        {
            get
            {
                return this.values.desktopFipTemplates;
            }
        }

        public List<DesktopFipTemplate> WebFipTemplates
        {
            get
            {
                return this.values.webFipTemplates;
            }
        }

        /// <summary>
        /// ReadConfigXML replaces this with an empty list whenever the stored saitekPanelVersion
        /// differs from SaitekPanelVersion.
        /// </summary>
        public List<SaitekHardwareConfiguration> SaitekConfigurations
        {
            get
            {
                return this.values.saitekConfigurations;
            }
            set
            {
                this.values.saitekConfigurations = value;
            }
        }

        /// <summary>
        /// Linear search of configDb.acConfigs using case-sensitive Equals; the first match wins
        /// and null means none was found. ReadDatabaseXML must have run, because configDb is null
        /// before it.
        /// </summary>
        public AircraftConfiguration GetConfig(String aircraftId)
        {
            foreach (AircraftConfiguration cfg in this.configDb.acConfigs)
            {
                if (cfg.aircraftId.Equals(aircraftId))
                {
                    return cfg;
                }
            }
            return null;
        }

        /// <summary>
        /// Skips configurations with loadFromMaster set and those whose airFileId is null or empty,
        /// so those never match, even an empty argument. The comparison is case-sensitive and the
        /// first match wins.
        /// </summary>
        public AircraftConfiguration GetConfigByAirfileId(String airFileId)
        {
            foreach (AircraftConfiguration cfg in this.configDb.acConfigs)
            {
                if (!cfg.loadFromMaster)
                {
                    if (cfg.airFileId != null && cfg.airFileId.Length > 0)
                    {
                        if (cfg.airFileId.Equals(airFileId))
                        {
                            return cfg;
                        }
                    }
                }
            }
            return null;
        }

        public double MouseAileronSensitivity
        {
            get
            {
                return this.values.mouseAileronSensitivity;

            }
            set
            {
                this.values.mouseAileronSensitivity = value;
            }
        }

        public double MouseElevatorSensitivity
        {
            get
            {
                return this.values.mouseElevatorSensitivity;

            }
            set
            {
                this.values.mouseElevatorSensitivity = value;
            }
        }

        public double MouseRudderSensitivity
        {
            get
            {
                return this.values.mouseRudderSensitivity;

            }
            set
            {
                this.values.mouseRudderSensitivity = value;
            }
        }

        public double MouseThrottleSensitivity
        {
            get
            {
                return this.values.mouseThrottleSensitivity;

            }
            set
            {
                this.values.mouseThrottleSensitivity = value;
            }
        }

        public double MouseSpoilersSensitivity
        {
            get
            {
                return this.values.mouseSpoilersSensitivity;

            }
            set
            {
                this.values.mouseSpoilersSensitivity = value;
            }
        }

        public MOUSE_YOKE_CURSOR MouseYokeCursor
        {
            get
            {
                return this.values.mouseYokeCursor;
            }
            set
            {
                this.values.mouseYokeCursor = value;
            }
        }

        public MOUSE_YOKE_TRIM MouseYokeTrim
        {
            get
            {
                return this.values.mouseYokeTrim;
            }
            set
            {
                this.values.mouseYokeTrim = value;
            }
        }

        public Boolean DisableMouseYokeRB
        {
            get
            {
                return this.values.disableMouseYokeRB;
            }
            set
            {
                this.values.disableMouseYokeRB = value;
            }
        }

        public int WebFipPort
        {
            get
            {
                return this.values.webFipPort;
            }
            set
            {
                this.values.webFipPort = value;
            }
        }

        public int WebAPIPort
        {
            get
            {
                return this.values.webAPIPort;
            }
            set
            {
                this.values.webAPIPort = value;
            }
        }

        public int PttReleaseDelay
        {
            get
            {
                return this.values.pttReleaseDelay;
            }
            set
            {
                this.values.pttReleaseDelay = value;
            }
        }

        // scripts

        public List<AutoScript> GlobalScripts
        {
            // Creates and stores an empty list the first time the stored one is null, so callers
            // always get a list they can add to. It needs scriptDB, which ReadConfigXML creates.
            get
            {
                if (this.scriptDB.globalScripts == null)
                {
                    this.scriptDB.globalScripts = new List<AutoScript>();
                }
                return this.scriptDB.globalScripts;
            }
        }

        public List<Script> UserScripts
        {
            // Same lazy empty list as GlobalScripts. The list returned is the stored one, so
            // adding to or removing from it changes scriptDB directly.
            get
            {
                if (this.scriptDB.userScripts == null)
                {
                    this.scriptDB.userScripts = new List<Script>();
                }
                return this.scriptDB.userScripts;
            }
        }

        public List<Script> BipScripts
        {
            get
            {
                // Builds a new list on each call from scripts whose group equals BIP_GROUP_NAME
                // exactly, with case counted. Adding to the returned list does not reach
                // UserScripts, but edits to its Script objects do.
                List<Script> bipList = new List<Script>();
                foreach (Script s in UserScripts)
                {
                    if (s.group.Equals(BIP_GROUP_NAME))
                    {
                        bipList.Add(s);
                    }
                }
                return bipList;
            }
        }

        public List<string> UserScriptGroups
        {
            get
            {
                if (this.scriptDB.userScriptGroups == null)
                {
                    this.scriptDB.userScriptGroups = new List<string>();
                }
                return this.scriptDB.userScriptGroups;
            }
        }

        public List<string> AllScriptGroups
        {
            get
            {
                // Example: with user groups "Radios" and "ELDADEX", the result is "ELDADEX",
                // "Radios", BIP_GROUP_NAME, "Scripts". The order comes from the default
                // culture-aware string comparison, and a new list is built on each call.
                List<string> allGroups = new List<string>();
                allGroups.Add("Scripts");
                allGroups.Add(BIP_GROUP_NAME);
                foreach (string s in UserScriptGroups)
                {
                    allGroups.Add(s);
                }
                allGroups.Sort();
                return allGroups;
            }
        }

        /// <summary>
        /// Returns the first mapping profile whose guid equals the argument, or null. Needs
        /// bvarMappingsDB, which ReadConfigXML creates.
        /// </summary>
        public TormeLia.MsfsBvarHook.BVarMappingProfile GetProfile(Guid guid)
        {
            foreach (BVarMappingProfile p in this.bvarMappingsDB.mappingProfiles)
            {
                if (p.guid.Equals(guid))
                {
                    return p;
                }
            }
            return null;
        }

        /// <summary>
        /// Matches joystick entries by instance Guid alone; the stored name is not compared.
        /// </summary>
        public Boolean IsOnBlacklist(Guid instanceGuid)
        {
            foreach (DisabledJoystick d in this.deviceBlacklistDB.devices)
            {
                if (d.InstanceGuid.Equals(instanceGuid))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// MIDI entries are the ones with Guid.Empty, found by device id and confirmed by instance
        /// name. Only the first entry with that id decides. A matching name returns true. A
        /// different name deletes that entry from the in-memory blacklist and returns false, so
        /// this check can change what WriteXML saves. Example: id 2 stored as "Pad A", called with
        /// (2, "Keys B"), removes the entry and returns false.
        /// </summary>
        public Boolean IsOnBlacklist(int midiDeviceId, String instanceName)
        {
            for (int idx = 0; idx < deviceBlacklistDB.devices.Count; idx++)
            {
                DisabledJoystick d = deviceBlacklistDB.devices[idx];
                if (d.InstanceGuid == Guid.Empty && d.MidiDeviceId == midiDeviceId)
                {
                    if (d.InstanceName.Equals(instanceName))
                    {
                        return true;
                    }
                    else
                    {
                        // if the name does not match, another midi device has been connected meanwhile, so the midiDeviceId is outdated
                        this.deviceBlacklistDB.devices.RemoveAt(idx);
                        return false;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Ignores the event when FlightSimEventList already knows its name, or when a custom event
        /// with the same name is stored. Names are compared case-sensitively, so no exact duplicate
        /// is kept.
        /// </summary>
        public void AddCustomEvent(FlightSimEvent evt)
        {
            if (FlightSimEventList.Instance.IsEvent(evt.SimulatorEventName))
            {
                return;
            }

            foreach (FlightSimEvent e in this.custEvtDb.customEvents)
            {
                if (e.SimulatorEventName.Equals(evt.SimulatorEventName))
                {
                    return;
                }
            }
            custEvtDb.customEvents.Add(evt);
        }

        /// <summary>
        /// A duplicate means equal Header, name and unit, all compared case-sensitively. A variable
        /// that differs only in its unit is stored as a separate entry.
        /// </summary>
        public void AddCustomVariable(FlightSimVariable var)
        {
            foreach (FlightSimVariable v in this.custEvtDb.customVariables)
            {
                if (v.Header.Equals(var.Header) && v.SimulatorVariableName.Equals(var.SimulatorVariableName) && v.SimulatorVariableUnit.Equals(var.SimulatorVariableUnit))
                {
                    return;
                }
            }
            custEvtDb.customVariables.Add(var);
        }

        // script handling

        public Script GetScript(string scriptId)
        {
            // A null id returns null without touching the cache. Otherwise the cache is tried with
            // the exact string first. On a miss, UserScripts is searched ignoring case, and the
            // hit is cached under the caller's string.
            if (scriptId != null)
            {
                Script s = null;
                if (ScriptCache.TryGetValue(scriptId, out s))
                {
                    return s;
                }
                foreach (Script e in this.UserScripts)
                {
                    if (e.scriptId.ToLower().Equals(scriptId.ToLower()))
                    {
                        ScriptCache.Add(scriptId, e);
                        return e;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// The group name is compared ignoring case. A null group gives an empty list, and the
        /// result is ordered by Script's default comparison.
        /// </summary>
        public List<Script> GetScriptsInGroup(string groupId)
        {
            List<Script> sl = new List<Script>();
            if (groupId != null)
            {
                foreach (Script e in this.UserScripts)
                {
                    if (e.group.ToLower().Equals(groupId.ToLower()))
                    {
                        sl.Add(e);
                    }
                }
            }
            sl.Sort();
            return sl;
        }

        /// <summary>
        /// Uses the same lookup and caching as GetScript but returns the script text. A null or
        /// unknown id gives an empty string rather than null.
        /// </summary>
        public string GetScriptCode(string scriptId)
        {
            if (scriptId != null)
            {
                Script s = null;
                if (ScriptCache.TryGetValue(scriptId, out s))
                {
                    return s.script;
                }
                foreach (Script e in this.UserScripts)
                {
                    if (e.scriptId.ToLower().Equals(scriptId.ToLower()))
                    {
                        ScriptCache.Add(scriptId, e);
                        return e.script;
                    }
                }
            }
            return "";
        }

        /// <summary>
        /// Uses the same lookup as GetScript as a yes/no test. A positive answer also fills the
        /// cache, so later GetScript or GetScriptCode calls with that exact string skip the search.
        /// </summary>
        public Boolean IsScript(string eventId)
        {
            if (eventId != null)
            {
                if (ScriptCache.ContainsKey(eventId))
                {
                    return true;
                }
                foreach (Script e in UserScripts)
                {
                    if (e.scriptId.ToLower().Equals(eventId.ToLower()))
                    {
                        ScriptCache.Add(eventId, e);
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Empties the whole static cache, so the next lookups search UserScripts again. Until this
        /// runs, an id cached before DeleteScript or a rename keeps resolving to the old Script
        /// object.
        /// </summary>
        public void ResetScriptCache()
        {
            ScriptCache.Clear();
        }

        /// <summary>
        /// Finds the first script whose id matches ignoring case and sets both edition and script
        /// to upd.script; label, group and id stay. No match changes nothing. The cache needs no
        /// refresh, since it holds the same Script object that is edited here.
        /// </summary>
        public void UpdateScript(Script upd)
        {
            foreach (Script e in this.UserScripts)
            {
                if (e.scriptId.ToLower().Equals(upd.scriptId.ToLower()))
                {
                    e.edition = upd.script;
                    e.script = upd.script;
                    break;
                }
            }
        }

        /// <summary>
        /// Refuses a null id, null text, or an id already in use, ignoring case. On success it
        /// registers the group, appends the script, adds a FlightSimEvent for it to the global
        /// event list and resorts that list.
        /// </summary>
        public Boolean AddNewScript(Script newScr)
        {
            if (newScr.scriptId == null || newScr.script == null)
            {
                return false;
            }
            foreach (Script e in this.UserScripts)
            {
                if (e.scriptId.ToLower().Equals(newScr.scriptId.ToLower()))
                {
                    return false;
                }
            }
            AddGroup(newScr);
            this.UserScripts.Add(newScr);
            FlightSimEventList.Instance.simEvents.Add(new FlightSimEvent(newScr));
            FlightSimEventList.Instance.SortLists();
            return true;
        }

        /// <summary>
        /// Returns false for null, empty or "Scripts", a name AllScriptGroups always adds itself.
        /// Otherwise it returns true whether or not the group was new. Names are compared
        /// case-sensitively, so "radios" and "Radios" become two groups.
        /// </summary>
        public Boolean AddGroup(Script newScr)
        {
            if (newScr.group == null || newScr.group.Length == 0 || newScr.group.Equals("Scripts"))
            {
                return false;
            }
            if (!UserScriptGroups.Contains(newScr.group))
            {
                UserScriptGroups.Add(newScr.group);
            }
            return true;
        }

        /// <summary>
        /// Removal from UserScripts ignores case, but the FlightSimEvent and AutoScript entries
        /// must match delScriptId exactly. Each loop breaks right after removing, since changing a
        /// list during foreach would make the next step of the enumeration throw. AutoScript
        /// entries are collected first and removed afterwards for the same reason.
        /// </summary>
        public void DeleteScript(string delScriptId)
        {
            foreach (Script e in this.UserScripts)
            {
                if (e.scriptId.ToLower().Equals(delScriptId.ToLower()))
                {
                    this.UserScripts.Remove(e);
                    foreach (FlightSimEvent fse in FlightSimEventList.Instance.simEvents)
                    {
                        if (fse.SimulatorEventName.Equals(delScriptId))
                        {
                            FlightSimEventList.Instance.simEvents.Remove(fse);
                            FlightSimEventList.Instance.SortLists();
                            break;
                        }
                    }
                    break;
                }
            }
            // One list is reused for every configuration and template and cleared before each one,
            // so only that configuration's matches are removed from it.
            List<AutoScript> scriptsToRemove = new List<AutoScript>();
            foreach (AircraftConfiguration cfg in this.configDb.acConfigs)
            {
                if (cfg.autoScripts != null)
                {
                    scriptsToRemove.Clear();
                    foreach (AutoScript s in cfg.autoScripts)
                    {
                        if (s.scriptId.Equals(delScriptId))
                        {
                            scriptsToRemove.Add(s);
                        }
                    }
                    foreach (AutoScript e in scriptsToRemove)
                    {
                        cfg.autoScripts.Remove(e);
                    }
                }
            }
            foreach (AircraftConfiguration cfg in this.configDb.templates)
            {
                if (cfg.autoScripts != null)
                {
                    scriptsToRemove.Clear();
                    foreach (AutoScript s in cfg.autoScripts)
                    {
                        if (s.scriptId.Equals(delScriptId))
                        {
                            scriptsToRemove.Add(s);
                        }
                    }
                    foreach (AutoScript e in scriptsToRemove)
                    {
                        cfg.autoScripts.Remove(e);
                    }
                }
            }
        }

        /// <summary>
        /// Replaces the script stored under oldScriptId with newScr and points references at the
        /// new id. It removes the old entry and its event, adds newScr through AddNewScript, then
        /// rewrites exact-case references in autoScripts, button events and axis events of every
        /// configuration and template. Example: renaming "abc" to "ABC" passes the clash check,
        /// because the only match is the script being replaced.
        /// </summary>
        public Boolean UpdateScript(string oldScriptId, Script newScr)
        {
            // A new id already used by another script is refused before anything is removed.
            foreach (Script e in this.UserScripts)
            {
                if (!e.scriptId.ToLower().Equals(oldScriptId.ToLower()) && e.scriptId.ToLower().Equals(newScr.scriptId.ToLower()))
                {
                    return false;
                }
            }
            // The event is removed here without resorting; AddNewScript below resorts the event
            // list after adding the new event.
            foreach (Script e in this.UserScripts)
            {
                if (e.scriptId.ToLower().Equals(oldScriptId.ToLower()))
                {
                    this.UserScripts.Remove(e);
                    foreach (FlightSimEvent fse in FlightSimEventList.Instance.simEvents)
                    {
                        if (fse.SimulatorEventName.Equals(oldScriptId))
                        {
                            FlightSimEventList.Instance.simEvents.Remove(fse);
                            break;
                        }
                    }
                    break;
                }
            }
            // Registers newScr, its group and a new event under the new id before the reference
            // rewriting below.
            AddNewScript(newScr);
            foreach (AircraftConfiguration cfg in this.configDb.acConfigs)
            {
                if (cfg.autoScripts != null)
                {
                    foreach (AutoScript s in cfg.autoScripts)
                    {
                        if (s.scriptId.Equals(oldScriptId))
                        {
                            s.scriptId = newScr.scriptId;
                        }
                    }
                }
                foreach (GlobalHotkey gh in cfg.buttons)
                {
                    if (gh.downEvent != null && gh.downEvent.SimulatorEventName.Equals(oldScriptId))
                    {
                        gh.downEvent.SimulatorEventName = newScr.scriptId;
                    }
                    if (gh.upEvent != null && gh.upEvent.SimulatorEventName.Equals(oldScriptId))
                    {
                        gh.upEvent.SimulatorEventName = newScr.scriptId;
                    }
                }
                foreach (GlobalAxis ga in cfg.axis)
                {
                    if (ga.assignedAxis != null && ga.assignedAxis.SimulatorEventName != null && ga.assignedAxis.SimulatorEventName.Equals(oldScriptId))
                    {
                        ga.assignedAxis.SimulatorEventName = newScr.scriptId;
                    }
                }
            }
            foreach (AircraftConfiguration cfg in this.configDb.templates)
            {
                if (cfg.autoScripts != null)
                {
                    foreach (AutoScript s in cfg.autoScripts)
                    {
                        if (s.scriptId.Equals(oldScriptId))
                        {
                            s.scriptId = newScr.scriptId;
                        }
                    }
                }
                foreach (GlobalHotkey gh in cfg.buttons)
                {
                    if (gh.downEvent != null && gh.downEvent.SimulatorEventName.Equals(oldScriptId))
                    {
                        gh.downEvent.SimulatorEventName = newScr.scriptId;
                    }
                    if (gh.upEvent != null && gh.upEvent.SimulatorEventName.Equals(oldScriptId))
                    {
                        gh.upEvent.SimulatorEventName = newScr.scriptId;
                    }
                }
                foreach (GlobalAxis ga in cfg.axis)
                {
                    if (ga.assignedAxis != null && ga.assignedAxis.SimulatorEventName != null && ga.assignedAxis.SimulatorEventName.Equals(oldScriptId))
                    {
                        ga.assignedAxis.SimulatorEventName = newScr.scriptId;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Templates share the AircraftConfiguration type and are found by aircraftId, compared
        /// case-sensitively. Returns null when none matches.
        /// </summary>
        public AircraftConfiguration GetTemplate(string tempId)
        {
            foreach (AircraftConfiguration cfg in this.configDb.templates)
            {
                if (cfg.aircraftId.Equals(tempId))
                {
                    return cfg;
                }
            }
            return null;
        }

        // Blacklist

        public void BlacklistDevice(Guid guid, string devName)
        {
            // A Guid that is already listed is left alone and keeps its stored name. New entries
            // get only the Guid and the name; MidiDeviceId is not set here. MIDI entries are
            // matched by the IsOnBlacklist(int, string) overload instead.
            foreach (DisabledJoystick d in this.deviceBlacklistDB.devices)
            {
                if (d.InstanceGuid.Equals(guid))
                {
                    return;
                }
            }
            DisabledJoystick newDev = new DisabledJoystick();
            newDev.InstanceGuid = guid;
            newDev.InstanceName = devName;
            this.deviceBlacklistDB.devices.Add(newDev);
        }

        /// <summary>
        /// First half of a mark-and-sweep: every stored panel configuration is marked as not
        /// connected. Between this call and CleanSaitekConfigurations, deviceIsConnected must be
        /// set back to true for each panel still present. Otherwise the clean step removes all of
        /// them.
        /// </summary>
        public void PrepSaitekConfigurations()
        {
            foreach (SaitekHardwareConfiguration cfg in this.SaitekConfigurations)
            {
                cfg.deviceIsConnected = false;
            }
        }

        /// <summary>
        /// Collects first and removes afterwards, because removing inside foreach would break the
        /// enumeration. Removed entries leave values, so the next WriteXML no longer saves them.
        /// </summary>
        public void CleanSaitekConfigurations()
        {
            List<SaitekHardwareConfiguration> removeList = new List<SaitekHardwareConfiguration>();
            foreach (SaitekHardwareConfiguration cfg in this.SaitekConfigurations)
            {
                if (!cfg.deviceIsConnected)
                {
                    removeList.Add(cfg);
                }
            }
            foreach (SaitekHardwareConfiguration cfg in removeList)
            {
                this.SaitekConfigurations.Remove(cfg);
            }
        }

        /// <summary>
        /// DevicePath is compared case-sensitively; returns null when nothing matches.
        /// </summary>
        public SaitekHardwareConfiguration GetSaitekConfiguration(String devicePath)
        {
            foreach (SaitekHardwareConfiguration cfg in this.SaitekConfigurations)
            {
                if (cfg.DevicePath.Equals(devicePath))
                {
                    return cfg;
                }
            }
            return null;
        }

        /// <summary>
        /// For a DevicePath already stored, only the two encoder settings are copied onto the
        /// stored object and everything else in newCfg is ignored. A new path stores the newCfg
        /// object itself.
        /// </summary>
        public void AddOrUpdateSaitekConfiguration(SaitekHardwareConfiguration newCfg)
        {
            foreach (SaitekHardwareConfiguration cfg in this.SaitekConfigurations)
            {
                if (cfg.DevicePath.Equals(newCfg.DevicePath))
                {
                    cfg.SingleClickEncoderOne = newCfg.SingleClickEncoderOne;
                    cfg.SingleClickEncoderTwo = newCfg.SingleClickEncoderTwo;
                    return;
                }
            }
            this.SaitekConfigurations.Add(newCfg);
        }

        /// <summary>
        /// Loads the parameter file, then the custom event, blacklist, mapping and script files.
        /// Each gets a usable empty object when its file is absent, empty or unreadable. It then
        /// seeds and refreshes scripts, registers every script as a FlightSimEvent and finishes
        /// with ReadGaugesXml. It must run before ReadDatabaseXML.
        /// </summary>
        public void ReadConfigXML()
        {
            FileInfo fi = new FileInfo(this.configFile);
            // A missing or zero-length file keeps the current values object, which on the first
            // call is the constructor's fresh Parameters. A parse error replaces it with a new
            // Parameters.
            if (fi.Exists && fi.Length > 0)
            {
                try
                {
                    XmlSerializer ser = new XmlSerializer(typeof(Parameters));
                    // The using block closes the file even when Deserialize throws into the catch
                    // below.
                    using (StreamReader reader = new StreamReader(this.configFile))
                    {
                        this.values = (Parameters)ser.Deserialize(reader);
                    }
                }
                catch  // any error
                {
                    this.values = new Parameters();
                }
            }
            // This check runs even when no file was read. A fresh Parameters whose version differs
            // also ends up with an empty list and the current number.
            if (this.values.saitekConfigurations == null || this.values.saitekPanelVersion != Definitions.SaitekPanelVersion)
            {
                this.values.saitekConfigurations = new List<SaitekHardwareConfiguration>();
                this.values.saitekPanelVersion = Definitions.SaitekPanelVersion;
            }

            if (this.values.desktopFips == null)
            {
                this.values.desktopFips = new DesktopFipList();
                this.values.desktopFips.FipsList = new List<DesktopFipDef>();
            }
            // With no desktop FIP defined, the feature is switched off whatever value was stored.
            // The same rule applies to web FIPs below.
            if (this.values.desktopFips.FipsList.Count == 0)
            {
                EnableDektopFIPs = false;
            }
            if (this.values.desktopFipTemplates == null)
            {
                this.values.desktopFipTemplates = new List<DesktopFipTemplate>();
            }
            // Templates saved without a guid get a new one here. It becomes permanent only with
            // the next WriteXML.
            foreach (DesktopFipTemplate ft in this.values.desktopFipTemplates)
            {
                if (ft.guid.Equals(Guid.Empty)) ft.guid = Guid.NewGuid();
            }

            if (this.values.webFips == null)
            {
                this.values.webFips = new DesktopFipList();
                this.values.webFips.FipsList = new List<DesktopFipDef>();
            }
            if (this.values.webFips.FipsList.Count == 0)
            {
                EnableWebFIPs = false;
            }
            if (this.values.webFipTemplates == null)
            {
                this.values.webFipTemplates = new List<DesktopFipTemplate>();
            }
            foreach (DesktopFipTemplate ft in this.values.webFipTemplates)
            {
                if (ft.guid.Equals(Guid.Empty)) ft.guid = Guid.NewGuid();
            }

            // custom events and variables
            custEvtDb = null;
            // custEvtDb is reset just before this, so a failed read cannot leave the previous
            // object in place. The blacklist, mapping and script reads below have no such reset,
            // and each keeps any earlier object when its file is missing or unreadable.
            fi = new FileInfo(this.customEvtDatabaseFile);
            if (fi.Exists && fi.Length > 0)
            {
                try
                {
                    XmlSerializer ser = new XmlSerializer(typeof(CustomEventDatabase));
                    using (StreamReader reader = new StreamReader(this.customEvtDatabaseFile))
                    {
                        custEvtDb = (CustomEventDatabase)ser.Deserialize(reader);
                    }
                }
                catch  // any error
                {
                    custEvtDb = null;
                }
            }
            if (custEvtDb == null)
            {
                custEvtDb = new CustomEventDatabase();
                custEvtDb.customEvents = new List<FlightSimEvent>();
                custEvtDb.customVariables = new List<FlightSimVariable>();
            }

            // Device_Blacklist
            fi = new FileInfo(this.deviceBlacklistFile);
            if (fi.Exists && fi.Length > 0)
            {
                try
                {
                    XmlSerializer ser = new XmlSerializer(typeof(DeviceBlacklist));
                    using (StreamReader reader = new StreamReader(this.deviceBlacklistFile))
                    {
                        this.deviceBlacklistDB = (DeviceBlacklist)ser.Deserialize(reader);
                    }
                }
                catch  // any error
                {
                }
            }
            // These checks cover both a failed read and a deserialized object whose list came back
            // null.
            if (this.deviceBlacklistDB == null)
            {
                this.deviceBlacklistDB = new DeviceBlacklist();
            }
            if (this.deviceBlacklistDB.devices == null)
            {
                this.deviceBlacklistDB.devices = new List<DisabledJoystick>();
            }

            // LVar to BVar mappings
            fi = new FileInfo(this.lbVarMappingsFile);
            if (fi.Exists && fi.Length > 0)
            {
                try
                {
                    XmlSerializer ser = new XmlSerializer(typeof(BVarMappings));
                    using (StreamReader reader = new StreamReader(this.lbVarMappingsFile))
                    {
                        this.bvarMappingsDB = (BVarMappings)ser.Deserialize(reader);
                    }
                }
                catch  // any error
                {
                }
            }
            if (this.bvarMappingsDB == null)
            {
                this.bvarMappingsDB = new BVarMappings();
            }
            if (this.bvarMappingsDB.mappingProfiles == null)
            {
                this.bvarMappingsDB.mappingProfiles = new List<BVarMappingProfile>();
            }

            // scripts
            fi = new FileInfo(this.scriptsDatabaseFile);
            if (fi.Exists && fi.Length > 0)
            {
                try
                {
                    XmlSerializer ser = new XmlSerializer(typeof(UserScripts));
                    using (StreamReader reader = new StreamReader(this.scriptsDatabaseFile))
                    {
                        this.scriptDB = (UserScripts)ser.Deserialize(reader);
                    }
                }
                catch  // any error
                {
                }
            }
            if (this.scriptDB == null)
            {
                this.scriptDB = new UserScripts();
            }

            // Only when there are no user scripts at all are three default scripts in group
            // "Scripts" seeded. A list that exists but lacks them is left alone.
            if (this.scriptDB.userScripts == null || this.scriptDB.userScripts.Count == 0)
            {
                this.scriptDB.userScripts = new List<Script>();
                Script initScript = new Script();
                initScript.label = "ACT_HEADING_TO_AP";
                initScript.group = "Scripts";
                initScript.script = "(A:PLANE HEADING DEGREES GYRO, Degrees) (>K:HEADING_BUG_SET)";
                this.scriptDB.userScripts.Add(initScript);
                initScript = new Script();
                initScript.label = "ACT_HEADING_TO_OBS1";
                initScript.group = "Scripts";
                initScript.script = "(A:PLANE HEADING DEGREES GYRO, Degrees) (>K:VOR1_SET)";
                this.scriptDB.userScripts.Add(initScript);
                initScript = new Script();
                initScript.label = "ACT_HEADING_TO_OBS2";
                initScript.group = "Scripts";
                initScript.script = "(A:PLANE HEADING DEGREES GYRO, Degrees) (>K:VOR2_SET)";
                this.scriptDB.userScripts.Add(initScript);
            }

            // The ELDADEX group is added whenever it is missing, so it always shows in the group
            // list.
            if (!UserScriptGroups.Contains(ELDADEX_GROUP_NAME))
            {
                UserScriptGroups.Add(ELDADEX_GROUP_NAME);
            }
            // Presence flags for the six ELDADEX scripts, set by the label scan below. Each script
            // still missing afterwards is appended with its default text.
            Boolean eldadexSimDataPresent = false;
            Boolean simapInitOncePresent = false;
            Boolean eldadex737datapresent = false;
            Boolean eldadex737ng3datapresent = false;
            Boolean eldadex777datapresent = false;
            Boolean eldadex747datapresent = false;
            // The texts of ELDADEX_SIMDATA_TO_AP and ELDADEX_SIMAP_INIT_ONCE are overwritten on every
            // load, so user edits to these two scripts never survive a restart. The four ELDADEX data
            // scripts are only checked for presence, and their text is kept. Labels are matched by
            // exact, case-sensitive comparison.
            foreach (Script s in this.scriptDB.userScripts)
            {
                if (s.label.Equals("ELDADEX_SIMDATA_TO_AP"))
                {
                    s.script = Definitions.ELDADEX_SIMDATA_TO_AP == null ? "" : Definitions.ELDADEX_SIMDATA_TO_AP;
                    eldadexSimDataPresent = true;
                }
                if (s.label.Equals("ELDADEX_SIMAP_INIT_ONCE"))
                {
                    s.script = "0 (>A:AUTOPILOT HEADING LOCK DIR, degrees) 10000 (>A:AUTOPILOT ALTITUDE LOCK VAR, feet) 0 (>A:AUTOPILOT VERTICAL HOLD VAR, feet/minute) 100 (>K:AP_SPD_VAR_SET) 0 (>A:NAV1 OBS, degrees) 0 (>A:NAV2 OBS, degrees)";
                    simapInitOncePresent = true;
                }
                if (s.label.Equals(ELDADEX.Eldadex737NGXEventList.ELDADEX_DATA_NAME))
                {
                    eldadex737datapresent = true;
                }
                if (s.label.Equals(ELDADEX.Eldadex737NG3EventList.ELDADEX_DATA_NAME))
                {
                    eldadex737ng3datapresent = true;
                }
                if (s.label.Equals(ELDADEX.Eldadex777EventList.ELDADEX_DATA_NAME))
                {
                    eldadex777datapresent = true;
                }
                if (s.label.Equals(ELDADEX.Eldadex747EventList.ELDADEX_DATA_NAME))
                {
                    eldadex747datapresent = true;
                }
            }
            if (!eldadexSimDataPresent)
            {
                Script simapScript = new Script();
                simapScript.group = ELDADEX_GROUP_NAME;
                simapScript.label = "ELDADEX_SIMDATA_TO_AP";
                simapScript.script = Definitions.ELDADEX_SIMDATA_TO_AP == null ? "" : Definitions.ELDADEX_SIMDATA_TO_AP;
                this.scriptDB.userScripts.Add(simapScript);
            }
            if (!simapInitOncePresent)
            {
                Script simapScript = new Script();
                simapScript.group = ELDADEX_GROUP_NAME;
                simapScript.label = "ELDADEX_SIMAP_INIT_ONCE";
                simapScript.script = "0 (>A:AUTOPILOT HEADING LOCK DIR, degrees) 10000 (>A:AUTOPILOT ALTITUDE LOCK VAR, feet) 0 (>A:AUTOPILOT VERTICAL HOLD VAR, feet/minute) 100 (>K:AP_SPD_VAR_SET) 0 (>A:NAV1 OBS, degrees) 0 (>A:NAV2 OBS, degrees)";
                this.scriptDB.userScripts.Add(simapScript);
            }
            // The four data scripts are created with the same placeholder text. Once present,
            // their text is not touched by this method.
            if (!eldadex737datapresent)
            {
                Script script = new Script();
                script.group = ELDADEX_GROUP_NAME;
                script.label = ELDADEX.Eldadex737NGXEventList.ELDADEX_DATA_NAME;
                script.script = "(ELDADEX:reserved[0])";
                this.scriptDB.userScripts.Add(script);
            }
            if (!eldadex737ng3datapresent)
            {
                Script script = new Script();
                script.group = ELDADEX_GROUP_NAME;
                script.label = ELDADEX.Eldadex737NG3EventList.ELDADEX_DATA_NAME;
                script.script = "(ELDADEX:reserved[0])";
                this.scriptDB.userScripts.Add(script);
            }
            if (!eldadex777datapresent)
            {
                Script script = new Script();
                script.group = ELDADEX_GROUP_NAME;
                script.label = ELDADEX.Eldadex777EventList.ELDADEX_DATA_NAME;
                script.script = "(ELDADEX:reserved[0])";
                this.scriptDB.userScripts.Add(script);
            }
            if (!eldadex747datapresent)
            {
                Script script = new Script();
                script.group = ELDADEX_GROUP_NAME;
                script.label = ELDADEX.Eldadex747EventList.ELDADEX_DATA_NAME;
                script.script = "(ELDADEX:reserved[0])";
                this.scriptDB.userScripts.Add(script);
            }

            // Every script present at this point, seeded ones included, becomes a FlightSimEvent
            // in the global list. The default BIP script below is appended after this loop, so
            // during this load it gets no event entry.
            foreach (Script s in this.scriptDB.userScripts)
            {
                FlightSimEventList.Instance.simEvents.Add(new FlightSimEvent(s));
            }

            // The default BIP script is added only when no script has the group BIP_GROUP_NAME,
            // compared exactly.
            if (BipScripts.Count == 0)
            {
                Script saitekScript = new Script();
                saitekScript.group = BIP_GROUP_NAME;
                saitekScript.label = "BIP default update script";
                saitekScript.script = "(A:TOTAL AIR TEMPERATURE, Celsius) -5 < (A:AMBIENT IN CLOUD, Bool) 1 == (A:AMBIENT PRECIP STATE, Mask) 2 > or and if{ 1 } els{ 0 } (>BIP:0:0) (A:STALL WARNING, Bool) 1.0 == if{ 1 } els{ 0 } (>BIP:0:1) (A:ENG ON FIRE:1, Bool) 1.0 == if{ 1 } els{ 0 } (>BIP:0:2) (A:ENG OIL TEMPERATURE:1, Celsius) 200 > if{ 1 } els{ 0 } (>BIP:0:3) (A:ENG OIL PRESSURE:1, psf) 3000 < if{ 1 } els{ 0 } (>BIP:0:4) (A:ELECTRICAL MAIN BUS VOLTAGE, Volts) 10 < if{ 1 } els{ 0 } (>BIP:0:5) (A:SUCTION PRESSURE, inHg) 3 < if{ 1 } els{ 0 } (>BIP:0:6) (A:ROTOR RPM PCT:1, Percent over 100) 0.0 > (A:ROTOR RPM PCT:1, Percent over 100) 0.75 < and if{ 1 } els{ 0 } (>BIP:0:7) (A:BRAKE PARKING POSITION, Bool) 0 > if{ 3 } els{ 0 } (>BIP:0:8) (A:SPOILERS HANDLE POSITION, Position) 0 > if{ 3 } els{ 0 } (>BIP:0:9) (A:EXIT OPEN:1, Percent over 100) 0 > if{ 3 } els{ 0 } (>BIP:0:10) (A:FLAPS HANDLE INDEX, Number) 0 > if{ 3 } els{ 0 } (>BIP:0:11) (A:GENERAL ENG FUEL PUMP ON:1, Bool) 1.0 == if{ 3 } els{ 0 } (>BIP:0:12) (A:FUEL TANK LEFT MAIN CAPACITY, Gallons) 0 > (A:FUEL TANK LEFT MAIN LEVEL, Percent over 100) 0.25 < and if{ 1 } els{ 0 } (>BIP:0:13) (A:FUEL TANK CENTER CAPACITY, Gallons) 0 > (A:FUEL TANK CENTER LEVEL, Percent over 100) 0.25 < and if{ 1 } els{ 0 } (>BIP:0:14) (A:FUEL TANK RIGHT MAIN CAPACITY, Gallons) 0 > (A:FUEL TANK RIGHT MAIN LEVEL, Percent over 100) 0.25 < and if{ 1 } els{ 0 } (>BIP:0:15) (A:PITOT HEAT, Bool) 1.0 == if{ 2 } els{ 0 } (>BIP:0:16) (A:LIGHT BEACON, Bool) 1.0 == if{ 2 } els{ 0 } (>BIP:0:17) (A:LIGHT NAV, Bool) 1.0 == if{ 2 } els{ 0 } (>BIP:0:18) (A:LIGHT STROBE, Bool) 1.0 == if{ 2 } els{ 0 } (>BIP:0:19) (A:LIGHT TAXI, Bool) 1.0 == if{ 2 } els{ 0 } (>BIP:0:20) (A:LIGHT LANDING, Bool) 1.0 == if{ 2 } els{ 0 } (>BIP:0:21) (A:CABIN NO SMOKING ALERT SWITCH, Bool) 1.0 == if{ 2 } els{ 0 } (>BIP:0:22) (A:CABIN SEATBELTS ALERT SWITCH, Bool) 1.0 == if{ 2 } els{ 0 } (>BIP:0:23)";
                this.UserScripts.Add(saitekScript);
            }

            // Sorting once after all additions keeps both global lists ordered without resorting
            // on each insert.
            FlightSimEventList.Instance.SortLists();
            FlightSimVariableList.Instance.SortLists();

            // Gauges load last because their copy decisions read the gauge version numbers just
            // loaded into values.
            ReadGaugesXml();

        }

        /// <summary>
        /// Loads ConfigDatabase, fixes up the loaded data and may then migrate scripts. It reads
        /// scriptDB.scriptVersion, so ReadConfigXML must have filled scriptDB first. Each migration
        /// that changes data sets configChanged, so the next WriteXML saves the result.
        /// </summary>
        public void ReadDatabaseXML()
        {
            configDb = null;
            FileInfo fi = new FileInfo(this.configDatabaseFile);
            if (fi.Exists && fi.Length > 0)
            {
                try
                {
                    // The file is read as text first, so a midiEncoder element holding WEBAPI can
                    // be changed to CLICK before XmlSerializer parses it. The database is then
                    // marked for saving.
                    string xml = System.IO.File.ReadAllText(this.configDatabaseFile);
                    if (xml != null)
                    {
                        if (xml.Contains("<midiEncoder>WEBAPI"))
                        {
                            xml = xml.Replace("<midiEncoder>WEBAPI", "<midiEncoder>CLICK");
                            configChanged = true;
                        }
                        XmlSerializer ser = new XmlSerializer(typeof(ConfigurationDatabase));
                        using (TextReader reader = new StringReader(xml))
                        {
                            configDb = (ConfigurationDatabase)ser.Deserialize(reader);

                            // some adjustments that belong to an earlier version and are only done once
                            if (configDb.DatabaseVersion < Definitions.DatabaseVersion && configDb.DatabaseVersion == 0)
                            {
                                // Example: an axis with triggerRepeat 0 gets triggerDir NONE,
                                // while axes with a nonzero repeat keep their direction. Templates
                                // get the same treatment below.
                                foreach (AircraftConfiguration acCfg in configDb.acConfigs)
                                {
                                    foreach (GlobalAxis ax in acCfg.axis)
                                    {
                                        if (ax.assignedAxis != null)
                                        {
                                            if (ax.assignedAxis.triggerRepeat == 0)
                                            {
                                                ax.assignedAxis.triggerDir = TRIGGER_DIRECTION.NONE;
                                            }
                                        }
                                    }
                                }
                                foreach (AircraftConfiguration tempCfg in configDb.templates)
                                {
                                    foreach (GlobalAxis ax in tempCfg.axis)
                                    {
                                        if (ax.assignedAxis != null)
                                        {
                                            if (ax.assignedAxis.triggerRepeat == 0)
                                            {
                                                ax.assignedAxis.triggerDir = TRIGGER_DIRECTION.NONE;
                                            }
                                        }
                                    }
                                }
                                configDb.DatabaseVersion = Definitions.DatabaseVersion;
                                configChanged = true;
                            }
                        }
                    }
                }
                catch (Exception excpt)  // any error
                {
                    // A parse error is logged and shown. Cancel shuts the application down;
                    // Shutdown only requests the exit, so the return stops this method from going
                    // on. OK drops the failed data and continues with an empty database.
                    logIt("Error reading config file: " + excpt.Message);
                    logIt("Path: " + this.configDatabaseFile);
                    if (MessageBox.Show("Error when loading the configuration database:\n" + excpt.Message + "\nIf you continue, all previous data will be lost.", "XML Error", MessageBoxButton.OKCancel) == MessageBoxResult.Cancel)
                    {
                        Application.Current.Shutdown();
                        return;
                    }
                    configDb = null;
                }
            }
            if (configDb == null)
            {
                configDb = new ConfigurationDatabase();
            }
            if (configDb.acConfigs == null)
            {
                configDb.acConfigs = new List<AircraftConfiguration>();
            }
            if (configDb.templates == null)
            {
                configDb.templates = new List<AircraftConfiguration>();
            }
            foreach (AircraftConfiguration cfg in configDb.acConfigs)
            {
                // Moves a guid from the old field to desktopGaugesTemplateGuid and blanks the old
                // field, so this move happens only once.
                if (cfg.virtualGaugesTemplateGuid != null && !cfg.virtualGaugesTemplateGuid.Equals(Guid.Empty))
                {
                    cfg.desktopGaugesTemplateGuid = cfg.virtualGaugesTemplateGuid;
                    cfg.virtualGaugesTemplateGuid = Guid.Empty;
                }
                foreach (GlobalHotkey gh in cfg.buttons)
                {
                    // When a single-event button still shows its event's Description as Action,
                    // the label becomes the event's DisplayString, or stays the Description when
                    // DisplayString is empty. The up event is used only when the button has no
                    // down event.
                    if (gh.downEvent != null && gh.downEvent.type == FS_EVENT_TYPE.SINGLE && gh.Action != null && gh.Action.Equals(gh.downEvent.Description))
                    {
                        // Called before each change. Only the first call per AppVersion writes a
                        // file, because the file exists after that. Later calls only set
                        // configChanged.
                        WriteExtraBackup();
                        gh.Action = gh.downEvent.DisplayString != string.Empty ? gh.downEvent.DisplayString : gh.downEvent.Description;
                    }
                    if (gh.downEvent == null && gh.upEvent != null && gh.upEvent.type == FS_EVENT_TYPE.SINGLE && gh.Action != null && gh.Action.Equals(gh.upEvent.Description))
                    {
                        WriteExtraBackup();
                        gh.Action = gh.upEvent.DisplayString != string.Empty ? gh.upEvent.DisplayString : gh.upEvent.Description;
                    }
                }
                foreach (GlobalAxis ga in cfg.axis)
                {
                    // A deviceMax of 0 marks an axis saved without a device range. It gets a max
                    // of 65535 and a center of 32767, the top and middle of an unsigned 16-bit
                    // range.
                    if (ga.assignedAxis != null && ga.assignedAxis.deviceMax == 0.0)
                    {
                        // migrate this config
                        WriteExtraBackup();
                        ga.assignedAxis.deviceMax = 65535.0;
                        ga.assignedAxis.deviceCenter = 32767.0;
                    }
                }
                // Strips a fixed set of override events plus two enum ranges. The ranges compare
                // underlying enum values, so they depend on the declaration order of
                // SAITEK_EVENTS. Removal happens after the scan, since changing the list inside
                // foreach would throw.
                if (cfg.overrideSaitekEvents != null)
                {
                    List<SaitekEvent> rl = new List<SaitekEvent>();
                    foreach (SaitekEvent se in cfg.overrideSaitekEvents)
                    {
                        SAITEK_EVENTS evt = se.sevent;
                        if (evt == SAITEK_EVENTS.ELDADEX_A320_CAPTAIN_MIP_COMMA_ENCODER_CCW || evt == SAITEK_EVENTS.ELDADEX_A320_CAPTAIN_MIP_COMMA_ENCODER_CW ||
                            evt == SAITEK_EVENTS.ELDADEX_A320_FO_MIP_COMMA_ENCODER_CCW || evt == SAITEK_EVENTS.ELDADEX_A320_FO_MIP_COMMA_ENCODER_CW ||
                            evt == SAITEK_EVENTS.ELDADEX_A320_CAPTAIN_MIP_ATHR_ENGAGED || evt == SAITEK_EVENTS.ELDADEX_A320_FO_MIP_ATHR_ENGAGED ||
                            evt == SAITEK_EVENTS.ELDADEX_737_UPPER_INST_IRS_LIGHT_TARGET_ALIGN || evt == SAITEK_EVENTS.ELDADEX_737_UPPER_INST_IRS_LIGHT_ON_DC ||
                            evt == SAITEK_EVENTS.ELDADEX_737_UPPER_INST_IRS_LIGHT_ADR || evt == SAITEK_EVENTS.ELDADEX_737_UPPER_INST_IRS_LIGHT_IR ||
                            evt == SAITEK_EVENTS.ELDADEX_747_PANEL_FO_MIP_TERR_ON_ND_FO || evt == SAITEK_EVENTS.ELDADEX_MIP_CDU_R_SELECTED ||
                            evt == SAITEK_EVENTS.ELDADEX_MIP_CDU_L_SELECTED || evt == SAITEK_EVENTS.ELDADEX_777_LOWER_MAIN_PANEL_SWITCH_LEFT_VOID_4_DSPLMD ||
                            evt == SAITEK_EVENTS.ELDADEX_777_UPPER_MAIN_PANEL_SWITCH_LEFT_VOID_DSPLYMD || evt == SAITEK_EVENTS.ELDADEX_777_LOWER_MAIN_PANEL_SWITCH_R_VOID4_DSPLYMD ||
                            evt == SAITEK_EVENTS.ELDADEX_777_UPPER_MAIN_PANEL_SWITCH_R_VOID_DSPLYMD ||
                            (evt >= SAITEK_EVENTS.ELDADEX_747_ALT_FO_MIP_VOID_1_STWDSIGN_1 && evt <= SAITEK_EVENTS.ELDADEX_737_UPPER_INST_IRS_LIGHT_OFF_DC) ||
                            (evt >= SAITEK_EVENTS.ELDADEX_747_ALT_FO_MIP_VOID_1_STWDSIGN_2 && evt <= SAITEK_EVENTS.ELDADEX_747_ALT_FO_MIP_VOID_1_STWDSIGN_1)
                            )
                        {
                            rl.Add(se);
                        }
                    }
                    foreach (SaitekEvent se in rl)
                    {
                        cfg.overrideSaitekEvents.Remove(se);
                    }
                }
            }
            // scriptVersion is stored as text and parsed here, and null counts as older than any
            // version. The new number is stored before MigrateScripts runs.
            if (scriptDB.scriptVersion == null || int.Parse(scriptDB.scriptVersion) < Definitions.ScriptVersion)
            {
                scriptDB.scriptVersion = Definitions.ScriptVersion.ToString();
                MigrateScripts();
            }

        }

        /// <summary>
        /// Marks the database as changed and, once per AppVersion, writes the current configDb next
        /// to the database file. Example: version "3.04 b17" gives ConfigDatabase.xml.3.04 b17.bak.
        /// An existing backup is never overwritten.
        /// </summary>
        private void WriteExtraBackup()
        {
            this.configChanged = true;
            string bak = this.configDatabaseFile + "." + this.AppVersion + ".bak";
            if (!File.Exists(bak))
            {
                XmlSerializer ser = new XmlSerializer(typeof(ConfigurationDatabase));
                StreamWriter writer = new StreamWriter(bak);
                ser.Serialize(writer, configDb);
                writer.Close();
            }
        }

        /// <summary>
        /// Saves all data files. The parameter, blacklist, mapping and custom event files are
        /// rewritten on every call. The configuration database is written only when configChanged
        /// is set. The script database is written on every call, each time shifting older copies
        /// down a chain of numbered backups.
        /// </summary>
        public void WriteXML()
        {
            XmlSerializer ser = new XmlSerializer(typeof(Parameters));
            // StreamWriter opens the file truncated, so the parameter file is replaced with no
            // backup of its own.
            StreamWriter writer = new StreamWriter(this.configFile);
            ser.Serialize(writer, this.values);
            writer.Close();
            // The blacklist, mapping and custom event files are each written in their own empty
            // catch, so a failure in one does not stop the others. The Parameters write above has no try, so an
            // exception there leaves this method before any later file is written.
            try
            {
                ser = new XmlSerializer(typeof(DeviceBlacklist));
                writer = new StreamWriter(this.deviceBlacklistFile);
                ser.Serialize(writer, this.deviceBlacklistDB);
                writer.Close();
            }
            catch { }
            try
            {
                ser = new XmlSerializer(typeof(BVarMappings));
                writer = new StreamWriter(this.lbVarMappingsFile);
                ser.Serialize(writer, this.bvarMappingsDB);
                writer.Close();
            }
            catch { }
            try
            {
                ser = new XmlSerializer(typeof(CustomEventDatabase));
                writer = new StreamWriter(this.customEvtDatabaseFile);
                ser.Serialize(writer, this.custEvtDb);
                writer.Close();
            }
            catch { }
            if (this.configChanged)
            {
                // cfg.Clear() runs on configurations loaded from a master before saving. It acts
                // on the in-memory objects too, not only on what is written.
                foreach (AircraftConfiguration cfg in configDb.acConfigs)
                {
                    if (cfg.loadFromMaster)
                    {
                        cfg.Clear(); // don't save these, might change in proper config
                    }
                }
                this.configChanged = false;
                int i = 0;
                string test = this.configDatabaseFile;
                // Finds the first free slot. Example: with ConfigDatabase.xml, _1 and _2 present,
                // i ends at 3; the loop below moves _2 to _3 and _1 to _2, then the current file
                // becomes _1 and the new file is written. With _3 also present, i reaches 4, _3 is
                // deleted and i drops to 3 before the same shifts.
                while (File.Exists(test))
                {
                    test = Path.Combine(configPath, "ConfigDatabase" + Definitions.configDirSuffix + "_" + (++i).ToString() + ".xml");
                }
                if (i == 4) // we only keep 3 backups
                {
                    File.Delete(Path.Combine(configPath, "ConfigDatabase" + Definitions.configDirSuffix + "_3.xml"));
                    i = 3;
                }
                while (i > 1)
                {
                    File.Move(Path.Combine(configPath, "ConfigDatabase" + Definitions.configDirSuffix + "_" + (i - 1).ToString() + ".xml"), Path.Combine(configPath, "ConfigDatabase" + Definitions.configDirSuffix + "_" + i + ".xml"));
                    i--;
                }
                // i is 0 when no database file exists yet. Then nothing was shifted, and this
                // check skips the move.
                if (File.Exists(this.configDatabaseFile))
                {
                    File.Move(this.configDatabaseFile, Path.Combine(configPath, "ConfigDatabase" + Definitions.configDirSuffix + "_1.xml"));
                }

                ser = new XmlSerializer(typeof(ConfigurationDatabase));
                writer = new StreamWriter(this.configDatabaseFile);
                ser.Serialize(writer, this.configDb);
                writer.Close();
            }
            {
                // Same rotation for the script database, but without a changed flag. k is
                // incremented before the name is built, which gives the same numbering as the i
                // loop above. Every call keeps the three previous copies as _1 to _3.
                int k = 0;
                string test = this.scriptsDatabaseFile;
                while (File.Exists(test))
                {
                    k++;
                    test = Path.Combine(configPath, "UserScripts" + Definitions.configDirSuffix + "_" + k.ToString() + ".xml");
                }
                if (k == 4) // we only keep 3 backups
                {
                    File.Delete(Path.Combine(configPath, "UserScripts" + Definitions.configDirSuffix + "_3.xml"));
                    k = 3;
                }
                while (k > 1)
                {
                    File.Move(Path.Combine(configPath, "UserScripts" + Definitions.configDirSuffix + "_" + (k - 1).ToString() + ".xml"), Path.Combine(configPath, "UserScripts" + Definitions.configDirSuffix + "_" + k + ".xml"));
                    k--;
                }
                if (File.Exists(this.scriptsDatabaseFile))
                {
                    File.Move(this.scriptsDatabaseFile, Path.Combine(configPath, "UserScripts" + Definitions.configDirSuffix + "_1.xml"));
                }
                ser = new XmlSerializer(typeof(UserScripts));
                writer = new StreamWriter(this.scriptsDatabaseFile);
                ser.Serialize(writer, this.scriptDB);
                writer.Close();
            }

        }

        /// <summary>
        /// Copies bundled gauge folders when needed, then loads the Melbetra, user and FIP gauge
        /// definitions. Each load that fails leaves its field unchanged.
        /// </summary>
        public void ReadGaugesXml()
        {
            string melbetraGaugesPath = configPath + System.IO.Path.DirectorySeparatorChar + "MelbetraGauges" + Definitions.configDirSuffix;
            // Bundled gauges are copied when the target folder is missing or MelbetraGaugesVersion
            // differs from the stored value. The new version is recorded before copying and copy
            // errors are swallowed, so a failed copy is not retried until the next version change.
            if (!Directory.Exists(melbetraGaugesPath) || Definitions.MelbetraGaugesVersion != this.values.melbetraGaugesVersion)
            {
                this.values.melbetraGaugesVersion = Definitions.MelbetraGaugesVersion;
                DirectoryInfo melbetraGaugesDir = Directory.CreateDirectory(melbetraGaugesPath);
                // Source folders are looked up under the current working directory. When a source
                // folder is missing, nothing is copied but the new version number is still
                // recorded.
                DirectoryInfo sourceDir = new DirectoryInfo(Path.Combine(Directory.GetCurrentDirectory(), "MelbetraGauges"));
                if (sourceDir.Exists)
                {
                    try
                    {
                        CopyFilesRecursively(sourceDir, melbetraGaugesDir);
                    }
                    catch
                    {
                    }
                }
            }
            this.saitekConfigPath = configPath + System.IO.Path.DirectorySeparatorChar + "FipGauges" + Definitions.configDirSuffix; ;

            if (!Directory.Exists(saitekConfigPath) || Definitions.SaitekGaugesVersion != this.values.saitekGaugesVersion)
            {
                this.values.saitekGaugesVersion = Definitions.SaitekGaugesVersion;
                DirectoryInfo saitekConfigDir = Directory.CreateDirectory(this.saitekConfigPath);
                DirectoryInfo sourceDir = new DirectoryInfo(Path.Combine(Directory.GetCurrentDirectory(), "DefaultPlugin"));
                if (sourceDir.Exists)
                {

                    try
                    {
                        CopyFilesRecursively(sourceDir, saitekConfigDir);
                        string tmp = null;
                        // One file matching This_is_not*.txt is deleted after the copy. With
                        // several matches, only the last one enumerated is deleted, since tmp
                        // keeps just the last name.
                        foreach (var f in saitekConfigDir.GetFiles("This_is_not*.txt"))
                        {
                            tmp = f.FullName;
                        }
                        if (tmp != null)
                        {
                            File.Delete(tmp);
                        }
                    }
                    catch
                    {
                    }
                }
            }
            // The same folder as documentsPath plus UserGauges, built by hand here. It is created
            // if missing.
            string userGaugesPath = this.userDocumentsPath + System.IO.Path.DirectorySeparatorChar + "TormeLia Files" + System.IO.Path.DirectorySeparatorChar + "UserGauges";
            if (!Directory.Exists(userGaugesPath))
            {
                Directory.CreateDirectory(userGaugesPath);
            }
            // If MelbetraGauges.xml is missing or fails to parse, melbetraGauges keeps its earlier
            // value, which is null on the first load. The saitekGauges load below follows the same
            // rule.
            string logiFlightSimXmlPath = Path.Combine(melbetraGaugesPath, "MelbetraGauges.xml");
            if (File.Exists(logiFlightSimXmlPath))
            {
                XmlSerializer gausSer = new XmlSerializer(typeof(TormeLia.SaitekPanels.XmlConfiguration.LogiFlightSim));
                using (StreamReader reader = new StreamReader(logiFlightSimXmlPath))
                {
                    try
                    {
                        this.melbetraGauges = new GaugesDefinitionFile(melbetraGaugesPath, (TormeLia.SaitekPanels.XmlConfiguration.LogiFlightSim)gausSer.Deserialize(reader));
                    }
                    catch // any error
                    {
                    }

                }
            }
            DirectoryInfo dir = new DirectoryInfo(userGaugesPath);
            if (dir.Exists)
            {
                XmlSerializer gausSer = new XmlSerializer(typeof(TormeLia.SaitekPanels.XmlConfiguration.GaugeDefinition));
                // Reset to null before the scan, so with no *.xml files userGauges stays null even
                // if it held something before. The first file found creates the container, and
                // files that fail to parse as a single GaugeDefinition are skipped.
                this.userGauges = null;
                foreach (FileInfo fi in dir.GetFiles("*.xml"))
                {
                    if (this.userGauges == null)
                    {
                        this.userGauges = new GaugesDefinitionFile(userGaugesPath, new TormeLia.SaitekPanels.XmlConfiguration.LogiFlightSim());
                        this.userGauges.config.GaugeList = new List<FlightSimGauge>();
                    }
                    FlightSimGauge uGauge = new FlightSimGauge();
                    uGauge.RootFolder = "Relative";
                    uGauge.File = fi.Name;
                    uGauge.buttons = new List<FlightSimGaugeButton>();
                    using (StreamReader reader = new StreamReader(fi.FullName))
                    {
                        try
                        {
                            uGauge.gaugeDef = (GaugeDefinition)gausSer.Deserialize(reader);
                            this.userGauges.config.GaugeList.Add(uGauge);
                        }
                        catch // any error
                        {
                        }
                    }
                }
            }
            // A UserGauges.xml that parses replaces the whole collection built from single files
            // above. The loop above also tries this same file as a single gauge.
            string userGaugesXmlPath = Path.Combine(userGaugesPath, "UserGauges.xml");
            if (File.Exists(userGaugesXmlPath))
            {
                XmlSerializer gausSer = new XmlSerializer(typeof(TormeLia.SaitekPanels.XmlConfiguration.LogiFlightSim));
                using (StreamReader reader = new StreamReader(userGaugesXmlPath))
                {
                    try
                    {
                        this.userGauges = new GaugesDefinitionFile(userGaugesPath, (TormeLia.SaitekPanels.XmlConfiguration.LogiFlightSim)gausSer.Deserialize(reader));
                    }
                    catch // any error
                    {
                    }
                }
            }

            string saitekXmlPath = Path.Combine(saitekConfigPath, "LogiFlightSimX.xml");
            if (File.Exists(saitekXmlPath))
            {
                XmlSerializer gausSer = new XmlSerializer(typeof(TormeLia.SaitekPanels.XmlConfiguration.LogiFlightSim));
                using (StreamReader reader = new StreamReader(saitekXmlPath))
                {
                    try
                    {
                        this.saitekGauges = new GaugesDefinitionFile(this.saitekConfigPath, (TormeLia.SaitekPanels.XmlConfiguration.LogiFlightSim)gausSer.Deserialize(reader));
                    }
                    catch // any error
                    {
                    }
                }
            }


        }

        /// <summary>
        /// Depth-first copy: subfolders first, then the files of this level, each overwriting a
        /// target file of the same name. Target files with no source counterpart stay. Exceptions
        /// pass to the caller.
        /// </summary>
        private void CopyFilesRecursively(DirectoryInfo source, DirectoryInfo target)
        {
            foreach (DirectoryInfo dir in source.GetDirectories())
            {
                DirectoryInfo td = new DirectoryInfo(Path.Combine(target.FullName, dir.Name));
                if (!td.Exists)
                {
                    td = target.CreateSubdirectory(dir.Name);
                }
                CopyFilesRecursively(dir, td);
            }

            foreach (FileInfo file in source.GetFiles())
            {
                file.CopyTo(Path.Combine(target.FullName, file.Name), true);
            }
        }

        /// <summary>
        /// Appends one line per call, opening and closing the file each time so every line is on
        /// disk at once. Any error, such as a locked file, is ignored, so logging never throws.
        /// Millisecond is not padded: 7 ms gives ".7", not ".007".
        /// </summary>
        public void logIt(String s)
        {

            try
            {
                if (Definitions.LogToConsole)
                {
                    DateTime now = DateTime.Now;
                    Console.WriteLine(now.ToString() + "." + now.Millisecond.ToString() + " : " + s);
                }
                else
                {
                    using (StreamWriter writer = new StreamWriter(this.logFileName, true))
                    {
                        DateTime now = DateTime.Now;
                        writer.WriteLine(now.ToString() + "." + now.Millisecond.ToString() + " : " + s);
                    }

                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Same line format as logIt, but always written to the startup file and never to the
        /// console. Errors are ignored.
        /// </summary>
        public void StartupLog(String s)
        {
            try
            {
                using (StreamWriter writer = new StreamWriter(this.startupLogFileName, true))
                {
                    DateTime now = DateTime.Now;
                    writer.WriteLine(now.ToString() + "." + now.Millisecond.ToString() + " : " + s);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Pads single-digit values to two digits. Examples: 5 gives "05", 12 gives "12", -3 gives
        /// "-03", -15 gives "-15". Values of three or more digits come back unchanged.
        /// </summary>
        public static String make2Digits(int val)
        {
            String s = val.ToString();
            if (val >= 0)
            {
                if (val < 10)
                {
                    s = "0" + s;
                }
            }
            else if (val > -10)
            {
                s = "-0" + Math.Abs(val).ToString();
            }
            return s;
        }

        /// <summary>
        /// name must be given without ".exe", as GetProcessesByName expects. Any exception is
        /// reported as not running.
        /// </summary>
        public Boolean isProcessRunning(String name)
        {
            try
            {
                if (System.Diagnostics.Process.GetProcessesByName(name).Length > 0)
                {
                    return true;
                }
            }
            catch { }
            return false;
        }

        /// <summary>
        /// Checks membership of the built-in Administrators role for the current Windows identity;
        /// the identity is disposed after the check.
        /// </summary>
        public static bool IsAdministrator()
        {
            using (var identity = WindowsIdentity.GetCurrent())
            {
                WindowsPrincipal principal = new WindowsPrincipal(identity);

                return principal.IsInRole(WindowsBuiltInRole.Administrator);
            }
        }

        /// <summary>
        /// Takes two hex characters per byte, high nibble first. Example: "1A" gives { 26 } and
        /// "00FF" gives { 0, 255 }. An odd length throws before anything is converted.
        /// </summary>
        public static byte[] StringToByteArrayFastest(string hex)
        {
            if (hex.Length % 2 == 1)
                throw new Exception("The binary key cannot have an odd number of digits");

            byte[] arr = new byte[hex.Length >> 1];

            for (int i = 0; i < hex.Length >> 1; ++i)
            {
                arr[i] = (byte)((GetHexVal(hex[i << 1]) << 4) + (GetHexVal(hex[(i << 1) + 1])));
            }

            return arr;
        }


        /// <summary>
        /// Maps one hex digit by its character code. Codes below 58 are '0'..'9' (minus 48), below
        /// 97 'A'..'F' (minus 55), and the rest 'a'..'f' (minus 87). Example: 'F' is 70, and 70 -
        /// 55 = 15; 'b' is 98, and 98 - 87 = 11.
        /// </summary>
        public static int GetHexVal(char hex)
        {
            int val = (int)hex;
            return val - (val < 58 ? 48 : (val < 97 ? 55 : 87));
        }

        /// <summary>
        /// Makes sure dll.xml in SimRoamingConfigPath lists the MelbetraLvarHook module, creating
        /// the file when missing. Returns true when the entry was already there or was added and
        /// saved. Returns false when the folder is missing or any step throws. The file is read
        /// with the system default encoding.
        /// </summary>
        public Boolean AddToDllXml()
        {
            if (SimRoamingConfigPath != null && Directory.Exists(SimRoamingConfigPath))
            {
                try
                {
                    string configFileName = Path.Combine(SimRoamingConfigPath, "dll.xml");
                    ConfigXml config = null;
                    if (File.Exists(configFileName))
                    {
                        var ser = new XmlSerializer(typeof(ConfigXml));
                        using (var reader = new StreamReader(configFileName, System.Text.Encoding.Default))
                        {
                            config = (ConfigXml)ser.Deserialize(reader);
                        }
                    }
                    else
                    {
                        config = new ConfigXml();
                        config.Descr = "Launch";
                        config.Filename = "dll.xml";
                        config.Disabled = "False";
                        config.LaunchManualLoad = "False";
                        config.components = new List<LaunchAddon>();
                    }
                    if (config != null)
                    {
                        // does it already exist?
                        foreach (LaunchAddon addon in config.components)
                        {
                            if (addon.Name.Equals("MelbetraLvarHook"))
                            {
                                return true; // alreadt configured
                            }
                        }
                        LaunchAddon laao = new LaunchAddon();
                        laao.Name = "MelbetraLvarHook";
                        laao.Disabled = "False";
                        laao.ManualLoad = "False";
                        laao.Path = "Modules\\MelbetraLVarHook.dll";
                        laao.DLLStartName = "module_init";
                        laao.DLLStopName = "module_deinit";
                        config.components.Add(laao);
                        var ser = new XmlSerializer(typeof(ConfigXml));
                        // A single empty prefix and namespace keeps XmlSerializer from adding its
                        // default xsi and xsd declarations to the root element.
                        var ns = new XmlSerializerNamespaces();
                        ns.Add("", "");

                        using (var writer = new StreamWriter(configFileName, false))
                        {
                            ser.Serialize(writer, config, ns);
                        }

                        return true;
                    }
                }
                catch (Exception exc)
                {
                }

            }
            return false;
        }

        /// <summary>
        /// True only when exe.xml exists and holds an entry named exactly "TormeLia". Read errors
        /// give false.
        /// </summary>
        public Boolean IsAutostartEnabled()
        {
            Boolean res = false;
            if (SimRoamingConfigPath != null && Directory.Exists(SimRoamingConfigPath))
            {
                try
                {
                    string configFileName = Path.Combine(SimRoamingConfigPath, "exe.xml");
                    ConfigXml config = null;
                    if (File.Exists(configFileName))
                    {
                        var ser = new XmlSerializer(typeof(ConfigXml));
                        using (var reader = new StreamReader(configFileName, System.Text.Encoding.Default))
                        {
                            config = (ConfigXml)ser.Deserialize(reader);
                            // A file whose components list is null counts as not enabled.
                            if (config.components != null)
                            {
                                foreach (LaunchAddon addon in config.components)
                                {
                                    if (addon.Name.Equals("TormeLia"))
                                    {
                                        res = true;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception exc)
                {
                }

            }
            return res;
        }

        /// <summary>
        /// Adds a TormeLia entry to exe.xml, creating the file when it is missing. An existing
        /// entry of that name leaves the file untouched. The stored path points at TormeLia plus
        /// configDirSuffix .exe in the folder of the running assembly. All errors are swallowed, so
        /// a failed write gives no sign.
        /// </summary>
        public void EnableAutostart()
        {
            if (SimRoamingConfigPath != null && Directory.Exists(SimRoamingConfigPath))
            {
                try
                {
                    string configFileName = Path.Combine(SimRoamingConfigPath, "exe.xml");
                    ConfigXml config = null;
                    if (File.Exists(configFileName))
                    {
                        var ser = new XmlSerializer(typeof(ConfigXml));
                        using (var reader = new StreamReader(configFileName, System.Text.Encoding.Default))
                        {
                            config = (ConfigXml)ser.Deserialize(reader);
                        }
                    }
                    else
                    {
                        config = new ConfigXml();
                        config.Descr = "Launch";
                        config.Filename = "exe.xml";
                        config.Disabled = "False";
                        config.LaunchManualLoad = "False";
                        config.components = new List<LaunchAddon>();
                    }
                    if (config != null)
                    {
                        // does it already exist?
                        foreach (LaunchAddon addon in config.components)
                        {
                            if (addon.Name.Equals("TormeLia"))
                            {
                                return; // alreadt configured
                            }
                        }
                        LaunchAddon laao = new LaunchAddon();
                        laao.Name = "TormeLia";
                        laao.Disabled = "False";
                        laao.ManualLoad = "False";
                        laao.Path = System.IO.Path.Combine(Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location), "TormeLia" + Definitions.configDirSuffix + ".exe");
                        laao.CommandLine = "";
                        laao.NewConsole = "False";
                        config.components.Add(laao);
                        var ser = new XmlSerializer(typeof(ConfigXml));
                        var ns = new XmlSerializerNamespaces();
                        ns.Add("", "");

                        using (var writer = new StreamWriter(configFileName, false))
                        {
                            ser.Serialize(writer, config, ns);
                        }
                    }
                }
                catch (Exception exc)
                {
                }

            }
        }

        /// <summary>
        /// Only the first entry named "TormeLia" is removed. The file is rewritten even when no entry
        /// matched. Nothing happens when exe.xml does not exist.
        /// </summary>
        public void DisableAutostart()
        {
            if (SimRoamingConfigPath != null && Directory.Exists(SimRoamingConfigPath))
            {
                try
                {
                    string configFileName = Path.Combine(SimRoamingConfigPath, "exe.xml");
                    ConfigXml config = null;
                    if (File.Exists(configFileName))
                    {
                        var ser = new XmlSerializer(typeof(ConfigXml));
                        using (var reader = new StreamReader(configFileName, System.Text.Encoding.Default))
                        {
                            config = (ConfigXml)ser.Deserialize(reader);
                        }
                    }
                    // The break after Remove stops at the first match, so the foreach never
                    // continues over the list it just changed.
                    if (config != null)
                    {
                        // remove old entries
                        foreach (LaunchAddon addon in config.components)
                        {
                            if (addon.Name.Equals("TormeLia"))
                            {
                                config.components.Remove(addon);
                                break;
                            }
                        }
                        var ser = new XmlSerializer(typeof(ConfigXml));
                        var ns = new XmlSerializerNamespaces();
                        ns.Add("", "");

                        using (var writer = new StreamWriter(configFileName, false))
                        {
                            ser.Serialize(writer, config, ns);
                        }
                    }
                }
                catch (Exception exc)
                {
                }
            }
        }

        /// <summary>
        /// Deletes every *.txt file in configPath last written three or more days ago. That covers
        /// old session logs and the DeviceError file alike. Files that cannot be deleted are
        /// skipped. Example: a log written exactly 72 hours ago has TotalDays 3.0 and is removed.
        /// </summary>
        private void CleanUpLogs()
        {
            System.IO.DirectoryInfo d = new System.IO.DirectoryInfo(this.configPath);
            if (d.Exists)
            {
                foreach (System.IO.FileInfo fi in d.GetFiles("*.txt"))
                {
                    TimeSpan dif = new TimeSpan(DateTime.Now.Ticks - fi.LastWriteTime.Ticks);
                    if (dif.TotalDays >= 3)
                    {
                        try
                        {
                            fi.Delete();
                        }
                        catch
                        {
                        }
                    }
                }
            }
        }



        /// <summary>
        /// Moves global scripts, user scripts and groups from their old place in Parameters into
        /// scriptDB, clearing the old lists so they are not saved twice. Then, for each script,
        /// references by label are rewritten to references by scriptId. That covers every script
        /// text, global auto scripts, and the auto scripts, button events, axis events and override
        /// down-events of all configurations and templates. Sets configChanged.
        /// </summary>
        public void MigrateScripts()
        {
            this.configChanged = true;
            if (this.values.globalScripts != null)
            {
                foreach (AutoScript gs in this.values.globalScripts)
                {
                    this.GlobalScripts.Add(gs);
                }
                this.values.globalScripts.Clear();
            }
            if (this.values.userScripts != null)
            {
                foreach (Script s in this.values.userScripts)
                {
                    this.UserScripts.Add(s);
                }
                this.values.userScripts.Clear();
            }
            if (this.values.userScriptGroups != null)
            {
                foreach (string g in this.values.userScriptGroups)
                {
                    this.UserScriptGroups.Add(g);
                }
                this.values.userScriptGroups.Clear();
            }
            // Example: a script labelled ACT_HEADING_TO_AP with scriptId S1 turns the text piece
            // ":ACT_HEADING_TO_AP" into ":S1" in every script, its own included. Each script is
            // checked against every script text, so the work grows with the square of the script
            // count.
            foreach (Script s in this.UserScripts)
            {
                foreach (Script os in this.UserScripts)
                {
                    os.script = os.script.Replace(":" + s.label, ":" + s.scriptId);
                }
                foreach (AutoScript a in this.GlobalScripts)
                {
                    if (a.scriptId.Equals(s.label))
                    {
                        a.scriptId = s.scriptId;
                    }
                }

                // The null checks let the text and global-script rewrites run even when no
                // configuration database has been loaded.
                if (this.configDb != null && this.configDb.acConfigs != null)
                {
                    foreach (AircraftConfiguration cfg in this.configDb.acConfigs)
                    {
                        if (cfg.autoScripts != null)
                        {
                            foreach (AutoScript a in cfg.autoScripts)
                            {
                                if (a.scriptId.Equals(s.label))
                                {
                                    a.scriptId = s.scriptId;
                                }
                            }
                        }
                        if (cfg.buttons != null)
                        {
                            foreach (GlobalHotkey b in cfg.buttons)
                            {
                                if (b.downEvent != null && b.downEvent.SimulatorEventName.Equals(s.label))
                                {
                                    b.downEvent.SimulatorEventName = s.scriptId;
                                }
                                if (b.upEvent != null && b.upEvent.SimulatorEventName.Equals(s.label))
                                {
                                    b.upEvent.SimulatorEventName = s.scriptId;
                                }
                            }
                        }
                        if (cfg.axis != null)
                        {
                            foreach (var a in cfg.axis)
                            {
                                if (a.assignedAxis != null && a.assignedAxis.SimulatorEventName != null && a.assignedAxis.SimulatorEventName.Equals(s.label))
                                {
                                    a.assignedAxis.SimulatorEventName = s.scriptId;
                                }
                            }
                        }
                        if (cfg.overrideSaitekEvents != null)
                        {
                            foreach (var b in cfg.overrideSaitekEvents)
                            {
                                if (b.downEvent != null && b.downEvent.SimulatorEventName.Equals(s.label))
                                {
                                    b.downEvent.SimulatorEventName = s.scriptId;
                                }
                            }
                        }
                    }
                }

                if (this.configDb != null && this.configDb.templates != null)
                {
                    foreach (AircraftConfiguration cfg in this.configDb.templates)
                    {
                        if (cfg.autoScripts != null)
                        {
                            foreach (AutoScript a in cfg.autoScripts)
                            {
                                if (a.scriptId.Equals(s.label))
                                {
                                    a.scriptId = s.scriptId;
                                }
                            }
                        }
                        if (cfg.buttons != null)
                        {
                            foreach (GlobalHotkey b in cfg.buttons)
                            {
                                if (b.downEvent != null && b.downEvent.SimulatorEventName.Equals(s.label))
                                {
                                    b.downEvent.SimulatorEventName = s.scriptId;
                                }
                                if (b.upEvent != null && b.upEvent.SimulatorEventName.Equals(s.label))
                                {
                                    b.upEvent.SimulatorEventName = s.scriptId;
                                }
                            }
                        }
                        if (cfg.axis != null)
                        {
                            foreach (var a in cfg.axis)
                            {
                                if (a.assignedAxis != null && a.assignedAxis.SimulatorEventName != null && a.assignedAxis.SimulatorEventName.Equals(s.label))
                                {
                                    a.assignedAxis.SimulatorEventName = s.scriptId;
                                }
                            }
                        }
                        if (cfg.overrideSaitekEvents != null)
                        {
                            foreach (var b in cfg.overrideSaitekEvents)
                            {
                                if (b.downEvent != null && b.downEvent.SimulatorEventName.Equals(s.label))
                                {
                                    b.downEvent.SimulatorEventName = s.scriptId;
                                }
                            }
                        }
                    }
                }

            }
        }
    }
}
