/*
 * Provides the windows for managing aircraft configuration templates, plus two small data classes.
 * EditTemplate lists, renames, deletes and opens the templates kept in the shared
 * Definitions.Instance.configDb.templates list, finding each one by matching the selected string
 * against aircraftId. ReplaceMerge and MergeSelector hand their result back to the caller through
 * events. MergeSelector works on a clone of a template, showing its buttons, axes, Saitek event
 * overrides and autoscripts as a checkable tree, and removes the unchecked entries before passing
 * the clone on. SelectFromCurrent shows the same four kinds of item from
 * MainWindow.Instance.currentConfig and reports the double-clicked one.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace TormeLia.Templates
{
    /// <summary>
    /// Interaction logic for EditTemplate.xaml
    /// </summary>
    public partial class EditTemplate : Window
    {
        /// <summary>
        /// The singleton profile is shared with the rest of the program, so renames and deletions
        /// here change the same template list that other code reads.
        /// </summary>
        Definitions profile = Definitions.Instance;

        public EditTemplate()
        {
            InitializeComponent();
            // The list box is filled after InitializeComponent because lbTemplates only exists
            // once the XAML has been loaded.
            PopulateListBox();
        }

        private void BCancel_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Rebuilds the list from scratch, holding only aircraftId strings sorted with the default
        /// string ordering. Every other handler therefore finds its template by comparing
        /// SelectedItem.ToString() with aircraftId, and the first template with that id is the one
        /// used.
        /// </summary>
        private void PopulateListBox()
        {
            lbTemplates.Items.Clear();
            List<string> items = new List<string>();

            foreach (AircraftConfiguration tc in profile.configDb.templates)
            {
                items.Add(tc.aircraftId);
            }
            items.Sort();
            foreach (var item in items)
            {
                lbTemplates.Items.Add(item);
            }
        }

        /// <summary>
        /// Copies the selected id into the text box so it can be edited and then applied with the
        /// rename button.
        /// </summary>
        private void LbTemplates_Selected(object sender, RoutedEventArgs e)
        {
            if (lbTemplates.SelectedItem != null)
            {
                tbName.Text = lbTemplates.SelectedItem.ToString();
            }
        }

        /// <summary>
        /// The rename needs a selection and non-empty text. If any template already carries the new
        /// id (case-sensitive Equals), it returns and changes nothing, and this also covers typing
        /// the unchanged name. Only the first template that matches the old id is renamed, and both
        /// aircraftId and airFileId are set to the new text.
        /// </summary>
        private void BRename_Click(object sender, RoutedEventArgs e)
        {
            if (lbTemplates.SelectedItem != null && tbName.Text != null && tbName.Text.Length > 0)
            {
                // make sure the new name doesn't exist in template list
                foreach (AircraftConfiguration tc in profile.configDb.templates)
                {
                    if (tc.aircraftId.Equals(tbName.Text))
                    {
                        return;
                    }
                }
                foreach (AircraftConfiguration tc in profile.configDb.templates)
                {
                    if (tc.aircraftId.Equals(lbTemplates.SelectedItem.ToString()))
                    {
                        tc.aircraftId = tbName.Text;
                        tc.airFileId = tbName.Text;
                        break;
                    }
                }
                // The list is rebuilt so it shows the new id and stays sorted; the previous
                // selection is lost.
                PopulateListBox();
            }
        }

        /// <summary>
        /// Only the first template whose id matches is considered, and the loop breaks whether or
        /// not the user confirms.
        /// </summary>
        private void BDelete_Click(object sender, RoutedEventArgs e)
        {
            if (lbTemplates.SelectedItem == null) return;
            foreach (AircraftConfiguration tc in profile.configDb.templates)
            {
                if (tc.aircraftId.Equals(lbTemplates.SelectedItem.ToString()))
                {
                    if( MessageBox.Show("Do you really want to delete <"+tc.aircraftId+">?","Delete Template", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                    {
                        // Removing from the list inside foreach is only possible because of the
                        // break below, which leaves before the enumerator would advance over the
                        // changed collection.
                        profile.configDb.templates.Remove(tc);
                        // The shared configChanged flag is raised only when a template has really
                        // been removed.
                        profile.configChanged = true;
                    }
                    break;
                }
            }
            PopulateListBox();
        }

        private void bEdit_Click(object sender, RoutedEventArgs e)
        {
            EditDetails();
        }

        private void OnItemMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            EditDetails();
        }

        /// <summary>
        /// Shared by the Edit button and the list double-click. It opens a modal TemplateEditor,
        /// owned by this window, for every template whose id matches the selection, passing the
        /// template object itself rather than its id. ShowDialog blocks until each editor closes.
        /// </summary>
        private void EditDetails()
        {
            if (lbTemplates.SelectedItem == null) return;

            foreach (AircraftConfiguration tc in profile.configDb.templates)
            {
                if (tc.aircraftId.Equals(lbTemplates.SelectedItem.ToString()))
                {
                    TemplateEditor te = new TemplateEditor(tc);
                    te.Owner = this;
                    te.ShowDialog();
                }
            }
        }

    }


    /// <summary>
    /// Pairs a template name with an overwrite flag; it has no behaviour of its own.
    /// </summary>
    public class ApplyTemplateCommObj
    {
        public string templateName;
        public bool overwrite;

        public ApplyTemplateCommObj(string templateName, bool overwrite )
        {
            this.templateName = templateName;
            this.overwrite = overwrite;
        }
    }

    /// <summary>
    /// Interaction logic for Replace Merge.xaml
    /// </summary>
    public partial class ReplaceMerge : Window
    {

        /// <summary>
        /// Subscribers receive true when Replace is clicked and false when Merge is clicked; Cancel
        /// closes the window without raising the event.
        /// </summary>
        public delegate void TemplateActionDelegate(bool replace);
        public event TemplateActionDelegate OnActionChosen;

        public ReplaceMerge()
        {
            InitializeComponent();
            this.Loaded += ReplaceMerge_Loaded;
        }

        private void ReplaceMerge_Loaded(object sender, RoutedEventArgs e)
        {
        }

        private void BReplace_Click(object sender, RoutedEventArgs e)
        {
            OnActionChosen(true);
            Close();
        }

        private void BMerge_Click(object sender, RoutedEventArgs e)
        {
            OnActionChosen(false);
            Close();
        }

        private void bCancel_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }

    /// <summary>
    /// Interaction logic for MergeSelector.xaml
    /// </summary>
    public partial class MergeSelector : Window
    {
        /// <summary>
        /// The cloned template that the tree is built from and that BMerge_Click prunes before
        /// handing it to subscribers.
        /// </summary>
        private AircraftConfiguration templateToMerge;

        public delegate void TemplateActionDelegate(AircraftConfiguration ttm);
        public event TemplateActionDelegate OnActionsChosen;

        /// <summary>
        /// Takes the template to merge, but the tree and the pruning operate on the clone made with
        /// the id "cloned", not on ttm.
        /// </summary>
        public MergeSelector(AircraftConfiguration ttm)
        {
            InitializeComponent();
            this.Loaded += ScriptExporter_Loaded;
            // Clone to allow for pruning
            this.templateToMerge = ttm.CloneTo("cloned");
        }

        /// <summary>
        /// Builds a two-level tree with group nodes for buttons, axes, Saitek event overrides and
        /// autoscripts. Every node starts checked, and a group is added only if it has children.
        /// Each child's Tag holds the template object it shows, which is how BMerge_Click later
        /// finds what to remove.
        /// </summary>
        private void ScriptExporter_Loaded(object sender, RoutedEventArgs e)
        {
            List<CheckableItem> tvList = new List<CheckableItem>();
            CheckableItem candic;      // temp candidate

            // Add Buttons
            candic = new CheckableItem();
            candic.Value = "Buttons";
            candic.IsChecked = true;
            candic.Children = new System.Collections.ObjectModel.ObservableCollection<CheckableItem>();

            // The counter carries on from the buttons into the axes, so their hashcodes do not
            // overlap: with three buttons numbered 0, 1 and 2, the first axis gets 3.
            int cc = 0;
            foreach (GlobalHotkey bb in templateToMerge.buttons)
            {
                bb.hashcode = cc++;     // shift number for different item types(buttons, axis, script)
                CheckableItem gameAxisCitem = new CheckableItem();
                gameAxisCitem.IsChecked = true;
                // A non-empty Label is shown as is. Otherwise the text is put together from the
                // events: down event A and up event B give "↓ A" then "↑ B" on a second line, and
                // a virtual key adds " (VK)". A button with only a virtual key shows "VK: "
                // followed by the key.
                if (bb.Label != null && bb.Label.Length > 0)
                {
                    gameAxisCitem.Value = bb.Label; 
                }
                else
                {
                    if (bb.downEvent != null) { gameAxisCitem.Value = "↓ " + bb.downEvent.DisplayString; }
                    if (bb.upEvent != null) 
                    {
                        if (gameAxisCitem.Value.Length == 0)
                        {
                            gameAxisCitem.Value = "↑ " + bb.upEvent.DisplayString;
                        }
                        else
                        {
                            gameAxisCitem.Value = gameAxisCitem.Value + "\n↑ " + bb.upEvent.DisplayString;
                        } 
                    }
                    if (bb.HasVirtualKey())
                    {
                        if (gameAxisCitem.Value.Length == 0)
                        {
                            gameAxisCitem.Value = "VK: " + bb.AssignedVirtualKey;
                        }
                        else
                        {
                            gameAxisCitem.Value += " (VK)";
                        }
                    }
                }

                gameAxisCitem.Tag = bb;
                candic.Children.Add(gameAxisCitem);
            }
            if (candic.Children.Count > 0)
            {
                tvList.Add(candic);
            }

            // Add Axis
            candic = new CheckableItem();
            candic.Value = "Axis";
            candic.IsChecked = true;
            candic.Children = new System.Collections.ObjectModel.ObservableCollection<CheckableItem>();
            foreach (GlobalAxis bb in templateToMerge.axis)
            {
                bb.hashcode = cc++;     // shift number for different item types(buttons, axis, script)
                CheckableItem gameAxisCitem = new CheckableItem();
                gameAxisCitem.IsChecked = true;
                if (bb.Label != null && bb.Label.Length > 0)
                {
                    gameAxisCitem.Value = bb.Label;
                }
                else
                {
                    // Like SelectFromCurrent, an axis without an assigned axis shows "not assigned".
                    gameAxisCitem.Value = bb.assignedAxis != null ? bb.assignedAxis.Label : "not assigned";
                }
                // When the assigned axis has a virtual key, the key text replaces the label chosen
                // above and gets an arrow prefix for UP, DOWN or BOTH. Any other trigger direction
                // leaves the bare key text.
                if (bb.assignedAxis != null && bb.assignedAxis.HasVirtualKey())
                {
                    gameAxisCitem.Value = bb.assignedAxis.AssignedVirtualKey;
                    switch (bb.assignedAxis.triggerDir)
                    {
                        case TRIGGER_DIRECTION.UP:
                            gameAxisCitem.Value = "↑ " + gameAxisCitem.Value;
                            break;
                        case TRIGGER_DIRECTION.DOWN:
                            gameAxisCitem.Value = "↓ " + gameAxisCitem.Value;
                            break;
                        case TRIGGER_DIRECTION.BOTH:
                            gameAxisCitem.Value = "↓↑ " + gameAxisCitem.Value;
                            break;
                    }
                }
                gameAxisCitem.Tag = bb;
                candic.Children.Add(gameAxisCitem);
            }
            if (candic.Children.Count > 0)
            {
                tvList.Add(candic);
            }

            // Add SaitekEvent overrides
            candic = new CheckableItem();
            candic.Value = "SaitekEvent override";
            candic.IsChecked = true;
            candic.Children = new System.Collections.ObjectModel.ObservableCollection<CheckableItem>();
            // Saitek overrides and autoscripts are given no hashcode; they are shown by
            // sevent.ToString() and by scriptId.
            foreach (TormeLia.SaitekPanels.SaitekEvent bb in templateToMerge.overrideSaitekEvents)
            {
                CheckableItem gameAxisCitem = new CheckableItem();
                gameAxisCitem.IsChecked = true;
                gameAxisCitem.Value = bb.sevent.ToString(); ;
                gameAxisCitem.Tag = bb;
                candic.Children.Add(gameAxisCitem);
            }
            if (candic.Children.Count > 0)
            {
                tvList.Add(candic);
            }

            // Add AutoScripts
            candic = new CheckableItem();
            candic.Value = "Autoscripts";
            candic.IsChecked = true;
            candic.Children = new System.Collections.ObjectModel.ObservableCollection<CheckableItem>();
            foreach (TormeLia.Scripting.AutoScript bb in templateToMerge.autoScripts)
            {
                CheckableItem gameAxisCitem = new CheckableItem();
                gameAxisCitem.IsChecked = true;
                gameAxisCitem.Value = bb.scriptId;
                gameAxisCitem.Tag = bb;
                candic.Children.Add(gameAxisCitem);
            }
            if (candic.Children.Count > 0)
            {
                tvList.Add(candic);
            }


            // if the template has a give FIPS layout, present toggle button
            if (templateToMerge.desktopGaugesTemplateGuid != Guid.Empty)
            {
                this.cbDesktopFipsLayout.IsChecked = true;
                this.cbDesktopFipsLayout.IsEnabled = true;
            }

            if (templateToMerge.webGaugesTemplateGuid != Guid.Empty)
            {
                this.cbWebFipsLayout.IsChecked = true;
                this.cbWebFipsLayout.IsEnabled = true;
            }

            // ItemsSource is assigned only after the list is complete, and BMerge_Click reads the
            // same list back through it.
            this.tvItems.ItemsSource = tvList;

        }

        private void Tmb_Closed(object sender, EventArgs e)
        {
            Close();
        }

        private void BClose_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Only each child's IsChecked is read here, never the group's own check state. An
        /// unchecked child is removed from whichever of the four lists matches the runtime type of
        /// its Tag, so the clone keeps only the checked items.
        /// </summary>
        private void BMerge_Click(object sender, RoutedEventArgs e)
        {
            // collapse returned object according to User selections
            foreach(CheckableItem parent in this.tvItems.ItemsSource)
            {
                if (parent.Children != null)
                {
                    foreach (CheckableItem child in parent.Children)
                    {
                        // if NOT selected, remove item from template
                        if (!child.IsChecked && child.Tag != null)
                        {
                            if (child.Tag is GlobalHotkey) { this.templateToMerge.buttons.Remove((GlobalHotkey)child.Tag); }
                            if (child.Tag is GlobalAxis) { this.templateToMerge.axis.Remove((GlobalAxis)child.Tag); }
                            if (child.Tag is TormeLia.SaitekPanels.SaitekEvent) { this.templateToMerge.overrideSaitekEvents.Remove((TormeLia.SaitekPanels.SaitekEvent)child.Tag); }
                            if (child.Tag is TormeLia.Scripting.AutoScript) { this.templateToMerge.autoScripts.Remove((TormeLia.Scripting.AutoScript)child.Tag); }
                        }
                    }
                }
            }

            // A layout GUID is cleared only when the template had one and the user unchecked its
            // box; disabled boxes are never consulted.
            if (templateToMerge.desktopGaugesTemplateGuid != Guid.Empty)
            {
                if (!this.cbDesktopFipsLayout.IsChecked.Value)
                {
                    this.templateToMerge.desktopGaugesTemplateGuid = Guid.Empty;
                }
            }

            if (templateToMerge.webGaugesTemplateGuid != Guid.Empty)
            {
                if (!this.cbWebFipsLayout.IsChecked.Value)
                {
                    this.templateToMerge.webGaugesTemplateGuid = Guid.Empty;
                }
            }

            // Subscribers get the pruned clone. With no subscriber the window simply closes and
            // the pruning has no effect outside it.
            if (OnActionsChosen != null) OnActionsChosen(this.templateToMerge);

            Close();
        }
    }


    /// <summary>
    /// We need to keep track of the index from SIMCONNECT to actually change the config
    /// </summary>
    public class TemplateDevice : IEquatable<TemplateDevice>
    {
        public int id { get; set; }
        public string name { get; set; }
        public Guid guid { get; set; }
        public TemplateDevice() { }
        public TemplateDevice(int id, string name) { this.id = id; this.name = name; }
        public TemplateDevice(int id, string name, Guid guid) { this.id = id; this.name = name; this.guid = guid; }
        
        // devices are compared by their GUID
        public bool Equals(TemplateDevice other)
        {
            return (this.guid == other.guid);
        }
    }

    /// <summary>
    /// Interaction logic for SelectFromCurrent.xaml
    /// </summary>
    public partial class SelectFromCurrent : Window
    {
        /// <summary>
        /// The tree is built once, from MainWindow.Instance.currentConfig at construction, and it
        /// is not refreshed if that configuration changes while the window is open.
        /// </summary>
        public delegate void ItemSelected(object _args);
        public event ItemSelected OnItemSelected;

        public SelectFromCurrent()
        {
            InitializeComponent();
            PopulateTreeView();
        }

        /// <summary>
        /// The Tag of the selected item goes to subscribers as a GlobalAxis, GlobalHotkey,
        /// SaitekEvent or AutoScript. Group headers have no Tag, so double-clicking one passes
        /// null. The cast works because the tree is filled directly with TreeViewItem objects, and
        /// the window stays open afterwards.
        /// </summary>
        private void OnItemMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (tvTemplate.SelectedItem != null && OnItemSelected != null) 
            {
                OnItemSelected(((TreeViewItem)tvTemplate.SelectedItem).Tag);
            }
        }

        private void PopulateTreeView()
        {
            tvTemplate.Items.Clear();
            System.Windows.Controls.TreeViewItem t; 
            System.Windows.Controls.TreeViewItem g;

            // add axis
            g = new System.Windows.Controls.TreeViewItem { Header = "Axis" };

            // An axis shows as its Action and then either the assigned axis label or "not
            // assigned".
            foreach (GlobalAxis ga in MainWindow.Instance.currentConfig.axis)
            {
                t = new System.Windows.Controls.TreeViewItem()
                {
                    Header = ga.Action + " --> " + (ga.assignedAxis != null ? ga.assignedAxis.Label : "not assigned"),
                    Tag = ga
                };
                g.Items.Add(t);
            }

            if (g.Items.Count > 0)
            {
                tvTemplate.Items.Add(g);
            }
            // The group is expanded even when it was left out of the tree for having no items.
            g.IsExpanded = true;

            // add buttons
            g = new System.Windows.Controls.TreeViewItem { Header = "Buttons" };

            // A button shows as its Action and then its Assigned text.
            foreach (GlobalHotkey ga in MainWindow.Instance.currentConfig.buttons)
            {
                t = new System.Windows.Controls.TreeViewItem()
                {
                    Header = ga.Action + " --> " + ga.Assigned,
                    Tag = ga
                };
                g.Items.Add(t);
            }

            if (g.Items.Count > 0)
            {
                tvTemplate.Items.Add(g);
            }
            g.IsExpanded = true;

            // add SaitekEvent overrides

            g = new System.Windows.Controls.TreeViewItem { Header = "Override Saitek Events" };

            // Saitek overrides show only sevent.ToString(), so two overrides of the same event
            // look alike and are told apart only by their Tag.
            foreach (TormeLia.SaitekPanels.SaitekEvent ga in MainWindow.Instance.currentConfig.overrideSaitekEvents)
            {
                t = new System.Windows.Controls.TreeViewItem()
                {
                    Header = ga.sevent.ToString(),
                    Tag         = ga
                };
                g.Items.Add(t);
            }

            if (g.Items.Count > 0)
            {
                tvTemplate.Items.Add(g);
            }
            g.IsExpanded = true;

            // add AutoScripts

            g = new System.Windows.Controls.TreeViewItem { Header = "Aircraft AutoScripts" };

            // Autoscripts show by scriptId alone, and the tree selection is what identifies the
            // exact object passed on.
            foreach (TormeLia.Scripting.AutoScript ga in MainWindow.Instance.currentConfig.autoScripts)
            {
                t = new System.Windows.Controls.TreeViewItem()
                {
                    Header = ga.scriptId,
                    Tag = ga
                };
                g.Items.Add(t);
            }

            if (g.Items.Count > 0)
            {
                tvTemplate.Items.Add(g);
            }
            g.IsExpanded = true;
        }

        private void BCancel_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

    }
}
