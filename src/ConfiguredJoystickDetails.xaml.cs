using System.Windows;

namespace TormeLia
{
    /// <summary>
    /// Shows a device of the configuration database and the aircraft configurations that use it.
    /// </summary>
    public partial class ConfiguredJoystickDetails : Window
    {
        public ConfiguredJoystickDetails(ConfiguredJoystick cj)
        {
            InitializeComponent();
            lbDevice.Text = cj.DisplayText;
            lbConfigs.ItemsSource = cj.acfg;
        }

        private void BClose_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
