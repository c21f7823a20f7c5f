using System;
using GalaSoft.MvvmLight;

namespace SolreRel.ViewModel
{
    /// <summary>A planner who is signed in to the server, as OnUserUpdated reports it.</summary>
    public class UserViewModel : ViewModelBase
    {
        private MainViewModel src;
        private string _name;
        private Int32 _inactiveMinutes;

        public UserViewModel(MainViewModel main)
        {
            src = main;
        }

        public string User { get; set; }

        public string Name
        {
            get { return _name; }
            set { _name = value; RaisePropertyChanged("Name"); }
        }

        public Int32 InactiveMinutes
        {
            get { return _inactiveMinutes; }
            set { _inactiveMinutes = value; RaisePropertyChanged("InactiveMinutes"); }
        }
    }
}
