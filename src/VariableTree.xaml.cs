/*
 * Shows simulator variables in a filterable tree and passes a double-clicked entry to
 * OnItemSelected subscribers. The constructor stores the include flags and builds the tree once.
 * The filter button, the Enter key and the clear button set the filter field and rebuild the tree.
 * Both the double-click and right-click handlers parse the header text of the selected child, so
 * they depend on the header format built in PopulateTreeView. The window position is restored from
 * application settings on load and saved back on close.
 */
using System;
using System.ComponentModel;
using System.Linq;

// WPF
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using TormeLia.SimConnectDefinitions;

namespace TormeLia
{
	/// <summary>
	/// View all variables.
	/// </summary>
	public partial class VariableTree : Window
	{
		public delegate void ItemSelected(EventTreeSelection _args);
		/// <summary>
		/// Raised for the selected entry on double-click, carrying the group header and the parsed
		/// variable name.
		/// </summary>
		public event ItemSelected OnItemSelected;

		/// <summary>
		/// A null value means no filter. Otherwise the text is matched as a case-insensitive
		/// substring of each variable header.
		/// </summary>
		private string filter;
		private bool includeSimvars;
		private bool includeHVars;
		private bool includeTags;
		private bool includeUndocumented;
		private bool includeLVars;
		private bool includeBVarGet;
		private bool includeBVarSet;

		public VariableTree(bool includeSimvars, bool includeHVars, bool includeTags, bool includeUndocumented, bool includeLVars, bool includeBVarGet, bool includeBVarSet)
		{
			InitializeComponent();

			Loaded += VariableTree_Loaded;
			this.Closing += VariableTree_Closing;
			this.filter = null;

			this.includeSimvars = includeSimvars;
			this.includeHVars = includeHVars;
			this.includeTags = includeTags;
			this.includeUndocumented = includeUndocumented;
			this.includeLVars = includeLVars;
			this.includeBVarGet = includeBVarGet;
			this.includeBVarSet = includeBVarSet;

			// The tree is built in the constructor, so it is already filled when Loaded runs.
			PopulateTreeView();
		}

		/// <summary>
		/// Any failure while saving the position is swallowed, so it cannot stop the window from
		/// closing.
		/// </summary>
		private void VariableTree_Closing(object sender, CancelEventArgs e)
		{
			try
			{
				Properties.Settings.Default.VariableTreeWindowLocationLeft = this.Left;
				Properties.Settings.Default.VariableTreeWindowLocationTop = this.Top;
				Properties.Settings.Default.Save();
			}
			catch { }
		}

		private void VariableTree_Loaded(object sender, RoutedEventArgs e)
		{
			try
			{
				// Manual placement is needed for the saved Left and Top to take effect. If reading
				// the settings throws, the window falls back to being centred on its owner.
				this.WindowStartupLocation = WindowStartupLocation.Manual;
				this.Left = Properties.Settings.Default.VariableTreeWindowLocationLeft;
				this.Top = Properties.Settings.Default.VariableTreeWindowLocationTop;
			}
			catch
			{
				// Something went wrong - just put the window in a default location
				this.WindowStartupLocation = WindowStartupLocation.CenterOwner;
			}

			tbFilter.Focus();
		}

		private void PopulateTreeView()
		{
			// The tree is cleared first so that each rebuild after a filter change starts empty.
			tvEvents.Items.Clear();

			if (includeSimvars)
			{
				foreach (FlightSimVariableGroup _group in FlightSimVariableList.Instance.groupedVars)
				{
					// Add group
					TreeViewItem _simvarGroupTreeViewItem = new TreeViewItem();
					_simvarGroupTreeViewItem.Header = _group.Label;

					// Add each variable to the group
					foreach (FlightSimVariable _var in _group.variables)
					{
						TreeViewItem _simvarTreeViewItem = new TreeViewItem();
						// The header format is the variable Header, then the name, a comma, the
						// unit, " | ", the description and the Settable flag. The click handlers
						// cut the name out of this text at the first '|'.
						_simvarTreeViewItem.Header = _var.Header + _var.SimulatorVariableName + ", " + 
							_var.SimulatorVariableUnit + " | " + _var.Description + " Settable: " + _var.Settable;

						// Add if show all (no filter) or matches a filter (if there is one)
						bool _add = ((this.filter == null) || (_simvarTreeViewItem.Header.ToString().ToLower().Contains(this.filter.ToLower())));
						
						// Matching runs against the whole header, so a filter can also hit the
						// unit or description. For example, the filter "feet" keeps every variable
						// whose unit is feet.
						if (_add)
						{
							_simvarGroupTreeViewItem.Items.Add(_simvarTreeViewItem);
						}
					}

					// Only add groups that have child items
					if (_simvarGroupTreeViewItem.Items.Count > 0)
						tvEvents.Items.Add(_simvarGroupTreeViewItem);
				}
			}
			// Sorted by header ascending
			tvEvents.Items.SortDescriptions.Clear();
			// This sorts only the top-level group items, by their Header, which holds the group
			// label.
			tvEvents.Items.SortDescriptions.Add(new System.ComponentModel.SortDescription("Header", System.ComponentModel.ListSortDirection.Ascending));
			tvEvents.Items.Refresh();
		}

