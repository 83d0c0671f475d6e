using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;

namespace TormeLia.SaitekPanels.XmlConfiguration
{
    public class GaugesDefinitionFile
    {
        /*
         * class to keep information about file with gauges description
         */
        public string baseFolder;  // complete path to folder with this file
        /// <summary>
        /// The parsed list of gauges configured in this file. baseFolder is the folder it was
        /// loaded from.
        /// </summary>
        public LogiFlightSim  config;

        public GaugesDefinitionFile(string    baseFolder, LogiFlightSim cfg)
        {
            // A null folder is stored as "", so later path building never sees null.
            this.baseFolder = (baseFolder == null) ? "":baseFolder;
            this.config = cfg;
        }
    }

    [XmlRootAttribute("GaugeText")]
    public class GaugeText
    {
        // Description of the "Text", i.e. text of numeric value where to draw
        [XmlElement("FontFace")]
        public string FontFace;  
        [XmlElement("FontHeight")]
        public int FontHeight;
        [XmlElement("FontColor")]
        public string FontColor;
        [XmlElement("Bold")]
        public bool Bold;
        [XmlElement("HorizontalAlign")]
        public string HorizontalAlign;
        [XmlElement("Value")]
        public Value Value;
    }

    [XmlRoot(ElementName = "Size")]
    public class Size
    {
        [XmlAttribute("X")]
        public int X;
        [XmlAttribute("Y")]
        public int Y;
    }

    [XmlRoot(ElementName = "Visible")]
    public class Visible
    {
        /// <summary>
        /// The expression text is read from the element body. The ignored fields are filled at run
        /// time, in the same way as in Value.
        /// </summary>
        [XmlText()]
        public string RPN;  // RPN defining expression
        [XmlIgnore]
        public Value Value;  // parsed rpn
        [XmlIgnore]
        public double actualValue;  // computed rpn expression

        [XmlIgnore]
        public List<string> variablesInRPN;  // names of used variables;

    }

    [XmlRootAttribute("Area")]
    public class Area
    {
        /// <summary>
        /// Areas nest: each Area can hold child Areas in any depth.
        /// </summary>
        [XmlElement("Area")]  // recursive structure
        public List<Area> areas;
        [XmlElement("Position")]
        public Position Position;
        [XmlElement("Size")]
        public Size Size;
        [XmlElement("Cursor")]
        public Cursor Cursor;
        [XmlElement("Click")]
        public Click Click;
        [XmlElement("Wheel")]
        public Wheel Wheel;
    }

    [XmlRoot(ElementName = "Axis")]
    public class Axis
    {
        [XmlAttribute("X")]
        public float X;
        [XmlAttribute("Y")]
        public float Y;
        [XmlAttribute("PointsTo")]
        public string PointsTo;
    }

    [XmlRoot(ElementName = "Click")]
    public class Click
    {
        [XmlAttribute("Event")]
        public string Event;
        [XmlElement("Value")]
        public Value Value;
        [XmlAttribute("Repeat")]
        public string Repeat;

    }

    /***
     * Note whet type of cursor in the mouse area.
     */
    [XmlRoot(ElementName = "Area")]
    public class Cursor
    {
        [XmlAttribute("Type")]
        public string Type;
    }

    /***
     *  One element to display on the device with maybe some mouse interaction inside
     */
    [XmlRoot(ElementName = "Gauge")]
    public class Element
    {
        [XmlElement("Position")]
        public Position Position;
        [XmlElement("MaskImage")]
        public Image MaskImage;
        [XmlElement("Image")]
        public Image Image;
        [XmlElement("Shift")]
        public Shift Shift;
        /// <summary>
        /// A second, independent shift applied to the same element.
        /// </summary>
        [XmlElement("ShiftB")]
        public Shift ShiftB;
        [XmlElement("Rotate")]
        public Rotate Rotate;
        [XmlElement("Roll")]
        public Roll Roll;
        [XmlElement("GaugeText")]
        public GaugeText GaugeText;
        [XmlElement("Visible")]
        public Visible Visible;
        [XmlElement("SizeScale")]
        public string SizeScale;

