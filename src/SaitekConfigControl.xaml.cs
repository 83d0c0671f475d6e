/*
 * A WPF user control that edits one Saitek hardware configuration, optionally in the context of an
 * aircraft configuration. The constructor copies the model's state into the radio buttons, and
 * each click handler writes the choice straight back to the model, so there is no separate save
 * step. Three exclusive modes (default, MIDI and local MIDI) decide which editor button shows:
 * default shows the events button, and both MIDI modes show the variables button. Local MIDI is
 * kept per aircraft, as the device path's presence in the aircraft's override list.
 */
using TormeLia.SaitekPanels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace TormeLia
{
    /// <summary>
    /// Interaction logic for SaitekConfigControl.xaml
    /// </summary>
    public partial class SaitekConfigControl : UserControl
    {
        /// <summary>
        /// This is a shared singleton. Only the three mode handlers set its configChanged flag; the
        /// encoder handlers change the model without setting it.
        /// </summary>
        Definitions profile = Definitions.Instance;

        SaitekHardwareConfiguration myDefinition = null;
        /// <summary>
        /// This may be null. Every access to its members below is guarded, but both editor windows
        /// still receive it as is.
        /// </summary>
        AircraftConfiguration acConfig = null;

        public SaitekConfigControl(SaitekHardwareConfiguration myDefinition, AircraftConfiguration acConfig)
        {
            InitializeComponent();
            Loaded += SaitekConfigControl_Loaded;

            this.myDefinition = myDefinition;
            this.acConfig = acConfig;

            // For example, the label reads "<DeviceType> (firmware <DeviceVersion>)".
            lbDeviceName.Content = myDefinition.DeviceType + " (firmware " + myDefinition.DeviceVersion + ")";
            rbSingleClick.IsChecked = myDefinition.SingleClickEncoderOne;
            rbDoubleClick.IsChecked = !myDefinition.SingleClickEncoderOne;
            rbTwoSingleClick.IsChecked = myDefinition.SingleClickEncoderTwo;
            rbTwoDoubleClick.IsChecked = !myDefinition.SingleClickEncoderTwo;
            rbDefaultMode.IsChecked = !myDefinition.midiMode;
            rbMidiMode.IsChecked = myDefinition.midiMode;
            // With no aircraft configuration there is no override list to record local MIDI, so
            // that option is unchecked and disabled.
            if (acConfig == null)
            {
                rbLocalMidiMode.IsChecked = false;
                rbLocalMidiMode.IsEnabled = false;
            }
            else
            {
                // The local MIDI state shown comes from list membership, not from
                // myDefinition.localMidiMode.
                rbLocalMidiMode.IsChecked = acConfig.overrideSaitekPanelInMidiMode.Contains(myDefinition.DevicePath);
            }
            // If neither MIDI option is checked, the two buttons keep whatever visibility the
            // markup gives them.
            if(rbMidiMode.IsChecked.Value || rbLocalMidiMode.IsChecked.Value)
            {
                bEvents.Visibility = Visibility.Hidden;
                bVariables.Visibility = Visibility.Visible;
            }
        }

        private void SaitekConfigControl_Loaded(object sender, RoutedEventArgs e)
        {
            // change border of device not connected
            if (!myDefinition.deviceIsConnected)
            {
                // Disconnected devices are marked by the background colour once the control has
                // loaded.
                MainBorder.Background = System.Windows.Media.Brushes.OrangeRed;
            }
        }

        private void RbSingleClick_Click(object sender, RoutedEventArgs e)
        {
            // Each pair of encoder buttons writes one boolean. Single click stores true and double
            // click stores false, so whichever button of the pair fires, the result is consistent.
            myDefinition.SingleClickEncoderOne = rbSingleClick.IsChecked.Value;
        }

        private void RbDoubleClick_Click(object sender, RoutedEventArgs e)
        {
            myDefinition.SingleClickEncoderOne = !rbDoubleClick.IsChecked.Value;
        }

        private void BEvents_Click(object sender, RoutedEventArgs e)
        {
            ManagePanelEvents window = new ManagePanelEvents(myDefinition, acConfig);
            window.ShowDialog();
        }

        private void RbTwoSingleClick_Click(object sender, RoutedEventArgs e)
        {
            myDefinition.SingleClickEncoderTwo = rbTwoSingleClick.IsChecked.Value;
        }

        private void RbTwoDoubleClick_Click(object sender, RoutedEventArgs e)
        {
            myDefinition.SingleClickEncoderTwo = !rbTwoDoubleClick.IsChecked.Value;
        }

        private void rbMidiMode_Click(object sender, RoutedEventArgs e)
        {
            myDefinition.midiMode = true;
            myDefinition.localMidiMode = false;
            // Global MIDI and local MIDI are kept exclusive by removing this device from the
            // aircraft override list.
            if (acConfig != null && acConfig.overrideSaitekPanelInMidiMode.Contains(myDefinition.DevicePath))
            {
                acConfig.overrideSaitekPanelInMidiMode.Remove(myDefinition.DevicePath);
            }
            bEvents.Visibility = Visibility.Hidden;
            bVariables.Visibility = Visibility.Visible;
            profile.configChanged = true;
        }

        private void rbDefaultMode_Click(object sender, RoutedEventArgs e)
        {
            myDefinition.midiMode = false;
            myDefinition.localMidiMode = false;
            if(acConfig != null && acConfig.overrideSaitekPanelInMidiMode.Contains(myDefinition.DevicePath))
            {
                acConfig.overrideSaitekPanelInMidiMode.Remove(myDefinition.DevicePath);
            }
            bEvents.Visibility = Visibility.Visible;
            bVariables.Visibility = Visibility.Hidden;
            profile.configChanged = true;
        }

        private void rbLocalMidiMode_Click(object sender, RoutedEventArgs e)
        {
            myDefinition.midiMode = false;
            myDefinition.localMidiMode = true;
            // Checking Contains before Add stops the device path from appearing twice in the
            // override list.
            if (acConfig != null && !acConfig.overrideSaitekPanelInMidiMode.Contains(myDefinition.DevicePath))
            {
                acConfig.overrideSaitekPanelInMidiMode.Add(myDefinition.DevicePath);
            }
            bEvents.Visibility = Visibility.Hidden;
            bVariables.Visibility = Visibility.Visible;
            profile.configChanged = true;
        }

        private void BVariables_Click(object sender, RoutedEventArgs e)
        {
            // Both editor windows are modal and receive the same two objects, so their edits act
            // directly on this control's model.
            ManagePanelVariables window = new ManagePanelVariables(myDefinition, acConfig);
            window.ShowDialog();
        }
    }
}
