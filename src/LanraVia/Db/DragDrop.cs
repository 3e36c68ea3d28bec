namespace LanraVia.Db
{
    /// <summary>Drag and drop / paste of a selection onto another.</summary>
    public static class DragDrop
    {
        /// <summary>What a paste or drop does with the source: nothing, copy, move, or link (into a project).</summary>
        public enum DropAction { None, Copy, Move, Link }
    }
}
