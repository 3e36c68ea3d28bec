/*
 * Keeps at most one DropWorker and starts or stops it to follow the Listening setting. The
 * constructor hooks CheckWorker into the settings' change callback and runs it once, so a worker
 * exists right away if listening is already on. Worker status strings are passed on through
 * OnWorkerStatusChanged. Scanning, the device list and CanNetDrop all treat a null worker as
 * inactive.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using LanraVia.Db;
using static LanraVia.Db.EnumsConsts;
using LanraVia.Diagnose;

namespace LanraVia.NetDrop
{
	public class DropManager
	{
		private DropWorker _worker;
		private IDiagnose _diagnose;
		private IWorkerPlatform _workerPlatform;

		public event StatusChangedDelegate OnWorkerStatusChanged;

		public DropManager(IWorkerPlatform workerplatform, IDiagnose diagnose = null)
		{
			_diagnose = diagnose ?? new ConsoleDiagnose();
			_workerPlatform = workerplatform;
			// Plain assignment replaces any callback set earlier, so only this manager is notified
			// of setting changes.
			_workerPlatform.SettingsInstance.ValueChangedAction = this.CheckWorker;
			CheckWorker();
		}

		public object SettingsControl => _workerPlatform.SettingsControl();

		public string WorkerStatus => _worker?.Status;

		/// <summary>
		/// Gives a fresh empty list when no worker runs, so callers never receive null.
		/// </summary>
		public List<IExternalDataProvider> AvailableDevices => _worker?.Devices ?? new List<IExternalDataProvider>();

		public async Task<bool> Scan(eDatatypes datatype)
		{
			if (_worker != null)
			{
				return await _worker.SendBroadcast(datatype);
			}
			_diagnose.AddEvent("DropManager", EventType.Info, "Can't scan because listener not active", false);
			return false;
		}

		public void CheckStillSameIP()
		{
			_worker?.UpdateIfIpHasChanged();
		}

		/// <summary>
		/// There are three cases. A worker is created and subscribed when listening is on and none
		/// exists; it is unsubscribed, disposed and reported as "Stopped." when listening is off.
		/// Otherwise the call only logs, so a Port change leaves a running worker as it is.
		/// </summary>
		private void CheckWorker()
		{
			if (_worker == null && _workerPlatform.SettingsInstance.Listening)
			{
				_worker = new DropWorker(_workerPlatform.SettingsInstance, _workerPlatform, _diagnose);
				_worker.OnStatusChanged += _worker_OnStatusChanged;
			}
			else if (_worker != null && !_workerPlatform.SettingsInstance.Listening)
			{
               // Unsubscribing before Dispose keeps any status raised during shutdown from
               // reaching subscribers; the manager raises the final "Stopped." itself.
               _worker.OnStatusChanged -= _worker_OnStatusChanged;

				_worker.Dispose();
                _worker = null;
                OnWorkerStatusChanged?.Invoke("Stopped.");
            }
            else
			{
				_diagnose.AddEvent("DropManager", EventType.Info, "Listener active: " + _workerPlatform.SettingsInstance.Listening, false);
			}
		}

		private void _worker_OnStatusChanged(string status)
		{
			OnWorkerStatusChanged?.Invoke(status);
		}

		public bool CanNetDrop(Selection select)
		{
			// Database selections qualify even when CanExportSend is false.
			return _worker != null && (select.CanExportSend || select.Datatype == eDatatypes.Database);
		}
	}
}
