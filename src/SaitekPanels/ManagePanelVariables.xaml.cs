/*
 * Assigns LVar names to a panel's variables, either globally on the hardware configuration or as
 * overrides for one aircraft. The list shows copies of the global variables, swapped by varId for
 * any aircraft overrides. The tree lists scanned simulator LVars plus local variable names,
 * narrowed by a case-insensitive filter. Double-clicking a tree entry writes its name into the
 * selected row; Apply copies rows into the global list, and Apply to aircraft rebuilds the
 * override list.
 */
using TormeLia.SimConnectDefinitions;
using System;
using System.Linq;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

namespace TormeLia.SaitekPanels
{
    /// <summary>
    /// Interaction logic for ManagePanelVariables.xaml
    /// </summary>
    public partial class ManagePanelVariables : Window
    {
        SaitekHardwareConfiguration farDefinition;
        /// <summary>
        /// Copies of the global variables; edits to them reach the hardware configuration only
        /// through Apply.
        /// </summary>
        List<SaitekVariable> myVariables = new List<SaitekVariable>();
        AircraftConfiguration currentAcConfig;
        /// <summary>
        /// Null means no filtering; it is set from the filter box on demand.
        /// </summary>
        private string filter;

        public ManagePanelVariables(SaitekHardwareConfiguration farDefinition, AircraftConfiguration acConfig)
        {
            InitializeComponent();
            this.farDefinition = farDefinition;

            this.currentAcConfig = acConfig;
            // An aircraft without an override list gets an empty one, so later lookups and Clear
            // find a list.
            if (currentAcConfig != null && currentAcConfig.overrideSaitekVariables == null)
                currentAcConfig.overrideSaitekVariables = new List<SaitekVariable>();
            if (acConfig == null)
                bApplyToAc.IsEnabled = false;
            // Copied so the list view edits these rows rather than the shared global variables.
            foreach (SaitekVariable sve in this.farDefinition.saitekVariables)
                myVariables.Add(new SaitekVariable(sve.varId) { lVar = sve.lVar });
            Title = "Assign local variables to be displayed on " + this.farDefinition.DeviceType;
            PopulateListView();
            PopulateTreeView();
        }

        /// <summary>
        /// Shows the copy of the global list, with each variable replaced by the aircraft override
        /// that has the same varId when one exists.
        /// </summary>
        private void PopulateListView()
        {
            this.lvAssign.Items.Clear();
            foreach (SaitekVariable sve in myVariables)
            {
                bool found = false;
                if (currentAcConfig != null && currentAcConfig.overrideSaitekVariables != null)
                {
                    foreach (SaitekVariable sv in currentAcConfig.overrideSaitekVariables)
                    {
                        if (sv.varId == sve.varId)
                        {
                            this.lvAssign.Items.Add(sv);
                            found = true;
                            break;
                        }
                    }
                }
                if (!found)
                    this.lvAssign.Items.Add(sve);
            }
        }
        private void PopulateTreeView()
        {
            this.tvEvents.Items.Clear();
            foreach (FlightSimVariableGroup group in FlightSimVariableList.Instance.groupedVars)
            {
                if (group.Label.Equals(Definitions.LVAR_GROUP))
                {
                    TreeViewItem i = new TreeViewItem();
                    i.Header = group.Label;
                    foreach (FlightSimVariable sve in group.variables)
                    {
                        TreeViewItem item = new TreeViewItem();
                        // Example: header "L:", name "Gear" and unit "Bool" give "(L:Gear, Bool)",
                        // the form that a double-click assigns as lVar.
                        item.Header = "(" + sve.Header + sve.SimulatorVariableName + ", " + sve.SimulatorVariableUnit + ")";
                        if (filter == null || item.Header.ToString().ToLower().Contains(this.filter.ToLower()))
                            i.Items.Add(item);
                    }
                    // Groups whose items are all filtered out are left out of the tree.
                    if (i.Items.Count > 0)
                        this.tvEvents.Items.Add(i);
                }
            }
            TreeViewItem tt = new TreeViewItem();
            tt.Header = "AAO local";
            foreach (string str in MainWindow.LocalVariables.Keys)
            {
                // Names containing a comma are left out of the local group.
                if (!str.Contains(","))
                {
                    TreeViewItem item = new TreeViewItem();
                    item.Header = str;
                    if (filter == null || item.Header.ToString().ToLower().Contains(this.filter.ToLower()))
                        tt.Items.Add(item);
                }
            }
            if (tt.Items.Count > 0)
                this.tvEvents.Items.Add(tt);

            // A single hint entry is shown when no group is left, including when the filter
            // matches nothing; as a top-level item with no selected child, double-clicking it
            // assigns nothing.
            if (this.tvEvents.Items.Count == 0)
            {
                TreeViewItem i = new TreeViewItem();
                i.Header = "Please scan for LVars first with \"Scripting->Read LVars from sim\"!";
                this.tvEvents.Items.Add(i);
            }
        }

