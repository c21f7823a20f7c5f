namespace SolreRel.Service
{
    /// <summary>
    /// States of the assignments a route plan makes. The planner writes them as proposals; a
    /// confirmed plan leaves them open like any other assignment.
    /// </summary>
    public enum RouteState
    {
        Routeplan = AssignmentState.proposal,
        Routeplan_confirmed = AssignmentState.Open
    }
}
