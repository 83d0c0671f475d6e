/*
 * Keeps one shared catalog of the scripting language's operators, each stored as a FlightSimEvent
 * with a group label, a token text and a description. The first read of Instance creates the
 * catalog, and the constructor calls Reset to fill it. Reset clears and refills rpnOps with the
 * built-in entries, then calls SortLists. SortLists sorts rpnOps and rebuilds groupedEvents from
 * it, so groupedEvents is always a derived view of rpnOps. IsEvent checks a string against the
 * catalog's SimulatorEventName values without regard to case.
 */
using TormeLia.SimConnectDefinitions;
using System.Collections.Generic;

namespace TormeLia.Scripting
{
    /// <summary>
    /// This class maintains a list of the operators used in the scripting 
    /// language, and also contains support methods to determine if a 
    /// string value is perhaps an event </summary>
    public class RpnOpsList
    {
        /// <summary>
        /// Stays null until the first read of Instance.
        /// </summary>
        private static RpnOpsList instance;
        /// <summary>
        /// Every caller gets the same object, so a Reset or any edit to its public lists is visible
        /// to all users of the catalog.
        /// </summary>
        public static RpnOpsList Instance
        {
            get
            {
                // Creates the catalog on first access only. Later reads return the existing
                // instance without resetting it.
                if (instance == null)
                {
                    instance = new RpnOpsList();
                }
                return instance;
            }
        }

        /// <summary>
        /// The master list of operator entries. It is public and can be changed, and groupedEvents
        /// does not reflect such changes until SortLists runs again.
        /// </summary>
        public List<FlightSimEvent> rpnOps = new List<FlightSimEvent>();
        /// <summary>
        /// Holds one FlightSimEventGroup per distinct group label found in rpnOps. SortLists
        /// rebuilds it from scratch each time.
        /// </summary>
        public List<FlightSimEventGroup> groupedEvents = new List<FlightSimEventGroup>();

        /// <summary>
        /// Private, so the catalog can only be created through Instance. Calling Reset here means
        /// the lists are already filled the first time a caller sees them.
        /// </summary>
        private RpnOpsList()
        {
            Reset();
        }

