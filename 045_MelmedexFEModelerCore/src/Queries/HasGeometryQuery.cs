/*
 * Reports whether the FEM model behind a container holds any geometry, and whether any of that
 * geometry is analytic. Execute first checks that the caller supplied both outputs. It then gets
 * the model with Addin.GetFEMModel and reads its AvailableGeometries property as a list of
 * dictionaries. Finally it sets the two outputs from each entry's Type value.
 */
using System;
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melviren.FEModeler.RemoteItf;
using Melmedex.Core.Locale;

namespace Melmedex.FEModeler.Core.Queries
{
    [Query(Description = "This query indicates if there is any geometry available in a particular Container and if yes, what sort of geometry it is.",
            Namespace = "FEModeler",
            Exposure = Melmedex.Core.DataSpecs.ExposureLevel.External)]
    [DataContainerMethodForJournaling("Melmedex.FEModeler.Core.Addin:FEMSetup", "HasGeometry")]
    public class HasGeometryQuery : IQuery
    {
        [Parameter(Description = "The container for which we want to know of the possible presence of an available geometry.")]
        public DataContainerReference Container;
        
        [Parameter(Description = "True is returned if a geometry is available.")]
        public Output<bool> HasAGeometry;

        [Parameter(Description = "If a geometry is available, this result returns True if this geometry is NURBS and Analytic.")]
        public Output<bool> IsARealGeometry;

        #region Custom Execute Method.
        public void Execute(IQueryContext context)
        {
            // The caller must supply both outputs before the model is touched; if either is
            // missing, the query stops with ArgumentException.
            if (HasAGeometry == null || IsARealGeometry == null)
            {
                throw new ArgumentException(("The Ouput Parameters \"HasAGeometry\" and \"IsARealGeometry\" must be set"));
            }

            DataReference fem = Addin.GetFEMModel(context, Container);
            if (fem == null)
            {
                throw new Exception("The FEM Model should not be null here");
            }

            // When the list is empty the loop never runs, so both outputs are set to false here.
            List<Dictionary<string, object>> geometries = DataModelHelper.GetProperty<List<Dictionary<string, object>>>(context, fem, "AvailableGeometries");
            // This flag becomes true after the first entry of any type, so only the first entry
            // can set IsARealGeometry to false; later Triangle entries leave it alone. Traced:
            // [Triangle, Analytic] gives false then true; [Analytic, Triangle] stays true;
            // [Triangle, Triangle] stays false. The output therefore ends true exactly when some
            // entry is Analytic.
            bool hasAnAnalyticGeometry = false;
            if (geometries.Count == 0)
            {
                HasAGeometry.Set(false);
                IsARealGeometry.Set(false);
            }
            foreach (Dictionary<string, object> aGeometry in geometries)
            {
                HasAGeometry.Set(true);
                // Each entry needs a Type key, or the dictionary indexer throws
                // KeyNotFoundException. A value of any other type throws
                // InvalidOperationException, and outputs set by earlier entries stay as they were.
                switch ((GeometryType)aGeometry["Type"])
	            {
                    case GeometryType.TriangleType:
                        // if not already set, then set it to false as Triangle type.
			            if (!hasAnAnalyticGeometry)
                        {
                            IsARealGeometry.Set(false);
                        }
                        break;
                    case GeometryType.AnalyticType:
                        IsARealGeometry.Set(true);
                        break;
                    default:
                        throw new InvalidOperationException("We should have an known Geometry Type here");
		        }
                hasAnAnalyticGeometry = true;
            }
        }

        #endregion
    }
}
