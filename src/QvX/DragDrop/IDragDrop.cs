namespace QvX.DragDrop
{
    /// <summary>
    /// Drag and drop of marks between the program's views (the explorer's list takes one).
    /// </summary>
    public interface IDragDrop
    {
    }
}
