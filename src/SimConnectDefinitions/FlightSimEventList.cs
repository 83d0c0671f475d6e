/*
 * Builds and holds, as one shared object, the catalogue of simulator events the program can offer:
 * each entry gets a group label, an event name, a description and either two integers or a flag.
 * Reset fills the master list simEvents in a fixed order: the hand-written sections, twenty
 * generated MIDI names, a pass through GaugesH.MergeEvents, the three Eldadex lists, then the
 * custom and axis events held by other classes. Reset leaves groupedEvents empty, so SortLists has
 * to run before groupedEvents is read; it sorts the master list and rebuilds one
 * FlightSimEventGroup per distinct label. IsEvent checks a name against the master list without
 * regard to letter case.
 */
using TormeLia.ELDADEX;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace TormeLia.SimConnectDefinitions
{
    /// <summary>
    /// Holds the two lists that every caller of Instance shares. simEvents is the master list:
    /// Reset fills it and IsEvent searches it. groupedEvents is derived from it, and only SortLists
    /// fills it. Both are public fields, so outside code can add to or reorder simEvents directly.
    /// groupedEvents picks up such changes only on the next SortLists call, because nothing in this
    /// class keeps the two lists in step.
    /// </summary>
    public class FlightSimEventList
    {
        //############################################################
        //
        //############################################################
        private static FlightSimEventList instance = null;

        //############################################################
        //
        //############################################################
        public static FlightSimEventList Instance
        {
            // Nothing is built until the first read of Instance. That read runs the private
            // constructor and therefore Reset, so it also reads Definitions.Instance and
            // FlightSimAxisList.EventAxis and constructs the three Eldadex lists. Those classes
            // have to be usable at that moment; an exception from any of them propagates out of
            // this getter, and instance stays null, so the next read tries again.
            get
            {
                // This null test alone decides whether to build. No code in this class ever sets
                // instance back to null, so after the first successful build every read skips
                // construction and Reset does not run again on its own. To rebuild the catalogue,
                // call Reset on the existing object.
                if (instance == null)
                    instance = new FlightSimEventList();

                // Every caller receives this same object, so a change one caller makes to
                // simEvents or groupedEvents is seen by all the others.
                return instance;
            }
        }

        //############################################################
        // The master data list.
        //############################################################
        public List<FlightSimEvent> simEvents = new List<FlightSimEvent>();

        //############################################################
        // Event data list, ordered by "group".
        // Created after simEvents is sorted.
        //############################################################
        public List<FlightSimEventGroup> groupedEvents = new List<FlightSimEventGroup>();

        //--------------------------------------------------------
        // Singleton, so private ctor, but call Reset on it.
        //--------------------------------------------------------
        private FlightSimEventList()
        {
            // The field initializers have already created both lists before this constructor body
            // runs, so the Clear calls in Reset act on real lists. Reset does not call SortLists.
            // A freshly built instance therefore has a full simEvents and an empty groupedEvents
            // until someone sorts.
            Reset();
        }

        //--------------------------------------------------
        // Sledgehammer all of the data
        // and start fresh.
        //--------------------------------------------------
        public void Reset()
        {
            //========================================================
            // Clear any existing data.
            //========================================================
            simEvents.Clear();
            // Clearing both lists first means a second call to Reset rebuilds the hand-written
            // entries once instead of appending a second copy. groupedEvents is cleared even
            // though nothing below refills it. Without this, groups left from an earlier SortLists
            // would keep referring to events that are no longer in the rebuilt simEvents.
            groupedEvents.Clear();

            //========================================================
            // Build a new list
            //========================================================

            //-----------------------------------
            // Aircraft Engine
            //-----------------------------------
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "THROTTLE_FULL", "Set throttles max", 0, 1));
            // Entries are appended in source order, and IsEvent walks them in that order until
            // SortLists sorts the list in place. Every entry in this section passes the same first
            // argument, "Aircraft Engine". SortLists buckets events by their Group property using
            // exact, case-sensitive string equality, so a label typed with different spelling or
            // case would produce a separate group.
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "THROTTLE_INCR", "Increment throttles", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "THROTTLE_INCR_SMALL", "Increment throttles small", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "THROTTLE_DECR", "Decrement throttles", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "THROTTLE_DECR_SMALL", "Decrease throttles small", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "THROTTLE_CUT", "Set throttles to idle", 0, 1));
            // INCREASE_THROTTLE has the same description as THROTTLE_INCR, but the two are
            // separate entries with different names. Both stay in the list, and IsEvent accepts
            // either name. Lookup compares only event names and grouping compares only labels, so
            // matching description text merges nothing.
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "INCREASE_THROTTLE", "Increment throttles", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "DECREASE_THROTTLE", "Decrement throttles", 0, 1));
            // Where a description quotes a range, the two trailing integers repeat it: here 0 and
            // 16383 match the quoted "(0- 16383)". Entries whose description quotes no range, such
            // as the THROTTLE_FULL entries, pass 0 and 1 instead. Nothing in this class checks the
            // description text against the integers, so anyone adding a settable event has to keep
            // the two in agreement by hand.
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "THROTTLE_SET", "Set throttles exactly (0- 16383)", 0, 16383));
            // The AXIS_ form accepts both signs, -16383 to +16383: a span of 32766 with 0 at its
            // middle. THROTTLE_SET just above starts at 0 and has its middle at 8191.5. The two
            // forms therefore describe the same lever with different numbers, and a value has to
            // be checked against the range of the entry it is sent with.
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "AXIS_THROTTLE_SET", "Set throttles (-16383 - +16383)", -16383, 16383));
            // The numbered setters repeat one pattern for engine index 1 to 4, each with the same
            // 0 to 16383 range. The engine index is part of the event name, not a value passed
            // with it. Supporting another engine index would take another entry with its own name.
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "THROTTLE1_SET", "Set throttle 1 exactly (0 to 16383)", 0, 16383));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "THROTTLE2_SET", "Set throttle 2 exactly (0 to 16383)", 0, 16383));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "THROTTLE3_SET", "Set throttle 3 exactly (0 to 16383)", 0, 16383));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "THROTTLE4_SET", "Set throttle 4 exactly (0 to 16383)", 0, 16383));
            // From here the per-engine step and detent events come in blocks of five names per
            // engine (FULL, INCR, INCR_SMALL, DECR, CUT), each with the 0 and 1 pair used by
            // entries that quote no range. Each engine's DECR_SMALL name is added further down,
            // after the AXIS_THROTTLEn_SET entries. That position affects only the unsorted order
            // IsEvent walks before SortLists runs.
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "THROTTLE1_FULL", "Set throttle 1 max", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "THROTTLE1_INCR", "Increment throttle 1", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "THROTTLE1_INCR_SMALL", "Increment throttle 1 small", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "THROTTLE1_DECR", "Decrement throttle 1", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "THROTTLE1_CUT", "Set throttle 1 to idle", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "THROTTLE2_FULL", "Set throttle 2 max", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "THROTTLE2_INCR", "Increment throttle 2", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "THROTTLE2_INCR_SMALL", "Increment throttle 2 small", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "THROTTLE2_DECR", "Decrement throttle 2", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "THROTTLE2_CUT", "Set throttle 2 to idle", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "THROTTLE3_FULL", "Set throttle 3 max", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "THROTTLE3_INCR", "Increment throttle 3", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "THROTTLE3_INCR_SMALL", "Increment throttle 3 small", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "THROTTLE3_DECR", "Decrement throttle 3", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "THROTTLE3_CUT", "Set throttle 3 to idle", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "THROTTLE4_FULL", "Set throttle 1 max", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "THROTTLE4_INCR", "Increment throttle 4", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "THROTTLE4_INCR_SMALL", "Increment throttle 4 small", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "THROTTLE4_DECR", "Decrement throttle 4", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "THROTTLE4_CUT", "Set throttle 4 to idle", 0, 1));
            // The nine percentage detents are separate events, 10 to 90 in steps of 10, and each
            // takes the 0 and 1 pair because the name fixes the percentage; no value is passed.
            // Setting 50 percent, for example, means choosing THROTTLE_50. Going by their
            // descriptions, the idle and maximum ends are reached with THROTTLE_CUT and
            // THROTTLE_FULL.
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "THROTTLE_10", "Set throttles to 10%", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "THROTTLE_20", "Set throttles to 20%", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "THROTTLE_30", "Set throttles to 30%", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "THROTTLE_40", "Set throttles to 40%", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "THROTTLE_50", "Set throttles to 50%", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "THROTTLE_60", "Set throttles to 60%", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "THROTTLE_70", "Set throttles to 70%", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "THROTTLE_80", "Set throttles to 80%", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "THROTTLE_90", "Set throttles to 90%", 0, 1));
            // Each engine has both an unsigned and a signed throttle setter. A caller choosing
            // between THROTTLE1_SET and AXIS_THROTTLE1_SET has to send a value in that entry's own
            // quoted range: -8000 fits only the AXIS_ form, while 16383 is the top of both.
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "AXIS_THROTTLE1_SET", "Set throttle 1 exactly (-16383 - +16383)", -16383, 16383));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "AXIS_THROTTLE2_SET", "Set throttle 2 exactly (-16383 - +16383)", -16383, 16383));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "AXIS_THROTTLE3_SET", "Set throttle 3 exactly (-16383 - +16383)", -16383, 16383));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "AXIS_THROTTLE4_SET", "Set throttle 4 exactly (-16383 - +16383)", -16383, 16383));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "THROTTLE1_DECR_SMALL", "Decrease throttle 1 small", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "THROTTLE2_DECR_SMALL", "Decrease throttle 2 small", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "THROTTLE3_DECR_SMALL", "Decrease throttle 3 small", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "THROTTLE4_DECR_SMALL", "Decrease throttle 4 small", 0, 1));
            // These small prop-pitch decrements are added well before the other prop-pitch events
            // below. They still carry the engine label, so SortLists puts them in the same group
            // no matter where in Reset they were added.
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "PROP_PITCH_DECR_SMALL", "Decrease prop levers small", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "PROP_PITCH1_DECR_SMALL", "Decrease prop lever 1 small", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "PROP_PITCH2_DECR_SMALL", "Decrease prop lever 2 small", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "PROP_PITCH3_DECR_SMALL", "Decrease prop lever 3 small", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "PROP_PITCH4_DECR_SMALL", "Decrease prop lever 4 small", 0, 1));
            // The mixture events repeat the per-lever block used for throttles: RICH, INCR,
            // INCR_SMALL, DECR and LEAN for each lever 1 to 4, followed by the all-lever forms and
            // then the exact setters. No lever index above 4 has an entry here. IsEvent therefore
            // returns false for a name such as MIXTURE5_RICH unless some later source in Reset
            // supplies one.
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "MIXTURE1_RICH", "Set mixture lever 1 to max rich", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "MIXTURE1_INCR", "Increment mixture lever 1", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "MIXTURE1_INCR_SMALL", "Increment mixture lever 1 small", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "MIXTURE1_DECR", "Decrement mixture lever 1", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "MIXTURE1_LEAN", "Set mixture lever 1 to max lean", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "MIXTURE2_RICH", "Set mixture lever 2 to max rich", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "MIXTURE2_INCR", "Increment mixture lever 2", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "MIXTURE2_INCR_SMALL", "Increment mixture lever 2 small", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "MIXTURE2_DECR", "Decrement mixture lever 2", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "MIXTURE2_LEAN", "Set mixture lever 2 to max lean", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "MIXTURE3_RICH", "Set mixture lever 3 to max rich", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "MIXTURE3_INCR", "Increment mixture lever 3", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "MIXTURE3_INCR_SMALL", "Increment mixture lever 3 small", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "MIXTURE3_DECR", "Decrement mixture lever 3", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "MIXTURE3_LEAN", "Set mixture lever 3 to max lean", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "MIXTURE4_RICH", "Set mixture lever 4 to max rich", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "MIXTURE4_INCR", "Increment mixture lever 4", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "MIXTURE4_INCR_SMALL", "Increment mixture lever 4 small", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "MIXTURE4_DECR", "Decrement mixture lever 4", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "MIXTURE4_LEAN", "Set mixture lever 4 to max lean", 0, 1));
            // MIXTURE_SET takes the unsigned 0 to 16383 range, and the AXIS_MIXTURE setters below
            // take the signed one. A value of 16383 is the top of both ranges, but 0 is the bottom
            // of this range and the middle of the signed one.
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "MIXTURE_SET", "Set mixture levers to exact value (0 to 16383)", 0, 16383));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "MIXTURE_RICH", "Set mixture levers to max rich", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "MIXTURE_INCR", "Increment mixture levers", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "MIXTURE_INCR_SMALL", "Increment mixture levers small", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "MIXTURE_DECR", "Decrement mixture levers", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "MIXTURE_LEAN", "Set mixture levers to max lean", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "MIXTURE1_SET", "Set mixture lever 1 exact value (0 to 16383)", 0, 16383));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "MIXTURE2_SET", "Set mixture lever 2 exact value (0 to 16383)", 0, 16383));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "MIXTURE3_SET", "Set mixture lever 3 exact value (0 to 16383)", 0, 16383));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "MIXTURE4_SET", "Set mixture lever 4 exact value (0 to 16383)", 0, 16383));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "AXIS_MIXTURE_SET", "Set mixture lever 1 exact value (-16383 to +16383)", -16383, 16383));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "AXIS_MIXTURE1_SET", "Set mixture lever 1 exact value (-16383 to +16383)", -16383, 16383));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "AXIS_MIXTURE2_SET", "Set mixture lever 2 exact value (-16383 to +16383)", -16383, 16383));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "AXIS_MIXTURE3_SET", "Set mixture lever 3 exact value (-16383 to +16383)", -16383, 16383));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "AXIS_MIXTURE4_SET", "Set mixture lever 4 exact value (-16383 to +16383)", -16383, 16383));
            // MIXTURE_SET_BEST is a one-shot command that needs no value, so it carries the same 0
            // and 1 pair as the other trigger entries.
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "MIXTURE_SET_BEST", "Set mixture levers to current best power setting", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "MIXTURE_DECR_SMALL", "Decrement mixture levers small", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "MIXTURE1_DECR_SMALL", "Decrement mixture lever 1 small", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "MIXTURE2_DECR_SMALL", "Decrement mixture lever 4 small", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "MIXTURE3_DECR_SMALL", "Decrement mixture lever 4 small", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "MIXTURE4_DECR_SMALL", "Decrement mixture lever 4 small", 0, 1));
            // In the prop-pitch block the detent names run against the lever direction. By their
            // descriptions, LO is the lever maximum and HI is the lever minimum. A control meant
            // to push the levers to maximum should therefore be mapped to PROP_PITCH_LO, not
            // PROP_PITCH_HI. The per-lever blocks that follow keep the same LO, INCR, INCR_SMALL,
            // DECR, HI order.
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "PROP_PITCH_SET", "Set prop pitch levers (0 to 16383)", 0, 16383));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "PROP_PITCH_LO", "Set prop pitch levers max (lo pitch)", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "PROP_PITCH_INCR", "Increment prop pitch levers", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "PROP_PITCH_INCR_SMALL", "Increment prop pitch levers small", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "PROP_PITCH_DECR", "Decrement prop pitch levers", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "PROP_PITCH_HI", "Set prop pitch levers min (hi pitch)", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "PROP_PITCH1_SET", "Set prop pitch lever 1 exact value (0 to 16383)", 0, 16383));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "PROP_PITCH2_SET", "Set prop pitch lever 2 exact value (0 to 16383)", 0, 16383));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "PROP_PITCH3_SET", "Set prop pitch lever 3 exact value (0 to 16383)", 0, 16383));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "PROP_PITCH4_SET", "Set prop pitch lever 4 exact value (0 to 16383)", 0, 16383));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "PROP_PITCH1_LO", "Set prop pitch lever 1 max (lo pitch)", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "PROP_PITCH1_INCR", "Increment prop pitch lever 1", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "PROP_PITCH1_INCR_SMALL", "Increment prop pitch lever 1 small", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "PROP_PITCH1_DECR", "Decrement prop pitch lever 1", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "PROP_PITCH1_HI", "Set prop pitch lever 1 min (hi pitch)", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "PROP_PITCH2_LO", "Set prop pitch lever 2 max (lo pitch)", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "PROP_PITCH2_INCR", "Increment prop pitch lever 2", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "PROP_PITCH2_INCR_SMALL", "Increment prop pitch lever 2 small", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "PROP_PITCH2_DECR", "Decrement prop pitch lever 2", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "PROP_PITCH2_HI", "Set prop pitch lever 2 min (hi pitch)", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "PROP_PITCH3_LO", "Set prop pitch lever 3 max (lo pitch)", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "PROP_PITCH3_INCR", "Increment prop pitch lever 3", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "PROP_PITCH3_INCR_SMALL", "Increment prop pitch lever 3 small", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "PROP_PITCH3_DECR", "Decrement prop pitch lever 3", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "PROP_PITCH3_HI", "Set prop pitch lever 3 min (hi pitch)", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "PROP_PITCH4_LO", "Set prop pitch lever 4 max (lo pitch)", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "PROP_PITCH4_INCR", "Increment prop pitch lever 4", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "PROP_PITCH4_INCR_SMALL", "Increment prop pitch lever 4 small", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "PROP_PITCH4_DECR", "Decrement prop pitch lever 4", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "PROP_PITCH4_HI", "Set prop pitch lever 4 min (hi pitch)", 0, 1));
            // These signed setters are named AXIS_PROPELLER rather than PROP_PITCH. A search by
            // the PROP_PITCH prefix will not find them, even though their descriptions refer to
            // the propeller levers.
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "AXIS_PROPELLER_SET", "Set propeller levers exact value (-16383 to +16383)", -16383, 16383));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "AXIS_PROPELLER1_SET", "Set propeller lever 1 exact value (-16383 to +16383)", -16383, 16383));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "AXIS_PROPELLER2_SET", "Set propeller lever 2 exact value (-16383 to +16383)", -16383, 16383));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "AXIS_PROPELLER3_SET", "Set propeller lever 3 exact value (-16383 to +16383)", -16383, 16383));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "AXIS_PROPELLER4_SET", "Set propeller lever 4 exact value (-16383 to +16383)", -16383, 16383));
            // JET_STARTER, and MAGNETO further down, only select what a following plus or minus
            // changes; they take no value. The actual change comes from the PLUS and MINUS entries
            // in the miscellaneous section. A sequence built from this list needs both halves to
            // be present.
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "JET_STARTER", "Selects jet engine starter (for +/- sequence)", 0, 1));
            // MAGNETO_SET quotes (0,1), so here the 0 and 1 pair is also the quoted value range.
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "MAGNETO_SET", "Sets magnetos (0,1)", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "TOGGLE_STARTER1", "Toggle starter 1", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "TOGGLE_STARTER2", "Toggle starter 2", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "TOGGLE_STARTER3", "Toggle starter 3", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "TOGGLE_STARTER4", "Toggle starter 4", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "TOGGLE_ALL_STARTERS", "Toggle starters", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "ENGINE_AUTO_START", "Triggers auto-start", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "ENGINE_AUTO_SHUTDOWN", "Triggers auto-shutdown", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "MAGNETO", "Selects magnetos (for +/- sequence)", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "MAGNETO_DECR", "Decrease magneto switches positions", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "MAGNETO_INCR", "Increase magneto switches positions", 0, 1));
            // The magneto events come per engine in the order OFF, RIGHT, LEFT, BOTH, START, then
            // the all-engine forms, then DECR and INCR per engine, then the per-engine SET events.
            // After SortLists this source order no longer matters. Before sorting, it only decides
            // how far IsEvent has to scan to reach a given name.
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "MAGNETO1_OFF", "Set engine 1 magnetos off", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "MAGNETO1_RIGHT", "Toggle engine 1 right magneto", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "MAGNETO1_LEFT", "Toggle engine 1 left magneto", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "MAGNETO1_BOTH", "Set engine 1 magnetos on", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "MAGNETO1_START", "Set engine 1 magnetos on and toggle starter", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "MAGNETO2_OFF", "Set engine 2 magnetos off", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "MAGNETO2_RIGHT", "Toggle engine 2 right magneto", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "MAGNETO2_LEFT", "Toggle engine 2 left magneto", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "MAGNETO2_BOTH", "Set engine 2 magnetos on", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "MAGNETO2_START", "Set engine 2 magnetos on and toggle starter", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "MAGNETO3_OFF", "Set engine 3 magnetos off", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "MAGNETO3_RIGHT", "Toggle engine 3 right magneto", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "MAGNETO3_LEFT", "Toggle engine 3 left magneto", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "MAGNETO3_BOTH", "Set engine 3 magnetos on", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "MAGNETO3_START", "Set engine 3 magnetos on and toggle starter", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "MAGNETO4_OFF", "Set engine 4 magnetos off", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "MAGNETO4_RIGHT", "Toggle engine 4 right magneto", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "MAGNETO4_LEFT", "Toggle engine 4 left magneto", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "MAGNETO4_BOTH", "Set engine 4 magnetos on", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "MAGNETO4_START", "Set engine 4 magnetos on and toggle starter", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "MAGNETO_OFF", "Set engine magnetos off", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "MAGNETO_RIGHT", "Set engine right magnetos on", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "MAGNETO_LEFT", "Set engine left magnetos on", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "MAGNETO_BOTH", "Set engine magnetos on", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "MAGNETO_START", "Set engine magnetos on and toggle starters", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "MAGNETO1_DECR", "Decrease engine 1 magneto switch position", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "MAGNETO1_INCR", "Increase engine 1 magneto switch position", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "MAGNETO2_DECR", "Decrease engine 2 magneto switch position", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "MAGNETO2_INCR", "Increase engine 2 magneto switch position", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "MAGNETO3_DECR", "Decrease engine 3 magneto switch position", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "MAGNETO3_INCR", "Increase engine 3 magneto switch position", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "MAGNETO4_DECR", "Decrease engine 4 magneto switch position", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "MAGNETO4_INCR", "Increase engine 4 magneto switch position", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "Not supported", "Set engine magneto switches", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "MAGNETO1_SET", "Set engine 1 magneto switch", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "MAGNETO2_SET", "Set engine 2 magneto switch", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "MAGNETO3_SET", "Set engine 3 magneto switch", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "MAGNETO4_SET", "Set engine 4 magneto switch", 0, 1));
            // The anti-ice events come in four kinds: fixed on, fixed off, toggle, and set from an
            // argument. Only the SET forms, for all engines or for each engine 1 to 4, take a
            // meaningful value, and their descriptions limit it to 0 or 1.
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "ANTI_ICE_ON", "Sets anti-ice switches on", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "ANTI_ICE_OFF", "Sets anti-ice switches off", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "ANTI_ICE_SET", "Sets anti-ice switches from argument (0,1)", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "ANTI_ICE_TOGGLE", "Toggle anti-ice switches", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "ANTI_ICE_TOGGLE_ENG1", "Toggle engine 1 anti-ice switch", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "ANTI_ICE_TOGGLE_ENG2", "Toggle engine 2 anti-ice switch", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "ANTI_ICE_TOGGLE_ENG3", "Toggle engine 3 anti-ice switch", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "ANTI_ICE_TOGGLE_ENG4", "Toggle engine 4 anti-ice switch", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "ANTI_ICE_SET_ENG1", "Sets engine 1 anti-ice switch (0,1)", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "ANTI_ICE_SET_ENG2", "Sets engine 2 anti-ice switch (0,1)", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "ANTI_ICE_SET_ENG3", "Sets engine 3 anti-ice switch (0,1)", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "ANTI_ICE_SET_ENG4", "Sets engine 4 anti-ice switch (0,1)", 0, 1));
            // One all-engine toggle plus one per engine 1 to 4 gives five fuel-valve names. A
            // toggle carries no value, so sending it twice is needed to return to the starting
            // state.
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "TOGGLE_FUEL_VALVE_ALL", "Toggle engine fuel valves", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "TOGGLE_FUEL_VALVE_ENG1", "Toggle engine 1 fuel valve", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "TOGGLE_FUEL_VALVE_ENG2", "Toggle engine 2 fuel valve", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "TOGGLE_FUEL_VALVE_ENG3", "Toggle engine 3 fuel valve", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "TOGGLE_FUEL_VALVE_ENG4", "Toggle engine 4 fuel valve", 0, 1));
            // Cowl flap positions have per-engine setters taking 0 to 16383 and no all-engine
            // setter. The all-lever INC_COWL_FLAPS and DEC_COWL_FLAPS below only step the
            // position.
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "COWLFLAP1_SET", "Sets engine 1 cowl flap lever position (0 to 16383)", 0, 16383));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "COWLFLAP2_SET", "Sets engine 2 cowl flap lever position (0 to 16383)", 0, 16383));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "COWLFLAP3_SET", "Sets engine 3 cowl flap lever position (0 to 16383)", 0, 16383));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "COWLFLAP4_SET", "Sets engine 4 cowl flap lever position (0 to 16383)", 0, 16383));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "INC_COWL_FLAPS", "Increment cowl flap levers", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "DEC_COWL_FLAPS", "Decrement cowl flap levers", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "INC_COWL_FLAPS1", "Increment engine 1 cowl flap lever", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "DEC_COWL_FLAPS1", "Decrement engine 1 cowl flap lever", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "INC_COWL_FLAPS2", "Increment engine 2 cowl flap lever", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "DEC_COWL_FLAPS2", "Decrement engine 2 cowl flap lever", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "INC_COWL_FLAPS3", "Increment engine 3 cowl flap lever", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "DEC_COWL_FLAPS3", "Decrement engine 3 cowl flap lever", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "INC_COWL_FLAPS4", "Increment engine 4 cowl flap lever", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "DEC_COWL_FLAPS4", "Decrement engine 4 cowl flap lever", 0, 1));
            // FUEL_PUMP and TOGGLE_ELECT_FUEL_PUMP have identical descriptions but different
            // names. IsEvent and any lookup by name tell them apart only by the name.
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "FUEL_PUMP", "Toggle electric fuel pumps", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "TOGGLE_ELECT_FUEL_PUMP", "Toggle electric fuel pumps", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "TOGGLE_ELECT_FUEL_PUMP1", "Toggle engine 1 electric fuel pump", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "TOGGLE_ELECT_FUEL_PUMP2", "Toggle engine 2 electric fuel pump", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "TOGGLE_ELECT_FUEL_PUMP3", "Toggle engine 3 electric fuel pump", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "TOGGLE_ELECT_FUEL_PUMP4", "Toggle engine 4 electric fuel pump", 0, 1));
            // The primer events follow the same shape: two all-engine names with one shared
            // description, then one name per engine 1 to 4.
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "ENGINE_PRIMER", "Trigger engine primers", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "TOGGLE_PRIMER", "Trigger engine primers", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "TOGGLE_PRIMER1", "Trigger engine 1 primer", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "TOGGLE_PRIMER2", "Trigger engine 2 primer", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "TOGGLE_PRIMER3", "Trigger engine 3 primer", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "TOGGLE_PRIMER4", "Trigger engine 4 primer", 0, 1));
            // The feather switches have one all-engine toggle and one per propeller 1 to 4; the
            // per-propeller names separate the index with an underscore (TOGGLE_FEATHER_SWITCH_1),
            // unlike most engine names.
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "TOGGLE_FEATHER_SWITCHES", "Trigger propeller switches", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "TOGGLE_FEATHER_SWITCH_1", "Trigger propeller 1 switch", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "TOGGLE_FEATHER_SWITCH_2", "Trigger propeller 2 switch", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "TOGGLE_FEATHER_SWITCH_3", "Trigger propeller 3 switch", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "TOGGLE_FEATHER_SWITCH_4", "Trigger propeller 4 switch", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "TOGGLE_PROPELLER_SYNC", "Turns propeller synchronization switch on", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "TOGGLE_AUTOFEATHER_ARM", "Turns auto-feather arming switch on.", 0, 1));
            // The afterburner toggles are the all-engine form plus engines 1 to 4, none taking a
            // value.
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "TOGGLE_AFTERBURNER", "Toggles afterburners", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "TOGGLE_AFTERBURNER1", "Toggles engine 1 afterburner", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "TOGGLE_AFTERBURNER2", "Toggles engine 2 afterburner", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "TOGGLE_AFTERBURNER3", "Toggles engine 3 afterburner", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "TOGGLE_AFTERBURNER4", "Toggles engine 4 afterburner", 0, 1));
            // ENGINE is a selector, and its description says to follow it with SELECT_n. The
            // SELECT_1 to SELECT_4 entries that complete such a sequence are registered under the
            // miscellaneous label, so after SortLists they sit in a different group from this one.
            simEvents.Add(new FlightSimEvent("Aircraft Engine", "ENGINE", "Sets engines for 1,2,3,4 selection (to be followed by SELECT_n)", 0, 1));

            //-----------------------------------
            // Aircraft Flight Controls
            //-----------------------------------
            simEvents.Add(new FlightSimEvent("Aircraft Flight Controls", "SPOILERS_TOGGLE", "Toggles spoiler handle\u00A0", 0, 1));
            // FLAPS_UP through FLAPS_DOWN are five fixed handle positions (full retract, first,
            // second, third, full extension) that take no value. FLAPS_SET and AXIS_FLAPS_SET
            // further down instead move the handle to the closest position for a given value.
            simEvents.Add(new FlightSimEvent("Aircraft Flight Controls", "FLAPS_UP", "Sets flap handle to full retract position", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Flight Controls", "FLAPS_1", "Sets flap handle to first extension position", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Flight Controls", "FLAPS_2", "Sets flap handle to second extension position", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Flight Controls", "FLAPS_3", "Sets flap handle to third extension position", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Flight Controls", "FLAPS_DOWN", "Sets flap handle to full extension position", 0, 1));
            // The ELEV, AILERONS and RUDDER step events each move a surface by one increment and
            // take no value. The centering events put a surface back in its middle position
            // without needing a value either.
            simEvents.Add(new FlightSimEvent("Aircraft Flight Controls", "ELEV_TRIM_DN", "Increments elevator trim down", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Flight Controls", "ELEV_DOWN", "Increments elevator down", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Flight Controls", "AILERONS_LEFT", "Increments ailerons left", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Flight Controls", "CENTER_AILER_RUDDER", "Centers aileron and rudder positions", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Flight Controls", "AILERONS_RIGHT", "Increments ailerons right", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Flight Controls", "ELEV_TRIM_UP", "Increment elevator trim up", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Flight Controls", "ELEV_UP", "Increments elevator up", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Flight Controls", "RUDDER_LEFT", "Increments rudder left", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Flight Controls", "RUDDER_CENTER", "Centers rudder position", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Flight Controls", "RUDDER_RIGHT", "Increments rudder right", 0, 1));
            // ELEVATOR_SET and AXIS_ELEVATOR_SET quote the same signed range, and both are kept,
            // so IsEvent accepts either name. The same holds for the aileron and rudder pairs.
            simEvents.Add(new FlightSimEvent("Aircraft Flight Controls", "ELEVATOR_SET", "Sets elevator position (-16383 - +16383)", -16383, 16383));
            simEvents.Add(new FlightSimEvent("Aircraft Flight Controls", "AILERON_SET", "Sets aileron position (-16383 - +16383)", -16383, 16383));
            simEvents.Add(new FlightSimEvent("Aircraft Flight Controls", "RUDDER_SET", "Sets rudder position (-16383 - +16383)", -16383, 16383));
            simEvents.Add(new FlightSimEvent("Aircraft Flight Controls", "FLAPS_INCR", "Increments flap handle position", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Flight Controls", "FLAPS_DECR", "Decrements flap handle position", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Flight Controls", "AXIS_ELEVATOR_SET", "Sets elevator position (-16383 - +16383)", -16383, 16383));
            simEvents.Add(new FlightSimEvent("Aircraft Flight Controls", "AXIS_AILERONS_SET", "Sets aileron position (-16383 - +16383)", -16383, 16383));
            simEvents.Add(new FlightSimEvent("Aircraft Flight Controls", "AXIS_RUDDER_SET", "Sets rudder position (-16383 - +16383)", -16383, 16383));
            simEvents.Add(new FlightSimEvent("Aircraft Flight Controls", "AXIS_ELEV_TRIM_SET", "Sets elevator trim position (-16383 - +16383)", -16383, 16383));
            // SPOILERS_SET is unsigned and AXIS_SPOILER_SET below is signed. The lowest accepted
            // value is 0 for one and -16383 for the other, so a value has to be sent in the range
            // of the entry chosen.
            simEvents.Add(new FlightSimEvent("Aircraft Flight Controls", "SPOILERS_SET", "Sets spoiler handle position (0 to 16383)", 0, 16383));
            simEvents.Add(new FlightSimEvent("Aircraft Flight Controls", "SPOILERS_ARM_TOGGLE", "Toggles arming of auto-spoilers", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Flight Controls", "SPOILERS_ON", "Sets spoiler handle to full extend position", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Flight Controls", "SPOILERS_OFF", "Sets spoiler handle to full retract position", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Flight Controls", "SPOILERS_ARM_ON", "Sets auto-spoiler arming on", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Flight Controls", "SPOILERS_ARM_OFF", "Sets auto-spoiler arming off", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Flight Controls", "SPOILERS_ARM_SET", "Sets auto-spoiler arming (0,1)", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Flight Controls", "AILERON_TRIM_LEFT", "Increments aileron trim left", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Flight Controls", "AILERON_TRIM_RIGHT", "Increments aileron trim right", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Flight Controls", "RUDDER_TRIM_LEFT", "Increments rudder trim left", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Flight Controls", "RUDDER_TRIM_RIGHT", "Increments rudder trim right", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Flight Controls", "AXIS_SPOILER_SET", "Sets spoiler handle position (-16383 - +16383)", -16383, 16383));
            // FLAPS_SET and AXIS_FLAPS_SET both move the handle to the closest increment, one from
            // an unsigned value and one from a signed value. ELEVATOR_TRIM_SET is likewise the
            // unsigned counterpart of AXIS_ELEV_TRIM_SET above.
            simEvents.Add(new FlightSimEvent("Aircraft Flight Controls", "FLAPS_SET", "Sets flap handle to closest increment (0 to 16383)", 0, 16383));
            simEvents.Add(new FlightSimEvent("Aircraft Flight Controls", "ELEVATOR_TRIM_SET", "Sets elevator trim position (0 to 16383)", 0, 16383));
            simEvents.Add(new FlightSimEvent("Aircraft Flight Controls", "AXIS_FLAPS_SET", "Sets flap handle to closest increment (-16383 - +16383)", -16383, 16383));

            //-----------------------------------
            // Autopilot
            //-----------------------------------
            simEvents.Add(new FlightSimEvent("Autopilot", "AP_MASTER", "Toggles AP on/off", 0, 1));
            // The autopilot events mix toggles, explicit on and off pairs, and SET forms taking 1
            // or 0. AP_MASTER toggles, while AUTOPILOT_ON and AUTOPILOT_OFF force a state. The
            // forced forms give a known result whatever the current state is; a toggle depends on
            // what the state was before.
            simEvents.Add(new FlightSimEvent("Autopilot", "AUTOPILOT_OFF", "Turns AP off", 0, 1));
            simEvents.Add(new FlightSimEvent("Autopilot", "AUTOPILOT_ON", "Turns AP on", 0, 1));
            simEvents.Add(new FlightSimEvent("Autopilot", "YAW_DAMPER_TOGGLE", "Toggles yaw damper on/off", 0, 1));
            simEvents.Add(new FlightSimEvent("Autopilot", "AP_PANEL_HEADING_HOLD", "Toggles heading hold mode on/off", 0, 1));
            simEvents.Add(new FlightSimEvent("Autopilot", "AP_PANEL_ALTITUDE_HOLD", "Toggles altitude hold mode on/off", 0, 1));
            simEvents.Add(new FlightSimEvent("Autopilot", "AP_ATT_HOLD_ON", "Turns on AP wing leveler and pitch hold mode", 0, 1));
            simEvents.Add(new FlightSimEvent("Autopilot", "AP_LOC_HOLD_ON", "Turns AP localizer hold on/armed and glide-slope hold mode off", 0, 1));
            simEvents.Add(new FlightSimEvent("Autopilot", "AP_APR_HOLD_ON", "Turns both AP localizer and glide-slope modes on/armed", 0, 1));
            simEvents.Add(new FlightSimEvent("Autopilot", "AP_HDG_HOLD_ON", "Turns heading hold mode on", 0, 1));
            simEvents.Add(new FlightSimEvent("Autopilot", "AP_ALT_HOLD_ON", "Turns altitude hold mode on", 0, 1));
            simEvents.Add(new FlightSimEvent("Autopilot", "AP_WING_LEVELER_ON", "Turns wing leveler mode on", 0, 1));
            simEvents.Add(new FlightSimEvent("Autopilot", "AP_BC_HOLD_ON", "Turns localizer back course hold mode on/armed", 0, 1));
            simEvents.Add(new FlightSimEvent("Autopilot", "AP_NAV1_HOLD_ON", "Turns lateral hold mode on", 0, 1));
            simEvents.Add(new FlightSimEvent("Autopilot", "AP_ATT_HOLD_OFF", "Turns off attitude hold mode", 0, 1));
            simEvents.Add(new FlightSimEvent("Autopilot", "AP_LOC_HOLD_OFF", "Turns off localizer hold mode", 0, 1));
            simEvents.Add(new FlightSimEvent("Autopilot", "AP_APR_HOLD_OFF", "Turns off approach hold mode", 0, 1));
            simEvents.Add(new FlightSimEvent("Autopilot", "AP_HDG_HOLD_OFF", "Turns off heading hold mode", 0, 1));
            simEvents.Add(new FlightSimEvent("Autopilot", "AP_ALT_HOLD_OFF", "Turns off altitude hold mode", 0, 1));
            simEvents.Add(new FlightSimEvent("Autopilot", "AP_WING_LEVELER_OFF", "Turns off wing leveler mode", 0, 1));
            simEvents.Add(new FlightSimEvent("Autopilot", "AP_BC_HOLD_OFF", "Turns off backcourse mode for localizer hold", 0, 1));
            simEvents.Add(new FlightSimEvent("Autopilot", "AP_NAV1_HOLD_OFF", "Turns off nav hold mode", 0, 1));
            simEvents.Add(new FlightSimEvent("Autopilot", "AP_AIRSPEED_HOLD", "Toggles airspeed hold mode", 0, 1));
            simEvents.Add(new FlightSimEvent("Autopilot", "AUTO_THROTTLE_ARM", "Toggles autothrottle arming mode", 0, 1));
            simEvents.Add(new FlightSimEvent("Autopilot", "AUTO_THROTTLE_TO_GA", "Toggles Takeoff/Go Around mode", 0, 1));
            // HEADING_BUG_INC and HEADING_BUG_DEC carry 0 and 16383 rather than 0 and 1, as do the
            // other reference-step events in this section, even though their descriptions quote no
            // range.
            simEvents.Add(new FlightSimEvent("Autopilot", "HEADING_BUG_INC", "Increments heading hold reference bug", 0, 16383));
            simEvents.Add(new FlightSimEvent("Autopilot", "HEADING_BUG_DEC", "Decrements heading hold reference bug", 0, 16383));
            // HEADING_BUG_SET is given 0 to 360 for degrees, so a west heading of 270 lies inside
            // its range.
            simEvents.Add(new FlightSimEvent("Autopilot", "HEADING_BUG_SET", "Set heading hold reference bug (degrees)", 0, 360));
            simEvents.Add(new FlightSimEvent("Autopilot", "AP_PANEL_SPEED_HOLD", "Toggles airspeed hold mode", 0, 1));
            simEvents.Add(new FlightSimEvent("Autopilot", "AP_ALT_VAR_INC", "Increments reference altitude", 0, 16383));
            simEvents.Add(new FlightSimEvent("Autopilot", "AP_ALT_VAR_DEC", "Decrements reference altitude", 0, 16383));
            simEvents.Add(new FlightSimEvent("Autopilot", "AP_VS_VAR_INC", "Increments vertical speed reference", 0, 16383));
            simEvents.Add(new FlightSimEvent("Autopilot", "AP_VS_VAR_DEC", "Decrements vertical speed reference", 0, 16383));
            simEvents.Add(new FlightSimEvent("Autopilot", "AP_SPD_VAR_INC", "Increments airspeed hold reference", 0, 16383));
            simEvents.Add(new FlightSimEvent("Autopilot", "AP_SPD_VAR_DEC", "Decrements airspeed hold reference", 0, 16383));
            simEvents.Add(new FlightSimEvent("Autopilot", "AP_PANEL_MACH_HOLD", "Toggles mach hold", 0, 1));
            simEvents.Add(new FlightSimEvent("Autopilot", "AP_MACH_VAR_INC", "Increments reference mach", 0, 16383));
            simEvents.Add(new FlightSimEvent("Autopilot", "AP_MACH_VAR_DEC", "Decrements reference mach", 0, 16383));
            simEvents.Add(new FlightSimEvent("Autopilot", "AP_MACH_HOLD", "Toggles mach hold", 0, 1));
            // AP_ALT_VAR_SET_METRIC takes meters and AP_ALT_VAR_SET_ENGLISH, further down, takes
            // feet, and both carry 0 to 100000. The same altitude therefore needs different
            // numbers: 10000 feet is about 3048 meters (10000 x 0.3048).
            simEvents.Add(new FlightSimEvent("Autopilot", "AP_ALT_VAR_SET_METRIC", "Sets reference altitude in meters", 0, 100000));
            simEvents.Add(new FlightSimEvent("Autopilot", "AP_VS_VAR_SET_ENGLISH", "Sets reference vertical speed in feet per minute", 0, 100000));
            simEvents.Add(new FlightSimEvent("Autopilot", "AP_SPD_VAR_SET", "Sets airspeed reference in knots", 0, 100000));
            simEvents.Add(new FlightSimEvent("Autopilot", "AP_MACH_VAR_SET", "Sets mach reference", 0, 100000));
            simEvents.Add(new FlightSimEvent("Autopilot", "YAW_DAMPER_ON", "Turns yaw damper on", 0, 1));
            simEvents.Add(new FlightSimEvent("Autopilot", "YAW_DAMPER_OFF", "Turns yaw damper off", 0, 1));
            simEvents.Add(new FlightSimEvent("Autopilot", "YAW_DAMPER_SET", "Sets yaw damper on/off (1,0)", 0, 1));
            simEvents.Add(new FlightSimEvent("Autopilot", "AP_AIRSPEED_ON", "Turns airspeed hold on", 0, 1));
            simEvents.Add(new FlightSimEvent("Autopilot", "AP_AIRSPEED_OFF", "Turns airspeed hold off", 0, 1));
            simEvents.Add(new FlightSimEvent("Autopilot", "AP_AIRSPEED_SET", "Sets airspeed hold on/off (1,0)", 0, 1));
            simEvents.Add(new FlightSimEvent("Autopilot", "AP_MACH_ON", "Turns mach hold on", 0, 1));
            simEvents.Add(new FlightSimEvent("Autopilot", "AP_MACH_OFF", "Turns mach hold off", 0, 1));
            simEvents.Add(new FlightSimEvent("Autopilot", "AP_MACH_SET", "Sets mach hold on/off (1,0)", 0, 1));
            simEvents.Add(new FlightSimEvent("Autopilot", "AP_PANEL_ALTITUDE_ON", "Turns altitude hold mode on (without capturing current altitude)", 0, 1));
            simEvents.Add(new FlightSimEvent("Autopilot", "AP_PANEL_ALTITUDE_OFF", "Turns altitude hold mode off", 0, 1));
            simEvents.Add(new FlightSimEvent("Autopilot", "AP_PANEL_ALTITUDE_SET", "Sets altitude hold mode on/off (1,0)", 0, 1));
            simEvents.Add(new FlightSimEvent("Autopilot", "AP_PANEL_HEADING_ON", "Turns heading mode on (without capturing current heading)", 0, 1));
            simEvents.Add(new FlightSimEvent("Autopilot", "AP_PANEL_HEADING_OFF", "Turns heading mode off", 0, 1));
            simEvents.Add(new FlightSimEvent("Autopilot", "AP_PANEL_HEADING_SET", "Set heading mode on/off (1,0)", 0, 1));
            simEvents.Add(new FlightSimEvent("Autopilot", "AP_PANEL_MACH_ON", "Turns on mach hold", 0, 1));
            simEvents.Add(new FlightSimEvent("Autopilot", "AP_PANEL_MACH_OFF", "Turns off mach hold", 0, 1));
            simEvents.Add(new FlightSimEvent("Autopilot", "AP_PANEL_MACH_SET", "Sets mach hold on/off (1,0)", 0, 1));
            simEvents.Add(new FlightSimEvent("Autopilot", "AP_PANEL_SPEED_ON", "Turns on speed hold mode", 0, 1));
            simEvents.Add(new FlightSimEvent("Autopilot", "AP_PANEL_SPEED_OFF", "Turns off speed hold mode", 0, 1));
            simEvents.Add(new FlightSimEvent("Autopilot", "AP_PANEL_SPEED_SET", "Set speed hold mode on/off (1,0)", 0, 1));
            simEvents.Add(new FlightSimEvent("Autopilot", "AP_ALT_VAR_SET_ENGLISH", "Sets altitude reference in feet", 0, 100000));
            // AP_VS_VAR_SET_METRIC takes meters per minute and AP_VS_VAR_SET_ENGLISH takes feet
            // per minute, so 1000 feet per minute corresponds to about 304.8 meters per minute on
            // the metric form.
            simEvents.Add(new FlightSimEvent("Autopilot", "AP_VS_VAR_SET_METRIC", "Sets vertical speed reference in meters per minute", 0, 100000));
            simEvents.Add(new FlightSimEvent("Autopilot", "TOGGLE_FLIGHT_DIRECTOR", "Toggles flight director on/off", 0, 1));
            simEvents.Add(new FlightSimEvent("Autopilot", "SYNC_FLIGHT_DIRECTOR_PITCH", "Synchronizes flight director pitch with current aircraft pitch", 0, 1));
            simEvents.Add(new FlightSimEvent("Autopilot", "INCREASE_AUTOBRAKE_CONTROL", "Increments autobrake level", 0, 1));
            simEvents.Add(new FlightSimEvent("Autopilot", "DECREASE_AUTOBRAKE_CONTROL", "Decrements autobrake level", 0, 1));
            simEvents.Add(new FlightSimEvent("Autopilot", "AP_PANEL_SPEED_HOLD_TOGGLE", "Turns airspeed hold mode on with current airspeed", 0, 1));
            simEvents.Add(new FlightSimEvent("Autopilot", "AP_PANEL_MACH_HOLD_TOGGLE", "Sets mach hold reference to current mach", 0, 1));
            // AP_NAV_SELECT_SET carries 0 to 2 because its description says the nav source is
            // picked by number, 1 or 2.
            simEvents.Add(new FlightSimEvent("Autopilot", "AP_NAV_SELECT_SET", "Sets the nav (1 or 2) which is used by the Nav hold modes", 0, 2));
            // Like the engine selectors, these SELECT entries choose what a following PLUS or
            // MINUS changes. For them, the 0 and 1 pair is not a value range.
            simEvents.Add(new FlightSimEvent("Autopilot", "HEADING_BUG_SELECT", "Selects the heading bug for use with +/-", 0, 1));
            simEvents.Add(new FlightSimEvent("Autopilot", "ALTITUDE_BUG_SELECT", "Selects the altitude reference for use with +/-", 0, 1));
            simEvents.Add(new FlightSimEvent("Autopilot", "VSI_BUG_SELECT", "Selects the vertical speed reference for use with +/-", 0, 1));
            simEvents.Add(new FlightSimEvent("Autopilot", "AIRSPEED_BUG_SELECT", "Selects the airspeed reference for use with +/-", 0, 1));
            simEvents.Add(new FlightSimEvent("Autopilot", "AP_PITCH_REF_INC_UP", "Increments the pitch reference for pitch hold mode", 0, 16383));
            simEvents.Add(new FlightSimEvent("Autopilot", "AP_PITCH_REF_INC_DN", "Decrements the pitch reference for pitch hold mode", 0, 16383));
            simEvents.Add(new FlightSimEvent("Autopilot", "AP_PITCH_REF_SELECT", "Selects pitch reference for use with +/-", 0, 1));
            simEvents.Add(new FlightSimEvent("Autopilot", "AP_ATT_HOLD", "Toggle attitude hold mode", 0, 1));
            simEvents.Add(new FlightSimEvent("Autopilot", "AP_LOC_HOLD", "Toggles localizer (only) hold mode", 0, 1));
            simEvents.Add(new FlightSimEvent("Autopilot", "AP_APR_HOLD", "Toggles approach hold (localizer and glide-slope)", 0, 1));
            simEvents.Add(new FlightSimEvent("Autopilot", "AP_HDG_HOLD", "Toggles heading hold mode", 0, 1));
            simEvents.Add(new FlightSimEvent("Autopilot", "AP_ALT_HOLD", "Toggles altitude hold mode", 0, 1));
            simEvents.Add(new FlightSimEvent("Autopilot", "AP_WING_LEVELER", "Toggles wing leveler mode", 0, 1));
            simEvents.Add(new FlightSimEvent("Autopilot", "AP_BC_HOLD", "Toggles the backcourse mode for the localizer hold", 0, 1));
            simEvents.Add(new FlightSimEvent("Autopilot", "AP_NAV1_HOLD", "Toggles the nav hold mode", 0, 1));
            // The bank-limit and N1 step events carry 0 to 16383 in the same way as the other
            // reference steps. AP_N1_REF_SET below shares the 0 to 100000 pair of the other
            // reference setters.
            simEvents.Add(new FlightSimEvent("Autopilot", "AP_MAX_BANK_INC", "Autopilot max bank angle increment.", 0, 16383));
            simEvents.Add(new FlightSimEvent("Autopilot", "AP_MAX_BANK_DEC", "Autopilot max bank angle decrement.", 0, 16383));
            simEvents.Add(new FlightSimEvent("Autopilot", "AP_N1_HOLD", "Autopilot, hold the N1 percentage at its current level.", 0, 1));
            simEvents.Add(new FlightSimEvent("Autopilot", "AP_N1_REF_INC", "Increment the autopilot N1 reference.", 0, 16383));
            simEvents.Add(new FlightSimEvent("Autopilot", "AP_N1_REF_DEC", "Decrement the autopilot N1 reference.", 0, 16383));
            simEvents.Add(new FlightSimEvent("Autopilot", "AP_N1_REF_SET", "Sets the autopilot N1 reference.", 0, 100000));
            simEvents.Add(new FlightSimEvent("Autopilot", "FLY_BY_WIRE_ELAC_TOGGLE", "Turn on or off the fly by wire Elevators and Ailerons computer.", 0, 1));
            simEvents.Add(new FlightSimEvent("Autopilot", "FLY_BY_WIRE_FAC_TOGGLE", "Turn on or off the fly by wire Flight Augmentation computer.", 0, 1));
            simEvents.Add(new FlightSimEvent("Autopilot", "FLY_BY_WIRE_SEC_TOGGLE", "Turn on or off the fly by wire Spoilers and Elevators computer.", 0, 1));

            //-----------------------------------
            // G1000 GPS
            //-----------------------------------
            simEvents.Add(new FlightSimEvent("G1000", "G1000_PFD_FLIGHTPLAN_BUTTON", "The primary flight display (PFD) should display its current flight plan.", 0, 1));
            // The display buttons come in two parallel runs, the PFD first and the MFD after. Both
            // have the same button set and twelve softkeys, so every button name exists once per
            // display and only the prefix tells them apart. Every entry in both runs shares one
            // group label, so SortLists puts all of them in a single group.
            simEvents.Add(new FlightSimEvent("G1000", "G1000_PFD_PROCEDURE_BUTTON", "Turn to the Procedure page.", 0, 1));
            simEvents.Add(new FlightSimEvent("G1000", "G1000_PFD_ZOOMIN_BUTTON", "Zoom in on the current map.", 0, 1));
            simEvents.Add(new FlightSimEvent("G1000", "G1000_PFD_ZOOMOUT_BUTTON", "Zoom out on the current map.", 0, 1));
            simEvents.Add(new FlightSimEvent("G1000", "G1000_PFD_DIRECTTO_BUTTON", "Turn to the Direct To page.", 0, 1));
            simEvents.Add(new FlightSimEvent("G1000", "G1000_PFD_MENU_BUTTON", "If a segmented flight plan is highlighted, activates the associated menu.", 0, 1));
            simEvents.Add(new FlightSimEvent("G1000", "G1000_PFD_CLEAR_BUTTON", "Clears the current input.", 0, 1));
            simEvents.Add(new FlightSimEvent("G1000", "G1000_PFD_ENTER_BUTTON", "Enters the current input.", 0, 1));
            simEvents.Add(new FlightSimEvent("G1000", "G1000_PFD_CURSOR_BUTTON", "Turns on or off a screen cursor.", 0, 1));
            simEvents.Add(new FlightSimEvent("G1000", "G1000_PFD_GROUP_KNOB_INC", "Step up through the page groups.", 0, 1));
            simEvents.Add(new FlightSimEvent("G1000", "G1000_PFD_GROUP_KNOB_DEC", "Step down through the page groups.", 0, 1));
            simEvents.Add(new FlightSimEvent("G1000", "G1000_PFD_PAGE_KNOB_INC", "Step up through the individual pages.", 0, 1));
            simEvents.Add(new FlightSimEvent("G1000", "G1000_PFD_PAGE_KNOB_DEC", "Step down through the individual pages.", 0, 1));
            // All twelve softkeys share one description, so only the number at the end of the name
            // identifies which key an entry presses.
            simEvents.Add(new FlightSimEvent("G1000", "G1000_PFD_SOFTKEY1", "Initiate the action for the icon displayed in the softkey position.", 0, 1));
            simEvents.Add(new FlightSimEvent("G1000", "G1000_PFD_SOFTKEY2", "Initiate the action for the icon displayed in the softkey position.", 0, 1));
            simEvents.Add(new FlightSimEvent("G1000", "G1000_PFD_SOFTKEY3", "Initiate the action for the icon displayed in the softkey position.", 0, 1));
            simEvents.Add(new FlightSimEvent("G1000", "G1000_PFD_SOFTKEY4", "Initiate the action for the icon displayed in the softkey position.", 0, 1));
            simEvents.Add(new FlightSimEvent("G1000", "G1000_PFD_SOFTKEY5", "Initiate the action for the icon displayed in the softkey position.", 0, 1));
            simEvents.Add(new FlightSimEvent("G1000", "G1000_PFD_SOFTKEY6", "Initiate the action for the icon displayed in the softkey position.", 0, 1));
            simEvents.Add(new FlightSimEvent("G1000", "G1000_PFD_SOFTKEY7", "Initiate the action for the icon displayed in the softkey position.", 0, 1));
            simEvents.Add(new FlightSimEvent("G1000", "G1000_PFD_SOFTKEY8", "Initiate the action for the icon displayed in the softkey position.", 0, 1));
            simEvents.Add(new FlightSimEvent("G1000", "G1000_PFD_SOFTKEY9", "Initiate the action for the icon displayed in the softkey position.", 0, 1));
            simEvents.Add(new FlightSimEvent("G1000", "G1000_PFD_SOFTKEY10", "Initiate the action for the icon displayed in the softkey position.", 0, 1));
            simEvents.Add(new FlightSimEvent("G1000", "G1000_PFD_SOFTKEY11", "Initiate the action for the icon displayed in the softkey position.", 0, 1));
            simEvents.Add(new FlightSimEvent("G1000", "G1000_PFD_SOFTKEY12", "Initiate the action for the icon displayed in the softkey position.", 0, 1));

            // The MFD run mirrors the PFD run above name for name; only the display word in the
            // prefix changes, so adding a button to one display means adding its twin to the
            // other.
            simEvents.Add(new FlightSimEvent("G1000", "G1000_MFD_FLIGHTPLAN_BUTTON", "The multifunction display (MFD) should display its current flight plan.", 0, 1));
            simEvents.Add(new FlightSimEvent("G1000", "G1000_MFD_PROCEDURE_BUTTON", "Turn to the Procedure page.", 0, 1));
            simEvents.Add(new FlightSimEvent("G1000", "G1000_MFD_ZOOMIN_BUTTON", "Zoom in on the current map.", 0, 1));
            simEvents.Add(new FlightSimEvent("G1000", "G1000_MFD_ZOOMOUT_BUTTON", "Zoom out on the current map.", 0, 1));
            simEvents.Add(new FlightSimEvent("G1000", "G1000_MFD_DIRECTTO_BUTTON", "Turn to the Direct To page.", 0, 1));
            simEvents.Add(new FlightSimEvent("G1000", "G1000_MFD_MENU_BUTTON", "If a segmented flight plan is highlighted, activates the associated menu.", 0, 1));
            simEvents.Add(new FlightSimEvent("G1000", "G1000_MFD_CLEAR_BUTTON", "Clears the current input.", 0, 1));
            simEvents.Add(new FlightSimEvent("G1000", "G1000_MFD_ENTER_BUTTON", "Enters the current input.", 0, 1));
            simEvents.Add(new FlightSimEvent("G1000", "G1000_MFD_CURSOR_BUTTON", "Turns on or off a screen cursor.", 0, 1));
            simEvents.Add(new FlightSimEvent("G1000", "G1000_MFD_GROUP_KNOB_INC", "Step up through the page groups.", 0, 1));
            simEvents.Add(new FlightSimEvent("G1000", "G1000_MFD_GROUP_KNOB_DEC", "Step down through the page groups.", 0, 1));
            simEvents.Add(new FlightSimEvent("G1000", "G1000_MFD_PAGE_KNOB_INC", "Step up through the individual pages.", 0, 1));
            simEvents.Add(new FlightSimEvent("G1000", "G1000_MFD_PAGE_KNOB_DEC", "Step down through the individual pages.", 0, 1));
            simEvents.Add(new FlightSimEvent("G1000", "G1000_MFD_SOFTKEY1", "Initiate the action for the icon displayed in the softkey position.", 0, 1));
            simEvents.Add(new FlightSimEvent("G1000", "G1000_MFD_SOFTKEY2", "Initiate the action for the icon displayed in the softkey position.", 0, 1));
            simEvents.Add(new FlightSimEvent("G1000", "G1000_MFD_SOFTKEY3", "Initiate the action for the icon displayed in the softkey position.", 0, 1));
            simEvents.Add(new FlightSimEvent("G1000", "G1000_MFD_SOFTKEY4", "Initiate the action for the icon displayed in the softkey position.", 0, 1));
            simEvents.Add(new FlightSimEvent("G1000", "G1000_MFD_SOFTKEY5", "Initiate the action for the icon displayed in the softkey position.", 0, 1));
            simEvents.Add(new FlightSimEvent("G1000", "G1000_MFD_SOFTKEY6", "Initiate the action for the icon displayed in the softkey position.", 0, 1));
            simEvents.Add(new FlightSimEvent("G1000", "G1000_MFD_SOFTKEY7", "Initiate the action for the icon displayed in the softkey position.", 0, 1));
            simEvents.Add(new FlightSimEvent("G1000", "G1000_MFD_SOFTKEY8", "Initiate the action for the icon displayed in the softkey position.", 0, 1));
            simEvents.Add(new FlightSimEvent("G1000", "G1000_MFD_SOFTKEY9", "Initiate the action for the icon displayed in the softkey position.", 0, 1));
            simEvents.Add(new FlightSimEvent("G1000", "G1000_MFD_SOFTKEY10", "Initiate the action for the icon displayed in the softkey position.", 0, 1));
            simEvents.Add(new FlightSimEvent("G1000", "G1000_MFD_SOFTKEY11", "Initiate the action for the icon displayed in the softkey position.", 0, 1));
            simEvents.Add(new FlightSimEvent("G1000", "G1000_MFD_SOFTKEY12", "Initiate the action for the icon displayed in the softkey position.", 0, 1));

            //-----------------------------------
            // Aircraft Fuel System
            //-----------------------------------
            simEvents.Add(new FlightSimEvent("Aircraft Fuel System", "FUEL_SELECTOR_OFF", "Turns selector 1 to OFF position", 0, 1));
            // The fuel-selector events are grouped per selector, 1 to 4, each with OFF, ALL, LEFT,
            // RIGHT, LEFT_AUX, RIGHT_AUX, CENTER and SET. Selector 1 has no index in its names
            // (FUEL_SELECTOR_OFF), while the others insert _2_, _3_ or _4_. Code that builds these
            // names from an index has to treat selector 1 as a special case.
            simEvents.Add(new FlightSimEvent("Aircraft Fuel System", "FUEL_SELECTOR_ALL", "Turns selector 1 to ALL position", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Fuel System", "FUEL_SELECTOR_LEFT", "Turns selector 1 to LEFT position (burns from tip then aux then main)", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Fuel System", "FUEL_SELECTOR_RIGHT", "Turns selector 1 to RIGHT position (burns from tip then aux then main)", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Fuel System", "FUEL_SELECTOR_LEFT_AUX", "Turns selector 1 to LEFT AUX position", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Fuel System", "FUEL_SELECTOR_RIGHT_AUX", "Turns selector 1 to RIGHT AUX position", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Fuel System", "FUEL_SELECTOR_CENTER", "Turns selector 1 to CENTER position", 0, 1));
            // FUEL_SELECTOR_SET and its numbered siblings carry 0 to 18 and are the only selector
            // entries that take a value. Which position each number selects is not defined in this
            // file.
            simEvents.Add(new FlightSimEvent("Aircraft Fuel System", "FUEL_SELECTOR_SET", "Sets selector 1 position", 0, 18));
            simEvents.Add(new FlightSimEvent("Aircraft Fuel System", "FUEL_SELECTOR_2_OFF", "Turns selector 2 to OFF position", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Fuel System", "FUEL_SELECTOR_2_ALL", "Turns selector 2 to ALL position", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Fuel System", "FUEL_SELECTOR_2_LEFT", "Turns selector 2 to LEFT position (burns from tip then aux then main)", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Fuel System", "FUEL_SELECTOR_2_RIGHT", "Turns selector 2 to RIGHT position (burns from tip then aux then main)", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Fuel System", "FUEL_SELECTOR_2_LEFT_AUX", "Turns selector 2 to LEFT AUX position", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Fuel System", "FUEL_SELECTOR_2_RIGHT_AUX", "Turns selector 2 to RIGHT AUX position", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Fuel System", "FUEL_SELECTOR_2_CENTER", "Turns selector 2 to CENTER position", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Fuel System", "FUEL_SELECTOR_2_SET", "Sets selector 2 position", 0, 18));
            simEvents.Add(new FlightSimEvent("Aircraft Fuel System", "FUEL_SELECTOR_3_OFF", "Turns selector 3 to OFF position", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Fuel System", "FUEL_SELECTOR_3_ALL", "Turns selector 3 to ALL position", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Fuel System", "FUEL_SELECTOR_3_LEFT", "Turns selector 3 to LEFT position (burns from tip then aux then main)", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Fuel System", "FUEL_SELECTOR_3_RIGHT", "Turns selector 3 to RIGHT position (burns from tip then aux then main)", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Fuel System", "FUEL_SELECTOR_3_LEFT_AUX", "Turns selector 3 to LEFT AUX position", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Fuel System", "FUEL_SELECTOR_3_RIGHT_AUX", "Turns selector 3 to RIGHT AUX position", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Fuel System", "FUEL_SELECTOR_3_CENTER", "Turns selector 3 to CENTER position", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Fuel System", "FUEL_SELECTOR_3_SET", "Sets selector 3 position", 0, 18));
            simEvents.Add(new FlightSimEvent("Aircraft Fuel System", "FUEL_SELECTOR_4_OFF", "Turns selector 4 to OFF position", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Fuel System", "FUEL_SELECTOR_4_ALL", "Turns selector 4 to ALL position", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Fuel System", "FUEL_SELECTOR_4_LEFT", "Turns selector 4 to LEFT position (burns from tip then aux then main)", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Fuel System", "FUEL_SELECTOR_4_RIGHT", "Turns selector 4 to RIGHT position (burns from tip then aux then main)", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Fuel System", "FUEL_SELECTOR_4_LEFT_AUX", "Turns selector 4 to LEFT AUX position", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Fuel System", "FUEL_SELECTOR_4_RIGHT_AUX", "Turns selector 4 to RIGHT AUX position", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Fuel System", "FUEL_SELECTOR_4_CENTER", "Turns selector 4 to CENTER position", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Fuel System", "FUEL_SELECTOR_4_SET", "Sets selector 4 position", 0, 18));
            // The crossfeed events are open, toggle and close commands without a value; their
            // descriptions tie them to isolating a tank.
            simEvents.Add(new FlightSimEvent("Aircraft Fuel System", "CROSS_FEED_OPEN", "Opens cross feed valve (when used in conjunction with isolate tank)", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Fuel System", "CROSS_FEED_TOGGLE", "Toggles crossfeed valve (when used in conjunction with isolate tank)", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Fuel System", "CROSS_FEED_OFF", "Closes crossfeed valve (when used in conjunction with isolate tank)", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Fuel System", "FUEL_DUMP_SWITCH_SET", "Set to True or False. The switch can only be set to True if fuel_dump_rate is specified in the aircraft configuration file, which indicates that a fuel dump system exists.", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Fuel System", "ANTIDETONATION_TANK_VALVE_TOGGLE", "Toggle the antidetonation valve. Pass a value to determine which tank, if there are multiple tanks, to use. Tanks are indexed from 1. Refer to the document Notes on Aircraft Systems.", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Fuel System", "NITROUS_TANK_VALVE_TOGGLE", "Toggle the nitrous valve. Pass a value to determine which tank, if there are multiple tanks, to use. Tanks are indexed from 1.", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Fuel System", "REPAIR_AND_REFUEL", "Fully repair and refuel the user aircraft. Ignored if flight realism is enforced.", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Fuel System", "FUEL_DUMP_TOGGLE", "Turns on or off the fuel dump switch.", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Fuel System", "REQUEST_FUEL_KEY", "Request a fuel truck. The aircraft must be in a parking spot for this to be successful.", 0, 1));
            // The LEFT_MAIN and RIGHT_MAIN selectors are added after the four selector blocks and
            // use the same naming: no index for selector 1, and _2_ to _4_ for the others.
            simEvents.Add(new FlightSimEvent("Aircraft Fuel System", "FUEL_SELECTOR_LEFT_MAIN", "Sets the fuel selector. Fuel will be taken in the order left tip, left aux, then main fuel tanks.", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Fuel System", "FUEL_SELECTOR_2_LEFT_MAIN", "Sets the fuel selector for engine 2.", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Fuel System", "FUEL_SELECTOR_3_LEFT_MAIN", "Sets the fuel selector for engine 3.", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Fuel System", "FUEL_SELECTOR_4_LEFT_MAIN", "Sets the fuel selector for engine 4.", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Fuel System", "FUEL_SELECTOR_RIGHT_MAIN", "Sets the fuel selector. Fuel will be taken in the order right tip, right aux, then main fuel tanks.", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Fuel System", "FUEL_SELECTOR_2_RIGHT_MAIN", "Sets the fuel selector for engine 2.", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Fuel System", "FUEL_SELECTOR_3_RIGHT_MAIN", "Sets the fuel selector for engine 3.", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Fuel System", "FUEL_SELECTOR_4_RIGHT_MAIN", "Sets the fuel selector for engine 4.", 0, 1));

            //-----------------------------------
            // Avionics
            //-----------------------------------
            simEvents.Add(new FlightSimEvent("Aircraft Avionics", "XPNDR", "Sequentially selects the transponder digits for use with +/-.", 0, 1));
            // XPNDR, ADF, DME, COM_RADIO, VOR_OBS and NAV_RADIO only choose what a later PLUS or
            // MINUS changes. By their descriptions, ADF, COM_RADIO, VOR_OBS and NAV_RADIO reach
            // the second unit when followed by a SELECT_2, which the descriptions call
            // KEY_SELECT_2.
            simEvents.Add(new FlightSimEvent("Aircraft Avionics", "ADF", "Sequentially selects the ADF tuner digits for use with +/-. Follow by KEY_SELECT_2 for ADF 2.", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Avionics", "DME", "Selects the DME for use with +/-", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Avionics", "COM_RADIO", "Sequentially selects the COM tuner digits for use with +/-. Follow by KEY_SELECT_2 for COM 2.", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Avionics", "VOR_OBS", "Sequentially selects the VOR OBS for use with +/-. Follow by KEY_SELECT_2 for VOR 2.", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Avionics", "NAV_RADIO", "Sequentially selects the NAV tuner digits for use with +/-. Follow by KEY_SELECT_2 for NAV 2.", 0, 1));
            // By their descriptions, one WHOLE step moves a radio 1 MHz and one FRACT step moves
            // it 25 kHz. Forty FRACT steps therefore cover the same distance as one WHOLE step (40
            // x 25 kHz = 1000 kHz).
            simEvents.Add(new FlightSimEvent("Aircraft Avionics", "COM_RADIO_WHOLE_DEC", "Decrements COM by one MHz", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Avionics", "COM_RADIO_WHOLE_INC", "Increments COM by one MHz", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Avionics", "COM_RADIO_FRACT_DEC", "Decrements COM by 25 KHz", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Avionics", "COM_RADIO_FRACT_INC", "Increments COM by 25 KHz", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Avionics", "NAV1_RADIO_WHOLE_DEC", "Decrements Nav 1 by one MHz", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Avionics", "NAV1_RADIO_WHOLE_INC", "Increments Nav 1 by one MHz", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Avionics", "NAV1_RADIO_FRACT_DEC", "Decrements Nav 1 by 25 KHz", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Avionics", "NAV1_RADIO_FRACT_INC", "Increments Nav 1 by 25 KHz", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Avionics", "NAV2_RADIO_WHOLE_DEC", "Decrements Nav 2 by one MHz", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Avionics", "NAV2_RADIO_WHOLE_INC", "Increments Nav 2 by one MHz", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Avionics", "NAV2_RADIO_FRACT_DEC", "Decrements Nav 2 by 25 KHz", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Avionics", "NAV2_RADIO_FRACT_INC", "Increments Nav 2 by 25 KHz", 0, 1));
            // The ADF step events work digit by digit. To go from 350 to 462 kHz takes one
            // ADF_100_INC (450), one ADF_10_INC (460) and two ADF_1_INC (462).
            simEvents.Add(new FlightSimEvent("Aircraft Avionics", "ADF_100_INC", "Increments ADF by 100 KHz", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Avionics", "ADF_10_INC", "Increments ADF by 10 KHz", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Avionics", "ADF_1_INC", "Increments ADF by 1 KHz", 0, 1));
            // The transponder digit events each change one of the four digits: XPNDR_1000_INC
            // changes the first and XPNDR_1_INC the fourth. To change code 1200 to 1201, only
            // XPNDR_1_INC is sent, once.
            simEvents.Add(new FlightSimEvent("Aircraft Avionics", "XPNDR_1000_INC", "Increments first digit of transponder", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Avionics", "XPNDR_100_INC", "Increments second digit of transponder", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Avionics", "XPNDR_10_INC", "Increments third digit of transponder", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Avionics", "XPNDR_1_INC", "Increments fourth digit of transponder", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Avionics", "VOR1_OBI_DEC", "Decrements the VOR 1 OBS setting", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Avionics", "VOR1_OBI_INC", "Increments the VOR 1 OBS setting", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Avionics", "VOR2_OBI_DEC", "Decrements the VOR 2 OBS setting", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Avionics", "VOR2_OBI_INC", "Increments the VOR 2 OBS setting", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Avionics", "ADF_100_DEC", "Decrements ADF by 100 KHz", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Avionics", "ADF_10_DEC", "Decrements ADF by 10 KHz", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Avionics", "ADF_1_DEC", "Decrements ADF by 1 KHz", 0, 1));
            // By their descriptions, the frequency setters take BCD values. In BCD each decimal
            // digit occupies four bits, so the digits 1, 2, 3, 4 pack into 0x1234, which is 4660
            // as an ordinary integer.
            simEvents.Add(new FlightSimEvent("Aircraft Avionics", "COM_RADIO_SET", "Sets COM frequency (BCD Hz)", 0, 100000));
            simEvents.Add(new FlightSimEvent("Aircraft Avionics", "NAV1_RADIO_SET", "Sets NAV 1 frequency (BCD Hz)", 0, 100000));
            simEvents.Add(new FlightSimEvent("Aircraft Avionics", "NAV2_RADIO_SET", "Sets NAV 2 frequency (BCD Hz)", 0, 100000));
            simEvents.Add(new FlightSimEvent("Aircraft Avionics", "ADF_SET", "Sets ADF frequency (BCD Hz)", 0, 100000));
            simEvents.Add(new FlightSimEvent("Aircraft Avionics", "XPNDR_SET", "Sets transponder code (BCD)", 0, 100000));
            // The OBS setters take degrees from 0 to 360, so a course of 090 is sent as 90.
            simEvents.Add(new FlightSimEvent("Aircraft Avionics", "VOR1_SET", "Sets OBS 1 (0 to 360)", 0, 360));
            simEvents.Add(new FlightSimEvent("Aircraft Avionics", "VOR2_SET", "Sets OBS 2 (0 to 360)", 0, 360));
            simEvents.Add(new FlightSimEvent("Aircraft Avionics", "DME1_TOGGLE", "Sets DME display to Nav 1", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Avionics", "DME2_TOGGLE", "Sets DME display to Nav 2", 0, 1));
            // Each ident control (NAV 1, NAV 2, DME 1, DME 2, ADF 1) gets four forms in the order
            // DISABLE, ENABLE, TOGGLE, SET. The blocks are written form by form rather than unit
            // by unit, so the five DISABLE entries come first.
            simEvents.Add(new FlightSimEvent("Aircraft Avionics", "RADIO_VOR1_IDENT_DISABLE", "Turns NAV 1 ID off", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Avionics", "RADIO_VOR2_IDENT_DISABLE", "Turns NAV 2 ID off", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Avionics", "RADIO_DME1_IDENT_DISABLE", "Turns DME 1 ID off", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Avionics", "RADIO_DME2_IDENT_DISABLE", "Turns DME 2 ID off", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Avionics", "RADIO_ADF_IDENT_DISABLE", "Turns ADF 1 ID off", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Avionics", "RADIO_VOR1_IDENT_ENABLE", "Turns NAV 1 ID on", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Avionics", "RADIO_VOR2_IDENT_ENABLE", "Turns NAV 2 ID on", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Avionics", "RADIO_DME1_IDENT_ENABLE", "Turns DME 1 ID on", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Avionics", "RADIO_DME2_IDENT_ENABLE", "Turns DME 2 ID on", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Avionics", "RADIO_ADF_IDENT_ENABLE", "Turns ADF 1 ID on", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Avionics", "RADIO_VOR1_IDENT_TOGGLE", "Toggles NAV 1 ID", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Avionics", "RADIO_VOR2_IDENT_TOGGLE", "Toggles NAV 2 ID", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Avionics", "RADIO_DME1_IDENT_TOGGLE", "Toggles DME 1 ID", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Avionics", "RADIO_DME2_IDENT_TOGGLE", "Toggles DME 2 ID", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Avionics", "RADIO_ADF_IDENT_TOGGLE", "Toggles ADF 1 ID", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Avionics", "RADIO_VOR1_IDENT_SET", "Sets NAV 1 ID (on/off)", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Avionics", "RADIO_VOR2_IDENT_SET", "Sets NAV 2 ID (on/off)", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Avionics", "RADIO_DME1_IDENT_SET", "Sets DME 1 ID (on/off)", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Avionics", "RADIO_DME2_IDENT_SET", "Sets DME 2 ID (on/off)", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Avionics", "RADIO_ADF_IDENT_SET", "Sets ADF 1 ID (on/off)", 0, 1));
            // ADF_CARD_SET takes 0 to 360 like the OBS setters, while the INC and DEC forms step
            // the card without a value.
            simEvents.Add(new FlightSimEvent("Aircraft Avionics", "ADF_CARD_INC", "Increments ADF card", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Avionics", "ADF_CARD_DEC", "Decrements ADF card", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Avionics", "ADF_CARD_SET", "Sets ADF card (0-360)", 0, 360));
            simEvents.Add(new FlightSimEvent("Aircraft Avionics", "TOGGLE_DME", "Toggles between NAV 1 and NAV 2", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Avionics", "AVIONICS_MASTER_SET", "Sets the avionics master switch", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Avionics", "TOGGLE_AVIONICS_MASTER", "Toggles the avionics master switch", 0, 1));
            // Setting the standby frequency and then sending SWAP loads a new frequency without
            // touching the active one until the exchange, which by its description happens in a
            // single event.
            simEvents.Add(new FlightSimEvent("Aircraft Avionics", "COM_STBY_RADIO_SET", "Sets COM 1 standby frequency (BCD Hz)", 0, 100000));
            simEvents.Add(new FlightSimEvent("Aircraft Avionics", "COM_STBY_RADIO_SWAP", "Swaps COM 1 frequency with standby", 0, 1));
            // A CARRY form differs from the plain form in whether a wrapping digit also moves the
            // next digit. By the descriptions, stepping 118.975 up by 25 kHz with carry gives
            // 119.000, while the no-carry COM2 form wraps only the fractional part and leaves
            // 118.000.
            simEvents.Add(new FlightSimEvent("Aircraft Avionics", "COM_RADIO_FRACT_DEC_CARRY", "Decrement COM 1 frequency by 25 KHz, and carry when digit wraps", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Avionics", "COM_RADIO_FRACT_INC_CARRY", "Increment COM 1 frequency by 25 KHz, and carry when digit wraps", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Avionics", "COM2_RADIO_WHOLE_DEC", "Decrement COM 2 frequency by 1 MHz, with no carry when digit wraps", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Avionics", "COM2_RADIO_WHOLE_INC", "Increment COM 2 frequency by 1 MHz, with no carry when digit wraps", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Avionics", "COM2_RADIO_FRACT_DEC", "Decrement COM 2 frequency by 25 KHz, with no carry when digit wraps", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Avionics", "COM2_RADIO_FRACT_DEC_CARRY", "Decrement COM 2 frequency by 25 KHz, and carry when digit wraps", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Avionics", "COM2_RADIO_FRACT_INC", "Increment COM 2 frequency by 25 KHz, with no carry when digit wraps", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Avionics", "COM2_RADIO_FRACT_INC_CARRY", "Increment COM 2 frequency by 25 KHz, and carry when digit wraps", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Avionics", "COM2_RADIO_SET", "Sets COM 2 frequency (BCD Hz)", 0, 100000));
            simEvents.Add(new FlightSimEvent("Aircraft Avionics", "COM2_STBY_RADIO_SET", "Sets COM 2 standby frequency (BCD Hz)", 0, 100000));
            simEvents.Add(new FlightSimEvent("Aircraft Avionics", "COM2_RADIO_SWAP", "Swaps COM 2 frequency with standby", 0, 1));
            // The NAV carry steps move 50 kHz rather than the 25 kHz used for COM, so 20 steps
            // make one MHz (20 x 50 = 1000).
            simEvents.Add(new FlightSimEvent("Aircraft Avionics", "NAV1_RADIO_FRACT_DEC_CARRY", "Decrement NAV 1 frequency by 50 KHz, and carry when digit wraps", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Avionics", "NAV1_RADIO_FRACT_INC_CARRY", "Increment NAV 1 frequency by 50 KHz, and carry when digit wraps", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Avionics", "NAV1_STBY_SET", "Sets NAV 1 standby frequency (BCD Hz)", 0, 100000));
            simEvents.Add(new FlightSimEvent("Aircraft Avionics", "NAV1_RADIO_SWAP", "Swaps NAV 1 frequency with standby", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Avionics", "NAV2_RADIO_FRACT_DEC_CARRY", "Decrement NAV 2 frequency by 50 KHz, and carry when digit wraps", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Avionics", "NAV2_RADIO_FRACT_INC_CARRY", "Increment NAV 2 frequency by 50 KHz, and carry when digit wraps", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Avionics", "NAV2_STBY_SET", "Sets NAV 2 standby frequency (BCD Hz)", 0, 100000));
            simEvents.Add(new FlightSimEvent("Aircraft Avionics", "NAV2_RADIO_SWAP", "Swaps NAV 2 frequency with standby", 0, 1));
            // The TENTHS events move an ADF by 0.1 kHz, so ten of them equal one ADF_1_INC.
            simEvents.Add(new FlightSimEvent("Aircraft Avionics", "ADF1_RADIO_TENTHS_DEC", "Decrements ADF 1 by 0.1 KHz.", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Avionics", "ADF1_RADIO_TENTHS_INC", "Increments ADF 1 by 0.1 KHz.", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Avionics", "XPNDR_1000_DEC", "Decrements first digit of transponder", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Avionics", "XPNDR_100_DEC", "Decrements second digit of transponder", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Avionics", "XPNDR_10_DEC", "Decrements third digit of transponder", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Avionics", "XPNDR_1_DEC", "Decrements fourth digit of transponder", 0, 1));
            // The two carry forms for the transponder work on the fourth digit, and a wrap there
            // carries into the next digit; the per-digit events above do not carry.
            simEvents.Add(new FlightSimEvent("Aircraft Avionics", "XPNDR_DEC_CARRY", "Decrements fourth digit of transponder, and with carry.", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Avionics", "XPNDR_INC_CARRY", "Increments fourth digit of transponder, and with carry.", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Avionics", "ADF_FRACT_DEC_CARRY", "Decrements ADF 1 frequency by 0.1 KHz, with carry", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Avionics", "ADF_FRACT_INC_CARRY", "Increments ADF 1 frequency by 0.1 KHz, with carry", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Avionics", "COM1_TRANSMIT_SELECT", "Selects COM 1 to transmit", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Avionics", "COM2_TRANSMIT_SELECT", "Selects COM 2 to transmit", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Avionics", "COM_RECEIVE_ALL_TOGGLE", "Toggles all COM radios to receive on", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Avionics", "COM_RECEIVE_ALL_SET", "Sets whether to receive on all COM radios (1,0)", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Avionics", "MARKER_SOUND_TOGGLE", "Toggles marker beacon sound on/off", 0, 1));
            // ADF_COMPLETE_SET sets the whole ADF 1 frequency from one BCD value, as an
            // alternative to setting it digit by digit.
            simEvents.Add(new FlightSimEvent("Aircraft Avionics", "ADF_COMPLETE_SET", "Sets ADF 1 frequency (BCD Hz)", 0, 100000));
            simEvents.Add(new FlightSimEvent("Aircraft Avionics", "ADF1_WHOLE_INC", "Increments ADF 1 by 1 KHz, with carry as digits wrap.", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Avionics", "ADF1_WHOLE_DEC", "Decrements ADF 1 by 1 KHz, with carry as digits wrap.", 0, 1));
            // The ADF 2 events repeat the ADF 1 set: per-digit steps with wrapping, tenths steps,
            // then WHOLE and FRACT steps with carry.
            simEvents.Add(new FlightSimEvent("Aircraft Avionics", "ADF2_100_INC", "Increments the ADF 2 frequency 100 digit, with wrapping", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Avionics", "ADF2_10_INC", "Increments the ADF 2 frequency 10 digit, with wrapping", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Avionics", "ADF2_1_INC", "Increments the ADF 2 frequency 1 digit, with wrapping", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Avionics", "ADF2_RADIO_TENTHS_INC", "Increments ADF 2 frequency 1/10 digit, with wrapping", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Avionics", "ADF2_100_DEC", "Decrements the ADF 2 frequency 100 digit, with wrapping", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Avionics", "ADF2_10_DEC", "Decrements the ADF 2 frequency 10 digit, with wrapping", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Avionics", "ADF2_1_DEC", "Decrements the ADF 2 frequency 1 digit, with wrapping", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Avionics", "ADF2_RADIO_TENTHS_DEC", "Decrements ADF 2 frequency 1/10 digit, with wrapping", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Avionics", "ADF2_WHOLE_INC", "Increments ADF 2 by 1 KHz, with carry as digits wrap.", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Avionics", "ADF2_WHOLE_DEC", "Decrements ADF 2 by 1 KHz, with carry as digits wrap.", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Avionics", "ADF2_FRACT_DEC_CARRY", "Decrements ADF 2 frequency by 0.1 KHz, with carry", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Avionics", "ADF2_FRACT_INC_CARRY", "Increments ADF 2 frequency by 0.1 KHz, with carry", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Avionics", "ADF2_COMPLETE_SET", "Sets ADF 1 frequency (BCD Hz)", 0, 100000));
            simEvents.Add(new FlightSimEvent("Aircraft Avionics", "RADIO_ADF2_IDENT_DISABLE", "Turns ADF 2 ID off", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Avionics", "RADIO_ADF2_IDENT_ENABLE", "Turns ADF 2 ID on", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Avionics", "RADIO_ADF2_IDENT_TOGGLE", "Toggles ADF 2 ID", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Avionics", "RADIO_ADF2_IDENT_SET", "Sets ADF 2 ID on/off (1,0)", 0, 1));
            // FREQUENCY_SWAP has no unit in its name. By its description it acts on whichever NAV
            // or COM radio is currently selected, so the result depends on an earlier selection.
            simEvents.Add(new FlightSimEvent("Aircraft Avionics", "FREQUENCY_SWAP", "Swaps frequency with standby on whichever NAV or COM radio is selected.", 0, 1));

            //-----------------------------------
            // GPS
            //-----------------------------------
            simEvents.Add(new FlightSimEvent("Aircraft Avionics GPS", "TOGGLE_GPS_DRIVES_NAV1", "Toggles between GPS and NAV 1 driving NAV 1 OBS display (and AP)", 0, 1));
            // The GPS entries use the label "Aircraft Avionics GPS", which differs from "Aircraft
            // Avionics" only by a suffix. SortLists matches labels by exact equality, so these
            // form a separate group, not a subgroup of the radios.
            simEvents.Add(new FlightSimEvent("Aircraft Avionics GPS", "GPS_POWER_BUTTON", "Toggles power button", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Avionics GPS", "GPS_NEAREST_BUTTON", "Selects Nearest Airport Page", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Avionics GPS", "GPS_OBS_BUTTON", "Toggles automatic sequencing of waypoints", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Avionics GPS", "GPS_MSG_BUTTON", "Toggles the Message Page", 0, 1));
            // GPS_MSG_BUTTON and its _DOWN and _UP pair exist side by side: the plain name is one
            // complete press, and the pair lets press and release be sent as separate events, per
            // their descriptions. The Clear button has the same arrangement below.
            simEvents.Add(new FlightSimEvent("Aircraft Avionics GPS", "GPS_MSG_BUTTON_DOWN", "Triggers the pressing of the message button.", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Avionics GPS", "GPS_MSG_BUTTON_UP", "Triggers the release of the message button", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Avionics GPS", "GPS_FLIGHTPLAN_BUTTON", "Displays the programmed flightplan.", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Avionics GPS", "GPS_TERRAIN_BUTTON", "Displays terrain information on default display", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Avionics GPS", "GPS_PROCEDURE_BUTTON", "Displays the approach procedure page.", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Avionics GPS", "GPS_ZOOMIN_BUTTON", "Zooms in default display", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Avionics GPS", "GPS_ZOOMOUT_BUTTON", "Zooms out default display", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Avionics GPS", "GPS_DIRECTTO_BUTTON", "Brings up the Direct To page", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Avionics GPS", "GPS_MENU_BUTTON", "Brings up page to select active legs in a flightplan.", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Avionics GPS", "GPS_CLEAR_BUTTON", "Clears entered data on a page", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Avionics GPS", "GPS_CLEAR_ALL_BUTTON", "Clears all data immediately", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Avionics GPS", "GPS_CLEAR_BUTTON_DOWN", "Triggers the pressing of the Clear button", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Avionics GPS", "GPS_CLEAR_BUTTON_UP", "Triggers the release of the Clear button.", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Avionics GPS", "GPS_ENTER_BUTTON", "Approves entered data.", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Avionics GPS", "GPS_CURSOR_BUTTON", "Selects GPS cursor", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Avionics GPS", "GPS_GROUP_KNOB_INC", "Increments cursor", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Avionics GPS", "GPS_GROUP_KNOB_DEC", "Decrements cursor", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Avionics GPS", "GPS_PAGE_KNOB_INC", "Increments through pages", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Avionics GPS", "GPS_PAGE_KNOB_DEC", "Decrements through pages", 0, 1));

            //-----------------------------------
            // More Avionics
            //-----------------------------------
            simEvents.Add(new FlightSimEvent("Aircraft Avionics", "DME_SELECT", "Selects one of the two DME systems (1,2).", 0, 1));
            // These entries reuse the label "Aircraft Avionics" from the earlier radio section.
            // SortLists looks for an existing group before creating one, so after sorting
            // DME_SELECT and its neighbours end up in the same group as COM_RADIO_SET, not in a
            // group of their own.
            simEvents.Add(new FlightSimEvent("Aircraft Avionics", "RADIO_SELECTED_DME_IDENT_ENABLE", "Turns on the identification sound for the selected DME.", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Avionics", "RADIO_SELECTED_DME_IDENT_DISABLE", "Turns off the identification sound for the selected DME.", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Avionics", "RADIO_SELECTED_DME_IDENT_SET", "Sets the DME identification sound to the given filename.", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Avionics", "RADIO_SELECTED_DME_IDENT_TOGGLE", "Turns on or off the identification sound for the selected DME.", 0, 1));

            //-----------------------------------
            // Instruments
            //-----------------------------------
            simEvents.Add(new FlightSimEvent("Aircraft Instruments", "EGT", "Selects EGT bug for +/-", 0, 1));
            // EGT selects the EGT bugs for plus and minus. EGT_SET and the per-bug setters below
            // take 0 to 32767, a wider range than the 16383 used for levers.
            simEvents.Add(new FlightSimEvent("Aircraft Instruments", "EGT_INC", "Increments EGT bugs", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Instruments", "EGT_DEC", "Decrements EGT bugs", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Instruments", "EGT_SET", "Sets EGT bugs (0 to 32767)", 0, 32767));
            simEvents.Add(new FlightSimEvent("Aircraft Instruments", "BAROMETRIC", "Syncs altimeter setting to sea level pressure, or 29.92 if above 18000 feet", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Instruments", "GYRO_DRIFT_INC", "Increments heading indicator", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Instruments", "GYRO_DRIFT_DEC", "Decrements heading indicator", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Instruments", "KOHLSMAN_INC", "Increments altimeter setting", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Instruments", "KOHLSMAN_DEC", "Decrements altimeter setting", 0, 1));
            // KOHLSMAN_SET takes millibars times 16, per its description. For example, 1013.25 mb
            // is sent as 16212, and 1000 mb as 16000; both fit the 0 to 100000 pair.
            simEvents.Add(new FlightSimEvent("Aircraft Instruments", "KOHLSMAN_SET", "Sets altimeter setting (Millibars * 16)", 0, 100000));
            simEvents.Add(new FlightSimEvent("Aircraft Instruments", "TRUE_AIRSPEED_CAL_INC", "Increments airspeed indicators true airspeed reference card", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Instruments", "TRUE_AIRSPEED_CAL_DEC", "Decrements airspeed indicators true airspeed reference card", 0, 1));
            // By its description, TRUE_AIRSPEED_CAL_SET takes degrees with 0 as standard sea-level
            // conditions, so it carries the same 0 to 360 pair as the other angle setters.
            simEvents.Add(new FlightSimEvent("Aircraft Instruments", "TRUE_AIRSPEED_CAL_SET", "Sets airspeed indicators true airspeed reference card (degrees, where 0 is standard sea level conditions)", 0, 360));
            // Each EGT bug 1 to 4 gets the same three entries in the order INC, DEC, SET, and only
            // SET takes a value.
            simEvents.Add(new FlightSimEvent("Aircraft Instruments", "EGT1_INC", "Increments EGT bug 1", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Instruments", "EGT1_DEC", "Decrements EGT bug 1", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Instruments", "EGT1_SET", "Sets EGT bug 1 (0 to 32767)", 0, 32767));
            simEvents.Add(new FlightSimEvent("Aircraft Instruments", "EGT2_INC", "Increments EGT bug 2", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Instruments", "EGT2_DEC", "Decrements EGT bug 2", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Instruments", "EGT2_SET", "Sets EGT bug 2 (0 to 32767)", 0, 32767));
            simEvents.Add(new FlightSimEvent("Aircraft Instruments", "EGT3_INC", "Increments EGT bug 3", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Instruments", "EGT3_DEC", "Decrements EGT bug 3", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Instruments", "EGT3_SET", "Sets EGT bug 3 (0 to 32767)", 0, 32767));
            simEvents.Add(new FlightSimEvent("Aircraft Instruments", "EGT4_INC", "Increments EGT bug 4", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Instruments", "EGT4_DEC", "Decrements EGT bug 4", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Instruments", "EGT4_SET", "Sets EGT bug 4 (0 to 32767)", 0, 32767));
            simEvents.Add(new FlightSimEvent("Aircraft Instruments", "ATTITUDE_BARS_POSITION_UP", "Increments attitude indicator pitch reference bars", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Instruments", "ATTITUDE_BARS_POSITION_DOWN", "Decrements attitude indicator pitch reference bars", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Instruments", "ATTITUDE_CAGE_BUTTON", "Cages attitude indicator at 0 pitch and bank", 0, 1));
            // The reset events take no value. By their descriptions they restore fixed readings:
            // 1.0 G for the G-force indicator and 0 for the maximum RPM.
            simEvents.Add(new FlightSimEvent("Aircraft Instruments", "RESET_G_FORCE_INDICATOR", "Resets max/min indicated G force to 1.0.", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Instruments", "RESET_MAX_RPM_INDICATOR", "Reset max indicated engine rpm to 0.", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Instruments", "HEADING_GYRO_SET", "Sets heading indicator to 0 drift error.", 0, 1));
            // HEADING_GYRO_SET removes the drift error entirely, while GYRO_DRIFT_SET sets a
            // chosen drift angle in degrees, 0 to 360.
            simEvents.Add(new FlightSimEvent("Aircraft Instruments", "GYRO_DRIFT_SET", "Sets heading indicator drift angle (degrees).", 0, 360));

            //-----------------------------------
            // Aircraft Lights
            //-----------------------------------
            simEvents.Add(new FlightSimEvent("Aircraft Lights", "STROBES_TOGGLE", "Toggle strobe lights\u00A0", 0, 1));
            // Strobe, panel and landing lights each have toggle, on, off and SET forms. Beacon,
            // taxi, logo, recognition, wing, navigation and cabin lights have only a toggle in
            // this list.
            simEvents.Add(new FlightSimEvent("Aircraft Lights", "ALL_LIGHTS_TOGGLE", "Toggle all lights", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Lights", "PANEL_LIGHTS_TOGGLE", "Toggle panel lights", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Lights", "LANDING_LIGHTS_TOGGLE", "Toggle landing lights", 0, 1));
            // Four events rotate the landing light up, down, left or right, and LANDING_LIGHT_HOME
            // returns it to its default position; none takes a value.
            simEvents.Add(new FlightSimEvent("Aircraft Lights", "LANDING_LIGHT_UP", "Rotate landing light up", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Lights", "LANDING_LIGHT_DOWN", "Rotate landing light down", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Lights", "LANDING_LIGHT_LEFT", "Rotate landing light left", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Lights", "LANDING_LIGHT_RIGHT", "Rotate landing light right", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Lights", "LANDING_LIGHT_HOME", "Return landing light to default position", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Lights", "STROBES_ON", "Turn strobe lights on", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Lights", "STROBES_OFF", "Turn strobe light off", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Lights", "STROBES_SET", "Set strobe lights on/off (1,0)", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Lights", "PANEL_LIGHTS_ON", "Turn panel lights on", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Lights", "PANEL_LIGHTS_OFF", "Turn panel lights off", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Lights", "PANEL_LIGHTS_SET", "Set panel lights on/off (1,0)", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Lights", "LANDING_LIGHTS_ON", "Turn landing lights on", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Lights", "LANDING_LIGHTS_OFF", "Turn landing lights off", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Lights", "LANDING_LIGHTS_SET", "Set landing lights on/off (1,0)", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Lights", "TOGGLE_BEACON_LIGHTS", "Toggle beacon lights", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Lights", "TOGGLE_TAXI_LIGHTS", "Toggle taxi lights", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Lights", "TOGGLE_LOGO_LIGHTS", "Toggle logo lights", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Lights", "TOGGLE_RECOGNITION_LIGHTS", "Toggle recognition lights", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Lights", "TOGGLE_WING_LIGHTS", "Toggle wing lights", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Lights", "TOGGLE_NAV_LIGHTS", "Toggle navigation lights", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Lights", "TOGGLE_CABIN_LIGHTS", "Toggle cockpit/cabin lights", 0, 1));

            //-----------------------------------
            // Failures
            //-----------------------------------
            simEvents.Add(new FlightSimEvent("Aircraft Failures", "TOGGLE_VACUUM_FAILURE", "Toggle vacuum system failure", 0, 1));
            // Failures are registered only as toggles. Sending the same toggle twice restores the
            // earlier state; a separate on or off form would be needed to force one.
            simEvents.Add(new FlightSimEvent("Aircraft Failures", "TOGGLE_ELECTRICAL_FAILURE", "Toggle electrical system failure", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Failures", "TOGGLE_PITOT_BLOCKAGE", "Toggles blocked pitot tube", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Failures", "TOGGLE_STATIC_PORT_BLOCKAGE", "\u00A0Toggles blocked static port", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Failures", "TOGGLE_HYDRAULIC_FAILURE", "Toggles hydraulic system failure", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Failures", "TOGGLE_TOTAL_BRAKE_FAILURE", "Toggles brake failure (both)", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Failures", "TOGGLE_LEFT_BRAKE_FAILURE", "Toggles left brake failure", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Failures", "TOGGLE_RIGHT_BRAKE_FAILURE", "Toggles right brake failure", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Failures", "TOGGLE_ENGINE1_FAILURE", "Toggle engine 1 failure", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Failures", "TOGGLE_ENGINE2_FAILURE", "Toggle engine 2 failure", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Failures", "TOGGLE_ENGINE3_FAILURE", "Toggle engine 3 failure", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Failures", "TOGGLE_ENGINE4_FAILURE", "Toggle engine 4 failure", 0, 1));

            //-----------------------------------
            // Misc Systems
            //-----------------------------------

            simEvents.Add(new FlightSimEvent("Aircraft Miscellaneous Systems", "SMOKE_TOGGLE", "Toggle smoke system switch", 0, 1));
            // The miscellaneous label gathers unrelated switches. GEAR_TOGGLE, GEAR_SET (0 or 1),
            // GEAR_UP and GEAR_DOWN all act on one handle, and only GEAR_SET needs a value.
            simEvents.Add(new FlightSimEvent("Aircraft Miscellaneous Systems", "GEAR_TOGGLE", "Toggle gear handle", 0, 1));
            // BRAKES and its left and right forms each add one increment of pressure per event and
            // take no value, unlike the axis brake setters further down.
            simEvents.Add(new FlightSimEvent("Aircraft Miscellaneous Systems", "BRAKES", "Increment brake pressure\u00A0", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Miscellaneous Systems", "GEAR_SET", "Sets gear handle position up/down (0,1)", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Miscellaneous Systems", "BRAKES_LEFT", "Increments left brake pressure", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Miscellaneous Systems", "BRAKES_RIGHT", "Increments right brake pressure", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Miscellaneous Systems", "PARKING_BRAKES", "Toggles parking brake on/off", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Miscellaneous Systems", "GEAR_PUMP", "Increments emergency gear extension", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Miscellaneous Systems", "PITOT_HEAT_TOGGLE", "Toggles pitot heat switch", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Miscellaneous Systems", "SMOKE_ON", "Turns smoke system on", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Miscellaneous Systems", "SMOKE_OFF", "Turns smoke system off", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Miscellaneous Systems", "SMOKE_SET", "Sets smoke system on/off (1,0)", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Miscellaneous Systems", "PITOT_HEAT_ON", "Turns pitot heat switch on", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Miscellaneous Systems", "PITOT_HEAT_OFF", "Turns pitot heat switch off", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Miscellaneous Systems", "PITOT_HEAT_SET", "Sets pitot heat switch on/off (1,0)", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Miscellaneous Systems", "GEAR_UP", "Sets gear handle in UP position", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Miscellaneous Systems", "GEAR_DOWN", "Sets gear handle in DOWN position", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Miscellaneous Systems", "TOGGLE_MASTER_BATTERY", "Toggles main battery switch", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Miscellaneous Systems", "TOGGLE_MASTER_ALTERNATOR", "Toggles main alternator/generator switch", 0, 1)); ;
            simEvents.Add(new FlightSimEvent("Aircraft Miscellaneous Systems", "TOGGLE_ELECTRIC_VACUUM_PUMP", "Toggles backup electric vacuum pump", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Miscellaneous Systems", "TOGGLE_ALTERNATE_STATIC", "Toggles alternate static pressure port", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Miscellaneous Systems", "DECREASE_DECISION_HEIGHT", "Decrements decision height reference", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Miscellaneous Systems", "INCREASE_DECISION_HEIGHT", "Increments decision height reference", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Miscellaneous Systems", "TOGGLE_STRUCTURAL_DEICE", "Toggles structural deice switch", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Miscellaneous Systems", "TOGGLE_PROPELLER_DEICE", "Toggles propeller deice switch", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Miscellaneous Systems", "TOGGLE_ALTERNATOR1", "Toggles alternator/generator 1 switch", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Miscellaneous Systems", "TOGGLE_ALTERNATOR2", "Toggles alternator/generator 2 switch", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Miscellaneous Systems", "TOGGLE_ALTERNATOR3", "Toggles alternator/generator 3 switch", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Miscellaneous Systems", "TOGGLE_ALTERNATOR4", "Toggles alternator/generator 4 switch", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Miscellaneous Systems", "TOGGLE_MASTER_BATTERY_ALTERNATOR", "Toggles master battery and alternator switch", 0, 1));
            // By the description, -16383 is no braking and +16383 is full braking. Half braking is
            // therefore about 0, the middle of the signed range.
            simEvents.Add(new FlightSimEvent("Aircraft Miscellaneous Systems", "AXIS_LEFT_BRAKE_SET", "Sets left brake position from axis controller (e.g. joystick). -16383 (0 brakes) to +16383 (max brakes)", -16383, 16383));
            simEvents.Add(new FlightSimEvent("Aircraft Miscellaneous Systems", "AXIS_RIGHT_BRAKE_SET", "Sets right brake position from axis controller (e.g. joystick). -16383 (0 brakes) to +16383 (max brakes)", -16383, 16383));
            simEvents.Add(new FlightSimEvent("Aircraft Miscellaneous Systems", "TOGGLE_AIRCRAFT_EXIT", "Toggles primary door open/close. Follow by KEY_SELECT_2, etc for subsequent doors.", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Miscellaneous Systems", "TOGGLE_WING_FOLD", "Toggles wing folding", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Miscellaneous Systems", "SET_WING_FOLD", "Sets the wings into the folded position suitable for storage, typically on a carrier. Takes a value:", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Miscellaneous Systems", "TOGGLE_TAIL_HOOK_HANDLE", "Toggles tail hook", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Miscellaneous Systems", "SET_TAIL_HOOK_HANDLE", "Sets the tail hook handle. Takes a value:", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Miscellaneous Systems", "TOGGLE_WATER_RUDDER", "Toggles water rudders", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Miscellaneous Systems", "TOGGLE_PUSHBACK", "Toggles pushback.", 0, 1));
            // By its description, the tug heading spreads 0 to 360 degrees over 0 to 4294967295.
            // The description's own example, 4294967295 / 8, is about 536870912 for 45 degrees; 90
            // degrees is twice that.
            simEvents.Add(new FlightSimEvent("Aircraft Miscellaneous Systems", "KEY_TUG_HEADING", "Triggers tug and sets the desired heading. The units are a 32 bit integer (0 to 4294967295) which represent 0 to 360 degrees. To set a 45 degree angle, for example, set the value to 4294967295 / 8.", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Miscellaneous Systems", "KEY_TUG_SPEED", "Triggers tug, and sets desired speed, in feet per second. The speed can be both positive (forward movement) and negative (backward movement).", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Miscellaneous Systems", "TUG_DISABLE", "Disables tug", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Miscellaneous Systems", "TOGGLE_MASTER_IGNITION_SWITCH", "Toggles master ignition switch", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Miscellaneous Systems", "TOGGLE_TAILWHEEL_LOCK", "Toggles tail wheel lock", 0, 1));
            // By its description, the amount is passed as 0 to 65535, where 65535 is full. A
            // quarter of that, about 16384, matches the 25 percent the description gives as the
            // default.
            simEvents.Add(new FlightSimEvent("Aircraft Miscellaneous Systems", "ADD_FUEL_QUANTITY", "Adds fuel to the aircraft, 25% of capacity by default. 0 to 65535 (max fuel) can be passed.", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Miscellaneous Systems", "TOW_PLANE_RELEASE", "Release a towed aircraft, usually a glider.", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Miscellaneous Systems", "TOW_PLANE_REQUEST", "Request a tow plane. The user aircraft must be tow-able, stationary, on the ground and not already attached for this to succeed.", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Miscellaneous Systems", "RELEASE_DROPPABLE_OBJECTS", "Release one droppable object. Multiple key events will release multiple objects.", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Miscellaneous Systems", "RETRACT_FLOAT_SWITCH_DEC", "If the plane has retractable floats, moves the retract position from Extend to Neutral, or Neutral to Retract.", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Miscellaneous Systems", "RETRACT_FLOAT_SWITCH_INC", "If the plane has retractable floats, moves the retract position from Retract to Neutral, or Neutral to Extend.", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Miscellaneous Systems", "TOGGLE_WATER_BALLAST_VALVE", "Turn the water ballast valve on or off.", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Miscellaneous Systems", "TOGGLE_VARIOMETER_SWITCH", "Turn the variometer on or off.", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Miscellaneous Systems", "TOGGLE_TURN_INDICATOR_SWITCH", "Turn the turn indicator on or off.", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Miscellaneous Systems", "APU_STARTER", "Start up the auxiliary power unit (APU).", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Miscellaneous Systems", "APU_OFF_SWITCH", "Turn the APU off.", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Miscellaneous Systems", "APU_GENERATOR_SWITCH_TOGGLE", "Turn the auxiliary generator on or off.", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Miscellaneous Systems", "APU_GENERATOR_SWITCH_SET", "Set the auxiliary generator switch (0,1).", 0, 1));
            // The argument's tens digit is the extinguisher bottle and its units digit is the
            // engine. By that rule, 12 means bottle 1 on engine 2, and the description's own
            // examples, 11 and 22, pair each bottle with its own engine on a twin.
            simEvents.Add(new FlightSimEvent("Aircraft Miscellaneous Systems", "EXTINGUISH_ENGINE_FIRE", "Takes a two digit argument.\u00A0 The first digit represents the fire extinguisher index, and the second represents the engine index.\u00A0 For example,\u00A0 11 would represent using bottle 1 on engine 1.\u00A0 21 would represent using bottle 2 on engine 1.\u00A0 Typical entries for a twin engine aircraft would be 11 and 22.", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Miscellaneous Systems", "HYDRAULIC_SWITCH_TOGGLE", "Turn the hydraulic switch on or off.", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Miscellaneous Systems", "BLEED_AIR_SOURCE_CONTROL_INC", "Increases the bleed air source control.", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Miscellaneous Systems", "BLEED_AIR_SOURCE_CONTROL_DEC", "Decreases the bleed air source control.", 0, 1));
            // BLEED_AIR_SOURCE_CONTROL_SET carries 0 to 3, the range for choosing one of several
            // source settings. The INC and DEC forms above step through the same setting without a
            // value.
            simEvents.Add(new FlightSimEvent("Aircraft Miscellaneous Systems", "BLEED_AIR_SOURCE_CONTROL_SET", "Set to one of...", 0, 3));
            simEvents.Add(new FlightSimEvent("Aircraft Miscellaneous Systems", "TURBINE_IGNITION_SWITCH_TOGGLE", "Turn the turbine ignition switch on or off.", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Miscellaneous Systems", "CABIN_NO_SMOKING_ALERT_SWITCH_TOGGLE", "Turn the No smoking alert on or off.", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Miscellaneous Systems", "CABIN_SEATBELTS_ALERT_SWITCH_TOGGLE", "Turn the Fasten seatbelts alert on or off.", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Miscellaneous Systems", "ANTISKID_BRAKES_TOGGLE", "Turn the anti-skid braking system on or off.", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Miscellaneous Systems", "GPWS_SWITCH_TOGGLE", "Turn the g round proximity warning system (GPWS) on or off.", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Miscellaneous Systems", "MANUAL_FUEL_PRESSURE_PUMP", "Activate the manual fuel pressure pump.", 0, 1));

            //-----------------------------------
            // Aircraft Nose Wheel Steering System
            //-----------------------------------
            simEvents.Add(new FlightSimEvent("Nose wheel steering", "STEERING_INC", "Increments the nose wheel steering position by 5 percent.", 0, 1));
            // By their descriptions, the steering steps move 5 percent each, so 20 steps take the
            // position from 0 to 100 percent. STEERING_SET instead takes a signed value with 0
            // straight ahead.
            simEvents.Add(new FlightSimEvent("Nose wheel steering", "STEERING_DEC", "Decrements the nose wheel steering position by 5 percent.", 0, 1));
            simEvents.Add(new FlightSimEvent("Nose wheel steering", "STEERING_SET", "Sets the value of the nose wheel steering position. Zero is straight ahead (-16383, far left +16383, far right).", -16383, 16383));

            //-----------------------------------
            // Cabin Pressurization System
            //-----------------------------------
            simEvents.Add(new FlightSimEvent("Cabin pressurization", "KEY_PRESSURIZATION_PRESSURE_ALT_INC", "Increases the altitude that the cabin is pressurized to.", 0, 1));
            // The pressurization events step the cabin altitude or climb rate and take no value.
            // The dump switch, by its description, equalizes the cabin with outside pressure in
            // one event.
            simEvents.Add(new FlightSimEvent("Cabin pressurization", "KEY_PRESSURIZATION_PRESSURE_ALT_DEC", "Decreases the altitude that the cabin is pressurized to.", 0, 1));
            simEvents.Add(new FlightSimEvent("Cabin pressurization", "PRESSURIZATION_CLIMB_RATE_INC", "Sets the rate at which cabin pressurization is increased.", 0, 1));
            simEvents.Add(new FlightSimEvent("Cabin pressurization", "PRESSURIZATION_CLIMB_RATE_DEC", "Sets the rate at which cabin pressurization is decreased.", 0, 1));
            simEvents.Add(new FlightSimEvent("Cabin pressurization", "PRESSURIZATION_PRESSURE_DUMP_SWITCH", "Sets the cabin pressure to the outside air pressure.", 0, 1));

            //-----------------------------------
            // Catapult Launches
            //-----------------------------------
            simEvents.Add(new FlightSimEvent("Catapult launches", "TAKEOFF_ASSIST_ARM_TOGGLE", "Deploy or remove the assist arm. Refer to the document Notes on Aircraft Systems.", 0, 1));
            // The catapult entries combine an arm toggle and setter with a fire command and the
            // launch bar switch. The descriptions of the two SET forms mention a value, and both
            // carry the 0 and 1 pair.
            simEvents.Add(new FlightSimEvent("Catapult launches", "TAKEOFF_ASSIST_ARM_SET", "Value: TRUE, FALSE", 0, 1));
            simEvents.Add(new FlightSimEvent("Catapult launches", "TAKEOFF_ASSIST_FIRE", "If everything is set up correctly. Launch from the catapult.", 0, 1));
            simEvents.Add(new FlightSimEvent("Catapult launches", "TOGGLE_LAUNCH_BAR_SWITCH", "Toggle the request for the launch bar to be installed or removed.", 0, 1));
            simEvents.Add(new FlightSimEvent("Catapult launches", "SET_LAUNCH_BAR_SWITCH", "Value:", 0, 1));

            //-----------------------------------
            // Helicopter Specific
            //-----------------------------------
            simEvents.Add(new FlightSimEvent("Helicopter Specific", "ROTOR_BRAKE", "\u00A0Triggers rotor braking input", 0, 1));
            // The rotor clutch and governor switches each have a toggle and a SET form taking 1 or
            // 0, following the same pattern as the autopilot switches.
            simEvents.Add(new FlightSimEvent("Helicopter Specific", "ROTOR_CLUTCH_SWITCH_TOGGLE", "Toggles on electric rotor clutch switch", 0, 1));
            simEvents.Add(new FlightSimEvent("Helicopter Specific", "ROTOR_CLUTCH_SWITCH_SET", "Sets electric rotor clutch switch on/off (1,0)", 0, 1));
            simEvents.Add(new FlightSimEvent("Helicopter Specific", "ROTOR_GOV_SWITCH_TOGGLE", "Toggles the electric rotor governor switch", 0, 1));
            simEvents.Add(new FlightSimEvent("Helicopter Specific", "ROTOR_GOV_SWITCH_SET", "Sets the electric rotor governor switch on/off (1,0)", 0, 1));
            simEvents.Add(new FlightSimEvent("Helicopter Specific", "ROTOR_LATERAL_TRIM_INC", "Increments the lateral (right) rotor trim", 0, 1));
            simEvents.Add(new FlightSimEvent("Helicopter Specific", "ROTOR_LATERAL_TRIM_DEC", "Decrements the lateral (right) rotor trim", 0, 1));
            // ROTOR_LATERAL_TRIM_SET is unsigned, 0 to 16383, while its INC and DEC forms only
            // step the trim.
            simEvents.Add(new FlightSimEvent("Helicopter Specific", "ROTOR_LATERAL_TRIM_SET", "Sets the lateral (right) rotor trim (0 to 16383)", 0, 16383));
            simEvents.Add(new FlightSimEvent("Helicopter Specific", "SLING_PICKUP_RELEASE", "Toggle between pickup and release mode. Hold mode is automatic and cannot be selected. Refer to the document Notes on Aircraft Systems.", 0, 1));
            simEvents.Add(new FlightSimEvent("Helicopter Specific", "HOIST_SWITCH_EXTEND", "The rate at which a hoist cable extends is set in the Aircraft Configuration File.", 0, 1));
            simEvents.Add(new FlightSimEvent("Helicopter Specific", "HOIST_SWITCH_RETRACT", "The rate at which a hoist cable retracts is set in the Aircraft Configuration File.", 0, 1));
            simEvents.Add(new FlightSimEvent("Helicopter Specific", "HOIST_SWITCH_SET", "The data value should be set to one of:", 0, 1));
            simEvents.Add(new FlightSimEvent("Helicopter Specific", "HOIST_DEPLOY_TOGGLE", "Toggles the hoist arm switch, extend or retract.", 0, 1));
            simEvents.Add(new FlightSimEvent("Helicopter Specific", "HOIST_DEPLOY_SET", "The data value should be set to:", 0, 1));

            //-----------------------------------
            // Boat Specific
            //-----------------------------------
            simEvents.Add(new FlightSimEvent("Boat Specific", "TOGGLE_AIRCRAFT_ELEVATOR", "Toggles the boat's primary aircraft elevator up/down. Follow by KEY_SELECT_2, etc for subsequent aircraft elevators.", 0, 1));

            //-----------------------------------
            // Aircraft Slew System
            //-----------------------------------
            simEvents.Add(new FlightSimEvent("Aircraft Slew System", "SLEW_TOGGLE", "Toggles slew on/off", 0, 1));
            // The slew mode has toggle, off, on and SET forms, like other switches. SLEW_RESET
            // both stops slew and zeroes pitch, bank and heading, per its description.
            simEvents.Add(new FlightSimEvent("Aircraft Slew System", "SLEW_OFF", "Turns slew off", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Slew System", "SLEW_ON", "Turns slew on", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Slew System", "SLEW_SET", "Sets slew on/off (1,0)", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Slew System", "SLEW_RESET", "Stop slew and reset pitch, bank, and heading all to zero.", 0, 1));
            // The vertical and pitch slew events come as fast, slow and freeze commands plus PLUS
            // and MINUS adjusters. Each is a command without a value, so the speed is chosen by
            // picking the name.
            simEvents.Add(new FlightSimEvent("Aircraft Slew System", "SLEW_ALTIT_UP_FAST", "Slew upward fast", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Slew System", "SLEW_ALTIT_UP_SLOW", "Slew upward slow", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Slew System", "SLEW_ALTIT_FREEZE", "Stop vertical slew", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Slew System", "SLEW_ALTIT_DN_SLOW", "Slew downward slow", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Slew System", "SLEW_ALTIT_DN_FAST", "Slew downward fast", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Slew System", "SLEW_ALTIT_PLUS", "Increase upward slew", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Slew System", "SLEW_ALTIT_MINUS", "Decrease upward slew\u00A0", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Slew System", "SLEW_PITCH_DN_FAST", "Slew pitch downward fast", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Slew System", "SLEW_PITCH_DN_SLOW", "Slew pitch downward slow", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Slew System", "SLEW_PITCH_FREEZE", "Stop pitch slew", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Slew System", "SLEW_PITCH_UP_SLOW", "Slew pitch up slow", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Slew System", "SLEW_PITCH_UP_FAST", "Slew pitch upward fast", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Slew System", "SLEW_PITCH_PLUS", "Increase pitch up slew", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Slew System", "SLEW_PITCH_MINUS", "Decrease pitch up slew", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Slew System", "SLEW_BANK_MINUS", "Increase left bank slew", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Slew System", "SLEW_AHEAD_PLUS", "Increase forward slew", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Slew System", "SLEW_BANK_PLUS", "Increase right bank slew", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Slew System", "SLEW_LEFT", "Slew to the left", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Slew System", "SLEW_FREEZE", "Stop all slew", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Slew System", "SLEW_RIGHT", "Slew to the right", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Slew System", "SLEW_HEADING_MINUS", "Increase slew heading to the left", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Slew System", "SLEW_AHEAD_MINUS", "Decrease forward slew", 0, 1));
            simEvents.Add(new FlightSimEvent("Aircraft Slew System", "SLEW_HEADING_PLUS", "Increase slew heading to the right", 0, 1));
            // The axis slew setters take a signed value per axis. The midpoint of each range is 0,
            // and the sign of the value gives the direction.
            simEvents.Add(new FlightSimEvent("Aircraft Slew System", "AXIS_SLEW_AHEAD_SET", "Sets forward slew (+/- 16383)", -16383, 16383));
            simEvents.Add(new FlightSimEvent("Aircraft Slew System", "AXIS_SLEW_SIDEWAYS_SET", "Sets sideways slew (+/- 16383)", -16383, 16383));
            simEvents.Add(new FlightSimEvent("Aircraft Slew System", "AXIS_SLEW_HEADING_SET", "Sets heading slew (+/- 16383)", -16383, 16383));
            simEvents.Add(new FlightSimEvent("Aircraft Slew System", "AXIS_SLEW_ALT_SET", "Sets vertical slew (+/- 16383)", -16383, 16383));
            simEvents.Add(new FlightSimEvent("Aircraft Slew System", "AXIS_SLEW_BANK_SET", "Sets roll slew (+/- 16383)", -16383, 16383));
            simEvents.Add(new FlightSimEvent("Aircraft Slew System", "AXIS_SLEW_PITCH_SET", "Sets pitch slew (+/- 16383)", -16383, 16383));

            //-----------------------------------
            // View
            //-----------------------------------
            simEvents.Add(new FlightSimEvent("View System", "VIEW_MODE", "Selects next view", 0, 1));
            // The view events change cameras and panning; most are fixed commands without a value.
            simEvents.Add(new FlightSimEvent("View System", "VIEW_WINDOW_TO_FRONT", "Sets active window to front", 0, 1));
            simEvents.Add(new FlightSimEvent("View System", "VIEW_RESET", "Resets the view to the default", 0, 1));
            // The entries from here to PANEL_HUD_PREVIOUS have no description text, so only their
            // names identify them to a reader of this list.
            simEvents.Add(new FlightSimEvent("View System", "VIEW_ALWAYS_PAN_UP", "", 0, 1));
            simEvents.Add(new FlightSimEvent("View System", "VIEW_ALWAYS_PAN_DOWN", "", 0, 1));
            simEvents.Add(new FlightSimEvent("View System", "NEXT_SUB_VIEW", "", 0, 1));
            simEvents.Add(new FlightSimEvent("View System", "PREV_SUB_VIEW", "", 0, 1));
            simEvents.Add(new FlightSimEvent("View System", "VIEW_TRACK_PAN_TOGGLE", "", 0, 1));
            simEvents.Add(new FlightSimEvent("View System", "VIEW_PREVIOUS_TOGGLE", "", 0, 1));
            simEvents.Add(new FlightSimEvent("View System", "VIEW_CAMERA_SELECT_START", "", 0, 1));
            simEvents.Add(new FlightSimEvent("View System", "PANEL_HUD_NEXT", "", 0, 1));
            simEvents.Add(new FlightSimEvent("View System", "PANEL_HUD_PREVIOUS", "", 0, 1));
            simEvents.Add(new FlightSimEvent("View System", "ZOOM_IN", "Zooms view in", 0, 1));
            simEvents.Add(new FlightSimEvent("View System", "ZOOM_OUT", "Zooms view out", 0, 1));
            simEvents.Add(new FlightSimEvent("View System", "MAP_ZOOM_FINE_IN", "Fine zoom in map view", 0, 1));
            // The pan events each move the view one step in a fixed direction. The VIEW_ direction
            // events further down jump straight to a direction instead of stepping.
            simEvents.Add(new FlightSimEvent("View System", "PAN_LEFT", "Pans view left", 0, 1));
            simEvents.Add(new FlightSimEvent("View System", "PAN_RIGHT", "Pans view right", 0, 1));
            simEvents.Add(new FlightSimEvent("View System", "MAP_ZOOM_FINE_OUT", "Fine zoom out in map view", 0, 1));
            simEvents.Add(new FlightSimEvent("View System", "VIEW_FORWARD", "Sets view direction forward", 0, 1));
            simEvents.Add(new FlightSimEvent("View System", "VIEW_FORWARD_RIGHT", "Sets view direction forward and right", 0, 1));
            simEvents.Add(new FlightSimEvent("View System", "VIEW_RIGHT", "Sets view direction to the right", 0, 1));
            simEvents.Add(new FlightSimEvent("View System", "VIEW_REAR_RIGHT", "Sets view direction to the rear and right", 0, 1));
            simEvents.Add(new FlightSimEvent("View System", "VIEW_REAR", "Sets view direction to the rear", 0, 1));
            simEvents.Add(new FlightSimEvent("View System", "VIEW_REAR_LEFT", "Sets view direction to the rear and left", 0, 1));
            simEvents.Add(new FlightSimEvent("View System", "VIEW_LEFT", "Sets view direction to the left", 0, 1));
            simEvents.Add(new FlightSimEvent("View System", "VIEW_FORWARD_LEFT", "Sets view direction forward and left", 0, 1));
            simEvents.Add(new FlightSimEvent("View System", "VIEW_DOWN", "Sets view direction down", 0, 1));
            simEvents.Add(new FlightSimEvent("View System", "ZOOM_MINUS", "Decreases zoom", 0, 1));
            simEvents.Add(new FlightSimEvent("View System", "ZOOM_PLUS", "Increase zoom", 0, 1));
            simEvents.Add(new FlightSimEvent("View System", "PAN_UP", "Pan view up", 0, 1));
            simEvents.Add(new FlightSimEvent("View System", "PAN_DOWN", "Pan view down", 0, 1));
            simEvents.Add(new FlightSimEvent("View System", "VIEW_MODE_REV", "Reverse view cycle", 0, 1));
            simEvents.Add(new FlightSimEvent("View System", "ZOOM_IN_FINE", "Zoom in fine", 0, 1));
            simEvents.Add(new FlightSimEvent("View System", "ZOOM_OUT_FINE", "Zoom out fine", 0, 1));
            simEvents.Add(new FlightSimEvent("View System", "CLOSE_VIEW", "Close current view", 0, 1));
            simEvents.Add(new FlightSimEvent("View System", "NEW_VIEW", "Open new view", 0, 1));
            simEvents.Add(new FlightSimEvent("View System", "NEXT_VIEW", "Select next view", 0, 1));
            simEvents.Add(new FlightSimEvent("View System", "PREV_VIEW", "Select previous view", 0, 1));
            simEvents.Add(new FlightSimEvent("View System", "PAN_LEFT_UP", "Pan view left", 0, 1));
            simEvents.Add(new FlightSimEvent("View System", "PAN_LEFT_DOWN", "Pan view left and down", 0, 1));
            simEvents.Add(new FlightSimEvent("View System", "PAN_RIGHT_UP", "Pan view right and up", 0, 1));
            simEvents.Add(new FlightSimEvent("View System", "PAN_RIGHT_DOWN", "Pan view right and down", 0, 1));
            simEvents.Add(new FlightSimEvent("View System", "PAN_TILT_LEFT", "Tilt view left", 0, 1));
            simEvents.Add(new FlightSimEvent("View System", "PAN_TILT_RIGHT", "Tilt view right", 0, 1));
            simEvents.Add(new FlightSimEvent("View System", "PAN_RESET", "Reset view to forward", 0, 1));
            simEvents.Add(new FlightSimEvent("View System", "VIEW_FORWARD_UP", "Sets view forward and up", 0, 1));
            simEvents.Add(new FlightSimEvent("View System", "VIEW_FORWARD_RIGHT_UP", "Sets view forward, right, and up", 0, 1));
            simEvents.Add(new FlightSimEvent("View System", "VIEW_RIGHT_UP", "Sets view right and up", 0, 1));
            simEvents.Add(new FlightSimEvent("View System", "VIEW_REAR_RIGHT_UP", "Sets view rear, right, and up", 0, 1));
            simEvents.Add(new FlightSimEvent("View System", "VIEW_REAR_UP", "Sets view rear and up", 0, 1));
            simEvents.Add(new FlightSimEvent("View System", "VIEW_REAR_LEFT_UP", "Sets view rear left and up", 0, 1));
            simEvents.Add(new FlightSimEvent("View System", "VIEW_LEFT_UP", "Sets view left and up", 0, 1));
            simEvents.Add(new FlightSimEvent("View System", "VIEW_FORWARD_LEFT_UP", "Sets view forward left and up", 0, 1));
            simEvents.Add(new FlightSimEvent("View System", "VIEW_UP", "Sets view up", 0, 1));
            simEvents.Add(new FlightSimEvent("View System", "VIEW_RESET", "Reset view forward", 0, 1));
            simEvents.Add(new FlightSimEvent("View System", "PAN_RESET_COCKPIT", "Reset panning to forward, if in cockpit view", 0, 1));
            simEvents.Add(new FlightSimEvent("View System", "KEY_CHASE_VIEW_NEXT", "Cycle view to next target", 0, 1));
            simEvents.Add(new FlightSimEvent("View System", "KEY_CHASE_VIEW_PREV", "Cycle view to previous target", 0, 1));
            simEvents.Add(new FlightSimEvent("View System", "CHASE_VIEW_TOGGLE", "Toggles chase view on/off", 0, 1));
            simEvents.Add(new FlightSimEvent("View System", "EYEPOINT_UP", "Move eyepoint up", 0, 1));
            simEvents.Add(new FlightSimEvent("View System", "EYEPOINT_DOWN", "Move eyepoint down", 0, 1));
            simEvents.Add(new FlightSimEvent("View System", "EYEPOINT_RIGHT", "Move eyepoint right", 0, 1));
            simEvents.Add(new FlightSimEvent("View System", "EYEPOINT_LEFT", "Move eyepoint left", 0, 1));
            simEvents.Add(new FlightSimEvent("View System", "EYEPOINT_FORWARD", "Move eyepoint forward", 0, 1));
            simEvents.Add(new FlightSimEvent("View System", "EYEPOINT_BACK", "Move eyepoint backward", 0, 1));
            simEvents.Add(new FlightSimEvent("View System", "EYEPOINT_RESET", "Move eyepoint to default position", 0, 1));
            simEvents.Add(new FlightSimEvent("View System", "NEW_MAP", "Opens new map view", 0, 1));
            simEvents.Add(new FlightSimEvent("View System", "VIEW_COCKPIT_FORWARD", "Switch immediately to the forward view, in 2D mode.", 0, 1));
            simEvents.Add(new FlightSimEvent("View System", "VIEW_VIRTUAL_COCKPIT_FORWARD", "Switch immediately to the forward view, in virtual cockpit mode.", 0, 1));
            // VIEW_PANEL_ALPHA_SET takes 0 to 255 per its description, so 128 is about half of the
            // full range. The SELECT, INC and DEC forms below change the same value in steps.
            simEvents.Add(new FlightSimEvent("View System", "VIEW_PANEL_ALPHA_SET", "Sets the alpha-blending value for the panel. Takes a parameter in the range 0 to 255. The alpha-blending can be changed from the keyboard using Ctrl-Shift-T, and the plus and minus keys.", 0, 255));
            simEvents.Add(new FlightSimEvent("View System", "VIEW_PANEL_ALPHA_SELECT", "Sets the mode to change the alpha-blending, so the keys KEY_PLUS and KEY_MINUS increment and decrement the value.", 0, 1));
            simEvents.Add(new FlightSimEvent("View System", "VIEW_PANEL_ALPHA_INC", "Increment alpha-blending for the panel.", 0, 1));
            simEvents.Add(new FlightSimEvent("View System", "VIEW_PANEL_ALPHA_DEC", "Decrement alpha-blending for the panel.", 0, 1));
            // VIEW_LINKING_SET and VIEW_LINKING_TOGGLE both control view linking; the SET form
            // carries the 0 and 1 pair used by the other switches.
            simEvents.Add(new FlightSimEvent("View System", "VIEW_LINKING_SET", "Links all the views from one camera together, so that panning the view will change the view of all the linked cameras.", 0, 1));
            simEvents.Add(new FlightSimEvent("View System", "VIEW_LINKING_TOGGLE", "Turns view linking on or off.", 0, 1));
            simEvents.Add(new FlightSimEvent("View System", "VIEW_CHASE_DISTANCE_ADD", "Increments the distance of the view camera from the chase object (such as in Spot Plane view, or viewing an AI controlled aircraft).", 0, 1));
            simEvents.Add(new FlightSimEvent("View System", "VIEW_CHASE_DISTANCE_SUB", "Decrements the distance of the view camera from the chase object.", 0, 1));

            //-----------------------------------
            // Miscellaneous Events
            //-----------------------------------
            simEvents.Add(new FlightSimEvent("Miscellaneous Events", "PAUSE_TOGGLE", "Toggles pause on/off", 0, 1));
            // The pause events again come as toggle, on and off, so a caller can force a known
            // state rather than depend on the current one.
            simEvents.Add(new FlightSimEvent("Miscellaneous Events", "PAUSE_ON", "Turns pause on", 0, 1));
            simEvents.Add(new FlightSimEvent("Miscellaneous Events", "PAUSE_OFF", "Turns pause off", 0, 1));
            // SELECT_1 to SELECT_4 set the index that a later indexed event uses, per their
            // descriptions. The ENGINE and radio selectors above rely on them, even though they
            // sit in this separate group.
            simEvents.Add(new FlightSimEvent("Miscellaneous Events", "SELECT_1", "Sets selected index (for other events) to 1", 0, 1));
            simEvents.Add(new FlightSimEvent("Miscellaneous Events", "SELECT_2", "Sets selected index (for other events) to 2", 0, 1));
            simEvents.Add(new FlightSimEvent("Miscellaneous Events", "SELECT_3", "Sets selected index (for other events) to 3", 0, 1));
            simEvents.Add(new FlightSimEvent("Miscellaneous Events", "SELECT_4", "Sets selected index (for other events) to 4", 0, 1));
            // PLUS and MINUS do nothing on their own; they change whatever parameter a selector
            // event chose last, such as a radio frequency.
            simEvents.Add(new FlightSimEvent("Miscellaneous Events", "MINUS", "Used in conjunction with selected parameters to decrease their value (e.g., radio frequency)", 0, 1));
            simEvents.Add(new FlightSimEvent("Miscellaneous Events", "PLUS", "Used in conjunction with selected parameters to increase their value (e.g., radio frequency)", 0, 1));
            simEvents.Add(new FlightSimEvent("Miscellaneous Events", "ZOOM_1X", "Sets zoom level to 1", 0, 1));
            simEvents.Add(new FlightSimEvent("Miscellaneous Events", "SOUND_TOGGLE", "Toggles sound on/off", 0, 1));
            simEvents.Add(new FlightSimEvent("Miscellaneous Events", "SIM_RATE", "Selects simulation rate (use KEY_MINUS, KEY_PLUS to change)", 0, 1));
            simEvents.Add(new FlightSimEvent("Miscellaneous Events", "JOYSTICK_CALIBRATE", "Toggles joystick on/off", 0, 1));
            simEvents.Add(new FlightSimEvent("Miscellaneous Events", "SITUATION_SAVE", "Saves flight situation", 0, 1));
            simEvents.Add(new FlightSimEvent("Miscellaneous Events", "SITUATION_RESET", "Resets flight situation", 0, 1));
            simEvents.Add(new FlightSimEvent("Miscellaneous Events", "SOUND_SET", "Sets sound on/off (1,0)", 0, 1));
            simEvents.Add(new FlightSimEvent("Miscellaneous Events", "EXIT", "Quit ESP with a message", 0, 1));
            simEvents.Add(new FlightSimEvent("Miscellaneous Events", "ABORT", "Quit ESP without a message", 0, 1));
            simEvents.Add(new FlightSimEvent("Miscellaneous Events", "READOUTS_SLEW", "Cycle through information readouts while in slew", 0, 1));
            simEvents.Add(new FlightSimEvent("Miscellaneous Events", "READOUTS_FLIGHT", "Cycle through information readouts", 0, 1));
            simEvents.Add(new FlightSimEvent("Miscellaneous Events", "MINUS_SHIFT", "Used with other events", 0, 1));
            simEvents.Add(new FlightSimEvent("Miscellaneous Events", "PLUS_SHIFT", "Used with other events", 0, 1));
            simEvents.Add(new FlightSimEvent("Miscellaneous Events", "SIM_RATE_INCR", "Increase sim rate", 0, 1));
            simEvents.Add(new FlightSimEvent("Miscellaneous Events", "SIM_RATE_DECR", "Decrease sim rate", 0, 1));
            simEvents.Add(new FlightSimEvent("Miscellaneous Events", "KNEEBOARD_VIEW", "Toggles kneeboard", 0, 1));
            // PANEL_1 to PANEL_9 open a fixed panel by name. The PANEL_ID_ forms further down take
            // the panel index 1 to 9 as their value instead, per their descriptions.
            simEvents.Add(new FlightSimEvent("Miscellaneous Events", "PANEL_1", "Toggles panel 1", 0, 1));
            simEvents.Add(new FlightSimEvent("Miscellaneous Events", "PANEL_2", "Toggles panel 2", 0, 1));
            simEvents.Add(new FlightSimEvent("Miscellaneous Events", "PANEL_3", "Toggles panel 3", 0, 1));
            simEvents.Add(new FlightSimEvent("Miscellaneous Events", "PANEL_4", "Toggles panel 4", 0, 1));
            simEvents.Add(new FlightSimEvent("Miscellaneous Events", "PANEL_5", "Toggles panel 5", 0, 1));
            simEvents.Add(new FlightSimEvent("Miscellaneous Events", "PANEL_6", "Toggles panel 6", 0, 1));
            simEvents.Add(new FlightSimEvent("Miscellaneous Events", "PANEL_7", "Toggles panel 7", 0, 1));
            simEvents.Add(new FlightSimEvent("Miscellaneous Events", "PANEL_8", "Toggles panel 8", 0, 1));
            simEvents.Add(new FlightSimEvent("Miscellaneous Events", "PANEL_9", "Toggles panel 9", 0, 1));
            simEvents.Add(new FlightSimEvent("Miscellaneous Events", "SOUND_ON", "Turns sound on", 0, 1));
            simEvents.Add(new FlightSimEvent("Miscellaneous Events", "SOUND_OFF", "Turns sound off", 0, 1));
            simEvents.Add(new FlightSimEvent("Miscellaneous Events", "INVOKE_HELP", "Brings up Help system", 0, 1));
            simEvents.Add(new FlightSimEvent("Miscellaneous Events", "TOGGLE_AIRCRAFT_LABELS", "Toggles aircraft labels", 0, 1));
            simEvents.Add(new FlightSimEvent("Miscellaneous Events", "FLIGHT_MAP", "Brings up flight map", 0, 1));
            simEvents.Add(new FlightSimEvent("Miscellaneous Events", "RELOAD_PANELS", "Reload panel data", 0, 1));
            simEvents.Add(new FlightSimEvent("Miscellaneous Events", "PANEL_ID_TOGGLE", "Toggles indexed panel (1 to 9)", 0, 1));
            simEvents.Add(new FlightSimEvent("Miscellaneous Events", "PANEL_ID_OPEN", "Opens indexed panel (1 to 9)", 0, 1));
            simEvents.Add(new FlightSimEvent("Miscellaneous Events", "PANEL_ID_CLOSE", "Closes indexed panel (1 to 9)", 0, 1));
            simEvents.Add(new FlightSimEvent("Miscellaneous Events", "RELOAD_USER_AIRCRAFT", "Reloads the user aircraft data (from cache if same type loaded as an AI, otherwise from disk)", 0, 1));
            simEvents.Add(new FlightSimEvent("Miscellaneous Events", "SIM_RESET", "Resets aircraft state", 0, 1));
            simEvents.Add(new FlightSimEvent("Miscellaneous Events", "VIRTUAL_COPILOT_TOGGLE", "Turns Flying Tips on/off", 0, 1));
            simEvents.Add(new FlightSimEvent("Miscellaneous Events", "VIRTUAL_COPILOT_SET", "Sets Flying Tips on/off (1,0)", 0, 1));
            simEvents.Add(new FlightSimEvent("Miscellaneous Events", "VIRTUAL_COPILOT_ACTION", "Triggers action noted in Flying Tips", 0, 1));
            simEvents.Add(new FlightSimEvent("Miscellaneous Events", "REFRESH_SCENERY", "Reloads scenery", 0, 1));
            simEvents.Add(new FlightSimEvent("Miscellaneous Events", "CLOCK_HOURS_DEC", "Decrements time by hours", 0, 1));
            simEvents.Add(new FlightSimEvent("Miscellaneous Events", "CLOCK_HOURS_INC", "Increments time by hours", 0, 1));
            simEvents.Add(new FlightSimEvent("Miscellaneous Events", "CLOCK_MINUTES_DEC", "Decrements time by minutes", 0, 1));
            simEvents.Add(new FlightSimEvent("Miscellaneous Events", "CLOCK_MINUTES_INC", "Increments time by minutes", 0, 1));
            simEvents.Add(new FlightSimEvent("Miscellaneous Events", "CLOCK_SECONDS_ZERO", "Zeros seconds", 0, 1));
            // The clock setters carry 0 to 24 for hours and 0 to 60 for minutes. Their zulu
            // counterparts below use the same two pairs.
            simEvents.Add(new FlightSimEvent("Miscellaneous Events", "CLOCK_HOURS_SET", "Sets hour of day", 0, 24));
            simEvents.Add(new FlightSimEvent("Miscellaneous Events", "CLOCK_MINUTES_SET", "Sets minutes of the hour", 0, 60));
            simEvents.Add(new FlightSimEvent("Miscellaneous Events", "ZULU_HOURS_SET", "Sets hours, zulu time", 0, 24));
            simEvents.Add(new FlightSimEvent("Miscellaneous Events", "ZULU_MINUTES_SET", "Sets minutes, in zulu time", 0, 60));
            // ZULU_DAY_SET carries 0 to 365 for the day and ZULU_YEAR_SET 0 to 9999, a four-digit
            // year.
            simEvents.Add(new FlightSimEvent("Miscellaneous Events", "ZULU_DAY_SET", "Sets day, in zulu time", 0, 365));
            simEvents.Add(new FlightSimEvent("Miscellaneous Events", "ZULU_YEAR_SET", "Sets year, in zulu time", 0, 9999));
            // By its description, GAUGE_KEYSTROKE sends one key to the gauge that has focus,
            // limited to digits, letters and four punctuation keys.
            simEvents.Add(new FlightSimEvent("Miscellaneous Events", "GAUGE_KEYSTROKE", "Enables a keystroke to be sent to a gauge that is in focus. The keystrokes can only be in the range 0 to 9, A to Z, and the four keys: plus, minus, comma and period. This is typically used to allow some keyboard entry to a complex device such as a GPS to enter such things as ICAO codes using the keyboard, rather than turning dials.", 0, 1));
            simEvents.Add(new FlightSimEvent("Miscellaneous Events", "SIMUI_WINDOW_HIDESHOW", "Display the ATC window.", 0, 1));
            simEvents.Add(new FlightSimEvent("Miscellaneous Events", "VIEW_WINDOW_TITLES_TOGGLE", "Turn window titles on or off.", 0, 1));
            simEvents.Add(new FlightSimEvent("Miscellaneous Events", "AXIS_PAN_PITCH", "Sets the pitch of the axis. Requires an angle.", 0, 1));
            simEvents.Add(new FlightSimEvent("Miscellaneous Events", "AXIS_PAN_HEADING", "Sets the heading of the axis. Requires an angle.", 0, 1));
            simEvents.Add(new FlightSimEvent("Miscellaneous Events", "AXIS_PAN_TILT", "Sets the tilt of the axis. Requires an angle.", 0, 1));
            simEvents.Add(new FlightSimEvent("Miscellaneous Events", "VIEW_AXIS_INDICATOR_CYCLE", "Step through the view axes.", 0, 1));
            simEvents.Add(new FlightSimEvent("Miscellaneous Events", "VIEW_MAP_ORIENTATION_CYCLE", "Step through the map orientations.", 0, 1));
            simEvents.Add(new FlightSimEvent("Miscellaneous Events", "TOGGLE_JETWAY", "Requests a jetway, which will only be answered if the aircraft is at a parking spot.", 0, 1));
            simEvents.Add(new FlightSimEvent("Miscellaneous Events", "VIDEO_RECORD_TOGGLE", "Turn on or off the video recording feature. This records uncompressed AVI format files to:", 0, 1));
            simEvents.Add(new FlightSimEvent("Miscellaneous Events", "TOGGLE_AIRPORT_NAME_DISPLAY", "Turn on or off the airport name.", 0, 1));
            simEvents.Add(new FlightSimEvent("Miscellaneous Events", "CAPTURE_SCREENSHOT", "Capture the current view as a screenshot. Which will be saved to a bmp file in:", 0, 1));
            simEvents.Add(new FlightSimEvent("Miscellaneous Events", "MOUSE_LOOK_TOGGLE", "Switch Mouse Look mode on or off. Mouse Look mode enables a user to control their view using the mouse, and holding down the space bar.", 0, 1));
            simEvents.Add(new FlightSimEvent("Miscellaneous Events", "YAXIS_INVERT_TOGGLE", "Switch inversion of Y axis controls on or off.", 0, 1));
            simEvents.Add(new FlightSimEvent("Miscellaneous Events", "AUTORUDDER_TOGGLE", "Turn the automatic rudder control feature on or off.", 0, 1));
            simEvents.Add(new FlightSimEvent("Miscellaneous Events", "RELOAD_SHADERS", "Reloads and recompiles shaders.", 0, 1));
            simEvents.Add(new FlightSimEvent("Miscellaneous Events", "FREEZE_LATITUDE_LONGITUDE_TOGGLE", "Turns the freezing of the lat/lon position of the aircraft (either user or AI controlled) on or off.", 0, 1));
            simEvents.Add(new FlightSimEvent("Miscellaneous Events", "FREEZE_LATITUDE_LONGITUDE_SET", "Freezes the lat/lon position of the aircraft.", 0, 1));
            simEvents.Add(new FlightSimEvent("Miscellaneous Events", "FREEZE_ALTITUDE_TOGGLE", "Turns the freezing of the altitude of the aircraft on or off.", 0, 1));
            simEvents.Add(new FlightSimEvent("Miscellaneous Events", "FREEZE_ALTITUDE_SET", "Freezes the altitude of the aircraft..", 0, 1));
            simEvents.Add(new FlightSimEvent("Miscellaneous Events", "FREEZE_ATTITUDE_TOGGLE", "Turns the freezing of the attitude (pitch, bank and heading) of the aircraft on or off.", 0, 1));
            simEvents.Add(new FlightSimEvent("Miscellaneous Events", "FREEZE_ATTITUDE_SET", "Freezes the attitude (pitch, bank and heading) of the aircraft.", 0, 1));
            simEvents.Add(new FlightSimEvent("Miscellaneous Events", "POSITION_FREEZE_USER", "Toggles the position freeze (Lat/Lon, Altitude and Attitude) of the controlled SimObject.", 0, 1));
            simEvents.Add(new FlightSimEvent("Miscellaneous Events", "POSITION_FREEZE_ALL", "Toggles the position freeze (Lat/Lon, Altitude and Attitude) of all SimObjects.", 0, 1));
            simEvents.Add(new FlightSimEvent("Miscellaneous Events", "POINT_OF_INTEREST_TOGGLE_POINTER", "Turn the point-of-interest indicator (often a light beam) on or off. Refer to the Missions system documentation.", 0, 1));
            simEvents.Add(new FlightSimEvent("Miscellaneous Events", "POINT_OF_INTEREST_CYCLE_PREVIOUS", "Change the current point-of-interest to the previous point-of-interest.", 0, 1));
            simEvents.Add(new FlightSimEvent("Miscellaneous Events", "POINT_OF_INTEREST_CYCLE_NEXT", "Change the current point-of-interest to the next point-of-interest.", 0, 1));

            //-----------------------------------
            // ATC
            //-----------------------------------
            simEvents.Add(new FlightSimEvent("ATC", "ATC", "Activates ATC window", 0, 1));
            // The ATC menu events select options 1 to 9 by the digit in their names. ATC_MENU_0 is
            // named 0 but, by its description, selects option 10, so for that one entry the digit
            // in the name is not the option number.
            simEvents.Add(new FlightSimEvent("ATC", "ATC_MENU_1", "Selects ATC option 1", 0, 1));
            simEvents.Add(new FlightSimEvent("ATC", "ATC_MENU_2", "Selects ATC option 2", 0, 1));
            simEvents.Add(new FlightSimEvent("ATC", "ATC_MENU_3", "Selects ATC option 3", 0, 1));
            simEvents.Add(new FlightSimEvent("ATC", "ATC_MENU_4", "Selects ATC option 4", 0, 1));
            simEvents.Add(new FlightSimEvent("ATC", "ATC_MENU_5", "Selects ATC option 5", 0, 1));
            simEvents.Add(new FlightSimEvent("ATC", "ATC_MENU_6", "Selects ATC option 6", 0, 1));
            simEvents.Add(new FlightSimEvent("ATC", "ATC_MENU_7", "Selects ATC option 7", 0, 1));
            simEvents.Add(new FlightSimEvent("ATC", "ATC_MENU_8", "Selects ATC option 8", 0, 1));
            simEvents.Add(new FlightSimEvent("ATC", "ATC_MENU_9", "Selects ATC option 9", 0, 1));
            simEvents.Add(new FlightSimEvent("ATC", "ATC_MENU_0", "Selects ATC option 10", 0, 1));

            //-----------------------------------
            // Multiplayer
            //-----------------------------------
            simEvents.Add(new FlightSimEvent("Multiplayer", "MP_TRANSFER_CONTROL", "Toggle to the next player to track", 0, 1));
            // The multiplayer entries control player tracking, chat, voice capture and race
            // results, all as commands without a value.
            simEvents.Add(new FlightSimEvent("Multiplayer", "MP_PLAYER_CYCLE", "Cycle through the current user aircraft.", 0, 1));
            simEvents.Add(new FlightSimEvent("Multiplayer", "MP_PLAYER_FOLLOW", "Set the view to follow the selected user aircraft.", 0, 1));
            simEvents.Add(new FlightSimEvent("Multiplayer", "MP_CHAT", "Toggles chat window visible/invisible", 0, 1));
            simEvents.Add(new FlightSimEvent("Multiplayer", "MP_ACTIVATE_CHAT", "Activates chat window", 0, 1));
            simEvents.Add(new FlightSimEvent("Multiplayer", "MP_VOICE_CAPTURE_START", "Start capturing audio from the users computer and transmitting it to all other players in the multiplayer session who are turned to the same radio frequency.", 0, 1));
            simEvents.Add(new FlightSimEvent("Multiplayer", "MP_VOICE_CAPTURE_STOP", "Stop capturing radio audio.", 0, 1));
            simEvents.Add(new FlightSimEvent("Multiplayer", "MP_BROADCAST_VOICE_CAPTURE_START", "Start capturing audio from the users computer and transmitting it to all other players in the multiplayer session.", 0, 1));
            simEvents.Add(new FlightSimEvent("Multiplayer", "MP_BROADCAST_VOICE_CAPTURE_STOP", "Stop capturing broadcast audio.", 0, 1));
            simEvents.Add(new FlightSimEvent("Multiplayer", "TOGGLE_RACERESULTS_WINDOW", "Show or hide multi-player race results.", 0, 1));

            //-----------------------------------
            // Avatar Mode
            //-----------------------------------
            simEvents.Add(new FlightSimEvent("Avatar Mode", "AVATAR_MODE_ATTACH_SET", "Sets the user avatar attachment state.", 0, 1));
            // The avatar attachment state has a SET form and a toggle, following the same pattern
            // as the other switches.
            simEvents.Add(new FlightSimEvent("Avatar Mode", "AVATAR_MODE_ATTACH_TOGGLE", "Toggles the user avatar attachment state.", 0, 1));

            //-----------------------------------
            // Grouping for MS Mouse Events
            //-----------------------------------

            // These events are generated by the mouse flags.
            simEvents.Add(new FlightSimEvent("Mouse Flight Controls", "AAO_MOUSE_YOKE_TOGGLE", "Mouse controls ailerons and elevator", true));
            // From here the entries use the four-argument constructor ending in true instead of
            // two integers. What the flag means is up to FlightSimEvent. In this file, only the
            // AAO_ names and the generated MIDI names are built with it, and they all come after
            // the simulator sections.
            simEvents.Add(new FlightSimEvent("Mouse Flight Controls", "AAO_MOUSE_RUDDER_TOGGLE", "Mouse controls rudder", true));
            simEvents.Add(new FlightSimEvent("Mouse Flight Controls", "AAO_MOUSE_THROTTLES_TOGGLE", "Mouse controls throttles", true));
            simEvents.Add(new FlightSimEvent("Mouse Flight Controls", "AAO_MOUSE_SPOILERS_TOGGLE", "Mouse controls spoilers", true));
            simEvents.Add(new FlightSimEvent("Mouse Flight Controls", "AAO_MOUSE_CENTER", "Recenter mouse ('trim')", true));

            // Desktop FIPs plug-in events
            simEvents.Add(new FlightSimEvent("Desktop FIPs", "AAO_MINIMIZE_FIPS", "Minimize all Desktop FIPs", true));
            // The three Desktop FIPs entries minimize, maximize or toggle all of them at once.
            simEvents.Add(new FlightSimEvent("Desktop FIPs", "AAO_MAXIMIZE_FIPS", "Maximize all Desktop FIPs", true));
            simEvents.Add(new FlightSimEvent("Desktop FIPs", "AAO_TOGGLE_FIPS", "Toggle all Desktop FIPs", true));

            // Voice Recognition PTT
            simEvents.Add(new FlightSimEvent("Voice Recognition", "AAO_VOICEREC_ON", "PTT - voice recognition on", true));
            // The voice-recognition PTT has separate on and off events rather than a toggle.
            simEvents.Add(new FlightSimEvent("Voice Recognition", "AAO_VOICEREC_OFF", "PTT - voice recognition off", true));

            // Audio checklist
            simEvents.Add(new FlightSimEvent("Audio Checklist", "AAO_CL_CHECKED", "Advance to next checklist item", true));
            // The audio-checklist entries advance to the next item or stop the current checklist.
            simEvents.Add(new FlightSimEvent("Audio Checklist", "AAO_CL_STOP", "Stop current checklist", true));

            // MIDI In CLICK
            for (int i = 0; i < 20; i++)
            {
                // The loop runs i from 0 to 19, so it adds 20 entries whose names differ only in
                // the last field: i = 0 gives "(MIDI:999:NoteOn:1:0)" and i = 19 gives
                // "(MIDI:999:NoteOn:1:19)". All twenty share one description, so only the name
                // tells them apart.
                simEvents.Add(new FlightSimEvent("MIDI In", "(MIDI:999:NoteOn:1:" + i.ToString() + ")", "Generic CLICK event", true));
            }

            // HIDLib
            GaugesH.MergeEvents(simEvents);

            // add ELDADEX 
            Eldadex737NGXEventList eldadex737NGXEventList = new Eldadex737NGXEventList();
            // Each Eldadex list is constructed anew on every Reset, and only the contents of its
            // simEvents are copied across with AddRange. The list object itself is a local that
            // this class does not keep. These ranges come after the GaugesH.MergeEvents call, so
            // anything that call placed in simEvents sits before them until sorting.
            simEvents.AddRange(eldadex737NGXEventList.simEvents);

            Eldadex777EventList eldadex777EventList = new Eldadex777EventList();
            // Same pattern as the list above: a new Eldadex777EventList whose simEvents are
            // appended after the previous range.
            simEvents.AddRange(eldadex777EventList.simEvents);

            Eldadex747EventList eldadex747EventList = new Eldadex747EventList();
            // The last of the three Eldadex ranges, appended after the other two.
            simEvents.AddRange(eldadex747EventList.simEvents);

            // Computed events
            foreach (FlightSimEvent evt in Definitions.Instance.custEvtDb.customEvents)
            {
                // Definitions.Instance is read on every Reset, so custom events defined after the
                // first build appear in simEvents only when Reset is called again. Each one is
                // added at the end, after all the fixed and Eldadex entries.
                simEvents.Add(evt);
            }

            // Axis events from FlightSimAxisList.EventAxis are read on every Reset and added last.
            // Before sorting, simEvents therefore ends with them; after SortLists, their position
            // depends only on the comparison.
            foreach (FlightSimEvent evt in FlightSimAxisList.EventAxis)
            {
                simEvents.Add(evt);
            }
        }


        //==============================================================
        // Sort list by flightsim then group, ready for use in the GUI
        //==============================================================
        public void SortLists()
        {
            //===================================================
            // First, sort the master list
            //===================================================
            simEvents.Sort();

            //-------------------------------------------------------
            // Hey - while we're iterating thru everything, build
            // the groups as well.
            //-------------------------------------------------------
            groupedEvents.Clear();

            //----------------------------------------
            // Loop thru the simnconnect definitions
            //----------------------------------------
            foreach (FlightSimEvent data in simEvents)
            {
                //============================================
                // We haven't seen this group yet? Add it...
                //============================================
                bool foundGroup = false;

                //-------------------------------------
                // Look for this data's Group
                //-------------------------------------
                foreach (FlightSimEventGroup grouped in groupedEvents)
                {
                    //--------------------------------
                    // We found a match?
                    //--------------------------------
                    if (grouped.Label.Equals(data.Group))
                    {
                        // foundGroup records whether an existing group already has this event's
                        // label. No break follows, so the loop still visits the remaining groups.
                        // A group is created only when none matched, so each label has at most one
                        // group and each event is added once. Label.Equals is exact,
                        // case-sensitive string equality, so "Aircraft Engine" and "Aircraft
                        // engine" would become two groups.
                        foundGroup = true;
                        // Events reach this line in the order of the already sorted simEvents, so
                        // each group receives its members in master-list order.
                        grouped.events.Add(data);
                    }
                }

                //----------------------------------------
                // New group? Add to list and add data.
                //----------------------------------------
                if (!foundGroup)
                {
                    // The first event seen with a given label creates its group and becomes its
                    // first member. For example, the first "ATC" event in sorted order creates the
                    // ATC group, and the other ten ATC entries then match it in the inner loop.
                    FlightSimEventGroup newGroup = new FlightSimEventGroup(data.Group);
                    newGroup.events.Add(data);
                    // The new group is appended right away, so the inner loop finds it for the
                    // next event with the same label. Groups are appended in order of first
                    // appearance; groupedEvents.Sort below replaces that order.
                    groupedEvents.Add(newGroup);
                }
            }

            //-----------------------------------
            // Now, sort the GROUPS
            //-----------------------------------
            groupedEvents.Sort();

            //---------------------------------------------------
            // Also, need to sort the grouped variable names.
            //---------------------------------------------------
            foreach (FlightSimEventGroup group in groupedEvents)
            {
                // Each group's members arrived in master-list order. Sorting them again makes each
                // group's order depend only on how its own members compare. This call and the two
                // earlier Sort calls use the default comparer, so FlightSimEvent and
                // FlightSimEventGroup have to provide one; otherwise List.Sort throws
                // InvalidOperationException at run time.
                group.events.Sort();
            }
        }

        /// <summary>
        /// Reports whether any entry in simEvents has the given SimulatorEventName, ignoring letter
        /// case. It reads the list as it stands, sorted or not, and does not need SortLists to have
        /// run. The cost grows with the size of the list, because every entry before the first
        /// match is compared.
        /// </summary>
        public bool IsEvent(string evtStr)
        {
            // With an empty simEvents the loop body never runs, so the method returns false
            // without touching evtStr, even if it is null. With at least one entry, a null evtStr
            // throws NullReferenceException when ToLower is called on it.
            foreach (FlightSimEvent evt in simEvents)
            {
                // Both sides are lowered with the current culture and then compared for exact
                // equality, so "throttle_set", "Throttle_Set" and "THROTTLE_SET" all match an
                // entry named THROTTLE_SET. evtStr is lowered again for every entry scanned.
                if (evt.SimulatorEventName.ToLower().Equals(evtStr.ToLower()))
                {
                    // Returns at the first match. Later entries with the same name are not
                    // visited, which cannot change the answer.
                    return true;
                }
            }
            // Reached only when no entry matched, including when simEvents is empty.
            return false;
        }

    }
}
