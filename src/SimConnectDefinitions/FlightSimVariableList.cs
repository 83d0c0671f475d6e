/*
 * Builds one shared catalog of simulator variable descriptors and keeps a second view of them
 * bucketed by group label. Reset fills the flat list in three steps: a long fixed table, then the
 * custom variables held by Definitions, then one entry for each public field of four ELDADEX data
 * structs. AddLocalSimvar appends "L:" entries at runtime. Neither Reset nor AddLocalSimvar
 * touches the grouped view, so SortLists must run afterwards to sort the flat list and rebuild the
 * groups, and ResetLocalSimvars depends on that grouped view being current. IsSimVariable answers
 * name lookups against the flat list with a case-insensitive substring test, limited to entries
 * whose header is "A:", "E:" or "P:".
 */
using System.Collections.Generic;
using System.Reflection;
using TormeLia.ELDADEX;

namespace TormeLia.SimConnectDefinitions
{
    /// <summary>
    /// Single shared holder of the variable catalog, reached through Instance because the
    /// constructor is private. Both lists are public fields, so outside code can change them
    /// directly. The grouped view reflects the flat list only as it stood at the last SortLists
    /// call.
    /// </summary>
    public class FlightSimVariableList
    {
        /// <summary>
        /// Stays null until Instance is first read. Nothing here sets it back to null, so every
        /// later read returns the same holder and the same two lists.
        /// </summary>
        private static FlightSimVariableList instance;

        /// <summary>
        /// Lazy accessor. The first read runs the constructor and with it Reset, which reads
        /// Definitions.Instance and reflects over four structs, so that first read carries the
        /// whole cost of building the catalog. Later reads only return the stored object.
        /// </summary>
        public static FlightSimVariableList Instance
        {
            get
            {
                // Only the first read finds null. After the assignment below, this branch is
                // skipped and the stored object is returned.
                if (instance == null)
                {
                    instance = new FlightSimVariableList();
                }

                return instance;
            }
        }

        /// <summary>
        /// Flat catalog of every descriptor. Reset leaves it in insertion order: fixed table first,
        /// custom variables next, struct fields last. SortLists then sorts it in place with
        /// FlightSimVariable's own comparison. AddLocalSimvar appends to it without re-sorting, and
        /// ResetLocalSimvars removes from it.
        /// </summary>
        public List<FlightSimVariable> simVars = new List<FlightSimVariable>();

        /// <summary>
        /// Derived view holding one FlightSimVariableGroup for each distinct Group string found in
        /// simVars. The constructor does not fill it, so it stays empty until the first SortLists
        /// call. It is cleared and rebuilt in full on every SortLists call, so edits made to it
        /// directly are lost the next time that runs.
        /// </summary>
        public List<FlightSimVariableGroup> groupedVars = new List<FlightSimVariableGroup>();

        /// <summary>
        /// Private so that Instance is the only way to get an object. It fills simVars but not
        /// groupedVars, so a caller that wants groups must call SortLists after first access.
        /// </summary>
        private FlightSimVariableList()
        {
            // After this returns, simVars holds the full catalog in insertion order and
            // groupedVars is still empty.
            Reset();
        }

