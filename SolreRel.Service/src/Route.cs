using System;
using System.Collections.Generic;
using System.Linq;

namespace SolreRel.Service
{
    public class Route
    {
        public DateTime Date;
        public Employee Technician;
        public City LastDestination;
        public List<Assignment> Assignments;
        private Routeplan routeplan;
        // Taken while a new Id is read and its assignment inserted, so two inserts never share one.
        internal static readonly object IdLock = new object();

        public Route(Routeplan r)
        {
            routeplan = r;
        }
        public void InsertAssignments(List<Assignment> ins)
        {
            DataClassesDataContext db = new DataClassesDataContext();
            foreach (Assignment a in ins)
            {
                // Each assignment is reloaded in this method's own context, so the changes are
                // saved there. The list keeps the reloaded object.
                Assignment ass = db.Assignments.Where(adb => adb.Id == a.Id).Single();
                // Assignments are chained back to back. Each starts when the previous one ends, or
                // at the plan's FromTime on an empty day, and lasts AssignmentDuration minutes.
                // For example, 08:00 with 90 minutes gives 08:00–09:30, then 09:30–11:00.
                if (Assignments.Count != 0) ass.FromDate = Assignments[Assignments.Count() - 1].ToDate;
                else ass.FromDate = new DateTime(Date.Year, Date.Month, Date.Day, routeplan.FromTime.Hours, routeplan.FromTime.Minutes, 0);
                ass.ToDate = ass.FromDate.AddMinutes(routeplan.AssignmentDuration);
                // Inserted assignments become proposals and are reassigned to this route's technician.
                ass.State = (int)AssignmentState.proposal;
                ass.Employee = Technician.User;
                Assignments.Add(ass);
            }
            db.SubmitChanges();
        }
        /// <summary>
        /// Calculate the distance (linear) between the last appointed customer and the technician's start location.
        /// </summary>
        public double DistFromLastHome
        {
            get
            {
                double dist = 0.0;
                if (Assignments.Count() != 0)
                {
                    City last_destination = Assignments[Assignments.Count() - 1].IBase1.City1;
                    dist = Math.Pow(last_destination.lat - Technician.City1.lat, 2) + Math.Pow(last_destination.lon - Technician.City1.lon, 2);
                    dist = Math.Sqrt(dist);
                }
                return dist;
            }

        }
        /// <summary>
        /// Calculate the distance (linear) between first appointed customer and the technician's start location.
        /// </summary>
        public double DistFromHomeToFirst
        {
            get
            {
                double dist = 0.0;
                if (Assignments.Count() != 0)
                {
                    // Cities are looked up through the plan's dictionary by key, while
                    // DistFromLastHome uses the navigation properties. Both measure straight-line
                    // degree distance.
                    City f = routeplan.Cities[Assignments[0].IBase1.City];
                    City t = routeplan.Cities[Technician.city];
                    dist = Math.Pow(f.lat - t.lat, 2) + Math.Pow(f.lon - t.lon, 2);
                    dist = Math.Sqrt(dist);
                }
                return dist;
            }
        }


        public Assignment CreateAssignmentAtEnd(CustIBaseView cust, AssignmentState state)
        {
            DataClassesDataContext db = new DataClassesDataContext();
            Assignment a = new Assignment();
            if (Assignments.Count != 0)
            {
                a.FromDate = Assignments[Assignments.Count() - 1].ToDate;
            }
            else a.FromDate = new DateTime(Date.Year, Date.Month, Date.Day, routeplan.FromTime.Hours, routeplan.FromTime.Minutes, 0);
            a.ToDate = a.FromDate.AddMinutes(routeplan.AssignmentDuration);
            a.Employee = Technician.User;
            // New assignments are never fixed, and their type is always maintenance.
            a.fix = false;
            a.IBase = cust.Ibase;
            // The new Id is the table maximum plus 1, or 1 for an empty table. It is read in a
            // separate query before inserting, under IdLock.
            lock (IdLock)
            {
                if (db.Assignments.Count() != 0)
                    a.Id = db.Assignments.Select(maxass => maxass.Id).Max() + 1;
                else
                    a.Id = 1;
                a.Type = (short)AssignmentType.maintenance;
                a.State = (int)state;
                Assignments.Add(a);
                db.Assignments.InsertOnSubmit(a);
                db.SubmitChanges();
            }
            return a;
        }

        public double GetDistBetweenLastAndCity(City city)
        {
            double dist = 0.0;
            City lastCity;
            // An empty route measures from the technician's home city instead of a last stop.
            if (Assignments.Count() != 0)
            {
                lastCity = Assignments[Assignments.Count() - 1].IBase1.City1;
            }
            else
            {
                lastCity = Technician.City1;
            }
            dist = Math.Pow(lastCity.lat - city.lat, 2) + Math.Pow(lastCity.lon - city.lon, 2);
            dist = Math.Sqrt(dist);
            return dist;
        }

    }
}
