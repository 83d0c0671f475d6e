using System.Drawing;

namespace TormeLia.VirtualGauges
{
    /// <summary>
    /// One image layer of a web gauge: the picture, encoded once as PNG in base64 when the layer
    /// is created, and the state the browser draws it with.
    /// </summary>
    public class WebImageItem
    {
        public WebUpdateItem wui;
        public string image;

        public WebImageItem(int gaugeId, int idx, Bitmap bmp)
        {
            wui = new WebUpdateItem(gaugeId, idx);
            image = WebUpdateItem.ToBase64(bmp);
        }
    }
}
