/*
 * A window that lists the stored aircraft configurations in a tree grouped by folder name, and
 * lets the user delete one or turn it into a clone. Leaf items carry their configuration in Tag,
 * which the button handlers read back; group nodes carry none and are ignored. Each change sets
 * the shared configChanged flag and rebuilds the whole tree from the database.
 */
using TormeLia.SimConnectDefinitions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace TormeLia.Database
{
    /// <summary>
    /// Interaction logic for ConfigManager.xaml
    /// </summary>
    public partial class ConfigManager : Window
    {
        /// <summary>
        /// The shared instance whose configDb list this window edits in place.
        /// </summary>
        private Definitions defi = Definitions.Instance;

        public ConfigManager() {
            InitializeComponent();
            PopulateTreeView();
        }

        private void PopulateTreeView() {
            tvProfiles.Items.Clear();
            Dictionary<string, List<TvHelper>> folderToItemMap = new Dictionary<string, List<TvHelper>>();
            foreach(AircraftConfiguration cfg in defi.configDb.acConfigs) {
                string airFileId = cfg.airFileId;
                if(airFileId != null) {
                    // Drops the file name: when a separator is found past position 0,
                    // "Aircraft\C172\c172.air" becomes "Aircraft\C172".
                    int j = airFileId.LastIndexOf(System.IO.Path.DirectorySeparatorChar);
                    if(j > 0) {
                        airFileId = airFileId.Substring(0, j);
                    }
                } else {
                    airFileId = cfg.aircraftId;
                }
                // Keeps the last component, so "Aircraft\C172" is grouped under "C172"; an
                // aircraft id with no separator is used whole.
                int i = airFileId.LastIndexOf(System.IO.Path.DirectorySeparatorChar);
                if(i >= 0) {
                    airFileId = airFileId.Substring(i + 1);
                }
                if(!folderToItemMap.ContainsKey(airFileId)) {
                    folderToItemMap.Add(airFileId, new List<TvHelper>());
                }
                string header = cfg.aircraftId;
                // Tags mark clones and entries that lack an air file, e.g. "C172 [CLONE]".
                if(cfg.loadFromMaster) {
                    header += " [CLONE]";
                }
                if(cfg.airFileId == null) {
                    header += " [!no reference!]";
                }
                folderToItemMap[airFileId].Add(new TvHelper(header, cfg));
            }
            // Groups sort by name, and the items within each group sort by header through
            // TvHelper.CompareTo.
            List<string> keys = new List<string>();
            keys.AddRange(folderToItemMap.Keys);
            keys.Sort();
            foreach(string s in keys) {
                TreeViewItem tvi = new TreeViewItem();
                tvi.Header = s;
                folderToItemMap[s].Sort();
                foreach(TvHelper tvh in folderToItemMap[s]) {
                    TreeViewItem tvc = new TreeViewItem();
                    tvc.Header = tvh.header;
                    tvc.Tag = tvh.cfg;
                    tvi.Items.Add(tvc);
                }
                tvProfiles.Items.Add(tvi);
            }
        }

        private void BCancel_Click(object sender, RoutedEventArgs e) {
            Close();
        }

        private void bClone_Click(object sender, RoutedEventArgs e) {
            if(tvProfiles.SelectedItem != null) {
                TreeViewItem tvi = (TreeViewItem)tvProfiles.SelectedItem;
                if(tvi.Tag != null) {
                    AircraftConfiguration cfg = (AircraftConfiguration)tvi.Tag;
                    // Only entries that have an air file and are not already clones can be cloned.
                    // The flag is set before the lookup and is rolled back if no configuration
                    // matches that air file.
                    if(cfg.airFileId != null && !cfg.loadFromMaster) {
                        // Clone from db
                        cfg.loadFromMaster = true;
                        if(defi.GetConfigByAirfileId(cfg.airFileId) == null) {
                            // Must be a temporary one... Do not clone
                            cfg.loadFromMaster = false;
                            return;
                        }
                        // Once cloned, the entry is cleared and flagged as changed, and the tree
                        // is redrawn to show the [CLONE] tag.
                        cfg.Clear();
                        defi.configChanged = true;
                        PopulateTreeView();
                    }
                }
            }
        }

        private void BDelete_Click(object sender, RoutedEventArgs e) {
            if(tvProfiles.SelectedItem != null) {
                TreeViewItem tvi = (TreeViewItem)tvProfiles.SelectedItem;
                if(tvi.Tag != null) {
                    AircraftConfiguration cfg = (AircraftConfiguration)tvi.Tag;
                    // Removes the entry from the shared list; nothing is saved here, the change is
                    // only flagged.
                    defi.configDb.acConfigs.Remove(cfg);
                    defi.configChanged = true;
                    PopulateTreeView();
                }
            }
        }
    }

        /// <summary>
        /// A sort helper keyed on the header alone, so two configurations with equal headers
        /// compare and test as equal.
        /// </summary>
        internal class TvHelper : IEquatable<TvHelper>, IComparable<TvHelper> {
            public string header;
            public AircraftConfiguration cfg;

            public TvHelper(string head, AircraftConfiguration acfg) {
                header = head;
                cfg = acfg;
            }

            public int CompareTo(TvHelper other) {
                return header.CompareTo(other.header);
            }

            public bool Equals(TvHelper other) {
                return header.Equals(other.header);
            }
        }
}
