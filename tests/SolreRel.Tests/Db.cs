using System;
using SolreRel.Service;

namespace SolreRel.Tests
{
    /// <summary>
    /// The test data set. Cities lie on one line: Home (0,0), Near (0,1), Far (0,5). The technician
    /// tech1 lives at Home; planner and planner2 plan. IBase 101 of Alpha is at Near, 102 of Beta at Far.
    /// </summary>
    public static class Db
    {
        /// <summary>A Monday, well ahead of the test data's dates.</summary>
        public static readonly DateTime Monday = new DateTime(2027, 3, 1);

        public static void Reset()
        {
            Apart(ResetData);
        }

        /// <summary>
        /// Runs database writes on a thread of their own: Mono's channel calls leave a completed
        /// TransactionScope on the calling thread, which SubmitChanges would join.
        /// </summary>
        private static void Apart(Action work)
        {
            Exception error = null;
            System.Threading.Thread t = new System.Threading.Thread(() => { try { work(); } catch (Exception e) { error = e; } });
            t.Start();
            t.Join();
            if (error != null) throw error;
        }

        private static void ResetData()
        {
            DataClassesDataContext dc = new DataClassesDataContext();
            foreach (string table in new[] { "Assignment", "AssignmentUndoRedo", "Message", "Installation", "IBase", "Customer", "Employee", "City", "Regiogroup" })
                dc.ExecuteCommand("DELETE FROM " + table);
            dc.Regiogroups.InsertOnSubmit(new Regiogroup { regiogroup1 = 1, descr = "North", custcent = "N1" });
            dc.Cities.InsertOnSubmit(new City { ID = 1, City1 = "Home", lat = 0, lon = 0, Regiogroup = 1 });
            dc.Cities.InsertOnSubmit(new City { ID = 2, City1 = "Near", lat = 0, lon = 1, Regiogroup = 1 });
            dc.Cities.InsertOnSubmit(new City { ID = 3, City1 = "Far", lat = 0, lon = 5, Regiogroup = 1 });
            dc.Employees.InsertOnSubmit(new Employee { User = "tech1", name = "Tom Tech", city = 1, technician = true, Regiogroup = 1 });
            dc.Employees.InsertOnSubmit(new Employee { User = "planner", name = "Paula Plan", city = 1, technician = false, Regiogroup = 1 });
            dc.Employees.InsertOnSubmit(new Employee { User = "planner2", name = "Peter Plan", city = 1, technician = false, Regiogroup = 1 });
            dc.Customers.InsertOnSubmit(new Customer { Nr = 1, Name = "Alpha Ltd", City = "Near", Street = "Main St", HNr = "1", nextMaint = "2027-03-09" });
            dc.Customers.InsertOnSubmit(new Customer { Nr = 2, Name = "Beta Inc", City = "Far", Street = "Side St", HNr = "2", nextMaint = "#N/A" });
            dc.IBases.InsertOnSubmit(new IBase { Ibase1 = 101, City = 2, Customer = 1, Street = "Main St", HNr = "1", nextMaint = Monday.AddDays(1) });
            dc.IBases.InsertOnSubmit(new IBase { Ibase1 = 102, City = 3, Customer = 2, Street = "Side St", HNr = "2", nextMaint = Monday.AddDays(2) });
            dc.Installations.InsertOnSubmit(new Installation { Instance = 1, Ibase = 101, Descr = "Boiler", Amount = 1 });
            dc.SubmitChanges();
        }

        public static Assignment AddAssignment(long id, long ibase, string employee, DateTime from, int state)
        {
            Assignment a = new Assignment { Id = id, IBase = ibase, Employee = employee, FromDate = from, ToDate = from.AddMinutes(90), Type = 1, State = state };
            Apart(() =>
            {
                DataClassesDataContext dc = new DataClassesDataContext();
                dc.Assignments.InsertOnSubmit(a);
                dc.SubmitChanges();
            });
            return a;
        }

        /// <summary>Waits until a one-way call has shown its effect in the database.</summary>
        public static void Until(Func<DataClassesDataContext, bool> done)
        {
            for (int i = 0; i < 150; i++)
            {
                bool ok = false;
                Apart(() => ok = done(new DataClassesDataContext()));
                if (ok) return;
                System.Threading.Thread.Sleep(200);
            }
            throw new TimeoutException("the database did not change");
        }
    }
}
