/*
 * Handles the main window's commands for gauge display windows, scripts, templates, editing
 * assignments, the web API server and the layout of the button panel. The hardware, desktop and
 * web gauge handlers each run on their own thread. They are stopped by enqueuing true on their
 * _stop queues, and Closed handlers clear the desktop and web fields so that the next enable
 * creates a new thread. The offline state reaches the desktop and web gauge threads through
 * concurrent queues that are drained when each thread starts. Dialogs that edit scripts or
 * assignments pause or reinitialise script and joystick processing when they close.
 */
#pragma warning disable 1998

using Imp.PortMidiDotNet;
using TormeLia.MidiToSim;
using TormeLia.SaitekPanels;
using TormeLia.Scripting;
using TormeLia.Scripting.Transport;
using TormeLia.SimConnectDefinitions;
using TormeLia.Templates;
using TormeLia.VirtualGauges;
using TormeLia.WebAPI;
using Microsoft.FlightSimulator.SimConnect;
using Microsoft.Win32;
using SharpDX.DirectInput;
using SharpDX.XInput;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Input;
using System.Windows.Media;
using System.Runtime.ExceptionServices;
using Application = System.Windows.Application;
using Form = System.Windows.Forms.Form;
using MessageBox = System.Windows.MessageBox;
using MouseEventArgs = System.Windows.Input.MouseEventArgs;
using Rectangle = System.Drawing.Rectangle;

namespace TormeLia
{
    public partial class MainWindow
    {
        /// <summary>
        /// Copies the menu check into profile.EnableSaitekFips. On enable, the setup and restore
        /// buttons are disabled and any running handler is told to stop. A handler thread is
        /// started only when FIP hardware is present and a simulator connection exists. On disable,
        /// the handler is stopped and both buttons are enabled again.
        /// </summary>
        private void BEnableSaitekFips_Click(object sender, RoutedEventArgs e)
        {
            profile.EnableSaitekFips = bEnableSaitekFips.IsChecked;
            if (profile.EnableSaitekFips)
            {
                bRestoreFipGauges.IsEnabled = false;
                bSaitekFipSetup.IsEnabled = false;

                if (fipHandler != null)
                {
                    // Stopping is cooperative: the handler reads true from its own _stop queue.
                    // The field is cleared at once, so a later call does not signal the same
                    // handler again.
                    fipHandler._stop.Enqueue(true);
                    fipHandler = null;
                }

                if (fipsPresent)
                {
                    if (Sim != null)
                    {
                        // _signal is set before the thread check, so it is set even when a thread
                        // already exists.
                        _signal.Set();
                        // While fipHandlerThread still holds a thread, no second thread is
                        // created.
                        if (fipHandlerThread == null)
                        {
                            fipHandlerThread = new Thread(ThreadProcFips);
                            fipHandlerThread.Start();
                        }
                    }
                }
            }
            else
            {
                if (fipHandler != null)
                {
                    fipHandler._stop.Enqueue(true);
                    fipHandler = null;
                }

                bRestoreFipGauges.IsEnabled = true;
                bSaitekFipSetup.IsEnabled = true;
            }
        }

        /// <summary>
        /// Signals the panel handler only when panels were detected and a handler exists. The two
        /// panel buttons are enabled again in every case.
        /// </summary>
        private void StopSaitekPanels()
        {
            if (panelsPresent && panelHandler != null)
            {
                panelHandler._stop.Enqueue(true);
                panelHandler = null;
            }

            bSaitekHardware.IsEnabled = true;
            bElectricalSaitek.IsEnabled = true;
        }

        /// <summary>
        /// The hardware handler is stopped only when FIPs were detected. The desktop and web
        /// handlers are signalled but their fields are left alone, because their Closed handlers
        /// clear them once the windows close.
        /// </summary>
        private void StopSaitekFips()
        {
            if (fipsPresent)
            {
                if (fipHandler != null)
                {
                    fipHandler._stop.Enqueue(true);
                    fipHandler = null;
                }
            }

            bRestoreFipGauges.IsEnabled = true;
            bSaitekFipSetup.IsEnabled = true;
            if (desktopFipHandler != null)
                desktopFipHandler._stop.Enqueue(true);
            if (webFipHandler != null)
                webFipHandler._stop.Enqueue(true);
        }

        private void BSaitekFipSetup_Click(object sender, RoutedEventArgs e)
        {
            SaitekFipManagement sf = new SaitekFipManagement();
            sf.Owner = this;
            sf.ShowDialog();
        }

        private void BRestoreFipGauges_Click(object sender, RoutedEventArgs e)
        {
            // The path is built as LocalApplicationData, then MELBETRA_SI, then TormeLia, then
            // FipGauges with configDirSuffix appended. The suffix keeps separate configurations
            // apart.
            string fipPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + Path.DirectorySeparatorChar.ToString() + "MELBETRA_SI" + Path.DirectorySeparatorChar.ToString() + "TormeLia" +
                Path.DirectorySeparatorChar.ToString() + "FipGauges" + Definitions.configDirSuffix;
            // Deletes the whole folder, subfolders included. Any failure, such as a file in use or
            // missing rights, is swallowed, so nothing is reported to the user.
            if (Directory.Exists(fipPath))
            {
                try
                {
                    Directory.Delete(fipPath, true);
                }
                catch
                {
                }
            }
        }

