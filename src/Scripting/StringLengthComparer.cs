using System.Collections.Generic;

namespace TormeLia.Scripting
{
    /// <summary>
    /// Sorts strings from the longest to the shortest
    /// </summary>
    public class StringLengthComparer : IComparer<string>
    {
        public int Compare(string x, string y)
        {
            // Arguments are swapped so that longer strings come first; a null string throws.
            return y.Length.CompareTo(x.Length);
        }
    }
}
