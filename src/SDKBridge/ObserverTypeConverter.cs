/*
 * Converts observer kinds between the module's ObserverType and the SDK's
 * enumSDKStdAttributeObserver in both directions, and converts SDK handling flags to Handling.
 * ToSDK and FromSDK pair the same six members, so a kind converted one way and back comes out
 * unchanged. Values outside those cases never throw: they fall back to the value observer, or to
 * Read for handling.
 */
using System;
using System.Text;
using System.Diagnostics;
using SDKTYPELIB = SDKTYPELIBLib;

namespace ZenbeFen.SDKModule.FF912Control.SDKBridge
{
    public sealed class ObserverTypeConverter
    {
        /// <summary>
        /// Private constructor, so the class is used only through its static methods.
        /// </summary>
        private ObserverTypeConverter()
        {}

        /// <summary>
        /// Used by RegisterObserver to choose the SDK attribute a new single observer watches.
        /// </summary>
        public static SDKTYPELIB.enumSDKStdAttributeObserver ToSDK(ObserverType moduleObserver)
        {
            SDKTYPELIB.enumSDKStdAttributeObserver rslt;
            switch(moduleObserver)
            {
                case ObserverType.Value:
                    rslt =  SDKTYPELIB.enumSDKStdAttributeObserver.sdkAOValue;
                    break;
                case ObserverType.ValidValue:
                    rslt =  SDKTYPELIB.enumSDKStdAttributeObserver.sdkAOValidValue;
                    break;
                case ObserverType.Label:
                    rslt =  SDKTYPELIB.enumSDKStdAttributeObserver.sdkAOLabelRefString;
                    break;
                case ObserverType.EnumLabelList:
                    rslt =  SDKTYPELIB.enumSDKStdAttributeObserver.sdkAOEnumLabelList;
                    break;
                case ObserverType.ValidEnumLabelList:
                    rslt =  SDKTYPELIB.enumSDKStdAttributeObserver.sdkAOValidEnumLabelList;
                    break;
                case ObserverType.Handling :
                    rslt =  SDKTYPELIB.enumSDKStdAttributeObserver.sdkAOHandling;
                    break;

                // Every ObserverType member has its own case, so this branch is reached only by a
                // value cast from an integer outside the enum, e.g. (ObserverType)9.
                default:
                    StringBuilder sb = new StringBuilder();
                    sb.AppendFormat("Unhandled case receive observer \"{0}\", Expected one of following:{1}", moduleObserver, Environment.NewLine);
                    sb.AppendFormat("Value{0}",                Environment.NewLine);
                    sb.AppendFormat("ValidValue{0}",           Environment.NewLine);
                    sb.AppendFormat("Label{0}",                Environment.NewLine);
                    sb.AppendFormat("EnumLabelList{0}",        Environment.NewLine);
                    sb.AppendFormat("ValidEnumLabelList{0}",   Environment.NewLine);
                    sb.AppendFormat("Handling{0}",             Environment.NewLine);
                    string dump = new System.Diagnostics.StackTrace().ToString();
                    sb.AppendFormat(dump);
                    // Debug.Assert is compiled only into debug builds; in a release build the
                    // message and stack trace are built but never shown, and the observer quietly
                    // becomes a value observer.
                    Debug.Assert(false, sb.ToString());
                    rslt = SDKTYPELIB.enumSDKStdAttributeObserver.sdkAOValue;
                    break;
            }
            return rslt; 
        }

        /// <summary>
        /// Used by the value OnUpdate callback to translate the attribute of each incoming update
        /// before forwarding it.
        /// </summary>
        public static ObserverType FromSDK(SDKTYPELIB.enumSDKStdAttributeObserver SDKObserver)
        {
            ObserverType rslt ;
            switch(SDKObserver)
            {
                case SDKTYPELIB.enumSDKStdAttributeObserver.sdkAOValue:
                    rslt =  ObserverType.Value;
                    break;
                case SDKTYPELIB.enumSDKStdAttributeObserver.sdkAOValidValue:
                    rslt =  ObserverType.ValidValue;
                    break;
                case SDKTYPELIB.enumSDKStdAttributeObserver.sdkAOLabelRefString:
                    rslt =  ObserverType.Label;
                    break;
                case SDKTYPELIB.enumSDKStdAttributeObserver.sdkAOEnumLabelList:
                    rslt =  ObserverType.EnumLabelList;
                    break;
                case SDKTYPELIB.enumSDKStdAttributeObserver.sdkAOValidEnumLabelList:
                    rslt =  ObserverType.ValidEnumLabelList;
                    break;
                case SDKTYPELIB.enumSDKStdAttributeObserver.sdkAOHandling:
                    rslt =  ObserverType.Handling;
                    break;

                // Unknown SDK values come back as Value without any assertion, so receivers handle
                // them as plain value updates.
                default:

                    StringBuilder sb = new StringBuilder();
                    sb.AppendFormat("Unhandled case receive observer \"{0}\"{1}", SDKObserver, Environment.NewLine);
                    sb.AppendFormat("Expected one of following:{0}",              Environment.NewLine);
                    sb.AppendFormat("sdkAOValue{0}",                              Environment.NewLine);
                    sb.AppendFormat("sdkAOValidValue{0}",                         Environment.NewLine);
                    sb.AppendFormat("sdkAOLabelRefString{0}",                     Environment.NewLine);
                    sb.AppendFormat("sdkAOEnumLabelList{0}",                      Environment.NewLine);
                    sb.AppendFormat("sdkAOValidEnumLabelList{0}",                 Environment.NewLine);
                    sb.AppendFormat("sdkAOHandling{0}",                           Environment.NewLine);
                    rslt =  ObserverType.Value;
                    break;
            }
            return rslt; 
        }
        /// <summary>
        /// value must be a boxed enumSDKHandlingFlags or a boxed value of its underlying type; any
        /// other boxed type makes the unboxing cast throw InvalidCastException.
        /// </summary>
        public static Handling FromSDKHandling(Object value)
        {
            Handling rslt;
            SDKTYPELIB.enumSDKHandlingFlags enumHandling = (SDKTYPELIB.enumSDKHandlingFlags)value;
            switch(enumHandling)
            {
                
                case SDKTYPELIB.enumSDKHandlingFlags.sdkHandlingFlagsRead :
                    rslt = Handling.Read;
                    break;
                case SDKTYPELIB.enumSDKHandlingFlags.sdkHandlingFlagsWrite:
                    rslt = Handling.Write;
                    break; 
                case SDKTYPELIB.enumSDKHandlingFlags.sdkHandlingFlagsReadWrite:
                    rslt = Handling.ReadWrite;
                    break; 
                // Any flag value other than the three exact cases, including combinations that
                // equal none of them, maps to Read.
                default:
                    StringBuilder sb = new StringBuilder();
                    sb.AppendFormat("Unhandled case receive observer \"{0}\"{1}", enumHandling, Environment.NewLine);
                    sb.AppendFormat("Expected combination of following:{0}",        Environment.NewLine);
                    sb.AppendFormat("sdkHandlingFlagsRead{0}",                      Environment.NewLine);
                    sb.AppendFormat("sdkHandlingFlagsWrite{0}",                     Environment.NewLine);
                    sb.AppendFormat("sdkHandlingFlagsReadWrite{0}",                 Environment.NewLine);
                    rslt = Handling.Read;
                    break;
            }
            return rslt; 

        }
    }
}