        [XmlIgnore]
        public string guid;   // created later

        /// <summary>
        /// Copy    the element
        /// </summary>
        /// <returns></returns>
        public Element Clone()
        {
            Element el = new Element();

            el.Position = this.Position;
            el.MaskImage = MaskImage;
            el.Image = this.Image;
            el.Shift = this.Shift;
            el.ShiftB = ShiftB;
            el.Roll = this.Roll;
            el.Rotate = this.Rotate;
            el.GaugeText = this.GaugeText;
            el.Visible = this.Visible;
            el.SizeScale = SizeScale;
            // A null guid means this copy gets its own guid assigned later instead of sharing the
            // source's.
            el.guid = null; // mark it as not yet initialized
            return el;
        }
    }

    [XmlRootAttribute("Fip")]
    public class FipState
    {
        /*
         * Store parsed version of <Fip... />
         */
        [XmlAttributeAttribute("Serial")]
        public string Serial;

        [XmlAttributeAttribute("Name")]
        public string Name; // device name assigned on devices page

        [XmlAttributeAttribute("LedState")]
        public int LedState;

        /// <summary>
        /// Read from the "FontSize" attribute; 0 when the attribute is absent.
        /// </summary>
        [XmlAttribute("FontSize")]
        public float fontSize;
    }

    [XmlRoot(ElementName = "Gauge")]
    public class FlightSimGauge
    {
        /*
         * Store parsed version of <Gauge Timeout=3 RootFolder="617Bottom" File="default.Gauge.xml">...</Gauge>
         * it was configured by the user for the button, i.e. what action happens after pressing the button
         */
        [XmlAttributeAttribute("Timeout")]
        public int Timeout;
        [XmlAttributeAttribute("RootFolder")]
        public string RootFolder;
        [XmlAttributeAttribute("File")]
        public string File;

        [XmlElement("Button")]
        public List<FlightSimGaugeButton> buttons;

        /*
         * runtime generated values to speed up data access
         */

        [XmlIgnore]
        public GaugeDefinition gaugeDef;

        [XmlIgnore]
        public string baseFolder;

        public override string ToString()
        {
            // Uses the page name once a definition is attached, and the type name before that.
            if (this.gaugeDef != null)
            {
                return this.gaugeDef.Name;
            }

            return base.ToString();
        }

        /// <summary>
        /// Clone gauge header together with a clone of its GaugeDefinition
        /// </summary>
        /// <returns></returns>
        public FlightSimGauge Clone()
        {
            FlightSimGauge fsg = new FlightSimGauge();

            fsg.Timeout = this.Timeout;
            fsg.RootFolder = this.RootFolder;
            fsg.File = this.File;
            fsg.buttons = new List<FlightSimGaugeButton>();
            fsg.buttons.AddRange(this.buttons);
            fsg.gaugeDef = this.gaugeDef.Clone();
            return fsg;
        }
    }

    [XmlRootAttribute("Button")]
    public class FlightSimGaugeButton
    {
        [XmlAttribute("Id")]
        public int Id;
        [XmlAttribute("Name")]
        public string Name;
        [XmlAttribute("Event")]
        public string Event;
    }

    [XmlRoot(ElementName = "Gauge")]
    public class GaugeDefinition
    {
        /*
         * Store information regarding on page
         */
        [XmlAttributeAttribute("Name")]
        public string Name;

        [XmlAttributeAttribute("Version")]
        public string Version;

        [XmlElement("Update")]
        public List<Update> updates;

        [XmlElement("Macro")]
        public List<Macro> macros;  // i.e. Macro file defined here with macro sentences!

        // gauge description:

        [XmlElement("Image")]
        public Image background;

        [XmlElement("Element")]
        public List<Element> elements;

        [XmlElement("Mouse")]
        public List<Mouse> mouses;

