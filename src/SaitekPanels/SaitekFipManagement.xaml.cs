/*
 * Loads a gauge configuration and a device state file from a per-user folder under local
 * application data, and first seeds that folder from a DefaultPlugin directory when the folder
 * does not exist. Gauge file names fill cbGauges and device serials fill cbDevices. Selecting a
 * gauge pads its button list to six and shows it in twelve text boxes, whose TextChanged handlers
 * write edits back through currentGauge. The device handlers change the selected state's LED flag,
 * font size and assigned gauge name in memory only. Nothing reaches disk until Apply serializes
 * both objects back to the files they were read from and closes the window.
 */
using TormeLia.SaitekPanels.XmlConfiguration;
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml.Serialization;

namespace TormeLia.SaitekPanels
{
    /// <summary>
    /// Interaction logic for SaitekFipManagement.xaml
    /// </summary>
    public partial class SaitekFipManagement : Window
    {
        /// <summary>
        /// Per-user folder built in the Loaded handler; both XML files are looked up inside it.
        /// </summary>
        string configPath;
        /// <summary>
        /// Set during loading even when the file is absent, and reused by BApply_Click as the save
        /// target.
        /// </summary>
        string configFile;
        string stateFile;
        /// <summary>
        /// Stays null when LogiFlightSimX.xml does not exist, and the gauge list then stays empty.
        /// </summary>
        LogiFlightSim fipConfig;
        /// <summary>
        /// Stays null when SaiFlightFip.xml does not exist, and the device list then stays empty.
        /// </summary>
        SaiFlightFip fipState;
        /// <summary>
        /// Gauge whose buttons are shown in the text boxes, or null when no gauge is selected; the
        /// TextChanged handlers write into it only when it is set.
        /// </summary>
        FlightSimGauge currentGauge;

        /// <summary>
        /// Text box whose right-click opened the event tree; the selected event id is written into
        /// it.
        /// </summary>
        TextBox selectedBox;

        public SaitekFipManagement()
        {
            InitializeComponent();
            // All file access and list filling happen in the Loaded handler, not in the
            // constructor.
            this.Loaded += SaitekFipManagement_Loaded;
        }

        private void SaitekFipManagement_Loaded(object sender, RoutedEventArgs e)
        {

            configPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + System.IO.Path.DirectorySeparatorChar + "MELBETRA_SI" + System.IO.Path.DirectorySeparatorChar + "TormeLia";
            // Definitions.configDirSuffix is appended directly to "FipGauges" with no separator,
            // so it becomes part of the folder name.
            configPath = configPath + System.IO.Path.DirectorySeparatorChar + "FipGauges" + Definitions.configDirSuffix;

            try
            {
                if (!Directory.Exists(configPath))
                {
                    // configuration doens't (exist and we have to copy the default)
                    DirectoryInfo di = Directory.CreateDirectory(configPath);
                    // The default source is resolved against the process working directory, not
                    // against the executable's folder.
                    var orig = new DirectoryInfo(System.IO.Path.Combine(Directory.GetCurrentDirectory(), "DefaultPlugin"));

                    if (orig.Exists)
                    {
                        // Copy errors are swallowed, so a partly copied folder stays in place and
                        // loading still goes ahead with whatever was copied.
                        try
                        {
                            CopyFilesRecursively(orig, di);
                            string targetFilename = null;
                            // The loop keeps only the last matching file name, and only that one
                            // file is deleted.
                            foreach (FileInfo fi in di.GetFiles("This_is_not*.txt"))
                            {
                                targetFilename = fi.FullName;
                            }
                            if (targetFilename != null)
                            {
                                File.Delete(targetFilename);
                            }
                        }
                        catch {

                        }
                    }
                }

                // we finally have a configuration that we can read, Start loading it
                
                if (Directory.Exists(configPath))
                {
                    configFile = System.IO.Path.Combine(configPath, "LogiFlightSimX.xml");
                    // The file is read only if it exists, so a missing file leaves fipConfig null
                    // without throwing.
                    if (File.Exists(configFile))
                        using (var sr = new StreamReader(configFile))
                        {
                            XmlSerializer ser = new XmlSerializer(typeof(LogiFlightSim));
                            this.fipConfig = (LogiFlightSim)ser.Deserialize(sr);
                        }
                    stateFile = System.IO.Path.Combine(configPath, "SaiFlightFip.xml");
                    if (File.Exists(stateFile))
                        using (var sr = new StreamReader(stateFile))
                        {
                            XmlSerializer ser = new XmlSerializer(typeof(SaiFlightFip));
                            this.fipState = (SaiFlightFip)ser.Deserialize(sr);
                        }
                }

                // Each list is filled only from what was actually deserialized.
                if (this.fipConfig != null)
                {
                    foreach (FlightSimGauge gauge in this.fipConfig.GaugeList)
                    {
                        this.cbGauges.Items.Add(gauge.File);
                    }
                }
                if (this.fipState != null)
                {
                    foreach (FipState state in this.fipState.fiplist)
                    {
                        // The items are the Serial values themselves; the device handlers find a
                        // state by calling Equals between the selected item and state.Serial.
                        this.cbDevices.Items.Add(state.Serial);
                    }
                }

            }
            catch {
                // An exception anywhere in loading, other than in the swallowed default copy,
                // closes the window.
                Close();
            }
        }

