/*
 * Stores a copy of the given aircraft configuration as a template in the shared profile. The name
 * is either one the user types or that of an existing template selected in the list. Typing in the
 * name box clears the list selection, so the selected item is used only while no new text has been
 * typed. A template with the same id is replaced after a Yes/No confirmation, and templates can
 * also be deleted from the list.
 */
using TormeLia.Properties;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace TormeLia.Templates {
    /// <summary>
    /// Interaction logic for NewTemplate.xaml
    /// </summary>
    public partial class NewTemplate : Window {
        private Definitions profile = Definitions.Instance;
        /// <summary>
        /// Holds the result of acfg.CloneTo(""); this object, not acfg, is renamed and added to the
        /// templates.
        /// </summary>
        private AircraftConfiguration currentConfig;
        public NewTemplate(AircraftConfiguration acfg) {
            this.currentConfig = acfg.CloneTo("");
            InitializeComponent();
            PopulateListBox();
        }

        private void BCancel_Click(object sender, RoutedEventArgs e) {
            Close();
        }

        /// <summary>
        /// Example: with "Base" selected the id is "Base", the existing template is found, and
        /// after Yes it is removed and the copy is added under "Base". With no selection and blank
        /// text the method ends at the message box.
        /// </summary>
        private void BSave_Click(object sender, RoutedEventArgs e) {
            string acfgId = tbTemplateName.Text;
            if (lbTemplates.SelectedItem != null) {
                acfgId = lbTemplates.SelectedItem.ToString();
            } else {
                if (acfgId == null || acfgId.Trim().Length == 0) {
                    // An OK-only box returns OK, so a blank or whitespace-only name always ends
                    // the save here.
                    if (MessageBox.Show("Please enter a unique name for the template", "Warning", MessageBoxButton.OK) == MessageBoxResult.OK) {
                        return;
                    }
                }
                if (tbTemplateName.Text != null && tbTemplateName.Text.Trim().Length > 0) {
                    acfgId = tbTemplateName.Text;
                }
            }
            // Lookup by the final id; a hit means the existing template is replaced rather than
            // duplicated.
            AircraftConfiguration testTemplate = profile.GetTemplate(acfgId);
            if (testTemplate != null) {
                if (MessageBox.Show("Do you really want to overwrite <" + testTemplate.aircraftId + ">?", "Warning", MessageBoxButton.YesNo) == MessageBoxResult.No) {
                    return;
                }
                // Removed before the add below, so the list keeps only one template per id.
                profile.configDb.templates.Remove(testTemplate);
            }
            currentConfig.aircraftId = acfgId;
            currentConfig.airFileId = acfgId; //to prevent adding following this template addition
            profile.configDb.templates.Add(currentConfig);
            // Marks the shared profile as modified.
            profile.configChanged = true;

            Close();
        }

        private void PopulateListBox() {
            lbTemplates.Items.Clear();
            List<string> sorting = new List<string>();
            foreach (AircraftConfiguration i in profile.configDb.templates) {
                sorting.Add(i.aircraftId);
            }

            sorting.Sort();
            foreach (var si in sorting) {
                lbTemplates.Items.Add(si);
            }
        }

        private void BDelete_Click(object sender, RoutedEventArgs e) {
            if (lbTemplates.SelectedItem != null) {
                string t = lbTemplates.SelectedItem.ToString();
                AircraftConfiguration deleteAcfg = profile.GetTemplate(t);
                if (deleteAcfg != null) {
                    if (MessageBox.Show("Do you really want to delete <" + deleteAcfg.aircraftId + ">?", "Warning", MessageBoxButton.YesNo) == MessageBoxResult.No) {
                        return;
                    }
                    profile.configDb.templates.Remove(deleteAcfg);
                    profile.configChanged = true;
                    PopulateListBox();
                    // After a deletion the list is rebuilt and focus goes to the name box, ready
                    // for a new name.
                    tbTemplateName.Focus();
                }
            }

        }

        /// <summary>
        /// Clears the selection on every text change, so Save uses the typed name; selecting an
        /// item after typing makes Save use that item instead.
        /// </summary>
        private void tbTemplateName_TextChanged(object sender, TextChangedEventArgs e) {
            lbTemplates.SelectedItem = null;
        }
    }
}
