/*
 * A lazily created single instance holding name lists of HTML events, L-vars, B-vars, sim
 * variables and sim events. Reset empties all five lists and then calls AddDefaults, which only
 * sorts htmlEvents. IsVariable checks a string against simVars.
 */
namespace TormeLia.SimConnectDefinitions
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public class MsfsHTMLEvents
    {
        private static MsfsHTMLEvents instance;

        public static MsfsHTMLEvents Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new MsfsHTMLEvents();
                }

                return MsfsHTMLEvents.instance;
            }
        }

        public List<String> htmlEvents = new List<string>();
        public List<String> lvars = new List<string>();
        public List<String> bvars = new List<string>();
        public List<String> simVars = new List<string>();
        public List<String> simEvents = new List<string>();

        private MsfsHTMLEvents()
        {
            AddDefaults();
        }

        public void Reset()
        {
            htmlEvents.Clear();
            simVars.Clear();
            simEvents.Clear();
            lvars.Clear();
            bvars.Clear();

            AddDefaults();
        }

        public void AddDefaults()
        {
            htmlEvents.Sort();
        }

        /// <summary>
        /// Lowercases the input, keeps the part before its first ":", and returns true if any
        /// simVars entry contains that part, ignoring case. For example, "A:FOO" tests for "a"; an
        /// empty simVars list always gives false.
        /// </summary>
        public bool IsVariable(string evtStr)
        {
            var cast = evtStr.ToLower();
            if (cast.Contains(":"))
                cast = cast.Substring(0, cast.IndexOf(":"));

            foreach (string str in simVars)
            {
                if (str.ToLower().Contains(cast))
                    return true;
            }

            return false;
        }
    }
}
