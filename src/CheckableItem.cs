/*
 * A tree node for checkbox views that raises PropertyChanged and pushes its checked state down to
 * its children.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace TormeLia
{
    public class CheckableItem : INotifyPropertyChanged
    {

        bool _isChecked;
        string _value;

        public ObservableCollection<CheckableItem> Children { get; set; }
        public object Tag { get; set; }
        public bool IsChecked 
        {
            get {
                return _isChecked;
            }
            // Recurses through Children, so every descendant takes the same state and raises its
            // own event before this node raises one.
            set {
                _isChecked = value;
                if (Children != null)
                {
                    foreach (CheckableItem wc in Children) { wc.IsChecked = value; }
                }
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("IsChecked"));
                }
            }
        }

        public string Value
        {
            get
            {
                // A null value reads as an empty string.
                if (_value == null) return "";
                else return _value;
            }
            set
            {
                _value = value;
            }
        }
        public event PropertyChangedEventHandler PropertyChanged;
    }
}
