/*
 * Watches one global hardware-lock parameter and forwards its state to the GUI. registerObserver
 * subscribes it under handle 3000, and OnUpdate turns value 1 into unlocking and value 2 into
 * locking. Shutdown unregisters it and drops the container and GUI references.
 */
using System;
using ZenbeFen.SDKModule.FF912Control.SDKBridge;
using ZenbeFen.SDKModule.FF912Control.ModuleTypes;
using static ZenbeFen.SDKModule.FF912Control.ModuleTypes.DDNames;
using ZenbeFen.SDKModule.FF912Control.GUIBO;

namespace ZenbeFen.SDKModule.FF912Control.Observation
{
	internal class FDGlobalParam : IBridgeCallback
	{
		#region FDGlobalParam
		public FDGlobalParam(SDKBridge.IFF912Container container, GUIBO.IFF912GUIBO gui, GlobalParam param)
		{
			_FF912Container = container;
			_GuiBO			= gui;
			_Params = param;
		}


		public enum Handles{Unknown = 0,WRITE_LOCK = 3000}
		#endregion
		#region methods
		public void Shutdown()
		{
			// A null container marks a prior Shutdown, so a second call throws
			// ObjectDisposedException.
			if(_FF912Container==null) throw new ObjectDisposedException("Object already disposed");

			unregisterObservers(_FF912Container);

			_GuiBO=null;
			_FF912Container = null;
		}
		public bool registerObserver()
		{
			bool success = _FF912Container.RegisterObserver(this, _Params.HardwareLock, (int)Handles.WRITE_LOCK, ObserverType.ValidValue);

			if (!success)
			{
				FDObservationBO.ReportRegisterFailed(_Params.HardwareLock, (int)Handles.WRITE_LOCK);
			}
			return success;
		}
		public bool unregisterObservers(IFF912Container container)
		{
			bool success = container.UnRegisterObserver(_Params.HardwareLock, (int)Handles.WRITE_LOCK);
			if (!success)
			{
				FDObservationBO.ReportUnregisterFailed(_Params.HardwareLock, (int)Handles.WRITE_LOCK);
			}

			return success;
		}


		public void OnUpdate(int handle, ObserverType observer, object newValue)
		{
			Handles knownHandle;
			try
			{
				// Casting an int to an enum does not check membership, so any handle other than
				// 3000 falls through the switch and is ignored.
				knownHandle = (Handles)handle;
			}
			catch
			{
				knownHandle = Handles.Unknown;
			}
			int val = 0;
			switch (knownHandle)
			{
				case Handles.WRITE_LOCK:
					// Values other than 1 and 2 leave the GUI untouched. Convert.ToInt32 maps a
					// null value to 0.
					val = Convert.ToInt32(newValue);
					if (val == 1)
						_GuiBO.HardwareLock(false);
					else if (val == 2)
						_GuiBO.HardwareLock(true);
					break;
			}
		}


		/// <summary>
		/// Only a value observer is registered here, so label and list callbacks are rejected with
		/// ArgumentException.
		/// </summary>
		public void OnLabelUpdate(int handle, string text)
		{
			throw new ArgumentException (string.Format("Object of {0} should not receive any OnDiagnosticEventListUpdate, but it receives update to handle {1} with value {2}", this.GetType(), handle, ((text == null) ? "[null]" : text)));
		}

		public void OnDiagnosticEventListUpdate(int handle, string text)
		{
			throw new ArgumentException (string.Format("Object of {0} should not receive any OnDiagnosticEventListUpdate, but it receives update to handle {1} with value {2}", this.GetType(), handle, ((text == null) ? "[null]" : text)));
		}
		#endregion
		#region member variable
		private IFF912Container _FF912Container;
		private GUIBO.IFF912GUIBO _GuiBO;
		private GlobalParam _Params;
		#endregion
		#region Member properties

		public GlobalParam Params
		{
			get {return _Params;}
		}
		#endregion
	}
}
