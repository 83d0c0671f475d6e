namespace TormeLia.VirtualGauges
{
    /// <summary>
    /// A click or wheel turn a browser posted on a web gauge, at gauge coordinates. delta is
    /// positive for a wheel turn up.
    /// </summary>
    public class WebMouseEvent
    {
        public int gaugeId;
        public MOUSE_EVT_TYPE type;
        public int posX;
        public int posY;
        public int delta;
    }
}
