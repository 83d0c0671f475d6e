/*
 * A WPF window for editing an aircraft template's four assignment lists: axes, hotkeys, override
 * Saitek events and auto scripts. It works on its own lists, which hold the same element objects
 * as the template. It writes them back into the template only when Save is pressed; Cancel just
 * closes. Adds come from a SelectFromCurrent dialog and deletes come from the tree selection, and
 * each is followed by a full rebuild of the tree. The delete handler stores the position of the
 * removed node in deletedGroupIndex and deletedItemIndex, and the rebuild reads those fields to
 * reselect that spot before resetting them.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using TormeLia.SaitekPanels;
using TormeLia.Scripting;

namespace TormeLia.Templates
{
    /// <summary>
    /// Interaction logic for TemplateEditor.xaml
    /// </summary>
    public partial class TemplateEditor : Window
    {
        /// <summary>
        /// Template being edited; its lists are changed only in BSave_Click.
        /// </summary>
        private AircraftConfiguration templ;

        /// <summary>
        /// Working lists that Add and Delete change; the template keeps its own lists untouched
        /// until Save copies these back.
        /// </summary>
        private List<GlobalAxis> axis = new List<GlobalAxis>();
        private List<GlobalHotkey> buttons = new List<GlobalHotkey>();
        private List<SaitekEvent> overrideSaitekEvents = new List<SaitekEvent>();
        private List<AutoScript> autoScripts = new List<AutoScript>();


        /// <summary>
        /// Running counter handed out to the hashcode field of axes and hotkeys and never reset, so
        /// within one editor every axis and hotkey gets its own number; for example 2 axes and 3
        /// buttons get 0,1 and 2,3,4, and the next added item gets 5.
        /// </summary>
        private int hashCode = 0;
        /// <summary>
        /// Set by bDeleteItem_Click and read once by PopulateTreeView; -1 means there is nothing to
        /// reselect.
        /// </summary>
        private int deletedGroupIndex = -1;
        private int deletedItemIndex = -1;

        public TemplateEditor(AircraftConfiguration templ)
        {
            // Must run before the constructor touches tvTemplate or bAddItem, which are created by
            // the XAML.
            InitializeComponent();
            this.templ = templ;
            Title = "Edit template <" + templ.aircraftId + ">";

            // The hashcode is written onto the template's own axis and hotkey objects, so the
            // numbering stays even if the editor is later cancelled.
            foreach (GlobalAxis ga in templ.axis) 
            {
                ga.hashcode = hashCode++;
                axis.Add(ga);
            }

            foreach (GlobalHotkey gb in templ.buttons)
            {
                gb.hashcode = hashCode++;
                buttons.Add(gb);
            }

            // Saitek events and auto scripts are not numbered.
            overrideSaitekEvents.AddRange(templ.overrideSaitekEvents);
            autoScripts.AddRange(templ.autoScripts);
            PopulateTreeView();
            
            if (MainWindow.Instance.currentConfig == null)
            {
                // if no aircraft is selected, disable the additem button.
                bAddItem.IsEnabled = false;
            }
        }

        /// <summary>
        /// Clears the tree and rebuilds four groups in a fixed order with group numbers 0 to 3. A
        /// group with no children is not added to the tree. If deletedGroupIndex equals a group
        /// number, that group header is selected first. Then the child at deletedItemIndex is
        /// selected if it still exists. For example, deleting item 1 of 3 selects the former item
        /// 2, which is now at index 1. Deleting item 2 of 3 finds no index 2, so the group header
        /// stays selected.
        /// </summary>
        private void PopulateTreeView()
        {
            tvTemplate.Items.Clear();
            int group = 0;
            int item = 0;

            TreeViewItem tvigA = new TreeViewItem();
            tvigA.Header = "Axis";
            if (deletedGroupIndex == group)
            {
                // select the item which was deleted last
                tvigA.IsSelected = true;
            }
            foreach (GlobalAxis ga in axis)
            {
                TreeViewItem tvia = new TreeViewItem();
                // An axis without an assignedAxis is shown as "not assigned".
                tvia.Header = ga.Action + " --> " + (ga.assignedAxis != null ? ga.assignedAxis.Label : "not assigned");
                tvia.Tag = ga;
                tvigA.Items.Add(tvia);
                if (deletedGroupIndex == group)
                {
                    // select the item which was deleted last
                    if (deletedItemIndex == item++)
                    {
                        tvia.IsSelected = true;
                    }
                }
            }

            // Empty groups are left out of the tree; IsExpanded is set either way.
            if (tvigA.Items.Count > 0)
                tvTemplate.Items.Add(tvigA);
            tvigA.IsExpanded = true;

            TreeViewItem tvigB = new TreeViewItem();
            tvigB.Header = "Buttons";
            // Group number and item counter are reset for each group.
            group = 1;
            item = 0;
            if (deletedGroupIndex == group)
            {
                // select the item which was deleted last
                tvigB.IsSelected = true;
            }
            foreach (GlobalHotkey gb in buttons)
            {
                TreeViewItem tvib = new TreeViewItem();
                tvib.Header = gb.Action + " --> " + gb.Assigned;
                tvib.Tag = gb;
                tvigB.Items.Add(tvib);
                if (deletedGroupIndex == group)
                {
                    // select the item which was deleted last
                    if (deletedItemIndex == item++)
                    {
                        tvib.IsSelected = true;
                    }
                }
            }
            if (tvigB.Items.Count > 0)
                tvTemplate.Items.Add(tvigB);
            tvigB.IsExpanded = true;

            TreeViewItem tvigC = new TreeViewItem();
            tvigC.Header = "Override Saitek Events";
            group = 2;
            item = 0;
            if (deletedGroupIndex == group)
            {
                // select the item which was deleted last
                tvigC.IsSelected = true;
            }
            foreach (SaitekEvent saitekEvent in overrideSaitekEvents)
            {
                TreeViewItem tvic = new TreeViewItem();
                // Saitek events are labelled only by their sevent value.
                tvic.Header = saitekEvent.sevent.ToString();
                tvic.Tag = saitekEvent;
                tvigC.Items.Add(tvic);
                if (deletedGroupIndex == group)
                {
                    // select the item which was deleted last
                    if (deletedItemIndex == item++)
                    {
                        tvic.IsSelected = true;
                    }
                }
            }
            if (tvigC.Items.Count > 0)
                tvTemplate.Items.Add(tvigC);
            tvigC.IsExpanded = true;

            TreeViewItem tvigD = new TreeViewItem();
            tvigD.Header = "Aircraft AutoScripts";
            group = 3;
            item = 0;
            if (deletedGroupIndex == group)
            {
                // select the item which was deleted last
                tvigD.IsSelected = true;
            }
            foreach (AutoScript autoScript in autoScripts)
            {
                TreeViewItem tvid = new TreeViewItem();
                // Auto scripts are labelled by their script id.
                tvid.Header = autoScript.scriptId;
                tvid.Tag = autoScript;
                tvigD.Items.Add(tvid);
                if (deletedGroupIndex == group)
                {
                    // select the item which was deleted last
                    if (deletedItemIndex == item++)
                    {
                        tvid.IsSelected = true;
                    }
                }
            }
            if (tvigD.Items.Count > 0)
                tvTemplate.Items.Add(tvigD);
            tvigD.IsExpanded = true;

            // Reset so that a later rebuild, such as one after an Add, does not reselect an old
            // position.
            deletedGroupIndex = -1;
            deletedItemIndex = -1;
        }

        /// <summary>
        /// Empties each template list and refills it from the working copy instead of assigning new
        /// lists, so any other code holding references to the template's lists sees the edited
        /// contents.
        /// </summary>
        private void BSave_Click(object sender, RoutedEventArgs e)
        {
            templ.axis.Clear();
            templ.axis.AddRange(axis);
            templ.buttons.Clear();
            templ.buttons.AddRange(buttons);
            templ.overrideSaitekEvents.Clear();
            templ.overrideSaitekEvents.AddRange(overrideSaitekEvents);
            templ.autoScripts.Clear();
            templ.autoScripts.AddRange(autoScripts);

            // Mark the configuration to be redrawn, as it may have changed
            Definitions.Instance.configChanged = true;

            Close();
        }

        /// <summary>
        /// Closes without copying anything back.
        /// </summary>
        private void BCancel_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Routes the object to the working list that matches its runtime type. Axes and hotkeys
        /// get the next counter value first. Null, or an object of any other type, is ignored.
        /// </summary>
        private void AddAssignment(object assi)
        {
            if (assi == null)
            {
                return;
            }
          
            if (assi is GlobalAxis)
            {
                ((GlobalAxis)assi).hashcode = hashCode++;
                axis.Add((GlobalAxis)assi);
            }

            if (assi is GlobalHotkey)
            {
                ((GlobalHotkey)assi).hashcode = hashCode++;
                buttons.Add((GlobalHotkey)assi);
            }

            if (assi is SaitekEvent)
            {
                overrideSaitekEvents.Add((SaitekEvent)assi);
            }

            if (assi is AutoScript)
            {
                autoScripts.Add((AutoScript)assi);
            }
        }

        /// <summary>
        /// Removes the object from the list that matches its type; List.Remove drops only the first
        /// equal element and does nothing when the object is absent, and null returns at once.
        /// </summary>
        private void DeleteAssignment(object assi)
        {
            if (assi == null)
            {
                return;
            }

            if (assi is GlobalAxis)
            {
                axis.Remove((GlobalAxis)assi);
            }

            if (assi is GlobalHotkey)
            {
                buttons.Remove((GlobalHotkey)assi);
            }

            if (assi is SaitekEvent)
            {
                overrideSaitekEvents.Remove((SaitekEvent)assi);
            }

            if (assi is AutoScript)
            {
                autoScripts.Remove((AutoScript)assi);
            }

        }

        /// <summary>
        /// A group header has no Tag, so selecting one asks for confirmation and then deletes every
        /// child's assignment. A selected leaf is deleted directly after its position is recorded.
        /// The tree is rebuilt in both cases, even if the user answered No.
        /// </summary>
        private void bDeleteItem_Click(object sender, RoutedEventArgs e)
        {
            if (tvTemplate.SelectedItem != null)
            {
                // The cast holds because PopulateTreeView fills the tree only with TreeViewItem
                // objects.
                TreeViewItem typ = (TreeViewItem)tvTemplate.SelectedItem;
                if (typ.Tag == null)
                {
                    if (MessageBox.Show("Really delete group " + typ.Header?.ToString() + "?", "Template editor", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                    {
                        foreach (TreeViewItem tvihigherTag in typ.Items)
                        {
                            DeleteAssignment(tvihigherTag.Tag);
                        }
                    }
                }
                else
                {
                    // remember parent node index and this node index in order to select this item again
                    // after deletion (same position), if any item remains
                    deletedGroupIndex = tvTemplate.Items.IndexOf(typ.Parent);
                    // deletedItemIndex is the child's index within its group node at the moment
                    // before deletion.
                    deletedItemIndex = ((TreeViewItem)typ.Parent).Items.IndexOf(typ);

                    DeleteAssignment(typ.Tag);
                }
                PopulateTreeView();
            }
        }

        /// <summary>
        /// Opens SelectFromCurrent as a modal child of this window; chosen items arrive through its
        /// OnItemSelected event rather than as a return value.
        /// </summary>
        private void BAddItem_Click(object sender, RoutedEventArgs e)
        {
            SelectFromCurrent sc = new SelectFromCurrent();
            sc.OnItemSelected += new SelectFromCurrent.ItemSelected(SelCurr_OnItemSelected);
            sc.Owner = this;
            sc.ShowDialog();
        }


        /// <summary>
        /// Each selection reported by the dialog is added at once and the tree is redrawn.
        /// </summary>
        private void SelCurr_OnItemSelected(object _args)
        {
            AddAssignment(_args);
            PopulateTreeView();
        }
    }
}
