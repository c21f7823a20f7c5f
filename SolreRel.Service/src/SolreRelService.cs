/*
 * A WCF duplex service that reads and edits customers, installed bases, assignments, employees and
 * messages through a LINQ to SQL data context. Most operations push their results back over the
 * caller's callback channel instead of returning them, and changes are broadcast to every
 * subscribed client. Two dictionaries keyed by user id are shared across all calls: the callback
 * channels registered by Subscribe, and each user's last action time. Every assignment change made
 * through assignmentAction writes a snapshot row that UndoRedo later replays. Methods that index
 * callbacks[usr] need the user to have subscribed first. Each operation builds its own data
 * context.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.Data.Linq;
using System.Data;
using System.Collections.ObjectModel;
using System.Windows;
using SolreRel.ViewModel;

namespace SolreRel.Service
{
    /// <summary>
    /// One service object serves all clients, so both dictionaries are shared. Reentrant lets one
    /// thread at a time run inside the object, but releases it while a callback is out, so
    /// Subscribe or Unsubscribe can run in between. The loops below iterate over ToList copies, so
    /// such a change does not break an enumeration in progress.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Reentrant)]
    public class SolreRelService : IAPlanService
    {
        /// <summary>
        /// Duplex channel for each subscribed user id, added in Subscribe and removed in
        /// Unsubscribe; every broadcast loop walks these values.
        /// </summary>
        private Dictionary<string, IAPlanCallback> callbacks;
        /// <summary>
        /// Time of each user's last recorded action, set in Subscribe and refreshed by
        /// updateUserAction. Unsubscribe leaves the entry in place, so a user who subscribes again
        /// keeps the old timestamp.
        /// </summary>
        private Dictionary<string, DateTime> lastAction;

        public SolreRelService()
        {
            callbacks = new Dictionary<string, IAPlanCallback>();
            lastAction = new Dictionary<string, DateTime>(); 
        }

        /// <summary>
        /// Splits the search text on single spaces and adds one Where per word. A row must match
        /// every word, and each word may match any of the nine fields. For "Smith Berlin", a row
        /// with Name containing Smith and City containing Berlin qualifies. A null text throws at
        /// Split.
        /// </summary>
        public void GetCustomer(string text)
        {
            ObservableCollection<CustIBaseView> custs = new ObservableCollection<CustIBaseView>();
            DataClassesDataContext dc = new DataClassesDataContext();

            // Fetches Installations and Assignments together with each row, so the entities sent
            // to the client already carry them. LINQ to SQL only accepts LoadOptions before the
            // context runs its first query.
            DataLoadOptions lo = new DataLoadOptions();
            lo.LoadWith<CustIBaseView>(i => i.Installations);
            lo.LoadWith<CustIBaseView>(i => i.Assignments);
            dc.LoadOptions = lo;

            List<string> help = new List<string>(text.Split(' '));

            IQueryable<CustIBaseView> query = from c in dc.CustIBaseViews
                                              select c;

            foreach (string s in help)
            {
                query = query.Where(c => c.Name.Contains(s) || c.City.Contains(s) ||
                    c.Nr.ToString().Contains(s) || c.Street.Contains(s) || c.HNr.Contains(s) ||
                    c.Ibase.ToString().Contains(s) || c.IBaseCity.Contains(s) || c.IBaseHNr.Contains(s) ||
                    c.IBaseStreet.Contains(s));
            }
            // The SQL runs here; the Where calls above only composed the query.
            custs = new ObservableCollection<CustIBaseView>(query.ToArray());

            // The result goes back through the caller's callback channel rather than as a return
            // value.
            IAPlanCallback client = OperationContext.Current.GetCallbackChannel<IAPlanCallback>();
            client.OnGetCustomerFinished(custs);

            // GetUserId is itself a call out to the client. updateUserAction only touches users
            // already known from Subscribe.
            string user = client.GetUserId();
            updateUserAction(user);
        }

        /// <summary>
        /// Same flow as GetCustomer, but matches one installed base number exactly.
        /// </summary>
        public void GetCustomerByIBase(long ibase)
        {
            ObservableCollection<CustIBaseView> custs = new ObservableCollection<CustIBaseView>();
            DataClassesDataContext dc = new DataClassesDataContext();

            IQueryable<CustIBaseView> query = from c in dc.CustIBaseViews
                                              where c.Ibase == ibase
                                              select c;

            // Setting LoadOptions after composing the query still works, because nothing runs
            // until ToArray. It must stay before that call.
            DataLoadOptions lo = new DataLoadOptions();
            lo.LoadWith<CustIBaseView>(i => i.Installations);
            lo.LoadWith<CustIBaseView>(i => i.Assignments);
            dc.LoadOptions = lo;

            custs = new ObservableCollection<CustIBaseView>(query.ToArray());

            IAPlanCallback client = OperationContext.Current.GetCallbackChannel<IAPlanCallback>();
            client.OnGetCustomerFinished(custs);

            string user = client.GetUserId();
            updateUserAction(user);
        }

        /// <summary>
        /// Matches assignments whose ToDate lies in [fromd, tod] inclusive, with time of day
        /// counted. A tod at midnight leaves out assignments that end later that same day.
        /// </summary>
        public void GetAssignments(DateTime fromd, DateTime tod)
        {
            DataClassesDataContext dc = new DataClassesDataContext();

            IQueryable<AssignmentIBaseView> query = from assignm in dc.AssignmentIBaseViews
                                                    where assignm.ToDate >= fromd && assignm.ToDate <= tod
                                                    select assignm;

            IAPlanCallback client = OperationContext.Current.GetCallbackChannel<IAPlanCallback>();
            ObservableCollection<AssignmentIBaseView> activities = new ObservableCollection<AssignmentIBaseView>(query.ToArray());

            client.OnGetAssignmentsFinished(activities);
            string user = client.GetUserId();
            updateUserAction(user);
        }

        /// <summary>
        /// Updates only existing entries. A user who never subscribed gets no entry, so the minutes
        /// shown in Subscribe stay tied to the subscription time.
        /// </summary>
        private void updateUserAction(string user)
        {
            if (lastAction.ContainsKey(user))
                lastAction[user] = DateTime.Now;
        }

        /// <summary>
        /// Sends employees ordered by Regiogroup, with their Cities preloaded, together with all
        /// Regiogroups in one callback. No user action is recorded.
        /// </summary>
        public void GetEmployees()
        {
            DataClassesDataContext dc = new DataClassesDataContext();
            DataLoadOptions lo = new DataLoadOptions();
            lo.LoadWith<Employee>(e => e.Cities);
            dc.LoadOptions = lo;

            var emp = from e in dc.Employees
                      orderby e.Regiogroup
                      select e;

            IAPlanCallback client = OperationContext.Current.GetCallbackChannel<IAPlanCallback>();
            ObservableCollection<Employee> employees = new ObservableCollection<Employee>(emp.ToArray());
            var regios = from reg in dc.Regiogroups
                         select reg;

            client.OnGetEmployeesFinished(employees, regios.ToArray());
        }

        /// <summary>
        /// Returns directly instead of calling back. Single throws InvalidOperationException if no
        /// city, or more than one, has that ID.
        /// </summary>
        public City GetCity(long citynr)
        {
            DataClassesDataContext dc = new DataClassesDataContext();
            DataLoadOptions lo = new DataLoadOptions();
            lo.LoadWith<City>(c => c.Regiogroup1);
            dc.LoadOptions = lo;
            return (from c in dc.Cities
                    where c.ID == citynr
                    select c).Single();
        }

        /// <summary>
        /// Copies only Phone and Info from the view row onto the IBase whose number matches. A null
        /// argument does nothing, and other clients are not notified.
        /// </summary>
        public void UpdateIBase(CustIBaseView data)
        {
            DataClassesDataContext dc = new DataClassesDataContext();
            if (data != null)
            {
                var ibase = (from i in dc.IBases
                             where i.Ibase1 == data.Ibase
                             select i).Single();
                ibase.Phone = data.Phone;
                ibase.Info = data.Info;
                dc.SubmitChanges();
                
                IAPlanCallback client = OperationContext.Current.GetCallbackChannel<IAPlanCallback>();
                string user = client.GetUserId();
                updateUserAction(user);
            }
        }

        /// <summary>
        /// Builds a Routeplan for the window, feeds it the assignments already in that window, and
        /// asks it for a new assignment for cust.
        /// </summary>
        public void CreateAssignment(CustIBaseView cust, DateTime minDate, DateTime maxDate, TimeSpan timeFrom, TimeSpan timeTo)
        {
            DataClassesDataContext dc = new DataClassesDataContext();
            // The Routeplan receives maxDate before the one-day shift below.
            Routeplan rp = new Routeplan(minDate, maxDate, timeFrom, timeTo);
            // With the strict < below, the bound covers the whole last day. For maxDate at day D
            // 00:00, any ToDate before D+1 00:00 qualifies.
            maxDate = maxDate.AddDays(1);
            var assign = (from a in dc.Assignments
                          where a.ToDate >= minDate && a.ToDate < maxDate
                          select a);
            rp.GenerateRoutes(assign);

            Assignment newAssignment = rp.CreateAssignment(cust);
            IAPlanCallback client = OperationContext.Current.GetCallbackChannel<IAPlanCallback>();
            string user = client.GetUserId();
            // Records an Insert snapshot so the user can undo the new assignment.
            assignmentAction(AssignmentAction.Insert, user, DateTime.Now, newAssignment);

            // The new assignment's Id must already be in the database here, or Single throws.
            AssignmentIBaseView assignmentIBase = (from av in dc.AssignmentIBaseViews
                                                   where av.Id == newAssignment.Id
                                                   select av).Single();
            // Only the caller is told, with the flag true; CreateRoutePlan sends the same callback
            // to everyone with false.
            client.OnCreateAssignmentCallback(assignmentIBase, true);
            
            updateUserAction(user);
        }

        /// <summary>
        /// Stores the assignment's current values as an undoable row (Undo = true), stamped with
        /// the user and time. UndoRedo later swaps or replays these values. For updates it is
        /// called before the fields are overwritten, so the row holds the old state.
        /// </summary>
        private void assignmentAction(AssignmentAction act, string usr, DateTime actiondate, Assignment a)
        {
            DataClassesDataContext dc = new DataClassesDataContext ();
            AssignmentUndoRedo act_undoredo = new AssignmentUndoRedo();
            act_undoredo.Action = (int)act;
            act_undoredo.ActionDate = actiondate;
            act_undoredo.ActionUser = usr;
            act_undoredo.Undo = true;
            act_undoredo.Employee = a.Employee;
            act_undoredo.Fix = a.fix;
            act_undoredo.FromDate = a.FromDate;
            act_undoredo.IBase = a.IBase;
            act_undoredo.Id = a.Id;
            act_undoredo.State = a.State;
            act_undoredo.ToDate = a.ToDate;
            act_undoredo.Type = a.Type;
            dc.AssignmentUndoRedos.InsertOnSubmit(act_undoredo);
            // A new action discards all of this user's redo rows, as in an undo stack.
            var redos = from r in dc.AssignmentUndoRedos
                        where r.ActionUser == usr && r.Undo == false
                        select r;
            dc.AssignmentUndoRedos.DeleteAllOnSubmit(redos);
            // Needs the user in callbacks, or a KeyNotFoundException is thrown before anything is
            // stored. The client hears "undo on, redo off" before the submit below.
            callbacks[usr].UndoRedoAvailable(true, false);
            // The insert and the deletions commit together in one SubmitChanges.
            dc.SubmitChanges();
        }

        /// <summary>
        /// Sums the customer counts of the chosen heat map buckets. The planning horizon gets one
        /// day per customer: buckets of 3 and 5 give a due date 8 days after StartDate.
        /// </summary>
        public void CreateRoutePlan(HeatMapViewModel[] cust, DateTime StartDate, DateTime EndDate, TimeSpan beginTime, TimeSpan endTime)
        {
            DataClassesDataContext dc = new DataClassesDataContext();
            List<CustIBaseView> iBases = new List<CustIBaseView>();
            int numberOfIbases = 0;
            foreach (HeatMapViewModel h in cust)
            {
                numberOfIbases += h.NumberOfCustomers;
            }

            DateTime dueDate = StartDate.AddDays(numberOfIbases);
            Routeplan rp = new Routeplan(StartDate, dueDate, beginTime, endTime);
            // Every assignment ending on or after StartDate is handed to the route planner as
            // existing load.
            var assignments = (from a in dc.Assignments
                               where a.ToDate >= StartDate
                               select a);
            foreach (HeatMapViewModel h in cust)
            {
                // Collects customers whose next maintenance falls in the bucket's [From, To]
                // range.
                var ibases = (from c in dc.CustIBaseViews
                              where c.nextMaint >= h.From && c.nextMaint <= h.To
                              select c);

                foreach (CustIBaseView cv in ibases)
                {
                    // cv.Assignments loads per customer on access, since no load options are set.
                    // Customers that already have an open assignment are skipped.
                    IEnumerable<Assignment> doublecheck = from c in cv.Assignments
                                                          where c.State == (int)AssignmentState.Open
                                                          select c;
                    if (doublecheck.Count() == 0)
                        iBases.Add(cv);
                }
            }
            
            // The route planner steps run in this order: existing routes, pending tours for the
            // collected customers, removal of empty routes, savings, then gap filling.
            rp.GenerateRoutes(assignments);
            rp.CreatePendingtours(iBases, StartDate);
            rp.DeleteEmptyRoutes();
            IAPlanCallback client = OperationContext.Current.GetCallbackChannel<IAPlanCallback>();

            rp.CalculateSavings();
            rp.FillGaps();

            // Only the caller is told planning finished; the resulting assignments are broadcast
            // below.
            client.OnRouteplanFinished();

            AssignmentDistr[] activities = rp.GetAllAssignments();

            ObservableCollection<AssignmentIBaseView> assignActs = new ObservableCollection<AssignmentIBaseView>();

            // The heat map is read after planning and is sent to every subscriber at the end.
            HeatMapViewModel[] hmActuals = GetOpenCustomers();

            foreach (AssignmentDistr a in activities)
            {
                // Each planned assignment's database Id must have exactly one view row.
                AssignmentIBaseView assignIBase = (from aib in dc.AssignmentIBaseViews
                                                   where aib.Id == a.DBAssignment.Id
                                                   select aib).Single();
                // Every subscriber gets each planned assignment, the caller included, with the
                // flag false.
                foreach (IAPlanCallback iac in callbacks.Values.ToList())
                {
                    iac.OnCreateAssignmentCallback(assignIBase, false);
                }
            }

            foreach (IAPlanCallback iac in callbacks.Values.ToList())
            {
                iac.OnHeatmapUpdate(hmActuals);
            }
        }

        /// <summary>
        /// Acts on every assignment in the Routeplan state, whatever user planned it. Acknowledging
        /// promotes them to Routeplan_confirmed; rejecting deletes them. Neither path writes undo
        /// rows.
        /// </summary>
        public void AcknowledgeRoutePlan(bool ack)
        {
            DataClassesDataContext dc = new DataClassesDataContext();
            var assignments = from a in dc.Assignments
                              where a.State == (int)RouteState.Routeplan
                              select a;
            if (ack)
            {
                foreach (Assignment a in assignments)
                {
                    a.State = (int)RouteState.Routeplan_confirmed;
                }
                dc.SubmitChanges();
            }
            else
            {
                dc.Assignments.DeleteAllOnSubmit(assignments);
                dc.SubmitChanges();
            }
            // After either path, every subscriber gets the full assignment list again.
            var assignmentViews = from a in dc.AssignmentIBaseViews
                                  select a;
            ObservableCollection<AssignmentIBaseView> allAssignments = new ObservableCollection<AssignmentIBaseView>(assignmentViews.ToArray());
            foreach ( IAPlanCallback iac in callbacks.Values.ToList() )
            {
                iac.OnGetAssignmentsFinished(allAssignments);
            }
        }

        /// <summary>
        /// Reloads the assignment by Id so the Delete snapshot holds the stored values. UndoRedo
        /// can then re-insert it with the same Id. Other clients are not notified.
        /// </summary>
        public void RemoveAssignment(Assignment a)
        {
            DataClassesDataContext dc = new DataClassesDataContext();
            Assignment assign = (from av in dc.Assignments
                                 where av.Id == a.Id
                                 select av).Single();
            IAPlanCallback client = OperationContext.Current.GetCallbackChannel<IAPlanCallback>();
            string user = client.GetUserId();
            // The undo row is committed by assignmentAction's own context before this context
            // deletes the assignment.
            assignmentAction(AssignmentAction.Delete, user, DateTime.Now, assign);
            dc.Assignments.DeleteOnSubmit(assign);
            dc.SubmitChanges();
            updateUserAction(user);
        }

        /// <summary>
        /// Single requires exactly one employee whose User equals usr. Otherwise it throws before
        /// anything is registered.
        /// </summary>
        public void Subscribe(string usr)
        {
            IAPlanCallback client = OperationContext.Current.GetCallbackChannel<IAPlanCallback>();
            DataClassesDataContext dc = new DataClassesDataContext();

            Employee newUsr = (from e in dc.Employees
                               where e.User == usr
                               select e).Single();

            // Only a user's first subscription registers a channel. A repeated Subscribe keeps the
            // earlier channel, but still receives messages and undo state below.
            if (!callbacks.ContainsKey(usr))
            {
                callbacks.Add(usr, client);
                if (!lastAction.ContainsKey(usr))
                    lastAction.Add(usr, DateTime.Now);
                // Each existing user learns of the newcomer with 0 minutes, and the newcomer
                // learns of each existing user with their idle minutes.
                foreach(string u in callbacks.Keys.ToList())
                {
                    if (u != usr)
                    {
                        IAPlanCallback callback = callbacks[u];
                        callback.OnUserUpdated(usr, newUsr.name, 0);
                        string username = (from e in dc.Employees
                                           where e.User == u
                                           select e.name).Single();
                        // TimeSpan.Minutes is only the minutes component, 0 to 59. An idle time of
                        // 1 h 5 min reports 5.
                        int minutes = (DateTime.Now - lastAction[u]).Minutes;
                        client.OnUserUpdated(u, username, minutes);
                    }
                }
            }

            // Sends the whole message board, newest first, to the subscribing client.
            Message[] msg = (from m in dc.Messages
                              orderby m.PostingDate descending
                              select m).ToArray();
            client.OnMessageUpdate(msg);
            // Relies on callbacks holding usr, which the block above or an earlier call ensured.
            setUndoRedoButtons(usr);
        }

        /// <summary>
        /// Enables undo if the user has any row with Undo = true, and redo if any with Undo =
        /// false. It then sends both flags to that user's channel.
        /// </summary>
        private void setUndoRedoButtons(string usr)
        {
            bool undoBox = false, redoBox = false;
            IAPlanCallback client = callbacks[usr];
            DataClassesDataContext dc = new DataClassesDataContext();
            var undos = from a in dc.AssignmentUndoRedos
                        where a.ActionUser == usr && a.Undo == true
                        select a;
            if (undos.Count() != 0)
                undoBox = true;
            var redos = from a in dc.AssignmentUndoRedos
                        where a.ActionUser == usr && a.Undo == false
                        select a;
            if (redos.Count() != 0)
                redoBox = true;
            client.UndoRedoAvailable(undoBox, redoBox);
        }

        /// <summary>
        /// An open failure is an assignment with FromDate and ToDate both set to DateTime.MaxValue.
        /// readOpenFailures and RemoveOpenFailure look for that marker. InsertAssignment assigns
        /// the Id, records undo and broadcasts it.
        /// </summary>
        public void CreateOpenFailure(long ibase)
        {
            Assignment a = new Assignment();
            a.IBase = ibase;
            a.FromDate = DateTime.MaxValue;
            a.ToDate = DateTime.MaxValue;
            a.Type = (short)AssignmentType.failure;
            a.State = (int)AssignmentState.Open;
            a.fix = true;
            InsertAssignment(a);

            distributeOpenFailures();
        }

        /// <summary>
        /// Single requires exactly one open failure for this installed base; two for the same base
        /// make it throw. No undo row is written and no client is told.
        /// </summary>
        public void RemoveOpenFailure(long ibase)
        {
            DataClassesDataContext dc = new DataClassesDataContext();
            Assignment a = (from c in dc.Assignments
                            where c.IBase == ibase && c.FromDate == DateTime.MaxValue
                            select c).Single();
            dc.Assignments.DeleteOnSubmit(a);
            dc.SubmitChanges();
        }

        /// <summary>
        /// readOpenFailures runs inside the loop, so every subscriber triggers its own fresh query.
        /// </summary>
        private void distributeOpenFailures()
        {
            IAPlanCallback callback;
            foreach (string usr in callbacks.Keys.ToList())
            {
                callback = callbacks[usr];
                callback.OnOpenFailureUpdate(readOpenFailures());
            }
        }

        /// <summary>
        /// Returns one view row per open-failure assignment, with Installations and Assignments
        /// preloaded. Two open failures on one base give two entries. Each base must have exactly
        /// one view row for Single.
        /// </summary>
        private ObservableCollection<CustIBaseView> readOpenFailures()
        {
            DataClassesDataContext dc = new DataClassesDataContext();

            DataLoadOptions lo = new DataLoadOptions();
            lo.LoadWith<CustIBaseView>(i => i.Installations);
            lo.LoadWith<CustIBaseView>(i => i.Assignments);
            dc.LoadOptions = lo;

            var opens = from a in dc.Assignments
                        where a.FromDate == DateTime.MaxValue
                        select a;
            ObservableCollection<CustIBaseView> ibase = new ObservableCollection<CustIBaseView>();
            foreach (Assignment f in opens)
            {
                CustIBaseView c = (from i in dc.CustIBaseViews
                                   where i.Ibase == f.IBase
                                   select i).Single();
                ibase.Add(c);
            }

            return ibase;
        }

        /// <summary>
        /// Sends the open failures only to the caller.
        /// </summary>
        public void GetOpenFailures()
        {
            IAPlanCallback client = OperationContext.Current.GetCallbackChannel<IAPlanCallback>();
            ObservableCollection<CustIBaseView> ibase = readOpenFailures();
            client.OnOpenFailureUpdate(ibase);
        }

        /// <summary>
        /// Remove does nothing if usr is not subscribed. The remaining users are told either way,
        /// and lastAction keeps its entry.
        /// </summary>
        public void Unsubscribe(string usr)
        {
            IAPlanCallback client = OperationContext.Current.GetCallbackChannel<IAPlanCallback>();
            callbacks.Remove(usr);
            IAPlanCallback callback;
            foreach (string u in callbacks.Keys.ToList())
            {
                callback = callbacks[u];
                callback.OnUserRemoved(usr);
            }

        }

        /// <summary>
        /// Returns the Employee of each subscribed user id. Single throws if an id has no matching
        /// employee or several.
        /// </summary>
        public Employee[] GetUserList()
        {
            DataClassesDataContext dc = new DataClassesDataContext();
            List<Employee> users = new List<Employee>();
            foreach (string usr in callbacks.Keys)
            {
                Employee e = (from em in dc.Employees
                              where em.User == usr
                              select em).Single();
                users.Add(e);
            }

            return users.ToArray();
        }

        /// <summary>
        /// Counts customers that have a next maintenance date and no assignments at all, one bucket
        /// per calendar day. Rows are ordered by date, so each bucket's From is the earliest time
        /// seen that day. Three customers due at 08:00, 10:00 and 10:00 on one day give From 08:00
        /// and a count of 3.
        /// </summary>
        public HeatMapViewModel[] GetOpenCustomers()
        {
            DataClassesDataContext dc = new DataClassesDataContext();
            Dictionary<string, HeatMapViewModel> heatMaps = new Dictionary<string, HeatMapViewModel>();

            var custNew = from c in dc.CustIBaseViews
                       where c.nextMaint != null && c.Assignments.Count() == 0
                       orderby c.nextMaint
                       select c;
            
            foreach (CustIBaseView c in custNew)
            {
                HeatMapViewModel hm = new HeatMapViewModel();
                hm.From = (DateTime)c.nextMaint;
                // The short date string depends on the current culture. It serves only as the
                // grouping key.
                if (heatMaps.ContainsKey(hm.From.ToShortDateString()))
                {
                    heatMaps[hm.From.ToShortDateString()].NumberOfCustomers += 1;
                }
                else
                {
                    hm.NumberOfCustomers = 1;
                    heatMaps.Add(hm.From.ToShortDateString(), hm);
                }
            }

            
            return heatMaps.Values.ToArray();
        }

        /// <summary>
        /// Fills h.OpenCustomers with unassigned customers due within [h.From, h.To] inclusive. It
        /// returns the same object it received.
        /// </summary>
        public HeatMapViewModel GetOpenCustomersDetail(HeatMapViewModel h)
        {
            DataClassesDataContext dc = new DataClassesDataContext();
            List<CustIBaseView> newCustomers = new List<CustIBaseView>();

            var custNew = from c in dc.CustIBaseViews
                          where c.nextMaint != null && c.nextMaint >= h.From && c.nextMaint <= h.To &&
                          c.Assignments.Count() == 0
                          orderby c.nextMaint
                          select c;

            foreach (CustIBaseView c in custNew)
            {
                newCustomers.Add(c);
            }
            h.OpenCustomers = newCustomers.ToArray();
            return h;
        }

        /// <summary>
        /// Copies each Customer's nextMaint text, parsed as a date, onto all of that customer's
        /// IBases, skipping the literal "#N/A". DateTime.Parse uses the current culture and throws
        /// on other unparsable text. SubmitChanges then never runs, so nothing is saved.
        /// </summary>
        public void Test()
        {
            DataClassesDataContext dc = new DataClassesDataContext();
            foreach (Customer test in dc.Customers)
            {
                foreach (IBase ib in test.IBases)
                {
                    if (test.nextMaint.CompareTo("#N/A") != 0)
                        ib.nextMaint = DateTime.Parse(test.nextMaint);
                }
            }
            dc.SubmitChanges();
        }

        /// <summary>
        /// Gives the assignment the next free Id and stores it. It then records an Insert for undo,
        /// refreshes the open failures and sends the assignment to every subscriber, including the
        /// caller.
        /// </summary>
        public void InsertAssignment(Assignment a)
        {
            DataClassesDataContext dc = new DataClassesDataContext();

            AssignmentDistr assignDist = new AssignmentDistr();
            assignDist.DBAssignment = a;

            // Holding Route.IdLock from reading the maximum to committing keeps two inserts in
            // this process from taking the same Id. With Ids 1, 4 and 7 stored, the new one gets
            // 8.
            lock (Route.IdLock)
            {
                // Max over no rows throws in LINQ to SQL, so an empty table starts at 1.
                if (dc.Assignments.Count() == 0)
                    a.Id = 1;
                else
                {
                    long maxId = (from assign in dc.Assignments select assign.Id).Max();
                    a.Id = maxId + 1;
                }

                dc.Assignments.InsertOnSubmit(a);
                dc.SubmitChanges();
            }

            IAPlanCallback client = OperationContext.Current.GetCallbackChannel<IAPlanCallback>();
            string user = client.GetUserId();
            assignmentAction(AssignmentAction.Insert, user, DateTime.Now, a);
            updateUserAction(user);
            // The commit above makes the row visible to the view lookup.
            AssignmentIBaseView assignIBase = (from i in dc.AssignmentIBaseViews
                                               where i.Id == a.Id
                                               select i).Single();

            assignDist.AssignIBaseView = assignIBase;
            distributeOpenFailures();
                   
            foreach (string usr in callbacks.Keys.ToList())
            {
                client = callbacks[usr];
                client.OnAssignmentUpdate(assignDist);
            }
        }

        /// <summary>
        /// Forwards a client-supplied assignment to all subscribers except originUser, without
        /// touching the database.
        /// </summary>
        public void DistributeAssignment(AssignmentDistr a, string originUser)
        {
            IAPlanCallback client;
            foreach (string usr in callbacks.Keys.ToList())
            {
                if (usr != originUser)
                {
                    client = callbacks[usr];
                    client.OnAssignmentUpdate(a);
                }
            }
        }

        /// <summary>
        /// Compares seven stored fields with the input. If none differ, nothing is recorded or
        /// written.
        /// </summary>
        public void UpdateAssignment(Assignment aInp)
        {
            DataClassesDataContext dc = new DataClassesDataContext();
            var aRes = from assign in dc.Assignments
                       where assign.Id == aInp.Id
                       select assign;
            Assignment a = aRes.Single();
            if (a.Employee != aInp.Employee || a.FromDate != aInp.FromDate ||
                a.ToDate != aInp.ToDate || a.IBase != aInp.IBase || a.State != aInp.State ||
                a.Type != aInp.Type || a.fix != aInp.fix)
            {
                IAPlanCallback client = OperationContext.Current.GetCallbackChannel<IAPlanCallback>();
                string user = client.GetUserId();
                // The undo snapshot is taken from the stored row before its fields are overwritten
                // below. Other clients are not notified.
                assignmentAction(AssignmentAction.Update, user, DateTime.Now, a);
                updateUserAction(user);
                a.Employee = aInp.Employee;
                a.fix = aInp.fix;
                a.FromDate = aInp.FromDate;
                a.ToDate = aInp.ToDate;
                a.IBase = aInp.IBase;
                a.Type = aInp.Type;
                a.State = aInp.State;
                dc.SubmitChanges();
            }
        }

        /// <summary>
        /// After each committed message change, distributeMessages resends the full list to
        /// everyone.
        /// </summary>
        public void InsertMessage(Message msg)
        {
            DataClassesDataContext dc = new DataClassesDataContext();
            dc.Messages.InsertOnSubmit(msg);
            dc.SubmitChanges();
            distributeMessages();
        }

        public void UpdateMessage(Message msg)
        {
            DataClassesDataContext dc = new DataClassesDataContext();
            Message mes = (from m in dc.Messages
                           where m.id == msg.id
                           select m).Single();
            // Only the text and ValidTo change; other message fields keep their stored values.
            mes.Messagetext = msg.Messagetext;
            mes.ValidTo = msg.ValidTo;
            dc.SubmitChanges();
            distributeMessages();
        }

        public void DeleteMessage(Message msg)
        {
            DataClassesDataContext dc = new DataClassesDataContext();
            Message mes = (from m in dc.Messages
                           where m.id == msg.id
                           select m).Single();
            dc.Messages.DeleteOnSubmit(mes);
            dc.SubmitChanges();
            distributeMessages();
        }

        /// <summary>
        /// Messages go out newest first, the same order Subscribe uses.
        /// </summary>
        private void distributeMessages()
        {
            DataClassesDataContext dc = new DataClassesDataContext();
            Message[] m = (from mes in dc.Messages
                           orderby mes.PostingDate descending
                           select mes).ToArray();
            foreach (IAPlanCallback iac in callbacks.Values.ToList())
            {
                iac.OnMessageUpdate(m);
            }
        }

        /// <summary>
        /// Undo takes the user's latest undoable timestamp; redo takes the earliest redoable one.
        /// After actions A at t1 and B at t2, undo reverts B, undo again reverts A, and redo then
        /// picks t1, so A returns first. If the user has no row of that kind, Max or Min throws.
        /// </summary>
        public void UndoRedo(bool undo)
        {
            DataClassesDataContext dc = new DataClassesDataContext();
            DateTime actionDate;
            string user = OperationContext.Current.GetCallbackChannel<IAPlanCallback>().GetUserId();
            if (undo)
                actionDate = (from a in dc.AssignmentUndoRedos 
                              where a.ActionUser == user && a.Undo == undo
                              select a.ActionDate).Max();
            else
                actionDate = (from a in dc.AssignmentUndoRedos
                              where a.ActionUser == user && a.Undo == undo
                              select a.ActionDate).Min();
            // Every row sharing that exact timestamp is handled as one step.
            var act = from a in dc.AssignmentUndoRedos
                      where a.ActionUser == user && a.ActionDate == actionDate && a.Undo == undo
                      select a;
            IAPlanCallback client;
            foreach (AssignmentUndoRedo u in act)
            {
                // For an update, the snapshot and the live row swap values and Undo flips. The
                // same row can then take the change back the other way.
                if (u.Action == (int)AssignmentAction.Update)
                {
                    Assignment affectedOld = (from a in dc.Assignments
                                              where a.Id == u.Id
                                              select a).Single();
                    Assignment affectedNew = new Assignment();
                    affectedNew.Employee = affectedOld.Employee;
                    affectedNew.fix = affectedOld.fix;
                    affectedNew.FromDate = affectedOld.FromDate;
                    affectedNew.IBase = affectedOld.IBase;
                    affectedNew.State = affectedOld.State;
                    affectedNew.ToDate = affectedOld.ToDate;
                    affectedNew.Type = affectedOld.Type;

                    affectedOld.Employee = u.Employee;
                    affectedOld.fix = u.Fix;
                    affectedOld.FromDate = u.FromDate;
                    affectedOld.IBase = u.IBase;
                    affectedOld.State = u.State;
                    affectedOld.ToDate = u.ToDate;
                    affectedOld.Type = u.Type;
                    // Clients receive the row while it still holds the values being applied,
                    // before it is overwritten with the replaced ones.
                    foreach (string usr in callbacks.Keys.ToList())
                    {
                        client = callbacks[usr];
                        client.OnUndoRedo(u);
                    }

                    u.Undo = !undo;
                    u.Employee = affectedNew.Employee;
                    u.Fix = affectedNew.fix;
                    u.FromDate = affectedNew.FromDate;
                    u.IBase = affectedNew.IBase;
                    u.State = affectedNew.State;
                    u.ToDate = affectedNew.ToDate;
                    u.Type = affectedNew.Type;
                }
                if (u.Action == (int)AssignmentAction.Insert || u.Action == (int)AssignmentAction.Delete)
                {
                    // Undoing an insert or redoing a delete removes the assignment. Undoing a
                    // delete or redoing an insert re-creates it from the snapshot with its
                    // original Id.
                    if ((undo && u.Action == (int)AssignmentAction.Insert) 
                        || (!undo && u.Action == (int)AssignmentAction.Delete))
                    {
                        Assignment affectedNew = (from a in dc.Assignments
                                                  where a.Id == u.Id
                                                  select a).Single();
                        dc.Assignments.DeleteOnSubmit(affectedNew);
                        foreach (string usr in callbacks.Keys.ToList())
                        {
                            client = callbacks[usr];
                            client.OnUndoRedo(u);
                        }
                    }
                    else
                    {
                        Assignment affectedNew = new Assignment();
                        affectedNew.Id = u.Id;
                        affectedNew.Employee = u.Employee;
                        affectedNew.fix = u.Fix;
                        affectedNew.FromDate = u.FromDate;
                        affectedNew.IBase = u.IBase;
                        affectedNew.State = u.State;
                        affectedNew.ToDate = u.ToDate;
                        affectedNew.Type = u.Type;
                        dc.Assignments.InsertOnSubmit(affectedNew);
                        // Submitted here so the view lookup below can find the re-created row.
                        dc.SubmitChanges();

                        AssignmentIBaseView assignView = (from av in dc.AssignmentIBaseViews
                                                          where av.Id == u.Id
                                                          select av).Single();
                        AssignmentDistr assign = new AssignmentDistr();
                        assign.DBAssignment = affectedNew;
                        assign.AssignIBaseView = assignView;
                        foreach (string usr in callbacks.Keys.ToList())
                        {
                            client = callbacks[usr];
                            client.OnAssignmentUpdate(assign);
                        }
                    }
                    u.Undo = !undo;
                }
            }
            // Commits the deletions, the restored field values and the flipped Undo flags.
            dc.SubmitChanges();
            // Resends this user's undo and redo availability, since rows just moved between the
            // two kinds.
            setUndoRedoButtons(user);
        }
    }
}
