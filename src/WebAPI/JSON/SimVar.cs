/*
 * A named numeric variable for JSON messages; equality compares only the var name.
 */
using System;

namespace TormeLia.WebAPI.JSON
{
    public class SimVar : IEquatable<SimVar>
    {
        public string var { get; set; }
        public double value { get; set; }

        public int length()
        {
            // The name length, the value's text length and 24, so "ab" with 1.5 gives 2 + 3 + 24 =
            // 29.
            return var.Length + value.ToString().Length + 24;
        }

        public bool Equals(SimVar other)
        {
            return this.var.Equals(other.var);
        }
    }
}
