/*
 * Bindable holder of two strings, RepGen and RepTxt, and a string list, RepList, that raises
 * PropertyChanged when a property gets a different value. The strings compare by value and the
 * list by reference.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace WbLinkInterfaceNet8.Model
{
    internal class TransformCubicModel : INotifyPropertyChanged
    {
        private string _repGen;
        private string _repTxt;
        private List<string> _repList;

        public string RepGen
        {
            get { return _repGen; }
            set
            {
                if(_repGen != value)
                {
                    _repGen = value;
                    OnPropertyChanged("RepGen");
                }
            }
        }

        public string RepTxt
        {
            get { return _repTxt; }
            set
            {
                if (_repTxt != value)
                {
                    _repTxt = value;
                    OnPropertyChanged("RepTxt");
                }
            }
        }
        public List<string> RepList
        {
            get { return _repList; }
            set
            {
                // Because the check compares references, adding to or clearing RepList in place
                // raises nothing; assign a new list to make bindings refresh.
                if (_repList != value)
                {
                    _repList = value;
                    OnPropertyChanged("RepList");
                }
            }
        }

        

        public TransformCubicModel()
        {
            // Set through the property, so RepList is an empty list rather than null from the
            // start; no handler can be attached yet, so the event goes unheard.
            RepList = new List<string>();
        }

        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