        private void BDesktopFips_Click(object sender, RoutedEventArgs e)
        {
            // Same pattern as BWebFips_Click. The offline flag is passed to the thread through
            // _offlineModeOnDeskFips instead of a constructor argument captured here.
            profile.EnableDektopFIPs = bDesktopFips.IsChecked;
            if (profile.EnableDektopFIPs)
            {
                if (Sim != null && Sim is SimConnectWrapperOffline)
                {
                    // One true is queued for ThreadProcDesktopFips to pick up, and the UI thread
                    // then sleeps for half a second before continuing.
                    _offlineModeOnDeskFips.Enqueue(true);
                    Thread.Sleep(500);
                }

                _signal.Set();
                if (desktopFipHandlerThread == null)
                {
                    desktopFipHandlerThread = new Thread(ThreadProcDesktopFips);
                    // The thread shows a WPF window, and WPF requires an STA thread for that.
                    desktopFipHandlerThread.SetApartmentState(ApartmentState.STA);
                    desktopFipHandlerThread.Start();
                }
            }
            else
            {
                if (desktopFipHandler != null)
                {
                    // The handler closes itself when it reads this flag. DesktopFipHandler_Closed
                    // then clears both fields.
                    desktopFipHandler._stop.Enqueue(true);
                }
            }
        }

        /// <summary>
        /// Drains every queued flag, so one entry or several give offline = true, and none are left
        /// behind for the next start. ShowDialog blocks this thread until the window closes, so the
        /// thread lives exactly as long as the window.
        /// </summary>
        private void ThreadProcDesktopFips()
        {
            bool offline = false;
            while (_offlineModeOnDeskFips.TryDequeue(out bool r))
            {
                offline = true;
            }

            desktopFipHandler = new DesktopFIPHandler(offline);
            desktopFipHandler.Closed += DesktopFipHandler_Closed;
            desktopFipHandler.ShowDialog();
        }

        /// <summary>
        /// Web counterpart of ThreadProcDesktopFips, using _offlineModeOnWebFips and WebFIPHandler
        /// in the same way.
        /// </summary>
        private void ThreadProcWebFips()
        {
            bool offline = false;
            while (_offlineModeOnWebFips.TryDequeue(out bool r))
            {
                offline = true;
            }

            webFipHandler = new WebFIPHandler(offline);
            webFipHandler.Closed += WebFipHandler_Closed;
            webFipHandler.ShowDialog();
        }


        /// <summary>
        /// Raised when the desktop gauge window closes. Clearing both fields lets the next enable
        /// in BDesktopFips_Click create a new thread and window.
        /// </summary>
        private void DesktopFipHandler_Closed(object sender, EventArgs e)
        {
            desktopFipHandler = null;
            desktopFipHandlerThread = null;
        }

        /// <summary>
        /// Raised when the web gauge window closes. Clearing both fields lets BWebFips_Click start
        /// a fresh thread next time.
        /// </summary>
        private void WebFipHandler_Closed(object sender, EventArgs e)
        {
            webFipHandler = null;
            webFipHandlerThread = null;
        }

        private void BMouseSens_Click(object sender, RoutedEventArgs e)
        {
            MouseSensitivity m = new MouseSensitivity
            {
                Owner = this
            };
            m.ShowDialog();
        }

        /// <summary>
        /// Stores the choice in profile.EnableWebFIPs. When enabled and the simulator wrapper is
        /// the offline one, a flag is queued for ThreadProcWebFips, followed by a 500 ms pause. A
        /// new STA thread is started only if none is recorded. When disabled, only the stop flag is
        /// queued.
        /// </summary>
        private void BWebFips_Click(object sender, RoutedEventArgs e)
        {
            profile.EnableWebFIPs = bWebFips.IsChecked;
            if (profile.EnableWebFIPs)
            {
                if (Sim != null && Sim is SimConnectWrapperOffline)
                {
                    _offlineModeOnWebFips.Enqueue(true);
                    Thread.Sleep(500);
                }

                _signal.Set();
                if (webFipHandlerThread == null)
                {
                    webFipHandlerThread = new Thread(ThreadProcWebFips);
                    webFipHandlerThread.SetApartmentState(ApartmentState.STA);
                    webFipHandlerThread.Start();
                }
            }
            else
            {
                if (webFipHandler != null)
                {
                    webFipHandler._stop.Enqueue(true);
                }
            }
        }

        /// <summary>
        /// Looks processes up by Definitions.processName. Any exception during the lookup is
        /// treated as "not running".
        /// </summary>
        private bool IsSimulatorRunning()
        {
            try
            {
                Process[] processes = Process.GetProcessesByName(Definitions.processName);
                if (processes.Length > 0)
                    return true;
            }
            catch
            {
            }

            return false;
        }

