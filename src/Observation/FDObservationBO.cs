/*
 * Connects the device container with the GUI. The constructor builds the alarm and diagnostic
 * data, the simulation and global-parameter observers, and one label observer per StringId name;
 * it then sets itself as data receiver and registers them all. User changes from the GUI are
 * written to the device through the container. Device updates arrive through the IBridgeCallback
 * methods and are routed by handle range to the GUI. ShutDown unregisters the same groups and
 * clears the references.
 */
using System;
using ZenbeFen.SDKModule.FF912Control.ModuleTypes;
using ZenbeFen.SDKModule.FF912Control.SDKBridge;
using ZenbeFen.SDKModule.FF912Control.GUIBO;

namespace ZenbeFen.SDKModule.FF912Control.Observation
{
	internal sealed class FDObservationBO : IFDObservationBO, IBridgeCallback
	{
		private FDData _fdData;
		private FDSimulation _FdSimulation;
		private FDGlobalParam _GlobalParam;
		private IFF912GUIBO _guiBO;
		private IFF912Container _FF912Container; 
		private readonly LocalizableString[] _LocalizableStrings;
		public static void ReportRegisterFailed(string name, int handle)
		{
		}
		public static void ReportRegisterFailed(string name, int handle, ObserverType type)
		{
		}
		public static void ReportUnregisterFailed(string name, int handle)
		{
		}
		public static void ReportUnregisterFailed(string name, int handle, ObserverType type)
		{
		}

		public static void ReportWriteFailed(string name, object value)
		{
		}

		public FDObservationBO(Configuration.InitSettings configuration, IFF912Container container, IFF912GUIBO BO)
		{
			_fdData = new FDData(configuration);
			_FdSimulation = new FDSimulation(container, BO, configuration.DD_Simulation);
			_GlobalParam = new FDGlobalParam(container, BO, configuration.Global_Param);
			_FF912Container = container;

			_FF912Container.SetDataReceiver(this);

			_guiBO = BO;
			_fdData.RegisterObservers(container, this);
			_FdSimulation.RegisterObservers();
			_GlobalParam.registerObserver();
			_LocalizableStrings = new LocalizableString[LocalizableString.Names.Length]; 
			// Each label observer uses its position in the StringId name list as its handle.
			// OnLabelUpdate casts that handle back to StringId, so the enum values must run from 0
			// to count-1.
			for (int i =0; i < LocalizableString.Names.Length ; i++)
			{
				_LocalizableStrings[i] = new LocalizableString(i, LocalizableString.Names[i]);
			}
			for (int i=0; i < LocalizableString.Names.Length; i++)
			{
				_LocalizableStrings[i].RegisterObserver(container,this);
			}
		}
		void IFDObservationBO.BitEnumChangedByUser(ParameterMeaning parameterMeaning, AlarmCategory category, uint newValue) 
		{
			FDBitEnum bitEnum = _fdData.GetMatrixBitEnum(category, parameterMeaning);
			bool success = _FF912Container.WriteValue(bitEnum.DDName, newValue, bitEnum.ObserverHandle);
			if (success==true)
			{
				// Caching the written value makes the device's later echo of the same value
				// compare equal in OnUpdate, so the GUI is not notified a second time.
				bitEnum.Value = newValue;
			}
		}
		void IFDObservationBO.PriorityChangedByUser(AlarmCategory category, uint newValue)
		{
			FDPriority priority  = _fdData.GetMatrixPriority(category);
			_FF912Container.WriteValue(priority.DDName, newValue, priority.ObserverHandle);
		}

		void IFDObservationBO.DiagnosticEventChangedByUser(byte bitNumber, uint diagnosticEventNumber)
		{
			// The byte widens to uint, matching the uint keys FDData uses for bit numbers.
			FDDiagnosticEvent diagEvent = _fdData.GetDiagnosticEventByBitNumber(bitNumber);
			_FF912Container.WriteValue(diagEvent.DDName, diagnosticEventNumber, diagEvent.ObserverHandle);
		}