        /// <summary>
        /// Rebuilds simVars from scratch in a fixed order: built-in table, custom variables,
        /// ELDADEX struct fields. It does not touch groupedVars, so the groups keep whatever
        /// SortLists last produced until SortLists is called again. Any "L:" entries added through
        /// AddLocalSimvar are dropped by the Clear and are not re-added. Custom variables are read
        /// from Definitions each time this runs, so later additions there only appear after another
        /// Reset.
        /// </summary>
        public void Reset()
        {
            // Clearing first means repeated calls rebuild the catalog instead of adding the table
            // a second time. It also discards runtime "L:" entries.
            simVars.Clear();

            // Each call in the table uses the five-argument form: group label, variable name, a
            // unit string, description text, and a flag string that is usually "Y" or "N". The
            // group label is what SortLists buckets on, so every entry carrying "Aircraft Engine
            // Variables" lands in one group. The description text gives this count a range of 0 to
            // 4, but nothing here enforces it.
            simVars.Add(new FlightSimVariable("Aircraft Engine Variables", "NUMBER OF ENGINES", "Number", "Number of engines (minimum 0, maximum 4)", "N"));
            // The description marks this as a combination of bit flags, so its value is read as a
            // mask rather than a single count.
            simVars.Add(new FlightSimVariable("Aircraft Engine Variables", "ENGINE CONTROL SELECT", "Mask", "Selected engines (combination of bit flags)", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Engine Variables", "THROTTLE LOWER LIMIT", "Percent", "Percent throttle defining lower limit (negative for reverse thrust equipped airplanes)", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Engine Variables", "ENGINE TYPE", "Enum", "Engine type:", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Engine Variables", "MASTER IGNITION SWITCH", "Bool", "Aircraft master ignition switch (grounds all engines magnetos)", "N"));
            // Names ending in ":index" are stored with that literal suffix. IsSimVariable still
            // finds them because it cuts the query at its first colon and then tests containment.
            // For example, "GENERAL ENG COMBUSTION:2" becomes "general eng combustion", which is
            // contained in "general eng combustion:index".
            simVars.Add(new FlightSimVariable("Aircraft Engine Variables", "GENERAL ENG COMBUSTION:index", "Bool", "Combustion flag", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Engine Variables", "GENERAL ENG MASTER ALTERNATOR:index", "Bool", "Alternator (generator) switch", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Engine Variables", "GENERAL ENG FUEL PUMP SWITCH:index", "Bool", "Fuel pump switch", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Engine Variables", "GENERAL ENG FUEL PUMP ON:index", "Bool", "Fuel pump on/off", "N"));
            // Engine values are given per engine through the ":index" suffix. The catalog keeps
            // one descriptor for the whole family rather than one for each engine number.
            simVars.Add(new FlightSimVariable("Aircraft Engine Variables", "GENERAL ENG RPM:index", "Rpm", "Engine rpm", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Engine Variables", "GENERAL ENG PCT MAX RPM:index", "Percent", "Percent of max rated rpm", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Engine Variables", "GENERAL ENG MAX REACHED RPM:index", "Rpm", "Maximum attained rpm", "N"));
            // "Percent over 100" and plain "Percent" both appear as unit strings in this table.
            // They are stored exactly as written and nothing here converts between them.
            simVars.Add(new FlightSimVariable("Aircraft Engine Variables", "GENERAL ENG THROTTLE LEVER POSITION:index", "Percent over 100", "Percent of max throttle position", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Engine Variables", "GENERAL ENG MIXTURE LEVER POSITION:index", "Percent over 100", "Percent of max mixture lever position", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Engine Variables", "GENERAL ENG PROPELLER LEVER POSITION:index", "Percent over 100", "Percent of max prop lever position", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Engine Variables", "GENERAL ENG STARTER:index", "Bool", "Engine starter on/off", "Y"));
            // Temperature units differ across entries: Rankine here and further down, Celsius for
            // the reciprocating-engine temperatures. Each entry carries its own unit string and
            // nothing normalises them.
            simVars.Add(new FlightSimVariable("Aircraft Engine Variables", "GENERAL ENG EXHAUST GAS TEMPERATURE:index", "Rankine", "Engine exhaust gas temperature.", "Y"));
            // This entry writes the unit as "Psf", while ENG OIL PRESSURE below writes "psf". Unit
            // strings are kept case for case as given.
            simVars.Add(new FlightSimVariable("Aircraft Engine Variables", "GENERAL ENG OIL PRESSURE:index", "Psf", "Engine oil pressure", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Engine Variables", "GENERAL ENG OIL LEAKED PERCENT:index", "Percent", "Percent of max oil capacity leaked", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Engine Variables", "GENERAL ENG COMBUSTION SOUND PERCENT:index", "Percent", "Percent of maximum engine sound", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Engine Variables", "GENERAL ENG DAMAGE PERCENT:index", "Percent", "Percent of total engine damage", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Engine Variables", "GENERAL ENG OIL TEMPERATURE:index", "Rankine", "Engine oil temperature", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Engine Variables", "GENERAL ENG FAILED:index", "Bool", "Fail flag", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Engine Variables", "GENERAL ENG GENERATOR SWITCH:index", "Bool", "Alternator (generator) switch", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Engine Variables", "GENERAL ENG GENERATOR ACTIVE:index", "Bool", "Alternator (generator) on/off", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Engine Variables", "GENERAL ENG ANTI ICE POSITION:index", "Bool", "Engine anti-ice switch", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Engine Variables", "GENERAL ENG FUEL VALVE:index", "Bool", "Fuel valve state", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Engine Variables", "GENERAL ENG FUEL PRESSURE:index", "Psi", "Engine fuel pressure", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Engine Variables", "GENERAL ENG ELAPSED TIME:index", "Hours", "Total engine elapsed time", "N"));
            // The RECIP ENG entries that follow are the reciprocating-engine family. They share
            // the ":index" convention with the GENERAL ENG family above.
            simVars.Add(new FlightSimVariable("Aircraft Engine Variables", "RECIP ENG COWL FLAP POSITION:index", "Percent", "Percent cowl flap opened", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Engine Variables", "RECIP ENG PRIMER:index", "Bool", "Engine primer position", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Engine Variables", "RECIP ENG MANIFOLD PRESSURE:index", "Psi", "Engine manifold pressure", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Engine Variables", "RECIP ENG ALTERNATE AIR POSITION:index", "Position", "Alternate air control", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Engine Variables", "RECIP ENG COOLANT RESERVOIR PERCENT:index", "Percent", "Percent coolant available", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Engine Variables", "RECIP ENG LEFT MAGNETO:index", "Bool", "Left magneto state", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Engine Variables", "RECIP ENG RIGHT MAGNETO:index", "Bool", "Right magneto state", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Engine Variables", "RECIP ENG BRAKE POWER:index", "Ft lb per second", "Brake power produced by engine", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Engine Variables", "RECIP ENG STARTER TORQUE:index", "Foot pound", "Torque produced by engine", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Engine Variables", "RECIP ENG TURBOCHARGER FAILED:index", "Bool", "Turbo failed state", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Engine Variables", "RECIP ENG EMERGENCY BOOST ACTIVE:index", "Bool", "War emergency power active", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Engine Variables", "RECIP ENG EMERGENCY BOOST ELAPSED TIME:index", "Hours", "Elapsed time war emergency power active", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Engine Variables", "RECIP ENG WASTEGATE POSITION:index", "Percent", "Percent turbo wastegate closed", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Engine Variables", "RECIP ENG TURBINE INLET TEMPERATURE:index", "Celsius", "Engine turbine inlet temperature", "Y"));
            // Cylinder head temperature is listed here in Celsius and again further down as ENG
            // CYLINDER HEAD TEMPERATURE in Rankine. These are two separate catalog entries with
            // separate unit strings.
            simVars.Add(new FlightSimVariable("Aircraft Engine Variables", "RECIP ENG CYLINDER HEAD TEMPERATURE:index", "Celsius", "Engine cylinder head temperature", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Engine Variables", "RECIP ENG RADIATOR TEMPERATURE:index", "Celsius", "Engine radiator temperature", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Engine Variables", "RECIP ENG FUEL AVAILABLE:index", "Bool", "True if fuel is available", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Engine Variables", "RECIP ENG FUEL FLOW:index", "Pounds per hour", "Engine fuel flow", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Engine Variables", "RECIP ENG FUEL TANK SELECTOR:index", "Enum", "Fuel tank selected for engine. See fuel tank list.", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Engine Variables", "RECIP ENG FUEL TANKS USED:index", "Mask", "Fuel tanks used, one or more of the following bit flags:", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Engine Variables", "RECIP ENG FUEL NUMBER TANKS USED:index", "Number", "Number of tanks currently being used", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Engine Variables", "RECIP CARBURETOR TEMPERATURE:index", "Celsius", "Carburetor temperature", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Engine Variables", "RECIP MIXTURE RATIO:index", "Ratio", "Fuel / Air mixture ratio", "Y"));
            // The TURB ENG entries that follow are the turbine-engine family. N1 and N2 are given
            // in percent here, while ENG N1 RPM further down uses a 16384-based scale.
            simVars.Add(new FlightSimVariable("Aircraft Engine Variables", "TURB ENG N1:index", "Percent", "Turbine engine N1", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Engine Variables", "TURB ENG N2:index", "Percent", "Turbine engine N2", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Engine Variables", "TURB ENG CORRECTED N1:index", "Percent", "Turbine engine corrected N1", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Engine Variables", "TURB ENG CORRECTED N2:index", "Percent", "Turbine engine corrected N2", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Engine Variables", "TURB ENG CORRECTED FF:index", "Pounds per hour", "Corrected fuel flow", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Engine Variables", "TURB ENG MAX TORQUE PERCENT:index", "Percent", "Percent of max rated torque", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Engine Variables", "TURB ENG PRESSURE RATIO:index", "Ratio", "Engine pressure ratio", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Engine Variables", "TURB ENG ITT:index", "Rankine", "Engine ITT", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Engine Variables", "TURB ENG AFTERBURNER:index", "Bool", "Afterburner state", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Engine Variables", "TURB ENG JET THRUST:index", "Pounds", "Engine jet thrust", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Engine Variables", "TURB ENG BLEED AIR:index", "Psi", "Bleed air pressure", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Engine Variables", "TURB ENG TANK SELECTOR:index", "Enum", "Fuel tank selected for engine. See fuel tank list.", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Engine Variables", "TURB ENG TANKS USED:index", "Mask", "Fuel tanks used, one or more of the following bit flags:", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Engine Variables", "TURB ENG NUM TANKS USED:index", "Number", "Number of tanks currently being used", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Engine Variables", "TURB ENG FUEL FLOW PPH:index", "Pounds per hour", "Engine fuel flow", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Engine Variables", "TURB ENG FUEL AVAILABLE:index", "Bool", "True if fuel is available", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Engine Variables", "TURB ENG REVERSE NOZZLE PERCENT:index", "Percent", "Percent thrust reverser nozzles deployed", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Engine Variables", "TURB ENG VIBRATION:index", "Number", "Engine vibration value", "N"));
            // ENG FAILED is typed "Number" here, while GENERAL ENG FAILED above is "Bool". Each
            // entry keeps the type string it was given, so consumers cannot rely on matching names
            // sharing a unit.
            simVars.Add(new FlightSimVariable("Aircraft Engine Variables", "ENG FAILED:index", "Number", "Failure flag", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Engine Variables", "ENG RPM ANIMATION PERCENT:index", "Percent", "Percent max rated rpm used for visual animation", "N"));
            // The indicated-fire entry that follows can differ from this actual-fire flag, as its
            // own description text states. They are kept as two descriptors.
            simVars.Add(new FlightSimVariable("Aircraft Engine Variables", "ENG ON FIRE:index", "Bool", "On fire state", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Engine Variables", "ENG ON FIRE INDICATED:index", "Bool", "On fire indicator state. This is normally the same as ENG ON FIRE unless a false indication is triggered.", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Engine Variables", "ENG FUEL FLOW BUG POSITION:index", "Pounds per hour", "Fuel flow reference", "N"));
            // Propeller values are per engine through ":index", like the engine families above.
            simVars.Add(new FlightSimVariable("Aircraft Engine Variables", "PROP RPM:index", "Rpm", "Propeller rpm", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Engine Variables", "PROP MAX RPM PERCENT:index", "Percent", "Percent of max rated rpm", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Engine Variables", "PROP THRUST:index", "Pounds", "Propeller thrust", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Engine Variables", "PROP BETA:index", "Radians", "Prop blade pitch angle", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Engine Variables", "PROP FEATHERING INHIBIT:index", "Bool", "Feathering inhibit flag", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Engine Variables", "PROP FEATHERED:index", "Bool", "Feathered state", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Engine Variables", "PROP SYNC DELTA LEVER:index", "Position", "Corrected prop correction input on slaved engine", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Engine Variables", "PROP AUTO FEATHER ARMED:index", "Bool", "Auto-feather armed state", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Engine Variables", "PROP FEATHER SWITCH:index", "Bool", "Prop feather switch", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Engine Variables", "PANEL AUTO FEATHER SWITCH:index", "Bool", "Auto-feather arming switch", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Engine Variables", "PROP SYNC ACTIVE:index", "Bool", "True if prop sync is active", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Engine Variables", "PROP DEICE SWITCH:index", "Bool", "True if prop deice switch on", "N"));
            // This entry has no ":index" suffix. For IsSimVariable the query "ENG COMBUSTION"
            // lowercases to "eng combustion", which is already contained in the earlier "general
            // eng combustion:index". The lookup therefore returns true at that earlier entry,
            // whichever one the query meant.
            simVars.Add(new FlightSimVariable("Aircraft Engine Variables", "ENG COMBUSTION", "Bool", "True if the engine is running", "N"));
            // The description gives a fixed scale where 16384 stands for 100 percent. So a raw
            // value of 8192 is 50 percent and 4096 is 25 percent (4096 / 16384 × 100).
            simVars.Add(new FlightSimVariable("Aircraft Engine Variables", "ENG N1 RPM:index", "Rpm", "Engine N1 rpm [0 to 16384 = 0 to 100%]", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Engine Variables", "ENG N2 RPM:index", "Rpm", "Engine N2 rpm [0 to 16384 = 0 to 100%]", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Engine Variables", "ENG FUEL FLOW GPH:index", "Gallons per hour", "Engine fuel flow", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Engine Variables", "ENG FUEL FLOW PPH:index", "Pounds per hour", "Engine fuel flow", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Engine Variables", "ENG TORQUE:index", "Foot pounds", "Torque", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Engine Variables", "ENG ANTI ICE:index", "Bool", "Anti-ice switch", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Engine Variables", "ENG PRESSURE RATIO:index", "Ratio", "Engine pressure ratio", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Engine Variables", "ENG EXHAUST GAS TEMPERATURE:index", "Rankine", "Exhaust gas temperature", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Engine Variables", "ENG EXHAUST GAS TEMPERATURE GES:index", "Percent over 100", "Governed engine setting", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Engine Variables", "ENG CYLINDER HEAD TEMPERATURE:index", "Rankine", "Engine cylinder head temperature", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Engine Variables", "ENG OIL TEMPERATURE:index", "Rankine", "Engine oil temperature", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Engine Variables", "ENG OIL PRESSURE:index", "psf", "Engine oil pressure", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Engine Variables", "ENG OIL QUANTITY:index", "Percent over 100", "Engine oil quantity as a percentage of full capacity", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Engine Variables", "ENG HYDRAULIC PRESSURE:index", "psf", "Engine hydraulic pressure", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Engine Variables", "ENG HYDRAULIC QUANTITY:index", "Percent over 100", "Engine hydraulic fluid quantity, as a percentage of total capacity", "N"));
            // Manifold pressure appears twice in the table with different unit strings: "Psi" on
            // RECIP ENG MANIFOLD PRESSURE and "inHG" here.
            simVars.Add(new FlightSimVariable("Aircraft Engine Variables", "ENG MANIFOLD PRESSURE:index", "inHG", "Engine manifold pressure.", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Engine Variables", "ENG VIBRATION:index", "Number", "Engine vibration", "N"));
            // Entries are kept whatever their description says; nothing in this class filters by
            // description text.
            simVars.Add(new FlightSimVariable("Aircraft Engine Variables", "ENG RPM SCALER:index", "Scalar", "Obsolete", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Engine Variables", "ENG MAX RPM", "Rpm", "Maximum rpm", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Engine Variables", "GENERAL ENG STARTER ACTIVE", "Bool", "True if engine starter is active", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Engine Variables", "GENERAL ENG FUEL USED SINCE START", "Pounds", "Fuel used since the engines were last started", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Engine Variables", "TURB ENG PRIMARY NOZZLE PERCENT:index", "Percent over 100", "Percent thrust of primary nozzle", "N"));
            // The description spells out the enumeration: 0 is OFF, 1 is AUTO, 2 is ON.
            simVars.Add(new FlightSimVariable("Aircraft Engine Variables", "TURB ENG IGNITION SWITCH", "Enum", "Turbine engine ignition switch: 0 = OFF, 1 = AUTO, 2 = ON", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Engine Variables", "TURB ENG IGNITION ON", "Bool", "True if engine ignition is active", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Engine Variables", "TURB ENG MASTER STARTER SWITCH", "Bool", "True if the turbine engine master starter switch is on", "N"));
            // The description says 0 means no afterburner stage is active; higher numbers name the
            // stage.
            simVars.Add(new FlightSimVariable("Aircraft Engine Variables", "TURB ENG AFTERBURNER STAGE ACTIVE", "Number", "The stage of the afterburner, or 0 if the afterburner is not active.", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Engine Variables", "TURB ENG AFTERBURNER PCT ACTIVE", "Percent over 100", "The percentage that the afterburner is running at.", "N"));

            // Fuel entries come in three sets for the same eleven tank names: CENTER, CENTER2,
            // CENTER3, LEFT MAIN, LEFT AUX, LEFT TIP, RIGHT MAIN, RIGHT AUX, RIGHT TIP, EXTERNAL1
            // and EXTERNAL2. LEVEL is "Percent over 100", while CAPACITY and QUANTITY are
            // "Gallons". By the descriptions, 25 percent of a 40-gallon capacity corresponds to a
            // quantity of 10 gallons.
            simVars.Add(new FlightSimVariable("Aircraft Fuel Variables", "FUEL TANK CENTER LEVEL", "Percent over 100", "Percent of maximum capacity", "Y"));
            // IsSimVariable's containment test does not mix these tank names up: "fuel tank center
            // level" is not a substring of "fuel tank center2 level", because the character after
            // "center" differs. A shorter query such as "FUEL TANK CENTER" would match the first
            // of many entries.
            simVars.Add(new FlightSimVariable("Aircraft Fuel Variables", "FUEL TANK CENTER2 LEVEL", "Percent over 100", "Percent of maximum capacity", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Fuel Variables", "FUEL TANK CENTER3 LEVEL", "Percent over 100", "Percent of maximum capacity", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Fuel Variables", "FUEL TANK LEFT MAIN LEVEL", "Percent over 100", "Percent of maximum capacity", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Fuel Variables", "FUEL TANK LEFT AUX LEVEL", "Percent over 100", "Percent of maximum capacity", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Fuel Variables", "FUEL TANK LEFT TIP LEVEL", "Percent over 100", "Percent of maximum capacity", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Fuel Variables", "FUEL TANK RIGHT MAIN LEVEL", "Percent over 100", "Percent of maximum capacity", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Fuel Variables", "FUEL TANK RIGHT AUX LEVEL", "Percent over 100", "Percent of maximum capacity", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Fuel Variables", "FUEL TANK RIGHT TIP LEVEL", "Percent over 100", "Percent of maximum capacity", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Fuel Variables", "FUEL TANK EXTERNAL1 LEVEL", "Percent over 100", "Percent of maximum capacity", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Fuel Variables", "FUEL TANK EXTERNAL2 LEVEL", "Percent over 100", "Percent of maximum capacity", "Y"));
            // Capacity entries follow, in the same tank order as the level entries, each in
            // gallons.
            simVars.Add(new FlightSimVariable("Aircraft Fuel Variables", "FUEL TANK CENTER CAPACITY", "Gallons", "Maximum capacity in volume", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Fuel Variables", "FUEL TANK CENTER2 CAPACITY", "Gallons", "Maximum capacity in volume", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Fuel Variables", "FUEL TANK CENTER3 CAPACITY", "Gallons", "Maximum capacity in volume", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Fuel Variables", "FUEL TANK LEFT MAIN CAPACITY", "Gallons", "Maximum capacity in volume", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Fuel Variables", "FUEL TANK LEFT AUX CAPACITY", "Gallons", "Maximum capacity in volume", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Fuel Variables", "FUEL TANK LEFT TIP CAPACITY", "Gallons", "Maximum capacity in volume", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Fuel Variables", "FUEL TANK RIGHT MAIN CAPACITY", "Gallons", "Maximum capacity in volume", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Fuel Variables", "FUEL TANK RIGHT AUX CAPACITY", "Gallons", "Maximum capacity in volume", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Fuel Variables", "FUEL TANK RIGHT TIP CAPACITY", "Gallons", "Maximum capacity in volume", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Fuel Variables", "FUEL TANK EXTERNAL1 CAPACITY", "Gallons", "Maximum capacity in volume", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Fuel Variables", "FUEL TANK EXTERNAL2 CAPACITY", "Gallons", "Maximum capacity in volume", "N"));
            // Side totals in gallons. They carry no ":index" and no per-tank name.
            simVars.Add(new FlightSimVariable("Aircraft Fuel Variables", "FUEL LEFT CAPACITY", "Gallons", "Maximum capacity in volume", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Fuel Variables", "FUEL RIGHT CAPACITY", "Gallons", "Maximum capacity in volume", "N"));
            // Current-quantity entries follow, in the same tank order as the level and capacity
            // entries.
            simVars.Add(new FlightSimVariable("Aircraft Fuel Variables", "FUEL TANK CENTER QUANTITY", "Gallons", "Current quantity in volume", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Fuel Variables", "FUEL TANK CENTER2 QUANTITY", "Gallons", "Current quantity in volume", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Fuel Variables", "FUEL TANK CENTER3 QUANTITY", "Gallons", "Current quantity in volume", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Fuel Variables", "FUEL TANK LEFT MAIN QUANTITY", "Gallons", "Current quantity in volume", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Fuel Variables", "FUEL TANK LEFT AUX QUANTITY", "Gallons", "Current quantity in volume", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Fuel Variables", "FUEL TANK LEFT TIP QUANTITY", "Gallons", "Current quantity in volume", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Fuel Variables", "FUEL TANK RIGHT MAIN QUANTITY", "Gallons", "Current quantity in volume", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Fuel Variables", "FUEL TANK RIGHT AUX QUANTITY", "Gallons", "Current quantity in volume", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Fuel Variables", "FUEL TANK RIGHT TIP QUANTITY", "Gallons", "Current quantity in volume", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Fuel Variables", "FUEL TANK EXTERNAL1 QUANTITY", "Gallons", "Current quantity in volume", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Fuel Variables", "FUEL TANK EXTERNAL2 QUANTITY", "Gallons", "Current quantity in volume", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Fuel Variables", "FUEL LEFT QUANTITY", "Gallons", "Current quantity in volume", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Fuel Variables", "FUEL RIGHT QUANTITY", "Gallons", "Current quantity in volume", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Fuel Variables", "FUEL TOTAL QUANTITY", "Gallons", "Current quantity in volume", "N"));
            // Links the gallon-based entries to the pound-based ones. For example, 10 gallons at 6
            // pounds per gallon is 60 pounds.
            simVars.Add(new FlightSimVariable("Aircraft Fuel Variables", "FUEL WEIGHT PER GALLON", "Pounds", "Fuel weight per gallon", "N"));
            // Selector entries are per selector through ":index". NUM FUEL SELECTORS further down
            // gives the count.
            simVars.Add(new FlightSimVariable("Aircraft Fuel Variables", "FUEL TANK SELECTOR:index", "Enum", "Which tank is selected. See fuel tank list.", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Fuel Variables", "FUEL CROSS FEED", "Enum", "Cross feed valve:", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Fuel Variables", "FUEL TOTAL CAPACITY", "Gallons", "Total capacity of the aircraft", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Fuel Variables", "FUEL SELECTED QUANTITY PERCENT", "Percent over 100", "Percent or capacity for selected tank", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Fuel Variables", "FUEL SELECTED QUANTITY", "Gallons", "Quantity of selected tank", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Fuel Variables", "FUEL TOTAL QUANTITY WEIGHT", "Pounds", "Current total fuel weight of the aircraft", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Fuel Variables", "NUM FUEL SELECTORS", "Number", "Number of selectors on the aircraft", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Fuel Variables", "UNLIMITED FUEL", "Bool", "Unlimited fuel flag", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Fuel Variables", "ESTIMATED FUEL FLOW", "Pounds per hour", "Estimated fuel flow at cruise", "N"));


            // Thirteen light-switch entries follow, one per light, all typed "Bool" and all
            // flagged "Y". SortLists buckets them under "Aircraft Lights Variables".
            simVars.Add(new FlightSimVariable("Aircraft Lights Variables", "LIGHT HEADLIGHT", "Bool", "Light switch state", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Lights Variables", "LIGHT BRAKE", "Bool", "Light switch state", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Lights Variables", "LIGHT GENERAL", "Bool", "Light switch state", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Lights Variables", "LIGHT STROBE", "Bool", "Light switch state", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Lights Variables", "LIGHT PANEL", "Bool", "Light switch state", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Lights Variables", "LIGHT LANDING", "Bool", "Light switch state", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Lights Variables", "LIGHT TAXI", "Bool", "Light switch state", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Lights Variables", "LIGHT BEACON", "Bool", "Light switch state", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Lights Variables", "LIGHT NAV", "Bool", "Light switch state", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Lights Variables", "LIGHT LOGO", "Bool", "Light switch state", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Lights Variables", "LIGHT WING", "Bool", "Light switch state", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Lights Variables", "LIGHT RECOGNITION", "Bool", "Light switch state", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Lights Variables", "LIGHT CABIN", "Bool", "Light switch state", "Y"));
            // Mask entry: one value whose bits stand for several lights together, as opposed to
            // the single Bool entries above.
            simVars.Add(new FlightSimVariable("Aircraft Lights Variables", "LIGHT ON STATES", "Mask", "Bit mask:", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Lights Variables", "LIGHT STATES", "Mask", "Same as LIGHT ON STATES", "N"));
            // Here the unit string names a SimConnect structure instead of a scalar unit. One
            // descriptor therefore stands for a three-part value.
            simVars.Add(new FlightSimVariable("Aircraft Lights Variables", "LANDING LIGHT PBH", "SIMCONNECT_DATA_XYZ structure", "Landing light pitch bank and heading (Note: bank will always be zero)", "N"));
            // Pitch and heading of the landing light are also listed as separate scalar entries in
            // radians, next to the structured form above.
            simVars.Add(new FlightSimVariable("Aircraft Lights Variables", "LANDING LIGHT PITCH", "Radians", "Landing light pitch", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Lights Variables", "LANDING LIGHT HEADING", "Radians", "Landing light heading", "Y"));
            // These "ON" entries are marked deprecated in their descriptions but are still added
            // and behave like any other catalog entry.
            simVars.Add(new FlightSimVariable("Aircraft Lights Variables", "LIGHT TAXI ON", "Bool", "Return true if the light is on (DEPRECATED)", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Lights Variables", "LIGHT STROBE ON", "Bool", "Return true if the light is on (DEPRECATED)", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Lights Variables", "LIGHT PANEL ON", "Bool", "Return true if the light is on (DEPRECATED)", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Lights Variables", "LIGHT RECOGNITION ON", "Bool", "Return true if the light is on (DEPRECATED)", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Lights Variables", "LIGHT WING ON", "Bool", "Return true if the light is on (DEPRECATED)", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Lights Variables", "LIGHT LOGO ON", "Bool", "Return true if the light is on (DEPRECATED)", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Lights Variables", "LIGHT CABIN ON", "Bool", "Return true if the light is on (DEPRECATED)", "N"));
            // Several names from here on end with a space, such as "LIGHT HEAD ON ". The space is
            // stored as part of the name. IsSimVariable's containment test still finds them from
            // "LIGHT HEAD ON", but exact string comparisons elsewhere would see the extra
            // character.
            simVars.Add(new FlightSimVariable("Aircraft Lights Variables", "LIGHT HEAD ON ", "Bool", "Return true if the light is on (DEPRECATED)", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Lights Variables", "LIGHT BRAKE ON ", "Bool", "Return true if the light is on (DEPRECATED)", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Lights Variables", "LIGHT NAV ON ", "Bool", "Return true if the light is on (DEPRECATED)", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Lights Variables", "LIGHT BEACON ON ", "Bool", "Return true if the light is on (DEPRECATED)", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Lights Variables", "LIGHT LANDING ON ", "Bool", "Return true if the light is on (DEPRECATED)", "N"));

            // Position and speed entries use these axis conventions in their descriptions: X is
            // lateral or east/west, Y is vertical, Z is longitudinal or north/south. The
            // velocities are in feet per second, while GROUND VELOCITY is in knots.
            simVars.Add(new FlightSimVariable("Aircraft Position and Speed Variables", "GROUND VELOCITY", "Knots", "Speed relative to the earths surface", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Position and Speed Variables", "TOTAL WORLD VELOCITY", "Feet per second", "Speed relative to the earths center", "N"));
            // BODY entries are measured against the aircraft's own axes; WORLD entries further
            // down are measured against the earth.
            simVars.Add(new FlightSimVariable("Aircraft Position and Speed Variables", "VELOCITY BODY Z", "Feet per second", "True longitudinal speed, relative to aircraft axis", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Position and Speed Variables", "VELOCITY BODY X", "Feet per second", "True lateral speed, relative to aircraft axis", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Position and Speed Variables", "VELOCITY BODY Y", "Feet per second", "True vertical speed, relative to aircraft axis", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Position and Speed Variables", "VELOCITY WORLD Z", "Feet per second", "Speed relative to earth, in North/South direction", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Position and Speed Variables", "VELOCITY WORLD X", "Feet per second", "Speed relative to earth, in East/West direction", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Position and Speed Variables", "VELOCITY WORLD Y", "Feet per second", "Speed relative to earth, in vertical direction", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Position and Speed Variables", "ACCELERATION WORLD X", "Feet per second squared", "Acceleration relative to earth, in east/west direction", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Position and Speed Variables", "ACCELERATION WORLD Y", "Feet per second squared", "Acceleration relative to Earth, in vertical direction", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Position and Speed Variables", "ACCELERATION WORLD Z", "Feet per second squared", "Acceleration relative to earth, in north/south direction", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Position and Speed Variables", "ACCELERATION BODY X", "Feet per second squared", "Acceleration relative to aircraft axis, in east/west direction", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Position and Speed Variables", "ACCELERATION BODY Y", "Feet per second squared", "Acceleration relative to aircraft axis, in vertical direction", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Position and Speed Variables", "ACCELERATION BODY Z", "Feet per second squared", "Acceleration relative to aircraft axis, in north/south direction", "Y"));
            // Rotation rates are per body axis in radians per second. The STRUCT BODY ROTATION
            // VELOCITY entry further down bundles the same three axes into one structure.
            simVars.Add(new FlightSimVariable("Aircraft Position and Speed Variables", "ROTATION VELOCITY BODY X", "Radians per second", "Rotation relative to aircraft axis", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Position and Speed Variables", "ROTATION VELOCITY BODY Y", "Radians per second", "Rotation relative to aircraft axis", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Position and Speed Variables", "ROTATION VELOCITY BODY Z", "Radians per second", "Rotation relative to aircraft axis", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Position and Speed Variables", "ROTATION ACCELERATION BODY X", "Radians per second", "Rotation acceleration relative to aircraft axis", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Position and Speed Variables", "ROTATION ACCELERATION BODY Y", "Radians per second", "Rotation acceleration relative to aircraft axis", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Position and Speed Variables", "ROTATION ACCELERATION BODY Z", "Radians per second", "Rotation acceleration relative to aircraft axis", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Position and Speed Variables", "RELATIVE WIND VELOCITY BODY X", "Feet per second", "Lateral speed relative to wind", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Position and Speed Variables", "RELATIVE WIND VELOCITY BODY Y", "Feet per second", "Vertical speed relative to wind", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Position and Speed Variables", "RELATIVE WIND VELOCITY BODY Z", "Feet per second", "Longitudinal speed relative to wind", "N"));
            // Altitude above the surface, as opposed to PLANE ALTITUDE below; both are in feet.
            simVars.Add(new FlightSimVariable("Aircraft Position and Speed Variables", "PLANE ALT ABOVE GROUND", "Feet", "Altitude above the surface", "Y"));
            // Latitude and longitude are in radians here, with North and East positive by the
            // descriptions. For example, 0.5 radians is 0.5 × 180 / π ≈ 28.65 degrees. GPS
            // POSITION LAT further down reports degrees instead.
            simVars.Add(new FlightSimVariable("Aircraft Position and Speed Variables", "PLANE LATITUDE", "Radians", "Latitude of aircraft, North is positive, South negative", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Position and Speed Variables", "PLANE LONGITUDE", "Radians", "Longitude of aircraft, East is positive, West negative", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Position and Speed Variables", "PLANE ALTITUDE", "Feet", "Altitude of aircraft", "Y"));
            // Despite the word DEGREES in these four names, the unit string is "Radians". π/6
            // radians, about 0.5236, reads as 30 degrees.
            simVars.Add(new FlightSimVariable("Aircraft Position and Speed Variables", "PLANE PITCH DEGREES", "Radians", "Pitch angle, although the name mentions degrees the units used are radians", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Position and Speed Variables", "PLANE BANK DEGREES", "Radians", "Bank angle, although the name mentions degrees the units used are radians", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Position and Speed Variables", "PLANE HEADING DEGREES TRUE", "Radians", "Heading relative to true north, although the name mentions degrees the units used are radians", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Position and Speed Variables", "PLANE HEADING DEGREES MAGNETIC", "Radians", "Heading relative to magnetic north, although the name mentions degrees the units used are radians", "Y"));
            // Magnetic variation is one of the few attitude-related entries typed in degrees
            // rather than radians.
            simVars.Add(new FlightSimVariable("Aircraft Position and Speed Variables", "MAGVAR", "Degrees", "Magnetic variation", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Position and Speed Variables", "GROUND ALTITUDE", "Meters", "Altitude of surface", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Position and Speed Variables", "SURFACE TYPE", "Enum", "Type of surface:", "N"));
            // By its description, writing any non-zero value puts the object on the ground and
            // writing zero does nothing.
            simVars.Add(new FlightSimVariable("Aircraft Position and Speed Variables", "SIM ON GROUND", "Bool", "On ground flag (To set, passing a non-zero argument will set the object on the ground. Passing zero has no effect.)", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Position and Speed Variables", "INCIDENCE ALPHA", "Radians", "Angle of attack", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Position and Speed Variables", "INCIDENCE BETA", "Radians", "Sideslip angle", "N"));
            // The description assigns index 1 to the left wing and 2 to the right wing.
            simVars.Add(new FlightSimVariable("Aircraft Position and Speed Variables", "WING FLEX PCT:index", "Percent over 100", "The current wing flex. Different values can be set for each wing (for example, during banking). Set an index of 1 for the left wing, and 2 for the right wing.", "Y"));
            // The STRUCT entries that follow each bundle several scalars into one SimConnect
            // structure, named in the unit string. Some of them repeat values that are also listed
            // singly above.
            simVars.Add(new FlightSimVariable("Aircraft Position and Speed Variables", "STRUCT LATLONALT", "SIMCONNECT_DATA_LATLONALTstructure", "Returns the latitude, longitude and altitude of the user aircraft.", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Position and Speed Variables", "STRUCT LATLONALTPBH", "SIMCONNECT_DATA_LATLONALTstructure", "Returns the pitch, bank and heading of the user aircraft.", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Position and Speed Variables", "STRUCT SURFACE RELATIVE VELOCITY", "SIMCONNECT_DATA_XYZ structure, feet per second", "The relative surface velocity.", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Position and Speed Variables", "STRUCT WORLDVELOCITY", "SIMCONNECT_DATA_XYZ structure, feet per second", "The world velocity.", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Position and Speed Variables", "STRUCT WORLD ROTATION VELOCITY", "SIMCONNECT_DATA_XYZ structure, radians per second", "The world rotation velocity.", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Position and Speed Variables", "STRUCT BODY VELOCITY", "SIMCONNECT_DATA_XYZ structure, feet per second", "The object body velocity.", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Position and Speed Variables", "STRUCT BODY ACCELERATION", "SIMCONNECT_DATA_XYZ structure, feet per second squared", "The object body acceleration.", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Position and Speed Variables", "STRUCT BODY ROTATION VELOCITY", "SIMCONNECT_DATA_XYZ structure, radians per second", "The body rotation velocity. Individual body rotation values are in the Aircraft Position and Speed section.", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Position and Speed Variables", "STRUCT BODY ROTATION ACCELERATION", "SIMCONNECT_DATA_XYZ structure, radians per second squared", "The body rotation acceleration. Individual body rotation values are in the Aircraft Position and Speed section.", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Position and Speed Variables", "STRUCT WORLD ACCELERATION", "SIMCONNECT_DATA_XYZ structure, feet per second squared", "The world acceleration for each axis. Individual world acceleration values are in the Aircraft Position and Speed section.", "N"));
            // One of the few structured entries that also takes ":index", here an engine number.
            simVars.Add(new FlightSimVariable("Aircraft Position and Speed Variables", "STRUCT ENGINE POSITION:index", "SIMCONNECT_DATA_XYZ structure, feet.", "The engine position relative to the reference datum position for the aircraft.", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Position and Speed Variables", "STRUCT EYEPOINT DYNAMIC ANGLE", "SIMCONNECT_DATA_XYZ structure, radians", "The angle of the eyepoint view. Zero, zero, zero is straight ahead.", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Position and Speed Variables", "STRUCT EYEPOINT DYNAMIC OFFSET", "SIMCONNECT_DATA_XYZ structure, feet", "A variable offset away from the EYEPOINT POSITION", "N"));
            // Eyepoint position, relative to the aircraft's reference datum.
            simVars.Add(new FlightSimVariable("Aircraft Position and Speed Variables", "EYEPOINT POSITION", "SIMCONNECT_DATA_XYZ structure, feet", "The eyepoint position relative to the reference datum position for the aircraft.", "N"));

            // Flight instrument entries are the values the gauges show. They are kept apart from
            // the true values in the position section, for example ATTITUDE INDICATOR PITCH
            // DEGREES versus PLANE PITCH DEGREES.
            simVars.Add(new FlightSimVariable("Aircraft Flight Instrumentation Variables", "AIRSPEED TRUE", "Knots", "True airspeed", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Flight Instrumentation Variables", "AIRSPEED INDICATED", "Knots", "Indicated airspeed", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Flight Instrumentation Variables", "AIRSPEED TRUE CALIBRATE", "Degrees", "Angle of True calibration scale on airspeed indicator", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Flight Instrumentation Variables", "AIRSPEED BARBER POLE", "Knots", "Redline airspeed (dynamic on some aircraft)", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Flight Instrumentation Variables", "AIRSPEED MACH", "Mach", "Current mach", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Flight Instrumentation Variables", "VERTICAL SPEED", "Feet per second", "Vertical speed indication", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Flight Instrumentation Variables", "MACH MAX OPERATE", "Mach", "Maximum design mach", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Flight Instrumentation Variables", "STALL WARNING", "Bool", "Stall warning state", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Flight Instrumentation Variables", "OVERSPEED WARNING", "Bool", "Overspeed warning state", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Flight Instrumentation Variables", "BARBER POLE MACH", "Mach", "Mach associated with maximum airspeed", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Flight Instrumentation Variables", "INDICATED ALTITUDE", "Feet", "Altimeter indication", "Y"));
            // The same altimeter setting is listed in two units. 1013.25 millibars corresponds to
            // about 29.92 inches of mercury.
            simVars.Add(new FlightSimVariable("Aircraft Flight Instrumentation Variables", "KOHLSMAN SETTING MB", "Millibars", "Altimeter setting", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Flight Instrumentation Variables", "KOHLSMAN SETTING HG", "Inches of Mercury, inHg", "Altimeter setting", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Flight Instrumentation Variables", "ATTITUDE INDICATOR PITCH DEGREES", "Radians", "AI pitch indication", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Flight Instrumentation Variables", "ATTITUDE INDICATOR BANK DEGREES", "Radians", "AI bank indication", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Flight Instrumentation Variables", "ATTITUDE BARS POSITION", "Percent over 100", "AI reference pitch reference bars", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Flight Instrumentation Variables", "ATTITUDE CAGE", "Bool", "AI caged state", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Flight Instrumentation Variables", "WISKEY COMPASS INDICATION DEGREES", "Degrees", "Magnetic compass indication", "Y"));
            // The gyro heading is listed twice, under two names and groups: PLANE HEADING DEGREES
            // GYRO and HEADING INDICATOR.
            simVars.Add(new FlightSimVariable("Aircraft Flight Instrumentation Variables", "PLANE HEADING DEGREES GYRO", "Radians", "Heading indicator (directional gyro) indication", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Flight Instrumentation Variables", "HEADING INDICATOR", "Radians", "Heading indicator (directional gyro) indication", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Flight Instrumentation Variables", "GYRO DRIFT ERROR", "Radians", "Angular error of heading indicator", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Flight Instrumentation Variables", "DELTA HEADING RATE", "Radians per second", "Rate of turn of heading indicator", "Y"));
            // The unit "Position 128" matches the description's range of -127 to 127: 0 is the
            // centre and the extremes are ±127.
            simVars.Add(new FlightSimVariable("Aircraft Flight Instrumentation Variables", "TURN COORDINATOR BALL", "Position 128", "Turn coordinator ball position [-127 to 127]", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Flight Instrumentation Variables", "ANGLE OF ATTACK INDICATOR", "Radians", "AoA indication", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Flight Instrumentation Variables", "RADIO HEIGHT", "Feet", "Radar altitude", "N"));
            // Eighteen gauge-failure entries follow. They share the enumeration 0 = ok, 1 = fail,
            // 2 = blank and differ only in the gauge name.
            simVars.Add(new FlightSimVariable("Aircraft Flight Instrumentation Variables", "PARTIAL PANEL ADF", "Enum", "Gauge fail flag (0 = ok, 1 = fail, 2 = blank)", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Flight Instrumentation Variables", "PARTIAL PANEL AIRSPEED", "Enum", "Gauge fail flag (0 = ok, 1 = fail, 2 = blank)", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Flight Instrumentation Variables", "PARTIAL PANEL ALTIMETER", "Enum", "Gauge fail flag (0 = ok, 1 = fail, 2 = blank)", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Flight Instrumentation Variables", "PARTIAL PANEL ATTITUDE", "Enum", "Gauge fail flag (0 = ok, 1 = fail, 2 = blank)", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Flight Instrumentation Variables", "PARTIAL PANEL COMM", "Enum", "Gauge fail flag (0 = ok, 1 = fail, 2 = blank)", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Flight Instrumentation Variables", "PARTIAL PANEL COMPASS", "Enum", "Gauge fail flag (0 = ok, 1 = fail, 2 = blank)", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Flight Instrumentation Variables", "PARTIAL PANEL ELECTRICAL", "Enum", "Gauge fail flag (0 = ok, 1 = fail, 2 = blank)", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Flight Instrumentation Variables", "PARTIAL PANEL AVIONICS", "Enum", "Gauge fail flag (0 = ok, 1 = fail, 2 = blank)", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Flight Instrumentation Variables", "PARTIAL PANEL ENGINE", "Enum", "Gauge fail flag (0 = ok, 1 = fail, 2 = blank)", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Flight Instrumentation Variables", "PARTIAL PANEL FUEL INDICATOR", "Enum", "Gauge fail flag (0 = ok, 1 = fail, 2 = blank)", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Flight Instrumentation Variables", "PARTIAL PANEL HEADING", "Enum", "Gauge fail flag (0 = ok, 1 = fail, 2 = blank)", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Flight Instrumentation Variables", "PARTIAL PANEL VERTICAL VELOCITY", "Enum", "Gauge fail flag (0 = ok, 1 = fail, 2 = blank)", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Flight Instrumentation Variables", "PARTIAL PANEL TRANSPONDER", "Enum", "Gauge fail flag (0 = ok, 1 = fail, 2 = blank)", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Flight Instrumentation Variables", "PARTIAL PANEL NAV", "Enum", "Gauge fail flag (0 = ok, 1 = fail, 2 = blank)", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Flight Instrumentation Variables", "PARTIAL PANEL PITOT", "Enum", "Gauge fail flag (0 = ok, 1 = fail, 2 = blank)", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Flight Instrumentation Variables", "PARTIAL PANEL TURN COORDINATOR", "Enum", "Gauge fail flag (0 = ok, 1 = fail, 2 = blank)", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Flight Instrumentation Variables", "PARTIAL PANEL VACUUM", "Enum", "Gauge fail flag (0 = ok, 1 = fail, 2 = blank)", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Flight Instrumentation Variables", "PARTIAL PANEL TACAN", "Enum", "Gauge fail flag (0 = ok, 1 = fail, 2 = blank)", "Y"));
            // The G-force extremes are recorded values, apart from the current G FORCE entry in
            // the miscellaneous section.
            simVars.Add(new FlightSimVariable("Aircraft Flight Instrumentation Variables", "MAX G FORCE", "Gforce", "Maximum G force attained", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Flight Instrumentation Variables", "MIN G FORCE", "Gforce", "Minimum G force attained", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Flight Instrumentation Variables", "SUCTION PRESSURE", "inHg", "Vacuum system suction pressure", "Y"));

            // Avionics entries state their own index ranges in the descriptions: 1 or 2 for NAV
            // and COM, 0 or 1 for ADF and TACAN audio. The catalog stores only the literal
            // ":index" name and checks no index.
            simVars.Add(new FlightSimVariable("Aircraft Avionics Variables", "AVIONICS MASTER SWITCH", "Bool", "Avionics switch state", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Avionics Variables", "NAV SOUND:index", "Bool", "Nav audio flag. Index of 1 or 2.", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Avionics Variables", "DME SOUND", "Bool", "DME audio flag", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Avionics Variables", "TACAN DME SOUND", "Bool", "Tacan DME audio flag", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Avionics Variables", "ADF SOUND:index", "Bool", "ADF audio flag. Index of 0 or 1.", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Avionics Variables", "TACAN SOUND:index", "Bool", "Tacan audio flag. Index of 0 or 1.", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Avionics Variables", "MARKER SOUND", "Bool", "Marker audio flag", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Avionics Variables", "COM TRANSMIT:index", "Bool", "Audio panel com transmit state. Index of 1 or 2.", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Avionics Variables", "COM RECIEVE ALL", "Bool", "Flag if all Coms receiving", "N"));
            // COM frequencies use a BCD unit string, while NAV frequencies below use "MHz".
            // Consumers must use each entry's own unit string.
            simVars.Add(new FlightSimVariable("Aircraft Avionics Variables", "COM ACTIVE FREQUENCY:index", "Frequency BCD16", "Com frequency. Index is 1 or 2.", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Avionics Variables", "COM STANDBY FREQUENCY:index", "Frequency BCD16", "Com standby frequency. Index is 1 or 2.", "N"));
            // One of the few avionics entries flagged "Y". It selects between 8.33 kHz and 25 kHz
            // channel spacing.
            simVars.Add(new FlightSimVariable("Aircraft Avionics Variables", "COM IS 8333HZ MODE:index", "Bool", "Com is in 8.33 kHz tuning mode (versus 25 kHz). Index is 1 or 2.", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Avionics Variables", "COM STATUS:index", "Enum", "Radio status flag :", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Avionics Variables", "NAV AVAILABLE:index", "Bool", "Flag if Nav equipped on aircraft", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Avionics Variables", "NAV ACTIVE FREQUENCY:index", "MHz", "Nav active frequency. Index is 1 or 2.", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Avionics Variables", "NAV STANDBY FREQUENCY:index", "MHz", "Nav standby frequency. Index is 1 or 2.", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Avionics Variables", "NAV SIGNAL:index", "Number", "Nav signal strength", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Avionics Variables", "NAV HAS NAV:index", "Bool", "Flag if Nav has signal", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Avionics Variables", "NAV HAS LOCALIZER:index", "Bool", "Flag if tuned station is a localizer", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Avionics Variables", "NAV HAS DME:index", "Bool", "Flag if tuned station has a DME", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Avionics Variables", "NAV HAS GLIDE SLOPE:index", "Bool", "Flag if tuned station has a glideslope", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Avionics Variables", "NAV BACK COURSE FLAGS:index", "Flags", "Returns the following bit flags:", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Avionics Variables", "NAV MAGVAR:index", "Degrees", "Magnetic variation of tuned nav station", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Avionics Variables", "NAV RADIAL:index", "Degrees", "Radial that aircraft is on", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Avionics Variables", "NAV RADIAL ERROR:index", "Degrees", "Difference between current radial and OBS tuned radial", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Avionics Variables", "NAV LOCALIZER:index", "Degrees", "Localizer course heading", "N"));
            // The description contrasts this with NAV GSI below: this entry has floating-point
            // precision, while NAV GSI is an 8-bit needle value.
            simVars.Add(new FlightSimVariable("Aircraft Avionics Variables", "NAV GLIDE SLOPE ERROR:index", "Degrees", "Difference between current position and glideslope angle. Note that this provides 32 bit floating point precision, rather than the 8 bit integer precision of NAV GSI.", "N"));
            // Needle deflection runs from -127 to +127. The glideslope needle below runs from -119
            // to +119.
            simVars.Add(new FlightSimVariable("Aircraft Avionics Variables", "NAV CDI:index", "Number", "CDI needle deflection (+/- 127)", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Avionics Variables", "NAV GSI:index", "Number", "Glideslope needle deflection (+/- 119). Note that this provides only 8 bit precision, whereas NAV GLIDE SLOPE ERROR provides 32 bit floating point precision.", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Avionics Variables", "NAV TOFROM:index", "Enum", "Nav TO/FROM flag:", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Avionics Variables", "NAV GS FLAG:index", "Bool", "Glideslope flag", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Avionics Variables", "NAV OBS:index", "Degrees", "OBS setting. Index of 1 or 2.", "Y"));
            // DME distance appears in three forms: fixed NAV1 and NAV2 names, an indexed NAV
            // DME:index, and a plain NAV DME. The query "NAV DME" matches "nav dme:index" first by
            // containment, and the query "NAV DME" is also a substring of "nav dmespeed".
            simVars.Add(new FlightSimVariable("Aircraft Avionics Variables", "NAV1 DME", "nmiles", "DME distance", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Avionics Variables", "NAV1 DMESPEED", "Knots", "DME speed", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Avionics Variables", "NAV2 DME", "nmiles", "DME distance", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Avionics Variables", "NAV2 DMESPEED", "Knots", "DME speed", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Avionics Variables", "NAV DME:index", "nmiles", "DME distance", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Avionics Variables", "NAV DMESPEED:index", "Knots", "DME speed", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Avionics Variables", "NAV DME", "Nautical miles", "DME distance", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Avionics Variables", "NAV DMESPEED", "Knots", "DME speed", "N"));
            // The active ADF frequency uses a 32-bit BCD unit string, while the standby frequency
            // below is in plain Hz.
            simVars.Add(new FlightSimVariable("Aircraft Avionics Variables", "ADF ACTIVE FREQUENCY:index", "Frequency ADF BCD32", "ADF frequency. Index of 1 or 2.", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Avionics Variables", "ADF STANDBY FREQUENCY:index", "Hz", "ADF standby frequency", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Avionics Variables", "ADF RADIAL:index", "Degrees", "Current direction from NDB station", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Avionics Variables", "ADF SIGNAL:index", "Number", "Signal strength", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Avionics Variables", "TACAN ACTIVE CHANNEL:index", "Number", "Active channel", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Avionics Variables", "TACAN STANDBY CHANNEL:index", "Number", "Standby channel", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Avionics Variables", "TACAN XY BAND:index", "Enum", "Selected X-Y Band (0 = X, 1 = Y)", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Avionics Variables", "TACAN RADIAL:index", "Degrees", "Direction from the station", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Avionics Variables", "TACAN RADIAL ERROR:index", "Degrees", "Difference between current radial and OBS tuned radial", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Avionics Variables", "TACAN SIGNAL:index", "Number", "Tacan signal strength", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Avionics Variables", "TACAN AVAILABLE:index", "Bool", "Flag if equipped on object", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Avionics Variables", "TACAN HAS NAV:index", "Bool", "Flag if Tacan has lateral signal", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Avionics Variables", "TACAN MAGVAR:index", "Degrees", "Magnetic variation of tuned station", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Avionics Variables", "TACAN DME:index", "Nautical Miles", "Distance from tuned station", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Avionics Variables", "TACAN DMESPEED:index", "Knots", "DME speed relative to tuned station", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Avionics Variables", "TACAN OBS:index", "Degrees", "Tacan OBS setting. Index of 1 or 2.", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Avionics Variables", "TACAN TOFROM:index", "Enum", "Tacan TO/FROM flag:", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Avionics Variables", "TACAN CDI:index", "Number", "Tacan CDI needle deflection (+/- 127)", "N"));
            // The unit string is stored exactly as "BCO16", and the description calls the value a
            // 4-digit code.
            simVars.Add(new FlightSimVariable("Aircraft Avionics Variables", "TRANSPONDER CODE:index", "BCO16", "4-digit code", "N"));
            // The three marker booleans that follow report the same beacon states individually.
            simVars.Add(new FlightSimVariable("Aircraft Avionics Variables", "MARKER BEACON STATE", "Enum", "Marker beacon state:", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Avionics Variables", "INNER MARKER", "Bool", "Inner marker state", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Avionics Variables", "MIDDLE MARKER", "Bool", "Middle marker state", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Avionics Variables", "OUTER MARKER", "Bool", "Outer marker state", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Avionics Variables", "NAV RAW GLIDE SLOPE:index", "Degrees", "Glide slope angle", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Avionics Variables", "ADF CARD", "Degrees", "ADF compass rose setting", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Avionics Variables", "HSI CDI NEEDLE", "Number", "Needle deflection (+/- 127)", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Avionics Variables", "HSI GSI NEEDLE", "Number", "Needle deflection (+/- 119)", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Avionics Variables", "HSI CDI NEEDLE VALID", "Bool", "Signal valid", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Avionics Variables", "HSI GSI NEEDLE VALID", "Bool", "Signal valid", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Avionics Variables", "HSI TF FLAGS", "Enum", "Nav TO/FROM flag:", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Avionics Variables", "HSI BEARING VALID", "Bool", "This will return true if the HSI BEARING variable contains valid data.", "N"));
            // The meaning of this entry depends on two others, GPS DRIVES NAV1 and HSI BEARING
            // VALID, as its description explains. Reading it alone is not enough to interpret it.
            simVars.Add(new FlightSimVariable("Aircraft Avionics Variables", "HSI BEARING", "Degrees", "If the GPS DRIVES NAV1 variable is true and the HSI BEARING VALID variable is true, this variable contains the HSI needle bearing. If the GPS DRIVES NAV1 variable is false and the HSI BEARING VALID variable is true, this variable contains the ADF1 frequency.", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Avionics Variables", "HSI HAS LOCALIZER", "Bool", "Station is a localizer", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Avionics Variables", "HSI SPEED", "Knots", "DME/GPS speed", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Avionics Variables", "HSI DISTANCE", "Nautical miles", "DME/GPS distance", "N"));
            // GPS position uses degrees and meters, unlike PLANE LATITUDE and PLANE ALTITUDE,
            // which use radians and feet.
            simVars.Add(new FlightSimVariable("Aircraft Avionics Variables", "GPS POSITION LAT", "Degrees", "Current GPS latitude", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Avionics Variables", "GPS POSITION LON", "Degrees", "Current GPS longitude", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Avionics Variables", "GPS POSITION ALT", "Meters", "Current GPS altitude", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Avionics Variables", "GPS MAGVAR", "Radians", "Current GPS magnetic variation", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Avionics Variables", "GPS IS ACTIVE FLIGHT PLAN", "Bool", "Flight plan mode active", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Avionics Variables", "GPS IS ACTIVE WAY POINT", "Bool", "Waypoint mode active", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Avionics Variables", "GPS IS ARRIVED", "Bool", "Is flight plan destination reached", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Avionics Variables", "GPS IS DIRECTTO FLIGHTPLAN", "Bool", "Is Direct To Waypoint mode active", "N"));
            // GPS speeds are in meters per second. 1 knot is about 0.514 m/s, so 100 knots reads
            // as about 51.4.
            simVars.Add(new FlightSimVariable("Aircraft Avionics Variables", "GPS GROUND SPEED", "Meters per second", "Current ground speed", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Avionics Variables", "GPS GROUND TRUE HEADING", "Radians", "Current true heading", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Avionics Variables", "GPS GROUND MAGNETIC TRACK", "Radians", "Current magnetic ground track", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Avionics Variables", "GPS GROUND TRUE TRACK", "Radians", "Current true ground track", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Avionics Variables", "GPS WP DISTANCE", "Meters", "Distance to waypoint", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Avionics Variables", "GPS WP BEARING", "Radians", "Magnetic bearing to waypoint", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Avionics Variables", "GPS WP TRUE BEARING", "Radians", "True bearing to waypoint", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Avionics Variables", "GPS WP CROSS TRK", "Meters", "Cross track distance", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Avionics Variables", "GPS WP DESIRED TRACK", "Radians", "Desired track to waypoint", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Avionics Variables", "GPS WP TRUE REQ HDG", "Radians", "Required true heading to waypoint", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Avionics Variables", "GPS WP VERTICAL SPEED", "Meters per second", "Vertical speed to waypoint", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Avionics Variables", "GPS WP TRACK ANGLE ERROR", "Radians", "Tracking angle error to waypoint", "N"));
            // GPS times are in seconds. 5400 is an hour and a half.
            simVars.Add(new FlightSimVariable("Aircraft Avionics Variables", "GPS ETE", "Seconds", "Estimated time enroute to destination", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Avionics Variables", "GPS ETA", "Seconds", "Estimated time of arrival at destination", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Avionics Variables", "GPS WP NEXT LAT", "Degrees", "Latitude of next waypoint", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Avionics Variables", "GPS WP NEXT LON", "Degrees", "Longitude of next waypoint", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Avionics Variables", "GPS WP NEXT ALT", "Meters", "Altitude of next waypoint", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Avionics Variables", "GPS WP PREV VALID", "Bool", "Is previous waypoint valid (i.e. current waypoint is not the first waypoint)", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Avionics Variables", "GPS WP PREV LAT", "Degrees", "Latitude of previous waypoint", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Avionics Variables", "GPS WP PREV LON", "Degrees", "Longitude of previous waypoint", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Avionics Variables", "GPS WP PREV ALT", "Meters", "Altitude of previous waypoint", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Avionics Variables", "GPS WP ETE", "Seconds", "Estimated time en route to waypoint", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Avionics Variables", "GPS WP ETA", "Seconds", "Estimated time of arrival at waypoint", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Avionics Variables", "GPS COURSE TO STEER", "Radians", "Suggested heading to steer (for autopilot)", "N"));
            // Waypoint index and count let a consumer tell how far through the plan the aircraft
            // is, for example index 3 of count 8.
            simVars.Add(new FlightSimVariable("Aircraft Avionics Variables", "GPS FLIGHT PLAN WP INDEX", "Number", "Index of waypoint", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Avionics Variables", "GPS FLIGHT PLAN WP COUNT", "Number", "Number of waypoints", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Avionics Variables", "GPS IS ACTIVE WP LOCKED", "Bool", "Is switching to next waypoint locked", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Avionics Variables", "GPS IS APPROACH LOADED", "Bool", "Is approach loaded", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Avionics Variables", "GPS IS APPROACH ACTIVE", "Bool", "Is approach mode active", "N"));
            // The GPS APPROACH entries that follow describe the loaded approach: indexes,
            // enumerated types, and flags for the final and missed segments.
            simVars.Add(new FlightSimVariable("Aircraft Avionics Variables", "GPS APPROACH MODE", "Enum", "Sub mode within approach mode :", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Avionics Variables", "GPS APPROACH WP TYPE", "Enum", "Waypoint type within approach mode :", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Avionics Variables", "GPS APPROACH IS WP RUNWAY", "Bool", "Waypoint is the runway", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Avionics Variables", "GPS APPROACH SEGMENT TYPE", "Enum", "Segment type within approach :", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Avionics Variables", "GPS APPROACH APPROACH INDEX", "Number", "Index of approach for given airport", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Avionics Variables", "GPS APPROACH APPROACH TYPE", "Enum", "Approach type :", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Avionics Variables", "GPS APPROACH TRANSITION INDEX", "Number", "Index of approach transition", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Avionics Variables", "GPS APPROACH IS FINAL", "Bool", "Is approach transition final approach segment", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Avionics Variables", "GPS APPROACH IS MISSED", "Bool", "Is approach segment missed approach segment", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Avionics Variables", "GPS APPROACH TIMEZONE DEVIATION", "Seconds", "Deviation of local time from UTC", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Avionics Variables", "GPS APPROACH WP INDEX", "Number", "Index of current waypoint", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Avionics Variables", "GPS APPROACH WP COUNT", "Number", "Number of waypoints", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Avionics Variables", "GPS DRIVES NAV1", "Bool", "GPS is driving Nav 1 indicator", "N"));
            // This is spelled "RECEIVE"; the earlier COM RECIEVE ALL entry is spelled differently.
            // Both are stored as given, so the query "COM RECEIVE ALL" only matches this one.
            simVars.Add(new FlightSimVariable("Aircraft Avionics Variables", "COM RECEIVE ALL", "Bool", "Toggles all COM radios to receive on", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Avionics Variables", "COM AVAILABLE", "Bool", "True if either COM1 or COM2 is available", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Avionics Variables", "COM TEST:index", "Bool", "Enter an index of 1 or 2. True if the COM system is working.", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Avionics Variables", "TRANSPONDER AVAILABLE", "Bool", "True if a transponder is available", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Avionics Variables", "ADF AVAILABLE", "Bool", "True if ADF is available", "N"));
            // The descriptions mark these two as legacy entries and point to ADF ACTIVE FREQUENCY.
            simVars.Add(new FlightSimVariable("Aircraft Avionics Variables", "ADF FREQUENCY:index", "Frequency BCD16", "Legacy, use ADF ACTIVE FREQUENCY", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Avionics Variables", "ADF EXT FREQUENCY:index", "Frequency BCD16", "Legacy, use ADF ACTIVE FREQUENCY", "N"));
            // String-typed entries like this one carry "String" as their unit.
            simVars.Add(new FlightSimVariable("Aircraft Avionics Variables", "ADF IDENT", "String", "ICAO code", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Avionics Variables", "ADF NAME", "String", "Descriptive name", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Avionics Variables", "NAV IDENT", "String", "ICAO code", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Avionics Variables", "NAV NAME", "String", "Descriptive name", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Avionics Variables", "TACAN IDENT", "String", "ICAO code", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Avionics Variables", "TACAN NAME", "String", "Descriptive name", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Avionics Variables", "NAV CODES:index", "Flags", "Returns bit flags with the following meaning:", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Avionics Variables", "NAV GLIDE SLOPE", "Number", "The glide slope gradient.", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Avionics Variables", "NAV RELATIVE BEARING TO STATION:index", "Degrees", "Relative bearing to station", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Avionics Variables", "SELECTED DME", "Number", "Selected DME", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Avionics Variables", "GPS WP NEXT ID", "String", "ID of next GPS waypoint", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Avionics Variables", "GPS WP PREV ID", "String", "ID of previous GPS waypoint", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Avionics Variables", "GPS TARGET DISTANCE", "Meters", "Distance to target", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Avionics Variables", "GPS TARGET ALTITUDE", "Meters", "Altitude of GPS target", "N"));
            // Structured latitude/longitude/altitude entries. By the descriptions, some of them
            // return zeros when no station is tuned or in range.
            simVars.Add(new FlightSimVariable("Aircraft Avionics Variables", "ADF LATLONALT:index", "SIMCONNECT_DATA_LATLONALTstructure", "Returns the latitude, longitude and altitude of the station the radio equipment is currently tuned to, or zeros if the radio is not tuned to any ADF station. Index of 1 or 2 for ADF 1 and ADF 2.", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Avionics Variables", "NAV VOR LATLONALT:index", "SIMCONNECT_DATA_LATLONALTstructure", "Returns the VOR station latitude, longitude and altitude.", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Avionics Variables", "NAV GS LATLONALT:index", "SIMCONNECT_DATA_LATLONALTstructure", "Returns the glide slope.", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Avionics Variables", "NAV DME LATLONALT:index", "SIMCONNECT_DATA_LATLONALTstructure", "Returns the DME station.", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Avionics Variables", "TACAN LATLONALT:index", "SIMCONNECT_DATA_LATLONALTstructure", "Returns the latitude, longitude and altitude of the station the radio equipment is currently tuned to, or zeros if the radio is not tuned to any Tacan station. Index of 1 or 2 for Tacan 1 and Tacan 2.", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Avionics Variables", "TACAN DME LATLONALT:index", "SIMCONNECT_DATA_LATLONALTstructure", "Returns the Tacan DME station.", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Avionics Variables", "INNER MARKER LATLONALT", "SIMCONNECT_DATA_LATLONALTstructure", "Returns the latitude, longitude and altitude of the inner marker of an approach to a runway, if the aircraft is within the required proximity, otherwise it will return zeros.", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Avionics Variables", "MIDDLE MARKER LATLONALT", "SIMCONNECT_DATA_LATLONALTstructure", "Returns the latitude, longitude and altitude of the middle marker.", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Avionics Variables", "OUTER MARKER LATLONALT", "SIMCONNECT_DATA_LATLONALTstructure", "Returns the latitude, longitude and altitude of the outer marker.", "N"));

            // Control entries mostly report "Position" values from -1.0 to 1.0, with the end
            // meanings given in each description. Brake, parking-brake and spoiler positions run
            // from 0 to 1.0.
            simVars.Add(new FlightSimVariable("Aircraft Controls Variables", "YOKE Y POSITION", "Position", "Control deflection fore/aft (for animation) [-1.0: Fully In, 1.0: Fully Out]", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Controls Variables", "YOKE X POSITION", "Position", "Control deflection left/right (for animation) [-1.0: Fully Left, 1.0: Fully Right]", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Controls Variables", "RUDDER PEDAL POSITION", "Position", "Rudder pedal deflection (for animation) [-1.0: Left Fully In, 1.0: Right Fully In]", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Controls Variables", "RUDDER POSITION", "Position", "Rudder input deflection [-1.0: Full Left, 1.0: Full Right]", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Controls Variables", "ELEVATOR POSITION", "Position", "Elevator input deflection [-1.0: Full Down, 1.0: Full Up]", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Controls Variables", "AILERON POSITION", "Position", "Aileron input left/right [-1.0: Full Left, 1.0: Full Right]", "Y"));
            // Trim appears in three forms: a deflection angle in radians, an indicator position,
            // and a percent.
            simVars.Add(new FlightSimVariable("Aircraft Controls Variables", "ELEVATOR TRIM POSITION", "Radians", "Elevator trim deflection", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Controls Variables", "ELEVATOR TRIM INDICATOR", "Position", "Elevator trim (for indication) [-1.0: Full Down, 0: Full Up]", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Controls Variables", "ELEVATOR TRIM PCT", "Percent over 100", "Percent elevator trim", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Controls Variables", "BRAKE LEFT POSITION", "Position", "Percent left brake [0 Off, 1.0: Full Left Brake]", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Controls Variables", "BRAKE RIGHT POSITION", "Position", "Percent right brake [0 Off, 1.0: Full Right Brake]", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Controls Variables", "BRAKE INDICATOR", "Position", "Brake on indication [0.0: Off, 1.0: Full Brakes]", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Controls Variables", "BRAKE PARKING AVAILABLE", "Bool", "Is parking brake available", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Controls Variables", "BRAKE PARKING POSITION", "Position", "Parking brake on [0: Off, 1.0: Full Parking Brake]", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Controls Variables", "BRAKE PARKING INDICATOR", "Bool", "Parking brake indicator", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Controls Variables", "SPOILERS ARMED", "Bool", "Auto-spoilers armed", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Controls Variables", "SPOILERS HANDLE POSITION", "Position", "Spoiler handle position [0: Retracted, 1.0: Fully Extended]", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Controls Variables", "SPOILERS LEFT POSITION", "Position", "Percent left spoiler deflected [0: Retracted, 1.0: Fully Extended]", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Controls Variables", "SPOILERS RIGHT POSITION", "Position", "Percent right spoiler deflected [0: Retracted, 1.0: Fully Extended]", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Controls Variables", "FLAPS HANDLE PERCENT", "Percent over 100", "Percent flap handle extended", "N"));
            // Flap handle index counts positions. FLAPS NUM HANDLE POSITIONS below gives how many
            // exist, so a handle with 5 positions reports an index within that count.
            simVars.Add(new FlightSimVariable("Aircraft Controls Variables", "FLAPS HANDLE INDEX", "Number", "Index of current flap position", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Controls Variables", "FLAPS NUM HANDLE POSITIONS", "Number", "Number of flap positions", "N"));
            // Trailing- and leading-edge flaps have paired percent and radian entries for each
            // side.
            simVars.Add(new FlightSimVariable("Aircraft Controls Variables", "TRAILING EDGE FLAPS LEFT PERCENT", "Percent over 100", "Percent left trailing edge flap extended", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Controls Variables", "TRAILING EDGE FLAPS RIGHT PERCENT", "Percent over 100", "Percent right trailing edge flap extended", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Controls Variables", "TRAILING EDGE FLAPS LEFT ANGLE", "Radians", "Angle left trailing edge flap extended", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Controls Variables", "TRAILING EDGE FLAPS RIGHT ANGLE", "Radians", "Angle right trailing edge flap extended", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Controls Variables", "LEADING EDGE FLAPS LEFT PERCENT", "Percent over 100", "Percent left leading edge flap extended", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Controls Variables", "LEADING EDGE FLAPS RIGHT PERCENT", "Percent over 100", "Percent right leading edge flap extended", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Controls Variables", "LEADING EDGE FLAPS LEFT ANGLE", "Radians", "Angle left leading edge flap extended", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Controls Variables", "LEADING EDGE FLAPS RIGHT ANGLE", "Radians", "Angle right leading edge flap extended", "Y"));
            // Aileron, rudder and elevator deflection each come as an angle in radians and a
            // matching percent entry.
            simVars.Add(new FlightSimVariable("Aircraft Controls Variables", "AILERON LEFT DEFLECTION", "Radians", "Angle deflection", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Controls Variables", "AILERON LEFT DEFLECTION PCT", "Percent over 100", "Percent deflection", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Controls Variables", "AILERON RIGHT DEFLECTION", "Radians", "Angle deflection", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Controls Variables", "AILERON RIGHT DEFLECTION PCT", "Percent over 100", "Percent deflection", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Controls Variables", "AILERON AVERAGE DEFLECTION", "Radians", "Angle deflection", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Controls Variables", "AILERON TRIM", "Radians", "Angle deflection", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Controls Variables", "AILERON TRIM PCT", "Percent over 100", "Percent deflection", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Controls Variables", "RUDDER DEFLECTION", "Radians", "Angle deflection", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Controls Variables", "RUDDER DEFLECTION PCT", "Percent over 100", "Percent deflection", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Controls Variables", "RUDDER TRIM", "Radians", "Angle deflection", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Controls Variables", "RUDDER TRIM PCT", "Percent over 100", "Percent deflection", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Controls Variables", "FLAPS AVAILABLE", "Bool", "True if flaps available", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Controls Variables", "FLAP DAMAGE BY SPEED", "Bool", "True if flaps are damaged by excessive speed", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Controls Variables", "FLAP SPEED EXCEEDED", "Bool", "True if safe speed limit for flaps exceeded", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Controls Variables", "ELEVATOR DEFLECTION", "Radians", "Angle deflection", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Controls Variables", "ELEVATOR DEFLECTION PCT", "Percent over 100", "Percent deflection", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Controls Variables", "ALTERNATE STATIC SOURCE OPEN", "Bool", "Alternate static air source", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Controls Variables", "AILERON TRIM PCT", "Percent over 100", "The trim position of the ailerons. Zero is fully retracted.", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Controls Variables", "RUDDER TRIM PCT", "Percent over 100", "The trim position of the rudder. Zero is no trim.", "Y"));
            
            // The folding-wing handle lives in the controls group, while the fold percentages are
            // in the miscellaneous systems group. SortLists groups strictly by the label string,
            // not by topic.
            simVars.Add(new FlightSimVariable("Aircraft Controls Variables", "FOLDING WING HANDLE POSITION", "Bool", "True if the folding wing handle is engaged.", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Controls Variables", "FUEL DUMP SWITCH", "Bool", "If true the aircraft is dumping fuel at the rate set in the configuration file.", "N"));


            // Autopilot entries pair Bool mode flags with their target values. For example,
            // HEADING LOCK goes with HEADING LOCK DIR, and ALTITUDE LOCK with ALTITUDE LOCK VAR.
            // The query "AUTOPILOT HEADING LOCK" is also a substring of "autopilot heading lock
            // dir".
            simVars.Add(new FlightSimVariable("Aircraft Autopilot Variables", "AUTOPILOT AVAILABLE", "Bool", "Available flag", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Autopilot Variables", "AUTOPILOT MASTER", "Bool", "On/off flag", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Autopilot Variables", "AUTOPILOT NAV SELECTED", "Number", "Index of Nav radio selected", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Autopilot Variables", "AUTOPILOT WING LEVELER", "Bool", "Wing leveler active", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Autopilot Variables", "AUTOPILOT NAV1 LOCK", "Bool", "Lateral nav mode active", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Autopilot Variables", "AUTOPILOT HEADING LOCK", "Bool", "Heading mode active", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Autopilot Variables", "AUTOPILOT HEADING LOCK DIR", "Degrees", "Selected heading (heading bug)", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Autopilot Variables", "AUTOPILOT ALTITUDE LOCK", "Bool", "Altitude hold active", "N"));
            // Altitude target in feet. VERTICAL HOLD VAR below is in feet per minute, so a 500
            // ft/min climb target reads as 500.
            simVars.Add(new FlightSimVariable("Aircraft Autopilot Variables", "AUTOPILOT ALTITUDE LOCK VAR", "Feet", "Selected altitude (Altitude bug)", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Autopilot Variables", "AUTOPILOT ATTITUDE HOLD", "Bool", "Attitude hold active", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Autopilot Variables", "AUTOPILOT GLIDESLOPE HOLD", "Bool", "GS hold active", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Autopilot Variables", "AUTOPILOT PITCH HOLD REF", "Radians", "Current reference pitch", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Autopilot Variables", "AUTOPILOT APPROACH HOLD", "Bool", "Approach mode active", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Autopilot Variables", "AUTOPILOT BACKCOURSE HOLD", "Bool", "Back course mode active", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Autopilot Variables", "AUTOPILOT VERTICAL HOLD VAR", "Feet/minute", "Selected vertical speed (VSI bug)", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Autopilot Variables", "AUTOPILOT PITCH HOLD", "Bool", "Set to True if the autopilot pitch hold has is engaged.", "N"));


            simVars.Add(new FlightSimVariable("Aircraft Autopilot Variables", "AUTOPILOT FLIGHT DIRECTOR ACTIVE", "Bool", "Flight director active", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Autopilot Variables", "AUTOPILOT FLIGHT DIRECTOR PITCH", "Radians", "Reference pitch angle", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Autopilot Variables", "AUTOPILOT FLIGHT DIRECTOR BANK", "Radians", "Reference bank angle", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Autopilot Variables", "AUTOPILOT AIRSPEED HOLD", "Bool", "Airspeed hold active", "N"));
            // Airspeed target in knots; the mach target below is a plain number such as 0.78.
            simVars.Add(new FlightSimVariable("Aircraft Autopilot Variables", "AUTOPILOT AIRSPEED HOLD VAR", "Knots", "Selected airspeed", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Autopilot Variables", "AUTOPILOT MACH HOLD", "Bool", "Mach hold active", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Autopilot Variables", "AUTOPILOT MACH HOLD VAR", "Number", "Selected mach", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Autopilot Variables", "AUTOPILOT YAW DAMPER", "Bool", "Yaw damper active", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Autopilot Variables", "AUTOPILOT RPM HOLD VAR", "Number", "Selected rpm", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Autopilot Variables", "AUTOPILOT THROTTLE ARM", "Bool", "Autothrottle armed", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Autopilot Variables", "AUTOPILOT TAKEOFF POWER ACTIVE", "Bool", "Takeoff / Go Around power mode active", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Autopilot Variables", "AUTOTHROTTLE ACTIVE", "Bool", "Auto-throttle active", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Autopilot Variables", "AUTOPILOT NAV1 LOCK", "Bool", "True if autopilot nav1 lock applied", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Autopilot Variables", "AUTOPILOT VERTICAL HOLD", "Bool", "True if autopilot vertical hold applied", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Autopilot Variables", "AUTOPILOT RPM HOLD", "Bool", "True if autopilot rpm hold applied", "N"));
            // Although its description reads like a flag, the unit string is "Radians". About
            // 0.436 radians is 25 degrees of bank.
            simVars.Add(new FlightSimVariable("Aircraft Autopilot Variables", "AUTOPILOT MAX BANK", "Radians", "True if autopilot max bank applied", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Autopilot Variables", "AUTOPILOT NAV MODE TACAN", "Bool", "If true, the Nav Mode uses the Tacan receiver, otherwise VOR receiver.", "N"));
            // The fly-by-wire entries that follow come in switch and failed pairs for the ELAC,
            // FAC and SEC computers.
            simVars.Add(new FlightSimVariable("Aircraft Autopilot Variables", "FLY BY WIRE ELAC SWITCH", "Bool", "True if the fly by wire Elevators and Ailerons computer is on.", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Autopilot Variables", "FLY BY WIRE FAC SWITCH", "Bool", "True if the fly by wire Flight Augmentation computer is on.", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Autopilot Variables", "FLY BY WIRE SEC SWITCH", "Bool", "True if the fly by wire Spoilers and Elevators computer is on.", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Autopilot Variables", "FLY BY WIRE ELAC FAILED", "Bool", "True if the Elevators and Ailerons computer has failed.", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Autopilot Variables", "FLY BY WIRE FAC FAILED", "Bool", "True if the Flight Augmentation computer has failed.", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Autopilot Variables", "FLY BY WIRE SEC FAILED", "Bool", "True if the Spoilers and Elevators computer has failed.", "N"));


            // Landing gear entries start with five Bool type flags (retractable, skis, floats,
            // skids, wheels), then handle and per-gear positions.
            simVars.Add(new FlightSimVariable("Aircraft Landing Gear Variables", "IS GEAR RETRACTABLE", "Bool", "True if gear can be retracted", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Landing Gear Variables", "IS GEAR SKIS", "Bool", "True if landing gear is skis", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Landing Gear Variables", "IS GEAR FLOATS", "Bool", "True if landing gear is floats", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Landing Gear Variables", "IS GEAR SKIDS", "Bool", "True if landing gear is skids", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Landing Gear Variables", "IS GEAR WHEELS", "Bool", "True if landing gear is wheels", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Landing Gear Variables", "GEAR HANDLE POSITION", "Bool", "True if gear handle is applied", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Landing Gear Variables", "GEAR HYDRAULIC PRESSURE", "Pound force per square foot (psf)", "Gear hydraulic pressure", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Landing Gear Variables", "TAILWHEEL LOCK ON", "Bool", "True if tailwheel lock applied", "N"));
            // Per-gear extension percents. Centre, left and right are flagged "Y"; tail and aux
            // are flagged "N".
            simVars.Add(new FlightSimVariable("Aircraft Landing Gear Variables", "GEAR CENTER POSITION", "Percent over 100", "Percent center gear extended", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Landing Gear Variables", "GEAR LEFT POSITION", "Percent over 100", "Percent left gear extended", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Landing Gear Variables", "GEAR RIGHT POSITION", "Percent over 100", "Percent right gear extended", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Landing Gear Variables", "GEAR TAIL POSITION", "Percent over 100", "Percent tail gear extended", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Landing Gear Variables", "GEAR AUX POSITION", "Percent over 100", "Percent auxiliary gear extended", "N"));
            // One indexed enumeration of gear position, in addition to the named per-gear percents
            // above.
            simVars.Add(new FlightSimVariable("Aircraft Landing Gear Variables", "GEAR POSITION:index", "Enum", "Position of landing gear:", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Landing Gear Variables", "GEAR ANIMATION POSITION:index", "Number", "Percent gear animation extended", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Landing Gear Variables", "GEAR TOTAL PCT EXTENDED", "Percentage", "Percent total gear extended", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Landing Gear Variables", "AUTO BRAKE SWITCH CB", "Number", "Auto brake switch position", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Landing Gear Variables", "WATER RUDDER HANDLE POSITION", "Percent over 100", "Position of the water rudder handle (0 handle retracted, 100 rudder handle applied)", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Landing Gear Variables", "WATER LEFT RUDDER EXTENDED", "Percentage", "Percent extended", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Landing Gear Variables", "WATER RIGHT RUDDER EXTENDED", "Percentage", "Percent extended", "N"));
            // Steer angles come per named gear, then as an indexed alternative, then as percents.
            // Each form is its own catalog entry.
            simVars.Add(new FlightSimVariable("Aircraft Landing Gear Variables", "GEAR CENTER STEER ANGLE", "Percent over 100", "Center wheel angle, negative to the left, positive to the right.", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Landing Gear Variables", "GEAR LEFT STEER ANGLE", "Percent over 100", "Left wheel angle, negative to the left, positive to the right.", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Landing Gear Variables", "GEAR RIGHT STEER ANGLE", "Percent over 100", "Right wheel angle, negative to the left, positive to the right.", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Landing Gear Variables", "GEAR AUX STEER ANGLE", "Percent over 100", "Aux wheel angle, negative to the left, positive to the right. The aux wheel is the fourth set of gear, sometimes used on helicopters.", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Landing Gear Variables", "GEAR STEER ANGLE:index", "Percent over 100", "Alternative method of getting the steer angle. Index is", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Landing Gear Variables", "WATER LEFT RUDDER STEER ANGLE", "Percent over 100", "Water left rudder angle, negative to the left, positive to the right.", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Landing Gear Variables", "WATER RIGHT RUDDER STEER ANGLE", "Percent over 100", "Water right rudder angle, negative to the left, positive to the right.", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Landing Gear Variables", "GEAR CENTER STEER ANGLE PCT", "Percent over 100", "Center steer angle as a percentage", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Landing Gear Variables", "GEAR LEFT STEER ANGLE PCT", "Percent over 100", "Left steer angle as a percentage", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Landing Gear Variables", "GEAR RIGHT STEER ANGLE PCT", "Percent over 100", "Right steer angle as a percentage", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Landing Gear Variables", "GEAR AUX STEER ANGLE PCT", "Percent over 100", "Aux steer angle as a percentage", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Landing Gear Variables", "GEAR STEER ANGLE PCT:index", "Percent over 100", "Alternative method of getting steer angle as a percentage. Index is", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Landing Gear Variables", "WATER LEFT RUDDER STEER ANGLE PCT", "Percent over 100", "Water left rudder angle as a percentage", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Landing Gear Variables", "WATER RIGHT RUDDER STEER ANGLE PCT", "Percent over 100", "Water right rudder as a percentage", "N"));
            // Wheel RPM and rotation angle each have an indexed form and named centre, left, right
            // and aux forms.
            simVars.Add(new FlightSimVariable("Aircraft Landing Gear Variables", "WHEEL RPM:index", "Rpm", "Wheel rpm. Index is", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Landing Gear Variables", "CENTER WHEEL RPM", "Rpm", "Center landing gear rpm", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Landing Gear Variables", "LEFT WHEEL RPM", "Rpm", "Left landing gear rpm", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Landing Gear Variables", "RIGHT WHEEL RPM", "Rpm", "Right landing gear rpm", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Landing Gear Variables", "AUX WHEEL RPM", "Rpm", "Rpm of fourth set of gear wheels.", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Landing Gear Variables", "WHEEL ROTATION ANGLE:index", "Radians", "Wheel rotation angle. Index is", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Landing Gear Variables", "CENTER WHEEL ROTATION ANGLE", "Radians", "Center wheel rotation angle", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Landing Gear Variables", "LEFT WHEEL ROTATION ANGLE", "Radians", "Left wheel rotation angle", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Landing Gear Variables", "RIGHT WHEEL ROTATION ANGLE", "Radians", "Right wheel rotation angle", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Landing Gear Variables", "AUX WHEEL ROTATION ANGLE", "Radians", "Aux wheel rotation angle", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Landing Gear Variables", "GEAR EMERGENCY HANDLE POSITION", "Bool", "True if gear emergency handle applied", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Landing Gear Variables", "GEAR WARNING", "Enum", "One of:", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Landing Gear Variables", "ANTISKID BRAKES ACTIVE", "Bool", "True if antiskid brakes active", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Landing Gear Variables", "RETRACT FLOAT SWITCH", "Bool", "True if retract float switch on", "N"));
            // The description gives floats from 0 (retracted) to 100 (extended), so 50 is half
            // extended.
            simVars.Add(new FlightSimVariable("Aircraft Landing Gear Variables", "RETRACT LEFT FLOAT EXTENDED", "Percent", "If aircraft has retractable floats. [0: Fully Retracted, 100: Fully Extended]", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Landing Gear Variables", "RETRACT RIGHT FLOAT EXTENDED", "Percent", "If aircraft has retractable floats. [0: Fully Retracted, 100: Fully Extended]", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Landing Gear Variables", "STEER INPUT CONTROL", "Percent over 100", "Position of steering tiller", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Landing Gear Variables", "GEAR DAMAGE BY SPEED", "Bool", "True if gear has been damaged by excessive speed", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Landing Gear Variables", "GEAR SPEED EXCEEDED", "Bool", "True if safe speed limit for gear exceeded", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Landing Gear Variables", "NOSEWHEEL LOCK ON", "Bool", "True if the nosewheel lock is engaged.", "N"));





            // Environment entries mix units. Wind velocity and components are in feet per second,
            // while the AIRCRAFT WIND components below are in knots. 1 knot is about 1.688 feet
            // per second.
            simVars.Add(new FlightSimVariable("Aircraft Environment Variables", "AMBIENT DENSITY", "Slugs per cubic feet", "Ambient density", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Environment Variables", "AMBIENT TEMPERATURE", "Celsius", "Ambient temperature", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Environment Variables", "AMBIENT PRESSURE", "Millibars", "Ambient pressure", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Environment Variables", "AMBIENT WIND VELOCITY", "Feet per second", "Wind velocity", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Environment Variables", "AMBIENT WIND DIRECTION", "Degrees", "Wind direction", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Environment Variables", "AMBIENT WIND X", "Feet per second", "Wind component in East/West direction.", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Environment Variables", "AMBIENT WIND Y", "Feet per second", "Wind component in vertical direction.", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Environment Variables", "AMBIENT WIND Z", "Feet per second", "Wind component in North/South direction.", "N"));
            // A structured wind value typed with a scalar unit string. It bundles the X, Y and Z
            // components listed separately above.
            simVars.Add(new FlightSimVariable("Aircraft Environment Variables", "STRUCT AMBIENT WIND", "Feet per second", "X (latitude), Y (vertical) and Z (longitude) components of the wind.", "N"));
            // Precipitation state is a bit field, while precipitation rate below is an
            // enumeration.
            simVars.Add(new FlightSimVariable("Aircraft Environment Variables", "AMBIENT PRECIP STATE", "Mask", "Precip state (bit field):", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Environment Variables", "AMBIENT PRECIP RATE", "Enum", "Precip rate:", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Environment Variables", "AIRCRAFT WIND X", "Knots", "Wind component in aircraft lateral axis", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Environment Variables", "AIRCRAFT WIND Y", "Knots", "Wind component in aircraft vertical axis", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Environment Variables", "AIRCRAFT WIND Z", "Knots", "Wind component in aircraft longitudinal axis", "N"));
            // Barometric pressures are in millibars; the sea-level standard is about 1013.25.
            simVars.Add(new FlightSimVariable("Aircraft Environment Variables", "BAROMETER PRESSURE", "Millibars", "Barometric pressure", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Environment Variables", "SEA LEVEL PRESSURE", "Millibars", "Barometric pressure at sea level", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Environment Variables", "TOTAL AIR TEMPERATURE", "Celsius", "Total air temperature is the air temperature at the front of the aircraft where the ram pressure from the speed of the aircraft is taken into account.", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Environment Variables", "WINDSHIELD RAIN EFFECT AVAILABLE", "Bool", "Is visual effect available on this aircraft", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Environment Variables", "AMBIENT IN CLOUD", "Bool", "True if the aircraft is in a cloud.", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Environment Variables", "AMBIENT IN PRECIP", "Bool", "True if the aircraft is under precipitation.", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Environment Variables", "AMBIENT VISIBILITY", "Meters", "Ambient visibility", "N"));
            // Standard-atmosphere temperature in Rankine. 15 °C is 288.15 K, which is 518.67 R.
            simVars.Add(new FlightSimVariable("Aircraft Environment Variables", "STANDARD ATM TEMPERATURE", "Rankine", "Outside temperature on the standard ATM scale", "N"));

            // Helicopter entries start with the rotor brake, clutch and governor, each as a switch
            // or position entry plus an active flag.
            simVars.Add(new FlightSimVariable("Helicopter Specific Variables", "ROTOR BRAKE HANDLE POS", "Percent over 100", "Percent actuated", "N"));
            simVars.Add(new FlightSimVariable("Helicopter Specific Variables", "ROTOR BRAKE ACTIVE", "Bool", "Active", "N"));
            simVars.Add(new FlightSimVariable("Helicopter Specific Variables", "ROTOR CLUTCH SWITCH POS", "Bool", "Switch position", "N"));
            simVars.Add(new FlightSimVariable("Helicopter Specific Variables", "ROTOR CLUTCH ACTIVE", "Bool", "Active", "N"));
            simVars.Add(new FlightSimVariable("Helicopter Specific Variables", "ROTOR TEMPERATURE", "Rankine", "Main rotor transmission temperature", "N"));
            simVars.Add(new FlightSimVariable("Helicopter Specific Variables", "ROTOR CHIP DETECTED", "Bool", "Chip detection", "N"));
            simVars.Add(new FlightSimVariable("Helicopter Specific Variables", "ROTOR GOV SWITCH POS", "Bool", "Switch position", "N"));
            simVars.Add(new FlightSimVariable("Helicopter Specific Variables", "ROTOR GOV ACTIVE", "Bool", "Active", "N"));
            simVars.Add(new FlightSimVariable("Helicopter Specific Variables", "ROTOR LATERAL TRIM PCT", "Percent over 100", "Trim percent", "N"));
            // Rotor-indexed entries use 1 for the main rotor and 2 for the tail rotor, as their
            // descriptions state.
            simVars.Add(new FlightSimVariable("Helicopter Specific Variables", "ROTOR RPM PCT:index", "Percent over 100", "Percent max rated rpm of the given rotor index. Index should be specified to 1 for main rotor and 2 for tail rotor.", "Y"));
            // The "scalar 16K" units multiply the physical value by 16384. For example, 100
            // degrees reads as 1,638,400 and 50 psi as 819,200.
            simVars.Add(new FlightSimVariable("Helicopter Specific Variables", "ENG TURBINE TEMPERATURE", "Celsius scalar 16K", "Turbine temperature. Applies only to Bell helicopter. [Degrees * 16384]", "N"));
            simVars.Add(new FlightSimVariable("Helicopter Specific Variables", "ENG TORQUE PERCENT:index", "Percent scalar 16K", "Torque. Returns main rotor torque for Bell helicopter, or the indexed rotor torque of other helicopters. [Ft/lbs * 16384]", "N"));
            simVars.Add(new FlightSimVariable("Helicopter Specific Variables", "ENG FUEL PRESSURE", "PSI scalar 16K", "Fuel pressure. Applies only to Bell helicopter. [Psi * 16384]", "N"));
            simVars.Add(new FlightSimVariable("Helicopter Specific Variables", "ENG ELECTRICAL LOAD", "Percent scalar 16K", "Electrical load. Applies only to Bell helicopter. [Max Load * 16384]", "N"));
            simVars.Add(new FlightSimVariable("Helicopter Specific Variables", "ENG TRANSMISSION PRESSURE", "PSI scalar 16K", "Transmission pressure. Applies only to Bell helicopter. [Psi * 16384]", "N"));
            simVars.Add(new FlightSimVariable("Helicopter Specific Variables", "ENG TRANSMISSION TEMPERATURE", "Celsius scalar 16K", "Transmission temperature. Applies only to Bell helicopter. [Degrees * 16384]", "N"));
            simVars.Add(new FlightSimVariable("Helicopter Specific Variables", "ENG ROTOR RPM:index", "Percent scalar 16K", "Rotor rpm. Returns main rotor rpm for Bell helicopter, or the indexed rotor rpm of other helicopters. [Max rpm * 16384]", "Y"));
            simVars.Add(new FlightSimVariable("Helicopter Specific Variables", "COLLECTIVE POSITION", "Percent over 100", "The position of the helicopter's collective. 0 is fully up, 100 fully depressed.", "N"));
            simVars.Add(new FlightSimVariable("Helicopter Specific Variables", "NUM SLING CABLES", "Number", "The number of sling cables (not hoists) that are configured for the aircraft. Refer to the document Notes on Aircraft Systems.", "N"));
            // The flag here is "Y- set only" rather than "Y" or "N". The flag column therefore
            // does not hold only two values, and an exact comparison against "Y" does not match
            // this entry.
            simVars.Add(new FlightSimVariable("Helicopter Specific Variables", "PAYLOAD STATION OBJECT:index", "String", "Places the named object at the payload station identified by the index (starting from 1). The string is the Container name (refer to the title property of Simulation Object Configuration Files).", "Y- set only"));
            simVars.Add(new FlightSimVariable("Helicopter Specific Variables", "PAYLOAD STATION NUM SIMOBJECTS:index", "Number", "The number of objects at the payload station (indexed from 1).", "N"));
            simVars.Add(new FlightSimVariable("Helicopter Specific Variables", "SLING OBJECT ATTACHED:index", "Bool/String", "If units are set as boolean, returns True if a sling object is attached. If units are set as a string, returns the container title of the object. There can be multiple sling positions, indexed from 1. The sling positions are set in the Aircraft Configuration File.", "N"));
            simVars.Add(new FlightSimVariable("Helicopter Specific Variables", "SLING CABLE BROKEN:index", "Bool", "True if the cable is broken.", "N"));
            simVars.Add(new FlightSimVariable("Helicopter Specific Variables", "SLING CABLE EXTENDED LENGTH:index", "Feet", "The length of the cable extending from the aircraft.", "Y"));
            simVars.Add(new FlightSimVariable("Helicopter Specific Variables", "SLING ACTIVE PAYLOAD STATION:index", "Number", "The payload station (identified by the parameter) where objects will be placed from the sling (identified by the index).", "Y"));
            simVars.Add(new FlightSimVariable("Helicopter Specific Variables", "SLING HOIST PERCENT DEPLOYED:index", "Percent over 100", "The percentage of the full length of the sling cable deployed.", "N"));
            // The description ends in a non-breaking space character. It is stored as part of the
            // text.
            simVars.Add(new FlightSimVariable("Helicopter Specific Variables", "SLING HOOK IN PICKUP MODE:index", "Bool", "A Boolean for whether or not the hook is in pickup mode, so capable of picking up another object.\u00A0", "N"));
            simVars.Add(new FlightSimVariable("Helicopter Specific Variables", "IS ATTACHED TO SLING", "Bool", "Set to true if this object is attached to a sling.", "N"));
            simVars.Add(new FlightSimVariable("Helicopter Specific Variables", "ROTOR ROTATION ANGLE:index", "Radians", "Rotor rotation angle of the given rotor index. Index should be specified to 1 for main rotor and 2 for tail rotor.", "N"));
            simVars.Add(new FlightSimVariable("Helicopter Specific Variables", "DISK PITCH ANGLE:index", "Radians", "Rotor pitch angle of the given rotor index. Index should be specified to 1 for main rotor and 2 for tail rotor.", "N"));
            simVars.Add(new FlightSimVariable("Helicopter Specific Variables", "DISK BANK ANGLE:index", "Radians", "Rotor bank angle of the given rotor index. Index should be specified to 1 for main rotor and 2 for tail rotor.", "N"));
            simVars.Add(new FlightSimVariable("Helicopter Specific Variables", "DISK PITCH PCT:index", "Percent over 100", "Rotor pitch percent of the given rotor index. Index should be specified to 1 for main rotor and 2 for tail rotor.", "N"));
            simVars.Add(new FlightSimVariable("Helicopter Specific Variables", "DISK BANK PCT:index", "Percent over 100", "Rotor bank percent of the given rotor index. Index should be specified to 1 for main rotor and 2 for tail rotor.", "N"));
            simVars.Add(new FlightSimVariable("Helicopter Specific Variables", "DISK CONING PCT:index", "Percent over 100", "Rotor coning percent of the given rotor index. Index should be specified to 1 for main rotor and 2 for tail rotor.", "N"));

            // Miscellaneous systems start with smoke, pitot heat, folding wings, canopy, tailhook
            // and exits. Several are percent positions flagged "Y".
            simVars.Add(new FlightSimVariable("Aircraft Miscellaneous Systems Variables", "SMOKE ENABLE", "Bool", "Set to True to activate the smoke system, if one is available (for example, on the Extra).", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Miscellaneous Systems Variables", "SMOKESYSTEM AVAILABLE", "Bool", "Smoke system available", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Miscellaneous Systems Variables", "PITOT HEAT", "Bool", "Pitot heat active", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Miscellaneous Systems Variables", "FOLDING WING LEFT PERCENT", "Percent over 100", "Left folding wing position, 100 is fully folded", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Miscellaneous Systems Variables", "FOLDING WING RIGHT PERCENT", "Percent over 100", "Right folding wing position, 100 is fully folded", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Miscellaneous Systems Variables", "CANOPY OPEN", "Percent over 100", "Percent primary door/exit open", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Miscellaneous Systems Variables", "TAILHOOK POSITION", "Percent over 100", "Percent tail hook extended", "Y"));
            // Exits are indexed. EXIT OPEN is a percent, while EXIT CONTROL is the Bool
            // open/closing direction.
            simVars.Add(new FlightSimVariable("Aircraft Miscellaneous Systems Variables", "EXIT OPEN:index", "Percent over 100", "Percent door/exit open", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Miscellaneous Systems Variables", "EXIT CONTROL:index", "Bool", "True if the door/exit is in the open/opening state, false if the door/exit is in the closed/closing state.", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Miscellaneous Systems Variables", "STALL HORN AVAILABLE", "Bool", "True if stall alarm available", "N"));
            // The misspelled name matches the simulator's own name, as its description says. A
            // query for "ENGINE MIXTURE AVAILABLE" does not match it by containment.
            simVars.Add(new FlightSimVariable("Aircraft Miscellaneous Systems Variables", "ENGINE MIXURE AVAILABLE", "Bool", "True if engine mixture is available for prop engines. Obsolete value as mixture is always available. Spelling error in variable name.", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Miscellaneous Systems Variables", "CARB HEAT AVAILABLE", "Bool", "True if carb heat available", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Miscellaneous Systems Variables", "SPOILER AVAILABLE", "Bool", "True if spoiler system available", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Miscellaneous Systems Variables", "IS TAIL DRAGGER", "Bool", "True if the aircraft is a taildragger", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Miscellaneous Systems Variables", "STROBES AVAILABLE", "Bool", "True if strobe lights are available", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Miscellaneous Systems Variables", "TOE BRAKES AVAILABLE", "Bool", "True if toe brakes are available", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Miscellaneous Systems Variables", "PUSHBACK STATE", "Enum", "Type of pushback :", "N"));
            // The electrical entries that follow give voltage and amperes for each bus: main,
            // avionics, hot battery, battery and the indexed generator/alternator buses.
            simVars.Add(new FlightSimVariable("Aircraft Miscellaneous Systems Variables", "ELECTRICAL MASTER BATTERY", "Bool", "Battery switch position", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Miscellaneous Systems Variables", "ELECTRICAL TOTAL LOAD AMPS", "Amperes", "Total load amps", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Miscellaneous Systems Variables", "ELECTRICAL BATTERY LOAD", "Amperes", "Battery load", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Miscellaneous Systems Variables", "ELECTRICAL BATTERY VOLTAGE", "Volts", "Battery voltage", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Miscellaneous Systems Variables", "ELECTRICAL BATTERY IS CHARGING", "Bool", "Is battery currently being charged or not", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Miscellaneous Systems Variables", "ELECTRICAL MAIN BUS VOLTAGE", "Volts", "Main bus voltage", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Miscellaneous Systems Variables", "ELECTRICAL MAIN BUS AMPS", "Amperes", "Main bus current", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Miscellaneous Systems Variables", "ELECTRICAL AVIONICS BUS VOLTAGE", "Volts", "Avionics bus voltage", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Miscellaneous Systems Variables", "ELECTRICAL AVIONICS BUS AMPS", "Amperes", "Avionics bus current", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Miscellaneous Systems Variables", "ELECTRICAL HOT BATTERY BUS VOLTAGE", "Volts", "Voltage available when battery switch is turned off", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Miscellaneous Systems Variables", "ELECTRICAL HOT BATTERY BUS AMPS", "Amperes", "Current available when battery switch is turned off", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Miscellaneous Systems Variables", "ELECTRICAL BATTERY BUS VOLTAGE", "Volts", "Battery bus voltage", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Miscellaneous Systems Variables", "ELECTRICAL BATTERY BUS AMPS", "Amperes", "Battery bus current", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Miscellaneous Systems Variables", "ELECTRICAL BATTERY BUS CONTACT SWITCH", "Volts", "Switch that disconnects the battery bus from the main system", "Y"));
            // These GENALT entries describe their index differently: the bus voltage and amps take
            // an engine index, while the switch and active flags take a generator/alternator
            // index.
            simVars.Add(new FlightSimVariable("Aircraft Miscellaneous Systems Variables", "ELECTRICAL GENALT BUS VOLTAGE:index", "Volts", "Genalt bus voltage (takes engine index)", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Miscellaneous Systems Variables", "ELECTRICAL GENALT BUS AMPS:index", "Amperes", "Genalt bus current (takes engine index)", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Miscellaneous Systems Variables", "ELECTRICAL GENALT SWITCH:index", "Bool", "Genalt switch (takes generator/alternator index)", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Miscellaneous Systems Variables", "ELECTRICAL GENALT BUS CONTACT SWITCH:index", "Bool", "Switch that disconnects the bus from the main system (takes generator/alternator index)", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Miscellaneous Systems Variables", "ELECTRICAL GENALT ACTIVE:index", "Bool", "Genalt active (takes generator/alternator index)", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Miscellaneous Systems Variables", "ELECTRIC GPU ACTIVE", "Bool", "Ground Power Unit active", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Miscellaneous Systems Variables", "ELECTRIC GPU SWITCH", "Bool", "Ground Power Unit switch on/off", "N"));
            // The CIRCUIT entries that follow each report whether power reaches one named circuit.
            simVars.Add(new FlightSimVariable("Aircraft Miscellaneous Systems Variables", "CIRCUIT GENERAL PANEL ON", "Bool", "Is electrical power available to this circuit", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Miscellaneous Systems Variables", "CIRCUIT FLAP MOTOR ON", "Bool", "Is electrical power available to this circuit", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Miscellaneous Systems Variables", "CIRCUIT GEAR MOTOR ON", "Bool", "Is electrical power available to this circuit", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Miscellaneous Systems Variables", "CIRCUIT AUTOPILOT ON", "Bool", "Is electrical power available to this circuit", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Miscellaneous Systems Variables", "CIRCUIT AVIONICS ON", "Bool", "Is electrical power available to this circuit", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Miscellaneous Systems Variables", "CIRCUIT PITOT HEAT ON", "Bool", "Is electrical power available to this circuit", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Miscellaneous Systems Variables", "CIRCUIT PROP SYNC ON", "Bool", "Is electrical power available to this circuit", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Miscellaneous Systems Variables", "CIRCUIT AUTO FEATHER ON", "Bool", "Is electrical power available to this circuit", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Miscellaneous Systems Variables", "CIRCUIT AUTO BRAKES ON", "Bool", "Is electrical power available to this circuit", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Miscellaneous Systems Variables", "CIRCUIT STANDY VACUUM ON", "Bool", "Is electrical power available to this circuit", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Miscellaneous Systems Variables", "CIRCUIT MARKER BEACON ON", "Bool", "Is electrical power available to this circuit", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Miscellaneous Systems Variables", "CIRCUIT GEAR WARNING ON", "Bool", "Is electrical power available to this circuit", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Miscellaneous Systems Variables", "CIRCUIT HYDRAULIC PUMP ON", "Bool", "Is electrical power available to this circuit", "N"));
            // Hydraulic indexes start at 1, by the descriptions.
            simVars.Add(new FlightSimVariable("Aircraft Miscellaneous Systems Variables", "HYDRAULIC PRESSURE:index", "Pound force per square foot", "Hydraulic system pressure. Indexes start at 1.", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Miscellaneous Systems Variables", "HYDRAULIC RESERVOIR PERCENT:index", "Percent over 100", "Hydraulic pressure changes will follow changes to this variable. Indexes start at 1.", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Miscellaneous Systems Variables", "HYDRAULIC SYSTEM INTEGRITY", "Percent over 100", "Percent system functional", "N"));
            simVars.Add(new FlightSimVariable("Aircraft Miscellaneous Systems Variables", "STRUCTURAL DEICE SWITCH", "Bool", "True if the aircraft structure deice switch is on", "N"));
            // This name and DROPPABLE OBJECTS COUNT below end with a space, kept as part of the
            // stored name.
            simVars.Add(new FlightSimVariable("Aircraft Miscellaneous Systems Variables", "APPLY HEAT TO SYSTEMS ", "Bool", "Used when too close to a fire.", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Miscellaneous Systems Variables", "DROPPABLE OBJECTS TYPE:index", "String", "The type of droppable object at the station number identified by the index.", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft Miscellaneous Systems Variables", "DROPPABLE OBJECTS COUNT:index ", "Number", "The number of droppable objects at the station number identified by the index.", "N"));

            // Miscellaneous variables cover weights, design speeds, CG, slew, payload and many
            // unrelated flags. SortLists puts them all in one group under this label.
            simVars.Add(new FlightSimVariable("Miscellaneous Variables", "SIM TIME", "Seconds", "The elapsed simulation time", "N"));
            // The weight entries are all in pounds, so useful load is TOTAL WEIGHT minus EMPTY
            // WEIGHT. For example, 2400 minus 1600 is 800 pounds.
            simVars.Add(new FlightSimVariable("Miscellaneous Variables", "TOTAL WEIGHT", "Pounds", "Total weight of the aircraft", "N"));
            simVars.Add(new FlightSimVariable("Miscellaneous Variables", "MAX GROSS WEIGHT", "Pounds", "Maximum gross weight of the aircraft", "N"));
            simVars.Add(new FlightSimVariable("Miscellaneous Variables", "EMPTY WEIGHT", "Pounds", "Empty weight of the aircraft", "N"));
            simVars.Add(new FlightSimVariable("Miscellaneous Variables", "IS USER SIM", "Bool", "Is this the user loaded aircraft", "N"));
            simVars.Add(new FlightSimVariable("Miscellaneous Variables", "LABEL SUPPORTED", "Bool", "Is label supported on this object. Setting this will override the default for the object class (TRUE for aircraft, FALSE for everything else), but not the UI settings.", "Y"));
            simVars.Add(new FlightSimVariable("Miscellaneous Variables", "SIM DISABLED", "Bool", "Is sim disabled", "Y"));
            simVars.Add(new FlightSimVariable("Miscellaneous Variables", "IS INVISIBLE", "Bool", "Sets/gets the invisibility flag of the object. This flag can be used to hide an object's model from rendering.", "Y"));
            simVars.Add(new FlightSimVariable("Miscellaneous Variables", "G FORCE", "GForce", "Current g force", "Y"));
            simVars.Add(new FlightSimVariable("Miscellaneous Variables", "ATC HEAVY", "Bool", "Is this aircraft recognized by ATC as heavy", "Y"));
            simVars.Add(new FlightSimVariable("Miscellaneous Variables", "AUTO COORDINATION", "Bool", "Is auto-coordination active", "Y"));
            simVars.Add(new FlightSimVariable("Miscellaneous Variables", "REALISM", "Number", "General realism percent", "Y"));
            simVars.Add(new FlightSimVariable("Miscellaneous Variables", "TRUE AIRSPEED SELECTED", "Bool", "True if True Airspeed has been selected", "Y"));
            // Design speeds are in feet per second, not knots. 100 knots is about 168.8 feet per
            // second.
            simVars.Add(new FlightSimVariable("Miscellaneous Variables", "DESIGN SPEED VS0", "Feet per second", "Design speed at VS0", "N"));
            simVars.Add(new FlightSimVariable("Miscellaneous Variables", "DESIGN SPEED VS1", "Feet per second", "Design speed at VS1", "N"));
            simVars.Add(new FlightSimVariable("Miscellaneous Variables", "DESIGN SPEED VC", "Feet per second", "Design speed at VC", "N"));
            simVars.Add(new FlightSimVariable("Miscellaneous Variables", "MIN DRAG VELOCITY", "Feet per second", "Minimum drag velocity", "N"));
            simVars.Add(new FlightSimVariable("Miscellaneous Variables", "ESTIMATED CRUISE SPEED", "Feet per second", "Estimated cruise speed", "N"));
            // CG positions are in "Percent over 100" of reference chord. The aft and forward
            // limits further down use the same unit.
            simVars.Add(new FlightSimVariable("Miscellaneous Variables", "CG PERCENT", "Percent over 100", "Longitudinal CG position as a percent of reference chord", "N"));
            simVars.Add(new FlightSimVariable("Miscellaneous Variables", "CG PERCENT LATERAL", "Percent over 100", "Lateral CG position as a percent of reference chord", "N"));
            simVars.Add(new FlightSimVariable("Miscellaneous Variables", "IS SLEW ACTIVE", "Bool", "True if slew is active", "Y"));
            simVars.Add(new FlightSimVariable("Miscellaneous Variables", "IS SLEW ALLOWED", "Bool", "True if slew is enabled", "Y"));
            simVars.Add(new FlightSimVariable("Miscellaneous Variables", "ATC SUGGESTED MIN RWY TAKEOFF", "Feet", "Suggested minimum runway length for takeoff. Used by ATC\u00A0", "N"));
            simVars.Add(new FlightSimVariable("Miscellaneous Variables", "ATC SUGGESTED MIN RWY LANDING", "Feet", "Suggested minimum runway length for landing. Used by ATC\u00A0", "N"));
            // Payload station weights are indexed. PAYLOAD STATION COUNT below gives how many
            // exist.
            simVars.Add(new FlightSimVariable("Miscellaneous Variables", "PAYLOAD STATION WEIGHT:index", "Pounds", "Individual payload station weight", "Y"));
            simVars.Add(new FlightSimVariable("Miscellaneous Variables", "PAYLOAD STATION COUNT", "Number", "Number of payload stations", "N"));
            simVars.Add(new FlightSimVariable("Miscellaneous Variables", "USER INPUT ENABLED", "Bool", "Is input allowed from the user", "Y"));
            simVars.Add(new FlightSimVariable("Miscellaneous Variables", "TYPICAL DESCENT RATE", "Feet per minute", "Normal descent rate", "N"));
            simVars.Add(new FlightSimVariable("Miscellaneous Variables", "VISUAL MODEL RADIUS", "Meters", "Model radius", "N"));
            // Typed "String". The description's list of possible values is not stored beyond the
            // text shown.
            simVars.Add(new FlightSimVariable("Miscellaneous Variables", "CATEGORY", "String", "One of the following:", "N"));
            simVars.Add(new FlightSimVariable("Miscellaneous Variables", "SIGMA SQRT", "Number", "Sigma sqrt", "N"));
            simVars.Add(new FlightSimVariable("Miscellaneous Variables", "DYNAMIC PRESSURE", "psf", "Dynamic pressure", "N"));
            // The description's own example: climbing straight up at 100 feet per second gives
            // 100.
            simVars.Add(new FlightSimVariable("Miscellaneous Variables", "TOTAL VELOCITY", "Feet per second", "Velocity regardless of direction. For example, if a helicopter is ascending vertically at 100 fps, getting this variable will return 100.", "N"));
            simVars.Add(new FlightSimVariable("Miscellaneous Variables", "AIRSPEED SELECT INDICATED OR TRUE", "Knots", "The airspeed, whether true or indicated airspeed has been selected.", "N"));
            simVars.Add(new FlightSimVariable("Miscellaneous Variables", "VARIOMETER RATE", "Feet per second", "Variometer rate", "N"));
            simVars.Add(new FlightSimVariable("Miscellaneous Variables", "VARIOMETER SWITCH", "Bool", "True if the variometer switch is on", "N"));
            simVars.Add(new FlightSimVariable("Miscellaneous Variables", "PRESSURE ALTITUDE", "Meters", "Altitude reading", "N"));
            simVars.Add(new FlightSimVariable("Miscellaneous Variables", "MAGNETIC COMPASS", "Degrees", "Compass reading", "N"));
            simVars.Add(new FlightSimVariable("Miscellaneous Variables", "TURN INDICATOR RATE", "Radians per second", "Turn indicator reading", "N"));
            simVars.Add(new FlightSimVariable("Miscellaneous Variables", "TURN INDICATOR SWITCH", "Bool", "True if turn indicator switch is on", "N"));
            simVars.Add(new FlightSimVariable("Miscellaneous Variables", "YOKE Y INDICATOR", "Position", "Yoke position in vertical direction", "N"));
            simVars.Add(new FlightSimVariable("Miscellaneous Variables", "YOKE X INDICATOR", "Position", "Yoke position in horizontal direction", "N"));
            simVars.Add(new FlightSimVariable("Miscellaneous Variables", "RUDDER PEDAL INDICATOR", "Position", "Rudder pedal position", "N"));
            simVars.Add(new FlightSimVariable("Miscellaneous Variables", "BRAKE DEPENDENT HYDRAULIC PRESSURE", "psf", "Brake dependent hydraulic pressure reading", "N"));
            simVars.Add(new FlightSimVariable("Miscellaneous Variables", "PANEL ANTI ICE SWITCH", "Bool", "True if panel anti-ice switch is on", "N"));
            simVars.Add(new FlightSimVariable("Miscellaneous Variables", "WING AREA", "Square feet", "Total wing area", "N"));
            simVars.Add(new FlightSimVariable("Miscellaneous Variables", "WING SPAN", "Feet", "Total wing span", "N"));
            simVars.Add(new FlightSimVariable("Miscellaneous Variables", "BETA DOT", "Radians per second", "Beta dot", "N"));
            simVars.Add(new FlightSimVariable("Miscellaneous Variables", "LINEAR CL ALPHA", "Per radian", "Linear CL alpha", "N"));
            simVars.Add(new FlightSimVariable("Miscellaneous Variables", "STALL ALPHA", "Radians", "Stall alpha", "N"));
            simVars.Add(new FlightSimVariable("Miscellaneous Variables", "ZERO LIFT ALPHA", "Radians", "Zero lift alpha", "N"));
            simVars.Add(new FlightSimVariable("Miscellaneous Variables", "CG AFT LIMIT", "Percent over 100", "Aft limit of CG", "N"));
            simVars.Add(new FlightSimVariable("Miscellaneous Variables", "CG FWD LIMIT", "Percent over 100", "Forward limit of CG", "N"));
            simVars.Add(new FlightSimVariable("Miscellaneous Variables", "CG MAX MACH", "Machs", "Max mach CG", "N"));
            simVars.Add(new FlightSimVariable("Miscellaneous Variables", "CG MIN MACH", "Machs", "Min mach CG", "N"));
            simVars.Add(new FlightSimVariable("Miscellaneous Variables", "PAYLOAD STATION NAME", "String", "Descriptive name for payload station", "N"));
            simVars.Add(new FlightSimVariable("Miscellaneous Variables", "ELEVON DEFLECTION", "Radians", "Elevon deflection", "N"));
            simVars.Add(new FlightSimVariable("Miscellaneous Variables", "EXIT TYPE", "Enum", "One of:", "N"));
            simVars.Add(new FlightSimVariable("Miscellaneous Variables", "EXIT POSX", "Feet", "Position of exit relative to datum reference point", "N"));
            simVars.Add(new FlightSimVariable("Miscellaneous Variables", "EXIT POSY", "Feet", "Position of exit relative to datum reference point", "N"));
            simVars.Add(new FlightSimVariable("Miscellaneous Variables", "EXIT POSZ", "Feet", "Position of exit relative to datum reference point", "N"));
            simVars.Add(new FlightSimVariable("Miscellaneous Variables", "DECISION HEIGHT", "Feet", "Design decision height", "N"));
            simVars.Add(new FlightSimVariable("Miscellaneous Variables", "DECISION ALTITUDE MSL", "Feet", "Design decision altitude above mean sea level", "N"));
            // The moment-of-inertia entries that follow come in empty-weight and total-weight sets
            // of four: pitch, roll, yaw and cross coupled.
            simVars.Add(new FlightSimVariable("Miscellaneous Variables", "EMPTY WEIGHT PITCH MOI", "Slugs per feet squared", "Empty weight pitch moment of inertia", "N"));
            simVars.Add(new FlightSimVariable("Miscellaneous Variables", "EMPTY WEIGHT ROLL MOI", "Slugs per feet squared", "Empty weight roll moment of inertia", "N"));
            simVars.Add(new FlightSimVariable("Miscellaneous Variables", "EMPTY WEIGHT YAW MOI", "Slugs per feet squared", "Empty weight yaw moment of inertia", "N"));
            simVars.Add(new FlightSimVariable("Miscellaneous Variables", "EMPTY WEIGHT CROSS COUPLED MOI", "Slugs per feet squared", "Empty weight cross coupled moment of inertia", "N"));
            simVars.Add(new FlightSimVariable("Miscellaneous Variables", "TOTAL WEIGHT PITCH MOI", "Slugs per feet squared", "Total weight pitch moment of inertia", "N"));
            simVars.Add(new FlightSimVariable("Miscellaneous Variables", "TOTAL WEIGHT ROLL MOI", "Slugs per feet squared", "Total weight roll moment of inertia", "N"));
            simVars.Add(new FlightSimVariable("Miscellaneous Variables", "TOTAL WEIGHT YAW MOI", "Slugs per feet squared", "Total weight yaw moment of inertia", "N"));
            simVars.Add(new FlightSimVariable("Miscellaneous Variables", "TOTAL WEIGHT CROSS COUPLED MOI", "Slugs per feet squared", "Total weight cross coupled moment of inertia", "N"));
            simVars.Add(new FlightSimVariable("Miscellaneous Variables", "WATER BALLAST VALVE", "Bool", "True if water ballast valve is available", "N"));
            simVars.Add(new FlightSimVariable("Miscellaneous Variables", "MAX RATED ENGINE RPM", "Rpm", "Maximum rated rpm", "N"));
            simVars.Add(new FlightSimVariable("Miscellaneous Variables", "FULL THROTTLE THRUST TO WEIGHT RATIO", "Number", "Full throttle thrust to weight ratio", "N"));
            simVars.Add(new FlightSimVariable("Miscellaneous Variables", "PROP AUTO CRUISE ACTIVE", "Bool", "True if prop auto cruise active", "N"));
            simVars.Add(new FlightSimVariable("Miscellaneous Variables", "PROP ROTATION ANGLE", "Radians", "Prop rotation angle", "Y"));
            simVars.Add(new FlightSimVariable("Miscellaneous Variables", "PROP BETA MAX", "Radians", "Prop beta max", "N"));
            simVars.Add(new FlightSimVariable("Miscellaneous Variables", "PROP BETA MIN", "Radians", "Prop beta min", "N"));
            simVars.Add(new FlightSimVariable("Miscellaneous Variables", "PROP BETA MIN REVERSE", "Radians", "Prop beta min reverse", "N"));
            simVars.Add(new FlightSimVariable("Miscellaneous Variables", "FUEL SELECTED TRANSFER MODE", "Enum", "One of:", "N"));
            simVars.Add(new FlightSimVariable("Miscellaneous Variables", "DROPPABLE OBJECTS UI NAME", "String", "Descriptive name, used in User Interface dialogs, of a droppable object", "N"));
            simVars.Add(new FlightSimVariable("Miscellaneous Variables", "MANUAL FUEL PUMP HANDLE", "Percent over 100", "Position of manual fuel pump handle. 100 is fully deployed.", "N"));
            simVars.Add(new FlightSimVariable("Miscellaneous Variables", "BLEED AIR SOURCE CONTROL", "Enum", "One of:", "N"));
            simVars.Add(new FlightSimVariable("Miscellaneous Variables", "ELECTRICAL OLD CHARGING AMPS", "Amps", "Legacy, use ELECTRICAL BATTERY LOAD", "N"));
            simVars.Add(new FlightSimVariable("Miscellaneous Variables", "HYDRAULIC SWITCH", "Bool", "True if hydraulic switch is on", "N"));
            simVars.Add(new FlightSimVariable("Miscellaneous Variables", "CONCORDE VISOR NOSE HANDLE", "Enum", "One of:", "N"));
            // The description gives 0 as up and 1.0 as extended/down for this "Percent over 100"
            // value.
            simVars.Add(new FlightSimVariable("Miscellaneous Variables", "CONCORDE VISOR POSITION PERCENT", "Percent over 100", "0 = up, 1.0 = extended/down", "N"));
            simVars.Add(new FlightSimVariable("Miscellaneous Variables", "CONCORDE NOSE ANGLE", "Radians", "0 = up", "N"));
            simVars.Add(new FlightSimVariable("Miscellaneous Variables", "REALISM CRASH WITH OTHERS", "Bool", "True indicates crashing with other aircraft is possible.", "N"));
            simVars.Add(new FlightSimVariable("Miscellaneous Variables", "REALISM CRASH DETECTION", "Bool", "True indicates crash detection is turned on.", "N"));
            simVars.Add(new FlightSimVariable("Miscellaneous Variables", "MANUAL INSTRUMENT LIGHTS", "Bool", "True if instrument lights are set manually", "N"));
            simVars.Add(new FlightSimVariable("Miscellaneous Variables", "PITOT ICE PCT", "Percent over 100", "Amount of pitot ice. 100 is fully iced.", "N"));
            simVars.Add(new FlightSimVariable("Miscellaneous Variables", "RAD INS SWITCH", "Bool", "True if Rad INS switch on", "N"));
            simVars.Add(new FlightSimVariable("Miscellaneous Variables", "SIMULATED RADIUS", "Feet", "Simulated radius", "N"));
            simVars.Add(new FlightSimVariable("Miscellaneous Variables", "STRUCTURAL ICE PCT", "Percent over 100", "Amount of ice on aircraft structure. 100 is fully iced.", "N"));
            simVars.Add(new FlightSimVariable("Miscellaneous Variables", "ARTIFICIAL GROUND ELEVATION", "Feet", "In case scenery is not loaded for AI planes, this variable can be used to set a default surface elevation.", "N"));
            simVars.Add(new FlightSimVariable("Miscellaneous Variables", "SURFACE INFO VALID", "Bool", "True indicates SURFACE CONDITION is meaningful.", "N"));
            simVars.Add(new FlightSimVariable("Miscellaneous Variables", "SURFACE CONDITION", "Enum", "One of:", "N"));
            simVars.Add(new FlightSimVariable("Miscellaneous Variables", "PUSHBACK ANGLE", "Radians", "Pushback angle (the heading of the tug)", "N"));
            simVars.Add(new FlightSimVariable("Miscellaneous Variables", "PUSHBACK CONTACTX", "Feet", "The towpoint position, relative to the aircrafts datum reference point.", "N"));
            simVars.Add(new FlightSimVariable("Miscellaneous Variables", "PUSHBACK CONTACTY", "Feet", "Pushback contact position in vertical direction", "N"));
            simVars.Add(new FlightSimVariable("Miscellaneous Variables", "PUSHBACK CONTACTZ", "Feet", "Pushback contact position in fore/aft direction", "N"));
            simVars.Add(new FlightSimVariable("Miscellaneous Variables", "PUSHBACK WAIT", "Bool", "True if waiting for pushback.", "Y"));
            simVars.Add(new FlightSimVariable("Miscellaneous Variables", "YAW STRING ANGLE", "Radians", "The yaw string angle. Yaw strings are attached to gliders as visible indicators of the yaw angle. An animation of this is not implemented in Prepar3D.", "N"));
            simVars.Add(new FlightSimVariable("Miscellaneous Variables", "YAW STRING PCT EXTENDED", "Percent over 100", "Yaw string angle as a percentage", "N"));
            simVars.Add(new FlightSimVariable("Miscellaneous Variables", "INDUCTOR COMPASS PERCENT DEVIATION", "Percent over 100", "Inductor compass deviation reading", "N"));
            simVars.Add(new FlightSimVariable("Miscellaneous Variables", "INDUCTOR COMPASS HEADING REF", "Radians", "Inductor compass heading", "N"));
            simVars.Add(new FlightSimVariable("Miscellaneous Variables", "ANEMOMETER PCT RPM", "Percent over 100", "Anemometer rpm as a percentage", "N"));
            simVars.Add(new FlightSimVariable("Miscellaneous Variables", "NAV VOR LLAF64", "LLA structure", "Nav VOR latitude, longitude, altitude", "N"));
            simVars.Add(new FlightSimVariable("Miscellaneous Variables", "NAV GS LLAF64", "LLA structure", "Nav GS latitude, longitude, altitude", "N"));
            simVars.Add(new FlightSimVariable("Miscellaneous Variables", "STATIC CG TO GROUND", "Feet", "Static CG to ground", "N"));
            simVars.Add(new FlightSimVariable("Miscellaneous Variables", "STATIC PITCH", "Radians", "Static pitch", "N"));
            simVars.Add(new FlightSimVariable("Miscellaneous Variables", "CRASH SEQUENCE", "Enum", "One of:", "N"));
            simVars.Add(new FlightSimVariable("Miscellaneous Variables", "CRASH FLAG", "Enum", "One of:", "N"));
            // One of the few entries in this group flagged "Y". Its description ties it to the
            // model's appearance.
            simVars.Add(new FlightSimVariable("Miscellaneous Variables", "DAMAGE STATE", "Enum", "This variable can be used to control things such as a model's visual appearance.", "Y"));
            simVars.Add(new FlightSimVariable("Miscellaneous Variables", "TOW RELEASE HANDLE", "Percent over 100", "Position of tow release handle. 100 is fully deployed.", "N"));
            simVars.Add(new FlightSimVariable("Miscellaneous Variables", "TOW CONNECTION", "Bool", "True if a towline is connected to both tow plane and glider.", "N"));
            simVars.Add(new FlightSimVariable("Miscellaneous Variables", "APU PCT RPM", "Percent over 100", "Auxiliary power unit rpm, as a percentage", "N"));
            simVars.Add(new FlightSimVariable("Miscellaneous Variables", "APU PCT STARTER", "Percent over 100", "Auxiliary power unit starter, as a percentage", "N"));
            simVars.Add(new FlightSimVariable("Miscellaneous Variables", "APU VOLTS", "Volts", "Auxiliary power unit voltage", "N"));
            simVars.Add(new FlightSimVariable("Miscellaneous Variables", "APU GENERATOR SWITCH", "Bool", "True if APU generator switch on", "N"));
            simVars.Add(new FlightSimVariable("Miscellaneous Variables", "APU GENERATOR ACTIVE", "Bool", "True if APU generator active", "N"));
            simVars.Add(new FlightSimVariable("Miscellaneous Variables", "APU ON FIRE DETECTED", "Bool", "True if APU on fire", "N"));
            simVars.Add(new FlightSimVariable("Miscellaneous Variables", "PRESSURIZATION CABIN ALTITUDE", "Feet", "The current altitude of the cabin pressurization..", "N"));
            simVars.Add(new FlightSimVariable("Miscellaneous Variables", "PRESSURIZATION CABIN ALTITUDE GOAL", "Feet", "The set altitude of the cabin pressurization.", "N"));
            simVars.Add(new FlightSimVariable("Miscellaneous Variables", "PRESSURIZATION CABIN ALTITUDE RATE", "Feet per second", "The rate at which cabin pressurization changes.", "N"));
            simVars.Add(new FlightSimVariable("Miscellaneous Variables", "PRESSURIZATION PRESSURE DIFFERENTIAL", "psf", "The difference in pressure between the set altitude pressurization and the current pressurization.", "N"));
            simVars.Add(new FlightSimVariable("Miscellaneous Variables", "PRESSURIZATION DUMP SWITCH", "Bool", "True if the cabin pressurization dump switch is on.", "N"));
            simVars.Add(new FlightSimVariable("Miscellaneous Variables", "FIRE BOTTLE SWITCH", "Bool", "True if the fire bottle switch is on.", "N"));
            simVars.Add(new FlightSimVariable("Miscellaneous Variables", "FIRE BOTTLE DISCHARGED", "Bool", "True if the fire bottle is discharged.", "N"));
            simVars.Add(new FlightSimVariable("Miscellaneous Variables", "CABIN NO SMOKING ALERT SWITCH", "Bool", "True if the No Smoking switch is on.", "Y"));
            simVars.Add(new FlightSimVariable("Miscellaneous Variables", "CABIN SEATBELTS ALERT SWITCH", "Bool", "True if the Seatbelts switch is on.", "Y"));
            simVars.Add(new FlightSimVariable("Miscellaneous Variables", "GPWS WARNING", "Bool", "True if Ground Proximity Warning System installed.", "N"));
            simVars.Add(new FlightSimVariable("Miscellaneous Variables", "GPWS SYSTEM ACTIVE", "Bool", "True if the Ground Proximity Warning System is active", "Y"));
            // The freeze flags that follow report separate freezes. By their descriptions, the
            // general position freeze events do not change the three specific ones.
            simVars.Add(new FlightSimVariable("Miscellaneous Variables", "IS LATITUDE LONGITUDE FREEZE ON", "Bool", "True if the lat/lon of the aircraft (either user or AI controlled) is frozen. If this variable returns true, it means that the latitude and longitude of the aircraft are not being controlled by Prepar3D, so enabling, for example, a SimConnect client to control the position of the aircraft. This can also apply to altitude and attitude. This only returns true if the Latitude/Longitude Freeze event is enabled; Position Freeze All and Position Freeze User will have no effect on this variable.", "Y"));
            simVars.Add(new FlightSimVariable("Miscellaneous Variables", "IS ALTITUDE FREEZE ON", "Bool", "True if the altitude of the aircraft is frozen. This only returns true if the Altitude Freeze event is enabled; Position Freeze All and Position Freeze User will have no effect on this variable.", "Y"));
            simVars.Add(new FlightSimVariable("Miscellaneous Variables", "IS ATTITUDE FREEZE ON", "Bool", "True if the attitude (pitch, bank and heading) of the aircraft is frozen. This only returns true if the Attitude Freeze event is enabled; Position Freeze All and Position Freeze User will have no effect on this variable.", "Y"));
            simVars.Add(new FlightSimVariable("Miscellaneous Variables", "IS POSITION FREEZE ON", "Bool", "True if the position of the aircraft is frozen. A Position Freeze freezes the lat, lon, altitude, and attitude of an entity.", "Y"));
            simVars.Add(new FlightSimVariable("Miscellaneous Variables", "EXTERNAL PRIMARY SIM ID", "String", "ExternalSim Primary GUID", "N"));
            simVars.Add(new FlightSimVariable("Miscellaneous Variables", "EXTERNAL PRIMARY SIM DATA", "String", "Data configured through various ExternalSim SimConnect functions through the szExternalSimParams parameter.", "N"));

            // String entries whose unit strings include a length, such as "String (30)". "title"
            // is lowercase, but IsSimVariable lowercases both sides, so "TITLE" still finds it.
            simVars.Add(new FlightSimVariable("Aircraft String Variables", "ATC TYPE", "String (30)", "Type used by ATC", "N"));
            simVars.Add(new FlightSimVariable("Aircraft String Variables", "ATC MODEL", "String (10)", "Model used by ATC", "N"));
            simVars.Add(new FlightSimVariable("Aircraft String Variables", "ATC ID", "String (10)", "ID used by ATC", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft String Variables", "ATC AIRLINE", "String (50)", "Airline used by ATC", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft String Variables", "ATC FLIGHT NUMBER", "String (6)", "Flight Number used by ATC", "Y"));
            simVars.Add(new FlightSimVariable("Aircraft String Variables", "title", "Variable length string", "title from aircraft.cfg", "N"));
            simVars.Add(new FlightSimVariable("Aircraft String Variables", "HSI STATION IDENT", "String(6)", "Tuned station identifier", "N"));
            // This is written with an underscore, "GPS WP_PREV ID", while the avionics group above
            // has "GPS WP PREV ID" with a space. They are two entries, and a query with spaces
            // only matches the one with spaces.
            simVars.Add(new FlightSimVariable("Aircraft String Variables", "GPS WP_PREV ID", "String", "ID of previous GPS waypoint", "N"));
            simVars.Add(new FlightSimVariable("Aircraft String Variables", "GPS WP_NEXT ID", "String", "ID of next GPS waypoint", "N"));
            // These two names end with a space, kept in the stored name.
            simVars.Add(new FlightSimVariable("Aircraft String Variables", "GPS APPROACH AIRPORT ID ", "String", "ID of airport", "N"));
            simVars.Add(new FlightSimVariable("Aircraft String Variables", "GPS APPROACH APPROACH ID ", "String", "ID of approach", "N"));
            simVars.Add(new FlightSimVariable("Aircraft String Variables", "GPS APPROACH TRANSITION ID", "String", "ID of approach transition", "N"));

            // AI entries are for AI-controlled objects; several names here end with a space. The
            // waypoint list entry is typed as a list of SimConnect waypoint structures.
            simVars.Add(new FlightSimVariable("AI Controlled Aircraft", "AI DESIRED SPEED ", "Knots", "Desired speed of the AI object.", "Y"));
            simVars.Add(new FlightSimVariable("AI Controlled Aircraft", "AI WAYPOINT LIST ", "SIMCONNECT_DATA_WAYPOINT structure list", "List of waypoints that an AI controlled object should follow.", "Y"));
            simVars.Add(new FlightSimVariable("AI Controlled Aircraft", "AI CURRENT WAYPOINT ", "Number", "Current waypoint in the list", "Y"));
            simVars.Add(new FlightSimVariable("AI Controlled Aircraft", "AI DESIRED HEADING ", "Degrees", "Desired heading of the AI object.", "Y"));
            simVars.Add(new FlightSimVariable("AI Controlled Aircraft", "AI GROUNDTURNTIME", "Seconds", "Time to make a 90 degree turn.", "Y"));
            simVars.Add(new FlightSimVariable("AI Controlled Aircraft", "AI GROUNDCRUISESPEED", "Knots", "Cruising speed.", "Y"));
            simVars.Add(new FlightSimVariable("AI Controlled Aircraft", "AI GROUNDTURNSPEED", "Knots", "Turning speed.", "Y"));
            // The unit string is "Boolean" here, while most Bool entries use "Bool". Strings are
            // stored exactly as given.
            simVars.Add(new FlightSimVariable("AI Controlled Aircraft", "AI TRAFFIC ISIFR", "Boolean", "Request whether this aircraft is IFR or VFR See Note 1.", "N"));
            simVars.Add(new FlightSimVariable("AI Controlled Aircraft", "AI TRAFFIC STATE ", "String", "English string describing an AI object's state.\u00A0 If the object is an aircraft under ATC control the string will be one of:", "N"));
            simVars.Add(new FlightSimVariable("AI Controlled Aircraft", "AI TRAFFIC CURRENT AIRPORT ", "String", "ICAO code of current airport. See Note 1.", "N"));
            simVars.Add(new FlightSimVariable("AI Controlled Aircraft", "AI TRAFFIC ASSIGNED RUNWAY ", "String", "Assigned runway name (for example: 32R). See Note 1.", "N"));
            simVars.Add(new FlightSimVariable("AI Controlled Aircraft", "AI TRAFFIC ASSIGNED PARKING ", "String", "English assigned parking name. The string is the same as the one shown in the Parking column of the Traffic Explorer dialog, and is made up in the form:", "N"));
            simVars.Add(new FlightSimVariable("AI Controlled Aircraft", "AI TRAFFIC FROMAIRPORT", "String", "ICAO code of the departure airport in the current schedule. See Note 2.", "N"));
            simVars.Add(new FlightSimVariable("AI Controlled Aircraft", "AI TRAFFIC TOAIRPORT ", "String", "ICAO code of the destination airport in the current schedule. See Note 2.", "N"));
            // ETD and ETA are offsets in seconds from the current simulation time, not clock
            // times. -600 means ten minutes earlier than now.
            simVars.Add(new FlightSimVariable("AI Controlled Aircraft", "AI TRAFFIC ETD", "Seconds", "Estimated time of departure for the current schedule entry, given as the number of seconds difference from the current simulation time. This can be negative if ETD is earlier than the current simulation time. See Note 2.", "N"));
            simVars.Add(new FlightSimVariable("AI Controlled Aircraft", "AI TRAFFIC ETA", "Seconds", "Estimated time of arrival for the current schedule entry, given as the number of seconds difference from the current simulated time. This can be negative if ETA is earlier than the current simulated time. See Note 2.", "N"));

            // Carrier entries cover launch bar, catapults, holdback, blast shields, arresting
            // cables and deck elevators.
            simVars.Add(new FlightSimVariable("Carrier Operations", "LAUNCHBAR POSITION", "Percent over 100", "Installed on aircraft before takeoff from a carrier catapult. Note that gear cannot retract with this extended. 100 = fully extended. Refer to the document Notes on Aircraft Systems.", "N"));
            simVars.Add(new FlightSimVariable("Carrier Operations", "LAUNCHBAR SWITCH", "Bool", "If this is set to True the launch bar switch has been engaged.", "N"));
            simVars.Add(new FlightSimVariable("Carrier Operations", "LAUNCHBAR HELD EXTENDED", "Bool", "This will be True if the launchbar is fully extended, and can be used, for example, to change the color of an instrument light.", "N"));
            // By the description, at most four catapults are read, even if a model defines more.
            simVars.Add(new FlightSimVariable("Carrier Operations", "NUMBER OF CATAPULTS", "Number", "Maximum of 4. A model can contain more than 4 catapults, but only the first four will be read and recognized by the simulation.", "N"));
            // Stroke runs from 0 before launch to 100 at the end of the catapult. It stops
            // updating if the aircraft lifts off earlier, for example at 85.
            simVars.Add(new FlightSimVariable("Carrier Operations", "CATAPULT STROKE POSITION:index", "Number", "Catapults are indexed from 1. This value will be 0 before the catapult fires, and then up to 100 as the aircraft is propelled down the catapult. The aircraft may takeoff before the value reaches 100 (depending on the aircraft weight, power applied, and other factors), in which case this value will not be further updated. This value could be used to drive a bogie animation.", "N"));
            simVars.Add(new FlightSimVariable("Carrier Operations", "HOLDBACK BAR INSTALLED", "Bool", "Holdback bars allow build up of thrust before takeoff from a catapult, and are installed by the deck crew of an aircraft carrier.", "N"));
            simVars.Add(new FlightSimVariable("Carrier Operations", "BLAST SHIELD POSITION:index", "Percent over 100", "Indexed from 1, 100 is fully deployed, 0 flat on deck", "N"));
            // Returns 1 to 4 for the caught cable, counting from the stern, or 0 if none was
            // caught.
            simVars.Add(new FlightSimVariable("Carrier Operations", "CABLE CAUGHT BY TAILHOOK", "Number", "A number 1 through 4 for the cable number caught by the tailhook. Cable 1 is the one closest to the stern of the carrier. A value of 0 indicates no cable was caught.", "N"));
            simVars.Add(new FlightSimVariable("Carrier Operations", "TAILHOOK HANDLE", "Bool", "True if the tailhook handle is engaged.", "N"));
            simVars.Add(new FlightSimVariable("Carrier Operations", "SURFACE RELATIVE GROUND SPEED", "Feet_per_second", "The speed of the aircraft relative to the speed of the first surface directly underneath it. Use this to retrieve, for example, an aircraft's taxiing speed while it is moving on a moving carrier. It also applies to airborne aircraft, for example when a helicopter is successfully hovering above a moving ship, this value should be zero. The returned value will be the same as GROUND VELOCITY if the first surface beneath it is not moving.", "N"));
            simVars.Add(new FlightSimVariable("Carrier Operations", "CATAPULT START POSITION LLA:index", "SIMCONNECT_DATA_LATLONALTstructure", "The starting position of the catapult. Lat Lon in Degrees. Alt in Meters.", "N"));
            simVars.Add(new FlightSimVariable("Carrier Operations", "CATAPULT END POSITION LLA:index", "SIMCONNECT_DATA_LATLONALTstructure", "The end position of the catapult. Lat Lon in Degrees. Alt in Meters.", "N"));
            simVars.Add(new FlightSimVariable("Carrier Operations", "CABLES ENDPOINT1 POSITION LLA:index", "SIMCONNECT_DATA_LATLONALTstructure", "The first endpoint of the cables position. Lat Lon in Degrees. Alt in Meters.", "N"));
            simVars.Add(new FlightSimVariable("Carrier Operations", "CABLES ENDPOINT2 POSITION LLA:index", "SIMCONNECT_DATA_LATLONALTstructure", "The second endpoint of the cables position. Lat Lon in Degrees. Alt in Meters.", "N"));
            // Elevator position runs from 0.0 (up) to 1.0 (down), and by the description applies
            // only to boat objects.
            simVars.Add(new FlightSimVariable("Carrier Operations", "AIRCRAFT ELEVATOR POSITION:index", "Percent over 100", "The position of the carrier's aircraft elevator at the given index, where 0.0 represents the up position and 1.0 represents the down position. Only available for SimObjects in the Boat category.", "Y"));
            simVars.Add(new FlightSimVariable("Carrier Operations", "AIRCRAFT ELEVATOR CONTROL:index", "Number", "The control direction of the carrier's aircraft elevator at the given index, where 0 represents the control is in the up position and 1 represents the control in the down position. The value of the control does not indicate the elevator is moving, merely the direction it would be traveling if it were moving. Only available for SimObjects in the Boat category.", "Y"));

            // Racing entries are indexed from 1 by their descriptions.
            simVars.Add(new FlightSimVariable("Racing", "RECIP ENG DETONATING:index", "Bool", "Indexed from 1. Set to True if the engine is detonating.", "N"));
            // The index packs two numbers: the engine in the high 16 bits and the cylinder in the
            // low 16. Engine 2, cylinder 3 is 2 × 65536 + 3 = 131075.
            simVars.Add(new FlightSimVariable("Racing", "RECIP ENG CYLINDER HEALTH:index", "Percent over 100", "Index high 16 bits is engine number, low 16 cylinder number, both indexed from 1.", "N"));
            simVars.Add(new FlightSimVariable("Racing", "RECIP ENG NUM CYLINDERS", "Number", "Indexed from 1. The number of engine cylinders.", "N"));
            simVars.Add(new FlightSimVariable("Racing", "RECIP ENG NUM CYLINDERS FAILED", "Number", "Indexed from 1. The number of cylinders that have failed.", "N"));
            simVars.Add(new FlightSimVariable("Racing", "RECIP ENG ANTIDETONATION TANK VALVE:index", "Bool", "Indexed from 1, each engine can have one antidetonation tank. Installed on racing aircraft. Refer to the document Notes on Aircraft Systems.", "Y"));
            simVars.Add(new FlightSimVariable("Racing", "RECIP ENG ANTIDETONATION TANK QUANTITY:index", "Gallons", "Indexed from 1.", "Y"));
            simVars.Add(new FlightSimVariable("Racing", "RECIP ENG ANTIDETONATION TANK MAX QUANTITY:index", "Gallons", "Indexed from 1. This value set in the Aircraft Configuration File.", "N"));
            simVars.Add(new FlightSimVariable("Racing", "RECIP ENG NITROUS TANK VALVE:index", "Bool", "Indexed from 1. Each engine can have one Nitrous fuel tank installed.", "Y"));
            simVars.Add(new FlightSimVariable("Racing", "RECIP ENG NITROUS TANK QUANTITY:index", "Gallons", "Indexed from 1.", "Y"));
            simVars.Add(new FlightSimVariable("Racing", "RECIP ENG NITROUS TANK MAX QUANTITY:index", "Gallons", "Indexed from 1. This value set in the Aircraft Configuration File.", "N"));
            // A group label used by a single entry, so SortLists gives it a group of its own.
            simVars.Add(new FlightSimVariable("Avatar Mode", "AVATAR MODE IS ATTACHED", "Bool", "Sets/gets the attachment state of the user avatar.", "Y"));

            // These entries use the six-argument form and pass "E:" explicitly as the second
            // argument, before the name. The fourth argument is the unit and the fifth the
            // description. Because their header is "E:", IsSimVariable includes them in its
            // search.
            simVars.Add(new FlightSimVariable("Environment Variables", "E:", "ABSOLUTE TIME", "Seconds", "Time, as referenced from 12:00 AM January 1, 0000", "N"));
            // Zulu and local time sets follow in parallel: time in seconds, then day of week, day
            // of month, month, day of year and year as numbers.
            simVars.Add(new FlightSimVariable("Environment Variables", "E:", "ZULU TIME", "Seconds", "Coordinated Universal Time (UTC)", "N"));
            simVars.Add(new FlightSimVariable("Environment Variables", "E:", "ZULU DAY OF WEEK", "Number", "UTC day of week", "N"));
            simVars.Add(new FlightSimVariable("Environment Variables", "E:", "ZULU DAY OF MONTH", "Number", "UTC day of month", "N"));
            simVars.Add(new FlightSimVariable("Environment Variables", "E:", "ZULU MONTH OF YEAR", "Number", "UTC month of year", "N"));
            simVars.Add(new FlightSimVariable("Environment Variables", "E:", "ZULU DAY OF YEAR", "Number", "UTC day of year", "N"));
            simVars.Add(new FlightSimVariable("Environment Variables", "E:", "ZULU YEAR", "Number", "UTC year", "N"));
            simVars.Add(new FlightSimVariable("Environment Variables", "E:", "LOCAL TIME", "Seconds", "Local time", "N"));
            simVars.Add(new FlightSimVariable("Environment Variables", "E:", "LOCAL DAY OF WEEK", "Number", "Local day of week", "N"));
            simVars.Add(new FlightSimVariable("Environment Variables", "E:", "LOCAL DAY OF MONTH", "Number", "Local day of month", "N"));
            simVars.Add(new FlightSimVariable("Environment Variables", "E:", "LOCAL MONTH OF YEAR", "Number", "Local month of year", "N"));
            simVars.Add(new FlightSimVariable("Environment Variables", "E:", "LOCAL DAY OF YEAR", "Number", "Local day of year", "N"));
            simVars.Add(new FlightSimVariable("Environment Variables", "E:", "LOCAL YEAR", "Number", "Local year", "N"));
            // The local-minus-UTC offset in seconds. An offset of -18000 is five hours behind UTC.
            simVars.Add(new FlightSimVariable("Environment Variables", "E:", "TIME ZONE OFFSET", "Seconds", "Local time difference from UTC", "N"));
            // The last fixed entry. Everything added after this comes from other sources.
            simVars.Add(new FlightSimVariable("Environment Variables", "E:", "TIME OF DAY", "Enum", "General time of day:", "N"));

            // Custom variables are appended as they are when Reset runs, so entries added to that
            // collection later only appear after another Reset. If the collection is null, the
            // foreach throws.
            foreach (FlightSimVariable c in Definitions.Instance.custEvtDb.customVariables) simVars.Add(c);

            // Each call adds one entry per public field of the given struct. The label string
            // becomes both the group label and, through SortLists, a group name.
            AddFieldsFromStruct(new Eldadex737NGXEventList.ELDADEX_Datastruct(), "ELDADEX737NGX");
            AddFieldsFromStruct(new Eldadex737NG3EventList.ELDADEX_Datastruct(), "ELDADEX737NG3");
            AddFieldsFromStruct(new Eldadex777EventList.ELDADEX_Datastruct(), "ELDADEX777X");
            AddFieldsFromStruct(new Eldadex747EventList.ELDADEX_Datastruct(), "ELDADEX747QOTSII");
        }

        /// <summary>
        /// Turns a struct's public field list into catalog entries. Only the runtime type of chk is
        /// used; the field values of the default instance passed in are never read. A struct
        /// argument is boxed on the way in, which is harmless because only GetType is called.
        /// </summary>
        private void AddFieldsFromStruct(object chk, string header)
        {
            // GetFields with no binding flags returns public fields, both instance and static, and
            // skips private ones. Their order is not guaranteed by reflection, which matters
            // little because SortLists orders simVars afterwards.
            FieldInfo[] fi = chk.GetType().GetFields();
            foreach (FieldInfo f in fi)
            {
                // Arguments follow the six-argument layout used by the environment entries: the
                // header becomes the group label, "ELDADEX:" is the header, and the field name is
                // the variable name. An empty string goes where units go, and the field's CLR type
                // name, such as Int32 or Byte, goes where a description goes. The flag is empty
                // rather than "Y" or "N". Because the header is "ELDADEX:", IsSimVariable never
                // matches these entries.
                simVars.Add(new FlightSimVariable(header, "ELDADEX:", f.Name, "", f.FieldType.Name, ""));
            }
        }
        
        /// <summary>
        /// Appends a local variable entry with no duplicate check and no re-sort. Calling it twice
        /// with the same name adds two entries. The new entry only appears in groupedVars, and can
        /// only be removed by ResetLocalSimvars, after SortLists has run.
        /// </summary>
        public void AddLocalSimvar(string varname)
        {
            // The "L:" header keeps these out of IsSimVariable's search. The group label comes
            // from Definitions.LVAR_GROUP, so all local variables gather in one group.
            simVars.Add(new FlightSimVariable(Definitions.LVAR_GROUP, "L:", varname, "Number", "", "Y"));
        }

        /// <summary>
        /// Removes local variables by using the grouped view as the list of what to remove, then
        /// rebuilds the groups. Local variables added since the last SortLists are not in that view
        /// and so stay in simVars.
        /// </summary>
        public void ResetLocalSimvars()
        {
            foreach (FlightSimVariableGroup g in groupedVars)
            {
                // Group labels compare with ordinal, case-sensitive string equality. A label
                // differing only in case is a different group.
                if (g.Label.Equals(Definitions.LVAR_GROUP))
                {
                    foreach (FlightSimVariable sv in g.variables)
                    {
                        // List.Remove deletes the first entry that Equals reports equal to the
                        // group's entry, and quietly does nothing if none is found. Modifying
                        // simVars here is allowed because the loop walks the group's own list, not
                        // simVars.
                        simVars.Remove(sv);
                    }
                    // SortLists merges equal labels into one group, so at most one group can match
                    // and the scan can stop.
                    break;
                }
            }

            // Rebuilding drops the now-empty local group and regroups what is left.
            SortLists();
        }

        /// <summary>
        /// Sorts simVars and rebuilds groupedVars from it. For example, entries A (group g1), B
        /// (g2) and C (g1), in that sorted order, produce g1 holding A then C and g2 holding B,
        /// after which the groups themselves are sorted.
        /// </summary>
        public void SortLists()
        {
            // Uses FlightSimVariable's default comparison. List.Sort throws
            // InvalidOperationException if the element type provides none, and it does not keep
            // the original order of entries that compare equal.
            simVars.Sort();

            // The groups are rebuilt from nothing each time, so any changes made directly to
            // groupedVars are discarded.
            groupedVars.Clear();
            foreach (FlightSimVariable v in simVars)
            {
                bool added = false;
                // This loop does not stop at a match. Since labels are unique it finds at most
                // one, but every group is still visited, so the work grows with the number of
                // variables times the number of groups.
                foreach (FlightSimVariableGroup g in groupedVars)
                {
                    // If a variable's Group is null, Equals returns false and a group with a null
                    // label is created. The next variable's check then calls Equals on that null
                    // label and throws.
                    if (g.Label.Equals(v.Group))
                    {
                        added = true;
                        g.variables.Add(v);
                    }
                }
                // The first variable seen with a given label starts that label's group. Later
                // variables with the same label join it through the loop above.
                if (!added)
                {
                    FlightSimVariableGroup newGroup = new FlightSimVariableGroup(v.Group);
                    newGroup.variables.Add(v);
                    groupedVars.Add(newGroup);
                }
            }
            // Groups are ordered by FlightSimVariableGroup's own comparison. Within each group,
            // variables keep the sorted order of simVars because they were added in that order.
            groupedVars.Sort();
        }

        /// <summary>
        /// Returns whether the name, ignoring case and any index suffix, occurs inside the name of
        /// any entry whose header is "A:", "E:" or "P:". Entries with "L:" or "ELDADEX:" headers
        /// are never checked. A null argument throws at ToLower.
        /// </summary>
        public bool IsSimVariable(string evtStr)
        {
            // ToLower uses the current culture. The stored names are lowercased the same way
            // below, so both sides are compared in the same casing.
            string variableName = evtStr.ToLower();
            // The query is cut at its first colon. "GENERAL ENG RPM:2" becomes "general eng rpm",
            // and a prefixed string such as "A:PLANE ALTITUDE" is cut down to "a".
            if (variableName.Contains(":"))
            {
                // Remove index
                variableName = variableName.Substring(0, variableName.IndexOf(":"));
            }

            // A plain linear scan in the current order of simVars, which is sorted only if
            // SortLists has run since the last change.
            foreach (FlightSimVariable v in simVars)
            {
                // Only these three headers are searched, so local variables and struct-derived
                // entries always fall through.
                if (v.Header.Equals("A:") || v.Header.Equals("E:") || v.Header.Equals("P:"))
                {
                    // Containment, not equality. "eng rpm" matches "general eng rpm:index", and an
                    // empty query, as produced from ":1", matches the first entry whose header
                    // qualifies.
                    if (v.SimulatorVariableName.ToLower().Contains(variableName))
                    {
                        // Stops at the first match, so it makes no difference which of several
                        // matching entries was meant.
                        return true;
                    }
                }
            }

            // Reached only when no entry with a qualifying header contains the query, including
            // when simVars is empty.
            return false;
        }
    }
}
