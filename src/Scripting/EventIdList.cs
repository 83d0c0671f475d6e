using TormeLia.SimConnectDefinitions;
using System.Collections.Generic;

namespace TormeLia.Scripting
{
    /// <summary>
    /// Shared table from the key event ids the WASM module reports to the event names of
    /// KeyEventList.
    /// </summary>
    public class EventIdList
    {
        private static EventIdList instance;

        public static EventIdList Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new EventIdList();
                }

                return instance;
            }
        }

        private Dictionary<int, string> eventLiterals = new Dictionary<int, string>();

        /// <summary>
        /// Several add-ons use the same ids; an id keeps the first name, in catalogue order.
        /// </summary>
        private EventIdList()
        {
            foreach (KeyValuePair<string, int> keyEvent in KeyEventList.Instance.keyEvents)
            {
                if (!eventLiterals.ContainsKey(keyEvent.Value))
                {
                    eventLiterals.Add(keyEvent.Value, keyEvent.Key);
                }
            }
        }

        /// <summary>
        /// An id without a name gives "#" plus the id, the form a script uses for a numeric event.
        /// </summary>
        public string GetEventLiteral(int eventId)
        {
            string literal;
            if (eventLiterals.TryGetValue(eventId, out literal))
            {
                return literal;
            }
            return "#" + eventId;
        }
    }
}
