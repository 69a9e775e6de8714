using System;

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;

namespace Melmedex.CFX.Foundation.DataTransfer
{
	public abstract class DataLink : DataObject
	{
		[Spec]
		public DataReference Entity;

		/// <summary>
		/// A string that describes the type of data passed through the link.
		/// </summary>
		[Spec]
		public string DataType;

		/// <summary>
		/// A unique guid which is used to ensure that connections are 
		/// not broken by name changes, etc.
		/// </summary>
		[Spec]
		public Guid ConnectionKey;

        /// <summary>
        /// Upstream outputs time as of the last consumed retrieval. The default 0 means data has
        /// not been consumed yet.
        /// </summary>
        [Spec(Default = 0)]
        public long RefreshTimestamp;

        /// <summary>
        /// Holds the upstream outputs time between retrieval and consumption. It carries no [Spec]
        /// attribute, unlike the persisted fields.
        /// </summary>
        private long? _refreshTimestampToApplyLater = null;

		/// <summary>
		/// Creates an initialized <see cref="DataLink"/> object.
		/// </summary>
		/// <param name="name">The name of the <see cref="DataLink"/> object.</param>
		/// <param name="container">The container for this <see cref="DataLink"/> object. <para/>
		/// <b>WARNING:</b> The container should be locked if the container will be changed by this method.
		/// </param>
		/// <param name="entity">The entity that is to be linked. This is a data entity that can be retrieved 
		/// from other solute project files/archives.
		/// </param>
		/// <param name="dataType">The data type.</param>
		public DataLink(string name, DataObjectContainer container, DataReference entity, string dataType)
			: base(name, container)
		{
			Entity = entity;
			DataType = dataType;
		}

		/// <summary>
		/// The constructor that is called when this is deserialized as a disconnected path.
		/// </summary>
		public DataLink(string name, DataObjectContainer container) : base(name, container)
		{
	
		}

		/// <summary>
		/// Requires an entity and no existing key, so a link holds at most one connection. The
		/// upstream fills the key through the Output argument.
		/// </summary>
		public virtual void AcquireDataConnection(IFullContext context)
		{
			if (Entity == null)
			{
				throw new ApplicationException("Cannot acquire data connection: Entity not set.");
			}
			else if (ConnectionKey != Guid.Empty)
			{
				throw new ApplicationException("Cannot acquire data connection: Connection already exists.");
			}
			else
			{
				Output<Guid> output = new Output<Guid>();
				ArgumentDictionary argDict = new ArgumentDictionary();
				argDict.Add("ConnectionKey", output);
                // DataType is omitted when it is null or empty, or when a subclass turns the hook
                // off. CFXSetupDataLink passes null, so it never sends one.
                if (DataType != null && DataType.Length > 0 && useDataTypeInAcquireDataConnectionCommand())
                {
				    argDict.Add("DataType", DataType);
                }
				context.InvokeMethodAndWait(Entity, "AcquireDataConnection", argDict);

				using (context.ContainerWriteLock(Container.ContainerReference))
				{
					ConnectionKey = output.Get();
				}

				// An empty key leaves the link unconnected, so a later acquire can still be
				// attempted.
				if (ConnectionKey == Guid.Empty)
				{
					throw new ApplicationException("Connection acquisition to Upstream data failed: no key returned.");
				}
			}
		}

        protected virtual bool useDataTypeInAcquireDataConnectionCommand()
        {
            return true;
        }
        
        /// <summary>
        /// Does nothing unless both a key and an entity exist. When the upstream entity is gone,
        /// the release call is skipped but local state is still cleared. Any other exception leaves
        /// the key and entity in place.
        /// </summary>
        public virtual void ReleaseDataConnection(IFullContext context)
		{
			if (ConnectionKey == Guid.Empty || Entity == null)
			{
				return;
			}
			else
			{
				Console.WriteLine(Name + ": Releasing data connection.");
				ArgumentDictionary argDict = new ArgumentDictionary();
				argDict.Add("ConnectionKey", ConnectionKey);

				try
				{
					bool hasDataEntity = false;
					// Existence is checked under a read lock on the upstream container before the
					// release call is invoked.
					using (context.ContainerReadLock(Entity.Container))
					{
						hasDataEntity = context.Project.HasDataEntity(Entity);
					}

					if (hasDataEntity == true)
					{
						context.InvokeMethodAndWait(Entity, "ReleaseDataConnection", argDict);
					}
				}
				catch (ProjectDataNotFoundException)
				{
					//It's okay if the entity is not found - that just means it already got deleted.
					//If this exception occurs, we will clear the entity anyway below.
				}

				using (context.ContainerWriteLock(Container.ContainerReference))
				{
					ConnectionKey = Guid.Empty;
					// Clearing Entity means AcquireDataConnection will throw until a new entity is
					// assigned.
					Entity = null;
				}
			}
		}

		/// <summary>
		/// Requests that the data be transferred with the connection.
		/// </summary>
		/// <param name="context">The context in which the request occurs.</param>
		/// <returns>The data entity.</returns>
		public virtual DataReference RetrieveData(IFullContext context)
		{
			return RetrieveDataImpl(context, updateRetrievalTimestamp: true);
		}

		public virtual DataReference RetrieveDataPreserveRetrievalTimestamp(IFullContext context)
		{
			return RetrieveDataImpl(context, updateRetrievalTimestamp: false);
		}
		
