/*
 * Shows the sorted names of every template in the shared profile and reports the chosen one
 * through OnApplyAcTemplate as an ApplyTemplateCommObj carrying the name and an overwrite flag.
 * When the configuration passed to the constructor holds data, a modal ReplaceMerge dialog asks
 * which action to take, and its callback raises the event. Otherwise overwrite is passed as true
 * straight away. The window also stores its position in application settings when closing and
 * restores it once loaded.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

namespace TormeLia.Templates {
    /// <summary>
    /// Interaction logic for ApplyTemplate.xaml
    /// </summary>
    public partial class ApplyTemplate : Window {
        public delegate void ApplyAcTemplateDelegate(ApplyTemplateCommObj templ);

        public event ApplyAcTemplateDelegate OnApplyAcTemplate;

        private Definitions profile = Definitions.Instance;

        /// <summary>
        /// Set once in the constructor from source.isEmpty; later changes to source are not seen,
        /// since the object itself is not kept.
        /// </summary>
        private bool sourceContainsData = false;

        public ApplyTemplate(AircraftConfiguration source) {
            InitializeComponent();
            PopulateListBox();
            if (!source.isEmpty) {
                sourceContainsData = true;
            }
            // Handlers are attached in the constructor so both run for every show and close of
            // this window.
            this.Loaded += ApplyTemplate_Loaded;
            this.Closing += ApplyTemplate_Closing;
        }

        /// <summary>
        /// Any exception while writing or saving the settings is swallowed, so closing the window
        /// always goes ahead.
        /// </summary>
        private void ApplyTemplate_Closing(object sender, CancelEventArgs e) {
            try {
                Properties.Settings.Default.ApplyTemplateWindowLocationLeft = this.Left;
                Properties.Settings.Default.ApplyTemplateWindowLocationTop = this.Top;
                Properties.Settings.Default.Save();
            } catch { }
        }

        /// <summary>
        /// Restores the last saved position; if reading the settings throws, the window falls back
        /// to being centred on its owner.
        /// </summary>
        private void ApplyTemplate_Loaded(object sender, RoutedEventArgs e) {
            try {
                this.WindowStartupLocation = WindowStartupLocation.Manual;
                this.Left = Properties.Settings.Default.ApplyTemplateWindowLocationLeft;
                this.Top = Properties.Settings.Default.ApplyTemplateWindowLocationTop;
            } catch {
                this.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            }
        }

        private void BCancel_Click(object sender, RoutedEventArgs e) {
            Close();
        }

        /// <summary>
        /// Without a selection or without a subscriber nothing happens and the window stays open.
        /// </summary>
        private void BSave_Click(object sender, RoutedEventArgs e) {
            if (lbTemplates.SelectedItem != null) {
                if (OnApplyAcTemplate != null) {
                    if (sourceContainsData) {
                        ReplaceMerge rmDlg = new ReplaceMerge();
                        rmDlg.OnActionChosen += RmDlg_OnActionChosen;
                        rmDlg.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                        rmDlg.Owner = this;
                        // Modal; this window closes only if ReplaceMerge raises OnActionChosen,
                        // and otherwise it stays open with its selection intact.
                        rmDlg.ShowDialog();
                    } else {
                        ApplyTemplateCommObj templ = new ApplyTemplateCommObj(lbTemplates.SelectedItem.ToString(), true);//emtpy template always overwrites
                        OnApplyAcTemplate(templ);
                        Close();
                    }
                }
            }
        }

        private void RmDlg_OnActionChosen(bool overwrite) {
            // The template name is read from the list here, after the modal dialog returns, rather
            // than being passed along from BSave_Click.
            ApplyTemplateCommObj templ = new ApplyTemplateCommObj(lbTemplates.SelectedItem.ToString(), overwrite);
            OnApplyAcTemplate(templ);
            Close();
        }

        /// <summary>
        /// Unlike the configuration list, every template is listed with no exclusion, sorted in
        /// default string order.
        /// </summary>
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

        /// <summary>
        /// Double-click acts as the Save button; the null sender and arguments are never read.
        /// </summary>
        private void LbTemplates_MouseDoubleClick(object sender, MouseButtonEventArgs e) {
            BSave_Click(null, null);
        }
    }
}
