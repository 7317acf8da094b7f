/*
 * Bindable entry for one error, warning or information line: message, name, colour and an int
 * type, plus a list of resolution choices with a selected index, an enabled flag, a visibility and
 * a source string. Only the last five notify. Their setters compare by value, except Resolution,
 * which compares by reference, so in-place edits to that list raise nothing.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;

namespace WbLinkInterfaceNet8.Model
{
    public class Error_Warning: INotifyPropertyChanged
    {
        // FIELD
        private List<string> _listResolution;
        private bool _isEnable;
        private int _selectedIndex;
        private Visibility _visibility;
        private string _source;

        // PROPERTY
        public string Message { get; set; }
        public string Name { get; set; }
        public string Color { get; set; }
        /// <summary>
        /// TypeError is a plain int, while the nested Type enum names the values 0, 1 and 2, so a
        /// cast is needed to compare the two.
        /// </summary>
        public int TypeError { get; set; }
        public string Source
        {
            get { return _source; }
            set
            {
                if (_source != value)
                {
                    _source = value;
                    OnPropertyChanged("Source");
                }
            }
        }
        /// <summary>
        /// The backing field starts at the enum default, Visible, so assigning Visible before any
        /// other value raises no event.
        /// </summary>
        public Visibility Visibility
        {
            get { return _visibility; }
            set
            {
                if (_visibility != value)
                {
                    _visibility = value;
                    OnPropertyChanged("Visibility");
                }
            }
        }
        public List<string> Resolution
        {
            get { return _listResolution; }
            set
            {
                if (_listResolution != value)
                {
                    _listResolution = value;
                    OnPropertyChanged("Resolution");
                }
            }
        }
        /// <summary>
        /// Starts false until it is set.
        /// </summary>
        public bool IsEnabled 
        {
            get { return _isEnable; }
            set 
            {
                if(_isEnable != value)
                {
                    _isEnable = value;
                    OnPropertyChanged("IsEnabled");
                }
            }
        }
        /// <summary>
        /// Starts at 0; nothing here checks it against the length of Resolution, and an empty list
        /// still reports index 0.
        /// </summary>
        public int SelectedIndex
        {
            get { return _selectedIndex; }
            set
            {
                if (_selectedIndex != value)
                {
                    _selectedIndex = value;
                    OnPropertyChanged("SelectedIndex");
                }
            }
        }

        // ENUM
        public enum Type
        {
            /// <summary>
            /// Values are explicit, so reordering the members does not change what stored ints
            /// mean.
            /// </summary>
            Error = 0,
            Warning = 1,
            Information = 2
        }

        public Error_Warning()
        {
            // This assignment goes through the setter and raises PropertyChanged, but no handler
            // can be attached yet while the constructor runs.
            Resolution = new List<string>();
        }

        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
