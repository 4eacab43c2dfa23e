/*
 * Observes the simulation parameters of one configured name set and relays device changes to the
 * GUI. RegisterObservers subscribes six handles, 2000 to 2005: the simulate value and diagnostic
 * value as plain values, and the enable parameter as handling, label, enum label list and value.
 * OnUpdate dispatches on the handle, checks that the observer type matches the one registered for
 * it, then calls the matching GUI method. OnLabelUpdate turns text into simulation choice items.
 * Shutdown unregisters all six and detaches, after which a further Shutdown throws.
 */
using System;
using ZenbeFen.SDKModule.FF912Control.SDKBridge;
using ZenbeFen.SDKModule.FF912Control.ModuleTypes;
using static ZenbeFen.SDKModule.FF912Control.ModuleTypes.DDNames;
using ZenbeFen.SDKModule.FF912Control.GUIBO;

namespace ZenbeFen.SDKModule.FF912Control.Observation
{
	internal sealed class FDSimulation : IBridgeCallback
	{
		private IFF912GUIBO _GuiBO;
		#region member variable
		private SDKBridge.IFF912Container _FF912Container;
		/// <summary>
		/// FDObservationBO stores Value after a successful user write. Both fields start at 0.
		/// </summary>
		private uint _Value;
		private uint _Status;
		private ModuleTypes.DDNames.DS89 _Names;
		#endregion
		#region Member properties
		public uint Value
		{
			get {return _Value;}
			set {_Value = value;}
		}
		public uint Status
		{
			get {return _Status;}
			set {_Status = value;}
		}
		public ModuleTypes.DDNames.DS89 Names
		{
			get {return _Names;}
		}
		#endregion
		#region FDSimulation
		public FDSimulation(SDKBridge.IFF912Container container, GUIBO.IFF912GUIBO gui, ModuleTypes.DDNames.DS89 names)
		{
			_FF912Container = container;
			_GuiBO			= gui;
			_Status = 0;
			_Value = 0;
			_Names =names;
		}
		#endregion
		#region methods
		public void Shutdown()
		{
			// A null container means Shutdown already ran, so a repeated call throws
			// ObjectDisposedException.
			if(_FF912Container==null) throw new ObjectDisposedException("Object already disposed");

			UnRegisterObservers(_FF912Container);

			_GuiBO=null;
			_FF912Container = null;
		}
		public bool RegisterObservers()
		{
			// All six registrations run even if an earlier one fails, so each failure can be
			// reported separately below.
			bool success_simulateValue		= _FF912Container.RegisterObserver(this, _Names.DiagnosticSimulateValue, (int)Handles.DIAGNOSTIC_SIMULATE_VALUE, ObserverType.ValidValue);
			bool success_simulateStatus		= _FF912Container.RegisterObserver(this, _Names.DiagnosticValue,         (int)Handles.DIAGNOSTIC_SIMULATE_STATUS, ObserverType.ValidValue);
			// The enable parameter is registered four times under separate handles, one per
			// observer type, so OnUpdate can tell the kinds of update apart by handle alone.
			bool success_enableDisable_Value = _FF912Container.RegisterObserver(this, _Names.Enable,  (int)Handles.ENABLE_DISABLE_Handling	, ObserverType.Handling);
			bool success_enableDisable_Label = _FF912Container.RegisterObserver(this, _Names.Enable,  (int)Handles.ENABLE_DISABLE_Label	, ObserverType.Label);
			bool success_enableDisable_enumList = _FF912Container.RegisterEnumListObserver(this, _Names.Enable,(int)Handles.ENABLE_DISABLE_EumList);
			bool success_enableDisable		= _FF912Container.RegisterObserver(this, _Names.Enable,  (int)Handles.ENABLE_DISABLE_Value, ObserverType.ValidValue);

			//Verify that all the registers was succcesfull.
			bool registerSuccessful = (success_simulateValue && 
										success_simulateStatus &&
										success_enableDisable_Value &&
										success_enableDisable_Label &&
										success_enableDisable_enumList &&
										success_enableDisable);
			
			// Failures of the handling, label and enum-list registrations are reported with their
			// observer type; failures of plain value registrations are reported without one.
			if (!registerSuccessful)
			{
				if (!success_simulateValue)
				{
					FDObservationBO.ReportRegisterFailed(_Names.DiagnosticSimulateValue, (int)Handles.DIAGNOSTIC_SIMULATE_VALUE);
				}
				if (!success_simulateStatus)
				{
					FDObservationBO.ReportRegisterFailed(_Names.DiagnosticValue, (int)Handles.DIAGNOSTIC_SIMULATE_STATUS);
				}
				if (!success_enableDisable_Value)
				{
					FDObservationBO.ReportRegisterFailed(_Names.Enable, (int)Handles.ENABLE_DISABLE_Handling	, ObserverType.Handling);
				}

				if (!success_enableDisable_Label)
				{
					FDObservationBO.ReportRegisterFailed(_Names.Enable, (int)Handles.ENABLE_DISABLE_Label	, ObserverType.Label);
				}
				
				if (!success_enableDisable_enumList)
				{
					FDObservationBO.ReportRegisterFailed(_Names.Enable, (int)Handles.ENABLE_DISABLE_EumList	, ObserverType.ValidEnumLabelList);
				}

				if (!success_enableDisable)
				{
					FDObservationBO.ReportRegisterFailed(_Names.Enable, (int)Handles.ENABLE_DISABLE_Value	);
				}	
			}
			return registerSuccessful;               
		}
		/// <summary>
		/// Called from Shutdown. Each of the six unregister calls is attempted before the results
		/// are combined, and every failure is reported individually.
		/// </summary>
		private bool UnRegisterObservers(IFF912Container container)
		{
			bool success_simulateValue				= container.UnRegisterObserver(_Names.DiagnosticSimulateValue, (int)Handles.DIAGNOSTIC_SIMULATE_VALUE);
			bool success_simulateStatus				= container.UnRegisterObserver(_Names.DiagnosticValue,         (int)Handles.DIAGNOSTIC_SIMULATE_STATUS);
			bool success_enableDisable_EnumList		= container.UnRegisterObserver(_Names.Enable,  (int)Handles.ENABLE_DISABLE_EumList);
			bool success_enableDisable_Handling		= container.UnRegisterObserver(_Names.Enable,  (int)Handles.ENABLE_DISABLE_Handling);
			bool success_enableDisable_Value		= container.UnRegisterObserver(_Names.Enable,  (int)Handles.ENABLE_DISABLE_Value);
			bool success_enableDisable_Label		= container.UnRegisterObserver(_Names.Enable,  (int)Handles.ENABLE_DISABLE_Label);
			// Verify that all the registers was succcesfull.
			bool unRegisterSuccessful = (success_simulateValue && 
										success_simulateStatus &&
										success_enableDisable_EnumList &&
										success_enableDisable_Handling &&
										success_enableDisable_Value &&
										success_enableDisable_Label);
			if (!unRegisterSuccessful)
			{
				if (!success_simulateValue)
				{
					FDObservationBO.ReportUnregisterFailed(_Names.DiagnosticSimulateValue, (int)Handles.DIAGNOSTIC_SIMULATE_VALUE);
				}
				if (!success_simulateStatus)
				{
					FDObservationBO.ReportUnregisterFailed(_Names.DiagnosticValue, (int)Handles.DIAGNOSTIC_SIMULATE_STATUS);
				}
				if (!success_enableDisable_EnumList)
				{
					FDObservationBO.ReportUnregisterFailed(_Names.Enable,(int)Handles.ENABLE_DISABLE_EumList, ObserverType.EnumLabelList);
				}
				if (!success_enableDisable_Handling)
				{
					FDObservationBO.ReportUnregisterFailed(_Names.Enable, (int)Handles.ENABLE_DISABLE_Handling,ObserverType.Handling);
				}

				if (!success_enableDisable_Value)
				{
					FDObservationBO.ReportUnregisterFailed(_Names.Enable, (int)Handles.ENABLE_DISABLE_Value);
				}

				if (!success_enableDisable_Label)
				{
					FDObservationBO.ReportUnregisterFailed(_Names.Enable, (int)Handles.ENABLE_DISABLE_Label,ObserverType.Label);
				}
			}
			return unRegisterSuccessful;

		}
	
