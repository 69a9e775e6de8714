/*
 * Removes one input mesh from an FE model container: it checks that the mesh is listed on the
 * model, drops it from the model's InputMeshes, deletes its data object and resets the internal
 * model's import status. ValidateArguments rejects a null mesh or a container of the wrong type
 * before ExecuteCommand runs. When the mesh is an upstream mesh and no mesh objects with its
 * connection key are found, the private helper also deletes the transfer connection between the
 * source and target components. LooseRemoval lets the command go on when the mesh is not listed or
 * its connection cannot be found.
 */
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Locale;
using Melmedex.FEModeler.Core.DataModel;
using Melmedex.FEModeler.Core.Queries;
using Melmedex.ProjectSchematic.Commands;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.Utilities;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Melmedex.FEModeler.Core.Commands
{
	/// <summary>
	/// This method removes an existing input mesh from an FE Modeler Model component.
	/// </summary>
	[DataEntityMethodForJournaling("Melmedex.FEModeler.Core.Addin:FEMSetup", "FEMInputMesh", "Delete")]
	[Command("RemoveInputMesh", Namespace = "FEModeler", Exposure = ExposureLevel.Public)]
	public class RemoveInputMeshCommand : FEMCommand
	{
		/// <summary>
		/// The reference of the input mesh to remove.
		/// </summary>
		[Parameter]
		public DataReference InputMesh;

		/// <summary>
		/// If some settings are already removed, setting LooseRemoval to True will prevent the command from producing any errors in these cases.
		/// </summary>
		[Parameter(IsOptional = true, Default = false, Exposure = ExposureLevel.Private)]
		public bool LooseRemoval;

		/// <summary>
		/// The steps must stay in this order, because the upstream helper binds the mesh object to
		/// read its connection key, and the object is only deleted after that.
		/// </summary>
		public override void ExecuteCommand(IFullContext context)
		{
			DataReference femModel = Addin.GetFEMModel(context, InputMesh.Container);
			List<DataReference> inputMeshes = context.Project.Bind<ModelObject>(femModel).InputMeshes;
			// When the model holds exactly one input mesh, the editor status for the container is
			// queried, and if it reports true, the editor is exited with SaveAndExit before
			// anything is removed.
			if (inputMeshes.Count == 1)
			{
				Output<bool> output = new Output<bool>();
				EditorStatusInvoker.InvokeAndWait(context, InputMesh.Container, output, null, null);
				if (output.Get())
				{
					ExitInvoker.InvokeAndWait(context, InputMesh.Container, ExitCommand.ExitOptions.SaveAndExit);
				}
			}
			// With LooseRemoval set, a mesh missing from the list is not an error, and the Remove
			// call below simply finds nothing to remove.
			if (!inputMeshes.Contains(InputMesh) && !LooseRemoval)
			{
				throw new InvalidOperationException(Message.Format("The input mesh should exist in the InputMesh collection."));
			}
			DataModelHelper.TryBind<ModelObject>(context, femModel).InputMeshes.Remove(InputMesh);
			// Binding is null-tolerant here, so a mesh object that is already gone skips the file
			// update.
			DataModelHelper.TryBind<InputMeshObject>(context, InputMesh)?.UpdateFile(context, ModelType.Unknown, null, false);
			RemoveUpstreamConnectionIfNecessary(context);
			DataObjectContainer dataObjectContainer = context.Project.GetContainerObject(InputMesh.Container, Internal.szMagicKey) as DataObjectContainer;
			InputMeshObject inputMeshObject = DataModelHelper.TryBind<InputMeshObject>(context, InputMesh);
			if (inputMeshObject != null)
			{
				// The deletion holds the container's write lock for its whole duration.
				using (context.ContainerWriteLock(InputMesh.Container))
				{
					dataObjectContainer.DeleteDataObject(inputMeshObject);
				}
			}
			DataReference femInternalModel = Addin.GetFEMInternalModel(context, InputMesh.Container);
			// Once a mesh is removed, the internal model's UserFileImported flag goes back to
			// NotYetImported.
			DataModelHelper.SetProperty<ImportationStatus>(context, femInternalModel, "UserFileImported", ImportationStatus.NotYetImported);
		}

		public override void ValidateArguments(IFullContext context)
		{
			if (InputMesh == null)
			{
				throw new InvalidOperationException(Message.Format("Invalid Parameter Argument: the input mesh should not be null."));
			}
			string containerType = context.Project.GetContainerType(InputMesh.Container);
			// The comparison is exact and case-sensitive, so any other container type string is
			// rejected.
			if (!containerType.Equals("Melmedex.FEModeler.Core.Addin:FEMSetup"))
			{
				throw new InvalidOperationException(Message.Format("Invalid Parameter Argument: the container type does not match the expected type."));
			}
		}

		private void RemoveUpstreamConnectionIfNecessary(IProtectedContext context)
		{
			InputMeshObject inputMeshObject = DataModelHelper.TryBind<InputMeshObject>(context, InputMesh);
			// A null binding also fails this type test, so a missing mesh object returns early.
			if (!(inputMeshObject is UpstreamInputMeshObject))
			{
				return;
			}
			UpstreamInputMeshObject upstreamInputMeshObject = inputMeshObject as UpstreamInputMeshObject;
			int meshCount = ListOperations.Count<UpstreamInputMeshObject>(Addin.FindAllMeshObjects(context, InputMesh.Container, upstreamInputMeshObject.ConnectionKey));
			// If any mesh objects with the same connection key are found, the shared upstream
			// connection stays in place.
			if (meshCount > 0)
			{
				return;
			}
			ReadOnlyCollection<DataReference> targetComponents = GetComponentsForContainerQuery.InvokeAndWait(context, InputMesh.Container, false);
			if (targetComponents.Count != 1)
			{
				throw new InvalidOperationException(Message.Format("This FE container should have only one associated cell."));
			}
			UpstreamConnectionsObject upstreamConnections = Addin.GetUpstreamConnections(context, InputMesh.Container);
			DataContainerReference sourceContainer;
			string sourceName;
			DataReference sourceReference;
			string sourceDetail;
			try
			{
				upstreamConnections.RetrieveConnectionFromKey(upstreamInputMeshObject.ConnectionKey, out sourceName, out sourceContainer, out sourceReference, out sourceDetail);
			}
			catch (InvalidOperationException)
			{
				// A key that cannot be resolved is ignored under LooseRemoval and otherwise
				// rethrown with its original stack.
				if (LooseRemoval)
				{
					return;
				}
				throw;
			}
			ReadOnlyCollection<DataReference> sourceComponents = GetComponentsForContainerQuery.InvokeAndWait(context, sourceContainer, false);
			if (sourceComponents.Count != 1)
			{
				throw new InvalidOperationException(Message.Format("This Source container should have only one associated cell."));
			}
			// Both queries must yield exactly one component, and the connection from that source
			// component to that target component is then deleted.
			DeleteTransferConnectionCommand.InvokeAndWait(context, sourceComponents[0], targetComponents[0]);
		}
	}
}
