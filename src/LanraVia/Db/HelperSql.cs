using System;
using System.Linq;
using System.Runtime.CompilerServices;

namespace LanraVia.Db
{
  public class HelperSql
  {
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static string InjectDeletedCondition(string query, bool deleted)
    {
      // Any query already containing "deleted=" is returned unchanged, so callers can override the
      // default filter.
      if (query.ContainsCaseInvariant("deleted=") && !query.ContainsCaseInvariant("false") && !query.ContainsCaseInvariant("true")) return query;
      if (query.ContainsCaseInvariant("deleted=")) return query;
      // Rows with a NULL deleted column count as not deleted.
      var cond = deleted ? "deleted=1" : "(deleted=0 OR deleted IS NULL)";
      var index = query.IndexOfCaseInvariant(" WHERE ");
      // The offset 7 is the length of " WHERE "; the existing WHERE clause is put in parentheses up to
      // its ORDER BY, GROUP BY or LIMIT, so an OR in it cannot bypass the condition.
      if (index < 0) return $"{query} WHERE {cond}";
      var end = new[] { " ORDER BY ", " GROUP BY ", " LIMIT " }.Select(k => query.IndexOfCaseInvariant(k)).Where(i => i > index).DefaultIfEmpty(query.Length).Min();
      return query.Insert(end, ")").Insert(index + 7, $"{cond} AND (");
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static string InjectModified(string command, ref object[] args)
    {
      // Modified becomes the first SET parameter, so its value is inserted at index 0 of args to
      // keep the placeholders aligned.
      var cmd = command.Replace(" SET ", " SET Modified=?, ");
      var lst = args.ToList();
      lst.Insert(0, DateTime.Now);
      args = lst.ToArray();
      return cmd;
    }
    
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static string CombineWhere(params string[] conditions)
    {
      // Null or empty conditions are dropped, so no stray " AND " appears; with none left the
      // result is empty.
      var conds = conditions.Where(c => !String.IsNullOrEmpty(c));
      return String.Join(" AND ", conds);
    }
  }
}
