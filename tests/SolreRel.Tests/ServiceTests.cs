/*
 * Runs each job of IAPlanService through a real server and one or more duplex Planner clients. A
 * ServerFixture is created as a field, which resets the database and starts the server for every
 * test, and Dispose stops it again. A test calls the proxy and then waits with Next or First for
 * the callback that carries the answer. One-way writes are checked with Db.Until, which polls the
 * database. A planner built with Subscribe() has already dropped the callbacks its subscription
 * produced, so Next sees only what later calls send.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using SolreRel.Service;
using SolreRel.ViewModel;
using Xunit;

namespace SolreRel.Tests
{
    /// <summary>
    /// One test per job of IAPlanService, through the server that 002 hosts and a duplex client
    /// joined as 003's MainViewModel joins it.
    /// Each test gets a server of its own: under Mono a server that has called back a client
    /// can stall the next test's calls.
    /// </summary>
    public class ServiceTests : IDisposable
    {
        private static readonly TimeSpan Eight = TimeSpan.FromHours(8), Sixteen = TimeSpan.FromHours(16);
        private readonly ServerFixture server = new ServerFixture();

        public void Dispose() { server.Dispose(); }

        /// <summary>
        /// This takes the next callback of the given name and casts its first argument. For a
        /// callback that carries a collection, that argument is the whole list.
        /// </summary>
        private static T First<T>(Planner p, string callback) { return (T)p.Next(callback)[0]; }

        [Fact]
        public void SubscribeAnnouncesUsersAndUnsubscribeRemovesThem()
        {
            // Each later subscriber is announced to those already subscribed, and it is told about
            // them in turn.
            using (Planner p1 = new Planner("planner").Subscribe())
            {
                using (Planner p2 = new Planner("planner2"))
                {
                    // This subscribes directly, without Subscribe(), because waiting for
                    // planner2's undo state is not needed here.
                    p2.Proxy.Subscribe("planner2");
                    Assert.Equal("planner2", p1.Next("OnUserUpdated")[0]);
                    // Take(2) compares only the user and name and skips the inactive-minutes
                    // argument.
                    Assert.Equal(new object[] { "planner", "Paula Plan" }, p2.Next("OnUserUpdated").Take(2));
                    Assert.Equal(new[] { "planner", "planner2" }, p1.Proxy.GetUserList().Select(e => e.User).OrderBy(u => u));
                }
                // Leaving the inner using block disposes p2, which unsubscribes planner2, and p1
                // is told of the removal.
                Assert.Equal("planner2", p1.Next("OnUserRemoved")[0]);
                Assert.Equal(new[] { "planner" }, p1.Proxy.GetUserList().Select(e => e.User));
            }
        }

        [Fact]
        public void GetCustomerMatchesEveryWordOfTheSearchText()
        {
            using (Planner p = new Planner("planner"))
            {
                // Each word must match some field: "Beta" matches the customer's name and "Far"
                // matches the city, so only IBase 102 qualifies.
                p.Proxy.GetCustomer("Beta Far");
                Assert.Equal(102, Assert.Single(First<ObservableCollection<CustIBaseView>>(p, "OnGetCustomerFinished")).Ibase);
            }
        }

        [Fact]
        public void UpdateIBaseStoresPhoneAndInfoThatGetCustomerByIBaseReadsBack()
        {
            using (Planner p = new Planner("planner"))
            {
                p.Proxy.UpdateIBase(new CustIBaseView { Ibase = 101, Phone = "555-0101", Info = "gate code 12" });
                // The update is applied to the database asynchronously, so the test polls until
                // the new phone number has been stored.
                Db.Until(dc => dc.IBases.Single(i => i.Ibase1 == 101).Phone == "555-0101");
            }
            // Under Mono the channel that answered UpdateIBase's GetUserId callback may take no
            // further callbacks, so a second planner reads the change back.
            using (Planner p = new Planner("planner"))
            {
                p.Proxy.GetCustomerByIBase(101);
                CustIBaseView c = Assert.Single(First<ObservableCollection<CustIBaseView>>(p, "OnGetCustomerFinished"));
                Assert.Equal("Alpha Ltd", c.Name);
                Assert.Equal("gate code 12", c.Info);
            }
        }

        [Fact]
        public void GetCityReturnsTheCityWithItsRegiogroup()
        {
            using (Planner p = new Planner("planner"))
            {
                // GetCity returns its result directly rather than through a callback, so this
                // planner needs no subscription.
                City c = p.Proxy.GetCity(2);
                Assert.Equal("Near", c.City1);
                Assert.Equal(1, c.Regiogroup);
            }
        }

        [Fact]
        public void GetAssignmentsReturnsThoseEndingInTheRange()
        {
            // The first assignment ends Monday at 9:30, inside the requested day. The second lies
            // a week later and falls outside.
            Db.AddAssignment(1, 101, "tech1", Db.Monday.AddHours(8), 1);
            Db.AddAssignment(2, 102, "tech1", Db.Monday.AddDays(7).AddHours(8), 1);
            using (Planner p = new Planner("planner"))
            {
                p.Proxy.GetAssignments(Db.Monday, Db.Monday.AddDays(1));
                Assert.Equal(1, Assert.Single(First<ObservableCollection<AssignmentIBaseView>>(p, "OnGetAssignmentsFinished")).Id);
            }
        }

        [Fact]
        public void InsertAssignmentTakesTheNextIdAndReachesEveryPlanner()
        {
            // The existing Id of 5 makes the inserted assignment take 6.
            Db.AddAssignment(5, 101, "tech1", Db.Monday.AddHours(8), 1);
            using (Planner p1 = new Planner("planner").Subscribe())
            using (Planner p2 = new Planner("planner2").Subscribe())
            {
                p1.Proxy.InsertAssignment(new Assignment { IBase = 102, Employee = "tech1", FromDate = Db.Monday.AddHours(10), ToDate = Db.Monday.AddHours(11), Type = 1, State = 1 });
                // The other subscribed planner receives the new assignment together with its IBase
                // view. The planner that inserted it is told that undo is now available and redo
                // is not.
                AssignmentDistr d = First<AssignmentDistr>(p2, "OnAssignmentUpdate");
                Assert.Equal(6, d.DBAssignment.Id);
                Assert.Equal(102, d.AssignIBaseView.Ibase);
                Assert.Equal(new object[] { true, false }, p1.Next("UndoRedoAvailable"));
            }
        }

        [Fact]
        public void UpdateAssignmentSavesChangesAndRecordsOnlyRealOnes()
        {
            Assignment a = Db.AddAssignment(1, 101, "tech1", Db.Monday.AddHours(8), 1);
            using (Planner p = new Planner("planner").Subscribe())
            {
                // Saving an unchanged assignment must not record an undo step, and moving it by an
                // hour must record one. That is why exactly one undo row is expected afterwards.
                p.Proxy.UpdateAssignment(a);
                a.FromDate = a.FromDate.AddHours(1);
                p.Proxy.UpdateAssignment(a);
                p.Next("UndoRedoAvailable");
                Db.Until(dc => dc.Assignments.Single().FromDate == Db.Monday.AddHours(9));
                Assert.Equal(1, new DataClassesDataContext().AssignmentUndoRedos.Count());
                // Changing only the fix flag must also be saved. The test polls because the stored
                // value does not appear at once.
                a.fix = true;
                p.Proxy.UpdateAssignment(a);
                Db.Until(dc => dc.Assignments.Single().fix);
            }
        }

        [Fact]
        public void RemoveAssignmentDeletesItAndUndoRestoresItWithItsIBase()
        {
            Db.AddAssignment(1, 101, "tech1", Db.Monday.AddHours(8), 1);
            using (Planner p = new Planner("planner").Subscribe())
            {
                // The request carries only the Id, yet undo must bring back the full row,
                // including its IBase and its employee.
                p.Proxy.RemoveAssignment(new Assignment { Id = 1 });
                Assert.Equal(new object[] { true, false }, p.Next("UndoRedoAvailable"));
                Db.Until(dc => !dc.Assignments.Any());
                p.Proxy.UndoRedo(true);
                AssignmentDistr d = First<AssignmentDistr>(p, "OnAssignmentUpdate");
                Assert.Equal(101, d.AssignIBaseView.Ibase);
                Assert.Equal(101, d.DBAssignment.IBase);
                Assert.Equal("tech1", d.DBAssignment.Employee);
                Db.Until(dc => dc.Assignments.Single().IBase == 101);
            }
        }

        [Fact]
        public void DistributeAssignmentReachesOnlyTheOtherPlanners()
        {
            using (Planner p1 = new Planner("planner").Subscribe())
            using (Planner p2 = new Planner("planner2").Subscribe())
            {
                // The second argument names the sender. Only planners other than the one named
                // receive the update, so p1 sees nothing.
                p1.Proxy.DistributeAssignment(new AssignmentDistr { Y = 3, Opacity = 0.5 }, "planner");
                Assert.Equal(3, First<AssignmentDistr>(p2, "OnAssignmentUpdate").Y);
                Assert.False(p1.Has("OnAssignmentUpdate"));
            }
        }

        [Fact]
        public void CreateAssignmentPlansTheEarliestNearestDayAndOneUndoTakesItBack()
        {
            using (Planner p = new Planner("planner").Subscribe())
            {
                // tech1 is the only technician, and Monday, the earliest weekday in the range, has
                // no assignments, so the new one starts Monday at 8:00. The callback's second
                // argument asks the client to pan to the result.
                p.Proxy.CreateAssignment(new CustIBaseView { Ibase = 101 }, Db.Monday, Db.Monday.AddDays(4), Eight, Sixteen);
                object[] args = p.Next("OnCreateAssignmentCallback");
                AssignmentIBaseView v = (AssignmentIBaseView)args[0];
                Assert.True((bool)args[1]);
                Assert.Equal(Db.Monday.AddHours(8), v.FromDate);
                Assert.Equal("tech1", v.Employee);
                // Clearing drops the callbacks sent for the creation, so the next undo-state
                // callback read is the one that follows the undo.
                p.Clear();
                p.Proxy.UndoRedo(true);
                Assert.Equal(new object[] { false, true }, p.Next("UndoRedoAvailable"));
                Assert.False(new DataClassesDataContext().Assignments.Any());
            }
        }

        [Fact]
        public void RoutePlanChainsTheOpenCustomersAndIsAcknowledged()
        {
            using (Planner p = new Planner("planner").Subscribe())
            {
                // Both IBases fall due in the test week, on Tuesday and Wednesday, so
                // GetOpenCustomers returns one week that counts two customers.
                HeatMapViewModel[] weeks = p.Proxy.GetOpenCustomers();
                Assert.Equal(2, Assert.Single(weeks).NumberOfCustomers);
                p.Proxy.CreateRoutePlan(weeks, Db.Monday, Db.Monday.AddDays(4), Eight, Sixteen);
                p.Next("OnRouteplanFinished");
                // The two created callbacks are sorted by start time, so the check does not depend
                // on the order in which they arrive.
                AssignmentIBaseView[] planned = new[] { p.Next("OnCreateAssignmentCallback")[0], p.Next("OnCreateAssignmentCallback")[0] }
                    .Cast<AssignmentIBaseView>().OrderBy(a => a.FromDate).ToArray();
                Assert.Equal(new long[] { 101, 102 }, planned.Select(a => a.Ibase));
                // Both assignments share Monday's route. 101 lies nearer Home and starts at 8:00,
                // and 102 follows 90 minutes later at 9:30.
                Assert.Equal(new[] { Db.Monday.AddHours(8), Db.Monday.AddHours(9.5) }, planned.Select(a => a.FromDate));
                // Once both customers are planned, the heat map update lists no open weeks.
                Assert.Empty(First<HeatMapViewModel[]>(p, "OnHeatmapUpdate"));

                // Acknowledging the plan sets every assignment in the list that comes back to
                // state 1.
                p.Proxy.AcknowledgeRoutePlan(true);
                Assert.All(First<ObservableCollection<AssignmentIBaseView>>(p, "OnGetAssignmentsFinished"), a => Assert.Equal(1, a.State));
            }
        }

        [Fact]
        public void RejectedRoutePlanLeavesOnlyConfirmedAssignments()
        {
            // In this test, assignment 1 is in state 1 and assignment 2 in state 2. Rejecting the
            // plan keeps only the one in state 1.
            Db.AddAssignment(1, 101, "tech1", Db.Monday.AddHours(8), 1);
            Db.AddAssignment(2, 102, "tech1", Db.Monday.AddHours(10), 2);
            using (Planner p = new Planner("planner").Subscribe())
            {
                p.Proxy.AcknowledgeRoutePlan(false);
                Assert.Equal(1, Assert.Single(First<ObservableCollection<AssignmentIBaseView>>(p, "OnGetAssignmentsFinished")).Id);
            }
        }

        [Fact]
        public void AcknowledgedRoutePlanReachesEveryPlannerWhileAnotherSubscribes()
        {
            using (Planner p1 = new Planner("planner").Subscribe())
            using (Planner p2 = new Planner("planner2").Subscribe())
            using (Planner p3 = new Planner("tech1"))
            {
                // Received runs inside p1's callback before it returns to the server. p3 therefore
                // subscribes while the acknowledgement is still being sent out, and p2 must still
                // get its list.
                p1.Received = name => { if (name == "OnGetAssignmentsFinished") p3.Subscribe(); };
                p1.Proxy.AcknowledgeRoutePlan(true);
                p2.Next("OnGetAssignmentsFinished");
            }
        }

        [Fact]
        public void GetEmployeesReturnsEmployeesAndRegiogroups()
        {
            using (Planner p = new Planner("planner"))
            {
                // The employees include planners as well as technicians, so all three users come
                // back, along with the single region group.
                p.Proxy.GetEmployees();
                object[] r = p.Next("OnGetEmployeesFinished");
                Assert.Equal(new[] { "planner", "planner2", "tech1" }, ((ObservableCollection<Employee>)r[0]).Select(e => e.User).OrderBy(u => u));
                Assert.Equal("North", Assert.Single((Regiogroup[])r[1]).descr);
            }
        }

        [Fact]
        public void OpenFailuresAreCreatedListedAndRemoved()
        {
            using (Planner p = new Planner("planner").Subscribe())
            {
                // Creating the failure is followed by two updates. The first is skipped, and the
                // second lists IBase 102.
                p.Proxy.CreateOpenFailure(102);
                p.Next("OnOpenFailureUpdate");
                Assert.Equal(102, Assert.Single(First<ObservableCollection<CustIBaseView>>(p, "OnOpenFailureUpdate")).Ibase);
                p.Proxy.RemoveOpenFailure(102);
                // The open failure is held as an assignment row, so removing it leaves the table
                // empty.
                Db.Until(dc => !dc.Assignments.Any());
                p.Proxy.GetOpenFailures();
                Assert.Empty(First<ObservableCollection<CustIBaseView>>(p, "OnOpenFailureUpdate"));
            }
        }

        [Fact]
        public void MessagesAreInsertedUpdatedAndDeletedForEveryPlanner()
        {
            using (Planner p = new Planner("planner").Subscribe())
            {
                // Each insert, update and delete sends the full list of messages, so the list
                // holds one entry and then none.
                Message m = new Message { id = Guid.NewGuid(), Messagetext = "Van 3 in the garage", PostingDate = Db.Monday, ValidTo = Db.Monday.AddDays(7) };
                p.Proxy.InsertMessage(m);
                Assert.Equal("Van 3 in the garage", Assert.Single(First<Message[]>(p, "OnMessageUpdate")).Messagetext);
                m.Messagetext = "Van 3 back";
                p.Proxy.UpdateMessage(m);
                Assert.Equal("Van 3 back", Assert.Single(First<Message[]>(p, "OnMessageUpdate")).Messagetext);
                p.Proxy.DeleteMessage(m);
                Assert.Empty(First<Message[]>(p, "OnMessageUpdate"));
            }
        }

        [Fact]
        public void UndoRemovesAnInsertedAssignmentAndRedoRestoresIt()
        {
            using (Planner p = new Planner("planner").Subscribe())
            {
                // The table is empty, so the inserted assignment takes Id 1, and the first undo
                // record also has Id 1.
                p.Proxy.InsertAssignment(new Assignment { IBase = 101, Employee = "tech1", FromDate = Db.Monday.AddHours(8), ToDate = Db.Monday.AddHours(9), Type = 1, State = 1 });
                p.Next("OnAssignmentUpdate");
                p.Clear();
                p.Proxy.UndoRedo(true);
                Assert.Equal(1, First<AssignmentUndoRedo>(p, "OnUndoRedo").Id);
                Assert.Equal(new object[] { false, true }, p.Next("UndoRedoAvailable"));
                Assert.False(new DataClassesDataContext().Assignments.Any());
                // Redo inserts the same assignment again under Id 1, and undo becomes available
                // once more.
                p.Proxy.UndoRedo(false);
                Assert.Equal(1, First<AssignmentDistr>(p, "OnAssignmentUpdate").DBAssignment.Id);
                Assert.Equal(new object[] { true, false }, p.Next("UndoRedoAvailable"));
            }
        }

        [Fact]
        public void OpenCustomersAreCountedPerWeekAndListedInTheDetail()
        {
            // IBase 101 already has an assignment, so only 102 is still open in the week of the
            // data.
            Db.AddAssignment(1, 101, "tech1", Db.Monday.AddHours(8), 1);
            using (Planner p = new Planner("planner"))
            {
                HeatMapViewModel week = Assert.Single(p.Proxy.GetOpenCustomers());
                Assert.Equal(Db.Monday, week.From);
                Assert.Equal(1, week.NumberOfCustomers);
                Assert.Equal(102, Assert.Single(p.Proxy.GetOpenCustomersDetail(week).OpenCustomers).Ibase);
            }
        }

        [Fact]
        public void TestCopiesEachCustomersNextMaintenanceToItsIBases()
        {
            using (Planner p = new Planner("planner"))
            {
                // Alpha's text parses to a date, which is copied to IBase 101. Beta's text is no
                // date, so IBase 102 keeps the value it had before.
                p.Proxy.Test();
                DataClassesDataContext dc = new DataClassesDataContext();
                Assert.Equal(new DateTime(2027, 3, 9), dc.IBases.Single(i => i.Ibase1 == 101).nextMaint);
                Assert.Equal(Db.Monday.AddDays(2), dc.IBases.Single(i => i.Ibase1 == 102).nextMaint);
            }
        }
    }
}
