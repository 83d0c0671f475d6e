/*
 * Detent with a center and a width; Equals compares only center and ignores width.
 */
using System;

namespace TormeLia
{
    public class Detent : IEquatable<Detent>
    {
        public int center { get; set; }
        public int width { get; set; }

        public bool Equals(Detent other)
        {
            return this.center == other.center;
        }
    }
}