		void IFDObservationBO.SimulationChangedByUser(uint value)
		{
			string DDName = _FdSimulation.Names.DiagnosticSimulateValue;
			int Handle = (int)FDSimulation.Handles.DIAGNOSTIC_SIMULATE_VALUE;
			bool success = _FF912Container.WriteValue(DDName, value, Handle);
			if (success)
			{
				_FdSimulation.Value = value;
			}
			else
			{
				ReportWriteFailed(DDName, value);
			}
		}
		bool IFDObservationBO.SimulationModeChangedByUser(byte value)
		{
			string DDName = _FdSimulation.Names.Enable;
			int Handle = (int)FDSimulation.Handles.ENABLE_DISABLE_Value;
			bool success = _FF912Container.WriteValue(DDName, value, Handle);
			if (!success) 
			{
				ReportWriteFailed(DDName, value);
			}
			return success;
		}

		void IFDObservationBO.ShutDown()
		{
			// The _fdData null check makes a second ShutDown skip the unregistering. This also
			// keeps FDSimulation and FDGlobalParam from throwing on a repeated Shutdown.
			if (_fdData != null)
			{
				_fdData.UnregisterObservers(_FF912Container);
				_fdData = null;
				_FdSimulation.Shutdown();
				_FdSimulation = null;
				_GlobalParam.Shutdown();
				_GlobalParam = null;
				for (int i=0; i < LocalizableString.Names.Length; i++)
				{
					_LocalizableStrings[i].UnRegisterObserver(_FF912Container);
				}
			}
			_FF912Container = null;
			_guiBO = null;
		}
	
		#region IBridgeCallback Members
		void IBridgeCallback.OnUpdate(int handle, ObserverType observer, object newValue)
		{
			
			bool notHandled = true;
			// Only ValidValue updates are routed. Handles from 1000 up to but not including 1099
			// are diagnostic events; all others are looked up among the alarm matrix ranges.
			if (observer == ObserverType.ValidValue)
			{
				if (handle >= FDData.DIAGNOSTIC_EVENT_OBSERVER_HANDLE_BEGIN && 
					handle < FDData.DIAGNOSTIC_EVENT_OBSERVER_HANDLE_END)
				{
					// this is a diagnostic event observer
					FDDiagnosticEvent fdDiagnosticEvent = _fdData.GetDiagnosticEventByHandle(handle);
					_guiBO.DiagnosticEventChangedInDevice(fdDiagnosticEvent.BitNumber, Convert.ToUInt32(newValue));
				}
				else
				{
					FDVariable fdVariable =_fdData.GetMatrixVariableByHandle(handle);
					
					if (fdVariable is FDPriority)
					{
						FDPriority fdPriority = fdVariable as FDPriority;
						_guiBO.PriorityChangedInDevice(fdPriority.Category, Convert.ToByte(newValue));
					}
					else if (fdVariable is FDBitEnum)
					{
						FDBitEnum bitEnum = fdVariable as FDBitEnum;
						uint newVal = Convert.ToUInt32(newValue);
						// The GUI is told about a bit enum only when its value actually changes,
						// whereas priorities are forwarded on every update.
						if (bitEnum.Value != newVal)
						{
							bitEnum.Value = newVal;
							_guiBO.BitEnumChangedInDevice(bitEnum.ParameterMeaning, bitEnum.AlarmCategory, bitEnum.Value);
						}
					}
					else
					{
						notHandled = false;
					}
				}
			}
			if (!notHandled)
			{
				string handles = string.Format("[{0}, {1}]",FDData.DIAGNOSTIC_EVENT_OBSERVER_HANDLE_BEGIN, FDData.DIAGNOSTIC_EVENT_OBSERVER_HANDLE_END);
				string registeredSubscribers =_FF912Container.DumpRegisteredSubscribers();
			}
		}

		void IBridgeCallback.OnLabelUpdate(int handle, string text) 
		{
			// The handle is the StringId index assigned to the label observer in the constructor.
			_guiBO.LabelChanged((StringId)handle, text);
		}

		void IBridgeCallback.OnDiagnosticEventListUpdate(int handle, string text)
		{
			// List updates arrive under the enum-list handle, which is the observer handle plus
			// FDDiagnosticEvent.Offset; FDData maps it back to the event.
			FDDiagnosticEvent fdDiagnosticEvent = _fdData.GetDiagnosticEventByEnumListHandle(handle);
			_guiBO.DiagnosticEventListChanged(text, fdDiagnosticEvent.BitNumber);
		}
		#endregion
	}
}
