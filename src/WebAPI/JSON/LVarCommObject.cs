/*
 * Collects local variables, key events and scripts for a web API message. Each list starts null
 * and is created on the first add. Clear sets all three back to null, and the Has methods treat
 * null and empty alike. Duplicate checks rely on SimVar.Equals, which compares only the var name.
 */
using System.Collections.Generic;

namespace TormeLia.WebAPI.JSON
{
    public class LVarCommObject
    {
        public List<SimVar> lvars { get; set; }
        public List<KeyEvent> keyevents { get; set; }
        public List<Script> scripts { get; set; }

        public bool AddVar(SimVar lv)
        {
            if (lvars == null)
            {
                lvars = new List<SimVar>();
            }

            // A variable with the same name but a different value counts as present, so it is
            // neither added nor updated.
            if (!lvars.Contains(lv))
            {
                lvars.Add(lv);
                return true;
            }

            return false;
        }

        public void RemoveVar(SimVar lv)
        {
            if (lvars != null && lvars.Contains(lv))
            {
                lvars.Remove(lv);
            }
        }
        public void RemoveLastVar()
        {
            if (lvars != null && lvars.Count > 0)
            {
                // Drops the most recently appended variable; a null or empty list is left alone.
                lvars.RemoveAt(lvars.Count - 1);
            }
        }

        /// <summary>
        /// Adds without the duplicate check, after trimming the name in place on the caller's
        /// object.
        /// </summary>
        public void ForceAddVar(SimVar lv)
        {
            // Any exception here, such as one from a null name, is swallowed, and the variable is
            // not added.
            try
            {
                if (lvars == null)
                {
                    lvars = new List<SimVar>();
                }
                //remove appended LVAR ID
                if (lv.var.Contains(","))
                {
                    // Cuts at the first comma and closes with ")", so "abc,7)" becomes "abc)".
                    lv.var = lv.var.Substring(0, lv.var.IndexOf(",")) + ")";
                }
                lvars.Add(lv);
            }
            catch
            {

            }
        }

        public void AddKeyEvent(KeyEvent kv)
        {
            if (keyevents == null)
            {
                keyevents = new List<KeyEvent>();
            }

            keyevents.Add(kv);
        }

        public void AddScript(Script sc)
        {
            if (scripts == null)
            {
                scripts = new List<Script>();
            }

            scripts.Add(sc);
        }

        public void Clear()
        {
            lvars = null;
            keyevents = null;
            scripts = null;
        }

        public bool HasData()
        {
            if (lvars != null && lvars.Count > 0)
            {
                return true;
            }
            if (keyevents != null && keyevents.Count > 0)
            {
                return true;
            }
            if (scripts != null && scripts.Count > 0)
            {
                return true;
            }

            return false;
        }

        public bool HasLvars()
        {
            if (lvars != null && lvars.Count > 0)
            {
                return true;
            }
            return false;
        }

        public bool HasScripts()
        {
            if (scripts != null && scripts.Count > 0)
            {
                return true;
            }
            return false;
        }

        public List<SimVar> GetLVars()
        {
            // Returns the list itself, which is null before the first add and after Clear.
            return lvars;
        }
    }
}
