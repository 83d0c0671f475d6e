/*
 * Runs the same layout-template workflow for web FIPs: templates live in the profile's
 * WebFipTemplates list and are filled from the Clone() result of each active WebFip's definition,
 * while still using the DesktopFipTemplate type. Load raises OnApplyLayout with the selected
 * template and closes the window. Save adds a template and refreshes the list, and Delete removes
 * one from both the profile list and the list box. Overwrite replaces a template's FIP list in
 * place and closes. Nothing here writes the profile to storage.
 */
using TormeLia.Helpers;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace TormeLia.VirtualGauges
{
    /// <summary>
    /// Interaction logic for WebFIPTemplateManager.xaml
    /// </summary>
    public partial class WebFIPTemplateManager : Window
    {
        public delegate void ApplyLayoutDelegate(DesktopFipTemplate template);
        public event ApplyLayoutDelegate OnApplyLayout;

        private Definitions profile = Definitions.Instance;
        /// <summary>
        /// Replaced by the caller's list in the constructor, and read as it stands when saving or
        /// overwriting.
        /// </summary>
        private List<WebFip> activeFips = new List<WebFip>();

        public WebFIPTemplateManager(List<WebFip> afi)
        {
            InitializeComponent();
            this.activeFips = afi;
            PopulateListBox();
        }

        private void BLoad_Click(object sender, RoutedEventArgs e)
        {
            if (lbTemplates.SelectedItem != null)
            {
                OnApplyLayout?.Invoke((DesktopFipTemplate)lbTemplates.SelectedItem);
            }
            // Closes whether or not a template was selected; with no selection, no event fires.
            this.Close();
        }

        private void BSave_Click(object sender, RoutedEventArgs e)
        {
            DesktopFipTemplate dft = new DesktopFipTemplate();
            dft.guid = Guid.NewGuid();
            dft.title = new InputBox("Please enter name for layout").ShowDialog();
            // A null or empty name abandons the save and leaves the window open.
            if (dft.title != null && dft.title.Length > 0)
            {
                dft.FipsList = new List<DesktopFipDef>();
                foreach (WebFip dp in activeFips)
                {
                    dft.FipsList.Add(dp.myDefinition.Clone());
                }
                profile.WebFipTemplates.Add(dft);
                PopulateListBox();
            }
        }

        private void BCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void BDelete_Click(object sender, RoutedEventArgs e)
        {
            if (lbTemplates.SelectedItem != null)
            {
                DesktopFipTemplate dft = (DesktopFipTemplate)lbTemplates.SelectedItem;
                if (MessageBox.Show("Do you really want to delete <" + dft.title + ">?", "", MessageBoxButton.YesNo)
                    == MessageBoxResult.Yes)
                {
                    profile.WebFipTemplates.Remove(dft);
                    // Removed directly from the list box instead of rebuilding the box from the
                    // profile.
                    lbTemplates.Items.Remove(dft);
                }
            }
        }

        private void PopulateListBox()
        {
            lbTemplates.Items.Clear();
            foreach (DesktopFipTemplate dft in profile.WebFipTemplates)
            {
                lbTemplates.Items.Add(dft);
            }
        }

        private void BOverwrite_Click(object sender, RoutedEventArgs e)
        {
            if (lbTemplates.SelectedItem != null)
            {
                DesktopFipTemplate dft = (DesktopFipTemplate)lbTemplates.SelectedItem;
                if (MessageBox.Show("Do you really want to overwrite <" + dft.title + ">?", "", MessageBoxButton.YesNo)
                    == MessageBoxResult.Yes)
                {
                    // The guid and title stay the same; only the stored FIP definitions are
                    // swapped for the current ones.
                    dft.FipsList.Clear();
                    foreach (WebFip dp in activeFips)
                    {
                        dft.FipsList.Add(dp.myDefinition.Clone());
                    }
                    this.Close();
                }
            }
        }
    }
}
