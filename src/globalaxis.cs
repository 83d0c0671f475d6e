using System;
using System.Collections.Generic;

using System.Xml.Serialization;
using TormeLia.SimConnectDefinitions;


namespace TormeLia
{
    /// <summary>
    /// Zuordung einer oder mehrer Achsen zu einer Simulator-Achse
    /// </summary>
    public class GlobalAxis : IEquatable<GlobalAxis>
    {
        /// <summary>
        /// The display text of the simulator axis; ToString returns it.
        /// </summary>
        public string Action { get; set; }

        public string Label { get; set; }

        public string joystickStateProperty;
        public Guid joystickGuid;
        public String joystickName;

        /// <summary>
        /// Device-ID des verwendeten MIDI-Gerätes
        /// </summary>
        public int midiDeviceId;

        /// <summary>
        /// Kandal auf dem MIDI-Gerätes
        /// </summary>
        public int midiChannel;

        /// <summary>
        /// MIDI-Event 
        /// </summary>
        public int midiEvent;

        /// <summary>
        /// Akteiviert den Filter für diese Achse. Der Wert gibt an wieviel Werte gemittelt werden sollen.
        /// Eine Achse mit dem Raten einer CPU würde man z.B. über 50 Werte filtern.
        /// </summary>
        public int filterValue;
       
        /// <summary>
        /// The simulator axis this input drives. Clone and CloneToEmpty dereference it, so it must
        /// not be null there.
        /// </summary>
        public FlightSimAxis assignedAxis;

        public List<Detent> detents;

        public GlobalHotkey combinedKey;

        /// <summary>
        /// Window of recent values used for a moving average. It is created by
        /// InitializeValueStack, which must run before CurrentValue is read or set.
        /// </summary>
        [XmlIgnore]
        public List<int> valueStack;

        [XmlIgnore]
        public JoystickAxisControl myControl;

        [XmlIgnore]
        public bool active;

        [XmlIgnore]
        public bool deviceAttached;

        [XmlIgnore]
        public int CurrentValue
        {
            // Returns the integer mean of the window, for example 100, 101 and 105 give 102. An
            // empty window returns 0.
            get
            {

                int value = 0;
                int count = valueStack.Count;

                for (int i = 0 ; i < count ; i++)
                {
                    value = value + valueStack[i];
                }

                if (count > 0)
                {
                    return (int)(value / count);
                }
                else
                {
                    return 0;
                }
            }
            set
            {

                int valueToSet = value;

                // A value inside a detent's band snaps to its center. With center 32768 and width
                // 1000, any value from 32268 to 33268 becomes 32768. When bands overlap, the last
                // matching detent wins.
                if (detents != null)
                {
                    //Prüfen, ob der Wert zu einem Detent gehört!
                    foreach (Detent d in detents)
                    {
                        if (valueToSet >= (d.center - (d.width / 2))
                               && valueToSet <= (d.center + (d.width / 2)))
                        {

                            valueToSet = d.center;

                        }

                    }
                }


                // Drops the oldest value once the window is larger than filterValue, so the mean
                // covers at most filterValue samples.
                valueStack.Add(valueToSet);

                if (valueStack.Count > filterValue)
                {
                    valueStack.RemoveAt(0);
                }
            }
        }
        
        /// <summary>
        /// Identity used by Equals. It is not serialized, so SetHashcode has to be called again
        /// after loading.
        /// </summary>
        [XmlIgnore]
        public int hashcode;

        /// <summary>
        /// Standard-Konstruktor für die Deserialisierung der Settings. Nicht benutzen!
        /// </summary>
        public GlobalAxis()
        {

        }


        /// <summary>
        /// An axis for a simulator axis with no device, MIDI event, combination key or detents yet.
        /// </summary>
        public GlobalAxis(FlightSimAxis assignedAxis) : this(assignedAxis, "")
        {
        }

        public GlobalAxis(FlightSimAxis assignedAxis, string joystickStateProperty)
            : this(assignedAxis, joystickStateProperty, Guid.Empty, "", -1, -1, -1, null, 1, null)
        {
        }