        /// <summary>
        /// Keeps the first matching process in SimProc. If none matches or the lookup throws,
        /// SimProc keeps its previous value.
        /// </summary>
        private void GetSimulatorProcess()
        {
            try
            {
                Process[] processes = Process.GetProcessesByName(Definitions.processName);
                if (processes.Length > 0)
                    SimProc = processes[0];
            }
            catch
            {
            }
        }

        /// <summary>
        /// Finds the simulator window by its main window title, with no class name, and returns its
        /// rectangle. When no process or window is found, it falls back to the primary screen, for
        /// example 0,0,1920,1080 on a 1920x1080 screen. Only when an exception occurs are
        /// lastMouseX and lastMouseY also reset to the screen centre, which would be 960 and 540 on
        /// that screen.
        /// </summary>
        private Rectangle GetSimulatorWindow()
        {
            try
            {
                if (SimProc == null)
                    GetSimulatorProcess();
                if (SimProc != null)
                {
                    simulatorhWnd = FindWindow(null, SimProc.MainWindowTitle);
                    if (simulatorhWnd != IntPtr.Zero)
                    {
                        GetWindowRect(simulatorhWnd, out Rectangle wr);
                        return wr;
                    }
                }
            }
            catch
            {
                lastMouseX = SystemParameters.PrimaryScreenWidth / 2;
                lastMouseY = SystemParameters.PrimaryScreenHeight / 2;
            }

            return new Rectangle(0, 0, Convert.ToInt32(SystemParameters.PrimaryScreenWidth), Convert.ToInt32(SystemParameters.PrimaryScreenHeight));
        }

        /// <summary>
        /// Does nothing without a simulator connection. Otherwise it enables the script and
        /// variable buttons and reloads the scripts for currentConfig, provided a ScriptHandler
        /// instance exists.
        /// </summary>
        public void InitUserScripts()
        {
            if (Sim != null)
            {
                bAutoScripts.IsEnabled = true;
                bGlobalScripts.IsEnabled = true;
                bGetLVars.IsEnabled = true;
                bGetEvents.IsEnabled = true;
                bWatchVars.IsEnabled = true;
                if (ScriptHandler.Instance != null)
                    ScriptHandler.Instance.InitScripts(currentConfig);
            }
        }

        /// <summary>
        /// Only one modeless editor exists at a time; a second click only calls BringIntoView on
        /// it. Both timers stop while the editor is open, and EditDialog_Closed starts them again.
        /// </summary>
        private void BEditScript_Click(object sender, RoutedEventArgs e)
        {
            if (editDialog == null)
            {
                editDialog = new EditScripts(Sim != null);
                editDialog.Closed += EditDialog_Closed;
                editDialog.Owner = this;
                joystickTimer.Stop();
                processingTimer.Stop();
                editDialog.Show();
            }
            else
                editDialog.BringIntoView();
        }

        /// <summary>
        /// Local variables are cleared, scripts reloaded and joysticks rebuilt before the timers
        /// restart. Processing therefore resumes only on the edited state.
        /// </summary>
        private void EditDialog_Closed(object sender, EventArgs e)
        {
            editDialog = null;
            ClearLocalVariables();
            InitUserScripts();
            InitActiveJoysticks();
            joystickTimer.Start();
            processingTimer.Start();
            Activate();
            BringIntoView();
        }

        private void BExportScript_Click(object sender, RoutedEventArgs e)
        {
            ScriptExporter exp = new ScriptExporter();
            exp.Owner = this;
            exp.ShowDialog();
        }

        private void BImportScript_Click(object sender, RoutedEventArgs e)
        {
            ScriptImporter imp = new ScriptImporter();
            imp.Owner = this;
            imp.ShowDialog();
        }

        /// <summary>
        /// Opens only with an aircraft configuration and a simulator connection. The dialog is
        /// modal, and its Closed handler reloads the scripts afterwards.
        /// </summary>
        private void BAutoScripts_Click(object sender, RoutedEventArgs e)
        {
            if (currentConfig != null && Sim != null)
            {
                ManageAutoScripts child = new ManageAutoScripts(currentConfig);
                child.Closed += MscrDialog_Closed;
                child.Owner = this;
                child.ShowDialog();
            }
        }

        /// <summary>
        /// Shared by the auto script and global script dialogs. Both reload the scripts for
        /// currentConfig when they close.
        /// </summary>
        private void MscrDialog_Closed(object sender, EventArgs e)
        {
            ScriptHandler.Instance.InitScripts(currentConfig);
        }

        private void BExportTemplate_Click(object sender, RoutedEventArgs e)
        {
            // The import and export dialogs for templates both receive the current MIDI input and
            // output lists and all joysticks.
            TemplateExporter exp = new TemplateExporter(midiInputDevices, midiOutputDevices, allJoysticks);
            exp.Owner = this;
            exp.ShowDialog();
        }

        private void BImportTemplate_Click(object sender, RoutedEventArgs e)
        {
            TemplateImporter imp = new TemplateImporter(midiInputDevices, midiOutputDevices, allJoysticks);
            imp.Owner = this;
            imp.ShowDialog();
        }

