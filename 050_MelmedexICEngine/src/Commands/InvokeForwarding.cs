/*
 * Gives each command, and one query, a static InvokeAndWait entry point on its own partial class.
 * Most of these forward their arguments unchanged and in the same order to the matching invoker,
 * returning its result where it has one. The entries for reading a profile file and refreshing the
 * setup component instead call a longer overload of the same name, passing null for the arguments
 * they leave out. No state is kept, so the methods can be called in any order.
 */
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

// The callers invoke these commands through the command class itself; the generated invokers hold the invocation.
namespace Melmedex.ICEngine.Commands
{
    public partial class ICEUpdateComponentCell
    {
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference contRef, string command)
        {
            ICEUpdateComponentCellInvoker.InvokeAndWait(context, contRef, command);
        }
    }

    public partial class ICESendCAUpdateCommnadToGeom
    {
        /// <summary>
        /// The bool comes straight from the invoker and is handed back to the caller unchanged.
        /// </summary>
        public static bool InvokeAndWait(IProtectedContext context, DataContainerReference contRef, double CrankAngle, string topoType, int decompOption)
        {
            return ICESendCAUpdateCommnadToGeomInvoker.InvokeAndWait(context, contRef, CrankAngle, topoType, decompOption);
        }
    }

    public partial class ICEDecompGeom
    {
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference contRef, double crankAngle, string topotype)
        {
            ICEDecompGeomInvoker.InvokeAndWait(context, contRef, crankAngle, topotype);
        }
    }

    public partial class ICESetDefaultTimeSteps
    {
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference contRef, Dictionary<string, string> nameToInjectionDescpt)
        {
            ICESetDefaultTimeStepsInvoker.InvokeAndWait(context, contRef, nameToInjectionDescpt);
        }
    }

    public partial class ICEInitializeSettings
    {
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container)
        {
            ICEInitializeSettingsInvoker.InvokeAndWait(context, Container);
        }
    }

    public partial class ICESendUpdateCommnadToMesh
    {
        /// <summary>
        /// The arguments fill the command's contRef, crankAngle, resetOption and meshSettings
        /// fields. With resetOption 1 the mesh model is reset before it is refreshed; with 0, a
        /// failed mesh instead triggers the command's reset-and-retry path.
        /// </summary>
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference contRef, double crankAngle, int resetOption, string meshSettings)
        {
            ICESendUpdateCommnadToMeshInvoker.InvokeAndWait(context, contRef, crankAngle, resetOption, meshSettings);
        }
    }

    public partial class ICESendUpdateCommnadToGeom
    {
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference contRef)
        {
            // Only the container is passed; the command does nothing when the system behind it has
            // no Geometry container.
            ICESendUpdateCommnadToGeomInvoker.InvokeAndWait(context, contRef);
        }
    }

    public partial class CreateDuplicateICESysCommand
    {
        public static DataReference InvokeAndWait(IProtectedContext context, DataReference SystemIn)
        {
            return CreateDuplicateICESysCommandInvoker.InvokeAndWait(context, SystemIn);
        }
    }

    public partial class ICEReadProfileFile
    {
        /// <summary>Reads a profile file (option 0) without a profile or column name.</summary>
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference contRef, string filepath, int option = 0)
        {
            // The option argument is still forwarded, so a caller can pass a non-zero value here.
            // Only the last two slots are fixed to null.
            InvokeAndWait(context, contRef, filepath, option, null, null);
        }
    }

    public partial class RefreshICESetupComponentCommand
    {
        /// <summary>Without a list of upstream containers the command finds the modified ones itself.</summary>
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container)
        {
            InvokeAndWait(context, Container, null);
        }
    }
}

namespace Melmedex.ICEngine.Queries
{
    public partial class GetICEComponentStatusQuery
    {
        /// <summary>
        /// DefaultState defaults to null and reaches the invoker as is.
        /// </summary>
        public static Melmedex.ProjectSchematic.Queries.ComponentState InvokeAndWait(IQueryContext context, DataContainerReference Container, object DefaultState = null)
        {
            return GetICEComponentStatusInvoker.InvokeAndWait(context, Container, DefaultState);
        }
    }
}
