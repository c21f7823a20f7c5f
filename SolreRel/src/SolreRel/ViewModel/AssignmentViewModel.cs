/*
 * Keeps one assignment's place on a weekday timeline in step with its dates. The X setter turns a
 * pixel offset into a start date, counting working days of dayWidth pixels and adding two days for
 * each weekend passed. The From setter does the reverse, and both use the timeline settings of the
 * MainViewModel passed in. Width and Duration convert into each other by pixels per minute, and X
 * and From derive the end date from Duration. Y and Height follow the employee row, and
 * GetAssignmentObject copies the result into an Assignment.
 */
using SolreRel.Service;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Effects;

namespace SolreRel.ViewModel
{
    public class AssignmentViewModel : ViewModelBase
    {
        /// <summary>
        /// Source of every timeline setting used here: start date, working hours, pixels per
        /// minute, day gap, rounding step and the employee lookup by Y.
        /// </summary>
        private MainViewModel src;
        private AssignmentIBaseView _model;
        public AssignmentIBaseView Model { set { _model = value; } get { return _model; } }
        /// <summary>
        /// Defaults are maintenance type, Open state and full opacity, plus an empty model so Fix,
        /// From and To can be read before any data is attached.
        /// </summary>
        public AssignmentViewModel(MainViewModel main)
            : base()
        {
            src = main;
            Type = (int)AssignmentType.maintenance;
            State = AssignmentState.Open;
            Opacity = 1;
            fontsize = 11;
            Model = new AssignmentIBaseView();
        }
        /// <summary>
        /// From, To and Fix are assigned while Model is still the empty instance made by
        /// this(main). The x, duration and width they compute stay in this object's fields after
        /// Model is replaced by ass. Setting Employee also copies that row's Y and Height.
        /// </summary>
        public AssignmentViewModel(MainViewModel main, AssignmentIBaseView ass) : this(main)
        {
            From = ass.FromDate;
            To = ass.ToDate;
            Employee = ViewModelLocator.MainStatic.Employeedict[ass.Employee];
            State = (AssignmentState)ass.State;
            Type = ass.Type;
            Fix = ass.fix;
            Model = ass;
        }

        int fontsize;
        public int Fontsize
        {
            get { return fontsize; }
            set { fontsize = value; }
        }
        AssignmentState state;
        public AssignmentState State
        {
            // Opacity is reapplied on every set, even when the state is unchanged: Done shows at
            // 0.5 and every other state at 1. StateText is raised as well because it is derived
            // from state.
            set
            {
                if (state != value)
                {
                    state = value;
                    RaisePropertyChanged("State");
                    RaisePropertyChanged("StateText");
                }
                if (state == AssignmentState.Done)
                {
                    Opacity = 0.5;
                }
                else
                    Opacity = 1;
            }
            get { return state; }
        }
        /// <summary>
        /// Selection takes priority (red). Otherwise the colour depends on Type, and any type other
        /// than help, bar or failure gets the last colour. IsSelected raises this property so the
        /// border redraws when selection changes.
        /// </summary>
        public Brush BorderBrush
        {
            get
            {
                if (IsSelected)
                {
                    return Brushes.Red;
                }
                SolidColorBrush solidBrush = new SolidColorBrush();
                if (Type == (int)AssignmentType.help)
                {
                    solidBrush.Color = new System.Windows.Media.Color() { R = 0, G = 0, B = 0, A = 255 };
                    solidBrush.Opacity = 1;
                    return solidBrush;
                }
                if (Type == (int)AssignmentType.bar)
                {
                    solidBrush.Color = new System.Windows.Media.Color() { R = 255, G = 255, B = 255, A = 255 };
                    solidBrush.Opacity = 1;
                    return solidBrush;
                }
                if (Type == (int)AssignmentType.failure)
                {
                    solidBrush.Color = new System.Windows.Media.Color() { R = 237, G = 242, B = 152, A = 100 };
                    solidBrush.Opacity = 1;
                    return solidBrush;
                }

                solidBrush.Color = new System.Windows.Media.Color() { R = 152, G = 242, B = 160, A = 100 };
                return solidBrush;
            }
        }
        /// <summary>
        /// Bar and failure have their own backgrounds, and all other types share the last one.
        /// </summary>
        public Brush BackgroundBrush
        {
            get
            {
                SolidColorBrush solidBrush = new SolidColorBrush();
                if (Type == (int)AssignmentType.bar)
                {
                    solidBrush.Color = new System.Windows.Media.Color() { A = 255, B = 245, G = 245, R = 245 };
                    return solidBrush;
                }
                if (Type == (int)AssignmentType.failure)
                {
                    solidBrush.Color = new System.Windows.Media.Color() { R = 235, G = 229, B = 255, A = 255 };
                    solidBrush.Opacity = 1;
                    return solidBrush;
                }

                solidBrush.Color = new System.Windows.Media.Color() { R = 229, G = 249, B = 255, A = 255 };
                return solidBrush;
            }
        }
        bool isDragging;
        public bool IsDragging
        {
            // While dragging, opacity drops to 0.7 and ZIndex rises. On release, opacity returns
            // to the state-based value (0.5 for Done, else 1), matching the State setter.
            set
            {
                if (isDragging != value)
                {
                    isDragging = value;
                    if (isDragging)
                        Opacity = 0.7;
                    else Opacity = state == AssignmentState.Done ? 0.5 : 1;
                    RaisePropertyChanged("IsDragging");
                    RaisePropertyChanged("ZIndex");
                }
            }
            get { return isDragging; }
        }

