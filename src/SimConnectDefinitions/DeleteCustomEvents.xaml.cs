/*
 * Lets the user delete custom events and variables without touching the shared Definitions profile
 * until Save is pressed. On Loaded the profile's custom lists are copied into local working lists.
 * PopulateTreeView then calls SortLists to rebuild the grouped lists and redraws the tree from
 * them. Deleting removes the tagged objects from the working lists and redraws. Save replaces the
 * profile's lists with the survivors and refreshes the shared event and variable lists; Cancel
 * closes and discards the edits.
 */
using System.Windows;
using System.Windows.Controls;

namespace TormeLia.SimConnectDefinitions
{
    public partial class DeleteCustomEvents : Window
    {
        /// <summary>
        /// Shared profile singleton; it is read on load and written only by BSave_Click.
        /// </summary>
        Definitions profile = Definitions.Instance;
        /// <summary>
        /// Working copy of the profile's custom events; deletions happen here first, so Cancel
        /// leaves the profile as it was.
        /// </summary>
        System.Collections.Generic.List<FlightSimEvent> simEvents = new System.Collections.Generic.List<FlightSimEvent>();
        /// <summary>
        /// Rebuilt from simEvents on every SortLists call; each group holds at least one event.
        /// </summary>
        public System.Collections.Generic.List<FlightSimEventGroup> groupedEvents = new System.Collections.Generic.List<FlightSimEventGroup>();
        System.Collections.Generic.List<FlightSimVariable> simVars = new System.Collections.Generic.List<FlightSimVariable>();
        public System.Collections.Generic.List<FlightSimVariableGroup> groupedVars = new System.Collections.Generic.List<FlightSimVariableGroup>();
 


        public DeleteCustomEvents()
        {
            InitializeComponent();
            this.Loaded += new RoutedEventHandler(ImportCustomEvents_Loaded);
        }

        void ImportCustomEvents_Loaded(object sender, RoutedEventArgs e)
        {
            // AddRange fills a separate list with the same objects, so removing from simEvents
            // does not shrink the profile's list.
            simEvents.AddRange(profile.custEvtDb.customEvents);
            simVars.AddRange(profile.custEvtDb.customVariables);
            PopulateTreeView();
        }


        /// <summary>
        /// Rebuilds the whole tree from the working lists, so it must run after every deletion.
        /// Group nodes have no Tag, and each leaf's Tag holds its event or variable for
        /// DeleteAssignment.
        /// </summary>
        void PopulateTreeView()
        {
            SortLists();
            tvTemplate.Items.Clear();

            TreeViewItem eventItems = new TreeViewItem();
            eventItems.Header = "Events";
            {
                foreach (FlightSimEventGroup group in groupedEvents)
                {
                    TreeViewItem groupTV = new TreeViewItem();
                    groupTV.Header = group.Label;
                    foreach (FlightSimEvent e in group.events)
                    {
                        TreeViewItem assiTV = new TreeViewItem();
                        // For example, SimulatorEventName "AP_MASTER" is shown as "(K:AP_MASTER)".
                        assiTV.Header = "(K:" + e.SimulatorEventName + ")";
                        assiTV.Tag = e;
                        groupTV.Items.Add(assiTV);

                    }
                    if (groupTV.Items.Count > 0)
                        eventItems.Items.Add(groupTV);
                    groupTV.IsExpanded = true;
                }
                // The "Events" root is omitted once every event has been deleted, so it is never
                // shown empty.
                if (eventItems.Items.Count > 0)
                    tvTemplate.Items.Add(eventItems);
                eventItems.IsExpanded = true;
            }

            TreeViewItem variableItems = new TreeViewItem();
            variableItems.Header = "Variables";
            {
                foreach (FlightSimVariableGroup group in groupedVars)
                {
                    TreeViewItem groupTV = new TreeViewItem();
                    groupTV.Header = group.Label;
                    foreach (FlightSimVariable variable in group.variables)
                    {
                        TreeViewItem assiTV = new TreeViewItem();
                        // The label is built as "(Header:Name, Unit)" from the variable's own
                        // fields.
                        assiTV.Header = "(" + variable.Header + ":" + variable.SimulatorVariableName + ", " + variable.SimulatorVariableUnit + ")";
                        assiTV.Tag = variable;
                        groupTV.Items.Add(assiTV);

                    }
                    if (groupTV.Items.Count > 0)
                        variableItems.Items.Add(groupTV);
                    groupTV.IsExpanded = true;
                }
                if (variableItems.Items.Count > 0)
                    tvTemplate.Items.Add(variableItems);
                variableItems.IsExpanded = true;
            }
        }

