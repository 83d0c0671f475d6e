namespace TormeLia.WebAPI.JSON
{
    /// <summary>
    /// Key event for the WASM module to trigger: its numeric id and the value sent with it.
    /// </summary>
    public class KeyEvent
    {
        public int evt { get; set; }
        public int toset { get; set; }
    }
}