		/// <summary>
		/// Sends whatever ConnectionKey currently holds, so a connection should be acquired first.
		/// </summary>
		private DataReference RetrieveDataImpl(IFullContext context, bool updateRetrievalTimestamp)
		{
			Output<DataReference> output = new Output<DataReference>();
			ArgumentDictionary argDict = new ArgumentDictionary();
			argDict.Add("ConnectionKey", ConnectionKey);
			argDict.Add("Data", output);

			context.InvokeMethodAndWait(Entity, "RetrieveData", argDict);

            // We don't want to update the retrieval timestamp until the retrieved data is consumed/verified, 
            //  so store off the refresh time to be used later when we do want to update the refresh time.
            _refreshTimestampToApplyLater = context.Project.GetOutputsLastGeneratedTime(Entity.Container);

            if (updateRetrievalTimestamp)
            {
                UpdateRetrievalTimestamp(context);
            }
			
			return output.Get();
		}

        /// <summary>
        /// Each retrieval allows exactly one apply. The pending value is cleared afterwards, so a
        /// second call throws until data is retrieved again.
        /// </summary>
        public void UpdateRetrievalTimestamp(IFullContext context)
        {
            if (!_refreshTimestampToApplyLater.HasValue)
            {
                throw new ApplicationException("Cannot update retrieval timestamp: DataLink has not retrieved upstream data.");
            }

            using (context.ContainerWriteLock(Container.ContainerReference))
            {
                RefreshTimestamp = _refreshTimestampToApplyLater.Value;
            }

            _refreshTimestampToApplyLater = null;
        }

        /// <summary>
        /// Drops the key but keeps Entity. RefreshTimestamp is set to the upstream's current
        /// outputs time, so the link counts as up to date. Entity must be set here.
        /// </summary>
        internal virtual void ResetConnection(IFullContext context)
        {
			using (context.ContainerWriteLock(Container.ContainerReference))
			{
				ConnectionKey = Guid.Empty;
				RefreshTimestamp = context.Project.GetOutputsLastGeneratedTime(Entity.Container);
			}
        }

		/// <summary>
		/// Returns the name of the container of the upstream reference.
		/// </summary>
		public string GetContainerName()
		{
			// Returns an empty name, not null, when there is no entity or container.
			string name = "";
			if (Entity != null)
			{
				DataContainerReference dcr = Entity.Container;
				if (dcr != null)
				{
					name = dcr.Name;
				}
			}
			return name;
		}
	}

	[DataEntity(Usage = SpecUsage.Input, Exposure = ExposureLevel.ReadOnly)]
	public class MELMEDEXInputDataLink : DataLink
	{
		/// <summary>
		/// Creates an initialized <see cref="MELMEDEXInputDataLink"/> object.
		/// </summary>
		/// <param name="name">The name of the <see cref="MELMEDEXInputDataLink"/> object.</param>
		/// <param name="container">The container for this <see cref="MELMEDEXInputDataLink"/> object. <para/>
		/// <b>WARNING:</b> The container should be locked if the container will be changed by this method.
		/// </param>
		/// <param name="entity">The entity that is to be linked. This is a data entity that can be retrieved 
		/// from other solute project files/archives.
		/// </param>
		public MELMEDEXInputDataLink(string name, DataObjectContainer container, DataReference entity)
			: base(name, container, entity, "InputFile")
		{
		}

		/// <summary>
		/// The constructor that is called when this is deserialized as a disconnected path.
		/// </summary>
		public MELMEDEXInputDataLink(string name, DataObjectContainer container) : base(name, container)
		{

		}
	}

	[DataEntity(Usage = SpecUsage.Input, Exposure = ExposureLevel.ReadOnly)]
	public class CFXMeshDataLink : DataLink
	{
		[Spec]
		public int ID;

		/// <summary>
		/// Creates an initialized <see cref="CFXMeshDataLink"/> object.
		/// </summary>
		/// <param name="name">The name of the <see cref="CFXMeshDataLink"/> object.</param>
		/// <param name="container">The container for this <see cref="CFXMeshDataLink"/> object. <para/>
		/// <b>WARNING:</b> The container should be locked if the container will be changed by this method.
		/// </param>
		/// <param name="entity">The entity that is to be linked. This is a data entity that can be retrieved 
		/// from other solute project files/archives.
		/// </param>
		/// <param name="meshType">The data type.</param>
		public CFXMeshDataLink(string name, DataObjectContainer container, DataReference entity, string meshType, int id)
			: base(name, container, entity, meshType)
		{
			ID = id;
		}

		/// <summary>
		/// The constructor that is called when this is deserialized as a disconnected path.
		/// </summary>
		public CFXMeshDataLink(string name, DataObjectContainer container) : base(name, container)
		{

		}
	}

	/// <summary>
	/// Constructed with a null data type, so acquisition omits the DataType argument.
	/// </summary>
	[DataEntity(Usage = SpecUsage.Input, Exposure = ExposureLevel.ReadOnly)]
	public class CFXSetupDataLink : DataLink
	{
		/// <summary>
		/// The constructor that is called when this is deserialized as a disconnected path.
		/// </summary>
		public CFXSetupDataLink(string name, DataObjectContainer container) : base(name, container)
		{

		}
		/// <summary>
		/// Creates an initialized <see cref="CFXSetupDataLink"/> object.
		/// </summary>
		/// <param name="name">The name of the <see cref="CFXSetupDataLink"/> object.</param>
		/// <param name="container">The container for this <see cref="CFXSetupDataLink"/> object. <para/>
		/// <b>WARNING:</b> The container should be locked if the container will be changed by this method.
		/// </param>
		/// <param name="entity">The entity that is to be linked. This is a data entity that can be retrieved 
		/// from other solute project files/archives.
		/// </param>
		public CFXSetupDataLink(string name, DataObjectContainer container, DataReference entity)
			: base(name, container, entity, null)
		{
		}
	}

}
