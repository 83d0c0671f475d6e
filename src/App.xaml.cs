using System.Text;
using System.Windows;

namespace TormeLia
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        public App()
        {
            // The simulator's controls and launch files are written in Windows-1252.
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
        }
    }
}
