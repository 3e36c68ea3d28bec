namespace SQLite
{
    /// <summary>What UndoRedo.Undo reversed: the code the undo trigger stored (1 insert, 2 update, 3 delete), or Inactive when nothing was left.</summary>
    public enum UndoStatus
    {
        Inactive = 0,
        Insert = 1,
        Update = 2,
        Delete = 3,
    }
}
