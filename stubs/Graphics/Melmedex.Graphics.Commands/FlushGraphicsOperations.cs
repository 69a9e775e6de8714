// Stand-in of the host charting library (see README): the charting commands, written from part 017's calls.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;

namespace Melmedex.Graphics.Commands
{
    /// <summary>
    /// Has the chart drawn with the operations made on it so far. The stand-in draws nothing, so nothing waits to be
    /// drawn: the chart's data model already holds every operation.
    /// </summary>
    public static class FlushGraphicsOperations
    {
        public static void InvokeAndWait(IProtectedContext context, DataReference chart)
        {
        }
    }
}
