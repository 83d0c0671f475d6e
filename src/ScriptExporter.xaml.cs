/*
 * Shows the profile's user scripts in a checklist and saves the checked ones to a chosen XML file.
 * The constructor fills the list once, and the export button converts each checked script to its
 * transport form and serializes the whole list with XmlSerializer, then confirms with a short
 * timed message.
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
    /// Writes the checked user scripts to a file that ScriptImporter reads.
    /// </summary>
    public partial class ScriptExporter : Window
    {
        private Definitions profile = Definitions.Instance;
        private List<Script> scripts = new List<Script>();

        public ScriptExporter()
        {
            InitializeComponent();
            // The scripts are copied into this window's own list, so the sort below reorders only
            // this list and not the profile's UserScripts.
            scripts.AddRange(profile.UserScripts);
            scripts.Sort();
            lbScripts.ItemsSource = scripts;
        }

        private void BExport_Click(object sender, RoutedEventArgs e)
        {
            List<TormeLia.Scripting.Transport.Script> export = new List<TormeLia.Scripting.Transport.Script>();
            foreach (Script script in scripts)
            {
                // Checked scripts are added in the sorted order shown, which is the order they are
                // written to the file.
                if (script.IsSelected) export.Add(script.ToTransportScript());
            }
            // With nothing checked, no save dialog opens and no file is written.
            if (export.Count == 0) return;

            SaveFileDialog sfd = new SaveFileDialog();
            sfd.FileName = "Scripts.xml";
            sfd.DefaultExt = ".xml";
            sfd.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            sfd.Filter = "Scripts (.xml)|*.xml";
            if (sfd.ShowDialog() == true)
            {
                XmlSerializer xs = new XmlSerializer(typeof(List<TormeLia.Scripting.Transport.Script>));
                using (StreamWriter sw = new StreamWriter(sfd.FileName))
                {
                    xs.Serialize(sw, export);
                }
                TimedMessageBox tm = new TimedMessageBox("Export finished", 2);
                tm.Owner = this;
                tm.ShowDialog();
            }
        }

        private void BClose_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
