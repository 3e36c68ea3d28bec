using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
namespace Pe
{
	/// <summary>
	/// Base of a connection handler: holds the client, its end point, address and stream. CGVy takes
	/// the accepted TcpClient (an object, so it can be queued as a work item) and TGVA starts the
	/// session; a subclass parses a request (JGVE), answers it (RGV9) and acts on it (WGVm).
	/// </summary>
	public abstract class vUj
	{
		private TcpClient client;

		private IPEndPoint endPoint;

		private string address;

		private Stream stream;

		[SpecialName]
		protected TcpClient tiA()
		{
			return this.client;
		}

		[SpecialName]
		protected void wi4(TcpClient value)
		{
			this.client = value;
		}

		[SpecialName]
		protected IPEndPoint ois()
		{
			return this.endPoint;
		}

		[SpecialName]
		protected void Sih(IPEndPoint value)
		{
			this.endPoint = value;
		}

		[SpecialName]
		protected void eiG(string value)
		{
			this.address = value;
		}

		[SpecialName]
		protected Stream nio()
		{
			return this.stream;
		}

		[SpecialName]
		protected void giS(Stream value)
		{
			this.stream = value;
		}

		public abstract void CGVy(object s);

		protected abstract void TGVA();

		protected abstract void BGV6(string message);

		protected abstract fUm JGVE(string text);

		protected abstract qUs RGV9(fUm request);

		protected abstract void WGVm(fUm request);
	}
}
