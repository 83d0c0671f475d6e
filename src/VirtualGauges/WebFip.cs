/*
 * Runs one gauge on a web panel. It builds a list of image layers from a gauge definition, then on
 * each data update it works out the definition's RPN expressions against the latest simulator
 * values and pushes text, position, rotation and mask changes to those layers. CreateImages makes
 * the layers in a fixed order, and UpdateImages walks them with a running index in the same order,
 * so the two must stay in step. UpdateImages stores the data snapshot and the variable map in
 * fields, and the value lookups and mouse handlers read them later. SetCurrentGauge swaps the
 * gauge, reloads its mouse areas and rebuilds the layers. Clicks and wheel turns are matched first
 * against defined areas, then against quarters of the gauge.
 */
using System.Windows;
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Media;
using TormeLia.SaitekPanels.XmlConfiguration;
using System.Drawing;
using TormeLia.SaitekPanels;
using System.Globalization;
using TormeLia.Scripting;
using System.Windows.Forms;
using System.Runtime;

namespace TormeLia.VirtualGauges
{
    /// <summary>
    /// Holds the layers of one gauge and the state needed to refresh them; gaugeId is stamped on
    /// every layer it creates so the layers of different gauges can be told apart.
    /// </summary>
    public class WebFip
    {
        /// <summary>
        /// Refreshed from the aircraft latitude, longitude and heading at the start of each
        /// UpdateImages, and handed to the route picture as the current location.
        /// </summary>
        private GeoLocation userLoc = new GeoLocation(0, 0);

        public DesktopFipDef myDefinition;
        public WebFIPControl myControl;
        private FlightSimGauge currentGauge;
        /// <summary>
        /// Layer list in creation order: the background first when there is one, then the layers of
        /// each element in definition order.
        /// </summary>
        public List<WebImageItem> myImages = new List<WebImageItem>() { };
        /// <summary>
        /// Evaluates any expression that still holds a space after variable substitution.
        /// </summary>
        private RPNParser rPars;
        public int gaugeId;
        /// <summary>
        /// Fixed to en-US so SizeScale parsing and number formatting use '.' as the decimal
        /// separator whatever the machine culture is.
        /// </summary>
        public CultureInfo culture;
        public NumberFormatInfo numberFormat;
        /// <summary>
        /// Last snapshot passed to UpdateImages; GetValueFromSus, GetStringFromSus and the mouse
        /// handlers read values from it between updates.
        /// </summary>
        private WebFIPHandler.variableDataStruct sus;

        /// <summary>
        /// Maps variable text such as "(A:...)" to the id under which its value appears in the
        /// snapshot; replaced on each update.
        /// </summary>
        private Dictionary<string, uint> variableList;
        /// <summary>
        /// Only created in CreateImages when an element's image is named "RoutePicture".
        /// </summary>
        private RoutePicture routeCalc;

        /// <summary>
        /// Set from the background bitmap in CreateImages and left at zero when the gauge has no
        /// background; the quarter-based mouse mapping divides these.
        /// </summary>
        private int width;
        private int height;
        const double DegToRad = 0.017453292519943295;

        /// <summary>
        /// Click events taken from the definition in order; the quarter mapping picks them by
        /// position in this list.
        /// </summary>
        private List<MouseEvent> mouseEvents = new List<MouseEvent>() { };
        /// <summary>
        /// Areas with a position and size, hit-tested in order so the first match wins.
        /// </summary>
        private List<Area> mouseAreas = new List<Area>() { };

        /// <summary>
        /// Only stores state. No layers or mouse events are built here, so SetCurrentGauge or
        /// CreateImages must run before UpdateImages has any layers to index into.
        /// </summary>
        public WebFip(DesktopFipDef def, FlightSimGauge currentGauge, int gaugeIdx)
        {
            this.currentGauge = currentGauge.Clone();

            gaugeId = gaugeIdx;
            myDefinition = def;
            rPars = new RPNParser();

            culture = new CultureInfo("en-US");
            numberFormat = culture.NumberFormat;
        }

        /// <summary>
        /// Clears guid on each element of the outgoing definition, then takes a clone of the new
        /// gauge. Both LoadMouseEvents and CreateImages read currentGauge, so they must come after
        /// the swap.
        /// </summary>
        public void SetCurrentGauge(FlightSimGauge newGauge)
        {
            var currDef = currentGauge.gaugeDef;
            if (currDef.elements != null)
            {
                foreach (Element el in currDef.elements)
                {
                    el.guid = null;
                }
            }
            currentGauge = newGauge.Clone();
            LoadMouseEvents();
            CreateImages();
        }
        /// <summary>
        /// Standard 2D rotation. Example: (1, 0) rotated by π/2 gives (0, 1) up to rounding, since
        /// cos is about 6e-17 and sin is 1.
        /// </summary>
        private Vector RotateRadians(Vector v, double radians)
        {
            var ca = Math.Cos(radians);
            var sa = Math.Sin(radians);
            return new Vector(ca * v.X - sa * v.Y, sa * v.X + ca * v.Y);
        }

        /// <summary>
        /// Substitutes live values into the expression text and evaluates it. Example: "(A:X,
        /// knots) 2 *" where the id for that name holds 120 becomes "120 2 *", which contains a
        /// space and goes to the parser. A lone "(A:X, knots)" becomes "120" and is read by
        /// double.Parse.
        /// </summary>
        private double GetDblValue(WebFIPHandler.variableDataStruct sus, Value val, Dictionary<string, uint> variableList)
        {
            double retValue = 0.0;
            string rpn = val.RPN;
            foreach (var v in val.variablesInRPN)
            {
                // A:, P: and E: names are filled from the snapshot in the sus field, using the id
                // that variableList gives; names missing from the map stay as they are. Any other
                // name is looked up in MainWindow.LocalVariables, preferring its string form.
                // Replace swaps every occurrence, so a name used twice is filled in both places.
                if (v.StartsWith("(A:") || v.StartsWith("(P:") || v.StartsWith("(E:"))
                {
                    if (variableList.ContainsKey(v))
                    {
                        uint idx = variableList[v];

                        var value = GetValueFromSus(idx);
                        rpn = rpn.Replace(v, value.ToString(System.Globalization.CultureInfo.InvariantCulture));
                    }
                }
                else
                {
                    if (MainWindow.LocalVariables.TryGetValue(v, out LVarValue varVal))
                    {
                        if (varVal.strVal != null)
                            rpn = rpn.Replace(v, varVal.strVal);
                        else
                            rpn = rpn.Replace(v, varVal.dVal.ToString(System.Globalization.CultureInfo.InvariantCulture));

                    }
                }
            }
            // A name that is still present after substitution means some value was not found; the
            // result is then 0 rather than handing the parser an unresolved name.
            if (rpn.Contains("(L:")==true || rpn.Contains("(A:") == true || rpn.Contains("(E:") == true || rpn.Contains("(P:") == true)
                return 0.0;
            // Several tokens go to the RPN parser. A single token is read as an invariant-culture
            // number, and a token that does not parse leaves the result at 0.
            if (rpn.Trim().Contains(" "))
            {
                retValue = rPars.Parse(rpn);
            }
            else
            {
                try
                {
                    retValue = double.Parse(rpn, System.Globalization.CultureInfo.InvariantCulture);
                }
                catch
                {

                }
            }
            return retValue;
        }

