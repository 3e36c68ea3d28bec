/*
 * Sends one byte array to a remote TCP listener. The constructor connects at once and rethrows any
 * connection failure after printing it. Send writes the data and then closes the stream, and that
 * close is what ends the Listener's read loop on the other side.
 */
using LanraVia.Diagnose;
using LanraVia.Geo;
using System;
using System.Net;
using System.Net.Sockets;

namespace LanraVia.NetDrop.Tcp
{
    public class Client : IDisposable
    {
        private IPAddress _destIp;
        private int _port;
        private IDiagnose _diagnose;
        private TcpClient _client;
        private ReportProgressDelegate _progress;

        public Client(IPAddress destip, int port, IDiagnose diagnose, ReportProgressDelegate progress)
        {
            _destIp = destip;
            _port = port;
            _diagnose = diagnose;
            _progress = progress;
            // A failed connection propagates out of the constructor, so no Client is returned.
            Connect();
        }

        public void Dispose()
        {
            if (_client != null)
            {
                _client.Close();
                _client = null;
            }
        }

        void Connect()
        {
            try
            {
                _client = new TcpClient(_destIp.ToString(), _port);
            }
            catch (Exception exc)
            {
                System.Console.WriteLine("Exception: {0}", exc);
                throw;
            }
        }

        /// <summary>
        /// A write failure is printed to the console and not thrown, so the caller can't tell
        /// success from failure.
        /// </summary>
        public void Send(byte[] data)
        {
            try
            {
                using (NetworkStream stream = _client.GetStream())
                {
                    // The limit is 1*100*1000*1000 = 100,000,000 bytes. A larger array is not
                    // written, but the stream is still closed, so the receiver gets an empty
                    // payload.
                    if (data.Length <= 1 * 100 * 1000 * 1000)
                    {
                        stream.Write(data, 0, data.Length);
                        System.Console.WriteLine("Sent: {0}", data.Length);
                    }
                    stream.Close();
                }
            }
            catch (Exception exc)
            {
                System.Console.WriteLine("Tcp.Client exception: {0}", HelperX.CreateExeptionMessage(exc, true));
            }
        }
    }
}
