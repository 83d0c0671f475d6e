/*
 * Lists the aircraft configurations held in the shared Definitions profile, leaving out the one
 * for the current aircraft, and lets the user pick one to apply or delete. Choosing an entry
 * raises OnApplyAcConfig with the selected aircraft id and closes the window, and the subscriber
 * does the actual applying. Deleting removes the entry from configDb.acConfigs, marks the profile
 * as changed and rebuilds the list.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

namespace TormeLia.Templates {
    /// <summary>
    /// Interaction logic for ApplyConfig.xaml
    /// </summary>
    public partial class ApplyConfig : Window {
        public delegate void ApplyAcConfigDelegate(string configName);

        /// <summary>
        /// Raised with the selected aircraft id string; with no handler attached the window still
        /// closes and nothing is applied.
        /// </summary>
        public event ApplyAcConfigDelegate OnApplyAcConfig;

        private Definitions profile = Definitions.Instance;
        /// <summary>
        /// The configuration with this id is kept out of the list, so an aircraft cannot be offered
        /// its own configuration.
        /// </summary>
        private string currentAircraftId;

        public ApplyConfig(string currentAircraftId) {
            InitializeComponent();
            this.currentAircraftId = currentAircraftId;
            PopulateListBox();
        }

        private void BCancel_Click(object sender, RoutedEventArgs e) {
            Close();
        }

        /// <summary>
        /// Does nothing while no item is selected, so the window stays open; the double-click
        /// handler calls this with null arguments, which are never read.
        /// </summary>
        private void BSave_Click(object sender, RoutedEventArgs e) {
            if (lbTemplates.SelectedItem != null) {
                if (OnApplyAcConfig != null) {
                    OnApplyAcConfig(lbTemplates.SelectedItem.ToString());
                }
                Close();
            }
        }

        private void PopulateListBox() {
            lbTemplates.Items.Clear();
            List<string> sorting = new List<string>();
            foreach (AircraftConfiguration i in profile.configDb.acConfigs) {
                // String.Equals with no comparer, so the match is exact and case-sensitive: "a320"
                // is still listed when the current id is "A320".
                if (!i.aircraftId.Equals(currentAircraftId)) {
                    sorting.Add(i.aircraftId);
                }
            }

            // Default culture-aware string order, so "A320" is shown before "B737".
            sorting.Sort();
            foreach (var si in sorting) {
                lbTemplates.Items.Add(si);
            }
        }

        private void LbTemplates_MouseDoubleClick(object sender, MouseButtonEventArgs e) {
            BSave_Click(null, null);
        }

        private void BDelete_Click(object sender, RoutedEventArgs e) {
            if (lbTemplates.SelectedItem != null) {
                string t = lbTemplates.SelectedItem.ToString();
                // The id is looked up again in the profile, and if GetConfig returns null nothing
                // is deleted.
                AircraftConfiguration deleteAcfg = profile.GetConfig(t);
                if (deleteAcfg != null) {
                    if (MessageBox.Show("Do you really want to delete <" + deleteAcfg.aircraftId + ">?", "Warning", MessageBoxButton.YesNo) == MessageBoxResult.No) {
                        return;
                    }
                    profile.configDb.acConfigs.Remove(deleteAcfg);
                    profile.configChanged = true;
                    // Rebuilding from the updated collection removes the deleted id and clears the
                    // selection.
                    PopulateListBox();
                    lbTemplates.Focus();

                }
            }
        }
    }
}
