using System;
using GalaSoft.MvvmLight;

namespace SolreRel.ViewModel
{
    /// <summary>
    /// A message to the planners. Each change raises PropertyChanged, on which MainViewModel
    /// stores the message on the server.
    /// </summary>
    public class MessageViewModel : ViewModelBase
    {
        private string _message;
        private DateTime _postingDate;
        private DateTime _validTo;

        public Guid ID { get; set; }

        public string Message
        {
            get { return _message; }
            set { _message = value; RaisePropertyChanged("Message"); }
        }

        public DateTime PostingDate
        {
            get { return _postingDate; }
            set { _postingDate = value; RaisePropertyChanged("PostingDate"); }
        }

        public DateTime ValidTo
        {
            get { return _validTo; }
            set { _validTo = value; RaisePropertyChanged("ValidTo"); }
        }
    }
}
