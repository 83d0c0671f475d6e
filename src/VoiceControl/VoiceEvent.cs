namespace TormeLia.VoiceControl
{
    /// <summary>
    /// A recognised voice phrase as an input event. It travels the MIDI event path, but its id
    /// starts with VOICE, as GlobalHotkey.AssignmentId does for voice bindings, so it matches the
    /// voice assignment and no MIDI one.
    /// </summary>
    public class VoiceEvent : MidiEvent
    {
        public VoiceEvent(int deviceId, int midiChannel, int eventId, int eventData) : base(deviceId, midiChannel, eventId, eventData)
        {
        }

        public override string EventId()
        {
            return BUTTON_TYPE.VOICE + "" + deviceId + "" + midiChannel + "" + eventId + "" + encoderType;
        }
    }
}
