/*
 * Wraps one input device, either a DirectInput joystick or an XInput gamepad, together with the
 * single-button, combo and axis configs bound to it, and turns successive polled states into
 * events. The constructors and Add methods fill activeOffsets with the DirectInput offsets those
 * configs refer to and activeProperties with their axis names. Each poll goes through
 * GetChangedButtons, GetChangedAxis or GetPressedButtons. Each of these compares the new state
 * with the stored joyState or gamePadState and then replaces it, so the first poll compares
 * against a zeroed state. DisplayText and StateString render the device and its last stored state
 * as text.
 */
using System;
using System.Collections.Generic;
namespace TormeLia{
/// <summary>
/// Every constructor sets exactly one of joystick or gamepad and leaves the other null. DisplayText
/// and StateString rely on that to pick their branch.
/// </summary>
public class ActiveJoystick
    {
        public SharpDX.DirectInput.Joystick joystick = null;
        public SharpDX.XInput.Controller gamepad = null;
        /// <summary>
        /// Set only by the XInput constructors that take a Guid argument.
        /// </summary>
        public Guid gamePadGuid;
        /// <summary>
        /// Hotkeys bound to single buttons or hat controls. AddButtonConfig keeps this list free of
        /// duplicates, and SortButtons reorders it.
        /// </summary>
        public List<GlobalHotkey> buttonCfgs = new List<GlobalHotkey>();
        /// <summary>
        /// Combo hotkeys. They share activeOffsets with buttonCfgs, so offsets from both lists mix
        /// there.
        /// </summary>
        public List<GlobalHotkey> comboButtonCfgs = new List<GlobalHotkey>();
        /// <summary>
        /// Axis configs. AddAxisConfig appends without checking, so the same config added twice
        /// appears twice here.
        /// </summary>
        public List<GlobalAxis> axisCfgs = new List<GlobalAxis>();
        public SharpDX.DirectInput.JoystickUpdate joyUpdate;
        /// <summary>
        /// Last DirectInput state seen. It starts as a fresh JoystickState, so the first
        /// comparisons run against zero axes and unpressed buttons rather than against null.
        /// </summary>
        public SharpDX.DirectInput.JoystickState joyState = new SharpDX.DirectInput.JoystickState();
        /// <summary>
        /// Last XInput state seen. As a struct it starts with every axis at zero and no button
        /// flags set.
        /// </summary>
        public SharpDX.XInput.Gamepad gamePadState;

        public List<int> activeButtons = new List<int>();
        public List<int> activePovs = new List<int>();
        /// <summary>
        /// DirectInput offsets referenced by the configs; the Add methods never insert one twice. A
        /// button maps to Buttons0 plus its index, a hat to PointOfViewControllers0 plus four per
        /// control, and an axis to the enum member whose name matches the config property.
        /// </summary>
        public List<SharpDX.DirectInput.JoystickOffset> activeOffsets = new List<SharpDX.DirectInput.JoystickOffset>();
        /// <summary>
        /// Axis property names from the configs, each stored with value 0 when first added. Keys
        /// keep any spaces the config name has.
        /// </summary>
        public Dictionary<string, int> activeProperties = new Dictionary<string, int>();
        public bool initialized = false;


        public ActiveJoystick(SharpDX.DirectInput.Joystick joy)
        {
            joystick = joy;

        }

        public ActiveJoystick(SharpDX.XInput.Controller gamepad)
        {
            this.gamepad = gamepad;
        }

        /// <summary>
        /// Seeds the lists from one hotkey. A negative index means that input is not used. When
        /// both indices are set, both a button offset and a hat offset are added.
        /// </summary>
        public ActiveJoystick(SharpDX.DirectInput.Joystick joy, GlobalHotkey ghk)
        {
            joystick = joy;
            buttonCfgs.Add(ghk);
            if (ghk.joystickButton >= 0)
            {
                 // Buttons0 is offset 48 and button offsets are consecutive, so button index 3
                 // gives offset 51.
                 SharpDX.DirectInput.JoystickOffset offset = (SharpDX.DirectInput.JoystickOffset)(ghk.joystickButton + (int)SharpDX.DirectInput.JoystickOffset.Buttons0); 
                 activeOffsets.Add(offset);
            }
            if (ghk.joystickPovControl >= 0)
            {
                // Hat switch offsets count up from 32 in steps of 4: control 1 gives 36.
                SharpDX.DirectInput.JoystickOffset offset = (SharpDX.DirectInput.JoystickOffset)((int)SharpDX.DirectInput.JoystickOffset.PointOfViewControllers0 + 4 * ghk.joystickPovControl); 
                activeOffsets.Add(offset);
            }
        }

