using Microsoft.FlightSimulator.SimConnect;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace TormeLia
{
    /// <summary>
    /// Edit global settings.
    /// </summary>
    public partial class GlobalSettings : Window
    {
        private Definitions profile = Definitions.Instance;
        public GlobalSettings()
        {
            InitializeComponent();
			this.Loaded += GlobalSettings_Loaded;

            // "F0" formats with no decimals. The ?? never applies, because ToString does not
            // return null.
            tbWebFipPort.Text = profile.WebFipPort.ToString("F0") ?? "";
            tbWebAPIPort.Text = profile.WebAPIPort.ToString("F0") ?? "";

        }

		private void GlobalSettings_Loaded(object sender, RoutedEventArgs e)
		{

		}

		private void TbPort_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            // The wheel step depends on where the pointer is horizontally: within the first 40
            // units the step is coarse.
            Point position = Mouse.GetPosition((TextBox)sender); //get the mouse position in regards to the textbox
            int val;
            // Text that is not a number is left as it is and the wheel does nothing.
            if (!int.TryParse(tbWebFipPort.Text, out val))
                return;
            if (e.Delta > 0) //if we're scrolling up
            {
                if (position.X < 40) // + 100 in the thousands
                    val += 100;
                else
                    val++; // otherwise, + 1
            }
            else //scrolling down
            {
                if (position.X < 40)//-100 in the thousands
                    val -= 100; 
                else
                    val--; // otherwise, -1
                // Both ports are only clamped on the way down, with 10 as the floor; there is no
                // upper limit.
                if (val < 10) //check for negative values
                    val = 10;
            }
            tbWebFipPort.Text = val.ToString("F0") ?? "";//save val
        }

        /// <summary>
        /// Runs on KeyUp and removes every non-digit, so the field always parses or is empty.
        /// Rewriting Text moves the caret.
        /// </summary>
        private void TbPort_TextChanged(object sender, KeyEventArgs e)
        {
            string newText = "";
            if (tbWebFipPort.Text != null)
            {
                for (int i = 0; i < tbWebFipPort.Text.Length; i++)
                {
                    char letter = tbWebFipPort.Text[i];
                    if (letter >= '0' && letter <= '9') //only save numbers between 0-9
                        newText += letter;
                }
            }
            tbWebFipPort.Text = newText;
        }

        /// <summary>
        /// Values are committed only on Close; a field that is empty or fails to parse keeps the
        /// previous profile value.
        /// </summary>
        private void BClose_Click(object sender, RoutedEventArgs e)
        {
            int port;
            if (int.TryParse(tbWebFipPort.Text, out port))
                profile.WebFipPort = port;
            if (int.TryParse(tbWebAPIPort.Text, out port))
                profile.WebAPIPort = port;
            Close();
        }

        private void TbAPIPort_MouseWheel(object sender, MouseWheelEventArgs e)
        { 
            int val;
            if (!int.TryParse(tbWebAPIPort.Text, out val))//parse the textbox value, tells us the current port
                return;
            Point position = Mouse.GetPosition((TextBox)sender); //get the mouse position in regards to the textbox
            if (e.Delta > 0) //if mouse is scrolling up
            {
                // This handler uses steps of 10 at the left and 100 elsewhere, unlike the WebFIP
                // port handler's 100 and 1.
                if (position.X < 40.0)//power of 10s if position is at the start, else power of 100s
                    val += 10;
                else
                    val += 100;
                    
            }
            else//scrolling down
            {
                if (position.X < 40.0)//power of 10s if position is at the start, else power of 100s
                    val -= 10;
                else
                {
                    val -= 100;
                }
                if (val < 10)
                    val = 10;
            }
            tbWebAPIPort.Text = val.ToString("F0") ?? "";//save val
        }

        private void TbAPIPort_TextChanged(object sender, KeyEventArgs e)
        {
            string newText = "";
            if (tbWebAPIPort.Text != null)
            {
                for (int i = 0; i < tbWebAPIPort.Text.Length; i++) {
                    char letter = tbWebAPIPort.Text[i];
                    if (letter >= '0' && letter <= '9') //only save numbers between 0-9
                        newText += letter;
                }
            }
            tbWebAPIPort.Text = newText;
        }
    }
}
