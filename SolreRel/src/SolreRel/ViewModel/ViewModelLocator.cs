using GalaSoft.MvvmLight;

namespace SolreRel.ViewModel
{
    /// <summary>
    /// Holds the one MainViewModel of the client, which the windows and the other view models reach
    /// through MainStatic.
    /// </summary>
    public class ViewModelLocator
    {
        private static MainViewModel _main;

        public static MainViewModel MainStatic
        {
            get
            {
                if (_main == null)
                    _main = new MainViewModel();
                return _main;
            }
        }

        public MainViewModel Main
        {
            get { return MainStatic; }
        }

        /// <summary>
        /// Unregisters the main view model from the messenger. It stays, so that Close can still
        /// unsubscribe from the server afterwards.
        /// </summary>
        public static void Cleanup()
        {
            if (_main != null)
                _main.Cleanup();
        }
    }
}
