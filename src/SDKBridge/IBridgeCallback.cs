/*
 * Receives the updates GenericFF912Control routes by handle: plain values, label texts, and
 * diagnostic event lists.
 */
namespace ZenbeFen.SDKModule.FF912Control.SDKBridge
{
    public interface IBridgeCallback
    {
        void OnUpdate(int handle, ObserverType observer, object newValue);
        void OnLabelUpdate(int handle, string text);
        void OnDiagnosticEventListUpdate(int handle, string text);
    }
}