        /// <summary>
        /// Clearing both lists first makes repeated calls restore exactly the built-in set and drop
        /// any entries callers added. Without the clear, each call would append a second copy of
        /// every operator.
        /// </summary>
        public void Reset()
        {
            rpnOps.Clear();
            groupedEvents.Clear();

            // The group label strings end with a space. SortLists compares labels exactly, so an
            // entry whose label lacks the trailing space would land in a separate group.
            rpnOps.Add(new FlightSimEvent("Common Operators ", "+", "addition"));
            rpnOps.Add(new FlightSimEvent("Common Operators ", "-", "subtraction. If the stack contains A B -, then the calculation is A - B."));
            rpnOps.Add(new FlightSimEvent("Common Operators ", "/", "division. If the stack contains A B /, then the calculation is A / B."));
            rpnOps.Add(new FlightSimEvent("Common Operators ", "*", "multiplication"));
            rpnOps.Add(new FlightSimEvent("Common Operators ", "%", "taking modulo"));
            rpnOps.Add(new FlightSimEvent("Common Operators ", "++", "increment"));
            rpnOps.Add(new FlightSimEvent("Common Operators ", "--", "decrement"));
            rpnOps.Add(new FlightSimEvent("Common Operators ", "/-/", "negates a number"));
            rpnOps.Add(new FlightSimEvent("Common Operators ", "neg", ""));

            rpnOps.Add(new FlightSimEvent("Comparison Operators ", "==", "true if equal"));
            rpnOps.Add(new FlightSimEvent("Comparison Operators ", "!=", "true if not equal"));
            rpnOps.Add(new FlightSimEvent("Comparison Operators ", ">", "true if greater than"));
            rpnOps.Add(new FlightSimEvent("Comparison Operators ", "<", "true if less"));
            rpnOps.Add(new FlightSimEvent("Comparison Operators ", ">=", "true greater than or equal"));
            rpnOps.Add(new FlightSimEvent("Comparison Operators ", "<=", "true if less than or equal"));
            rpnOps.Add(new FlightSimEvent("Comparison Operators ", "?", "The third operand determines whether the first (True) or second (False) is selected."));

            rpnOps.Add(new FlightSimEvent("Bit Operators ", "&", "bitwise AND"));
            rpnOps.Add(new FlightSimEvent("Bit Operators ", "|", "bitwise OR"));
            rpnOps.Add(new FlightSimEvent("Bit Operators ", "^", "bitwise XOR"));
            rpnOps.Add(new FlightSimEvent("Bit Operators ", "~", "bitwise NOT"));
            rpnOps.Add(new FlightSimEvent("Bit Operators ", ">>", "shift right operand number of bits"));
            rpnOps.Add(new FlightSimEvent("Bit Operators ", "<<", "shift left operand number of\u00A0bits"));

            // This entry and the entries through the numeric functions are all filed under the
            // "Bit Operators " label. This includes entries whose token text is a heading such as
            // "Logical Operators " with an empty description, and SortLists places all of them in
            // that one group.
            rpnOps.Add(new FlightSimEvent("Bit Operators ", "Logical Operators ", ""));
            rpnOps.Add(new FlightSimEvent("Bit Operators ", "!", "not"));
            rpnOps.Add(new FlightSimEvent("Bit Operators ", "not", "not"));
            rpnOps.Add(new FlightSimEvent("Bit Operators ", "&&", "and"));
            rpnOps.Add(new FlightSimEvent("Bit Operators ", "and", "and"));
            rpnOps.Add(new FlightSimEvent("Bit Operators ", "||", "or"));
            rpnOps.Add(new FlightSimEvent("Bit Operators ", "or", "or"));

            rpnOps.Add(new FlightSimEvent("Bit Operators ", "Numerical Operators ", ""));
            rpnOps.Add(new FlightSimEvent("Bit Operators ", "abs", "Absolute value"));
            rpnOps.Add(new FlightSimEvent("Bit Operators ", "int", "Calculates nearest integer number which is less than the source number"));
            rpnOps.Add(new FlightSimEvent("Bit Operators ", "flr", ""));
            rpnOps.Add(new FlightSimEvent("Bit Operators ", "rng", "Range; returns True if the third operand lies between values one and two."));
            rpnOps.Add(new FlightSimEvent("Bit Operators ", "cos", "Cosine (input in radians)"));
            rpnOps.Add(new FlightSimEvent("Bit Operators ", "lg", "Logarithm to base 10"));
            rpnOps.Add(new FlightSimEvent("Bit Operators ", "min", "Minimum"));
            rpnOps.Add(new FlightSimEvent("Bit Operators ", "sin", "Sine (input in radians)"));
            rpnOps.Add(new FlightSimEvent("Bit Operators ", "acos", "Arc cosine (returns radians)"));
            rpnOps.Add(new FlightSimEvent("Bit Operators ", "ctg", "cotangent (input in radians)"));
            rpnOps.Add(new FlightSimEvent("Bit Operators ", "ln", "Natural logarithm"));
            rpnOps.Add(new FlightSimEvent("Bit Operators ", "sqr", "Square"));
            rpnOps.Add(new FlightSimEvent("Bit Operators ", "asin", "arc sine"));
            rpnOps.Add(new FlightSimEvent("Bit Operators ", "eps", "Floating-point relative accuracy"));
            rpnOps.Add(new FlightSimEvent("Bit Operators ", "log", "Logarithm of operand one, to the base of operand two."));
            rpnOps.Add(new FlightSimEvent("Bit Operators ", "pi", "Pi = 3.14159; puts pi on the stack"));
            rpnOps.Add(new FlightSimEvent("Bit Operators ", "sqrt", "Square root"));
            rpnOps.Add(new FlightSimEvent("Bit Operators ", "atg2", "arc tangent with two inputs (input in radians)"));
            rpnOps.Add(new FlightSimEvent("Bit Operators ", "exp", "Exponent; e to the power of the operand"));
            rpnOps.Add(new FlightSimEvent("Bit Operators ", "max", "Maximum"));
            rpnOps.Add(new FlightSimEvent("Bit Operators ", "pow", "Power of;\u00A0the first value to the power of the second"));
            rpnOps.Add(new FlightSimEvent("Bit Operators ", "tg", "Tangent (input in radians)"));
            rpnOps.Add(new FlightSimEvent("Bit Operators ", "atg", "arc tangent with one input"));

            // From here the "Special Operators " label collects the rounding, angle, geographic,
            // flow-control and jump entries into a single group.
            rpnOps.Add(new FlightSimEvent("Special Operators ", "rnd", "Creates a random integer value"));
            rpnOps.Add(new FlightSimEvent("Special Operators ", "div", "Divides integers; its result is always an integer"));
            rpnOps.Add(new FlightSimEvent("Special Operators ", "ceil", "Calculates nearest integer number which is bigger than the source"));
            rpnOps.Add(new FlightSimEvent("Special Operators ", "near", "Calculates the nearest integer number, rounding .5 up."));
            rpnOps.Add(new FlightSimEvent("Special Operators ", "dnor", "Normalizes an angle expressed in degrees. The result is a value between 0 and 360."));
            rpnOps.Add(new FlightSimEvent("Special Operators ", "d360", ""));
            rpnOps.Add(new FlightSimEvent("Special Operators ", "rdeg", ""));
            rpnOps.Add(new FlightSimEvent("Special Operators ", "rddg", "Converts radians to degrees"));
            rpnOps.Add(new FlightSimEvent("Special Operators ", "dgrd", "Converts degrees to radians"));
            rpnOps.Add(new FlightSimEvent("Special Operators ", "rnor", "Normalizes an angle expressed in radians, the result of this operation is between 0 and 2 pi"));

            rpnOps.Add(new FlightSimEvent("Special Operators ", "ddiff", "Calculates the angular difference between two headings (in degrees)"));
            rpnOps.Add(new FlightSimEvent("Special Operators ", "lldist", "Distance between to points Lat/Lon"));
            rpnOps.Add(new FlightSimEvent("Special Operators ", "llbrg", "Bearing from one Lat/Lon to another"));
            rpnOps.Add(new FlightSimEvent("Special Operators ", "dec2b16", "Converts decimal to BCD16 encoding (frequencies!)"));

            rpnOps.Add(new FlightSimEvent("Special Operators ", "if{", "If statement, note there is no space between the if and the {"));
            rpnOps.Add(new FlightSimEvent("Special Operators ", "els{", "Else statement, note there is no space between the els and the {"));
            rpnOps.Add(new FlightSimEvent("Special Operators ", "rndsel{", "Random select from a list of K Events or AAO cmds in the parenthesis"));

            rpnOps.Add(new FlightSimEvent("Special Operators ", "quit", "The quit statement allows expression evaluation to stop completely, and avoid the use of nesting if{ statements."));
            rpnOps.Add(new FlightSimEvent("Special Operators ", "g0", "Goto label. Execution will jump to the specified label. Labels are set by entering a colon followed by the label number.  (0-99)"));
            rpnOps.Add(new FlightSimEvent("Special Operators ", "case", "Case statement"));
            rpnOps.Add(new FlightSimEvent("Special Operators ", "nonlin", "nonlinear selection"));

            // String operators get their own group label. Some token texts hold more than one word
            // or a format pattern, and IsEvent would only match such a text in full.
            rpnOps.Add(new FlightSimEvent("String Operators ", "'...'", "Quotes for a string literal in the script"));
            rpnOps.Add(new FlightSimEvent("String Operators ", "lc", "Converts a string to lowercase"));
            rpnOps.Add(new FlightSimEvent("String Operators ", "uc, cap", "Converts a string to uppercase"));
            rpnOps.Add(new FlightSimEvent("String Operators ", "chr", "Converts a number to a symbol"));
            rpnOps.Add(new FlightSimEvent("String Operators ", "ord", "Converts a symbol to an integer"));
            rpnOps.Add(new FlightSimEvent("String Operators ", "scat", "Concatenates strings"));
            rpnOps.Add(new FlightSimEvent("String Operators ", "scmp", "Compares strings, case sensitive"));
            rpnOps.Add(new FlightSimEvent("String Operators ", "scmi", "Compares strings, ignoring case"));
            rpnOps.Add(new FlightSimEvent("String Operators ", "sstr", "Finds a substring"));
            rpnOps.Add(new FlightSimEvent("String Operators ", "ssub", "Extracts a substring"));
            rpnOps.Add(new FlightSimEvent("String Operators ", "symb", "Extracts a single character"));
            rpnOps.Add(new FlightSimEvent("String Operators ", "srep", "Replace parts of a string"));
            rpnOps.Add(new FlightSimEvent("String Operators ", "% rpncode %!02d!", "Convert number to integer string"));
            rpnOps.Add(new FlightSimEvent("String Operators ", "% rpncode %!02.4f!", "Convert number to floating point string"));

            // The register entries note a range of 0 to 99. That range is descriptive text only
            // and is not enforced anywhere in this class.
            rpnOps.Add(new FlightSimEvent("Stack Operators ", "c", "Clears the stack"));
            rpnOps.Add(new FlightSimEvent("Stack Operators ", "d", "Duplicates the value that is on the top of the stack"));
            rpnOps.Add(new FlightSimEvent("Stack Operators ", "p", "Pops and discards the top value on the stack"));
            rpnOps.Add(new FlightSimEvent("Stack Operators ", "r", "Reverses the top and second values on the stack"));
            rpnOps.Add(new FlightSimEvent("Stack Operators ", "s0", "Stores the top value in an internal register, but does not pop it from the stack (0-99)"));
            rpnOps.Add(new FlightSimEvent("Stack Operators ", "l0", "Loads a value from a register to the top of the stack (0-99)"));
            rpnOps.Add(new FlightSimEvent("Stack Operators ", "sp0", "Stores the top value and pops it from the stack (0-99)"));

            // Builds groupedEvents from the newly filled rpnOps. Without this call, groupedEvents
            // would stay empty after the Clear above.
            SortLists();
        }