        /// <summary>
        /// Depth-first copy: each subdirectory is created and filled before the current folder's
        /// files are copied. FileInfo.CopyTo without an overwrite flag throws if the target file
        /// already exists.
        /// </summary>
        private void CopyFilesRecursively(DirectoryInfo source, DirectoryInfo target)
        {
            foreach (DirectoryInfo dir in source.GetDirectories())
            {
                CopyFilesRecursively(dir, target.CreateSubdirectory(dir.Name));
            }
            foreach (FileInfo file in source.GetFiles())
            {
                file.CopyTo(System.IO.Path.Combine(target.FullName, file.Name));
            }
        }

        private void TbEvent_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            // The sender is cast directly, so this handler must be attached only to TextBox
            // controls.
            selectedBox = (TextBox)sender;
            EventTree eventTree = new EventTree(null,false, false, false, false, false);
            eventTree.Closed += EventTree_Closed; ;
            eventTree.OnItemSelected += EventTree_OnItemSelected;
            eventTree.Owner = this;
            // ShowDialog blocks until the tree closes, and any selection made meanwhile lands in
            // selectedBox through EventTree_OnItemSelected.
            eventTree.ShowDialog();
        }

        private void EventTree_Closed(object sender, EventArgs e)
        {
            // Focus goes back to the first name box once the event tree closes.
            tbName1.Focus();
        }

        private void EventTree_OnItemSelected(EventTreeSelection _args)
        {
            // A null event id becomes an empty string. Setting Text raises that box's TextChanged
            // handler, which stores the id in currentGauge.
            selectedBox.Text = _args.eventId != null ? _args.eventId : "";
        }

        private void BApply_Click(object sender, RoutedEventArgs e)
        {
            // save the config an state file

            // config file
            XmlSerializer serializer1 = new XmlSerializer(typeof(LogiFlightSim));
            // StreamWriter on a path replaces any existing file, so the whole configuration is
            // rewritten from the in-memory objects.
            StreamWriter writer1 = new StreamWriter(this.configFile);
            serializer1.Serialize(writer1, this.fipConfig);
            writer1.Close();

            // state file
            XmlSerializer serializer2 = new XmlSerializer(typeof(SaiFlightFip));
            // The same writer variable is reused for the state file once the first writer is
            // closed.
            writer1 = new StreamWriter(this.stateFile);
            serializer2.Serialize(writer1, this.fipState);
            writer1.Close();

            Close();
        }

        private void CbLedsOn_Click(object sender, RoutedEventArgs e)
        {
            // Only the first state whose Serial matches the selected device is changed, and the
            // handler returns right after it.
            if (cbDevices.SelectedItem != null)
                foreach (FipState state in fipState.fiplist)
                {
                    if (cbDevices.SelectedItem.Equals(state.Serial))
                    {
                        
                        lbCurrGauge.Content = state.Name;
                        // IsChecked is nullable and cast directly, so a three-state null would
                        // throw here.
                        if ((bool)cbLedsOn.IsChecked)
                        {
                            // The LED state is stored as the integer value of the enum member.
                            state.LedState = (int)SaiFlightInit.FlightSim_LedState.FlightSim_LedState_On;
                        }
                        else
                        {
                            state.LedState = (int)SaiFlightInit.FlightSim_LedState.FlightSim_LedState_Off;
                        }
                        return;
                    }
                }
        }

