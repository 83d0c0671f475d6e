/*
 * Links hardware panels to simulator state through an abstract HID panel base, a panel-event
 * assignment type and a shared store of simulator values. Each panel takes the store singleton in
 * its constructor. Connect opens the device and tracks insertion and removal, and Initialize
 * starts a 60 ms timer and a chained report read. On each tick the subclass fills displayBuffer,
 * and the base writes it as a feature report when it differs from the last one; each input report
 * whose byte sum differs from the last goes to the subclass's ProcessInput. SaitekEvent pairs a
 * panel event with a simulator event, a variable or an integer, and is ordered and matched by the
 * panel event alone.
 */
using HidLibrary;
using TormeLia.SaitekPanels.DirectOutputAPI;
using Microsoft.FlightSimulator.SimConnect;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Timers;

namespace TormeLia.SaitekPanels
{
/// <summary>
/// CompareTo and Equals look only at sevent, so sorting and matching treat two assignments of the
/// same panel event as equal whatever they trigger.
/// </summary>
public class SaitekEvent : IComparable<SaitekEvent>, IEquatable<SaitekEvent>
{

	public SAITEK_EVENTS sevent;
	public SaitekFlightSimEvent downEvent;
	public SaitekFlightSimVariable setVariable;
	/// <summary>
	/// Integer carried with the event; only the int constructor sets it, and Clone copies it
	/// separately.
	/// </summary>
	public int uVal;

	public SaitekEvent() {}

	public SaitekEvent(SAITEK_EVENTS evt, SaitekFlightSimEvent fsEvent)
	{
		sevent = evt;
		downEvent = fsEvent;
	}

	public SaitekEvent(SAITEK_EVENTS evt, SaitekFlightSimVariable fsVar)
	{
		sevent = evt;
		setVariable = fsVar;
	}

	public SaitekEvent(SAITEK_EVENTS evt)
	{
		sevent = evt;
	}

	public SaitekEvent(SAITEK_EVENTS evt, int value)
	{
		sevent = evt;
		uVal = value;
	}

	public int CompareTo(SaitekEvent other)
	{
		return sevent.CompareTo(other.sevent);
	}

	/// <summary>
	/// Deep-copies whichever target is set, preferring downEvent when both are present, then copies
	/// uVal, which the target constructors leave at zero.
	/// </summary>
	public SaitekEvent Clone()
	{
		SaitekEvent copy;
		if (downEvent != null) {
			copy = new SaitekEvent(sevent, downEvent.clone());
		}
		else if (setVariable != null) {
			copy = new SaitekEvent(sevent, setVariable.clone());
		}
		else {
			copy = new SaitekEvent(sevent);
		}
		copy.uVal = uVal;
		return copy;
	}

	/// <summary>
	/// When both targets are set, the variable name wins because it is checked second.
	/// </summary>
	public override string ToString()
	{
		string DownEventString = "None";
		if (downEvent != null) {
			DownEventString = downEvent.SimulatorEventName;
		}
		if (setVariable != null) {
			DownEventString = setVariable.SimulatorVariableName;
		}
		return sevent.ToString() + " -> " + DownEventString ?? "";
	}

	public bool Equals(SaitekEvent other)
	{
		return sevent.Equals(other.sevent);
	}
}

/// <summary>
/// Base for one HID panel: it owns the display and last-output buffers, the output timer and the
/// input read chain, while subclasses decode input and build display bytes.
/// </summary>
abstract public class SaitekPanel
{
	// device
	public HidDevice device;
	public SaitekHardwareConfiguration myConfig;

	// flags
	protected bool hasInput;
	protected bool hasDisplay;

	/// <summary>
	/// Filled by SetDisplayBuffer on each tick and written whole as a feature report.
	/// </summary>
	protected byte[] displayBuffer;
	protected int bufferSize;

	protected SimulatorDataStore dataStore;
	protected Definitions profile;
	/// <summary>
	/// When set, the next input report is processed even if its sum matches lastHashCode.
	/// </summary>
	protected bool firstInput;
	/// <summary>
	/// When set, the next tick writes the display without checking BufferChanged.
	/// </summary>
	protected bool firstOutput;
	/// <summary>
	/// Byte sum of the last processed input report.
	/// </summary>
	int lastHashCode;

	/// <summary>
	/// Set and cleared by the insert and remove handlers; while false, OnReport returns before
	/// re-arming, so the read chain stops until Initialize calls ReadReport again.
	/// </summary>
	protected bool _attached;

