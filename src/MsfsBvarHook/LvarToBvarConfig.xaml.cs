/*
 * Lets the user keep named profiles of L-variable to B-variable mappings and turn them into a
 * simulator model-behavior hook. The constructor reads the simulator's package paths from
 * UserCfg.opt, and the Loaded handler uses them to find the hook package in Community and the
 * input Templates.xml in Official. Profiles live in the shared Definitions.Instance database and
 * are edited through the combo box, the list box and the three text fields. Saving writes one
 * Component per profile into MELBETRA_Lvar_To_Bvar.xml, and enabling patches Templates.xml to
 * include that file, keeping an "_orig" backup so that disabling can restore it. A background
 * worker scans the packages for B-variables, which feed the variable picker dialogs.
 */
using TormeLia.SimConnectDefinitions;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows;
using System.Windows.Media;
using System.Xml;
using System.Xml.Serialization;

namespace TormeLia.MsfsBvarHook
{
    /// <summary>
    /// Interaction logic for LvarToBvarConfig.xaml
    /// </summary>
    public partial class LvarToBvarConfig : Window
    {
        /// <summary>
        /// Shared singleton holding the mapping database, the packages path, the configChanged flag
        /// and the log, so every edit here lands in the same global configuration.
        /// </summary>
        private Definitions profile = Definitions.Instance;
        /// <summary>
        /// Both folders are set by ReadSimulatorPaths from the InstalledPackagesPath entry and stay
        /// null when that entry is not found.
        /// </summary>
        private string CommunityFolder;
        private string OfficialFolder;
        /// <summary>
        /// Built in the Loaded handler whether or not the folder exists on disk; CreateBehaviorDef
        /// and BSave_Click rely on it being non-null.
        /// </summary>
        private DirectoryInfo melbetraPackageFolder;
        private FileInfo melbetraTemplateFile;
        /// <summary>
        /// The first Official Templates.xml found under fs-base-aircraft-common; injection, restore
        /// and the enabled check all work on this file.
        /// </summary>
        private FileInfo InputTemplateFile;
        /// <summary>
        /// Mapping loaded into the editor by a double click; bOverwrite_Click removes it before
        /// adding the edited copy.
        /// </summary>
        private LVarBVarMapping oldMap;
        private BVarMappingProfile currentProfile;
        private readonly BackgroundWorker hvarWorker = new BackgroundWorker();
        /// <summary>
        /// Text box that the open picker writes into, chosen by whichever picker button was
        /// pressed.
        /// </summary>
        private System.Windows.Controls.TextBox currentBox;
        /// <summary>
        /// Caret position saved before a picker opens, so that a selected variable is inserted
        /// where the user was typing and not where focus left the caret.
        /// </summary>
        private int tbScriptCaret;
        /// <summary>
        /// Non-modal "please wait" box shown during a scan; the worker's completion handler closes
        /// it.
        /// </summary>
        private TimedMessageBox lvarDefMsg;
        private VariableTree varTree;
        private bool simRunning;

        /// <summary>
        /// ReadSimulatorPaths runs here, before the window is shown, so the folders are ready when
        /// the Loaded handler needs them.
        /// </summary>
        public LvarToBvarConfig(bool simRunning)
        {
            InitializeComponent();
            this.Loaded += LvarToBvarConfig_Loaded;
            ReadSimulatorPaths();
            this.simRunning = simRunning;
            // Scanning runs on the worker so the window stays responsive; the completed handler
            // runs back on the UI thread and can touch controls.
            hvarWorker.DoWork += HvarWorker_DoWork;
            hvarWorker.RunWorkerCompleted += HvarWorker_RunWorkerCompleted;
        }

        private void LvarToBvarConfig_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // The package and its ModelBehaviorDefs folder are only set up when the package
                // already exists in Community. Otherwise melbetraTemplateFile stays null.
                melbetraPackageFolder = new DirectoryInfo(Path.Combine(CommunityFolder, "lorbysi-content-hooks"));

                // DirectoryInfo.Create makes missing parents too, so only the package folder's
                // existence gates this step.
                if (melbetraPackageFolder.Exists)
                {
                    DirectoryInfo modelBehaviorDefsFolder = new DirectoryInfo(Path.Combine(melbetraPackageFolder.FullName, "ModelBehaviorDefs"));
                    if (!modelBehaviorDefsFolder.Exists)
                        modelBehaviorDefsFolder.Create();
                    melbetraTemplateFile = new FileInfo(Path.Combine(modelBehaviorDefsFolder.FullName, "MELBETRA_Lvar_To_Bvar.xml"));
                }
                DirectoryInfo dirOfficial = new DirectoryInfo(OfficialFolder);
                // Looks two levels deep, Official\<any>\fs-base-aircraft-common, and stops at the
                // first folder that holds Templates.xml; an existing folder without the file ends
                // only the inner loop and the search goes on.
                foreach (DirectoryInfo dirOfficial1 in dirOfficial.GetDirectories())
                {
                    foreach (DirectoryInfo dirOfficial2 in dirOfficial1.GetDirectories())
                        if (dirOfficial2.Name.Equals("fs-base-aircraft-common"))
                        {
                            FileInfo templatesFile = new FileInfo(Path.Combine(Path.Combine(Path.Combine(Path.Combine(dirOfficial2.FullName, "ModelBehaviorDefs"), "Asobo"), "Inputs"), "Templates.xml"));
                            if (!templatesFile.Exists)
                                break;
                            InputTemplateFile = templatesFile;
                            break;
                        }
                    if (InputTemplateFile != null)
                        break;
                }

