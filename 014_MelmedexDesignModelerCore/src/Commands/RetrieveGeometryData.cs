namespace Melmedex.DesignModeler.Core.Commands
{
	using System;
    using System.Diagnostics.CodeAnalysis;

    using Melmedex.Addins.Infrastructure.DataTransfer;
    using Melmedex.Addins.Infrastructure.StaticHelpers;

    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.Core.DataSpecs;
    using Melmedex.Core.FileManagement;
 
    /// <summary>
    /// RetrieveGeometryData
    /// </summary>
    [DataEntityMethodForJournaling("Melmedex.DesignModeler.Core.Addin:Geometry", "Geometry", "RetrieveData")]
    [Command("RetrieveGeometryData", Namespace = "DesignModeler", Exposure = ExposureLevel.Printable)]
    public class RetrieveGeometryData : ICommand
    {
        /// <summary>
        /// Reference to GeometryDataObject
        /// </summary>
        [Parameter]
        public DataReference Entity;

        /// <summary>
        /// Guid which refers to the data transfer connection
        /// </summary>
        [Parameter]
        public Guid ConnectionKey;

        /// <summary> DataReference to the output data.
        /// If DataTransfer is of type "Geometry", this is the
        /// file reference to geometrydataobject
        /// Else, it is the DataReference to the transferEntity
        /// </summary>
        [Parameter(Default = null, IsReturnValue=true)]
        public Output<DataReference > Data = null;

        /// <summary>
        /// Runs the retrieval even when no caller asked for the result; Data is only null when the
        /// return value is not requested, so the output is then discarded.
        /// </summary>
        public void Execute(IFullContext context)
        {
            // Whatever TransferDataHelper returns, null included, is passed through to Data
            // unchanged; no check is made here on Entity or ConnectionKey.
            DataReference tmpData = TransferDataHelper.RetrieveData(context, Entity, ConnectionKey);
            
            // Set output parameters
            if (Data != null)
            {
                Data.Set(tmpData);
            }
        }
    }
}
