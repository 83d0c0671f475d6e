/*
 * Handles SimConnect callbacks, the connect, force-connect and disconnect buttons, the program's
 * own local variables, and the setup of input devices when a profile becomes active. SimConnect
 * event IDs 1000 to 4999 are matched to profile hotkeys and run their down or up actions. Fixed
 * startup events track pause, simulation and view state, and from that either request aircraft
 * data or unload the profile. Connect starts a polling timer, and disconnect tears everything down
 * in a fixed order. InitActiveJoysticks numbers every control, groups assignments per physical
 * device, binds simulator IDs and restarts the timers. Keyboard hook callbacks keep a set of held
 * keys and queue keyboard events on _InputEventQueue.
 */
using TormeLia.Helpers;
using TormeLia.SimConnectDefinitions;
using Microsoft.FlightSimulator.SimConnect;
using SharpDX.DirectInput;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Security.Policy;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Timer = System.Windows.Forms.Timer;
using TormeLia;

namespace TormeLia
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Sends each SimConnect event to exactly one branch and returns right after it, so at most
        /// one block runs per event. Events that match no branch are ignored.
        /// </summary>
        private void simconnect_OnRecvEvent(SimConnect sender, SIMCONNECT_RECV_EVENT recEvent)
        {
            // normal events
            if (recEvent.uEventID >= 1000u && recEvent.uEventID <= 4999u)
            {
                if (currentConfig == null)
                {
                    return;
                }
                // The first button whose down or up ID equals the event handles it and returns, so
                // a later button sharing that ID never sees it. If no button matches, the method
                // returns at the end of the loop without reaching the fixed-event checks.
                foreach (GlobalHotkey button in currentConfig.buttons)
                {
                    if (recEvent.uEventID == (uint)button.downEv)
                    {
                        // activeDownEvents and pendingUpEvents are parallel lists: the down ID and
                        // its matching up ID are stored at the same index. A down ID already
                        // present means this down event arrived again while the button is still
                        // held.
                        if (activeDownEvents.Contains(recEvent.uEventID))
                        {
                            // On a repeated down, the action only runs when the button reports
                            // RepeatNow. It then runs adaptiveMult times; with adaptiveMult 3, the
                            // action and its virtual keys are sent three times for this one event.
                            // Either way the method returns, so Clicked is not called again for a
                            // held button.
                            if (button.RepeatNow)
                            {
                                for (int i = 0; i < button.adaptiveMult; i++)
                                {
                                    CallKeyAction(button.downEvent);
                                    if (button.HasVirtualKey())
                                    {
                                        SendVirtualKeys(button);
                                    }

                                }
                            }

                            return;
                        }

                        // First press: the button records the click, its down action runs, and
                        // then the down/up pair is recorded so that later down events count as
                        // repeats.
                        button.Clicked(WindowState, profile.FindButton);
                        CallKeyAction(button.downEvent);
                        // Both Adds must happen together, because the release code removes from
                        // both lists by one shared index.
                        activeDownEvents.Add(recEvent.uEventID);
                        pendingUpEvents.Add((uint)button.upEv);
                        return;
                    }

                    if (recEvent.uEventID == (uint)button.upEv)
                    {
                        // Released and the up action run even when no matching down was recorded.
                        // Only the bookkeeping below depends on the pair being present.
                        button.Released(WindowState, DateTime.Now.Ticks, profile.FindButton);
                        CallKeyAction(button.upEvent);
                        if (pendingUpEvents.Contains(recEvent.uEventID))
                        {
                            // The index of the up ID in pendingUpEvents is also the index of its
                            // down ID in activeDownEvents. Removing at that index from both lists
                            // keeps them aligned.
                            int releaseIndex = pendingUpEvents.IndexOf(recEvent.uEventID);
                            activeDownEvents.RemoveAt(releaseIndex);
                            pendingUpEvents.RemoveAt(releaseIndex);
                        }
                        return;
                    }
                }
                return;
            }

            if (recEvent.uEventID == (uint)eEvents.SIMCONNECT_STARTUPEVENT_PAUSE)
            { 
                if (Definitions.TrackStartup)
                    profile.StartupLog("PAUSE " + recEvent.dwData.ToString());

                // A dwData of 1 marks the simulator as paused. Any other value, including 0,
                // clears the flag.
                if (recEvent.dwData == 1)
                {
                    simpaused = true;
                    return;
                }
                simpaused = false;
                return;
            }

            if (recEvent.uEventID == (uint)eEvents.SIMCONNECT_STARTUPEVENT_SIMSTART)
            {
                if (Definitions.TrackStartup)
                    profile.StartupLog("SIMSTART " + recEvent.dwData.ToString());
                return;
            }
            if (recEvent.uEventID == (uint)eEvents.SIMCONNECT_STARTUPEVENT_SIMSTOP)
            {
                if (Definitions.TrackStartup)
                    profile.StartupLog("SIMSTOP " + recEvent.dwData.ToString());
                return;
            }
            if (recEvent.uEventID == (uint)eEvents.SIMCONNECT_STARTUPEVENT_SIM)
            {
                if (Definitions.TrackStartup)
                    profile.StartupLog("SIM " + recEvent.dwData.ToString());

                // A dwData of 0 means the simulation stopped. The profile is only unloaded when
                // the view is also not ready, so losing just one of the two states keeps the
                // profile loaded.
                if (recEvent.dwData == 0)
                {
                    SimulationRunning = false;
                    if (currentConfig != null && !ViewReady)
                    {
                        UnloadProfile();
                    }

                    return;
                }
                SimulationRunning = true;
                // Aircraft data is requested once, and only when no profile is loaded and an
                // aircraft file name is known. The view may be ready or SimSystemState may be set.
                // The reply to REQUEST_AC_DATA is what leads to a profile being loaded.
                if (currentConfig == null && (ViewReady || SimSystemState) && airFile != null && airFile.Length > 0)
                {
                    if (Definitions.TrackStartup)
                        profile.StartupLog("SIM called AC data");
                    Sim.RequestDataOnSimObject(DATA_REQUESTS.REQUEST_AC_DATA, DEFINITIONS.AC_DATA, 0, SIMCONNECT_PERIOD.ONCE, SIMCONNECT_DATA_REQUEST_FLAG.DEFAULT);
                }
                return;
            }

            if (recEvent.uEventID == (uint)eEvents.SIMCONNECT_STARTUPEVENT_VIEW)
            {
                if (Definitions.TrackStartup)
                    profile.StartupLog("View " + recEvent.dwData.ToString());

                // This mirrors the SIM branch: view lost plus simulation stopped unloads the
                // profile. Unlike the SIM branch, SimSystemState cannot stand in here;
                // SimulationRunning must be true before aircraft data is requested.
                if (recEvent.dwData == 0)
                {
                    ViewReady = false;
                    if (currentConfig != null && !SimulationRunning)
                    {
                        UnloadProfile();
                    }
                    return;
                }
                ViewReady = true;
                if (currentConfig == null && ViewReady && SimulationRunning && airFile != null && airFile.Length > 0)
                {
                    if (Definitions.TrackStartup)
                        profile.StartupLog("View called AC data");
                    Sim.RequestDataOnSimObject(DATA_REQUESTS.REQUEST_AC_DATA, DEFINITIONS.AC_DATA, 0, SIMCONNECT_PERIOD.ONCE, SIMCONNECT_DATA_REQUEST_FLAG.DEFAULT);
                }

                return;
            }

            if (recEvent.uEventID == (uint)eEvents.SIMCONNECT_ZOOMOUT_PLAN)
            {
                if (currentPlan == null)
                {
                    return;
                }
                // Zoom out halves MapZoom while it is above 10. From 80 it goes 40, 20, 10, and
                // then stays at 10. The value is copied into (L:RouteZoom) even when it did not
                // change.
                if (currentPlan.MapZoom > 10)
                {
                    currentPlan.MapZoom = currentPlan.MapZoom / 2;
                }

                LocalVariables["(L:RouteZoom)"].dVal = currentPlan.MapZoom;
                return;
            }

            if (recEvent.uEventID == (uint)eEvents.SIMCONNECT_ZOOMIN_PLAN)
            {
                if (currentPlan == null)
                {
                    return;
                }
                // Zoom in doubles MapZoom while it is below 320. From 80 it goes 160, 320, and
                // then stays at 320. Both zoom branches rely on AddAaoVariables having created the
                // (L:RouteZoom) entry.
                if (currentPlan.MapZoom < 320)
                {
                    currentPlan.MapZoom = currentPlan.MapZoom * 2;
                }
                LocalVariables["(L:RouteZoom)"].dVal = currentPlan.MapZoom;
                return;
            }

            if (recEvent.uEventID == (uint)eEvents.SIMCONNECT_MFDPAGE_UP ||
                recEvent.uEventID == (uint)eEvents.SIMCONNECT_MFDPAGE_DOWN)
            {
                if (currentPlan == null)
                {
                    return;
                }
                // Page up and page down both toggle (L:MfdPage) between 0 and 1 (1 - 0 = 1, 1 - 1
                // = 0), so the direction does not matter. Nothing happens while no flight plan is
                // loaded.
                double lvarValue = LocalVariables["(L:MfdPage)"].dVal;
                LocalVariables["(L:MfdPage)"].dVal = 1 - lvarValue;
                return;
            }

            if (recEvent.uEventID == (uint)eEvents.SIMCONNECT_RELOAD)
            {
                // reloadPlan blocks a second reload while one is under way; this method never
                // clears it. reloadCount restarts at 0 for each reload.
                if (reloadPlan)
                {
                    return;
                }
                reloadPlan = true;
                reloadCount = 0;
                // The current flight is saved to the profile's temporary file first. Then user
                // data is requested once under the RELOAD_FLIGHTPLAN_LOOP request ID, and that
                // reply continues the reload.
                Sim.Connect.FlightSave(profile.tempFlightFile, "Temporary", "Saved automatically", 0);
                Sim.RequestDataOnSimObject(MainWindow.DATA_REQUESTS.RELOAD_FLIGHTPLAN_LOOP, MainWindow.DEFINITIONS.USER_DATA, 0, SIMCONNECT_PERIOD.ONCE, SIMCONNECT_DATA_REQUEST_FLAG.DEFAULT);
                return;
            }

            if (recEvent.uEventID == (uint)eEvents.SIMCONNECT_SCREENSHOT)
            {
                CaptureScreenshot();
                return;
            }

            if (recEvent.uEventID == (uint)eEvents.SIMCONNECT_SHOWPLAN)
            {
                // The plan window is opened through its click handler. Null sender and args are
                // passed because the handler is called directly rather than from the UI.
                bFlightPlan_Click(null, null);
                return;
            }
        }
        /// <summary>
        /// Logs SimConnect exceptions, with one exception used for calibration. When forceError is
        /// set, the next exception is not logged. Its send ID is kept instead, and forceError is
        /// cleared.
        /// </summary>
        private void simconnect_OnRecvException(SimConnect sender, SIMCONNECT_RECV_EXCEPTION data)
        {
            if (forceError)
            {
                forceError = false;
                forceErrorSendId = data.dwSendID;
                return;

            }
            // errloc is the distance from the calibrating send ID. For example, a reference send
            // ID of 120 and a failing send ID of 125 log an errloc of 5.
            profile.logIt("Exception received: " + data.dwException + " from send id " + data.dwSendID + " errloc " + (data.dwSendID - forceErrorSendId));
        }
        private void ButtonClose_Click(object sender, RoutedEventArgs e)
        {
            // Any live connection is torn down before the window closes.
            if (Sim != null) { ButtonDisconnect_Click(null, null); }
            // With a null sender, the method only disconnects and keeps the window open, so other
            // code can reuse it for a disconnect.
            if (sender != null)
            {
                this.Close();
            }
        }
        /// <summary>
        /// This one button toggles between connecting and disconnecting. An offline wrapper is
        /// stopped first so that a real connection can be attempted.
        /// </summary>
        private void ButtonConnect_Click(object sender, RoutedEventArgs e)
        {
            if (Sim != null && Sim is SimConnectWrapperOffline)
            {
                StopOfflineMode();
            }
            // Polling only starts when there is no connection and the timer is idle. Otherwise the
            // code further down treats the click as a disconnect.
            if (Sim == null && !connectionTimer.IsEnabled)
            {
                connectionTimer.Start();
                ProcessingActive = false;
                topLabel.Content = "Waiting for SimConnect";
                // Calling the tick handler straight away makes the first connection attempt now,
                // instead of after one full timer interval.
                connectionTimer_Tick(null, null);

                ButtonConnect.Header = "Disconnect";
                return;
            }
            connectionTimer.Stop();
            ButtonDisconnect_Click(null, null);
        }

        /// <summary>
        /// Any current connection is dropped first, whether force-connect is being turned on or
        /// off. The menu's checked state is stored on the profile, and polling only restarts when
        /// it is checked.
        /// </summary>
        private void ButtonForceConnect_Click(object sender, RoutedEventArgs e)
        {
            if (Sim != null) 
            {
                connectionTimer.Stop();
                ButtonDisconnect_Click(null, null);
            }
            profile.ForceConnect = ButtonForceConnect.IsChecked;
            if (profile.ForceConnect)
            {
                connectionTimer.Start();
                ProcessingActive = false;
                topLabel.Content = "Waiting for SimConnect";
                connectionTimer_Tick(null, null);
                ButtonConnect.Header = "Disconnect";
            }
        }

        /// <summary>
        /// Tears down the connection and clears all state tied to the profile. It also runs from
        /// close, connect and force-connect.
        /// </summary>
        private void ButtonDisconnect_Click(object sender, RoutedEventArgs e)
        {
            // Every timer and helper service is stopped first, so that no tick or background
            // handler uses Sim while it is being unbound and disposed.
            moduleWDTimer.Stop();
            joystickTimer.Stop();
            processingTimer.Stop();
            connectionTimer.Stop();
            disconnectTimer.Stop();
            StopSaitekPanels();
            StopSaitekFips();
            StopWebApi();
            StopScriptHandler();
            this.spLoadedFromMaster.Visibility = Visibility.Hidden;
            this.rectLock.Visibility = System.Windows.Visibility.Hidden;
            if (Sim != null)
            {
                try
                {
                    // Requesting the user data loop with period NEVER ends that recurring
                    // subscription before the bindings are removed.
                    Sim.RequestDataOnSimObject(DATA_REQUESTS.USER_DATA_LOOP, DEFINITIONS.USER_DATA, 0, SIMCONNECT_PERIOD.NEVER, SIMCONNECT_DATA_REQUEST_FLAG.DEFAULT);
                    // Axis variable bindings, axis event bindings and hotkey down/up events are
                    // each unbound. Any failure is swallowed by the empty catch, so the rest of
                    // the teardown still runs.
                    if (currentConfig != null)
                    {
                        foreach (GlobalAxis axis in currentConfig.axis)
                        {
                            FlightSimAxis flightSimAxis = axis.assignedAxis;
                            if (flightSimAxis != null)
                            {
                                if (flightSimAxis.SimulatorVariableName != null)
                                {

                                    flightSimAxis.Unbind(Sim.Connect, flightSimAxis.attachedDefinition);
                                }
                                if (flightSimAxis.SimulatorEventName != null)
                                {

                                    flightSimAxis.Unbind(Sim.Connect, flightSimAxis.attachedEvent);
                                }
                            }
                        }
                        foreach (GlobalHotkey hotkey in currentConfig.buttons)
                        {
                            if (hotkey.downEvent != null)
                            {
                                hotkey.downEvent.Unbind(Sim.Connect);
                            }
                            if (hotkey.upEvent != null)
                            {
                                hotkey.upEvent.Unbind(Sim.Connect);
                            }
                        }
                    }
                }
                catch { }
                // The assignment caches are cleared, and the definition and event counters go back
                // to their base values. The next InitActiveJoysticks then hands out IDs starting
                // from the base again.
                EventAssignmentCache.Instance.ClearCache();
                VariableAssignmentCache.Instance.ClearCache();
                this.currentDef = DEFINITIONS.ASSIGNED_VARIABLE_BASE;
                this.currentEvent = EVENTS.ASSIGNED_EVENT_BASE;
                try
                {
                    // Dispose errors are ignored, and Sim is set to null either way. Null is the
                    // state that the connect logic tests for.
                    Sim.Dispose();
                }
                catch { }
                Sim = null;
            }
            // This also removes the program's own variables such as (L:RouteZoom).
            // InitActiveJoysticks adds them again through AddAaoVariables.
            LocalVariables.Clear();
            buttonPanel.Children.Clear();
            axisPanel.Children.Clear();
            tvButtons.Items.Clear();
            currentConfig = null;
            airFile = null;
            bAutoScripts.IsEnabled = false;
            bGlobalScripts.IsEnabled = false;
            bGetLVars.IsEnabled = false;
            bGetEvents.IsEnabled = false;
            bWatchVars.IsEnabled = false;
            bFlightPlan.IsEnabled = false;
            ButtonConnect.Header = "Connect";
            ProcessingActive = false;
            topLabel.Content = "Connect to simulator";
            HandleLed(iConnect, false);
        }

        /// <summary>
        /// Empties all local variables and then puts back the program's own defaults. Afterwards
        /// (L:RouteZoom), (L:MfdPage) and (L:AaoButtonValue) always exist.
        /// </summary>
        public void ClearLocalVariables()
        {
            LocalVariables.Clear();
            AddAaoVariables();
        }

        /// <summary>
        /// Removes only the keys that contain a comma. Keys without a comma, such as the program's
        /// own (L:RouteZoom), are kept.
        /// </summary>
        public void ClearSimulatorLocalVariables()
        {
            List<string> toDelete = new List<string>();
            // The keys are copied into a list first, so entries can be removed while the loop runs
            // over that copy.
            toDelete.AddRange(LocalVariables.Keys);
            foreach (string lvar in toDelete)
            {
                if (lvar.Contains(","))
                {
                    LocalVariables.Remove(lvar);
                }
            }
        }

        /// <summary>
        /// Adds each of the three entries only when it is missing, so repeated calls keep the
        /// current values. The defaults are a route zoom of 80 and zero for the page and button
        /// values.
        /// </summary>
        public void AddAaoVariables()
        {
            if (!LocalVariables.ContainsKey("(L:RouteZoom)"))
            {
                LocalVariables.Add("(L:RouteZoom)", new LVarValue(80));
            }
            if (!LocalVariables.ContainsKey("(L:MfdPage)"))
            {
                LocalVariables.Add("(L:MfdPage)", new LVarValue(0));
            }
            if (!LocalVariables.ContainsKey("(L:AaoButtonValue)"))
            {
                LocalVariables.Add("(L:AaoButtonValue)", new LVarValue(0));
            }
        }

        /// <summary>
        /// Rebuilds all input handling for currentConfig. It resets collections and hooks, numbers
        /// every control, groups assignments per physical device, binds simulator IDs for attached
        /// controls, and adds UI controls. The joystick and processing timers are stopped at the
        /// start and restarted at the end, so they never run against half-built collections.
        /// </summary>
        public void InitActiveJoysticks()
        {
            joystickTimer.Stop();
            processingTimer.Stop();
            // mouseAssigned and keyboardAssigned start true and flip to false on first use. As a
            // result, each hook's action handler is attached at most once per rebuild.
            bool mouseAssigned = true;
            MouseHook.Stop();
            // The handler is detached before any new attach, so repeated rebuilds do not stack
            // duplicate subscriptions.
            MouseHook.OnMouseAction -= MouseHook_OnMouseAction;
            // The mouse yoke's buttons keep the hook running (ToggleMouseAction).
            if (mouseYokeActive != MOUSE_ACTION.NONE)
            {
                // This restart attaches no action handler. The handler is only added below, for a
                // MIDI button whose midiDeviceId is -9999.
                MouseHook.Start();
            }
            bool keyboardAssigned = true;
            KeyboardHook.Stop();
            KeyboardHook.OnKeyAction -= KeyboardHook_OnKeyAction;
            // Every per-profile collection and panel is emptied here. Without this, controls and
            // assignments from the previous profile would still receive input.
            keyboardAssignments.Clear();
            activeJoysticks.Clear();
            comboButtonCfgs.Clear();
            activeButtonCfgs.Clear();
            midiAxisCfgs.Clear();
            axisPanel.Children.Clear();
            buttonPanel.Children.Clear();
            tvButtons.Items.Clear();
            fastTurns.Clear();
            slowTurns.Clear();
            selectedAxis.Clear();
            selectedButtons.Clear(); 
            activeKeys.Clear();
            voiceControls.Clear();
            StopVoiceRecognition();
            // Voice recognition is stopped here and flagged on. It only starts again at the end if
            // any voice controls were collected.
            voiceRecognitionOn = true;
            AddAaoVariables();

            // clear event queue for new profile
            InputEvent dumpEvent;
            while (_InputEventQueue.TryDequeue(out dumpEvent)) ;
            // The input queue was drained above because queued events carry hash codes, and those
            // codes are handed out again from 1 below. Old events could otherwise hit the wrong
            // control. Without a config, only the reset, the tiller check and the timer restart
            // happen.
            if (currentConfig != null)
            {
                // Hash codes are sequential across the whole profile: each button, then that
                // button's combined key, then each axis, then each axis combined key. For button A
                // with a combo and button B, A gets 1, its combo 2 and B 3, and the axes continue
                // from 4.
                controlsHashCode = 1;
                foreach (GlobalHotkey button in currentConfig.buttons)
                {
                    button.SetHashcode(controlsHashCode++);
                    if (button.combinedKey != null)
                    {
                        button.combinedKey.SetHashcode(controlsHashCode++);
                    }
                    // InitButton runs before the hook checks. fastTurns, slowTurns and
                    // voiceControls were emptied above and are read only after this loop, so they
                    // are filled here.
                    InitButton(button);
                    // start listening for Mouse events if needed
                    if (button.ButtonType == BUTTON_TYPE.MIDI  && button.midiDeviceId == -9999 && mouseAssigned)
                    {
                        mouseAssigned = false;
                        MouseHook.Start();
                        MouseHook.OnMouseAction += new MouseHook.MouseAction(MouseHook_OnMouseAction);
                    }
                    // start listening for keyboard events if needed
                    if ((button.ButtonType == BUTTON_TYPE.KEYBOARD || (button.combinedKey != null && button.combinedKey.ButtonType == BUTTON_TYPE.KEYBOARD)) && keyboardAssigned)
                    {
                        keyboardAssigned = false;
                        KeyboardHook.Start();
                        KeyboardHook.OnKeyAction += new KeyboardHook.KeyAction(KeyboardHook_OnKeyAction);
                    }
                }
                // tie "fast" and "slow" turns together and kill timeouts for slow turns
                foreach(GlobalHotkey button in slowTurns)
                {
                    // A slow turn takes the timeout of the fast turn that has the same
                    // AssignmentId. A slow turn with no such partner gets a timeout of 0.
                    if (fastTurns.ContainsKey(button.AssignmentId))
                    {
                        button.timeoutMs = fastTurns[button.AssignmentId].timeoutMs;
                    }
                    else
                    {
                        button.timeoutMs = 0;
                    }
                }

                foreach (GlobalAxis axis in currentConfig.axis)
                {
                    axis.SetHashcode(controlsHashCode++);
                    axis.InitializeValueStack();
                    // MIDI axes are always marked as attached and get an active control without
                    // any device lookup. They are also collected in midiAxisCfgs.
                    if (axis.AxisType == AXIS_TYPE.MIDI)
                    {
                        axis.deviceAttached = true;
                        axis.myControl = new JoystickAxisControl(axis, true);
                        axis.myControl.OnSelect += MyAxisControl_OnSelect;
                        axis.myControl.OnDeSelect += MyAxisControl_OnDeSelect;
                        axis.myControl.MouseDoubleClick += MyAxisControl_MouseDoubleClick;
                        axisPanel.Children.Add(axis.myControl);
                        midiAxisCfgs.Add(axis);
                    }
                }

                // 14/09/21 - it is way too confusing when a profile uses both device ID and InstanceIDs in its assignments
                // so we will stop legacy support and assume that all profiles are using InstanceIDs

                // associate configs with connected joysticks and vice-versa
                foreach (ActiveJoystick device in allJoysticks)
                {
                    // Each device is either a DirectInput joystick, matched by InstanceGuid, or a
                    // gamepad, matched by gamePadGuid. Every assignment that matches the device is
                    // added to a single ActiveJoystick for that device.
                    if (device.joystick != null)
                    {

                        // In the joystick branch, only the buttons' combined keys are matched to
                        // the device here.
                        foreach (GlobalHotkey button in currentConfig.buttons)
                        {
                            if (button.combinedKey != null && button.combinedKey.ButtonType == BUTTON_TYPE.JOYSTICK)
                            {
                                if (device.joystick.Information.InstanceGuid.Equals(button.combinedKey.GetJoystickGuid()))
                                {
                                    button.combinedKey.deviceAttached = true;
                                    // The pattern repeats: an ActiveJoystick for the same device
                                    // is looked up in activeJoysticks. If one exists, the config
                                    // is added to it; if not, a new one is created with that
                                    // config. This keeps one entry per physical device.
                                    bool noMatch = true;
                                    foreach (ActiveJoystick activeStick in activeJoysticks)
                                    {
                                        if (activeStick.joystick != null && activeStick.joystick.Information.InstanceGuid.Equals(device.joystick.Information.InstanceGuid))
                                        {
                                            activeStick.AddComboButtonConfig(button.combinedKey);
                                            noMatch = false;
                                            break;
                                        }
                                    }
                                    if (noMatch)
                                    {
                                        ActiveJoystick newJoystick = new ActiveJoystick(device.joystick);
                                        newJoystick.AddComboButtonConfig(button.combinedKey);
                                        activeJoysticks.Add(newJoystick);
                                    }
                                }
                            }
                        }
                        // A joystick axis on this device gets an active control and is marked as
                        // attached. Its combined key is matched on its own, even when the axis
                        // itself belongs to another device.
                        foreach (GlobalAxis axis in currentConfig.axis)
                        {
                            if (axis.AxisType == AXIS_TYPE.JOYSTICK)
                            {
                                if (device.joystick.Information.InstanceGuid.Equals(axis.GetJoystickGuid()))
                                {
                                    axis.deviceAttached = true;
                                    axis.myControl = new JoystickAxisControl(axis, true);
                                    axis.myControl.OnSelect += MyAxisControl_OnSelect;
                                    axis.myControl.OnDeSelect += MyAxisControl_OnDeSelect;
                                    axis.myControl.MouseDoubleClick += MyAxisControl_MouseDoubleClick;
                                    axisPanel.Children.Add(axis.myControl);
                                    bool noMatch = true;
                                    foreach (ActiveJoystick activeStick in activeJoysticks)
                                    {
                                        if (activeStick.joystick != null && activeStick.joystick.Information.InstanceGuid.Equals(device.joystick.Information.InstanceGuid))
                                        {
                                            activeStick.AddAxisConfig(axis);
                                            noMatch = false;
                                            break;
                                        }
                                    }
                                    if (noMatch)
                                    {
                                        ActiveJoystick newJoystick = new ActiveJoystick(device.joystick, axis);
                                        activeJoysticks.Add(newJoystick);
                                    }

                                }
                            }
                            // add combo button assignments
                            if (axis.combinedKey != null)
                            {
                                if (device.joystick.Information.InstanceGuid.Equals(axis.combinedKey.GetJoystickGuid()))
                                {
                                    axis.combinedKey.deviceAttached = true;
                                    bool noMatch = true;
                                    foreach (ActiveJoystick activeStick in activeJoysticks)
                                    {
                                        if (activeStick.joystick != null && activeStick.joystick.Information.InstanceGuid.Equals(device.joystick.Information.InstanceGuid))
                                        {
                                            activeStick.AddComboButtonConfig(axis.combinedKey);
                                            noMatch = false;
                                            break;
                                        }
                                    }
                                    if (noMatch)
                                    {
                                        ActiveJoystick newJoystick = new ActiveJoystick(device.joystick);
                                        newJoystick.AddComboButtonConfig(axis.combinedKey);
                                        activeJoysticks.Add(newJoystick);

                                    }
                                }
                            }
                        }


                    }
                    else if (device.gamepad != null)
                    {
                        foreach (GlobalHotkey button in currentConfig.buttons)
                        {
                            if (button.ButtonType == BUTTON_TYPE.JOYSTICK)
                            {
                                // Gamepad buttons get their active control here. After each
                                // addition the device's buttons are sorted again.
                                if (device.gamePadGuid.Equals(button.GetJoystickGuid()))
                                {
                                    button.deviceAttached = true;
                                    button.myControl = new ButtonEventControl(button, true);
                                    button.myControl.OnSelect += ButtonControl_OnSelect;
                                    button.myControl.OnDeSelect += ButtonControl_OnDeSelect;
                                    button.myControl.MouseDoubleClick += ButtonControl_MouseDoubleClick;
                                    buttonPanel.Children.Add(button.myControl);

                                    bool noMatch = true;
                                    foreach (ActiveJoystick activeStick in activeJoysticks)
                                    {
                                        if (activeStick.gamepad != null && activeStick.gamePadGuid.Equals(device.gamePadGuid))
                                        {
                                            activeStick.AddButtonConfig(button);
                                            activeStick.SortButtons();
                                            noMatch = false;
                                            break;
                                        }
                                    }
                                    if (noMatch)
                                    {
                                        ActiveJoystick newJoystick = new ActiveJoystick(device.gamepad, device.gamePadGuid, button);
                                        activeJoysticks.Add(newJoystick);
                                    }
                                }
                                // add combo button assignments
                                if (button.combinedKey != null)
                                {
                                    if (device.gamePadGuid.Equals(button.combinedKey.GetJoystickGuid()))
                                    {
                                        button.combinedKey.deviceAttached = true;
                                        bool noMatch = true;
                                        foreach (ActiveJoystick activeStick in activeJoysticks)
                                        {
                                            if (activeStick.gamepad != null && activeStick.gamePadGuid.Equals(device.gamePadGuid))
                                            {
                                                activeStick.AddComboButtonConfig(button.combinedKey);
                                                noMatch = false;
                                                break;
                                            }
                                        }
                                        if (noMatch)
                                        {
                                            ActiveJoystick newJoystick = new ActiveJoystick(device.gamepad, device.gamePadGuid);
                                            newJoystick.AddComboButtonConfig(button.combinedKey);
                                            activeJoysticks.Add(newJoystick);

                                        }
                                    }
                                }
                            }
                        }
                        // Gamepad axes and their combined keys follow the same matching and
                        // grouping as in the joystick branch.
                        foreach (GlobalAxis axis in currentConfig.axis)
                        {
                            if (axis.AxisType == AXIS_TYPE.JOYSTICK)
                            {
                                if (device.gamePadGuid.Equals(axis.GetJoystickGuid()))
                                {
                                    axis.deviceAttached = true;
                                    axis.myControl = new JoystickAxisControl(axis, true);
                                    axis.myControl.OnSelect += MyAxisControl_OnSelect;
                                    axis.myControl.OnDeSelect += MyAxisControl_OnDeSelect;
                                    axis.myControl.MouseDoubleClick += MyAxisControl_MouseDoubleClick;
                                    axisPanel.Children.Add(axis.myControl);

                                    bool noMatch = true;
                                    foreach (ActiveJoystick activeStick in activeJoysticks)
                                    {
                                        if (activeStick.gamePadGuid.Equals(device.gamePadGuid))
                                        {
                                            activeStick.AddAxisConfig(axis);
                                            noMatch = false;
                                            break;
                                        }
                                    }
                                    if (noMatch)
                                    {
                                        ActiveJoystick newJoystick = new ActiveJoystick(device.gamepad, device.gamePadGuid, axis);
                                        activeJoysticks.Add(newJoystick);
                                    }

                                }
                            }
                            // add combo button assignments
                            if (axis.combinedKey != null)
                            {
                                if (device.gamePadGuid.Equals(axis.combinedKey.GetJoystickGuid()))
                                {
                                    axis.combinedKey.deviceAttached = true;

                                    bool noMatch = true;
                                    foreach (ActiveJoystick activeStick in activeJoysticks)
                                    {
                                        if (activeStick.gamePadGuid.Equals(device.gamePadGuid))
                                        {
                                            activeStick.AddComboButtonConfig(axis.combinedKey);
                                            noMatch = false;
                                            break;
                                        }
                                    }
                                    if (noMatch)
                                    {
                                        if (noMatch)
                                        {
                                            ActiveJoystick newJoystick = new ActiveJoystick(device.gamepad, device.gamePadGuid);
                                            newJoystick.AddComboButtonConfig(axis.combinedKey);
                                            activeJoysticks.Add(newJoystick);

                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // eventasscount groups simulator axis bindings by DuplicationKey, so that any key
                // used by more than one binding can be flagged afterwards.
                Dictionary<string, List<FlightSimAxis>> eventasscount = new Dictionary<string, List<FlightSimAxis>>();
                foreach (GlobalAxis cfgaxis in currentConfig.axis)
                {
                    if (cfgaxis.combinedKey != null)
                    {
                        // Axis combined keys are numbered after all the axes and are marked as
                        // attached without any device check. Keyboard ones register themselves.
                        // Each is added to comboButtonCfgs only if no entry with the same
                        // AssignmentId exists yet.
                        cfgaxis.combinedKey.SetHashcode(controlsHashCode++);
                        // assume combinedKey deviceAttached
                        cfgaxis.combinedKey.deviceAttached = true;
                        if (cfgaxis.combinedKey.ButtonType == BUTTON_TYPE.KEYBOARD)
                        {
                            cfgaxis.combinedKey.Register();
                        }
                        bool combinedMatchFound = false;
                        foreach (GlobalHotkey combo in comboButtonCfgs)
                        {
                            if (combo.AssignmentId == cfgaxis.combinedKey.AssignmentId)
                            {
                                combinedMatchFound = true;
                                break;
                            }
                        }
                        if (!combinedMatchFound)
                        {
                            comboButtonCfgs.Add(cfgaxis.combinedKey);
                        }

                    }
                    // Only attached axes are bound. duplicateAssignment is reset first, because
                    // its value from the previous profile would otherwise remain.
                    if (cfgaxis.deviceAttached)
                    {
                        FlightSimAxis assignment = cfgaxis.assignedAxis;
                        if (assignment != null)
                        {
                            assignment.duplicateAssignment = false;
                            if (assignment.SimulatorVariableName != null)
                            {
                                // The post-increment binds with the current ID and then advances
                                // it. Two variable axes starting at the base get base and base+1,
                                // and the next profile load reuses these only after disconnect
                                // resets the counters.
                                assignment.Bind(Sim.Connect, currentDef++);
                                if (!eventasscount.ContainsKey(assignment.DuplicationKey))
                                {
                                    eventasscount.Add(assignment.DuplicationKey, new List<FlightSimAxis>());
                                }
                                eventasscount[assignment.DuplicationKey].Add(assignment);
                            }
                            if (assignment.SimulatorEventName != null)
                            {
                                // Event names that the profile recognises as scripts get no
                                // SimConnect event ID, but they still count toward duplicate
                                // detection.
                                if (!profile.IsScript(assignment.SimulatorEventName))
                                {
                                    assignment.Bind(Sim.Connect, currentEvent++);
                                }
                                if (!eventasscount.ContainsKey(assignment.DuplicationKey))
                                {
                                    eventasscount.Add(assignment.DuplicationKey, new List<FlightSimAxis>());
                                }
                                eventasscount[assignment.DuplicationKey].Add(assignment);
                            }
                        }

                    }
                    else
                    {
                        // Unattached axes get an inactive control so that they stay visible and
                        // editable. They are never bound.
                        cfgaxis.myControl = new JoystickAxisControl(cfgaxis, false);
                        cfgaxis.myControl.MouseDoubleClick += MyAxisControl_MouseDoubleClick;
                        cfgaxis.myControl.OnSelect += MyAxisControl_OnSelect;
                        cfgaxis.myControl.OnDeSelect += MyAxisControl_OnDeSelect;
                        axisPanel.Children.Add(cfgaxis.myControl);
                    }
                }
                // Every binding in a group of two or more is flagged. If two axes share a key,
                // both are marked as duplicates.
                foreach (string key in eventasscount.Keys)
                {
                    if (eventasscount[key].Count > 1)
                    {
                        foreach (FlightSimAxis assignment in eventasscount[key])
                        {
                            assignment.duplicateAssignment = true;
                        }
                    }
                }

                foreach (GlobalHotkey button in currentConfig.buttons)
                {
                    if (button.deviceAttached)
                    {
                        // Only SINGLE (SimConnect) events need a bound event ID. Other command
                        // types are left unbound.
                        if (button.downEvent != null && button.downEvent.type == FS_EVENT_TYPE.SINGLE)
                        {
                            button.downEvent.Bind(Sim.Connect, currentEvent++);
                        }
                        if (button.upEvent != null && button.upEvent.type == FS_EVENT_TYPE.SINGLE)
                        {
                            button.upEvent.Bind(Sim.Connect, currentEvent++);
                        }
                    }
                    else
                    {
                        // Unattached buttons get an inactive control and no event IDs.
                        button.myControl = new ButtonEventControl(button, false);
                        button.myControl.MouseDoubleClick += ButtonControl_MouseDoubleClick;
                        button.myControl.OnSelect += ButtonControl_OnSelect;
                        button.myControl.OnDeSelect += ButtonControl_OnDeSelect;
                        buttonPanel.Children.Add(button.myControl);
                    }
                }
                if (voiceControls.Count > 0)
                {
                    StartVoiceRecognition();

                }
                // Sorting happens after all controls are added. The tree views are then applied
                // when the profile asks for them.
                SortAxisPanel();
                SortButtonPanel();
                if (profile.ButtonPanelTreeViewMode)
                {
                    bTreePanels_Click(null, null);
                }
                if (profile.AxisPanelTreeViewMode)
                {
                    bTreeAxisPanels_Click(null, null);
                }

            }
            // The tiller check and the timer restart run whether or not a profile is loaded.
            CheckForTiller();

            joystickTimer.Start();
            processingTimer.Start();
        }

        /// <summary>
        /// Runs on the keyboard hook's callback. It only updates activeKeys and queues events; the
        /// actual actions are handled by whatever drains _InputEventQueue.
        /// </summary>
        private void KeyboardHook_OnKeyAction(KeyArgs _args)
        {
            if (_args.type == KeyboardMessages.WM_KEYDOWN)
            {
                // The key is only added when it is not already held, so auto-repeated key-downs do
                // not add it twice. Each one still triggers KeypressCheck.
                if (!activeKeys.Contains(_args.key))
                {
                    activeKeys.Add(_args.key);
                }
                KeypressCheck();
            }
            else
            {
                // On key-up, the release check runs before the key is removed. With Ctrl+F held,
                // releasing F is checked against {Ctrl, F}, so the Ctrl+F assignment still matches
                // and gets its UP event. A release of a key not in the set is ignored.
                if (activeKeys.Contains(_args.key))
                {
                    KeyreleaseCheck();
                    activeKeys.Remove(_args.key);
                }
            }
        }

        /// <summary>
        /// Combined-key assignments are checked before single keys, and the first match queues one
        /// DOWN event and stops. A combo therefore wins over a single-key assignment checked at the
        /// same moment.
        /// </summary>
        private void KeypressCheck()
        {
            if (currentConfig == null)
            {
                return;
            }
            foreach (GlobalHotkey combo in comboButtonCfgs)
            {
                if (combo.IsAssignedKeys(activeKeys))
                {

                    _InputEventQueue.Enqueue(new KeyboardEvent(combo.KeyHashCode, BUTTON_ACTION.DOWN));
                    return;
                }
            }
            foreach (GlobalHotkey singleKey in keyboardAssignments)
            {
                if (singleKey.IsAssignedKeys(activeKeys))
                {
                    _InputEventQueue.Enqueue(new KeyboardEvent(singleKey.KeyHashCode, BUTTON_ACTION.DOWN));
                    return;
                }
            }
        }

        /// <summary>
        /// Mirrors KeypressCheck with UP events and runs while the released key is still in
        /// activeKeys, so the same assignment that matched on press matches here.
        /// </summary>
        private void KeyreleaseCheck()
        {
            if (currentConfig == null)
            {
                return;
            }
            foreach (GlobalHotkey combo in comboButtonCfgs)
            {
                if (combo.IsAssignedKeys(activeKeys))
                {

                    _InputEventQueue.Enqueue(new KeyboardEvent(combo.KeyHashCode, BUTTON_ACTION.UP));
                    return;
                }
            }
            foreach (GlobalHotkey singleKey in keyboardAssignments)
            {
                if (singleKey.IsAssignedKeys(activeKeys))
                {
                    _InputEventQueue.Enqueue(new KeyboardEvent(singleKey.KeyHashCode, BUTTON_ACTION.UP));
                    return;
                }
            }
        }
    }
}
