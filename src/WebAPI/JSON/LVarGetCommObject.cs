using System.Collections.Generic;

namespace TormeLia.WebAPI.JSON
{
    /// <summary>
    /// Variables the WASM module is asked to read. The list stays null until the first add. Only
    /// lvars is written to the JSON.
    /// </summary>
    public class LVarGetCommObject
    {
        public List<SimVar> lvars { get; set; }

        private bool changed = false;

        /// <summary>
        /// Adds only when no entry with the same var name exists; returns false for a duplicate.
        /// </summary>
        public bool AddVar(SimVar lv)
        {
            if (lvars == null)
            {
                lvars = new List<SimVar>();
            }

            if (!lvars.Contains(lv))
            {
                lvars.Add(lv);
                changed = true;
                return true;
            }

            return false;
        }

        public void RemoveVar(SimVar lv)
        {
            if (lvars != null && lvars.Contains(lv))
            {
                lvars.Remove(lv);
                changed = true;
            }
        }

        public void RemoveLastVar()
        {
            if (lvars != null && lvars.Count > 0)
            {
                lvars.RemoveAt(lvars.Count - 1);
                changed = true;
            }
        }

        public bool HasData()
        {
            return HasLvars();
        }

        public bool HasLvars()
        {
            if (lvars != null && lvars.Count > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// True once after the list changed, so the client areas are rewritten only then.
        /// </summary>
        public bool HasChanged()
        {
            bool res = changed;
            changed = false;
            return res;
        }
    }
}
