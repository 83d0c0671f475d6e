/*
 * Edits the down-event assignments of one hardware configuration, working on cloned events so the
 * configuration passed in stays unchanged until BApply_Click. The list view shows each local
 * event, or the aircraft's override for the same sevent when one exists. The tree view shows
 * simulator events by group and can be filtered by substring. Double-clicking a tree entry assigns
 * that simulator event to the selected list row. Apply writes every row into the global
 * configuration, while apply-to-aircraft stores as overrides only the rows whose event name
 * differs from the global one.
 */
using TormeLia.SimConnectDefinitions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using static System.Net.Mime.MediaTypeNames;

namespace TormeLia.SaitekPanels
{
    /// <summary>
    /// Interaction logic for ManagePanelEvents.xaml
    /// </summary>
    public partial class ManagePanelEvents : Window
    {
        /// <summary>
        /// Clones of farDefinition's events; rows taken from here can be edited freely without
        /// touching the global configuration.
        /// </summary>
        SaitekHardwareConfiguration myDefinition;
        /// <summary>
        /// The caller's configuration; only BApply_Click changes its events, and the other handlers
        /// only read them.
        /// </summary>
        SaitekHardwareConfiguration farDefinition;
        AircraftConfiguration currentAcConfig;

        /// <summary>
        /// Null means no filtering; otherwise it is matched case-insensitively against each "name:
        /// description" tree header.
        /// </summary>
        string filter;

        public ManagePanelEvents(SaitekHardwareConfiguration farDefinition, AircraftConfiguration acConfig)
        {
            InitializeComponent();
            this.farDefinition = farDefinition;
            this.currentAcConfig = acConfig;

            // Makes sure an override list exists, so later code can add to it or clear it for this
            // aircraft.
            if(this.currentAcConfig != null && this.currentAcConfig.overrideSaitekEvents == null) {
                this.currentAcConfig.overrideSaitekEvents = new List<SaitekEvent>();
            }

            // With no aircraft there is nowhere to store overrides, so the per-aircraft apply is
            // disabled.
            if(acConfig == null) bApplyToAc.IsEnabled = false;

            myDefinition = new SaitekHardwareConfiguration();
            myDefinition.saitekEvents = new List<SaitekEvent>();
            foreach(SaitekEvent t in farDefinition.saitekEvents)
            {
                myDefinition.saitekEvents.Add(t.Clone());   // create local copy
            }

            Title = "Assign events for " + farDefinition.DeviceType;

            PopulateListView();
            PopulateTreeView();
        }

        /// <summary>
        /// Builds one row for each local event, using the first override with the same sevent if
        /// there is one. With local events A and B and an override for B, the rows are local A and
        /// override B. An override whose sevent has no local event is not shown.
        /// </summary>
        private void PopulateListView()
        {
            lvAssign.Items.Clear();
            foreach (SaitekEvent se in myDefinition.saitekEvents)
            {
                bool wasAdded = false;

                if (currentAcConfig != null && currentAcConfig.overrideSaitekEvents != null)
                {
                    foreach (SaitekEvent t in currentAcConfig.overrideSaitekEvents)
                    {
                        if (t.sevent == se.sevent)
                        {
                            lvAssign.Items.Add(t);
                            wasAdded = true;
                            break;
                        }
                    }
                }

                if (!wasAdded)
                {
                    lvAssign.Items.Add(se);
                }
            }
        }

        private void PopulateTreeView()
        {
            tvEvents.Items.Clear();
            // A group is added only when at least one of its events passes the filter, so
            // filtering hides empty groups.
            foreach (FlightSimEventGroup grp in FlightSimEventList.Instance.groupedEvents)
            {
                TreeViewItem parent = new TreeViewItem();
                parent.Header = grp.Label;

                foreach (FlightSimEvent fsEvent in grp.events)
                {
                    TreeViewItem child = new TreeViewItem();
                    child.Header = fsEvent.SimulatorEventName + ": " + fsEvent.Description;
                    // With filter "flap", a header such as "FLAPS_UP: ..." matches, because both
                    // sides are lowercased.
                    if (filter == null || child.Header.ToString().ToLower().Contains(filter.ToLower()))
                    {
                        parent.Items.Add(child);
                    }
                }

                if (parent.Items.Count > 0)
                {
                    tvEvents.Items.Add(parent);
                }
            }
        }

        private void BClose_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Works only when a list row is selected. It searches the sender's children for the
        /// selected entry, turns its header back into an event name and assigns that event to the
        /// row. The list is rebuilt afterwards even if nothing was assigned.
        /// </summary>
        private void OnItemMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (lvAssign.SelectedItem != null)
            {
                if (sender is TreeViewItem item && !item.IsSelected)   // ignore selection event
                {
                    // find selected item
                    foreach (TreeViewItem child in item.Items)
                    {
                        if (child.IsSelected)
                        {
                            // Takes the text before the first ": " separator, so a description that
                            // itself has a colon still yields the event name.
                            string evt = child.Header.ToString().Substring(0, child.Header.ToString().IndexOf(": "));
                            // Assigns a clone of the first simulator event with that name. If the
                            // selected row is an aircraft override, the change goes onto that
                            // override object directly.
                            foreach (FlightSimEvent item2 in FlightSimEventList.Instance.simEvents)
                            {
                                if (item2.SimulatorEventName.Equals(evt))
                                {
                                    ((SaitekEvent)(lvAssign.SelectedItem)).downEvent = SaitekFlightSimEvent.cloneFrom(item2);
                                    break;
                                }
                            }

                            break;
                        }
                    }
                }

                // Rebuilding the list shows the new assignment in the row.
                PopulateListView();
            }
        }

