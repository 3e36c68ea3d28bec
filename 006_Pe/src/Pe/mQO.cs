// Stand-in for the hidden-string table (its data is not in the repository): opaque markers, nothing decoded.
using System.Globalization;

namespace Pe
{
	/// <summary>
	/// Stand-in for the program's hidden-string table. Its data is not in the repository and is not
	/// decoded: each id gives an opaque marker, so a job that needs a hidden text (terminator, URL,
	/// article) runs on that marker instead.
	/// </summary>
	public static class mQO
	{
		public static string HI3u(int id)
		{
			return "{hidden:" + id.ToString(CultureInfo.InvariantCulture) + "}";
		}
	}
}
