#region Using directives
using System;
using Melmedex.Core.DataModel;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.MultiphysicsCoupling.Core.Core;
using Melmedex.MultiphysicsCoupling.Core.DataModel.DataObjects;
#endregion

namespace Melmedex.MultiphysicsCoupling.Core.Commands
{
	/// <summary>
	/// Deletes a specified solution information entity. 
	/// </summary>
	[Command("DeleteSolutionInformation", Namespace = "MultiphysicsCoupling", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.All)]
	[DataEntityMethodForJournaling("Melmedex.MultiphysicsCoupling.Core.Addin:Solution", "SolutionInformation", "Delete")]
	public partial class DeleteSolutionInformation : Melmedex.Addins.Infrastructure.CommandUtilities.CommandHelper
	{
		/// <summary>
		/// A data reference to the Solution Information to delete.
		/// </summary>
		[Parameter]
		public DataReference SolutionInformation;

		/// <summary>
		/// This is the implementation of the IPC Command "DeleteSolutionInformation".
		/// </summary>
		public override void ExecuteCommand(IFullContext context) 
		{
			// The container is resolved from the reference itself, so the lock, lookup, model and
			// factory all key on the same container.
			DataObjectContainer container = (DataObjectContainer)context.Project.GetContainerObject(this.SolutionInformation.Container, SCConstants.MagicKey);
			SolutionInformationEntity solutionInformation;
			string errorMessage;
			CouplingSolutionComponent couplingComponent;
			SolutionInformationModel model;
			using (context.ContainerWriteLock(container.ContainerReference))
			{
				solutionInformation = (SolutionInformationEntity)container.GetDataObject(this.SolutionInformation);

				// A log is refused when it is a default one or when its participant is still
				// alive; only user-created logs with no live participant get past here.
				if (solutionInformation.IsDefault || 
				    (solutionInformation.Participant != null && solutionInformation.Participant.IsAlive))
				{
					errorMessage = Melmedex.Core.Locale.Message.Format("Cannot delete a system created log {0}", solutionInformation.DisplayText);
					throw new UserReadableFailureException(errorMessage);
				}

				// Reset runs before the entity is detached from the model and deleted, while it is
				// still reachable in the container.
				solutionInformation.Reset();
				// Because default logs are rejected above, this branch cannot run after the check.
				if (solutionInformation.IsDefault)
				{
					// nothing really to do here because when reset, the default result file
					// will not be overwritten the result but a new result in another
					// name will be generated. Therefore we should not remove the default result file
					// because when the solution will run again, the default result file will be
					// overwritten by the default new result.
					couplingComponent = (CouplingSolutionComponent)CouplingComponentsFactory.Instance.GetComponent(this.SolutionInformation.Container);
					// simulate the action with null to remove hte reporting structure, we want to remove
					// the result file from the interface.
					couplingComponent.FilesHandler.InformationFile = null;
				}

				// Get the solution information model of the container
				model = SolutionInformationModel.GetInstance(this.SolutionInformation.Container);
				// The model is cleared only when it points at this exact instance, so another
				// current log is left in place.
				if (Object.ReferenceEquals(model.SolutionInformation, solutionInformation))
				{
					model.SolutionInformation = null;
				}

				// and only then remove
				container.DeleteDataObject(solutionInformation);
			}
		}

		/// <summary>
		/// This is the implementation to validate the arguments for the command "DeleteSolutionInformation".
		/// </summary>
		public override void ValidateArguments(IFullContext context)
		{ 
			// Arguments are validated before execution, so ExecuteCommand can dereference the
			// reference without a null check.
			if(this.SolutionInformation == null)
			{
				throw new ArgumentException("Solution Information reference can not be null");
			}

			// Only references whose type is exactly "SolutionInformation" are accepted; the cast
			// on read relies on this.
			if(this.SolutionInformation.Type != "SolutionInformation")
			{
				throw new ArgumentException("The supplied Solution Information reference is for the correct type");
			}
		}
	}
}