        public ActiveJoystick(SharpDX.XInput.Controller gamepad, Guid gamePadGuid)
        {
            this.gamepad = gamepad;
            this.gamePadGuid = gamePadGuid;
        }
        /// <summary>
        /// XInput counterpart of the hotkey constructor. The offsets it records still use the
        /// DirectInput layout.
        /// </summary>
        public ActiveJoystick(SharpDX.XInput.Controller gamepad, Guid gamePadGuid, GlobalHotkey ghk)
        {
            this.gamepad = gamepad;
            this.gamePadGuid = gamePadGuid;
            buttonCfgs.Add(ghk);
            if (ghk.joystickButton >= 0)
            {
                SharpDX.DirectInput.JoystickOffset offset = (SharpDX.DirectInput.JoystickOffset)(ghk.joystickButton + (int)SharpDX.DirectInput.JoystickOffset.Buttons0);
                activeOffsets.Add(offset);
            }
            if (ghk.joystickPovControl >= 0)
            {
                SharpDX.DirectInput.JoystickOffset offset = (SharpDX.DirectInput.JoystickOffset)((int)SharpDX.DirectInput.JoystickOffset.PointOfViewControllers0 + 4 * ghk.joystickPovControl);
                activeOffsets.Add(offset);
            }
        }

        /// <summary>
        /// Adds the hotkey once, then records its button and hat offsets, skipping offsets already
        /// present. Offsets are recorded only while the wrapper holds a device, so a wrapper built
        /// around a null device keeps the config but gains no offsets.
        /// </summary>
        public void AddButtonConfig (GlobalHotkey ghk)
        {
            if (!buttonCfgs.Contains(ghk))
            {
                buttonCfgs.Add(ghk);
            }
            if (joystick != null || gamepad != null)
            {
                if (ghk.joystickButton >= 0)
                {
                    SharpDX.DirectInput.JoystickOffset offset = (SharpDX.DirectInput.JoystickOffset)(ghk.joystickButton + (int)SharpDX.DirectInput.JoystickOffset.Buttons0);
                    if (!activeOffsets.Contains(offset))
                    {
                        activeOffsets.Add(offset);
                    }
                    
                }
            }
            if (joystick != null || gamepad != null)
            {
                if (ghk.joystickPovControl >= 0)
                {
                    SharpDX.DirectInput.JoystickOffset offset = (SharpDX.DirectInput.JoystickOffset)((int)SharpDX.DirectInput.JoystickOffset.PointOfViewControllers0 + 4 * ghk.joystickPovControl);
                    if (!activeOffsets.Contains(offset))
                    {
                        activeOffsets.Add(offset);
                    }
                }
            }
        }

        /// <summary>
        /// Same offset bookkeeping as AddButtonConfig, but the hotkey goes into comboButtonCfgs
        /// instead.
        /// </summary>
        public void AddComboButtonConfig(GlobalHotkey ghk)
        {
            if (!comboButtonCfgs.Contains(ghk))
            {
                comboButtonCfgs.Add(ghk);
            }
            if (joystick != null || gamepad != null)
            {
                if (ghk.joystickButton >= 0)
                {
                    SharpDX.DirectInput.JoystickOffset offset = (SharpDX.DirectInput.JoystickOffset)(ghk.joystickButton + (int)SharpDX.DirectInput.JoystickOffset.Buttons0);
                    if (!activeOffsets.Contains(offset))
                    {
                        activeOffsets.Add(offset);
                    }

                }
            }
            if (joystick != null || gamepad != null)
            {
                if (ghk.joystickPovControl >= 0)
                {
                    SharpDX.DirectInput.JoystickOffset offset = (SharpDX.DirectInput.JoystickOffset)((int)SharpDX.DirectInput.JoystickOffset.PointOfViewControllers0 + 4 * ghk.joystickPovControl);
                    if (!activeOffsets.Contains(offset))
                    {
                        activeOffsets.Add(offset);
                    }
                }
            }
        }