        /// <summary>
        /// Erzeugt ein GlobalAxis-Objekt.
        /// </summary>
        /// <param name="assignedAxis">Die FlightSimAxis im Simulator</param>
        /// <param name="joystickStateProperty">Die JoystickState-Eigenschaft (als Text) mit dem ausgewählten Joystick-Achse</param>
        /// <param name="joystickGuid">Die GUID des ausgewählten Gerätes</param>
        /// <param name="joystickName">Der Name des ausgewählten Gerätes</param>
        /// <param name="midiDevice">Die Id des ausgewählten MIDI-Gerätes</param>
        /// <param name="midiChannel">Der MIDI-Kandal der ausgewählten Events (-1 = Alle)</param>
        /// <param name="midiEvent">Das ausgewählte MIDI-Event (-1 = Alle)</param>
        /// <param name="comboKey">Eine optionale Taste (kann mit ALT=true,F9 gesetzt werden, dann wird die Achse nur akzeptiert (und verarbeitet), wenn die ALT-Taste zusätzlich gedrückt wird)</param>
        /// <param name="filterValue">Die Anzahl der Werte, über welche ein Mittelwert gebildet werden soll. 0 für kein Filter</param>
        /// <param name="detents">Liste der Detenten</param>
        public GlobalAxis(FlightSimAxis assignedAxis, string joystickStateProperty, Guid joystickGuid, string joystickName, int midiDevice, int midiChannel, int midiEvent, GlobalHotkey comboKey, int filterValue, List<Detent> detents)
        {

            // The midi fields default to 0, not -1, when the values passed in are zero, so the
            // caller decides whether MIDI matching is active.
            this.assignedAxis = assignedAxis;

            if (assignedAxis != null) { Action = assignedAxis.Label; }


            this.joystickStateProperty = joystickStateProperty;
            this.joystickGuid = joystickGuid;
            this.joystickName = joystickName;

            this.midiDeviceId = midiDevice;
            this.midiChannel = midiChannel;
            this.midiEvent = midiEvent;


            this.combinedKey = comboKey;

            this.filterValue = filterValue;


            // The detent list is copied so that later changes to the caller's list do not affect
            // this axis. A null list leaves detents null, which means no snapping.
            if (detents != null)
            {
                this.detents = new List<Detent>();
                this.detents.AddRange(detents);
            }

        }


        /// <summary>
        /// Initialisiert den Mittelwert-Filter
        /// </summary>
        public void InitializeValueStack()
        {
            // A filterValue of 0 is raised to 1 so that the window keeps at least the latest
            // value; with 0 it would always be emptied.
            if (valueStack == null)
            {
                valueStack = new List<int>();
            }

            if (filterValue == 0)
            {
                filterValue = 1;
            }

            valueStack.Clear();

            if (assignedAxis != null)
            {
                assignedAxis.InitLastValue();
            }


        }


        [XmlIgnore]
        public string Assigned
        {
            get
            {

                // Joystick mapping takes precedence. MIDI text is shown only when both channel and
                // event are non-negative; otherwise the result is empty.
                if (joystickGuid != System.Guid.Empty && joystickStateProperty!=null)
                {
                    return (joystickName + " " + joystickStateProperty);
                }
                else
                {
                    if (midiChannel >= 0 && midiEvent >= 0)
                    {
                        return MainWindow.Instance.GetMidiDeviceName(midiDeviceId) + " CHN: " + midiChannel + " EVT: " + midiEvent;
                    }
                }
                return "";
            }
        }

        [XmlIgnore]
        public string AssignedAxis
        {
            get
            {

                if (joystickGuid != System.Guid.Empty && joystickStateProperty != null)
                {
                    return (joystickStateProperty);
                }
                else
                {
                    if (midiChannel >= 0 && midiEvent >= 0)
                    {
                        return ("CHN: " + midiChannel + " EVT: " + midiEvent);
                    }
                }
                return "";
            }
        }

        [XmlIgnore]
        public string AssignedDevice
        {
            get
            {
                if (joystickGuid != System.Guid.Empty && joystickStateProperty != null)
                {
                    return (joystickName + " [" + joystickGuid.ToString() + "]");
                }
                else
                {
                    if (midiChannel >= 0 && midiEvent >= 0)
                    {
                        return (MainWindow.Instance.GetMidiDeviceName(midiDeviceId) + " # [" + midiDeviceId.ToString() + "]");
                    }
                }
                return "";
            }
        }


        public override string ToString()
        {
            return Action;
        }

        /// <summary>
        /// Gibt die GUID des Eingabe-Gerätes zurück (wobei es für das USB-Gerät nicht unbedingt eine GUID zur Verfügung steht)
        /// </summary>
        /// <returns>GUID des Eingabe-Gerätes</returns>
        public Guid GetJoystickGuid()
        {
            return joystickGuid;
        }