        /// <summary>
        /// Clears the profile first and re-adds only the survivors, so anything deleted in this
        /// window drops out of the profile.
        /// </summary>
        private void BSave_Click(object sender, RoutedEventArgs e)
        {
            profile.custEvtDb.customEvents.Clear();

            foreach (FlightSimEvent ses in simEvents)
            {
                profile.AddCustomEvent(ses);
            }

            profile.custEvtDb.customVariables.Clear();

            foreach (FlightSimVariable sva in simVars)
            {
                profile.AddCustomVariable(sva);
            }

            // Reset runs before SortLists on both shared lists so other views pick up the changed
            // custom entries.
            FlightSimEventList.Instance.Reset();
            FlightSimEventList.Instance.SortLists();
            FlightSimVariableList.Instance.Reset();
            FlightSimVariableList.Instance.SortLists();
            Close();
        }

        private void BCancel_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Group and root nodes carry a null Tag, which is ignored here. List.Remove deletes only
        /// the first item that compares equal.
        /// </summary>
        private void DeleteAssignment(object assi)
        {
            if (assi == null)
                return;
            if (assi is FlightSimEvent)
                simEvents.Remove((FlightSimEvent)assi);
            if (assi is FlightSimVariable)
                simVars.Remove((FlightSimVariable)assi);
        }

        private void bDeleteItem_Click(object sender, RoutedEventArgs e)
        {
            if (tvTemplate.SelectedItem != null)
            {
                TreeViewItem tvi = (TreeViewItem)tvTemplate.SelectedItem;
                // Root nodes ("Events", "Variables") have the TreeView as their parent and cannot
                // be deleted.
                if (tvi.Parent == null || tvi.Parent is TreeView)
                    return;
                // A node with children is a group, and it is deleted as a whole only after the
                // user confirms. If the user answers No, the tree is still redrawn but stays
                // unchanged.
                if (tvi.Items != null && tvi.Items.Count > 0)
                {
                    if (MessageBox.Show("Really delete group " + tvi.Header + "?", "Custom events", MessageBoxButton.YesNo)
                    == MessageBoxResult.Yes)
                    {
                        foreach (TreeViewItem ctvi in tvi.Items)
                        {
                            DeleteAssignment(ctvi.Tag);
                        }
                    }
                }
                else
                    DeleteAssignment(tvi.Tag);

                PopulateTreeView();
            }
        }

        /// <summary>
        /// Sorting the flat list first means each group receives its members in sorted order. Each
        /// item is then placed into the group whose Label equals its Group, creating that group on
        /// first sight. For example, events in groups "B", "A", "B" give two groups, which are then
        /// sorted to "A", "B".
        /// </summary>
        public void SortLists()
        {
            simEvents.Sort();
            groupedEvents.Clear();
            foreach (FlightSimEvent evt in simEvents)
            {
                bool bAdded = false;

                foreach (FlightSimEventGroup group in groupedEvents)
                {
                    if (group.Label.Equals(evt.Group))
                    {
                        bAdded = true;
                        group.events.Add(evt);
                    }
                }
                if (bAdded == false)
                {
                    FlightSimEventGroup group = new FlightSimEventGroup(evt.Group);
                    group.events.Add(evt);
                    groupedEvents.Add(group);
                }
            }

            // Groups are ordered by the label comparison in their CompareTo implementation.
            groupedEvents.Sort();
            foreach (FlightSimEventGroup group in groupedEvents)
                group.events.Sort();

            simVars.Sort();
            groupedVars.Clear();
            foreach (FlightSimVariable var in simVars)
            {
                bool bAdded = false;

                foreach (FlightSimVariableGroup group in groupedVars)
                {
                    if (group.Label.Equals(var.Group))
                    {
                        bAdded = true;
                        group.variables.Add(var);
                    }
                }
                if (bAdded == false)
                {
                    FlightSimVariableGroup group = new FlightSimVariableGroup(var.Group);
                    group.variables.Add(var);
                    groupedVars.Add(group);
                }
            }

            // Variables within a group are not sorted again; they keep the order of the sorted
            // simVars.
            groupedVars.Sort();
        }


    }
}
