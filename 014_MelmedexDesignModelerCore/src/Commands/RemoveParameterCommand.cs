using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.ParameterManager.Commands;
using Melmedex.ParameterManager.Queries;
using Melmedex.DesignModeler.Core.DataModel;
using System.Threading;
using Melmedex.Addins.Infrastructure.StaticHelpers;

namespace Melmedex.DesignModeler.Core.Commands
{
    /// <summary>
    /// Remove a parameter promoted by the Geometry Addin
    /// </summary>
    [Command]
    [DataEntityMethodForJournaling("Melmedex.DesignModeler.Core.Addin:Geometry", "Geometry", "RemoveParameter")]
    public class RemoveParameterCommand : ICommand
    {
        /// <summary>Remove a parameter</summary>
        [Parameter]
        public DataReference geomDataObjRef;

        /// <summary>The name of the parameter
        /// Optional. If not provided, the parameter ParameterAdapterReference should be provided.</summary>
        [Parameter]
        public string Name = null;

        // This was only called by automation via live geometry set remove geometry parameters
        public void Execute(IFullContext context)
        {
            // remove by name.
            var nameReferences = Queries.DesignModelerParameterQueryInvoker.InvokeAndWait(context, geomDataObjRef.Container, Name);
            // An unknown name is ignored without error.
            if (nameReferences.Count == 0)
            {
                return;
            }

            // Assumes the query result is keyed by the exact name given; a null Name would fail
            // here if the query returned entries.
            DataReference ParameterAdapterReference = nameReferences[Name];

            InternalExecute(context, geomDataObjRef, ParameterAdapterReference);
        }

        // External event: unlink parameters, OPG, Journal, or called by automation Geometry.RemoveParameter(Name="example")
        public static void InternalExecute(IFullContext context, DataReference GeometryDataObjectReference, DataReference ParameterAdapterReference)
        {

            // Null if the container is not a DataObjectContainer, which would throw at the read
            // lock.
            var geometryDataObjectContainer = context.Project.GetContainerObject(GeometryDataObjectReference.Container, "DesignModelerMagicKey") as DataObjectContainer;

            // Wait for geometry adapter to be created - Happens with automation DM.Parameters.Add() soon after starting DM in job
            Thread.Sleep(100);

            // Any failure while reading the adapter is swallowed and treated as absent, making
            // removal a no-op.
            DynamicDataObject geometryAdapter = null;
            try
            {
                using (context.ContainerReadLock(GeometryDataObjectReference.Container))
                {
                    //DataObject not exist when deleting DesignModelerExitStatus reference testcase ids=31351.
                    geometryAdapter = geometryDataObjectContainer.GetDataObject(ParameterAdapterReference.DataIdentifier.GetTypeNamePair()) as DynamicDataObject;
                }
            }
            catch(System.Exception)
            {
            }
            if (geometryAdapter == null)
            {
                return;
            }

            // Get the parameters linked to the GeometryAdapter (There will be at max one value)
            var paramRefs = GetParametersForEntityPropertyQuery.InvokeAndWait(context, ParameterAdapterReference, "Value");
            // Each parameter is unlinked before deletion, since a linked parameter cannot be
            // deleted.
            foreach (var paramRef in paramRefs)
            {
                // Disassociate Parameter so that it can be deleted.
                DisassociateParameterCommand.InvokeAndWait(context, paramRef, ParameterAdapterReference, "Value");
                // Exceptions from deleting the parameter or the adapter are swallowed, so a failed
                // deletion leaves the parameter unlinked but present.
                try
                {
                    // Delete Parameter
                    DeleteParameterCommand.InvokeAndWait(context, paramRef);

                    // Remove GeometryAdapter
                    using (context.ContainerWriteLock(GeometryDataObjectReference.Container))
                    {
                        // The same adapter is deleted on every pass; with more than one linked
                        // parameter, later passes may throw and be ignored.
                        geometryDataObjectContainer.DeleteDataObject(geometryAdapter);
                    }
                    // Pause after each removal, matching the wait before the adapter lookup.
                    Thread.Sleep(100);
                }
                catch
                {
                }
            }
        }
    }
}
