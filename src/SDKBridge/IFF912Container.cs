/*
 * Host services the bridge layer calls: choose online or offline access, register and unregister
 * value, label and enum-list observers by handle and name, write a variable, and list the known
 * subscribers. GenericFF912Control implements it.
 */
using System;
using ZenbeFen.SDKModule.FF912Control.Observation;
using SDKTYPELIB = SDKTYPELIBLib;

namespace ZenbeFen.SDKModule.FF912Control.SDKBridge
{
    internal interface IFF912Container
    {
        void SetAccess(bool IsOnline);

        bool RegisterObserver(IBridgeCallback callBackReceiver, string name, int handle, ObserverType attribute);
        bool RegisterLabelObserver(IBridgeCallback callBackReceiver, string name, int handle);
        bool RegisterEnumListObserver(IBridgeCallback callBackReceiver, string name, int handle);
        bool UnRegisterObserver(string name, int handle);
        bool WriteValue(string DDVariableName, Object value, int handle);

        string DumpRegisteredSubscribers();

        void SetDataReceiver(IFDObservationBO dataReceiver);
    }

}
