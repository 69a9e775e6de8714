// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.ProjectSchematic;

namespace Melmedex.ParameterManager.Queries
{
    /// <summary>The design point being worked on: the stand-in has one, "0", whose files are in dp0.</summary>
    public static partial class GetActiveDesignPointQuery
    {
        public static DataReference InvokeAndWait(IQueryContext context)
        {
            return new DataReference(Schematic.StaticContainer(context.Project).ContainerReference, "DesignPoint:0", "DesignPoint", "0");
        }

        public static DataReference InvokeAndWait()
        {
            return InvokeAndWait(CurrentContext.AsQueryContext);
        }
    }
}
