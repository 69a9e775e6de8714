/*
 * Executes UpdateICManagerParam by passing a single name and value pair to the geometry editor's
 * IC engine manager refresh, starting the geometry editor first when it is not running.
 */
using System;
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.DesignModeler.Core.DataModel;

namespace Melmedex.DesignModeler.Core.Commands
{
    public partial class UpdateICManagerParam : ICommand
    {
        /// <summary>
        /// <para>Update IC Manager Param updates any of the exposed ICManager parameters
        /// </para>
        /// </summary>
        public void Execute(IFullContext context)
        {
            DataReference designPointDataRef = Addin.GetDataReferenceFromContainer(context, Container, "Geometry");
            GeometryDataObject geometryDataObject = Addin.GetGeometryDataObject(context, designPointDataRef);
            Dictionary<String, double> newValues = new Dictionary<String, double>();
            newValues.Add(QuantityName, QuantityValue);

            bool wasRunning = geometryDataObject.IsRunning;
            // EditGeometry is invoked and waited on only when the editor was not already running.
            if(!wasRunning)
            {
                EditGeometry.InvokeAndWait(context, Container, false, false, "");
            }
            // Checked again because starting the editor may not leave it running; the update is
            // then skipped without error.
            if (geometryDataObject.IsRunning)
            {
                geometryDataObject.GeometryEditor.SetGeometryCellRefreshing(true);
                geometryDataObject.GeometryEditor.RefreshICEngineManagerFeature(newValues);
            }
        }
    }
}
