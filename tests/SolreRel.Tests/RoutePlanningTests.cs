/*
 * Checks the route planner's rules against the small test data set, with no server involved. Each
 * test builds a Routeplan over a few days, loads the routes from the current assignments with
 * GenerateRoutes, and then calls one planning step. The assertions read the result back from
 * GetAllAssignments or from the database. The constructor resets the data before every test, so an
 * assignment added in one test never reaches another.
 */
using System;
using System.Linq;
using SolreRel.Service;
using SolreRel.ViewModel;
using Xunit;

namespace SolreRel.Tests
{
    /// <summary>
    /// The rules the route planning rests on: Routeplan and Route over the test data set, where
    /// tech1 lives at Home, IBase 101 lies 1 away (Near) and IBase 102 lies 5 away (Far).
    /// </summary>
    public class RoutePlanningTests
    {
        /// <summary>
        /// These are the daily start and end times passed to every Routeplan; each assignment these
        /// tests plan begins at Eight on its day.
        /// </summary>
        private static readonly TimeSpan Eight = TimeSpan.FromHours(8), Sixteen = TimeSpan.FromHours(16);
        private readonly DataClassesDataContext dc;

        public RoutePlanningTests()
        {
            // The reset has to come before the context is created, so that the context's queries
            // see only the known rows.
            Db.Reset();
            dc = new DataClassesDataContext();
        }

        [Fact]
        public void CreateAssignmentUsesWeekdaysOnlyAndThrowsWhenEveryRouteIsFull()
        {
            // Going back three days from Monday gives the Friday before, so this range covers one
            // weekend with a weekday on each side.
            DateTime friday = Db.Monday.AddDays(-3);
            // With these two leading arguments each day's route takes only one assignment, so
            // Friday fills on the first call and Monday on the second, and the weekend days get
            // none.
            Routeplan rp = new Routeplan(90, 1, friday, Db.Monday, Eight, Sixteen);
            rp.GenerateRoutes(dc.Assignments);
            CustIBaseView near = new CustIBaseView { Ibase = 101 };
            Assert.Equal(friday.AddHours(8), rp.CreateAssignment(near).FromDate);
            Assert.Equal(Db.Monday.AddHours(8), rp.CreateAssignment(near).FromDate);
            // The third call finds no free route, and the planner then fails with a
            // NullReferenceException rather than an exception of its own.
            Assert.Throws<NullReferenceException>(() => rp.CreateAssignment(near));
        }

        [Fact]
        public void CreateAssignmentPrefersTheNearestRouteOverAnEarlierDay()
        {
            // This assignment lies at Far on Tuesday from 8:00 to 9:30, because AddAssignment
            // always sets a length of 90 minutes.
            Db.AddAssignment(1, 102, "tech1", Db.Monday.AddDays(1).AddHours(8), 1);
            Routeplan rp = new Routeplan(Db.Monday, Db.Monday.AddDays(2), Eight, Sixteen);
            rp.GenerateRoutes(dc.Assignments);
            Assignment a = rp.CreateAssignment(new CustIBaseView { Ibase = 102 });
            // Monday is free and comes earlier, but Tuesday's route already stands at Far, 0 away
            // from IBase 102 rather than 5 from Home. The new assignment therefore follows the
            // existing one on Tuesday, at 8:00 plus 90 minutes, which is 9:30.
            Assert.Equal(Db.Monday.AddDays(1).AddHours(9.5), a.FromDate);
            // Id 2 is the next Id after the one existing row, which has Id 1.
            Assert.Equal(2, a.Id);
            Assert.Equal((int)AssignmentState.proposal, a.State);
        }

        [Fact]
        public void PendingToursFillOnlyEmptyDaysTheEarliestFirst()
        {
            Db.AddAssignment(1, 101, "tech1", Db.Monday.AddHours(8), 1);
            Routeplan rp = new Routeplan(Db.Monday, Db.Monday.AddDays(2), Eight, Sixteen);
            rp.GenerateRoutes(dc.Assignments);
            // The customers come in as 102 first, then 101. Monday already holds 101, so 102 fills
            // Tuesday and 101 fills Wednesday, giving the order 101, 102, 101 over days 0, 1 and
            // 2.
            rp.CreatePendingtours(dc.CustIBaseViews.OrderByDescending(c => c.Ibase).ToList(), Db.Monday);
            Assignment[] all = rp.GetAllAssignments().Select(d => d.DBAssignment).ToArray();
            Assert.Equal(new long?[] { 101, 102, 101 }, all.Select(a => a.IBase));
            Assert.Equal(new[] { 0, 1, 2 }, all.Select(a => (a.FromDate - Db.Monday.AddHours(8)).Days));
            // No day is empty any more, so a second pass adds nothing and the count stays at
            // three.
            rp.CreatePendingtours(dc.CustIBaseViews.ToList(), Db.Monday);
            Assert.Equal(3, rp.GetAllAssignments().Length);
        }

        [Fact]
        public void SavingsMergeNoMoreThanAssignmentsPerRoute()
        {
            // Each of the two routes, Monday and Tuesday, takes one assignment. Because of that
            // limit, CalculateSavings cannot merge 101 and 102 into one route, and both stay at
            // 8:00 on their own days.
            Routeplan rp = new Routeplan(90, 1, Db.Monday, Db.Monday.AddDays(1), Eight, Sixteen);
            rp.GenerateRoutes(dc.Assignments);
            rp.CreatePendingtours(dc.CustIBaseViews.OrderBy(c => c.Ibase).ToList(), Db.Monday);
            rp.DeleteEmptyRoutes();
            rp.CalculateSavings();
            Assert.Equal(new[] { Db.Monday.AddHours(8), Db.Monday.AddDays(1).AddHours(8) },
                rp.GetAllAssignments().Select(d => d.DBAssignment.FromDate));
        }

        [Fact]
        public void FillGapsMovesAssignmentsToTheFirstEmptyDay()
        {
            // The only assignment sits on Wednesday at 10:00, which leaves Monday and Tuesday
            // empty.
            Db.AddAssignment(1, 101, "tech1", Db.Monday.AddDays(2).AddHours(10), 1);
            Routeplan rp = new Routeplan(Db.Monday, Db.Monday.AddDays(2), Eight, Sixteen);
            rp.GenerateRoutes(dc.Assignments);
            rp.FillGaps();
            // A fresh context reads the database rather than the test's cached rows, which shows
            // that FillGaps saved the move.
            Assignment a = new DataClassesDataContext().Assignments.Single();
            Assert.Equal(Db.Monday.AddHours(8), a.FromDate);
            Assert.Equal((int)RouteState.Routeplan, a.State);
        }

        [Fact]
        public void HeatMapWeekStartsOnMondayWithinTheYear()
        {
            // A Sunday afternoon is moved back to the Monday of its week at midnight, and To lies
            // seven days later.
            HeatMapViewModel h = new HeatMapViewModel { From = Db.Monday.AddDays(6).AddHours(15) };
            Assert.Equal(Db.Monday, h.From);
            Assert.Equal(Db.Monday.AddDays(7), h.To);
            // This is a Saturday whose Monday falls in the year before, so From stops at the first
            // day of the year, a Friday, and To is the following Monday.
            h.From = new DateTime(2027, 1, 2);
            Assert.Equal(new DateTime(2027, 1, 1), h.From);
            Assert.Equal(new DateTime(2027, 1, 4), h.To);
            // The year here begins on a Sunday, so the week is cut to that single day and To is
            // the next day, a Monday.
            h.From = new DateTime(2023, 1, 1);
            Assert.Equal(new DateTime(2023, 1, 2), h.To);
        }
    }
}
