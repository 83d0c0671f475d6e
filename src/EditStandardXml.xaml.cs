using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;

namespace TormeLia
{
    /// <summary>
    /// Edits the simulator's controls file (Standard.xml). Every SimControls.Map that is not a
    /// keyboard or mouse map belongs to a controller. Removing a controller clears its
    /// assignments but keeps its map with the name, so the simulator does not add its default
    /// assignments again when it sees the controller.
    /// </summary>
    public partial class EditStandardXml : Window
    {
        /// <summary>
        /// Path of the controls file; it is read on load and overwritten by Save.
        /// </summary>
        private string standardXml;
        private XDocument doc;
        /// <summary>
        /// The maps in this list are the live elements of doc, so clearing one edits the document
        /// that Save writes.
        /// </summary>
        private List<XElement> controllers = new List<XElement>();

        public EditStandardXml(string standardXml)
        {
            InitializeComponent();
            this.standardXml = standardXml;
            Loaded += EditStandardXml_Loaded;
        }

        private void EditStandardXml_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                doc = XDocument.Load(standardXml);
                foreach (XElement map in doc.Root.Elements("SimControls.Map"))
                {
                    string name = (string)map.Element("Name");
                    // Maps without a Name element are never listed, so every listed map has one.
                    if (name != null && !name.StartsWith("KEYBOARD") && !name.StartsWith("MOUSE"))
                    {
                        controllers.Add(map);
                    }
                }
                PopulateListBox();
            }
            catch (Exception ex)
            {
                TimedMessageBox tmb = new TimedMessageBox("Cannot read " + standardXml + ": " + ex.Message, 3) { Owner = this };
                tmb.ShowDialog();
            }
        }

        private void PopulateListBox()
        {
            lbControllers.Items.Clear();
            foreach (XElement map in controllers)
            {
                // The Name element is the one child that is not an assignment, so a map with Name
                // and 12 other children shows "12 assignments".
                lbControllers.Items.Add(new ListBoxItem
                {
                    Content = (string)map.Element("Name") + " (" + (map.Elements().Count() - 1) + " assignments)",
                    Tag = map
                });
            }
        }

        private void BRemove_Click(object sender, RoutedEventArgs e)
        {
            foreach (ListBoxItem item in lbControllers.SelectedItems)
            {
                // ToList takes a copy first, because removing elements while Elements() is still
                // being walked would end the walk early.
                foreach (XElement entry in ((XElement)item.Tag).Elements().Where(el => el.Name != "Name").ToList())
                {
                    entry.Remove();
                }
            }
            // Rebuilt so the counts show the removed assignments.
            PopulateListBox();
        }

        private void BSave_Click(object sender, RoutedEventArgs e)
        {
            // doc stays null when loading threw, so nothing is written over a file that could not
            // be read.
            if (doc != null)
            {
                doc.Save(standardXml);
                TimedMessageBox tmb = new TimedMessageBox("Controls file written", 2) { Owner = this };
                tmb.ShowDialog();
            }
        }

        private void BClose_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
