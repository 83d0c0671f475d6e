/*
 * Lets the user assign B-variable mapping profiles to aircraft configurations and save the result.
 * The constructor builds one wrapper for each configuration not loaded from master and binds those
 * wrappers, together with a copy of the profile list, to the two list boxes. Map and clear change
 * only the wrappers in memory and set the unsaved flag. Save copies each wrapper's choice onto its
 * configuration and writes the configuration out, and close asks for confirmation while changes
 * are unsaved.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Threading;
using System.Collections.Concurrent;

using Microsoft.Win32;
using Microsoft.FlightSimulator.SimConnect;
using System.Runtime.InteropServices;
using SharpDX.DirectInput;

namespace TormeLia.MsfsBvarHook
{
    /// <summary>
    /// Interaction logic for ManageMappings.xaml
    /// </summary>
    public partial class ManageMappings : Window
    {
        private List<BVarMappingProfile> profList = new List<BVarMappingProfile>();
        private List<AcfgMapping> acList = new List<AcfgMapping>();
        private Definitions profile = Definitions.Instance;
        /// <summary>
        /// Map and clear set this flag and save resets it; close checks it to decide whether to ask
        /// before discarding edits.
        /// </summary>
        private Boolean doneSomething = false;
        
        public ManageMappings()
        {
            InitializeComponent();

            profList.AddRange(profile.bvarMappingsDB.mappingProfiles);

            foreach (AircraftConfiguration ac in profile.configDb.acConfigs)
            {
                // Configurations loaded from master get no wrapper, so they never appear here and
                // save leaves their profile guid as it is.
                if (!ac.loadFromMaster)
                {
                    AcfgMapping acm = new AcfgMapping();
                    acm.acCfg = ac;
                    acm.prof = profile.GetProfile(ac.bVarProfileGuid);
                    acList.Add(acm);
                }
            }

            // Sorted by AcfgMapping's own default comparison, which sets the order of the
            // right-hand list.
            this.acList.Sort();

            lbBvarProfs.ItemsSource = profList;
            lbAcConfigs.ItemsSource = acList;
        }

        private void PopulateListboxes()
        {
            lbBvarProfs.Items.Clear();
            foreach (BVarMappingProfile ev in profile.bvarMappingsDB.mappingProfiles)
            {
                lbBvarProfs.Items.Add(ev);
            }

            lbBvarProfs.Items.Clear();
            foreach (AircraftConfiguration dev in profile.configDb.acConfigs)
            {
                AcfgMapping acm = new AcfgMapping();
                acm.acCfg = dev;
                acm.prof = profile.GetProfile(dev.bVarProfileGuid);
                lbAcConfigs.Items.Add(acm);
            }
        }

        private void BClose_Click(object sender, RoutedEventArgs e)
        {
            if (doneSomething)
            {
                if (MessageBox.Show("There are unsaved changes!\nDo you really want to exit?", "Pending changes detected", MessageBoxButton.YesNo) == MessageBoxResult.No)
                {
                    return;
                }
            }
            Close();
        }

        private void BSave_Click(object sender, RoutedEventArgs e)
        {
            // A wrapper with no profile, whether cleared or never mapped, writes Guid.Empty, so
            // saving also stores the cleared state.
            foreach (AcfgMapping pm in acList)
            {
                if (pm.prof != null)
                {
                    pm.acCfg.bVarProfileGuid = pm.prof.guid;
                }
                else
                {
                    pm.acCfg.bVarProfileGuid = Guid.Empty;
                }
            }
            // Marks the configuration as changed before writing it; the unsaved flag is cleared
            // only after the write returns.
            profile.configChanged = true;
            profile.WriteXML();
            doneSomething = false;
            MessageBox.Show("Changes have been saved.", "AAO", MessageBoxButton.OK);
        }

        private void BClear_Click(object sender, RoutedEventArgs e)
        {
            if (lbAcConfigs.SelectedItem != null && lbAcConfigs.SelectedItem != null)
            {
                AcfgMapping pm1 = (AcfgMapping)(lbAcConfigs.SelectedItem);
                pm1.prof = null;
                doneSomething = true;

                // Detaching and reattaching both sources makes the list boxes rebuild their rows,
                // so the edited entry shows its new profile.
                lbBvarProfs.ItemsSource = null;
                lbAcConfigs.ItemsSource = null;
                lbBvarProfs.ItemsSource = profList;
                lbAcConfigs.ItemsSource = acList;
            }
            else
            {
                MessageBox.Show(@"You must select a device in the list to the right!");
            }
        }

        private void bMapTo_Click(object sender, RoutedEventArgs e)
        {
            // Needs a selection in both lists. The chosen profile replaces any profile the wrapper
            // held, and nothing is stored until save.
            if (lbAcConfigs.SelectedItem != null && lbAcConfigs.SelectedItem != null && lbBvarProfs.SelectedItem != null && lbBvarProfs.SelectedItem != null)
            {
                AcfgMapping pm1 = (AcfgMapping)(lbAcConfigs.SelectedItem);
                BVarMappingProfile bm = (BVarMappingProfile)(lbBvarProfs.SelectedItem);
                pm1.prof = bm;
                doneSomething = true;

                lbBvarProfs.ItemsSource = null;
                lbAcConfigs.ItemsSource = null;
                lbBvarProfs.ItemsSource = profList;
                lbAcConfigs.ItemsSource = acList;
            }
            else
            {
                MessageBox.Show(@"You must select a device in both lists!");
            }
        }
    }
}