	System.Windows.Threading.DispatcherTimer inputTimer;
	public bool[] SingleClickEncoders = new bool[2]; //wait for double click on single click encoders

	/// <summary>
	/// Copy of the last displayBuffer seen by BufferChanged, the same length as displayBuffer.
	/// </summary>
	protected byte[] lastOutputbuffer;
	protected bool initialized;
	protected bool displayOn;
	protected bool forceDisplayUpdate;

	protected abstract void Revive();
	protected abstract void ShutDown();
	protected abstract void ProcessInput(byte[] data);
	protected abstract void SetDisplayBuffer();
	protected abstract void ClearDisplay();
	protected abstract void TurnOffDisplay();
	public abstract List<SaitekEvent> GetDefaultAssignments();
	public abstract List<SaitekVariable> GetAvailableVariables();
 /// <summary>
 /// With a null device nothing is set, including inputTimer, so later calls that use device would
 /// fail.
 /// </summary>
 public SaitekPanel(HidDevice device, bool hasDisplay, bool hasInput)
	{
		if(device != null)
		{
			this.device = device;
			this.hasDisplay = hasDisplay;
			this.hasInput = hasInput;

			bufferSize = device.Capabilities.FeatureReportByteLength; // size of buffer
			if (bufferSize <= 1) //Flight Sim Center doesn't show us the correct buffer size, so..
			{
				// A reported length of 0 or 1 becomes 2, so both buffers hold at least two bytes.
				bufferSize = 2;
			}
			displayBuffer = new byte[bufferSize];

			lastOutputbuffer = new byte[bufferSize];

			dataStore = SimulatorDataStore.Instance;
			profile = Definitions.Instance;
			profile.StartupLog("Saitek Panel FeatureBuffer size: " + device.Capabilities.FeatureReportByteLength);

			inputTimer = new System.Windows.Threading.DispatcherTimer();
			// The timer only drives display output, firing about 16 times a second; input arrives
			// through ReadReport.
			inputTimer.Interval = new TimeSpan(0, 0, 0, 0, 60);
			inputTimer.Tick += inputTimer_Tick;

		}
	}

 /// <summary>
 /// Exceptions are swallowed so a failed write does not stop the timer. Because || short-circuits,
 /// BufferChanged is skipped on forced writes, which leaves lastOutputbuffer stale, so the
 /// following tick writes again.
 /// </summary>
 private void inputTimer_Tick(object sender, EventArgs e)
	{

		try
		{
			if (hasDisplay)
			{
				SetDisplayBuffer();
				if (firstOutput || forceDisplayUpdate || BufferChanged())
				{
					device.WriteFeatureData(displayBuffer);
					firstOutput = false;
					forceDisplayUpdate = false;
				}
			}
		}
		catch
		{
		}
	}

 public void Connect()
	{
		device.OpenDevice();
		// Inserted and Removed only fire once MonitorDeviceEvents is true; these handlers keep
		// _attached in step with the device.
		device.Inserted += DeviceAttachedHandler;
		device.Removed += DeviceRemovedHandler;
		device.MonitorDeviceEvents = true;

	}

 /// <summary>
 /// The first call primes Radio and Multi panels from a feature report, and later calls run Revive
 /// instead; both paths then restart the timer and, for input panels, start a new read chain.
 /// </summary>
 public void Initialize()
	{
		if (!initialized)
		{
			initialized = true;
			inputTimer.Stop();
			// Radio Stack and MIP need input initialization to start displaying digits
			if (this is RadioPanel || this is MultiPanel)
			{
				device.ReadFeatureData(out byte[] data, 0);
				byte[] testArray = new byte[3];
				// first input in report is report number 01
				if (data.Length > 3)
				{
					testArray[0] = data[1];
					testArray[1] = data[2];
					testArray[2] = data[3];
				}
				ProcessInput(testArray);
			}
		}
		else
		{
			Revive();
		}
		inputTimer.Start();
		if (hasInput)
		{
			device.ReadReport(OnReport);
		}
	}

 /// <summary>
 /// The timer stops first so no tick rewrites the display after TurnOffDisplay. The ?. covers a
 /// panel built with a null device.
 /// </summary>
 public void Disconnect()
	{
		inputTimer?.Stop();
		if(device != null)
		{
			TurnOffDisplay();
			ShutDown();
			device.Inserted -= DeviceAttachedHandler;
			device.Removed -= DeviceRemovedHandler;
			device.MonitorDeviceEvents = false;
		}
	}

