/*
 * Holds a script's id, delay and run type, which serialize to XML, along with run-time state that
 * XML serialization skips. Comparison and equality look only at the script id.
 */
using System;

namespace TormeLia.Scripting
{   
    /// <summary>
    /// This class maintains attributes on a script about when and how a script
    /// will be executed.
    /// </summary>
    public class AutoScript : IEquatable<AutoScript>, IComparable<AutoScript>
    {
        public string scriptId { get; set; }
        public int delayMilliseconds { get; set; }
        public AUTOSCRIPT_TYPE type { get; set; }

        /// <summary>
        /// Run-time fields carry XmlIgnore, so a saved and reloaded AutoScript keeps only its id,
        /// delay and type.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public DateTime startedAt;
        [System.Xml.Serialization.XmlIgnore]
        public bool loaded;
        [System.Xml.Serialization.XmlIgnore]
        public bool executed;

        int IComparable<AutoScript>.CompareTo(AutoScript other)
        {
            return this.scriptId.CompareTo(other.scriptId);
        }

        bool IEquatable<AutoScript>.Equals(AutoScript other)
        {
            return this.scriptId.Equals(other.scriptId);
        }

        /// <summary>
        /// Copies only the saved settings. The copy starts with startedAt at its default value and
        /// both flags false.
        /// </summary>
        public AutoScript Clone()
        {
            return new AutoScript()
            {
                scriptId = this.scriptId,
                type = this.type,
                delayMilliseconds = this.delayMilliseconds
            };
        }

        public void Reset()
        {
            this.loaded = false;
            this.executed = false;
        }
    }
}
