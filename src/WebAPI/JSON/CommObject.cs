/*
 * Data shapes for the web API's JSON messages: lists of buttons, triggers, variables and scripts,
 * plus lists of local variable names and event names.
 */
using System.Collections.Generic;

namespace TormeLia.WebAPI.JSON
{
    public class CommObject
    {
        public List<Button> buttons { get; set; }
        public List<Trigger> triggers { get; set; }
        public List<SimVar> getvars { get; set; }
        public List<SimVar> setvars { get; set; }
        public List<SimStringVar> getstringvars { get; set; }
        public List<Script> scripts { get; set; }
    }

    public class LvarDefCommObj
    {
        public List<string> lvars { get; set; }
        public List<string> events { get; set; }
    }

    public class Script
    {
        public string code;

        public int length()
        {
            // The code length plus a fixed 10, so 20 characters of code give 30.
            return code.Length + 10;
        }
    }
}
