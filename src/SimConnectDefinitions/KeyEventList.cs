using System.Collections.Generic;

namespace TormeLia.SimConnectDefinitions
{
    /// <summary>
    /// Shared table of the key events that have a numeric id, by name, for "(>K:name, Keyevent)":
    /// the WASM module triggers the event by its id. The ids come from the catalogue
    /// (FlightSimEventList), where such an event is named "#" plus its id and its name is the
    /// description, as the add-on lists build them (EVT_... = THIRD_PARTY_EVENT_ID_MIN + n). The
    /// catalogue holds no ids for the simulator's own events, so they are not in the table.
    /// </summary>
    public class KeyEventList
    {
        private static KeyEventList instance;

        /// <summary>
        /// Built on the first read from the catalogue as it is then; later changes to the
        /// catalogue are not seen.
        /// </summary>
        public static KeyEventList Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new KeyEventList();
                }

                return instance;
            }
        }

        /// <summary>
        /// A name listed twice keeps its first id, in catalogue order.
        /// </summary>
        public Dictionary<string, int> keyEvents = new Dictionary<string, int>();

        private KeyEventList()
        {
            foreach (FlightSimEvent evt in FlightSimEventList.Instance.simEvents)
            {
                int id;
                if (evt.SimulatorEventName.StartsWith("#") && int.TryParse(evt.SimulatorEventName.Substring(1), out id) && !keyEvents.ContainsKey(evt.Description))
                {
                    keyEvents.Add(evt.Description, id);
                }
            }
        }

        /// <summary>
        /// Exact, case-sensitive match; -1 for an unknown name.
        /// </summary>
        public int GetKeyEventId(string name)
        {
            int id;
            if (keyEvents.TryGetValue(name, out id))
            {
                return id;
            }
            return -1;
        }
    }
}
