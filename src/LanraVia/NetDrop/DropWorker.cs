/*
 * Finds other devices on the local network over UDP and takes in data they push over TCP. The
 * constructor starts a background UDP receive loop on the configured port. SendBroadcast sends a
 * hello and waits while the loop collects the devices that answer into Devices. A hello from
 * another host is answered with this device's IP and name, and it creates or retargets a TCP
 * Listener on the same port. Data arriving on that listener is imported through the platform, and
 * the result goes back to the sender as a UDP Info package, which that side's loop passes to
 * Progress.
 */
using Newtonsoft.Json;
using LanraVia.Db;
using LanraVia.Diagnose;
using LanraVia.Geo;
using LanraVia.Localization;
using LanraVia.NetDrop.Tcp;
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;

namespace LanraVia.NetDrop
{
    public class DropWorker : IDisposable
    {
        /// <summary>
        /// Supplies the port, destination info and the import step; every send and listen uses its
        /// SettingsInstance.Port.
        /// </summary>
        internal IWorkerPlatform _platform;
        internal IDiagnose _diagnose;
        private UdpClient _udpListener;
        private Listener _tcpListener;
        private IPAddress _myIp;
        private string _myName;
        public event StatusChangedDelegate OnStatusChanged;
        private string _status;
        /// <summary>
        /// Time of the broadcast or of the last answer; the loop resets it on each answer, which
        /// stretches SendBroadcast's wait.
        /// </summary>
        private DateTime _t1;

        public DropWorker(DropSettings settingsinstance, IWorkerPlatform platform, IDiagnose diagnose)
        {
            _diagnose = diagnose;
            _platform = platform;
            _myName = Tools.GeOwnName();
            _myIp = Tools.GetOwnIp();
            UdpListen();
        }

        /// <summary>
        /// Clearing _udpListener ends the receive loop. Clearing _tcpListener lets the next hello
        /// create a fresh one.
        /// </summary>
        public void Dispose()
        {
            if (_udpListener != null)
            {
                _udpListener.Close();
                _udpListener.Dispose();
                _udpListener = null;
            }
            if (_tcpListener != null)
            {
                _tcpListener.Dispose();
                _tcpListener = null;
            }
        }

        /// <summary>
        /// SendBroadcast replaces this list, and the receive loop fills it with devices that
        /// answer.
        /// </summary>
        public List<IExternalDataProvider> Devices { get; private set; } = new List<IExternalDataProvider>();

        public ReportProgressDelegate Progress { get; set; }

        /// <summary>
        /// Compares the current own IP with the cached one. On a change it tears down both
        /// listeners and restarts UDP; a new TCP listener follows the next hello. Any exception
        /// here is swallowed.
        /// </summary>
        public void UpdateIfIpHasChanged()
        {
            try
            {
                if (!Tools.GetOwnIp().Equals(_myIp))
                {
                    Dispose();
                    UdpListen();
                }
            }
            catch (Exception) { }
        }

        public string Status
        {
            get => _status;
            // Every status change is logged and raised to subscribers, from whatever thread sets
            // it.
            set
            {
                _status = value;
                DiagWriteLine(_status);
                OnStatusChanged?.Invoke(_status);
            }
        }

