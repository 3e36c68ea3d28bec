/*
 * Holds the NetDrop listening flag and port, which defaults to 4444. One callback runs only when
 * either value actually changes.
 */
using System;
using Newtonsoft.Json;

namespace LanraVia.NetDrop
{

	public class DropSettings
	{
		private bool _listening;
		private int _port = 4444;

		/// <summary>
		/// Not serialized, and the getter is private, so only this class can invoke the callback.
		/// </summary>
		[JsonIgnore]
		public Action ValueChangedAction { private get; set; }
		public bool Listening
		{
			get => _listening;
			set
			{
				if(_listening!=value)
				{
					_listening = value;
					ValueChangedAction?.Invoke();
				}
			}
		}
		public int Port
		{
			get { return _port; }
			set
			{
				if (_port != value)
				{
					_port = value;
					ValueChangedAction?.Invoke();
				}
			}
		}
	}
}
