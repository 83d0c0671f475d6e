using System.Windows;

namespace TormeLia.VirtualGauges
{
    /// <summary>
    /// Asks for one line of text.
    /// </summary>
    public partial class InputBox : Window
    {
        public InputBox(string prompt)
        {
            InitializeComponent();
            Title = prompt;
            lbPrompt.Text = prompt;
        }

        /// <summary>
        /// Returns the text entered, or null when the box is cancelled.
        /// </summary>
        public new string ShowDialog()
        {
            if (base.ShowDialog() == true)
            {
                return tbInput.Text;
            }
            return null;
        }

        private void BOk_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }
    }
}
