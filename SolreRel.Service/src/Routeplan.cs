/*
 * Plans technician routes over a date range, using coordinates from the City table that the
 * constructor loads into Cities keyed by ID, where Route also looks them up. GenerateRoutes has to
 * run first, because it fills the shared routes list with one Route per technician per weekday,
 * and every later method works on that list. Open customers are then placed into routes, routes
 * are merged by a savings heuristic or moved onto earlier empty days, and empty routes are
 * dropped. Placements and merges are written to the database through Route, and GetAllAssignments
 * wraps the final assignments for callers.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace SolreRel.Service
{
    public class Routeplan
    {
        /// <summary>
        /// Filled once by the constructor from every City row, keyed by City.ID; a city ID added
        /// after construction is not in it, and a lookup of it throws KeyNotFoundException.
        /// </summary>
        public Dictionary<int, City> Cities;
        private List<Route> routes;
        /// <summary>
        /// Indexed by positions in routes, so its entries only match routes until DeleteEmptyRoutes
        /// replaces the list.
        /// </summary>
        private double[,] savings;

        /// <summary>
        /// Length of each assignment in minutes; Route adds it to an assignment's FromDate to get
        /// its ToDate.
        /// </summary>
        public int AssignmentDuration;
        /// <summary>
        /// Upper limit on a route's assignments: a merge is skipped when the two counts together
        /// exceed it, and CreateAssignment only considers routes below it.
        /// </summary>
        public int AssignmentsPerRoute;
        public DateTime FromDate;
        public DateTime EndDate;
        public TimeSpan FromTime;
        public TimeSpan EndTime;

        public Routeplan(DateTime fromDate, DateTime endDate, TimeSpan fromTime, TimeSpan endTime)
        {
            DataClassesDataContext db = new DataClassesDataContext();
            Cities = new Dictionary<int, City>();
            foreach (City c in db.Cities)
            {
                Cities.Add(c.ID, c);
            }
            // Defaults of 90 minutes and 5 per route; the longer constructor chains here first and
            // then overwrites both.
            AssignmentDuration = 90;
            AssignmentsPerRoute = 5;
            FromDate = fromDate;
            EndDate = endDate;
            FromTime = fromTime;
            EndTime = endTime;
            routes = new List<Route>();
        }
        
        public Routeplan(int assignmentduration, int assignmentsperroute, DateTime fromdate, DateTime enddate, TimeSpan fromtime, TimeSpan endtime):this(fromdate, enddate, fromtime, endtime)
        {
            AssignmentDuration = assignmentduration;
            AssignmentsPerRoute = assignmentsperroute;
        }
                
        /// <summary>
        /// Generates a single route for every working day (i.e. no sat,sunday) for every technician.
        /// Order them by start day and arrival day.
        /// </summary>
        /// <param name="assignments"></param>
        public void GenerateRoutes(IQueryable<Assignment> assignments)
        {
            DataClassesDataContext db = new DataClassesDataContext();
            // Each technician gets a full run over the date range, so routes is grouped by
            // technician with dates ascending inside each group.
            IQueryable<Employee> technicians = db.Employees.Where(e => e.technician == true);
            foreach (Employee e in technicians)
            {
                // Both ends are inclusive and weekends are skipped; for example, a Friday to
                // Monday range gives each technician two routes.
                for (DateTime current = FromDate; current <= EndDate; current = current.AddDays(1))
                {
                    if (current.DayOfWeek != DayOfWeek.Saturday && current.DayOfWeek != DayOfWeek.Sunday)
                    {
                        DateTime low = new DateTime(current.Year, current.Month, current.Day, 0, 0, 0);
                        DateTime high = low.AddDays(1);
                        Route current_route = new Route(this);
                        current_route.Date = current;
                        current_route.Technician = e;
                        // A day's assignments are those ending from 00:00:00 of that day up to,
                        // not including, 00:00:00 of the next.
                        IOrderedQueryable<Assignment> todaysRoute = from a in assignments where a.Employee == e.User && a.ToDate >= low && a.ToDate < high orderby a.ToDate select a;                        
                        // A day with no assignments ends at the technician's own city.
                        if (todaysRoute.Count() == 0) current_route.LastDestination = e.City1;
                        else
                        {
                            // max_time is never raised, so every assignment passes the test below
                            // and LastDestination ends as the city of the last assignment in
                            // ToDate order.
                            DateTime max_time = DateTime.MinValue;
                            foreach (Assignment a in todaysRoute)
                            {
                                if (a.ToDate > max_time)
                                {
                                    current_route.LastDestination = a.IBase1.City1;
                                }
                            }                             
                        }
                        // The query runs here into a new list; later placements and merges change
                        // this list and not the query.
                        current_route.Assignments = new List<Assignment>(todaysRoute.ToArray()); 
                        routes.Add(current_route);
                     }
                 }                
              }
        }

        private double calculateDistance(City c1, City c2)
        {
            double dist = 0.0;
            dist = Math.Pow(c1.lat - c2.lat, 2) + Math.Pow(c1.lon - c2.lon, 2);
            dist = Math.Sqrt(dist);
            return dist;
        }

       

        public void CreatePendingtours(List<CustIBaseView> openCust, DateTime startdate)
        {
            DataClassesDataContext db = new DataClassesDataContext();
            foreach (CustIBaseView cr in openCust)
            {
                double mindist = double.MaxValue;
                DateTime mindate = DateTime.MaxValue;
                Route currentmin = null;
                // Only routes with no assignments are candidates, and their distance is measured
                // from the technician's home city. CreateAssignmentAtEnd adds to the chosen
                // route's list, so that route is no longer empty and each empty route takes at
                // most one customer per call.
                foreach (Route r in routes)
                {
                    //if there wasnt another customer on this day
                    if (r.Assignments.Count == 0)
                    {
                        double currentdist = r.GetDistBetweenLastAndCity(cr.IBase1.City1);
                        if (currentdist <= mindist)
                        {
                            if (currentdist == mindist)
                            {
                                // With equal distances the route with the earlier date wins.
                                if (r.Date < currentmin.Date)
                                {
                                    currentmin = r;
                                }
                            }
                            else
                            {
                                mindist = currentdist;
                                currentmin = r;
                            }
                        }
                    }
                }
                // If no route is empty, currentmin stays null and the customer stays open.
                currentmin?.CreateAssignmentAtEnd(cr, AssignmentState.proposal);
                
            }
        }

        /// <summary>
        /// This is a savings merge. Appending route j after route i avoids i's trip home and j's
        /// trip out from home, minus the link from i's last stop to j's first city. Only
        /// non-negative savings count, and the largest one is taken first.
        /// </summary>
        public void CalculateSavings()
        {
            // Fresh matrices on each call; used[i,j] true means route i may no longer take route
            // j's assignments.
            savings = new double[routes.Count, routes.Count];
            bool[,] used = new bool[routes.Count, routes.Count];
            bool startover = true;
            double maxsaving = double.MinValue;
            int maxi = -1,maxj = -1;
            for (int i = 0; i < routes.Count; i++)
                for (int j = 0; j < routes.Count; j++)
                    used[i,j]=false;
            maxsaving = double.MinValue;
            for (int i = 0; i < routes.Count; i++)
            {
                for (int j = 0; j < routes.Count; j++)
                {
                    if (i == j || used[i,j]) savings[i, j] = double.MinValue;
                    else
                    {
                        Route first = routes[i];
                        Route second = routes[j];
                        // This reads the first assignment of the second route. It throws if that
                        // route has no assignments.
                        City firstofsecond = Cities[second.Assignments[0].CustIBaseView.IBase1.City];
                        // Example: first's last stop lies 5 from its home, second's first stop
                        // lies 4 from its home, and the two stops are 3 apart, so the saving is 5
                        // + 4 - 3 = 6.
                        savings[i, j] = first.DistFromLastHome + second.DistFromHomeToFirst - first.GetDistBetweenLastAndCity(firstofsecond);
                        if (savings[i, j] > maxsaving && savings[i, j] >= 0)
                        {
                            startover = true;
                            maxsaving = savings[i, j];
                            maxi = i;
                            maxj = j;
                        }
                    }
                }
            }
            // The savings are computed only once, above; each pass only picks the largest
            // remaining non-negative entry for an unused pair, so earlier merges do not change
            // later values.
            while (startover)
            {
                if (maxi != -1)
                {
                    int i, j;
                    // Whichever route has the earlier date receives the other's assignments, and
                    // InsertAssignments re-times them after its last stop and marks them as
                    // proposals.
                    if (routes[maxi].Date > routes[maxj].Date)
                    {
                        i = maxj;
                        j = maxi;
                    }
                    else
                    {
                        i = maxi;
                        j = maxj;
                    }
                    Route first = routes[i];
                    Route second = routes[j];
                    //lets check the number of assignments
                    if (first.Assignments.Count + second.Assignments.Count <= AssignmentsPerRoute)
                    {
                        //insert all assignments
                        first.InsertAssignments(second.Assignments);
                        second.Assignments = new List<Assignment>();
                        // Route j is now empty, so every pair with j on either side is closed.
                        for (int x = 0; x < routes.Count; x++)
                        {
                            used[x, j] = true;
                            used[j, x] = true;
                        }
                    }
                    //if not possible do nothing 
                    used[maxi,maxj] =true;
                }

                // Rescans for the next pick; closed pairs are set to MinValue, so the loop ends
                // once no open pair has a saving of at least 0.
                startover = false;
                maxi = -1;
                maxj = -1;
                maxsaving = double.MinValue;                
                for (int i = 0; i < routes.Count; i++)
                {
                    for (int j = 0; j < routes.Count; j++)
                    {
                        if (i == j || used[i, j]) savings[i, j] = double.MinValue;
                        else
                        {
                            if (savings[i, j] > maxsaving && savings[i, j] >= 0)
                            {
                                startover = true;
                                maxsaving = savings[i, j];
                                maxi = i;
                                maxj = j;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Runs the same merge loop as CalculateSavings, but each pass recomputes the savings of
        /// every open pair from the routes' current assignments, so a merged route's new last stop
        /// counts in the next choice.
        /// </summary>
        public void CalculateSavingsEachPass()
        {
            savings = new double[routes.Count, routes.Count];
            bool[,] used = new bool[routes.Count, routes.Count];
            bool startover = true;
            double maxsaving = double.MinValue;
            int maxi = -1, maxj = -1;
            for (int i = 0; i < routes.Count; i++)
                for (int j = 0; j < routes.Count; j++)
                    used[i, j] = false;
            while (startover)
            {
                startover = false;
                maxsaving = double.MinValue;
                for (int i = 0; i < routes.Count; i++)
                {
                    for (int j = 0; j < routes.Count; j++)
                    {
                        if (i == j || used[i, j]) savings[i, j] = double.MinValue;
                        else
                        {
                            Route first = routes[i];
                            Route second = routes[j];
                            City firstofsecond = Cities[second.Assignments[0].CustIBaseView.IBase1.City];
                            savings[i, j] = first.DistFromLastHome + second.DistFromHomeToFirst - first.GetDistBetweenLastAndCity(firstofsecond);
                            if (savings[i, j] > maxsaving && savings[i, j] >= 0)
                            {
                                startover = true;
                                maxsaving = savings[i, j];
                                maxi = i;
                                maxj = j;
                            }
                        }
                    }
                }
                // maxi stays -1 when no saving qualifies, and startover is then false, so the loop
                // ends; marking the chosen pair as used on every pass also limits the loop to at
                // most one pass per pair.
                if (maxi != -1)
                {
                    int i, j;
                    if (routes[maxi].Date > routes[maxj].Date)
                    {
                        i = maxj;
                        j = maxi;
                    }
                    else
                    {
                        i = maxi;
                        j = maxj;
                    }
                    Route first = routes[i];
                    Route second = routes[j];
                    //lets check the number of assignments
                    if (first.Assignments.Count + second.Assignments.Count <= AssignmentsPerRoute)
                    {
                        //insert all assignments
                        first.InsertAssignments(second.Assignments);
                        second.Assignments = new List<Assignment>();
                        for (int x = 0; x < routes.Count; x++)
                        {
                            used[x, j] = true;
                            used[j, x] = true;
                        }
                    }
                    //if not possible do nothing 
                    used[maxi, maxj] = true;
                }
            }
        }

        /// <summary>
        /// takes assignments of the next routes and inserts it into empty routes
        /// </summary>
        public void FillGaps()
        {
            // Repeats passes until one finds no non-empty route with an earlier empty day for the
            // same technician. Example with Mon and Tue empty and Wed full: the first pass moves
            // Wed's assignments to Tue, the second moves them on to Mon, and the third changes
            // nothing.
            bool changeDone = true;
            while (changeDone)
            {
                changeDone = false;
                foreach (Route r in routes)
                {
                    if (r.Assignments.Count != 0)
                    {
                        DateTime lastdatewithoutassignments = DateTime.MaxValue;
                        Route lastroutewithoutassignments = null;
                        foreach (Route i in routes)
                        {
                            // Technicians are compared by reference. Within one technician the
                            // list is in date order, so the last match is the latest empty day
                            // before r.
                            if (r.Technician == i.Technician)
                            {
                                if (i.Assignments.Count == 0 && r.Date > i.Date)
                                {
                                    lastdatewithoutassignments = i.Date;
                                    lastroutewithoutassignments = i;
                                    changeDone = true;
                                }
                            }
                        }
                        // If no earlier empty day was found, the date is still MaxValue and
                        // nothing moves.
                        if (r.Date > lastdatewithoutassignments)
                        {
                            lastroutewithoutassignments.InsertAssignments(r.Assignments);
                            r.Assignments = new List<Assignment>();
                        }
                    }
                }
            }           
        }

        /// <summary>
        /// kills all routes without asignments
        /// </summary>
        public void DeleteEmptyRoutes()
        {
            // Builds a new list instead of removing in place, so route positions shift and a
            // savings matrix from before this call no longer matches routes.
            List<Route> working_routes = new List<Route>();
            foreach (Route r in routes)
            {
                if (r.Assignments.Count != 0)
                    working_routes.Add(r);
            }
            routes = working_routes;
        }
        /// <summary>
        /// returns a conversion of assignments into assignmentdistrs
        /// </summary>
        public AssignmentDistr[] GetAllAssignments()
        {
            // The output follows the order of routes, then each route's assignment order.
            List<AssignmentDistr> alist = new List<AssignmentDistr>();
            foreach (Route r in routes)
            {
                foreach (Assignment ass in r.Assignments)
                {
                    AssignmentDistr adistr = new AssignmentDistr();
                    adistr.DBAssignment=ass;
                    alist.Add(adistr);
                }
            }
            return alist.ToArray();
        }

        public Assignment CreateAssignment(CustIBaseView cust)
        {
            Route rightroute = null;     
            double dist = double.MaxValue;     
            DataClassesDataContext db = new DataClassesDataContext();
            // Reloads the customer row by Ibase in a new context; Single throws unless exactly one
            // row matches.
            CustIBaseView row = db.CustIBaseViews.Where(cu => cu.Ibase == cust.Ibase).Single();

            int currentminnumberofassignments = 0;
            DateTime currentmindate=DateTime.MaxValue;
            foreach (Route r in routes)
            {
                City c = row.IBase1.City1;
                double d = r.GetDistBetweenLastAndCity(c);
                // Only routes below AssignmentsPerRoute assignments are candidates. The nearest one wins.
                // On a tie, the fuller route wins, then the earlier date.
                if (r.Assignments.Count() < AssignmentsPerRoute)
                {                    
                    if (d <= dist)
                    {                       
                        if (d == dist)
                        {
                            if (r.Assignments.Count() > currentminnumberofassignments)
                            {
                                currentminnumberofassignments = r.Assignments.Count();
                                rightroute = r;
                                currentmindate = r.Date;
                                dist = d;
                            }
                            else
                            {
                                if (r.Assignments.Count() == currentminnumberofassignments && r.Date < currentmindate)
                                {
                                    currentminnumberofassignments = r.Assignments.Count();
                                    rightroute = r;
                                    currentmindate = r.Date;
                                    dist = d;
                                }
                            }
                        }
                        else
                        {
                            rightroute = r;
                            currentminnumberofassignments = r.Assignments.Count();
                            currentmindate = r.Date;
                            dist = d;
                        }
                    }

                }
            }
            // The new assignment goes after the chosen route's last stop, with state proposal, and
            // is saved to the database.
            return rightroute.CreateAssignmentAtEnd(row, AssignmentState.proposal);
        }

       

    }
}