        /// <summary>
        /// Runs the receive loop on a pool thread and returns at once; failures only surface
        /// through Status.
        /// </summary>
        private void UdpListen()
        {
            Task.Run(async () =>
            {
                try
                {
                    _myIp = Tools.GetOwnIp();
                    // Without a valid own address nothing is bound, and the status reports the
                    // address it found.
                    if (!Tools.IpValid(_myIp))
                    {
                        Status = "Can't activate, no network (" + _myIp.ToString() + ")";
                        return;
                    }
                    Status = "Starting...";
                    Thread.Sleep(500);
                    _udpListener = new UdpClient(_platform.SettingsInstance.Port);
                    Status = $"Listening as {_myName} on {_myIp}:{_platform.SettingsInstance.Port}";
                    // The loop polls Available and sleeps 50 ms when nothing is pending. It exits
                    // once Dispose sets the field to null.
                    while (_udpListener != null)
                    {
                        if (_udpListener.Available > 0)
                        {
                            UdpReceiveResult returnedData = await _udpListener.ReceiveAsync();
                            // Our own broadcasts reach our own listener on the same port, so
                            // packets from our address are dropped.
                            if (returnedData.RemoteEndPoint.Address.Equals(_myIp))
                            {
                                continue;
                            }

                            // Packets that can't be deserialized are skipped without a reply.
                            DropPackage p = DropPackage.DeSerialize(returnedData.Buffer);
                            if (p == null)
                            {
                                continue;
                            }

                            DiagWriteLine("Recv: " + p.ToString());

                            // device please tell me who you are
                            if (p.Command == DropPackage.eType.UdpSendHelloQv)
                            {
                                DropPackage answer = DropPackage.CreateUdpAnswerItsMe(_myIp, _myName);
                                answer.Info = _platform.GetDestinationInfo(p.Datatype);
                                Send(answer, returnedData.RemoteEndPoint.Address);
                                // Only one TCP listener exists at a time, and it is reused for
                                // later hellos.
                                if (_tcpListener == null)
                                {
                                    _tcpListener = new Listener(_platform.SettingsInstance.Port, _diagnose, _myName, returnedData.RemoteEndPoint.Address);
                                    _tcpListener.OnDataReceived += _tcpListener_OnDataReceived;
                                }
                                // Points the listener at the latest hello sender, so it accepts
                                // data only from that host.
                                _tcpListener.ReturnAddress = returnedData.RemoteEndPoint.Address;
                                continue;
                            }

                            // Device tells us, that it exists
                            if (p.Command == DropPackage.eType.UdpAnswerItsMe)
                            {
                                DropDevice newdevice = new DropDevice(p, this);
                                // Devices are keyed by Name, and a second answer with the same
                                // name is ignored. Each answer still resets _t1.
                                if (Devices.Find(d => d.Name == newdevice.Name) == null)
                                {
                                    Devices.Add(newdevice);
                                }
                                _t1 = DateTime.Now;
                                continue;
                            }

                            // Info arrived
                            if (p.Command == DropPackage.eType.Info)
                            {
                                DiagWriteLine("Recv: " + p.ToString());
                                Progress?.Invoke(p.Info, eReportStatus.Info, 0);
                                continue;
                            }
                        }
                        Thread.Sleep(50);
                    }
                }
                catch (Exception exc)
                {
                    Status = exc.Message;
                }
            }).ContinueWith(c => { });
        }

        /// <summary>
        /// Runs for each complete TCP payload. The answer text starts with the localized "answer
        /// from" line and adds either the import result or the error message. It is sent back as an
        /// Info package over UDP to the address the listener allowed.
        /// </summary>
        private async void _tcpListener_OnDataReceived(byte[] data, string sendername, System.Net.IPAddress returnaddress)
        {
            string answer = "";
            DiagWriteLine($"OnDataReceived {Units.FormatSizeMem(data.Length, Units.eSizeUnit.Bytes)} bytes.");
            answer = string.Format(AppResources.AnswerFrom, _myName);
            try
            {
                DropPackage p = DropPackage.DeSerialize(data);
                string info = p != null ? await _platform.DoImport(p) : "Error deserializing data";
                HelperX.AddLine(ref answer, info);
            }
            catch (Exception exc)
            {
                HelperX.AddLine(ref answer, exc.Message);
            }

            DropPackage pAnswer = DropPackage.CreateInfo(answer);
            Send(pAnswer, returnaddress);
        }

        /// <summary>
        /// Returns false without sending when the own IP is invalid. Otherwise it returns true,
        /// even if no device answered.
        /// </summary>
        public async Task<bool> SendBroadcast(Db.EnumsConsts.eDatatypes datatype)
        {
            if (!Tools.IpValid(_myIp))
                return false;
            DiagWriteLine($"SendBroadcast: started");
            await Task.Run(() =>
            {
                Devices = new List<IExternalDataProvider>();
                DropPackage p = DropPackage.CreateUdpSendHelloQv(datatype);
                // Uses the local network address from Tools when set, otherwise the limited
                // broadcast 255.255.255.255.
                Send(p, Tools.LocalNet ?? IPAddress.Broadcast);
                _t1 = DateTime.Now;
                // Waits until 1 s passes with no answer. For example, with answers at 300 ms and
                // 900 ms the wait ends near 1900 ms.
                while ((DateTime.Now - _t1).TotalMilliseconds < 1000)
                {
                    Thread.Sleep(50);
                }
            });
            DiagWriteLine($"SendBroadcast: devices found: {Devices.Count.ToString()}");
            return true;
        }

        /// <summary>
        /// Uses a new UdpClient for each package, with broadcast enabled so broadcast addresses
        /// work. It always targets the configured port, and errors are logged rather than thrown.
        /// </summary>
        private void Send(DropPackage package, IPAddress receiver)
        {
            try
            {
                using (UdpClient client = new UdpClient() { EnableBroadcast = true })
                {
                    byte[] data = package.Serialze();
                    client.Send(data, data.Length, new IPEndPoint(receiver, _platform.SettingsInstance.Port));
                    DiagWriteLine("Send: " + package.ToString());
                    client.Close();
                }
            }
            catch (Exception exc)
            {
                _diagnose.AddEvent(_myIp.ToString(), EventType.Error, exc.Message);
            }
        }

        /// <summary>
        /// Every diagnostic event is tagged with this device's current IP.
        /// </summary>
        internal void DiagWriteLine(string text)
        {
            _diagnose.AddEvent(_myIp.ToString(), EventType.Info, text);
        }
    }
}
