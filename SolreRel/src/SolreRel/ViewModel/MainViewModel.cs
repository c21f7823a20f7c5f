/*
 * Acts as the main view model of a WPF planning screen. It opens a duplex WCF channel to an
 * IAPlanService and sends user actions to it through RelayCommands and plain methods. Results and
 * other users' changes come back through the IAPlanCallback methods that the service calls on this
 * object. An assignment can exist as a canvas view model, held in Assignments and indexed by id in
 * Assignmentdict, and as a separate view model in a customer's AssignmentViewmodels list, so
 * several handlers copy values between the two. While server-driven changes are applied, the flags
 * _undohelp and _distributedAssignment are set so that Assignment_PropertyChanged does not send
 * those changes back, and Employeedict must be filled before assignments that name employees are
 * applied.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.ComponentModel;
using System.Windows;
using System.Linq;
using System.Windows.Data;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Collections.ObjectModel;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using SolreRel.Service;
using System.ServiceModel;
using System.Threading;
using System.Security.Principal;
using GalaSoft.MvvmLight.Messaging;

namespace SolreRel.ViewModel
{
    public class MainViewModel : ViewModelBase, IAPlanCallback
    {
        private int _roundToMinutes = 15;
        private int _defaultAssignmentDuration = 90;
        private double _canvasScaleFactor = 1;
        /// <summary>
        /// Backing field for SelectedDate. The setter returns it to null after each use, so picking
        /// the same date again still counts as a change.
        /// </summary>
        private DateTime? _selectedDate = null;

        /// <summary>
        /// Duplex channel to the planning service, created in the constructor. Every command and
        /// most public methods call through it, and it stays null in design mode, where the
        /// constructor does no setup.
        /// </summary>
        private IAPlanService proxy;
        private SynchronizationContext sync;
        /// <summary>
        /// Together with _redopossible, this is the CanExecute result of UndoCommand and
        /// RedoCommand. Both start true and are replaced by the service through UndoRedoAvailable.
        /// </summary>
        private bool _undopossible;
        private bool _redopossible;
        /// <summary>
        /// True only while OnUndoRedo applies an undo or redo sent by the service, so the removal
        /// command and Assignment_PropertyChanged do not report those changes back to it.
        /// </summary>
        private Boolean _undohelp = false;

        /// <summary>
        /// The start and end dates that GenerateTourPlanCommand passes to CreateRoutePlan. Nothing
        /// in this class assigns them, so they keep DateTime's default until something else sets
        /// them.
        /// </summary>
        public DateTime RouteplanStartDate { get;set;}
        public DateTime RouteplanEndDate { get;set;}
        /// <summary>
        /// A new three-element array is built on every read, so two reads never return the same
        /// instance.
        /// </summary>
        public string[] AssignmentStates { get { return new string[3] { "Finished", "Informed", "Open" }; } }
        /// <summary>
        /// Raises PropertyChanged only when the new value differs by exact double comparison.
        /// </summary>
        public double CanvasScaleFactor 
        { 
            get
            {
                return _canvasScaleFactor;
            }
            set
            {
                if (this._canvasScaleFactor != value)
                {
                    this._canvasScaleFactor = value;
                    this.RaisePropertyChanged("CanvasScaleFactor");
                }
            }
        }

        /// <summary>
        /// Works as a trigger rather than as storage. Choosing a date builds a new
        /// AssignmentViewModel starting on that date and broadcasts it through the Messenger.
        /// Because this class registers for AssignmentViewModel messages,
        /// OnSelectedAssignmentChanged then makes that new view model the selected one. The backing
        /// field is cleared afterwards, so the getter returns null once the setter has finished.
        /// </summary>
        public DateTime? SelectedDate
        {
            get
            {
                return _selectedDate;
            }

            set
            {
                if ( _selectedDate != value)
                {
                    _selectedDate = value;
                    if (value.HasValue)
                    {
                        DateTime da = (DateTime)value;
                        // PropertyChanged is raised while the field still holds the date. The
                        // later reset to null raises nothing.
                        this.RaisePropertyChanged("SelectedDate");
                        AssignmentViewModel a = new AssignmentViewModel(this);
                        // The full value is compared with the current moment, so today's date at
                        // midnight counts as past. If today is picked at 09:30, From becomes
                        // tomorrow at midnight.
                        if (value < DateTime.Now)
                            a.From = da.AddDays(1);
                        else
                            a.From = (DateTime)value;
       
                        Messenger.Default.Send(a);
                        _selectedDate = null;
                    }
                }
            }
        }

        public Int32 DefaultAssignmentDuration
        {
            get
            {
                return this._defaultAssignmentDuration;
            }
            set
            {
                if (this._defaultAssignmentDuration != value)
                {
                    this._defaultAssignmentDuration = value;
                    this.RaisePropertyChanged("DefaultAssignmentDuration");
                }
            }
        }

        public Int32 RoundToMinutes
        {
            get
            {
                return this._roundToMinutes;
            }
            set
            {
                if (this._roundToMinutes != value)
                {
                    this._roundToMinutes = value;
                    this.RaisePropertyChanged("RoundToMinutes");
                }
            }
        }

        /// <summary>
        /// Counts through OpenFailureCollectionView rather than OpenFailures, so it follows any
        /// filter set on that view. Both the OpenFailures and OpenFailureCollectionView setters
        /// raise this name, because either replacement changes the count.
        /// </summary>
        public int NumberOpenFailures
        {
            get
            {
                return OpenFailureCollectionView.Count;
            }
        }

        private ObservableCollection<MessageViewModel> _messages;

        /// <summary>
        /// Replaced as a whole by OnMessageUpdate, which also attaches the handlers that send
        /// edits, additions and removals to the service.
        /// </summary>
        public ObservableCollection<MessageViewModel> Messages
        {
            get
            {
                return this._messages;
            }
            set
            {

                this._messages = value;
                this.RaisePropertyChanged("Messages");
            }
        }

        private ObservableCollection<HeatMapViewModel> _openCustHeatMap;

        /// <summary>
        /// Replaced by LoadData and OnHeatmapUpdate. The setter raises PropertyChanged even when
        /// the same collection is set again.
        /// </summary>
        public ObservableCollection<HeatMapViewModel> OpenCustHeatMap
        {
            get
            {
                return this._openCustHeatMap;
            }
            set
            {
                
                this._openCustHeatMap = value;
                this.RaisePropertyChanged("OpenCustHeatMap");
            }
        }

        private ObservableCollection<UserViewModel> _userlist;

        public ObservableCollection<UserViewModel> UserList
        {
            get
            {
                return this._userlist;
            }
            set
            {
                if (this._userlist != value)
                {
                    this._userlist = value;
                    this.RaisePropertyChanged("UserList");
                }
            }
        }

        private ObservableCollection<CustIBaseViewModel> _openFailures;

        /// <summary>
        /// Replaced by OnOpenFailureUpdate, which then builds a new OpenFailureCollectionView over
        /// the new collection.
        /// </summary>
        public ObservableCollection<CustIBaseViewModel> OpenFailures
        {
            get
            {
                return this._openFailures;
            }
            set
            {
                
                if (this._openFailures != value)
                {
                    this._openFailures = value;
                    this.RaisePropertyChanged("OpenFailures");
                    this.RaisePropertyChanged("NumberOpenFailures");
                }
            }
        }

        /// <summary>
        /// Gets the Customers property.
        /// Changes to that property's value raise the PropertyChanged event.
        /// </summary>
        private ObservableCollection<CustIBaseViewModel> _cust;

        public const string CustomersPropertyName = "Customers";

        /// <summary>
        /// Holds the customers from the last search. OnGetCustomerFinished replaces the whole
        /// collection and then builds a new CustomerCollectionView, because a ListCollectionView
        /// stays tied to the collection it was built on.
        /// </summary>
        public ObservableCollection<CustIBaseViewModel> Customers
        {
            get
            {
                return _cust;
            }
            set
            {
                if (_cust == value)
                {
                    return;
                }

                _cust = value;
                RaisePropertyChanged(CustomersPropertyName);
            }
        }


        private CollectionView _openFailureCollView;

        public CollectionView OpenFailureCollectionView
        {
            get
            {
                return _openFailureCollView;
            }
            set
            {
                _openFailureCollView = value;
                this.RaisePropertyChanged("OpenFailureCollectionView");
                this.RaisePropertyChanged("NumberOpenFailures");
            }
        }

        private CollectionView _custCollView;
        
        /// <summary>
        /// Its current item is the selected customer. That item drives the CanExecute of both
        /// insert commands, the removal of an assignment from the customer's list, and the customer
        /// switch in Assignment_PropertyChanged.
        /// </summary>
        public CollectionView CustomerCollectionView
        {
            get
            {
                return _custCollView;
            }
            set
            {
                _custCollView = value;
                this.RaisePropertyChanged("CustomerCollectionView");
            }
        }

        private bool _isBusy;

        /// <summary>
        /// Set by SearchCustomers and GenerateTourPlanCommand and cleared by OnGetCustomerFinished
        /// and OnRouteplanFinished. SearchCustomers cannot execute while it is true.
        /// </summary>
        public bool IsBusy
        {
            get
            {
                return _isBusy;
            }
            set
            {
                _isBusy = value;
                this.RaisePropertyChanged("IsBusy");
            }
        }

        private bool _routePlanProposed;

        /// <summary>
        /// While true, AcknowledgeTourPlan can execute and GenerateTourPlanCommand cannot.
        /// OnCreateAssignmentCallback sets it through this setter, OnRouteplanFinished writes the
        /// field directly, and acknowledging clears it.
        /// </summary>
        public bool RoutePlanProposed
        {
            get
            {
                return _routePlanProposed;
            }
            set
            {
                _routePlanProposed = value;
                this.RaisePropertyChanged("RoutePlanProposed");
            }
        }

        
        /// <summary>
        /// Set in the constructor to today at 07:00, or moved forward when today is a Saturday.
        /// generateBackgroundLines draws its day lines outward from this date.
        /// </summary>
        public DateTime StartDate { get; set; }

        /// <summary>
        /// The working-day hours, 07:00 to 19:00 by default. generateBackgroundLines uses only
        /// their Hours parts. They also seed TimeRangeFrom and TimeRangeTo and are sent with
        /// CreateRoutePlan.
        /// </summary>
        public TimeSpan StartTimePerDay { get; set; }

        public TimeSpan EndTimePerDay { get; set; }

        /// <summary>
        /// Layout values set in the constructor. GetEmployeebyY combines ElementHeight and
        /// ElementDistance into the row pitch, and ElementHeight also sizes the employee rows and
        /// stripes.
        /// </summary>
        public Double DistancePixel { get; set; }

        public Double PixelPerMinute { get; set; }

        public Double ElementHeight { get; set; }

        public Double ElementDistance { get; set; }

        public Double DistanceToFirstElement { get; set; }

        /// <summary>
        /// Time-of-day values stored as TimeSpan ticks, so 07:00 is 7 × 36,000,000,000 =
        /// 252,000,000,000 ticks. They bound the time window sent with CreateAssignment.
        /// </summary>
        private long _timeRangeFrom;
        private long _timeRangeTo;

        /// <summary>
        /// Date window sent with CreateAssignment. The constructor sets it from today at 07:00 to
        /// 14 days later.
        /// </summary>
        private DateTime _assignmentSettingDateFrom;
        private DateTime _assignmentSettingDateTo;

        public DateTime AssignmentSettingDateFrom
        {
            get
            {
                return this._assignmentSettingDateFrom;
            }
            set
            {
                this._assignmentSettingDateFrom = value;
                this.RaisePropertyChanged("AssignmentSettingDateFrom");
            }
        }

        public DateTime AssignmentSettingDateTo
        {
            get
            {
                return this._assignmentSettingDateTo;
            }
            set
            {
                this._assignmentSettingDateTo = value;
                this.RaisePropertyChanged("AssignmentSettingDateTo");
            }
        }

        /// <summary>
        /// Setting either bound also raises TimeRangeString, because that text is computed from
        /// both.
        /// </summary>
        public long TimeRangeFrom
        {
            get
            {
                return this._timeRangeFrom;
            }
            set
            {
                this._timeRangeFrom = value;
                this.RaisePropertyChanged("TimeRangeFrom");
                this.RaisePropertyChanged("TimeRangeString");
            }
        }

        public long TimeRangeTo
        {
            get
            {
                return this._timeRangeTo;
            }
            set
            {
                this._timeRangeTo = value;
                this.RaisePropertyChanged("TimeRangeTo");
                this.RaisePropertyChanged("TimeRangeString");
            }
        }

        /// <summary>
        /// Formats the window as H:MM - H:MM. Only the start minutes are floored to a quarter hour
        /// by integer division, and any whole days in the ticks are dropped, because only Hours and
        /// Minutes are read. For example, a start of 7:38 and an end of 19:05 give (38/15)*15 = 30
        /// and the text 7:30 - 19:05.
        /// </summary>
        public string TimeRangeString
        {
            get
            {
                var time1 = new TimeSpan(_timeRangeFrom);
                var time2 = new TimeSpan(_timeRangeTo);
                time1 = new TimeSpan(time1.Hours, (time1.Minutes/15)*15, 0);
                string minutes = time1.Minutes.ToString("00");
                return time1.Hours.ToString() + ":" + minutes
                     + " - " + time2.Hours + ":" + time2.Minutes.ToString("00");
            }
        }

        /// <summary>
        /// Canvas content. Real assignments are mixed with the stripe and day-line elements from
        /// generateBackgroundLines, and the Type value tells them apart.
        /// </summary>
        public ObservableCollection<AssignmentViewModel> Assignments { get; set;}

        /// <summary>
        /// Header elements, the tick lines and hour and date labels, built by
        /// generateBackgroundLines.
        /// </summary>
        public ObservableCollection<AssignmentViewModel> TimelineData { get; set; }

        public ObservableCollection<EmployeeViewmodel> Employees { get; set; }
        /// <summary>
        /// Maps an employee's User value to its view model and holds only technicians. It is
        /// indexed without a check wherever assignment data names an employee, so an unknown name
        /// throws KeyNotFoundException.
        /// </summary>
        public Dictionary<string, EmployeeViewmodel> Employeedict;
        /// <summary>
        /// Maps an assignment id to its canvas view model in Assignments. Customer lists can hold
        /// different instances with the same id, so handlers look the id up here before changing
        /// canvas values.
        /// </summary>
        private Dictionary<Int64, AssignmentViewModel> Assignmentdict;

        /// <summary>
        /// Takes the search text as its parameter and can execute only while IsBusy is false.
        /// </summary>
        public RelayCommand<string> SearchCustomers { get; private set; }

        public RelayCommand<CustIBaseViewModel> UpdateIBaseCommand { get; private set; }
        public RelayCommand<CustIBaseViewModel> InsertAssignmentCommand { get; private set; }
        public RelayCommand<object> RemoveAssignmentCommand { get; private set; }
        public RelayCommand<object> GenerateTourPlanCommand { get; private set; }
        public RelayCommand<object> AcknowledgeTourPlan { get; private set; }
        public RelayCommand<CustIBaseViewModel> InsertOpenFailureCommand { get; private set;}
        public RelayCommand<object> UndoCommand { get; private set; }
        public RelayCommand<object> RedoCommand { get; private set; }

        /// <summary>
        /// Sends the customer together with the date window and the time window to the service. The
        /// time window uses the raw ticks, not the quarter-hour rounding shown in TimeRangeString.
        /// The customer is read without a null check.
        /// </summary>
        private void executeInsertAssignmentCommand(CustIBaseViewModel c)
        {
            var from = new TimeSpan(_timeRangeFrom);
            var to = new TimeSpan(_timeRangeTo);
            proxy.CreateAssignment(c.GetCustIBaseView(), this._assignmentSettingDateFrom,
                                    this._assignmentSettingDateTo,from,to);
        }

        /// <summary>
        /// Only the Ibase of the given customer's model is sent to the service.
        /// </summary>
        private void executeInsertOpenFailureCommand(CustIBaseViewModel c)
        {
            proxy.CreateOpenFailure(c.Model.Ibase);
        }

        /// <summary>
        /// Removes an assignment locally and, unless an undo or redo is being applied, on the
        /// service as well. The parameter is matched by its exact runtime type name, so a derived
        /// type is ignored and a null argument throws. The view model taken from Assignmentdict by
        /// id is the one changed, not the argument, which may be a customer-list copy. An id
        /// missing from the dictionary throws KeyNotFoundException.
        /// </summary>
        private void executeRemoveAssignmentCommand(Object obj)
        {
            if (obj.GetType().ToString() == "SolreRel.ViewModel.AssignmentViewModel")
            {
                AssignmentViewModel av = (AssignmentViewModel)obj;
                
                av = this.Assignmentdict[av.Model.Id];
                this.Assignmentdict.Remove(av.Model.Id);
                CustIBaseViewModel c = (CustIBaseViewModel)this.CustomerCollectionView.CurrentItem;
                if (c != null)
                {
                    // A current customer that does not hold this id has nothing to remove.
                    AssignmentViewModel a = c.AssignmentViewmodels.Where(m => m.Model.Id == av.Model.Id).SingleOrDefault();
                    c.AssignmentViewmodels.Remove(a);
                }


                // Skipped inside OnUndoRedo, where the removal was reported by the service itself.
                if (!this._undohelp)
                    proxy.RemoveAssignment(av.GetAssignmentObject());

                // The view model stays in Assignments. It is shrunk to zero size and its id set to
                // 0 instead of being removed from that collection.
                av.Width = 0;
                av.Height = 0;
                av.Model.Id = 0;
            }
        }

        /// <summary>
        /// Expects an IList whose items are all HeatMapViewModel, such as a list's selected items.
        /// Any other item makes the cast throw. IsBusy is set after the call returns and is cleared
        /// by OnRouteplanFinished.
        /// </summary>
        private void executeGenerateTourPlanCommand(object selectedItems)
        {
            System.Collections.IList items = (System.Collections.IList)selectedItems;
            var itemsConverted = items.Cast<HeatMapViewModel>();

            HeatMapViewModel[] hmArray = itemsConverted.ToArray();

            proxy.CreateRoutePlan(hmArray, this.RouteplanStartDate, this.RouteplanEndDate,
                this.StartTimePerDay, this.EndTimePerDay);
            this.IsBusy = true;
        }

        /// <summary>
        /// Only the exact string True acknowledges the plan. Any other string, or null, sends
        /// false. The flag is cleared either way, so generating can run again.
        /// </summary>
        private void executeAcknowledgeTourPlan(object ack)
        {
            string temp = (string)ack;
            if (temp == "True")
                proxy.AcknowledgeRoutePlan(true);
            else
                proxy.AcknowledgeRoutePlan(false);
            this.RoutePlanProposed = false;      
        }

        /// <summary>
        /// A null customer is ignored, and no request is sent.
        /// </summary>
        private void executeUpdateCommand(CustIBaseViewModel p)
        {
            if ( p != null )
                proxy.UpdateIBase(p.GetCustIBaseView());
        }

        /// <summary>
        /// Initializes a new instance of the MainViewModel class.
        /// </summary>
        public MainViewModel()
        {
            // Design mode skips all setup, so in the designer the collections, commands and proxy
            // stay null.
            if (IsInDesignMode)
            { }
            else
            {
                this.StartDate = new DateTime(DateTime.Now.Year,DateTime.Now.Month,DateTime.Now.Day,7,0,0);
                // DayOfWeek counts Sunday as 0 and Saturday as 6, so only Saturday passes this
                // test, and 8 - 6 = 2 moves the start to the following Monday.
                Int32 day = (Int32)this.StartDate.DayOfWeek;
                if (day > 5)
                {
                    day = 8 - day;
                    this.StartDate = this.StartDate.AddDays(day);
                }
                this.AssignmentSettingDateFrom = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day,7, 0, 0);
                this.AssignmentSettingDateTo = this.AssignmentSettingDateFrom.AddDays(14);
                this.StartTimePerDay = new TimeSpan(7, 0, 0);
                this.EndTimePerDay = new TimeSpan(19, 0, 0);
                // The range bounds start as the day hours in ticks, 07:00 to 19:00.
                this.TimeRangeFrom = this.StartTimePerDay.Ticks;
                this.TimeRangeTo = this.EndTimePerDay.Ticks;
                this.PixelPerMinute = 1.1;
                this.DistancePixel = 50;
                this.ElementHeight = 50;
                this.ElementDistance = 10;
                this.DistanceToFirstElement = 15;
                this._routePlanProposed = false;

                this.UserList = new ObservableCollection<UserViewModel>();
                this.Employees = new ObservableCollection<EmployeeViewmodel>();
                this.Assignments = new ObservableCollection<AssignmentViewModel>();
                this.TimelineData = new ObservableCollection<AssignmentViewModel>();

                this.Employeedict = new Dictionary<string, EmployeeViewmodel>();
                this.Assignmentdict = new Dictionary<Int64, AssignmentViewModel>();

                this.OpenFailures = new ObservableCollection<CustIBaseViewModel>();
                this.OpenFailureCollectionView = new ListCollectionView(this.OpenFailures);

                this.Customers = new ObservableCollection<CustIBaseViewModel>();
                this.CustomerCollectionView = new ListCollectionView(this.Customers);
                // The handler is attached after the view exists, so the view's starting position
                // on its first item does not run it.
                this.CustomerCollectionView.CurrentChanged += CustomerCollectionView_CurrentChanged;
                this.sync = SynchronizationContext.Current;

                // The InstanceContext wraps this object, so the service's callback calls arrive at
                // the IAPlanCallback methods of this class.
                InstanceContext site = new InstanceContext(this);
                // The endpoint address is read from the ServerUrl entry of the application
                // settings.
                String url = ConfigurationManager.AppSettings["ServerUrl"];

                // Sets twenty-minute close and receive timeouts and raises the limits on received
                // message size and buffer size above the binding defaults.
                NetTcpBinding binding = new NetTcpBinding() { CloseTimeout = new TimeSpan(0, 20, 0), MaxReceivedMessageSize = 2147483640, ReceiveTimeout = new TimeSpan(0, 20, 0), MaxBufferSize = 1235465536 };

                DuplexChannelFactory<IAPlanService> pf =
                   new DuplexChannelFactory<IAPlanService>(site, binding, new EndpointAddress(url));

                // The channel is not opened explicitly. WCF opens it on the first call through the
                // proxy.
                this.proxy = pf.CreateChannel();
                
                // Any AssignmentViewModel sent through the default Messenger without a token,
                // including those sent by this class, reaches OnSelectedAssignmentChanged.
                Messenger.Default.Register<AssignmentViewModel>(this, a => OnSelectedAssignmentChanged(a));


                this._undopossible = true;
                this._redopossible = true;
                

                // Searching sets IsBusy, which blocks further searches until OnGetCustomerFinished
                // clears it.
                SearchCustomers = new RelayCommand<string>((m) => { proxy.GetCustomer(m); this.IsBusy = true; },
                                                       (m) => { return !this.IsBusy; }
                                                        );
                UpdateIBaseCommand = new RelayCommand<CustIBaseViewModel>((m) => executeUpdateCommand(m), (m) => { return true; });
                // Both insert commands can execute only when a customer is selected, whatever
                // parameter they receive.
                InsertAssignmentCommand = new RelayCommand<CustIBaseViewModel>((m) => executeInsertAssignmentCommand(m), (m) => { return (this.CustomerCollectionView.CurrentItem != null); });
                InsertOpenFailureCommand = new RelayCommand<CustIBaseViewModel>((m) => executeInsertOpenFailureCommand(m), (m) => { return (this.CustomerCollectionView.CurrentItem != null); });
                RemoveAssignmentCommand = new RelayCommand<Object>((m) => executeRemoveAssignmentCommand(m), (m) => { return true; });
                GenerateTourPlanCommand = new RelayCommand<object>((m) => executeGenerateTourPlanCommand(m), (m) => { return !this.RoutePlanProposed; });
                AcknowledgeTourPlan = new RelayCommand<object>((m) => executeAcknowledgeTourPlan(m), (m) => { return this.RoutePlanProposed; });
                // Undo and redo run on the service. Their effects return through OnUndoRedo, and
                // the new availability returns through UndoRedoAvailable.
                UndoCommand = new RelayCommand<object>((m) => proxy.UndoRedo(true), (m) => { return this._undopossible; });
                RedoCommand = new RelayCommand<object>((m) => proxy.UndoRedo(false), (m) => { return this._redopossible; });
            }
        }

        /// <summary>
        /// Keeps one assignment marked as selected by clearing the previous one before marking the
        /// new one. When a is the stored assignment itself, its IsSelected is switched off and then
        /// on again.
        /// </summary>
        private void OnSelectedAssignmentChanged(AssignmentViewModel a)
        {
            if (this._actualSelectedAssignment != null)
                this._actualSelectedAssignment.IsSelected = false;

            this._actualSelectedAssignment = a;
            a.IsSelected = true;
        }

        /// <summary>
        /// The assignment that currently carries IsSelected. The message handler, selectAssignment,
        /// OnGetCustomerFinished, AssignmentCollectionView_CurrentChanged and
        /// OnCreateAssignmentCallback all read or replace it.
        /// </summary>
        AssignmentViewModel _actualSelectedAssignment = null;        
        /// <summary>
        /// Selecting a customer selects that customer's latest assignment. When there is no current
        /// item, for example after the view moves past its end, nothing happens.
        /// </summary>
        private void CustomerCollectionView_CurrentChanged(object sender, EventArgs e)
        {
            var view = (CollectionView)sender;
            if (view.CurrentItem != null)
            {
                CustIBaseViewModel item = (CustIBaseViewModel)view.CurrentItem;
                this.selectAssignmentFromCurrentCustomer(item.Model);  
            }
        }

        /// <summary>
        /// Picks the assignment with the latest FromDate, leaving out those dated in year 9999. On
        /// a tie, the first one seen is kept. Given FromDate values on the 3rd and the 7th of a
        /// month, the 7th is chosen. No assignments, or only year-9999 ones, give null, which
        /// selectAssignment ignores.
        /// </summary>
        private void selectAssignmentFromCurrentCustomer(CustIBaseView vm)
        {
            DateTime latestFrom = DateTime.MinValue;
            Assignment ass = null;
            
            foreach (Assignment item in vm.Assignments)
            {
                if (!(item.FromDate.Year == 9999))
                {
                    if (item.FromDate > latestFrom)
                    {
                        latestFrom = item.FromDate;
                        ass = item;
                    }
                }
            }

            this.selectAssignment(ass);
        }

        /// <summary>
        /// Looks the id up in the Assignmentdict of ViewModelLocator.MainStatic, so an assignment
        /// that is not on that canvas throws KeyNotFoundException. The message is sent only when
        /// the view model was not already selected, and through this class's own registration it
        /// also reaches OnSelectedAssignmentChanged.
        /// </summary>
        private void selectAssignment(Assignment assign)
        {
            if (assign != null)
            {
                var av = ViewModelLocator.MainStatic.Assignmentdict[assign.Id];
                if (this._actualSelectedAssignment != av)
                {
                    if (this._actualSelectedAssignment != null)
                    {
                        this._actualSelectedAssignment.IsSelected = false;
                    }
                    this._actualSelectedAssignment = av;
                    if (!av.IsSelected)
                    {
                        av.IsSelected = true;
                        Messenger.Default.Send(av);
                    }
                }
            }
        }

        /// <summary>
        /// Maps a vertical canvas position to an employee row, where a row is ElementHeight tall
        /// and followed by an ElementDistance gap. With the defaults the pitch is 60, so y = 70
        /// gives (70 + 50) / 60 = 2, which is PosNr 2. Math.Round rounds halves to even, so y = 100
        /// gives 2.5 and row 2. The row is clamped to 1 through Employees.Count, and null is
        /// returned when no employee has that PosNr, as with an empty list.
        /// </summary>
        public EmployeeViewmodel GetEmployeebyY(double y)
        {
            double s = this.ElementDistance + this.ElementHeight;
            y = y + this.ElementHeight;
            int node = (int)Math.Round(y / s);
            if (node > this.Employees.Count)
                node = this.Employees.Count;
            if (node < 1)
                node = 1;

            foreach (EmployeeViewmodel c in this.Employees)
            {
                if (c.PosNr == node)
                    return c;   
            }
            return null;
        }

        /// <summary>
        /// The calls after a failing one are skipped, and the user is shown the error. Most
        /// results arrive later through callbacks.
        /// </summary>
        public void LoadData()
        {
            try
            {
                // GetOpenCustomers returns its data directly, so the heat map is filled before the
                // remaining requests are sent.
                OpenCustHeatMap = new ObservableCollection<HeatMapViewModel>(proxy.GetOpenCustomers());
                // OnGetAssignmentsFinished draws the row stripes from the Employees present when
                // it runs, so the stripes appear only if the employee callback has been handled
                // before it.
                proxy.GetEmployees();
                // Assignments are requested for a fixed date range written in the code, not for
                // the StartDate shown.
                proxy.GetAssignments(new DateTime(2009, 1, 1), new DateTime(2012, 1, 1));
                // Subscribes under the current Windows account name. Close unsubscribes with the
                // same name.
                proxy.Subscribe(WindowsIdentity.GetCurrent().Name);
                proxy.GetOpenFailures();
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
            }
        }

        /// <summary>
        /// A synchronous round trip. The returned object is the service's answer, not the argument.
        /// </summary>
        public HeatMapViewModel UpdateOpenCustHeatMap(HeatMapViewModel h)
        {
            return proxy.GetOpenCustomersDetail(h);
        }

        public void InsertDragDropAssignment(Assignment a)
        {
            proxy.InsertAssignment(a);
        }

        public void RemoveOpenFailure(Int64 ibase)
        {
            proxy.RemoveOpenFailure(ibase);
        }

        /// <summary>
        /// Uses the same Windows account name as the Subscribe call in LoadData.
        /// </summary>
        public void Close()
        {
            proxy.Unsubscribe(WindowsIdentity.GetCurrent().Name);
        }

        /// <summary>
        /// Odd rows get a full-width stripe (bar). Then two passes of 49 days each, forward from
        /// StartDate and backward from the day before, add day lines (help) and labels (text)
        /// at the day's start hour, 12:00, 16:00 and the end hour. Weekends are skipped.
        /// </summary>
        private void generateBackgroundLines()
        {
            DateTime date = this.StartDate;

            //Background employees


            foreach (EmployeeViewmodel item in this.Employees)
            {
                // Only employees with an odd PosNr get a stripe, so rows 1, 3 and 5 have one and
                // rows 2 and 4 do not. Each stripe spans a fixed multi-year range and uses the
                // employee's Y.
                if (item.PosNr % 2 != 0)
                {
                    DateTime stripeFrom = new DateTime(2009, 1, 1, 0, 0, 0);
                    DateTime stripeTo = new DateTime(2012, 12, 31, 0, 0, 0);
                    AssignmentViewModel avm1 = new AssignmentViewModel(this);
                    avm1.From = stripeFrom;
                    avm1.To = stripeTo;
                    avm1.Height = ElementHeight;
                    avm1.Y = item.Y;
                    avm1.Type = (int)AssignmentType.bar;
                    this.Assignments.Add(avm1);
                }
              
            }


            //Oben und unten Linien
            for (int pass = 1; pass <= 2; pass++)
            {
                // Pass 2 starts one day before StartDate, so StartDate itself is drawn only once.
                // The 49 steps of each pass together cover 98 calendar days, and only the weekdays
                // among them get elements.
                date = this.StartDate;
                if (pass == 2)
                    date = this.StartDate.AddDays(-1);

                for (int i = 1; i < 50; i++)
                {
                    if (date.DayOfWeek != DayOfWeek.Saturday && date.DayOfWeek != DayOfWeek.Sunday)
                    {
                        // Only the Hours of the day bounds are used, so an EndTimePerDay of 19:30
                        // still draws at 19:00.
                        DateTime dayStart = new DateTime(date.Year, date.Month, date.Day, this.StartTimePerDay.Hours,0,0);
                        DateTime dayEnd = new DateTime(date.Year, date.Month, date.Day, this.EndTimePerDay.Hours, 0, 0);
                        DateTime noon = new DateTime(date.Year, date.Month, date.Day, 12, 0, 0);
                        DateTime afternoon = new DateTime(date.Year, date.Month, date.Day, 16, 0, 0);

                        
                        //Vertikale Linien im Hintergrund
                        AssignmentViewModel avm = new AssignmentViewModel(this);
                        // Each weekday gets four full-height lines in Assignments: at the start
                        // hour, at 12:00, at 16:00 and at the end hour.
                        avm.From = dayStart;
                        avm.Type = (int)AssignmentType.help;
                        avm.Y = 0;
                        avm.Width = 1;
                        avm.Height = 3000;
                        this.Assignments.Add(avm);

                        avm = new AssignmentViewModel(this);
                        avm.From = dayEnd;
                        avm.Type = (int)AssignmentType.help;
                        avm.Y = 0;
                        avm.Width = 1;
                        avm.Height = 3000;
                        this.Assignments.Add(avm);

                        avm = new AssignmentViewModel(this);
                        avm.From = noon;
                        avm.Type = (int)AssignmentType.help;
                        avm.Y = 0;
                        avm.Width = 1;
                        avm.Height = 3000;
                        this.Assignments.Add(avm);

                        avm = new AssignmentViewModel(this);
                        avm.From = afternoon;
                        avm.Type = (int)AssignmentType.help;
                        avm.Y = 0;
                        avm.Width = 1;
                        avm.Height = 3000;
                        this.Assignments.Add(avm);

                        // The TimelineData copies are short ticks in the header. The tick at the
                        // end hour is the exception and uses height 3000.
                        avm = new AssignmentViewModel(this);
                        avm.From = dayStart;
                        avm.Type = (int)AssignmentType.help;
                        avm.Y = 35;
                        avm.Width = 1;
                        avm.Height = 50;
                        this.TimelineData.Add(avm);

                        avm = new AssignmentViewModel(this);
                        avm.From = noon;
                        avm.Type = (int)AssignmentType.help;
                        avm.Y = 35;
                        avm.Width = 1;
                        avm.Height = 50;
                        this.TimelineData.Add(avm);

                        avm = new AssignmentViewModel(this);
                        avm.From = afternoon;
                        avm.Type = (int)AssignmentType.help;
                        avm.Y = 35;
                        avm.Width = 1;
                        avm.Height = 50;
                        this.TimelineData.Add(avm);

                        avm = new AssignmentViewModel(this);
                        avm.From = dayEnd;
                        avm.Type = (int)AssignmentType.help;
                        avm.Y = 35;
                        avm.Width = 1;
                        avm.Height = 3000;
                        this.TimelineData.Add(avm);


                        // Hour labels show only the hour, so a start time of 7:30 is labelled
                        // 7:00.
                        avm = new AssignmentViewModel(this);
                        avm.From = dayStart;
                        avm.Type = (int)AssignmentType.text;
                        avm.Y = 23;
                        avm.Width = 50;
                        avm.Height = 25;
                        avm.Timelinetext = dayStart.Hour.ToString() + ":00";
                        this.TimelineData.Add(avm);

                        avm = new AssignmentViewModel(this);
                        avm.From = noon;
                        avm.Type = (int)AssignmentType.text;
                        avm.Y = 23;
                        avm.Width = 50;
                        avm.Height = 25;
                        avm.Timelinetext = noon.Hour.ToString() + ":00";
                        this.TimelineData.Add(avm);

                        avm = new AssignmentViewModel(this);
                        avm.From = afternoon;
                        avm.Type = (int)AssignmentType.text;
                        avm.Y = 23;
                        avm.Width = 50;
                        avm.Height = 25;
                        avm.Timelinetext = afternoon.Hour.ToString() + ":00";
                        this.TimelineData.Add(avm);

                        avm = new AssignmentViewModel(this);
                        avm.From = dayEnd;
                        avm.Type = (int)AssignmentType.text;
                        avm.Y = 23;
                        avm.Width = 50;
                        avm.Height = 25;
                        avm.Timelinetext = dayEnd.Hour.ToString() + ":00";
                        this.TimelineData.Add(avm);

                        // A wider date label sits at the top of each weekday, in the current
                        // culture's short date format.
                        avm = new AssignmentViewModel(this);
                        avm.From = dayStart;
                        avm.Type = (int)AssignmentType.text;
                        avm.Y = 0;
                        avm.Width = 150;
                        avm.Height = 25;
                        avm.Fontsize = 14;
                        avm.Timelinetext = dayStart.ToShortDateString();
                        this.TimelineData.Add(avm);

                    }
                    // The date advances on every step, weekend or not, so weekend days still count
                    // toward the 49 steps.
                    if (pass == 1)
                        date = date.AddDays(1);
                    else
                        date = date.AddDays(-1);
                }
            }
        }

        public string GetUserId()
        {
            return WindowsIdentity.GetCurrent().Name;
        }
    
        /// <summary>
        /// Updates every list entry with this user name and adds a new entry only when none
        /// matched, so a user who reports again keeps a single entry.
        /// </summary>
        public void OnUserUpdated(string usr, string name,Int32 inactivity)
        {
            Boolean found=false;
            UserViewModel uv;
            
            foreach (UserViewModel item in this.UserList)
            {
                uv = item;
                if (uv.User == usr)
                {
                    found = true;
                    uv.Name = name;
                    uv.InactiveMinutes = inactivity;
                }
            }

            if (!found)
            {
                uv = new UserViewModel(this);
                uv.User = usr;
                uv.Name = name;
                uv.InactiveMinutes = inactivity;
                this.UserList.Add(uv);
            }
        }
        
        /// <summary>
        /// Removes one entry, which is the last match when duplicates exist. An unknown user
        /// changes nothing.
        /// </summary>
        public void OnUserRemoved(string usr)
        {
            UserViewModel usrvm=null;
            foreach (UserViewModel item in this.UserList)
            {
                if (item.User == usr)
                    usrvm = item;
            }
            if ( usrvm != null )
                this.UserList.Remove(usrvm);
        }

        /// <summary>
        /// Replaces the customer list with a search result. Each customer gets its own assignment
        /// view models, newest first, separate from the canvas instances in Assignmentdict. If the
        /// previously selected assignment appears in the result, its list moves to it; otherwise
        /// the first customer's latest assignment is selected. IsBusy is cleared before the loop,
        /// so an exception inside it still leaves searching enabled.
        /// </summary>
        public void OnGetCustomerFinished(ObservableCollection<CustIBaseView> cust)
        {
            var cust2 = new ObservableCollection<CustIBaseViewModel>();
            this.IsBusy = false;
            AssignmentViewModel av = null;

            
            foreach (CustIBaseView item in cust)
            {
                CustIBaseViewModel cvm = new CustIBaseViewModel(item);
                cvm.Model.Assignments = item.Assignments;

                var newass = new ObservableCollection<AssignmentViewModel>();
                var orderedOldAss = from a in cvm.Model.Assignments orderby a.FromDate descending select a;
               
                foreach (Assignment ass in orderedOldAss)
                {


                    // Assignments without an employee are left out of the customer's list. All
                    // others index Employeedict, which throws for an employee it does not hold.
                    if (ass.Employee != null)
                    {
                        AssignmentViewModel avm = new AssignmentViewModel(this);
                        avm.Employee = Employeedict[ass.Employee];
                        avm.From = ass.FromDate;
                        avm.To = ass.ToDate;
                        avm.Type = ass.Type;
                        avm.Model.Id = ass.Id;
                        avm.Model.Ibase = item.Ibase;
                        avm.State = (AssignmentState)ass.State;

                        // This handler passes changes made in the customer list, such as state,
                        // manual times or selection, to the service and to the canvas copy.
                        avm.PropertyChanged += this.Assignment_PropertyChanged;
                        newass.Add(avm);
                        // The previously selected assignment is carried into the new result so its
                        // list can keep the selection. Only the list that holds it moves to it.
                        if (this._actualSelectedAssignment != null)
                        {
                            if (avm.Model.Id == this._actualSelectedAssignment.Model.Id)
                            {
                                av = avm;
                            }
                        }
                    }
                }
                // A new ListCollectionView starts on its first item, the newest assignment, before
                // the handler below is attached, so that starting position selects nothing.
                cvm.AssignmentCollectionView = new ListCollectionView(newass);
                // av keeps its value across customers, so the Contains check keeps every other
                // customer's list from moving to it.
                if (av != null && newass.Contains(av))
                    cvm.AssignmentCollectionView.MoveCurrentTo(av);

                cvm.AssignmentCollectionView.CurrentChanged += this.AssignmentCollectionView_CurrentChanged;
                cvm.AssignmentViewmodels = newass;
                cvm.Model = item;
                cust2.Add(cvm);
            }

            this.Customers = cust2;
            this.CustomerCollectionView = new ListCollectionView(this.Customers);
            this.CustomerCollectionView.CurrentChanged += this.CustomerCollectionView_CurrentChanged;
            // The new customer view starts on the first customer without raising CurrentChanged to
            // the handler, so that customer's latest assignment is selected explicitly here. An
            // empty result selects nothing.
            if (av == null)
            {
                if (cust2.Count < 1)
                { }
                else
                {
                    this.selectAssignmentFromCurrentCustomer(cust2[0].Model);
                }
            }
        }

        /// <summary>
        /// Moves the selection to the list's current item when its id differs from the selected
        /// one, when no assignment is selected, or when the item has no model. When
        /// Assignment_PropertyChanged moves this list to the assignment that was just selected, the
        /// ids match and nothing is selected again.
        /// </summary>
        private void AssignmentCollectionView_CurrentChanged(object sender, EventArgs e)
        {
            var view = (CollectionView)sender;
            if (view.CurrentItem != null)
            {
                if (view.CurrentItem.GetType().ToString() == "SolreRel.ViewModel.AssignmentViewModel")
                {
                    AssignmentViewModel item = (AssignmentViewModel)view.CurrentItem;
                    Boolean otherAssignment = false;
                    if (this._actualSelectedAssignment != null && item.Model != null)
                    {
                        if (!(item.Model.Id == this._actualSelectedAssignment.Model.Id))
                        {
                            otherAssignment = true;
                        }
                    }
                    else
                        otherAssignment = true;
                    if (otherAssignment) 
                    {
                        this.selectAssignment(item.GetAssignmentObject());
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the canvas from scratch: the background elements first, then one view model per
        /// received assignment, each also indexed by id. Clearing Assignmentdict drops ids from
        /// earlier loads, and a duplicate id within the result makes Add throw.
        /// </summary>
        public void OnGetAssignmentsFinished(ObservableCollection<AssignmentIBaseView> assignments)
        {
            ViewModelLocator.MainStatic.Assignments.Clear();
            ViewModelLocator.MainStatic.Assignmentdict.Clear();
            ViewModelLocator.MainStatic.TimelineData.Clear();
            
            generateBackgroundLines();
            
                        

            foreach (AssignmentIBaseView item in assignments)
            {
                AssignmentViewModel avm = new AssignmentViewModel(this, item);
                avm.PropertyChanged += this.Assignment_PropertyChanged;
                ViewModelLocator.MainStatic.Assignments.Add(avm);
                ViewModelLocator.MainStatic.Assignmentdict.Add(avm.Model.Id, avm);
            }
         
        }

        /// <summary>
        /// Applies an undo or redo reported by the service. _undohelp stays set for the whole call
        /// and is cleared in finally, so an exception cannot leave the change handlers suppressed.
        /// </summary>
        public void OnUndoRedo(AssignmentUndoRedo a)
        {
            this._undohelp = true;
            try
            {
                // An update moves an existing assignment back to its stored values. An undone
                // insert or a redone delete removes it locally. Any other combination changes
                // nothing here.
                if (a.Action == (int)AssignmentAction.Update)
                {
                    //transfer operation
                    AssignmentViewModel avm = ViewModelLocator.MainStatic.Assignmentdict[a.Id];
                    avm.Employee = ViewModelLocator.MainStatic.Employeedict[a.Employee];
                    avm.Fix = a.Fix;
                    avm.From = a.FromDate;
                    avm.Model.Ibase = (Int64)a.IBase;
                    avm.State = (AssignmentState)a.State;
                    avm.To = a.ToDate;
                    avm.Type = a.Type;
                    avm.SetToNextEmployee();
                }
                else
                {
                    if ((a.Undo && a.Action == (int)AssignmentAction.Insert) || (!a.Undo && a.Action == (int)AssignmentAction.Delete))
                    {
                        AssignmentViewModel avm = ViewModelLocator.MainStatic.Assignmentdict[a.Id];
                        // Runs the same local cleanup as the remove command. Because _undohelp is
                        // set, no RemoveAssignment call goes to the service.
                        this.executeRemoveAssignmentCommand(avm);
                    }
                }
            }
            finally
            {
                this._undohelp = false;
            }
        }
        /// <summary>
        /// True while a change from the service, or a copy between two view models, is being
        /// applied, so Assignment_PropertyChanged does not send that change on again.
        /// </summary>
        private Boolean _distributedAssignment = false;
        /// <summary>
        /// Applies another client's change to an assignment, and ignores changes that carry no
        /// employee. A known id updates the canvas view model and, when the current search result
        /// lists the same id under its Ibase, that customer-list copy as well. An unknown id
        /// creates one view model that is shared by the canvas and every matching customer list.
        /// </summary>
        public void OnAssignmentUpdate(AssignmentDistr a)
        {
            if (a.DBAssignment.Employee != null)
            {
                AssignmentViewModel av;
                AssignmentViewModel av2 = null;
                this._distributedAssignment = true;
                try
                {
                    if (ViewModelLocator.MainStatic.Assignmentdict.ContainsKey(a.DBAssignment.Id))
                    {
                        av = ViewModelLocator.MainStatic.Assignmentdict[a.DBAssignment.Id];
                        // Y and Opacity are taken from the message only for an assignment already
                        // on the canvas. A new one keeps the Y its constructor set, and a Y of 0
                        // after the updates below leads to SetToNextEmployee.
                        av.Y = a.Y;
                        av.Opacity = a.Opacity;
                        foreach (CustIBaseViewModel item in Customers)
                        {
                            if ( item.Model.Ibase == av.Model.Ibase)
                            {
                                foreach (AssignmentViewModel ass in item.AssignmentViewmodels)
                                {
                                    if (ass.Model.Id == av.Model.Id)
                                    {
                                        av2 = ass;
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        av = new AssignmentViewModel(this, a.AssignIBaseView);
                        av.Model.Id = a.DBAssignment.Id;
                        av.Model.Ibase = (Int64)a.DBAssignment.IBase;
                        av.PropertyChanged += this.Assignment_PropertyChanged;
                        ViewModelLocator.MainStatic.Assignmentdict.Add(a.DBAssignment.Id, av);
                        ViewModelLocator.MainStatic.Assignments.Add(av);
                        foreach (CustIBaseViewModel item in Customers)
                        {
                            if (item.Model.Ibase == av.Model.Ibase)
                            {
                                item.AssignmentViewmodels.Add(av);
                            }
                        }
                    }
                    av.From = a.DBAssignment.FromDate;
                    av.To = a.DBAssignment.ToDate;
                    av.Model.fix = a.DBAssignment.fix;
                    av.Employee = ViewModelLocator.MainStatic.Employeedict[a.DBAssignment.Employee];
                    if (av.Y == 0)
                    {
                        av.SetToNextEmployee();
                    }
                    // The customer-list copy is a separate object, so its times, employee and fix
                    // flag are copied one by one. Y and Opacity are not copied to it.
                    if (av2 != null)
                    {
                        av2.From = av.From;
                        av2.To = av.To;
                        av2.Employee = av.Employee;
                        av2.Model.fix = av.Model.fix;
                    }
                }
                finally
                {
                    this._distributedAssignment = false;
                }
            }
        }

        /// <summary>
        /// Adds only technicians and numbers them 1, 2, 3 in the order received. With employees A
        /// (technician), B (not a technician) and C (technician), C gets PosNr 2. PosNr is the row
        /// number that GetEmployeebyY and the stripes rely on. Existing entries are not cleared, so
        /// a second call appends, and a repeated User makes the dictionary Add throw.
        /// </summary>
        public void OnGetEmployeesFinished(ObservableCollection<Employee> employees,Regiogroup[] regiogroups)
        {
            Int32 i = 1;
            foreach (Employee item in employees)
            {
                //Wenn Techniker, dann anzeigen
                if (item.technician)
                {
                    EmployeeViewmodel evm = new EmployeeViewmodel(this);
                    evm.Name = item.name;
                    evm.User = item.User;
                    evm.City = item.Cities;
                    evm.PosNr = i;
                    evm.Height = this.ElementHeight;
                    evm.Technician = item.technician;
                    ViewModelLocator.MainStatic.Employees.Add(evm);
                    ViewModelLocator.MainStatic.Employeedict.Add(evm.User, evm);
                    i++;
                }
            }
        }

        /// <summary>
        /// Adds a newly created assignment unless its id is already on the canvas. With
        /// panToAssignment the assignment becomes the selected one, and it is broadcast only after
        /// it is in Assignmentdict, so message handlers can find it by id. The same instance is
        /// added to every listed customer with its Ibase.
        /// </summary>
        public void OnCreateAssignmentCallback(AssignmentIBaseView a, bool panToAssignment)
        {
            if (!Assignmentdict.ContainsKey(a.Id))
            {
                AssignmentViewModel avm = new AssignmentViewModel(this, a);
               
                if (panToAssignment)
                {
                    if (this._actualSelectedAssignment != null)
                    {
                        this._actualSelectedAssignment.IsSelected = false;
                    }
                    // IsSelected is set before Assignment_PropertyChanged is attached, so this
                    // first change does not move the customer views.
                    avm.IsSelected = true;
                    this._actualSelectedAssignment = avm;
                }
                avm.PropertyChanged += this.Assignment_PropertyChanged;
                this.Assignments.Add(avm);
                this.Assignmentdict.Add(avm.Model.Id, avm);

                if (panToAssignment)
                {
                    Messenger.Default.Send(avm);
                }

                foreach (CustIBaseViewModel item in Customers)
                {
                    if (item.Model.Ibase == a.Ibase)
                    {
                        item.AssignmentViewmodels.Add(avm);
                    }
                }
                // Set for each assignment added, which turns on acknowledging and turns off
                // generating.
                this.RoutePlanProposed = true;
            }
        }

        /// <summary>
        /// Writes the backing field without raising PropertyChanged. InvalidateRequerySuggested
        /// makes WPF ask the commands' CanExecute again, and those checks read the property, which
        /// returns this field.
        /// </summary>
        public void OnRouteplanFinished()
        {
            this.IsBusy = false;
            this._routePlanProposed = true;
            System.Windows.Input.CommandManager.InvalidateRequerySuggested();
        }

        /// <summary>
        /// Replaces the open failure list with fresh view models and a new view over them. Both
        /// setters raise NumberOpenFailures, and the second one makes the count come from the new
        /// view.
        /// </summary>
        public void OnOpenFailureUpdate(ObservableCollection<CustIBaseView> openfailures)
        {
            var openf = new ObservableCollection<CustIBaseViewModel>();

            foreach (CustIBaseView item in openfailures)
            {
                CustIBaseViewModel cvm = new CustIBaseViewModel(item);
                openf.Add(cvm);
            }
            
            this.OpenFailures = openf;
            this.OpenFailureCollectionView = new ListCollectionView(this.OpenFailures);
        }

        public void OnHeatmapUpdate(HeatMapViewModel[] hm)
        {
            this.OpenCustHeatMap = new ObservableCollection<HeatMapViewModel>(hm);
        }

        /// <summary>
        /// Rebuilds the message list. Each received message gets the save handler, and the
        /// collection handler is attached only after the collection is built, so loading causes no
        /// insert, update or delete calls.
        /// </summary>
        public void OnMessageUpdate(Message[] msg)
        {
            List<MessageViewModel> helper = new List<MessageViewModel>();

            foreach (Message item in msg)
            {
                MessageViewModel mvm = new MessageViewModel();
                mvm.Message = item.Messagetext;
                mvm.PostingDate = item.PostingDate;
                mvm.ValidTo = item.ValidTo;
                mvm.ID = item.id;
                mvm.PropertyChanged += this.message_PropertyChanged;
                helper.Add(mvm);
            }
            this.Messages = new ObservableCollection<MessageViewModel>(helper.ToArray());
            this.Messages.CollectionChanged += this.Messages_CollectionChanged;
        }

        /// <summary>
        /// Handles user edits of the message list. Only the first item of an add or a remove is
        /// processed, and other actions such as Replace or Reset are ignored. An added message gets
        /// a posting date of now and a seven-day validity before its handler is attached, so those
        /// two assignments are not saved; its first later property change inserts it. A removed
        /// message is deleted on the service by its id alone.
        /// </summary>
        private void Messages_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Add)
            {
                MessageViewModel m = (MessageViewModel)e.NewItems[0];
                m.PostingDate = DateTime.Now;
                m.ValidTo = DateTime.Now.AddDays(7);
                m.PropertyChanged += this.message_PropertyChanged;
            }
            if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Remove)
            {
                MessageViewModel m = (MessageViewModel)e.OldItems[0];
                Message msg = new Message();
                msg.id = m.ID;
                proxy.DeleteMessage(msg);
            }
        }

        /// <summary>
        /// Saves the message on any property change, whatever the property's name, by copying its
        /// text, dates and id into a new Message.
        /// </summary>
        private void message_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            MessageViewModel m = (MessageViewModel)sender;
            Message msg = new Message();
            msg.Messagetext = m.Message;
            msg.PostingDate = m.PostingDate;
            msg.ValidTo = m.ValidTo;
            msg.id = m.ID;
            // An empty id means the message is not yet stored, so it is inserted with a new id,
            // which the view model keeps. Otherwise it is updated.
            if (m.ID == Guid.Empty)
            {
                msg.id = m.ID = Guid.NewGuid();
                proxy.InsertMessage(msg);
            }
            else
                proxy.UpdateMessage(msg);
        }

        /// <summary>
        /// Called by the service with the current undo and redo availability. The requery makes the
        /// undo and redo commands read the new flags.
        /// </summary>
        public void UndoRedoAvailable(bool undo, bool redo)
        {
            this._undopossible = undo;
            this._redopossible = redo;
            System.Windows.Input.CommandManager.InvalidateRequerySuggested();
        }

        /// <summary>
        /// Sends user changes of an assignment to the service and keeps the customer views in step
        /// with the selection. It does nothing while an undo or redo, or a distributed update, is
        /// being applied.
        /// </summary>
        private void Assignment_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (!this._undohelp && !this._distributedAssignment)
            {
                // Changes to position, fix or drag state are distributed under this user's name on
                // every change. Once the change is not part of a drag, it is distributed again
                // with an empty user name and saved with UpdateAssignment.
                if ((e.PropertyName == "IsDragging" || e.PropertyName == "Fix" || e.PropertyName == "X" || e.PropertyName == "Y"))
                {
                    AssignmentViewModel a = (AssignmentViewModel)sender;

                    SolreRel.Service.AssignmentDistr ad = new AssignmentDistr();
                    ad.DBAssignment = a.GetAssignmentObject();
                    ad.Y = a.Y;
                    ad.Opacity = a.Opacity;
                    proxy.DistributeAssignment(ad, WindowsIdentity.GetCurrent().Name);

                    if (!a.IsDragging)
                    {
                        proxy.DistributeAssignment(ad, "");
                        proxy.UpdateAssignment(a.GetAssignmentObject());
                    }

                }
                // Selecting an assignment moves the customer view to its customer and that
                // customer's assignment view to it. When no customer is current, or the current
                // search result lacks the customer, the customer is requested with
                // GetCustomerByIBase instead.
                if (e.PropertyName == "IsSelected")
                {                    
                    Boolean isSelectedCustomer=false;
                    AssignmentViewModel a = (AssignmentViewModel)sender;

                    if (a.IsSelected)
                    {
                        CustIBaseViewModel current = (CustIBaseViewModel)CustomerCollectionView.CurrentItem;
                        if (current != null)
                        {
                            // When the current customer is already the right one, the search is
                            // skipped and isSelectedCustomer stays false. The check further below
                            // then sends no request, because the Ibase matches.
                            if (!(a.Model.Ibase == current.Model.Ibase))
                            {
                                foreach (CustIBaseViewModel item in Customers)
                                {
                                    if (a.Model.Ibase == item.Model.Ibase)
                                    {
                                        isSelectedCustomer = true;
                                        CustomerCollectionView.MoveCurrentTo(item);
                                        current = item;
                                    }
                                }
                            }
                            foreach (AssignmentViewModel item in current.AssignmentViewmodels)
                            {
                                if (item.Model.Id == a.Model.Id)
                                {
                                    current.AssignmentCollectionView.MoveCurrentTo(item);
                                }
                            }

                        }
                        if (!isSelectedCustomer)
                        {
                            if (current == null)
                                proxy.GetCustomerByIBase(a.Model.Ibase);
                            else if (!(current.Model.Ibase == a.Model.Ibase))
                                proxy.GetCustomerByIBase(a.Model.Ibase);
                        }
                    }
                    
                    
                }
                // The sender may be a customer-list copy, so its state and times are copied onto
                // the canvas instance from Assignmentdict before saving. The flag keeps those
                // copies from running this handler's save branches a second time.
                if (e.PropertyName == "State" || e.PropertyName == "ManualTimeChange")
                {
                    AssignmentViewModel a1 = (AssignmentViewModel)sender;
                    AssignmentViewModel a2 = this.Assignmentdict[a1.Model.Id];
                    this._distributedAssignment = true;
                    a2.State = a1.State;
                    a2.From = a1.From;
                    a2.To = a1.To;
                    proxy.UpdateAssignment(a2.GetAssignmentObject());
                    this._distributedAssignment = false;
                }

            }
        }
    }
}