        /// <summary>
        /// Expands a template in which each field has the form %&lt;expression&gt;%!&lt;spec&gt;!.
        /// Example: "HDG %(A:X)%!03d!" with the value 87.4 gives "HDG " plus the spec "03d". The
        /// 'd' path strips the leading zero to get "3", rounds 87.4 to 87 and formats it with "D3",
        /// giving "HDG 087". Fields whose expression mentions "string" copy text from the string
        /// snapshot instead.
        /// </summary>
        private string GetStringValue(WebFIPHandler.variableDataStruct sus, Value val,Dictionary<string, uint> variableList,Dictionary<string, uint> stringList)
        {
            string retValue = val.RPN;
            foreach (var v in val.variablesInRPN)
            {
                // String-typed L: variables are replaced across the whole template before any
                // field is read, so their text can appear either as literal text or inside a field
                // expression.
                if (v.StartsWith("(L:") && v.Contains(", String"))
                {
                    if (MainWindow.LocalVariables.TryGetValue(v, out LVarValue varVal))
                        if (varVal.strVal != null)
                            retValue = retValue.Replace(v, varVal.strVal);
                }
            }

            // nString collects the output; lastIdx marks the first template character not yet
            // copied.
            string nString = "";
            int idx = retValue.IndexOf('%');
            int lastIdx = 0;
            while (idx >= 0)
            {
                if (idx - lastIdx > 0)
                    nString += retValue.Substring(lastIdx, idx - lastIdx);


                // A '%' with no later "%!" after it is not a field. It is then copied as plain text
                // and the search goes on after it.
                int endidx = retValue.IndexOf("%!", idx);
                // A '%' that itself begins "%!" gives endidx equal to idx, and it is also copied
                // as plain text.
                if (endidx > idx)
                {
                    // The spec is the text between "%!" and the next '!', for example "03d" or
                    // "8.3f".
                    var num = retValue.Substring(endidx + 2, retValue.IndexOf('!', endidx + 2) - endidx - 2);

                    Value tr = new Value();
                    // The field gets the full variable list of the template, so substitution in
                    // GetDblValue works for whichever variables this field uses.
                    tr.variablesInRPN = val.variablesInRPN;

                    tr.RPN = retValue.Substring(idx + 1, endidx - idx - 1);
                    // In a string field, every variable of the template that has an id in
                    // stringList adds its text from the snapshot, in list order; null strings add
                    // nothing.
                    if (tr.RPN.ToLower().Contains("string") == true)
                    {
                        foreach (string stringV in val.variablesInRPN)
                        {
                            if (stringList.ContainsKey(stringV))
                            {
                                uint idx2 = stringList[stringV];

                                string stringValue = GetStringFromSus(idx2);
                                if (stringValue != null)
                                    nString += stringValue.ToString();
                            }
                        }
                        // Skips the two characters of "%!", the spec and the closing '!': for
                        // "%!03d!" that is 3 + 3 = 6 characters past endidx.
                        lastIdx = endidx + num.Length + 3;
                    }
                    else
                    {
                        double valueToConvert = GetDblValue(sus, tr, variableList);
                        try
                        {
                            // For a spec like "010.3f" the first branch strips the leading zero to
                            // "10.3" and builds "{0,10:0000000000.000}", so 5.25 becomes
                            // "0000000005.250".
                            if (num.EndsWith("f"))
                            {
                                var onlyNum = num.Substring(0, num.Length - 1);
                                if (onlyNum.Length >= 2 && onlyNum[0] == '0' && onlyNum[1] != '.')  //for 010.3f, it means fixed length 10, decimal 3, it is a special, fixed length for decimal as well
                                {
                                    onlyNum = onlyNum.Substring(1);
                                    var splitter = onlyNum.Split('.');
                                    if (splitter.Length == 2)
                                    {
                                        string form = "{0," + splitter[0] + ":";
                                        for (int i = 0; i < int.Parse(splitter[0]); i++)
                                        {
                                            form += "0";
                                        }
                                        form += ".";
                                        for (int i = 0; i < int.Parse(splitter[1]); i++)
                                        {
                                            form += "0";
                                        }
                                        form += "}";
                                        nString += string.Format(numberFormat, form, valueToConvert);

                                    }
                                }
                                else
                                {
                                    // Example: "8.3f" leaves onlyNum "8.3" and builds
                                    // "{0,8:###.000}", so 5.25 becomes "5.250" right-aligned to
                                    // width 8.
                                    if (onlyNum[1] != '.') //for 8.3, it should be just 8, not 08, fixes only the first decimal.
                                        onlyNum = onlyNum.Substring(1);
                                    var splitter = onlyNum.Split('.');
                                    if (splitter.Length == 2)
                                    {
                                        string form = "{0," + splitter[0] + ":###.";
                                        for (int i = 0; i < int.Parse(splitter[1]); i++)
                                        {
                                            form += '0';
                                        }
                                        form += "}";
                                        nString += string.Format(numberFormat, form, valueToConvert);

                                    }
                                }
                            }
                            // 'd' specs round the value with Convert.ToInt32 and zero-pad it to
                            // the given digit count; a spec such as "3d" pads to 3 just like
                            // "03d".
                            if (num.EndsWith("d"))
                            {
                                var onlyNum = num.Substring(0, num.Length - 1);
                                if (onlyNum.StartsWith("0"))
                                    onlyNum = onlyNum.Substring(1);
                                nString += Convert.ToInt32(valueToConvert).ToString("D" + onlyNum, numberFormat);
                            }
                        }
                        catch { }
                        lastIdx = endidx + 3 + num.Length;
                    }
                }
                else
                {
                    nString += "%";
                    lastIdx = idx + 1;
                }
                // Stops the scan once the whole template has been used up, so IndexOf is never
                // called with a start past the end.
                if (lastIdx < retValue.Length)
                {
                    idx = retValue.IndexOf('%', lastIdx);
                }
                else
                    idx = -1;
            }

            // Copies any plain text after the last field.
            if (lastIdx < retValue.Length)
            {
                nString += retValue.Substring(lastIdx);
            }
            // An empty result falls back to the raw template text, for example when the only field
            // added nothing.
            if (nString.Length == 0)
                nString = val.RPN;

            // After the scan, "%%" collapses to a single '%', and "€€" is also turned into '%'.
            nString = nString.Replace("%%", "%").Replace("€€", "%");
            return nString;
        }

