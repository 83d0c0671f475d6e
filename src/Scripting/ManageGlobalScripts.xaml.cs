/*
 * Edits the profile-wide list of automatic scripts held in Definitions.GlobalScripts. Each entry
 * refers to a user script by its "group-label" id and carries a delay in milliseconds and a once
 * or loop mode. Selecting an entry loads it into the combo box, delay box and radio buttons. Add
 * writes those values back to the entry for the chosen script or appends a new entry, and Remove
 * drops the selected entry. Every edit marks the shared configuration as changed and rebuilds the
 * list.
 */
using TormeLia.Scripting;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace TormeLia.Scripting
{
    /// <summary>
    /// Interaction logic for ManageGlobalScripts.xaml
    /// </summary>
    public partial class ManageGlobalScripts : Window
    {
        /// <summary>
        /// Shared singleton, so edits here change the global list that the rest of the program
        /// reads.
        /// </summary>
        private Definitions profile = Definitions.Instance;

        public ManageGlobalScripts()
        {
            InitializeComponent();
            this.Loaded += ManageGlobalScripts_Loaded;

            Definitions.Instance.UserScripts.Sort();
            foreach (Script item in Definitions.Instance.UserScripts)
            {
                cbScripts.Items.Add(item);
            }
            PopulateListbox();
        }

        private void ManageGlobalScripts_Loaded(object sender, RoutedEventArgs e)
        {

        }

        private void PopulateListbox()
        {
            profile.GlobalScripts.Sort();
            // Detaching and reattaching the source makes the list box rebuild its rows from the
            // re-sorted list.
            lbScriptList.ItemsSource = null;
            lbScriptList.ItemsSource = profile.GlobalScripts;
        }

        /// <summary>
        /// Picking a script in the combo box reloads the selected list entry only when the picked
        /// script is that entry's script.
        /// </summary>
        private void CbScripts_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (lbScriptList.SelectedItem != null && cbScripts.SelectedItem != null
                && ((Script)cbScripts.SelectedItem).scriptId.Equals(((AutoScript)lbScriptList.SelectedItem).scriptId))
                LoadItem((AutoScript)lbScriptList.SelectedItem);
        }

        private void LoadItem(AutoScript ascr)
        {
            // Select the right combobox item
            foreach (Script item in Definitions.Instance.UserScripts)
            {
                // Entry and script are paired by id; an entry whose script no longer exists loads
                // nothing.
                if (item.scriptId.Equals(ascr.scriptId))
                {
                    cbScripts.SelectedItem = item;
                    tbDelayValue.Text = ascr.delayMilliseconds.ToString();
                    // Both radio buttons are set explicitly in each case; any other mode value
                    // keeps the current choice.
                    if (ascr.type == AUTOSCRIPT_TYPE.LOOP)
                    {
                        rbSingle.IsChecked = false;
                        rbLoop.IsChecked = true;
                    }
                    if (ascr.type == AUTOSCRIPT_TYPE.ONCE)
                    {
                        rbSingle.IsChecked = true;
                        rbLoop.IsChecked = false;
                    }
                    break;
                }
            }
        }

        private void TbDelayValue_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            Point p = Mouse.GetPosition((TextBox)sender);

            // Does nothing if the text box holds anything that is not a whole number.
            int oldA;
            if (!int.TryParse(tbDelayValue.Text, out oldA))
                return;
            if (e.Delta > 0)
            {
                // With the pointer within 25 units of the left edge the step is 1, and further
                // right it is 100; wheel up adds and wheel down subtracts.
                if (p.X < 25)
                {
                    oldA += 1;
                }
                else
                {
                    oldA += 100;
                }
            }
            if (e.Delta < 0)
            {
                if (p.X < 25)
                {
                    // Lower limits apply: single steps stop at 50, and steps of 100 need at least
                    // 200. So 199 wheeled down on the right is unchanged, and 300 becomes 200.
                    if (oldA >= 51)
                    {
                        oldA -= 1;
                    }
                }
                else if (oldA >= 200)
                {
                    oldA -= 100;
                }
            }
            tbDelayValue.Text = oldA.ToString();
        }

        private void BClose_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void BKeyRemove_Click(object sender, RoutedEventArgs e)
        {
            if (lbScriptList.SelectedItem != null)
            {
                // The selected instance itself is removed from the global list.
                profile.GlobalScripts.Remove((AutoScript)lbScriptList.SelectedItem);
                Definitions.Instance.configChanged = true;

                PopulateListbox();
            }
        }

        private void BKeyAdd_Click(object sender, RoutedEventArgs e)
        {
            if (cbScripts.SelectedItem != null)
            {
                Script scr = (Script)cbScripts.SelectedItem;
                int delay;
                // A delay box that does not parse as a whole number makes Add do nothing.
                if (!int.TryParse(tbDelayValue.Text, out delay))
                    return;
                // An entry that already names the chosen script is updated in place, which keeps
                // one entry per script.
                foreach (AutoScript item in profile.GlobalScripts)
                {
                    if (item.scriptId.Equals(scr.scriptId))
                    {
                        item.type = rbLoop.IsChecked.Value ? AUTOSCRIPT_TYPE.LOOP : AUTOSCRIPT_TYPE.ONCE;
                        // Typed values below 50 are raised to 50; non-numeric text adds nothing.
                        item.delayMilliseconds = delay;
                        if (item.delayMilliseconds < 50)
                            item.delayMilliseconds = 50;
                        Definitions.Instance.configChanged = true;

                        PopulateListbox();

                        return;
                    }
                }

                // Otherwise a fresh entry is appended; for example, loop mode with a typed delay
                // of 10 gives a LOOP entry of 50 ms.
                AutoScript newScr = new AutoScript();
                newScr.type = rbLoop.IsChecked.Value ? AUTOSCRIPT_TYPE.LOOP : AUTOSCRIPT_TYPE.ONCE;
                newScr.delayMilliseconds = delay;
                if (newScr.delayMilliseconds < 50)
                    newScr.delayMilliseconds = 50;
                newScr.scriptId = scr.scriptId;

                Definitions.Instance.configChanged = true;
                profile.GlobalScripts.Add(newScr);
                Definitions.Instance.configChanged = true;

                PopulateListbox();
            }
        }

        private void LbScriptList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Only an actual selection is loaded into the editors.
            if (lbScriptList.SelectedItem != null)
                LoadItem((AutoScript)lbScriptList.SelectedItem);
        }
    }
}
