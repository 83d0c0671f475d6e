namespace TormeLia.WebAPI.JSON
{
    /// <summary>
    /// A button of a web client. The server passes it on as a MIDI event of device -device, which
    /// the program shows as "WebAPI: device", so assignments learn it like any other control.
    /// value follows MIDI: 127 pressed, 0 released.
    /// </summary>
    public class Button
    {
        public int device { get; set; }
        public int channel { get; set; }
        public int evt { get; set; }
        public int value { get; set; }
    }
}
