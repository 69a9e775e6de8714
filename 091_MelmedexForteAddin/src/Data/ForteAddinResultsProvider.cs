/*
 * Data entity that ForteSetupData.RetrieveData returns when a consumer asks for the results
 * provider type. It holds a reference to a registered setup file, exposed as the DataFile input
 * spec, and its attributes bind RetrieveData, AcquireDataConnection and ReleaseDataConnection to
 * the solution commands. GetDataFileName resolves that reference to a path, and Reset clears it.
 */
namespace Melmedex.ForteAddin.Data
{
	using Melmedex.Core.Commands;
	using Melmedex.Core.DataModel;
	using Melmedex.Core.DataModel.DataObjects;
	using Melmedex.Core.DataSpecs;
	using Melmedex.ForteAddin.Commands;

	/// <summary>
	/// Entity for ForteAddin Results data
	/// </summary>
	[DataEntity(EntityName)]
	[DataEntityMethod("RetrieveData", typeof(RetrieveSolutionDataCommand))]
	[DataEntityMethod("ReleaseDataConnection", typeof(ReleaseSolutionConnectionCommand))]
	[DataEntityMethod("AcquireDataConnection", typeof(AcquireSolutionConnectionCommand))]
	internal class ForteAddinResultsProvider : ProviderDataObject
	{
		/// <summary>
		/// ForteSetupData uses this name to find providers of this type, and to decide when to give
		/// the returned provider a DataFile.
		/// </summary>
		public const string EntityName = "ForteSolution";

		private DataReference _dataFile;

		#region spec properties

		[Spec(Usage = SpecUsage.Input, Access = SpecAccess.Read, IsPersistent = false)]
		public DataReference DataFile
		{
			get
			{
				return this._dataFile;
			}

			set
			{
				this._dataFile = value;
			}
		}
		#endregion

		public ForteAddinResultsProvider(DataReference sourceRef, DataObjectContainer container)
		: base(sourceRef, container)
		{
			// The provider starts with no file; RetrieveData later sets DataFile through the
			// project.
			this._dataFile = null;
		}

		public ForteAddinResultsProvider(string name, DataObjectContainer container) : base(name, container)
		{
			this._dataFile = null;
		}
		
		public string GetDataFileName(IQueryContext context)
		{
			if (DataFile == null)
			{
				return null;
			}

			// The path is the Location property of the referenced file entity, in its string form;
			// with no reference the method returns null instead.
			string fileName = Melmedex.Core.Commands.Standard.GetEntityPropertyQuery.InvokeAndWait(context, DataFile, "Location").ToString();

			return fileName;
		}
		/// <summary>
		/// Clear the data file reference.
		/// </summary>
		public void Reset()
		{
			this._dataFile = null;
		}
	}
}
