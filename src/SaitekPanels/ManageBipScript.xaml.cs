/*
 * Builds and keeps BIP LED scripts from 24 BipScriptItem rows, one for each LED 0 to 23. On save
 * or update it joins the rows' script text under the chosen BIP number, and it fills every row
 * from a script picked in the list. currentScript is set on selection and after a save or update
 * box closes, is cleared on delete, and gates Update. Scripts are stored through Definitions and
 * listed only if their group is "Saitek BIP scripts".
 */
using System.Windows;
using System.Windows.Controls;
using TormeLia.Scripting;
using System.Collections.Generic;

namespace TormeLia.SaitekPanels
{
    /// <summary>
    /// Interaction logic for ManageBipScript.xaml
    /// </summary>
    public partial class ManageBipScript : Window
    {
        private Definitions profile = Definitions.Instance;
        private Script currentScript;
        private Script newScr;

        public ManageBipScript(int numBips)
        {
            InitializeComponent();
            InitScriptCombobox();
            // Offers BIP numbers 0 to numBips - 1 and preselects 0.
            for (int i = 0; i < numBips; i++)
            {
                cbBIPs.Items.Add(i.ToString());
            }
            cbBIPs.SelectedIndex = 0;

            for (int i = 0; i < 24; i++)
            {
                itemPanel.Children.Add(new BipScriptItem(i));
            }
        }

        private void InitScriptCombobox()
        {
            cbScripts.Items.Clear();
            // Sorts UserScripts, but the list is filled from BipScripts in their stored order,
            // keeping only the BIP group.
            Definitions.Instance.UserScripts.Sort();
            foreach (Script scr in Definitions.Instance.BipScripts)
            {
                if (scr.group.Equals("Saitek BIP scripts"))
                    cbScripts.Items.Add(scr);
            }
        }

        private void BCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void CbBipScripts_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (this.cbScripts.SelectedItem != null)
            {
                Script scr = (Script)cbScripts.SelectedItem;
                foreach (BipScriptItem item in this.itemPanel.Children)
                {
                    item.Populate(scr);
                }
                currentScript = scr;
                tbScriptname.Text = scr.label;
                bUpdate.IsEnabled = true;
            }
        }

        private void BSaveNew_Click(object sender, RoutedEventArgs e)
        {
            string txt = "";
            int bip = int.Parse(cbBIPs.SelectedItem.ToString());
            // Rows with no script text add nothing; each kept row is followed by a space, which is
            // trimmed off before storing.
            foreach (BipScriptItem item in this.itemPanel.Children)
            {
                string str = item.GetScriptText(bip);
                if (str != null && str.Length > 0)
                    txt += item.GetScriptText(bip) + " ";
            }
            if (tbScriptname.Text != null && tbScriptname.Text.Length > 0 && txt != null && txt.Length > 0)
            {
                // This is a substring test: saving is refused whenever the name appears anywhere
                // in the joined text, for example a script named "1" when any row uses color 1.
                if (txt.Contains(tbScriptname.Text))
                {
                    new TimedMessageBox("Script cannot call itself!", 3) { Owner = this }.ShowDialog();
                    return;
                }
                newScr = new Script();
                newScr.label = tbScriptname.Text;
                newScr.group = "Saitek BIP scripts";
                newScr.script = txt.Replace("·", " ").Trim();
                // A false result from AddNewScript is shown as a duplicate name; the list is
                // refreshed only after the "saved" box closes, through Tmb_Closed.
                if (Definitions.Instance.AddNewScript(newScr))
                {
                    TimedMessageBox tmb = new TimedMessageBox("Script saved", 2) { Owner = this };
                    tmb.Closed += Tmb_Closed;
                    tmb.ShowDialog();
                }
                else
                    new TimedMessageBox("Duplicate script name, please choose another one!", 3) { Owner = this }.ShowDialog();
            }
            else
                new TimedMessageBox("Script name or code empty - not saved", 3) { Owner = this }.ShowDialog();
        }

        private void Tmb_Closed(object sender, System.EventArgs e)
        {
            // Makes the saved or updated script current so Update targets it next, then rebuilds
            // the list.
            currentScript = newScr;
            InitScriptCombobox();
        }

        private void BUpdate_Click(object sender, RoutedEventArgs e)
        {
            // Update needs a script chosen from the list or just saved.
            if (this.currentScript == null)
                return;
            string txt = "";
            int bip = int.Parse(cbBIPs.SelectedItem.ToString());
            foreach (BipScriptItem item in this.itemPanel.Children)
            {
                string str = item.GetScriptText(bip);
                if (str != null && str.Length > 0)
                    txt += item.GetScriptText(bip) + " ";
            }
            if (tbScriptname.Text != null && tbScriptname.Text.Length > 0 && txt != null && txt.Length > 0)
            {
                if (txt.Contains(tbScriptname.Text))
                {
                    new TimedMessageBox("Script cannot call itself!", 3) { Owner = this }.ShowDialog();
                    return;
                }
                Script scr = new Script();
                scr.label = tbScriptname.Text;
                scr.group = "Saitek BIP scripts";
                scr.script = txt.Replace("·", " ").Trim();
                newScr = scr;
                // Replaced under the id it had when loaded, so renaming in the name box takes
                // effect here.
                Definitions.Instance.UpdateScript(currentScript.scriptId, scr);
                TimedMessageBox tmb = new TimedMessageBox("Script updated", 2);
                tmb.Closed += Tmb_Closed;
                tmb.Owner = this;
                tmb.ShowDialog();
            }
        }

        private void BDelete_Click(object sender, RoutedEventArgs e)
        {
            if (tbScriptname.Text != null && tbScriptname.Text.Length > 0 && this.currentScript != null)
            {
                // Deletes by the name in the text box, which may differ from currentScript's label
                // if it was edited.
                if (MessageBox.Show("Do you really want to delete <" + tbScriptname.Text + ">?", "AxisAndOhs", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                {
                    string deletedName = tbScriptname.Text;
                    Definitions.Instance.DeleteScript(deletedName);
                    currentScript = null;
                    bUpdate.IsEnabled = false;
                    tbScriptname.Text = "";
                    foreach (Script scr in cbScripts.Items)
                    {
                        if (scr.label.Equals(deletedName))
                        {
                            // The break is needed because removing from Items while enumerating
                            // them would throw on the next step.
                            cbScripts.Items.Remove(scr);
                            break;
                        }
                    }
                    // Clearing the selection raises SelectionChanged with no item, which the
                    // handler ignores.
                    cbScripts.SelectedItem = null;
                }
            }
        }
    }
}
