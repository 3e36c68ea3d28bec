using System;

namespace LanraVia.Db
{
    /// <summary>
    /// A drawing of a database: a set of drawing entities.
    /// </summary>
    public class Drawing : MarkItem
    {
    }
}
