namespace Melmedex.VistaTF.DataModel.Commands
{
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.DataObjects;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.Core.Commands;
    using Melmedex.VistaTF.DataModel.Data;
	using System.Collections.Generic;
	using Melmedex.Utilities;
	using Melmedex.ProjectSchematic;
	using System.Reflection;
	using Melmedex.CFX.Foundation;

	[Command(Namespace = "Turbo", Name = "DuplicateThroughflowContainer", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Hidden)]
	/// <summary>
	/// Command class used to duplicate Vista TF cells.
	/// </summary>
	public class DuplicateThroughflowContainerCommand : ICommand
	{
		/// <summary>
		/// Name of the new container.
		/// </summary>
		[Parameter()]
		public string Name;
		/// <summary>
		/// Container to duplicate.
		/// </summary>
		[Parameter()]
		public DataContainerReference Container;
		/// <summary>
		/// Mapping from the old upstream container to the new upstream container.
		/// </summary>
		[Parameter()]
		public Dictionary<DataContainerReference, DataContainerReference> UpstreamContainerMap;
		/// <summary>
		/// A dictionary of (container, (child property list, element properties)) pairs.
		/// </summary>
		[Parameter()]
		public SystemPropertyDictionary AllSystemProperties;
		/// <summary>
		/// The newly created container.
		/// </summary>
		[Parameter(IsOptional = true)]
		public Output<DataContainerReference> CreatedContainer;

		/// <summary>
		/// Execution method of the command.
		/// </summary>
		/// <param name="context">The context in which to execute the command.</param>
		public void Execute(IFullContext context)
		{
			// Properties and upstream links are carried over here; UpstreamContainerMap redirects
			// each old upstream container to its new one.
			DataContainerReference duplicatedContainer = FoundationAddin.DuplicateContainer(context, Name, Container, UpstreamContainerMap, AllSystemProperties, Assembly.GetAssembly(typeof(DataModelAddin)), DataModelAddin.ContainerKey);
			DataObjectContainer duplicatedDataObjectContainer = (DataObjectContainer)context.Project.GetContainerObject(duplicatedContainer, DataModelAddin.ContainerKey);
			// TryFirst yields null when the copy holds no Setup, and then the setup step is
			// skipped.
			Setup setup = duplicatedDataObjectContainer.GetDataObjectsByType<Setup>().TryFirst();
			if (setup != null)
			{
				// Maps each data reference to a state Guid; left empty on purpose.
				var locationAndReinjectedState = new Dictionary<DataReference, System.Guid>();
				// Properties of the copied container are changed only while holding its write
				// lock.
				using (context.ContainerWriteLock(duplicatedContainer))
				{
					// The same empty dictionary instance is stored for both geometry and
					// conditions connections, so the copy starts with no geometry or conditions
					// links.
					context.Project.SetProperty(setup.GetDataReference(), "GeometryDataConnections", locationAndReinjectedState);
					context.Project.SetProperty(setup.GetDataReference(), "ConditionsDataConnections", locationAndReinjectedState);
				}
			}
			Solution solution = duplicatedDataObjectContainer.GetDataObjectsByType<Solution>().TryFirst();
			if (solution != null)
			{
				using (context.ContainerWriteLock(duplicatedContainer))
				{
					// Clearing both the reference and its key together keeps the solution from
					// holding half a link back to the source cell's setup.
					context.Project.SetProperty(solution.GetDataReference(), "SetupDataConnectionRef", null);
					context.Project.SetProperty(solution.GetDataReference(), "SetupDataConnectionKey", null);
					context.Project.SetProperty(solution.GetDataReference(), "RestartDataConnectionRef", null);
					context.Project.SetProperty(solution.GetDataReference(), "RestartDataConnectionKey", null);
				}
			}
			// CreatedContainer is optional, so the result is reported only when a caller asked for
			// it.
			CreatedContainer.SetIfNotNull(duplicatedContainer);
		}
	}
}
