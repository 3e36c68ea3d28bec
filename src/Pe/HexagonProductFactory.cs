namespace Pe
{
    /// <summary>
    /// The products a licence can be for, looked up in the article catalogue (uh7).
    /// </summary>
    internal static class HexagonProductFactory
    {
        /// <summary>The catalogue name of the article; "" for an article not in the catalogue.</summary>
        internal static string QueryHexagonProductByArticleNo(string articleNo)
        {
            return uh7.Xrr(articleNo);
        }

        /// <summary>True for an article of the catalogue.</summary>
        internal static bool IsHexagonModuleProductNo(string articleNo)
        {
            return uh7.Prh(articleNo) != null;
        }

        /// <summary>Article matching: equal, or one the prefix of the other at 6 characters or more (uh7.Vro).</summary>
        internal static bool IsSameArticleNo(string first, string second)
        {
            return uh7.Vro(first, second);
        }
    }
}
