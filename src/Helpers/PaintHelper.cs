/*
 * Renders two compass-style dial images with System.Drawing and saves them as PNG files: a
 * 900-pixel heading ring and a 470-pixel navigation ring. Both methods follow one pattern: a
 * transparent 32-bit ARGB bitmap, high-quality smoothing, white ticks every 5 degrees with longer
 * ones every 10, then a label string spread one character at a time around the ring. The private
 * DrawText overload that takes a centre and radius places those characters; the overload with an
 * explicit rotation is a separate single-string helper.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Controls;


namespace TormeLia.Helpers
{
    public class PaintHelper
    {
        public void DrawHeadingCircle()
        {
            // The bitmap keeps an alpha channel, so after the transparent fill everything outside
            // the drawn marks stays see-through in the saved PNG.
            Bitmap b = new Bitmap(900, 900, PixelFormat.Format32bppArgb);
            using (Graphics g = Graphics.FromImage(b))
            {
                //Anti-Aliasing
                g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                g.PixelOffsetMode = PixelOffsetMode.HighQuality;
                g.SmoothingMode = SmoothingMode.HighQuality;

                //clear
                using (SolidBrush clear = new SolidBrush(Color.Transparent))
                {
                    g.FillRectangle(clear, 0, 0, b.Width, b.Height);
                }

                //outer circle
                Pen pb = new Pen(Brushes.Black, 50);
                // A 50-pixel pen is centred on the ellipse path, so this ring (centre 450, radius
                // 425) covers radii 400 to 450; the white ticks below, from radius 400 to 420
                // about centre 449, land on this black band.
                g.DrawEllipse(pb, 25, 25, 850, 850);

                //white circle line
                Pen pw = new Pen(Brushes.White, 3);

                //circle lines big
                for (int i = 0; i < 360; i += 10)
                {
                    double angle = GeoCalc.DegreesToRadians(i);

                    // x adds the sine and y subtracts the cosine, so angle 0 points straight up
                    // and angles grow clockwise; for i = 90 the outer end of the tick is (869,
                    // 449).
                    float x = Convert.ToSingle(425 + 24 + Math.Sin(angle) * 420);
                    float y = Convert.ToSingle((425 + 24) - Math.Cos(angle) * 420);

                    float x2 = Convert.ToSingle(425 + 24 + Math.Sin(angle) * 400);
                    float y2 = Convert.ToSingle((425 + 24) - Math.Cos(angle) * 400);

                    g.DrawLine(pw, x, y, x2, y2);
                }

                //circle lines small
                for (int i = 5; i < 360; i += 10)
                {
                    double angle = GeoCalc.DegreesToRadians(i);

                    // Odd multiples of 5 degrees get ticks half as long, 10 pixels instead of 20,
                    // so they alternate with the long ones.
                    float x = Convert.ToSingle(425 + 24 + Math.Sin(angle) * 410);
                    float y = Convert.ToSingle((425 + 24) - Math.Cos(angle) * 410);

                    float x2 = Convert.ToSingle(425 + 24 + Math.Sin(angle) * 400);
                    float y2 = Convert.ToSingle((425 + 24) - Math.Cos(angle) * 400);

                    g.DrawLine(pw, x, y, x2, y2);
                }

                //DrawString for heading
                Font font = new Font("Arial", 18, System.Drawing.FontStyle.Regular);
                string heading = "";
                // This yields 35 labels, 01 to 35, each followed by five spaces; with the leading
                // "0     " and trailing " 0" the string has 6 + 35 × 7 + 2 = 253 characters, so
                // each character gets 360 / 253 ≈ 1.42 degrees of the ring.
                for (int i = 1; i < 36; i++)
                {
                    heading += i.ToString("D2") + "     ";
                }
                heading = "0     " + heading + " 0";
                // Labels sit around the ring centre, pushed out from the outer tick radius.
                DrawText(g, font, heading, new Point(425 + 24, 425 + 24), 420);
            }

            // A relative file name, so the image is written to the process's current working
            // directory.
            b.Save("MfdHeadingHR.png", ImageFormat.Png);

        }

        public void DrawNavCircle()
        {
            Bitmap b = new Bitmap(470, 470, PixelFormat.Format32bppArgb);
            using (Graphics g = Graphics.FromImage(b))
            {
                //Anti-Aliasing
                g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                g.PixelOffsetMode = PixelOffsetMode.HighQuality;
                g.SmoothingMode = SmoothingMode.HighQuality;

                //clear
                using (SolidBrush clear = new SolidBrush(Color.Transparent))
                {
                    g.FillRectangle(clear, 0, 0, b.Width, b.Height);
                }

                //white circle line
                Pen pw = new Pen(Brushes.White, 2);

                //circle lines big
                for (int i = 0; i < 360; i += 10)
                {
                    double angle = GeoCalc.DegreesToRadians(i);

                    // On this 470-pixel canvas the centre is 234; long ticks run from radius 198
                    // to 208 and short ones from 198 to 203.
                    float x = Convert.ToSingle(234 + Math.Sin(angle) * 208);
                    float y = Convert.ToSingle((234) - Math.Cos(angle) * 208);

                    float x2 = Convert.ToSingle(234 + Math.Sin(angle) * 198);
                    float y2 = Convert.ToSingle((234) - Math.Cos(angle) * 198);


                    g.DrawLine(pw, x, y, x2, y2);
                }

                //circle lines small
                for (int i = 5; i < 360; i += 10)
                {
                    double angle = GeoCalc.DegreesToRadians(i);

                    float x = Convert.ToSingle(234 + Math.Sin(angle) * 203);
                    float y = Convert.ToSingle((234) - Math.Cos(angle) * 203);

                    float x2 = Convert.ToSingle(234 + Math.Sin(angle) * 198);
                    float y2 = Convert.ToSingle((234) - Math.Cos(angle) * 198);

                    g.DrawLine(pw, x, y, x2, y2);
                }

                //DrawString for heading
                Font font = new Font("Arial", 12, System.Drawing.FontStyle.Regular);
                string heading = "";
                // Labels go every 3 from 03 to 33, eleven in all, each padded with nine spaces;
                // the full string has 10 + 11 × 11 + 1 = 132 characters, about 2.73 degrees per
                // character.
                for (int i = 3; i < 36; i += 3)
                {
                    heading += i.ToString("D2") + "         ";
                }
                heading = "0         " + heading + "0";
                // This overload places the labels about centre (234, 234), starting at radius 208,
                // the outer end of the long ticks.
                DrawText(g, font, heading);

                //outer circle
                Pen pb = new Pen(Brushes.White, 2);
                // Drawn after the labels, this ring of radius 198 about centre 234 runs along the
                // inner ends of the ticks.
                g.DrawEllipse(pb, 36, 36, 396, 396);

                Pen pbd = new Pen(Brushes.White, 2);
                pbd.DashStyle = DashStyle.Dash;
                // Dashed inner ring with the same centre and radius 90.
                g.DrawEllipse(pbd, 144, 144, 180, 180);

                pw = new Pen(Brushes.Yellow, 2);
                // A 2 × 2 yellow ellipse marks the centre point.
                g.DrawEllipse(pw, 233, 233, 2, 2);
            }

            b.Save("MfdNavHR.png", ImageFormat.Png);

        }

        private void DrawText(Graphics g, string text, Font font, Brush brush, StringFormat format, float x, float y, float rotation)
        {
            // Preserve the original world transformation.
            GraphicsState savedState = g.Save();

            SizeF textSize = g.MeasureString(text, font);

            // Moving the origin to the middle of the measured text before rotating makes the text
            // turn about its own centre, so (x, y) is where its top-left corner would be
            // unrotated.
            g.TranslateTransform(x + textSize.Width / 2, y + textSize.Height / 2);
            g.RotateTransform(rotation);

            PointF pointf = new PointF(-textSize.Width / 2, -textSize.Height / 2);
            //draws with white
            g.DrawString(text, font, Brushes.White, pointf);

            g.Restore(savedState);
        }

        //draw inner
        private void DrawText(Graphics g, Font font, string text)
        {
            DrawText(g, font, text, new Point(234, 234), 208);
        }

        private void DrawText(Graphics g, Font font, string text, Point Center, int RadiusOffset)
        {
            // Index 0 sits at the top and characters advance clockwise. Each glyph is pushed out
            // by its own height so it clears the tick ring.
            // the radius should be smaller if the Glyphs height is positive

            for (int i = 0; i < text.Length; ++i)
            {
                var letter = new string(text[i], 1);
                SizeF size = g.MeasureString(letter, font);
                // A glyph is drawn downward from its reference point toward the centre, so adding
                // its measured height h puts that point at RadiusOffset + h and the glyph's inner
                // edge near RadiusOffset.
                float Glyphsradius = RadiusOffset + (size.Height);

                // Subtracting 0.25 turns the start back a quarter circle to the top; in the
                // 253-character heading string, index 6 sits at (6/253 − 0.25) × 360 ≈ −81.5
                // degrees.
                double Angle = (i / (float)text.Length - 0.25) * 2 * Math.PI;   // -90 degrees + track the text with the variable i

                int X = (int)(Center.X + Math.Cos(Angle) * Glyphsradius);
                int Y = (int)(Center.Y + Math.Sin(Angle) * Glyphsradius);

                g.TranslateTransform(X, Y);
                // Adding 90 degrees to the position angle keeps each glyph's baseline tangent to
                // the circle, upright at the top where the angle is −90.
                g.RotateTransform((float)(90 + (360 * Angle / (2 * Math.PI)))); //draws with white letters/Fonts

                g.DrawString(letter, font, Brushes.White, 0f, 0f);
                // ResetTransform returns to identity, not to any transform set before the call, so
                // every character is positioned from the bitmap origin.
                g.ResetTransform();
            }
        }

    }
}
