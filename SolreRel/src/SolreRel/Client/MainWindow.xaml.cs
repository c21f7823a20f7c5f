/*
 * Code-behind for the main window that connects mouse, button and data-context events to the
 * static main view model and the map control. A button-down on the failure mock-up stores a start
 * point, and the move handlers start a WPF drag of the current failure or customer item once the
 * pointer has moved far enough on both axes. An ellipse acts as a joystick: pressing or dragging
 * on it stores the offset from its centre in panvect, and a background thread sends that vector
 * through the MVVM Light messenger every 70 ms until the button is released.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Threading;
using GalaSoft.MvvmLight.Messaging;
using System.Net;


namespace SolreRel.Client
{
    public partial class MainWindow : System.Windows.Window
    {
        private AssignmentView assignmentControl;
        /// <summary>
        /// Written on the UI thread and read by the panning thread's loop; volatile so the loop
        /// sees the change to false.
        /// </summary>
        private volatile bool pan = false;
        /// <summary>
        /// Set only by the failure mock-up's button-down handler, but also read by the border's
        /// move handler.
        /// </summary>
        private Point startpoint;
        /// <summary>
        /// A Vector struct, so each Send in doPanning passes the value it holds at that moment.
        /// </summary>
        private Vector panvect;

        /// <summary>
        /// Null while no suggestion window is open; reset by the window's Closed handler.
        /// </summary>
        private SuggestAssignmentWindow assignmentWindow = null;

        public MainWindow()
        {
            
            InitializeComponent(); //Initialiserer alle komponenter i vinduet (autogenereret af Xaml kompiler)
         
            this.Closing += (s, e) => SolreRel.ViewModel.ViewModelLocator.Cleanup(); //Hvis vi lukker vinduet-> clean op i MVVM

            //Start Pos til drag
            startpoint = new Point();

            // Without network or name resolution the lookup fails; the map then serves from its
            // cache.
            try { Dns.GetHostEntry("www.google.com"); }
            catch (System.Net.Sockets.SocketException) { }
            // Initialisér kort
            GMapControl.Manager.Mode = GMap.NET.AccessMode.ServerAndCache;
            // Both the control's manager and the global GMaps instance get the same access mode.
            GMap.NET.GMaps.Instance.Mode = GMap.NET.AccessMode.ServerAndCache;
            
            
        }

        private void AssignmentViewControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Throws InvalidCastException if the handler is attached to anything other than an
            // AssignmentView.
            assignmentControl = (AssignmentView)sender; //Referencer til assignmentView

            ViewModel.ViewModelLocator.MainStatic.LoadData();//Start funktionen loadData på viewModel(Main)

        }

        private void Window_Closed(object sender, EventArgs e)
        {
            ViewModel.ViewModelLocator.MainStatic.Close();//Sender message på at vi lukker vindu
        }

        private void FailureMockup_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            startpoint = e.GetPosition(null);
            // Marking the preview event handled stops the bubbling MouseLeftButtonDown from being
            // raised for this press.
            e.Handled = true;
        }

        private void FailureMockup_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            Point mousePos = e.GetPosition(null); //Afstanden på musen
            Vector diff = startpoint - mousePos; //Forskel på hvor man slap og song mus postion

            // Both axes must pass their thresholds, so a move that is almost purely horizontal or
            // vertical never starts a drag.
            if (e.LeftButton == MouseButtonState.Pressed && Math.Abs(diff.X) > SystemParameters.MinimumHorizontalDragDistance &&
                Math.Abs(diff.Y) > SystemParameters.MinimumVerticalDragDistance)
            {
                // With nothing selected in the failure list there is nothing to drag, so no drag
                // starts.
                if(ViewModel.ViewModelLocator.MainStatic.OpenFailureCollectionView.CurrentItem != null)
                {
                    // The original source may be a child inside the border, so the code walks up
                    // the visual tree to find the border; the result is null if there is none.
                    Border borderEl = FindAncestor<Border>((DependencyObject) e.OriginalSource);
                    
                    DataObject dragObject = new DataObject("failure", ViewModel.ViewModelLocator.MainStatic.OpenFailureCollectionView.CurrentItem);
                    DragDrop.DoDragDrop(borderEl, dragObject, System.Windows.DragDropEffects.Move);
                }
            }
        }

        /// <summary>
        /// Checks the start element itself first, then each visual parent, and returns null once
        /// the tree root has been passed.
        /// </summary>
        private static T FindAncestor<T>(DependencyObject current)
        where T : DependencyObject
        {
            do
            {
                if (current is T)
                {
                    return (T)current;
                }
                current = VisualTreeHelper.GetParent(current);
            }
            while (current != null);
            return null;
        }

        private void Border_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            Point mousePos = e.GetPosition(null);
            Vector diff = startpoint - mousePos;

            if (e.LeftButton == MouseButtonState.Pressed && Math.Abs(diff.X) > SystemParameters.MinimumHorizontalDragDistance &&
                Math.Abs(diff.Y) > SystemParameters.MinimumVerticalDragDistance)
            {
                // Same drag logic as the failure list, but it carries the current customer under
                // the "assignment" format.
                if (ViewModel.ViewModelLocator.MainStatic.CustomerCollectionView.CurrentItem != null)
                {
                    Border borderEl = FindAncestor<Border>((DependencyObject) e.OriginalSource);
                    DataObject dragObject = new DataObject("assignment", ViewModel.ViewModelLocator.MainStatic.CustomerCollectionView.CurrentItem);
                    DragDrop.DoDragDrop(borderEl, dragObject, System.Windows.DragDropEffects.Move);
                }
            }

        }

        private void Ellipse_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {


            ThreadStart threadStart = new ThreadStart(doPanning);
            Thread t1 = new Thread(threadStart);
            // A background thread does not keep the process alive after the window closes.
            t1.IsBackground = true;

            IInputElement e2 = (IInputElement)sender;
            // The position is relative to the ellipse, so setPanning can turn it into an offset
            // from the centre.
            Point point = e.GetPosition(e2);
            // setPanning must run before the thread starts so that pan is already true when
            // doPanning first checks it; otherwise the loop could exit at once and no pan vector
            // would be sent.
            setPanning(sender, point);
            // Captured, so the button-up reaches the ellipse even when released outside it.
            ((UIElement)sender).CaptureMouse();

            t1.Start(); //Thread til drag

        }

        private void Ellipse_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.LeftButton == System.Windows.Input.MouseButtonState.Pressed)
            {

                IInputElement e2 = (IInputElement)sender;
                Point point = e.GetPosition(e2);
                // Updates panvect while the button is held; the running thread sends the new value
                // on its next pass.
                setPanning(sender, point);


            }

            
        }

        private void setPanning(object sender, Point panpoint)
        {
            Ellipse ellipse = (Ellipse)sender;

            //Udregn centerpunkt
            double wOffset = ellipse.RenderedGeometry.Bounds.Width / 2.0;
            // The half-size of the rendered geometry gives the centre. For a 100x100 ellipse
            // clicked at (80, 30), panvect becomes (30, -20).
            double hOffset = ellipse.RenderedGeometry.Bounds.Height / 2.0;

            panvect.X = (panpoint.X - wOffset);
            panvect.Y = (panpoint.Y - hOffset);

            pan = true;

        }

        private void Ellipse_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // The panning loop ends at its next check, up to 70 ms later.
            pan = false;
            ((UIElement)sender).ReleaseMouseCapture();
        }

        private void doPanning()
        {
            while (pan)
            {
                // Sent from the background thread, so recipients are called on that thread, not
                // the UI thread.
                Messenger.Default.Send<System.Windows.Vector>(panvect); //Til ViewModelloplstenern
                Thread.Sleep(70);
            }
        }

        private void btnZoomOut_Click(object sender, RoutedEventArgs e)
        {
            // Each click moves the slider by 0.1; the Slider keeps Value within its Minimum and
            // Maximum.
            ZoomSlider.Value -= 0.1;
        }

        private void btnZoomIn_Click(object sender, RoutedEventArgs e)
        {
            ZoomSlider.Value += 0.1;
        }
        private void btnSuggestAssignment_Click(object sender, RoutedEventArgs e)
        {
            if (assignmentWindow == null) // Not allowed to open more than one window with this command
            {
                assignmentWindow = new SuggestAssignmentWindow();
                assignmentWindow.Show();
                // The Closed handler clears the field, so the button can open a new window after
                // this one closes.
                assignmentWindow.Closed += assignmentWindow_Closed;
            }
        }
        private void assignmentWindow_Closed(object sender, EventArgs e)
        {
            assignmentWindow = null;
        }

        private void IBaseAdress_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // NewValue is null when the data context is cleared, so the map is only moved when a
            // customer is set.
            ViewModel.CustIBaseViewModel item = (ViewModel.CustIBaseViewModel)e.NewValue;
            if (item != null)
            {
                // Centres the map on the location found by searching for the customer's ibase
                // address.
                GMapControl.SetCurrentPositionByKeywords(item.IBaseAdress);
                //Sætter position af map til lokationen for kunden hvia ibase addressen
            }
            
        }       
    }
}
