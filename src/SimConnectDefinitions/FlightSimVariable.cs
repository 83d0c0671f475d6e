/*
 * Describes one simulator variable: a header prefix such as "A:", its name and unit, a
 * description, and a settable flag kept as a string. Bind registers the variable with SimConnect
 * as a one-field data definition under a given id and remembers that id; Unbind later clears that
 * same definition. ToString and CompareTo serve list display and ordering by name.
 */
namespace TormeLia.SimConnectDefinitions
{
    using Microsoft.FlightSimulator.SimConnect;
    using System;
    using System.Xml.Serialization;

    public class FlightSimVariable : IComparable<FlightSimVariable>
    {
        public string Group;
        public string Header;
        public string Description;
        public string SimulatorVariableName;
        public string SimulatorVariableUnit;
        public string Settable;
        /// <summary>
        /// Set by Bind and not serialized to XML; Unbind clears the definition stored here, so Bind
        /// must run before Unbind.
        /// </summary>
        [XmlIgnore]
        public MainWindow.DEFINITIONS attachedDefinition;

        public FlightSimVariable()
        {
        }

        /// <summary>
        /// This form always uses the "A:" header; the other constructor takes the header as given.
        /// </summary>
        public FlightSimVariable(string group, string simulatorVariableName, string simulatorVariableUnit, string description, string settable)
        {
            Header = "A:";
            Group = group;
            Description = description;
            SimulatorVariableName = simulatorVariableName;
            SimulatorVariableUnit = simulatorVariableUnit;
            Settable = settable;
        }

        public FlightSimVariable(string group, string header, string simulatorVariableName, string simulatorVariableUnit, string description, string settable)
        {
            Header = header;
            Group = group;
            Description = description;
            SimulatorVariableName = simulatorVariableName;
            SimulatorVariableUnit = simulatorVariableUnit;
            Settable = settable;
        }

        public void Bind(SimConnect simconnect, MainWindow.DEFINITIONS defToBind)
        {
            attachedDefinition = defToBind;

            // Each variable is read as a single FLOAT64 field in its stated unit, matching the
            // struct registered for the same definition id on the next line.
            simconnect.AddToDataDefinition(defToBind, this.SimulatorVariableName, this.SimulatorVariableUnit, SIMCONNECT_DATATYPE.FLOAT64, 0.0f, SimConnect.SIMCONNECT_UNUSED);
            simconnect.RegisterDataDefineStruct<MainWindow.axisValueStruct>(defToBind);
        }

        public void Unbind(SimConnect simconnect)
        {
            simconnect.ClearDataDefinition(attachedDefinition);
        }

        public override String ToString()
        {
            return this.SimulatorVariableName + " (" + this.Description + ")";
        }

	    public int CompareTo(FlightSimVariable other) 
	    {
		    return this.SimulatorVariableName.CompareTo(other.SimulatorVariableName);
	    }
    }
}
