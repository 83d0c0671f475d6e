using System.IO;

namespace TormeLia.Properties
{
    /// <summary>
    /// Resources embedded in the program.
    /// </summary>
    internal class Resources
    {
        /// <summary>
        /// The screenshot sound (Resources\shutter.wav).
        /// </summary>
        internal static UnmanagedMemoryStream shutter
        {
            get
            {
                return (UnmanagedMemoryStream)typeof(Resources).Assembly.GetManifestResourceStream("TormeLia.Resources.shutter.wav");
            }
        }
    }
}