        /// <summary>
        /// Only the config list changes. Any offsets this hotkey added stay in activeOffsets.
        /// </summary>
        public void RemoveButtonConfig(GlobalHotkey ghk)
        {
            if (buttonCfgs.Contains(ghk))
            {
                buttonCfgs.Remove(ghk);
            }
        }

        /// <summary>
        /// As with RemoveButtonConfig, activeOffsets and the other lists are left as they are.
        /// </summary>
        public void RemoveComboButtonConfig(GlobalHotkey ghk)
        {
            if (comboButtonCfgs.Contains(ghk))
            {
                comboButtonCfgs.Remove(ghk);
            }
        }


        /// <summary>
        /// Records the axis config and finds the DirectInput offset whose enum name equals the
        /// config's property name.
        /// </summary>
        public ActiveJoystick(SharpDX.DirectInput.Joystick joy, GlobalAxis axcfg)
        {
            joystick = joy;
            axisCfgs.Add(axcfg);
            // Names may contain spaces: "Rotation X" becomes "RotationX" and then matches
            // JoystickOffset.RotationX.
            string joyProp = axcfg.joystickStateProperty.Replace(" ","");
            // Steps through every integer from X to ForceSliders1. Values between named members
            // print as plain numbers and never match. The first named match ends the loop whether
            // or not it was already listed, and a name with no match adds no offset.
            for (SharpDX.DirectInput.JoystickOffset joyOffset = SharpDX.DirectInput.JoystickOffset.X; joyOffset <= SharpDX.DirectInput.JoystickOffset.ForceSliders1; joyOffset++)
            {
                if (joyOffset.ToString().Equals(joyProp))
                {
                    if (activeOffsets.Contains(joyOffset))
                    {
                        break;
                    }
                    else
                    {
                        activeOffsets.Add(joyOffset);
                    }
                    break;
                }
            }
            // Keyed by the unstripped name, so "Rotation X" and "RotationX" would become two
            // separate entries.
            if (!activeProperties.ContainsKey(axcfg.joystickStateProperty))
            {
                activeProperties.Add(axcfg.joystickStateProperty, 0);
            }
        }

        /// <summary>
        /// No offset search happens here. For an XInput pad only the config and its property name
        /// are recorded.
        /// </summary>
        public ActiveJoystick(SharpDX.XInput.Controller gamepad, Guid gamePadGuid, GlobalAxis axcfg)
        {
            this.gamepad = gamepad;
            this.gamePadGuid = gamePadGuid;
            axisCfgs.Add(axcfg);
            if (!activeProperties.ContainsKey(axcfg.joystickStateProperty))
            {
                activeProperties.Add(axcfg.joystickStateProperty, 0);
            }
        }

        /// <summary>
        /// Same offset search and property registration as the axis constructor, applied to a
        /// wrapper that already exists.
        /// </summary>
        public void AddAxisConfig(GlobalAxis axcfg)
        {
            axisCfgs.Add(axcfg);
            string joyProp = axcfg.joystickStateProperty.Replace(" ", "");
            for (SharpDX.DirectInput.JoystickOffset joyOffset = SharpDX.DirectInput.JoystickOffset.X; joyOffset <= SharpDX.DirectInput.JoystickOffset.ForceSliders1; joyOffset++)
            {
                if (joyOffset.ToString().Equals(joyProp))
                {
                    if (activeOffsets.Contains(joyOffset))
                    {
                        break;
                    }
                    else
                    {
                        activeOffsets.Add(joyOffset);
                    }
                    break;
                }
            }
            if (!activeProperties.ContainsKey(axcfg.joystickStateProperty))
            {
                activeProperties.Add(axcfg.joystickStateProperty, 0);
            }
        }


