namespace LanraVia.Navi
{
    /// <summary>A planner that a route is being planned with as a tour.</summary>
    public interface ITourPlanner
    {
    }
}