        /// <summary>
        /// After a Yes, removes the current aircraft's configuration from the profile database. It
        /// then asks the simulator once for the user aircraft's data with REQUEST_AC_DATA.
        /// currentConfig itself is not reset here.
        /// </summary>
        private void BDeleteConfig_Click(object sender, RoutedEventArgs e)
        {
            if (currentConfig == null)
                return;
            MessageBoxResult mr = MessageBox.Show("Do you really want to delete all assignments for this aircraft?", "Clear configuration", MessageBoxButton.YesNo);
            if (mr == MessageBoxResult.No)
                return;

            if (profile.configDb.acConfigs.Contains(currentConfig))
                profile.configDb.acConfigs.Remove(currentConfig);

            Sim.RequestDataOnSimObject(DATA_REQUESTS.REQUEST_AC_DATA, DEFINITIONS.AC_DATA, SimConnect.SIMCONNECT_OBJECT_ID_USER, SIMCONNECT_PERIOD.ONCE, 0);
        }

        /// <summary>
        /// Walks every button, then every axis, through a modal change dialog. Each dialog's events
        /// either merge the new assignment or set a cancel flag. Entries whose dialog was cancelled
        /// are collected and removed after each loop, because the list cannot change while it is
        /// being enumerated. The joysticks are unhooked and rebuilt at the end.
        /// </summary>
        private void BReassignConfig_Click(object sender, RoutedEventArgs e)
        {
            if (currentConfig == null)
                return;
            MessageBoxResult mr = MessageBox.Show("Do you really want to reassign all controls for this aircraft?", "Reassign configuration", MessageBoxButton.YesNo);
            if (mr == MessageBoxResult.No)
                return;
            List<GlobalHotkey> toBeDeleted = new List<GlobalHotkey>();
            foreach (GlobalHotkey chb in currentConfig.buttons)
            {
                // The cancel flag and the current button are shared fields that the dialog's
                // events read, so they are reset before each dialog.
                chbcancelled = false;
                changingButton = chb;
                ChangeButton chd = new ChangeButton(allJoysticks, midiInputDevices, chb);
                chd.Cancelled += Chb_Cancelled;
                chd.OnButtonChange += Chb_OnButtonChange;
                chd.Owner = this;
                chd.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                chd.ShowDialog();
                if (chbcancelled)
                    toBeDeleted.Add(chb);
            }

            foreach (GlobalHotkey chb in toBeDeleted)
            {
                currentConfig.buttons.Remove(chb);
            }

            List<GlobalAxis> aToBeDeleted = new List<GlobalAxis>();
            foreach (GlobalAxis cha in currentConfig.axis)
            {
                // Same per-item reset as for buttons, using chacancelled and changingAxis.
                chacancelled = false;
                changingAxis = cha;
                ChangeAxis chx = new ChangeAxis(allJoysticks, midiInputDevices, cha);
                chx.Cancelled += Cha_Cancelled;
                chx.OnAxisChange += Cha_OnAxisChange;
                chx.Owner = this;
                chx.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                chx.ShowDialog();
                if (chacancelled)
                    aToBeDeleted.Add(cha);
            }

            foreach (GlobalAxis cha in aToBeDeleted)
            {
                currentConfig.axis.Remove(cha);
            }

            UnHook();
            InitActiveJoysticks();
        }

        /// <summary>
        /// Merges the dialog's result into the axis captured before the dialog opened, so the same
        /// instance stays in currentConfig.axis, and marks the configuration as changed.
        /// </summary>
        private void Cha_OnAxisChange(GlobalAxis _args)
        {
            changingAxis.MergeAxis(_args);
            changingAxis = null;
            profile.configChanged = true;
        }

        /// <summary>
        /// Sets the flag that BReassignConfig_Click checks after the axis dialog returns.
        /// </summary>
        private void Cha_Cancelled(object sender, EventArgs e)
        {
            chacancelled = true;
        }

        /// <summary>
        /// After the merge, any down or up event whose name the profile identifies as a script gets
        /// that remote script initialised.
        /// </summary>
        private void Chb_OnButtonChange(GlobalHotkey _args)
        {
            changingButton.MergeHotkey(_args);
            if (_args.downEvent != null && profile.IsScript(_args.downEvent.SimulatorEventName))
                ScriptHandler.Instance.InitRemoteScript(_args.downEvent.SimulatorEventName);
            if (_args.upEvent != null && profile.IsScript(_args.upEvent.SimulatorEventName))
                ScriptHandler.Instance.InitRemoteScript(_args.upEvent.SimulatorEventName);
            changingButton = null;
            profile.configChanged = true;
        }

        /// <summary>
        /// Sets the flag that BReassignConfig_Click checks after the button dialog returns.
        /// </summary>
        private void Chb_Cancelled(object sender, EventArgs e)
        {
            chbcancelled = true;
        }

