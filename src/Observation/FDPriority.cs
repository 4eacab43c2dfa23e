/*
 * Couples an observed priority parameter with its alarm category, so a device update can be passed
 * to the GUI per category.
 */
using ZenbeFen.SDKModule.FF912Control.SDKBridge;
using ZenbeFen.SDKModule.FF912Control.ModuleTypes;

namespace ZenbeFen.SDKModule.FF912Control.Observation 
{
	internal sealed class FDPriority : FDVariable
	{
		private readonly AlarmCategory _AlarmCategory;
		public FDPriority(AlarmCategory category, string ddName, int observerHandle) : base (ddName, observerHandle)
		{
			_AlarmCategory = category;
		}
		public AlarmCategory Category
		{
			get{return _AlarmCategory;}
		}
	}
}
