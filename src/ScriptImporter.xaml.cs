/*
 * Asks for an XML file as soon as the window loads, reads it as a list of transport scripts and
 * shows them as new, already-checked scripts. The import button then passes each checked one to
 * the profile's UpdateScript and closes the window. A cancelled dialog or a file that cannot be
 * read leaves the list empty, so importing then changes nothing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Xml.Serialization;
using Microsoft.Win32;
using TormeLia.Scripting;

namespace TormeLia
{
    /// <summary>
    /// Reads a file written by ScriptExporter and adds the checked scripts to the user scripts.
    /// </summary>
    public partial class ScriptImporter : Window
    {
        private Definitions profile = Definitions.Instance;
        private List<Script> scripts = new List<Script>();

        public ScriptImporter()
        {
            InitializeComponent();
            Loaded += ScriptImporter_Loaded;
        }

        private void ScriptImporter_Loaded(object sender, RoutedEventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog {
                FileName = "*.xml",
                DefaultExt = ".xml",
                InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal),
                Filter = "Scripts (.xml)|*.xml"
            };
            if (dlg.ShowDialog() == true)
            {
                try
                {
                    XmlSerializer xs = new XmlSerializer(typeof(List<TormeLia.Scripting.Transport.Script>));
                    using (StreamReader rd = new StreamReader(dlg.FileName))
                    {
                        // The serializer type must match the one the exporter writes; a file with
                        // a different root or a malformed body makes Deserialize throw, which the
                        // catch below reports.
                        foreach (TormeLia.Scripting.Transport.Script ts in (List<TormeLia.Scripting.Transport.Script>)xs.Deserialize(rd))
                        {
                            // Only the group, label and script text come from the file, and each
                            // entry starts checked so that importing takes everything unless the
                            // user unchecks some.
                            scripts.Add(new Script() { group = ts.group, label = ts.label, script = ts.script, IsSelected = true });
                        }
                    }
                    lbScripts.ItemsSource = scripts;
                    // Returning here skips the "Nothing to import" message that follows.
                    return;
                }
                catch (Exception ex)
                {
                    TimedMessageBox tmb = new TimedMessageBox("Import failed: " + ex.Message, 3) { Owner = this };
                    tmb.ShowDialog();
                }
            }
            // Reached when the dialog is cancelled and also after a failed read, so a failure
            // shows its error message first and then this one.
            TimedMessageBox tmbFin = new TimedMessageBox("Nothing to import", 3) { Owner = this };
            tmbFin.ShowDialog();
        }

        /// <summary>
        /// UpdateScript removes a script with the same id first, so an existing script is
        /// replaced and a new one is added.
        /// </summary>
        private void BImport_Click(object sender, RoutedEventArgs e)
        {
            foreach (Script s in scripts)
            {
                if (s.IsSelected) profile.UpdateScript(s.scriptId, s);
            }
            TimedMessageBox tmb = new TimedMessageBox("Import finished", 2) { Owner = this };
            tmb.ShowDialog();
            // ShowDialog blocks until the message box is gone, so the window closes only after the
            // confirmation has been shown.
            Close();
        }

        private void BClose_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
