/*
 * Loads bitmaps from disk into a process-wide cache and defines the serializable records that map
 * panel controls to simulator variables and events. ImageManager keeps one name-to-bitmap table
 * per IMAGE_REQUESTER. RegisterImage fills that table, copying each file into a new 32-bit ARGB
 * bitmap and, when asked, first placing a rotatable image on a square backdrop. GetImage later
 * looks images up by the same requester and name, and ClearImages drops a requester's whole table
 * so a later registration starts fresh. The flight-sim variable and event classes hold the
 * persisted configuration fields, while their XmlIgnore fields carry the SimConnect definition or
 * event attached at run time.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.IO.Ports;
using System.Runtime.InteropServices;
using System.Windows;
using System.Xml.Linq;
using System.Xml.Serialization;
using HidLibrary;
using TormeLia.SaitekPanels.XmlConfiguration;
using Microsoft.FlightSimulator.SimConnect;
using Newtonsoft.Json;
using Point = System.Windows.Point;
using Image = TormeLia.SaitekPanels.XmlConfiguration.Image;
using Application = System.Windows.Application;
using TormeLia.SimConnectDefinitions;
using SharpDX.DirectInput;

namespace TormeLia.SaitekPanels
{
    class ImageManager
    {
        private static ImageManager _instance;
        /// <summary>
        /// Outer key separates image sets per requester, inner key is the image name from the
        /// configuration; the first registration under a name wins.
        /// </summary>
        private Dictionary<IMAGE_REQUESTER, Dictionary<string, Bitmap>> imageCache = new Dictionary<IMAGE_REQUESTER, Dictionary<string, Bitmap>>();

        private ImageManager()
        {
        }

        /// <summary>
        /// Created on first access and reused afterwards, so every caller shares one imageCache;
        /// the private constructor leaves this property as the only way in.
        /// </summary>
        public static ImageManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new ImageManager();
                }
                return _instance;
            }
        }

        /// <summary>
        /// Registers the image in filename under imageEle.Image.Name, doing nothing when the file
        /// does not exist. When the element has both Rotate and an image Axis, the bitmap is first
        /// drawn onto a square backdrop whose centre is the rotation axis, so turning the backdrop
        /// about its centre turns the image about its axis.
        /// </summary>
        public void RegisterImage(IMAGE_REQUESTER assetId, String filename, Element imageEle)
        {
            if (!File.Exists(filename))
            {
                return;
            }
            Bitmap bmap = null;
            FileInfo fi = new FileInfo(filename);
            using (FileStream bitmapFileStream = fi.OpenRead())
            {
                bmap = new Bitmap(bitmapFileStream);
                // The element's size is overwritten from the file even when the name is already
                // cached, and it keeps the original size rather than the backdrop size.
                imageEle.Image.Width = bmap.Width;
                imageEle.Image.Height = bmap.Height;

                Dictionary<String, Bitmap> tempMap;
                if (!imageCache.TryGetValue(assetId, out tempMap))
                {
                    tempMap = new Dictionary<string, Bitmap>();
                    imageCache.Add(assetId, tempMap);
                }
                // Duplicate names are skipped, so registering a changed file under a cached name
                // keeps the old bitmap until ClearImages is called for the requester.
                if (!tempMap.ContainsKey(imageEle.Image.Name))
                {
                    if (imageEle.Rotate != null && imageEle.Image.Axis != null)
                    {

                        // An axis coordinate beyond the image edge is made negative; only the
                        // backdrop size sees the sign, because the placement offsets below use the
                        // absolute value.
                        int axisX = Convert.ToInt32(imageEle.Image.Axis.X);
                        // Axis x
                        if (axisX > imageEle.Image.Width)
                        {
                            axisX = axisX * -1;
                        }
                        int axisY = Convert.ToInt32(imageEle.Image.Axis.Y);
                        // Axis y
                        if (axisY > imageEle.Image.Height)
                        {
                            axisY = axisY * -1;
                        }

                        // Create backdrop bitmap containing image space
                        int backDropHeight, backDropWidth;
                        // Each backdrop side is twice the larger distance from the axis to either
                        // edge, so the axis can sit in the middle. Example: width 100 and axis X
                        // 10 give max(10, 90) * 2 = 180.
                        backDropWidth = Math.Max(Math.Abs(axisX), Math.Abs(imageEle.Image.Width - axisX)) * 2;
                        if (backDropWidth < imageEle.Image.Width)
                        {
                            backDropWidth = imageEle.Image.Width;
                        }
                        backDropHeight = Math.Max(Math.Abs(axisY), Math.Abs(imageEle.Image.Height - axisY)) * 2;
                        if (backDropHeight < imageEle.Image.Height)
                        {
                            backDropHeight = imageEle.Image.Height;
                        }

                        // The larger side is used for both dimensions. Continuing the example, a
                        // 100x40 image with axis (10, 20) gets a height of max(20, 20) * 2 = 40
                        // and so a 180x180 backdrop.
                        int backDropSize = backDropWidth > backDropHeight ? backDropWidth : backDropHeight;


                        Bitmap backDropbitmap = new Bitmap(backDropSize, backDropSize, PixelFormat.Format32bppArgb);
                        backDropbitmap.SetResolution(bmap.HorizontalResolution, bmap.VerticalResolution);

                        // Calculate drawing rectangle coordinates for uploaded image
                        int x = (backDropSize / 2) - Math.Abs(axisX);
                        // Offsets that put the axis point on the backdrop centre: in the example x
                        // = 90 - 10 = 80 and y = 90 - 20 = 70, so image pixel (10, 20) lands at
                        // (90, 90).
                        int y = (backDropSize / 2) - Math.Abs(axisY);

                        Rectangle rectangle = new Rectangle(0, 0, imageEle.Image.Width, imageEle.Image.Height);
                        using (Graphics graphics = Graphics.FromImage(backDropbitmap))
                        {

                            // The source rectangle is the whole original image, drawn unscaled at
                            // the computed offset.
                            graphics.DrawImage(bmap, x, y, rectangle, GraphicsUnit.Pixel);
                            graphics.Flush();
                            // From here on the backdrop takes the place of the loaded image for
                            // cloning and caching.
                            bmap = backDropbitmap;
                        }
                    }

                    // Make a deep clone of the image and close the bitmapFileStream
                    var clone = bmap.Clone(new System.Drawing.Rectangle(0, 0, bmap.Width, bmap.Height), System.Drawing.Imaging.PixelFormat.Format32bppArgb);

                    // Hardware FIP bitmaps default to black as transparent color
                    if (assetId == IMAGE_REQUESTER.HARDWARE_FIP)
                    {
                        // Every pure black pixel becomes fully transparent, including black drawn
                        // inside the artwork.
                        clone.MakeTransparent(Color.Black);
                    }

                    tempMap.Add(imageEle.Image.Name, clone);
                }
            }
        }


        /// <summary>
        /// Same as the Element overload but without the rotation backdrop: the bitmap is cached at
        /// its file size under imageEle.Name, and the Image's Width and Height are set from the
        /// file.
        /// </summary>
        public void RegisterImage(IMAGE_REQUESTER assetId, String filename, Image imageEle)
        {
            if (!File.Exists(filename))
            {
                return;
            }
            Bitmap bmap = null;
            FileInfo fi = new FileInfo(filename);
            using (FileStream bitmapFileStream = fi.OpenRead())
            {
                bmap = new Bitmap(bitmapFileStream);
                imageEle.Width = bmap.Width;
                imageEle.Height = bmap.Height;

                Dictionary<String, Bitmap> tempMap;
                if (!imageCache.TryGetValue(assetId, out tempMap))
                {
                    tempMap = new Dictionary<string, Bitmap>();
                    imageCache.Add(assetId, tempMap);
                }
                if (!tempMap.ContainsKey(imageEle.Name))
                {
                    // Make a deep clone of the image and close the bitmapFileStream
                    var clone = bmap.Clone(new System.Drawing.Rectangle(0, 0, bmap.Width, bmap.Height), System.Drawing.Imaging.PixelFormat.Format32bppArgb);

                    // Hardware FIP bitmaps default to black as transparent color
                    if (assetId == IMAGE_REQUESTER.HARDWARE_FIP)
                    {
                        clone.MakeTransparent(Color.Black);
                    }

                    tempMap.Add(imageEle.Name, clone);
                }
            }
        }

        /// <summary>
        /// Returns the cached bitmap itself, not a copy, or null when the requester or the name is
        /// unknown. Looking up an unknown requester also creates an empty table for it.
        /// </summary>
        public Bitmap GetImage(IMAGE_REQUESTER assetId, String name)
        {
            Bitmap bmap;
            Dictionary<String, Bitmap> tempMap;
            if (!imageCache.TryGetValue(assetId, out tempMap))
            {
                tempMap = new Dictionary<string, Bitmap>();
                imageCache.Add(assetId, tempMap);
            }

            if (tempMap.TryGetValue(name, out bmap))
            {
                return bmap;
            }
            return null;
        }

        /// <summary>
        /// Drops the requester's whole name table and leaves other requesters untouched; a later
        /// RegisterImage or GetImage creates an empty table again.
        /// </summary>
        internal void ClearImages(IMAGE_REQUESTER assetId)
        {
            if (imageCache.ContainsKey(assetId))
            {
                imageCache.Remove(assetId);
            }
        }
    }

    // For configuration saving
    public class FipConfig
    {
        public Guid guid;             // Device unique identifier
        public bool ledsOn = false;
        public int lastPage = 0;     // Index of current page shown on hardware
    }

    // Configuration classes
    public class SaitekFlightSimVariable : IComparable<SaitekFlightSimVariable>
    {
        public string Label;                        // Short label for display in the configurator
        public string SimulatorVariableName;        // Variable name as per the pdf or online documentation
        public string SimulatorVariableUnit;        // Units as per the online documentation
        public double MinValue;                     // Minimum value of the variable for input
        public double MaxValue;                     // Maximum value of the variable for input

        /// <summary>
        /// Not serialized: set by Bind for the current SimConnect session.
        /// </summary>
        [XmlIgnore]
        public PanelHandler.DEFINITIONS attachedDefinition;     // Attached Definition in SimConnect
        [XmlIgnore]
        public double ValueToSet;                   // Value to set the variable within the flight simulator

        // Constructors
        public SaitekFlightSimVariable()
        {
        }

        public SaitekFlightSimVariable(string group, string simulatorVariableName, string simulatorVariableUnit, string label, int minValue, int maxValue)
        {
            Label = label;
            SimulatorVariableName = simulatorVariableName;
            SimulatorVariableUnit = simulatorVariableUnit;
            MinValue = minValue;
            MaxValue = maxValue;
        }

        /// <summary>
        /// Maps the variable to defToBind as a single FLOAT64 in its unit with epsilon 0, and
        /// registers varValueStruct as the struct SimConnect returns for that definition. Unbind
        /// clears whichever definition the last Bind recorded.
        /// </summary>
        public void Bind(SimConnect simconnect, PanelHandler.DEFINITIONS defToBind)
        {
            attachedDefinition = defToBind;
            simconnect.AddToDataDefinition(defToBind, this.SimulatorVariableName, this.SimulatorVariableUnit, SIMCONNECT_DATATYPE.FLOAT64, 0.0f, SimConnect.SIMCONNECT_UNUSED);
            simconnect.RegisterDataDefineStruct<PanelHandler.varValueStruct>(defToBind);
        }

        public void Unbind(SimConnect simconnect)
        {
            simconnect.ClearDataDefinition(attachedDefinition);
        }

        public override string ToString()
        {
            return SimulatorVariableName + " (" + Label + ")";
        }

        /// <summary>
        /// Copies only the persisted fields; attachedDefinition and ValueToSet keep their defaults,
        /// so the copy needs its own Bind.
        /// </summary>
        public SaitekFlightSimVariable clone()
        {
            return new SaitekFlightSimVariable()
            {
                Label = this.Label,
                SimulatorVariableName = this.SimulatorVariableName,
                SimulatorVariableUnit = this.SimulatorVariableUnit,
                MinValue = this.MinValue,
                MaxValue = this.MaxValue
            };
        }

        /// <summary>
        /// Orders variables by simulator name alone, using string.CompareTo, which compares by the
        /// current culture.
        /// </summary>
        public int CompareTo(SaitekFlightSimVariable other)
        {
            return this.SimulatorVariableName.CompareTo(other.SimulatorVariableName);
        }
    }


    public class SaitekFlightSimEvent : IComparable<SaitekFlightSimEvent>
    {
        // Persisted in configuration
        public string Group;                         // Type of controls this event is bound to (e.g. AxisAndOhs, Panel1, Panel2, RadioPanel...)
        public string Label;                         // Short label for display in the configurator
        public string SimulatorEventName;            // Variable name as per the pdf or online documentation
        public long MinValue = 0;                     // Minimum value to send if a range event
        public long MaxValue = 0;                     // Maximum value to send if a range event
        public long ValueToSet = 0;                   // Value sent if single value event

        // Not persisted in configuration
        [XmlIgnore]
        public PanelHandler.EVENTS attachedEvent;    // Attached event as defined in SimConnect
        [XmlIgnore] // Needed for the assignment lists in the configurator
        public string DisplayString
        {
            get { return SimulatorEventName; }
        }

        // Constructors
        public SaitekFlightSimEvent()
        {
        }

        /// <summary>
        /// Range event: both limits are set and ValueToSet starts at 0.
        /// </summary>
        public SaitekFlightSimEvent(string group, string simulatorEventName, string label, int minValue, int maxValue)
        {
            Label = label;
            Group = group;
            SimulatorEventName = simulatorEventName;
            MinValue = minValue;
            MaxValue = maxValue;
            ValueToSet = 0;
        }

        /// <summary>
        /// Single-value event: MinValue and MaxValue keep their 0 defaults.
        /// </summary>
        public SaitekFlightSimEvent(string group, string simulatorEventName, string label)
        {
            Label = label;
            Group = group;
            SimulatorEventName = simulatorEventName;
            ValueToSet = 0;
        }

        /// <summary>
        /// Copies the persisted fields, leaving attachedEvent at its default.
        /// </summary>
        public SaitekFlightSimEvent clone()
        {
            return new SaitekFlightSimEvent()
            {
                Group = this.Group,
                Label = this.Label,
                SimulatorEventName = this.SimulatorEventName,
                ValueToSet = this.ValueToSet,
                MinValue = this.MinValue,
                MaxValue = this.MaxValue
            };
        }
        /// <summary>
        /// Builds an event from a FlightSimEvent: Description becomes the Label, the values are
        /// cast to long, and Group is left null.
        /// </summary>
        public static SaitekFlightSimEvent cloneFrom(FlightSimEvent evt)
        {
            return new SaitekFlightSimEvent()
            {
                Label = evt.Description,
                SimulatorEventName = evt.SimulatorEventName,
                ValueToSet = (long)evt.ValueToSet,
                MinValue = (long)evt.MinValue,
                MaxValue = (long)evt.MaxValue
            };
        }

        /// <summary>
        /// Orders events by SimulatorEventName only, so events with the same name in different
        /// groups compare as equal.
        /// </summary>
        public int CompareTo(SaitekFlightSimEvent other)
        {
            return this.SimulatorEventName.CompareTo(other.SimulatorEventName);
        }
    }
}
