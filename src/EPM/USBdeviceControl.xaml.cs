/*
 * Shows one USBDevice as a label and a checkbox; EPMManager reads this control's device and
 * cbEPMOn when applying.
 */
using System.Windows;
using System.Windows.Controls;

namespace TormeLia.EPM
{
    /// <summary>
    /// Interaction logic for USBdeviceControl.xaml
    /// </summary>
    public partial class USBdeviceControl : UserControl
    {
        public USBDevice device;
        private Definitions profile = Definitions.Instance;
        public delegate void ControlChecked(USBDevice _args);

        public USBdeviceControl(USBDevice dev)
        {
            InitializeComponent();

            device = dev;

            lbDevice.FontSize = 14;
            lbDevice.Content = dev.DisplayString;
            // The starting state comes from the registry value read at load, and is true only when
            // that value was 1.
            cbEPMOn.IsChecked = dev.EPMEnabled;
        }

        /// <summary>
        /// Checked and Unchecked only relabel the checkbox; nothing is written until the manager
        /// window's Apply.
        /// </summary>
        private void CbEPMOn_Checked(object sender, RoutedEventArgs e)
        {
            cbEPMOn.Content = "EPM on";
        }

        private void CbEPMOn_Unchecked(object sender, RoutedEventArgs e)
        {
            cbEPMOn.Content = "EPM off";
        }
    }
}