 /// <summary>
 /// Processes only reports that differ from the last by byte sum, then re-arms the read so each
 /// call handles exactly one report.
 /// </summary>
 private void OnReport(HidReport report)
	{
		if (!_attached || report == null || report.Data == null)
		{
			return;
		}

		try
		{
			int hc = BufferHashCode(report.Data);

			if (firstInput || hc != lastHashCode)
			{
				firstInput = false;
				lastHashCode = hc;
				ProcessInput(report.Data);
			}
		}
		catch
		{
		}

		// re-arm for the NEXT report change
		device.ReadReport(OnReport);
	}
	private void DeviceAttachedHandler()
	{
		_attached = true;
	}
	private void DeviceRemovedHandler()
	{
		_attached = false;
	}

	/// <summary>
	/// Plain byte sum, for example {0,5,3} gives 8; at 255 per byte, an int holds millions of bytes
	/// before overflowing.
	/// </summary>
	private int BufferHashCode(byte[] arr)
	{
		int counter = 0;
		for (int i = 0; i < arr.Length; i++)
		{
			counter += arr[i];
		}
		return counter;
	}
	/// <summary>
	/// Reads the bytes big-endian, for example {0x01,0x02,0x03} gives 65536 + 512 + 3 = 66051; any
	/// other length returns 0.
	/// </summary>
	protected int GetIntFromInputBuffer(byte[] data)
	{
		// returns integer from 1, 2 or 3 bytes
		int inType = 0; // value from panel buffer
		switch (data.Length)
		{
			case 3:
				inType = (data[0] * 65536) + (data[1] * 256) + data[2];
				break;
			case 2:
				inType = data[0] * 256 + data[1];
				break;
			case 1:
				inType = data[0];
				break;
		}
		return inType;
	}
	/// <summary>
	/// Compares and copies in one pass, so after the call lastOutputbuffer equals displayBuffer,
	/// and an immediate second call returns false.
	/// </summary>
	protected bool BufferChanged()
	{
		bool changed = false;
		for (int i = 0; i < displayBuffer.Length; ++i)
		{
			if (displayBuffer[i] != lastOutputbuffer[i] && !changed)
			{
				changed = true; // data will be marked changed
			}
			lastOutputbuffer[i] = displayBuffer[i];
		}
		return changed;
	}
	/// <summary>
	/// Logs the bytes as a comma-separated list through StartupLog, prefixed with the device's
	/// product id.
	/// </summary>
	protected void WriteBufferToConsole(byte[] arr)
	{
		string output = "";
		foreach (byte b in arr)
		{
			output += b + ", ";
		}
		Definitions profile = Definitions.Instance;
		int test2 = device.Attributes.ProductId;
		profile.StartupLog(test2 + ": " + output);
	}
}

/// <summary>
/// Lazily created singleton that every panel shares through its constructor; its properties are
/// plain auto-properties with no change notification.
/// </summary>
public class SimulatorDataStore
{
	private static SimulatorDataStore _instance;

	private SimulatorDataStore() { }

	// General
	public bool electricalMaster
	{
		get; set;
	}
	public bool avionicsMaster
	{
		get; set;
	}
	public double kohlsmannMb
	{
		get; set;
	}

	public double kohlsmannHg
	{
		get; set;
	}
	// COMs
	public double com1ActiveFrequency
	{
		get; set;
	}
	public double com1StandbyFrequency
	{
		get; set;
	}
	public double com2ActiveFrequency
	{
		get; set;
	}
	public double com2StandbyFrequency
	{
		get; set;
	}

	//NAVs
	public double nav1ActiveFrequency
	{
		get; set;
	}
	public double nav1StandbyFrequency
	{
		get; set;
	}
	public double nav2ActiveFrequency
	{
		get; set;
	}
	public double nav2StandbyFrequency
	{
		get; set;
	}

	// ADFs
	public double adf1ActiveFrequency
	{
		get; set;
	}
	public double adf1StandbyFrequency
	{
		get; set;
	}
	public double adf2ActiveFrequency
	{
		get; set;
	}
	public double adf2StandbyFrequency
	{
		get; set;
	}

	// DMEs
	public double dme1Dist
	{
		get; set;
	}
	public double dme1Speed
	{
		get; set;
	}
	public double dme2Dist
	{
		get; set;
	}
	public double dme2Speed
	{
		get; set;
	}

