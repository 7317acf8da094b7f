/*
 * Bindable holder of six string lists, two of them named for customers and suppliers, that raises
 * PropertyChanged whenever a list property is given a different list.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace WbLinkInterfaceNet8.Model
{
    internal class EqualsPopupParam : INotifyPropertyChanged
    {
        private List<string> _listCustomers;
        private List<string> _listSuppliers;
        private List<string> _list1;
        private List<string> _list2;
        private List<string> _list3;
        private List<string> _list4;

        /// <summary>
        /// Every list starts empty rather than null, so bindings and callers can enumerate them
        /// before any assignment.
        /// </summary>
        public EqualsPopupParam()
        {
            _list1 = new List<string>();
            _list2 = new List<string>();
            _list3 = new List<string>();
            _list4 = new List<string>();
            _listCustomers = new List<string>();
            _listSuppliers = new List<string>();
        }

        public List<string> List1
        {
            get { return _list1; }
            set
            {
                // The check compares references. Assigning another list, even one with equal
                // contents, notifies, but adding to or clearing the current list raises nothing,
                // so a bound view does not refresh after in-place edits. The other list setters
                // work the same way.
                if (_list1 != value)
                {
                    _list1 = value;
                    OnPropertyChanged("List1");
                }
            }
        }

        public List<string> List2
        {
            get { return _list2; }
            set
            {
                if (_list2 != value)
                {
                    _list2 = value;
                    OnPropertyChanged("List2");
                }
            }
        }

        public List<string> List3
        {
            get { return _list3; }
            set
            {
                if (_list3 != value)
                {
                    _list3 = value;
                    OnPropertyChanged("List3");
                }
            }
        }
        public List<string> List4
        {
            get { return _list4; }
            set
            {
                if (_list4 != value)
                {
                    _list4 = value;
                    OnPropertyChanged("List4");
                }
            }
        }

        public List<string> ListCustomers
        {
            get { return _listCustomers; }
            set
            {
                if (_listCustomers != value)
                {
                    _listCustomers = value;
                    OnPropertyChanged("ListCustomers");
                }
            }
        }

        public List<string> ListSuppliers
        {
            get { return _listSuppliers; }
            set
            {
                if (_listSuppliers != value)
                {
                    _listSuppliers = value;
                    OnPropertyChanged("ListSuppliers");
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// The setters pass names as literals, so the CallerMemberName default is not used; when a
        /// property is renamed, its literal must change with it or bindings stop updating.
        /// </summary>
        protected void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
        {
            // With no subscribers the event is null and nothing is raised.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

    }
}
