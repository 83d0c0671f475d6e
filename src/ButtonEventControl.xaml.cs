using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace TormeLia
{
    /// <summary>
    /// The tile of one button assignment in the main window's button panel. It shows the action
    /// and the assigned button, and its LED lights while the button is held.
    /// </summary>
    public partial class ButtonEventControl
    {
        public delegate void ControlSelected(GlobalHotkey _args);
        public delegate void ControlDeSelected(GlobalHotkey _args);
        public event ControlSelected OnSelect;
        public event ControlDeSelected OnDeSelect;
        Definitions profile = Definitions.Instance;
        public GlobalHotkey myDefinition;
        public TreeViewItem tvItem;
        private bool deviceAttached;
        public string ActionString = "";

        public ButtonEventControl(GlobalHotkey def, bool deviceAttached)
        {
            InitializeComponent();
            Loaded += ButtonEventControl_Loaded;

            this.deviceAttached = deviceAttached;
            if (!deviceAttached)
            {
                MainBorder.Background = new SolidColorBrush(Colors.LightCoral);
            }

            myDefinition = def;
            if (def.Label != null && def.Label.Length > 0)
            {
                ActionString = def.Label;
            }
            else
            {
                ActionString = def.Action;
                // As on the axis tile, a virtual key is shown by its keys.
                if (def.HasVirtualKey())
                {
                    ActionString = "VK: " + def.AssignedVirtualKey;
                }
            }

            lbAction.Text = ActionString;
            lbAssigned.Text = def.Assigned;
            HandleButtonClick(false, false);
        }

        private void ButtonEventControl_Loaded(object sender, RoutedEventArgs e)
        {
            if (profile.ButtonPanelCollapsed)
            {
                SetCompactView();
            }
        }

        /// <summary>
        /// Lights the LED on a press and darkens it on the release. With findButton set, a press
        /// also brings the tile, or its tree node in tree view mode, into view.
        /// </summary>
        public void HandleButtonClick(bool down, bool findButton)
        {
            BitmapImage image = new BitmapImage();
            image.BeginInit();
            image.UriSource = new Uri(down ? Definitions.iconLedOn : Definitions.iconDisConnected);
            image.CacheOption = BitmapCacheOption.OnLoad;
            image.EndInit();
            iLed.Source = image;

            if (down && findButton)
            {
                if (profile.ButtonPanelTreeViewMode && tvItem != null)
                {
                    tvItem.IsSelected = true;
                    tvItem.BringIntoView();
                }
                else
                {
                    BringIntoView();
                }
            }
        }

        private void Border_MouseEnter(object sender, MouseEventArgs e)
        {
            // While the panel is selected, hovering does not change the red background.
            if (!clicked) MainBorder.Background = new SolidColorBrush(Colors.SlateGray);
        }
        private void Border_MouseLeave(object sender, MouseEventArgs e)
        {
            if (!clicked)
            {
                if (!deviceAttached)
                {
                    MainBorder.Background = new SolidColorBrush(Colors.LightCoral);
                    return;
                }
                MainBorder.Background = new SolidColorBrush(Colors.DimGray);
            }
        }

        private bool clicked = false;
        /// <summary>
        /// A click toggles selection, as on the axis tile: the first click paints the border red
        /// and raises OnSelect, the next one restores the colour and raises OnDeSelect.
        /// </summary>
        private void MainBorder_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (!clicked)
            {
                clicked = true;
                MainBorder.Background = new SolidColorBrush(Colors.Red);
                if (OnSelect != null)
                {
                    OnSelect(myDefinition);
                }
            }
            else
            {
                clicked = false;
                if (!deviceAttached)
                {
                    MainBorder.Background = new SolidColorBrush(Colors.LightCoral);
                }
                else
                {
                    MainBorder.Background = new SolidColorBrush(Colors.SlateGray);
                }
                if (OnDeSelect != null)
                {
                    OnDeSelect(myDefinition);
                }
            }
        }

        /// <summary>
        /// The collapsed state hides the bottom row with the assigned button.
        /// </summary>
        public void SetCompactView()
        {
            if (profile.ButtonPanelCollapsed)
            {
                bottomRow.Height = new GridLength(0);
                return;
            }
            bottomRow.Height = new GridLength(20);
        }
    }
}