        bool isSelected;
        public bool IsSelected
        {
            set
            {
                if (isSelected != value)
                {
                    isSelected = value;
                    RaisePropertyChanged("IsSelected");
                    RaisePropertyChanged("BorderBrush");
                }
            }
            get { return isSelected; }
        }

        /// <summary>
        /// There is no backing field, because the flag lives in Model.fix, so replacing Model
        /// changes Fix without a notification. CornerRadius depends on it and is raised here.
        /// </summary>
        public bool Fix
        {
            set
            {
                if (Fix != value)
                {
                    Model.fix = value;
                    RaisePropertyChanged("Fix");
                    RaisePropertyChanged("CornerRadius");
                }

            }
            get { return Model.fix; }
        }
        private string timelinetext;
        public String Timelinetext
        {
            get { return timelinetext; }
            set { timelinetext = value; }
        }
        private int _type;
        public Int32 Type
        {
            get { return _type; }
            set { _type = value; }
        }
        /// <summary>
        /// Keeps a dragged item above the others (99) and returns it to the normal layer (2)
        /// afterwards.
        /// </summary>
        public Int32 ZIndex
        {
            get { if (isDragging) return 99; else return 2; }
        }
        EmployeeViewmodel employee;
        public EmployeeViewmodel Employee
        {
            get { return employee; }
            // Changing the employee moves the item onto that employee's row by copying Y and
            // Height. Assigning the same instance again does nothing.
            set
            {
                if (!ReferenceEquals(employee, value))
                {
                    employee = value;
                    RaisePropertyChanged("Employee");
                    Y = employee.Y;
                    Height = employee.Height;
                }
            }
        }
        /// <summary>
        /// Gives the pixels for one working day plus the gap drawn between days. Example:
        /// 08:00–16:30 is 510 minutes; at 2 px/min that is 1020, and a DistancePixel of 20 makes
        /// 1040.
        /// </summary>
        private double dayWidth()
        {
            TimeSpan workingday = src.EndTimePerDay.Subtract(src.StartTimePerDay);
            var day = ((workingday.Hours * 60) + workingday.Minutes) * src.PixelPerMinute;
            day = day + src.DistancePixel;
            return day;
        }
        double x;
        public double X
        {
            get { return x; }
            set
            {
                if (x != value)
                {
                    x = value;


                    RaisePropertyChanged("X");
                    var daypixel = dayWidth();

                    // This is the number of working days from the timeline start, and its fraction
                    // becomes modpixel, the pixels into that day.
                    var pixel = x / daypixel;

                    double days;
                    double weeks;
                    double modpixel;

                    var daynumberstart = (int)src.StartDate.DayOfWeek;
                    // Going forward, each 5 working days add 2 weekend days, plus one more pair
                    // when the leftover days run past Friday from the start weekday. Example:
                    // start Thursday (4), pixel 2.2 gives days 2 and weeks 0; 4+2 > 5 makes weeks
                    // 1, so days is 4 (Monday) and modpixel is 0.2 of a day.
                    if (pixel >= 0)
                    {
                        days = Math.Floor(pixel);
                        modpixel = x - days * daypixel;

                        weeks = Math.Floor(days / 5);

                        if (daynumberstart + (days - weeks * 5) > 5)
                            weeks++;

                        days += weeks * 2;
                    }
                    else
                    {
                        // Going backward, Round(pixel + 0.5) followed by the later minus 1 acts
                        // like Floor, and modpixel is shifted by a whole day so it stays positive.
                        // Example: start Monday (1), pixel −0.3 gives days 0; 1+0 ≤ 1 adds a
                        // weekend pair, so days becomes −3 (the previous Friday) and modpixel
                        // becomes 0.7 of a day.
                        days = Math.Round(pixel + 0.5);
                        modpixel = x - days * daypixel;

                        weeks = Math.Floor(Math.Abs(days / 5));

                        if (daynumberstart + (days + weeks * 5) <= 1)
                            weeks++;

                        days = days - weeks * 2 - 1;

                        modpixel = daypixel + modpixel;

                    }

                    // The model dates are written directly so the From setter does not recompute
                    // x, and the end date keeps the current Duration.
                    var date = src.StartDate.AddDays(days);
                    date = date.AddMinutes(modpixel / src.PixelPerMinute);

                    Model.FromDate = date;
                    RaisePropertyChanged("From");
                    Model.ToDate = Model.FromDate.AddMinutes(duration);
                    RaisePropertyChanged("ShortTimeString");
                }
            }
        }
        double y;
        public double Y
        {
            get { return y; }
            set
            {
                if (y != value)
                {
                    y = value;
                    RaisePropertyChanged("Y");
                }
            }
        }
        /// <summary>
        /// Reverse of X: turns a start date into a pixel offset, removing two days for each weekend
        /// crossed.
        /// </summary>
        public DateTime From
        {
            get { return Model.FromDate; }
            set
            {
                if (Model.FromDate != value)
                {
                    double bordermodifier = 0;
                    Model.FromDate = value;
                    RaisePropertyChanged("From");

                    var daypixel = dayWidth();
                    double offsetdays = 0;

                    var daynumberstart = (int)src.StartDate.DayOfWeek;
                    var daynumberto = (int)Model.FromDate.DayOfWeek;
                    var diff = Model.FromDate - src.StartDate;
                    // A negative hour part means the time of day is earlier than the start's. In
                    // that case one working day is added to the span, the day gap is taken off x,
                    // and the weekday is shifted by one.
                    if (diff.Hours < 0)
                    {
                        var workingday = src.EndTimePerDay - src.StartTimePerDay;
                        diff = diff.Add(workingday);
                        bordermodifier = src.DistancePixel;
                        daynumberto++;
                    }
                    double days = diff.Days;

                    // One weekend pair is counted per full 7 days, plus one when the weekday order
                    // shows a weekend was crossed. Example: start Thursday (4) 08:00 and From the
                    // next Monday 08:00 give a diff of 4 days; Monday (1) < 4 adds one pair, so
                    // days is 2 and x is 2 × dayWidth, the point the X setter maps back to that
                    // Monday.
                    if (Model.FromDate < src.StartDate)
                    {
                        offsetdays = Math.Floor(Math.Abs(days / 7d));
                        if (daynumberto > daynumberstart)
                            offsetdays++;
                        days = days + offsetdays * 2;
                    }
                    else
                    {
                        offsetdays = Math.Floor(days / 7d);
                        if (daynumberto < daynumberstart)
                            offsetdays++;
                        days = days - offsetdays * 2;
                    }

                    // The field is written instead of X so the X setter does not turn the pixels
                    // back into a date.
                    x = ((diff.Hours * 60) + diff.Minutes) * src.PixelPerMinute + days * daypixel - bordermodifier;
                    RaisePropertyChanged("X");


                    // Going through the To setter also recomputes Duration and Width from the new
                    // span.
                    To = Model.FromDate.AddMinutes(duration);
                    RaisePropertyChanged("ShortTimeString");

                    RaisePropertyChanged("FromDateText");
                }
            }
        }
        public DateTime To
        {
            get { return Model.ToDate; }
            set
            {
                // Duration counts whole minutes of the span (days, hours and minutes, with seconds
                // dropped), and its setter updates Width. Example: 1 day 2 h 5 min gives 1565
                // minutes.
                Model.ToDate = value;
                RaisePropertyChanged("To");
                TimeSpan diff = Model.ToDate - Model.FromDate;
                Duration = diff.Minutes + diff.Hours * 60 + diff.Days * 24 * 60;
            }
        }
        double width;
        /// <summary>
        /// Width and Duration mirror each other through PixelPerMinute, and each setter writes the
        /// other's field directly so they don't call each other. Example: width 60 at 2 px/min
        /// gives duration 30.
        /// </summary>
        public double Width
        {
            get { return width; }
            set
            {
                width = value;
                RaisePropertyChanged("Width");
                duration = width / src.PixelPerMinute;
                RaisePropertyChanged("Duration");
            }
        }
        double duration;
        public double Duration
        {
            get { return duration; }
            set
            {
                duration = value;
                RaisePropertyChanged("Duration");
                width = duration * src.PixelPerMinute;
                RaisePropertyChanged("Width");
            }
        }
        public double Height
        {
            get { return height; }
            set
            {
                height = value;
                RaisePropertyChanged("Height");
            }
        }
        double height;
        /// <summary>
        /// Moves the item to the employee that GetEmployeebyY returns for the current Y. Y is
        /// reassigned because the Employee setter only copies Y when the employee actually changes.
        /// </summary>
        public void SetToNextEmployee()
        {
            Employee = src.GetEmployeebyY(Y);
            Y = Employee.Y;
        }
        /// <summary>
        /// Rounds From's minute to the nearest RoundToMinutes step (Math.Round, ties to even) and
        /// drops seconds. A result of 60 becomes the next full hour through AddHours, so hour and
        /// day roll over. Example: with step 15, 10:53 gives 3.53, rounded to 4, which is 60 and
        /// becomes 11:00, while 10:37 gives 2.47, rounded to 2, so 10:30.
        /// </summary>
        public void RoundMinutes()
        {
            int rest = (int)Math.Round((double)From.Minute / src.RoundToMinutes);
            int min = rest * src.RoundToMinutes;
            if (min != 60)
                From = new DateTime(From.Year, From.Month, From.Day, From.Hour, min, 0);
            else
                From = new DateTime(From.Year, From.Month, From.Day, From.Hour, 0, 0).AddHours(1);
        }
        /// <summary>
        /// Type is narrowed to short and State to int. The employee comes from Employee.User and
        /// the remaining fields from Model.
        /// </summary>
        public Assignment GetAssignmentObject()
        {
            return new Assignment()
            {
                Employee = Employee.User,
                fix = Model.fix,
                FromDate = From,
                IBase = this.Model.Ibase,
                Id = Model.Id,
                ToDate = Model.ToDate,
                Type = (short)Type,
                State = (int)this.State
            };
        }
        double _opacity;
        public double Opacity
        {
            set
            {
                _opacity = value;
                RaisePropertyChanged("Opacity");
            }
            get { return _opacity; }
        }

