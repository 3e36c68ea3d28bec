namespace Pe
{
	/// <summary>
	/// The answer to a request: written to the client as its text (ToString), and qiw() tells the
	/// session to close after it.
	/// </summary>
	public abstract class qUs
	{
		public abstract bool qiw();

		public static implicit operator string(qUs reply)
		{
			return reply.ToString();
		}
	}
}
