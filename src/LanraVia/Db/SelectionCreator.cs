namespace LanraVia.Db
{
    /// <summary>The view (tree, list, map) a Selection was made in.</summary>
    public interface SelectionCreator
    {
    }
}
