/*
 * Builds a data object container that also registers entity types from other assemblies, chosen by
 * the assembly passed in and by the container's name. On shutdown, it lets each data object that
 * implements ICustomShutdown shut itself down before the base container shuts down. It can also
 * report a short status text for the container.
 */
using System.Reflection;
using Melmedex.Addins.Infrastructure.Solving.Data;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.SystemCouplingDataTransferProvider;
using System.Collections.Generic;
using System.Text;

namespace Melmedex.CFX.Foundation.Data
{
    /// <summary>
    /// Container for resources for CFX
    /// </summary>
    public class CFXDataObjectContainer : DataObjectContainer
    {
        /// <summary>Every container type of the CFX add-ins is persisted with the add-in.</summary>
        public static Melmedex.Core.Persistence.PersistenceScope GetContainerPersistenceScope(string containerType) { return Melmedex.Core.Persistence.PersistenceScope.Addin; }

        public CFXDataObjectContainer(Assembly p_assembly, string p_name)
            : base(p_assembly, p_name)
        {
            // This is the assembly this class is compiled into. Its entity types are added only
            // when it differs from p_assembly.
            Assembly myAssembly = Assembly.GetExecutingAssembly();
            if(myAssembly != p_assembly)
            {
                AddEntityTypesFromAssembly(myAssembly);
            }

            // These are exact string comparisons against two distinct names, so at most one of the
            // extra assemblies is added for a given container.
            if (p_name == "Melmedex.CFX.CFXCore.CFXCoreAddin:CFXSolutionContainer")
            {
                AddEntityTypesFromAssembly(Assembly.GetAssembly(typeof(SolverTask)));
            }

            if (p_name == "Melmedex.CFX.CFXCore.CFXCoreAddin:CFXSetupContainer")
            {
                AddEntityTypesFromAssembly(Assembly.GetAssembly(typeof(SystemCouplingSetupDataTransferProvider)));
            }
        }

        /// <summary>
        /// Shuts down data objects that need a custom shutdown, then the container.
        /// </summary>
        public override void ShutdownContainer()
        {
            // Custom shutdowns run before base.ShutdownContainer, while the objects still belong
            // to a live container.
            IEnumerable<DataObject> allDataObjects = GetAllDataObjects();
            foreach (DataObject dataObject in allDataObjects)
            {
                if (dataObject is ICustomShutdown)
                {
                    ((ICustomShutdown)dataObject).ShutdownSourceDataObject();
                }
            }

            base.ShutdownContainer();
        }

        /// <summary>
        /// Get Development Status
        /// </summary>
        /// <param name="context">Query Context</param>
        /// <returns>Development Status as string</returns>
        public string DevStatus( IQueryContext context )
        {
            StringBuilder sb = new StringBuilder();
            // The context is unused. For Name "Setup" the result is two lines:
            // "CFXDataObjectContainer status for Setup\n" then "Done.\n".
            sb.AppendFormat("CFXDataObjectContainer status for {0}\n", Name);
            sb.AppendFormat("Done.\n");
            return sb.ToString();
        }
    }
}
