using System.Windows.Forms;

namespace TormeLia.Helpers
{
    /// <summary>
    /// One entry of VirtualKeyDefList: a key's name, its Windows Forms Keys value and a
    /// description.
    /// </summary>
    public class VirtualKeyDefinition
    {
        public string name;
        public Keys key;
        public string description;

        public VirtualKeyDefinition(string name, Keys key, string description)
        {
            this.name = name;
            this.key = key;
            this.description = description;
        }

        /// <summary>
        /// The VirtualKeyList box shows this text for each key.
        /// </summary>
        public override string ToString()
        {
            return name + " - " + description;
        }
    }
}
