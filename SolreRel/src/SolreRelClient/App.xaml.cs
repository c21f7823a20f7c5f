/*
 * Prepares MVVM Light's dispatcher helper once, before the application object is created.
 */
#region Using Directives

using System.Windows;
using GalaSoft.MvvmLight.Threading;

#endregion

namespace SolreRelClient
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {

        static App()
        {
            // Runs in the static constructor, so the current thread's dispatcher is captured
            // before any App instance exists.
            DispatcherHelper.Initialize();
        }
    }
}