        private void BClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// The event bubbles from the clicked item up through its parent group; the parent, not
        /// itself selected, finds the selected child and assigns its header as lVar. The list is
        /// refilled only then, so the row selection is still there when the parent is reached.
        /// </summary>
        private void OnItemMouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (lvAssign.SelectedItem != null)
            {
                if (sender is TreeViewItem itm && !itm.IsSelected)
                {
                    foreach (TreeViewItem ss in itm.Items)
                    {
                        if (ss.IsSelected)
                        {
                            ((SaitekVariable)lvAssign.SelectedItem).lVar = ss.Header.ToString();
                            PopulateListView();
                            break;
                        }
                    }
                }
            }
        }
        private void BFilter_Click(object sender, RoutedEventArgs e)
        {
            // Empty filter text resets to no filter.
            if (this.tbFilter.Text != null && this.tbFilter.Text.Length > 0)
            {
                this.filter = this.tbFilter.Text;
            }
            else
                this.filter = null;
            PopulateTreeView();
        }
        private void BClearFilter_Click(object sender, RoutedEventArgs e)
        {
            this.filter = null;
            PopulateTreeView();
        }
        private void BClearEvent_Click(object sender, RoutedEventArgs e)
        {
            // The selected row may be an aircraft override object, which is then changed in place;
            // otherwise the local copy changes.
            if (this.lvAssign.SelectedItem != null)
            {
                ((SaitekVariable)lvAssign.SelectedItem).lVar = null;
                PopulateListView();
            }
        }

        private void BResetToDefault_Click(object sender, RoutedEventArgs e)
        {
            // Dropping all overrides makes the list fall back to the local copies, which keep the
            // edits made in this window.
            if (currentAcConfig != null && currentAcConfig.overrideSaitekVariables != null)
            {
                currentAcConfig.overrideSaitekVariables.Clear();
            }
            PopulateListView();
        }

        private void BApply_Click(object sender, RoutedEventArgs e)
        {
            // Rows that show an aircraft override also push that override's lVar into the global
            // list; a row with no matching varId is added as the row object itself.
            foreach (SaitekVariable sv in this.lvAssign.Items)
            {
                bool found = false;
                foreach (SaitekVariable fsve in this.farDefinition.saitekVariables)
                {
                    if (fsve.varId == sv.varId)
                    {
                        fsve.lVar = sv.lVar;
                        found = true;
                        break;
                    }
                }
                if (!found)
                    this.farDefinition.saitekVariables.Add(sv);
            }
            MessageBox.Show("Saved");
        }

        private void BApplyToAc_Click(object sender, RoutedEventArgs e)
        {
            if (currentAcConfig == null)
                return;
            // Replaces the override list instead of merging, so rows without an lVar drop any
            // earlier override for that variable.
            currentAcConfig.overrideSaitekVariables = new List<SaitekVariable>();
            foreach (SaitekVariable sv in this.lvAssign.Items)
            {
                // configChanged is set only when at least one row is kept; with none, the aircraft
                // ends up with an empty override list and the flag unchanged.
                if (sv.lVar != null && sv.lVar.Length > 0)
                {
                    bool found = false;

                    foreach (SaitekVariable fsve in this.currentAcConfig.overrideSaitekVariables)
                    {
                        if (fsve.varId == sv.varId)
                        {
                            fsve.lVar = sv.lVar;
                            found = true;
                            break;
                        }
                    }
                    if (!found)
                        this.currentAcConfig.overrideSaitekVariables.Add(sv);
                    Definitions.Instance.configChanged = true;
                }
            }
            MessageBox.Show("Saved to " + currentAcConfig.aircraftId);
        }
    }
}