        /// <summary>
        /// Evaluates a visibility expression. The appended " if{ 1 } els{ 0 }" makes the parser
        /// return 1 when the expression is non-zero and 0 otherwise. Because of that suffix the
        /// text always contains a space, so it always reaches the parser.
        /// </summary>
        private bool GetVisibleValue(WebFIPHandler.variableDataStruct sus, Value val,Dictionary<string, uint> variableList)
        {
            double retValue = 0.0;
            string rpn = val.RPN;
            rpn += " if{ 1 } els{ 0 }";
            foreach (var v in val.variablesInRPN)
            {

                // Uses the same substitution rules as GetDblValue: A:, P: and E: names come from
                // the snapshot, and other names come from MainWindow.LocalVariables.
                if (v.StartsWith("(A:") || v.StartsWith("(P:") || v.StartsWith("(E:"))
                {
                    if (variableList.ContainsKey(v))
                    {
                        uint idx = variableList[v];

                        var value = GetValueFromSus(idx);
                        rpn = rpn.Replace(v, value.ToString(System.Globalization.CultureInfo.InvariantCulture));
                    }
                }
                else
                {
                    if (MainWindow.LocalVariables.TryGetValue(v, out LVarValue varVal))
                    {
                        if (varVal.strVal != null)
                            rpn = rpn.Replace(v, varVal.strVal);
                        else
                        rpn = rpn.Replace(v, varVal.dVal.ToString(System.Globalization.CultureInfo.InvariantCulture));
                    }
                }
            }
            if (rpn.Trim().Contains(" "))
            {
                retValue = rPars.Parse(rpn);
            }
            else
            {
                try
                {
                    retValue = double.Parse(rpn, System.Globalization.CultureInfo.InvariantCulture);
                }
                catch
                { }
            }
            // Any non-zero result counts as visible.
            if (retValue != 0.0f)
                return true;
            return false;
        }

        /// <summary>
        /// Linear search for the first snapshot entry with the given id. A missing id, or a null
        /// value list, yields 0, which the expression then uses as if it were the real value.
        /// </summary>
        private double GetValueFromSus(uint varIndex)
        {
            if (sus.vals.vals != null)
            foreach (var item in sus.vals.vals)
            {
                if (item.id == varIndex)
                    return item.value;
            }
            return 0.0f;
        } private string GetStringFromSus(uint varIndex)
        {
            // Strings are matched by id the same way. Null for a missing id lets GetStringValue
            // skip that variable without adding text.
            if (sus.strs.strs != null)
                foreach (var item in sus.strs.strs)
                {
                    if (item.id == varIndex)
                        return item.str;
                }
            return null;
        }

