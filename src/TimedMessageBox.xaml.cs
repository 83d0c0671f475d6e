/*
 * Window that shows a message and, when seconds is above zero, closes itself that many seconds
 * after it has loaded. Both constructors create the timer, but only the Loaded handler starts it,
 * so the countdown runs from display rather than from construction. With zero or negative seconds
 * no timer exists, and the window stays open until something else closes it.
 */
using System;
using System.Windows;
using System.Windows.Threading;
using System.Windows.Media;

namespace TormeLia
{
    /// <summary>
    /// Interaction logic for TimedMessageBox.xaml
    /// </summary>
    public partial class TimedMessageBox : Window
    {
        private DispatcherTimer shutdownTimer;

        public TimedMessageBox(String message, int seconds)
        {
            InitializeComponent();
            this.Loaded += new RoutedEventHandler(TimedMessageBox_Loaded);
            lbContent.Text = message;

            if (seconds > 0)
            {
                shutdownTimer = new DispatcherTimer();
                shutdownTimer.Interval = new TimeSpan(0, 0, 0, seconds);
                shutdownTimer.Tick += new EventHandler(ShutdownTimer_Tick);
            }
        }

        public TimedMessageBox(String message, int seconds, Color background, Color foreground)
        {
            InitializeComponent();
            // This overload also sets the window background and the message text colour.
            this.Background = new SolidColorBrush(background);
            lbContent.Foreground = new SolidColorBrush(foreground);
            this.Loaded += new RoutedEventHandler(TimedMessageBox_Loaded);
            lbContent.Text = message;

            if (seconds > 0)
            {
                shutdownTimer = new DispatcherTimer();
                shutdownTimer.Interval = new TimeSpan(0, 0, 0, seconds);
                shutdownTimer.Tick += new EventHandler(ShutdownTimer_Tick);
            }
        }

        private void ShutdownTimer_Tick(object sender, EventArgs e)
        {
            // Stopped before closing so that it cannot tick again.
            shutdownTimer.Stop();
            Close();
        }

        private void TimedMessageBox_Loaded(object sender, RoutedEventArgs e)
        {
            if (shutdownTimer != null)
            {
                shutdownTimer.Start();
            }
        }
    }
}
