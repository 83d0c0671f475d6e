/*
 * Maintains the user's list of script group names and keeps the scripts consistent with it. After
 * every change the list box is rebuilt from the sorted group list, which also clears the name box.
 * Deleting a group asks for confirmation and then removes the group together with every script in
 * it. Renaming adds the new name, moves the group's scripts to it and removes the old name. Adding
 * or renaming to a name that already exists is refused with a message.
 */
using TormeLia.Scripting;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace TormeLia.Scripting
{
    /// <summary>
    /// Interaction logic for ScriptGroups.xaml
    /// </summary>
    public partial class ScriptGroups : Window
    {
        private Definitions profile = Definitions.Instance;

        public ScriptGroups()
        {
            InitializeComponent();
            this.Loaded += ScriptGroups_Loaded;

            PopulateListbox();
        }

        private void ScriptGroups_Loaded(object sender, RoutedEventArgs e)
        {

        }

        private void PopulateListbox()
        {
            // Items are filled in by hand rather than bound, so the box shows a snapshot that must
            // be rebuilt after each change.
            lbScriptGroups.Items.Clear();
            profile.UserScriptGroups.Sort();
            foreach (string item in profile.UserScriptGroups)
            {
                lbScriptGroups.Items.Add(item);
            }
            tbGroupName.Text = "";
        }


        private void LbScriptGroups_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (lbScriptGroups.SelectedItem != null)
            {
                // Loads the chosen name into the text box, where it can be edited for a rename.
                tbGroupName.Text = (string)lbScriptGroups.SelectedItem; ;
            }
        }

        private void BDelete_Click(object sender, RoutedEventArgs e)
        {
            if (lbScriptGroups.SelectedItem != null)
            {
                List<Script> delScripts = new List<Script>(); 
                string grpName = null; 
                // Scripts to delete are gathered first and removed only after confirmation, so the
                // script list is not changed while it is being walked.
                foreach (string grp in profile.UserScriptGroups)
                {
                    if (grp.Equals((string)lbScriptGroups.SelectedItem))
                    {
                        grpName = grp;
                        foreach (Script scr in profile.UserScripts)
                        {
                            if (scr.group.Equals(grp))
                            {
                                delScripts.Add(scr);
                            }
                        }
                    }
                }

                if (grpName != null)
                {
                    // The prompt tells the user how many scripts go with the group; for example,
                    // three scripts give "will remove 3 Scripts!".
                    if (MessageBox.Show("Deleting <" + grpName + "> will remove " + delScripts.Count.ToString() + " Scripts!\n\n Do you want to continue?", "Delete group", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                    {
                        profile.UserScriptGroups.Remove(grpName);
                        foreach (Script scr in delScripts)
                        {
                            profile.UserScripts.Remove(scr);
                        }
                    }
                }

            }
            // Also runs when nothing was selected or the user answered No, and in those cases it
            // just clears the name box.
            PopulateListbox();
        }

        private void BAdd_Click(object sender, RoutedEventArgs e)
        {
            if (tbGroupName.Text!=null && tbGroupName.Text.Length>0)
            {
                foreach (string grp in profile.UserScriptGroups)
                {
                    // Names are compared case-sensitively, so "Flaps" and "flaps" can both exist.
                    if (grp.Equals(tbGroupName.Text))
                    {
                        if (MessageBox.Show("Group name already exists!", "Add group", MessageBoxButton.OK) == MessageBoxResult.OK)
                        {
                            return;
                        }
                    }
                }

                profile.UserScriptGroups.Add(tbGroupName.Text);
                PopulateListbox();
            }
        }

        private void BChange_Click(object sender, RoutedEventArgs e)
        {
            // A rename needs both a selected group and a non-empty new name.
            if (lbScriptGroups.SelectedItem != null && tbGroupName.Text != null && tbGroupName.Text.Length > 0)
            {
                foreach (string grp in profile.UserScriptGroups)
                {
                    if (grp.Equals(tbGroupName.Text))
                    {
                        if (MessageBox.Show("Group name already exists!", "Change group", MessageBoxButton.OK) == MessageBoxResult.OK)
                        {
                            return;
                        }
                    }
                }
                foreach (string grp in profile.UserScriptGroups)
                {
                    if (grp.Equals((string)lbScriptGroups.SelectedItem))
                    {
                        // The new name is added before the old one is removed, and each script in
                        // the old group is moved to it, which changes that script's scriptId.
                        profile.UserScriptGroups.Add(tbGroupName.Text);
                        // Also need to change group in scripts
                        foreach (Script scr in profile.UserScripts)
                        {
                            if (scr.group.Equals(grp))
                            {
                                scr.group = tbGroupName.Text;
                            }
                        }
                        profile.UserScriptGroups.Remove(grp);
                        // Stops the walk as soon as the group list has been changed.
                        break;
                    }
                }
                PopulateListbox();
            }
        }

        private void BClose_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
