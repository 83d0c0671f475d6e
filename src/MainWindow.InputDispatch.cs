using System;
using System.Collections.Generic;
using System.Windows;
using TormeLia.Helpers;
using TormeLia.Scripting;
using TormeLia.SimConnectDefinitions;
using TormeLia.VoiceControl;
using Microsoft.FlightSimulator.SimConnect;

namespace TormeLia
{
    /// <summary>
    ///     Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow
    {
        /// <summary>
        /// One entry per MIDI control, kept the way the learn dialogs keep theirs, so Update gives
        /// the turn direction the assignment was learned with.
        /// </summary>
        private List<MidiEvent> midiEventList = new List<MidiEvent>();

        /// <summary>
        /// DateTime ticks of the last voice push-to-talk release.
        /// </summary>
        private long pttReleaseTicks;

        /// <summary>
        /// Takes every queued input and hands it to the assignments whose id it carries, then
        /// serves the buttons still held. Input that matches no assignment is dropped.
        /// </summary>
        private void ProcessingTimer_Tick(object sender, EventArgs e)
        {
            InputEvent inputEvent;
            while (_InputEventQueue.TryDequeue(out inputEvent))
            {
                string eventId = inputEvent.EventId();
                BUTTON_ACTION action = inputEvent.action;
                if (inputEvent is MidiEvent)
                {
                    MidiEvent midiEvent = (MidiEvent)inputEvent;
                    // Voice commands pass only while push-to-talk is on. A phrase is recognised
                    // after it was spoken, so they still count for the release delay after it.
                    if (midiEvent is VoiceEvent && !voiceRecognitionOn && inputEvent.timestamp - pttReleaseTicks > profile.PttReleaseDelay * 10000L)
                    {
                        continue;
                    }
                    bool known = false;
                    foreach (MidiEvent knownEvent in midiEventList)
                    {
                        if (knownEvent.Equals(midiEvent))
                        {
                            known = true;
                            knownEvent.Update(midiEvent);
                            midiEvent = knownEvent;
                            break;
                        }
                    }
                    if (!known)
                    {
                        midiEventList.Add(midiEvent);
                    }

                    // With channel priority the assignments of real devices leave the device id
                    // out (GlobalHotkey.AssignmentId, GlobalAxis.AssignmentId).
                    if (!(midiEvent is VoiceEvent) && midiEvent.deviceId >= 0 && profile.MidiChannelPriority)
                    {
                        eventId = midiEvent.ShortEventId();
                    }
                    else
                    {
                        eventId = midiEvent.EventId();
                    }

                    if (midiEvent.eventType == MidiEventType.NOTE_CC)
                    {
                        foreach (GlobalAxis axisConfig in midiAxisCfgs)
                        {
                            // The axis id leaves out the encoder type that ends the event id.
                            if (axisConfig.AssignmentId + midiEvent.encoderType == eventId)
                            {
                                SendMidiAxis(axisConfig, midiEvent.eventData);
                            }
                        }
                    }
                    // MIDI carries no action: 127 presses and any other value releases. Turns,
                    // mouse clicks and wheel steps are presses that expire.
                    action = (midiEvent.encoderType == MidiEncoderType.CLICK && !midiEvent.Clicked) ? BUTTON_ACTION.UP : BUTTON_ACTION.DOWN;
                }

                // Combos are settled before the buttons, so a button pressed together with its
                // combo already sees the combo held.
                foreach (GlobalHotkey combo in comboButtonCfgs)
                {
                    if (action == BUTTON_ACTION.DOWN && combo.AssignmentId == eventId)
                    {
                        // A held key repeats its key down; only the first one counts.
                        if (inputEvent is KeyboardEvent && combo.repeatCounter > 0)
                        {
                            continue;
                        }
                        combo.Clicked(WindowState, false);
                        if (!pressedComboHotkeys.Contains(combo.AssignmentId))
                        {
                            pressedComboHotkeys.Add(combo.AssignmentId);
                        }
                        else if (combo.comboIsToggle)
                        {
                            pressedComboHotkeys.Remove(combo.AssignmentId);
                        }
                    }
                    else if (action == BUTTON_ACTION.UP && combo.AssignmentIdUp == eventId)
                    {
                        combo.Released(WindowState, inputEvent.timestamp, false);
                        if (!combo.comboIsToggle)
                        {
                            pressedComboHotkeys.Remove(combo.AssignmentId);
                        }
                    }
                }

                if (action == BUTTON_ACTION.DOWN)
                {
                    foreach (GlobalHotkey ghk in slowTurns)
                    {
                        // Simulator keys act through the simulator alone (simconnect_OnRecvEvent).
                        if (ghk.AssignmentId != eventId || ghk.isSimKey || ComboBlocks(ghk.combinedKey))
                        {
                            continue;
                        }
                        // timeoutMs is set only when a fast turn shares the id (InitActiveJoysticks);
                        // the lookup fails when channel priority was switched since then.
                        GlobalHotkey fastTurn = null;
                        if (ghk.timeoutMs > 0)
                        {
                            fastTurns.TryGetValue(ghk.AssignmentId, out fastTurn);
                        }
                        if (inputEvent is KeyboardEvent && (ghk.repeatCounter > 0 || (fastTurn != null && fastTurn.repeatCounter > 0)))
                        {
                            continue;
                        }
                        // A turn that follows the last one of the same control within the fast
                        // turn's timeout goes to the fast turn assignment.
                        GlobalHotkey target = ghk;
                        if (fastTurn != null && inputEvent.timestamp - ghk.lastTriggerTicks < ghk.timeoutMs * 10000)
                        {
                            target = fastTurn;
                        }
                        ghk.lastTriggerTicks = inputEvent.timestamp;
                        PressButton(target, inputEvent.timestamp);
                    }
                }
                else
                {
                    // Only a button that was pressed is released, whatever its combo does now.
                    foreach (GlobalHotkey ghk in activeButtonCfgs)
                    {
                        if (ghk.repeatCounter > 0 && ghk.AssignmentIdUp == eventId && !ghk.isSimKey)
                        {
                            ReleaseButton(ghk, inputEvent.timestamp);
                        }
                    }
                }
            }

            // Held buttons: inputs that send no release expire, long clicks fire once their
            // timeout has passed, and the others repeat as their assignment says. Simulator keys
            // repeat by the simulator's own repeat.
            foreach (GlobalHotkey ghk in activeButtonCfgs)
            {
                if (ghk.repeatCounter == 0 || ghk.isSimKey)
                {
                    continue;
                }
                if (ghk.Expired)
                {
                    // The press time is kept, so the next turn measures its gap from this one.
                    ReleaseButton(ghk, ghk.lastTriggerTicks);
                }
                else if (ghk.longClick)
                {
                    if (!ghk.longClickFired && DateTime.Now.Ticks - ghk.lastTriggerTicks > ghk.longClickTimeoutMs * 10000)
                    {
                        ghk.longClickFired = true;
                        CallKeyAction(ghk.downEvent);
                        if (ghk.HasVirtualKey())
                        {
                            SendVirtualKeys(ghk);
                        }
                    }
                }
                else if (ghk.RepeatNow)
                {
                    for (int i = 0; i < ghk.adaptiveMult; i++)
                    {
                        CallKeyAction(ghk.downEvent);
                        if (ghk.HasVirtualKey())
                        {
                            SendVirtualKeys(ghk);
                        }
                    }
                }
            }

            // Trigger-mode MIDI axes fire and repeat by tick from their last value, like the
            // joystick axes in JoystickTimer_Tick, where a variable axis takes the value path
            // unless the simulator is paused.
            foreach (GlobalAxis axisConfig in midiAxisCfgs)
            {
                FlightSimAxis axis = axisConfig.assignedAxis;
                if (Sim != null && axis != null && axis.TriggerMode && (axis.SimulatorVariableName == null || simpaused) && !ComboBlocks(axisConfig.combinedKey))
                {
                    axval.dValue = axis.Translate(axisConfig.CurrentValue);
                    TriggerAxis(axisConfig, axis);
                }
            }
        }

        /// <summary>
        /// A long click sends nothing on the press; the tick fires its down event (the long click)
        /// once the timeout has passed.
        /// </summary>
        private void PressButton(GlobalHotkey ghk, long timestamp)
        {
            ghk.Clicked(WindowState, profile.FindButton);
            // The press time starts the long click wait and the expiry of inputs without release.
            ghk.PrepareClick(timestamp);
            if (!ghk.longClick)
            {
                CallKeyAction(ghk.downEvent);
                if (ghk.HasVirtualKey())
                {
                    SendVirtualKeys(ghk);
                }
            }
        }

        /// <summary>
        /// A long click let go before its timeout is a short click and sends the up event; once
        /// the long click has fired, the release sends nothing.
        /// </summary>
        private void ReleaseButton(GlobalHotkey ghk, long timestamp)
        {
            bool longClickFired = ghk.longClickFired;
            bool keysDown = ghk.HasVirtualKey() && (!ghk.longClick || longClickFired);
            ghk.Released(WindowState, timestamp, profile.FindButton);
            if (!longClickFired)
            {
                CallKeyAction(ghk.upEvent);
            }
            if (keysDown)
            {
                ReleaseVirtualKeys(ghk);
            }
        }

        /// <summary>
        /// A combo that suppresses its event blocks while it is held; any other combo blocks while
        /// it is not held.
        /// </summary>
        private bool ComboBlocks(GlobalHotkey combinedKey)
        {
            if (combinedKey == null)
            {
                return false;
            }
            if (combinedKey.comboSuppressesEvent)
            {
                return pressedComboHotkeys.Contains(combinedKey.AssignmentId);
            }
            return !pressedComboHotkeys.Contains(combinedKey.AssignmentId);
        }

        /// <summary>
        /// MIDI axes run 0 to 127 and are sent like joystick axes (JoystickTimer_Tick), without
        /// the tiller rule and the merge of duplicate assignments. Trigger-mode event axes only
        /// keep their value here; ProcessingTimer_Tick fires them (TriggerAxis).
        /// </summary>
        private void SendMidiAxis(GlobalAxis axisConfig, int value)
        {
            FlightSimAxis axis = axisConfig.assignedAxis;
            if (axis == null || ComboBlocks(axisConfig.combinedKey))
            {
                return;
            }
            if (WindowState != WindowState.Minimized && value != axisConfig.CurrentValue)
            {
                axisConfig.myControl.HandleAxisValue(value);
            }
            axisConfig.CurrentValue = value;
            axval.dValue = axis.Translate(axisConfig.CurrentValue);
            if (simpaused || (axis.onChangeOnly && axis.lastValue == axval.dValue))
            {
                return;
            }
            if (axis.SimulatorVariableName != null)
            {
                axis.lastValue = axval.dValue;
                Sim.SetDataOnSimObject(axis.attachedDefinition, SimConnect.SIMCONNECT_OBJECT_ID_USER, SIMCONNECT_DATA_SET_FLAG.DEFAULT, axval);
            }
            else if (axis.SimulatorEventName != null && !axis.TriggerMode)
            {
                if (axis.attachedEvent == EVENTS.NO_EVENT) // script axis
                {
                    // Script axes are queued only when the rounded value changes.
                    axval.dValue = Math.Round(axval.dValue);
                    if (axis.lastValue != axval.dValue)
                    {
                        axis.lastValue = axval.dValue;
                        ScriptHandler.Instance._scriptFiFo.Enqueue(new ScriptCall(axval.dValue, axis.SimulatorEventName));
                    }
                }
                else
                {
                    axis.lastValue = axval.dValue;
                    Sim.TransmitClientEvent(SimConnect.SIMCONNECT_OBJECT_ID_USER, axis.attachedEvent, EncodeDouble(axval.dValue), NOTIFICATION_GROUPS.EVENT_GROUP, SIMCONNECT_EVENT_FLAG.DEFAULT);
                }
            }
        }

        /// <summary>
        /// Runs one event of an assignment RollMultiplier times. The program's own events are
        /// handled here; scripts, LVars and HTML events go to the script handler; simulator events
        /// go to the simulator with ValueToSet as data.
        /// </summary>
        private void CallKeyAction(FlightSimEvent keyEvent)
        {
            if (keyEvent == null || keyEvent.SimulatorEventName == null || keyEvent.SimulatorEventName.Length == 0)
            {
                return;
            }
            // Events stored without a multiplier hold 0, which the change dialog shows as 1.
            int roll = keyEvent.RollMultiplier > 0 ? keyEvent.RollMultiplier : 1;
            for (int i = 0; i < roll; i++)
            {
                if (keyEvent.IsAaoVirtualEvent)
                {
                    // The generic MIDI clicks run as script code, which queues them as MIDI input.
                    if (keyEvent.SimulatorEventName.StartsWith("(MIDI"))
                    {
                        ScriptHandler.Instance.ExecuteRemoteScriptCode(keyEvent.SimulatorEventName);
                    }
                    else
                    {
                        ProcessAaoVirtualEvent(keyEvent.SimulatorEventName);
                    }
                }
                else if (keyEvent.type == FS_EVENT_TYPE.SCRIPT)
                {
                    ScriptHandler.Instance.ExecuteRemoteScript(keyEvent.SimulatorEventName, keyEvent.ValueToSet);
                }
                else if (keyEvent.type == FS_EVENT_TYPE.LVAR)
                {
                    ScriptHandler.Instance.ExecuteRemoteScriptCode(keyEvent.ValueToSet + " (>L:" + keyEvent.SimulatorEventName + ", Number)");
                }
                else if (keyEvent.type == FS_EVENT_TYPE.HTML)
                {
                    ScriptHandler.Instance.ExecuteRemoteScriptCode(keyEvent.ValueToSet + " (>H:" + keyEvent.SimulatorEventName + ")");
                }
                else
                {
                    Sim.TransmitClientEvent(SimConnect.SIMCONNECT_OBJECT_ID_USER, keyEvent.attachedEvent, EncodeDouble(keyEvent.ValueToSet), NOTIFICATION_GROUPS.EVENT_GROUP, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
                }
            }
        }

        /// <summary>
        /// The program's own events (AAO_...). The script handler calls this from its own thread
        /// for (>K:AAO_...) commands. An unknown name does nothing.
        /// </summary>
        public void ProcessAaoVirtualEvent(string eventName)
        {
            switch (eventName)
            {
                case "AAO_MOUSE_YOKE_TOGGLE":
                    ToggleMouseAction(MOUSE_ACTION.YOKE);
                    break;
                case "AAO_MOUSE_RUDDER_TOGGLE":
                    ToggleMouseAction(MOUSE_ACTION.RUDDER);
                    break;
                case "AAO_MOUSE_THROTTLES_TOGGLE":
                    ToggleMouseAction(MOUSE_ACTION.THROTTLE);
                    break;
                case "AAO_MOUSE_SPOILERS_TOGGLE":
                    ToggleMouseAction(MOUSE_ACTION.SPOILERS);
                    break;
                case "AAO_MOUSE_CENTER":
                    // Like a left click in MouseHook_MouseAction: tracking and cursor go back to the
                    // centre of the simulator window while the axes keep their values ('trim').
                    if (mouseYokeActive != MOUSE_ACTION.NONE)
                    {
                        var rect = GetSimulatorWindow();
                        lastMouseX = rect.Location.X + (rect.Width - rect.Left) / 2;
                        lastMouseY = rect.Location.Y + (rect.Height - rect.Top) / 2;
                        SetCursorPos(Convert.ToInt32(lastMouseX), Convert.ToInt32(lastMouseY));
                    }
                    break;
                // Only the desktop gauges have windows; their handler reads the queue on its own
                // thread.
                case "AAO_MINIMIZE_FIPS":
                    if (desktopFipHandler != null)
                    {
                        desktopFipHandler._windowStateRequest.Enqueue(WINDOW_STATE_ACTION.MINIMIZE_FIPS);
                    }
                    break;
                case "AAO_MAXIMIZE_FIPS":
                    if (desktopFipHandler != null)
                    {
                        desktopFipHandler._windowStateRequest.Enqueue(WINDOW_STATE_ACTION.MAXIMIZE_FIPS);
                    }
                    break;
                case "AAO_TOGGLE_FIPS":
                    if (desktopFipHandler != null)
                    {
                        desktopFipHandler._windowStateRequest.Enqueue(WINDOW_STATE_ACTION.TOGGLE_FIPS);
                    }
                    break;
                // Push-to-talk: recognised voice commands pass only while it is held (see
                // ProcessingTimer_Tick). InitButton switches it off when a profile uses it.
                case "AAO_VOICEREC_ON":
                    voiceRecognitionOn = true;
                    break;
                case "AAO_VOICEREC_OFF":
                    voiceRecognitionOn = false;
                    pttReleaseTicks = DateTime.Now.Ticks;
                    break;
                // The script handler runs the checklist commands from its script queue.
                case "AAO_CL_CHECKED":
                case "AAO_CL_STOP":
                    ScriptHandler.Instance._scriptFiFo.Enqueue(new ScriptCall(0, eventName));
                    break;
            }
        }

        /// <summary>
        /// The same toggle again switches mouse control off; another one switches to it. The five
        /// mouse axes are bound on each start, so they use ids of the current connection and start
        /// from their rest positions. While a mode is on, MouseHook_MouseAction serves the mouse
        /// buttons (re-centre and pause).
        /// </summary>
        private void ToggleMouseAction(MOUSE_ACTION action)
        {
            if (mouseYokeActive == action)
            {
                mouseYokeActive = MOUSE_ACTION.NONE;
                MouseHook.OnMouseAction -= MouseHook_MouseAction;
                return;
            }
            currentMouseAxis = new MouseAxis();
            currentEvent = currentMouseAxis.BindAllAxis(Sim.Connect, currentEvent);
            var mousePos = GetMousePosition();
            lastMouseX = mousePos.X;
            lastMouseY = mousePos.Y;
            if (mouseYokeActive == MOUSE_ACTION.NONE)
            {
                MouseHook.Start();
                MouseHook.OnMouseAction += MouseHook_MouseAction;
            }
            mouseYokeActive = action;
        }

        /// <summary>
        /// Event data is an unsigned 32-bit field; negative values go in two's complement, so -1
        /// becomes 0xFFFFFFFF.
        /// </summary>
        private uint EncodeDouble(double val)
        {
            if (val >= 0)
            {
                return Convert.ToUInt32(val);
            }
            return unchecked((uint)Convert.ToInt32(val));
        }
    }
}
