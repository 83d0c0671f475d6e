/*
 * Lists every entry of VirtualKeyDefList.Instance.virtualKeys. A double-clicked entry is passed to
 * OnItemSelected subscribers and the window closes; the close button raises nothing.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace TormeLia.Helpers
{
    public partial class VirtualKeyList : Window
    {
        public delegate void ItemSelected(VirtualKeyDefinition _args);
        public event ItemSelected OnItemSelected;

        public VirtualKeyList()
        {
            InitializeComponent();
            PopulateListBox();
        }

        private void PopulateListBox()
        {

            // Clearing first keeps a repeated fill from duplicating entries.
            lbKeys.Items.Clear();
            foreach(var item in VirtualKeyDefList.Instance.virtualKeys)
            {
                lbKeys.Items.Add(item);
            }
        }

        private void BClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void OnItemMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (sender is ListBoxItem item)
            {
                OnItemSelected?.Invoke((VirtualKeyDefinition)item.Content);
                Close();
            }
        }
    }
}
