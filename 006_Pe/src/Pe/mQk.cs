namespace Pe
{
	/// <summary>
	/// The start-up call that the obfuscator put at the top of some constructors; it has nothing to
	/// set up here, like InitHelper.Init.
	/// </summary>
	internal static class mQk
	{
		internal static void HuenTz()
		{
		}
	}
}