        /// <summary>
        /// Returns the indices of buttons that are down in newState but were up in the stored
        /// state, so releases are not reported. For example, if buttons 0 and 2 were down and now 2
        /// and 5 are down, the result is [5].
        /// </summary>
        public List<int> GetChangedButtons(SharpDX.DirectInput.JoystickState newState)
        {
            List<int> changedButtons = new List<int>();
            for (int btn = 0; btn < newState.Buttons.Length; btn++)
            {
                if (newState.Buttons[btn])
                {
                    // The null test covers joyState having been set to null elsewhere; in that
                    // case every pressed button counts as new.
                    if (joyState is null || (newState.Buttons[btn] != joyState.Buttons[btn]))
                    {
                        changedButtons.Add(btn);
                    }
                }
            }
            // The new state becomes the baseline even when nothing changed, so a button held
            // across many polls is reported only once.
            joyState = newState;
            return changedButtons;
        }

        /// <summary>
        /// Returns at most one moved axis as a name and new value, or null when nothing qualifies.
        /// Axis properties listed in Definitions.JostickAxisProperties are checked first, then the
        /// sliders.
        /// </summary>
        public AxisValue GetChangedAxis(SharpDX.DirectInput.JoystickState newState, bool highSensitivity)
        {
            AxisValue axisValue = null;
            foreach (string propName in Definitions.JostickAxisProperties)
            {
                // Each name is looked up as a property of JoystickState and unboxed as int. A name
                // that is not a property makes GetProperty return null, and the call then throws.
                int newPropertyValue = (int)newState.GetType().GetProperty(propName).GetValue(newState);
                int oldPropertyValue = (int)joyState.GetType().GetProperty(propName).GetValue(joyState);
                // Readings from 27000 to 37000 are treated as resting and skipped even if they
                // moved. Only positions outside that band can be reported, so a move from 40000
                // back to 36000 gives nothing.
                if (newPropertyValue < 27000 || newPropertyValue > 37000)
                {
                    // The change threshold is 50 with highSensitivity and 1000 without; a small
                    // change that fails the first test also fails the second. For example, a move
                    // from 32767 to 40000 exceeds 1000 and is reported as (propName, 40000).
                    if (highSensitivity && Math.Abs(newPropertyValue - oldPropertyValue) > 50)
                    {
                        axisValue = new AxisValue(propName, newPropertyValue);
                        break;
                    }
                    else if (Math.Abs(newPropertyValue - oldPropertyValue) > 1000)
                    {
                        axisValue = new AxisValue(propName, newPropertyValue);
                        break;
                    }
                }
            }
            // Sliders run even after an axis was found, so a qualifying slider overwrites that
            // result. Slider results are named "Slider 0", "Slider 1" and so on.
            for (int index = 0; index < newState.Sliders.Length; index++)
            {
                int newSliderValue = newState.Sliders[index];
                if (newSliderValue < 27000 || newSliderValue > 37000)
                {
                    int oldSliderValue = joyState.Sliders[index];
                    if (highSensitivity && Math.Abs(newSliderValue - oldSliderValue) > 50)
                    {
                        axisValue = new AxisValue("Slider " + index.ToString(), newSliderValue);
                        break;
                    }
                    else if (Math.Abs(newSliderValue - oldSliderValue) > 1000)
                    {
                        axisValue = new AxisValue("Slider " + index.ToString(), newSliderValue);
                        break;
                    }
                }
            }
            // The baseline is replaced on every call, so each movement is measured from the
            // previous poll, not from where it started.
            joyState = newState;
            return axisValue;
        }

