/*
 * Declares the three required inputs of the internal DesignModeler command UpdateICManagerParam,
 * which is journaled as a method of the Geometry data container; Execute is in the other part of
 * the partial class.
 */
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.DesignModeler.Core.DataModel;
using System;

namespace Melmedex.DesignModeler.Core.Commands
{
	#region Data
	[Command(Namespace = "DesignModeler")]
    [DataContainerMethodForJournaling("Melmedex.DesignModeler.Core.Addin:Geometry", "UpdateICManagerParam")]
    [InternalUseOnly]
	public partial class UpdateICManagerParam
	{
		[Parameter(Required=true, Description="The Geometry Container data reference")]
		public DataContainerReference Container;
		[Parameter(Required=true, Description="Name of the Quantity To Update")]
		public System.String QuantityName;
		/// <summary>
		/// Applied as the new value of the quantity named by QuantityName.
		/// </summary>
		[Parameter(Required=true, Description="Double value of the Quantity to update")]
		public System.Double QuantityValue;
	}
	#endregion
}
