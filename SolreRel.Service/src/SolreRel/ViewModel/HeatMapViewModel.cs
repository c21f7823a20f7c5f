/*
 * Describes one week of a heat map: its start and end days, week number and number of open
 * customers, shown as a date label, a count label and a fill colour. The setter of From fixes the
 * start day, and To, WeekNr and DateText all derive from it.
 */
using System;
using SolreRel.Service;
using System.Windows.Media;

namespace SolreRel.ViewModel
{
    /// <summary>
    /// Contains functionality for the HeatMap model
    /// </summary>
    public class HeatMapViewModel
    {
        private DateTime _from;
        public DateTime From
        {
            get { return _from; }
            set
            {
                // The time is dropped and the value moves back to that week's Monday, unless that
                // Monday falls in the previous year. Example: Wednesday 2 January gives Monday 31
                // December, so From becomes 1 January.
                _from = value.Date;
                if (_from.DayOfWeek != DayOfWeek.Monday)
                {
                    int day = (int)_from.DayOfWeek;
                    if (day == 0)
                        day = 7;
                    DateTime monday = _from.AddDays(((day * -1) + 1));
                    if (monday.Year != _from.Year)
                        _from = new DateTime(_from.Year, 1, 1);
                    else
                        _from = new DateTime(monday.Year, monday.Month, monday.Day);
                }
            }
        }
        public DateTime To
        {
            get
            {
                // Counts from the stored start day. From a Monday (1) this adds 7, so To is the
                // following Monday. From a January 1 that is a Thursday (4), it adds 4; Sunday
                // counts as 7.
                int day = (int)_from.DayOfWeek;
                if (day == 0)
                    day = 7;
                return _from.AddDays(8 - day);
            }
        }

        public int WeekNr
        {
            get
            {
                // Uses en-US calendar rules, where week 1 is the week holding 1 January and weeks
                // start on Sunday.
                System.Globalization.CultureInfo myCI = new System.Globalization.CultureInfo("en-US");
                System.Globalization.Calendar myCal = myCI.Calendar;
                System.Globalization.CalendarWeekRule myCWR = myCI.DateTimeFormat.CalendarWeekRule;
                DayOfWeek myFirstDOW = myCI.DateTimeFormat.FirstDayOfWeek;
                return myCal.GetWeekOfYear(From, myCWR, myFirstDOW);
            }
        }
       
        
        private CustIBaseView[] _openCustomers;
        public CustIBaseView[] OpenCustomers
        {
            get { return _openCustomers; }
            set { _openCustomers = value; }
        }
        private int _numberOfCustomers;
        public int NumberOfCustomers
        {
            get { return _numberOfCustomers; }
            set { _numberOfCustomers = value; }
        }
        public Brush Color
        {
            get
            {
                if (NumberOfCustomers == 0) return new SolidColorBrush(Colors.White);
                else
                {
                    Color c = new Color();
                    c.A = 255;
                    c.R = 255;
                    // Red stays at 255 and blue at 0, so one customer gives (255, 254, 0), near
                    // yellow, and larger counts move toward red. The byte cast keeps only the low
                    // 8 bits, so 300 customers give G = 211.
                    int g = 255 - NumberOfCustomers;
                    c.G = (byte)g;                    
                    return new SolidColorBrush(c);
                }
                
            }
        }
        public string DateText
        {
            get
            {
                // Both dates are formatted with the current culture's short date pattern.
                return From.ToShortDateString()+ " to " + To.ToShortDateString();
            }
        }
        public string CustomerText
        {
            get
            {
                return "Customers " + NumberOfCustomers;
            }
        }



    }
}
