/*
 * Shows a flight-instrument gauge in a WPF window and turns clicks, wheel turns and touches on it
 * into MouseEvent notifications. The owner picks a gauge with SetCurrentGauge and then calls
 * UpdateWPF again and again with a snapshot of simulator values. At most once per gauge timeout,
 * UpdateWPF runs the update scripts and creates or moves the background, labels and images,
 * finding each element's control by a guid stored on the element. Displayed values come from RPN
 * expressions: their variables are filled in from the snapshot or from MainWindow.LocalVariables,
 * and RPNParser evaluates the result. Element positions are in a reference space of refWidth by
 * refHeight, scaled to the canvas by widthFactor and heightFactor, and the input handlers divide
 * those factors back out to hit-test mouse areas.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using RectangleF = System.Drawing.RectangleF;

using TormeLia.SaitekPanels.XmlConfiguration;

using System.Globalization;

using TormeLia.Scripting;


namespace TormeLia.VirtualGauges
{
  public partial class DesktopFIP : Window
  {
    /// <summary>
    /// Signature for subscribers to gauge input; each call carries one MouseEvent, and ValueToSet
    /// is filled in when the matching area defines a value expression.
    /// </summary>
    public delegate void MouseAction(MouseEvent _args);

    /// <summary>
    /// Raised by the area hit tests, the wheel handler, the side buttons and the upper-half click
    /// in Window_MouseUp; that last path invokes it without checking for subscribers.
    /// </summary>
    public event MouseAction OnMouseAction;

    /// <summary>
    /// Saved window placement: the Closing handler and PositionChanged copy Left, Top, Width and
    /// Height into it, and PositionChanged also reads it, so it must be set before that property is
    /// used.
    /// </summary>
    public DesktopFipDef myDefinition = null;
    
    public DesktopFIPControl myControl = null;

    /// <summary>
    /// Set from Clone() of the gauge passed to the constructor or to SetCurrentGauge; UpdateWPF
    /// writes element guids onto the elements of this object's gaugeDef.
    /// </summary>
    private FlightSimGauge currentGauge = null;

    /// <summary>
    /// Image controls already placed on the canvas, keyed by element guid; an element with a null
    /// guid has no control yet and gets one on the next redraw.
    /// </summary>
    private Dictionary<string, System.Windows.Controls.Image> imgs = new Dictionary<string, System.Windows.Controls.Image>();
    /// <summary>
    /// Label controls for GaugeText elements, keyed by element guid in the same way as imgs; both
    /// maps are emptied when the canvas is cleared.
    /// </summary>
    private Dictionary<string, System.Windows.Controls.Label> labels = new Dictionary<string, System.Windows.Controls.Label>();
    /// <summary>
    /// Click events collected by LoadMouseEvents for the four side buttons; the list is emptied
    /// whenever the gauge defines any positioned mouse area, and its count decides which buttons
    /// are shown.
    /// </summary>
    private List<MouseEvent> mouseEvents = new List<MouseEvent>();
    /// <summary>
    /// Mouse areas that have both a Position and a Size; the click, wheel and touch handlers test
    /// them in list order, in reference coordinates, and stop at the first hit.
    /// </summary>
    private List<Area> mouseAreas = new List<Area>();

    /// <summary>
    /// Width of the reference space that element positions and mouse areas use; SetRefSize sets it
    /// to 320 or 240, and building the background replaces it with the background bitmap's width.
    /// </summary>
    public double refWidth = 320;
    /// <summary>
    /// Height of the reference space; 240 from SetRefSize, or the background bitmap's height once
    /// the background has been built.
    /// </summary>
    public double refHeight = 240;
    /// <summary>
    /// Background bitmap height divided by 240, set when the background control is first built.
    /// </summary>
    private double scaleFactor = 1.0;

    /// <summary>
    /// Canvas pixels per reference unit, vertically and horizontally, recomputed at the start of
    /// each UpdateWPF; for example a 640-pixel-wide canvas with refWidth 320 gives widthFactor 2.
    /// Both stay 1 until the first update.
    /// </summary>
    private double heightFactor = 1.0;
    private double widthFactor = 1.0;

    /// <summary>
    /// Evaluates every expression that still has more than one token after its variables are filled
    /// in.
    /// </summary>
    private RPNParser rPars = null;

    /// <summary>
    /// Time of the last full redraw; UpdateWPF redraws only after currentGauge.Timeout milliseconds
    /// have passed since this value.
    /// </summary>
    private DateTime lastPageRefresh;
    /// <summary>
    /// Degrees-to-radians multiplier.
    /// </summary>
    private const double DegToRad = Math.PI / 180;

    /// <summary>
    /// Background control; null means the next redraw fetches the background bitmap and builds the
    /// control, which SetCurrentGauge forces by resetting it.
    /// </summary>
    private System.Windows.Controls.Image canvasBackground = null;

    /// <summary>
    /// Aircraft latitude, longitude and heading copied from each snapshot and passed to the route
    /// picture.
    /// </summary>
    private GeoLocation userLoc = new GeoLocation(0, 0);
    /// <summary>
    /// en-US culture whose number format parses SizeScale and formats numbers in gauge text, so a
    /// period is always the decimal separator.
    /// </summary>
    public System.Globalization.CultureInfo culture;
    public System.Globalization.NumberFormatInfo numberFormat;

    /// <summary>
    /// Set by every window move; Window_MouseDown resets it before starting a drag, and
    /// Window_MouseUp fires the upper-half button event only while it is still false.
    /// </summary>
    private bool wasDragged = false;

    /// <summary>
    /// Until this is true, the Closing handler cancels every attempt to close the window.
    /// </summary>
    public bool shutdown = false;

    /// <summary>
    /// Latest snapshot passed to UpdateWPF; GetValueFromSus, GetStringFromSus and the mouse
    /// handlers read it between updates.
    /// </summary>
    private DesktopFIPHandler.variableDataStruct sus;
    /// <summary>
    /// Maps a variable's text, such as an "(A:" expression, to its id in the snapshot; stored by
    /// UpdateWPF for the mouse handlers.
    /// </summary>
    private Dictionary<string, uint> variableList;
    /// <summary>
    /// Route drawer, created the first time a RoutePicture element is rendered and kept for later
    /// redraws.
    /// </summary>
    private RoutePicture routeCalc = null;
    /// <summary>
    /// Canvas control for the route picture; reset by SetCurrentGauge so it is rebuilt for the new
    /// gauge.
    /// </summary>
    private System.Windows.Controls.Image routeImage = null;
    private string routeImageGuid = null;
    /// <summary>
    /// Window-relative point of the last mouse press or touch; Window_MouseUp compares its Y with
    /// half the window height.
    /// </summary>
    private System.Windows.Point mousehit;

    public DesktopFIP(DesktopFipDef def, FlightSimGauge currentGauge)
    {
      // InitializeComponent has to run first because LoadMouseEvents shows and hides the side
      // buttons it creates.
      InitializeComponent();
      Closing += DesktopFIP_Closing;

      // SetRefSize and LoadMouseEvents both read currentGauge, so the clone must be stored before
      // they are called.
      this.currentGauge = currentGauge.Clone();

      SetRefSize();

      LoadMouseEvents();

      myDefinition = def;

      rPars = new RPNParser();
      // Starting the timer now means the first redraw waits until one timeout has passed.
      lastPageRefresh = DateTime.Now;

      // Number formatting is fixed to en-US rather than the user's culture, so gauge text always
      // uses periods and looks the same on every machine.
      culture = new System.Globalization.CultureInfo("en-US");
      numberFormat = culture.NumberFormat;
    }

    private void DesktopFIP_Closing(object sender, System.ComponentModel.CancelEventArgs e)
    {
      // A user close is refused until the owner sets shutdown, so the window stays open.
      if (!shutdown)
      {
        e.Cancel = true;
      }
      else if (myDefinition != null)
      {
        // On a real shutdown the final placement is stored so the definition keeps it.
        myDefinition.xPos = Left;
        myDefinition.yPos = Top;
        myDefinition.xSize = this.Width;
        myDefinition.ySize = this.Height;
      }
    }

    /// <summary>
    /// The getter has a side effect: when any of the four values differs from the definition it
    /// copies the current ones in before returning true, so a second read right after returns
    /// false. The values are compared exactly as doubles.
    /// </summary>
    public bool PositionChanged
    {
      get
      {
        if (Left != myDefinition.xPos ||
          Top != myDefinition.yPos ||
          this.Width != myDefinition.xSize ||
          this.Height != myDefinition.ySize)
        {
          myDefinition.xPos = Left;
          myDefinition.yPos = Top;
          myDefinition.xSize = this.Width;
          myDefinition.ySize = this.Height;

          return true;
        }
        else
        {
          return false;
        }
      }
    }

    public void SetCurrentGauge(FlightSimGauge newGauge)
    {
      // Clearing the canvas and both maps, and nulling the cached background and route controls,
      // makes the next UpdateWPF rebuild every control for the new gauge.
      wpfcanvas.Children.Clear();
      canvasBackground = null;
      routeImage = null;
      labels.Clear();
      imgs.Clear();

      GaugeDefinition def = currentGauge.gaugeDef;
      
      // Guids on the outgoing gauge's elements are reset because the maps they pointed into were
      // just emptied; if those element objects are drawn again they are treated as new and get
      // fresh controls.
      if(def.elements != null)
      {
        foreach (var elem in def.elements)
        {
          elem.guid = null;
        }
      }
      currentGauge = newGauge.Clone();
      
      // A background size is taken here, but SetRefSize below sets refWidth and refHeight again
      // from the button list; the background's own size is applied once more when UpdateWPF first
      // builds the background control.
      if(currentGauge.gaugeDef.background != null)
      {
        refWidth = currentGauge.gaugeDef.background.Width;
        refHeight = currentGauge.gaugeDef.background.Height;
      }

      SetRefSize();

      // Mouse areas and side buttons have to be rebuilt from the new gauge's definition.
      LoadMouseEvents();
    }


    /// <summary>
    /// convert bitmap to imagesource type in order to use in image control imageand other operations
    /// </summary>
    /// <returns>converted imagesource bitmap</returns>
    private BitmapImage BitmapToImageSource(System.Drawing.Bitmap bitmap)
    {
      // The bitmap is round-tripped through PNG in memory; OnLoad makes EndInit read the whole
      // stream at once, so the BitmapImage stays usable after the using block disposes the stream.
      using (MemoryStream memory = new MemoryStream())
      {
        // PNG keeps the alpha channel, so transparent pixels survive the conversion.
        bitmap.Save(memory, System.Drawing.Imaging.ImageFormat.Png);
        // Rewinds the stream so the decoder starts at the first byte that was just written.
        memory.Position = 0;
        BitmapImage bitmapImage = new BitmapImage();
        bitmapImage.BeginInit();
        bitmapImage.StreamSource = memory;
        bitmapImage.CacheOption = BitmapCacheOption.OnLoad;
        bitmapImage.EndInit();

        return bitmapImage;
      }
    }

    /// <summary>
    /// Standard 2D rotation of a vector by an angle in radians; for example (1,0) rotated by π/2
    /// gives (0,1). The nonlinearity code uses it to turn a calibration vector part of the way
    /// toward the next one.
    /// </summary>
    private Vector RotateRadians(Vector v, double radians)
    {
      var ca = Math.Cos(radians);
      var sa = Math.Sin(radians);
      return new Vector(ca * v.X - sa * v.Y, sa * v.X + ca * v.Y);
    }
    /// <summary>
    /// Masks source image with an image of the specefied masksize at offsetx, offsety
    /// </summary>
    public Bitmap MaskImage(Bitmap source, int offsetX, int offsety, TormeLia.SaitekPanels.XmlConfiguration.Image mask)
    {
      // The output is the smaller of the mask and the source in each dimension; for example a
      // 200×100 source with a 50×50 mask at offset (30,10) gives a 50×50 bitmap copied from source
      // pixels 30–79 by 10–59.
      int width = mask.Width < source.Width ? mask.Width : source.Width;
      int height = mask.Height < source.Height ? mask.Height : source.Height;

      //create a new image that has transparent pixels     
      Bitmap retImage = new Bitmap(width, height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);


      // Matching the source DPI keeps GDI+ from rescaling the cropped pixels when it draws them.
      retImage.SetResolution(source.HorizontalResolution, source.VerticalResolution);

      Rectangle cropImg = new Rectangle(offsetX, offsety, width, height);

      using (Graphics grout = Graphics.FromImage(retImage))
      {
        grout.DrawImage(source, 0, 0, cropImg, GraphicsUnit.Pixel);
        grout.Flush();
        return retImage;
      }
    }

    /// <summary>
    /// Shows only part of an image control without making a new bitmap. The clip rectangle is set
    /// in the control's own coordinates at the offset, and the translate moves that region back to
    /// the control's origin. Both size limits are compared with the control's current Width and
    /// Height.
    /// </summary>
    public void ClipImage(System.Windows.Controls.Image source, double offsetX, double offsetY, double maskWidth, double maskHeight)
    {
      double width = maskWidth < source.Width ? maskWidth : source.Width;
      double height = maskHeight < source.Height ? maskHeight : source.Height;

      Rect cropImg = new Rect(offsetX, offsetY, width, height);
      source.RenderTransform = new TranslateTransform(-cropImg.X, -cropImg.Y);
      source.Clip = new RectangleGeometry()
      {
        Rect = new Rect(offsetX, offsetY, width, height),
      };
    }
    /// <summary>
    /// Crops a maskWidth×maskHeight window starting at (offsetX, offsetY) and wraps it around
    /// horizontally only. For example, with source width 100, mask width 40 and offsetX 80, pixels
    /// 80–99 go to x=0 and pixels 0–19 go to x=20.
    /// </summary>
    public Bitmap RollImage(Bitmap source, int offsetX, int offsetY, int maskWidth, int maskHeight)
    {
      Bitmap retImage;
      Rectangle cropImg;
      Rectangle cropImg2;
      Rectangle cropImg3;

      //create a new image that has transparent pixels     
      Bitmap temp = new Bitmap(maskWidth, maskHeight, System.Drawing.Imaging.PixelFormat.Format32bppArgb);


      temp.SetResolution(source.HorizontalResolution, source.VerticalResolution);
      // A positive offset wraps only when the window runs past the right edge; otherwise it is a
      // plain crop.
      if (offsetX > 0)
      {
        if (offsetX + maskWidth > source.Width)
        {
          cropImg = new Rectangle(offsetX, offsetY, source.Width - offsetX, maskHeight);
          cropImg2 = new Rectangle(0, offsetY, maskWidth - (source.Width - offsetX), maskHeight);
          using (Graphics grout = Graphics.FromImage(temp))
          {
            grout.DrawImage(source, 0, 0, cropImg, GraphicsUnit.Pixel);
            grout.DrawImage(source, cropImg.Width, 0, cropImg2, GraphicsUnit.Pixel);
            grout.Flush();
            retImage = temp;
          }
        }
        else
        {
          cropImg = new Rectangle(offsetX, offsetY, maskWidth, maskHeight);
          using (Graphics grout = Graphics.FromImage(temp))
          {
            grout.DrawImage(source, 0, 0, cropImg, GraphicsUnit.Pixel);
            grout.Flush();
            retImage = temp;
          }
        }
      }
      else if (offsetX < 0)
      {
        // A negative offset takes its first -offsetX columns from the right end of the source; for
        // example offsetX -10 with width 100 and mask 40 draws columns 90–99 at x=0, then columns
        // 0–29 at x=10.
        cropImg = new Rectangle(0, offsetY, offsetX + maskWidth, maskHeight);
        cropImg3 = new Rectangle(offsetX + source.Width, offsetY, -1 * offsetX, maskHeight);
        using (Graphics grout = Graphics.FromImage(temp))
        {
          grout.DrawImage(source, 0, 0, cropImg3, GraphicsUnit.Pixel);
          grout.DrawImage(source, cropImg3.Width, 0, cropImg, GraphicsUnit.Pixel);
          grout.Flush();
          retImage = temp;
        }
      }
      else
      {
        cropImg = new Rectangle(offsetX, offsetY, maskWidth, maskHeight);
        using (Graphics grout = Graphics.FromImage(temp))
        {
          grout.DrawImage(source, 0, 0, cropImg, GraphicsUnit.Pixel);
          grout.Flush();
          retImage = temp;
        }
      }

      // The caller owns the new bitmap; the using blocks dispose only the Graphics objects.
      return retImage;
    }

    /// <summary>
    /// Turns a value expression into a number. It replaces each listed variable with its current
    /// value as invariant-culture text and then evaluates what is left. Simulator variables come
    /// from the snapshot by id; any other variable comes from MainWindow.LocalVariables, as its
    /// string value or its number. If a variable cannot be resolved, or a single token does not
    /// parse, the result is 0.
    /// </summary>
    private double GetDblValue(DesktopFIPHandler.variableDataStruct sus, TormeLia.SaitekPanels.XmlConfiguration.Value val, Dictionary<string, uint> variableList)
    {
      double ret = 0;

      string rpn = val.RPN;

      foreach (var s in val.variablesInRPN)
      {
        // Only "(A:", "(P:" and "(E:" variables live in the snapshot; they are skipped when
        // variableList has no id for them, which leaves their text in the expression.
        if (s.StartsWith("(A:") || s.StartsWith("(P:") || s.StartsWith("(E:"))
        {
          if (variableList.ContainsKey(s))
          {
            uint ind = variableList[s];
            double val1 = GetValueFromSus(ind);

            // Replace changes every occurrence, so a variable used twice is filled in at both
            // places.
            rpn = rpn.Replace(s, val1.ToString(System.Globalization.CultureInfo.InvariantCulture));
          }
        }
        else
        {
          LVarValue lvv;
          if (MainWindow.LocalVariables.TryGetValue(s, out lvv))
          {
            if (lvv.strVal != null)
            {
              rpn = rpn.Replace(s, lvv.strVal);
            }
            else
            {
              rpn = rpn.Replace(s, lvv.dVal.ToString(System.Globalization.CultureInfo.InvariantCulture));
            }
          }
        }
      }

      // Any variable text still present means a value was missing; returning 0 keeps that raw text
      // away from the parser.
      if (rpn.Contains("(L:") || rpn.Contains("(A:") || rpn.Contains("(E:") || rpn.Contains("(P:"))
        return 0;

      // A space after trimming means more than one token and therefore a real RPN expression; a
      // single token is read as a plain number, for example "12.5".
      if (rpn.Trim().Contains(" "))
      {
        ret = rPars.Parse(rpn);
      }
      else
      {
        try
        {
          ret = System.Double.Parse(rpn, System.Globalization.CultureInfo.InvariantCulture);
        }
        catch { }
      }

      return ret;
    }

    /// <summary>
    /// Draws the bitmap stretched to the requested size with bicubic filtering; the input bitmap is
    /// left as it is, and the caller owns the new one.
    /// </summary>
    public Bitmap ResizeImage(Bitmap bmp, int width, int height)
    {
      Bitmap scaled = new Bitmap(width, height);
      using (Graphics grfx = Graphics.FromImage(scaled))
      {
        grfx.InterpolationMode = InterpolationMode.HighQualityBicubic;
        grfx.CompositingQuality = CompositingQuality.HighQuality;
        grfx.SmoothingMode = SmoothingMode.AntiAlias;
        grfx.DrawImage(bmp, 0, 0, width, height);
      }
      return scaled;
    }
    /// <summary>
    /// Rotates a bitmap about its center, with the angle in degrees. The flags choose the canvas:
    /// upsizeOk enlarges it to the rotated bounding box; !clipOk without upsizing keeps the old
    /// size and shrinks the picture to fit; otherwise the corners are cut off. A zero angle returns
    /// a clone.
    /// </summary>
    public Bitmap RotateImage(Bitmap inputImage, double angleDegrees, bool upsizeOk, bool clipOk, System.Drawing.Color backgroundColor)
    {
      // Test for zero rotation and return a clone of the input image
      if (angleDegrees == 0f)
        return (Bitmap)inputImage.Clone();

      // Set up old and new image dimensions, assuming upsizing not wanted and clipping OK
      int oldWidth = inputImage.Width;
      int oldHeight = inputImage.Height;
      int newWidth = oldWidth;
      int newHeight = oldHeight;
      float scaleFactor = 1f;

      // If upsizing wanted or clipping not OK calculate the size of the resulting bitmap
      if (upsizeOk || !clipOk)
      {
        double angleRadians = angleDegrees * Math.PI / 180d;

        double cos = Math.Abs(Math.Cos(angleRadians));
        double sin = Math.Abs(Math.Sin(angleRadians));
        // Size of the rotated bounding box; for example 100×50 rotated by 90 degrees gives 50×100.
        newWidth = (int)Math.Round(oldWidth * cos + oldHeight * sin);
        newHeight = (int)Math.Round(oldWidth * sin + oldHeight * cos);
      }

      // If upsizing not wanted and clipping not OK need a scaling factor
      if (!upsizeOk && !clipOk)
      {
        // The shrink factor that fits the bounding box inside the old size; for example 100×50
        // turned by 90 degrees gives min(100/50, 50/100) = 0.5 on a canvas kept at 100×50.
        scaleFactor = Math.Min((float)oldWidth / newWidth, (float)oldHeight / newHeight);
        newWidth = oldWidth;
        newHeight = oldHeight;
      }

      // Create the new 32-bit bitmap object
      Bitmap newImage = new Bitmap(newWidth, newHeight, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
      newImage.SetResolution(inputImage.HorizontalResolution, inputImage.VerticalResolution);

      // Create the Graphics object that does the work
      using (Graphics graphicsObject = Graphics.FromImage(newImage))
      {
        graphicsObject.InterpolationMode = InterpolationMode.HighQualityBicubic;
        graphicsObject.PixelOffsetMode = PixelOffsetMode.HighQuality;
        graphicsObject.SmoothingMode = SmoothingMode.HighQuality;

        // Fill in the specified background color if necessary
        if (backgroundColor != System.Drawing.Color.Transparent)
          graphicsObject.Clear(backgroundColor);

        // Set up the built-in transformation matrix to do the rotation and maybe scaling
        graphicsObject.TranslateTransform(newWidth / 2f, newHeight / 2f);
        // GDI+ prepends each of these transforms, so a point is first moved so the image center is
        // at the origin, then rotated, then scaled, then moved to the new center.
        if (scaleFactor != 1f)
          graphicsObject.ScaleTransform(scaleFactor, scaleFactor);
        graphicsObject.RotateTransform(Convert.ToSingle(angleDegrees));
        graphicsObject.TranslateTransform(-oldWidth / 2f, -oldHeight / 2f);

        // Draw the result
        graphicsObject.DrawImage(inputImage, 0, 0);
      }

      // After drawing, every pure black pixel becomes transparent, including black pixels inside
      // the picture itself.
      newImage.MakeTransparent(System.Drawing.Color.Black);
      return newImage;
    }
    /// <summary>
    /// handle mouse events for the FIP 
    /// a click inside a defined mouse area raises its event, otherwise the window is dragged
    /// </summary>
    private void Window_MouseDown(object sender, MouseButtonEventArgs e)
    {
      try
      {
        // Stored for Window_MouseUp, which decides the upper-half button by this point.
        mousehit = e.GetPosition(this);

        foreach (Area a in mouseAreas)
        {
          // Window pixels are turned into reference units; for example with widthFactor 2 a click
          // at x=200 tests as x=100.
          double x = e.GetPosition(this).X / widthFactor;
          double y = e.GetPosition(this).Y / heightFactor;

          // Bounds are inclusive on every side, and an area without a Click is ignored.
          if (a.Click != null && x >= a.Position.X && x <= (a.Position.X + a.Size.X) && y >= a.Position.Y && y <= (a.Position.Y + a.Size.Y))
          {
            MouseEvent me = new MouseEvent(a.Click.Event);
            if (a.Click.Value != null)
            {
              // The value is evaluated from the snapshot of the last UpdateWPF call.
              me.ValueToSet = GetDblValue(sus, a.Click.Value, variableList);
            }
            if (OnMouseAction != null)
            {
              OnMouseAction.Invoke(me);
            }
            // Returning here skips the drag code, and wasDragged keeps its previous value.
            return;
          }
        }
      }
      catch { }


      // Reset before the drag; Window_LocationChanged sets it again if the window actually moves,
      // and Window_MouseUp checks it afterwards.
      wasDragged = false;

      if(e.ChangedButton == MouseButton.Left)
        DragMove();
    }

    /// <summary>
    /// Stores the snapshot, then redraws the gauge when the timeout has passed. Each redraw runs
    /// the update scripts, makes sure the background exists, and for every element applies
    /// visibility, then text or image content, then rotation, shift, roll and mask. Controls are
    /// created once per element guid and only updated after that.
    /// </summary>
    public void UpdateWPF(DesktopFIPHandler.variableDataStruct sus, Dictionary<string, uint> variableList, Dictionary<string, uint> stringList)
    {
      this.sus = sus;
      this.variableList = variableList;
      userLoc.Latitude = sus.maSus.latitude;
      userLoc.Longitude = sus.maSus.longitude;
      userLoc.Heading = sus.maSus.heading;

      // The scale factors are recomputed on every call, so the mouse handlers follow canvas
      // resizes even between redraws.
      widthFactor = wpfcanvas.Width / refWidth;
      heightFactor = wpfcanvas.Height / refHeight;

      // Any exception ends the current redraw silently; elements after the failing one keep their
      // state from the last pass until the next redraw.
      try
      {
        if (currentGauge != null && currentGauge.gaugeDef != null)
        {
          GaugeDefinition def = currentGauge.gaugeDef;
          // Elapsed time since the last redraw; for example with Timeout 100 and calls every 30
          // ms, the fourth call (at 120 ms) redraws.
          TimeSpan lastRefresh = new TimeSpan(DateTime.Now.Ticks - lastPageRefresh.Ticks);
          if (lastRefresh.TotalMilliseconds > currentGauge.Timeout)
          {
            lastPageRefresh = DateTime.Now;

            // Each update script is handed to ScriptHandler before any element in this pass is
            // evaluated.
            if (def.updates != null)
            {
              foreach (TormeLia.SaitekPanels.XmlConfiguration.Update up in def.updates)
              {
                TormeLia.Scripting.ScriptHandler.Instance.ExecuteRemoteScriptCode(up.Script);
              }
            }


            // ===== HANDLE BACKGROUND =====
            if (def.background != null)
            {
              // The background bitmap is fetched on every pass but used only when the control is
              // first built.
              Bitmap bmpBack = SaitekPanels.ImageManager.Instance.GetImage(IMAGE_REQUESTER.DESKTOP_FIP, def.background.Name);
              if (canvasBackground == null)
              {
                // For .bmp backgrounds black is made transparent and the window background is set
                // to black.
                if (def.background.Name.ToLower().EndsWith("bmp"))
                {
                  Background = System.Windows.Media.Brushes.Black;
                  canvasBackground = new System.Windows.Controls.Image()
                  {
                    Source = MakeBlackTransparent(BitmapToImageSource(bmpBack)),
                  };
                }
                else
                {
                  canvasBackground = new System.Windows.Controls.Image()
                  {
                    Source = BitmapToImageSource(bmpBack),
                  };
                }
                // The reference space takes the background bitmap's pixel size, and the window
                // width follows its height to keep that aspect ratio.
                scaleFactor = bmpBack.Height / 240.0;
                refHeight = bmpBack.Height;
                refWidth = bmpBack.Width;
                this.Width =this.Height * refWidth/refHeight;
                // The control fills the canvas with uniform stretch, and its size is refreshed on
                // every later pass.
                canvasBackground.Width = wpfcanvas.ActualWidth;
                canvasBackground.Height = wpfcanvas.ActualHeight;
                canvasBackground.Stretch = Stretch.Uniform;

                wpfcanvas.Children.Add(canvasBackground);
              }
              else
              {
                canvasBackground.Width = wpfcanvas.ActualWidth;
                canvasBackground.Height = wpfcanvas.ActualHeight;
              }
            }

            // ===== HANDLE ELEMENTS ====
            if (def.elements != null)
            {
              foreach (TormeLia.SaitekPanels.XmlConfiguration.Element el in def.elements)
              {
                // Visibility is applied only to elements that already have a control; on the first
                // pass the guid is still null, so a new control stays visible until the next pass.
                if (el.Visible != null && el.guid != null)
                {
                  Label curLabel;
                  if (labels.TryGetValue(el.guid, out curLabel))
                  {
                    bool visible = GetVisibleValue(sus, el.Visible.Value, variableList);
                    curLabel.Visibility = visible ? Visibility.Visible : Visibility.Hidden;
                  }

                  System.Windows.Controls.Image curImage;
                  if (imgs.TryGetValue(el.guid, out curImage))
                  {
                    bool visible = GetVisibleValue(sus, el.Visible.Value, variableList);
                    curImage.Visibility = visible ? Visibility.Visible : Visibility.Hidden;
                  }
                }
                // An element without a Position is drawn at the reference origin.
                double pointX = 0;
                double pointY = 0;
                if (el.Position != null)
                {
                  pointX = el.Position.X;
                  pointY = el.Position.Y;
                }

                // Handle Gauge Text
                if (el.GaugeText != null)
                {
                  System.Windows.Controls.Label element;
                  string text;
                  double modifier;
                  
                  // The first time this element is drawn, its label is created, styled and given a
                  // guid; later passes only update text, size and position.
                  if(el.guid == null)
                  {
                    el.guid = Guid.NewGuid().ToString();

                    Label curLabel = new System.Windows.Controls.Label();

                    string color = "#000000";
                    if (el.GaugeText.FontColor != null && el.GaugeText.FontColor.Length > 0)
                    {
                      // Colors written as "0xRRGGBB" become "#RRGGBB" so BrushConverter accepts
                      // them; the default is black.
                      color = el.GaugeText.FontColor.Replace("0x", "#");
                    }

                    BrushConverter bc = new BrushConverter();
                    curLabel.Foreground = (System.Windows.Media.Brush)bc.ConvertFromString(color);
                    
                    if(el.GaugeText.Bold)
                    {
                      curLabel.FontWeight = FontWeights.Bold;
                    }

                    if(el.GaugeText.FontFace != null)
                    {
                      curLabel.FontFamily = new System.Windows.Media.FontFamily(el.GaugeText.FontFace);
                    }

                    // Only the first letter counts, without regard to case; any other value keeps
                    // the label's default alignment, and below it is placed as if left-aligned.
                    if(el.GaugeText.HorizontalAlign != null)
                    {
                      if(el.GaugeText.HorizontalAlign.ToLower().StartsWith("l"))
                      {
                        curLabel.HorizontalAlignment = HorizontalAlignment.Left;
                      }
                      else if (el.GaugeText.HorizontalAlign.ToLower().StartsWith("r"))
                      {
                        curLabel.HorizontalAlignment = HorizontalAlignment.Right;
                      }
                      else if (el.GaugeText.HorizontalAlign.ToLower().StartsWith("c"))
                      {
                        curLabel.HorizontalAlignment = HorizontalAlignment.Center;
                      }
                    }

                    labels.Add(el.guid, curLabel);

                    wpfcanvas.Children.Add(curLabel);

                  }

                  element = labels[el.guid];
                  
                  text = GetStringValue(sus, el.GaugeText.Value, variableList, stringList);
                  element.Content = text;
                  // The font height is given in reference units and scaled to canvas pixels like
                  // every position.
                  element.FontSize = el.GaugeText.FontHeight * heightFactor;

                  modifier = 0;

                  // For right alignment the label is measured and shifted left by its full width,
                  // so Position marks its right edge; center alignment shifts by half the width.
                  if(element.HorizontalAlignment == HorizontalAlignment.Right)
                  {
                    element.Measure(new System.Windows.Size(double.PositiveInfinity, double.PositiveInfinity));
                    System.Windows.Size size = element.DesiredSize;
                    modifier = size.Width;
                  }
                  else if(element.HorizontalAlignment == HorizontalAlignment.Center)
                  {
                    element.Measure(new System.Windows.Size(double.PositiveInfinity, double.PositiveInfinity));
                    System.Windows.Size size = element.DesiredSize;
                    modifier = size.Width * 0.5;
                  }

                  Canvas.SetLeft(element, (pointX * widthFactor) - modifier);
                  // The top is raised by three quarters of the font height; for example FontHeight
                  // 20 at Y 100 puts the top at 85 reference units, then scales by heightFactor.
                  Canvas.SetTop(element, (pointY - el.GaugeText.FontHeight *11.25/15.0) * heightFactor);
                }

                // Handle Images
                if (el.Image != null)
                {
                  Bitmap bmpImage = null;
                  System.Windows.Controls.Image image = null;
                  // "RoutePicture" is drawn live from the current flight plan instead of being
                  // loaded, and only while its Visible expression is true.
                  if (el.Image.Name.Equals("RoutePicture"))
                  {
                    bool render = true;
                    if (el.Visible != null)
                    {
                      render = GetVisibleValue(sus, el.Visible.Value, variableList);
                    }
                    if (render)
                    {
                      routeImageGuid = el.guid;
                      if (routeCalc == null)
                      {
                        routeCalc = new RoutePicture();
                      }

                      // The route control is created once and sized in reference units; later
                      // passes set its scaled size.
                      if (routeImage == null)
                      {
                        routeImage = new System.Windows.Controls.Image();
                        routeImage.Width = el.Image.Width;
                        routeImage.Height = el.Image.Height;
                        routeImage.Stretch = System.Windows.Media.Stretch.Uniform;
                        wpfcanvas.Children.Add(routeImage);
                      }

                      // Without a flight plan nothing is drawn, and the placement below is skipped
                      // because bmpImage stays null.
                      if (routeImage != null && MainWindow.Instance.currentPlan != null)
                      {
                        bmpImage = routeCalc.GetLiveCut(MainWindow.Instance.currentPlan, userLoc, sus.maSus.currWp, el.Image.Width, el.Image.Height);
                        routeImage.Source = BitmapToImageSource(bmpImage);

                        routeImage.Width = el.Image.Width * widthFactor;
                        routeImage.Height = el.Image.Height * heightFactor;

                        image = routeImage;
                      }
                    }
                  }
                  else
                  {

                    // Other images come from ImageManager by name on every pass; if the image is
                    // not loaded the whole element is skipped.
                    bmpImage = SaitekPanels.ImageManager.Instance.GetImage(IMAGE_REQUESTER.DESKTOP_FIP, el.Image.Name);

                    if (bmpImage == null)
                      continue;// image not loaded

                    if (el.SizeScale != null)
                    {
                      // SizeScale is parsed in en-US format; for example "0.5" turns a 200×100
                      // bitmap into 100×50 on every pass.
                      double scale = double.Parse(el.SizeScale, numberFormat);

                      bmpImage = ResizeImage(bmpImage,
                        Convert.ToInt32(bmpImage.Width * scale),
                        Convert.ToInt32(bmpImage.Height * scale));
                    }

                    // On first sight the control is created from the bitmap as it is now; later
                    // passes reuse the control and only the roll path replaces its Source.
                    if (el.guid == null)
                    {
                      el.guid = Guid.NewGuid().ToString();
                      if (el.Image.Name.ToLower().EndsWith("bmp"))
                      {
                        var img = new System.Windows.Controls.Image()
                        {
                          Width = bmpImage.Width,
                          Height = bmpImage.Height,
                          Source = MakeBlackTransparent(BitmapToImageSource(bmpImage)),
                        };
                        imgs.Add(el.guid, img);

                        wpfcanvas.Children.Add(img);
                      }
                      else
                      {
                        var img = new System.Windows.Controls.Image()
                        {
                          Width = bmpImage.Width,
                          Height = bmpImage.Height,
                          Source = BitmapToImageSource(bmpImage),
                        };

                        imgs.Add(el.guid, img);

                        wpfcanvas.Children.Add(img);
                      }
                    }


                    image = imgs[el.guid];
                  }
                  if (bmpImage != null && image != null)
                  {
                    // The direction the unrotated artwork points, in WPF coordinates: east (1,0),
                    // north (0,1), south (0,-1), west (-1,0). The default is east, Image.PointsTo
                    // overrides it, and Axis.PointsTo overrides both.
                    Vector vector = new Vector(1, 0);
                    if (el.Image.PointsTo != null)
                    {
                      if (el.Image.PointsTo.ToLower().Equals("east"))
                      {
                        vector = new Vector(1, 0);
                      }
                      if (el.Image.PointsTo.ToLower().Equals("north"))
                      {
                        vector = new Vector(0, 1);
                      }
                      if (el.Image.PointsTo.ToLower().Equals("south"))
                      {
                        vector = new Vector(0, -1);
                      }
                      if (el.Image.PointsTo.ToLower().Equals("west"))
                      {
                        vector = new Vector(-1, 0);
                      }
                    }
                    else
                    {
                      if (el.Image.Width > el.Image.Height)
                      {
                        vector = new Vector(1, 0);
                      }
                    }

                    if (el.Image.Axis != null)
                    {
                      if (el.Image.Axis.PointsTo != null)
                      {
                        if (el.Image.Axis.PointsTo.ToLower().Equals("east"))
                        {
                          vector = new Vector(1, 0);
                        }
                        if (el.Image.Axis.PointsTo.ToLower().Equals("north"))
                        {
                          vector = new Vector(0, 1);
                        }
                        if (el.Image.Axis.PointsTo.ToLower().Equals("south"))
                        {
                          vector = new Vector(0, -1);
                        }
                        if (el.Image.Axis.PointsTo.ToLower().Equals("west"))
                        {
                          vector = new Vector(-1, 0);
                        }
                      }
                      // Without rotation the axis offset is subtracted so that Position marks the
                      // axis point rather than the top-left corner.
                      if (el.Rotate == null)
                      {
                        pointX -= el.Image.Axis.X;
                        pointY -= el.Image.Axis.Y;
                      }
                    }
                    // rotate
                    double angle = 0;
                    if (el.Rotate != null)
                    {
                      // The value is used as radians and becomes the target direction (cos, sin);
                      // a nonlinearity table, when present, replaces that direction.
                      double angleRad = GetDblValue(sus, el.Rotate.Value, variableList);
                      angleRad = el.Rotate.Value.Validate(angleRad);

                      Vector vect = new Vector(Math.Cos(angleRad), Math.Sin(angleRad));
                      
                      // A table on the Rotate block takes precedence over one on the Image.
                      Nonlinearity nonlinearity = el.Rotate.nonLinearity;
                      if(nonlinearity == null)
                        nonlinearity = el.Image.nonLinearity;
                     
                      if (nonlinearity != null && nonlinearity.items != null && nonlinearity.items.Count > 0)
                      {
                        // Sorting by Value happens in place on the definition's table on every
                        // redraw.
                        nonlinearity.SortItemsByValue();

                        if (nonlinearity.items.Count > 1)
                        {
                          // The first item with Value 0 is the starting point; if there is none
                          // the walk starts at item 0. Values of 0 or more walk up the table from
                          // there, negative values walk down.
                          int defaultIndex = 0;
                          for (int i = 0; i < nonlinearity.items.Count; i++)
                          {
                            if(nonlinearity.items[i].Value == 0)
                            {
                              defaultIndex = i;
                              break;
                            }
                          }

                          if (angleRad >= 0)
                          {
                            for (int i = defaultIndex + 1; i < nonlinearity.items.Count; i++)
                            {
                              double minVal = nonlinearity.items[i - 1].Value;
                              double maxVal = nonlinearity.items[i].Value;

                              // The top segment also takes values above its upper end, so those
                              // extrapolate with a fraction above 1.
                              if ((angleRad >= minVal && angleRad <= maxVal) || (angleRad >= maxVal && (i == nonlinearity.items.Count - 1)))
                              {
                                if (!nonlinearity.items[i].IsDegrees)
                                {
                                  // Point items: the vectors from Position to the two calibration
                                  // points are turned by the fraction of the angle between them.
                                  // Example: Position (100,100), items (110,100) at Value 0 and
                                  // (100,110) at Value 10; Value 5 turns (10,0) by 45 degrees.
                                  Vector vect1 = new Vector(nonlinearity.items[i - 1].X - el.Position.X, nonlinearity.items[i - 1].Y - el.Position.Y);
                                  Vector vect2 = new Vector(nonlinearity.items[i].X - el.Position.X, nonlinearity.items[i].Y - el.Position.Y);
                                  double angle2 = GeoCalc.DegreesToRadians(Vector.AngleBetween(vect1, vect2));
                                  double nonLinRange = maxVal - minVal;
                                  double percent = (angleRad - minVal) / nonLinRange;
                                  vect = RotateRadians(vect1, percent * angle2);
                                  break;
                                }
                                else if (nonlinearity.items[i].IsDegrees)
                                {
                                  // Degree items interpolate the angle, going past 360 when
                                  // needed; for example 350 to 10 becomes 350 to 370, so halfway
                                  // gives 360. The length 5 does not matter because only the
                                  // direction is used.
                                  double nonLinRange = nonlinearity.items[i].Value - nonlinearity.items[i - 1].Value;

                                  double deg1 = nonlinearity.items[i - 1].degrees;
                                  double deg2 = nonlinearity.items[i].degrees;

                                  if (deg2 < deg1)
                                  {
                                    deg2 += 360;
                                  }
                                  double range = deg2 - deg1;

                                  double percent = (angleRad - minVal) / nonLinRange;

                                  double ang = GeoCalc.DegreesToRadians(nonlinearity.items[i - 1].degrees + percent * range);
                                  vect = new Vector(Math.Cos(ang) * 5, Math.Sin(ang) * 5);
                                  break;
                                }
                              }
                            }
                          }
                          else
                          {
                            // Negative values walk down from the zero item; the bottom segment (i
                            // == 1) also takes values below its lower end.
                            for (int i = defaultIndex; i > 0; i--)
                            {
                              double minVal = nonlinearity.items[i - 1].Value;
                              double maxVal = nonlinearity.items[i].Value;

                              if ((angleRad >= minVal && angleRad <= maxVal) || (angleRad <= minVal && (i == 1)))
                              {
                                if (!nonlinearity.items[i].IsDegrees)
                                {
                                  Vector vect1 = new Vector(nonlinearity.items[i - 1].X - el.Position.X, nonlinearity.items[i - 1].Y - el.Position.Y);
                                  Vector vect2 = new Vector(nonlinearity.items[i].X - el.Position.X, nonlinearity.items[i].Y - el.Position.Y);
                                  // Here the interpolation starts at the upper point and turns
                                  // toward the lower one; for example -2 in the segment from -10
                                  // to 0 gives a fraction of 0.2 from the Value 0 point.
                                  double angle2 = GeoCalc.DegreesToRadians(Vector.AngleBetween(vect2, vect1));

                                  double nonLinRange = maxVal - minVal;

                                  double percent = Math.Abs(angleRad - maxVal) / nonLinRange;
                                  vect = RotateRadians(vect2, percent * angle2);
                                  break;
                                }
                                else if (nonlinearity.items[i].IsDegrees)
                                {
                                  double nonLinRange = nonlinearity.items[i].Value - nonlinearity.items[i - 1].Value;

                                  double deg1 = nonlinearity.items[i - 1].degrees;
                                  double deg2 = nonlinearity.items[i].degrees;

                                  if (deg2 < deg1)
                                  {
                                    deg2 += 360;
                                  }
                                  double range = deg2 - deg1;


                                  // The degree branch measures the fraction from minVal, the same
                                  // way as on the positive side.
                                  double percent = (angleRad - minVal) / nonLinRange;

                                  double ang = GeoCalc.DegreesToRadians(nonlinearity.items[i - 1].degrees + percent * range);
                                  vect = new Vector(Math.Cos(ang) * 5, Math.Sin(ang) * 5);
                                  break;
                                }
                              }
                            }
                          }
                        }
                      }
      
                      // The signed angle in degrees from the artwork direction to the target
                      // direction, which RotateTransform takes as a clockwise screen rotation.
                      angle = Vector.AngleBetween(vector, vect);

                      RotateTransform transform = new RotateTransform(angle);

                      // The pivot is the control's center at its current size, which the end of
                      // the previous pass set to the scaled bitmap size.
                      transform.CenterX = image.Width / 2;
                      transform.CenterY = image.Height / 2;
                      image.RenderTransform = transform;

                      // With rotation, Position marks the image center, so half the bitmap size is
                      // subtracted to get the top-left corner.
                      pointX -= bmpImage.Width / 2;
                      pointY -= bmpImage.Height / 2;
                    }
                    // add mask
                    if (el.MaskImage != null)
                    {
                      // With a mask, Shift moves a clip window over the image: the value is
                      // interpolated along the table's X/Y points into an offset, then ClipImage
                      // shows a mask-sized region at that offset.
                      int shiftX = 0;
                      int shiftY = 0;
                      if (el.Shift != null)
                      {
                        double val1 = GetDblValue(sus, el.Shift.Value, variableList);
                        val1 = el.Shift.Value.Validate(val1);

                        Nonlinearity nonlinearity = el.Shift.nonLinearity;
                        if (nonlinearity == null)
                          nonlinearity = el.Image.nonLinearity;
                        if (nonlinearity != null && nonlinearity.items != null && nonlinearity.items.Count > 0)
                        {
                          for (int i = 1; i < nonlinearity.items.Count; i++)
                          {
                            double minVal = nonlinearity.items[i - 1].Value;
                            double maxVal = nonlinearity.items[i].Value;

                            // Segments may run in either direction, so tables with falling values
                            // also match.
                            if ((val1 >= minVal && val1 <= maxVal) || (val1 >= maxVal && val1 <= minVal))
                            {
                              double nonLinRange = nonlinearity.items[i].Value - nonlinearity.items[i - 1].Value;
                              double xRange = nonlinearity.items[i].X - nonlinearity.items[i - 1].X;
                              double yRange = nonlinearity.items[i].Y - nonlinearity.items[i - 1].Y;

                              // Abs keeps the fraction positive for falling segments; for example
                              // values 10 to 0 with X 0 to 50 and a value of 5 give |(5-10)/(-10)|
                              // = 0.5, so shiftX = 25.
                              double percent = Math.Abs((val1 - minVal) / nonLinRange);

                              shiftX = Convert.ToInt32(nonlinearity.items[i - 1].X + percent * xRange);
                              shiftY = Convert.ToInt32(nonlinearity.items[i - 1].Y + percent * yRange);
                              break;
                            }
                          }
                        }
                        // The mask axis adds to X but subtracts from Y in the clip offset.
                        if (el.MaskImage.Axis != null)
                        {
                          shiftX += Convert.ToInt32(el.MaskImage.Axis.X);
                          shiftY -= Convert.ToInt32(el.MaskImage.Axis.Y);
                        }
                        ClipImage(image, shiftX * widthFactor, shiftY * heightFactor, el.MaskImage.Width * widthFactor, el.MaskImage.Height * heightFactor);

                      }
                      else
                      {
                        // Roll builds a new wrapped crop of the bitmap at the interpolated offset,
                        // using the same table lookup as Shift.
                        if (el.Roll != null)
                        {
                          double val1 = GetDblValue(sus, el.Roll.Value, variableList);
                          val1 = el.Roll.Value.Validate(val1);

                          Nonlinearity nonlinearity = el.Roll.nonLinearity;
                          if (nonlinearity == null)
                            nonlinearity = el.Image.nonLinearity;
                          if (nonlinearity != null && nonlinearity.items != null && nonlinearity.items.Count > 0)
                          {
                            for (int i = 1; i < nonlinearity.items.Count; i++)
                            {
                              double minVal = nonlinearity.items[i - 1].Value;
                              double maxVal = nonlinearity.items[i].Value;

                              if ((val1 >= minVal && val1 <= maxVal) || (val1 >= maxVal && val1 <= minVal))
                              {
                                double nonLinRange = nonlinearity.items[i].Value - nonlinearity.items[i - 1].Value;
                                double xRange = nonlinearity.items[i].X - nonlinearity.items[i - 1].X;
                                double yRange = nonlinearity.items[i].Y - nonlinearity.items[i - 1].Y;

                                double percent = Math.Abs((val1 - minVal) / nonLinRange);

                                shiftX = Convert.ToInt32(nonlinearity.items[i - 1].X + percent * xRange);
                                shiftY = Convert.ToInt32(nonlinearity.items[i - 1].Y + percent * yRange);
                                break;
                              }
                            }
                          }
                          if (el.MaskImage.Axis != null)
                          {
                            shiftX += Convert.ToInt32(el.MaskImage.Axis.X);
                            shiftY -= Convert.ToInt32(el.MaskImage.Axis.Y);
                          }
                          image.Source = BitmapToImageSource(RollImage(bmpImage, Convert.ToInt32(shiftX), Convert.ToInt32(shiftY),
                            Convert.ToInt32(el.MaskImage.Width), Convert.ToInt32(el.MaskImage.Height)));


                          // Roll sizes and places the control itself; continue skips the common
                          // sizing at the end, which would stretch it to the full bitmap size.
                          image.Width = el.MaskImage.Width * widthFactor;
                          image.Height = el.MaskImage.Height * heightFactor;
                          Canvas.SetLeft(image, pointX * widthFactor);
                          Canvas.SetTop(image, pointY * heightFactor);
                          continue;
                        }
                        else if(el.MaskImage.Axis != null)
                        {
                          shiftX += Convert.ToInt32(el.MaskImage.Axis.X);
                          shiftY += Convert.ToInt32(el.MaskImage.Axis.Y);
                        }
                        pointX += shiftX;
                        pointY += shiftY;
                      }

                      Canvas.SetLeft(image, pointX * widthFactor);
                      Canvas.SetTop(image, pointY * heightFactor);
                    }
                    else
                    {
                      // Without a mask, Shift and ShiftB move the whole image in reference units.
                      int shiftX = 0;
                      int shiftY = 0;

                      if (el.Shift != null)
                      {
                          double val1 = GetDblValue(sus, el.Shift.Value, variableList);
                          val1 = el.Shift.Value.Validate(val1);

                          // A nonzero Scale component multiplies the value, and a zero component
                          // later cancels that axis; for example Scale (2,0) doubles the value and
                          // allows only horizontal movement.
                          if (el.Shift.Scale != null)
                          {
                            if (el.Shift.Scale.X != 0)
                              val1 = val1 * el.Shift.Scale.X;
                            if (el.Shift.Scale.Y != 0)
                              val1 = val1 * el.Shift.Scale.Y;

                          }
                          Nonlinearity nonlinearity = el.Shift.nonLinearity;
                          if (nonlinearity == null)
                            nonlinearity = el.Image.nonLinearity;
                          if (nonlinearity != null && nonlinearity.items != null && nonlinearity.items.Count > 0)
                          {
                            for (int i = 1; i < nonlinearity.items.Count; i++)
                            {
                              double minVal = nonlinearity.items[i - 1].Value;
                              double maxVal = nonlinearity.items[i].Value;

                              if ((val1 >= minVal && val1 <= maxVal) || (val1 >= maxVal && val1 <= minVal))
                              {
                                double nonLinRange = nonlinearity.items[i].Value - nonlinearity.items[i - 1].Value;
                                double xRange = nonlinearity.items[i].X - nonlinearity.items[i - 1].X;
                                double yRange = nonlinearity.items[i].Y - nonlinearity.items[i - 1].Y;

                                double percent = Math.Abs((val1 - minVal) / nonLinRange);

                                shiftX = Convert.ToInt32(nonlinearity.items[i - 1].X + percent * xRange);
                                shiftY = Convert.ToInt32(nonlinearity.items[i - 1].Y + percent * yRange);
                                break;
                              }
                            }
                          }
                          else
                          {
                            // Without a table both axes start from the same rounded value, and
                            // Scale then decides which axis is kept.
                            shiftX = Convert.ToInt32(val1);
                            shiftY = Convert.ToInt32(val1);
                          }

                          if (el.Shift.Scale != null)
                          {
                            if (el.Shift.Scale.X == 0)
                              shiftX = 0;
                            if (el.Shift.Scale.Y == 0)
                              shiftY = 0;
                          }

                          // Without rotation the shift is added directly to the position.
                          if (el.Rotate == null)
                          {
                            pointX += shiftX;
                            pointY += shiftY;
                          }
                          else
                          {
                            // With rotation the shift moves along the rotated needle: by default
                            // "up" the needle, and a horizontal-only shift turns 90 degrees to the
                            // side. For example at angle 0 a shiftY of 10 moves the image up 10
                            // units on screen.
                            double shiftAngle = GeoCalc.DegreesToRadians(angle);
                            float moveVal = shiftX != 0 ? shiftX : shiftY;

                            if (shiftX != 0 && shiftY == 0)
                            {
                              shiftAngle = shiftAngle - Math.PI / 2;
                            }
                            float dX = Convert.ToSingle(Math.Sin(shiftAngle) * moveVal);
                            float dY = Convert.ToSingle(Math.Cos(shiftAngle) * moveVal);

                            pointX += dX;
                            pointY -= dY;
                          }
                      }
                      // A second shift computed the same way; it is added on top of the first and
                      // starts again from its own value.
                      if (el.ShiftB != null)
                      {
                        double val1 = GetDblValue(sus, el.ShiftB.Value, variableList);
                        val1 = el.ShiftB.Value.Validate(val1);
                        if (el.ShiftB.Scale != null)
                        {
                          if (el.ShiftB.Scale.X != 0)
                            val1 = val1 * el.ShiftB.Scale.X;
                          if (el.ShiftB.Scale.Y != 0)
                            val1 = val1 * el.ShiftB.Scale.Y;

                        }
                        Nonlinearity nonlinearity = el.ShiftB.nonLinearity;
                        if (nonlinearity == null)
                          nonlinearity = el.Image.nonLinearity;
                        if (nonlinearity != null && nonlinearity.items != null && nonlinearity.items.Count > 0)
                        {
                          for (int i = 1; i < nonlinearity.items.Count; i++)
                          {
                            double minVal = nonlinearity.items[i - 1].Value;
                            double maxVal = nonlinearity.items[i].Value;

                            if ((val1 >= minVal && val1 <= maxVal) || (val1 >= maxVal && val1 <= minVal))
                            {
                              double nonLinRange = nonlinearity.items[i].Value - nonlinearity.items[i - 1].Value;
                              double xRange = nonlinearity.items[i].X - nonlinearity.items[i - 1].X;
                              double yRange = nonlinearity.items[i].Y - nonlinearity.items[i - 1].Y;

                              double percent = Math.Abs((val1 - minVal) / nonLinRange);

                              shiftX = Convert.ToInt32(nonlinearity.items[i - 1].X + percent * xRange);
                              shiftY = Convert.ToInt32(nonlinearity.items[i - 1].Y + percent * yRange);
                              break;
                            }
                          }
                        }
                        else
                        {
                          shiftX = Convert.ToInt32(val1);
                          shiftY = Convert.ToInt32(val1);
                        }

                        if (el.ShiftB.Scale != null)
                        {
                          if (el.ShiftB.Scale.X == 0)
                            shiftX = 0;
                          if (el.ShiftB.Scale.Y == 0)
                            shiftY = 0;
                        }

                        if (el.Rotate == null)
                        {
                          pointX += shiftX;
                          pointY += shiftY;
                        }
                        else
                        {
                          // This branch converts the angle variable itself to radians before using
                          // it.
                          angle = GeoCalc.DegreesToRadians(angle);
                          float moveVal = shiftX != 0 ? shiftX : shiftY;

                          if (shiftX != 0 && shiftY == 0)
                            angle = angle - Math.PI / 2;
                          float dX = Convert.ToSingle(Math.Sin(angle) * moveVal);
                          float dY = Convert.ToSingle(Math.Cos(angle) * moveVal);

                          pointX += dX;
                          pointY -= dY;
                        }
                      }
                    }

                    // The final size and position are scaled from reference units to canvas
                    // pixels.
                    image.Width = bmpImage.Width * widthFactor;
                    image.Height = bmpImage.Height * heightFactor;
                    Canvas.SetLeft(image, pointX * widthFactor);
                    Canvas.SetTop(image, pointY * heightFactor);
                  }
                }
              }
            }
          }
        }
      }
      catch { }
    }
    /// <summary>
    /// handle window resize
    /// </summary>
    private void Window_SizeChanged(object sender, SizeChangedEventArgs e)
    {
      // Keeps the window at the reference aspect ratio; a height change wins when both dimensions
      // change.
      if (e.HeightChanged)
        this.Width = this.Height * (refWidth/refHeight);
      else if (e.WidthChanged)
        this.Height = this.Width * (refHeight/refWidth);
    }

    /// <summary>
    /// A gauge with at least one button that has a non-blank name gets a square 240×240 reference
    /// space, otherwise 320×240; the window width then follows its height.
    /// </summary>
    private void SetRefSize()
    {
      bool hasButtons = false;
      if (currentGauge.buttons != null && currentGauge.buttons.Count > 0)
      {
        foreach (var b in currentGauge.buttons)
        {
          if (b.Name != null && b.Name.Trim().Length > 0)
          {
            hasButtons = true;
            break;
          }
        }
      }

      if (hasButtons)
      {
        refHeight = 240;
        refWidth = 240;
      }
      else
      {
        refHeight = 240;
        refWidth = 320;
      }

      this.Width = this.Height * refWidth / refHeight;
    }

    private void LoadMouseEvents()
    {
      // Both lists are rebuilt from scratch so nothing is left over from a previous gauge.
      mouseEvents.Clear();
      mouseAreas.Clear();
      // load events from gauge
      foreach (TormeLia.SaitekPanels.XmlConfiguration.Mouse m in currentGauge.gaugeDef.mouses)
      {
        if(m.areas != null)
        {
          foreach (Area a in m.areas)
          {
            if(a.areas != null)
            {
              foreach (Area a2 in a.areas)
              {
                try
                {
                  // Only areas nested one level inside a mouse's areas are read; the outer areas
                  // are not registered themselves.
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

      // Positioned areas take over all clicks, so the side-button list is emptied and every side
      // button is hidden below.
      if(mouseAreas.Count > 0)
      {
        mouseEvents.Clear();
      }

      // The number of click events decides which side buttons are shown: RightRight (event 1) and
      // RightLeft (event 0) come first, then LeftRight (the last event), then LeftLeft (event 2).
      // With more than four events no branch runs and the buttons keep their previous state.
      if (mouseEvents.Count == 4)
      {
        rbLeftLeft.IsEnabled = true;
        rbLeftLeft.Visibility = Visibility.Visible;

        rbLeftRight.IsEnabled = true;
        rbLeftRight.Visibility = Visibility.Visible;

        rbRightLeft.IsEnabled = true;
        rbRightLeft.Visibility = Visibility.Visible;

        rbRightRight.IsEnabled = true;
        rbRightRight.Visibility = Visibility.Visible;
      }
      if (mouseEvents.Count == 3)
      {
        rbLeftLeft.IsEnabled = false;
        rbLeftLeft.Visibility = Visibility.Hidden;

        rbLeftRight.IsEnabled = true;
        rbLeftRight.Visibility = Visibility.Visible;

        rbRightLeft.IsEnabled = true;
        rbRightLeft.Visibility = Visibility.Visible;

        rbRightRight.IsEnabled = true;
        rbRightRight.Visibility = Visibility.Visible;
      }
      if (mouseEvents.Count == 2)
      {
        rbLeftLeft.IsEnabled = false;
        rbLeftLeft.Visibility = Visibility.Hidden;

        rbLeftRight.IsEnabled = false;
        rbLeftRight.Visibility = Visibility.Hidden;

        rbRightLeft.IsEnabled = true;
        rbRightLeft.Visibility = Visibility.Visible;

        rbRightRight.IsEnabled = true;
        rbRightRight.Visibility = Visibility.Visible;
      }
      if (mouseEvents.Count == 1)
      {
        rbLeftLeft.IsEnabled = false;
        rbLeftLeft.Visibility = Visibility.Hidden;

        rbLeftRight.IsEnabled = false;
        rbLeftRight.Visibility = Visibility.Hidden;

        rbRightLeft.IsEnabled = false;
        rbRightLeft.Visibility = Visibility.Hidden;

        rbRightRight.IsEnabled = true;
        rbRightRight.Visibility = Visibility.Visible;
      }
      if (mouseEvents.Count == 0)
      {
        rbLeftLeft.IsEnabled = false;
        rbLeftLeft.Visibility = Visibility.Hidden;

        rbLeftRight.IsEnabled = false;
        rbLeftRight.Visibility = Visibility.Hidden;

        rbRightLeft.IsEnabled = false;
        rbRightLeft.Visibility = Visibility.Hidden;

        rbRightRight.IsEnabled = false;
        rbRightRight.Visibility = Visibility.Hidden;
      }
    }

    /// <summary>
    /// Wrapper around GetValue - handles String parsing
    /// </summary>
    private string GetStringValue(DesktopFIPHandler.variableDataStruct sus, TormeLia.SaitekPanels.XmlConfiguration.Value val, Dictionary<string, uint> variableList, Dictionary<string, uint> stringList)
    {
      // Fills in text with embedded formatted numbers written as "%expr%!mod!". "%%" is hidden as
      // "€€" so it is not taken for a marker, and String local variables are filled in before
      // parsing. If the result would be empty, the original text is returned.
      string rpn = val.RPN.Replace("%%", "€€");

      foreach (var s in val.variablesInRPN)
      {
        LVarValue curVal;
	      if (s.StartsWith("(L:") && s.Contains(", String")
          && MainWindow.LocalVariables.TryGetValue(s, out curVal)
          && curVal.strVal != null)
        {
          rpn = rpn.Replace(s, curVal.strVal);
        }
      }

      string final = "";
      {
        int lastParsedEnd = 0;

        // Each pass copies the literal text before a '%', reads the expression up to the following
        // "%!", and reads the modifier up to the next '!'.
        int start = rpn.IndexOf('%');
        while (start >= 0)
        {
          if (start - lastParsedEnd > 0)
          {
            final += rpn.Substring(lastParsedEnd, start - lastParsedEnd);
          }

          int end = rpn.IndexOf("%!", start);

          if (end > start)
          {
            string modifier = rpn.Substring(end + 2, rpn.IndexOf('!', end + 2) - end - 2);

            SaitekPanels.XmlConfiguration.Value vall = new SaitekPanels.XmlConfiguration.Value();

            vall.variablesInRPN = val.variablesInRPN;

            vall.RPN = rpn.Substring(start + 1, end - start - 1);
            // An expression that mentions "string" appends, in list order, every listed variable
            // that has a string id in the snapshot.
            if (vall.RPN.ToLower().Contains("string"))
            {
              foreach (var s in val.variablesInRPN)
              {
                if (stringList.ContainsKey(s))
                {
                  uint ind = stringList[s];
                  string var = GetStringFromSus(ind);

                  if (var != null)
                    final += var.ToString();
                }
              }
              // Skips "%!", the modifier and the closing '!'; for example with modifier "03d" it
              // moves 6 characters past the expression end.
              lastParsedEnd = end + modifier.Length + 3;
            }
            else
            {
              double ans = GetDblValue(sus, vall, variableList);
              try
              {
                // A modifier "w.pf" becomes "{0,w:###.000}"; for example "4.1f" turns 3.14159 into
                // " 3.1". A leading zero, as in "03.1f", pads with zeros instead: "{0,3:000.0}"
                // gives "003.1".
                if (modifier.EndsWith("f"))
                {
                  string afterDec = modifier.Substring(0, modifier.Length - 1);
                  if (afterDec.Length >= 2 && afterDec[0] == '0' && afterDec[1] != '.')
                  {
                    afterDec = afterDec.Substring(1);
                    string[] split22 = afterDec.Split('.');
                    if (split22.Length == 2)
                    {
                      string round2 = "{0," + split22[0] + ":";
                      for (int i = 0; i < int.Parse(split22[0]); i++)
                      {
                        round2 += "0";

                      }
                      round2 += ".";
                      for (int i = 0; i < int.Parse(split22[1]); i++)
                      {
                        round2 += "0";

                      }
                      round2 += "}";
                      final += string.Format(numberFormat, round2, ans);
                    }
                  }
                  else
                  {
                    if (afterDec[1] != '.')
                      afterDec = afterDec.Substring(1);
                    string[] split22 = afterDec.Split('.');
                    if (split22.Length == 2)
                    {
                      string round2 = "{0," + split22[0] + ":###."; // for decimals
                      for (int i = 0; i < int.Parse(split22[1]); i++)
                      {
                        round2 += "0";

                      }
                      round2 += "}";
                      final += string.Format(numberFormat, round2, ans);
                    }
                  }
                }
                // A modifier "0nd" or "nd" formats a rounded integer with at least n digits; for
                // example "03d" turns 7 into "007". Convert.ToInt32 rounds halves to even, so 2.5
                // gives 2.
                if (modifier.EndsWith("d"))
                {
                  string afterDec = modifier.Substring(0, modifier.Length - 1);
                  if (afterDec.StartsWith("0"))
                  {
                    afterDec = afterDec.Substring(1);
                  }
                  final += Convert.ToInt32(ans).ToString("D" + afterDec, numberFormat);
                }
              }
              catch { }
              lastParsedEnd = end + 3 + modifier.Length;
            }
          }
          else
          {
            // A '%' with no following "%!" ends parsing, and everything from that '%' on is copied
            // unchanged.
            lastParsedEnd = start;
            break;
          }
          if (lastParsedEnd < rpn.Length)
          {
            start = rpn.IndexOf('%', lastParsedEnd);
          }
          else
          {
            start = -1;
          }
        }
        if (lastParsedEnd < rpn.Length)
        {
          final += rpn.Substring(lastParsedEnd);
        }
      }
      // check for empty string and return original if so
      if (final.Length == 0)
      {
        final = val.RPN;
      }
      // Both the "%%" sequences that remain and the hidden ones come out as a single '%'.
      final = final.Replace("%%", "%").Replace("€€", "%");
      return final;
    }

    /// <summary>
    /// Makes pure black pixels fully transparent. The image is converted to premultiplied BGRA; the
    /// stride is the row size in bits rounded up to a multiple of 32, divided by 8, for example
    /// width 3 gives 12 bytes. Any pixel whose blue, green and red are all 0 has all four bytes
    /// cleared.
    /// </summary>
    private BitmapSource MakeBlackTransparent(BitmapSource img)
    {
      PixelFormat f = PixelFormats.Pbgra32;
      img = new FormatConvertedBitmap(img, f, null, 0);
      int stride = (img.PixelWidth * f.BitsPerPixel + 31 & -32) >> 3;
      byte[] pixelData = new byte[img.PixelHeight * stride];
      img.CopyPixels(pixelData, stride, 0);
      for (int i = 0; i < stride * img.PixelHeight; i += 4)
      {
        if (pixelData[i + 2] == 0 && pixelData[i + 1] == 0 && pixelData[i + 0] == 0)
        {
          for (int x = i; x < i + 4; x++)
          {
            pixelData[x] = 0;
          }
        }
      }
      return BitmapSource.Create(img.PixelWidth, img.PixelHeight, img.DpiX, img.DpiY, f, null, pixelData, stride);
    }

    /// <summary>
    /// Fires the first button's event for a press in the upper half of the window that did not move
    /// it; a press inside a mouse area returns before wasDragged is reset, so the result then
    /// follows the previous press.
    /// </summary>
    private void Window_MouseUp(object sender, MouseButtonEventArgs e)
    {
      // only carry out backdoor operation if we weren't dragging the window
      if (!wasDragged)
      {
        // check if button hit was on "backdoor" button
        if (currentGauge.buttons != null && currentGauge.buttons.Count > 0)
        {
          if (mousehit.Y < (ActualHeight / 2.0))
          {
            OnMouseAction(new MouseEvent(currentGauge.buttons[0].Event));
          }
        }
      }
    }

    /// <summary>
    /// Every move, whether a drag or set in code, snaps to whole pixels and marks the press as a
    /// drag.
    /// </summary>
    private void Window_LocationChanged(object sender, EventArgs e)
    {
      Top = Math.Floor(Top);
      Left = Math.Floor(Left);
      wasDragged = true;
    }

    /// <summary>
    /// Evaluates a Visible expression the way GetDblValue does, with " if{ 1 } els{ 0 }" appended
    /// so any nonzero condition becomes 1. The appended text always contains spaces, so the RPN
    /// parser handles every condition; unresolved variables are passed on as text rather than
    /// forcing 0.
    /// </summary>
    private bool GetVisibleValue(DesktopFIPHandler.variableDataStruct sus, TormeLia.SaitekPanels.XmlConfiguration.Value val, Dictionary<string, uint> variableList)
    {
      double ret = 0;

      string rpn = val.RPN;
      rpn = rpn + " if{ 1 } els{ 0 }";

      foreach (var s in val.variablesInRPN)
      {
        if (s.StartsWith("(A:") || s.StartsWith("(P:") || s.StartsWith("(E:"))
        {
          if (variableList.ContainsKey(s))
          {
            uint ind = variableList[s];
            double val1 = GetValueFromSus(ind);

            rpn = rpn.Replace(s, val1.ToString(System.Globalization.CultureInfo.InvariantCulture));
          }
        }
        else
        {
          LVarValue lvv;
          if (MainWindow.LocalVariables.TryGetValue(s, out lvv))
          {
            if (lvv.strVal != null)
            {
              rpn = rpn.Replace(s, lvv.strVal);
            }
            else
            {
              rpn = rpn.Replace(s, lvv.dVal.ToString(System.Globalization.CultureInfo.InvariantCulture));
            }
          }
        }
      }

      if (rpn.Trim().Contains(" "))
      {
        ret = rPars.Parse(rpn);
      }
      else
      {
        try
        {
          ret = System.Double.Parse(rpn, System.Globalization.CultureInfo.InvariantCulture);
        }
        catch
        {
        }
      }

      if (ret != 0) return true;

      return false;
    }


    /// <summary>
    /// Linear search of the snapshot's numeric values by id; returns 0 when the list is null or has
    /// no such id.
    /// </summary>
    private double GetValueFromSus(uint varIndex)
    {
      if (sus.vals.vals != null)
      foreach (DesktopFIPHandler.SingleValVar val in sus.vals.vals)
      {
        if (val.id == varIndex)
        {
          return val.value;
        }
      }
      return 0;

    }

    /// <summary>
    /// Same search over the snapshot's strings; returns null when the id is not found.
    /// </summary>
    string GetStringFromSus(uint varIndex)
    {
      if (sus.strs.strs != null)
      foreach (DesktopFIPHandler.SingleStrVar val in sus.strs.strs)
      {
        if (val.id == varIndex)
        {
          return val.str;
        }
      }
      return null;
    }

    /// <summary>
    /// Whenever focus moves away, the window is set topmost again so it stays in front.
    /// </summary>
    private void Window_PreviewLostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
    {
      ((Window)sender).Topmost = true; 
    }
    
    /// <summary>
    /// Wheel up sends the first area hit's UpEvent with ValueUp, and wheel down (or a zero delta)
    /// sends DownEvent with ValueDown; only areas with a Wheel block count.
    /// </summary>
    private void Window_MouseWheel(object sender, MouseWheelEventArgs e)
    {
      try
      {
        foreach (Area a in mouseAreas)
        {
          double x = e.GetPosition(this).X / widthFactor;
          double y = e.GetPosition(this).Y / heightFactor;

          if (a.Wheel != null && x >= a.Position.X && x <= (a.Position.X + a.Size.X) && y >= a.Position.Y && y <= (a.Position.Y + a.Size.Y))
          {
            if (OnMouseAction != null)
            {
              if (e.Delta > 0)
              {
                MouseEvent me = new MouseEvent(a.Wheel.UpEvent);
                if (a.Wheel.ValueUp != null)
                {
                  me.ValueToSet = GetDblValue(sus, a.Wheel.ValueUp, variableList);
                }
                if (OnMouseAction != null)
                {
                  OnMouseAction.Invoke(me);
                }
              }
              else
              {
                MouseEvent me = new MouseEvent(a.Wheel.DownEvent);
                if (a.Wheel.ValueDown != null)
                {
                  me.ValueToSet = GetDblValue(sus, a.Wheel.ValueDown, variableList);
                }
                if (OnMouseAction != null)
                {
                  OnMouseAction.Invoke(me);
                }
              }
            }
            return;
          }
        }
      }
      catch { }

    }

    /// <summary>
    /// Side-button mapping shared by the touch and mouse handlers: LeftLeft sends event 2,
    /// LeftRight the last event, RightLeft event 0, and RightRight event 1.
    /// </summary>
    private void RbLeftLeft_TouchDown(object sender, TouchEventArgs e)
    {
      if (OnMouseAction != null)
        OnMouseAction(mouseEvents[2]);
    }
        
    private void RbLeftRight_TouchDown(object sender, TouchEventArgs e)
    {
      if (OnMouseAction != null)
        OnMouseAction(mouseEvents[mouseEvents.Count - 1]);
    }

    private void RbRightLeft_TouchDown(object sender, TouchEventArgs e)
    {
      if (OnMouseAction != null)
        OnMouseAction(mouseEvents[0]);
    }

    private void RbRightRight_TouchDown(object sender, TouchEventArgs e)
    {
      if (OnMouseAction != null)
        OnMouseAction(mouseEvents[1]);
    }

    private void RbLeftLeft_MouseDown(object sender, MouseButtonEventArgs e)
    {
      if (OnMouseAction != null)
        OnMouseAction(mouseEvents[2]);
    }
        
    private void RbLeftRight_MouseDown(object sender, MouseButtonEventArgs e)
    {
      if (OnMouseAction != null)
        OnMouseAction(mouseEvents[mouseEvents.Count - 1]);
    }

    private void RbRightLeft_MouseDown(object sender, MouseButtonEventArgs e)
    {
      if (OnMouseAction != null)
        OnMouseAction(mouseEvents[0]);
    }

    private void RbRightRight_MouseDown(object sender, MouseButtonEventArgs e)
    {
      if (OnMouseAction != null)
        OnMouseAction(mouseEvents[1]);
    }
    /// <summary>
    /// The left pair acts as a wheel control: wheel down sends LeftLeft's event, wheel up
    /// LeftRight's. The null arguments are never read by the handlers called.
    /// </summary>
    private void RbLeftLeft_MouseWheel(object sender, MouseWheelEventArgs e)
    {
      if (e.Delta < 0)
        RbLeftLeft_MouseDown(null, null);
      else
        RbLeftRight_MouseDown(null, null);
    }

    private void RbLeftRight_MouseWheel(object sender, MouseWheelEventArgs e)
    {
      if (e.Delta < 0)
        RbLeftLeft_MouseDown(null, null);
      else
        RbLeftRight_MouseDown(null, null);
    }

    /// <summary>
    /// The right pair does the same with RightLeft for wheel down and RightRight for wheel up.
    /// </summary>
    private void RbRightLeft_MouseWheel(object sender, MouseWheelEventArgs e)
    {
      if (e.Delta < 0)
        RbRightLeft_MouseDown(null, null);
      else
        RbRightRight_MouseDown(null, null);
    }

    private void RbRightRight_MouseWheel(object sender, MouseWheelEventArgs e)
    {
      if (e.Delta < 0)
        RbRightLeft_MouseDown(null, null);
      else
        RbRightRight_MouseDown(null, null);
    }
        
    /// <summary>
    /// Each wheel notch grows or shrinks the window width by one pixel; Window_SizeChanged then
    /// adjusts the height to keep the aspect ratio.
    /// </summary>
    private void RbUpperHalf_MouseWheel(object sender, MouseWheelEventArgs e)
    {
      if (e.Delta > 0)
        this.Width += 1;
      else if (this.Width >= 1)
        this.Width -= 1;
    }

    /// <summary>
    /// Touch hit-testing matches the mouse path but never starts a drag; the touch point is stored
    /// for Window_MouseUp.
    /// </summary>
    private void Window_TouchDown(object sender, TouchEventArgs e)
    {
      try
      {
        mousehit = e.GetTouchPoint(this).Position;

        foreach (Area a in mouseAreas)
        {
          double x = mousehit.X / widthFactor;
          double y = mousehit.Y / heightFactor;

          if (a.Click != null && x >= a.Position.X && x <= (a.Position.X + a.Size.X) && y >= a.Position.Y && y <= (a.Position.Y + a.Size.Y))
          {
            MouseEvent me = new MouseEvent(a.Click.Event);
            if (a.Click.Value != null)
            {
              me.ValueToSet = GetDblValue(sus, a.Click.Value, variableList);
            }
            if (OnMouseAction != null)
            {
              OnMouseAction.Invoke(me);
            }
            return;
          }
        }
      }
      catch { }
    }

    /// <summary>
    /// Touch moves are marked handled here so they are not passed on.
    /// </summary>
    private void Window_TouchMove(object sender, TouchEventArgs e)
    {
      e.Handled = true;
    }

    private void Window_PreviewStylusMove(object sender, StylusEventArgs e)
    {
      e.Handled = true; // prevent scroll from scrolling
    }
  }
}
