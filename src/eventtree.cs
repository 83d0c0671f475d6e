/*
 * A window that lists simulator events, local variables and key events in a tree. The user can
 * narrow it with a filter and pick an entry from it. PopulateTreeView rebuilds every section from
 * the shared singleton lists whenever the filter changes. A double-click raises OnItemSelected
 * with the group header and the entry name, then closes the window. A right-click copies the name
 * to the clipboard. The window position is saved to the settings on closing and restored on
 * loading.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using TormeLia.SimConnectDefinitions;
using System.ComponentModel;

namespace TormeLia
{
    /// <summary>
    /// Interaction logic for EventTree.xaml
    /// </summary>
    public partial class EventTree : Window
    {
        /// <summary>
        /// Null means no filtering; otherwise it is matched as a case-insensitive substring against
        /// each whole header.
        /// </summary>
        private string filter;
        /// <summary>
        /// The entry to preselect; it is set to null once matched, so only the first match claims
        /// the selection.
        /// </summary>
        private FlightSimEvent selectedEvent;
        /// <summary>
        /// These flags are fixed at construction and decide which sections PopulateTreeView builds.
        /// </summary>
        bool includeKeyEvents;
        bool includeLocalVariables;
        bool includeHtmlEvents;
        bool includeTags;
        bool includeEventAxis;

        public EventTree(FlightSimEvent selectedEvent, bool includeKeyEvents, bool includeLVars, bool includeHtmlEvents, bool includeTags, bool includeEventAxis)
        {
            InitializeComponent();
            Loaded += EventTree_Loaded;
            Closing += EventTree_Closing;

            filter = null;

            this.selectedEvent = selectedEvent;
            this.includeKeyEvents = includeKeyEvents;
            this.includeLocalVariables = includeLVars;
            this.includeHtmlEvents = includeHtmlEvents;
            this.includeTags = includeTags;
            this.includeEventAxis = includeEventAxis;

            PopulateTreeView();

        }


        /// <summary>
        /// Any failure while saving settings is swallowed, so closing the window is never blocked
        /// by it.
        /// </summary>
        private void EventTree_Closing(object sender, CancelEventArgs e)
        {
            try
            {
                Properties.Settings.Default.EventTreeWindowLocationLeft = Left;
                Properties.Settings.Default.EventTreeWindowLocationTop = Top;
                Properties.Settings.Default.Save();
            }
            catch { }
        }

        /// <summary>
        /// Manual startup location is needed for Left and Top to take effect; if reading the
        /// settings throws, the window centers on its owner instead.
        /// </summary>
        private void EventTree_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                WindowStartupLocation = WindowStartupLocation.Manual;
                Left = Properties.Settings.Default.EventTreeWindowLocationLeft;
                Top = Properties.Settings.Default.EventTreeWindowLocationTop;
            }
            catch
            {
                WindowStartupLocation = WindowStartupLocation.CenterOwner;
            }

            // Focusing the filter box lets the user type at once and press Return to apply the
            // filter.
            tbFilter.Focus();

        }

        /// <summary>
        /// Erzeugt den Aufbau des TreeView
        /// </summary>
        private void PopulateTreeView()
        {

            TreeViewItem selectItem = null;

            tvEvents.Items.Clear();

            foreach (FlightSimEventGroup group in FlightSimEventList.Instance.groupedEvents)
            {

                // The flight control axis group is skipped unless axis events were requested.
                if (includeEventAxis || (!group.Label.Equals("!! Flight control axis")))
                {

                    TreeViewItem item = new TreeViewItem();
                    item.Header = group.Label;

                    foreach (FlightSimEvent e in group.events)
                    {

                        TreeViewItem eventItem = new TreeViewItem();
                        // Headers follow the form "name: text"; the double-click and right-click
                        // handlers later cut out the name before the first colon.
                        eventItem.Header = e.SimulatorEventName + ": " + e.Description;

                        // The filter matches the description too, so filter "gear" keeps "XYZ:
                        // Gear toggle" whatever the case.
                        if (filter == null || eventItem.Header.ToString().ToLower().Contains(filter.ToLower()))
                        {
                            item.Items.Add(eventItem);
                        }

                        // Remembers the matching item and clears selectedEvent, so no later entry
                        // in any section can take the selection.
                        if (selectedEvent != null && e.Equals(selectedEvent))
                        {
                            selectItem = eventItem;
                            selectedEvent = null;
                        }
                    }

                    // Groups left with no entries after filtering are not added.
                    if (item.Items.Count > 0)
                    {
                        tvEvents.Items.Add(item);
                    }

                    // Once a match is known, it is selected and scrolled into view after each
                    // group.
                    if (selectItem != null)
                    {
                        selectItem.IsSelected = true;
                        selectItem.BringIntoView();
                    }


                }
            }

            // Only the group whose label equals the local-variable group label is used; the break
            // stops the search after it.
            if (includeLocalVariables)
            {
                TreeViewItem lvarItem = new TreeViewItem();
                lvarItem.Header = Definitions.LVAR_GROUP;

                foreach (FlightSimVariableGroup group in FlightSimVariableList.Instance.groupedVars)
                {
                    if (group.Label.Equals(Definitions.LVAR_GROUP))
                    {
                        foreach (FlightSimVariable lv in group.variables)
                        {

                            TreeViewItem varItem = new TreeViewItem();
                            // The fixed suffix keeps a colon after the variable name, so the name
                            // can be cut out like an event name.
                            varItem.Header = lv.SimulatorVariableName + ": 1 (>L:)";

                            if (filter == null || varItem.Header.ToString().ToLower().Contains(filter.ToLower()))
                            {
                                lvarItem.Items.Add(varItem);
                            }

                            if (selectedEvent != null && lv.SimulatorVariableName.Equals(selectedEvent.SimulatorEventName))
                            {
                                selectItem = varItem;
                                selectedEvent = null;
                            }
                        }
                        break;
                    }
                }

                if (lvarItem.Items.Count > 0)
                {
                    tvEvents.Items.Add(lvarItem);
                }
            }


            // Key-event headers are "key:" with an empty remainder, so the text before the colon
            // is the key itself.
            if (includeKeyEvents)
            {
                TreeViewItem item = new TreeViewItem();
                item.Header = "KEY-Events";

                foreach (String key in KeyEventList.Instance.keyEvents.Keys)
                {

                    TreeViewItem keyItem = new TreeViewItem();
                    keyItem.Header = key + ":";

                    if (filter == null || keyItem.Header.ToString().ToLower().Contains(filter.ToLower()))
                    {
                        item.Items.Add(keyItem);
                    }

                    if (selectedEvent != null && key.Equals(selectedEvent))
                    {
                        selectItem = keyItem;
                        selectedEvent = null;
                    }

                }

                if (item.Items.Count > 0)
                {
                    tvEvents.Items.Add(item);
                }

            }

            // This sorts only the top-level section headers alphabetically; entries inside a
            // section keep the order in which they were added.
            tvEvents.Items.SortDescriptions.Clear();
            tvEvents.Items.SortDescriptions.Add(new SortDescription("Header", ListSortDirection.Ascending));
            
            tvEvents.Items.Refresh();
        }

        /// <summary>
        /// Button Close wurde geklickt
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BClose_Click(object sender, RoutedEventArgs e)
        {

            this.Close();
        }

        /// <summary>
        /// Subscribers receive the group header and the entry name of a double-clicked entry.
        /// </summary>
        public delegate void ItemSelected(EventTreeSelection _args);
        public event ItemSelected OnItemSelected;

        /// <summary>
        /// The sender is the group item, which is not itself selected; the loop finds its selected
        /// child. For example, child "ABC: text" under group "G" yields group "G" and action "ABC".
        /// </summary>
        private void OnItemMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {

            if (sender is TreeViewItem && !((TreeViewItem)sender).IsSelected)
            {
                foreach (TreeViewItem item in ((TreeViewItem)sender).Items)
                {
                    if (item.IsSelected && item.Parent != null && item.Parent is TreeViewItem)
                    {
                        
                        String group= ((TreeViewItem)((TreeViewItem)item.Parent)).Header.ToString();
                        // The name is the text up to the first colon; every header built by
                        // PopulateTreeView contains one.
                        String action = item.Header.ToString().Substring(0, item.Header.ToString().IndexOf(":"));

                        EventTreeSelection args = new EventTreeSelection(group, action);

                        OnItemSelected?.Invoke(args);
                        // The event is raised before closing, so the subscriber gets the selection
                        // while the window is still open.
                        this.Close();
                        
                    }
                }
            }
        }

        /// <summary>
        /// Empty text resets the filter to null, so the rebuild shows everything again.
        /// </summary>
        private void BFilter_Click(object sender, RoutedEventArgs e)
        {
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

        private void bCollapse_Click(object sender, RoutedEventArgs e)
        {
            foreach (TreeViewItem item in tvEvents.Items)
            {
                CollapseTreeviewItems(item);
            }
        }

        /// <summary>
        /// Recursion collapses every nested level, not just the top level.
        /// </summary>
        private void CollapseTreeviewItems(TreeViewItem Item)
        {
            Item.IsExpanded = false;
            foreach (TreeViewItem subItem in Item.Items)
            {
                subItem.IsExpanded = false;
                if (subItem.HasItems) { CollapseTreeviewItems(subItem); }
            }
        }

        /// <summary>
        /// Copies the entry name to the clipboard, with any ')' removed. For example, "XYZ: desc"
        /// copies "XYZ".
        /// </summary>
        private void OnItemMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (sender is TreeViewItem && !((TreeViewItem)sender).IsSelected)
            {
                foreach (TreeViewItem item in ((TreeViewItem)sender).Items)
                {
                    if (item.IsSelected && item.Parent != null && item.Parent is TreeViewItem)
                    {

                        String text = item.Header.ToString().Substring(0, item.Header.ToString().IndexOf(":")).Replace(")", "");
                        int i = text.IndexOf(":");
                        if (i > 0)
                        {
                            text= text.Substring(i + 1);
                        }

                        Clipboard.SetText(text);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Return runs the same path as the Filter button; that handler does not use its arguments,
        /// so null is passed.
        /// </summary>
        private void tbFilter_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return) { BFilter_Click(null, null); }
        }
    }
}
