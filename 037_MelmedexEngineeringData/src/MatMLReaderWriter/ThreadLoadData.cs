/*
 * Worker load data created by SharedLoadData.NewThreadLoadData. It adds nothing to its base class
 * and passes its list index and up to two tasks through for StartWrapper to run.
 */
using Melmedex.EngineeringData.Core;
using Melmedex.Addins.Infrastructure.Threading;

namespace Melmedex.EngineeringData.MatMLReaderWriter
{
    public class ThreadLoadData : MatMLThreadableDataBase
    {
        internal ThreadLoadData(
            SharedLoadData sharedData,
            ThreadWrapper thread,
            int threadIndex,
            CustomXmlTextReader reader,
            ThreadedLoadDataStart task1,
            ThreadedLoadDataStart task2) : base(sharedData, thread, threadIndex, reader, task1, task2)
        {
        }
    }
}