		#endregion

		#region IBridgeCallback Members
		/// <summary>
		/// ENABLE_DISABLE_EumList has no case in OnUpdate, so a value arriving under it reaches the
		/// default branch.
		/// </summary>
		public enum Handles{Unknown = 0, DIAGNOSTIC_SIMULATE_VALUE = 2000,DIAGNOSTIC_SIMULATE_STATUS = 2001, ENABLE_DISABLE_Handling = 2002,ENABLE_DISABLE_Value = 2003,ENABLE_DISABLE_EumList = 2004,ENABLE_DISABLE_Label = 2005}

		void IBridgeCallback.OnUpdate(int handle, ObserverType observer, object newValue)
		{
			Handles knownHandle;
			try
			{
				// Enum casts don't validate, so an unlisted handle reaches the default case rather
				// than becoming Unknown.
				knownHandle = (Handles)handle;
			}
			catch
			{
				knownHandle = Handles.Unknown;
			}
			bool completedSuccessfully;
			switch (knownHandle)
			{
				case Handles.DIAGNOSTIC_SIMULATE_VALUE:
					// An update whose observer type differs from the one registered for its handle
					// is dropped without notifying the GUI.
					completedSuccessfully = EnsureType(handle, observer, ObserverType.ValidValue);
					if (completedSuccessfully)
					{
						_GuiBO.SimulationChangedInDevice(SimulationMeaning.SimulateValue, Convert.ToUInt32(newValue));					
					}
					break;
				case Handles.DIAGNOSTIC_SIMULATE_STATUS:
					completedSuccessfully = EnsureType(handle, observer, ObserverType.ValidValue);
					if (completedSuccessfully)
					{
						_GuiBO.SimulationChangedInDevice(SimulationMeaning.Value, Convert.ToUInt32(newValue));
					}
					break;
				case Handles.ENABLE_DISABLE_Value:
					//newValue is typed byte for this sdk interface
					completedSuccessfully = EnsureType(handle, observer, ObserverType.ValidValue);
					if (completedSuccessfully)
					{
						// The enable state travels as a byte, matching the byte that
						// SimulationModeChangedByUser writes.
						_GuiBO.SimulationEnableChangedInDevice(Convert.ToByte(newValue));
					}
					break;
				case Handles.ENABLE_DISABLE_Handling:
					completedSuccessfully = EnsureType(handle, observer, ObserverType.Handling);
					if (completedSuccessfully)
					{
						// The SDK's handling value is converted to the module's Handling type
						// before the GUI sees it.
						Handling result = ObserverTypeConverter.FromSDKHandling(newValue);
						_GuiBO.SimulationEnableHandlingChangedInDevice(result);
					}
					break;
				case Handles.ENABLE_DISABLE_Label:
					completedSuccessfully = EnsureType(handle, observer, ObserverType.Label);
					if (completedSuccessfully)
					{
						_GuiBO.SimulationEnableLabelChangedInDevice(Convert.ToString(newValue));
					}
					break;
				default:
					completedSuccessfully=false;
					break;
			}
			if (completedSuccessfully==false)
			{
				string registeredSubscribers = _FF912Container.DumpRegisteredSubscribers();
			}
		}

		void IBridgeCallback.OnLabelUpdate(int handle, string text)
		{
			// Any label text, whatever its handle, is parsed into the list of simulation choices
			// and sent to the GUI.
			SimulationChoiceItem[] simulationChoiceItems = SimulationChoiceItem.FromText(text);
			_GuiBO.SimulationListChangedInDevice(simulationChoiceItems);
		}

		void IBridgeCallback.OnDiagnosticEventListUpdate(int handle, string text)
		{
			throw new ArgumentException (string.Format("Object of {0} should not receive any OnDiagnosticEventListUpdate, but it receives update to handle {1} with value {2}", this.GetType(), handle, ((text == null) ? "[null]" : text)));
		}

		private bool EnsureType(int handle, ObserverType observerType, ObserverType expectedType)
		{
			return (observerType == expectedType);
		}
		#endregion
	}
}
