/*
 * Models one MIDI input, either a note/control-change value or a SysEx byte payload, tagged with
 * device, channel and event id. Constructors build events from live values, raw SysEx bytes or a
 * colon-separated string. Update then folds a newer reading into an existing event and infers
 * encoder turn direction from how the value moved. Equals, CompareTo and the id strings each key
 * on different subsets of the fields.
 */
using System;

namespace TormeLia
{
    public class MidiEvent : InputEvent, IComparable<MidiEvent>
    {
        public int deviceId;
        public int midiChannel;
        public MidiEventType eventType;
        public int eventId;
        public byte[] sysExData;
        public int eventData;
        public MidiEncoderType encoderType;
        public bool endless;
        public int endlessCounter;

        public MidiEvent(int deviceId, int midiChannel, int eventId, int eventData)
        {
            this.deviceId = deviceId;
            this.midiChannel = midiChannel;
            this.eventId = eventId;
            eventType = MidiEventType.NOTE_CC;
            this.eventData = eventData;
            encoderType = MidiEncoderType.CLICK;
        }

        public MidiEvent(int deviceId, int midiChannel, int eventId, int eventData, MidiEncoderType encType)
        {
            this.deviceId = deviceId;
            this.midiChannel = midiChannel;
            this.eventId = eventId;
            eventType = MidiEventType.NOTE_CC;
            this.eventData = eventData;
            encoderType = encType;
        }

        public MidiEvent(int deviceId, byte[] data)
        {
            this.deviceId = deviceId;
            eventType = MidiEventType.SYSEX;
            sysExData = data;
            encoderType = MidiEncoderType.CLICK;
        }

        /// <summary>
        /// Parentheses are stripped and the rest is split on ':'; only exactly five fields are
        /// accepted, using fields 1, 3 and 4. For example, "(X:2:Y:0:45)" gives device 2, channel
        /// 0, event 45. Any other count leaves every field at its default, and a non-numeric field
        /// makes int.Parse throw.
        /// </summary>
        public MidiEvent(string csvStr)
        {
            string[] c = csvStr.Replace("(", "").Replace(")", "").Split(':');
            if (c.Length == 5)
            {
                deviceId = int.Parse(c[1]);
                midiChannel = int.Parse(c[3]);
                eventId = int.Parse(c[4]);
                eventType = MidiEventType.NOTE_CC;
                encoderType = MidiEncoderType.CLICK;
            }
        }

        /// <summary>
        /// Copies action and timestamp. For NOTE_CC it sets the encoder direction by comparing the
        /// new value with the stored one, then stores the new value. For example, stored 64 and new
        /// 70 gives TURN_RIGHT. No branch here sets the encoder type back to CLICK.
        /// </summary>
        public void Update(MidiEvent other)
        {
            action = other.action;
            timestamp = other.timestamp;
            if (eventType == MidiEventType.NOTE_CC)
            {
                if (encoderType == MidiEncoderType.CLICK)
                {
                    // An extreme value seen for the first time is only stored, with no direction
                    // yet.
                    if (other.eventData == 0 || other.eventData == 127)
                    {
                        if (eventData == other.eventData)   //same as last time; it's a RIGHT TURN OR A LEFT TURN!
                        {
                            if (eventData == 0)
                                encoderType = MidiEncoderType.TURN_LEFT;
                            if (eventData == 127)
                                encoderType = MidiEncoderType.TURN_RIGHT;
                        }
                        eventData = other.eventData;
                        return;
                    }
                    if (other.eventData > eventData)
                        encoderType = MidiEncoderType.TURN_RIGHT;
                    else if (other.eventData < eventData)
                        encoderType = MidiEncoderType.TURN_LEFT;
                }
                else
                {
                    // In turn mode, 127 forces right and 0 forces left. An equal non-extreme value
                    // keeps the previous direction.
                    if (other.eventData > eventData || other.eventData == 127)
                        encoderType = MidiEncoderType.TURN_RIGHT;
                    if (other.eventData < eventData || other.eventData == 0)
                        encoderType = MidiEncoderType.TURN_LEFT;
                }
                eventData = other.eventData;
            }
            if (eventType == MidiEventType.SYSEX)
            {
                sysExData = other.sysExData;
            }
        }

        public bool Clicked
        {
            get
            {
                return eventData == 127;
            }
        }

        /// <summary>
        /// Ignores eventData and encoderType. It takes a MidiEvent, so it overloads rather than
        /// overrides object.Equals.
        /// </summary>
        public bool Equals(MidiEvent other)
        {
            return (deviceId == other.deviceId &&
                    midiChannel == other.midiChannel &&
                    eventId == other.eventId &&
                    eventType == other.eventType);
        }

        /// <summary>
        /// Orders by eventId alone, so events from different devices or channels with the same id
        /// compare as equal.
        /// </summary>
        public int CompareTo(MidiEvent other)
        {
            return eventId.CompareTo(other.eventId);
        }

        /// <summary>
        /// The empty strings only force string concatenation, so no separator follows the MIDI
        /// prefix or the event id. For example, device 1, channel 0, id 45 in TURN_LEFT yields the
        /// prefix then "1:0:45TURN_LEFT". The id changes whenever Update changes the encoder type.
        /// </summary>
        public override string EventId()
        {
            return BUTTON_TYPE.MIDI + "" + deviceId + ":" + midiChannel + ":" + eventId + "" + encoderType;
        }

        /// <summary>
        /// Omits deviceId, so the same control on different devices yields the same string.
        /// </summary>
        public string ShortEventId()
        {
            return BUTTON_TYPE.MIDI + "" + midiChannel + ":" + eventId + "" + encoderType;
        }

        public string DisplayString
        {
            get
            {
                return "DEV: " + deviceId + " CHN: " + midiChannel + " EVT: " + eventId + " ENC: " + encoderType;
            }
        }
    }
}
