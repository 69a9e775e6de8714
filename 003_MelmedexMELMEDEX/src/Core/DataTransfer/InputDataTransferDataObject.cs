/*
 * Abstract base for the setup transfer handlers, adding two things to the underlying transfer
 * object: a replaceable list of parameter references, and a display name. The display name is read
 * from the upstream component of the container that holds this object's Data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.MELMEDEX.DataModel;
using Melmedex.Addins.Infrastructure;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;

namespace Melmedex.MELMEDEX.Core.DataTransfer
{
    /// <summary>
    /// Base class for swRes setup DataTransferDataObjects
    /// </summary>    
    [DataEntity(Type, Exposure = ExposureLevel.Internal)]
    public abstract class InputDataTransferDataObject : DataTransferDataObject, IMelmedexInputFile
    {
        #region Private Members

        /// <summary>
        /// Starts as an empty list with capacity zero; the Parameters setter can replace it with
        /// any list, including null.
        /// </summary>
        private List<DataReference> _parameters = new List<DataReference>(0);

        #endregion

        #region Public Members

        /// <summary>
        /// Declares the InputDataTransferData
        /// </summary>
        public const string Type = "InputDataTransferData";
        #endregion
        #region Constructor(s)

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="name"></param>
        /// <param name="cont"></param>
        protected InputDataTransferDataObject(string name, DataObjectContainer cont) : base(name, cont)
        {
        }
        #endregion

        #region Protected

        /// <summary>
        /// Gets or Sets the Parameters..
        /// </summary>
        public List<DataReference> Parameters
        {
            get { return _parameters; }
            // Swaps the whole list reference; nothing is copied or validated.
            set { _parameters = value; }
        }
        #endregion
        #region Base Methods

        /// <summary>
        /// Gets the display name.
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        public string GetDisplayName(IQueryContext context)
        {
            // Without bound Data or a container there is nothing upstream to ask, so the empty
            // string is returned.
            if (Data != null && Data.Container != null)
            {
                // Takes the first component the query returns for the container; First throws
                // InvalidOperationException if the query yields none.
                DataReference upstreamDataRef = Melmedex.ProjectSchematic.Queries.GetComponentsForContainerQuery.
                    InvokeAndWait(context, Data.Container, false).First();
                // The result is that component's "DisplayText" property.
                return Addins.Infrastructure.StaticHelpers.DataModelHelper.GetProperty<string>(context, upstreamDataRef, "DisplayText");
            }
            return string.Empty;
        }
        #endregion
    }
}
