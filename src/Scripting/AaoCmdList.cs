/*
 * Holds one shared catalogue of script keywords, each a FlightSimEvent with a group, a command
 * pattern and a description. The private constructor calls Reset, so the first read of Instance
 * already returns a filled list. Reset rebuilds the flat list and then calls SortLists, which
 * derives groupedEvents from it. Anything that changes aaoEvents afterwards must call SortLists
 * again, or the grouped view no longer matches the flat one. IsEvent looks patterns up in the flat
 * list only.
 */
using TormeLia.SimConnectDefinitions;
using System;
using System.Collections.Generic;

namespace TormeLia.Scripting
{
    public class AaoCmdList
    {
        /// <summary>
        /// Created lazily by Instance and stays null until the first read.
        /// </summary>
        private static AaoCmdList instance;

        public static AaoCmdList Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new AaoCmdList();
                }

                return instance;
            }
        }

        /// <summary>
        /// Flat catalogue. It is public, so callers can add entries, but they must call SortLists
        /// afterwards to see those entries grouped.
        /// </summary>
        public List<FlightSimEvent> aaoEvents = new List<FlightSimEvent>();
        /// <summary>
        /// Derived from aaoEvents by SortLists and rebuilt from scratch on each call; nothing in
        /// this class edits it in place.
        /// </summary>
        public List<FlightSimEventGroup> groupedEvents = new List<FlightSimEventGroup>();

        private AaoCmdList()
        {
            this.Reset();
        }

        /// <summary>
        /// Discards every entry, including any added by callers, and restores the built-in set.
        /// Afterwards the 33 entries fall into six groups. Interop, for example, receives eight
        /// entries, although they are added in three separate runs.
        /// </summary>
        public void Reset()
        {
            this.aaoEvents.Clear();
            this.groupedEvents.Clear();

            // AAO keywords

            this.aaoEvents.Add(new FlightSimEvent("Interop", "(EXEC:xxxx)", "Start a program on your computer"));
            this.aaoEvents.Add(new FlightSimEvent("Interop", "(WINVAR:xxxx)", "Inserts a Windows Environment Variable as string"));
            this.aaoEvents.Add(new FlightSimEvent("Interop", "(>WINVAR:xxxx)", "Assing a string to an Environment Variable"));
            this.aaoEvents.Add(new FlightSimEvent("Interop", "(FOCUS:xxxx)", "Set the Windows focus on another process"));
            this.aaoEvents.Add(new FlightSimEvent("Interop", "(KILL:xxxx)", "Terminate a running process"));
            
            this.aaoEvents.Add(new FlightSimEvent("Scriptfiles", "(SCRIPTFILE:xxx)", "Load and execute a file with RPN scripts in it. "));
            this.aaoEvents.Add(new FlightSimEvent("Scriptfiles", "(CHECKLIST:xxx)", "Load checklist file xxx"));
            this.aaoEvents.Add(new FlightSimEvent("Scriptfiles", "(CONVERSATION:xxx)", "Load conversation file xxx"));
           
            this.aaoEvents.Add(new FlightSimEvent("Audio", "(SOUND:xxxx)", "Play a sound file"));
            this.aaoEvents.Add(new FlightSimEvent("Audio", "(SOUND:xxxx|vvv)", "Play a sound file at volume vvv"));
            this.aaoEvents.Add(new FlightSimEvent("Audio", "(SOUNDLOOP:xxxx)", "Plays a sound file as a loop"));
            this.aaoEvents.Add(new FlightSimEvent("Audio", "(SOUNDLOOP:xxxx|vvv)", "Plays a sound file as a loop at volume vvv (0-100)"));
            this.aaoEvents.Add(new FlightSimEvent("Audio", "(STOPSOUND:xxxx)", "Stops a sound file "));
            this.aaoEvents.Add(new FlightSimEvent("Audio", "(RANDOMSOUND:xxxx)", "Plays a random sound file"));
            this.aaoEvents.Add(new FlightSimEvent("Audio", "(RANDOMSOUND:xxxx|vvv)", "Plays a random sound file at volume vvv (0-100)"));
            this.aaoEvents.Add(new FlightSimEvent("Audio", "(STOPRANDOMSOUND:xxxx)", "Stops the currently playing random sound"));

            this.aaoEvents.Add(new FlightSimEvent("Flow control", "(ONESHOT)", "Add this to the end of your script if you want it to execute only once during a flight"));
            this.aaoEvents.Add(new FlightSimEvent("TextToSpeech", "(SPEAK:xxxx)", "Use the Windows „TextToSpeech“ feature to make it speak a text."));
            this.aaoEvents.Add(new FlightSimEvent("TextToSpeech", "(VOICE:xxxx)", "Changes the Voice of the Windows „TextToSpeech“ feature."));
            this.aaoEvents.Add(new FlightSimEvent("TextToSpeech", "(VOICERATE:xxxx)", "Change voice speed, -10 to 10"));
            this.aaoEvents.Add(new FlightSimEvent("TextToSpeech", "(VOICEVOLUME:xxxx)", "Change voice volume 0 to 100"));
            
            this.aaoEvents.Add(new FlightSimEvent("Interop", "(SAVEFLIGHT:xxxx)", "Saves the current flight to the file „xxxx“."));
            this.aaoEvents.Add(new FlightSimEvent("Flow control", "(SPLIT:xxx)", "Split the script in two and resume processing  after xxx milliseconds "));
            this.aaoEvents.Add(new FlightSimEvent("Flow control", "(SPLIT:xxx|yyy)", "Split the script in two and resume processing  after a random number of milliseconds between xxx and yyy"));
            this.aaoEvents.Add(new FlightSimEvent("Flow control", "(WAIT:xxx)", "Halt the processing of the script for the desired amount of milliseconds"));
            this.aaoEvents.Add(new FlightSimEvent("Flow control", "(WAIT:xxx|yyy)", "Halt the processing of the script for a random number of milliseconds between xxx and yyy"));
            this.aaoEvents.Add(new FlightSimEvent("Interop", "(READFLIGHTPLAN)", "Read the current flight plan into Lvars"));
            this.aaoEvents.Add(new FlightSimEvent("Interop", "(READFLIGHTPLAN:xxxx)", "Read flight plan file xxx into Lvars"));

            // Header entries include patterns without parentheses (EXEC:, SIMPROC:) and a
            // bracketed placeholder, so callers cannot assume every pattern is wrapped in ().
            this.aaoEvents.Add(new FlightSimEvent("Script Headers", "EXEC:", "Call an executable file on your computer"));
            this.aaoEvents.Add(new FlightSimEvent("Script Headers", "SIMPROC:", "Send the script to the simulator for processing."));
            this.aaoEvents.Add(new FlightSimEvent("Script Headers", "(LISTEN_FOR_K:xxx)", "Listen for a specific Event Name (K-Events)"));
            this.aaoEvents.Add(new FlightSimEvent("Script Headers", "(LISTEN_FOR_RPN:xxx)", "Call the scriptcode every time a specific RPN condition xxx is met"));
            this.aaoEvents.Add(new FlightSimEvent("Script Headers", "[rpn_condition]", "If a script starts with an RPN conditional expression in [], then AAO will wait until that condition is met before executing the rest of the script."));

            // Must run last so that groupedEvents reflects everything added above.
            this.SortLists();
        }

        /// <summary>
        /// The flat list is sorted first with the element type's own comparison, then grouped, and
        /// then the groups and each group's entries are sorted again.
        /// </summary>
        public void SortLists()
        {
            // trigger the Compare methode
            this.aaoEvents.Sort();

            // Cleared before regrouping so that repeated calls do not append duplicate groups.
            groupedEvents.Clear();

            // build a grouped list out of it
            foreach (FlightSimEvent evt in this.aaoEvents)
            {
                bool groupExists = false;

                // Linear search over the groups built so far, so the cost grows with entries times
                // groups; with 33 entries and six groups it stays small.
                foreach (FlightSimEventGroup grp in groupedEvents)
                {
                    // An event is added to any group whose label equals its Group. A new group is
                    // made only when none matched, so each label ends up with a single group.
                    if (grp.Label.Equals(evt.Group))
                    {
                        groupExists = true;
                        grp.events.Add(evt);
                    }
                }

                // The first event with an unseen label creates its group, so before the sort
                // below, groups stand in the order their first sorted entry was met.
                if (!groupExists)
                {
                    FlightSimEventGroup grp = new FlightSimEventGroup(evt.Group);
                    grp.events.Add(evt);

                    groupedEvents.Add(grp);
                }
            }

            //sort grouped list
            groupedEvents.Sort();

            // Each group's entries are sorted again with the same comparison used on the flat
            // list.
            foreach (FlightSimEventGroup grp in this.groupedEvents)
            {
                grp.events.Sort();
            }
        }

        /// <summary>
        /// Case-insensitive match of the whole pattern against SimulatorEventName. For example,
        /// "(oneshot)" matches "(ONESHOT)", but "(SOUND:beep.wav)" matches nothing, because
        /// placeholders such as xxxx are compared literally. evtStr must not be null, since ToLower
        /// is called on it.
        /// </summary>
        public bool IsEvent(String evtStr)
        {
            foreach (FlightSimEvent evt in this.aaoEvents)
            {
                if (evt.SimulatorEventName.ToLower().Equals(evtStr.ToLower()))
                {
                    return true;
                }
            }
            // Reached when no entry matched, which includes an empty list.
            return false;
        }
    }
}
