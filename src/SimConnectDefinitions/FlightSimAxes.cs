/*
 * Describes one joystick or slider axis and converts raw device readings into values in the range
 * the simulator expects. Each axis is bound to a SimConnect data definition or client event,
 * either directly or through the shared variable and event assignment caches. It also holds the
 * keyboard keys and modifiers assigned to the axis. Clone, CloneTo and Merge copy settings between
 * profile entries. FlightSimAxisList provides the static catalogues of predefined axes that the
 * rest of the program picks from.
 */
using TormeLia.Helpers;
using Microsoft.FlightSimulator.SimConnect;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace TormeLia.SimConnectDefinitions
{
    /// <summary>
    /// Public fields are written and read by XmlSerializer, so every field without XmlIgnore ends
    /// up in saved profiles. Sorting uses only Label, through CompareTo.
    /// </summary>
    public class FlightSimAxis : IComparable<FlightSimAxis>
    {
        //Definition of an Axis.
        public string Label;
        /// <summary>
        /// The variable constructors fill the variable name and unit, and the event constructors
        /// fill SimulatorEventName. DuplicationKey joins the event name (or the variable name when
        /// the event name is null) with MinValue and MaxValue. For example, AXIS_FLAPS_SET with
        /// -16383..16383 gives "AXIS_FLAPS_SET-1638316383".
        /// </summary>
        public string SimulatorVariableName;
        public string SimulatorVariableUnit;
        public string SimulatorEventName;
        /// <summary>
        /// Output range of Translate. Whether MinValue is negative decides if Translate maps the
        /// axis as one line or as two halves around deviceCenter.
        /// </summary>
        public double MinValue;
        public double MaxValue;
        /// <summary>
        /// Clone and Merge copy these, but nothing else in this class reads them.
        /// </summary>
        public double DefMinValue;
        public double DefMaxValue;

        /// <summary>
        /// When true, Translate reshapes the travel with SmoothIt, using Response as the exponent.
        /// </summary>
        public bool curve;
        public bool isSlider;
        /// <summary>
        /// The variable constructors set this to 1, which leaves the curve linear. The event
        /// constructors leave it at its default.
        /// </summary>
        public double Response;

        /// <summary>
        /// Raw device range in device units. Every constructor except the parameterless one sets 0,
        /// 32767 and 65535.
        /// </summary>
        public double deviceMin;
        public double deviceMax;
        public double deviceCenter;
        /// <summary>
        /// Margins are in raw units and trim travel off each end before mapping. Translate clamps
        /// the input using their absolute values.
        /// </summary>
        public double leftMargin;
        public double rightMargin;

        /// <summary>
        /// Full width in raw units of the band around deviceCenter. Translate splits it into two
        /// halves, one on each side of center.
        /// </summary>
        public double deadzone;
        public bool reversed;
        public bool progressive;
        /// <summary>
        /// Clone and Merge copy these, and CloneTo copies onChangeOnly only.
        /// </summary>
        public bool momentary;
        public bool onChangeOnly;

        /// <summary>
        /// TriggerMode is true whenever triggerDir is anything other than NONE.
        /// </summary>
        public TRIGGER_DIRECTION triggerDir;
        public TRIGGER_REPEAT triggerRepeat;

        /// <summary>
        /// These lists can be null until HasVirtualKey, AddVirtualModifier or AddVirtualKey creates
        /// them. HasModifiers reads Count with no null check, so vkModifiers must exist before it
        /// is called.
        /// </summary>
        public List<VirtualKey> vkModifiers;
        public List<VirtualKey> vkKeys;

        /// <summary>
        /// These runtime fields are excluded from profiles and are filled by Bind or by the caller.
        /// </summary>
        [XmlIgnore]
        public MainWindow.DEFINITIONS attachedDefinition;
        [XmlIgnore]
        public MainWindow.EVENTS attachedEvent;
        [XmlIgnore]
        public bool duplicateAssignment;

        /// <summary>
        /// lastValue is reset to a sentinel by InitLastValue. Clone does not copy triggerRepCount,
        /// lastValue or duplicateAssignment.
        /// </summary>
        [XmlIgnore]
        public int triggerRepCount;
        [XmlIgnore]
        public double lastValue;


        /// <summary>
        /// XmlSerializer needs this constructor. It leaves deviceMax at 0, which Clone and CloneTo
        /// later replace with 0/32767/65535.
        /// </summary>
        public FlightSimAxis()
        {
        }

        /// <summary>
        /// Builds an axis that writes a simulator variable, with a linear Response of 1 and the
        /// default 16-bit device range.
        /// </summary>
        public FlightSimAxis(string label, string simulatorVariableName, string simulatorVariableUnit, double minValue, double maxValue) : this()
        {
            Label = label;
            SimulatorVariableName = simulatorVariableName;
            SimulatorVariableUnit = simulatorVariableUnit;
            MinValue = minValue;
            MaxValue = maxValue;
            Response = 1;

            deviceMin = 0;
            // 32767 is the midpoint of 0..65535, rounded down.
            deviceCenter = 32767;
            deviceMax = 65535;
        }

        /// <summary>
        /// Constructor for the slider axis types
        /// </summary>
        /// <param name="label"></param>
        /// <param name="simulatorVariableName"></param>
        /// <param name="simulatorVariableUnit"></param>
        /// <param name="minValue"></param>
        /// <param name="maxValue"></param>
        /// <param name="isSlider"></param>
        public FlightSimAxis(string label, string simulatorVariableName, string simulatorVariableUnit, double minValue, double maxValue, bool isSlider) : this()
        {
            Label = label;
            SimulatorVariableName = simulatorVariableName;
            SimulatorVariableUnit = simulatorVariableUnit;
            MinValue = minValue;
            MaxValue = maxValue;
            Response = 1;

            deviceMin = 0;
            deviceCenter = 32767;
            deviceMax = 65535;

            // isSlider makes Translate use the single linear mapping even when MinValue is
            // negative. For example, a -1..+1 throttle then runs from -1 at raw 0 to +1 at raw
            // 65535, instead of having a neutral center.
            this.isSlider = isSlider;
        }



        /// <summary>
        /// Builds an event-driven axis. SimulatorVariableName stays null, so DuplicationKey and the
        /// event Bind use SimulatorEventName.
        /// </summary>
        public FlightSimAxis(string label, string simulatorEventName, double minValue, double maxValue) : this()
        {
            Label = label;
            SimulatorEventName = simulatorEventName;
            MinValue = minValue;
            MaxValue = maxValue;

            deviceMin = 0;
            deviceCenter = 32767;
            deviceMax = 65535;
        }

        /// <summary>
        /// Constructor for slider axis types.
        /// </summary>
        /// <param name="label"></param>
        /// <param name="simulatorEventName"></param>
        /// <param name="minValue"></param>
        /// <param name="maxValue"></param>
        /// <param name="isSlider"></param>
        public FlightSimAxis(string label, string simulatorEventName, double minValue, double maxValue, bool isSlider) : this()
        {
            Label = label;
            SimulatorEventName = simulatorEventName;
            MinValue = minValue;
            MaxValue = maxValue;

            deviceMin = 0;
            deviceCenter = 32767;
            deviceMax = 65535;

            this.isSlider = isSlider;
        }

        /// <summary>
        /// With no SimConnect connection, only attachedEvent is set, to the offline dummy, and
        /// attachedDefinition is left as it was. Otherwise the definition id comes from the shared
        /// VariableAssignmentCache.
        /// </summary>
        public void Bind(SimConnect simconnect, MainWindow.DEFINITIONS defToBind)
        {
            if (simconnect == null)
            {
                attachedEvent = MainWindow.EVENTS.OFFLINE_MODE_DUMMY_EVENT;
            }
            else
            {
                attachedDefinition = VariableAssignmentCache.Instance.BindVariable(simconnect, SimulatorVariableName, SimulatorVariableUnit, defToBind);
            }
        }

        public void Bind(SimConnect simconnect, MainWindow.EVENTS eventToBind)
        {
            if (simconnect == null)
            {
                attachedEvent = MainWindow.EVENTS.OFFLINE_MODE_DUMMY_EVENT;
            }
            else
            {
                attachedEvent = EventAssignmentCache.Instance.BindEvent(simconnect, SimulatorEventName, eventToBind);

                // The event is added to EVENT_GROUP only when the cache returns the requested id.
                // If the cache returns a different id, that id is stored without being added to
                // the group here.
                if (attachedEvent == eventToBind)
                {
                    simconnect.AddClientEventToNotificationGroup(MainWindow.NOTIFICATION_GROUPS.EVENT_GROUP, attachedEvent, false);
                }
            }
        }

        public void Unbind(SimConnect simconnect, MainWindow.DEFINITIONS defToBind)
        {
            //Resource allocation of SimConnect variables is disabled since it interferes with other software that relies on the same variable
        }

        public void Unbind(SimConnect simconnect, MainWindow.EVENTS eventToBind)
        {
            //Resource allocation of SimConnect events is disabled since it interferes with other software that relies on the same variable
        }

        /// <summary>
        /// Neither UnHook overload has a body, so calling one has no effect.
        /// </summary>
        public void UnHook(SimConnect simconnect, MainWindow.DEFINITIONS defToBind)
        {
        }

        public void UnHook(SimConnect simconnect, MainWindow.EVENTS eventToBind)
        {
        }

        //new response functions
        //rewrite of the progressive response
        public double TranslateProgresive(int joystickValue)
        {
            // Squares the offset from center and divides by deviceCenter, then restores the sign.
            // The early returns in Translate and TranslateOld land here, so margins, deadzone,
            // curve and the final Min/Max clamp are all skipped.
            int joy = (joystickValue) - Convert.ToInt32(this.deviceCenter);
            // deviceCenter is a double, so the division is done in floating point and
            // Convert.ToInt32 rounds the result. For example, with input 49151 the offset is
            // 16384, and 16384² / 32767 ≈ 8192.25, which rounds to 8192.
            joy = Convert.ToInt32((joy * joy) / this.deviceCenter);
            // Squaring lost the sign, so inputs below center are negated back here.
            if (joystickValue < this.deviceCenter) { joy *= -1; }
            if (this.reversed) { joy *= -1; }
            // When MinValue is 0 the result is scaled against deviceMax. Otherwise each half is
            // scaled against deviceCenter. In the example, 8192 × 1 / 32767 ≈ 0.25, so half
            // deflection gives about a quarter of the output.
            if (this.MinValue == 0)
            {
                return joy * this.MaxValue / (this.deviceMax);
            }
            else if (joy < 0)
            {
                return ((-1.0d) * joy) * this.MinValue / (this.deviceCenter);
            }
            else
            {
                return joy * this.MaxValue / (this.deviceCenter);
            }
        }

        /// <summary>
        /// Follows the same steps as Translate, except in the split branch, where each half is
        /// measured from the deadzone edge instead of from deviceCenter.
        /// </summary>
        public double TranslateOld(int joystickValue)
        {

            if (progressive)
            {
                return TranslateProgresive(joystickValue);
            }

            double value = 0;

            double val = joystickValue;
            if (this.reversed) { val = Math.Abs(val - this.deviceMax); }

            if (val > this.deviceMax - Math.Abs(this.rightMargin))
            {
                val = this.deviceMax - Math.Abs(this.rightMargin);
            }
            else
            {
                if (val < Math.Abs(this.leftMargin)) { val = Math.Abs(this.leftMargin); }
            }
            double maxVal = this.deviceMax - this.leftMargin + this.rightMargin;
            //midway deadzone
            if (Math.Abs(val - this.deviceCenter) < this.deadzone / 2.0) { val = this.deviceCenter; }
            if ((this.MinValue >= 0) || ((this.MinValue < 0) && (this.MaxValue < 0)) || this.isSlider)
            {
                if (this.curve) { val = SmoothIt(0, maxVal, val - this.leftMargin, this.Response, 0); }
                value = this.MinValue + ((val - this.leftMargin) / maxVal) * (this.MaxValue - this.MinValue);
            }
            else
            {
                //obere und untere Hälfte getrennt verarbeiten, die Totzone wird jeweils als halbe "abgezogen"
                value = 0;
                // Measured from center + deadzone/2, so the output starts at 0 right at the edge
                // of the deadzone. For example, with deadzone 1000 a raw value of 33267 gives 0
                // here, but about 0.015 in Translate.
                if (val >= (this.deviceCenter + (this.deadzone / 2.0)))
                {
                    maxVal = this.deviceMax + this.rightMargin - (this.deviceCenter + (this.deadzone / 2.0));
                    if (this.curve) { val = this.deviceCenter + SmoothIt(0, maxVal, val - this.deviceCenter, this.Response, 0); }
                    if (val >= (this.deviceCenter + (this.deadzone / 2.0)))
                    {
                        value = ((val - (this.deviceCenter + (this.deadzone / 2.0))) / maxVal) * this.MaxValue;
                    }
                }
                else if (val <= this.deviceCenter - (this.deadzone / 2.0))
                {
                    maxVal = this.deviceCenter - (this.deadzone / 2.0) - this.leftMargin;
                    // The lower half is mirrored so the distance below the edge can be curved like
                    // a positive value, then it is converted back to a raw position.
                    if (this.curve) { val = this.deviceCenter - SmoothIt(0, this.deviceCenter - (this.deadzone / 2.0), this.deviceCenter - (this.deadzone / 2.0) - val, this.Response, 0); }
                    if (val <= this.deviceCenter - (this.deadzone / 2.0))
                    {
                        // MinValue is negative in this branch, so a larger distance below the edge
                        // gives a more negative result.
                        value = ((this.deviceCenter - (this.deadzone / 2.0) - val) / maxVal) * this.MinValue;
                    }
                }
            }
            if (value < this.MinValue) { value = this.MinValue; }
            if (value > this.MaxValue) { value = this.MaxValue; }
            return value;
        }
        //Umrechnung des Joystickwertes in den Achsenwert
        public double Translate(int joystickValue)
        {

            // Progressive axes bypass everything below.
            if (progressive)
            {
                return TranslateProgresive(joystickValue);
            }

            double value = 0;

            double val = joystickValue;
            // Reversing flips the raw range. For example, 0 becomes 65535 and 65535 becomes 0.
            if (this.reversed) { val = Math.Abs(val - this.deviceMax); }

            // Clamps the input to [|leftMargin|, deviceMax - |rightMargin|] before mapping.
            if (val > this.deviceMax - Math.Abs(this.rightMargin))
            {
                val = this.deviceMax - Math.Abs(this.rightMargin);
            }
            else
            {
                if (val < Math.Abs(this.leftMargin)) { val = Math.Abs(this.leftMargin); }
            }
            // With both margins at 0 this is 65535, the span used by the linear mapping.
            double maxVal = this.deviceMax - this.leftMargin + this.rightMargin;
            //midway deadzone
            if (Math.Abs(val - this.deviceCenter) < this.deadzone / 2.0) { val = this.deviceCenter; }

            // Uses the single linear mapping when the output range does not cross zero, or when
            // the axis is a slider. The split mapping is used only when MinValue < 0 ≤ MaxValue on
            // a non-slider.
            if ((this.MinValue >= 0) || ((this.MinValue < 0) && (this.MaxValue < 0)) || this.isSlider)
            {
                if (this.curve) { val = SmoothIt(0, maxVal, val - this.leftMargin, this.Response, 0); }
                // Example with no margins: a -8192..8192 brake slider at raw 32767 gives -8192 +
                // (32767/65535) × 16384 ≈ -0.13.
                value = this.MinValue + ((val - this.leftMargin) / maxVal) * (this.MaxValue - this.MinValue);
            }
            else
            {
                // If val was snapped to deviceCenter inside a positive deadzone, neither half
                // matches and the result stays 0.
                value = 0;
                if (val >= (this.deviceCenter + (this.deadzone / 2.0)))
                {
                    // Without margins this is 65535 - 32767 = 32768. Raw 65535 then gives
                    // 32768/32768 × MaxValue, which is exactly MaxValue.
                    maxVal = (this.deviceMax + this.rightMargin) - (this.deviceCenter);
                    double _val = val - (this.deviceCenter);
                    if (this.curve) { _val = SmoothIt(0, maxVal, _val, this.Response, 0); }
                    // The distance is measured from center, not from the deadzone edge. With
                    // deadzone 1000, raw 33267 jumps straight to 500/32768 × MaxValue ≈ 0.015 for
                    // a -1..+1 axis.
                    value = (_val / maxVal) * this.MaxValue;
                }
                else if (val <= (this.deviceCenter - (this.deadzone / 2.0)))
                {
                    // Without margins this is 32767, so raw 0 gives 32767/32767 × MinValue =
                    // MinValue.
                    maxVal = (this.deviceCenter) - this.leftMargin;
                    double _val = (this.deviceCenter) - val;
                    if (this.curve) { _val = SmoothIt(0, maxVal, _val, this.Response, 0); }
                    value = (_val / maxVal) * this.MinValue;
                }
            }
            // This final clamp keeps any margin or curve result inside MinValue..MaxValue.
            if (value < this.MinValue) { value = this.MinValue; }
            if (value > this.MaxValue) { value = this.MaxValue; }
            return value; ;
        }


        //Hilfsfunktionen
        private double SmoothIt(double max, double val, double power)
        {
            // Raises |val|/max to power and restores the sign, so negative inputs follow the same
            // curve mirrored. max must be nonzero.
            if (val < 0)
            {
                return (-1.0d) * Math.Pow((-1.0d) * val / max, power) * max;
            }
            else
            {
                return Math.Pow(val / max, power) * max;
            }
        }

        private double SmoothIt(double from, double to, double val, double power, int reverse)
        {
            // Maps val to its fraction of the from..to span, raises that fraction to power, and
            // scales it back. For example, from 0 to 65535 with val 32767.5 and power 2 gives 0.25
            // × 65535 ≈ 16384. Every call in this class passes reverse 0.
            double quellenRange = to - from;
            // With reverse 1 the curve is shifted to ((x-1)^power + 1), which bends the other way
            // near the ends. Math.Pow returns NaN for a negative base with a fractional power.
            if (reverse == 1) { return ((Math.Pow(((val - from) / quellenRange) - 1, power) + 1) * (quellenRange)) + from; }
            else { return (Math.Pow(((val - from) / quellenRange), power) * (quellenRange)) + from; }
        }
        //Hilfsfunktionen

        [XmlIgnore]
        public bool TriggerMode
        {
            // Any trigger direction other than NONE turns the axis into trigger mode.
            get
            {
                return this.triggerDir != TRIGGER_DIRECTION.NONE;
            }
        }

        //new and more "static" Clone
        public FlightSimAxis CloneTo(int deviceMin, int deviceCenter, int deviceMax)
        {
            //as there is a bug that prevents profiles to correctly load old default axes values to new empty axes
            //the following repair is used to still assume the previous default values
            if (this.deviceMax==0)
            {
                this.deviceMin = 0.0;
                this.deviceCenter = 32767.0;
                this.deviceMax = 65535.0;
            }
            // Copies only the mapping settings onto the given device range. isSlider,
            // DefMin/DefMax, momentary, trigger settings, virtual keys and bindings are not
            // carried over. The deadzone is not copied either: it is recomputed as about 1.53% of
            // the new deviceMax, so 65535 gives 1000 and 1023 gives 16.
            return new FlightSimAxis()
            {
                Label = this.Label,
                SimulatorVariableName = this.SimulatorVariableName,
                SimulatorVariableUnit = this.SimulatorVariableUnit,
                SimulatorEventName = this.SimulatorEventName,
                MinValue = this.MinValue,
                MaxValue = this.MaxValue,
                curve = this.curve,
                Response = this.Response,
                reversed = this.reversed,
                onChangeOnly = this.onChangeOnly,
                progressive = this.progressive,
                deadzone = Convert.ToInt32((100/6553.5)*deviceMax),
                deviceMin = deviceMin,
                deviceCenter = deviceCenter,
                deviceMax = deviceMax,
                leftMargin = this.leftMargin,
                rightMargin = this.rightMargin
            };
        }

        public FlightSimAxis Clone()
        {
            //workaround of bug - see corresponding note above
            if (this.deviceMax == 0)
            {
                this.deviceMin = 0.0;
                this.deviceCenter = 32767.0;
                this.deviceMax = 65535.0;
            }
            // Unlike CloneTo, this keeps this axis's own device range and copies trigger settings
            // and bindings.
            FlightSimAxis clone = new FlightSimAxis();

            clone.Label = this.Label;
            clone.SimulatorVariableName = this.SimulatorVariableName;
            clone.SimulatorVariableUnit = this.SimulatorVariableUnit;
            clone.SimulatorEventName = this.SimulatorEventName;
            clone.MinValue = this.MinValue;
            clone.MaxValue = this.MaxValue;
            clone.DefMinValue = this.DefMinValue;
            clone.DefMaxValue = this.DefMaxValue;

            clone.curve = this.curve;
            clone.isSlider = this.isSlider;
            clone.Response = this.Response;

            clone.deviceMin = this.deviceMin;
            clone.deviceMax = this.deviceMax;
            clone.deviceCenter = this.deviceCenter;
            clone.leftMargin = this.leftMargin;
            clone.rightMargin = this.rightMargin;

            clone.deadzone = this.deadzone;
            clone.reversed = this.reversed;
            clone.progressive = this.progressive;
            clone.onChangeOnly = this.onChangeOnly;

            clone.attachedDefinition = this.attachedDefinition;
            clone.attachedEvent = this.attachedEvent;

            clone.momentary = this.momentary;

            clone.triggerDir = this.triggerDir;
            clone.triggerRepeat = this.triggerRepeat;

            // New lists are created, so adding or removing keys on the clone leaves this axis's
            // lists unchanged. A null list stays null in the clone.
            if (this.vkModifiers != null)
            {
                clone.vkModifiers = new List<VirtualKey>();
                clone.vkModifiers.AddRange(this.vkModifiers);
            }

            if (this.vkKeys != null)
            {
                clone.vkKeys = new List<VirtualKey>();
                clone.vkKeys.AddRange(this.vkKeys);
            }

            return clone;
        }

        /// <summary>
        /// Overwrites this axis with other's settings in place. If other's key lists are null, this
        /// axis keeps its current lists rather than clearing them. A null other throws.
        /// </summary>
        public void Merge(FlightSimAxis other)
        {
            this.Label = other.Label;
            this.SimulatorVariableName = other.SimulatorVariableName;
            this.SimulatorVariableUnit = other.SimulatorVariableUnit;
            this.SimulatorEventName = other.SimulatorEventName;
            this.MinValue = other.MinValue;
            this.MaxValue = other.MaxValue;
            this.DefMinValue = other.DefMinValue;
            this.DefMaxValue = other.DefMaxValue;

            this.curve = other.curve;
            this.isSlider = other.isSlider;
            this.Response = other.Response;

            this.deviceMin = other.deviceMin;
            this.deviceMax = other.deviceMax;
            this.deviceCenter = other.deviceCenter;
            this.leftMargin = other.leftMargin;
            this.rightMargin = other.rightMargin;

            this.deadzone = other.deadzone;
            this.reversed = other.reversed;
            this.progressive = other.progressive;
            this.onChangeOnly = other.onChangeOnly;

            this.attachedDefinition = other.attachedDefinition;
            this.attachedEvent = other.attachedEvent;

            this.momentary = other.momentary;

            this.triggerDir = other.triggerDir;
            this.triggerRepeat = other.triggerRepeat;

            if (other.vkKeys != null)
            {
                this.vkKeys = new List<VirtualKey>();
                this.vkKeys.AddRange(other.vkKeys);
            }

            if (other.vkModifiers != null)
            {
                this.vkModifiers = new List<VirtualKey>();
                this.vkModifiers.AddRange(other.vkModifiers);
            }

        }

        //get a "mostly unique" index
        [XmlIgnore]
        public string DuplicationKey { get => (this.SimulatorEventName != null ? this.SimulatorEventName : this.SimulatorVariableName) + this.MinValue.ToString() + this.MaxValue.ToString(); }



        /// <summary>
        /// Uses string.CompareTo on Labels, which is culture-sensitive. A null Label on this axis,
        /// or a null other, throws.
        /// </summary>
        public int CompareTo(FlightSimAxis other)
        {
            return this.Label.CompareTo(other.Label);
        }

        //Controller
        public bool HasVirtualKey()
        {
            // Besides answering the question, this creates both lists when they are missing, so
            // later calls can read Count safely.
            if (vkModifiers == null)
            {
                vkModifiers = new List<VirtualKey>();
            }
            if (vkKeys == null)
            {
                vkKeys = new List<VirtualKey>();
            }
            return vkModifiers.Count > 0 || vkKeys.Count > 0;
        }

        /// <summary>
        /// Returns the live list, which may be null, so changes made by the caller affect this
        /// axis.
        /// </summary>
        public List<VirtualKey> GetVirtualKeys()
        {
            return vkKeys;
        }

        public List<VirtualKey> GetVirtualModifiers()
        {
            return vkModifiers;
        }

        public bool HasModifiers { get
            {
                if (this.vkModifiers.Count > 0)
                {
                    return true;
                }
                return false;
            } }

        /// <summary>
        /// Duplicates are skipped through List.Contains, which relies on VirtualKey's equality.
        /// </summary>
        public void AddVirtualModifier(KeyArgs modifier)
        {
            if (vkModifiers == null)
            {
                vkModifiers = new List<VirtualKey>();
            }

            VirtualKey key = new VirtualKey(modifier);
            if (!vkModifiers.Contains(key))
            {
                vkModifiers.Add(key);
            }
        }

        public void AddVirtualKey(KeyArgs key)
        {
            if (vkKeys == null)
            {
                vkKeys = new List<VirtualKey>();
            }

            VirtualKey virtualKey = new VirtualKey(key);
            if (!vkKeys.Contains(virtualKey))
            {
                vkKeys.Add(virtualKey);
            }
        }

        /// <summary>
        /// The lists are emptied but kept, so HasVirtualKey afterwards returns false without
        /// creating new lists.
        /// </summary>
        public void ClearVirtualKey()
        {
            if (vkModifiers != null)
            {
                vkModifiers.Clear();
            }
            if (vkKeys != null)
            {
                vkKeys.Clear();
            }
        }

        public void InitLastValue()
        {
            // -999999 lies outside every Min/Max range in the catalogues below, so it can never
            // match a translated value from them.
            this.lastValue = -999999;
        }

        [XmlIgnore]
        public string AssignedVirtualKey
        {
            // Modifier names are added with a trailing space, and modifier codes not listed here
            // are ignored. Keys are appended with no separator, so Left Ctrl plus A reads "CTRL
            // A". An empty result is shown as "None".
            get
            {
                string assignedKey = "";
                if (vkModifiers != null)
                {
                    foreach (VirtualKey virtualKey in vkModifiers)
                    {
                        switch (virtualKey.vkCode)
                        {
                            case (uint)System.Windows.Forms.Keys.LControlKey:
                                assignedKey += "CTRL ";
                                break;
                            case (uint)System.Windows.Forms.Keys.LMenu:
                            // Keys.Alt is the Alt modifier flag, not a key code, and is matched
                            // here as well as LMenu.
                            case (uint)System.Windows.Forms.Keys.Alt:
                                assignedKey += "ALT ";
                                break;
                            case (uint)System.Windows.Forms.Keys.RMenu:
                                assignedKey += "RALT ";
                                break;
                            case (uint)System.Windows.Forms.Keys.LShiftKey:
                                assignedKey += "SHIFT ";
                                break;
                            case (uint)System.Windows.Forms.Keys.LWin:
                                assignedKey += "WIN ";
                                break;
                            default:
                                break;
                        }
                    }
                }
                if (vkKeys != null)
                {
                    foreach (VirtualKey virtualKey in vkKeys)
                    {
                        switch (virtualKey.vkCode)
                        {
                            case (uint)System.Windows.Forms.Keys.Oemcomma:
                                assignedKey += "Comma";
                                break;
                            case (uint)System.Windows.Forms.Keys.OemPeriod:
                                assignedKey += "Period";
                                break;
                            default:
                                // KeysConverter produces the display name for any key without its
                                // own case above.
                                assignedKey += new System.Windows.Forms.KeysConverter().ConvertToString((int)virtualKey.vkCode);
                                break;
                        }
                    }
                }
                if (assignedKey.Length == 0)
                {
                    return "None";
                }
                else
                {
                    return assignedKey;
                }
            }
        }

    }

    /// <summary>
    /// These are static catalogues. The array entries are shared instances, so changing a field on
    /// one changes it for every reader. Clone or CloneTo give independent copies.
    /// </summary>
    public class FlightSimAxisList
    {

        public FlightSimAxisList()
        {

        }
        //List of all axes that are available.
        public static FlightSimAxis[] Axis = new FlightSimAxis[]
        {
            new FlightSimAxis("Aileron", "AILERON POSITION", "Position", -1, +1),
            new FlightSimAxis("Elevator", "ELEVATOR POSITION", "Position", -1, +1),
            new FlightSimAxis("Elevator Trim", "AXIS_ELEV_TRIM_SET", -16383, +16383),
            new FlightSimAxis("Rudder", "RUDDER POSITION", "Position", -1, +1),
            new FlightSimAxis("Brake left", "AXIS_LEFT_BRAKE_SET", -8192, +8192, true),
            new FlightSimAxis("Brake right", "AXIS_RIGHT_BRAKE_SET", -8192, +8192, true),
            new FlightSimAxis("Collective", "AXIS_THROTTLE1_SET", -16383, +16383, true),

            new FlightSimAxis("Spoiler handle", "SPOILERS HANDLE POSITION", "Position", 0, 1),
            new FlightSimAxis("Spoiler axis", "AXIS_SPOILER_SET", -16383, +16383, true),
            new FlightSimAxis("Flaps handle", "FLAPS HANDLE INDEX", "Number", 0, 10),
            new FlightSimAxis("Flaps axis", "AXIS_FLAPS_SET", -16383, +16383, true),
            new FlightSimAxis("Tiller", "RUDDER POSITION", "Position", -1, +1),

            new FlightSimAxis("Throttle 1", "GENERAL ENG THROTTLE LEVER POSITION:1", "Position", -1, +1, true),
            new FlightSimAxis("Throttle 2", "GENERAL ENG THROTTLE LEVER POSITION:2", "Position", -1, +1, true),
            new FlightSimAxis("Throttle 3", "GENERAL ENG THROTTLE LEVER POSITION:3", "Position", -1, +1, true),
            new FlightSimAxis("Throttle 4", "GENERAL ENG THROTTLE LEVER POSITION:4", "Position", -1, +1, true),

            new FlightSimAxis("Propeller 1", "GENERAL ENG PROPELLER LEVER POSITION:1", "Position", -1, +1, true),
            new FlightSimAxis("Propeller 2", "GENERAL ENG PROPELLER LEVER POSITION:2", "Position", -1, +1, true),
            new FlightSimAxis("Propeller 3", "GENERAL ENG PROPELLER LEVER POSITION:3", "Position", -1, +1, true),
            new FlightSimAxis("Propeller 4", "GENERAL ENG PROPELLER LEVER POSITION:4", "Position", -1, +1, true),

            new FlightSimAxis("Mixture 1", "GENERAL ENG MIXTURE LEVER POSITION:1", "Position", -1, +1, true),
            new FlightSimAxis("Mixture 2", "GENERAL ENG MIXTURE LEVER POSITION:2", "Position", -1, +1, true),
            new FlightSimAxis("Mixture 3", "GENERAL ENG MIXTURE LEVER POSITION:3", "Position", -1, +1, true),
            new FlightSimAxis("Mixture 4", "GENERAL ENG MIXTURE LEVER POSITION:4", "Position", -1, +1, true),

            new FlightSimAxis("Parking brake", "BRAKE PARKING POSITION", "Bool", 0, 1),


        };



        /// <summary>
        /// Each entry is built from the same first string, an AXIS_*_SET event name, a label, and
        /// the bounds -16383 and 16383.
        /// </summary>
        public static FlightSimEvent[] EventAxis = new FlightSimEvent[]
        {
            new FlightSimEvent("!! Flight control axis", "AXIS_AILERONS_SET", "Aileron", -16383, 16383),
            new FlightSimEvent("!! Flight control axis", "AXIS_ELEVATOR_SET", "Elevator", -16383, 16383),
            new FlightSimEvent("!! Flight control axis", "AXIS_ELEV_TRIM_SET", "Elevator Trim", -16383, 16383),
            new FlightSimEvent("!! Flight control axis", "AXIS_RUDDER_SET", "Rudder", -16383, 16383),
            new FlightSimEvent("!! Flight control axis", "AXIS_SPOILER_SET", "Spoilers", -16383, 16383),
            new FlightSimEvent("!! Flight control axis", "AXIS_FLAPS_SET", "Flaps", -16383, 16383),
            new FlightSimEvent("!! Flight control axis", "AXIS_TILLER_SET", "Tiller", -16383, 16383), //Nosewheel Steering

            new FlightSimEvent("!! Flight control axis", "AXIS_THROTTLE1_SET", "Throttle 1", -16383, 16383),
            new FlightSimEvent("!! Flight control axis", "AXIS_THROTTLE2_SET", "Throttle 2", -16383, 16383),
            new FlightSimEvent("!! Flight control axis", "AXIS_THROTTLE3_SET", "Throttle 3", -16383, 16383),
            new FlightSimEvent("!! Flight control axis", "AXIS_THROTTLE4_SET", "Throttle 4", -16383, 16383),

            new FlightSimEvent("!! Flight control axis", "AXIS_PROPELLER1_SET", "Propeller 1", -16383, 16383),
            new FlightSimEvent("!! Flight control axis", "AXIS_PROPELLER2_SET", "Propeller 2", -16383, 16383),
            new FlightSimEvent("!! Flight control axis", "AXIS_PROPELLER3_SET", "Propeller 3", -16383, 16383),
            new FlightSimEvent("!! Flight control axis", "AXIS_PROPELLER4_SET", "Propeller 4", -16383, 16383),

            new FlightSimEvent("!! Flight control axis", "AXIS_MIXTURE1_SET", "Mixture 1", -16383, 16383),
            new FlightSimEvent("!! Flight control axis", "AXIS_MIXTURE2_SET", "Mixture 2", -16383, 16383),
            new FlightSimEvent("!! Flight control axis", "AXIS_MIXTURE3_SET", "Mixture 3", -16383, 16383),
            new FlightSimEvent("!! Flight control axis", "AXIS_MIXTURE4_SET", "Mixture 4", -16383, 16383),

            new FlightSimEvent("!! Flight control axis", "AXIS_LEFT_BRAKE_SET", "Brake left", -16383, 16383),
            new FlightSimEvent("!! Flight control axis", "AXIS_RIGHT_BRAKE_SET", "Brake right", -16383, 16383),
        };
    }
}