        /// <summary>
        /// Ordnet eine Joystick-Achse zu
        /// </summary>
        /// <param name="guid">GUID des Joysticks</param>
        /// <param name="joyName">Name des Joysticks</param>
        /// <param name="joyProperty">JoystickState-Eigenschaft des Geräte (als Text)</param>
        public void SetJoystick(Guid guid, string joyName, String joyProperty)
        {
            this.joystickGuid = guid;
            this.joystickName = joyName;
            this.joystickStateProperty = joyProperty;
            this.midiDeviceId = -1;
            this.midiChannel = -1;
            this.midiEvent = -1;
        }

        /// <summary>
        /// Gibt den Namen des zugerodneten Joysticks zurück
        /// </summary>
        /// <returns>Name des Joysticks</returns>
        public string GetJoystickName()
        {
            return joystickName;
        }

        /// <summary>
        /// Gibt die JoystickState-Eigenschaft des zugeordenten Gerätes zurück (z.B. "Z")
        /// </summary>
        /// <returns>Gibt die JoystickState-Eigenschaft des zugeordenten Gerätes zurück (z.B. "Z")</returns>
        public string GetJoystickStateProperty()
        {
            return joystickStateProperty;
        }

        /// <summary>
        /// Ordnet eine MIDI-Events zu
        /// </summary>
        /// <param name="midiDevice">Device-ID des MIDI-Gerätes</param>
        /// <param name="midiChannel">Kanal des MIDI-Events</param>
        /// <param name="midiEvent">Event des MIDI-Events</param>
        public void SetMidiEvent(int midiDevice, int midiChannel, int midiEvent)
        {

            // Joystick fields are set to empty strings rather than null, so AssignmentEquals can
            // still call Equals on them.
            this.joystickGuid = Guid.Empty;
            this.joystickName = "";
            this.joystickStateProperty = "";

            this.midiDeviceId = midiDevice;
            this.midiChannel = midiChannel;
            this.midiEvent = midiEvent;
        }

        /// <summary>
        /// Gibt die Device-ID des verwendeten MIDI-Gerätes zurück
        /// </summary>
        /// <returns>Device-ID (-1 für alle)</returns>
        public int GetMidiDevice()
        {
            return midiDeviceId;
        }

        /// <summary>
        /// Gibt den zugeordneten MIDI-Kanal zurück; 
        /// </summary>
        /// <returns>MIDI-Kanal (-1 für alle</returns>
        public int GetMidiChannel()
        {
            return midiChannel;
        }

        /// <summary>
        /// Gibt das zugeordnete MIDI-Event zurück;
        /// </summary>
        /// <returns>MIDI-Event (-1 für alle MIDI-Events)</returns>
        public int GetMidiEvent()
        {
            return midiEvent;
        }

  

        /// <summary>
        /// Gibt die zugeordnete Achse (zugeordnet über den Event) zurück
        /// </summary>
        /// <returns></returns>
        public FlightSimAxis GetAction()
        {
            return assignedAxis;
        }


        /// <summary>
        /// Clont das GlobalAxis-Objekt OHNE die Zuordnung
        /// </summary>
        /// <returns>GlobalAxis-Kopie</returns>
        public GlobalAxis CloneToEmpty()
        {
            return new GlobalAxis(assignedAxis.Clone(), "", Guid.Empty, "", -1, -1, -1, null, 1 , null);

        }


        /// <summary>
        /// Clont das GlobalAxis-Objekt
        /// </summary>
        /// <returns>GlobalAxis-Kopie</returns>
        public GlobalAxis Clone()
        {
            return new GlobalAxis(assignedAxis != null ? assignedAxis.Clone() : null, joystickStateProperty, joystickGuid, joystickName, midiDeviceId, midiChannel, midiEvent, (combinedKey!=null ? combinedKey.Clone(): null), filterValue, detents)
            {
                Label = this.Label,
            };
        }


        /// <summary>
        /// Addiert die Differenz zum aktuellen Wert der Achse
        /// </summary>
        /// <param name="value"></param>
        public void AddDiffValue(int value)
        {

            // Each assignment through the setter pushes a new sample. The new value is therefore
            // limited to 0–65535 first and then pushed once.
            int newValue = this.CurrentValue + value;

            if (newValue < 0)
            {
                newValue = 0;
            }
            if (newValue > 65535)
            {
                newValue = 65535;
            }

            this.CurrentValue = newValue;
    

        }