        /// <summary>
        /// Keeps a single modeless device window. Clicks while it is open are ignored, and
        /// MidiDlg_Closed clears the field again.
        /// </summary>
        private void BShowMidiDevices_Click(object sender, RoutedEventArgs e)
        {
            if (midiDlg == null)
            {
                midiDlg = new MIDIDevices(midiInputDevices, midiOutputDevices);
                midiDlg.Closed += MidiDlg_Closed;
                midiDlg.Owner = this;
                midiDlg.Show();
            }
        }

        private void MidiDlg_Closed(object sender, EventArgs e)
        {
            midiDlg = null;
        }

        /// <summary>
        /// The dialog opens only when biplist has entries, and it receives their count.
        /// </summary>
        private void BBipConfig_Click(object sender, RoutedEventArgs e)
        {
            int biplvarnum = biplist.Count;
            if (biplvarnum > 0)
            {
                ManageBipScript mbs = new ManageBipScript(biplvarnum);
                mbs.Closed += Mbs_Closed;
                mbs.Owner = this;
                mbs.ShowDialog();
            }
        }

        private void Mbs_Closed(object sender, EventArgs e)
        {
            InitUserScripts();
        }

        /// <summary>
        /// Maps a device id to a display name. For example, -9999 gives "Mouse: ", -3 gives
        /// "WebAPI: 3", an id equal to a MIDI input's DeviceId gives that device's name, and an id
        /// equal to a Saitek panel's ProductId gives the panel's DeviceType. Anything else, such as
        /// 7, gives "MIDI: 7". MIDI devices are checked before panels, so a shared number resolves
        /// to the MIDI device.
        /// </summary>
        public string GetMidiDeviceName(int id)
        {
            if (id == -9999)
                return "Mouse: ";
            if (id < 0)
                return "WebAPI: " + (-1 * id).ToString();
            foreach (MidiDeviceInfo di in midiInputDevices)
            {
                if (di.DeviceId == id)
                    return di.Name;
            }

            foreach (SaitekPanel panel in activeSaitekPanels)
            {
                if (panel.device.Attributes.ProductId == id)
                    return panel.myConfig.DeviceType;
            }

            return "MIDI: " + id.ToString();
        }

        private void CbFindButton_Click(object sender, RoutedEventArgs e)
        {
            profile.FindButton = cbFindButton.IsChecked;
        }

        private void ThreadProcWebAPI()
        {
            try
            {
                webApiHandler = new WebAPIAjaxServer();
                webApiHandler.Start("http://*:" + profile.WebAPIPort.ToString() + "/webapi/");
            }
            catch (Exception e)
            {
                profile.StartupLog("Couldn't start web API " + e.Message);
                profile.EnableWebAPI = false;
                // This runs on the worker thread, so the menu item is reached through the UI thread.
                Dispatcher.Invoke(() => bWebAPI.IsChecked = false);
                webApiHandler = null;
                webApiHandlerThread = null;
            }
        }

        /// <summary>
        /// Creates the server thread only when none is recorded. Errors raised while creating or
        /// starting the thread are logged, and the fields are cleared.
        /// </summary>
        private void StartWebApi()
        {
            try
            {
                _signal.Set();
                if (webApiHandlerThread == null)
                {
                    webApiHandlerThread = new Thread(ThreadProcWebAPI);
                    webApiHandlerThread.Start();
                }
            }
            catch (Exception e)
            {
                profile.StartupLog("Couldn't start web API " + e.Message);
                webApiHandler = null;
                webApiHandlerThread = null;
            }
        }

        /// <summary>
        /// Acts only after the setting has been turned off. It sets the server's _stop field
        /// directly, unlike the gauge handlers, which are signalled through queues.
        /// </summary>
        private void StopWebApi()
        {
            if (!profile.EnableWebAPI)
            {
                if (webApiHandler != null)
                {
                    try
                    {
                        webApiHandler._stop = true;
                        webApiHandlerThread = null;
                    }
                    catch
                    {
                    }

                    webApiHandler = null;
                }
            }
        }

        /// <summary>
        /// Turning the item on only stores the setting, because StopWebApi does nothing while
        /// EnableWebAPI is true.
        /// </summary>
        private void BWebAPI_Click(object sender, RoutedEventArgs e)
        {
            profile.EnableWebAPI = bWebAPI.IsChecked;
            StopWebApi();
        }


        /// <summary>
        /// True only with a simulator connection and both timers running. It is therefore false
        /// while the script editor is open, for example.
        /// </summary>
        public bool Processing => Sim != null && joystickTimer.IsEnabled && processingTimer.IsEnabled;

        /// <summary>
        /// Only queues the event. It is handled wherever _InputEventQueue is drained.
        /// </summary>
        public void EnqueueMIDIEvent(MidiEvent mev)
        {
            _InputEventQueue.Enqueue(mev);
        }

        /// <summary>
        /// Needs a simulator connection. Closing the dialog reloads the scripts through
        /// MscrDialog_Closed.
        /// </summary>
        private void BGlobalScripts_Click(object sender, RoutedEventArgs e)
        {
            if (Sim != null)
            {
                ManageGlobalScripts child = new ManageGlobalScripts();
                child.Closed += MscrDialog_Closed;
                child.Owner = this;
                child.ShowDialog();
            }
        }

