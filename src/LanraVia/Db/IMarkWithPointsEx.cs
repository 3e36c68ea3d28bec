using LanraVia.Navi;

namespace LanraVia.Db
{
    /// <summary>A mark made of points that can be planned as a tour (a route).</summary>
    public interface IMarkWithPointsEx
    {
        ITourPlanner TourPlanner { get; set; }
    }
}
