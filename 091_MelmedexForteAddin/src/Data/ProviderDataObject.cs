using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;

namespace Melmedex.ForteAddin.Data
{
	/// <summary>
	/// This object is the base DataObject for a "Provider" style connection object. Its design is
	/// to insulate the downstream module from knowing where the data came from. This object contains
	/// a reference to whatever Data Source object is upstream.
	/// </summary>
	[DataEntity(BaseEntityName)]
	public class ProviderDataObject : DataObject
	{
		public const string BaseEntityName = "ProviderDataObject";

		#region Fields

		private DataReference dataSourceRef = null;
		#endregion

		#region spec properties

		/// <summary>
		/// Gets or sets the DataSourceRef object.
		/// </summary>
		[Spec(Access = SpecAccess.ReadWrite)]
		public DataReference DataSourceRef
		{
			get
			{
				return this.dataSourceRef;
			}

			set
			{
				this.dataSourceRef = value;
			}
		}

		#endregion

		#region Constructors and methods
		/// <summary>
		/// Takes its name from the source, for example "MeshSource" becomes "MeshProvider".
		/// </summary>
		public ProviderDataObject(DataReference sourceRef, DataObjectContainer container) : this(sourceRef.Name, sourceRef, container) { }

		/// <summary>
		/// Initializes a new instance of the ProviderDataObject class.
		/// </summary>
		/// <param name="baseName">The base name of this provider.</param>
		/// <param name="sourceRef">The reference to the data source.</param>
		/// <param name="container">The container for this provider.</param>
		public ProviderDataObject(string baseName, DataReference sourceRef, DataObjectContainer container) : base(adjustName(baseName), container)
		{
			this.DataSourceRef = sourceRef;
		}

		/// <summary>
		/// Without a source, DataSource falls back to the first source in the container.
		/// </summary>
		public ProviderDataObject(string name, DataObjectContainer container) : this(name, null, container) { }
		internal static string adjustName(string name)
		{
			// Every "Source" in the name is replaced; a name without it gets "Provider" added, so
			// "Setup" becomes "SetupProvider".
			if (name.Contains("Source")) // Try to make name match
			{
				return name.Replace("Source", "Provider");
			}
			return name + "Provider";
		}
		#endregion

		/// <summary>
		/// Gets the DataSource object. If the reference is set, it will be the DataObject that the reference is
		/// pointing.  Othewise, it will return the first data source in the container, if there is one.
		/// No other containers or external project files will be searched to find a data source.
		/// </summary>
		public DataObject DataSource
		{
			get
			{
				// When set, the reference decides the result, even if that object is no longer in
				// the container.
				if (this.DataSourceRef != null)
				{
					return this.Container.GetDataObject(DataSourceRef.DataIdentifier.GetTypeNamePair());
				}
				
				SourceDataObject source = null;
				var sources = this.Container.GetDataObjectsByType<SourceDataObject>();
				if (sources.Count > 0)
				{
					source = sources[0];
				}
				if (source != null)
				{
					// The first source found is kept, so later reads return that same source.
					this.DataSourceRef = source.GetDataReference();
				}
				return source;
			}
			
		}
	}
}
