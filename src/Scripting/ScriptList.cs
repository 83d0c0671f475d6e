/*
 * Holds a list of scripts as one object, with a parameterless constructor for serialization.
 */
namespace TormeLia.Scripting
{
    using System.Collections.Generic;

    public class ScriptList
    {
        public List<Script> scripts { get; set; } // Need for serialization

        public ScriptList()
        {

        }
    }
}
