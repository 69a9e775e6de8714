namespace Melmedex.DesignModeler.Core.DataModel
{
	using System.Collections.Generic;

	using Melmedex.Addins.Infrastructure.StaticHelpers;

	using Melmedex.Core.Commands;
	using Melmedex.Core.DataModel;
	using Melmedex.Core.DataModel.DataObjects;
	using Melmedex.Core.DataSpecs;
	using Melmedex.Core.FileManagement.Commands;
	using Melmedex.Core.Locale;

	using Melmedex.DesignModeler.Core.Commands;

	/// <summary>
	/// Stores transfer data for use with Geometry transfer to consumers. This is
	/// essentially data in the form of data features that will be transferred to the consumer on request.
	/// This entity is an optimzation to only create the neccessary files and data features right before they are transferred
	/// instead of creating them all during each refresh operation.
	/// </summary>
	[DataEntity(BladeGeometryDataObject.EntityType, IsParameterizable = false, Usage = SpecUsage.System)]
	public class BladeGeometryDataObject : DataObject, ITransferDataStatusTracker
	{
		/// <summary>
		/// DataEntity Transfer type must be exposed so that BGD can be created by the user 
		/// inside the function name="provideTransferTemplates"
		/// </summary>
		public const string TransferTemplate = "BladeGeometryTemplate";

		/// <summary>
		/// Provides the type corresponding to this DataObject
		/// </summary>
		public const string EntityType = "BladeGeometry";

		/// <summary>
		/// Geometry type of geometry that these transfer data will represent. This will 
		/// be used by consumers, for example Meshing, to create the necessary consumer entity
		/// and metadata from the transfer data.
		/// </summary>
		[Spec(Usage = SpecUsage.System, Default = null)]
		public string DataType;

		/// <summary>
		/// Transfer data encapsulated in a list of data features
		/// </summary>
		[Spec(Usage = SpecUsage.System)]
		public List <Dictionary<string, string>> TransferData;

		/// <summary>
		/// The single transfer file associated with this transfer data object
		/// </summary>
		[Spec(Usage = SpecUsage.System, Access = SpecAccess.ReadWrite)]
		public DataReference TransferFile;

		/// <summary>
		/// Indicates whether the current data in this entity and it's children are
		/// up to date or whether they need to be updated from the geometry.
		/// </summary>
		[Spec(Usage = SpecUsage.System, Access = SpecAccess.ReadWrite)]
		public bool IsDataUpToDate;

		/// <summary>
		/// The data type given here also becomes DataType, which decides which features
		/// UpdateTransferData keeps.
		/// </summary>
		public BladeGeometryDataObject(string dataType,DataObjectContainer container) : base(dataType, container)
		{
			DataType = dataType;
		}

		/// <summary>
		/// Only marks the data stale; files and features are rebuilt lazily on the next
		/// UpdateTransferData call.
		/// </summary>
		public void SignalModified()
		{
			IsDataUpToDate = false;
		}

		/// <summary>
		/// If the data are not up to date, gets the transfer data from the geometry.
		/// Otherwise, does nothing.
		/// After being called, the data will be up to date and ready to be transferred.
		/// </summary>
		public void UpdateTransferData(IFullContext context)
		{
			// When the data are already current the call returns at once, avoiding starting the
			// editor.
			if (!IsDataUpToDate)
			{
				// Make sure the active geometry is open in CAD.

				// get the geometry data object
				DataReference geomRef = 
					Addin.GetDataReferenceFromContainer(context, this.Container.ContainerReference, "Geometry");

				// A missing "Geometry" entry in this container cannot be recovered from here.
				if (geomRef == null)
				{
					throw new System.ApplicationException("Invalid data reference to geometry object.");
				}

				GeometryDataObject geom = null;
				// Binding happens under a read lock so the geometry container is not changed while
				// it is checked and bound.
				using (context.ContainerReadLock(geomRef.Container))  
				{
					if (context.Project.Implements<GeometryDataObject>(geomRef))
					{
						geom = context.Project.Bind<GeometryDataObject>(geomRef);
					}
					else
					{
						throw new System.ApplicationException("Invalid geometry reference.");
					}
				}

				bool isEditORIsted = false;
				// If the editor was not running it is started just for this update and closed
				// again further down.
				if (!geom.IsRunning)
				{
					EditGeometry.InvokeAndWait((IProtectedContext)context, geomRef.Container, false, geom.IsSpaceClaimGeometry, ""); // DE193432 - TG FT: crash on updating geometry
					isEditORIsted = true;
				}

				// check if the editor is running
				if (!geom.GeometryEditor.IsRunning())
				{
					// Raised even if this method started the editor itself, in which case the
					// editor is not exited.
					throw new System.ApplicationException("Cannot update the Blade Geometry Data: DesignModeler is not running.");
				}

				// get the transfer data
				List<Dictionary<string, string>> features = geom.GeometryEditor.GetTransferDataFeatures();

				// The minimum set of data to keep in sync with DM are CFX-TF TurboGrid init files.
				// If a TurboGrid init file is corresponding to a blade that is present during this refresh,
				// it should be deleted. Other cache files are deleted when the associated TGC features are deleted.
				string sticky = null;

				// Only the first TGCADinit feature triggers a write, since the file is written
				// once per refresh.
				foreach (Dictionary<string, string> feature in features)
				{
					// A feature without a "Type" key throws KeyNotFoundException.
					if (feature["Type"] == "TGCADinit")
					{
						sticky = geom.GeometryEditor.WriteTransferFile(context, this.Container.ContainerReference);
						break;
					}
				}

				// restore GeometryEditor state
				if (isEditORIsted)
				{
					// Runs before the file checks, so the editor is closed even when no file was
					// written.
					ExitInvoker.InvokeAndWait((IProtectedContext)context, geomRef.Container);
				}
				
				// Update the transfer file
				if (sticky != null)
				{
					// Unregister existing file if it is out of date
					if (TransferFile != null)
					{
						bool different = false;
						using (context.ContainerReadLock(TransferFile.Container))
						{
							// A changed location means the registered file is out of date and must
							// be replaced.
							different = (DataModelHelper.GetProperty<string>(context, TransferFile, "Location") != sticky);
						}

						if (different)
						{
							TransferFile = null;
						}
					}

					// Create the file if it doesn't exist already
					if (TransferFile == null)
					{
						// The file is registered synchronously so its reference exists before it
						// is associated and stored.
						DataReference registered = RegisterFileCommand.InvokeAndWait(
							(IProtectedContext)context, sticky, null, null);
						// Association runs asynchronously and is not awaited before TransferFile
						// is set.
						AssociateFileWithContainerCommand.InvokeAsync(
							(IProtectedContext)context, registered, this.Container.ContainerReference);
						// write lock _after_ execution so it occurs immediately:
						using (context.ContainerWriteLock(this.Container.ContainerReference))
						{
							TransferFile = registered;
						}
					}
				}

				// Check we got something from the editor
				if (features == null)
				{
					// Reached only after features was already iterated, so a null list would have
					// thrown NullReferenceException earlier.
					throw new Melmedex.Core.Commands.UserReadableFailureException(
						Message.Format("BladeEditorNotAvailableDetails"));
				}

				// The least amount of information we can pass on is the init files for 
				// TGC. So, update the feature list to keep only them.
				List<Dictionary<string, string>> newFeatureList = new List<Dictionary<string, string>>();

				// Only BladeProfileGeometry and ThroughflowGeometry keep any features; any other
				// DataType leaves TransferData null.
				switch (DataType)
				{
					case "BladeProfileGeometry":
						foreach (Dictionary <string,string> feature in features)
						{
							if (feature["Type"] == "TURBOGRID")
							{
								newFeatureList.Add(feature);
							}

							if (feature["Type"] == "TGCADinit")
							{
								newFeatureList.Add(feature);
							}

						}

						break;
					case "ThroughflowGeometry":
						foreach (Dictionary<string, string> feature in features)
						{
							if (feature["Type"] == "VISTATF")
							{
								newFeatureList.Add(feature);
							}
						}
						break;
					default:
						break;
				}

				// Write the transfer data
				if (newFeatureList.Count > 0)
				{
					using (context.ContainerWriteLock(this.Container.ContainerReference))
					{
						this.TransferData = newFeatureList;
					}
				}
				else
				{
					using (context.ContainerWriteLock(this.Container.ContainerReference))
					{
						this.TransferData = null;
					}
				}

				// Set even when nothing matched, so an empty result is not recomputed until
				// SignalModified is called.
				IsDataUpToDate = true;				
			} // else: nothing to do
		}

		#region ITransferDataStatusTracker Members

		/// <summary>
		/// Checks if the transfer data is out of date.
		/// </summary>
		/// <returns>
		/// <c>false</c> if the transfer data are up to date.
		/// <c>true</c> if the transfer data are out of date.
		/// </returns>
		public bool IsTransferDataOutOfDate()
		{
			// Mirrors IsDataUpToDate; SignalModified makes this return true.
			return !this.IsDataUpToDate;
		}

		/// <summary>
		/// Resets the signal indicating that transfer data is out of date.
		/// </summary>
		public void ResetSignal()
		{
			// Marks the data current without regenerating them.
			this.IsDataUpToDate = true;
		}

		#endregion
	}
}
