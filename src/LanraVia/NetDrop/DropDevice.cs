/*
 * Represents a remote NetDrop peer built from a received package, and pushes a selection of marks
 * to it over TCP. SendParameterControl stores the caller's progress delegate on the shared worker,
 * and Send later passes that delegate to the Client. Calling SendParameterControl first is what
 * routes transfer progress to the caller.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Net;
using LanraVia.Db;
using LanraVia.Files;
using LanraVia.NetDrop.Tcp;

namespace LanraVia.NetDrop
{
	public class DropDevice : IExternalDataProvider
	{
		private DropWorker _worker;

		public DropDevice(DropPackage receivedpackage, DropWorker worker)
		{
			_worker = worker;

			this.Name = receivedpackage.Name;
			Info = receivedpackage.Info;
			// Every discovered peer is offered as an upload target.
			Capabilities = Capabilities.AllUpload;
			IPAddress = receivedpackage.IpAddress;
		}

		public IPAddress IPAddress { get; private set; }
		public Capabilities Capabilities { get; private set; }
		public string Name { get; set; }
		public string Info { get; private set; }
		public string StatusText { get; private set; }


		public Task<bool> Download(FileProperties file, string localpath)
		{
			throw new NotImplementedException();
		}

		public Task<List<IMarkEx>> Receive()
		{
			throw new NotImplementedException();
		}

		public Task Remove(IMarkEx markex)
		{
			throw new NotImplementedException();
		}

		public async Task Send(List<IMarkEx> marks)
		{
			try
			{
				// The port comes from this machine's own settings, not from anything the peer
				// reported. The client is disposed as soon as the bytes are handed over.
				using (var client = new Client(IPAddress, _worker._platform.SettingsInstance.Port, _worker._diagnose, _worker.Progress))
				{
					// The marks are wrapped in a SendSelection package and then turned into JSON
					// bytes.
					var pack = DropPackage.CreateSendSelection(marks);

					var bytes = pack.Serialze();

					client.Send(bytes);
				}
			}
			catch (Exception)
			{
				throw;
			}
		}

		public object SendParameterControl(Selection selection, ReportProgressDelegate progress)
		{
			_worker.Progress = progress;

			var info = this.Info;

			return _worker._platform.CreateSendParameterControl(info);
		}
	}
}
