/*
 * Dialog that adds one custom event or variable to the shared profile. It rebuilds the shared
 * event and variable lists when it closes, so every addition made in one session appears once the
 * dialog is gone.
 */
using System.Windows;

namespace TormeLia.SimConnectDefinitions
{
    public partial class InputCustomEvent : Window
    {
        Definitions profile = Definitions.Instance;
        public InputCustomEvent()
        {
            InitializeComponent();
            this.Closing += new System.ComponentModel.CancelEventHandler(InputCustomEvent_Closing);
        }

        private void InputCustomEvent_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            FlightSimEventList.Instance.Reset();
            FlightSimEventList.Instance.SortLists();
            FlightSimVariableList.Instance.Reset();
            FlightSimVariableList.Instance.SortLists();
        }

        private void BSave_Click(object sender, RoutedEventArgs e)
        {
            // Nothing is added unless a name is given; the group name falls back to "Custom" when
            // left blank.
            if (tbVarName.Text.Length > 0)
            {
                string group = "Custom";
                if (tbName.Text.Length > 0)
                    group = tbName.Text;

                // Selecting "K:" creates an event. Any other type creates a variable, and only
                // when a unit is given.
                if (cbType.SelectedItem.Equals("K:"))
                {
                    FlightSimEvent fsc = new FlightSimEvent(group, tbVarName.Text, tbDesc.Text);
                    profile.AddCustomEvent(fsc);
                }
                else
                {
                    if (tbVarUnit.Text.Length > 0)
                    {
                        FlightSimVariable fsv = new FlightSimVariable(group, cbType.SelectedItem.ToString() + ":", tbVarName.Text, tbVarUnit.Text, tbDesc.Text, "N");
                        profile.AddCustomVariable(fsv);
                    }
                }
            }
            // This confirmation appears even when the checks above add nothing.
            new TimedMessageBox("Saved", 1) { Owner = this }.Show();
        }

        private void BCancel_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
