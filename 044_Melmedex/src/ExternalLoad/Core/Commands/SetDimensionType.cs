using System;
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Addins.Infrastructure.CommandUtilities;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.DataSpecs;
using Melmedex.Addins.Infrastructure;
using  Melmedex.ExternalLoad.Core.DataModel;
namespace  Melmedex.ExternalLoad.Core.Commands
{
    #region Commands
    /// <summary>
    /// Command SetDimensionType 
    ///  Changes the DimensionsType on the FileDataProperty
    ///  
    /// 1. If the new DimensionsType is XYPlane then the Z Coordinate is set to not used.
    /// </summary>
    /// <param name="fileDataProperty"> FileDataProperty that needs to be modified </param>
    /// <param name="dimensions"> New DimensionsType for the FileDataProperty </param>
    [Command("SetDimensionType", Namespace = "ExternalLoad", Exposure = ExposureLevel.Internal)]
    [DataEntityMethodForJournaling("Melmedex.ExternalLoad.Core.Addin:ExternalLoadSetup",
                                    "ExternalLoadFileDataProperty",
                                    "SetDimensionType")]
    public class SetDimensionType : CommandHelper
    {
        #region Command Arguments
        [Parameter]
        public DataReference FileDataProperty;
        [Parameter]
        public DimensionsType Dimensions;
        /// <summary>
        /// If command arguments are defined in DesignXML, generated class has this member defined to use inside ValidateArguments method.
        /// </summary>
        public bool _IsArgListProcessed_ = false;
        #endregion

        public override void ExecuteCommand(Melmedex.Core.Commands.IFullContext context)
        {
            // A null reference fails before any property is read, so the command leaves the model
            // untouched.
            if (FileDataProperty is null)
            {
                throw new ArgumentException("FileDataProperty is null");
            }
            DimensionsType origDimensionsType = DataModelHelper.GetProperty<DimensionsType>(context, FileDataProperty,
                                                                    "Dimensions");
            // When the type is unchanged the command does nothing, so neither the Z column nor the
            // expression status is touched.
            if(origDimensionsType != Dimensions)
            {
                // The new type is stored before the columns are changed, so each column command
                // below runs against the new dimensions.
                DataModelHelper.SetProperty<DimensionsType>(context, FileDataProperty,
                                                                 "Dimensions", Dimensions);
                // Only a switch to 2D alters columns; switching back to another type leaves a
                // column set to Not Used as it is.
                if (Dimensions == Melmedex.ExternalLoad.Core.DataModel.DimensionsType.Dimension2D)
                {
                    // Change Z Coordinate to not Used
                    ChangeZCoordinateToNotUsed(context);
                }

                // Runs after any column change, so the status reflects both the new type and the
                // columns.
                ExternalDataHelper.UpdateScalXyzExpressionsStatus(FileDataProperty);
            }
        }

        public override void ValidateArguments(Melmedex.Core.Commands.IFullContext context)
        {
        }

        /// <summary>
        /// Set appropriate columns to Not Used if Dimensions is XY, Z needs to be Not used
        /// </summary>
        /// <param name="context"></param>
        private void  ChangeZCoordinateToNotUsed(Melmedex.Core.Commands.IFullContext context)
        {
            // This check is always true here, since ExecuteCommand has already thrown on a null
            // reference.
            if(FileDataProperty != null)
            {
                // Set Z coordinate to Not Used
                List<DataReference> columnsList = DataModelHelper.GetProperty<List<DataReference>>(CurrentContext.AsQueryContext, FileDataProperty,
                                                                           "ColumnsData");
                string dataType;
                foreach (DataReference columnData in columnsList)
                {
                    dataType = DataModelHelper.GetProperty<string>(CurrentContext.AsQueryContext, columnData, "DataType");
                    // The match is exact and case sensitive, so only a column whose type is
                    // exactly "Z Coordinate" is changed; every such column is set, not just the
                    // first.
                    if(dataType == "Z Coordinate")
                    {
                        // Impacted columnData
                        SetColumnDataType.InvokeAndWait(context, FileDataProperty, columnData, "Not Used");
                    }
                }
            }
        }
    }
    #endregion
}
