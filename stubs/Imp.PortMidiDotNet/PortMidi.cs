// Stand-in for the Imp.PortMidiDotNet managed wrapper of the native PortMidi library, through
// which the program reads and writes the MIDI devices attached to the machine (the devices). It
// holds only the types and members the program uses. It lists the MIDI devices of this machine,
// which is none: PortMidi.GetDevices returns an empty list, so no MidiInput or MidiOutput is ever
// opened and their members are never reached.
using System;
using System.Collections.Generic;

namespace Imp.PortMidiDotNet
{
    public static class PortMidi
    {
        public static void Initialize()
        {
        }

        public static void Terminate()
        {
        }

        public static IEnumerable<MidiDeviceInfo> GetDevices()
        {
            return new List<MidiDeviceInfo>();
        }
    }

    public class MidiDeviceInfo
    {
        public int DeviceId { get; }
        public string Name { get; }
        public string InterfaceName { get; }
        public bool SupportsInput { get; }
        public bool SupportsOutput { get; }
    }

    /// <summary>
    /// The program reads only the value of a message type (the status byte) and names none of its
    /// members.
    /// </summary>
    public enum MidiMessageType
    {
    }

    public class MidiMessage
    {
        public MidiMessageType MessageType { get; }
        public int? Channel { get; }
        public int? Data1 { get; }
        public int? Data2 { get; }
    }

    public class MidiInput : IDisposable
    {
        public class MidiMessageEventArgs : EventArgs
        {
            public MidiMessage Message { get; }
        }

        public class SysExEventArgs : EventArgs
        {
            public byte[] Data { get; }
        }

        public event EventHandler<MidiMessageEventArgs> ChannelMessageReceived;
        public event EventHandler<MidiMessageEventArgs> SystemMessageReceived;
        public event EventHandler<MidiMessageEventArgs> RealTimeMessageReceived;
        public event EventHandler<SysExEventArgs> SysExDataReceived;

        public MidiInput(MidiDeviceInfo device)
        {
        }

        public void Open()
        {
        }

        public void Dispose()
        {
        }
    }

    public class MidiOutput : IDisposable
    {
        public MidiOutput(MidiDeviceInfo device)
        {
        }

        public void Open()
        {
        }

        public void SendSysEx(byte[] data)
        {
        }

        public void SendProgramChange(int channel, int program)
        {
        }

        public void SendControllerChange(int channel, int controller, int value)
        {
        }

        public void SendNoteOn(int channel, int note, int velocity)
        {
        }

        public void SendNoteOff(int channel, int note, int velocity)
        {
        }

        public void Dispose()
        {
        }
    }
}