        /// <summary>
        /// Maps a newly changed XInput button state to one number from 1 to 14. The numbering is
        /// the same as the slot indices SetGamepadButtons writes. The result is a new list; the
        /// activeButtons field is not touched.
        /// </summary>
        public List<int> GetPressedButtons(SharpDX.XInput.Gamepad gpState)
        {
            List<int> activeButtons = new List<int>();
            // Each test below needs the flags to equal a single button exactly, so the list gets
            // at most one number and stays empty when two buttons are held together. Pressing A
            // alone gives [11]; adding B while A is held gives [].
            if (gpState.Buttons != gamePadState.Buttons)
            {
                if (gpState.Buttons == SharpDX.XInput.GamepadButtonFlags.DPadUp)
                    activeButtons.Add(1);
                if (gpState.Buttons == SharpDX.XInput.GamepadButtonFlags.DPadDown)
                    activeButtons.Add(2);
                if (gpState.Buttons == SharpDX.XInput.GamepadButtonFlags.DPadLeft)
                    activeButtons.Add(3);
                if (gpState.Buttons == SharpDX.XInput.GamepadButtonFlags.DPadRight)
                    activeButtons.Add(4);
                if (gpState.Buttons == SharpDX.XInput.GamepadButtonFlags.Start)
                    activeButtons.Add(5);
                if (gpState.Buttons == SharpDX.XInput.GamepadButtonFlags.Back)
                    activeButtons.Add(6);
                if (gpState.Buttons == SharpDX.XInput.GamepadButtonFlags.LeftThumb)
                    activeButtons.Add(7);
                if (gpState.Buttons == SharpDX.XInput.GamepadButtonFlags.RightThumb)
                    activeButtons.Add(8);
                if (gpState.Buttons == SharpDX.XInput.GamepadButtonFlags.LeftShoulder)
                    activeButtons.Add(9);
                if (gpState.Buttons == SharpDX.XInput.GamepadButtonFlags.RightShoulder)
                    activeButtons.Add(10);
                if (gpState.Buttons == SharpDX.XInput.GamepadButtonFlags.A)
                    activeButtons.Add(11);
                if (gpState.Buttons == SharpDX.XInput.GamepadButtonFlags.B)
                    activeButtons.Add(12);
                if (gpState.Buttons == SharpDX.XInput.GamepadButtonFlags.X)
                    activeButtons.Add(13);
                if (gpState.Buttons == SharpDX.XInput.GamepadButtonFlags.Y)
                    activeButtons.Add(14);
            }
            // Stored even when the flags did not change, so holding a button reports it only on
            // the poll where it first appeared.
            gamePadState = gpState;
            return activeButtons;
        }

        /// <summary>
        /// Copies XInput button flags into joyState.Buttons slots 1 to 14, one flag per slot, in
        /// the same order GetPressedButtons numbers them. Slot 0 and slots above 14 are left as
        /// they were.
        /// </summary>
        public void SetGamepadButtons(SharpDX.XInput.Gamepad gpState)
        {

            if ((gpState.Buttons & SharpDX.XInput.GamepadButtonFlags.DPadUp) > 0)
            {
                joyState.Buttons[1] = true;
            }
            else
            {
                joyState.Buttons[1] = false;
            }

            if ((gpState.Buttons & SharpDX.XInput.GamepadButtonFlags.DPadDown) > 0)
            {
                joyState.Buttons[2] = true;
            }
            else
            {
                joyState.Buttons[2] = false;
            }

            if ((gpState.Buttons & SharpDX.XInput.GamepadButtonFlags.DPadLeft) > 0)
            {
                joyState.Buttons[3] = true;
            }
            else
            {
                joyState.Buttons[3] = false;
            }

            if ((gpState.Buttons & SharpDX.XInput.GamepadButtonFlags.DPadRight) > 0)
            {
                joyState.Buttons[4] = true;
            }
            else
            {
                joyState.Buttons[4] = false;
            }

            if ((gpState.Buttons & SharpDX.XInput.GamepadButtonFlags.Start) > 0)
            {
                joyState.Buttons[5] = true;
            }
            else
            {
                joyState.Buttons[5] = false;
            }

            if ((gpState.Buttons & SharpDX.XInput.GamepadButtonFlags.Back) > 0)
            {
                joyState.Buttons[6] = true;
            }
            else
            {
                joyState.Buttons[6] = false;
            }

            if ((gpState.Buttons & SharpDX.XInput.GamepadButtonFlags.LeftThumb) > 0)
            {
                joyState.Buttons[7] = true;
            }
            else
            {
                joyState.Buttons[7] = false;
            }

            if ((gpState.Buttons & SharpDX.XInput.GamepadButtonFlags.RightThumb) > 0)
            {
                joyState.Buttons[8] = true;
            }
            else
            {
                joyState.Buttons[8] = false;
            }

            if ((gpState.Buttons & SharpDX.XInput.GamepadButtonFlags.LeftShoulder) > 0)
            {
                joyState.Buttons[9] = true;
            }
            else
            {
                joyState.Buttons[9] = false;
            }

            if ((gpState.Buttons & SharpDX.XInput.GamepadButtonFlags.RightShoulder) > 0)
            {
                joyState.Buttons[10] = true;
            }
            else
            {
                joyState.Buttons[10] = false;
            }

            if ((gpState.Buttons & SharpDX.XInput.GamepadButtonFlags.A) > 0)
            {
                joyState.Buttons[11] = true;
            }
            else
            {
                joyState.Buttons[11] = false;
            }

            if ((gpState.Buttons & SharpDX.XInput.GamepadButtonFlags.B) > 0)
            {
                joyState.Buttons[12] = true;
            }
            else
            {
                joyState.Buttons[12] = false;
            }

            if ((gpState.Buttons & SharpDX.XInput.GamepadButtonFlags.X) > 0)
            {
                joyState.Buttons[13] = true;
            }
            else
            {
                joyState.Buttons[13] = false;
            }

            if ((gpState.Buttons & SharpDX.XInput.GamepadButtonFlags.Y) > 0)
            {
                joyState.Buttons[14] = true;
            }
            else
            {
                joyState.Buttons[14] = false;
            }
        }

