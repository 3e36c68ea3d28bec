namespace LanraVia.Db
{
    /// <summary>A point of a track or route together with the track or route it belongs to.</summary>
    public interface IMarkPointEx : IMarkEx
    {
        IMarkEx Parent { get; }
    }
}