        /// <summary>
        /// Rebuilds every layer in a fixed order: background first, if present, then per element
        /// a text layer, the route picture, the image and a second roll copy. UpdateImages consumes
        /// the layers with a running index in this same order.
        /// </summary>
        public List<WebImageItem> CreateImages()
        {
            // Starts a new list on each call, so layers from an earlier call are dropped, and
            // numbering restarts at 0.
            myImages = new List<WebImageItem>() { };
            int idx = 0;

            // An exception here stops the build and returns whatever layers were added before it.
            try
            {
                if (currentGauge != null && currentGauge.gaugeDef != null)
                {
                    GaugeDefinition currentDef = currentGauge.gaugeDef;
                    if (currentDef.background != null)
                    {
                        // A .bmp background has black made transparent. Its size sets the layer
                        // size and also the width and height used by the mouse mapping.
                        Bitmap bit = ImageManager.Instance.GetImage(IMAGE_REQUESTER.WEB_FIP, currentDef.background.Name);
                        if (currentDef.background.Name.ToLower().EndsWith(".bmp") == true)
                            bit.MakeTransparent(System.Drawing.Color.Black);
                        WebImageItem wii = new WebImageItem(gaugeId, idx++, bit);
                        wii.wui.UpdateBase(0, 0, bit.Width, bit.Height, true);
                        width = bit.Width;
                        height = bit.Height;
                        myImages.Add(wii);
                    }
                    if (currentDef.elements != null)
                        foreach (Element e in currentDef.elements)
                        {
                            // An element with no Position is placed at 0,0; coordinates are
                            // rounded with Convert.ToInt32.
                            int X = 0, Y = 0;
                            if (e.Position != null)
                            {
                                X = Convert.ToInt32(e.Position.X);
                                Y = Convert.ToInt32(e.Position.Y);
                            }
                            if (e.GaugeText != null)
                            {
                                // A text element gets a 1x1 placeholder bitmap; the text itself is
                                // sent later through UpdateText. The placeholder is offset from
                                // the position by a fifth and a third of the font height.
                                Bitmap img = new Bitmap(1, 1, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
                                WebImageItem wii = new WebImageItem(gaugeId, idx++, img);

                                wii.wui.UpdateBase(X + e.GaugeText.FontHeight / 5, Y + e.GaugeText.FontHeight / 3, 1, 1, true);
                                myImages.Add(wii);
                            }
                            if (e.Image != null)
                            {
                                // A route picture gets a blank layer the size of the element;
                                // UpdateImages redraws it from the flight plan on every update.
                                if (e.Image.Name.Equals("RoutePicture"))
                                {
                                    routeCalc = new RoutePicture();
                                    WebImageItem wii = new WebImageItem(gaugeId, idx++, new Bitmap(e.Image.Width,e.Image.Height));
                                    wii.wui.UpdateBase(X, Y, e.Image.Width, e.Image.Height, true);
                                    myImages.Add(wii);
                                }
                                Bitmap img = ImageManager.Instance.GetImage(IMAGE_REQUESTER.WEB_FIP, e.Image.Name);

                                if (img != null)
                                {
                                    if (e.Image.Name.ToLower().EndsWith(".bmp") == true)
                                        img.MakeTransparent(System.Drawing.Color.Black);
                                    // SizeScale is parsed with the en-US format. Example: "0.5" on
                                    // a 200x100 image gives a 100x50 copy, and that size is given
                                    // to the layer.
                                    if (e.SizeScale != null)
                                    {
                                        var scale = double.Parse(e.SizeScale, numberFormat);
                                        img = ResizeImage(img, Convert.ToInt32(((img.Width) * scale)), Convert.ToInt32(((img.Height) * scale)));
                                    }
                                    WebImageItem wii = new WebImageItem(gaugeId, idx++, img);
                                    wii.wui.UpdateBase(X, Y, img.Width, img.Height, true);
                                    myImages.Add(wii);
                                    // A rolling element gets a second layer with the same bitmap.
                                    // UpdateImages uses it to show the part of the strip that
                                    // wraps past the image edge.
                                    if (e.Roll != null)
                                    {
                                        WebImageItem wii2 = new WebImageItem(gaugeId, idx++, img);
                                        wii2.wui.UpdateBase(X, Y, img.Width, img.Height, true);
                                        myImages.Add(wii2);
                                    }
                                }
                            }
                        }

                }
            }
            catch
            {

            }


            return myImages;
        }
        /// <summary>
        /// Draws bmp into a new bitmap of the requested size with bicubic interpolation; the input
        /// bitmap is left as it is and the caller gets the new one.
        /// </summary>
        public Bitmap ResizeImage(Bitmap bmp, int width, int height)
        {

            Bitmap newimage = new Bitmap(width, height);
            using (Graphics g = Graphics.FromImage(newimage))
            {
                g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                g.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                g.DrawImage(bmp, 0, 0, width, height);
            }

            return newimage;
        }

        /// <summary>
        /// Applies one data snapshot to every layer. The update scripts run first, then each
        /// element is handled in definition order: its visibility, then its text layer, then its
        /// image layer with shift, rotation, mask and roll. stringList is only used for this call,
        /// while sus and variableList are kept for the value lookups and the mouse handlers.
        /// </summary>
        public void UpdateImages(WebFIPHandler.variableDataStruct sus, Dictionary<string, uint> variableList,Dictionary<string, uint> stringList)
        {
            this.sus = sus;
            this.variableList = variableList;
            userLoc.Latitude = sus.maSus.latitude;
            userLoc.Longitude = sus.maSus.longitude;
            userLoc.Heading = sus.maSus.heading;

            List<WebUpdateItem> items = new List<WebUpdateItem>() { };


            // Starts at 1 to skip the background layer at index 0, when the gauge has one. Every
            // branch below must take layers in the same order CreateImages created them.
            int idx = currentGauge != null && currentGauge.gaugeDef != null && currentGauge.gaugeDef.background != null ? 1 : 0;
                     
            // Any exception ends this update without passing it on; layers already updated keep
            // their new state.
            try
            {
            if (currentGauge != null && currentGauge.gaugeDef != null)
            {
                GaugeDefinition currentDef = currentGauge.gaugeDef;
                    if (currentDef.updates != null)
                    {
                        // Every update script runs before any element is evaluated.
                        foreach (Update u in currentDef.updates)
                        {
                            ScriptHandler.Instance.ExecuteRemoteScriptCode(u.Script);
                        }
                    }
          
                if (currentDef.elements != null)
                    foreach (Element el in currentDef.elements)
                    {
                        // Kept as doubles so fractional offsets add up before the final rounding
                        // in UpdateBase.
                        double X = 0, Y = 0;
                        bool visible = true;
                        if (el.Visible != null)
                        {
                            // Evaluated once per element; the same result is passed to every layer
                            // update for this element.
                            visible = GetVisibleValue(sus, el.Visible.Value, variableList);
                        }
                        if (el.Position != null)
                        {
                            X = el.Position.X;
                            Y = el.Position.Y;
                        }
                        if (el.GaugeText != null)
                        {
                            if (el.GaugeText.Value != null)
                            {
                                if (el.GaugeText.Value.RPN != null)
                                {
                                        // Takes the next layer in order, which CreateImages made
                                        // as this element's text placeholder.
                                        WebImageItem wii = myImages[idx++];
                                        string text = GetStringValue(sus, el.GaugeText.Value, variableList, stringList);
                                        // Defaults to black. A colour written with a "0x" prefix
                                        // becomes a "#" colour, for example "0xFF0000" gives
                                        // "#FF0000".
                                        string strcol = "#000000";
                                        if (el.GaugeText.FontColor != null && el.GaugeText.FontColor.Length>0)
                                        {
                                            strcol = el.GaugeText.FontColor.Replace("0x", "#");
                                        }



                                        wii.wui.UpdateText(text, el.GaugeText.FontFace, el.GaugeText.FontHeight, el.GaugeText.HorizontalAlign, strcol, el.GaugeText.Bold, visible);
                                    }
                            }
                        }
                        if (el.Image != null)
                        {
                            Bitmap movingImage = null;
                            bool ownsImage = false;
                            WebImageItem wii=null;
                                // A route picture is cut live from the current flight plan around
                                // the user location and current waypoint, then sent as base64.
                                // Without a plan, or when hidden, a blank bitmap of the element
                                // size is used and the layer is made invisible.
                                if (el.Image.Name.Equals("RoutePicture"))
                                {
                                    
                                        wii= myImages[idx++];

                                    if (MainWindow.Instance.currentPlan != null&visible==true)
                                    {
                                        movingImage = routeCalc.GetLiveCut(MainWindow.Instance.currentPlan, userLoc, sus.maSus.currWp, el.Image.Width, el.Image.Height);
                                        wii.wui.sizeX = el.Image.Width;
                                        wii.wui.sizeY = el.Image.Height;
                                        wii.wui.UpdateBase64(movingImage);
                                        // ownsImage marks bitmaps created here rather than taken
                                        // from ImageManager.
                                        ownsImage = true;
                                    }
                                    else
                                    {
                                        movingImage = new Bitmap(el.Image.Width, el.Image.Height);
                                        ownsImage = true;
                                            visible = false;
                                        }
                                    }
                                    else
                                {

                                    movingImage = ImageManager.Instance.GetImage(IMAGE_REQUESTER.WEB_FIP, el.Image.Name);
                                        wii = myImages[idx++];
                                }
                                // The image is only used for its size below. Images that are not
                                // found skip positioning, but their layer index was already taken,
                                // so the layer order stays aligned.
                                if (movingImage!=null&&wii!=null)
                                {
                                    int imgW = movingImage.Width, imgH = movingImage.Height;
                                    // Only the width and height are needed from here on, so a
                                    // bitmap made in this method is disposed right after reading
                                    // them; manager images are not disposed here.
                                    if (ownsImage)
                                        movingImage.Dispose();
                                    // Scaling the size the same way as CreateImages keeps the
                                    // centring below consistent with the resized layer.
                                    if (el.SizeScale != null)
                                    {
                                        var scale = double.Parse(el.SizeScale, numberFormat);
                                        imgW = Convert.ToInt32(((imgW) * scale));
                                        imgH = Convert.ToInt32(((imgH) * scale));
                                    }
                                    // Direction the unrotated artwork points in, in maths
                                    // orientation where north is (0, 1). It is the reference for
                                    // the rotation angle, and it defaults to east when nothing is
                                    // set.
                                    Vector pointsTo = new Vector(1, 0); // east


                                    if (el.Image.PointsTo != null)
                                    {
                                        if (el.Image.PointsTo.ToLower().Equals("east"))
                                            pointsTo = new Vector(1, 0); // east
                                        if (el.Image.PointsTo.ToLower().Equals("north"))
                                            pointsTo = new Vector(0, 1); // north
                                        if (el.Image.PointsTo.ToLower().Equals("south"))
                                            pointsTo = new Vector(0, -1); // south
                                        if (el.Image.PointsTo.ToLower().Equals("west"))
                                            pointsTo = new Vector(-1, 0); // west
                                    }
                                    else
                                    {
                                        if (el.Image.Width > el.Image.Height)
                                            pointsTo = new Vector(1, 0); // east
                                    }

                                    // A direction set on Axis overrides the element's PointsTo.
                                    if (el.Image.Axis != null)
                                    {
                                        if (el.Image.Axis.PointsTo != null)
                                        {
                                            if (el.Image.Axis.PointsTo.ToLower().Equals("east"))
                                                pointsTo = new Vector(1, 0); // east
                                            if (el.Image.Axis.PointsTo.ToLower().Equals("north"))
                                                pointsTo = new Vector(0, 1); // north
                                            if (el.Image.Axis.PointsTo.ToLower().Equals("south"))
                                                pointsTo = new Vector(0, -1); // south
                                            if (el.Image.Axis.PointsTo.ToLower().Equals("west"))
                                                pointsTo = new Vector(-1, 0); // west
                                        }
                                        // The axis offset moves unrotated images only; rotated
                                        // images are centred on Position further down instead.
                                        if (el.Rotate == null)
                                        {
                                            X -= el.Image.Axis.X;
                                            Y -= el.Image.Axis.Y;
                                        }
                                    }
                                    double radians = 0.0;
                                    if (el.Rotate != null)
                                    {
                                        // The value goes through Value.Validate and is then turned
                                        // into a direction vector, with the angle taken as
                                        // radians.
                                        var angle = GetDblValue(sus, el.Rotate.Value, variableList);
                                        angle = el.Rotate.Value.Validate(angle);


                                        Vector endVector = new Vector(Math.Cos(angle), Math.Sin(angle));

                                        var nonLin = el.Rotate.nonLinearity;
                                        if (nonLin == null)
                                            nonLin = el.Image.nonLinearity;
                                        // A non-linearity table, taken from Rotate or else from
                                        // Image, replaces the direction vector. Items are sorted
                                        // by Value, and the walk starts at the item whose Value is
                                        // 0, or at index 0 if there is none. Positive values walk
                                        // upward and negative values walk downward, interpolating
                                        // between neighbouring items. Items either give points
                                        // around Position or give explicit degrees.
                                        if (nonLin != null && nonLin.items != null && nonLin.items.Count > 0)
                                        {
                                            nonLin.SortItemsByValue();
                                            if (nonLin.items.Count > 1)
                                            {
                                                Vector startNonLinearity = new Vector(0, 0);
                                                int startNonLinIndex = 0;
                                                for (int j = 0; j < nonLin.items.Count; j++)
                                                {
                                                    if (nonLin.items[j].Value == 0)
                                                    {
                                                        if (nonLin.items[j].IsDegrees == false)
                                                            startNonLinearity = new Vector(nonLin.items[j].X, nonLin.items[j].Y);
                                                        startNonLinIndex = j;
                                                        break;
                                                    }
                                                }
                                                if (angle >= 0)
                                                {
                                                    for (int j = startNonLinIndex + 1; j < nonLin.items.Count; j++)
                                                    {
                                                        double oldVal = nonLin.items[j - 1].Value;
                                                        double newVal = nonLin.items[j].Value;
                                                        // The last segment also catches values above the
                                                        // highest item, so those values extrapolate along
                                                        // it.
                                                        if (angle >= oldVal && angle <= newVal || angle >= newVal && j == nonLin.items.Count - 1)
                                                        {
                                                            if (nonLin.items[j].IsDegrees == false)
                                                            {
                                                                // Example: Position (50,50), item Value 0 at
                                                                // (100,50) and Value 10 at (50,100). Then sub is
                                                                // (50,0), leftV is (0,50) and the angle between them
                                                                // is 90°. A value of 5 gives fraction 0.5, so sub is
                                                                // rotated by π/4 to about (35.4, 35.4), which points
                                                                // 45° from east.
                                                                Vector sub = new Vector((nonLin.items[j - 1].X - el.Position.X), (nonLin.items[j - 1].Y - el.Position.Y));
                                                                Vector leftV = new Vector((nonLin.items[j].X - el.Position.X), (nonLin.items[j].Y - el.Position.Y));
                                                                var angl = GeoCalc.DegreesToRadians(Vector.AngleBetween(sub, leftV));

                                                                var diff = newVal - oldVal;
                                                                var sca = (angle - oldVal) / diff;
                                                                endVector = RotateRadians(sub, sca * angl);
                                                                break;
                                                            }
                                                            else
                                                            {
                                                                // Degree items interpolate the angle directly. If
                                                                // angleTo is below angleFrom, 360 is added so the
                                                                // sweep goes forward: from 350 to 10 becomes 350 to
                                                                // 370, and halfway is 360. The vector length of 5
                                                                // does not affect the angle measured later.
                                                                if (nonLin.items[j].IsDegrees == true) //angle between inserted
                                                                {
                                                                    double diffAng = nonLin.items[j].Value - nonLin.items[j - 1].Value;
                                                                    double angleFrom = nonLin.items[j - 1].degrees;
                                                                    double angleTo = nonLin.items[j].degrees;
                                                                    if (angleTo < angleFrom)
                                                                        angleTo += 360;
                                                                    var diffDegAngle = angleTo - angleFrom;
                                                                    var scale3 = (angle - oldVal) / diffAng;
                                                                    double angleBetween = GeoCalc.DegreesToRadians((nonLin.items[j - 1].degrees + scale3 * diffDegAngle));
                                                                    endVector = new Vector(Math.Cos(angleBetween) * 5, Math.Sin(angleBetween) * 5);
                                                                    break;
                                                                }
                                                            }

                                                        }
                                                    }

                                                }
                                                else
                                                {
                                                    // Negative values walk downward from the zero item;
                                                    // j == 1 catches values below the lowest item.
                                                    for (int j = startNonLinIndex; j > 0; j--)
                                                    {
                                                        double oldVal = nonLin.items[j - 1].Value;
                                                        double newVal = nonLin.items[j].Value;
                                                        if (angle >= oldVal && angle <= newVal || angle <= oldVal && j == 1)
                                                        {
                                                            if (nonLin.items[j].IsDegrees == false)
                                                            {
                                                                // This branch rotates the upper point's vector leftV
                                                                // toward sub by the fraction that the value lies
                                                                // below newVal. Example: newVal 0, oldVal -10 and
                                                                // value -5 give |(-5) - 0| / 10 = 0.5 of the angle.
                                                                Vector sub = new Vector((nonLin.items[j - 1].X - el.Position.X), (nonLin.items[j - 1].Y - el.Position.Y));
                                                                Vector leftV = new Vector((nonLin.items[j].X - el.Position.X), (nonLin.items[j].Y - el.Position.Y));
                                                                var angl = GeoCalc.DegreesToRadians(Vector.AngleBetween(leftV, sub));

                                                                var diff = newVal - oldVal;
                                                                var sca = (Math.Abs(angle - newVal) / diff);
                                                                endVector = RotateRadians(leftV, sca * angl);
                                                                break;
                                                            }
                                                            else
                                                            {
                                                                if (nonLin.items[j].IsDegrees == true) //angle between inserted
                                                                {
                                                                    double diffAng = nonLin.items[j].Value - nonLin.items[j - 1].Value;
                                                                    double angleFrom = nonLin.items[j - 1].degrees;
                                                                    double angleTo = nonLin.items[j].degrees;
                                                                    if (angleTo < angleFrom)
                                                                        angleTo += 360;
                                                                    var diffDegAngle = angleTo - angleFrom;


                                                                    // The fraction here is measured from the lower item,
                                                                    // the same way as in the upward walk.
                                                                    var scale2 = (angle - oldVal) / diffAng;
                                                                    double angleBetween = GeoCalc.DegreesToRadians((nonLin.items[j - 1].degrees + scale2 * diffDegAngle));
                                                                    endVector = new Vector(Math.Cos(angleBetween) * 5, Math.Sin(angleBetween) * 5);
                                                                    break;
                                                                }
                                                            }

                                                        }
                                                    }

                                                }
                                            }
                                        }
                                        // Vector.AngleBetween gives the signed angle in degrees
                                        // from the artwork direction to the target direction; the
                                        // layer rotates about Position. The radians variable keeps
                                        // this value in degrees, and the ShiftB step converts it.
                                        angle = Vector.AngleBetween(pointsTo, endVector);
                                        radians = angle;
                                        wii.wui.UpdateRotation(GeoCalc.DegreesToRadians(angle), Convert.ToInt32(el.Position.X), Convert.ToInt32(el.Position.Y), visible);
                                        // Moves the top-left corner back by half the image size so
                                        // the image centre sits on Position. Integer division
                                        // means a width of 51 moves it by 25.
                                        X -= (float)(imgW / 2);
                                        Y -= (float)(imgH / 2);
                                    }
                                    // Masked elements move a mask window over the image instead of
                                    // moving the image.
                                    if (el.MaskImage != null)
                                    {
                                        int AxisX = 0;
                                        int AxisY = 0;
                                        if (el.Shift != null)
                                        {
                                            var shift = GetDblValue(sus, el.Shift.Value, variableList);
                                            shift = el.Shift.Value.Validate(shift);

                                            var nonLin = el.Shift.nonLinearity;
                                            if (nonLin == null)
                                                nonLin = el.Image.nonLinearity;
                                            // Linear interpolation through the table: the first
                                            // pair of neighbouring items that brackets the value
                                            // gives the fraction of the way from item j-1 to item
                                            // j. Example: items 0→(0,0) and 100→(0,-200) with
                                            // value 25 give 0.25, so AxisY is -50. A value outside
                                            // every pair leaves the offsets at 0.
                                            if (nonLin != null && nonLin.items != null && nonLin.items.Count > 0)
                                            {
                                                for (int j = 1; j < nonLin.items.Count; j++)
                                                {
                                                    double oldVal = nonLin.items[j - 1].Value;
                                                    double newVal = nonLin.items[j].Value;
                                               
                                                    if (shift >= oldVal && shift <= newVal || shift >= newVal && shift <= oldVal)
                                                    {
                                                        var diff = nonLin.items[j].Value - nonLin.items[j - 1].Value;
                                                        var diff2 = nonLin.items[j].X - nonLin.items[j - 1].X;
                                                        var diff3 = nonLin.items[j].Y - nonLin.items[j - 1].Y;
                                                        var scale = Math.Abs((shift - oldVal) / diff); // yc' = yc + (xc' - xc) × (yd - yc) / (xd - xc), xc = oldValue, xc' == value, yc=Y3, yd=Y4, xd=X4
                                                        AxisX = Convert.ToInt32(nonLin.items[j - 1].X + scale * diff2);
                                                        AxisY = Convert.ToInt32(nonLin.items[j - 1].Y + scale * diff3);
                                                        break;
                                                    }
                                                }
                                            }
                                            // For Shift and Roll, the mask axis X is added to
                                            // AxisX and the axis Y is subtracted from AxisY.
                                            if (el.MaskImage.Axis != null)
                                            {
                                                AxisX += Convert.ToInt32(el.MaskImage.Axis.X);
                                                AxisY -= Convert.ToInt32(el.MaskImage.Axis.Y);
                                            }
                                            wii.wui.UpdateMask(AxisX, AxisY, el.MaskImage.Width, el.MaskImage.Height, visible);
                                        }
                                        else if (el.Roll != null)
                                        {
                                            // Rolling strips use the extra layer that CreateImages
                                            // added right after the image layer.
                                            WebImageItem wii2 = myImages[idx++];
                                            var roll = GetDblValue(sus, el.Roll.Value, variableList);
                                            roll = el.Roll.Value.Validate(roll);

                                            var nonLin = el.Roll.nonLinearity;
                                            if (nonLin == null)
                                                nonLin = el.Image.nonLinearity;
                                            if (nonLin != null && nonLin.items != null && nonLin.items.Count > 0)
                                            {
                                                for (int j = 1; j < nonLin.items.Count; j++)
                                                {
                                                    double oldVal = nonLin.items[j - 1].Value;
                                                    double newVal = nonLin.items[j].Value;
                                                    if (roll >= oldVal && roll <= newVal || roll >= newVal && roll <= oldVal)
                                                    {
                                                        var diff = nonLin.items[j].Value - nonLin.items[j - 1].Value;
                                                        var diff2 = nonLin.items[j].X - nonLin.items[j - 1].X;
                                                        var diff3 = nonLin.items[j].Y - nonLin.items[j - 1].Y;
                                                        var scale = Math.Abs((roll - oldVal) / diff); // yc' = yc + (xc' - xc) × (yd - yc) / (xd - xc), xc = oldValue, xc' == value, yc=Y3, yd=Y4, xd=X4
                                                        AxisX = Convert.ToInt32(nonLin.items[j - 1].X + scale * diff2);
                                                        AxisY = Convert.ToInt32(nonLin.items[j - 1].Y + scale * diff3);
                                                        break;
                                                    }
                                                }
                                            }
                                            if (el.MaskImage.Axis != null)
                                            {
                                                AxisX += Convert.ToInt32(el.MaskImage.Axis.X);
                                                AxisY -= Convert.ToInt32(el.MaskImage.Axis.Y);
                                            }

                                            // The window runs past the right edge of the image, so
                                            // it is split in two. Example: image width 400, mask
                                            // width 100 and AxisX 350 give the first layer the
                                            // columns 350 to 400. The second layer gets columns 0
                                            // to 50 and is placed 50 pixels to the right.
                                            if (AxisX > 0 && AxisX + el.MaskImage.Width > el.Image.Width)
                                            {

                                                wii.wui.UpdateMask(AxisX, AxisY, el.Image.Width-AxisX, el.MaskImage.Height, visible);
                                                wii2.wui.UpdateMask(0, AxisY, el.MaskImage.Width - (el.Image.Width -AxisX), el.MaskImage.Height, visible);
                                                wii.wui.UpdateBase(Convert.ToInt32(X), Convert.ToInt32(Y), wii.wui.sizeX, wii.wui.sizeY, visible);
                                                wii2.wui.UpdateBase(Convert.ToInt32(X) + el.Image.Width - AxisX, Convert.ToInt32(Y), wii.wui.sizeX, wii.wui.sizeY, visible);

                                            }
                                            else if (AxisX < 0)
                                            {
                                                wii.wui.UpdateMask(AxisX+el.Image.Width, AxisY, -1 * AxisX, el.MaskImage.Height, visible);
                                                wii2.wui.UpdateMask(0, AxisY, AxisX+el.MaskImage.Width, el.MaskImage.Height, visible);
                                                wii.wui.UpdateBase(Convert.ToInt32(X), Convert.ToInt32(Y), wii.wui.sizeX, wii.wui.sizeY, visible);
                                                wii2.wui.UpdateBase(Convert.ToInt32(X) + -1*AxisX, Convert.ToInt32(Y), wii.wui.sizeX, wii.wui.sizeY, visible);
                                            }
                                            else
                                            {
                                                // The window fits inside the image, so the second
                                                // layer is hidden with an empty mask.
                                                wii.wui.UpdateMask(AxisX, AxisY, el.MaskImage.Width, el.MaskImage.Height, visible);
                                                wii.wui.UpdateBase(Convert.ToInt32(X), Convert.ToInt32(Y), wii.wui.sizeX, wii.wui.sizeY, visible);
                                                wii2.wui.UpdateMask(0, 0, 0, 0, false);
                                            }
                                            
                                            // Both layers are already placed above, so this skips
                                            // the final UpdateBase of this element.
                                            continue;
                                        }
                                        else
                                        {
                                            // With no Shift or Roll, the mask axis moves the
                                            // element itself; its Y is added here, unlike the
                                            // subtraction used above.
                                            if (el.MaskImage.Axis != null)
                                            {
                                                AxisX += Convert.ToInt32(el.MaskImage.Axis.X);
                                                AxisY += Convert.ToInt32(el.MaskImage.Axis.Y);
                                            }
                                            X += AxisX;
                                            Y += AxisY;
                                        }

                                    }
                                    else
                                    {
                                        int AxisX = 0;
                                        int AxisY = 0;

                                        // Unmasked shift. The value is multiplied by each non-zero
                                        // Scale component, then mapped through the table, or used
                                        // directly for both axes when there is no table. An axis
                                        // whose Scale is 0 is then zeroed. Example: Scale X 2, Y 0
                                        // and shift 10 give 20, so AxisX is 20 and AxisY is 0.
                                        if (el.Shift != null)
                                        {

                                            var shift = GetDblValue(sus, el.Shift.Value, variableList);
                                            shift = el.Shift.Value.Validate(shift);
                                            if (el.Shift.Scale != null)
                                            {
                                                if (el.Shift.Scale.X != 0f)
                                                    shift *= el.Shift.Scale.X;
                                                if (el.Shift.Scale.Y != 0f)
                                                    shift *= el.Shift.Scale.Y;
                                            }
                                            var nonLin = el.Shift.nonLinearity;
                                            if (nonLin == null)
                                                nonLin = el.Image.nonLinearity;
                                            if (nonLin != null && nonLin.items != null && nonLin.items.Count > 0)
                                            {
                                                for (int j = 1; j < nonLin.items.Count; j++)
                                                {
                                                    double oldVal = nonLin.items[j - 1].Value;
                                                    double newVal = nonLin.items[j].Value;
                                                    if (shift >= oldVal && shift <= newVal || shift >= newVal && shift <= oldVal)
                                                    {
                                                        var diff = nonLin.items[j].Value - nonLin.items[j - 1].Value;
                                                        var diff2 = nonLin.items[j].X - nonLin.items[j - 1].X;
                                                        var diff3 = nonLin.items[j].Y - nonLin.items[j - 1].Y;
                                                        var scale = Math.Abs((shift - oldVal) / diff); // yc' = yc + (xc' - xc) × (yd - yc) / (xd - xc), xc = oldValue, xc' == value, yc=Y3, yd=Y4, xd=X4
                                                        AxisX = Convert.ToInt32(nonLin.items[j - 1].X + scale * diff2);
                                                        AxisY = Convert.ToInt32(nonLin.items[j - 1].Y + scale * diff3);
                                                        break;
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                AxisX = Convert.ToInt32(shift);
                                                AxisY = Convert.ToInt32(shift);
                                            }
                                            if (el.Shift.Scale != null)
                                            {
                                                if (el.Shift.Scale.X == 0)
                                                    AxisX = 0;
                                                if (el.Shift.Scale.Y == 0)
                                                    AxisY = 0;
                                            }

                                            // Rotated images move the opposite way from unrotated
                                            // ones.
                                            if (el.Rotate == null)
                                            {
                                                X += AxisX;
                                                Y += AxisY;
                                            }
                                            else
                                            {
                                                X -= AxisX;
                                                Y -= AxisY;
                                            }

                                        }
                                        // Computed the same way as Shift. For rotated images,
                                        // though, the offset is applied along the rotated
                                        // direction instead of the screen axes.
                                        if (el.ShiftB != null)
                                        {
                                            var shift = GetDblValue(sus, el.ShiftB.Value, variableList);
                                            shift = el.ShiftB.Value.Validate(shift);
                                            if (el.ShiftB.Scale != null)
                                            {
                                                if (el.ShiftB.Scale.X != 0f)
                                                    shift *= el.ShiftB.Scale.X;
                                                if (el.ShiftB.Scale.Y != 0f)
                                                    shift *= el.ShiftB.Scale.Y;
                                            }
                                            var nonLin = el.ShiftB.nonLinearity;
                                            if (nonLin == null)
                                                nonLin = el.Image.nonLinearity;
                                            if (nonLin != null && nonLin.items != null && nonLin.items.Count > 0)
                                            {
                                                for (int j = 1; j < nonLin.items.Count; j++)
                                                {
                                                    double oldVal = nonLin.items[j - 1].Value;
                                                    double newVal = nonLin.items[j].Value;
                                                    if (shift >= oldVal && shift <= newVal || shift >= newVal && shift <= oldVal)
                                                    {
                                                        var diff = nonLin.items[j].Value - nonLin.items[j - 1].Value;
                                                        var diff2 = nonLin.items[j].X - nonLin.items[j - 1].X;
                                                        var diff3 = nonLin.items[j].Y - nonLin.items[j - 1].Y;
                                                        var scale = Math.Abs((shift - oldVal) / diff); // yc' = yc + (xc' - xc) × (yd - yc) / (xd - xc), xc = oldValue, xc' == value, yc=Y3, yd=Y4, xd=X4
                                                        AxisX = Convert.ToInt32(nonLin.items[j - 1].X + scale * diff2);
                                                        AxisY = Convert.ToInt32(nonLin.items[j - 1].Y + scale * diff3);
                                                        break;
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                AxisX = Convert.ToInt32(shift);
                                                AxisY = Convert.ToInt32(shift);
                                            }
                                            if (el.ShiftB.Scale != null)
                                            {
                                                if (el.ShiftB.Scale.X == 0)
                                                    AxisX = 0;
                                                if (el.ShiftB.Scale.Y == 0)
                                                    AxisY = 0;
                                            }

                                            if (el.Rotate == null)
                                            {
                                                X += AxisX;
                                                Y += AxisY;
                                            }
                                            else
                                            {
                                                // radians held degrees until here. A pure X offset
                                                // turns the reference by -90°, and the offset is
                                                // used as one distance along that direction.
                                                // Example: rotation 0 and AxisY 10 give xMove 0 and
                                                // yMove 10, so the image moves 10 pixels up. With
                                                // rotation 90° it moves 10 to the right.
                                                radians = GeoCalc.DegreesToRadians(radians);
                                                float AxisYY = AxisX != 0 ? AxisX : AxisY;
                                                if (AxisX != 0 && AxisY == 0)
                                                    radians -= Math.PI / 2;
                                                float xMove = Convert.ToSingle(Math.Sin(radians) * AxisYY);
                                                float yMove = Convert.ToSingle(Math.Cos(radians) * AxisYY);

                                                X += xMove;
                                                Y -= yMove;

                                            }
                                        }
                                    }
                                    // Final placement for this element; the layer keeps its
                                    // current size.
                                    wii.wui.UpdateBase(Convert.ToInt32(X), Convert.ToInt32(Y), wii.wui.sizeX, wii.wui.sizeY, visible);
                                }
                            
                        }
                    }

            }
            }
            catch { }
        }
        /// <summary>
        /// First checks the defined areas in order, using bounds that include their edges. A hit
        /// returns that area's click event, with its value worked out from the current snapshot.
        /// </summary>
        public MouseEvent GetMouseClickEvent(int posX, int posY)
        {
            try
            {
                foreach (Area ar in mouseAreas)
                {
                    if (ar.Click!=null && posX >= ar.Position.X && posX <= (ar.Position.X+ar.Size.X) && posY >= ar.Position.Y && posY <= (ar.Position.Y + ar.Size.Y))
                    {
                        var mouseevent = new MouseEvent(ar.Click.Event);
                        if (ar.Click.Value != null)
                        {
                            mouseevent.ValueToSet = GetDblValue(sus, ar.Click.Value, variableList);
                        }
                            return mouseevent;
                    }


                }
            }
            catch { }
            // Falls back to quarters of the gauge. In the lower half, columns are counted from the
            // right edge: the rightmost quarter gives event 1, then event 0, then event 3, and the
            // leftmost gives event 2, each only if that many events exist. Example: width 320 and
            // posX 300 give inversedX 20, under 80, so event 1. The upper half gives the first
            // button's event.
            if (posY > height / 2)
            {
                int inversedX = width - posX;
                if (inversedX < width / 4 && mouseEvents.Count > 1)
                {
                    return mouseEvents[1]; //fourthMouseEvent
                }

                else if (inversedX < width / 2 && mouseEvents.Count > 0)
                {
                    return mouseEvents[0];  //First Mouse Event
                }

                else if (inversedX < (width / 4) * 3 && mouseEvents.Count > 3)
                {
                    return mouseEvents[3];//thirdMouseEvent
                }

                else
                {
                    if (mouseEvents.Count > 2)
                        return mouseEvents[2];//secondMouseEvent
                }
            }
            else
            {
                if (currentGauge.buttons != null&&currentGauge.buttons.Count>0)
                {
                    return new MouseEvent(currentGauge.buttons[0].Event);
                }
            }
            return null;
        }
        /// <summary>
        /// Defined wheel areas are checked first. A positive delta gives the up event and any other
        /// delta gives the down event, and a set value is rounded to an integer.
        /// </summary>
        public MouseEvent GetMouseWheelEvent(int pX, int pY, int delta)
        {
            if (mouseAreas.Count > 0)
            {
                try
                {
                    foreach (Area ar in mouseAreas)
                    {
                        if (ar.Wheel != null && pX >= ar.Position.X && pX <= (ar.Position.X + ar.Size.X) && pY >= ar.Position.Y && pY <= (ar.Position.Y + ar.Size.Y))
                        {
                            if (delta > 0)
                            {
                                MouseEvent me = new MouseEvent(ar.Wheel.UpEvent);
                                if (ar.Wheel.ValueUp != null)
                                {
                                    me.ValueToSet = Convert.ToInt32( GetDblValue(sus, ar.Wheel.ValueUp, variableList));
                                }
                                return me;
                            }
                            else
                            {
                                MouseEvent me = new MouseEvent(ar.Wheel.DownEvent);
                                if (ar.Wheel.ValueDown != null)
                                {
                                    me.ValueToSet = Convert.ToInt32(GetDblValue(sus, ar.Wheel.ValueDown, variableList));
                                }
                                return me;
                            }
                        }


                    }
                }
                catch { }
            }
            // Without a matching area, X is moved one quarter toward the neighbouring column
            // depending on the wheel direction, so the two directions of one column choose
            // different events. Example: width 320, X 40 and a negative delta give X 120,
            // inversedX 200 and event 3 when four exist; a positive delta keeps X 40, inversedX
            // 280 and event 2. X exactly on a quarter boundary is not moved.
            int X = pX;
            int Y = pY;
            int oneFourthW = width/4;
            int oneFourthH = height/4;

            if (X < oneFourthW && delta < 0)
            {
                X += oneFourthW;
            }

            if (X > oneFourthW && X < (oneFourthW*2) && delta > 0)
            {
                X -= oneFourthW;
            }

            if (X > (oneFourthW * 2) && X < (oneFourthW * 3) && delta < 0)
            {
                X += oneFourthW;
            }

            if (X > (oneFourthW * 3) && X < (oneFourthW * 4) && delta > 0)
            {
                X -= oneFourthW;
            }

            // The vertical threshold is half of a quarter, so an eighth of the height: with height
            // 240 any Y above 30 counts.
            if (Y > oneFourthH / 2)
            {
                int inversedX = width - X;
                if (inversedX < oneFourthW && mouseEvents.Count > 1)
                {
                    return mouseEvents[1]; //fourthMouseEvent
                }

                else if (inversedX < (oneFourthW * 2) && mouseEvents.Count > 0)
                {
                    return mouseEvents[0];  //First Mouse Event
                }

                else if (inversedX < (oneFourthW * 3) && mouseEvents.Count > 3)
                {
                    return mouseEvents[3];//thirdMouseEvent
                }

                else
                {
                    if (mouseEvents.Count > 2)
                        return mouseEvents[2];//secondMouseEvent
                }
            }
            return null;
        }


        /// <summary>
        /// Rebuilds both mouse lists from the second level of nested areas in the definition. It
        /// collects click events with non-blank names, and areas that have both a position and a
        /// size; an area whose checks throw is skipped.
        /// </summary>
        private void LoadMouseEvents()
        {
            mouseEvents.Clear();
            mouseAreas.Clear();
            List<Mouse> mouses = currentGauge.gaugeDef.mouses;
            foreach (Mouse m in mouses)
            {
                if (m.areas != null)
                {
                    foreach (Area a in m.areas)
                    {
                        if (a.areas != null)
                        {
                            foreach (Area a2 in a.areas)
                            {
                                try
                                {
                                    if (a2.Click != null && a2.Click.Event != null && a2.Click.Event.Trim().Length > 0)
                                    {
                                        mouseEvents.Add(new MouseEvent(a2.Click.Event));
                                    }
                                    if (a2.Position != null && a2.Size != null)
                                    {
                                        mouseAreas.Add(a2);
                                    }
                                }
                                catch { }
                            }
                        }
                    }
                }
            }
            // Once any positioned area exists, the quarter-based event list is emptied, so only
            // area hits and the top button remain for clicks.
            if (mouseAreas.Count > 0)
                mouseEvents.Clear();
        }
    }
}