        /// <summary>
        /// XInput version of axis detection. It reads each field named in
        /// Definitions.GamepadAxisProperties, puts triggers on the thumbstick scale, and returns
        /// the first field that sits outside the dead band and moved by more than 1000.
        /// </summary>
        public AxisValue GetChangedAxis(SharpDX.XInput.Gamepad gpState)
        {
            AxisValue axisValue = null;
            foreach (string propName in Definitions.GamepadAxisProperties)
            {
                // Fields are read by reflection from the boxed struct and widened to int.
                // Thumbsticks are signed 16-bit values and triggers are bytes.
                int newPropertyValue = Convert.ToInt32(gpState.GetType().GetField(propName).GetValue(gpState));

                // convert trigger values to gamepad values
                if (propName.Contains("Trigger"))
                {
                    // Trigger bytes run from 0 to 255 and are stretched onto the thumbstick scale:
                    // 255 * 257 = 65535. The old value read below is scaled the same way.
                    newPropertyValue = newPropertyValue * 257;
                }

                // Dead band of plus or minus 10000. A trigger at 30 becomes 7710 and is skipped; a
                // trigger at 200 becomes 51400 and is compared. If the old trigger value was 0,
                // the difference is 51400 and it is reported.
                if (newPropertyValue < -10000 || newPropertyValue > 10000)
                {
                    int oldPropertyValue = Convert.ToInt32(gamePadState.GetType().GetField(propName).GetValue(gamePadState));
                    if (propName.Contains("Trigger"))
                    {
                        oldPropertyValue = oldPropertyValue * 257;
                    }
                    // The first field in list order that qualifies wins; later fields are not
                    // examined.
                    if (Math.Abs(newPropertyValue - oldPropertyValue) > 1000)
                    {
                        axisValue = new AxisValue(propName, newPropertyValue);
                        break;
                    }

                }
            }
            // Replaced on every call, so both this method and GetPressedButtons measure from
            // whichever of them ran last.
            gamePadState = gpState;
            return axisValue;
        }

        /// <summary>
        /// Orders buttonCfgs by fastTurn in descending order, because y is compared to x. List.Sort
        /// is not stable, so configs with equal fastTurn may change their relative order.
        /// </summary>
        public void SortButtons()
        {
            buttonCfgs.Sort((x, y) => y.fastTurn.CompareTo(x.fastTurn));
        }


