/*
 * Supplies the module's user-visible strings. DefaultStrings holds a static English text table
 * indexed by StringId value, filled once by its static constructor. GetStandardAlarmText picks the
 * entries for diagnostic bits 16 to 31, and Truncate shortens text. Each LocalizableString
 * instance pairs a StringId name with an observer handle, so the container can deliver a
 * device-supplied label for that string.
 */
using System;
using ZenbeFen.SDKModule.FF912Control.SDKBridge;
using System.Text;

namespace ZenbeFen.SDKModule.FF912Control.Observation
{
	public sealed class DefaultStrings
	{
		/// <summary>
		/// The array is sized to the number of StringId names, so lookups rely on StringId values
		/// running from 0 to count-1.
		/// </summary>
		private static readonly string[] _Strings;
		/// <summary>
		/// Ids without an assigned text return null, and ids outside the table throw
		/// IndexOutOfRangeException.
		/// </summary>
		public static string GetString(StringId id)
		{
			return _Strings [(int)id];
		}
		static DefaultStrings()
		{
			string [] enumNames = Enum.GetNames(typeof(StringId));
			_Strings = new string[enumNames.Length];
						
			_Strings[(int)StringId.PageStandardArea]										= "Standard Area";
			_Strings[(int)StringId.PageConfigurableArea]									= "Configurable Area";
			_Strings[(int)StringId.PageStandardAreaStatus]										= "Status 1";
			_Strings[(int)StringId.PageConfigurableAreaStatus]										= "Status 2";

			_Strings[(int)StringId.PageSimulation]													= "Simulation";


			_Strings[(int)StringId.AlarmCategory_Failure]											= "Failure";
			_Strings[(int)StringId.AlarmCategory_FunctionCheck]											= "Function Check";
			_Strings[(int)StringId.AlarmCategory_OutOfSpecification]											= "Out of Specification";
			_Strings[(int)StringId.AlarmCategory_MaintenanceRequired]											= "Maintenance Required";
			_Strings[(int)StringId.AlarmCategory_Priority]													= "Priority";
			_Strings[(int)StringId.AlarmCategory_Enable]														= "enable";
			_Strings[(int)StringId.AlarmCategory_Broadcast]														= "mask";
			_Strings[(int)StringId.AlarmCategory_Active]														= "active";
			_Strings[(int)StringId.Simulation]												= "simulation";
			_Strings[(int)StringId.SimulationActive]														= "active";
			// The tooltip texts carry a {0} placeholder for string.Format to fill.
			_Strings[(int)StringId.AlarmCategory_Priority_Tooltip]														= "Defines priority of the alarm message FD_{0}_PRI";
			_Strings[(int)StringId.AlarmCategory_Enable_Tooltip]														= "Alarm detection enabled FD_{0}_MAP";
			_Strings[(int)StringId.AlarmCategory_Broadcast_Tooltip]															= "Alarm broadcast / message enabled FD_{0}_MASK";
			_Strings[(int)StringId.DiagnosticEvent]												= "Diagnostic Event";

			//16 - 19
			_Strings[(int)StringId.DiagnosticEvent_Bit_16]												= "Highest Severity Sensor";
			_Strings[(int)StringId.DiagnosticEvent_Bit_17]												= "Highest Severity Electronic";
			_Strings[(int)StringId.DiagnosticEvent_Bit_18]												= "Highest Severity Configuration";
			_Strings[(int)StringId.DiagnosticEvent_Bit_19]												= "Highest Severity Process";

			//20 - 23
			_Strings[(int)StringId.DiagnosticEvent_Bit_20]												= "High Severity Sensor";
			_Strings[(int)StringId.DiagnosticEvent_Bit_21]												= "High Severity Electronic";
			_Strings[(int)StringId.DiagnosticEvent_Bit_22]												= "High Severity Configuration";
			_Strings[(int)StringId.DiagnosticEvent_Bit_23]												= "High Severity Process";
			//24 - 27
			_Strings[(int)StringId.DiagnosticEvent_Bit_24]												= "Low Severity Sensor";
			_Strings[(int)StringId.DiagnosticEvent_Bit_25]												= "Low Severity Electronic";
			_Strings[(int)StringId.DiagnosticEvent_Bit_26]												= "Low Severity Configuration";
			_Strings[(int)StringId.DiagnosticEvent_Bit_27]												= "Low Severity Process";
			//28 - 31
			_Strings[(int)StringId.DiagnosticEvent_Bit_28]												= "Lowest Severity Sensor";
			_Strings[(int)StringId.DiagnosticEvent_Bit_29]												= "Lowest Severity Electronic";
			_Strings[(int)StringId.DiagnosticEvent_Bit_30]												= "Lowest Severity Configuration";
			_Strings[(int)StringId.DiagnosticEvent_Bit_31]												= "Lowest Severity Process";

			_Strings[(int)StringId.Apply]															= "Apply";
			_Strings[(int)StringId.Cancel]														= "Cancel";
			
			
		}
	}
	/// <summary>
	/// FDObservationBO creates and registers one instance per StringId name, using the name's
	/// position as the handle.
	/// </summary>
	internal sealed class LocalizableString
	{
		readonly int _ObserverHandle;
		readonly string _StringId;
        /// <summary>
        /// Enum.GetNames returns names ordered by enum value, so a name's index here equals its
        /// StringId value when the values are consecutive from 0.
        /// </summary>
        public readonly static string[] Names = Enum.GetNames(typeof(StringId));
		/// <summary>
		/// Indices 16 to 31 map to the diagnostic bit texts. Any other index, including a negative
		/// one, yields an empty string.
		/// </summary>
		public static string GetStandardAlarmText(int index)
		{
			string retString = string.Empty;
			if (index>= 16)
			{//16 - 31
			}
			switch (index)
			{
				case 16:
					return DefaultStrings.GetString(StringId.DiagnosticEvent_Bit_16);
				case 17:
					return DefaultStrings.GetString(StringId.DiagnosticEvent_Bit_17);
				case 18:
					return DefaultStrings.GetString(StringId.DiagnosticEvent_Bit_18);
				case 19:
					return DefaultStrings.GetString(StringId.DiagnosticEvent_Bit_19);
				case 20:
					return DefaultStrings.GetString(StringId.DiagnosticEvent_Bit_20);
				case 21:
					return DefaultStrings.GetString(StringId.DiagnosticEvent_Bit_21);
				case 22:
					return DefaultStrings.GetString(StringId.DiagnosticEvent_Bit_22);
				case 23:
					return DefaultStrings.GetString(StringId.DiagnosticEvent_Bit_23);
				case 24:
					return DefaultStrings.GetString(StringId.DiagnosticEvent_Bit_24);
				case 25:
					return DefaultStrings.GetString(StringId.DiagnosticEvent_Bit_25);
				case 26:
					return DefaultStrings.GetString(StringId.DiagnosticEvent_Bit_26);
				case 27:
					return DefaultStrings.GetString(StringId.DiagnosticEvent_Bit_27);
				case 28:
					return DefaultStrings.GetString(StringId.DiagnosticEvent_Bit_28);
				case 29:
					return DefaultStrings.GetString(StringId.DiagnosticEvent_Bit_29);
				case 30:
					return DefaultStrings.GetString(StringId.DiagnosticEvent_Bit_30);
				case 31:
					return DefaultStrings.GetString(StringId.DiagnosticEvent_Bit_31);
				default:
					return retString;
			}
		}
		/// <summary>
		/// Null text is returned as null. Text longer than maxLength is cut and gets "..."
		/// appended, so the result can be maxLength plus 3 long; for example, "Diagnostic" with
		/// maxLength 4 becomes "Diag...". A negative maxLength makes Substring throw
		/// ArgumentOutOfRangeException for any non-null text.
		/// </summary>
		public static string Truncate(string text, int maxLength)
		{
			string result = text;
			if (text != null)
			{
				if (text.Length > maxLength)
				{
					result = text.Substring(0, maxLength) + "...";
				}
			}
			return result;
		}
		public LocalizableString(int handle, string stringId)
		{
			_ObserverHandle	= handle;
			_StringId		= stringId;
		}
		/// <summary>
		/// The StringId name itself serves as the parameter name passed to the container.
		/// </summary>
		public bool RegisterObserver(IFF912Container container,IBridgeCallback callback)
		{
			return container.RegisterLabelObserver(callback, _StringId, _ObserverHandle);
		}
		public bool UnRegisterObserver(IFF912Container container)
		{
			return container.UnRegisterObserver(_StringId, _ObserverHandle);
		}
	}
}
