/*
 * Lets the user choose which parts of an aircraft configuration to export. When the window loads,
 * it builds a two-level tree of CheckableItems. Hotkeys and axes are grouped under their assigned
 * device, Saitek overrides under "SaitekPanels" and auto scripts under "Autoscripts", and each
 * leaf's Tag holds the source object. Export walks that tree and copies every checked leaf's
 * object into a new AircraftConfiguration with the same aircraft and air file ids. It passes that
 * configuration to OnActionChosen subscribers, then closes. A caller must subscribe before Export
 * is clicked to receive the result.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Collections.ObjectModel;
using TormeLia.SaitekPanels;
using TormeLia.Scripting;

namespace TormeLia.Templates
{
    public partial class ExportDetails : Window
    {
        /// <summary>
        /// Source configuration. It is only read; export builds a separate configuration object.
        /// </summary>
        AircraftConfiguration templExp;

        public ExportDetails(AircraftConfiguration templExp)
        {
            InitializeComponent();
            // The tree is built on Loaded, so BExport_Click relies on tvItems.ItemsSource having
            // been set by then.
            this.Loaded += new RoutedEventHandler(ScriptExporter_Loaded);
            this.templExp = templExp;
        }

        private void ScriptExporter_Loaded(object sender, RoutedEventArgs e)
        {
            List<CheckableItem> treeItems = new List<CheckableItem>();
            foreach (GlobalHotkey hotkey in templExp.buttons)
            {
                CheckableItem parent = null;
                // Linear search for an existing group with the same label. Groups therefore appear
                // in the order their first item was met: hotkey devices, then new axis devices,
                // then SaitekPanels, then Autoscripts.
                foreach(CheckableItem item in treeItems)
                {
                    if(item.Value.Equals(hotkey.AssignedDevice))
                    {
                        parent = item;
                        break;
                    }
                }
                if (parent == null)
                {
                    parent = new CheckableItem();
                    parent.Value = hotkey.AssignedDevice;
                    parent.Children = new ObservableCollection<CheckableItem>();
                    treeItems.Add(parent);
                }
                CheckableItem child = new CheckableItem();
                // Leaf label as "button : action".
                child.Value = hotkey.AssignedButton + " : " + hotkey.Action;
                // The Tag keeps the original hotkey object, and its runtime type decides which
                // export list it goes into.
                child.Tag = hotkey;
                parent.Children.Add(child);
            }
            foreach (GlobalAxis axis in templExp.axis)
            {
                CheckableItem parent = null;
                foreach (CheckableItem item in treeItems)
                {
                    // An axis whose device label equals a hotkey group's label joins that same
                    // group.
                    if (item.Value.Equals(axis.AssignedDevice))
                    {
                        parent = item;
                        break;
                    }
                }
                if (parent == null)
                {
                    parent = new CheckableItem();
                    parent.Value = axis.AssignedDevice;
                    parent.Children = new ObservableCollection<CheckableItem>();
                    treeItems.Add(parent);
                }
                CheckableItem child = new CheckableItem();
                child.Value = axis.AssignedAxis + " : " + axis.Action;
                child.Tag = axis;
                parent.Children.Add(child);
            }
            foreach (SaitekEvent evnt in templExp.overrideSaitekEvents)
            {
                CheckableItem parent = null;
                foreach (CheckableItem item in treeItems)
                {
                    if (item.Value.Equals("SaitekPanels"))
                    {
                        parent = item;
                        break;
                    }
                }
                if (parent == null)
                {
                    parent = new CheckableItem();
                    parent.Value = "SaitekPanels";
                    parent.Children = new ObservableCollection<CheckableItem>();
                    treeItems.Add(parent);
                }
                CheckableItem child = new CheckableItem();
                // Saitek leaves are labelled only by their event value.
                child.Value = evnt.sevent.ToString();
                child.Tag = evnt;
                parent.Children.Add(child);
            }
            foreach (AutoScript script in templExp.autoScripts)
            {
                CheckableItem parent = null;
                foreach (CheckableItem item in treeItems)
                {
                    if (item.Value.Equals("Autoscripts"))
                    {
                        parent = item;
                        break;
                    }
                }
                if (parent == null)
                {
                    parent = new CheckableItem();
                    parent.Value = "Autoscripts";
                    parent.Children = new ObservableCollection<CheckableItem>();
                    treeItems.Add(parent);
                }
                CheckableItem child = new CheckableItem();
                // Auto scripts are labelled by their script id alone.
                child.Value = script.scriptId;
                child.Tag = script;

                parent.Children.Add(child);
            }
            tvItems.ItemsSource = treeItems;
        }

        public delegate void TemplateActionDelegate(AircraftConfiguration ttm);
        public event TemplateActionDelegate OnActionChosen;

        private void BExport_Click(object sender, RoutedEventArgs e)
        {
            // The new configuration starts with the same aircraft and air file ids, and it
            // receives only the checked entries.
            AircraftConfiguration expConfig = new AircraftConfiguration(templExp.aircraftId, templExp.airFileId);
            // Casts back to the List<CheckableItem> assigned in ScriptExporter_Loaded.
            foreach(CheckableItem device in (IEnumerable<CheckableItem>)tvItems.ItemsSource)
            {
                if(device.Children != null)
                {
                    foreach (CheckableItem child in device.Children)
                    {
                        // Only leaves are examined. A group node's own IsChecked is never read
                        // here, and an unchecked or untagged leaf is left out.
                        if(child.IsChecked && child.Tag != null)
                        {
                            if(child.Tag is GlobalHotkey)
                            {
                                expConfig.buttons.Add((GlobalHotkey)child.Tag);
                            }
                            if (child.Tag is GlobalAxis)
                            {
                                expConfig.axis.Add((GlobalAxis)child.Tag);
                            }
                            if (child.Tag is SaitekEvent)
                            {
                                expConfig.overrideSaitekEvents.Add((SaitekEvent)child.Tag);
                            }
                            if (child.Tag is AutoScript)
                            {
                                expConfig.autoScripts.Add((AutoScript)child.Tag);
                            }
                        }
                    }
                }
            }
            // With no subscriber, the built configuration is discarded but the window still
            // closes.
            if(OnActionChosen != null)
            {
                OnActionChosen(expConfig);
            }

            Close();
        }

        /// <summary>
        /// Closes without raising OnActionChosen, so nothing is exported.
        /// </summary>
        private void BClose_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