        private void BFilter_Click(object sender, RoutedEventArgs e)
        {
            // Empty text clears the filter, the same as BClearFilter_Click.
            if (tbFilter.Text != null && tbFilter.Text.Length > 0)
            {
                filter = tbFilter.Text;
            }
            else
            {
                filter = null;
            }

            PopulateTreeView();
        }

        private void BClearFilter_Click(object sender, RoutedEventArgs e)
        {
            filter = null;
            PopulateTreeView();
        }

        private void BClearEvent_Click(object sender, RoutedEventArgs e)
        {
            // A null downEvent counts as a change against a non-null global assignment when
            // applying to the aircraft.
            if (lvAssign.SelectedItem != null)
            {
                ((SaitekEvent)(lvAssign.SelectedItem)).downEvent = null;
            }

            PopulateListView();
        }

        /// <summary>
        /// Replaces the local events with the default assignments of a new panel object chosen by
        /// the device type string. An unrecognised type leaves the list empty.
        /// </summary>
        private void BResetToDefault_Click(object sender, RoutedEventArgs e)
        {
            myDefinition.saitekEvents.Clear();
            SaitekPanel sp = null;
            if (farDefinition.DeviceType.Equals("Radio Panel"))
            {
                sp = new RadioPanel(null, true, true);
            } else if (farDefinition.DeviceType.Equals("Switch Panel"))
            {
                sp = new SwitchPanel(null, true, true);
            } else if (farDefinition.DeviceType.Equals("Multi Panel"))
            {
                sp = new MultiPanel(null, true, true);
            } else if (farDefinition.DeviceType.Equals("Trim Wheel"))
            {
                sp = new TrimWheel(null, false, true);
            }

            if (sp != null)
            {
                myDefinition.saitekEvents.AddRange(sp.GetDefaultAssignments());
            }

            // Overrides are cleared on the shared aircraft configuration right away, without
            // waiting for an apply.
            if (currentAcConfig != null && currentAcConfig.overrideSaitekEvents != null) {
                currentAcConfig.overrideSaitekEvents.Clear();
            }

            PopulateListView();
        }

        private void BApply_Click(object sender, RoutedEventArgs e)
        {
            // For each row, copies its downEvent onto the global event with the same sevent. A row
            // with no global counterpart is added itself, and this includes override rows.
            foreach (SaitekEvent item in lvAssign.Items)
            {
                bool wasUpdated = false;

                foreach (SaitekEvent evt in farDefinition.saitekEvents)
                {
                    if (evt.sevent == item.sevent)
                    {
                        evt.downEvent = item.downEvent;
                        wasUpdated = true;
                        break;
                    }
                }

                if (!wasUpdated)
                {
                    farDefinition.saitekEvents.Add(item);
                }
            }

            MessageBox.Show("Saved globally");
        }

        private void BApplyToAc_Click(object sender, RoutedEventArgs e)
        {
            if(currentAcConfig == null) return;

            if (currentAcConfig.overrideSaitekEvents == null)
            {
                currentAcConfig.overrideSaitekEvents = new List<SaitekEvent>();
            }

            // Collects the rows whose assigned event name differs from the global event with the
            // same sevent. Rows with no global counterpart are skipped.
            List<SaitekEvent> changed = new List<SaitekEvent>();

            foreach (SaitekEvent item in lvAssign.Items)
            {
                foreach (SaitekEvent evt in farDefinition.saitekEvents)
                {
                    if (evt.sevent == item.sevent)
                    {
                        // Names are compared with null-propagation, so two nulls count as
                        // unchanged. For example, FLAPS_UP against FLAPS_UP is skipped, while null
                        // against FLAPS_UP is collected.
                        if(string.Equals(item.downEvent?.SimulatorEventName, evt.downEvent?.SimulatorEventName))
                        {
                            break;  // no changes
                        }
                        changed.Add(item);
                        break;
                    }
                }
            }


            // Each changed row updates the existing override with the same sevent, or is added as
            // a new override. Existing overrides whose rows now equal the global value are not
            // visited and stay as they are.
            foreach (SaitekEvent item in changed)
            {

                bool wasUpdated = false;

                foreach (SaitekEvent evt in currentAcConfig.overrideSaitekEvents)
                {
                    if (evt.sevent == item.sevent)
                    {
                        evt.downEvent = item.downEvent;
                        wasUpdated = true;
                        break;
                    }
                }

                if (!wasUpdated)
                {
                    currentAcConfig.overrideSaitekEvents.Add(item);
                }

                // Set only when at least one row changed; the confirmation message is shown either
                // way.
                Definitions.Instance.configChanged = true;
            }

            MessageBox.Show("Saved to " + currentAcConfig.aircraftId);
        }
    }
}
