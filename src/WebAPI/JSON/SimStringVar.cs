/*
 * A named string variable for JSON messages; two instances are equal when their names match,
 * whatever their values.
 */
using System;

namespace TormeLia.WebAPI.JSON
{
    public class SimStringVar : IEquatable<SimStringVar>
    {
        public string var { get; set; }
        public string value { get; set; }
        public int length()
        {
            // Both string lengths plus 24, so "ab" with "xyz" gives 2 + 3 + 24 = 29.
            return var.Length + value.ToString().Length + 24;
        }

        public bool Equals(SimStringVar other)
        {
            return this.var.Equals(other.var);
        }
    }
}
