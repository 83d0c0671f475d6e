/*
 * Draws a heading-up moving-map bitmap of a flight plan around the user's position. GetLiveCut
 * picks the waypoints within MapZoom nautical miles of the user, plus the current waypoint and the
 * neighbours of each pick. It then plots each one as a diamond labelled with its Icao on a black
 * background, joined by legs in list order. The scale puts a point that is MapZoom miles away at
 * half the bitmap width from the centre. Fonts and pens are created once per instance and reused
 * on every call.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

using TormeLia.Helpers;


namespace TormeLia.VirtualGauges
{
    #region PictureGenerators
    public class RoutePicture
    {
        public GeoLocation centerPoint;
        public double PixelFactor;
        private Font blipFont;
        private Font labelFont;
        private Pen greenPen;
        private Pen whitePen;
        private Pen bluePen;
        /// <summary>
        /// Static, so drawing is serialized across all RoutePicture instances, not only within one
        /// instance.
        /// </summary>
        private static object locker = new object();

        /// <summary>
        /// Corner buffer reused for every diamond; it is written only inside the lock.
        /// </summary>
        private PointF[] polyPoints = new PointF[4];

        public RoutePicture()
        {
            blipFont = new Font("QUARTZ", 10f);
            labelFont = new Font("QUARTZ", 14f);
            greenPen = new Pen(Brushes.LawnGreen, 1);
            whitePen = new Pen(Brushes.White, 1);
            bluePen = new Pen(Brushes.LightBlue, 1);
        }

        public Bitmap GetLiveCut(FlightPlan route, GeoLocation userLoc, string curWpName, int width, int height)
        {
            // Pixels per nautical mile: with width 400 and MapZoom 10, 200 / 10 gives 20, so a
            // waypoint 10 nm away lands 200 pixels from the centre.
            PixelFactor = (width * 0.5) / route.MapZoom;
            //create list of points to draw
            List<GeoLocation> wptList = new List<GeoLocation>();
            List<int> positions = new List<int>();

            for (int i = 0; i < route.waypoints.Count; i++)
            {
                GeoLocation wp = route.waypoints[i];

                // Each waypoint in the route gets its pen and brush set here, including ones that
                // end up not drawn; the current one is matched by Icao and drawn white.
                if (wp.Icao.Equals(curWpName))
                {
                    wp.myPen = whitePen;
                    wp.myBrush = Brushes.White;
                }
                else
                {
                    wp.myPen = greenPen;
                    wp.myBrush = Brushes.LawnGreen;
                }

                // A waypoint qualifies when it is within MapZoom miles or is the current waypoint,
                // however far away that one is.
                if ((GeoCalc.distanceFeet(userLoc, wp) / Definitions.NmInFeet) <= route.MapZoom || wp.Icao.Equals(curWpName))
                {
                    // The positions list keeps any waypoint from being added twice, and because
                    // picks run in increasing index, wptList stays in route order. For example, if
                    // indexes 2 and 3 qualify, then 1, 2, 3 and 4 are each added once.
                    if (i > 0 && !positions.Contains(i - 1))
                    {
                        wptList.Add(route.waypoints[(i - 1)]);
                        positions.Add(i - 1);
                    }

                    if (!positions.Contains(i))
                    {
                        wptList.Add(wp);
                        positions.Add(i);
                    }

                    if (i < route.waypoints.Count - 1 && !positions.Contains(i + 1))
                    {
                        wptList.Add(route.waypoints[(i + 1)]);
                        positions.Add(i + 1);
                    }
                }
            }

            Bitmap myBitmap = null;
            lock (locker)
            {
                myBitmap = new Bitmap(width, height, PixelFormat.Format32bppArgb);

                using (Graphics gfx = Graphics.FromImage(myBitmap))
                {
                    gfx.InterpolationMode = InterpolationMode.HighQualityBicubic;
                    gfx.PixelOffsetMode = PixelOffsetMode.HighQuality;
                    gfx.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                    using (SolidBrush brush = new SolidBrush(Color.Black))
                    {
                        gfx.FillRectangle(brush, 0, 0, myBitmap.Width, myBitmap.Height);
                    }

                    Point lastPoint = new Point(-1, -1);
                    Point curPoint = new Point(-1, -1);
                    bool hasLastPoint = false;

                    foreach (GeoLocation g2 in wptList)
                    {
                        #region Draw Waypoints
                        // The position comes from the distance and the angle relative to the
                        // user's heading: x is the centre plus sin times distance and y is the
                        // centre minus cos times distance. An angle of 0 therefore plots straight
                        // up and 90 degrees plots to the right. On a 400x400 bitmap, 5 nm at 20
                        // pixels per mile and 90 degrees gives (300, 200).
                        double distance = GeoCalc.distanceFeet(userLoc, g2);
                        double miles = distance / Definitions.NmInFeet;
                        double distX = miles * PixelFactor;
                        double degrees
                            = GeoCalc.degreeBearing(userLoc, g2);
                        double radians
                            = GeoCalc.DegreesToRadians(GeoCalc.GetAngleBetween(userLoc.Heading, degrees));
                        int xPos
                            = Convert.ToInt32(myBitmap.Width / 2 + Math.Sin(radians) * distX);
                        int yPos
                            = Convert.ToInt32(myBitmap.Height / 2 - Math.Cos(radians) * distX);


                        using (SolidBrush greenBrush = new SolidBrush(Color.Green))
                        {
                            curPoint.X = xPos;
                            curPoint.Y = yPos;

                            // The four corners lie 8 pixels from the blip at quarter-turn steps of
                            // the relative angle, giving a square that turns with the bearing.
                            int ptX = xPos + Convert.ToInt32(Math.Sin(radians) * 8);
                            int ptY = yPos + Convert.ToInt32(Math.Cos(radians) * 8);
                            polyPoints[0] = new PointF(ptX, ptY);

                            ptX = xPos + Convert.ToInt32(Math.Sin(radians + (Math.PI / 2)) * 8);
                            ptY = yPos + Convert.ToInt32(Math.Cos(radians + (Math.PI / 2)) * 8);
                            polyPoints[1] = new PointF(ptX, ptY);

                            ptX = xPos + Convert.ToInt32(Math.Sin(radians + Math.PI) * 8);
                            ptY = yPos + Convert.ToInt32(Math.Cos(radians + Math.PI) * 8);
                            polyPoints[2] = new PointF(ptX, ptY);

                            ptX = xPos + Convert.ToInt32(Math.Sin(radians - (Math.PI / 2)) * 8);
                            ptY = yPos + Convert.ToInt32(Math.Cos(radians - (Math.PI / 2)) * 8);
                            polyPoints[3] = new PointF(ptX, ptY);


                            gfx.DrawPolygon(g2.myPen, polyPoints);
                            // No leg is drawn before the first waypoint; each
                            // leg uses the pen of the waypoint it ends at.
                            if (hasLastPoint)
                            {
                                gfx.DrawLine(g2.myPen, lastPoint, curPoint);
                            }
                            lastPoint.X = curPoint.X;
                            lastPoint.Y = curPoint.Y;
                            hasLastPoint = true;
                            // The label sits 15 pixels right of the blip and 10 pixels above it.
                            gfx.DrawString(g2.Icao, blipFont, g2.myBrush,
                                new PointF(xPos + 15, yPos - 10));
                        }
                        #endregion
                    }
                }
            }
            return myBitmap;
        }
    }
    #endregion
}
