/*
 * Shows the grouped events of RpnOpsList.Instance as a filterable tree in a window and returns a
 * chosen event name to the caller. Each group label becomes a top-level node, and each event
 * becomes a child node. PopulateTreeView rebuilds the tree from the filter field, which the filter
 * and clear-filter handlers set before calling it. It also reselects the node equal to
 * selectedEvent when that field is set. Double-clicking an event raises OnItemSelected with the
 * group label and the event name, then closes; right-clicking copies the event name to the
 * clipboard.
 */
using TormeLia.SimConnectDefinitions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace TormeLia.Scripting
{
    public partial class RpnOpsTree : Window
    {
        public delegate void ItemSelected(EventTreeSelection _args);
        public event ItemSelected OnItemSelected;
        /// <summary>
        /// Holds the current filter text, or null when no filter is applied. The filter handlers
        /// write it and PopulateTreeView reads it.
        /// </summary>
        private string filter;
        /// <summary>
        /// The event to reselect on the next rebuild. PopulateTreeView clears it once matched, so
        /// the selection is restored only once.
        /// </summary>
        private FlightSimEvent selectedEvent;

        public RpnOpsTree()
        {
            InitializeComponent();
            this.Loaded += EventTree_Loaded;
            filter = null;
            // The tree is filled before the window is shown and with no filter, so every group
            // with at least one event is listed at first.
            PopulateTreeView();
        }

        private void EventTree_Loaded(object sender, RoutedEventArgs e)
        {
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            // Puts the caret in the filter box so a filter can be typed and applied with Enter
            // immediately.
            tbFilter.Focus();
        }

        private void PopulateTreeView()
        {
            TreeViewItem selectedItem = null;

            // Every call starts from an empty tree, so nodes from an earlier filter never linger.
            tvEvents.Items.Clear();

            foreach (var eventGroup in RpnOpsList.Instance.groupedEvents)
            {
                var group = new TreeViewItem();
                group.Header = eventGroup.Label;

                foreach (var evt in eventGroup.events)
                {
                    var tviEvent = new TreeViewItem();
                    // The header is the simulator event name, ":: " and the description, so event
                    // "NAME" with description "text" shows as "NAME:: text". Both click handlers
                    // split on this "::".
                    tviEvent.Header = evt.SimulatorEventName + ":: " + evt.Description;

                    // A case-insensitive substring test over the whole header, so filtering
                    // matches the name or the description.
                    if (filter == null || tviEvent.Header.ToString().ToLower().Contains(filter.ToLower()))
                    {
                        group.Items.Add(tviEvent);
                    }

                    // Select previous selection
                    if (selectedEvent != null && evt.Equals(selectedEvent))
                    {
                        // Clearing selectedEvent here means only the first equal event found takes
                        // the selection.
                        selectedItem = tviEvent;
                        selectedEvent = null;
                    }
                }

                // Groups left with no matching events are not added to the tree.
                if (group.Items.Count > 0)
                {
                    tvEvents.Items.Add(group);
                }

                if (selectedItem != null)
                {
                    // Runs after each group, so the remembered node is selected and scrolled into
                    // view once its group is built; later passes set the same node again.
                    selectedItem.IsSelected = true;
                    selectedItem.BringIntoView();
                }
            }

            // Only the top-level groups are sorted by label; events stay in the list's own order.
            tvEvents.Items.SortDescriptions.Clear();
            tvEvents.Items.SortDescriptions.Add(new System.ComponentModel.SortDescription("Header", System.ComponentModel.ListSortDirection.Ascending));
            tvEvents.Items.Refresh();
        }

        private void BClose_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void OnItemMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // The sender has to be an unselected node, as a group node is when the event reaches
            // it while one of its events is selected. The loop then finds that selected child.
            if(sender is TreeViewItem && !((TreeViewItem)sender).IsSelected)
            {
                foreach(TreeViewItem item in ((TreeViewItem)sender).Items)
                {
                    if(item.IsSelected)
                    {
                        // this item is the previously selected item...it's the event name
                        if(item.Parent != null && item.Parent is TreeViewItem)
                        {
                            var category = ((TreeViewItem)item.Parent).Header.ToString();
                            // Takes the header text before "::", so "NAME:: text" yields "NAME";
                            // the parent group label is passed as the category.
                            var eventName = item.Header.ToString().Substring(0, item.Header.ToString().IndexOf("::"));
                            var selected = new EventTreeSelection(category, eventName);
                            if(OnItemSelected != null)
                            {
                                OnItemSelected(selected);
                            }
                            // The window closes after the selection is handed over, even when no
                            // handler is attached.
                            Close();
                        }
                    }
                }
            }
        }

        private void BFilter_Click(object sender, RoutedEventArgs e)
        {
            // Blank text clears the filter, so pressing Filter on an empty box lists every event.
            if(tbFilter.Text != null && tbFilter.Text.Length > 0)
            {
                filter = tbFilter.Text;
            }
            else
            {
                filter = null;
            }
            this.PopulateTreeView();
        }

        private void BClearFilter_Click(object sender, RoutedEventArgs e)
        {
            // Resets only the stored filter; the text box still shows the old text.
            filter = null;
            this.PopulateTreeView();
        }

        private void bCollapse_Click(object sender, RoutedEventArgs e)
        {
            foreach (TreeViewItem Item in tvEvents.Items)
            {
                CollapseTreeviewItems(Item);
            }
        }

        /// <summary>
        /// Collapses this node and, recursively, every node below it.
        /// </summary>
        private void CollapseTreeviewItems(TreeViewItem Item)
        {
            Item.IsExpanded = false;
            foreach (TreeViewItem childItem in Item.Items)
            {
                childItem.IsExpanded = false;
                if (childItem.HasItems)
                {
                    CollapseTreeviewItems(childItem);
                }
            }
        }

        private void OnItemMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (sender is TreeViewItem && !((TreeViewItem)sender).IsSelected)
            {
                foreach (TreeViewItem item in ((TreeViewItem)sender).Items)
                {
                    if (item.IsSelected)
                    {
                        // this item is the previously selected item...it's the event name
                        if (item.Parent != null && item.Parent is TreeViewItem)
                        {
                            // Removes every ")" from the text before "::", then drops everything
                            // up to the first ":" when that colon is past index 0. For example,
                            // "A:B:: text" gives "A:B", the colon is at index 1, and "B" is
                            // copied.
                            var eventName = item.Header.ToString().Substring(0, item.Header.ToString().IndexOf("::")).Replace(")","");
                            var idx = eventName.IndexOf(":");
                            if(idx > 0)
                            {
                                eventName = eventName.Substring(idx + 1);
                            }
                            Clipboard.SetText(eventName);
                            return;
                        }
                    }
                }
            }
        }

        private void tbFilter_KeyDown(object sender, KeyEventArgs e)
        {
            if(e.Key == Key.Return)
            {
                // Enter behaves like the Filter button; the null sender and arguments are never
                // read.
                BFilter_Click(null, null);
            }
        }
    }
}