                // Without a Templates.xml there is nothing to inject into, so saving is blocked.
                if (InputTemplateFile == null)
                    this.bSave.IsEnabled = false;

                // A non-empty list means an earlier scan already collected B-variables; the picker
                // handlers refuse to open while bBvarGet is Black, so this recoloring is what
                // unlocks them without a new scan.
                if (MsfsHTMLEvents.Instance.bvars.Count > 0)
                {
                    this.bScan.Background = Brushes.Black;
                    this.bBvarGet.Background = Brushes.DarkBlue;
                    this.bBvarSet.Background = Brushes.DarkBlue;
                }

                PopulateComboBox();
                // CheckHookEnabled reads InputTemplateFile, so it must come after the search
                // above; any exception here is logged and the window closes once the message is
                // confirmed.
                CheckHookEnabled();
            }
            catch (Exception lex)
            {
                profile.logIt("Error in LvarToBvarConfig_Loaded: " + lex.Message);
                profile.logIt(lex.StackTrace);
                if (System.Windows.MessageBox.Show("Error in LvarToBvarConfig_Loaded: " + lex.Message, "AAO", MessageBoxButton.OK) == MessageBoxResult.OK)
                    this.Close();
            }
        }

        /// <summary>
        /// Adds the Include line and the UseTemplate line to Templates.xml when either is missing,
        /// checking each separately so that a half-patched file is completed without duplicating
        /// the part that is already there.
        /// </summary>
        private void InjectInInputTemplate()
        {
            string fileContents = File.ReadAllText(InputTemplateFile.FullName, Encoding.UTF8);
            bool hasInclude = fileContents.Contains("<Include ModelBehaviorFile=\"MELBETRA_Lvar_To_Bvar.xml\" />");
            bool hasTemplate = fileContents.Contains("<UseTemplate Name=\"AAO_Lvar_To_Bvar_Handler\" />");

            if (!hasInclude || !hasTemplate)
            {
                string[] asoboContent = File.ReadAllLines(InputTemplateFile.FullName, Encoding.UTF8);
                List<string> newContent = new List<string>();
                for (int i = 0; i < asoboContent.Length; i++)
                {
                    // The Include goes just before the line opening
                    // ASOBO_Interaction_Base_Template and the UseTemplate just after it, so the
                    // handler template becomes part of the base interaction template; if no line
                    // matches, the file is rewritten unchanged.
                    if (asoboContent[i].Contains(@"<Template Name=""ASOBO_Interaction_Base_Template"">"))
                    {
                        if (!hasInclude)
                        {
                            newContent.Add("\t<Include ModelBehaviorFile=\"MELBETRA_Lvar_To_Bvar.xml\" />");
                            newContent.Add("\t");
                        }
                        newContent.Add(asoboContent[i]);
                        if (!hasTemplate)
                            newContent.Add("\t\t<UseTemplate Name=\"AAO_Lvar_To_Bvar_Handler\" />");
                        continue;
                    }
                    newContent.Add(asoboContent[i]);
                }

                // The backup is taken only once, so it keeps the unpatched file even across
                // repeated injections; bDisable_Click restores from it.
                string origFile = InputTemplateFile.FullName + "_orig";
                if (!File.Exists(origFile))
                    InputTemplateFile.CopyTo(origFile);

                // The whole file is rewritten line by line with WriteLine, so line endings become
                // the platform newline.
                using (StreamWriter sw = new StreamWriter(InputTemplateFile.FullName, false))
                {
                    foreach (string newLine in newContent)
                        sw.WriteLine(newLine);
                }
            }
        }

        /// <summary>
        /// Writes one Component per profile into MELBETRA_Lvar_To_Bvar.xml. Every save rebuilds the
        /// file from all profiles, not just the selected one.
        /// </summary>
        private void CreateBehaviorDef()
        {
            // For one profile the update code has this shape: ActivationLVar if{ [init block]
            // (L:AAO_INPUT_ACTION, Bool) if{ reset flag, mapping scripts } [sync lines] }. The
            // inner block runs only when the input-action flag is set and clears it first; sync
            // lines run on every update while the activation variable is true.
            BvarHookTemplate template = new BvarHookTemplate();
            template.component = new List<Component>();

            foreach (var c in profile.bvarMappingsDB.mappingProfiles)
            {
                Component component = new Component();
                component.id = c.ComponentId;
                component.useTemplate = new List<UseTemplate>();

                string Init_code = "";
                // Opens the inner if{ that the first closing brace appended further down ends; the
                // flag is set back to 0 so the mapping scripts run once per raised action.
                string Script_code = "                   (L:AAO_INPUT_ACTION, Bool) if{ 0 (>L:AAO_INPUT_ACTION, Bool) \r\n ";
                string Sync_code = "";

                foreach (LVarBVarMapping lvarmap in c.mappings)
                {
                    // A mapping with both flags set contributes the same ToInit line to both
                    // blocks; the two check boxes in the UI keep the flags exclusive for new
                    // entries.
                    if (lvarmap.initializeVar)
                        Init_code += "                   " + lvarmap.ToInit() + "\r\n";
                    Script_code += "                    " + lvarmap.ToScript() + "\r\n";
                    if (lvarmap.synchronizeVar)
                        Sync_code += "                   " + lvarmap.ToInit() + "\r\n";
                }

                UseTemplate usetemplate = new UseTemplate();
                usetemplate.frequency = 5;
                // This if{ is closed by the second closing brace appended below, after the sync
                // lines.
                usetemplate.updateCode = c.ActivationLVar + " if{\r\n ";

                if (Init_code.Length > 0)
                {
                    // Wraps the init lines in a one-shot guard that sets the initialization
                    // variable to 1. Substring(1) drops the leading "(", so an InitializationLVar
                    // of "(L:INIT)" yields "(L:INIT) ! if{ 1 (>L:INIT) ..." and the block does not
                    // run again while that variable stays non-zero.
                    Init_code = "                    " + c.InitializationLVar + " ! if{ 1 (>" + c.InitializationLVar.Substring(1) + " \r\n " + Init_code + "                   }  \r\n";
                    usetemplate.updateCode += Init_code;
                }

                usetemplate.updateCode += Script_code;
                usetemplate.updateCode += "                    }\r\n";
                if (Sync_code.Length > 0)
                    usetemplate.updateCode += Sync_code;
                usetemplate.updateCode += "                    }\r\n";
                component.useTemplate.Add(usetemplate);
                template.component.Add(component);
            }

            XmlWriterSettings xMLWriterSettings = new XmlWriterSettings() { Indent = true, OmitXmlDeclaration = true };
            // The empty namespace entry keeps the serializer from adding xsi and xsd declarations,
            // and together with OmitXmlDeclaration the output is a bare element tree.
            XmlSerializerNamespaces xmlnamespace = new XmlSerializerNamespaces(new XmlQualifiedName[] { XmlQualifiedName.Empty });
            XmlSerializer xmlserializer = new XmlSerializer(typeof(BvarHookTemplate));
            // Covers the case where the package folder did not exist at load time; the folder and
            // file path are created now so the first save can still write the file.
            if (melbetraTemplateFile == null)
            {
                DirectoryInfo modelBehaviorDefsFolder = new DirectoryInfo(Path.Combine(melbetraPackageFolder.FullName, "ModelBehaviorDefs"));
                if (!modelBehaviorDefsFolder.Exists)
                    modelBehaviorDefsFolder.Create();
                melbetraTemplateFile = new FileInfo(Path.Combine(modelBehaviorDefsFolder.FullName, "MELBETRA_Lvar_To_Bvar.xml"));
            }
            using (StreamWriter sw = new StreamWriter(melbetraTemplateFile.FullName, false))
            using (XmlWriter writer = XmlWriter.Create(sw, xMLWriterSettings))
            {
                xmlserializer.Serialize(writer, template, xmlnamespace);
            }
        }

        /// <summary>
        /// Finds UserCfg.opt first under roaming AppData and then under any
        /// LocalAppData\Packages\Microsoft.FlightSimulator_* \LocalCache folder; a match in the
        /// second place overrides the first. The InstalledPackagesPath line then gives the packages
        /// root, the Community and Official folders, and profile.MsfsPackagesPath.
        /// </summary>
        private void ReadSimulatorPaths()
        {
            try
            {
                string simCFGDir = null;
                string path = null;
                string simPackages;
                string stuffline;
                string path2;

                simPackages = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                if (Directory.Exists(simPackages))
                {
                    simPackages = Path.Combine(simPackages, "Microsoft Flight Simulator");
                    if (Directory.Exists(simPackages))
                    {
                        // path is set even when the file is absent, but simCFGDir stays null in
                        // that case, and the read further down needs both.
                        path = Path.Combine(simPackages, "UserCfg.opt");
                        if (System.IO.File.Exists(path))
                        {
                            path = path ?? "";
                            simCFGDir = simPackages;
                        }
                    }
                }
                DirectoryInfo simPackagesPath = new DirectoryInfo(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Packages"));

                if (simPackagesPath.Exists)
                {
                    DirectoryInfo[] dirInfo = simPackagesPath.GetDirectories("Microsoft.FlightSimulator_*");
                    foreach (DirectoryInfo dir in dirInfo)
                    {
                        string ExeXmlPath = Path.Combine(dir.FullName, "LocalCache");
                        path2 = Path.Combine(ExeXmlPath, "UserCfg.opt");
                        if (File.Exists(path2))
                        {
                            path = path2 ?? "";
                            simCFGDir = ExeXmlPath;
                            break;
                        }
                    }
                }

                if ((simCFGDir != null) && (path != null))
                {
                    using (StreamReader sr = new StreamReader(path))
                    {
                        while ((stuffline = sr.ReadLine()) != null)
                        {
                            if (stuffline.Trim().StartsWith("InstalledPackagesPath "))
                            {
                                // All quotes are removed and the rest trimmed; a line such as
                                // InstalledPackagesPath "X:\Pkgs" gives X:\Pkgs, so Community
                                // becomes X:\Pkgs\Community and Official becomes X:\Pkgs\Official.
                                string value = stuffline.Substring("InstalledPackagesPath ".Length).Replace(@"""", "");
                                if (value.Length > 0)
                                {
                                    string localPackagesFolder = value.Trim();
                                    profile.MsfsPackagesPath = localPackagesFolder;
                                    CommunityFolder = Path.Combine(localPackagesFolder, "Community");
                                    OfficialFolder = Path.Combine(localPackagesFolder, "Official");
                                    break;
                                }
                            }
                        }
                    }
                }
                // A missing folder asks to close the window; the Loaded handler would otherwise
                // fail when it combines a null path.
                if ((CommunityFolder == null) && (System.Windows.MessageBox.Show("Unable to find the Community folder!", "AAO", MessageBoxButton.OK) == MessageBoxResult.OK))
                    this.Close();
                if ((OfficialFolder == null) && (System.Windows.MessageBox.Show("Unable to find the Official folder!", "AAO", MessageBoxButton.OK) == MessageBoxResult.OK))
                    this.Close();
            }
            catch (Exception ex)
            {
                profile.logIt("Error when reading simulator paths: " + ex.Message);
                profile.logIt(ex.StackTrace);
                if (System.Windows.MessageBox.Show("Error when reading simulator paths: " + ex.Message, "AAO", MessageBoxButton.OK) == MessageBoxResult.OK)
                    this.Close();
            }
        }

        private void BCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// If the hook is not yet present in Templates.xml, it is injected first so that the file
        /// written next is actually included by the simulator.
        /// </summary>
        private void BSave_Click(object sender, RoutedEventArgs e)
        {
            if (bEnable.IsEnabled)
            {
                InjectInInputTemplate();
                CheckHookEnabled();
            }
            CreateBehaviorDef();
            // The JSON files are generated into the same package folder that holds the behavior
            // definition.
            CreateJson jsonConfigs = new CreateJson();
            jsonConfigs.CreateFiles(melbetraPackageFolder.FullName);
            // Restarting is only advised when the window was opened while the simulator was
            // running, because the simulator loads these files at startup.
            System.Windows.MessageBox.Show("BVar hook enabled\nProfiles activated." + (simRunning ? "\n\nMake sure to restart the simulator!" : ""), "AAO", MessageBoxButton.OK);
        }

        /// <summary>
        /// Rebuilds the profile list from the database, sorting the shared list in place so its
        /// order also changes for everyone using it. The new-profile name and the mapping list are
        /// cleared because no profile is selected after this.
        /// </summary>
        private void PopulateComboBox()
        {
            cmbProfiles.Items.Clear();
            profile.bvarMappingsDB.mappingProfiles.Sort();
            foreach (BVarMappingProfile bvarmap in profile.bvarMappingsDB.mappingProfiles)
            {
                cmbProfiles.Items.Add(bvarmap);
            }

            tbNewProfile.Text = "";
            lbMappings.Items.Clear();
        }

        /// <summary>
        /// Shows the selected profile's mappings in their stored order, or nothing when no profile
        /// is selected.
        /// </summary>
        private void PopulateListBox()
        {
            lbMappings.Items.Clear();
            if (currentProfile != null)
                foreach (LVarBVarMapping m in currentProfile.mappings)
                    lbMappings.Items.Add(m);
        }

        /// <summary>
        /// Removes the selected mapping from the profile; any error is swallowed and the list stays
        /// as it was.
        /// </summary>
        private void bDelete_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if ((currentProfile != null) && (lbMappings.SelectedItem != null))
                {
                    currentProfile.mappings.Remove((LVarBVarMapping)lbMappings.SelectedItem);
                    PopulateListBox();
                }
            }
            catch { }
        }

        /// <summary>
        /// All three variable fields must be non-empty. An entry that LVarBVarMapping.Equals finds
        /// equal to an existing one is not added, but the fields are cleared and configChanged is
        /// set either way.
        /// </summary>
        private void bAddNewMap_Click(object sender, RoutedEventArgs e)
        {
            if ((currentProfile != null) && (this.tbLVar.Text != null) && (this.tbLVar.Text.Length > 0)
                && (this.tbBVarGet.Text != null) && (this.tbBVarGet.Text.Length > 0)
                && (this.tbBVarSet.Text != null) && (this.tbBVarSet.Text.Length > 0))
            {
                LVarBVarMapping newMap = new LVarBVarMapping();
                newMap.LVarGetVariable = this.tbLVar.Text;
                newMap.BVarGetVariable = this.tbBVarGet.Text;
                newMap.BVarSetVariable = this.tbBVarSet.Text;
                newMap.initializeVar = this.cbInitLvar.IsChecked.Value;
                newMap.synchronizeVar = this.cbSyncLvar.IsChecked.Value;

                bool duplicate = false;
                foreach (LVarBVarMapping m in currentProfile.mappings)
                    if (m.Equals(newMap))
                    {
                        duplicate = true;
                        break;
                    }
                if (!duplicate)
                    currentProfile.mappings.Add(newMap);

                this.tbLVar.Text = "";
                this.tbBVarGet.Text = "";
                this.tbBVarSet.Text = "";
                this.cbInitLvar.IsChecked = false;
                profile.configChanged = true;

                PopulateListBox();
            }
        }

        /// <summary>
        /// Edits the mapping picked by a double click. The old entry is removed before the
        /// duplicate check so that unchanged values are not rejected as a duplicate of themselves;
        /// if the new values equal another mapping, the old one is still removed and nothing is
        /// added.
        /// </summary>
        private void bOverwrite_Click(object sender, RoutedEventArgs e)
        {
            if ((currentProfile != null) && (oldMap != null) && (this.tbLVar.Text != null) && (this.tbLVar.Text.Length > 0)
                && (this.tbBVarGet.Text != null) && (this.tbBVarGet.Text.Length > 0)
                && (this.tbBVarSet.Text != null) && (this.tbBVarSet.Text.Length > 0))
            {
                currentProfile.mappings.Remove(oldMap);
                oldMap = null;

                LVarBVarMapping newMap = new LVarBVarMapping();
                newMap.LVarGetVariable = this.tbLVar.Text;
                newMap.BVarGetVariable = this.tbBVarGet.Text;
                newMap.BVarSetVariable = this.tbBVarSet.Text;
                newMap.initializeVar = this.cbInitLvar.IsChecked.Value;
                newMap.synchronizeVar = this.cbSyncLvar.IsChecked.Value;

                bool duplicate = false;
                foreach (LVarBVarMapping m in currentProfile.mappings)
                    if (m.Equals(newMap))
                    {
                        duplicate = true;
                        break;
                    }
                if (!duplicate)
                    currentProfile.mappings.Add(newMap);

                this.tbLVar.Text = "";
                this.tbBVarGet.Text = "";
                this.tbBVarSet.Text = "";
                this.cbInitLvar.IsChecked = false;
                profile.configChanged = true;

                PopulateListBox();
            }
        }

        /// <summary>
        /// Loads the clicked mapping into the editor and remembers it as oldMap, which is what lets
        /// Overwrite replace it.
        /// </summary>
        private void lbMappings_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (lbMappings.SelectedItem != null)
            {
                oldMap = (LVarBVarMapping)lbMappings.SelectedItem;
                this.tbLVar.Text = oldMap.LVarGetVariable;
                this.tbBVarGet.Text = oldMap.BVarGetVariable;
                this.tbBVarSet.Text = oldMap.BVarSetVariable;
                this.cbInitLvar.IsChecked = oldMap.initializeVar;
                this.cbSyncLvar.IsChecked = oldMap.synchronizeVar;
            }
        }

        /// <summary>
        /// Clearing oldMap stops a later Overwrite from replacing the mapping that was loaded
        /// before.
        /// </summary>
        private void bClear_Click(object sender, RoutedEventArgs e)
        {
            oldMap = null;
            this.tbLVar.Text = "";
            this.tbBVarGet.Text = "";
            this.tbBVarSet.Text = "";
            this.cbInitLvar.IsChecked = false;
            this.cbSyncLvar.IsChecked = false;
        }

        private void bAddNew_Click(object sender, RoutedEventArgs e)
        {
            if ((tbNewProfile.Text != null) && (tbNewProfile.Text.Length > 0))
            {
                // The new Guid is the identity that bImport_Click matches on, so an imported copy
                // replaces this profile instead of adding a second one.
                BVarMappingProfile newProfile = new BVarMappingProfile();
                newProfile.guid = Guid.NewGuid();
                newProfile.name = tbNewProfile.Text;
                newProfile.mappings = new List<LVarBVarMapping>();

                profile.bvarMappingsDB.mappingProfiles.Add(newProfile);
                profile.configChanged = true;
                PopulateComboBox();
            }
        }

        /// <summary>
        /// The null check matters because clearing the combo box items in PopulateComboBox changes
        /// the selection to nothing.
        /// </summary>
        private void cmbProfiles_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            if (cmbProfiles.SelectedItem != null)
            {
                currentProfile = (BVarMappingProfile)cmbProfiles.SelectedItem;
                tbNewProfile.Text = currentProfile.name;
                PopulateListBox();
            }
        }

        /// <summary>
        /// Deletes the whole profile with all of its mappings from the shared database; the next
        /// save no longer writes a Component for it.
        /// </summary>
        private void bDeleteProfile_Click(object sender, RoutedEventArgs e)
        {
            if (currentProfile != null)
            {
                profile.bvarMappingsDB.mappingProfiles.Remove(currentProfile);
                profile.configChanged = true;
                PopulateComboBox();
            }
        }

        /// <summary>
        /// The combo box is refilled so the new name shows; the selection is dropped, so the
        /// profile has to be picked again before further edits.
        /// </summary>
        private void bRenameProfile_Click(object sender, RoutedEventArgs e)
        {
            if ((currentProfile != null) && (tbNewProfile.Text != null) && (tbNewProfile.Text.Length > 0))
            {
                currentProfile.name = tbNewProfile.Text;
                currentProfile = null;
                profile.configChanged = true;
                PopulateComboBox();
            }
        }

        /// <summary>
        /// Writes only the selected profile, including its Guid, as XML, in the same form
        /// bImport_Click reads back.
        /// </summary>
        private void bExport_Click(object sender, RoutedEventArgs e)
        {
            if (currentProfile != null)
            {
                SaveFileDialog ExportXmlDialog = new SaveFileDialog();
                ExportXmlDialog.FileName = "BvarMappingExport.xml";
                ExportXmlDialog.DefaultExt = ".xml";
                ExportXmlDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                ExportXmlDialog.Filter = "AAO BvarMappings (.xml)|*.xml";
                bool? DialogResult = ExportXmlDialog.ShowDialog();

                if (DialogResult == true)
                {
                    XmlSerializer serializer = new XmlSerializer(typeof(BVarMappingProfile));
                    using (StreamWriter sw = new StreamWriter(ExportXmlDialog.FileName))
                    {
                        serializer.Serialize(sw, currentProfile);
                    }
                    TimedMessageBox tmb = new TimedMessageBox("Export finished", 3);
                    tmb.Owner = this;
                    tmb.ShowDialog();
                }
            }
        }

        /// <summary>
        /// Reads one exported profile and adds it to the database, replacing any profile with the
        /// same Guid.
        /// </summary>
        private void bImport_Click(object sender, RoutedEventArgs e)
        {
            OpenFileDialog OpenXmlDialog = new OpenFileDialog();
            OpenXmlDialog.FileName = "*.xml";
            OpenXmlDialog.DefaultExt = ".xml";
            OpenXmlDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            OpenXmlDialog.Filter = "AAO BvarMappings (.xml)|*.xml";
            bool? DialogResult = OpenXmlDialog.ShowDialog();

            if (DialogResult == true)
            {
                try
                {
                    XmlSerializer deserializer = new XmlSerializer(typeof(BVarMappingProfile));
                    BVarMappingProfile newProfile = null;

                    using (StreamReader sw = new StreamReader(OpenXmlDialog.FileName))
                    {
                        // A file that does not deserialize leaves newProfile null, so it is
                        // ignored with no message; the outer catch reports only errors such as
                        // opening the file.
                        try
                        {
                            newProfile = (BVarMappingProfile)deserializer.Deserialize(sw);
                        }
                        catch { }
                    }
                    // A profile without a name or mapping list is rejected, since later code
                    // enumerates mappings and shows the name.
                    if ((newProfile != null) && (newProfile.name != null) && (newProfile.mappings != null))
                    {
                        foreach (BVarMappingProfile bvarmap in profile.bvarMappingsDB.mappingProfiles)
                        {
                            if (bvarmap.guid.Equals(newProfile.guid))
                            {
                                profile.bvarMappingsDB.mappingProfiles.Remove(bvarmap);
                                // The break is needed because removing from the list during
                                // foreach would make the enumerator throw on its next step.
                                break;
                            }
                        }
                        profile.bvarMappingsDB.mappingProfiles.Add(newProfile);

                        TimedMessageBox tmb = new TimedMessageBox("Import complete.", 3);
                        tmb.Owner = this;
                        tmb.ShowDialog();

                        profile.configChanged = true;
                        PopulateComboBox();
                    }
                }
                catch (Exception err1)
                {
                    TimedMessageBox tmb = new TimedMessageBox("Import failed: " + err1.Message, 3);
                    tmb.Owner = this;
                    tmb.ShowDialog();
                }
            }
        }

        /// <summary>
        /// Patches Templates.xml and then refreshes the enable and disable buttons once the message
        /// is confirmed.
        /// </summary>
        private void bEnable_Click(object sender, RoutedEventArgs e)
        {
            InjectInInputTemplate();
            if (System.Windows.MessageBox.Show("BVar hook enabled", "AAO", MessageBoxButton.OK) == MessageBoxResult.OK)
            {
                CheckHookEnabled();
                return;
            }
        }

        /// <summary>
        /// Undoes the injection by replacing the patched Templates.xml with its "_orig" backup;
        /// without a backup nothing changes. After the move the backup no longer exists, so the
        /// next injection takes a fresh one.
        /// </summary>
        private void bDisable_Click(object sender, RoutedEventArgs e)
        {
            string inputTemplateOriginal = InputTemplateFile.FullName + "_orig";
            if (File.Exists(inputTemplateOriginal))
            {
                InputTemplateFile.Delete();
                File.Move(inputTemplateOriginal, InputTemplateFile.FullName);
                if (System.Windows.MessageBox.Show("BVar hook disabled", "AAO", MessageBoxButton.OK) == MessageBoxResult.OK)
                {
                    CheckHookEnabled();
                    return;
                }
            }
        }

        /// <summary>
        /// The hook counts as enabled only when both lines are present. Otherwise any leftover
        /// backup is deleted, so the next injection backs up the file as it is now and a later
        /// restore cannot bring back an older state.
        /// </summary>
        private void CheckHookEnabled()
        {
            string fileContents = File.ReadAllText(InputTemplateFile.FullName, Encoding.UTF8);
            bool hasInclude = fileContents.Contains("<Include ModelBehaviorFile=\"MELBETRA_Lvar_To_Bvar.xml\" />");
            bool hasTemplate = fileContents.Contains("<UseTemplate Name=\"AAO_Lvar_To_Bvar_Handler\" />");
            if (hasInclude & hasTemplate)
            {
                bEnable.IsEnabled = false;
                bDisable.IsEnabled = true;
            }
            else
            {
                bEnable.IsEnabled = true;
                bDisable.IsEnabled = false;
                string inputTemplateOriginal = InputTemplateFile.FullName + "_orig";
                if (File.Exists(inputTemplateOriginal))
                {
                    try
                    {
                        File.Delete(inputTemplateOriginal);
                    }
                    catch { }
                }
            }
        }

        /// <summary>
        /// Puts the caret after the text and returns focus to the box the picker was writing into.
        /// </summary>
        private void VarTree_Closed(object sender, EventArgs e)
        {
            currentBox.CaretIndex = currentBox.Text.Length;
            currentBox.Focus();

            varTree = null;
        }

        /// <summary>
        /// Tag entries replace a placeholder. For an eventId of "Tag A {B}", the text "#A#" in the
        /// box becomes "B", with the first and last characters of the third word stripped. Any
        /// other entry is wrapped in parentheses where needed, so "B:FOO" is inserted as "(B:FOO)"
        /// at the saved caret.
        /// </summary>
        private void VarTree_OnItemSelected(EventTreeSelection _args)
        {
            if (_args.eventId.StartsWith("Tag"))
            {
                string[] tag = _args.eventId.Split(' ');
                string oldText = "#" + tag[1] + "#";
                string newText = tag[2].Substring(1, tag[2].Length - 2);
                currentBox.Text = currentBox.Text.Replace(oldText, newText);
            }
            else
            {
                string stuff = _args.eventId.Trim();
                if (!stuff.StartsWith("("))
                    stuff = "(" + stuff;
                if (!stuff.EndsWith(")"))
                    stuff += ")";
                this.currentBox.Text = this.currentBox.Text.Insert(tbScriptCaret, stuff);
            }
        }

        /// <summary>
        /// Saves the caret of the current target box rather than of the sender, so a picker opened
        /// later still inserts at that spot.
        /// </summary>
        private void tbLVar_LostFocus(object sender, RoutedEventArgs e)
        {
            if (currentBox != null)
                tbScriptCaret = currentBox.CaretIndex;
        }

        /// <summary>
        /// BackgroundWorker throws if started again while busy, so a second click during a scan is
        /// ignored.
        /// </summary>
        private void bScan_Click(object sender, RoutedEventArgs e)
        {
            if (hvarWorker.IsBusy)
            {
                return;
            }
            lvarDefMsg = new TimedMessageBox("Collecting BVARs, please wait", 0);
            lvarDefMsg.Owner = this;
            // Show and not ShowDialog, so the call returns and the worker can be started; the
            // completed handler closes this box.
            lvarDefMsg.Show();
            hvarWorker.RunWorkerAsync();
        }

        private void HvarWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Reading e.Result rethrows the error when DoWork threw, so the error is tested first.
            if (e.Error == null && e.Result != null)
            {
                // Each scanned string is sorted into one of three lists: B-variable reads and
                // writes, "Tag" entries as HTML events, and the rest as sim variables. Each list
                // only gains strings it does not yet contain.
                foreach (string s in (List<string>)e.Result)
                {
                    if (s.StartsWith("(B:") || s.StartsWith("(>B:"))
                    {
                        if (!MsfsHTMLEvents.Instance.bvars.Contains(s))
                            MsfsHTMLEvents.Instance.bvars.Add(s);
                    }
                    else if (s.StartsWith("Tag"))
                    {
                        if (!MsfsHTMLEvents.Instance.htmlEvents.Contains(s))
                            MsfsHTMLEvents.Instance.htmlEvents.Add(s);
                    }
                    else if (!s.Contains("#") && !s.Contains("\\"))
                    {
                        // Takes the name between the first colon and the next colon, comma or
                        // closing parenthesis. For "(L:FOO, Number)", start is 2 and no second
                        // colon exists, so end is the comma at 6 and the name is "FOO".
                        int start = s.IndexOf(":");
                        int end = s.IndexOf(":", start + 1);
                        if (end < 0)
                            end = s.IndexOf(",");
                        if (end < 0)
                            end = s.IndexOf(")");

                        string value = s.Substring(start + 1, end - start - 1);

                        // Only names the simulator's own variable list does not know are kept, so
                        // standard variables are not offered twice.
                        if (!FlightSimVariableList.Instance.IsSimVariable(value) && !MsfsHTMLEvents.Instance.simVars.Contains(s))
                        {
                            MsfsHTMLEvents.Instance.simVars.Add(s);
                        }
                    }
                }
                // Sorting keeps the picker's B-variable list in a stable alphabetical order after
                // new entries are appended.
                MsfsHTMLEvents.Instance.bvars.Sort();

                // lvarDefMsg is closed here and on an error, so it has to be open whenever the
                // worker finishes.
                lvarDefMsg.Close();
            }

            // On a failed scan the wait box is closed and the buttons keep their colors, so the
            // pickers stay locked unless an earlier scan unlocked them.
            if (e.Error != null)
            {
                lvarDefMsg.Close();
                TimedMessageBox errorBox = new TimedMessageBox("Error: " + e.Error.Message, 3);
                errorBox.Owner = this;
                errorBox.Show();
                return;
            }

            // Recoloring unlocks the picker buttons, whose handlers refuse while bBvarGet is
            // Black.
            bScan.Background = Brushes.Black;
            bBvarGet.Background = Brushes.DarkBlue;
            bBvarSet.Background = Brushes.DarkBlue;

            TimedMessageBox doneBox = new TimedMessageBox("BVars collected!", 3);
            doneBox.Owner = this;
            doneBox.Show();
        }

        /// <summary>
        /// Runs on a worker thread and touches no controls; the string list it returns goes to the
        /// completed handler through e.Result, and an exception reaches it through e.Error.
        /// </summary>
        private void HvarWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            MsfsBVarFinder hfinder = new MsfsBVarFinder();
            // Uses the packages root found by ReadSimulatorPaths.
            e.Result = hfinder.ScanForVars(profile.MsfsPackagesPath);
        }

        /// <summary>
        /// Gated on bBvarGet's color, like the Get picker, so both pickers unlock together after a
        /// scan.
        /// </summary>
        private void bBvarSet_Click(object sender, RoutedEventArgs e)
        {
            if (bBvarGet.Background == Brushes.Black)
            {
                return;
            }
            if (varTree != null)
                varTree.Close();

            // The target box and caret must be set before the dialog opens, because selections
            // arrive through VarTree_OnItemSelected while it is shown.
            currentBox = this.tbBVarSet;
            tbScriptCaret = currentBox.CaretIndex;
            // Differs from the Get picker's tree only in the last two constructor arguments.
            VariableTree newTree = new VariableTree(false, false, true, false, false, false, true);
            newTree.OnItemSelected += new VariableTree.ItemSelected(VarTree_OnItemSelected);
            newTree.Closed += VarTree_Closed;
            // ShowDialog blocks until the tree closes; selections are applied meanwhile through
            // the event, and VarTree_Closed restores focus afterwards.
            newTree.ShowDialog();
        }

        private void bBvarGet_Click(object sender, RoutedEventArgs e)
        {
            if (bBvarGet.Background == Brushes.Black)
            {
                return;
            }
            if (varTree != null)
                varTree.Close();

            currentBox = tbBVarGet;
            tbScriptCaret = currentBox.CaretIndex;
            // Same flow as the Set picker but writing into the Get field.
            VariableTree newTree = new VariableTree(false, false, true, false, false, true, false);
            newTree.OnItemSelected += new VariableTree.ItemSelected(VarTree_OnItemSelected);
            newTree.Closed += VarTree_Closed;
            newTree.ShowDialog();
        }

        /// <summary>
        /// Initialize and synchronize exclude each other: checking one clears the other, and both
        /// may be left unchecked.
        /// </summary>
        private void cbInitLvar_Click(object sender, RoutedEventArgs e)
        {
            if (this.cbInitLvar.IsChecked.Value)
                this.cbSyncLvar.IsChecked = false;
        }

        /// <summary>
        /// Mirror of the initialize box, so a new mapping never gets both flags from the editor.
        /// </summary>
        private void cbSyncLvar_Click(object sender, RoutedEventArgs e)
        {
            if (this.cbSyncLvar.IsChecked.Value)
                this.cbInitLvar.IsChecked = false;
        }
    }
}
