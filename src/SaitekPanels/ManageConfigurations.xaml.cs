/*
 * Lets the user set the simulator refresh rate and shows one SaitekConfigControl for each hardware
 * configuration, sorted first and each bound to the aircraft configuration passed in. The rate is
 * edited on a local copy and written back to the shared Definitions instance only when the close
 * button is clicked.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace TormeLia.SaitekPanels
{
    /// <summary>
    /// Interaction logic for ManageConfigurations.xaml
    /// </summary>
    public partial class ManageConfigurations : Window
    {
        private Definitions profile = Definitions.Instance;
        /// <summary>
        /// Working copy of the refresh rate; only BClose_Click writes it back to the shared
        /// profile.
        /// </summary>
        private int localRefreshHz;

        public ManageConfigurations(AircraftConfiguration acConfig)
        {
            InitializeComponent();

            localRefreshHz = profile.SimConnectRefreshRateHz;
            tbRefresh.Text = "" + profile.SimConnectRefreshRateHz;

            devicesPanel.Children.Clear();

            profile.SaitekConfigurations.Sort();

            foreach (SaitekHardwareConfiguration saitekHardwareConfiguration in profile.SaitekConfigurations)
            {
                SaitekConfigControl scg = new SaitekConfigControl(saitekHardwareConfiguration, acConfig);
                devicesPanel.Children.Add(scg);
            }
        }

        private void BClose_Click(object sender, RoutedEventArgs e)
        {
            profile.SimConnectRefreshRateHz = localRefreshHz;
            Close();
        }

        private void TbRefresh_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            // Each wheel event moves the value by exactly one, whatever the delta's size, and
            // keeps it within 1 to 25; at 25, scrolling up leaves it at 25.
            if (e.Delta > 0 && localRefreshHz < 25) localRefreshHz++;
            if (e.Delta < 0 && localRefreshHz > 1) localRefreshHz--;
            tbRefresh.Text = "" + localRefreshHz;
        }
    }
}