        public String IBaseAdress
        {
            get
            {
                return Model.Street + " " + Model.HNr;
            }
        }
        /// <summary>
        /// Shows start and end as short times. The setter splits "start-end" at the first '-',
        /// parses each side with TimeSpan.Parse, keeps the current dates and ignores text without
        /// '-'.
        /// </summary>
        public String ShortTimeString
        {
            get
            {
                return Model.FromDate.ToShortTimeString() + " - " + Model.ToDate.ToShortTimeString();
            }
            set
            {
                if (value.Contains("-"))
                {
                    var start = value.Substring(0, value.IndexOf("-"));
                    var end = value.Substring(value.IndexOf("-") + 1);
                    var from = TimeSpan.Parse(start);
                    var to = TimeSpan.Parse(end);
                    // From is set first, which moves To by the old Duration; To then takes the
                    // entered end, which sets Duration.
                    var todate = new DateTime(To.Year, To.Month, To.Day, to.Hours, to.Minutes, 0);
                    // todate was built from To's date before From is assigned, since the From
                    // setter moves To.
                    var fromdate = new DateTime(From.Year, From.Month, From.Day, from.Hours, from.Minutes, 0);
                    From = fromdate;
                    To = todate;
                    RaisePropertyChanged("ShortTimeString");
                }

            }
        }
        public String FromDateText
        {
            get
            {
                return From.Date.ToShortDateString();
            }
            // Both ends move to the parsed date while keeping their times of day. To is captured
            // before From changes it, and assigning To then recomputes Duration from the two times
            // on that one date.
            set
            {
                var fromdate = DateTime.Parse(value);
                var todate = new DateTime(fromdate.Year, fromdate.Month, fromdate.Day, To.Hour, To.Minute, To.Second);
                From = new DateTime(fromdate.Year, fromdate.Month, fromdate.Day, From.Hour, From.Minute, From.Second);
                To = todate;
                RaisePropertyChanged("FromDateText");
            }
        }
        public String StateText
        {
            get
            {
                // Only three states have text, so any other state, including Done, shows empty.
                // The setter ignores unrecognised text.
                switch (state)
                {
                    case (AssignmentState.Finished): return "Finished";
                    case (AssignmentState.Informed): return "Informed";
                    case (AssignmentState.Open): return "Open";
                    default: return "";
                }
            }
            set
            {
                if (value == "Finished")
                    State = AssignmentState.Finished;
                if (value == "Informed")
                    State = AssignmentState.Informed;
                if (value == "Open")
                    State = AssignmentState.Open;
            }
        }
        public String TypeText
        {
            get
            {
                // Only failure and maintenance have text, and other types show empty.
                switch (Type)
                {
                    case (int)AssignmentType.failure: return "Failure";
                    case (int)AssignmentType.maintenance: return "Maintenance";
                    default: return "";
                }
            }
        }
        public Int32 CornerRadius
        {
            // Fixed assignments get square corners (0) and others rounded corners (10); this is
            // refreshed through the Fix setter.
            get { return Model.fix ? 0 : 10; }
        }
    }
     
}