        /// <summary>
        /// Callers that add entries to rpnOps must call this so groupedEvents includes them. The
        /// entries end up both sorted in rpnOps and split into sorted groups.
        /// </summary>
        public void SortLists()
        {
            // Uses the default comparer of FlightSimEvent, so the order comes from that type's
            // comparison. It throws InvalidOperationException if that type cannot be compared.
            rpnOps.Sort();
            groupedEvents.Clear();
            foreach (FlightSimEvent fse in rpnOps)
            {
                // Records whether an existing group took this entry, which decides whether a new
                // group must be created.
                bool added = false;
                // The loop does not stop at a match. This is harmless because a group is only
                // created when no label matched, which keeps labels unique and puts each entry in
                // exactly one group.
                foreach (FlightSimEventGroup g in groupedEvents)
                {
                    if (g.Label.Equals(fse.Group))
                    {
                        added = true;
                        g.events.Add(fse);
                    }
                }
                // For example, the first entry with label "Common Operators " finds no group and
                // creates one. The next entry with that label finds it and is added to it, so no
                // new group is made.
                if (!added)
                {
                    FlightSimEventGroup g = new FlightSimEventGroup(fse.Group);
                    g.events.Add(fse);
                    groupedEvents.Add(g);
                }
            }
            // Orders the groups using FlightSimEventGroup's own comparison.
            groupedEvents.Sort();
            foreach (FlightSimEventGroup g in groupedEvents)
            {
                // Sorts each group's entries with the same comparer used for rpnOps.
                g.events.Sort();
            }
        }

        /// <summary>
        /// Does a linear scan of rpnOps and returns true at the first entry whose
        /// SimulatorEventName matches evtStr. It returns false if none match or if rpnOps is empty.
        /// </summary>
        public bool IsEvent(string evtStr)
        {
            foreach (FlightSimEvent fse in rpnOps)
            {
                // Lowercases both sides so that "AND" and "and" count as equal. A null evtStr
                // throws NullReferenceException here once the list has at least one entry.
                if (fse.SimulatorEventName.ToLower().Equals(evtStr.ToLower()))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
