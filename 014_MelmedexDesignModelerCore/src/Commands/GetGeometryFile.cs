namespace Melmedex.DesignModeler.Core.Commands
{
    using Melmedex.Addins.Infrastructure.StaticHelpers;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.Core.DataSpecs;

    /// <summary>
    /// The Geometry cell's current geometry file and the CAD plug-in it was attached with. A running
    /// editor saves its model first, so the file holds what the editor shows.
    /// </summary>
    [Command("GetGeometryFile", Namespace = "DesignModeler", Exposure = ExposureLevel.Protected)]
    public class GetGeometryFile : ICommand
    {
        /// <summary>The Geometry Container data reference</summary>
        [Parameter]
        public DataContainerReference Container;

        /// <summary>The geometry file's path</summary>
        [Parameter(IsOptional = true, IsReturnValue = true)]
        public Output<string> GeometryFilePath;

        /// <summary>The CAD plug-in the geometry was attached with</summary>
        [Parameter(IsOptional = true)]
        public Output<string> GeometryPlugInName;

        public void Execute(IFullContext context)
        {
            DataReference geomRef = Addin.GetDataReferenceFromContainer(context, Container, "Geometry");
            string filePath = DataModelHelper.GetProperty<string>(context, geomRef, "GeometryFilePath");
            if (DataModelHelper.GetProperty<bool>(context, geomRef, "IsRunning"))
                filePath = Addin.saveModel(context, geomRef, null, false);
            Output.SetIfNotNull(GeometryFilePath, filePath);
            Output.SetIfNotNull(GeometryPlugInName, DataModelHelper.GetProperty<string>(context, geomRef, "PlugInName"));
        }
    }
}