	public long selectedDme
	{
		get; set;
	}

	// transponder
	public double transponder
	{
		get; set;
	}

	// radio spacing
	public bool com1Spacing8333
	{
		get; set;
	}
	public bool com2Spacing8333
	{
		get; set;
	}

	// mip autopilot

	public double altsel
	{
		get; set;
	}
	public double vssel
	{
		get; set;
	}
	public double iassel
	{
		get; set;
	}
	public double hdgsel
	{
		get; set;
	}
	public double crssel
	{
		get; set;
	}
	public bool altHold
	{
		get; set;
	}
	public bool vsHold
	{
		get; set;
	}
	public bool iasHold
	{
		get; set;
	}
	public bool hdgHold
	{
		get; set;
	}
	public bool navHold
	{
		get; set;
	}
	public bool revHold
	{
		get; set;
	}
	public bool aprHold
	{
		get; set;
	}
	public bool autopilotOn
	{
		get; set;
	}
	public bool atArmed
	{
		get; set;
	}

	public bool gearRetractable
	{
		get; set;
	}

	public bool gearDamage
	{
		get; set;
	}

	public double gearCenterPercent
	{
		get; set;
	}

	public double gearLeftPercent
	{
		get; set;
	}
	public double gearRightPercent
	{
		get; set;
	}

	// multipanel/switchpanel
	public int selectedEngineMask
	{
		get; set;
	}
	public bool leftMagnetoOn_1
	{
		get; set;
	}
	public bool rightMagnetoOn_1
	{
		get; set;
	}
	public bool leftMagnetoOn_2
	{
		get; set;
	}
	public bool rightMagnetoOn_2
	{
		get; set;
	}
	public bool leftMagnetoOn_3
	{
		get; set;
	}
	public bool rightMagnetoOn_3
	{
		get; set;
	}
	public bool leftMagnetoOn_4
	{
		get; set;
	}
	public bool rightMagnetoOn_4
	{
		get; set;
	}

	public bool masterAlternator_1
	{
		get; set;
	}
	public bool masterAlternator_2
	{
		get; set;
	}
	public bool masterAlternator_3
	{
		get; set;
	}
	public bool masterAlternator_4
	{
		get; set;
	}

	public bool masterAvionics
	{
		get; set;
	}
	public bool fuelPump_1
	{
		get; set;
	}
	public bool fuelPump_2
	{
		get; set;
	}
	public bool fuelPump_3
	{
		get; set;
	}
	public bool fuelPump_4
	{
		get; set;
	}
	public bool structDeice
	{
		get; set;
	}
	public bool prop1Deice
	{
		get; set;
	}
	public bool prop2Deice
	{
		get; set;
	}
	public bool prop3Deice
	{
		get; set;
	}
	public bool prop4Deice
	{
		get; set;
	}
	public bool engine1Deice
	{
		get; set;
	}
	public bool engine2Deice
	{
		get; set;
	}
	public bool engine3Deice
	{
		get; set;
	}
	public bool engine4Deice
	{
		get; set;
	}
	public bool cowlFlap1Open
	{
		get; set;
	}
	public bool cowlFlap2Open
	{
		get; set;
	}
	public bool cowlFlap3Open
	{
		get; set;
	}
	public bool cowlFlap4Open
	{
		get; set;
	}
	public bool pitotHeat
	{
		get; set;
	}
	public bool panelLights
	{
		get; set;
	}
	public bool beaconLights
	{
		get; set;
	}
	public bool navLights
	{
		get; set;
	}
	public bool strobes
	{
		get; set;
	}
	public bool taxiLights
	{
		get; set;
	}
	public bool landingLights
	{
		get; set;
	}

	/// <summary>
	/// Tests the mask bit for engines 1 to 4; for example, mask 0x05 selects engines 1 and 3, and
	/// any other index returns false.
	/// </summary>
	public bool IsEngineSelected(int index)
	{
		if (index == 1 && (selectedEngineMask & 0x01) > 0)
		{
			return true;
		}
		if (index == 2 && (selectedEngineMask & 0x02) > 0)
		{
			return true;
		}
		if (index == 3 && (selectedEngineMask & 0x04) > 0)
		{
			return true;
		}
		if (index == 4 && (selectedEngineMask & 0x08) > 0)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// The first access creates the store, and every later access returns that same object.
	/// </summary>
	public static SimulatorDataStore Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new SimulatorDataStore();
			}
			return _instance;
		}
	}
}

}
