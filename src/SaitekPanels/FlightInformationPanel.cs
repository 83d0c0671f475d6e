/*
 * A HID panel type that takes a device but does nothing with it: it offers no default assignments
 * or variables, and its display, input and shutdown overrides are empty. The constructor and
 * Revive only set both first-input and first-output flags.
 */
using System;
using System.Collections.Generic;
using Microsoft.FlightSimulator.SimConnect;
 
namespace TormeLia.SaitekPanels
{
	public class FlightInformationPanel : SaitekPanel
	{
		public FlightInformationPanel(HidLibrary.HidDevice device, String baseFolder)
			: base(device, false, false)
		{
			this.firstInput = true;
			this.firstOutput = true;
		}

		protected override void Revive()
		{
			this.firstInput = true;
			this.firstOutput = true;
		}

		public override List<SaitekEvent> GetDefaultAssignments()
		{
			return new List<SaitekEvent>();
		}

		public override List<SaitekVariable> GetAvailableVariables()
		{
			return new List<SaitekVariable>();
		}

		protected override void ClearDisplay()
		{
			;
		}

		protected override void ProcessInput(byte[] data)
		{
			;
		}

		protected override void SetDisplayBuffer()
		{
			;
		}

		protected override void TurnOffDisplay()
		{
			;
		}

		protected override void ShutDown()
		{
			;
		}
	}
}