        /// <summary>
        /// Skipped when nothing is selected or when the configuration loads from the master. Each
        /// selected button is cloned into currentConfig, the selection is cleared, the copy button
        /// is hidden and the joysticks are rebuilt.
        /// </summary>
        private void BCopyButton_Click(object sender, RoutedEventArgs e)
        {
            if (currentConfig == null || selectedButtons == null || selectedButtons.Count == 0 || currentConfig.loadFromMaster)
                return;
            joystickTimer.Stop();
            processingTimer.Stop();

            foreach (GlobalHotkey chb in selectedButtons)
            {
                GlobalHotkey copychb = chb.Clone();
                currentConfig.buttons.Add(copychb);
            }

            profile.configChanged = true;
            selectedButtons.Clear();
            bCopyButton.Visibility = Visibility.Hidden;
            UnHook();
            InitActiveJoysticks();
        }

        /// <summary>
        /// Axis counterpart of BCopyButton_Click, with the same guards and the same order of steps.
        /// </summary>
        private void BCopyAxis_Click(object sender, RoutedEventArgs e)
        {
            if (currentConfig == null || selectedAxis == null || selectedAxis.Count == 0 || currentConfig.loadFromMaster)
                return;
            joystickTimer.Stop();
            processingTimer.Stop();

            foreach (GlobalAxis cha in selectedAxis)
            {
                GlobalAxis copycha = cha.Clone();
                currentConfig.axis.Add(copycha);
            }

            profile.configChanged = true;
            selectedAxis.Clear();
            bCopyAxis.Visibility = Visibility.Hidden;
            UnHook();
            InitActiveJoysticks();
        }

        /// <summary>
        /// Resets the local simulator variables and the collected list, then shows a wait message.
        /// It writes "GetVars" as ASCII at the start of a zero-filled buffer of CLIENT_AREA_SIZE
        /// bytes into the client data area. It then requests that area every second. The trailing
        /// zeros end the command text after "GetVars".
        /// </summary>
        private void BGetLVars_Click(object sender, RoutedEventArgs e)
        {
            if (Sim != null)
            {
                FlightSimVariableList.Instance.ResetLocalSimvars();
                lvarDefMsg = new TimedMessageBox("Collecting LVARs, please wait", 0);
                lvarDefMsg.Owner = this;
                lvarDefMsg.Show();
                lvarDefCounter = 0;
                lVarDefComm.lvars = new List<string>();
                lvarDefJson.json = new byte[CLIENT_AREA_SIZE];
                var getVars = Encoding.ASCII.GetBytes("GetVars");
                for (var i = 0; i < CLIENT_AREA_SIZE; i++)
                    lvarDefJson.json[i] = 0;
                getVars.CopyTo(lvarDefJson.json, 0);
                Sim.SetClientData(CLIENT_DATA_AREAS.JSON_LVAR_DEF_CLIENT_AREA, DEFINITIONS.JSON_STRING, SIMCONNECT_CLIENT_DATA_SET_FLAG.DEFAULT, lvarDefJson);
                Sim.RequestClientData(CLIENT_DATA_AREAS.JSON_LVAR_DEF_CLIENT_AREA, DATA_REQUESTS.GET_LVAR_DEFS, DEFINITIONS.JSON_STRING, SIMCONNECT_CLIENT_DATA_PERIOD.SECOND,
                    SIMCONNECT_CLIENT_DATA_REQUEST_FLAG.DEFAULT);
            }
        }

        private void bGetHtmlVars_Click(object sender, RoutedEventArgs e)
        {
            // The packages folder is worked out from the simulator's UserCfg.opt by the mapping
            // window, which sets profile.MsfsPackagesPath when it is created.
            if (profile.MsfsPackagesPath == null)
                new TormeLia.MsfsBvarHook.LvarToBvarConfig(false).Close();
            // The wait message stays open until HvarWorker_RunWorkerCompleted closes it.
            lvarDefMsg = new TimedMessageBox("Collecting HTML variables, please wait", 0);
            lvarDefMsg.Owner = this;
            lvarDefMsg.Show();
            // The package scan runs on a worker thread. RunWorkerCompleted is raised back on the
            // UI thread, so the completion handler can touch windows directly.
            BackgroundWorker hvarWorker = new BackgroundWorker();
            hvarWorker.DoWork += HvarWorker_DoWork;
            hvarWorker.RunWorkerCompleted += HvarWorker_RunWorkerCompleted;
            hvarWorker.RunWorkerAsync();
        }

