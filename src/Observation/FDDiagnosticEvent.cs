/*
 * Represents one diagnostic-event parameter observed twice under the same name: its value under
 * the observer handle, and its enum label list under that handle plus Offset.
 */
using ZenbeFen.SDKModule.FF912Control.SDKBridge;
using ZenbeFen.SDKModule.FF912Control.ModuleTypes;

namespace ZenbeFen.SDKModule.FF912Control.Observation
{
	internal sealed class FDDiagnosticEvent : FDVariable
	{
		public const int Offset = 3000;
		#region private member variables
		private byte		_BitNumber;
		#endregion
		public FDDiagnosticEvent(string ddName, byte bitNumber, int observerHandle) : base (ddName, observerHandle)
		{
			_BitNumber = bitNumber;
		}
		public byte BitNumber
		{
			get{return _BitNumber;}
		}
		/// <summary>
		/// Both registrations are always attempted; the result is true only if both succeed.
		/// </summary>
		public bool RegisterObservers(IFF912Container container, IBridgeCallback callback)
		{
			bool enumListRegistration =
				container.RegisterEnumListObserver(callback, DDName, ObserverHandle + Offset);
			bool validValueRegistration =
				container.RegisterObserver(callback, DDName, ObserverHandle, ObserverType.ValidValue);
			if (enumListRegistration)
			{
				return validValueRegistration;
			}
			return false;
		}
		/// <summary>
		/// Each unregistration is attempted before the two results are combined.
		/// </summary>
		public bool UnregisterObservers(IFF912Container container)
		{
			bool enumListUnRegistration =
				container.UnRegisterObserver(DDName, ObserverHandle + Offset);
			bool validValueUnRegistration =
				container.UnRegisterObserver(DDName, ObserverHandle);
			if(enumListUnRegistration)
			{
				return validValueUnRegistration;
			}
			return false;
		}
	}
}
