using System;
using GalaSoft.MvvmLight;
using SolreRel.Service;

namespace SolreRel.ViewModel
{
    /// <summary>
    /// One technician's row on the planning board. Row PosNr starts at DistanceToFirstElement and
    /// each row takes ElementHeight + ElementDistance, the spacing GetEmployeebyY reads back.
    /// </summary>
    public class EmployeeViewmodel : ViewModelBase
    {
        private MainViewModel src;

        public EmployeeViewmodel(MainViewModel main)
        {
            src = main;
        }

        public string Name { get; set; }

        public string User { get; set; }

        public City City { get; set; }

        public Int32 PosNr { get; set; }

        public double Height { get; set; }

        public bool Technician { get; set; }

        public double Y
        {
            get { return src.DistanceToFirstElement + (PosNr - 1) * (src.ElementHeight + src.ElementDistance); }
        }
    }
}
