using System;
using GalaSoft.MvvmLight;

namespace SolreRel.ViewModel
{
    /// <summary>A planner who is signed in to the server, as OnUserUpdated reports it.</summary>
    public class UserViewModel : ViewModelBase
    {
        private string _name;
        private Int32 _inactiveMinutes;

        /// <summary>MainViewModel hands itself in; a user row needs nothing of it.</summary>
        public UserViewModel(MainViewModel main)
        {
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
