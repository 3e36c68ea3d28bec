namespace Pe
{
	/// <summary>
	/// Stand-in for the program's hidden-string decoder. Its data is not in the first commit, so no text can be
	/// decoded: HI3u returns an opaque marker for the id. Jobs that need a hidden text (licence articles and URLs,
	/// six shader sets, the line terminator of mUJ) cannot do their real work with it.
	/// </summary>
	internal static class mQO
	{
		internal static string HI3u(int id)
		{
			return "{hidden:" + id + "}";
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
