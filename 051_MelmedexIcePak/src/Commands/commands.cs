/*
 * Finishes a background solve: it reads the outcome that the launcher recorded and updates the
 * setup and result cell states to match. The reconnect command reads the connection Guid stored on
 * the entity, looks up the launcher's state and connector for that Guid, and branches on the
 * state's command string. The stop command takes the entity and an interrupt type as parameters.
 */
namespace Melmedex.IcePak.Commands{
    using Utilities = Melmedex.IceUtils.Utilities;
	using Melmedex.Core.Commands;
	using Melmedex.Core.DataModel;
	using Melmedex.Core.Locale;
	using Melmedex.Core.Messaging;
	using Melmedex.ProjectSchematic;
	using Melmedex.ProjectSchematic.Update;
	using Melmedex.IceUtils;
	using Melmedex.IcePak.Core;
	using Melmedex.Addins.Infrastructure.Solving.Queries;
	using Melmedex.Core.DataModel.DataObjects;
	using Melmedex.JobManager.Data;
	using System;

	[Command(Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Recorded)]
	public class BackgroundTaskReconnectCommand : ICommand{
		[Parameter]
		public DataReference Entity;
		public void Execute(IFullContext context){
			Guid connectionID = default(Guid);
			using (((IReadLockContainer)context).ContainerReadLock(Entity.Container))
			{
				// The property value is cast straight to Guid while the entity's container is
				// read-locked.
				connectionID = (Guid)context.Project.GetProperty(Entity, "ConnectionGuid");
			}
			IceState state = IceLauncher.GetState(connectionID);
			// A null state means the launcher has nothing under this Guid, and it is reported with
			// the same message as a failed solve.
			if (state == null)
			{
				throw new UserReadableFailureException(Message.Format("Error occured while running the solution")).SetMessageType(MessageType.Error);
			}
			IceConnector connector = IceLauncher.GetConnection(connectionID);
			string command = state.Command;
			// On success, setup is marked Solved and its container is signalled before the solve
			// settings are read.
			if (command == "SOLUTION_DONE")
			{
				Utilities.SetIceCellState(context, connector.SetupDataRef, State.Solved);
				Utilities.SignalUpdated(context, connector.SetupDataRef.Container, Addin.IcepakContainerKey);
				ComponentSolveSettingsEntity solveSettings = null;
				using (((IReadLockContainer)context).ContainerReadLock(Entity.Container))
                {
                    DataObjectContainer dataObjectContainer = new DataObjectContainer(Addin.ContainerInfo.SolutionContainerType);
                    dataObjectContainer = (DataObjectContainer)context.Project.GetContainerObject(connector.ResultDataRef.Container, Addin.IcepakContainerKey);
                    solveSettings = BaseGetComponentSolveSettingsQuery.GetComponentSolveSettingsDataObject(context as IQueryContext, dataObjectContainer);
                }
				
				// The result container is updated here, blocking until done, only when the option
				// is RunInBackgroundButWaitToComplete. Any other option leaves the result cell
				// Ready.
				if(solveSettings.UpdateOption != JobRunMode.RunInBackgroundButWaitToComplete)
				{
					Utilities.SetIceCellState(context, connector.ResultDataRef, State.Ready);
					return;
				}
				UpdateSolutionContainerCommand.InvokeAndWait(context, connector.ResultDataRef.Container, new UpdateOptions());
				return;
			}
			// Every outcome other than success marks setup OutOfDate before any exception is
			// thrown. An unrecognised command returns without an error.
			Utilities.SetIceCellState(context, connector.SetupDataRef, State.OutOfDate);
			if (command == "SOLVE_CANCEL")
			{
				throw new UserReadableFailureException(Message.Format("User canceled the solution")).SetMessageType(MessageType.Error);
			}
			if (command == "SOLUTION_ERROR")
			{
				throw new UserReadableFailureException(Message.Format("Error occured while running the solution")).SetMessageType(MessageType.Error);
			}
		}
	}

	[Command(Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Recorded)]
	public class BackgroundTaskStopCommand : ICommand{
		[Parameter]
		public DataReference Entity;
		[Parameter]
		public CommandCancellationStatus InterruptType;
		public void Execute(IFullContext context){
		}
	}
}
