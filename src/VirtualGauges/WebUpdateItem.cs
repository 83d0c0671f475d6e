using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace TormeLia.VirtualGauges
{
    /// <summary>
    /// State of one image layer of a web gauge as the browser draws it. WebFip changes it on every
    /// update pass and the handler queues it to the ajax server, which serves it as JSON; gaugeId
    /// and idx name the layer. Every Update call also sets visible, so the last call of a pass
    /// decides it.
    /// </summary>
    public class WebUpdateItem
    {
        public int gaugeId;
        public int idx;

        public int posX;
        public int posY;
        public int sizeX;
        public int sizeY;
        public bool visible;

        /// <summary>
        /// Set by UpdateText; a layer with text is drawn as text instead of as an image.
        /// </summary>
        public string text;
        public string fontFace;
        public int fontHeight;
        public string hAlign;
        public string color;
        public bool bold;

        /// <summary>
        /// PNG in base64 that replaces the layer's image, e.g. the route picture; null keeps the
        /// image of the image list.
        /// </summary>
        public string image;

        /// <summary>
        /// Radians, clockwise on screen, about rotX/rotY in gauge coordinates.
        /// </summary>
        public double rotation;
        public int rotX;
        public int rotY;

        /// <summary>
        /// When masked, only the part maskW x maskH of the image from maskX/maskY is shown, with
        /// its top left corner at posX/posY.
        /// </summary>
        public bool masked;
        public int maskX;
        public int maskY;
        public int maskW;
        public int maskH;

        public WebUpdateItem(int gaugeId, int idx)
        {
            this.gaugeId = gaugeId;
            this.idx = idx;
        }

        public void UpdateBase(int x, int y, int w, int h, bool visible)
        {
            posX = x;
            posY = y;
            sizeX = w;
            sizeY = h;
            this.visible = visible;
        }

        public void UpdateText(string text, string fontFace, int fontHeight, string hAlign, string color, bool bold, bool visible)
        {
            this.text = text;
            this.fontFace = fontFace;
            this.fontHeight = fontHeight;
            this.hAlign = hAlign;
            this.color = color;
            this.bold = bold;
            this.visible = visible;
        }

        /// <summary>
        /// The bitmap is encoded here, on the caller's thread, so the server never touches it.
        /// </summary>
        public void UpdateBase64(Bitmap bmp)
        {
            image = ToBase64(bmp);
        }

        public void UpdateRotation(double rad, int x, int y, bool visible)
        {
            rotation = rad;
            rotX = x;
            rotY = y;
            this.visible = visible;
        }

        public void UpdateMask(int x, int y, int w, int h, bool visible)
        {
            masked = true;
            maskX = x;
            maskY = y;
            maskW = w;
            maskH = h;
            this.visible = visible;
        }

        internal static string ToBase64(Image img)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                img.Save(ms, ImageFormat.Png);
                return Convert.ToBase64String(ms.ToArray());
            }
        }
    }
}
