/*
 * Holds a MIDI event list, which the constructor leaves null.
 */
using System.Collections.Generic;

namespace TormeLia
{
    public class MidiState
    {
        public List<MidiEvent> eventList;

        public MidiState()
        {
        }
    }
}
