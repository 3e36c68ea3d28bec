namespace Pe
{
	/// <summary>
	/// A request of the line protocol, as a session's JGVE parses it from one received line.
	/// </summary>
	public abstract class fUm
	{
	}
}
