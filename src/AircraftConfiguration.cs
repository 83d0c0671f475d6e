/*
 * Holds one aircraft's control profile for XML serialization: button and axis bindings, Saitek
 * panel overrides, auto-scripts, template GUIDs and extra remote script IDs. The two-argument
 * constructor creates the six lists that CloneTo, CloneMergeControls, isEmpty and Clear rely on,
 * while the parameterless one leaves them for the deserializer to fill. GetScriptsInUse gathers
 * every script ID the bindings reference into scriptIdList and resolves them through
 * Definitions.Instance. AddRemoteScript reads that list, so it needs GetScriptsInUse to have run,
 * and CleanRemoteScripts to have made remoteScriptIds non-null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace TormeLia
{
    public class AircraftConfiguration : IComparable<AircraftConfiguration>
    {
        public string aircraftId;
        public string airFileId;
        public bool loadFromMaster;
        public List<GlobalHotkey> buttons;
        public List<GlobalAxis> axis;
        public List<string> overrideSaitekPanelInMidiMode;
        public List<SaitekPanels.SaitekEvent> overrideSaitekEvents;
        public List<SaitekPanels.SaitekVariable> overrideSaitekVariables;
        public List<Scripting.AutoScript> autoScripts;
        public Guid virtualGaugesTemplateGuid;
        public Guid desktopGaugesTemplateGuid;
        public Guid webGaugesTemplateGuid;
        public List<string> remoteScriptIds;
        public Guid bVarProfileGuid;
        /// <summary>
        /// Rebuilt by each GetScriptsInUse call and kept out of the XML; it stays null until that
        /// method has run.
        /// </summary>
        [XmlIgnore] private List<string> scriptIdList;

        public AircraftConfiguration() {}

        public AircraftConfiguration(string title, string airFileId)
        {
            this.aircraftId = title;
            this.airFileId = airFileId;
            buttons = new List<GlobalHotkey>();
            axis = new List<GlobalAxis>();
            overrideSaitekPanelInMidiMode = new List<string>();
            overrideSaitekEvents = new List<SaitekPanels.SaitekEvent>();
            overrideSaitekVariables = new List<SaitekPanels.SaitekVariable>();
            autoScripts = new List<Scripting.AutoScript>();
        }

        /// <summary>
        /// True when any axis binding's Action is exactly "Tiller" or "AXIS_TILLER_SET", compared
        /// case-sensitively; a null axis list gives false.
        /// </summary>
        [XmlIgnore]
        public bool HasTiller
        {
            get
            {
                if(axis != null)
                {
                    foreach(GlobalAxis ga in axis)
                    {
                        if(ga.Action.Equals("Tiller") || ga.Action.Equals("AXIS_TILLER_SET"))
                            return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Builds a new configuration for aircraftId with the same airFileId, holding Clone()
        /// copies of each button, axis, Saitek event override and auto-script, plus the desktop,
        /// web and bVar profile GUIDs; the source lists must be non-null.
        /// </summary>
        internal AircraftConfiguration CloneTo(string aircraftId)
        {
            AircraftConfiguration acfg = new AircraftConfiguration(aircraftId, airFileId);
            foreach(GlobalHotkey ghk in buttons)
            {
                acfg.buttons.Add(ghk.Clone());
            }

            foreach (GlobalAxis ga in axis)
            {
                acfg.axis.Add(ga.Clone());
            }

            foreach (SaitekPanels.SaitekEvent sse in overrideSaitekEvents)
            {
                acfg.overrideSaitekEvents.Add(sse.Clone());
            }

            foreach (Scripting.AutoScript autoscript in autoScripts)
            {
                acfg.autoScripts.Add(autoscript.Clone());
            }

            acfg.desktopGaugesTemplateGuid = this.desktopGaugesTemplateGuid;
            acfg.webGaugesTemplateGuid = this.webGaugesTemplateGuid;
            acfg.bVarProfileGuid = this.bVarProfileGuid;

            return acfg;
        }

        /// <summary>
        /// Appends Clone() copies of otherCfg's buttons, axes, Saitek event overrides and
        /// auto-scripts to the existing lists without removing duplicates, then takes over
        /// otherCfg's desktop, web and bVar profile GUIDs.
        /// </summary>
        internal void CloneMergeControls(AircraftConfiguration otherCfg)
        {
            foreach (GlobalHotkey ghk in otherCfg.buttons)
            {
                buttons.Add(ghk.Clone());
            }

            foreach (GlobalAxis ga in otherCfg.axis)
            {
                axis.Add(ga.Clone());
            }

            foreach (SaitekPanels.SaitekEvent sse in otherCfg.overrideSaitekEvents)
            {
                overrideSaitekEvents.Add(sse.Clone());
            }

            foreach (Scripting.AutoScript autoscript in otherCfg.autoScripts)
            {
                autoScripts.Add(autoscript.Clone());
            }

            desktopGaugesTemplateGuid = otherCfg.desktopGaugesTemplateGuid;
            webGaugesTemplateGuid = otherCfg.webGaugesTemplateGuid;
            bVarProfileGuid = otherCfg.bVarProfileGuid;
        }

        /// <summary>
        /// Collects IDs in first-seen order from SCRIPT-type button down and up events, every axis
        /// event name, each Saitek override's down event, each auto-script and remoteScriptIds,
        /// then resolves them. IDs that resolve to no script are dropped, each found script is
        /// followed by its direct sub-scripts, and Contains checks keep each Script once, e.g. a
        /// script bound to two buttons that is also another script's sub-script appears a single
        /// time.
        /// </summary>
        public List<Scripting.Script> GetScriptsInUse()
        {
            scriptIdList = new List<string>();
            foreach(GlobalHotkey ghk in buttons)
            {
                if( ghk.downEvent != null && ghk.downEvent.type == SimConnectDefinitions.FS_EVENT_TYPE.SCRIPT &&
                    !scriptIdList.Contains(ghk.downEvent.SimulatorEventName))
                {
                    scriptIdList.Add(ghk.downEvent.SimulatorEventName);
                }
                
                if(ghk.upEvent != null && ghk.upEvent.type == SimConnectDefinitions.FS_EVENT_TYPE.SCRIPT &&
                    !scriptIdList.Contains(ghk.upEvent.SimulatorEventName))
                {
                    scriptIdList.Add(ghk.upEvent.SimulatorEventName);
                }
            }

            foreach(GlobalAxis ga in axis) 
            { 
                // Axis names are not filtered by event type; names that are not scripts fall out
                // at the GetScript null check below.
                if(ga.assignedAxis != null && ga.assignedAxis.SimulatorEventName != null && 
                    !scriptIdList.Contains(ga.assignedAxis.SimulatorEventName))
                {
                    scriptIdList.Add(ga.assignedAxis.SimulatorEventName);
                }
            }

            if(overrideSaitekEvents != null)
            {
                foreach (SaitekPanels.SaitekEvent sse in overrideSaitekEvents)
                {
                    // For Saitek overrides only downEvent is read, with no event type check.
                    if(sse.downEvent != null && !scriptIdList.Contains(sse.downEvent.SimulatorEventName))
                    {
                        scriptIdList.Add(sse.downEvent.SimulatorEventName);
                    }            
                }
            }

            foreach(Scripting.AutoScript acs in autoScripts)
            {
                if(!scriptIdList.Contains(acs.scriptId))
                {
                    scriptIdList.Add(acs.scriptId);
                }
            }

            if (remoteScriptIds != null)
            {
                // Added without a duplicate check; any repeat is dropped below, because rScripts
                // skips Script objects it already holds.
                scriptIdList.AddRange(remoteScriptIds);
            }

            List<Scripting.Script> rScripts = new List<Scripting.Script>();
            foreach (string sid in scriptIdList)
            {
                Scripting.Script scriptById = Definitions.Instance.GetScript(sid);
                if (scriptById != null && !rScripts.Contains(scriptById))
                { 
                    rScripts.Add(scriptById);
                    // Subscripts
                    foreach (string subScriptId in scriptById.GetSubScriptIDs())
                    {
                        // Only the IDs GetSubScriptIDs returns are resolved; sub-scripts of those
                        // are not looked up here.
                        Scripting.Script subScript = Definitions.Instance.GetScript(subScriptId);
                        if (subScript != null && !rScripts.Contains(subScript))
                        {
                            rScripts.Add(subScript);
                        }
                    }
                }
            }

            return rScripts;
        }

        /// <summary>
        /// Skips IDs that the last GetScriptsInUse call found in the bindings or that are already
        /// listed; both lists must be non-null.
        /// </summary>
        public void AddRemoteScript(string scriptId)
        {
            if (!scriptIdList.Contains(scriptId) && !remoteScriptIds.Contains(scriptId))
            {
                remoteScriptIds.Add(scriptId);
            }
        }

        /// <summary>
        /// Makes remoteScriptIds non-null, drops IDs for which Definitions.Instance.IsScript is
        /// false, and marks each auto-script as not loaded.
        /// </summary>
        public void CleanRemoteScripts()
        {
            if (remoteScriptIds == null)
            {
                remoteScriptIds = new List<string>();
            }
            // Missing IDs are gathered first because removing from remoteScriptIds inside its own
            // foreach would throw InvalidOperationException.
            List<string> missingScripts = new List<string>();
            foreach (string sId in remoteScriptIds)
            {
                if (!Definitions.Instance.IsScript(sId))
                {
                    missingScripts.Add(sId);
                }
            }
            foreach (string missRs in missingScripts)
            {
                remoteScriptIds.Remove(missRs);
            }
            if (autoScripts != null)
            {
                foreach (Scripting.AutoScript acs in autoScripts)
                {
                    acs.loaded = false;
                }
            }
        }

        /// <summary>
        /// True only when all six binding lists are empty; remoteScriptIds and the GUIDs are not
        /// considered, and all six lists must be non-null.
        /// </summary>
        public bool isEmpty
        {
            get {
                if(buttons.Count > 0) return false; 
                if(axis.Count > 0) return false;  
                if (overrideSaitekPanelInMidiMode.Count > 0) return false;
                if (overrideSaitekEvents.Count > 0) return false; 
                if (overrideSaitekVariables.Count > 0) return false; 
                if (autoScripts.Count > 0) return false;
                return true;    
            }
        }

        /// <summary>
        /// Empties the same six lists, leaving aircraftId, remoteScriptIds and the GUIDs unchanged.
        /// </summary>
        public void Clear()
        {
            buttons.Clear();
            axis.Clear();
            overrideSaitekPanelInMidiMode.Clear();
            overrideSaitekEvents.Clear();
            overrideSaitekVariables.Clear();
            autoScripts.Clear();
        }

        public override string ToString()
        {
            return aircraftId;  
        }

        /// <summary>
        /// Sorts by aircraftId with culture-sensitive string.CompareTo.
        /// </summary>
        public int CompareTo(AircraftConfiguration other)
        {
            return this.aircraftId.CompareTo(other.aircraftId);
        }
    }
}
