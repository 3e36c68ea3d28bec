/*
 * Accepts TCP connections on a pool thread and hands each one's complete payload to
 * OnDataReceived. Connections are handled one at a time, and any that don't come from
 * ReturnAddress are dropped unread. A payload ends when the sender closes its side. Dispose stops
 * the listener, which ends the accept loop and runs the logging continuation.
 */
using LanraVia.Diagnose;
using LanraVia.Geo;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;

namespace LanraVia.NetDrop.Tcp
{
    public class Listener : IDisposable
    {
        public event DataReceivedDelegate OnDataReceived;
        private TcpListener _tcpListener;
        private int _port;
        private IDiagnose _diagnose;
        private string _myName;
        private IPAddress _returnAddress;

        /// <summary>The device that said hello last: data is taken from it alone, and the answer goes back to it.</summary>
        public IPAddress ReturnAddress { get => _returnAddress; set => _returnAddress = value; }

        /// <summary>
        /// Listening begins inside the constructor, so the port is bound as soon as the object
        /// exists.
        /// </summary>
        public Listener(int port, IDiagnose diagnose, string myname, IPAddress returnaddress)
        {
            _port = port;
            _diagnose = diagnose;
            _myName = myname;
            _returnAddress = returnaddress;
            Listen();
        }

        /// <summary>
        /// Stopping the listener makes the blocking accept fail. The SocketException handler then
        /// ends the loop.
        /// </summary>
        public void Dispose()
        {
            if (_tcpListener != null)
            {
                _tcpListener.Stop();
                _tcpListener = null;
            }
        }

        private void Listen()
        {
            Task.Run(async () =>
            {
                try
                {
                    // Binds on all interfaces, so filtering by sender is done per connection,
                    // below.
                    _tcpListener = new TcpListener(IPAddress.Any, _port);
                    _tcpListener.Start();

                    // Buffer for reading data
                    Byte[] bytes;

                    // Enter the listening loop.
                    while (_tcpListener != null)
                    {
                        System.Console.Write("Waiting for a connection... ");

                        // Perform a blocking call to accept requests.
                        using (TcpClient tcpClient = _tcpListener.AcceptTcpClient())
                        {
                            System.Console.WriteLine("Connected!");
                            // Only the device whose hello was answered may send data.
                            if (!((IPEndPoint)tcpClient.Client.RemoteEndPoint).Address.Equals(_returnAddress))
                                continue;

                            try
                            {
                                // Get a stream object for reading and writing
                                using (NetworkStream stream = tcpClient.GetStream())
                                {
                                    List<Byte> list = new List<Byte>();
                                    bytes = new Byte[1024];
                                    int read;
                                    // Read returns 0 only once the remote side has closed, so the
                                    // whole payload is held in memory before dispatch.
                                    while ((read = stream.Read(bytes, 0, bytes.Length)) != 0)
                                    {
                                        // A short read copies only the bytes received. For
                                        // example, 2500 bytes arrive as 1024 + 1024 + 452.
                                        if (read < bytes.Length)
                                        {
                                            list.AddRange(bytes.Take(read));
                                        }
                                        else
                                        {
                                            list.AddRange(bytes);
                                        }
                                    }

                                    var data = list.ToArray();
                                    System.Console.WriteLine(string.Format("Reveived {0} bytes.", Units.FormatSizeMem(data.Length, Units.eSizeUnit.Bytes)));

                                    // The handler runs on the accept thread, so no new connection
                                    // is accepted until it returns.
                                    if (OnDataReceived != null)
                                    {
                                        // Passes the current ReturnAddress, which is the same host
                                        // the connection was checked against.
                                        OnDataReceived(data, _myName, _returnAddress);
                                    }
                                }
                            }
                            catch (IOException exc)
                            {
                                System.Console.WriteLine("IOException: {0}", exc);
                            }
                            tcpClient.Close();
                        }
                    }
                }
                catch (SocketException exc)
                {
                    System.Console.WriteLine("SocketException: {0}", exc);
                }
                finally
                {
                    // Stop listening for new clients.
                    _tcpListener?.Stop();
                }
            }).ContinueWith(c => { System.Console.WriteLine("Tcp.Listener stopped " + c.Status.ToString()); });
        }
    }
}