		private void BClose_Click(object sender, RoutedEventArgs e)
		{
			Close();
		}

      private void OnItemMouseDoubleClick(object sender, MouseButtonEventArgs e)
		{
			// The event bubbles from the clicked child up to its group item. The handler acts on
			// the unselected group and searches its children for the selected one.
			if (sender is TreeViewItem && !((TreeViewItem)sender).IsSelected) foreach (TreeViewItem GroupNode in ((TreeViewItem)sender).Items)
				{
					if (GroupNode.IsSelected)
					{
						string _groupName = (((TreeViewItem)GroupNode.Parent).Header.ToString());
						// Trim off the suffix
						string _eventName = GroupNode.Header.ToString().Substring(0, GroupNode.Header.ToString().IndexOf("|")).Trim();

						// The name is taken from the text before '|'. For "NAME, feet | ..." that
						// gives "NAME, feet". With an empty unit it gives "NAME,", and the
						// trailing comma is dropped here to leave "NAME".
						if (_eventName.EndsWith(",")) _eventName = _eventName.Substring(0, _eventName.Length - 1);

						// A "[]" anywhere in the header adds "[0]", which selects the first index.
						if (GroupNode.Header.ToString().Contains("[]")) _eventName = _eventName + "[0]";

						EventTreeSelection _selection = new EventTreeSelection(_groupName, _eventName);
						if (OnItemSelected != null)
							OnItemSelected(_selection);

						// The window stays open only when the group starts with "HTML" and the
						// name either starts with "Tag" or contains '#'. Every other selection
						// closes it.
						if (!_groupName.StartsWith("HTML") || !_eventName.StartsWith("Tag") && !_eventName.Contains("#"))
						{
							Close();
						}
					}
				}
		}

		private void BFilter_Click(object sender, RoutedEventArgs e)
		{
			// Empty text counts as no filter, the same as clearing it.
			if (this.tbFilter.Text != null && this.tbFilter.Text.Length > 0)
			{
				this.filter = tbFilter.Text;
			}
			else
			{
				this.filter = null;
			}
			PopulateTreeView();
		}

		private void BClearFilter_Click(object sender, RoutedEventArgs e)
		{
			this.filter = null;
			PopulateTreeView();
		}

		private void bCollapse_Click(object sender, RoutedEventArgs e)
		{
			foreach (TreeViewItem Item in tvEvents.Items)
			{
				CollapseTreeviewItems(Item);
			}
		}

        /// <summary>
        /// Collapses the item, then recursively collapses its children at every level below.
        /// </summary>
        private void CollapseTreeviewItems(TreeViewItem Item)
        {
            Item.IsExpanded = false;
            foreach (TreeViewItem it in Item.Items)
            {
                it.IsExpanded = false;
                if (it.HasItems)
                {
                    CollapseTreeviewItems(it);
                }
            }
        }

        private void OnItemMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (sender is TreeViewItem && !((TreeViewItem)sender).IsSelected) foreach (TreeViewItem GroupNode in ((TreeViewItem)sender).Items)
                {
                    if (GroupNode.IsSelected)
                    {
                        // Trim off the suffix
                        string _eventName = GroupNode.Header.ToString().Substring(0, GroupNode.Header.ToString().IndexOf("|")).Trim().Replace(")", "");
                        // Closing brackets are removed, and only the text after the first colon is
                        // kept when that colon is not the first character. For example, "L:VAR"
                        // becomes "VAR".
                        int _index = _eventName.IndexOf(':');
                        if (_index > 0)
                            _eventName = _eventName.Substring(_index+1);
                        // Copy clicked value to clip board
                        Clipboard.SetText(_eventName);
						// Stops after the first selected child is copied.
						break;
                    }
                }
        }

		private void tbFilter_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.Key == Key.Return)
            {
				// BFilter_Click reads neither of its arguments, so passing nulls is enough.
				BFilter_Click(null, null);
            }
		}
	}
}