        /// <summary>
        /// Each Element is cloned on its own. Mouse and Update objects are shared with the source,
        /// and only their lists are new. A null list in the source stays null in the copy.
        /// </summary>
        public GaugeDefinition Clone()
        {
            GaugeDefinition gd = new GaugeDefinition();

            gd.Name = Name;
            gd.Version = Version;
            gd.background = background;

            if (this.elements != null)
            {
                gd.elements = new List<Element>();

                foreach (Element elem in elements)
                {
                    gd.elements.Add(elem.Clone());
                }
            }

            if (this.mouses != null)
            {

                gd.mouses = new List<Mouse>();
                foreach (Mouse mouse in mouses)
                {
                    gd.mouses.Add(mouse);
                }
            }

            if (this.updates != null)
            {
                gd.updates = new List<Update>();
                gd.updates.AddRange(this.updates);
            }
                
            return gd;
        }
    }

    [XmlRoot(ElementName = "Image")]
    public class Image
    {
        [XmlAttribute("Name")]
        public string Name; // name of the foreground file

        [XmlAttribute("PointsTo")]
        public string PointsTo;

        [XmlElement(ElementName = "Axis")]
        public Axis Axis;

        [XmlElement("Nonlinearity")]
        public Nonlinearity nonLinearity;

        [XmlAttribute("ImageSizes")]
        public string ImageSizes; // comma separated width and height

        [XmlIgnore]
        public int Width
        {
            get
            {
                // -1 means the width has not yet been read from ImageSizes. It is read once and
                // then cached. Setting it to a negative number makes the next read parse again.
                if (_width < 0)
                {
                    _width = 0;
                    // For ImageSizes="320,240", Width is 320 and Height is 240. With no comma the
                    // size stays 0. Text that is not a number makes int.Parse throw on each read,
                    // because the cache is still negative.
                    if (ImageSizes != null && ImageSizes.Contains(","))
                    {
                        string[] sizes = ImageSizes.Split(',');
                        _width = int.Parse(sizes[0]);
                    }
                }
                return _width;
            }
            set => _width = value;
        }

        [XmlIgnore]
        public int Height
        {
            get
            {
                if (_height < 0)
                {
                    // Same lazy rule as Width, taking the part after the first comma.
                    _height = 0;
                    if (ImageSizes != null && ImageSizes.Contains(","))
                    {
                        string[] sizes = ImageSizes.Split(',');
                        _height = int.Parse(sizes[1]);
                    }
                }
                return _height;
            }
            set => _height = value;
        }

        [XmlIgnore()]
        private int _width = -1;
        [XmlIgnore()]
        private int _height = -1;


    }

    [XmlRootAttribute("GaugeList")]
    public class LogiFlightSim
    {
        /*
         * Store configuration of buttons in the FlightSimFip software, i.e. each button and effect on page
         */
        [XmlElement("Gauge")]
        public List<FlightSimGauge> GaugeList;

    };

    [XmlRoot(ElementName = "Mouse")]
    public class Mouse
    {
        [XmlElement("Area")]
        public List<Area> areas;
    }

    [XmlRoot(ElementName = "Nonlinearity")]
    public class Nonlinearity
    {
        [XmlElement("Item")]
        public List<NonLinearityItem> items;

        // sort   items in the list
        public void SortItemsByValue()
        {
            if (this.items != null)
            {
                // List.Sort is not stable, so items with equal Value may change their relative
                // order.
                items.Sort(delegate (NonLinearityItem t1, NonLinearityItem t2)
                {
                    return t1.Value.CompareTo(t2.Value);
                });
            }
        }

        public void SortItemsByY()
        {
            if (this.items != null)
            {
                // Items with equal Y may change their relative order, because the sort is not
                // stable.
                items.Sort(delegate (NonLinearityItem t1, NonLinearityItem t2)
                {
                    return t1.Y.CompareTo(t2.Y);
                });
            }
        }

    }

    [XmlRoot(ElementName = "Item")]
    public class NonLinearityItem
    {
        [XmlAttribute("Value")]
        public double Value;
        [XmlAttribute("X")]
        public double X;
        [XmlAttribute("Y")]
        public double Y;
        [XmlAttribute("degrees")]
        public string _degrees;
        [XmlAttribute("Degrees")]
        public string _degreesUp;

