using SharpDX.XInput;
using TormeLia.SimConnectDefinitions;
using Xunit;

namespace TormeLia.Tests
{
    public class InputTests
    {
        // The input dispatch hands a MIDI event to the axes whose AssignmentId plus the encoder
        // type equals its EventId (and to the buttons whose AssignmentId equals it).
        [Fact]
        public void AMidiControlReachesOnlyItsOwnAssignments()
        {
            var axis = new GlobalAxis(new FlightSimAxis("Aileron", "AXIS_AILERONS_SET", -16383, 16383));
            axis.SetMidiEvent(0, 1, 23);
            string learned = new MidiEvent(0, 1, 23, 127).EventId();
            string other = new MidiEvent(0, 12, 3, 127).EventId();

            Assert.Equal(learned, axis.AssignmentId + MidiEncoderType.CLICK);
            Assert.NotEqual(other, axis.AssignmentId + MidiEncoderType.CLICK);
        }

        // The axis dialogs learn the gamepad axis that moved since the last poll.
        [Fact]
        public void AHeldGamepadTriggerIsReportedOnce()
        {
            var pad = new ActiveJoystick(new Controller(UserIndex.One));
            var pressed = new Gamepad { RightTrigger = 255 };

            Assert.Equal("RightTrigger", pad.GetChangedAxis(pressed).property);
            Assert.Null(pad.GetChangedAxis(pressed));
        }
    }
}
