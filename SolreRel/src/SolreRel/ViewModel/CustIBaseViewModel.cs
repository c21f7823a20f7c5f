using System.Collections.ObjectModel;
using System.Windows.Data;
using GalaSoft.MvvmLight;
using SolreRel.Service;

namespace SolreRel.ViewModel
{
    /// <summary>
    /// One installed base of a customer as a search result or an open failure, with the
    /// customer's assignments.
    /// </summary>
    public class CustIBaseViewModel : ViewModelBase
    {
        public CustIBaseViewModel(CustIBaseView model)
        {
            Model = model;
            AssignmentViewmodels = new ObservableCollection<AssignmentViewModel>();
        }

        public CustIBaseView Model { get; set; }

        public ObservableCollection<AssignmentViewModel> AssignmentViewmodels { get; set; }

        public CollectionView AssignmentCollectionView { get; set; }

        /// <summary>The address of the installed base, by which the map finds it.</summary>
        public string IBaseAdress
        {
            get { return Model.IBaseStreet + " " + Model.IBaseHNr + ", " + Model.IBasePostCode + " " + Model.IBaseCity; }
        }

        public CustIBaseView GetCustIBaseView()
        {
            return Model;
        }
    }
}