        private void CbGauges_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (cbGauges.SelectedItem != null)
            {
                foreach (FlightSimGauge gauge in fipConfig.GaugeList)
                {
                    // Compares the gauge's File string with the selected combo item, which was
                    // added from that same property.
                    if (gauge.File.Equals(cbGauges.SelectedItem))
                    {
                        // currentGauge is set before the boxes are filled, so filling them writes
                        // the same values straight back into this gauge.
                        currentGauge = gauge;
                        // fill the txt boxes and add some new buttons if needed
                        while (gauge.buttons.Count < 6)
                        {
                            FlightSimGaugeButton b = new FlightSimGaugeButton();
                            b.Name = "";
                            b.Event = "";
                            gauge.buttons.Add(b);
                        }
                        tbName1.Text = gauge.buttons[0].Name;
                        tbName2.Text = gauge.buttons[1].Name;
                        tbName3.Text = gauge.buttons[2].Name;
                        tbName4.Text = gauge.buttons[3].Name;
                        tbName5.Text = gauge.buttons[4].Name;
                        tbName6.Text = gauge.buttons[5].Name;

                        tbEvent1.Text = gauge.buttons[0].Event;
                        tbEvent2.Text = gauge.buttons[1].Event;
                        tbEvent3.Text = gauge.buttons[2].Event;
                        tbEvent4.Text = gauge.buttons[3].Event;
                        tbEvent5.Text = gauge.buttons[4].Event;
                        tbEvent6.Text = gauge.buttons[5].Event;
                    }
                }
            }
            else
                currentGauge = null;
        }

        /// <summary>
        /// Reflects the matching device state into the LED checkbox, the current-gauge label and
        /// the font size box.
        /// </summary>
        private void CbDevices_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (cbDevices.SelectedItem != null)
                foreach (FipState state in fipState.fiplist)
                {
                    if (cbDevices.SelectedItem.Equals(state.Serial))
                    {
                        lbCurrGauge.Content = state.Name;
                        if ((int)SaiFlightInit.FlightSim_LedState.FlightSim_LedState_On == state.LedState)
                        {
                            cbLedsOn.IsChecked = true;
                        }
                        else
                        {
                            cbLedsOn.IsChecked = false;
                        }

                        // A font size of 0 counts as unset and becomes 10. This changes the state
                        // in memory, so it is saved on Apply.
                        if(state.fontSize == 0)
                        {
                            state.fontSize = 10;
                        }

                        tbFontSize.Text = Convert.ToInt32(state.fontSize).ToString();
                        return;
                    }
                }
        }

        /// <summary>
        /// Both a gauge and a device must be selected. The gauge's file name is stored as the
        /// device's Name, which the label then shows.
        /// </summary>
        private void BApplySelected_Click(object sender, RoutedEventArgs e)
        {
            if (cbGauges.SelectedItem != null && cbDevices.SelectedItem != null)
                foreach (FipState state in fipState.fiplist)
                {
                    if (cbDevices.SelectedItem.Equals(state.Serial))
                    {
                        state.Name = cbGauges.SelectedItem.ToString();
                        lbCurrGauge.Content = state.Name;
                        return;
                    }
                }
        }

        /// <summary>
        /// Write into currentGauge only when it is set. These handlers also fire while a gauge's values are being
        /// loaded.
        /// </summary>
        private void TbName1_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (currentGauge != null) currentGauge.buttons[0].Name = tbName1.Text;   
        }

        private void TbName2_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (currentGauge != null) currentGauge.buttons[1].Name = tbName2.Text;
        }

        private void TbName3_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (currentGauge != null) currentGauge.buttons[2].Name = tbName3.Text;
        }

        private void TbName4_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (currentGauge != null) currentGauge.buttons[3].Name = tbName4.Text;
        }

        private void TbName5_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (currentGauge != null) currentGauge.buttons[4].Name = tbName5.Text;
        }

        private void TbName6_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (currentGauge != null) currentGauge.buttons[5].Name = tbName6.Text;
        }

        private void TbEvent1_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (currentGauge != null) currentGauge.buttons[0].Event = tbEvent1.Text;
        }

        private void TbEvent2_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (currentGauge != null) currentGauge.buttons[1].Event = tbEvent2.Text;
        }

        private void TbEvent3_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (currentGauge != null) currentGauge.buttons[2].Event = tbEvent3.Text;
        }

        private void TbEvent4_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (currentGauge != null) currentGauge.buttons[3].Event = tbEvent4.Text;
        }

        private void TbEvent5_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (currentGauge != null) currentGauge.buttons[4].Event = tbEvent5.Text;
        }

        private void TbEvent6_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (currentGauge != null) currentGauge.buttons[5].Event = tbEvent6.Text;
        }

        /// <summary>
        /// Each wheel event moves the selected device's font size by 1, whatever the size of Delta.
        /// </summary>
        private void tbFontSize_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            if (cbDevices.SelectedItem != null)
                foreach (FipState state in fipState.fiplist)
                {
                    if (cbDevices.SelectedItem.Equals(state.Serial))
                    {
                        lbCurrGauge.Content = state.Name;
                        if(e.Delta > 0)
                        {
                            state.fontSize = state.fontSize + 1;
                        }
                        else if(state.fontSize > 0)
                        {
                            state.fontSize = state.fontSize - 1;
                        }

                        // The text box only shows the value, and the wheel is the only path in
                        // this window that changes it.
                        tbFontSize.Text = Convert.ToInt32(state.fontSize).ToString();
                        return;
                    }
                }
        }
    }
}
