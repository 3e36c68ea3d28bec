/*
 * Runs one text exchange over a TCP connection. CGVy takes the accepted client, records its
 * endpoint and stream, then calls TGVA. Asynchronous reads fill a 128-byte buffer and add the
 * decoded text to receivedText until it ends with the terminator. The text then goes to JGVE, RGV9
 * builds the reply, the reply is written back, WGVm runs and the next read begins. A closed
 * stream, a zero-byte read or a failing call disposes the session, which closes the stream and
 * client and raises Disposed.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Text;
namespace Pe
{
	public abstract class mUJ : vUj, IDisposable
	{
		private EventHandler<global::System.EventArgs> disposedHandlers;

		private bool isDisposed;

		private byte[] readBuffer;

		private StringBuilder receivedText;

		private Encoding encoding;

		private string terminator;

		public event EventHandler<EventArgs> Disposed
		{
			add
			{
				// Lock-free add: the loop retries until CompareExchange swaps in the combined
				// delegate over the value that was read, so a subscriber added at the same time on
				// another thread is not lost.
				EventHandler<EventArgs> eventHandler = this.disposedHandlers;
				EventHandler<EventArgs> eventHandler2;
				do
				{
					eventHandler2 = eventHandler;
					EventHandler<EventArgs> value2 = (EventHandler<EventArgs>)global::System.Delegate.Combine(eventHandler2, value);
					eventHandler = global::System.Threading.Interlocked.CompareExchange<EventHandler<EventArgs>>(ref this.disposedHandlers, value2, eventHandler2);
				}
				while ((object)eventHandler != (object)eventHandler2);
			}
			remove
			{
				EventHandler<EventArgs> eventHandler = this.disposedHandlers;
				EventHandler<EventArgs> eventHandler2;
				do
				{
					eventHandler2 = eventHandler;
					EventHandler<EventArgs> value2 = (EventHandler<EventArgs>)global::System.Delegate.Remove(eventHandler2, value);
					eventHandler = global::System.Threading.Interlocked.CompareExchange<EventHandler<EventArgs>>(ref this.disposedHandlers, value2, eventHandler2);
				}
				while ((object)eventHandler != (object)eventHandler2);
			}
		}

		protected mUJ()
		{
			mQk.HuenTz();
			// Each read takes at most 128 bytes, so a longer message arrives over several reads
			// and is joined in receivedText.
			this.readBuffer = new byte[128];
			this.receivedText = new StringBuilder();
			// ASCII by default. ril replaces the encoding for both decoding reads and encoding
			// writes.
			this.encoding = Encoding.ASCII;
			this.terminator = mQO.HI3u(111466);
		}

		[SpecialName]
		protected Encoding nip()
		{
			return this.encoding;
		}

		[SpecialName]
		protected void ril(Encoding value)
		{
			this.encoding = value;
		}

		[SpecialName]
		protected string Mie()
		{
			return this.terminator;
		}

		[SpecialName]
		protected void wif(string value)
		{
			this.terminator = value;
		}

		protected virtual void BGVV()
		{
			this.BGVV(this.nio());
		}

		protected virtual void BGVV(Stream iStream)
		{
			if (this.isDisposed || !iStream.CanRead)
			{
				this.Dispose();
				return;
			}
			try
			{
				iStream.BeginRead(this.readBuffer, 0, this.readBuffer.Length, new AsyncCallback(this.OnReadCompleted), iStream);
			}
			catch (global::System.Exception)
			{
				this.Dispose();
			}
		}

		protected override void BGV6(string message)
		{
			this.BGV6(this.nio(), message);
		}

		protected virtual void BGV6(Stream iStream, string message)
		{
			if (this.isDisposed || !iStream.CanWrite)
			{
				this.Dispose();
				return;
			}
			try
			{
				// The appended suffix is the constructor's default terminator, not the current
				// Mie() value. A terminator set through wif changes only how the end of an
				// incoming message is found.
				byte[] bytes = this.nip().GetBytes(message + mQO.HI3u(111466));
				iStream.BeginWrite(bytes, 0, bytes.Length, new AsyncCallback(this.OnWriteCompleted), iStream);
			}
			catch (global::System.Exception)
			{
				this.Dispose();
			}
		}

		public override void CGVy(object s)
		{
			TcpClient tcpClient = s as TcpClient;
			this.wi4(tcpClient);
			// RemoteEndPoint is cast directly to IPEndPoint, so a non-IP endpoint throws here.
			this.Sih((IPEndPoint)this.tiA().Client.RemoteEndPoint);
			this.eiG(this.ois().Address.ToString());
			this.giS(this.tiA().GetStream());
			this.TGVA();
		}

		protected virtual void WGVP()
		{
			if (this.disposedHandlers != null)
			{
				this.disposedHandlers(this, global::System.EventArgs.Empty);
			}
		}

		protected virtual void Dispose(bool disposing)
		{
			if (!this.isDisposed && disposing)
			{
				if (this.nio() != null)
				{
					try
					{
						this.nio().Close();
					}
					catch (global::System.Exception)
					{
					}
				}
				if (this.tiA() != null)
				{
					try
					{
						this.tiA().Close();
					}
					catch (global::System.Exception)
					{
					}
				}
			}
			// The flag is set and Disposed is raised on every call, repeated ones included. A call
			// with disposing false skips the closing steps.
			this.isDisposed = true;
			this.WGVP();
		}

		public void Dispose()
		{
			this.Dispose(true);
			global::System.GC.SuppressFinalize(this);
		}

		private void OnWriteCompleted(IAsyncResult result)
		{
			if (result == null)
			{
				this.Dispose();
				return;
			}
			Stream stream = (Stream)result.AsyncState;
			if (this.isDisposed || !stream.CanWrite)
			{
				this.Dispose();
				return;
			}
			try
			{
				stream.EndWrite(result);
			}
			catch (IOException)
			{
				this.Dispose();
			}
		}

		private void OnReadCompleted(IAsyncResult result)
		{
			if (result == null)
			{
				this.Dispose();
				return;
			}
			Stream stream = result.AsyncState as Stream;
			if (this.isDisposed || !stream.CanRead)
			{
				this.Dispose();
				return;
			}
			int bytesRead = 0;
			try
			{
				// An IOException leaves bytesRead at 0, so a failed read is handled like the peer
				// closing the connection.
				bytesRead = stream.EndRead(result);
			}
			catch (IOException)
			{
			}
			if (bytesRead == 0)
			{
				this.Dispose();
				return;
			}
			string chunk = this.nip().GetString(this.readBuffer, 0, bytesRead);
			this.receivedText.Append(chunk);
			// Example: with a 128-byte buffer, a 300-byte message needs at least three reads, and
			// BGVV runs again after each one until the joined text ends with the terminator.
			if (!this.receivedText.ToString().EndsWith(this.Mie()))
			{
				this.BGVV();
				return;
			}
			string text = this.receivedText.ToString().Trim();
			fUm request = this.JGVE(text);
			// The text is cleared only after parsing, so the next message starts from empty text.
			this.receivedText.Clear();
			text = null;
			qUs message = this.RGV9(request);
			// If the client is no longer connected, no reply is sent and no further read is
			// started.
			if (this.tiA() != null && this.tiA().Connected)
			{
				this.BGV6(message);
				// qiw on the reply ends the session as soon as the write has been begun.
				if (message.qiw())
				{
					this.Dispose();
					return;
				}
				this.WGVm(request);
				request = null;
				message = null;
				this.BGVV();
			}
		}
	}
}
