using System;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Locale;
using Melmedex.DesignModeler.Core.DataModel;

namespace Melmedex.DesignModeler.Core.Queries
{
    /// <summary>
    /// Queries the Geometry Container to see if it is flagged as SpaceClaim geometry
    /// </summary>
    [Query("SpaceClaimGeomStatusQuery")]
    public class SpaceClaimGeomStatusQuery : IQuery
    {
        #region Query Parameters
        /// <summary>
        /// The Geometry Container data reference
        /// </summary>
        [Parameter]
        public DataContainerReference Container;
        /// <summary>
        /// Flag indicating if this Geometry Container is associated with SpaceClaim geometry
        /// </summary>
        [Parameter(IsReturnValue = true)]
        public Output<bool> IsSpaceClaimGeometry;

        #endregion

        #region Query Interface

        /// <summary>
        /// Delegate for querying the DM Geometry Container for the SpaceClaim flag
        /// </summary>
        public void Execute(IQueryContext context)
        {
            // grab the document
            IDataContainer baseContainer = context.Project.GetContainerObject(Container, "DesignModelerMagicKey");

            // The data object is looked up by this type/name pair; a container holding it under
            // another name yields no result.
            TypeNamePair geometryTnp = new TypeNamePair("Geometry", "GeometryDataObject");

            // The as-cast gives null for any other container type, and the next line would then
            // throw NullReferenceException.
            DataObjectContainer dataContainer = (((baseContainer as DataObjectContainer)));

            DataObject dataObject = dataContainer.GetDataObject(geometryTnp);

            // confirm we've got a Geometry Data Object
            if (dataObject != null)
            {
                // convert to geometry data container
                GeometryDataObject dataGeometryObject = dataObject as GeometryDataObject;

                if (dataGeometryObject != null)
                {
                    // see if the object has been flagged as SpaceClaim geometry
                    bool isSpaceClaimGeometry = dataGeometryObject.IsSpaceClaimGeometry;
                    // When no geometry object is found the output is left untouched, so callers
                    // see whatever value it already had.
                    Output.SetIfNotNull(IsSpaceClaimGeometry, isSpaceClaimGeometry);
                }
            }
        }
        #endregion
    } 
} 
