/*
 * Persisted record of one upstream connection: the upstream object's reference, a Guid key, a
 * connection type, an optional file reference and named input entities. GetFilePath resolves the
 * file reference to its Location path through the platform property query, and returns null when
 * no file is set.
 */
namespace Melmedex.ForteAddin.Data
{
	using System;
	using System.Collections.Generic;
	using Melmedex.Core.Commands;
	using Melmedex.Core.DataModel;
	using Melmedex.Core.DataSpecs;

	/// <summary>
	/// Entity for upstream connection data
	/// </summary>
	[DataEntity(EntityName, Exposure = ExposureLevel.Advanced)]
	public class UpstreamObject
	{
		public const string EntityName = "UpstreamObject";
		[Spec(IsPersistent = true)]
		public DataReference UpstreamObjectReference;
		[Spec(IsPersistent = true)]
		public Guid guid;
		[Spec(IsPersistent = true)]
		public string ConnectionType;
		[Spec(IsPersistent = true)]
		public DataReference FileReference;
		[Spec(IsPersistent = true)]
		public Dictionary<string, DataReference> InputEntities;

		public UpstreamObject()
		{
			this.UpstreamObjectReference = null;
			this.guid = Guid.Empty;
			this.ConnectionType = null;
			this.FileReference = null;
            // The input entity map starts empty rather than null, so callers can add entries at
            // once.
            this.InputEntities = new Dictionary<string, DataReference>();
		}

		public string GetFilePath(IFullContext context)
		{
			if (this.FileReference != null)
			{
				return (string)Melmedex.Core.Commands.Standard.GetEntityPropertyQuery.InvokeAndWait(context, this.FileReference, "Location");
			}

			return null;
		}
	}
}
