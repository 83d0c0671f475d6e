namespace TormeLia.Scripting.Transport
{
    /// <summary>
    /// A user script as it is written to an export file: group, label and code only.
    /// </summary>
    public class Script
    {
        public string group;
        public string label;
        public string script;
    }
}
