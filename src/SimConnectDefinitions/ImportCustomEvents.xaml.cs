/*
 * A window that imports custom events and variables from a user-chosen CSV file and previews them
 * in a tree. The user can delete single entries or whole groups, and on save the entries are added
 * to the shared Definitions profile. Loading the window opens the file dialog at once. Parsing
 * fills two lists, and PopulateTreeView rebuilds the tree from them; every delete changes the
 * lists and then rebuilds. Two index fields carry a deleted entry's position across the rebuild so
 * the entry now in its place gets selected.
 */
namespace TormeLia.SimConnectDefinitions
{
    using Microsoft.Win32;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for ImportCustomEvents.xaml
    /// </summary>
    public partial class ImportCustomEvents : Window
    {
        private Definitions profile = Definitions.Instance;

        private List<FlightSimEvent> events = new List<FlightSimEvent>();
        private List<FlightSimVariable> vars = new List<FlightSimVariable>();
        /// <summary>
        /// -1 means nothing to reselect; a single-entry delete sets these, and each rebuild resets
        /// them to -1 at its end.
        /// </summary>
        private int deletedGroupIndex = -1;
        private int deletedItemIndex = -1;

        public ImportCustomEvents()
        {
            this.InitializeComponent();

            this.Loaded += ImportCustomEvents_Loaded;
        }

        private void ImportCustomEvents_Loaded(object sender, RoutedEventArgs e)
        {
            OpenFileDialog fileDialog = new OpenFileDialog();
            fileDialog.FileName = "*.csv";
            fileDialog.DefaultExt = ".csv";
            fileDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            fileDialog.Filter = "Event-Variable file (.csv)|*.csv";

            // If the dialog is cancelled, nothing is read and the tree stays empty.
            if (fileDialog.ShowDialog() == true)
            {
                using (var reader = new StreamReader(fileDialog.FileName))
                {
                    var str = reader.ReadLine();
                    while(str != null)
                    {
                        // Split on plain commas with no quoting, so a field that itself contains a
                        // comma changes the field count.
                        var line = str.Split(',');
                        // A two-field line whose first field is "K" becomes an event named by the
                        // second field, e.g. "K,MY_EVENT".
                        if(line.Length == 2 && line[0].Equals("K"))
                        {
                            var fsEvent = new FlightSimEvent("Custom", line[1], "User import");
                            events.Add(fsEvent);
                        }
                        else
                        {
                            // Any other two-field line becomes a variable with unit "Number"; e.g.
                            // "L,MYVAR" gives header "L:" and name MYVAR.
                            if(line.Length == 2)
                            {
                                var fsVar = new FlightSimVariable("Custom", line[0] + ":", line[1], "Number", "User import", "Y");
                                vars.Add(fsVar);
                            }
                            // A three-field line is always a variable, whatever its first field,
                            // with the third field as unit; lines with any other field count are
                            // skipped.
                            if (line.Length == 3)
                            {
                                var fsVar = new FlightSimVariable("Custom", line[0] + ":", line[1], line[2], "User import", "Y");
                                vars.Add(fsVar);
                            }
                        }
                        
                        str = reader.ReadLine();
                    }
                }
                PopulateTreeView();
            }
        }

