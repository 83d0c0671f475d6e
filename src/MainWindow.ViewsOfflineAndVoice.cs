/*
 * Handles a group of main-window commands: switching the axis panel between compact, full and
 * grouped tree views, opening the button and axis change dialogs from the trees, running the
 * script handler and voice recognizer on their own threads, entering and leaving offline mode,
 * capturing screenshots, and copying or loading flight plan data. Several features share one start
 * pattern: _signal.Set() is called, then a thread is created only when its field is null. The stop
 * methods post true to the worker's _stop queue and clear that field. Most dialogs open modally
 * with this window as owner, and their close handlers restart or refresh what was stopped before
 * they opened.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Microsoft.FlightSimulator.SimConnect;

namespace TormeLia
{
    /// <summary>
    /// Interaktionslogik für MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Opens the change dialog for the button behind the double-clicked tree node, and ignores
        /// nodes that have no Tag. The mouse hook handler is detached because
        /// MouseHook_OnMouseAction turns clicks into queued input events. Both timers are also
        /// stopped, so neither hook input nor polling runs while the modal dialog is open.
        /// ShowDialog blocks here until the dialog closes. Handled is set in every case, so the
        /// double-click never reaches the tree view's own handling.
        /// </summary>
        private void tvButtons_PreviewMouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (tvButtons.SelectedItem != null && ((TreeViewItem)tvButtons.SelectedItem).Tag != null)
            {
                Unbind();
                // The Tag holds the ButtonEventControl; its definition is kept in changingButton
                // while the dialog edits it.
                changingButton = ((ButtonEventControl)((TreeViewItem)tvButtons.SelectedItem).Tag).myDefinition;
                Helpers.MouseHook.OnMouseAction -= new Helpers.MouseHook.MouseAction(MouseHook_OnMouseAction);
                ChangeButton cb = new ChangeButton(allJoysticks, midiInputDevices, changingButton);
                cb.Closed += new EventHandler(ChangeWindow_Closed);
                cb.OnButtonChange += new ChangeButton.ChangeButtonDelegate(ButtonWindow_OnButtonChange);
                cb.Owner = this;
                joystickTimer.Stop();
                processingTimer.Stop();
                cb.ShowDialog();
            }
            e.Handled = true;
        }

        /// <summary>
        /// Switches to the flat compact view. The panel is shown and the tree hidden only when the
        /// panel is collapsed. The controls are touched only when AxisPanelCollapsed actually
        /// changes, so a second click does nothing.
        /// </summary>
        private void bSmallAxisPanels_Click(object sender, RoutedEventArgs e)
        {
            profile.AxisPanelTreeViewMode = false;

            if (brdAxisPanel.Visibility == Visibility.Collapsed)
            {
                brdAxisPanel.Visibility = Visibility.Visible;
                brdAxisTree.Visibility = Visibility.Collapsed;
            }

            if (!profile.AxisPanelCollapsed)
            {
                profile.AxisPanelCollapsed = true;
                foreach (var iJac in axisPanel.Children)
                {
                    ((JoystickAxisControl)iJac).SetCompactView();
                }
            }
        }

        /// <summary>
        /// Counterpart of bSmallAxisPanels_Click for the full-size view. It clears
        /// AxisPanelCollapsed and reapplies each control's view through SetCompactView, but only
        /// when the flag was set.
        /// </summary>
        private void bBigAxisPanels_Click(object sender, RoutedEventArgs e)
        {
            profile.AxisPanelTreeViewMode = false;

            if (brdAxisPanel.Visibility == Visibility.Collapsed)
            {
                brdAxisPanel.Visibility = Visibility.Visible;
                brdAxisTree.Visibility = Visibility.Collapsed;
            }

            if (profile.AxisPanelCollapsed)
            {
                profile.AxisPanelCollapsed = false;
                foreach (var iJac in axisPanel.Children)
                {
                    ((JoystickAxisControl)iJac).SetCompactView();
                }
            }
        }

        /// <summary>
        /// Rebuilds tvAxis from the controls in axisPanel each time it is shown, so the tree
        /// matches the current axis assignments. Each axis becomes a node tagged with its
        /// JoystickAxisControl, which the double-click handler reads back. The node has children
        /// for its target and for its Reversed and Sensitivity Curve flags. Labels of the form
        /// group:name put the node under a shared group node; other axes sit at the root.
        /// </summary>
        private void bTreeAxisPanels_Click(object sender, RoutedEventArgs e)
        {
            profile.AxisPanelTreeViewMode = true;

            brdAxisPanel.Visibility = Visibility.Collapsed;
            tvAxis.Items.Clear();
            foreach (var iJac in axisPanel.Children)
            {
                JoystickAxisControl jac = (JoystickAxisControl)iJac;
                GlobalAxis ga = jac.myDefinition;
                TreeViewItem ti = new TreeViewItem();
                ti.Header = jac.ActionString;
                ti.Foreground = Brushes.AntiqueWhite;
                ti.Tag = jac;
                TreeViewItem si = new TreeViewItem();
                if (ga.assignedAxis.SimulatorVariableName != null)
                {
                    // A simulator variable name, when set, wins over the event name: an axis
                    // writing variable X in unit Y shows as (>A:X, Y), otherwise as (>K:event).
                    si.Header = "(>A:" + ga.assignedAxis.SimulatorVariableName + ", " + ga.assignedAxis.SimulatorVariableUnit + ")";
                }
                else
                {
                    si.Header = "(>K:" + ga.assignedAxis.SimulatorEventName + ")";
                }
                si.Foreground = Brushes.AntiqueWhite;
                ti.Items.Add(si);
                if (jac.myDefinition.assignedAxis.reversed)
                {
                    si = new TreeViewItem();
                    si.Header = "Reversed";
                    si.Foreground = Brushes.AntiqueWhite;
                    ti.Items.Add(si);
                }
                if (jac.myDefinition.assignedAxis.curve)
                {
                    si = new TreeViewItem();
                    si.Header = "Sensitivity Curve";
                    si.Foreground = Brushes.AntiqueWhite;
                    ti.Items.Add(si);
                }
                // Splits at the first colon only, so the label Engines:Throttle:Left gives group
                // Engines and node text Throttle:Left.
                if (ga.Label != null && ga.Label.Contains(":"))
                {
                    int glidx = ga.Label.IndexOf(":");
                    string group = ga.Label.Substring(0, glidx);
                    string sub = ga.Label.Substring(glidx + 1);
                    TreeViewItem gri = null;
                    // Takes the first root item whose header equals the group text, so all axes
                    // with the same prefix share one group node, which is created on first use.
                    foreach (TreeViewItem tgri in tvAxis.Items)
                    {
                        if (tgri.Header.Equals(group))
                        {
                            gri = tgri;
                            break;
                        }
                    }
                    if (gri == null)
                    {
                        gri = new TreeViewItem();
                        gri.Header = group;
                        gri.Foreground = Brushes.AntiqueWhite;
                        tvAxis.Items.Add(gri);
                    }
                    ti.Header = sub;
                    gri.Items.Add(ti);
                }
                else
                {
                    tvAxis.Items.Add(ti);
                }
                // Back-link from the control to its tree node, replaced on every rebuild.
                jac.tvItem = ti;
            }
            brdAxisTree.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Same flow as the button tree: a tagged node opens ChangeAxis for that axis definition,
        /// with both timers stopped while the modal dialog is open.
        /// </summary>
        private void tvAxis_PreviewMouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (tvAxis.SelectedItem != null && ((TreeViewItem)tvAxis.SelectedItem).Tag != null)
            {
                Unbind();
                changingAxis = ((JoystickAxisControl)((TreeViewItem)tvAxis.SelectedItem).Tag).myDefinition;

                ChangeAxis ca = new ChangeAxis(allJoysticks, midiInputDevices, changingAxis);
                ca.Closed += new EventHandler(ChangeWindow_Closed);
                ca.OnAxisChange += new ChangeAxis.ChangeAxisDelegate(Cha_OnAxisChange);
                ca.Owner = this;
                joystickTimer.Stop();
                processingTimer.Stop();
                ca.ShowDialog();
            }
            e.Handled = true;
        }
        /// <summary>
        /// Runs on the STA thread created by StartScriptHandler. Draining _offlineModeOnScripts
        /// turns any number of queued entries into one flag, which is passed to the
        /// ScriptHandlerWorker constructor. The queue is left empty for the next start.
        /// </summary>
        private void ThreadProcScriptHandler()
        {
            try
            {
                bool ondesktop = false;
                while (_offlineModeOnScripts.TryDequeue(out _))
                {
                    ondesktop = true;
                }
                Scripting.ScriptHandler.Instance = new Scripting.ScriptHandlerWorker(ondesktop);
                // ShowDialog blocks this STA thread until the handler window closes, so the Closed
                // handler is attached before it.
                Scripting.ScriptHandler.Instance.Closed += new EventHandler(ScriptHandler_Closed);
                Scripting.ScriptHandler.Instance.ShowDialog();
            }
            catch (Exception e)
            {
                // Clearing the field on failure lets a later StartScriptHandler create a fresh
                // thread.
                profile.StartupLog("Couldn't start scriptHandler " + e.Message);
                profile.logIt("SH " + e.StackTrace);
                scriptHandlerThread = null;
            }
        }

        private void ScriptHandler_Closed(object sender, EventArgs e)
        {
            scriptHandlerThread = null;
        }

        /// <summary>
        /// Creates the handler thread only when none is recorded; while one is recorded, the call
        /// only sets _signal. STA is set before Start because the handler is a window shown with
        /// ShowDialog, and WPF windows need a single-threaded apartment.
        /// </summary>
        private void StartScriptHandler()
        {
            try
            {
                _signal.Set();
                if (scriptHandlerThread == null)
                {
                    scriptHandlerThread = new Thread(new ThreadStart(ThreadProcScriptHandler));
                    scriptHandlerThread.SetApartmentState(ApartmentState.STA);
                    scriptHandlerThread.Start();
                }
            }
            catch (Exception e)
            {
                profile.StartupLog("Couldn't start ScriptHandler " + e.Message);
                scriptHandlerThread = null;
            }
        }

        /// <summary>
        /// Asks the running handler to stop by posting true to its _stop queue, then forgets the
        /// thread without waiting for it. Errors from a missing instance are swallowed, and the
        /// field is cleared even when the post fails.
        /// </summary>
        private void StopScriptHandler()
        {
            try
            {
                if (scriptHandlerThread != null)
                {
                    try
                    {
                        Scripting.ScriptHandler.Instance._stop.Enqueue(true);
                    }
                    catch { }
                }
                scriptHandlerThread = null;
            }
            catch { }
        }

        /// <summary>
        /// Stops the web API and signals the web FIP handler before the settings dialog opens, so
        /// GSdlg_Closed can start them again from the saved settings.
        /// </summary>
        private void BWebPorts_Click(object sender, RoutedEventArgs e)
        {
            if (webApiHandler != null)
            {
                StopWebApi();
            }

            if (webFipHandler != null)
            {
                webFipHandler._stop.Enqueue(true);
            }

            GlobalSettings gs = new GlobalSettings();
            gs.Closed += new EventHandler(GSdlg_Closed);
            gs.Owner = this;
            gs.ShowDialog();
        }

        /// <summary>
        /// Refreshes the menu text with the saved port. The web FIP thread and the web API are
        /// restarted only when their handler is null and the feature is enabled. Each start is
        /// preceded by a 500 ms sleep on the UI thread.
        /// </summary>
        private void GSdlg_Closed(object sender, EventArgs e)
        {
            bWebAPI.Header = "Enable Web API on port " + profile.WebAPIPort.ToString();

            if (profile.WebFips.FipsList.Count > 0 && webFipHandler == null && profile.EnableWebFIPs)
            {
                Thread.Sleep(500);
                _signal.Set();
                if (webFipHandlerThread == null)
                {
                    webFipHandlerThread = new Thread(new ThreadStart(ThreadProcWebFips));
                    webFipHandlerThread.SetApartmentState(ApartmentState.STA);
                    webFipHandlerThread.Start();
                }
            }

            if (webApiHandler == null && profile.EnableWebAPI)
            {
                Thread.Sleep(500);
                StartWebApi();
            }
        }

        /// <summary>
        /// Turns hooked mouse messages into MidiEvent objects of type MOUSE, so they travel through
        /// the same queue as MIDI input via EnqueueMIDIEvent.
        /// </summary>
        private void MouseHook_OnMouseAction(Helpers.MouseArgs _args)
        {
            // The right button's release is the mouse yoke's (MouseHook_MouseAction), not a click.
            if (_args.mCode == Helpers.MouseHook.WM_RBUTTONUP)
            {
                return;
            }
            MidiEvent mme = new MidiEvent(-9999, _args.mCode, _args.mAction, 1);
            mme.eventType = MidiEventType.MOUSE;
            // Codes 522 and 526 are treated as wheel messages, where a negative action means wheel
            // up and any other value wheel down; every other code becomes a click.
            if (_args.mCode == 522 || _args.mCode == 526)
            {
                if (_args.mAction < 0)
                {
                    mme.encoderType = MidiEncoderType.MOUSE_WHEEL_UP;
                }
                else
                {
                    mme.encoderType = MidiEncoderType.MOUSE_WHEEL_DOWN;
                }
            }
            else
            {
                mme.encoderType = MidiEncoderType.MOUSE_CLICK;
            }

            EnqueueMIDIEvent(mme);
        }

        /// <summary>
        /// Captures the primary screen, or the whole virtual desktop when DesktopCapture is on,
        /// writes it as a JPEG and plays the shutter sound. Any exception, such as a failed save,
        /// is swallowed, so a failed capture makes no sound and shows nothing.
        /// </summary>
        private void CaptureScreenshot()
        {
            try
            {
                // GetBounds(Point.Empty) returns the bounds of the screen containing the point
                // (0,0), which is the primary display.
                System.Drawing.Rectangle bounds = System.Windows.Forms.Screen.GetBounds(System.Drawing.Point.Empty);
                int screenLeft = bounds.Left;
                int screenTop = bounds.Top;

                int screenWidth = bounds.Width;
                int screenHeight = bounds.Height;

                // Check if the desktop capture property is enabled
                if (profile.DesktopCapture)
                {
                    // The virtual screen spans all monitors and can start at negative coordinates,
                    // for example a left of -1920 when a monitor sits left of the primary. That
                    // origin is passed on so CopyFromScreen starts there.
                    screenLeft = System.Windows.Forms.SystemInformation.VirtualScreen.Left;
                    screenTop = System.Windows.Forms.SystemInformation.VirtualScreen.Top;
                    screenWidth = System.Windows.Forms.SystemInformation.VirtualScreen.Width;
                    screenHeight = System.Windows.Forms.SystemInformation.VirtualScreen.Height;

                    bounds = new System.Drawing.Rectangle(screenLeft, screenTop, screenWidth, screenHeight);
                }

                SaveScreenshot(bounds, screenLeft, screenTop);

                using (System.Media.SoundPlayer sp = new System.Media.SoundPlayer(Properties.Resources.shutter))
                {
                    sp.Play();
                }
            }
            catch { }
        }


        /// <summary>
        /// Copies the given screen area into a bitmap of the same size, mapping (screenLeft,
        /// screenTop) to the bitmap's top-left corner. The image is then saved to the profile's
        /// screenshot folder at JPEG quality 100.
        /// </summary>
        private void SaveScreenshot(System.Drawing.Rectangle bounds, int screenLeft, int screenTop)
        {
            using (System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(bounds.Width, bounds.Height))
            {
                using (System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(bitmap))
                {
                    graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                    graphics.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;
                    graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                    graphics.CopyFromScreen(screenLeft, screenTop, 0, 0, bounds.Size);
                }


                // The time parts are written without zero padding and include milliseconds, so a
                // capture at 9:05:07.042 ends in _9-5-7-42.jpg.
                string filename = DateTime.Now.Year.ToString() + "-" + DateTime.Now.Month.ToString() + "-" + DateTime.Now.Day.ToString() + "_" + DateTime.Now.Hour.ToString() + "-" + DateTime.Now.Minute.ToString() + "-" + DateTime.Now.Second.ToString() + "-" + DateTime.Now.Millisecond.ToString() + ".jpg";
                filename = System.IO.Path.Combine(profile.screenshotsDir.FullName, filename);

                System.Drawing.Imaging.ImageCodecInfo imageCodecInfo = GetEncoder(System.Drawing.Imaging.ImageFormat.Jpeg);
                System.Drawing.Imaging.Encoder encoder = System.Drawing.Imaging.Encoder.Quality;
                System.Drawing.Imaging.EncoderParameters encoderParameters = new System.Drawing.Imaging.EncoderParameters(1);
                System.Drawing.Imaging.EncoderParameter encoderParameter = new System.Drawing.Imaging.EncoderParameter(encoder, 100L);

                encoderParameters.Param[0] = encoderParameter;
                bitmap.Save(filename, imageCodecInfo, encoderParameters);
            }
        }

        /// <summary>
        /// Scans the installed encoders for the one whose FormatID matches the format's Guid, and
        /// returns null when none matches.
        /// </summary>
        private System.Drawing.Imaging.ImageCodecInfo GetEncoder(System.Drawing.Imaging.ImageFormat format)
        {
            foreach (System.Drawing.Imaging.ImageCodecInfo imageCodecInfo in System.Drawing.Imaging.ImageCodecInfo.GetImageEncoders())
            {
                if (imageCodecInfo.FormatID == format.Guid)
                {
                    return imageCodecInfo;
                }
            }
            return null;
        }

        /// <summary>
        /// Disconnects from the simulator before the device blacklist dialog opens. When it closes,
        /// BlMngDlg_Closed rescans joysticks and, if MIDI is enabled, restarts MIDI input so the
        /// edited list is applied to both.
        /// </summary>
        private void bBlacklistDevices_Click(object sender, RoutedEventArgs e)
        {
            if (Sim != null)
            {
                ButtonDisconnect_Click(null, null);
            }
            Settings.ManageDeviceBlacklist mc = new Settings.ManageDeviceBlacklist(allJoysticks, midiInputDevices);
            mc.Closed += new EventHandler(BlMngDlg_Closed);
            mc.Owner = this;
            mc.ShowDialog();
        }

        private void BlMngDlg_Closed(object sender, EventArgs e)
        {
            ScanJoysticks();
            if (profile.EnableMidi)
            {
                StopMidi();
                StartMidi();
            }
        }

        /// <summary>
        /// Wheel-down grows the main grid and both rows by 10 each. Wheel-up shrinks them only
        /// while panelRow is above 360: at 365, one step brings it to 355 and further steps do
        /// nothing.
        /// </summary>
        private void brdButtonPanel_PreviewMouseWheel(object sender, System.Windows.Input.MouseWheelEventArgs e)
        {
            if (e.Delta < 0)     // Change to delta > 0 if you want the opposite direction
            {
                mainGrid.Height = mainGrid.Height + 10;
                mainRow.Height = new GridLength(mainRow.Height.Value + 10);
                panelRow.Height = new GridLength(panelRow.Height.Value + 10);
            }
            else
            {
                if (panelRow.Height.Value > 360)
                {
                    mainGrid.Height = mainGrid.Height - 10;
                    mainRow.Height = new GridLength(mainRow.Height.Value - 10);
                    panelRow.Height = new GridLength(panelRow.Height.Value - 10);
                }
            }

        }

        private void bEditTemplate_Click(object sender, RoutedEventArgs e)
        {
            Templates.EditTemplate dlg = new Templates.EditTemplate();
            dlg.Owner = this;
            dlg.ShowDialog();
        }

        private void bImportVars_Click(object sender, RoutedEventArgs e)
        {
            SimConnectDefinitions.ImportCustomEvents dlg = new SimConnectDefinitions.ImportCustomEvents();
            dlg.Owner = this;
            dlg.ShowDialog();
        }

        private void bDeleteVars_Click(object sender, RoutedEventArgs e)
        {
            SimConnectDefinitions.DeleteCustomEvents dlg = new SimConnectDefinitions.DeleteCustomEvents();
            dlg.Owner = this;
            dlg.ShowDialog();
        }

        /// <summary>
        /// Copies the current plan to the clipboard as text: a cruise line, then one line per
        /// waypoint. Each line has the ICAO plus a dot, padded with dots to 12 characters, then the
        /// leg distance in nautical miles padded to 20 characters, then the rounded altitude. The
        /// first waypoint has no distance column. For example, a waypoint ABC 12.34 nm from the
        /// previous one at 5000.4 ft gives ABC.........12.3nm..5000.
        /// </summary>
        private void bFlightPlan_Click(object sender, RoutedEventArgs e)
        {
            if (currentPlan != null)
            {
                string plan = "Cruise at " + currentPlan.cruiseAlt + "\n\n";
                for (int i = 0; i < currentPlan.waypoints.Count; i++)
                {
                    GeoLocation w = currentPlan.waypoints[i];
                    string line = w.Icao + ".";
                    while (line.Length < 12)
                    {
                        line += ".";
                    }
                    if (i > 0)
                    {
                        // distanceFeet returns feet, which are divided by Definitions.NmInFeet to
                        // get nautical miles before rounding to one decimal.
                        double dist = GeoCalc.distanceFeet(currentPlan.waypoints[i - 1], currentPlan.waypoints[i]) / Definitions.NmInFeet;
                        line += Math.Round(dist, 1) + "nm";
                        while (line.Length < 20)
                        {
                            line += ".";
                        }
                    }
                    plan += line + Math.Round(w.Altitude).ToString() + "\n";
                }
                Clipboard.SetText(plan);
            }
        }

        /// <summary>
        /// The mouse control and FIP buttons each send one named custom event through
        /// CallKeyAction, and do nothing while Sim is null.
        /// </summary>
        private void bMouseYokeToggle_Click(object sender, RoutedEventArgs e)
        {
            if (Sim != null)
            {
                SimConnectDefinitions.FlightSimEvent fse = new SimConnectDefinitions.FlightSimEvent("", "AAO_MOUSE_YOKE_TOGGLE", "", true);
                CallKeyAction(fse);
            }
        }

        private void bMouseRudderToggle_Click(object sender, RoutedEventArgs e)
        {
            if (Sim != null)
            {
                SimConnectDefinitions.FlightSimEvent fse = new SimConnectDefinitions.FlightSimEvent("", "AAO_MOUSE_RUDDER_TOGGLE", "", true);
                CallKeyAction(fse);
            }
        }

        private void bMouseThrottlesToggle_Click(object sender, RoutedEventArgs e)
        {
            if (Sim != null)
            {
                SimConnectDefinitions.FlightSimEvent fse = new SimConnectDefinitions.FlightSimEvent("", "AAO_MOUSE_THROTTLES_TOGGLE", "", true);
                CallKeyAction(fse);
            }
        }

        private void bMouseSpoilersToggle_Click(object sender, RoutedEventArgs e)
        {
            if (Sim != null)
            {
                SimConnectDefinitions.FlightSimEvent fse = new SimConnectDefinitions.FlightSimEvent("", "AAO_MOUSE_SPOILERS_TOGGLE", "", true);
                CallKeyAction(fse);
            }
        }

        private void bMinimizeFips_Click(object sender, RoutedEventArgs e)
        {
            if (Sim != null)
            {
                SimConnectDefinitions.FlightSimEvent fse = new SimConnectDefinitions.FlightSimEvent("", "AAO_MINIMIZE_FIPS", "", true);
                CallKeyAction(fse);
            }
        }

        private void bMaximizeFips_Click(object sender, RoutedEventArgs e)
        {
            if (Sim != null)
            {
                SimConnectDefinitions.FlightSimEvent fse = new SimConnectDefinitions.FlightSimEvent("", "AAO_MAXIMIZE_FIPS", "", true);
                CallKeyAction(fse);
            }
        }

        /// <summary>
        /// Drops all state tied to the loaded aircraft configuration: scripts, the active config,
        /// the assignment collections and the generated panels. The timers are stopped first and
        /// are not restarted here, and ProcessingActive is cleared. Nothing therefore runs against
        /// the emptied collections until another configuration is set up.
        /// </summary>
        private void UnloadProfile()
        {
            if (Definitions.TrackStartup)
            {
                profile.StartupLog("Unload Profile");
            }
            Scripting.ScriptHandler.Instance.ClearScripts();
            currentConfig = null;

            joystickTimer.Stop();
            processingTimer.Stop();

            keyboardAssignments.Clear();
            activeJoysticks.Clear();
            slowTurns.Clear();
            comboButtonCfgs.Clear();
            activeButtonCfgs.Clear();
            midiAxisCfgs.Clear();

            axisPanel.Children.Clear();
            buttonPanel.Children.Clear();
            tvButtons.Items.Clear();
            fastTurns.Clear();
            selectedAxis.Clear();
            selectedButtons.Clear();
            activeKeys.Clear();
            ProcessingActive = false;
            topLabel.Content = "Waiting for aircraft data";
        }

        /// <summary>
        /// Right-click on the border resets the grid and rows to fixed heights, undoing any wheel
        /// resizing from brdButtonPanel_PreviewMouseWheel.
        /// </summary>
        private void Border_PreviewMouseRightButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            mainGrid.Height = 728;
            mainRow.Height = new System.Windows.GridLength(658);
            panelRow.Height = new System.Windows.GridLength(550);
        }

        private void bLockChangeDlgs_Click(object sender, RoutedEventArgs e)
        {
            profile.ProtectChangeDlgs = bLockChangeDlgs.IsChecked;
        }

        private void cbCaptureDesktop_Click(object sender, RoutedEventArgs e)
        {
            profile.DesktopCapture = cbCaptureDesktop.IsChecked;
        }

        /// <summary>
        /// Stores the checkbox state in the current config and marks the config as changed. It then
        /// asks SimConnect once for the user aircraft's AC_DATA, the same request the config
        /// dialogs make after a change.
        /// </summary>
        private void cbLoadedFromMaster_Click(object sender, RoutedEventArgs e)
        {
            if (currentConfig != null)
            {
                profile.configChanged = true;
                currentConfig.loadFromMaster = cbLoadedFromMaster.IsChecked.Value;
                Sim.RequestDataOnSimObject(DATA_REQUESTS.REQUEST_AC_DATA, DEFINITIONS.AC_DATA, SimConnect.SIMCONNECT_OBJECT_ID_USER, SIMCONNECT_PERIOD.ONCE, SIMCONNECT_DATA_REQUEST_FLAG.DEFAULT);
            }
        }

        private void bManageConfigs_Click(object sender, RoutedEventArgs e)
        {
            Database.ConfigManager cm = new Database.ConfigManager();
            cm.Closed += new EventHandler(CfgDlg_Closed);
            cm.Owner = this;
            cm.ShowDialog();
        }

        /// <summary>
        /// After the config manager closes, the config is marked changed and, when connected, the
        /// aircraft data is requested once more.
        /// </summary>
        private void CfgDlg_Closed(object sender, EventArgs e)
        {
            profile.configChanged = true;
            if (Sim != null)
            {
                Sim.RequestDataOnSimObject(DATA_REQUESTS.REQUEST_AC_DATA, DEFINITIONS.AC_DATA, SimConnect.SIMCONNECT_OBJECT_ID_USER, SIMCONNECT_PERIOD.ONCE, SIMCONNECT_DATA_REQUEST_FLAG.DEFAULT);
            }
        }

        /// <summary>
        /// Empties the current config and, when connected, requests the aircraft data once.
        /// </summary>
        private void bClearConfig_Click(object sender, RoutedEventArgs e)
        {
            currentConfig.Clear();
            if (Sim != null)
            {
                Sim.RequestDataOnSimObject(DATA_REQUESTS.REQUEST_AC_DATA, DEFINITIONS.AC_DATA, SimConnect.SIMCONNECT_OBJECT_ID_USER, SIMCONNECT_PERIOD.ONCE, SIMCONNECT_DATA_REQUEST_FLAG.DEFAULT);
            }
        }

        private void bInputVars_Click(object sender, RoutedEventArgs e)
        {
            new SimConnectDefinitions.InputCustomEvent() { Owner = this }.ShowDialog();
        }

        private void bShowTTsVoices_Click(object sender, RoutedEventArgs e)
        {
            new VoiceControl.TtsVoiceList() { Owner = this }.Show();
        }

        /// <summary>
        /// Starts the recognizer on a plain thread, which, unlike the handler threads, is not set
        /// to STA. The thread only runs the VoiceRecognizer constructor and assigns voiceRecog
        /// there, so voiceRecog can still be unset right after this returns.
        /// </summary>
        private void StartVoiceRecognition()
        {
            try
            {
                _signal.Set();

                if (voiceRecognizerThread == null)
                {
                    voiceRecognizerThread = new Thread(ThreadProcVoiceRecognizerThread);
                    voiceRecognizerThread.Start();
                }
            }
            catch (Exception e)
            {
                profile.StartupLog("Couldn't start VoiceRecognizer " + e.Message);
                voiceRecognizerThread = null;
            }
        }

        /// <summary>
        /// Acts only when a recognizer exists: true is posted to its _stop queue and the thread
        /// field is cleared. When voiceRecog is null, the thread field stays as it is.
        /// </summary>
        private void StopVoiceRecognition()
        {
            try
            {
                if (voiceRecog != null)
                {
                    voiceRecog._stop.Enqueue(true);
                    voiceRecognizerThread = null;
                }
            }
            catch { }
        }

        /// <summary>
        /// The thread ends as soon as the constructor returns. On failure voiceRecog is not
        /// assigned, and the field is cleared so StartVoiceRecognition can try again.
        /// </summary>
        private void ThreadProcVoiceRecognizerThread()
        {
            try
            {
                voiceRecog = new VoiceControl.VoiceRecognizer(voiceControls);
            }
            catch (Exception e)
            {
                profile.StartupLog("Couldn't start voice recognizer " + e.Message);
                voiceRecognizerThread = null;
            }

        }

        /// <summary>
        /// Replaces any live SimConnect connection with SimConnectWrapperOffline, and stops the
        /// connection timer so it doesn't run while offline. The top label becomes the entry point
        /// for choosing a configuration through TopLabel_PreviewMouseUp.
        /// </summary>
        private void StartOfflineMode()
        {
            if (Sim != null && !(Sim is SimConnectWrapperOffline))
            {
                ButtonDisconnect_Click(null, null);
            }
            connectionTimer.Stop();
            HandleLed(iConnect, false);

            Sim = new SimConnectWrapperOffline();
            topLabel.Content = "OFFLINE MODE - CLICK HERE TO SELECT CONFIGURATION";
            topLabel.Cursor = System.Windows.Input.Cursors.Hand;
            // Attached on every start; StopOfflineMode removes it with a new delegate instance,
            // which matches because delegates compare by target and method.
            topLabel.PreviewMouseUp += new System.Windows.Input.MouseButtonEventHandler(TopLabel_PreviewMouseUp);
            HandleRedLed(iOfflineMode, true);
            moduleWDTimer.Start();

        }

        /// <summary>
        /// Acts only while offline, opening LoadConfig, whose callback CfgDlg_OnLoadAcConfig loads
        /// the chosen configuration.
        /// </summary>
        private void TopLabel_PreviewMouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (Sim != null && Sim is SimConnectWrapperOffline)
            {
                OfflineMode.LoadConfig cfd = new OfflineMode.LoadConfig();
                cfd.OnLoadAcConfig += new OfflineMode.LoadConfig.LoadAcConfigDelegate(CfgDlg_OnLoadAcConfig);
                cfd.Owner = this;
                cfd.ShowDialog();
            }

        }

        /// <summary>
        /// Loads a configuration by name without a simulator. It first starts the script handler,
        /// desktop FIPs, web FIPs and web API, each only when not already running and enabled. It
        /// then loads and initialises the config. Up to three 500 ms sleeps block the UI thread, so
        /// the config may load about 1.5 s after the call.
        /// </summary>
        private void CfgDlg_OnLoadAcConfig(string configName)
        {
            ProcessingActive = true;
            if (scriptHandlerThread == null)
            {
                // Queued before StartScriptHandler so ThreadProcScriptHandler finds it when the
                // new thread starts and passes true to the worker.
                _offlineModeOnScripts.Enqueue(true);
                StartScriptHandler();
            }

            if (profile.DesktopFips.FipsList.Count > 0 && desktopFipHandler == null && profile.EnableDektopFIPs)
            {
                _offlineModeOnDeskFips.Enqueue(true);
                Thread.Sleep(500);
                _signal.Set();
                if (desktopFipHandlerThread == null)
                {
                    desktopFipHandlerThread = new Thread(new ThreadStart(ThreadProcDesktopFips));
                    desktopFipHandlerThread.SetApartmentState(ApartmentState.STA);
                    desktopFipHandlerThread.Start();
                }
                profile.StartupLog("Gauge handler established");
            }

            if (profile.WebFips.FipsList.Count > 0 && webFipHandler == null && profile.EnableWebFIPs)
            {
                _offlineModeOnWebFips.Enqueue(true);
                Thread.Sleep(500);
                _signal.Set();
                if (webFipHandlerThread == null)
                {
                    webFipHandlerThread = new Thread(new ThreadStart(ThreadProcWebFips));
                    webFipHandlerThread.SetApartmentState(ApartmentState.STA);
                    webFipHandlerThread.Start();
                }
                profile.StartupLog("Web gauge handler established");
            }

            if (webApiHandler == null && profile.EnableWebAPI)
            {
                Thread.Sleep(500);
                StartWebApi();
                profile.StartupLog("Web API established");
            }

            // The title is set before GetConfig, which looks the config up by that title.
            // ClearConfig and the reset of the master-lock controls run in between.
            currentAircraftTitle.title = configName;

            ClearConfig();
            spLoadedFromMaster.Visibility = Visibility.Hidden;
            rectLock.Visibility = Visibility.Hidden;
            cbLoadedFromMaster.IsChecked = false;

            lbLoadedFromMaster.Content = "";

            currentConfig = profile.GetConfig(currentAircraftTitle.title);
            topLabel.Content = currentAircraftTitle.title;
            ClearLocalVariables();
            InitActiveJoysticks();
            InitUserScripts();
        }

        /// <summary>
        /// Leaves offline mode: detaches the label handler, disconnects the offline wrapper and
        /// clears Sim. With AutoConnect on, the connection timer restarts and connectionTimer_Tick
        /// is called directly, so the first tick doesn't wait one interval.
        /// </summary>
        private void StopOfflineMode()
        {
            if (Sim != null && Sim is SimConnectWrapperOffline)
            {
                topLabel.PreviewMouseUp -= new System.Windows.Input.MouseButtonEventHandler(TopLabel_PreviewMouseUp);
                topLabel.Cursor = System.Windows.Input.Cursors.None;
                ButtonDisconnect_Click(null, null);
            }
            Sim = null;
            ProcessingActive = false;
            HandleRedLed(iOfflineMode, false);

            if (profile.AutoConnect)
            {
                connectionTimer.Start();
                ProcessingActive = false;
                topLabel.Content = "Waiting for SimConnect";
                connectionTimer_Tick(null, null);
            }
        }

        /// <summary>
        /// A null Sim or a live connection both lead into offline mode; only the offline wrapper
        /// leads out.
        /// </summary>
        private void ButtonOfflineToggle_Click(object sender, RoutedEventArgs e)
        {
            if (Sim != null)
            {
                if (Sim is SimConnectWrapperOffline)
                {
                    StopOfflineMode();
                }
                else
                {
                    StartOfflineMode();
                }
            }
            else
            {
                StartOfflineMode();
            }
        }

        /// <summary>
        /// Replaces the flight-plan LVars. Every key starting with (L:FPL_WP is removed, then four
        /// keys are added per waypoint, indexed from 0; waypoint 2's altitude, for example, lands
        /// in (L:FPL_WP_ALT:2, feet). A file name is resolved against profile.simFileDir, and null
        /// uses currentPlan. Errors are swallowed, so a failed file read leaves the old entries
        /// removed and none added.
        /// </summary>
        public void ReadFlightplanIntoLVars(string fileName)
        {
            // Keys are copied to a list first, so entries can be removed while looping over the
            // copy.
            List<string> rems = new List<string>();
            rems.AddRange(LocalVariables.Keys);
            foreach (string s in rems)
            {
                if (s.StartsWith("(L:FPL_WP"))
                {
                    LocalVariables.Remove(s);
                }
            }
            try
            {
                FlightPlan fp = null;
                if (fileName != null)
                {
                    fp = new FlightPlan(System.IO.Path.Combine(profile.simFileDir.FullName, fileName));
                }
                else
                {
                    fp = currentPlan;
                }
                if (fp != null && fp.waypoints != null)
                {
                    for (int i = 0; i < fp.waypoints.Count; i++)
                    {
                        LocalVariables.Add("(L:FPL_WP_ALT:" + i + ", feet)", new LVarValue(fp.waypoints[i].Altitude));
                        LocalVariables.Add("(L:FPL_WP_LAT:" + i + ", degrees)", new LVarValue(fp.waypoints[i].Latitude));
                        LocalVariables.Add("(L:FPL_WP_LON:" + i + ", degrees)", new LVarValue(fp.waypoints[i].Longitude));
                        LocalVariables.Add("(L:FPL_WP_ICAO:" + i + ", String)", new LVarValue(fp.waypoints[i].Icao));
                    }
                }

            }
            catch
            {
            }
        }

        /// <summary>
        /// The result of IsSimulatorRunning is passed to the dialog. Exceptions from that call or
        /// from the dialog are logged with their stack trace instead of propagating.
        /// </summary>
        private void bLvarToBVar_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                new MsfsBvarHook.LvarToBvarConfig(IsSimulatorRunning()) { Owner = this }.Show();
            }
            catch (Exception ex)
            {
                profile.logIt("Error when accessing the sim process: " + ex.Message);
                profile.logIt(ex.StackTrace);
            }
        }

        private void bBvarToAc_Click(object sender, RoutedEventArgs e)
        {
            MsfsBvarHook.ManageMappings dlg = new MsfsBvarHook.ManageMappings();
            dlg.Owner = this;
            dlg.Show();
        }

        private void bMidiChannelPriority_Click(object sender, RoutedEventArgs e)
        {
            profile.MidiChannelPriority = bMidiChannelPriority.IsChecked;
        }
    }
}
