/*
 * Shows the keyword catalogue from AaoCmdList as a two-level tree of groups and entries that can
 * be filtered, collapsed and picked from. PopulateTreeView rebuilds the whole tree from
 * AaoCmdList.Instance.groupedEvents each time the filter, kept in a field, changes.
 * Double-clicking an entry raises OnItemSelected with the group label and the command text and
 * then closes the window; right-clicking copies part of the command to the clipboard. Both
 * handlers read the command back out of the item's header text, so they depend on the "name::
 * description" format built in PopulateTreeView.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using TormeLia.SimConnectDefinitions;

namespace TormeLia.Scripting
{
    public partial class AaoCmdTree : Window
    {
        /// <summary>
        /// Receives the group label and the command pattern of the picked entry.
        /// </summary>
        public delegate void ItemSelected(EventTreeSelection _args);

        public event ItemSelected OnItemSelected;

        /// <summary>
        /// Null means no filtering; otherwise it is matched case-insensitively anywhere in each
        /// entry's header.
        /// </summary>
        private String filter;

        /// <summary>
        /// Cleared by PopulateTreeView once its entry is found, so it applies to one rebuild only.
        /// </summary>
        private FlightSimEvent selectedEvent;

        public AaoCmdTree()
        {
            InitializeComponent();
            this.Loaded += new RoutedEventHandler(EventTree_Loaded);

            this.filter = null;
            // Runs in the constructor so the tree is already filled when the window first shows.
            this.PopulateTreeView();
        }

        void EventTree_Loaded(object sender, RoutedEventArgs e)
        {
            this.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            this.tbFilter.Focus();
        }

        void PopulateTreeView()
        {
            TreeViewItem selectedTvItem = null;
            // Clearing first makes each call a full rebuild instead of an append.
            tvEvents.Items.Clear();

            foreach (FlightSimEventGroup evtGroup in AaoCmdList.Instance.groupedEvents)
            {
                TreeViewItem grpNode = new TreeViewItem();
                grpNode.Header = evtGroup.Label;

                foreach (FlightSimEvent evt in evtGroup.events)
                {
                    TreeViewItem tvItem = new TreeViewItem();
                    // Both the double-click and the right-click handler split on this ":: "
                    // separator, so changing it breaks them both.
                    tvItem.Header = evt.SimulatorEventName + ":: " + evt.Description;

                    // The filter matches anywhere in the name or the description, so "sound" keeps
                    // "(SOUNDLOOP:xxxx):: Plays a sound file as a loop".
                    if (this.filter == null ||
                        tvItem.Header.ToString().ToLower().Contains(this.filter.ToLower()))
                    {
                        grpNode.Items.Add(tvItem);
                    }

                    if (selectedEvent != null &&
                        evt.Equals(selectedEvent))
                    {
                        selectedTvItem = tvItem;
                        selectedEvent = null;
                    }
                }

                // A group whose entries were all filtered out is left out of the tree.
                if (grpNode.Items.Count > 0)
                {
                    tvEvents.Items.Add(grpNode);
                }

                if (selectedTvItem != null)
                {
                    selectedTvItem.IsSelected = true;
                    selectedTvItem.BringIntoView();
                }
            }

            // Sorts the top-level group nodes by header in the view. The rules are cleared first
            // so that repeated rebuilds do not stack identical sort rules.
            tvEvents.Items.SortDescriptions.Clear();
            tvEvents.Items.SortDescriptions.Add(new SortDescription("Header", ListSortDirection.Ascending));

            tvEvents.Items.Refresh();
        }

        private void BClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void OnItemMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (sender is TreeViewItem)
            {
                TreeViewItem item = sender as TreeViewItem;
                // The handler acts only when the node it fires for is not itself selected, such as
                // a group with a selected child, and then looks for that selected child.
                if (!item.IsSelected)
                {
                    foreach (var i in item.Items)
                    {
                        TreeViewItem childItem = i as TreeViewItem;

                        if (childItem.IsSelected && childItem.Parent != null && childItem.Parent is TreeViewItem)
                        {
                            String section = ((TreeViewItem)childItem.Parent).Header.ToString();
                            // Takes the text before ":: ", so "(WAIT:xxx):: Halt ..." gives
                            // "(WAIT:xxx)".
                            String command = childItem.Header.ToString().Substring(0, childItem.Header.ToString().IndexOf(":: "));

                            EventTreeSelection _args = new EventTreeSelection(section, command);
                            if (null != OnItemSelected) OnItemSelected(_args);

                            this.Close();
                        }
                    }
                }
            }
        }

        private void BFilter_Click(object sender, RoutedEventArgs e)
        {
            // Empty text counts as no filter, so an empty box shows every entry.
            if (tbFilter.Text != null && tbFilter.Text.Length > 0)
            {
                this.filter = tbFilter.Text;
            }
            else
            {
                this.filter = null;
            }
            this.PopulateTreeView();
        }

        private void BClearFilter_Click(object sender, RoutedEventArgs e)
        {
            this.filter = null;
            this.PopulateTreeView();
        }

        private void bCollapse_Click(object sender, RoutedEventArgs e)
        {
            // Only top-level nodes are passed here; CollapseTreeviewItems walks down from each
            // one.
            foreach (TreeViewItem item in tvEvents.Items)
            {
                CollapseTreeviewItems(item);
            }
        }

        /// <summary> Recursive collapse of top level tree item </summary>
        /// <param name="Item">item to collapse</param>
        private void CollapseTreeviewItems(TreeViewItem Item)
        {
            Item.IsExpanded = false;
            foreach (TreeViewItem item in Item.Items)
            {
                item.IsExpanded = false;
                if (item.HasItems) CollapseTreeviewItems(item);
            }

        }

        private void OnItemMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (sender is TreeViewItem item && !item.IsSelected)
            {
                foreach (var child in item.Items)
                {
                    TreeViewItem childItem = child as TreeViewItem;

                    if (childItem.IsSelected && childItem.Parent != null && childItem.Parent is TreeViewItem)
                    {
                        // Takes the header up to its first ":" and drops ")" characters. For
                        // example, "(SOUND:xxxx):: Play a sound file" yields "(SOUND" and "EXEC:::
                        // Call ..." yields "EXEC".
                        string keystring = childItem.Header.ToString().Substring(0, childItem.Header.ToString().IndexOf(":")).Replace(")", "");

                        int index = keystring.IndexOf(":");
                        if (index > 0)
                        {
                            keystring = keystring.Substring(index + 1);
                        }

                        Clipboard.SetText(keystring);
                        return;
                    }
                }
            }
        }

        private void tbFilter_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                // Enter applies the filter just as the button does; BFilter_Click ignores its
                // arguments, so nulls are passed.
                this.BFilter_Click(null, null);
            }
        }
    }
}
