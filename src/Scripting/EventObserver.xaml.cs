/*
 * Keeps a live tally of incoming events in a list box, with the most recent event on top. Each
 * event arrives as a text line holding an id and a value. AddEventString resolves the id to a name
 * through the shared EventIdList, then either updates and raises the existing counter for that
 * name or inserts a new counter at the top, unless an ignore filter matches it. Ignore filters are
 * uppercased strings taken from the selection text box, and adding one also removes matching
 * entries already shown. The window position is restored on load and saved on close through the
 * application settings.
 */
using TormeLia.Scripting;
using TormeLia.Properties;
using TormeLia.SimConnectDefinitions;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Data;
using System.Windows.Threading;
using System.Windows.Controls;
using System.Windows.Input;

namespace TormeLia.Scripting
{
    /// <summary>
    /// Interaction logic for EventObserver.xaml
    /// </summary>
    public partial class EventObserver : Window
    {
        /// <summary>
        /// Created in the Loaded handler, so AddEventString must not run before the window has
        /// loaded.
        /// </summary>
        public ItemsChangeObservableCollection<EventCounter> eventsList;
        private EventIdList evList = EventIdList.Instance; 
        /// <summary>
        /// Holds uppercased substrings; a new event whose text contains any of them is dropped.
        /// </summary>
        private List<string> ignoreList = new List<string>(); 

        public EventObserver()
        {
            InitializeComponent();
            this.Loaded += EventObserver_Loaded;
            this.Closing += EventObserver_Closing;
        }

        private void EventObserver_Closing(object sender, CancelEventArgs e)
        {
            try
            {
                // Any failure while saving is swallowed, so a settings error does not stop the
                // window from closing.
                TormeLia.Properties.Settings.Default.EventObserverWindowLocationLeft = Left;
                TormeLia.Properties.Settings.Default.EventObserverWindowLocationTop = Top;
                TormeLia.Properties.Settings.Default.Save();

            }
            catch { }
        }

        private void EventObserver_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                this.WindowStartupLocation = WindowStartupLocation.Manual;

                this.Left = TormeLia.Properties.Settings.Default.EventObserverWindowLocationLeft;
                this.Top = TormeLia.Properties.Settings.Default.EventObserverWindowLocationTop;
            }
            catch
            {
                // If reading the stored position throws, the window is centred on its owner
                // instead.
                this.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            }

            eventsList = new ItemsChangeObservableCollection<EventCounter>();

            ICollectionView view = CollectionViewSource.GetDefaultView(eventsList);
            // Set to listbox
            this.lbEvents.ItemsSource = view;

        }

        public void AddEventString(string evtStr)
        {
            // Input is expected as "id value", for example "12 1"; a line that does not split on
            // spaces into exactly two tokens is ignored.
            string[] tokens = evtStr.Split(' ');
            if (tokens.Length==2)
            {
                // The numeric id is mapped to its name, and counters are matched by that name
                // rather than by the raw id.
                string strKey = this.evList.GetEventLiteral(Int32.Parse(tokens[0]));
                for (int i=0; i<eventsList.Count; i++)
                {
                    EventCounter counter = eventsList[i];
                    if (counter.eventKey.Equals(strKey))
                    {
                        counter.Count(tokens[1]);
                        // A counter found further down is moved to index 0 so the latest event is
                        // on top; a counter already at index 0 stays where it is.
                        if (i > 0)
                        {
                            eventsList.Move(i, 0);
                        }
                        lbEvents.SelectedItem = counter;
                        return; 
                    }
                }

                // Not found in list, needs to be added
                EventCounter newCounter = new EventCounter(tokens[0], strKey, tokens[1]);
                // Filters are checked only for new counters, because counters already listed were
                // removed when the filter was added.
                foreach (string str in ignoreList)
                {
                    // Both sides are uppercase, since filters are stored uppercased, so the match
                    // ignores case.
                    if (newCounter.ToString().ToUpper().Contains(str))
                    {
                        return; 
                    }
                }
                eventsList.Insert(0, newCounter);
                lbEvents.SelectedItem = newCounter;
            }

        }


        private void BClose_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void bClearIgnore_Click(object sender, RoutedEventArgs e)
        {
            ignoreList.Clear(); 
            bClearIgnore.IsEnabled = false; 
        }

        private void bIgnore_Click(object sender, RoutedEventArgs e)
        {
            if (!string.IsNullOrEmpty(tbSelection.Text))
            {
                // An empty selection is not added, since "" would match and hide every event.
                string filter = tbSelection.Text.ToUpper(); ; 
                tbSelection.Text = "";
                ignoreList.Add(filter); 

                bool cleanList = true; 
                // Each pass removes only the first match and then restarts the scan, because a
                // removal shifts the later items under the running index. For example, with two
                // matches the loop runs three passes, and the last pass finds nothing.
                while (cleanList)
                {
                    cleanList = false; 
                    for ( int i=0; i<eventsList.Count; i++)
                    {
                        if (eventsList[i].ToString().ToUpper().Contains(filter))
                        {
                            cleanList = true; 
                            this.eventsList.RemoveAt(i); 
                            break; 
                        }
                    }
                }
                // The clear button is enabled once a filter exists and is disabled again when the
                // filters are cleared.
                if (!bClearIgnore.IsEnabled)
                {
                    bClearIgnore.IsEnabled = true; 
                }
            }
        }

        private void lbEvents_MouseUp(object sender, MouseButtonEventArgs e)
        {
            if (lbEvents.SelectedItem != null)
            {
                // Copies the selected entry's text, from the first "(>K:" onward, into the
                // selection box so it can become an ignore filter.
                tbSelection.Text = lbEvents.SelectedItem.ToString().Substring(lbEvents.SelectedItem.ToString().IndexOf("(>K:"));
            }
        }

        private void bClearAll_Click(object sender, RoutedEventArgs e)
        {
            // Removes only the counters; the ignore filters stay in force.
            this.eventsList.Clear(); 
        }
    }


}