        private void HvarWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Reading e.Result rethrows the error when DoWork threw, so the error is tested first.
            if (e.Error == null && e.Result != null)
            {
                List<string> hvars = (List<string>)e.Result;

                // Sorts each string by its prefix. For example, "(>H:Knob_Push)" has its colon at
                // 3 and, with no comma, its closing parenthesis at 13, so Substring(4, 9) gives
                // "Knob_Push", which is stored as an HTML event. L and B strings are stored whole.
                foreach (string s in hvars)
                {
                    if (s.StartsWith("(H:") || s.StartsWith("(>H:"))
                    {
                        int p2 = s.IndexOf(":");
                        int p3 = s.IndexOf(",");
                        if (p3 < 0)
                            p3 = s.IndexOf(")");
                        string action = s.Substring(p2 + 1, p3 - p2 - 1);
                        if (!MsfsHTMLEvents.Instance.htmlEvents.Contains(action))
                            MsfsHTMLEvents.Instance.htmlEvents.Add(action);
                    }
                    else if (s.StartsWith("(L:") || s.StartsWith("(>L:"))
                    {
                        if (!MsfsHTMLEvents.Instance.lvars.Contains(s))
                            MsfsHTMLEvents.Instance.lvars.Add(s);
                    }
                    else if (s.StartsWith("(B:") || s.StartsWith("(>B:"))
                    {
                        if (!MsfsHTMLEvents.Instance.bvars.Contains(s))
                            MsfsHTMLEvents.Instance.bvars.Add(s);
                    }
                    else if (s.StartsWith("(K:") || s.StartsWith("(>K:"))
                    {
                        // K events containing '#', '\' or '/' are skipped. Names that
                        // FlightSimEventList already knows are not added to simEvents.
                        if (s.Contains("#") || s.Contains("\\") || s.Contains("/"))
                            continue;
                        int p2 = s.IndexOf(":");
                        int p3 = s.IndexOf(",");
                        if (p3 < 0)
                            p3 = s.IndexOf(")");
                        string action = s.Substring(p2 + 1, p3 - p2 - 1);
                        if (!FlightSimEventList.Instance.IsEvent(action))
                            if (!MsfsHTMLEvents.Instance.simEvents.Contains(action))
                                MsfsHTMLEvents.Instance.simEvents.Add(action);
                    }
                    else if (s.StartsWith("Tag"))
                    {
                        if (!MsfsHTMLEvents.Instance.htmlEvents.Contains(s))
                            MsfsHTMLEvents.Instance.htmlEvents.Add(s);
                    }
                    else if (!s.Contains("#") && !s.Contains("\\"))
                    {
                        // Any other string is treated as a simulator variable, and its name ends
                        // at the second colon, a comma or a closing parenthesis. For "(A:LIGHT
                        // NAV:1, Bool)", p2 is 2 and p3 is 12, which gives "LIGHT NAV". The whole
                        // string is stored only when that name is not already known.
                        int p2 = s.IndexOf(":");
                        int p3 = s.IndexOf(":", p2 + 1);
                        if (p3 < 0)
                            p3 = s.IndexOf(",");
                        if (p3 < 0)
                            p3 = s.IndexOf(")");
                        string action = s.Substring(p2 + 1, p3 - p2 - 1);
                        if (!FlightSimVariableList.Instance.IsSimVariable(action))
                            if (!MsfsHTMLEvents.Instance.simVars.Contains(s))
                                MsfsHTMLEvents.Instance.simVars.Add(s);
                    }
                }

                // Sorting happens only after all inserts, so each list is sorted once per scan.
                MsfsHTMLEvents.Instance.htmlEvents.Sort();
                MsfsHTMLEvents.Instance.lvars.Sort();
                MsfsHTMLEvents.Instance.bvars.Sort();
                MsfsHTMLEvents.Instance.simEvents.Sort();
                MsfsHTMLEvents.Instance.simVars.Sort();
                lvarDefMsg.Close();
            }

            // When DoWork threw, the error branch is reached without the lists being touched.
            if (e.Error != null)
            {
                lvarDefMsg.Close();
                TimedMessageBox se = new TimedMessageBox("Error: " + e.Error.Message, 3);
                se.Owner = this;
                se.Show();
            }
            else
            {
                TimedMessageBox se = new TimedMessageBox("Variables collected!", 3);
                se.Owner = this;
                se.Show();
            }
        }

