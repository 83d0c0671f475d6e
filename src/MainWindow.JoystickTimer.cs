/*
 * Polls input once per timer tick and forwards it to the simulator. First, mouse movement since
 * the previous tick is added to whichever axis the mouse yoke mode selects, and that axis is sent
 * as a sim event. Next, each active joystick or gamepad is polled. Button and POV changes are
 * queued on _InputEventQueue as JoystickEvent objects. Axis readings are translated and sent as
 * sim data, sim events or script calls, or passed to TriggerAxis. Axes flagged as duplicate
 * assignments are collected across all devices and resolved after the device loop, so that only
 * the value with the largest magnitude reaches each target. The shared axval field is scratch
 * space reused by every send, and a device that throws is logged, dropped and ends the tick.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using TormeLia.Scripting;
using TormeLia.SimConnectDefinitions;
using Microsoft.FlightSimulator.SimConnect;
using SharpDX.DirectInput;

namespace TormeLia
{
    /// <summary>
    ///     Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow
    {
        /// <summary>
        /// Work runs in a fixed order: mouse yoke, then every device in activeJoysticks, then the
        /// three duplicate flushes. The flushes must come after the device loop so that axes from
        /// different devices bound to the same target can be merged before anything is sent.
        /// </summary>
        private void JoystickTimer_Tick(object sender, EventArgs e)
        {
            // Timestamped trace of each tick, printed only while timing tracking is switched on.
            if (Definitions.TrackTimings)
            {
                DateTime currentTime = DateTime.Now;
                Console.WriteLine(currentTime + "." + currentTime.Millisecond + " : JoystickTimer_Tick");
            }

            // check mouse yoke first
            if (mouseYokeActive != MOUSE_ACTION.NONE && !disableMouseYoke)
            {
                // The deltas are last minus current, so the sign is inverted relative to screen
                // movement. For example, last X 500 and current X 510 gives xDiff -10, and with
                // aileron sensitivity 2 that adds -20 to the aileron axis. The stored position is
                // updated on every active tick, so each delta covers only one tick.
                var mousePos = GetMousePosition();
                var xDiff = lastMouseX - mousePos.X;
                var yDiff = lastMouseY - mousePos.Y;
                lastMouseX = mousePos.X;
                lastMouseY = mousePos.Y;

                // Only one mouse mode is applied per tick. YOKE drives two axes (X to ailerons, Y
                // to elevator), and the other modes each drive a single axis.
                switch (mouseYokeActive)
                {
                    case MOUSE_ACTION.YOKE:
                        var aileronAxis = currentMouseAxis.ailerons;
                        // Convert.ToInt32 rounds halves to even, so a scaled delta of -1.5 becomes
                        // -2 and 0.5 becomes 0. Small movements at low sensitivity can therefore
                        // add nothing.
                        aileronAxis.AddDiffValue(Convert.ToInt32(xDiff * profile.MouseAileronSensitivity));
                        // The translated value is parked in the shared axval field and then
                        // encoded for the event, so it is overwritten by every later send in this
                        // tick.
                        axval.dValue = aileronAxis.assignedAxis.Translate(aileronAxis.CurrentValue);
                        Sim.TransmitClientEvent(SimConnect.SIMCONNECT_OBJECT_ID_USER,
                            aileronAxis.assignedAxis.attachedEvent, EncodeDouble(axval.dValue),
                            NOTIFICATION_GROUPS.EVENT_GROUP, SIMCONNECT_EVENT_FLAG.DEFAULT);

                        // The elevator uses the vertical delta with its own sensitivity, in the
                        // same step as the aileron above.
                        var elevAxis = currentMouseAxis.elevator;
                        elevAxis.AddDiffValue(Convert.ToInt32(yDiff * profile.MouseElevatorSensitivity));
                        axval.dValue = elevAxis.assignedAxis.Translate(elevAxis.CurrentValue);
                        Sim.TransmitClientEvent(SimConnect.SIMCONNECT_OBJECT_ID_USER,
                            elevAxis.assignedAxis.attachedEvent, EncodeDouble(axval.dValue),
                            NOTIFICATION_GROUPS.EVENT_GROUP, SIMCONNECT_EVENT_FLAG.DEFAULT);
                        break;

                    // Rudder mode reuses the horizontal delta, scaled by the rudder sensitivity.
                    case MOUSE_ACTION.RUDDER:
                        var rudderAxis = currentMouseAxis.rudder;
                        rudderAxis.AddDiffValue(Convert.ToInt32(xDiff * profile.MouseRudderSensitivity));
                        axval.dValue = rudderAxis.assignedAxis.Translate(rudderAxis.CurrentValue);
                        Sim.TransmitClientEvent(SimConnect.SIMCONNECT_OBJECT_ID_USER,
                            rudderAxis.assignedAxis.attachedEvent, EncodeDouble(axval.dValue),
                            NOTIFICATION_GROUPS.EVENT_GROUP, SIMCONNECT_EVENT_FLAG.DEFAULT);
                        break;

                    // Throttle mode follows vertical mouse movement, so the yDiff sign convention
                    // decides which way the throttle moves.
                    case MOUSE_ACTION.THROTTLE:
                        var throttleAxis = currentMouseAxis.throttle;
                        throttleAxis.AddDiffValue(Convert.ToInt32(yDiff * profile.MouseThrottleSensitivity));
                        axval.dValue = throttleAxis.assignedAxis.Translate(throttleAxis.CurrentValue);
                        Sim.TransmitClientEvent(SimConnect.SIMCONNECT_OBJECT_ID_USER,
                            throttleAxis.assignedAxis.attachedEvent, EncodeDouble(axval.dValue),
                            NOTIFICATION_GROUPS.EVENT_GROUP, SIMCONNECT_EVENT_FLAG.DEFAULT);
                        break;

                    // Spoilers also follow vertical movement, each with its own sensitivity
                    // setting.
                    case MOUSE_ACTION.SPOILERS:
                        var spoilerAxis = currentMouseAxis.spoilers;
                        spoilerAxis.AddDiffValue(Convert.ToInt32(yDiff * profile.MouseSpoilersSensitivity));
                        axval.dValue = spoilerAxis.assignedAxis.Translate(spoilerAxis.CurrentValue);
                        Sim.TransmitClientEvent(SimConnect.SIMCONNECT_OBJECT_ID_USER,
                            spoilerAxis.assignedAxis.attachedEvent, EncodeDouble(axval.dValue),
                            NOTIFICATION_GROUPS.EVENT_GROUP, SIMCONNECT_EVENT_FLAG.DEFAULT);
                        break;
                }
            }

            // These per-tick collections gather values from axes flagged duplicateAssignment. They
            // are keyed by sim data definition, by sim event, or by script name for script axes.
            // They are rebuilt empty on every tick, so nothing carries over.
            Dictionary<DEFINITIONS, List<double>> duplicateDefinitions = new();
            Dictionary<EVENTS, List<double>> duplicateEvents = new();
            Dictionary<string, List<double>> duplicateScripts = new();

            // Each device is handled inside its own try block. An exception removes that device
            // and returns at once, which also stops the enumeration over the list it just changed.
            foreach (var activeJoy in activeJoysticks)
            {
                try
                {
                    if (activeJoy.joystick != null)
                    {
                        // Poll refreshes the device, and GetBufferedData returns the input changes
                        // queued since the last read.
                        activeJoy.joystick.Poll();

                        var DIData = activeJoy.joystick.GetBufferedData();

                        // With no buffered changes, both the seeding pass and the event pass are
                        // skipped. A joystick whose input has not changed since it was added
                        // therefore stays uninitialized and never reaches the axis pass below.
                        if (DIData.Length != 0)
                        {
                            //
                            // If the first poll for a joystick, populate the state properly and skip the rest of the update.
                            // This just avoids a hot button triggering at the start of the profile
                            //
                            if (!activeJoy.initialized)
                            {
                                // The flag is set before seeding, so from the next tick on this
                                // device goes through the buffered event pass instead.
                                activeJoy.initialized = true;
                                if (activeJoy.joystick != null)
                                {
                                    // Polling and draining the buffer again discards changes
                                    // already contained in the snapshot read next. This keeps them
                                    // from being replayed as events on the following tick.
                                    activeJoy.joystick.Poll();
                                    activeJoy.joystick.GetBufferedData();
                                    activeJoy.joystick.GetCurrentState(ref activeJoy.joyState);

                                    // Copying the keys first lets the loop write values back into
                                    // activeProperties without enumerating that same dictionary.
                                    List<string> keys = new();
                                    keys.AddRange(activeJoy.activeProperties.Keys);
                                    foreach (var propName in keys)
                                    {
                                        if (propName.StartsWith("Slider"))
                                        {
                                            // Slider keys have the form "Slider N", and the text
                                            // after the seven-character prefix is the slider
                                            // index. For example, "Slider 1" reads Sliders[1].
                                            var sliderIdx = int.Parse(propName.Substring(7));
                                            activeJoy.activeProperties[propName] = activeJoy.joyState.Sliders[sliderIdx];
                                        }
                                        else
                                        {
                                            // Every other key is read by reflection from the
                                            // joyState property of the same name and cast to int.
                                            // These names match the JoystickOffset names used by
                                            // the event pass below.
                                            var propInfo = activeJoy.joyState.GetType().GetProperty(propName);
                                            activeJoy.activeProperties[propName] = (int)propInfo.GetValue(activeJoy.joyState);
                                        }
                                    }

                                    // A combo button already held at startup is recorded as
                                    // active. Its combo is added to pressedComboHotkeys, or
                                    // removed again if it was present and the combo is a toggle.
                                    foreach (var combo in activeJoy.comboButtonCfgs)
                                    {
                                        var buttonIdx = combo.GetJoystickButton();
                                        if (buttonIdx >= 0 && activeJoy.joyState.Buttons[buttonIdx] &&
                                            !activeJoy.activeButtons.Contains(buttonIdx))
                                        {
                                            activeJoy.activeButtons.Add(buttonIdx);
                                            if (!pressedComboHotkeys.Contains(combo.AssignmentId))
                                            {
                                                pressedComboHotkeys.Add(combo.AssignmentId);
                                                if (Definitions.TrackControls)
                                                {
                                                    Console.WriteLine("Combo activated " + combo.Assigned);
                                                }
                                            }
                                            else if (combo.comboIsToggle)
                                            {
                                                pressedComboHotkeys.Remove(combo.AssignmentId);
                                                if (Definitions.TrackControls)
                                                {
                                                    Console.WriteLine("Combo deactivated " + combo.Assigned);
                                                }
                                            }
                                        }
                                    }

                                    // Buttons held at the first poll fire their down action here,
                                    // because the buffered events for those presses were drained
                                    // above and will not arrive later.
                                    foreach (var btnCfg in activeJoy.buttonCfgs)
                                    {
                                        var buttonIdx = btnCfg.GetJoystickButton();
                                        if (buttonIdx >= 0 && activeJoy.joyState.Buttons[buttonIdx])
                                        {
                                            // Combo gating: a suppressing combo blocks this button
                                            // while the combo is held. A non-suppressing combo
                                            // lets the button act only while the combo is held.
                                            if (btnCfg.combinedKey != null)
                                            {
                                                if (btnCfg.combinedKey.comboSuppressesEvent)
                                                {
                                                    // don't process this button if combo is active
                                                    if (pressedComboHotkeys.Contains(btnCfg.combinedKey.AssignmentId))
                                                    {
                                                        continue;
                                                    }
                                                }
                                                else
                                                {
                                                    // don't process combo button if combo is NOT active
                                                    if (!pressedComboHotkeys.Contains(btnCfg.combinedKey.AssignmentId))
                                                    {
                                                        continue;
                                                    }
                                                }
                                            }

                                            // The control is only marked as pressed while the
                                            // window is not minimized.
                                            if (WindowState != WindowState.Minimized && btnCfg.myControl != null)
                                            {
                                                // mark the hotkey as being active so that HIDE CONTROL events can use it
                                                btnCfg.myControl.HandleButtonClick(true, profile.FindButton);
                                            }

                                            // The activeButtons check means a button index already
                                            // recorded by the combo pass above is not fired a
                                            // second time here.
                                            if (!activeJoy.activeButtons.Contains(buttonIdx))
                                            {
                                                if (Definitions.TrackControls)
                                                {
                                                    Console.WriteLine("Init Button Down " + (btnCfg.downEvent != null ? btnCfg.downEvent.Description : "null"));
                                                }

                                                // When longClick is set, neither the down action nor
                                                // the virtual keys are sent at this point.
                                                btnCfg.Clicked(WindowState, false);
                                                if (!btnCfg.longClick)
                                                {
                                                    CallKeyAction(btnCfg.downEvent);

                                                    if (btnCfg.HasVirtualKey())
                                                    {
                                                        SendVirtualKeys(btnCfg);
                                                    }
                                                }

                                                activeJoy.activeButtons.Add(buttonIdx);
                                            }
                                        }

                                        // A POV binding counts as pressed when the configured
                                        // direction equals the controller's current reading. The
                                        // controller index is then recorded in activePovs so a
                                        // later release can be matched.
                                        if (btnCfg.GetJoystickPovControl() >= 0 &&
                                            btnCfg.GetJoystickPovDirection() ==
                                            activeJoy.joyState.PointOfViewControllers[btnCfg.GetJoystickPovControl()])
                                        {
                                            if (Definitions.TrackControls)
                                            {
                                                Console.WriteLine("Init POV Button Down " + (btnCfg.downEvent != null ? btnCfg.downEvent.Description : "null"));
                                            }

                                            btnCfg.Clicked(WindowState, false);
                                            if (!btnCfg.longClick)
                                            {
                                                CallKeyAction(btnCfg.downEvent);

                                                if (btnCfg.HasVirtualKey())
                                                {
                                                    SendVirtualKeys(btnCfg);
                                                }
                                            }

                                            activeJoy.activePovs.Add(btnCfg.GetJoystickPovControl());
                                        }
                                    }
                                }
                            }
                            else
                            {
                                foreach (var ev in DIData)
                                {
                                    // Button changes are not acted on here. They are queued as
                                    // DOWN or UP events, and only for offsets this device has
                                    // bound in activeOffsets.
                                    if (ev.Offset >= JoystickOffset.Buttons0 && ev.Offset <= JoystickOffset.Buttons127 &&
                                        activeJoy.activeOffsets.Contains(ev.Offset))
                                    {
                                        if (ev.Value > 0)
                                        {
                                            // convert offset to button
                                            var button = new JoystickEvent(activeJoy.joystick.Information.InstanceGuid, (int)ev.Offset - 48, BUTTON_ACTION.DOWN);
                                            _InputEventQueue.Enqueue(button);
                                        }
                                        else
                                        {
                                            var button = new JoystickEvent(activeJoy.joystick.Information.InstanceGuid, (int)ev.Offset - 48, BUTTON_ACTION.UP);
                                            _InputEventQueue.Enqueue(button);
                                        }

                                        continue;
                                    }

                                    if (ev.Offset >= JoystickOffset.PointOfViewControllers0 &&
                                        ev.Offset <= JoystickOffset.PointOfViewControllers3 && activeJoy.activeOffsets.Contains(ev.Offset))
                                    {
                                        // POV offsets are four bytes apart, so dividing the
                                        // distance from PointOfViewControllers0 by 4 gives the
                                        // controller index; for example PointOfViewControllers0 +
                                        // 4 gives index 1. A reading of zero or more is a
                                        // direction in hundredths of a degree, and a negative
                                        // reading means centered, which is queued as UP.
                                        int povIdx = ((int)ev.Offset - (int)JoystickOffset.PointOfViewControllers0) / 4;
                                        if (ev.Value >= 0)
                                        {
                                            var pov = new JoystickEvent(activeJoy.joystick.Information.InstanceGuid, povIdx, ev.Value, BUTTON_ACTION.DOWN);
                                            _InputEventQueue.Enqueue(pov);
                                        }
                                        else
                                        {
                                            var pov = new JoystickEvent(activeJoy.joystick.Information.InstanceGuid, povIdx, ev.Value, BUTTON_ACTION.UP);
                                            _InputEventQueue.Enqueue(pov);
                                        }

                                        continue;
                                    }

                                    // Any other offset is treated as an axis and stored under its
                                    // enum name. Sliders0 and Sliders1 are renamed to the "Slider
                                    // N" keys used by the seeding pass. Offsets with no entry in
                                    // activeProperties are ignored.
                                    var propertyName = ev.Offset.ToString();
                                    if (ev.Offset == JoystickOffset.Sliders0)
                                    {
                                        propertyName = "Slider 0";
                                    }
                                    else if (ev.Offset == JoystickOffset.Sliders1)
                                    {
                                        propertyName = "Slider 1";
                                    }

                                    if (activeJoy.activeProperties.ContainsKey(propertyName))
                                    {
                                        activeJoy.activeProperties[propertyName] = ev.Value;
                                    }
                                }
                            }
                        }
                    }
                    else if (activeJoy.gamepad != null)
                    {
                        // Gamepads need no seeding pass and count as initialized on their first
                        // tick.
                        if (!activeJoy.initialized)
                        {
                            activeJoy.initialized = true;
                        }

                        // gamePadState keeps this tick's raw state for the axis pass, which reads
                        // its fields by name.
                        activeJoy.gamePadState = activeJoy.gamepad.GetState().Gamepad;

                        // This runs before the button loop below, so ProcessGamepadButton sees
                        // this tick's buttons.
                        activeJoy.SetGamepadButtons(activeJoy.gamepad.GetState().Gamepad);

                        // Each button binding is processed, and so is its combo key, so that the
                        // combo's own press and release events are queued too.
                        foreach (var btnConfig in activeJoy.buttonCfgs)
                        {
                            ProcessGamepadButton(btnConfig, activeJoy);
                            if (btnConfig.combinedKey != null)
                            {
                                ProcessGamepadButton(btnConfig.combinedKey, activeJoy);
                            }
                        }

                        // Combo keys attached to axes are processed here as well, so that the
                        // combo gating in the axis pass sees their current state.
                        foreach (var axisCfg in activeJoy.axisCfgs)
                        {
                            if (axisCfg.combinedKey != null)
                            {
                                ProcessGamepadButton(axisCfg.combinedKey, activeJoy);
                            }
                        }
                    }

                    // Joysticks whose first change has not yet arrived skip the axis pass
                    // entirely.
                    if (!activeJoy.initialized)
                    {
                        continue;
                    }

                    // These hold the two gamepad triggers for a combined rudder or aileron axis,
                    // scaled to the 16-bit range. The value -1 means that trigger has not been
                    // read yet on this device in this tick. They are reset for each device because
                    // they are declared inside the loop.
                    int leftTrigger = -1, rightTrigger = -1, leftRudder = -1, rightRudder = -1;
                    foreach (var axisConfig in activeJoy.axisCfgs)
                    {
                        // Only JOYSTICK-type axis bindings are processed here.
                        if (axisConfig.AxisType == AXIS_TYPE.JOYSTICK)
                        {
                            // Same combo gating as for buttons: a suppressing combo mutes this
                            // axis while held, and otherwise the axis acts only while its combo is
                            // held.
                            if (axisConfig.combinedKey != null)
                            {
                                if (axisConfig.combinedKey.comboSuppressesEvent)
                                {
                                    // don't process this axis if combo is active
                                    if (pressedComboHotkeys.Contains(axisConfig.combinedKey.AssignmentId))
                                    {
                                        continue;
                                    }
                                }
                                else
                                {
                                    // don't process combo axis if combo is NOT active
                                    if (!pressedComboHotkeys.Contains(axisConfig.combinedKey.AssignmentId))
                                    {
                                        continue;
                                    }
                                }
                            }

                            var axis = axisConfig.assignedAxis;
                            if (axis != null)
                            {
                                int newValue = 0;
                                var propName = axisConfig.GetJoystickStateProperty();
                                if (activeJoy.joystick != null)
                                {
                                    // Joystick values come from activeProperties, which was filled
                                    // by seeding or by buffered events. A property name missing
                                    // from it throws, and the catch below then drops the device.
                                    newValue = activeJoy.activeProperties[propName];
                                }
                                else if (activeJoy.gamepad != null)
                                {
                                    // gamepad axes are -32767 -> 32767
                                    newValue =
                                        Convert.ToInt32(activeJoy.gamePadState.GetType().GetField(propName)
                                            .GetValue(activeJoy.gamePadState));
                                    if (propName.Contains("Trigger"))
                                    {
                                        // Both triggers bound to Rudder are merged into one axis.
                                        // duplicateAssignment is cleared so the merged value is
                                        // sent directly instead of through the duplicate merge.
                                        if (axis.Label.Equals("Rudder"))
                                        {
                                            axis.duplicateAssignment = false;
                                            // grab input from both triggers and map to left rudder axis
                                            if (propName.Equals("RightTrigger"))
                                            {
                                                // Each trigger reading is multiplied by 128 to reach
                                                // roughly half of the 16-bit range.
                                                rightRudder = newValue * 128;
                                            }
                                            else
                                            {
                                                leftRudder = newValue * 128;
                                            }

                                            // The first trigger read this tick stops here. Only
                                            // the binding read second sends the merged value, once
                                            // both triggers are known.
                                            if (rightRudder < 0 || leftRudder < 0)
                                            {
                                                continue;
                                            }

                                            // The stronger trigger wins, and the result is
                                            // centered on 32767. For example, right 255 and left 0
                                            // give 32640 + 32767 = 65407. Right 0 and left 255
                                            // give 32767 - 32640 = 127. Both at 0 give 32767.
                                            newValue = rightRudder > leftRudder
                                                ? rightRudder + short.MaxValue
                                                : short.MaxValue - leftRudder;
                                        }
                                        else if (axis.Label.Equals("Aileron"))
                                        {
                                            // Aileron uses the same two-trigger merge as Rudder,
                                            // with its own pair of accumulators.
                                            axis.duplicateAssignment = false;
                                            // grab input from both triggers and map to left aileron axis
                                            if (propName.Equals("RightTrigger"))
                                            {
                                                rightTrigger = newValue * 128;
                                            }
                                            else
                                            {
                                                leftTrigger = newValue * 128;
                                            }

                                            if (rightTrigger < 0 || leftTrigger < 0)
                                            {
                                                continue;
                                            }

                                            newValue = rightTrigger > leftTrigger
                                                ? rightTrigger + short.MaxValue
                                                : short.MaxValue - leftTrigger;
                                        }
                                        else
                                        {
                                            // outside of mapped gamepad properties, scale value to 255
                                            newValue *= 255;
                                        }
                                    }
                                    else
                                    {
                                        // Stick values are shifted so that center (0) becomes
                                        // 32767.
                                        newValue += short.MaxValue; // convert to a 0 -> 65535 axis
                                    }
                                }

                                // The on-screen control is only updated when the window is visible
                                // and the value actually changed.
                                if (WindowState != WindowState.Minimized && newValue != axisConfig.CurrentValue)
                                {
                                    axisConfig.myControl.HandleAxisValue(newValue);
                                }

                                // CurrentValue is stored before sending, so TriggerAxis and the
                                // next tick's change check both see this tick's value.
                                axisConfig.CurrentValue = newValue;

                                if (Sim != null)
                                {
                                    // Translate maps the raw device value into the axis's sim
                                    // range. The result stays in axval for whichever send path
                                    // follows.
                                    axval.dValue = axis.Translate(axisConfig.CurrentValue);

                                    // Sim variables are only written while the sim is not paused.
                                    if (axis.SimulatorVariableName != null && !simpaused)
                                    {
                                        if (Definitions.TrackControls)
                                        {
                                            Console.WriteLine(axis.attachedDefinition + " " + axisConfig.CurrentValue + "->" + axis.SimulatorVariableName + "->" + axval.dValue);
                                        }

                                        // With the tiller active, a Rudder axis that has no combo
                                        // is held back while on the ground below 35, and a Tiller
                                        // axis is held back when airborne or above 35. At exactly
                                        // 35 on the ground, both are sent. With the tiller
                                        // inactive, neither is held back. onChangeOnly
                                        // additionally skips a value equal to the last one sent.
                                        if ((!tillerActive ||
                                            (!(currentAircraftData.simOnGround == 1 &&
                                               currentAircraftData.groundSpeed < 35 &&
                                               axis.Label.Equals("Rudder") &&
                                               axisConfig.combinedKey == null)) && !((currentAircraftData.simOnGround == 0 ||
                                                                                      currentAircraftData.groundSpeed > 35) &&
                                                                                     axis.Label.Equals("Tiller"))) &&
                                            (!axis.onChangeOnly || axis.lastValue != axval.dValue))
                                        {
                                            // lastValue is updated even when the value is only
                                            // buffered as a duplicate, so the onChangeOnly check
                                            // compares against it next tick.
                                            axis.lastValue = axval.dValue;
                                            // Duplicate bindings are buffered by definition and
                                            // sent once in the flush after all devices.
                                            if (axis.duplicateAssignment)
                                            {
                                                if (!duplicateDefinitions.ContainsKey(axis.attachedDefinition))
                                                {
                                                    duplicateDefinitions.Add(axis.attachedDefinition, []);
                                                }

                                                duplicateDefinitions[axis.attachedDefinition].Add(axval.dValue);
                                            }
                                            else
                                            {
                                                Sim.SetDataOnSimObject(axis.attachedDefinition,
                                                    SimConnect.SIMCONNECT_OBJECT_ID_USER, SIMCONNECT_DATA_SET_FLAG.DEFAULT, axval);
                                            }
                                        }
                                    }
                                    else if (axis.SimulatorEventName != null && !axis.TriggerMode)
                                    {
                                        if (Definitions.TrackControls)
                                        {
                                            Console.WriteLine(axisConfig.CurrentValue + "->" + axis.SimulatorEventName + "->" + EncodeDouble(axval.dValue));
                                        }

                                        if (axis.duplicateAssignment)
                                        {
                                            if (!axis.onChangeOnly || axis.lastValue != axval.dValue)
                                            {
                                                axis.lastValue = axval.dValue;
                                                // NO_EVENT marks a script axis, which is identified
                                                // by its SimulatorEventName rather than an event id.
                                                if (axis.attachedEvent == EVENTS.NO_EVENT) // script axis
                                                {
                                                    if (!duplicateScripts.ContainsKey(axis.SimulatorEventName))
                                                    {
                                                        duplicateScripts.Add(axis.SimulatorEventName, []);
                                                    }

                                                    duplicateScripts[axis.SimulatorEventName].Add(axval.dValue);
                                                }
                                                else
                                                {
                                                    if (!duplicateEvents.ContainsKey(axis.attachedEvent))
                                                    {
                                                        duplicateEvents.Add(axis.attachedEvent, []);
                                                    }

                                                    duplicateEvents[axis.attachedEvent].Add(axval.dValue);
                                                }
                                            }
                                        }
                                        else if (!simpaused)
                                        {
                                            if (axis.attachedEvent == EVENTS.NO_EVENT) // script axis
                                            {
                                                // Script values are rounded to whole numbers and
                                                // queued only when the rounded value changes,
                                                // whatever onChangeOnly says. For example, 12.4 and
                                                // 12.6 queue 12 and then 13. Math.Round rounds
                                                // halves to even, so 12.5 gives 12.
                                                axval.dValue = Math.Round(axval.dValue);
                                                if (axis.lastValue != axval.dValue)
                                                {
                                                    axis.lastValue = axval.dValue;
                                                    ScriptHandler.Instance._scriptFiFo.Enqueue(new ScriptCall(axval.dValue, axis.SimulatorEventName));
                                                }
                                            }
                                            else if ((!tillerActive ||
                                                    (!(currentAircraftData.simOnGround == 1 &&
                                                       currentAircraftData.groundSpeed < 35 &&
                                                       axis.Label.Equals("AXIS_RUDDER_SET") &&
                                                       axisConfig.combinedKey == null)) && !((currentAircraftData.simOnGround == 0 ||
                                                                                              currentAircraftData.groundSpeed > 35) &&
                                                                                             axis.Label.Equals("AXIS_TILLER_SET"))) &&
                                                    (!axis.onChangeOnly || axis.lastValue != axval.dValue))
                                            {
                                                axis.lastValue = axval.dValue;
                                                Sim.TransmitClientEvent(SimConnect.SIMCONNECT_OBJECT_ID_USER,
                                                    axis.attachedEvent, EncodeDouble(axval.dValue),
                                                    NOTIFICATION_GROUPS.EVENT_GROUP, SIMCONNECT_EVENT_FLAG.DEFAULT);
                                            }
                                        }
                                    }
                                    else if (axis.TriggerMode)
                                    {
                                        // axval still holds this axis's translated value, which
                                        // the script branch of TriggerAxis rounds and sends.
                                        TriggerAxis(axisConfig, axis);
                                    }
                                }
                            }
                        }
                    }
                }
                catch
                {
                    // Any failure while handling this device lands here. The inner try keeps a
                    // failure while reading the device's name from escaping the handler.
                    string msg = "Joystick Error! ";
                    try
                    {
                        if (activeJoy.joystick != null)
                        {
                            msg += activeJoy.joystick.Information.InstanceName;
                        }
                        if (activeJoy.gamepad != null)
                        {
                            msg += "Gamepad " + activeJoy.gamepad.UserIndex;
                        }
                    }
                    catch { }
                    profile.logIt(msg);
                    // Removing the device and then returning stops the enumeration of the changed
                    // list. The remaining devices and all duplicate flushes are skipped for this
                    // tick.
                    activeJoysticks.Remove(activeJoy);
                    return;
                }
            }

            // Each target is sent the buffered value with the largest magnitude. For example,
            // [0.3, -0.7, 0.5] sends -0.7. With a strict greater-than, the first of equal
            // magnitudes wins, so [0.5, -0.5] sends 0.5, and a list of zeros sends 0.
            foreach (var axisDupe in duplicateDefinitions)
            {
                // take axis value with largest abs value
                var useVal = 0d;
                axval.dValue = 0.0;
                foreach (var force in axisDupe.Value)
                {
                    if (Math.Abs(force) > useVal)
                    {
                        useVal = Math.Abs(force);
                        axval.dValue = force;
                    }
                }

                Sim.SetDataOnSimObject(axisDupe.Key, SimConnect.SIMCONNECT_OBJECT_ID_USER, SIMCONNECT_DATA_SET_FLAG.DEFAULT, axval);
            }

            // Duplicate events use the same largest-magnitude rule and are then encoded for
            // TransmitClientEvent.
            foreach (var eventDupe in duplicateEvents)
            {
                // take event value with largest abs value
                var useVal = 0d;
                axval.dValue = 0.0;
                foreach (var force in eventDupe.Value)
                {
                    if (Math.Abs(force) > useVal)
                    {
                        useVal = Math.Abs(force);
                        axval.dValue = force;
                    }
                }

                Sim.TransmitClientEvent(SimConnect.SIMCONNECT_OBJECT_ID_USER, eventDupe.Key,
                    EncodeDouble(axval.dValue), NOTIFICATION_GROUPS.EVENT_GROUP, SIMCONNECT_EVENT_FLAG.DEFAULT);
            }

            // Duplicate script axes also keep the largest-magnitude value. One script call is
            // queued per script name.
            foreach (var scriptDupe in duplicateScripts)
            {
                // take event value with largest abs value
                var useVal = 0d;
                axval.dValue = 0.0;
                foreach (var force in scriptDupe.Value)
                {
                    if (Math.Abs(force) > useVal)
                    {
                        useVal = Math.Abs(force);
                        axval.dValue = force;
                    }
                }

                ScriptHandler.Instance._scriptFiFo.Enqueue(new ScriptCall(axval.dValue, scriptDupe.Key));
            }
        }

        /// <summary>
        /// Trigger mode: outside the deadzone in the trigger direction the axis fires its event or
        /// its virtual keys and repeats as its repeat mode says. axval holds the translated value.
        /// </summary>
        private void TriggerAxis(GlobalAxis axisConfig, FlightSimAxis axis)
        {
            // Trace line printed only while control tracking is switched on.
            if (Definitions.TrackControls)
            {
                Console.WriteLine("Axis trigger mode " + axisConfig.Action);
            }

            // The deadzone is centered on deviceCenter, with half on each side. For example,
            // center 32767 with deadzone 2000 fires below 31767 or above 33767. The direction
            // setting decides which of those sides count.
            var halfDeadzone = 0.5 * axis.deadzone;
            var deviceCenter = axis.deviceCenter;
            if ((axis.triggerDir == TRIGGER_DIRECTION.BOTH &&
                (axisConfig.CurrentValue < deviceCenter - halfDeadzone ||
                 axisConfig.CurrentValue > deviceCenter + halfDeadzone)) ||
                (axis.triggerDir == TRIGGER_DIRECTION.DOWN &&
                 axisConfig.CurrentValue < (deviceCenter - halfDeadzone)) ||
                (axis.triggerDir == TRIGGER_DIRECTION.UP &&
                 axisConfig.CurrentValue > (deviceCenter + halfDeadzone)))
            {
                // progValue shrinks as the axis moves farther from center, so PROGRESSIVE fires
                // more often at larger deflection.
                var progValue = Convert.ToInt32(5 - Math.Abs(deviceCenter - axisConfig.CurrentValue) / axis.deviceMax * 10);
                // A zero result is raised to 1 because the modulus below would throw on zero.
                if (progValue == 0)
                {
                    progValue = 1;
                }

                // triggerRepCount counts ticks spent outside the deadzone. NONE fires only on the
                // first such tick. SLOW fires every fifth tick (0, 5, 10), MEDIUM every third, and
                // FAST every tick, since any count modulo 1 is 0.
                if ((axis.triggerRepeat == TRIGGER_REPEAT.NONE && axis.triggerRepCount == 0) ||
                    (axis.triggerRepeat == TRIGGER_REPEAT.SLOW && axis.triggerRepCount % 5 == 0) ||
                    (axis.triggerRepeat == TRIGGER_REPEAT.MEDIUM && axis.triggerRepCount % 3 == 0) ||
                    (axis.triggerRepeat == TRIGGER_REPEAT.FAST && axis.triggerRepCount % 1 == 0) ||
                    (axis.triggerRepeat == TRIGGER_REPEAT.PROGRESSIVE && axis.triggerRepCount % progValue == 0))
                {
                    if (axis.SimulatorEventName != null) // custom event name trigger mode
                    {
                        // Script axes queue the rounded value. With a repeat mode other than NONE,
                        // they repeat even when the value is unchanged.
                        if (axis.attachedEvent == EVENTS.NO_EVENT) // script axis
                        {
                            axval.dValue = Math.Round(axval.dValue);
                            if (axis.lastValue != axval.dValue || axis.triggerRepeat != TRIGGER_REPEAT.NONE)
                            {
                                axis.lastValue = axval.dValue;
                                ScriptHandler.Instance._scriptFiFo.Enqueue(new ScriptCall(axval.dValue, axis.SimulatorEventName));
                            }
                        }
                        else if (!axis.onChangeOnly || axis.lastValue != axval.dValue || axis.triggerRepeat != TRIGGER_REPEAT.NONE)
                        {
                            axis.lastValue = axval.dValue;
                            // Event triggers always send the data value 1 rather than the axis
                            // value.
                            Sim.TransmitClientEvent(SimConnect.SIMCONNECT_OBJECT_ID_USER,
                                axis.attachedEvent, 1,
                                NOTIFICATION_GROUPS.EVENT_GROUP,
                                SIMCONNECT_EVENT_FLAG.DEFAULT);
                        }
                    }
                    else if (axis.HasVirtualKey())
                    {
                        SendVirtualKeys(axis);

                        // Momentary axes release their keys right after sending them. Other axes
                        // keep the keys down until the axis returns inside the deadzone.
                        if (axis.momentary)
                        {
                            ReleaseVirtualKeys(axis);
                        }
                    }
                }

                // The count grows on every tick outside the deadzone, whether or not this tick
                // fired.
                axis.triggerRepCount++;
            }
            else
            {
                // On returning inside the deadzone, held keys are released and the count is reset,
                // so the next excursion fires at count 0 again.
                if (axis.triggerRepCount > 0)
                {
                    if (axis.HasVirtualKey() && !axis.momentary)
                    {
                        ReleaseVirtualKeys(axis);
                    }

                    axis.triggerRepCount = 0;
                }
            }
        }


        /// <summary>
        /// Turns the current gamepad state into edge events. DOWN is queued once when a bound
        /// button goes down and UP once when it is released, with activeButtons and activePovs
        /// remembering what is held between ticks. Button bindings count only when their
        /// Buttons0-based offset is in activeOffsets; for example, button 3 maps to Buttons3.
        /// </summary>
        private void ProcessGamepadButton(GlobalHotkey ghk, ActiveJoystick joy)
        {
            if (ghk.GetJoystickButton() >= 0 && joy.activeOffsets.Contains((JoystickOffset)(ghk.joystickButton + (int)JoystickOffset.Buttons0)))
            {
                var idx = ghk.GetJoystickButton();
                if (joy.joyState.Buttons[idx])
                {
                    if (!joy.activeButtons.Contains(idx))
                    {
                        var button = new JoystickEvent(ghk.joystickGuid, ghk.joystickButton, BUTTON_ACTION.DOWN);
                        _InputEventQueue.Enqueue(button);

                        joy.activeButtons.Add(idx);
                    }
                }
                else if (joy.activeButtons.Contains(idx))
                {
                    var button = new JoystickEvent(ghk.joystickGuid, ghk.joystickButton, BUTTON_ACTION.UP);
                    _InputEventQueue.Enqueue(button);

                    joy.activeButtons.Remove(idx);
                }
            }
            else if (ghk.GetJoystickPovControl() >= 0 && joy.activeOffsets.Contains((JoystickOffset)(ghk.joystickButton + (int)JoystickOffset.Buttons0)))
            {
                var idx = ghk.GetJoystickPovControl();
                // A POV binding is pressed while the controller reads exactly its configured
                // direction.
                if (ghk.GetJoystickPovDirection() == joy.joyState.PointOfViewControllers[idx])
                {
                    if (!joy.activePovs.Contains(idx))
                    {
                        var pov = new JoystickEvent(ghk.joystickGuid, ghk.joystickPovControl, ghk.joystickPovDirection, BUTTON_ACTION.DOWN);
                        _InputEventQueue.Enqueue(pov);

                        joy.activePovs.Add(idx);
                    }
                }
                else if (joy.joyState.PointOfViewControllers[idx] < 0 && joy.activePovs.Contains(idx))
                {
                    var pov = new JoystickEvent(ghk.joystickGuid, ghk.joystickPovControl, ghk.joystickPovDirection, BUTTON_ACTION.UP);
                    _InputEventQueue.Enqueue(pov);

                    joy.activePovs.Remove(idx);
                }
            }
        }
    }
}