        /// <summary>
        /// Label for the device. For a joystick it is the instance name followed by the instance
        /// Guid in brackets; for a pad it is "Gamepad" with its user index.
        /// </summary>
        public string DisplayText
        {
            get
            {
                if (joystick != null)
                {
                    return joystick.Information.InstanceName + " [" + joystick.Information.InstanceGuid.ToString() + "]";
                }
                else if (gamepad != null)
                {
                    return "Gamepad " + gamepad.UserIndex.ToString();
                }
                else
                    return "???";
            }
        }
        
        /// <summary>
        /// Multi-line dump of the last stored state, one "Name:value" line per field, joined with
        /// \r\n. It shows what was stored at the last poll, not a fresh reading.
        /// </summary>
        public string StateString
        {
            get
            {
                // Returned as is when neither device is set.
                string theString = "UNKN";
                if (joystick != null)
                {
                    theString = joystick.Information.InstanceName + " [" + joystick.Information.InstanceGuid.ToString() + "]\r\n";
                    // When joyState is null, only the header line with name and Guid is returned.
                    if (joyState != null)
                    {
                        theString += "AccelerationX:" + joyState.AccelerationX.ToString() + "\r\n";
                        theString += "AccelerationY:" + joyState.AccelerationY.ToString() + "\r\n";
                        theString += "AccelerationZ:" + joyState.AccelerationZ.ToString() + "\r\n";
                        // Array fields such as sliders, buttons and hats print one line per
                        // element with the index in brackets.
                        for (int idx = 0; idx < joyState.AccelerationSliders.Length; idx++)
                        {
                            theString += "AccelerationSlider[" + idx.ToString() + "]: " + joyState.AccelerationSliders[idx].ToString() + "\r\n";
                        }
                        theString += "AngularAccelerationX:" + joyState.AngularAccelerationX.ToString() + "\r\n";
                        theString += "AngularAccelerationY:" + joyState.AngularAccelerationY.ToString() + "\r\n";
                        theString += "AngularAccelerationZ:" + joyState.AngularAccelerationZ.ToString() + "\r\n";
                        theString += "AngularVelocityX:" + joyState.AngularVelocityX.ToString() + "\r\n";
                        theString += "AngularVelocityY:" + joyState.AngularVelocityY.ToString() + "\r\n";
                        theString += "AngularVelocityZ:" + joyState.AngularVelocityZ.ToString() + "\r\n";
                        for (int idx = 0; idx < joyState.Buttons.Length; idx++)
                        {
                            theString += "Button[" + idx.ToString() + "]: " + joyState.Buttons[idx].ToString() + "\r\n";
                        }
                        for (int idx = 0; idx < joyState.ForceSliders.Length; idx++)
                        {
                            theString += "ForceSlider[" + idx.ToString() + "]: " + joyState.ForceSliders[idx].ToString() + "\r\n";
                        }
                        theString += "ForceX:" + joyState.ForceX.ToString() + "\r\n";
                        theString += "ForceY:" + joyState.ForceY.ToString() + "\r\n";
                        theString += "ForceZ:" + joyState.ForceZ.ToString() + "\r\n";
                        for (int idx = 0; idx < joyState.PointOfViewControllers.Length; idx++)
                        {
                            theString += "PointOfViewController[" + idx.ToString() + "]: " + joyState.PointOfViewControllers[idx].ToString() + "\r\n";
                        }
                        theString += "RotationX:" + joyState.RotationX.ToString() + "\r\n";
                        theString += "RotationY:" + joyState.RotationY.ToString() + "\r\n";
                        theString += "RotationZ:" + joyState.RotationZ.ToString() + "\r\n";
                        for (int idx = 0; idx < joyState.Sliders.Length; idx++)
                        {
                            theString += "Slider[" + idx.ToString() + "]: " + joyState.Sliders[idx].ToString() + "\r\n";
                        }
                        theString += "TorqueX:" + joyState.TorqueX.ToString() + "\r\n";
                        theString += "TorqueY:" + joyState.TorqueY.ToString() + "\r\n";
                        theString += "TorqueZ:" + joyState.TorqueZ.ToString() + "\r\n";
                        for (int idx = 0; idx < joyState.VelocitySliders.Length; idx++)
                        {
                            theString += "VelocitySlider[" + idx.ToString() + "]: " + joyState.VelocitySliders[idx].ToString() + "\r\n";
                        }
                        theString += "VelocityX:" + joyState.VelocityX.ToString() + "\r\n";
                        theString += "VelocityY:" + joyState.VelocityY.ToString() + "\r\n";
                        theString += "VelocityZ:" + joyState.VelocityZ.ToString() + "\r\n";
                        theString += "X:" + joyState.X.ToString() + "\r\n";
                        theString += "Y:" + joyState.Y.ToString() + "\r\n";
                        theString += "Z:" + joyState.Z.ToString() + "\r\n";


                    }
                }
                else if (gamepad != null)
                {
                    theString = "Gamepad " + gamepad.UserIndex.ToString() + "\r\n";
                    // The trigger lines show raw byte values, not the values multiplied by 257
                    // that GetChangedAxis compares.
                    theString += "LeftThumbX:" + gamePadState.LeftThumbX.ToString() + "\r\n";
                    theString += "LeftThumbY:" + gamePadState.LeftThumbY.ToString() + "\r\n";
                    theString += "LeftTrigger:" + gamePadState.LeftTrigger.ToString() + "\r\n";
                    theString += "RightThumbX:" + gamePadState.RightThumbX.ToString() + "\r\n";
                    theString += "RightThumbY:" + gamePadState.RightThumbY.ToString() + "\r\n";
                    theString += "RightTrigger:" + gamePadState.RightTrigger.ToString() + "\r\n";
                    // Masking leaves only this button's flag, so each line prints the flag's name
                    // while the button is held and the enum's zero value otherwise.
                    theString += "A:" + (gamePadState.Buttons & SharpDX.XInput.GamepadButtonFlags.A).ToString() + "\r\n";
                    theString += "B:" + (gamePadState.Buttons & SharpDX.XInput.GamepadButtonFlags.B).ToString() + "\r\n";
                    theString += "X:" + (gamePadState.Buttons & SharpDX.XInput.GamepadButtonFlags.X).ToString() + "\r\n";
                    theString += "Y:" + (gamePadState.Buttons & SharpDX.XInput.GamepadButtonFlags.Y).ToString() + "\r\n";
                    theString += "DPadUp:" + (gamePadState.Buttons & SharpDX.XInput.GamepadButtonFlags.DPadUp).ToString() + "\r\n";
                    theString += "DPadDown:" + (gamePadState.Buttons & SharpDX.XInput.GamepadButtonFlags.DPadDown).ToString() + "\r\n";
                    theString += "DPadLeft:" + (gamePadState.Buttons & SharpDX.XInput.GamepadButtonFlags.DPadLeft).ToString() + "\r\n";
                    theString += "DPadRight:" + (gamePadState.Buttons & SharpDX.XInput.GamepadButtonFlags.DPadRight).ToString() + "\r\n";
                    theString += "Start:" + (gamePadState.Buttons & SharpDX.XInput.GamepadButtonFlags.Start).ToString() + "\r\n";
                    theString += "Back:" + (gamePadState.Buttons & SharpDX.XInput.GamepadButtonFlags.Back).ToString() + "\r\n";
                    theString += "LeftThumb:" + (gamePadState.Buttons & SharpDX.XInput.GamepadButtonFlags.LeftThumb).ToString() + "\r\n";
                    theString += "RightThumb:" + (gamePadState.Buttons & SharpDX.XInput.GamepadButtonFlags.RightThumb).ToString() + "\r\n";
                    theString += "LeftShoulder:" + (gamePadState.Buttons & SharpDX.XInput.GamepadButtonFlags.LeftShoulder).ToString() + "\r\n";
                    theString += "RightShoulder:" + (gamePadState.Buttons & SharpDX.XInput.GamepadButtonFlags.RightShoulder).ToString() + "\r\n";
                }
                return theString;
            }
        }

    }
}
