/*
 * Holds a single persisted reference to a transfer file as a hidden data entity, so the reference
 * is stored and restored along with the rest of the coupling setup.
 */
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Locale;
using Melmedex.Core.Persistence;
using Melmedex.Core.Units;
using Melmedex.Utilities;
using Melmedex.Utilities.Collections;

namespace Melmedex.MultiphysicsCoupling.Core.DataModel.DataObjects
{
	/// <summary />
	[DataEntity("CouplingSetup", Exposure = ExposureLevel.Contents, Usage = SpecUsage.Hidden)]
	public sealed class CouplingSetupTransferData : DataObject
	{
		/// <summary>
		/// Null unless it is set through the third constructor or the TransferFile setter; the spec
		/// default is also null.
		/// </summary>
		private DataReference transferFile;

		/// <summary />
		public CouplingSetupTransferData(string name) 
			: base(name)
		{
		}

		/// <summary />
		public CouplingSetupTransferData(string name, DataObjectContainer container)
			: base(name, container)
		{
		}

		/// <summary />
		public CouplingSetupTransferData(DataObjectContainer container, DataReference transferFile)
			: this("CouplingSetupTransferData", container)
		{
			// Every instance built through this constructor gets the fixed name
			// "CouplingSetupTransferData".
			this.transferFile = transferFile;
		}

		/// <summary />
		[Spec(Default = null, Usage = SpecUsage.Hidden)]
		public DataReference TransferFile
		{
			get
			{
				return this.transferFile;
			}
			set
			{
				this.transferFile = value;
			}
		}
	}
}