        /// <summary>
        /// Runs on a pool thread. An exception thrown here ends up in e.Error, and the returned
        /// list becomes e.Result.
        /// </summary>
        private void HvarWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            MsfsHtmlEventFinder finder = new MsfsHtmlEventFinder();
            e.Result = finder.ScanForEvents(profile.MsfsPackagesPath);
        }

        /// <summary>
        /// profile.AutoStart is set only after EnableAutostart succeeds, so a failure leaves it
        /// unchanged and unchecks the box. When disabling, AutoStart is cleared before
        /// DisableAutostart runs, and a failure also unchecks the box.
        /// </summary>
        private void ButtonAutoStart_Click(object sender, RoutedEventArgs e)
        {
            if (ButtonAutoStart.IsChecked)
            {
                try
                {
                    profile.EnableAutostart();
                    profile.AutoStart = true;
                }
                catch
                {
                    ButtonAutoStart.IsChecked = false;
                }
            }
            else
            {
                profile.AutoStart = false;
                try
                {
                    profile.DisableAutostart();
                }
                catch
                {
                    ButtonAutoStart.IsChecked = false;
                }
            }
        }

        /// <summary>
        /// Flips the collapsed flag, then calls SetCompactView on every panel control. Every child
        /// must be a ButtonEventControl, or the cast throws.
        /// </summary>
        private void bToggleCompactView_Click(object sender, RoutedEventArgs e)
        {
            profile.ButtonPanelCollapsed = !profile.ButtonPanelCollapsed;
            foreach (object bh in buttonPanel.Children)
            {
                ButtonEventControl bec = (ButtonEventControl)bh;
                bec.SetCompactView();
            }
        }

        /// <summary>
        /// Leaves tree mode and shows the panel view if it was hidden. The controls are switched
        /// only when they are not already compact.
        /// </summary>
        private void bSmallPanels_Click(object sender, RoutedEventArgs e)
        {
            profile.ButtonPanelTreeViewMode = false;
            if (brdButtonPanel.Visibility == Visibility.Collapsed)
            {
                brdButtonPanel.Visibility = Visibility.Visible;
                brdButtonTree.Visibility = Visibility.Collapsed;
            }

            if (!profile.ButtonPanelCollapsed)
            {
                profile.ButtonPanelCollapsed = true;
                foreach (object bh in buttonPanel.Children)
                {
                    ButtonEventControl bec = (ButtonEventControl)bh;
                    bec.SetCompactView();
                }
            }
        }

        /// <summary>
        /// Opposite of bSmallPanels_Click: the controls are switched only when they are currently
        /// compact.
        /// </summary>
        private void bBigPanels_Click(object sender, RoutedEventArgs e)
        {
            profile.ButtonPanelTreeViewMode = false;
            if (brdButtonPanel.Visibility == Visibility.Collapsed)
            {
                brdButtonPanel.Visibility = Visibility.Visible;
                brdButtonTree.Visibility = Visibility.Collapsed;
            }

            if (profile.ButtonPanelCollapsed)
            {
                profile.ButtonPanelCollapsed = false;
                foreach (object bh in buttonPanel.Children)
                {
                    ButtonEventControl bec = (ButtonEventControl)bh;
                    bec.SetCompactView();
                }
            }
        }

        /// <summary>
        /// Rebuilds the tree from the panel controls. Each control gets an item with two children:
        /// its assignment and its repeat setting. A label such as "Engine:Starter" puts the item,
        /// headed "Starter", under a group headed "Engine", which is created the first time it is
        /// needed. Labels without a colon go to the top level. bec.tvItem keeps the link from each
        /// control to its item.
        /// </summary>
        private void bTreePanels_Click(object sender, RoutedEventArgs e)
        {
            string s1;
            string s2;
            string txt;
            profile.ButtonPanelTreeViewMode = true;
            brdButtonPanel.Visibility = Visibility.Collapsed;
            tvButtons.Items.Clear();
            foreach (object bh in buttonPanel.Children)
            {
                ButtonEventControl bec = (ButtonEventControl)bh;
                GlobalHotkey ghk = bec.myDefinition;
                TreeViewItem bt = new TreeViewItem();
                bt.Header = bec.ActionString;
                bt.Foreground = Brushes.AntiqueWhite;
                bt.Tag = bec;
                TreeViewItem bt2 = new TreeViewItem();
                bt2.Header = ghk.Assigned;
                bt2.Foreground = Brushes.AntiqueWhite;
                bt.Items.Add(bt2);
                bt2 = new TreeViewItem();
                txt = "no";
                // Only repeat == 0 gives a speed: repeatFrequency 1, 4 or 8 shows fast, medium or
                // slow. Any other case keeps "no".
                if (ghk.repeat == 0)
                {
                    switch (ghk.repeatFrequency)
                    {
                        case 1:
                        {
                            txt = "fast";
                            break;
                        }
                        case 4:
                        {
                            txt = "medium";
                            break;
                        }
                        case 8:
                        {
                            txt = "slow";
                            break;
                        }
                    }
                }

                bt2.Header = "Repeat " + txt;
                bt2.Foreground = Brushes.AntiqueWhite;
                bt.Items.Add(bt2);
                if (ghk.Label != null && ghk.Label.Contains(":"))
                {
                    int p = ghk.Label.IndexOf(":");
                    s1 = ghk.Label.Substring(0, p);
                    s2 = ghk.Label.Substring(p + 1);
                    TreeViewItem ti = null;
                    // Group headers are searched among all top-level items, including ungrouped
                    // buttons, by comparing their headers with Equals.
                    foreach (TreeViewItem bt3 in tvButtons.Items)
                    {
                        if (bt3.Header.Equals(s1))
                        {
                            ti = bt3;
                            break;
                        }
                    }

                    if (ti == null)
                    {
                        ti = new TreeViewItem();
                        ti.Header = s1;
                        ti.Foreground = Brushes.AntiqueWhite;
                        tvButtons.Items.Add(ti);
                    }

                    bt.Header = s2;
                    ti.Items.Add(bt);
                }
                else
                {
                    tvButtons.Items.Add(bt);
                }

                bec.tvItem = bt;
            }

            brdButtonTree.Visibility = Visibility.Visible;
        }
    }
}
