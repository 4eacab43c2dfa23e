// Stand-in for the host SDK's job manager (ZenbeFen.JobManager): the control only creates one and
// hands it to its observers; the stand-in's ComponentManager queues the updates itself.
using System;

namespace ZenbeFen.JobManager
{
    public class clsJobManager
    {
        public clsJobManager(bool flag, int number, Type ownerType, string moduleName)
        {
        }
    }
}
