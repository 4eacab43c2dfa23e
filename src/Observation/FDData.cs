/*
 * Builds and indexes the observers for the alarm and diagnostic-event data. Each alarm category
 * gets an FDAlarmMatrix with its own contiguous block of observer handles, starting at 0. Each
 * configured diagnostic-event name gets an FDDiagnosticEvent, numbered from bit 1 and handle 1000.
 * Registration and unregistration walk the matrices first and then the diagnostic events, stopping
 * at the first failure. Device callbacks find a diagnostic event by bit number, value handle or
 * enum-list handle, and find a matrix variable by which matrix's handle range contains the handle.
 */
using System;
using System.Collections;
using ZenbeFen.SDKModule.FF912Control.SDKBridge;
using ZenbeFen.SDKModule.FF912Control.ModuleTypes;

namespace ZenbeFen.SDKModule.FF912Control.Observation 
{
	internal class FDData : IDisposable
	{
		#region Handle Ranges
		public const int DIAGNOSTIC_EVENT_OBSERVER_HANDLE_BEGIN = 1000;
		/// <summary>
		/// This gives handles 1000 to 1099. FDObservationBO.OnUpdate treats a handle as a
		/// diagnostic event when it is at least BEGIN and below END.
		/// </summary>
		public const int DIAGNOSTIC_EVENT_OBSERVER_HANDLE_END = DIAGNOSTIC_EVENT_OBSERVER_HANDLE_BEGIN + 99;
		#endregion
		#region Member Variables
		private Configuration.InitSettings _FF912InitSettings;
		private FDAlarmMatrix[] _FDAlarmMatrixes;
		private int[] _FirstObserverIndices;
		private Hashtable _diagnosticEventObserverByIndex;
		private Hashtable _diagnosticEventObserverByHandle;
		private Hashtable _DiagnosticEventObserverByEventListHandle;
		#endregion
		#region Constructor
		public FDData(Configuration.InitSettings initSettings)
		{
			_FDAlarmMatrixes = new FDAlarmMatrix[Constants.AlarmCategoriesCount];
			
			int firstObserverIndex = 0;
			int lastObserverIndex;

			_FF912InitSettings = initSettings;
			_FirstObserverIndices = new int[Constants.AlarmCategoriesCount];

			// Each matrix reports the last handle it used, and the next matrix starts right after
			// it. For example, if the first matrix ends at 5 the second begins at 6, so
			// GetMatrixVariableByHandle can search by range.
			foreach(AlarmCategory alarmCategory in Constants.AlarmCategories)
			{
				_FirstObserverIndices[(int)alarmCategory] = firstObserverIndex;
				_FDAlarmMatrixes[(int)alarmCategory] = new FDAlarmMatrix(alarmCategory,
																	firstObserverIndex,
																	out lastObserverIndex);
                firstObserverIndex = lastObserverIndex+1;
			}
			// create and populate the diagnostic event observers
			_diagnosticEventObserverByIndex = new Hashtable();
			_diagnosticEventObserverByHandle = new Hashtable();
			_DiagnosticEventObserverByEventListHandle = new Hashtable();
			int observerHandle = DIAGNOSTIC_EVENT_OBSERVER_HANDLE_BEGIN;
			// Bit numbers start at 1 and handles at 1000, and both rise together, so the third
			// configured name gets bit 3, handle 1002 and enum-list handle 4002.
			uint bitNumber = 1;
			foreach(string ddName in _FF912InitSettings.DD_DiagnosticEventConfigs)
			{
				AddDiagnosticEventObserver(ddName,bitNumber++,observerHandle++);
			}
		}
		#endregion
		#region methods
		/// <summary>
		/// Returns false as soon as any matrix or diagnostic event fails, leaving earlier
		/// registrations in place. With no matrices the result stays false and no diagnostic event
		/// is registered.
		/// </summary>
		public bool RegisterObservers(IFF912Container container, IBridgeCallback callback)
		{
			bool completedSuccessfully = false;
			foreach (FDAlarmMatrix matrix in _FDAlarmMatrixes)
			{
				completedSuccessfully = matrix.RegisterObservers(container, callback);
				if (!completedSuccessfully) break;
			}
			if (completedSuccessfully)
			{
				// Hashtable enumeration order is unspecified, so diagnostic events register in no
				// fixed order.
				foreach (DictionaryEntry entry in _diagnosticEventObserverByIndex)
				{
					FDDiagnosticEvent diagnosticEvent = entry.Value as FDDiagnosticEvent;
					completedSuccessfully = diagnosticEvent.RegisterObservers(container, callback);
					if (!completedSuccessfully) break;
				}
			}
			return completedSuccessfully;
		}
		public bool UnregisterObservers(IFF912Container container)
		{
			bool completedSuccessfully = false;
			foreach (FDAlarmMatrix matrix in _FDAlarmMatrixes)
			{
				completedSuccessfully = matrix.UnRegisterObserver(container);
				if (!completedSuccessfully) break;
			}
			if (completedSuccessfully)
			{
				foreach(DictionaryEntry entry in _diagnosticEventObserverByIndex)
				{
					FDDiagnosticEvent diagnosticEvent = entry.Value as FDDiagnosticEvent;
					completedSuccessfully = diagnosticEvent.UnregisterObservers(container);
					if (!completedSuccessfully) break;
				}
			}
			return completedSuccessfully;
		}
		/// <summary>
		/// Bit numbers are stored as boxed uint keys, so the lookup must pass a uint. A missing key
		/// yields null.
		/// </summary>
		internal FDDiagnosticEvent GetDiagnosticEventByBitNumber(uint index)
		{
			return _diagnosticEventObserverByIndex[index] as FDDiagnosticEvent;
		}
		internal FDDiagnosticEvent GetDiagnosticEventByHandle(int handle)
		{
			return _diagnosticEventObserverByHandle[handle] as FDDiagnosticEvent;
		}
		internal FDDiagnosticEvent GetDiagnosticEventByEnumListHandle(int handle)
		{
			return _DiagnosticEventObserverByEventListHandle[handle] as FDDiagnosticEvent;
		}
		/// <summary>
		/// Walks the categories in enum order and indexes the matrix array by each value, which
		/// requires AlarmCategory values to equal array positions. Returns null when no matrix
		/// range holds the handle.
		/// </summary>
		internal FDVariable GetMatrixVariableByHandle(int handle)
		{
			FDVariable v = null;
			foreach (AlarmCategory ac in Enum.GetValues(typeof(AlarmCategory)))
			{
				FDAlarmMatrix fdam = _FDAlarmMatrixes[(int)ac];
				if (fdam.FirstObserverIndex <= handle && fdam.LastObserverIndex >= handle)
				{
					v = fdam.GetMatrixVariableByHandle(handle);
					break;
				}
			}
			return v;
		}
		internal FDPriority GetMatrixPriority(AlarmCategory category)
		{
			FDAlarmMatrix matrix = _FDAlarmMatrixes[(int)category];
			return matrix.GetPriority();
		}
		internal FDBitEnum GetMatrixBitEnum(AlarmCategory category, ParameterMeaning parameterMeaning)
		{
			FDAlarmMatrix matrix = _FDAlarmMatrixes[(int)category];
			return matrix.GetBitEnum(parameterMeaning);
		}
		/// <summary>
		/// Convert.ToByte throws OverflowException above 255, and Hashtable.Add throws on a
		/// duplicate key. The constructor increments both bit number and handle per call, so keys
		/// stay distinct.
		/// </summary>
		private void AddDiagnosticEventObserver(string varName,uint bitNumber,int observerHandle)
		{
			FDDiagnosticEvent de = new FDDiagnosticEvent(varName,Convert.ToByte(bitNumber),observerHandle);
			_diagnosticEventObserverByHandle.Add(observerHandle, de);
			_diagnosticEventObserverByIndex.Add(bitNumber, de);
			_DiagnosticEventObserverByEventListHandle.Add(observerHandle + FDDiagnosticEvent.Offset, de);
		}
		#endregion
		#region IDisposable

		public void Dispose()
		{
		}

		#endregion
	}
}