        private void PopulateTreeView()
        {
            // Rebuilt from scratch each time, so the tree always matches the current lists.
            tvTemplate.Items.Clear();

            int groupIndex = 0;
            int itemIndex = 0;

            var tiSimEvents = new TreeViewItem();
            tiSimEvents.Header = "Events";
            // Events is matched with group index 0 and Variables with 1. itemIndex only counts
            // inside the matched group, so after deleting the second event (0, 1), the event that
            // moved into position 1 is selected.
            if (deletedGroupIndex == groupIndex)
                tiSimEvents.IsSelected = true;
            foreach (FlightSimEvent fsEvent in events)
            {
                TreeViewItem tiEvent = new TreeViewItem();
                tiEvent.Header = "(K:" + fsEvent.SimulatorEventName + ")";
                tiEvent.Tag = fsEvent;
                tiSimEvents.Items.Add(tiEvent);

                if(deletedGroupIndex == groupIndex)
                {
                    if (deletedItemIndex == itemIndex++)
                        tiEvent.IsSelected = true;
                }
            }
            // An empty group is not added to the tree.
            if(tiSimEvents.Items.Count > 0)
                tvTemplate.Items.Add(tiSimEvents);
            tiSimEvents.IsExpanded = true;

            var tiSimVariables = new TreeViewItem();
            tiSimVariables.Header = "Variables";
            groupIndex++; itemIndex = 0;
            if (deletedGroupIndex == groupIndex)
                tiSimVariables.IsSelected = true;
            foreach (FlightSimVariable fsVar in vars)
            {
                TreeViewItem tiVar = new TreeViewItem();
                tiVar.Header = "("+fsVar.Header + fsVar.SimulatorVariableName + ", " + fsVar.SimulatorVariableUnit + ")";
                tiVar.Tag = fsVar;
                tiSimVariables.Items.Add(tiVar);

                if (deletedGroupIndex == groupIndex)
                {
                    if (deletedItemIndex == itemIndex++)
                        tiVar.IsSelected = true;
                }
            }
            if (tiSimVariables.Items.Count > 0)
                tvTemplate.Items.Add(tiSimVariables);
            tiSimVariables.IsExpanded = true;

            // Reset here so that a later rebuild, such as one after a group delete, selects
            // nothing.
            deletedGroupIndex = deletedItemIndex = -1;
        }

        private void BSave_Click(object sender, RoutedEventArgs e)
        {
            foreach (FlightSimEvent fsEvent in events)
            {
                // A non-empty name box replaces the "Custom" group on every imported entry; an
                // empty box keeps "Custom".
                if (tbName.Text.Length > 0)
                    fsEvent.Group = tbName.Text;
                profile.AddCustomEvent(fsEvent);
            }
            foreach (FlightSimVariable fsVar in vars)
            {
                if (tbName.Text.Length > 0)
                    fsVar.Group = tbName.Text;
                
                profile.AddCustomVariable(fsVar);
            }
            // The shared event and variable lists are reset and re-sorted after the profile
            // changes.
            FlightSimEventList.Instance.Reset();
            FlightSimEventList.Instance.SortLists();

            FlightSimVariableList.Instance.Reset();
            FlightSimVariableList.Instance.SortLists();

            this.Close();
        }

        private void BCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void DeleteAssignment(object assi)
        {
            if (assi == null)
                return;

            if (assi is FlightSimEvent)
                events.Remove((FlightSimEvent)assi);
            if (assi is FlightSimVariable)
                vars.Remove((FlightSimVariable)assi);
        }

        private void bDeleteItem_Click(object sender, RoutedEventArgs e)
        {
            if (tvTemplate.SelectedItem != null)
            {
                TreeViewItem tvItem = (TreeViewItem)tvTemplate.SelectedItem;
                // Group nodes carry no Tag, while entry nodes carry their FlightSimEvent or
                // FlightSimVariable.
                if (tvItem.Tag == null)
                {
                    if(MessageBox.Show("Really delete group " + tvItem.Header + "?", "Event import", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                    {
                        // Loops over the tree node's children rather than the lists, so removing
                        // from the lists during the loop does not disturb it.
                        foreach (TreeViewItem groupItem in tvItem.Items)
                        {
                            DeleteAssignment(groupItem.Tag);
                        }
                    }
                }
                else
                {
                    // The position is taken before removal so PopulateTreeView can select
                    // whichever entry takes its place.
                    deletedGroupIndex = tvTemplate.Items.IndexOf(tvItem.Parent);
                    deletedItemIndex = ((TreeViewItem)(tvItem.Parent)).Items.IndexOf(tvItem);

                    DeleteAssignment(tvItem.Tag);
                }
                PopulateTreeView();


            }
        }
    }
}