        /// <summary>
        /// Merged die übergebene Achse in diese Achse (Alle Eigenschaften überschreiben)
        /// </summary>
        public void MergeAxis(GlobalAxis other)
        {
            this.Action = other.Action;
            joystickGuid = other.joystickGuid;
            joystickName = other.joystickName;
            joystickStateProperty = other.joystickStateProperty;
            this.midiDeviceId = other.midiDeviceId;
            this.midiChannel = other.midiChannel;
            this.midiEvent = other.midiEvent;
            // Detents are replaced only when the other axis has them; otherwise the existing
            // detents are kept.
            this.filterValue = other.filterValue;

            if (this.assignedAxis != null && other.assignedAxis != null)
            {
                this.assignedAxis.Merge(other.assignedAxis);
            }

            this.combinedKey = other.combinedKey;

            if (other.detents != null)
            {
                this.detents = new List<Detent>();
                this.detents.AddRange(other.detents);
            }
            this.Label = other.Label;

        }

        /// <summary>
        /// An axis counts as MIDI only when there is no joystick GUID and the device id is at least
        /// 0. Everything else, including a cleared axis, reports JOYSTICK.
        /// </summary>
        public AXIS_TYPE AxisType
        {
            get
            {
                if (joystickGuid == Guid.Empty && (midiDeviceId >= 0))
                {
                    return AXIS_TYPE.MIDI;
                }
                return AXIS_TYPE.JOYSTICK;
            }
        }

   
        /// <summary>
        /// Gibt zurück, ob die Achsen-Zuordung dieses und des übergebenen GlobalAxis-Objektes überein stimmt
        /// </summary>
        /// <param name="other">Anderes GlobalAxis-Object mit dem das aktuelle verglichen werden soll</param>
        /// <returns><ture> bei Überstimmung</returns>
        public bool AssignmentEquals(GlobalAxis other)
        {
            // Any exception, such as a null joystick property or a null other, is treated as no
            // match.
            try
            {
                if ((this.AxisType == AXIS_TYPE.JOYSTICK) && (other.AxisType == AXIS_TYPE.JOYSTICK)
                    && ((this.joystickGuid.Equals(other.joystickGuid)))
                    && (this.joystickStateProperty.Equals(other.joystickStateProperty)))
                {
                    return true;
                }
                else
                {

                    if ((this.AxisType == AXIS_TYPE.MIDI) && (other.AxisType == AXIS_TYPE.MIDI)
                        && (this.midiChannel == other.midiChannel)
                        && (this.midiDeviceId == other.midiDeviceId)
                        && (this.midiEvent == other.midiEvent))
                    {
                        return true;
                    }

                }
            }
            catch { }
            return false;
        }

        /// <summary>
        /// Gibt den Identifikator für die Achsen-Zuordnung zurück
        /// </summary>
        [XmlIgnore]
        public string AssignmentId
        {
            get
            {
                if (AxisType == AXIS_TYPE.JOYSTICK)
                {
                    return AxisType.ToString() + joystickGuid.ToString() + joystickStateProperty;
                }
                else
                {
                    if (AxisType == AXIS_TYPE.MIDI)
                    {
                        // When channel priority is on, the device id is left out, so the same
                        // channel and event on any device map to the same id.
                        if (midiDeviceId>= 0 && Definitions.Instance.MidiChannelPriority)
                        {
                            return AxisType.ToString() + midiChannel.ToString() + ":" + midiEvent.ToString();
                        }
                        else
                        {
                            return AxisType.ToString() + midiDeviceId.ToString() + ":" + midiChannel.ToString() + ":" + midiEvent.ToString();
                        }

                    }
                }
                return null;
            }
        }

        public void SetHashcode(int hashCode)
        {
            hashcode = hashCode;
        }

        /// <summary>
        /// Sind die aktuelle und die übergebene Achse gleich (ohne Werte überhaupt zu vergleichen)
        /// </summary>
        /// <param name="other">Die andere Achse zum vergleich</param>
        /// <returns>true, wenn beide Achsen gleich sind</returns>
        public bool Equals(GlobalAxis other)
        {
            // Only the assigned hash codes are compared, so two axes that were never given one are
            // equal because both hold 0.
            return (this.hashcode == other.hashcode);
        }

        public void Clear()
        {
            this.joystickGuid = Guid.Empty;
            this.joystickName = "";
            this.joystickStateProperty = "";
            this.midiDeviceId = -1;
            this.midiChannel = -1;
            this.midiEvent = -1;
        }
        
    }
}
