/*
 * Edits the list of scripts that run automatically for one aircraft configuration. Each entry
 * names a user script by its id and carries a delay in milliseconds and a run-once or loop mode.
 * The combo box offers all user scripts in sorted order. Choosing a row loads its values into the
 * editors, and Add either updates the entry for the chosen script or appends a new one. Every
 * change sets the shared configChanged flag and redraws the list, and the delay box can be stepped
 * with the mouse wheel.
 */
using TormeLia.Scripting;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace TormeLia.Scripting
{
    /// <summary>
    /// Interaction logic for ManageAutoScripts.xaml
    /// </summary>
    public partial class ManageAutoScripts : Window
    {
        /// <summary>
        /// The configuration passed in is edited in place, so the caller sees the changes through
        /// the same object.
        /// </summary>
        private AircraftConfiguration myConfig;
        private AutoScript currentScript;

        public ManageAutoScripts(AircraftConfiguration config)
        {
            InitializeComponent();
            this.Loaded += ManageAutoScripts_Loaded;

            myConfig = config;
            this.Title = "Manage automated scripts for " + config.aircraftId;
            // create empty list if it does not already exist in config
            if (myConfig.autoScripts == null)
                myConfig.autoScripts = new List<AutoScript>();

            Definitions.Instance.UserScripts.Sort();
            foreach (Script item in Definitions.Instance.UserScripts)
            {
                cbScripts.Items.Add(item);
            }
            PopulateListbox();
        }

        private void ManageAutoScripts_Loaded(object sender, RoutedEventArgs e)
        {

        }

        private void PopulateListbox()
        {
            myConfig.autoScripts.Sort();
            // Clearing ItemsSource first makes the list box rebind, so its rows are rebuilt from
            // the freshly sorted contents of the list.
            lbScriptList.ItemsSource = null;
            lbScriptList.ItemsSource = myConfig.autoScripts;
        }

        private void CbScripts_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Reloads the selected entry only when the combo box now shows that entry's script,
            // which restores its stored delay and mode. Picking a different script leaves the
            // editors untouched, so their values can be applied to that script with Add.
            if (lbScriptList.SelectedItem != null && cbScripts.SelectedItem != null
                && ((Script)cbScripts.SelectedItem).scriptId.Equals(((AutoScript)lbScriptList.SelectedItem).scriptId))
                LoadItem((AutoScript)lbScriptList.SelectedItem);
        }

        private void LoadItem(AutoScript ascr)
        {
            // Select the right combobox item
            foreach (Script item in Definitions.Instance.UserScripts)
            {
                // Scripts are matched by scriptId, "group-label"; if no user script has the
                // entry's id, nothing in the editors changes.
                if (item.scriptId.Equals(ascr.scriptId))
                {
                    cbScripts.SelectedItem = item;
                    currentScript = ascr;
                    tbDelayValue.Text = ascr.delayMilliseconds.ToString();
                    // A mode other than LOOP or ONCE leaves both radio buttons as they were.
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
                // The step depends on where the pointer is: within 25 units of the text box's left
                // edge the value changes by 1, and elsewhere by 100.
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
                    // Single steps down stop at 50, and steps of 100 need a value of at least 200,
                    // so 250 becomes 150 while 120 stays 120.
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
                myConfig.autoScripts.Remove((AutoScript)lbScriptList.SelectedItem);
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
                // Delay text that is not a whole number cancels the add without a message.
                if (!int.TryParse(tbDelayValue.Text, out delay))
                    return;
                // Keeps at most one entry per script: an existing entry with the same id is
                // overwritten instead of duplicated.
                foreach (AutoScript item in myConfig.autoScripts)
                {
                    if (item.scriptId.Equals(scr.scriptId))
                    {
                        item.type = rbLoop.IsChecked.Value ? AUTOSCRIPT_TYPE.LOOP : AUTOSCRIPT_TYPE.ONCE;
                        item.delayMilliseconds = delay;
                        // Delays below 50 are stored as 50; for example, a typed 20 is saved as
                        // 50.
                        if (item.delayMilliseconds < 50)
                            item.delayMilliseconds = 50;
                        Definitions.Instance.configChanged = true;

                        PopulateListbox();

                        return;
                    }
                }

                // No entry exists for this script yet, so a new one is built from the editor
                // values.
                AutoScript newScr = new AutoScript();
                newScr.type = rbLoop.IsChecked.Value ? AUTOSCRIPT_TYPE.LOOP : AUTOSCRIPT_TYPE.ONCE;
                newScr.delayMilliseconds = delay;
                if (newScr.delayMilliseconds < 50)
                    newScr.delayMilliseconds = 50;
                newScr.scriptId = scr.scriptId;

                Definitions.Instance.configChanged = true;
                myConfig.autoScripts.Add(newScr);
                Definitions.Instance.configChanged = true;

                PopulateListbox();
            
            }
        }

        private void LbScriptList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Selecting a row fills the combo box, the delay box and the mode buttons from it.
            if (lbScriptList.SelectedItem != null)
                LoadItem((AutoScript)lbScriptList.SelectedItem);
    }
    }
}
