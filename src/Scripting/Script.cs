/*
 * Describes one user script, identified by a group and a label whose combination "group-label"
 * serves as its id and display text. Equality compares label and group, while ordering compares
 * the combined text. GetSubScriptIDs scans the script text for references to ids from any known
 * group. ToTransportScript copies the fields needed by the transport type.
 */
using System;
using System.Collections.Generic;
using TormeLia.Scripting.Transport;
using System.Xml.Serialization;

namespace TormeLia.Scripting
{
    /// <summary>
    /// A script that is executed when a command is performed
    /// </summary>
    public class Script : IEquatable<Script>, IComparable<Script>
    {
        
        public string group; 
        public string label;
        public string script;
        public string edition;
     
        /// <summary>Helper to enable databindings between CheckBox::IsSelected and Item::IsSelected using Xaml.</summary>
        [XmlIgnore]
        public bool IsSelected { get; set; }

        /// <summary>
        /// Computed and excluded from XML, so it always follows the current group and label;
        /// renaming a group changes the id of every script in it.
        /// </summary>
        [XmlIgnore]
        public string scriptId
        {
            get { return this.group + "-" + this.label; }
        }

        public TormeLia.Scripting.Transport.Script ToTransportScript()
        {
            // Copies only the group, label and script text; edition and IsSelected are not carried
            // over.
            return new TormeLia.Scripting.Transport.Script()
            {
                group = this.group,
                label = this.label,
                script = this.script
            };
        }

        public bool Equals(Script other)
        {
            // Two scripts are equal when their labels match and their groups are either both null
            // or equal.
            bool result = this.label.Equals(other.label);
            if (result)
            {
                if (this.group == null)
                {
                    if (other.group == null)
                    {
                        result = true;
                    }
                    else
                    {
                        result = false; 
                    }
                }
                else
                {
                    if (other.group == null)
                    {
                        result = false; 
                    } else
                    {
                        result = result && this.group.Equals(other.group);
                    }
                }
            }
            return result; 
        }

        public List<string> GetSubScriptIDs()
        {
            List<string> result = new List<string>();
            // Every known group name is tried as a prefix. For example, the text "(Lights-Taxi)"
            // with group "Lights" yields "Lights-Taxi", and a reference that appears twice is
            // listed twice.
            foreach (string someId in Definitions.Instance.AllScriptGroups)
            {
                int index = script.IndexOf(someId + "-");
                while (index > 0)
                {
                    int indEnd = script.IndexOf(")", index);
                    if (indEnd > index)
                    {
                        // The length runs up to the ")", so the whole id before the
                        // parenthesis is kept.
                        string id = script.Substring(index, indEnd - index);
                        result.Add(id);
                    }
                    // Later references are found the same way as the first.
                    index = script.IndexOf(someId+"-", index + 1);
                }
            }
            return result;
        }


        public override string ToString()
        {
            return this.group+"-"+this.label;
        }

        int IComparable<Script>.CompareTo(Script other)
        {
            // Orders scripts by the same combined group-label text that ToString shows.
            return this.ToString().CompareTo(other.ToString());
        }
    }

    


}
