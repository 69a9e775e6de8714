using System;
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.Utilities.Collections;

namespace Melmedex.AUTODYN.DataModel
{
	/// <summary>
	/// Holds information about the results of a solution run in AUTODYN (prior to 13.0)
	/// </summary>
	[
		DataEntity("AutodynAnalysis",
			JournalVariableName = "AutodynAnalysis",
			DeprecatedAlias = "Autodyn_Results",
			Exposure = ExposureLevel.User
		)
	]
	public class AUTODYNResultsDataObject : DataObject
	{
		/// <summary>
		/// The type of the container that holds the results object.
		/// </summary>
		public const string ContainerTypeName = "Melmedex.AUTODYN.DataModel.Addin:AUTODYN_Results";

		/// <summary>
		/// Starts at -1 before any run is read back, and is saved with the project.
		/// </summary>
		[
			Spec(
				Access = SpecAccess.Read,
				Exposure = ExposureLevel.User,
				IsPersistent = true,
				Usage = SpecUsage.Output
			)
		]
		public int iState = -1;

		/// <summary>
		/// A new object starts up to date with an empty message, until saved data overwrites its
		/// state.
		/// </summary>
		[
			Spec(
				Access = SpecAccess.Read,
				Exposure = ExposureLevel.User,
				IsPersistent = true,
				IsParameterizable = false,
				Usage = SpecUsage.Output
			)
		]
		public ComponentState _resultsState = new ComponentState(Melmedex.ProjectSchematic.State.UpToDate, "");

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="name"></param>
		/// <param name="container"></param>
		public AUTODYNResultsDataObject(string name, DataObjectContainer container)
			: base(name, container, true)
		{
		}

        /// <summary>
        /// Augments the pairs by adding in the unexposed properties to pairs.
        /// </summary>
        /// <param name="dataPairs">The dictionary that will be "added" to by the method.</param>
        /// <param name="context">Context for Command Operations</param>
        /// <inheritdoc />
        public override void AugmentPersistedData(IDictionary<string, Object> dataPairs, IProtectedContext context)
        {

            // The keys written here must match the ones read back in
            // ProcessAugmentedPersistedData, or reopening the project fails.
            dataPairs.Add("IState", this.iState);
            // The state is stored as its integer value, and the read step converts it back to the
            // enum.
            dataPairs.Add("ResultsState", (int)this._resultsState.State);
            base.AugmentPersistedData(dataPairs, context);
        }

        /// <summary>
        /// Processes the augmented data.
        /// </summary>
        /// <param name="dataPairs">The read-only dictionary that we are augmenting.</param>
        /// <param name="context">Context for Command Processing</param>
        /// <inheritdoc />
        public override void ProcessAugmentedPersistedData(ReadOnlyDictionary<string, Object> dataPairs, IProtectedContext context)
        {

            // Indexing throws if the key is absent, so a project saved without this pair cannot be
            // restored here.
            this.iState = (int)dataPairs["IState"];
            // This updates the existing state object in place, so its message text keeps the value
            // from the constructor.
            this._resultsState.State = (Melmedex.ProjectSchematic.State)dataPairs["ResultsState"];
            base.ProcessAugmentedPersistedData(dataPairs, context);
        }
	}
}
