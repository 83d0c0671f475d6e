/*
 * A hidden, minimized form drives Saitek Flight Instrument Panels through DirectOutput and feeds
 * them flight data read over SimConnect. On load it reads the gauge definitions and the saved
 * per-device state, registers gauge images, creates one page per gauge on each matching device,
 * maps button and click event names to SimConnect client events, and builds a single 100-double
 * data definition. Two WinForms timers then run on the UI thread: the data timer asks for one
 * snapshot of the user aircraft at a time, and the display timer turns each device's page bitmap
 * into bottom-up BGR bytes and sends it. Page changes and stop requests pass through concurrent
 * queues that the timers drain, and closing writes each device's gauge and LED state back to the
 * XML state file.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Serialization;
using DirectOutputCSharpWrapper;
using TormeLia.SaitekPanels.DirectOutputAPI;
using TormeLia.SaitekPanels.XmlConfiguration;
using DrawingColor = System.Drawing.Color;
using DrawingFont = System.Drawing.Font;
using DrawingBrush = System.Drawing.Brush;
using TormeLia.Scripting;

namespace TormeLia.SaitekPanels
{
public partial class FIPHandler : System.Windows.Forms.Form
{
	/// <summary>
	/// Device type GUID compared in OnEnumerateDevice; a device reporting any other type is not
	/// added to devices.
	/// </summary>
	public static readonly Guid FipGuid = new Guid("3e083cd8-6a37-4a58-80a8-3d6a2c07513e");
	/// <summary>
	/// Both callbacks are kept in fields so the delegate objects stay reachable while DirectOutput
	/// holds them for its native calls.
	/// </summary>
	private DirectOutput.PageCallback OnPageChanged;
	private DirectOutput.SoftButtonCallback OnButtonPress;

	/// <summary>
	/// Window message id handed to the SimConnect constructor and matched again in DefWndProc, so
	/// both must use this one value (0x0402 + 0x0403 = 0x0805).
	/// </summary>
	const int WM_USER_SIMCONNECT = 0x0402 + 0x0403 ;
	private Microsoft.FlightSimulator.SimConnect.SimConnect simconnect = null;

#region Direct Out
	private DirectOutput directOutput;
	/// <summary>
	/// Keyed by the native device handle, which is the same pointer the page and button callbacks
	/// receive; it stays null unless Load found gauges.
	/// </summary>
	private Dictionary<IntPtr, FipDevice> devices;
#endregion

#region DrawingItems
	private const int PixelWidth = 4;
	/// <summary>
	/// A 32bpp ARGB lock lays out each pixel as four bytes in B, G, R, A order, which GetScreen
	/// relies on when it picks bytes 0 to 2.
	/// </summary>
	private const System.Drawing.Imaging.PixelFormat PiFo = System.Drawing.Imaging.PixelFormat.Format32bppArgb;
#endregion

	/// <summary>
	/// Set only when the profile has a gauge section; FormClosing writes the state file only when
	/// this is non-null.
	/// </summary>
	private string stateFile;
#region Simconnect Data
	/// <summary>
	/// Maps an event name to the client event id it was mapped to, numbered upward from
	/// FIP_BUTTON_EVENTS_BASE by initDataRequest.
	/// </summary>
	private Dictionary<string, EVENTS> eventList = new Dictionary<string,EVENTS>();
	/// <summary>
	/// Maps a full variable token, header through closing parenthesis, to its 1-based slot in the
	/// data definition, so slot 1 is read from val1.
	/// </summary>
	private Dictionary<string, int> variableList = new Dictionary<string, int>();
	private List<FlightSimGauge> gaugeList = new List<FlightSimGauge>();
	/// <summary>
	/// Latest snapshot, replaced whole by each data reply and passed to every device's GetPage on
	/// each display tick.
	/// </summary>
	private variableDataStruct sus;
#endregion
	/// <summary>
	/// Each value is read as a rate in Hz: DataTimer_Tick sets the interval to 1000 / value, so 20
	/// gives 50 ms; a 0 is dequeued and ignored.
	/// </summary>
	public readonly ConcurrentQueue<int> _refreshRateRequest = new ConcurrentQueue<int>();
	/// <summary>
	/// Any queued value makes the next timer tick stop both timers and close the form.
	/// </summary>
	public readonly ConcurrentQueue<bool> _stop = new ConcurrentQueue<bool>();
	/// <summary>
	/// Filled by PageHandler so devices is changed inside the display tick and not inside the
	/// callback.
	/// </summary>
	public readonly ConcurrentQueue<PageChange> _pageChange = new ConcurrentQueue<PageChange>();

	private System.Windows.Forms.Timer dataTimer;
	private System.Windows.Forms.Timer displayTimer;

	/// <summary>
	/// GetScreen writes Width * Height * 3 bytes, so a page bitmap must have at most 230400 / 3 =
	/// 76800 pixels.
	/// </summary>
	private byte[] displayBuffer = new byte[230400];
	private Definitions profile = Definitions.Instance;
	/// <summary>
	/// Once true, DefWndProc drops every message and data replies are ignored.
	/// </summary>
	private bool AppIsStopping = false;
	private bool simpaused = false;
	private SaiFlightFip fipState;
	/// <summary>
	/// True while a one-shot data request is unanswered; cleared by the data reply or by the
	/// scblock count in DataTimer_Tick.
	/// </summary>
	private bool sclock;
	/// <summary>
	/// Counts data ticks spent waiting; it is not reset when a reply arrives, so the count carries
	/// over between requests.
	/// </summary>
	private int scblock;

	#region simconnect stuff
	public enum DATA_REQUESTS
	{
		NO_REQUEST,
		USER_DATA_LOOP
	};
	public enum DEFINITIONS
	{
		VARIABLE_DATA
	};

	/// <summary>
	/// PAUSE is the id the Pause system event is subscribed under; button and click events are
	/// numbered from 100 upward.
	/// </summary>
	public enum EVENTS
	{
		PAUSE,

		FIP_BUTTON_EVENTS_BASE = 100,
		FIP_BUTTON_EVENTS_END = 199
	};

	/// Define a structure to get the number back from the aircraft - the variable here must match the context it it is used.
	[StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Ansi)]
	public struct variableDataStruct   //This one is a Data Table
	{    
		/// <summary>
		/// The 100 fields match the 100 FLOAT64 entries of VARIABLE_DATA in order; initDataRequest
		/// pads the definition to 100 entries so the reply fills this layout.
		/// </summary>
		public double val1;
public double val2;
public double val3;
public double val4;
public double val5;
public double val6;
public double val7;
public double val8;
public double val9;
public double val10;

		public double val11;
		public double val12;
		public double val13;
		public double val14;
		public double val15;
		public double val16;
		public double val17;
		public double val18;
		public double val19;
		public double val20;

		public double val21;
		public double val22;
		public double val23;
		public double val24;
		public double val25;
		public double val26;
		public double val27;
		public double val28;
		public double val29;
		public double val30;

		public double val31;
		public double val32;
		public double val33;
		public double val34;
		public double val35;
		public double val36;
		public double val37;
		public double val38;
		public double val39;
		public double val40;

		public double val41;
		public double val42;
		public double val43;
		public double val44;
		public double val45;
		public double val46;
		public double val47;
		public double val48;
		public double val49;
		public double val50;

		public double val51;
		public double val52;
		public double val53;
		public double val54;
		public double val55;
		public double val56;
		public double val57;
		public double val58;
		public double val59;
		public double val60;

		public double val61;
		public double val62;
		public double val63;
		public double val64;
		public double val65;
		public double val66;
		public double val67;
		public double val68;
		public double val69;
		public double val70;

		public double val71;
		public double val72;
		public double val73;
		public double val74;
		public double val75;
		public double val76;
		public double val77;
		public double val78;
		public double val79;
		public double val80;

		public double val81;
		public double val82;
		public double val83;
		public double val84;
		public double val85;
		public double val86;
		public double val87;
		public double val88;
		public double val89;
		public double val90;

		public double val91;
		public double val92;
		public double val93;
		public double val94;
		public double val95;
		public double val96;
		public double val97;
		public double val98;
		public double val99;
		public double val100;

	};

	 /// <summary>
	 /// Bit values of the soft button mask: buttons 1 to 6 take bits 5 to 10 and the two rotary
	 /// dials the lower bits.
	 /// </summary>
	 private enum FIPButtons 
     { 
        NO_BUTTON = 0x00, 
		BUTTON_1 =32,
		BUTTON_2 = 64,
		BUTTON_3 = 128,
		BUTTON_4 = 256,
		BUTTON_5 = 512,
		BUTTON_6 = 1024,

		ROT_1_LEFT = 16,
		ROT_1_RIGHT = 8,
		ROT_2_LEFT = 4,
		ROT_2_RIGHT = 2
	}

	/// <summary>
	/// Every mapped client event is added to this group, and ButtonHandler transmits through it.
	/// </summary>
	public enum NOTIFICATION_GROUPS
	{	//The Event List
		EVENTS_GROUP
	}


#endregion

	/// <summary>
	/// The 1×1 borderless window gives SimConnect a handle to post messages to and hosts the
	/// timers; neither timer starts until Load has found gauges.
	/// </summary>
	public FIPHandler()
	{
		InitializeComponent();

		ShowInTaskbar = false;
		Width = 1;
		Height = 1;
		FormBorderStyle = FormBorderStyle.None;
		this.Load += new System.EventHandler(this.FIPHandler_Load);
		this.FormClosing += new FormClosingEventHandler(this.FIPHandler_FormClosing);

		displayTimer = new System.Windows.Forms.Timer();
		displayTimer.Interval = 100;
		displayTimer.Tick += new System.EventHandler(this.DisplayTimer_Tick);

		dataTimer = new System.Windows.Forms.Timer();
		// For example, a profile rate of 10 Hz gives a 100 ms data interval.
		dataTimer.Interval = 1000 / profile.SimConnectRefreshRateHz;
		dataTimer.Tick += new System.EventHandler(this.DataTimer_Tick);

		OnPageChanged = new DirectOutput.PageCallback(PageHandler);
		OnButtonPress = new DirectOutput.SoftButtonCallback(ButtonHandler);

	}

	// Do the Display Timer.
	private void DisplayTimer_Tick(object sender, EventArgs e)
	{
		try
		{
			// The tick's own run time is measured to adapt the timer interval below.
			long tickStart = DateTime.Now.Ticks;
			bool stop;


			// A stop queued by DefWndProc, a data reply or another thread is handled here on the
			// UI thread; Close raises FormClosing, which does the cleanup.
			if (_stop.TryDequeue(out stop))
			{
				AppIsStopping = true;
				displayTimer.Stop();
				dataTimer.Stop();
				Close();
				return;
			}
			PageChange pageCh;
			// One page change is applied per tick, and leftovers wait for later ticks; a
			// deactivated page arrives as -1. Clearing ledsOn lets the LED pass below run again
			// for the new page.
			if (_pageChange.TryDequeue(out pageCh))
			{
				// Update our Display Lists.
				devices[pageCh.device].currentPage = pageCh.page;
				devices[pageCh.device].ledsOn = false;
			}
			foreach (FipDevice dev in devices.Values)
			{
				try
				{
					// A null bitmap means nothing to draw for this device, so neither image nor
					// LEDs are sent.
					Bitmap screen = dev.GetPage(sus, variableList);
					if (screen != null)
					{
						GetScreen(screen, displayBuffer);
						directOutput.SetImage(dev.devPtr, dev.currentPage, 0, displayBuffer);
						// ledState 0 lights one LED per configured button, numbered from 1, so
						// three buttons light LEDs 1 to 3; ledsOn keeps this from being resent
						// every tick.
						if (dev.ledState == 0 && !dev.ledsOn)
						{
								try
								{
									int i = 1;
									foreach (FlightSimGaugeButton bt in dev.CurrentGauge.buttons)
									{
										directOutput.SetLed(dev.devPtr, dev.currentPage, i++, 1);
									}
									dev.ledsOn = true;			
								}
								catch 
								{
									;
								}
						}

						// ledState 1 turns the same LEDs off once and clears ledsOn.
						if (dev.ledState == 1 && dev.ledsOn)
						{
							try
							{
								int i = 1;
								foreach (FlightSimGaugeButton bt in dev.CurrentGauge.buttons)
								{
									directOutput.SetLed( dev.devPtr, dev.currentPage, i++, 0);
								}
								dev.ledsOn = false;			
							}
							catch 
							{
								;
							}
						}
					}
				}
				catch
				{
				}
			}
			// The interval follows the drawing time with a 100 ms floor and 10 ms hysteresis: a
			// 250 ms draw at 100 ms moves it to 250, a later 40 ms draw moves it back to 100, and
			// a 105 ms draw at 100 leaves it unchanged.
			TimeSpan delta = new TimeSpan(DateTime.Now.Ticks - tickStart);
			if (delta.TotalMilliseconds < 100 || (delta.TotalMilliseconds <   displayTimer.Interval && Math.Abs(delta.TotalMilliseconds - displayTimer.Interval) > 10))
			{
				int interval = delta.TotalMilliseconds < 100 ? 100 : Convert.ToInt32(delta.TotalMilliseconds);
				if (interval != displayTimer.Interval)
				{
					// The timer is stopped and restarted so the new interval takes effect.
					displayTimer.Stop();
					displayTimer.Interval = interval;
					displayTimer.Start();
				}
			}
			else if (delta.TotalMilliseconds > 100 &&  Math.Abs(delta.TotalMilliseconds - displayTimer.Interval) > 10)
			{
				displayTimer.Stop();
				displayTimer.Interval = Convert.ToInt32(delta.TotalMilliseconds);
				displayTimer.Start();
			}
		}
		catch (Exception err)
		{
		}

	}

	// do the Data Timer...
	private void DataTimer_Tick(object sender, EventArgs e)
	{
		try
		{
			bool stop;
			// Either timer can carry out a shutdown, and AppIsStopping stops this tick from
			// running again after the display tick started one.
			if (AppIsStopping || _stop.TryDequeue(out stop))
			{
				AppIsStopping = true;
				displayTimer.Stop();
				dataTimer.Stop();
				Close();
				return;
			}
			// No requests go out while the simulator reports a pause.
			if (!simpaused)
			{
				if (!sclock)
				{
					// PERIOD.ONCE asks for a single snapshot of the user aircraft; the reply comes
					// as a window message and reaches simconnect_OnRecvSimobjectData, which clears
					// sclock.
					simconnect.RequestDataOnSimObject(DATA_REQUESTS.USER_DATA_LOOP, DEFINITIONS.VARIABLE_DATA, Microsoft.FlightSimulator.SimConnect.SimConnect.SIMCONNECT_OBJECT_ID_USER, Microsoft.FlightSimulator.SimConnect.SIMCONNECT_PERIOD.ONCE, Microsoft.FlightSimulator.SimConnect.SIMCONNECT_DATA_REQUEST_FLAG.DEFAULT, 0, 0, 0);
					sclock = true;
				}
				else
				{
					// With a reply outstanding, the fourth waiting tick (scblock reaching 4)
					// clears the lock so the next tick requests again.
					scblock += 1;
					if (scblock > 3)
					{
						scblock = 0;
						sclock = false;
					}
				}
			}
			int newtimeinMS;
			// Restarting the timer applies the new interval; a 0 is skipped.
			if (_refreshRateRequest.TryDequeue(out newtimeinMS) && newtimeinMS != 0)
			{
				dataTimer.Stop();
				dataTimer.Interval = 1000 / newtimeinMS;
				dataTimer.Start();
			}

		}
		catch
		{
			;
		}
	}

	// Clean up
	private void FIPHandler_FormClosing( object sender, FormClosingEventArgs e)
	{
		// Timers stop first so no tick runs against devices being disposed.
		displayTimer.Stop();
		dataTimer.Stop();

		if (fipState != null && devices != null)
		{
			// The list is rebuilt from connected devices, so saved entries for devices not
			// attached this session are dropped.
			fipState.fiplist.Clear();
			foreach (FipDevice dev in devices.Values)
			{
				FipState fips = new FipState();
				fips.Serial = dev.serial;
				// The gauge file name is what OnEnumerateDevice matches on the next start to
				// choose the active page; "None" when no gauge is shown.
				fips.Name = (dev.CurrentGauge != null ? dev.CurrentGauge.File : "None");
				fips.LedState = dev.ledState;
				fipState.fiplist.Add(fips);
				// The device is disposed after its state has been read.
				dev.Dispose();
			}
		}
		if (stateFile != null)
		{
			XmlSerializer xs = new XmlSerializer(typeof(SaiFlightFip));
			StreamWriter sw = new StreamWriter(stateFile);
			xs.Serialize(sw, fipState);
			sw.Close();
		}
		// A Dispose failure is swallowed so DirectOutput still gets deinitialized.
		if (simconnect != null )
		{
			try
			{
				simconnect.Dispose();
			}
			catch
			{
				;
			}
		}
		try
		{
			if (directOutput != null)
			{
				directOutput.Deinitialize();
			}
		}
		catch 
		{
			;
		}
	}


	//Load and initialize
	private void FIPHandler_Load(object sender, EventArgs e)
	{
		WindowState = FormWindowState.Minimized;
		sclock = false;
		try
		{
			// Becomes true once at least one gauge definition file is found and parsed; without
			// any, the form closes.
			bool hasGauges = false;
			if (profile.saitekGauges != null)
			{
				if (profile.saitekGauges != null && profile.saitekGauges.config != null && profile.saitekGauges.config.GaugeList != null)
				{
					foreach (FlightSimGauge fs in profile.saitekGauges.config.GaugeList)
					{
						// Each gauge gets the base folder so a "Relative" file can be resolved
						// below.
						fs.baseFolder = profile.saitekGauges.baseFolder;
						gaugeList.Add(fs);
					}
				}
				stateFile = System.IO.Path.Combine(profile.saitekConfigPath, "SaiFlightFip.xml");;
				if (File.Exists(stateFile))
				{
					XmlSerializer xs = new XmlSerializer(typeof(SaiFlightFip));
					using (StreamReader reader = new StreamReader(stateFile))
					{
						fipState = (SaiFlightFip)xs.Deserialize(reader);
					}
				}
				// A missing or empty state file still leaves a usable empty list for getFipState
				// and FormClosing.
				if (fipState == null || fipState.fiplist == null)
				{
					fipState = new SaiFlightFip();
					fipState.fiplist = new List<FipState>();
				}
			}
			foreach (FlightSimGauge fs in gaugeList)
			{
				XmlSerializer xgd = new XmlSerializer(typeof(GaugeDefinition));
				FileInfo fi = null;
				// "Relative" combines baseFolder with File; any other RootFolder uses File as
				// given.
				if (fs.RootFolder.Equals("Relative"))
				{
					fi = new FileInfo(Path.Combine(fs.baseFolder, fs.File));

				}
				else
				{
					fi = new FileInfo(fs.File);
				}
				if (fi != null && fi.Exists)
				{
					using (StreamReader reader = new StreamReader(fi.FullName))
					{
						fs.gaugeDef = (GaugeDefinition)xgd.Deserialize(reader);
						if (fs.gaugeDef.background != null)
						{
							// Images are looked up in a "1024" folder beside the gauge file, so
							// image x.png of a gauge at <folder>\a.xml resolves to
							// <folder>\1024\x.png.
							string nam = Path.Combine(fi.Directory.FullName, "1024");
							nam = Path.Combine(nam, fs.gaugeDef.background.Name);
							ImageManager.Instance.RegisterImage(IMAGE_REQUESTER.HARDWARE_FIP, nam, fs.gaugeDef.background);
						}
						foreach (Element el in fs.gaugeDef.elements)
						{
							if (el.Image != null)
							{
								string nam = Path.Combine(fi.Directory.FullName, "1024");
								nam = Path.Combine(nam, el.Image.Name);
								ImageManager.Instance.RegisterImage(IMAGE_REQUESTER.HARDWARE_FIP, nam, el);
							}
							if (el.MaskImage != null)
							{
								string nam = Path.Combine(fi.Directory.FullName, "1024");
								nam = Path.Combine(nam, el.MaskImage.Name);
								ImageManager.Instance.RegisterImage(IMAGE_REQUESTER.HARDWARE_FIP, nam, el.MaskImage);
							}
						}
						hasGauges = true;
					}
				}

			}
			if (hasGauges)
			{
				// Order matters: DirectOutput is initialized and enumerated, which fills devices;
				// SimConnect opens on this window's handle; definitions are built; and only then
				// do the timers start.
				directOutput = new DirectOutput("DirectOutput.dll");
				directOutput.Initialize("LLAO");
				devices = new Dictionary<IntPtr, FipDevice>();
				directOutput.Enumerate(OnEnumerateDevice);
				simpaused = false;
				simconnect = new Microsoft.FlightSimulator.SimConnect.SimConnect("LaaoFipHandler", Handle, (UInt32)WM_USER_SIMCONNECT, null, 0);
				initDataRequest();
				dataTimer.Start();
				displayTimer.Start();
			}
			else
			{
				Close();
			}
		}
		catch (Exception err)
		{
			// Any load failure is logged and the form closes instead of running half set up.
			profile.logIt("Error in FipHandler Load: " +err.Message);
			Close();
		}
	}

	/// <summary>
	/// Called by Enumerate once per attached device; each FIP gets one page per gauge, in gaugeList
	/// order.
	/// </summary>
	private void OnEnumerateDevice(IntPtr device, IntPtr target)
	{
		if (directOutput.GetDeviceType(device).Equals(FipGuid))
		{
			string serial = directOutput.GetDeviceSerial(device);
			FipDevice fipDevice = new FipDevice(serial, device);
			directOutput.RegisterPageCallback(device, OnPageChanged);
			directOutput.RegisterSoftButtonCallback(device, OnButtonPress);
			int pageCount = 0;
			// Without saved state the first page is added active; with saved state the page whose
			// gauge file matches the saved name is the active one. With gauges A, B, C and saved
			// B, pages 0 to 2 are added with page 1 active and currentPage 1; if no name matches,
			// no page is added active.
			int initialPage = 1;
			FipState faps = getFipState(serial);
			if (faps != null)
			{
				initialPage = 0;
				fipDevice.ledState = faps.LedState;
				fipDevice.fontSize = faps.fontSize;
			}
			// A missing or zero saved font size falls back to 10.
			if (fipDevice.fontSize == 0.0f)
			{
				fipDevice.fontSize = 10.0f;
			}
			fipDevice.AddGaugeList(gaugeList);
			foreach (FlightSimGauge gauge in fipDevice.GaugeList)
			{
				if (faps != null && faps.Name.Equals(gauge.File))
				{
					initialPage = 1;
					fipDevice.currentPage = pageCount;
				}
				directOutput.AddPage(device, pageCount++, initialPage);
				if (initialPage == 1)
				{
					initialPage = 0;
				}
			}
			devices.Add(device, fipDevice);
		}
	}

	/// <summary>
	/// Returns the first saved entry with this serial, or null if none; fipState must already
	/// exist.
	/// </summary>
	private FipState getFipState(string serial)
	{
		foreach (FipState fs in fipState.fiplist)
		{
			if (fs.Serial.Equals(serial))
			{
				return fs;
			}
		}
		return null;
	}
	// Handle Buttons from FIP
	private void ButtonHandler(IntPtr device, uint button, IntPtr target)
	{
		try
		{
			// A mask of 0 is skipped.
			if (button > 0) 
			{
				// GetButtonPress turns the bit mask into an event name and whether that button was
				// active.
				ButtonPress btn = devices[device].GetButtonPress(button);
				EVENTS evnt;
				if (btn.evtStr != null && eventList.TryGetValue(btn.evtStr, out evnt))
				{
					// The data sent is 0 when the button was active and 1 otherwise.
					if (btn.wasActive)
					{
						simconnect.TransmitClientEvent( Microsoft.FlightSimulator.SimConnect.SimConnect.SIMCONNECT_OBJECT_ID_USER,
														evnt, 
														0,
														NOTIFICATION_GROUPS.EVENTS_GROUP, 
														Microsoft.FlightSimulator.SimConnect.SIMCONNECT_EVENT_FLAG.DEFAULT);
					}
					else
					{
						simconnect.TransmitClientEvent( Microsoft.FlightSimulator.SimConnect.SimConnect.SIMCONNECT_OBJECT_ID_USER,
														evnt,
														1,
														NOTIFICATION_GROUPS.EVENTS_GROUP,
														Microsoft.FlightSimulator.SimConnect.SIMCONNECT_EVENT_FLAG.DEFAULT);				
					}
				}
				else if (btn.evtStr != null && profile.IsScript(btn.evtStr))
				{
					ScriptHandler.Instance.ExecuteRemoteScript(btn.evtStr, 1);
				}
			}
		}
		catch 
		{
			// Failures such as an unknown device handle are swallowed so the callback returns
			// normally.
			;
		}
	}

	// handle Page Changes
	private void PageHandler(IntPtr device, int page, bool activated, IntPtr target)
	{
		if (activated)
		{
			PageChange pgCh = new PageChange();
			pgCh.device = device;
			pgCh.page = page;
			_pageChange.Enqueue(pgCh);
		}
		else
		{
			PageChange pgCh = new PageChange();
			pgCh.device = device;
			// A deactivated page is queued as -1, which the display tick stores as that device's
			// current page.
			pgCh.page = -1;
			_pageChange.Enqueue(pgCh);
		}
	}

	/// <summary>
	/// Get the screen from the Bitmap.
	/// RGB needs to be flipped upside down 
	/// No Alpha needed
	/// </summary>
	/// <param name="image">Bitmap to convert</param>
	/// <param name="displayBuffer">Buffer to return the data in</param>
	private void GetScreen(Bitmap image, byte[] displayBuffer)
	{
		// Rows are written bottom-up and alpha is dropped: each 4-byte pixel gives its B, G, R
		// bytes, packed at Width * 3 bytes per row. For a 2-pixel-wide, 3-row bitmap, row 0 goes
		// to offset 2 * 2 * 3 = 12.
		System.Drawing.Imaging.BitmapData bitmapData = image.LockBits(new Rectangle(0, 0, image.Width, image.Height), System.Drawing.Imaging.ImageLockMode.ReadOnly, PiFo);
		try
		{
			int i = bitmapData.Height - 1;
			byte[] rowBuffer = new byte[bitmapData.Stride];
			for (int row = 0; row < bitmapData.Height; row++)
			{
				int offset = 0;
				int idx = i * bitmapData.Width * 3;
				// Each row is copied out whole, Stride bytes, before its bytes are picked.
				Marshal.Copy(bitmapData.Scan0 + (row * bitmapData.Stride), rowBuffer, 0, bitmapData.Stride);
				for (int pix = 0; pix < bitmapData.Width; pix++)
				{
					displayBuffer[idx + offset++] = rowBuffer[pix * 4];  //B
					displayBuffer[idx + offset++] = rowBuffer[pix * 4 + 1];  //G
					displayBuffer[idx + offset++] = rowBuffer[pix * 4 + 2];  //R
				}
				i--;
			}
		}
		finally
		{
			image.UnlockBits(bitmapData);
		}
	}

	#region SimConnect Funcitons
	/// <summary>
	/// Event names are mapped and variables collected in gauge order, and every data definition
	/// entry is added before the struct is registered, so slot n of variableList lines up with
	/// valn.
	/// </summary>
	private void initDataRequest()
	{
		try
		{
			// listen to quit and exception msg
			simconnect.OnRecvQuit += new Microsoft.FlightSimulator.SimConnect.SimConnect.RecvQuitEventHandler(simconnect_OnRecvQuit);
			simconnect.OnRecvException += new Microsoft.FlightSimulator.SimConnect.SimConnect.RecvExceptionEventHandler(simconnect_OnRecvException);
			simconnect.SubscribeToSystemEvent(EVENTS.PAUSE, "Pause");			
			int varcount = 1;
			// set all the variable monitoring here in this one big lump.
			EVENTS seed = EVENTS.FIP_BUTTON_EVENTS_BASE;
			foreach (FlightSimGauge gaug in gaugeList)
			{
				foreach (FlightSimGaugeButton btn in gaug.buttons)
				{
					try
					{
						if (btn.Event != null && btn.Event.Trim().Length > 0 && !eventList.ContainsKey(btn.Event))
						{
							eventList.Add(btn.Event, seed);
							simconnect.MapClientEventToSimEvent(seed, btn.Event);
							simconnect.AddClientEventToNotificationGroup(NOTIFICATION_GROUPS.EVENTS_GROUP, seed, false);
							seed++;
						}
					}
					catch 
					{
						;
					}
				}
				if (gaug.gaugeDef != null && gaug.gaugeDef.mouses != null)
				{
					foreach (Mouse mse in gaug.gaugeDef.mouses)
					{
						if (mse.areas != null)
						{
							foreach (Area ar in mse.areas)
							{
								if (ar.areas != null)
								{
									// Only clicks on second-level areas, those nested inside a
									// mouse area, are mapped.
									foreach (Area arr in ar.areas)
									{
										try
										{
											if (arr.Click != null && arr.Click.Event != null && arr.Click.Event.Trim().Length > 0 && !eventList.ContainsKey(arr.Click.Event))
											{
												eventList.Add(arr.Click.Event, seed);
												simconnect.MapClientEventToSimEvent(seed, arr.Click.Event);
												simconnect.AddClientEventToNotificationGroup(NOTIFICATION_GROUPS.EVENTS_GROUP, seed, false);
												seed++;
											}
										}
										catch 
										{
											;
										}
									}
								}
							}
						}
					}
					foreach (Element el in gaug.gaugeDef.elements)
					{
						if (el.Shift != null)
						{
							varcount = ParseVariables(el.Shift.Value, varcount);
						}
						if (el.Rotate != null)
						{
							varcount = ParseVariables(el.Rotate.Value, varcount);
						}
						if (el.GaugeText != null)
						{
							varcount = ParseVariables(el.GaugeText.Value, varcount);
						}
						if (el.Visible != null)
						{
							// Visible gets a fresh Value built from its RPN so it can be scanned
							// like the other element values.
							el.Visible.Value = new Value();
							el.Visible.Value.RPN = el.Visible.RPN;
							varcount = ParseVariables(el.Visible.Value, varcount);
						}
					}
				}
			}

			/// A couple more places holders to make sure text gauges don't mess up the
			/// assignments.
			while (varcount <= 100)
			{
				simconnect.AddToDataDefinition(DEFINITIONS.VARIABLE_DATA, "Plane Altitude", "feet", Microsoft.FlightSimulator.SimConnect.SIMCONNECT_DATATYPE.FLOAT64, 0.0f, Microsoft.FlightSimulator.SimConnect.SimConnect.SIMCONNECT_UNUSED);
				varcount++;
			}


			// register the sim connect structures
			simconnect.RegisterDataDefineStruct<variableDataStruct>(DEFINITIONS.VARIABLE_DATA); // this is in a Data Definition table
			// The event and data handlers are attached last, after the definition is complete.
			simconnect.OnRecvEvent += new Microsoft.FlightSimulator.SimConnect.SimConnect.RecvEventEventHandler(simconnect_OnRecvEvent);
			simconnect.OnRecvSimobjectData += new Microsoft.FlightSimulator.SimConnect.SimConnect.RecvSimobjectDataEventHandler(simconnect_OnRecvSimobjectData);
		}
		catch 
		{
			;
		}
	}

	// Collect the variables of a value for every variable header...
	private int ParseVariables(Value val, int varcount)
	{
		int v = varcount;
		if (val != null)
		{
			foreach (String str in Definitions.varGetHeaders)
			{
				v = AddVariable(val, v, str);
			}
		}
		return v;
	}

	/// <summary>
	/// Finds each header occurrence in the RPN text, takes the token up to the next ")", and
	/// records it in variablesInRPN; a new non-local token takes slot varcount and the next is
	/// returned.
	/// </summary>
	private int AddVariable(Value val, int varcount, string varHeader)
	{
		int v = varcount;
		if (val != null)
		{
			if (val.variablesInRPN == null)
			{
				val.variablesInRPN = new List<string>();
			}
			int start = val.RPN.IndexOf(varHeader);
			while (start >= 0)
			{
				int end = val.RPN.IndexOf(")", start);
				String tmp = val.RPN.Substring(start, end - start + 1);
				// Local variables go into MainWindow.LocalVariables, holding a string when the
				// token carries ", String" and a number otherwise; they take no definition slot.
				if (varHeader.Equals("(L:"))
				{
					if (tmp.Contains(", String"))
					{
						// String Variable
						if (!MainWindow.LocalVariables.ContainsKey(tmp))
						{
							MainWindow.LocalVariables.Add(tmp, new LVarValue(""));
						}
					}
					else
					{
						// numeric Local Variable
						if (!MainWindow.LocalVariables.ContainsKey(tmp))
						{
							MainWindow.LocalVariables.Add(tmp, new LVarValue(0.0));
						}
					}
					if (!val.variablesInRPN.Contains(tmp))
					{
						val.variablesInRPN.Add(tmp);
					}
				}
				else
				{
					String[] tmps = tmp.Split(',');
					// A token must split into exactly a name and a unit; with a three-character
					// header, (A:PLANE ALTITUDE, feet) gives name "PLANE ALTITUDE", unit "feet".
					if (tmps.Length == 2)
					{
						if (!variableList.ContainsKey(tmp))
						{
							String tm = tmps[0].Substring(3).Trim();
							String un = tmps[1].Substring(0, tmps[1].Length - 1).Trim();
							simconnect.AddToDataDefinition( DEFINITIONS.VARIABLE_DATA, 
								tm, 
								un, 
								Microsoft.FlightSimulator.SimConnect.SIMCONNECT_DATATYPE.FLOAT64, 
								0.0f, 
								Microsoft.FlightSimulator.SimConnect.SimConnect.SIMCONNECT_UNUSED);
							variableList.Add(tmp, v);
							v++;
						}
						val.variablesInRPN.Add(tmp);
					}
				}
				// The search resumes at the closing parenthesis, so each occurrence is visited
				// once.
				start = val.RPN.IndexOf(varHeader, end);
			}
		}
		return v;
	}
	// Override the WndProc function to make this window handle the SimConnect Messages
	protected override void DefWndProc(ref Message m)
	{
		if (AppIsStopping)
		{
			return;
		}
		try
		{
			if (m.Msg == WM_USER_SIMCONNECT)
			{
				if (simconnect != null && !AppIsStopping)
				{
					simconnect.ReceiveMessage();
				}
			}
			else
			{
				base.DefWndProc(ref m);
			}
		}
		catch 
		{
			// Any dispatch failure queues a stop, which the next timer tick carries out.
			_stop.Enqueue(true);
		}
	}

	// Receive Event Messages into the Application from Simconnect
	private void simconnect_OnRecvEvent(Microsoft.FlightSimulator.SimConnect.SimConnect sender, Microsoft.FlightSimulator.SimConnect.SIMCONNECT_RECV_EVENT recEvent)
	{
		if (recEvent.uEventID == (uint)EVENTS.PAUSE)
		{
			// The Pause event carries 1 for paused; any other value resumes requests.
			if (recEvent.dwData == 1)
			{
				simpaused = true;
			}
			else
			{
				simpaused = false;
			}
		}

	}


	void simconnect_OnRecvException(Microsoft.FlightSimulator.SimConnect.SimConnect sender, Microsoft.FlightSimulator.SimConnect.SIMCONNECT_RECV_EXCEPTION data)
	{
		;
	}	

		private void simconnect_OnRecvSimobjectData(Microsoft.FlightSimulator.SimConnect.SimConnect sender, Microsoft.FlightSimulator.SimConnect.SIMCONNECT_RECV_SIMOBJECT_DATA data)
		{
			if (AppIsStopping)
			{
				return;
			}
			try
			{
				if (data.dwRequestID == (uint)DATA_REQUESTS.USER_DATA_LOOP)
				{
					// start of get a heap of variables
					// This populates all the variables with updated values
					// using the following definition:
					sus = (variableDataStruct)((Object[])data.dwData)[0];
					sclock = false;
				}
			}
			catch (Exception error)
			{
				// A marshaling failure queues a stop.
				if (error.StackTrace.Contains("InteropServices.Marshal"))
				{
					_stop.Enqueue(true);
				}
			}

		}

		private void simconnect_OnRecvQuit(Microsoft.FlightSimulator.SimConnect.SimConnect sender, Microsoft.FlightSimulator.SimConnect.SIMCONNECT_RECV data)
		{
			// With the handle cleared, DefWndProc stops dispatching, and the data tick's next
			// request fails inside its own catch.
			simconnect = null;
		}
		#endregion
}
#region FIPHandler.Designer.cs
partial class FIPHandler
{
	#region Windows Form Designer generated code

	/// <summary>
	/// Required method for Designer support - do not modify
	/// the contents of this method with the code editor.
	/// </summary>
	private void InitializeComponent()
	{
		this.SuspendLayout();
		// 
		// FIPHandler
		// 
		this.ClientSize = new System.Drawing.Size(1, 1);
		this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
		this.Name = "FIPHandler";
		this.Text = "FipHandler";
		this.WindowState = System.Windows.Forms.FormWindowState.Minimized;
		this.ResumeLayout(false);

	}

	#endregion
}
#endregion
}