        /// <summary>
        /// This is true when either attribute is present, even if its text does not parse. In that
        /// case degrees returns 0.0.
        /// </summary>
        [XmlIgnore]
        public bool IsDegrees { get => _degrees != null || _degreesUp != null;  }

        [XmlIgnore]
        public double degrees
        {
            get
            {
                // The lowercase "degrees" attribute wins over "Degrees". If it does not parse,
                // "Degrees" is tried next, and if neither gives a number the result is 0.0.
                if (_degrees != null)
                {
                    try
                    {
                        return System.Double.Parse(_degrees, System.Globalization.CultureInfo.InvariantCulture);
                    }
                    catch
                    {
                    }
                }

                if (_degreesUp != null)
                {
                    try
                    {
                        return System.Double.Parse(_degreesUp, System.Globalization.CultureInfo.InvariantCulture);
                    }
                    catch
                    {
                    }
                }
                return 0.0;
            }
        }
    }

    [XmlRoot(ElementName = "Position")]
    public class Position
    {
        [XmlAttributeAttribute("X")]
        public float X;
        [XmlAttributeAttribute("Y")]
        public float Y;
    }

    [XmlRoot(ElementName = "Rotate")]
    public class Rotate
    {
        /*
         * rotate element around point at {x,y} by angle computed from the RPN "value"
         */

        [XmlElement("Value")]
        public Value Value;  // e.g. "(A:AIRSPEED INDICATED,knots)" rpn, rotate element at angle equal to {value}, watch if minimu or maximum value in the Value is defined

        [XmlElement("Nonlinearity")]  // optional sequence| {Value, degrees} list, defining nonlinear mapping between value and arc of rotating
        public Nonlinearity nonLinearity;
   }

    [XmlRootAttribute("FipList")]
    public class SaiFlightFip
    {
        // Description of the Flight FIP device, i.e. (x52.FlightSimFip.xml file)
        [XmlElement("Fip")]
        public List<FipState> fiplist;
    }

    /// <summary>
    /// The root name only matters when this class is read as a whole document. As a child it is
    /// read from the "Scale" element named on Shift.
    /// </summary>
    [XmlRoot(ElementName = "Shift")]
    public class Scale
    {
        [XmlAttribute("X")]
        public float X;

        [XmlAttribute("Y")]
        public float Y;
    }

    [XmlRoot(ElementName = "Shift")]
    public class Shift
    {
        /*
         * shift element by vector, where size of shift is computed by RPN "Value
         */

        [XmlElement("Value")]  // shift element by the value which is computed by rpn;
        public Value Value;

        [XmlElement("Scale")]
        public Scale Scale;

        [XmlElement("Nonlinearity")]    // optional sequence of {Value, X,Y} where Value is computed by RPN
        public Nonlinearity nonLinearity;

    }

    [XmlRootAttribute("Value")]
    public class Value
    {
        /*
         *  Example: 	<Value Minimum="-70" Maximum="75">(S:POWER_SETTING,number)</Value>
         *  Compute RPN
         */
        [XmlAttribute("Minimum")]
        public string _minimum;

        [XmlAttribute("Maximum")]
        public string _maximum;

        [XmlText()]
        public string RPN;  // RPN defining expression

        [XmlIgnore]
        public double actualValue;  // computed rpn expression

        [XmlIgnore]
        public List<string> variablesInRPN;  // names of used variables;

        /*
         * Validate the value
         */
        public double Validate(double value)
        {
            if (_maximum != null)
            {
                try
                {
                    // Invariant culture makes "0.5" parse the same on every system locale. A bound
                    // that fails to parse is skipped, so that side of the value is left unclamped.
                    double max = System.Double.Parse(_maximum, System.Globalization.CultureInfo.InvariantCulture);

                    if (value > max)
                    {
                        return max;
                    }
                }
                catch
                {
                }

            }

            if (_minimum != null)
            {
                try
                {
                    // Only reached when the value did not exceed a parsable maximum.
                    double min = System.Double.Parse(_minimum, System.Globalization.CultureInfo.InvariantCulture);
                    if (value < min)
                    {
                        return min;
                    }
                }
                catch
                {
                }
            }

            return value;
        }
    }

}
