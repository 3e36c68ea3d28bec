namespace Pe
{
	/// <summary>
	/// Stand-in for the program's hidden-string decoder. Its data is not in the first commit, so no text can be
	/// decoded: HI3u returns an opaque marker for the id. Jobs that need a hidden text (licence articles and URLs,
	/// six shader sets, the line terminator of mUJ) cannot do their real work with it. Each marker holds a random part
	/// chosen once per start, so no file or setting made outside the running program matches a hidden key, name or
	/// article.
	/// </summary>
	internal static class mQO
	{
		static readonly string run = System.Guid.NewGuid().ToString("N");

		internal static string HI3u(int id)
		{
			return "{hidden:" + run + ":" + id + "}";
		}
	}

	/// <summary>
	/// Stand-in for the hidden-string decoder's set-up call; there is nothing to set up.
	/// </summary>
	internal static class mQk
	{
		internal static void HuenTz()
		{
		}
	}
}
